/*
 * Lists arena battle records in a recycling scroll view. Open builds the panel and binds its close
 * button. Refresh creates up to six item views for the given records and hands later scrolling to
 * a UIWrapContent, whose WrapCallBack reassigns records to the pooled views. Close destroys the
 * item views and then the panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NetProto;

namespace PridaTec
{
    //战斗录像
	public class ArenaBattleReport : BaseUI
	{
        #region NonPersistenMembers

        /// <summary>
        /// Owns the pooled item views and the record list for one opening.
        /// </summary>
        class NonPersistenLogicMember
        {
            public void Destory()
            {
                // Item roots are destroyed immediately rather than at frame end, and this happens
                // before Close destroys the panel itself.
                for (int i = 0; i < mItems.Count; ++i)
                {
                    UnityEngine.Object.DestroyImmediate(mItems[i].mRoot);
                }
                mItems.Clear(); 
            }

            public List<ArenaBattleReportItem> mItems = new List<ArenaBattleReportItem>();
            public List<MsgArenaRecord> mAllRecord = new List<MsgArenaRecord>();
        }
        NonPersistenLogicMember mNonPersistenLogicMember = null;

        #endregion    

        #region Member

        private string mUIName = "ArenaBattleReport";
        private string mUINameItem = "ArenaBattleReportItem";
        private string mCloseBtn = "XianShi/CloseBtn";
        private string mContextRoot = "XianShi/ScrollView/Wrap";

        #endregion
        #region DefaultInterface
        
		public override void Init()
		{
            mState = UIModulesState.init;
		}

		public override void UnInit()
		{
            mState = UIModulesState.unInit;
		}
		#endregion

        #region OpenAndClose
		public void Open()
		{
			if (mState == UIModulesState.open)
			{
				return;
			}

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_2000, UI2DBase.IntractiveWhitSceneType.Default);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, (mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCloseBtn)).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickClose });
            mUI2DBase.Show("");
            mState = UIModulesState.open;
		}

        void OnClickClose(GameObject obj)
        {
            Close();
        }

		public override void Close()
		{
			if (mState == UIModulesState.open)
			{
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
				mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
				mUI2DBase = null;
                mState = UIModulesState.close;
			}
		}
        #endregion

        /// <summary>
        /// The wrap runs indices from minIndex up to 0, so realIndex is zero or negative and its
        /// negation is the record index; with ten records, realIndex -9 shows record 9. go.name
        /// holds the pool position set in Refresh, which selects the matching item wrapper.
        /// </summary>
        private void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            if (mState == UIModulesState.open && -realIndex < mNonPersistenLogicMember.mAllRecord.Count)
            {
                mNonPersistenLogicMember.mItems[Convert.ToInt32(go.name)].Refresh(mNonPersistenLogicMember.mAllRecord[-realIndex]);
            }
        }

        public void Refresh(List<MsgArenaRecord> records,int leixing = 0)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            Transform itemRoot = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mContextRoot);
            // A panel that already has item children is left as it is, so only the first Refresh
            // after each Open fills it.
            if (itemRoot.childCount!=0)
            {
                return;
            }
            // Keeps the caller's list itself, not a copy.
            mNonPersistenLogicMember.mAllRecord = records;
            UIWrapContent wrap = mUI2DBase.GetComponent<UIWrapContent>(mUI2DBase.GameObject.transform, mContextRoot);
            // For N records the range runs from -(N-1) to 0, so with N = 10 it is -9 to 0.
            wrap.minIndex = -records.Count + 1;
            wrap.maxIndex = 0;
            wrap.onInitializeItem = WrapCallBack;
            GameObject prefab = ResourceControl.ResourceManager.LoadPrefabCareLocal(mUINameItem);
            // At most six views are made and then reused by the wrap: three records give three
            // views, while twenty still give six.
            int mIteamCount = records.Count>6? 6:records.Count;
            for (int i = 0; i < mIteamCount; ++i)
            {
                GameObject newGo = GameObject.Instantiate(prefab) as GameObject;
                newGo.name = i.ToString();
               
                ArenaBattleReportItem item = new ArenaBattleReportItem(this, newGo);
                item.Refresh(mNonPersistenLogicMember.mAllRecord[i]);
                CommonUtils.AddChild(itemRoot.gameObject, newGo);
                mNonPersistenLogicMember.mItems.Add(item);

                // leixing 1 and 2 switch the item to an alternate layout; any other value keeps
                // the default.
                if (leixing == 1)
                {
                    item.SetLeisureRecord();
                }

                if (leixing == 2)
                {
                    item.SetLiXianRecord();
                }

            }
            // Called by name through Unity's Invoke so the wrap positions the newly added
            // children.
            wrap.Invoke("SortBasedOnScrollMovement", 0);
            
        }
	}
}
