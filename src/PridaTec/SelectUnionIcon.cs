/*
 * A grid picker of icon sprite names from one atlas. Open builds at most four row prefabs of six
 * cells each and sets a UIWrapContent to recycle them over all rows. WrapCallBack records which
 * data row each row object currently shows and fills its cells. GoodsOnClick uses that record to
 * turn a clicked cell back into a name, posts EN_UNIONICON with it and closes. UnionIconItem wraps
 * one cell and can post the same event for the sprite it last showed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NetProto;

namespace PridaTec
{
	public class UnionIconItem : SubBaseUI
	{
		private string mIcon = "Icon";
		private string spriteName = "";
		public UnionIconItem(BaseUI baseUI, GameObject root) : base(baseUI, root)
		{

		}

		public override void Destory ()
		{
			// The cell object is destroyed immediately before the base cleanup runs.
			GameObject.DestroyImmediate (mRoot);
			base.Destory ();
		}

		public void Refresh(string altlas, string sprite)
		{
			// Kept so OnClickGet can post the sprite name this cell last showed.
			spriteName = sprite;
			mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mIcon).SetIcon(altlas, sprite);
		}

		void OnClickGet(GameObject go)
		{
			Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UNIONICON);
			evt.AddParam("info", spriteName);
			Singleton<EventManager>.GetSingleton().PostEvent(evt);
		}
	}

	public class SelectUnionIcon : BaseUI
	{
		public class NonPersistenLogicMember
		{
			public UIWrapContent wrap;
			public int itemCountEveryLine;
			public void Destory()
			{
				wrap = null;
				// Clears the row map; names is the caller's list assigned by reference, so it is
				// not cleared here.
				mItemRealIndex.Clear();
			}

			public List<string> names = new List<string>();
			public string atlas = "";
			public Dictionary<GameObject, int> mItemRealIndex = new Dictionary<GameObject, int>();
		}
		public static string UnionIcon = "";
		private string mUIName = "GongHuiXuanZheWeiZhang";
		/// <summary>
		/// Static, so all instances share it; it is null outside an open state.
		/// </summary>
		static public SelectUnionIcon.NonPersistenLogicMember mNonPersistenLogicMember = null;
		private UIGrid Grid;
		private string mGrid = "Back/Scroll View/Grid";
		private string mWrapName = "Back/ScrollView/Wrap";
		private string item = "GongHuiXuanZheWeiZhangItem";
		private string mKillEvent = "KillEvent";
		private string mClose = "Back/Close";
		private EventReceiver mEventReceiver;
		void RegistNonPersistenEvent()
		{

		}
		void UnRegistNonPersistenEvent()
		{

		}
		public override void Init()
		{
			mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
			mState = UIModulesState.init;
		}
		
		
		public override void UnInit()
		{
			UnRegistUpdate();
			mEventReceiver = null;
			mState = UIModulesState.unInit;
		}
		
		public override void Close()
		{
			if (mState == UIModulesState.open)
			{
				UnRegistUpdate();
				UnRegistNonPersistenEvent();
				mNonPersistenLogicMember.Destory();
				mNonPersistenLogicMember = null;
				mUI2DBase.Hide();
				Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
				mUI2DBase = null;
				mState = UIModulesState.close;
			}
			
		}

		bool OnEvent(Event evt)
		{
			EEventName eventName = evt.GetName();
			return false;
		}


		public override void Update(float deltaTime)
		{

		}

		//打开面板
		public void Open(List<string> names, string atlas, bool xuanze = true)
		{
			//没有打开时在打开
			if (mState == UIModulesState.open)
			{
				//已经打开过了
				return;
			}
			mNonPersistenLogicMember = new NonPersistenLogicMember();
			mNonPersistenLogicMember.atlas = atlas;
			mNonPersistenLogicMember.names = names;
			//创建ui
			mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);

			mState = UIModulesState.open;
			RegistNonPersistenEvent();
			mUI2DBase.Show();
			//初始化组件
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mClose).gameObject, 4, back);
			// The close button and the KillEvent object both lead to back, so either one dismisses
			// the picker.
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKillEvent).gameObject, 0, back);
			mNonPersistenLogicMember.itemCountEveryLine = 6;
			// Rows needed, rounded up: 13 names give 12/6+1 = 3 rows. With no names, -1/6
			// truncates to 0, giving 1 row.
			int lines = (names.Count - 1) / mNonPersistenLogicMember.itemCountEveryLine + 1;

			//可以滑动的内容
			GameObject grid = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWrapName).gameObject;
			mNonPersistenLogicMember.wrap = mUI2DBase.GetComponent<UIWrapContent>(mUI2DBase.GameObject.transform, mWrapName);
			// Row indices run from -(lines-1) to 0. For 3 rows, realIndex takes the values 0, -1
			// and -2, and row r starts at name index -r*6.
			mNonPersistenLogicMember.wrap.minIndex = -lines + 1;
			mNonPersistenLogicMember.wrap.maxIndex = 0;
			//停在顶部
			mNonPersistenLogicMember.wrap.onInitializeItem = WrapCallBack;

			// At most four row objects exist; the wrap content reuses them as the view scrolls.
			int addLine = lines > 4 ? 4 : lines;
			GameObject tempGo = ResourceControl.ResourceManager.LoadPrefabCareLocal(item);
			for (int i = 0; i < addLine; i++)
			{
				GameObject s = GameObject.Instantiate(tempGo) as GameObject;
				CommonUtils.AddChild(grid, s);
				// Cells in a row prefab are named "1" to "6". GoodsOnClick turns that name back
				// into a column.
				for (int j = 1; j <= mNonPersistenLogicMember.itemCountEveryLine; j++)
				{
					GameObject sTemp = mUI2DBase.GetTransform(s.transform, j.ToString()).gameObject;
					new UnionIconItem(this, sTemp);
					UIEventListener.Get(mUI2DBase.GetTransform(s.transform, j.ToString()).gameObject).onClick = GoodsOnClick;
				}
			}
		}

		void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
		{
			if (mState == UIModulesState.open)
			{
				mNonPersistenLogicMember.mItemRealIndex[go] = realIndex;
				for (int i = 0; i < mNonPersistenLogicMember.itemCountEveryLine; i++)
				{
					// With realIndex -2 and i = 3, index = 15. Cells past the end of names are
					// faded to alpha 0.002 instead of deactivated.
					int index = -realIndex * mNonPersistenLogicMember.itemCountEveryLine + i;
					if (index < mNonPersistenLogicMember.names.Count)//多余的显示为隐藏
					{
						mUI2DBase.GetComponent<UISprite>(go.transform, (i + 1).ToString()).alpha = 1;
						RefreshGoods(mUI2DBase.GetTransform(go.transform, (i + 1).ToString()).gameObject, index);
					}
					else
						mUI2DBase.GetComponent<UISprite>(go.transform, (i + 1).ToString()).alpha = 0.002f;
				}
			}
		}
		
		void RefreshGoods(GameObject obj, int index)
		{
			Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this, mUI2DBase.GetComponent<UISprite>(obj.transform, "Icon"), mNonPersistenLogicMember.atlas, mNonPersistenLogicMember.names[index], 2, null);
		}

		void GoodsOnClick(GameObject obj)
		{
			if (mState == UIModulesState.open)
			{
				if (mNonPersistenLogicMember.mItemRealIndex.ContainsKey(obj.transform.parent.gameObject))
				{
					// The row's realIndex and the cell name give the name index: cell "4" in row
					// -1 gives 6+4-1 = 9. A row not yet seen by WrapCallBack has no entry, so its
					// clicks do nothing.
					int index = -mNonPersistenLogicMember.mItemRealIndex[obj.transform.parent.gameObject] * mNonPersistenLogicMember.itemCountEveryLine + Convert.ToInt32(obj.name) - 1;
					if (index < mNonPersistenLogicMember.names.Count)
					{
						Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UNIONICON);
						evt.AddParam("info", mNonPersistenLogicMember.names[index]);
						Singleton<EventManager>.GetSingleton().PostEvent(evt);
						Close();
					}
				}
			}
		}

		void back(GameObject obj)
		{
			Close();
		}
	}
}
