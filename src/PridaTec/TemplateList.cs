/*
 * Shows every configured goods entry in a scrolling grid of rows, eight cells per row, reusing at
 * most six row objects. Open counts the goods and sets the wrap content's index range to cover all
 * rows. It then instantiates the pooled rows and copies the goods into a list in the config's
 * enumeration order. As rows scroll, WrapCallBack records each row's real index and fills or hides
 * its cells, and GoodsOnClick uses that recorded index to find the clicked goods. Close destroys
 * the rows and the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
	/// <summary>
	/// NOTE: 
	/// 这个例子是把多个对象放到一个prefab上，是比较低效的做法，仅仅作为例子演示。
	/// 最佳使用规范是一个对象只放在一个prefab上。
	/// </summary>
	public class TemplateList : BaseUI
    {
		private class NonPersistenLogicMember
        {
			public int mGoodsCount;
			public int itemCountEveryLine;
			public List<GoodsPropertyCfg> mAllGoods = new List<GoodsPropertyCfg>();
			public List<GameObject> mItems = new List<GameObject>();
			/// <summary>
			/// Last real index given to each pooled row by WrapCallBack. GoodsOnClick needs it
			/// because one row object shows different goods as it scrolls.
			/// </summary>
			public Dictionary<GameObject, int> mItemRealIndex = new Dictionary<GameObject, int>();

			/// <summary>
			/// Destroys the instantiated rows at once, then empties the lists so no stale row keys
			/// remain.
			/// </summary>
			public void Destory()
			{
				for (int i = 0; i < mItems.Count; i++)
				{
					GameObject.DestroyImmediate(mItems[i]);
				}

				mItems.Clear();
				mAllGoods.Clear();
				mItemRealIndex.Clear();
			}
		}

		private NonPersistenLogicMember mNonPersistenLogicMember;

		private string mUIName = "Template/TemplateList";

		private string mClose = "Close";
		private string mItemName = "Template/TemplateListItem";
		private string mWrapName = "BagContext/ScrollViewHunShi/Wrap";
		private string mItemCount = "Count";
		private string mItemIcon = "Icon";

		public override void Init()
		{
			mState = UIModulesState.init;
		}

		public override void UnInit()
		{
			mState = UIModulesState.unInit;
		}

		public void Open()
		{
			if (mState == UIModulesState.open)
			{
				return;
			}

			mNonPersistenLogicMember = new NonPersistenLogicMember();

			mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

			mNonPersistenLogicMember.mGoodsCount = GoodsPropertyCfgMgr.GetSingleton().PropertyCfgList.Count;
			mNonPersistenLogicMember.itemCountEveryLine = 8;
			// Rounds up to whole rows: 20 goods give (20 - 1) / 8 + 1 = 3 rows.
			int itemLine = (mNonPersistenLogicMember.mGoodsCount - 1) / mNonPersistenLogicMember.itemCountEveryLine + 1;
			GameObject grid = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWrapName).gameObject;
			UIWrapContent wrapContent = mUI2DBase.GetComponent<UIWrapContent>(mUI2DBase.GameObject.transform, mWrapName);
			// Real indices run from -(rows - 1) up to 0, which is why WrapCallBack and
			// GoodsOnClick negate them; with 3 rows the range is -2 to 0.
			wrapContent.minIndex = -itemLine + 1;
			wrapContent.maxIndex = 0;
			wrapContent.onInitializeItem = WrapCallBack;

			GameObject prefabItem = ResourceControl.ResourceManager.LoadPrefabCareLocal(mItemName);
			// Pools at most six rows, which WrapCallBack recycles: 3 rows need 3 objects, while 50
			// rows still use 6.
			int uiCount = itemLine > 6 ? 6 : itemLine;
			for (int wrap = 0; wrap < uiCount; wrap++)
			{
				GameObject item = GameObject.Instantiate(prefabItem);
				CommonUtils.AddChild(grid, item);
				mNonPersistenLogicMember.mItems.Add(item);

				for (int i = 1; i <= mNonPersistenLogicMember.itemCountEveryLine; i++)
				{
					// Each row prefab has cells named 1 to 8. All of them share one handler, which
					// reads the cell name to get the column.
					UIEventListener.Get(mUI2DBase.GetTransform(item.transform, i.ToString()).gameObject).onClick = GoodsOnClick;
				}
			}

			// Index positions in mAllGoods follow this enumeration order, and both WrapCallBack
			// and GoodsOnClick map into it.
			foreach (var item in GoodsPropertyCfgMgr.GetSingleton().PropertyCfgList)
			{
				mNonPersistenLogicMember.mAllGoods.Add(item.Value);
			}

			UIEventListener.Get(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mClose).gameObject).onClick = CloseOnClick;

			mUI2DBase.Show("");
			mState = UIModulesState.open;
		}

		private void CloseOnClick(GameObject obj)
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
				UIManager.GetSingleton().Destory2DUI(mUI2DBase);
				mUI2DBase = null;
				mState = UIModulesState.close;
			}
		}

		/// <summary>
		/// Ignored once the window is not open. For a row with real index r, cell i+1 shows goods
		/// -r * 8 + i. Example: with 20 goods, r = -2 covers 16 to 23, so cells 1 to 4 show goods
		/// 16 to 19 and cells 5 to 8 get near-zero alpha instead of being deactivated.
		/// </summary>
		private void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
		{
			if (mState != UIModulesState.open)
				return;

			mNonPersistenLogicMember.mItemRealIndex[go] = realIndex;

			for (int i = 0; i < mNonPersistenLogicMember.itemCountEveryLine; i++)
			{
				int index = -realIndex * mNonPersistenLogicMember.itemCountEveryLine + i;
				if (index < mNonPersistenLogicMember.mGoodsCount)
				{
					mUI2DBase.GetComponent<UISprite>(go.transform, (i + 1).ToString()).alpha = 1;
					RefreshGoods(mUI2DBase.GetTransform(go.transform, (i + 1).ToString()).gameObject, mNonPersistenLogicMember.mAllGoods[index]);
				}
				else
				{
					mUI2DBase.GetComponent<UISprite>(go.transform, (i + 1).ToString()).alpha = 0.002f;
				}
			}
		}

		private void RefreshGoods(GameObject obj, GoodsPropertyCfg cfg)
		{
			CommonUtils.UpdatePinJieKuang(cfg.mOriginalName, mUI2DBase.GetComponent<UISprite>(obj.transform, null));
			// Every cell shows the fixed count "1000" rather than a value from the config.
			mUI2DBase.GetComponent<UILabel>(obj.transform, mItemCount).text = "1000";
			// The icon is handed to the delayed-asset manager with this window as owner, not set
			// directly.
			UIAssetDelayCommandMgr.GetSingleton().SetDelayIcon(this, mUI2DBase.GetComponent<UISprite>(obj.transform, mItemIcon), cfg.mIconAtlasName, cfg.mIconSpriteName, 2, null);
		}

		private void GoodsOnClick(GameObject obj)
		{
			if (mState != UIModulesState.open)
				return;

			if (!mNonPersistenLogicMember.mItemRealIndex.ContainsKey(obj.transform.parent.gameObject))
				return;

			// The row's real index comes from WrapCallBack and the column from the cell name.
			// Example: cell 3 in row r = -1 gives 1 * 8 + 3 - 1 = 10. Hidden cells keep near-zero
			// alpha and can still be clicked, so the bound check below is needed.
			int index = -mNonPersistenLogicMember.mItemRealIndex[obj.transform.parent.gameObject] * mNonPersistenLogicMember.itemCountEveryLine + Convert.ToInt32(obj.name) - 1;
			if (index < mNonPersistenLogicMember.mGoodsCount)
			{
				Debug.Log(mNonPersistenLogicMember.mAllGoods[index].mDisplayName);
			}
		}
	}
}
