/*
 * Shows a tooltip for a clicked sprite. Open builds the 2D UI, finds the config entry whose sprite
 * name matches, fills the icon, name and two description labels, and places the tooltip near the
 * given screen point. Init must run before Open so the event receiver and persistent members
 * exist. Close only acts while open: it hides and destroys the UI and resets the state, so Open
 * can rebuild it later.
 */
using System.Collections.Generic;
using UnityEngine;
using NetProto;
using ProtoBuf;
using ProtoBuf.Meta;

namespace PridaTec
{
	public class TianFuXinYangTipsUI:BaseUI
	{
		private Vector3 mPos;
		
		private string mUIName = "TianFuXinYangTips";
		
		private string mTooltip = "XianShi/ToolTip";
		private string mIconKuang = "XianShi/ToolTip/IconKuang";
		private string mIcon = "XianShi/ToolTip/IconKuang/Icon";
		private string mName = "XianShi/ToolTip/IconKuang/Name";
		private string mDescription1 = "XianShi/ToolTip/Description1";
		private string mDescription2 = "XianShi/ToolTip/Description2";
		private string mDescription3 = "XianShi/ToolTip/Description3";
		
		/// <summary>
		/// Read once when the instance is created; if this camera is null, CaculatePos skips
		/// placement and only activates the tooltip.
		/// </summary>
		Camera mUiCamera = PridaTec.UIManager.GetSingleton()._2DCamera;
		/// <summary>
		/// Viewport fraction (10% of screen height) that pushes the tooltip away from the click
		/// point vertically.
		/// </summary>
		float mOffsetY = 0.1f;
		float mFadeTime = 0.05f;
		float mCurFadeTime;
		
		NonPersistenLogicMember mNonPersistenLogicMember;
		PersistenLogicMember mPersistenLogicMember;
		class NonPersistenLogicMember
		{
			public void Destory()
			{
			}
		}
		
		class PersistenLogicMember
		{
		}
		
		EventReceiver mEventReceiver;
		void RegistNonPersistenEvent()
		{
		}
		
		void UnRegistNonPersistenEvent()
		{

		}
		
		void RegistPersistenEvent()
		{

		}
		
		void UnRegistPersistenEvent()
		{
		}
				
		public override void Init()
		{
			mPersistenLogicMember = new PersistenLogicMember();
			mEventReceiver = new EventReceiver(OnEvent);
			RegistPersistenEvent();
			mState = UIModulesState.init;
		}
		
		public override void UnInit()
		{
			UnRegistPersistenEvent();
			mEventReceiver = null;
			mState = UIModulesState.unInit;
		}
		
		public void Open(string clickSpriteName, Vector2 pos)
		{
			// A second Open while already open is ignored, so the existing UI is not created
			// twice.
			if(mState == UIModulesState.open)
			{
				return;
			}
			mNonPersistenLogicMember = new NonPersistenLogicMember();
			mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
			InBornTipsCfg inBornTipsCfg = null;
			// Linear scan; the first entry whose spriteName matches wins.
			foreach(KeyValuePair<int, InBornTipsCfg> kvp in InBornTipsCfgMgr.GetSingleton().mInBornTipsCfg)
			{
				if(kvp.Value.spriteName == clickSpriteName)
				{
					inBornTipsCfg = kvp.Value;
					break;
				}
			}
			
			// With no match the UI is still shown and marked open, but its labels keep their
			// default text and it is not repositioned.
			if(inBornTipsCfg != null)
			{
				mCurFadeTime = 0f;
				mPos = pos;
				mUI2DBase.GameObject.transform.FindChild(mTooltip).GetComponent<UISprite>();
				CommonUtils.GetComponent<UISprite>(mUI2DBase, mIconKuang);
				UISprite icon = CommonUtils.GetComponent<UISprite>(mUI2DBase, mIcon);
				UILabel name = CommonUtils.GetComponent<UILabel>(mUI2DBase, mName);
				UILabel description = CommonUtils.GetComponent<UILabel>(mUI2DBase, mDescription1);
				UILabel moreInfo = CommonUtils.GetComponent<UILabel>(mUI2DBase, mDescription2);
				UILabel getInfo = CommonUtils.GetComponent<UILabel>(mUI2DBase, mDescription3);

				CommonUtils.SetIcon(icon, inBornTipsCfg.atlasName, inBornTipsCfg.spriteName);
				name.text = CommonUtils.QualityTextColor(inBornTipsCfg.disName, PinZhi.Blue);
				description.text = inBornTipsCfg.descText;
				getInfo.text = inBornTipsCfg.huoquLocal;
				CaculatePos();
			}

			mUI2DBase.Show();
			mState = UIModulesState.open;
			RegistNonPersistenEvent();
			OpenPost();
		}
		
		public override void Close()
		{
			if(mState == UIModulesState.open)
			{
				UnRegistNonPersistenEvent();
				mNonPersistenLogicMember.Destory();
				mNonPersistenLogicMember = null;
				mUI2DBase.Hide();
				UIManager.GetSingleton().Destory2DUI(mUI2DBase);
				mUI2DBase = null;
				mState = UIModulesState.close;
				ClosePost();
			}
		}
		
		bool OnEvent(Event evt)
		{
			return false;
		}
		
        public override void Update(float deltaTime)
		{
        }

		/// <summary>
		/// Turns the pixel position in mPos into viewport coordinates. Example: a 1920x1080 screen,
		/// camera orthographicSize 1 and parent lossyScale.y 1/540 give orthographicSize 540 and
		/// pixelsPerUnit 1. A 300x200 sprite then has a viewport size of (0.156, 0.185).
		/// </summary>
		void CaculatePos()
		{
			UISprite ts = mUI2DBase.GameObject.transform.FindChild(mTooltip).GetComponent<UISprite>();
			if (mUiCamera)
            {
				Vector3 nowPos = mPos;

				Vector2 pivotOffset = ts.localSize;
				Vector3 tooltipPos = Vector3.zero;
				float loc = 0f;
				float orthographicSize = mUiCamera.orthographicSize / ts.transform.parent.lossyScale.y;
				float pixelsPerUnit = ((float)Screen.height) * 0.5f / orthographicSize;
				Vector2 tooltipSize = new Vector2(pixelsPerUnit * pivotOffset.x / ((float)Screen.width), pixelsPerUnit * pivotOffset.y / ((float)Screen.height));
				// Places the tooltip 150 px right of the click and centres it on that point; a
				// click at (960,540) gives 1110/1920 - 0.078 = 0.5.
				tooltipPos.x = (nowPos.x + 150f) / (float)Screen.width - tooltipSize.x / 2f;
				
				{
					// The bottom edge sits one tooltip height above the click: 540/1080 + 0.185 =
					// 0.685, then 0.785 after the offset.
					tooltipPos.y =  nowPos.y / (float)Screen.height + tooltipSize.y;
				}
				
				loc = mOffsetY;
				float maxX = 1f - tooltipSize.x;
				
				tooltipPos.x = Mathf.Clamp(tooltipPos.x, 0f, maxX);	
					
				tooltipPos.y += loc;
					
				float temp  = tooltipPos.y;	
				
				// If the tooltip would pass the top of the screen, it is moved below the click
				// instead, shifted down by its height plus twice the offset.
				tooltipPos.y = Mathf.Clamp(tooltipPos.y,tooltipSize.y, 1f);		
				if(tooltipPos.y < temp)
				{
					tooltipPos.y = temp - tooltipSize.y - loc*2;
				}
				
				// tooltipPos.z stays 0, so the point lies on the camera's near side of the
				// viewport mapping.
				ts.transform.position = mUiCamera.ViewportToWorldPoint(tooltipPos);
				
				nowPos = ts.transform.localPosition;
				ts.transform.localPosition = nowPos;
            }

			if(!ts.gameObject.activeSelf)
			{
				ts.gameObject.SetActive(true);
			}
		}
	}
}
