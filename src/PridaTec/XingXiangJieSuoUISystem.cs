/*
 * Shows a one-off popup for a WuJiangInfo. Open creates the 2D UI, finds its named children, and
 * fills the quality sprite, big head icon, two name labels and star icons. Three children close it
 * on click. mState stops Open from running while the popup is already open, and Close tears down
 * only an open popup.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    public class XingXiangJieSuoUISystem
    {
		private static List<SkillOpenTiShiItem> mSkillOpenTiShiItems = new List<SkillOpenTiShiItem>();
		
		private string mXingXiangJieSuoUIName = "XingXiangJieSuoUI";
		private string mPinZhiStr = "PinZhi_5";
		private string mTouXiangStr = "TouXiang_6";
		private string mWuJiangNameStr = "WuJiangName";
		private string mWuJiangName_1Str = "WuJiangName/WuJiangName";
		
		private string mBackCloseStr = "BlackGroud_1";
		private string mCloseButtonStr = "OKButton";
		private string mCloseButton1Str = "CloseButton";
		private UIModulesState mState;
		
		private UISprite mPinZhi;
		private UISprite mTouXiang;
		private UILabel mWuJiangName;
		private UILabel mWuJiangName_1;

		private string mXin = "xin";
		private UI2DBase mXingXiangJieSuoUI;
		
		
		
		public void Init()
        {
			mXingXiangJieSuoUI = null;
			
			mState = UIModulesState.init;
        }
		
		public void unInit()
        {
			mState = UIModulesState.unInit;
        }


        public bool Open(WuJiangInfo wujiangInfo)
        {
			// Refuses to reopen, so a second Open cannot create a second UI.
			if (UIModulesState.open == mState)
      		{
				return false;
			}
			
			mXingXiangJieSuoUI = Singleton<UIManager>.GetSingleton().Create2DUI(mXingXiangJieSuoUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
			
			mPinZhi = mXingXiangJieSuoUI.GameObject.transform.FindChild(mPinZhiStr).gameObject.GetComponent<UISprite>();
			mTouXiang = mXingXiangJieSuoUI.GameObject.transform.FindChild(mTouXiangStr).gameObject.GetComponent<UISprite>();
			mWuJiangName = mXingXiangJieSuoUI.GameObject.transform.FindChild(mWuJiangNameStr).gameObject.GetComponent<UILabel>();
			mWuJiangName_1 = mXingXiangJieSuoUI.GameObject.transform.FindChild(mWuJiangName_1Str).gameObject.GetComponent<UILabel>();

			
			// Handlers are attached to the newly created UI, so each Open wires a fresh instance.
			UIEventListener.Get(mXingXiangJieSuoUI.GameObject.transform.FindChild(mBackCloseStr).gameObject).onClick += OnCloseClick;
			UIEventListener.Get(mXingXiangJieSuoUI.GameObject.transform.FindChild(mCloseButtonStr).gameObject).onClick += OnCloseClick;
			UIEventListener.Get(mXingXiangJieSuoUI.GameObject.transform.FindChild(mCloseButton1Str).gameObject).onClick += OnCloseClick;
			
			string[] iconPinJieName = Singleton<PublicIconPropertyCfg>.GetSingleton().GetPingJieIconName(1);
			// The quality sprite always comes from the level 1 entry, element 1, whatever the
			// WuJiangInfo holds.
			mPinZhi.spriteName = iconPinJieName[1];
			
			CommonUtils.SetIcon(mTouXiang, wujiangInfo.WuJiangCfg.uBigHeadAtalsName, wujiangInfo.WuJiangCfg.uBigHeadSpriteName);
			
			mWuJiangName.text = wujiangInfo.WuJiangCfg.strName;
			mWuJiangName_1.text = wujiangInfo.WuJiangCfg.strName;
			
			// Star children are named "xin1", "xin2" and so on; only stars 1 to the view count are
			// updated and shown, and later ones keep their prefab state.
			for (int i = 1;i <= WuJiangUpStarProperty.GetStarViewCount(wujiangInfo.Stars); ++i)
			{
				WuJiangUpStarProperty.UpdateWuJiangStarIcon(wujiangInfo.Stars, i, mXingXiangJieSuoUI.GameObject.transform.FindChild(mXin+i).gameObject.GetComponent<UISprite>(), false);
				mXingXiangJieSuoUI.GameObject.transform.FindChild(mXin+i).gameObject.SetActive(true);
			}

			mXingXiangJieSuoUI.Show("");
			
			mState = UIModulesState.open;
			
			return true;
        }

		public void Close()
        {
			// Close before any Open, or a second Close, does nothing because the state is not
			// open.
			if (mState == UIModulesState.open)
        	{                
				mXingXiangJieSuoUI.Hide();
				
				Singleton<UIManager>.GetSingleton().Destory2DUI(mXingXiangJieSuoUI);
				mXingXiangJieSuoUI = null;

				mState = UIModulesState.close;
        	}
        }
		
		/// <summary>
		/// Matches the UIEventListener click signature, so all three close children share it.
		/// </summary>
		private void OnCloseClick(GameObject go)
		{
			Close();
		}

    }
}
