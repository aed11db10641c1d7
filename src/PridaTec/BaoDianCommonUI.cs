/*
 * Shows a paged help view loaded by name from a data file: Open builds the panel, binds the left,
 * right and close buttons, loads the entries for SyspeName from FileName and renders page 1.
 * Entries are grouped per page in a dictionary keyed by zero-based page index. Each entry becomes
 * an instance of one of four prefabs, added under a UITable. The state for one opening (table,
 * prefabs, pages, current page) lives in NonPersistenLogicMember, created in Open and dropped in
 * Close, while Init and UnInit manage the event receiver.
 */
namespace PridaTec
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class BaoDianCommonUI : BaseUI
    {
        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;
        private EventReceiver mEventReceiver;
        private string mUIName = "ArenaFightShuoming";
        private string mTitle = "BG/Tishi";
        private string mCloseBtn = "Btn";
        private string mTable = "Node/Table";
        private string mLeftBtn = "Left";
        private string mRight = "Right";
        private string mYeQianLabel = "YeQianLabel";
        private string mShowWenZiItem = "ShowWenZi";
        private string mFenGeXianForBaoDian = "FenGeXianForBaoDian";
        private string mBaoDianTexture = "mBaoDianTexture";
        private string mBaoDianTitle = "BaoDianTitle";

        private void RegistNonPersistenEvent()
        {
        }

        private void UnRegistNonPersistenEvent()
        {
        }

        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }

        public override void Init()
        {
            this.mPersistenLogicMember = new PersistenLogicMember();
            this.mEventReceiver = new EventReceiver(new LogicEventHandler(this.OnEvent));
            this.RegistPersistenEvent();
            this.mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            this.UnRegistPersistenEvent();
            this.mEventReceiver = null;
            this.mState = UIModulesState.unInit;
        }

        public void Open(string SyspeName, string FileName = "PlayingInstrution")
        {
            if (this.mState != UIModulesState.open)
            {
                // Created fresh on each open so no page state carries over from an earlier one.
                this.mNonPersistenLogicMember = new NonPersistenLogicMember();
                this.mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(this.mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
                this.mNonPersistenLogicMember.GameObjTable = CommonUtils.GetComponent<UITable>(this.mUI2DBase, this.mTable).gameObject;
                // Left and Right share one handler, which tells them apart by the clicked object's
                // name.
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mLeftBtn).gameObject, 9, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(this.CheckBtnOnClick) }, null, null, false);
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mRight).gameObject, 9, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(this.CheckBtnOnClick) }, null, null, false);
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mCloseBtn).gameObject, 9, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(this.CloseBtnOnClick) }, null, null, false);
                this.mUI2DBase.Show("");
                this.mState = UIModulesState.open;
                // With an empty FileName the panel opens with its buttons bound but no content,
                // page count or title set.
                if (FileName != "")
                {
                    BaoDianCommon common = new BaoDianCommon();
                    common.LoadInfo(FileName, SyspeName);
                    this.mNonPersistenLogicMember.mBaoDianXiangQing = common.mBaoDianXiangQing;
                    // CurPage is one-based while the dictionary keys are zero-based;
                    // RefreshCurPage converts by subtracting one.
                    this.mNonPersistenLogicMember.CurPage = 1;
                    CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.mTitle).text = common.mTypeName;
                    // The four item prefabs are loaded once per open and then instantiated for
                    // each entry by RefreshItem.
                    this.mNonPersistenLogicMember.FenGeXian = ResourceControl.ResourceManager.LoadPrefabCareLocal(this.mFenGeXianForBaoDian);
                    this.mNonPersistenLogicMember.ShowWenZi = ResourceControl.ResourceManager.LoadPrefabCareLocal(this.mShowWenZiItem);
                    this.mNonPersistenLogicMember.BaoDianTexture = ResourceControl.ResourceManager.LoadPrefabCareLocal(this.mBaoDianTexture);
                    this.mNonPersistenLogicMember.BaoDianTitle = ResourceControl.ResourceManager.LoadPrefabCareLocal(this.mBaoDianTitle);
                    this.RefreshCurPage(1);
                    this.RegistNonPersistenEvent();
                }
            }
        }

        private void RefreshCurPage(int page)
        {
            // Clears the previous page's items before adding new ones, so pages never stack.
            CommonUtils.DestoryAllChildGameObject(this.mNonPersistenLogicMember.GameObjTable);
            // The total shown is the number of pages in the dictionary: page 2 of three pages
            // reads 2/3.
            CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.mYeQianLabel).text = string.Format("{0}/{1}", page, this.mNonPersistenLogicMember.mBaoDianXiangQing.Count);
            List<BaoDianCommonInfo> entries = new List<BaoDianCommonInfo>();
            // TryGetValue sets entries to null on a miss, so a fresh list is put back and a page
            // with no key renders empty instead of failing in the loop.
            if (!this.mNonPersistenLogicMember.mBaoDianXiangQing.TryGetValue(page - 1, out entries))
            {
                entries = new List<BaoDianCommonInfo>();
            }
            for (int i = 0; i < entries.Count; i++)
            {
                this.RefreshItem(entries[i]);
            }
            // Lays the new children out once all of them have been added.
            this.mNonPersistenLogicMember.GameObjTable.GetComponent<UITable>().Reposition();
        }

        private void RefreshItem(BaoDianCommonInfo info)
        {
            GameObject entry;
            // ShuXingType chooses the prefab: 1 is a title label, 2 a texture, 3 a text label, and
            // any other value a separator that uses no entry data.
            if (info.ShuXingType == 1)
            {
                entry = UnityEngine.Object.Instantiate(this.mNonPersistenLogicMember.BaoDianTitle) as GameObject;
                entry.GetComponent<UILabel>().text = info.CommonInfo;
            }
            else if (info.ShuXingType == 2)
            {
                entry = UnityEngine.Object.Instantiate(this.mNonPersistenLogicMember.BaoDianTexture) as GameObject;
                UITexture texture = entry.GetComponentInChildren<UITexture>();
                CommonUtils.SetUIMainTexture(texture, info.CommonInfo);
                // Size holds width and height joined by an underscore: 200_120 gives a texture 200
                // wide and 120 high.
                string[] sizeParts = info.Size.Split(new char[] { '_' });
                texture.width = int.Parse(sizeParts[0]);
                texture.height = int.Parse(sizeParts[1]);
            }
            else if (info.ShuXingType == 3)
            {
                entry = UnityEngine.Object.Instantiate(this.mNonPersistenLogicMember.ShowWenZi) as GameObject;
                entry.GetComponent<UILabel>().text = info.CommonInfo;
            }
            else
            {
                entry = UnityEngine.Object.Instantiate(this.mNonPersistenLogicMember.FenGeXian) as GameObject;
            }
            // Parenting under the table is what lets Reposition place the entry.
            CommonUtils.AddChild(this.mNonPersistenLogicMember.GameObjTable, entry);
        }

        private void CheckBtnOnClick(GameObject go)
        {
            // Any button not named Left counts as the forward button.
            if (go.transform.name == "Left")
            {
                // The page stays within 1 to the page count; a click past either end returns
                // before any redraw.
                if (this.mNonPersistenLogicMember.CurPage <= 1)
                {
                    return;
                }
                this.mNonPersistenLogicMember.CurPage--;
            }
            else
            {
                if (this.mNonPersistenLogicMember.CurPage >= this.mNonPersistenLogicMember.mBaoDianXiangQing.Count)
                {
                    return;
                }
                this.mNonPersistenLogicMember.CurPage++;
            }
            this.RefreshCurPage(this.mNonPersistenLogicMember.CurPage);
        }

        private void CloseBtnOnClick(GameObject go)
        {
            this.Close();
        }

        public override void Close()
        {
            if (this.mState == UIModulesState.open)
            {
                this.UnRegistNonPersistenEvent();
                // Destory on the member does nothing, so dropping the reference right after is
                // what lets the next Open start from a new member.
                this.mNonPersistenLogicMember.Destory();
                this.mNonPersistenLogicMember = null;
                this.mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(this.mUI2DBase);
                this.mUI2DBase = null;
                this.mState = UIModulesState.close;
            }
        }

        private bool OnEvent(Event evt)
        {
            // Returns false for every event, so none are handled here.
            return false;
        }

        public override void Update(float deltaTime)
        {
        }

        /// <summary>
        /// Holds everything tied to one opening of the panel; Close drops it.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public GameObject GameObjTable;
            public Dictionary<int, List<BaoDianCommonInfo>> mBaoDianXiangQing;
            public GameObject ShowWenZi;
            public GameObject FenGeXian;
            public GameObject BaoDianTexture;
            public GameObject BaoDianTitle;
            /// <summary>
            /// One-based index of the shown page, kept within 1 to the page count by
            /// CheckBtnOnClick.
            /// </summary>
            public int CurPage;

            public void Destory()
            {
            }
        }

        /// <summary>
        /// Created by Init and kept until the module is rebuilt; it has no members.
        /// </summary>
        private class PersistenLogicMember
        {
        }
    }
}
