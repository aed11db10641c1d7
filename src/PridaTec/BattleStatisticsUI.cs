/*
 * Opens a statistics panel whose close button and full-screen mask both lead to Close, which hides
 * and destroys the panel and drops the cached left and right table transforms. Open does nothing
 * when the panel is already open, so FillPVEInfos can be called repeatedly without stacking
 * panels; it only opens the panel.
 */
using UnityEngine;
using ProtoBuf;
using NetProto;

namespace PridaTec
{
	public class BattleStatisticsUI
	{
        private UIModulesState mState;
		private EventReceiver mEventHandle;
		private UI2DBase mUI2DBase;
		private Transform mLeftTable;
		private Transform mRightTable;
        private string mUIName = "PVEZhanDouTongJi";
        private string mGuanBi = "XianShi_5_20/GuanBi";
        private string mLeftScrollViewTable = "XianShi_5_20/LeftScrollView/Table";
        private string mRightScrollViewTable = "XianShi_5_20/RightScrollView/Table";
        private string mQuanPingZhuDang = "QuanPingZhuDang";		
		
		public void	Init()
		{
			mEventHandle = new EventReceiver(onEvent);
			mUI2DBase = null;
			mState = UIModulesState.init;
		}

		public void	UnInit()
		{
			mState = UIModulesState.unInit;
		}
		
		public void	Open()
		{
			if( UIModulesState.open == mState )
			{
				return;
			}

			mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI( mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default );

			mUI2DBase.Show("");
			
			// Both table transforms are valid only while the panel is open; Close resets them to
			// null, so callers must check the state before filling rows.
			mLeftTable = mUI2DBase.GameObject.transform.FindChild(mLeftScrollViewTable);
			mRightTable = mUI2DBase.GameObject.transform.FindChild(mRightScrollViewTable);
			
			UIEventListener.Get( mUI2DBase.GameObject.transform.FindChild(mGuanBi).gameObject ).onClick += OnCloseClicked;
			// The full-screen mask behind the panel also closes it, so tapping outside the dialog
			// dismisses it.
			UIEventListener.Get( mUI2DBase.GameObject.transform.FindChild(mQuanPingZhuDang).gameObject ).onClick += OnCloseClicked;
			
			mState = UIModulesState.open;
		}

		public void	Close()
		{
			if( UIModulesState.open == mState )
			{
				mUI2DBase.Hide();
				Singleton<UIManager>.GetSingleton().Destory2DUI( mUI2DBase );

				mUI2DBase = null;
				
				mLeftTable = null;
				mRightTable = null;
				
				mState = UIModulesState.close;
			}
		}
	
		public void OnCloseClicked( GameObject go )
		{
			Close();
		}

		private bool onEvent(Event evt)
		{
			return false;
		}
		
		public void FillPVEInfos()
		{
			Open();
		}
		
		public void FillRealTimePvPQieCuoInfos()
		{
		}
		
	}
}
