/*
 * Shows a currency tooltip near a screen position. Show opens the panel if needed, fills name,
 * description, source and icons from HuoBiListMgr, and places the tip. While open, Update keeps
 * the panel invisible until a short delay has passed and then shows it fully. It repositions the
 * tip every frame and closes it once there is neither a touch nor a mouse. Hide and a lost touch
 * both go through Close, which destroys the UI.
 */
using UnityEngine;
using NetProto;





namespace PridaTec
{
    public class TopToolTip
    {
        private string mUIName 									= "TopTips";
		private string mTooltip                                 = "XianShi/ToolTip";
		private string mIconKuang								= "XianShi/ToolTip/IconKuang";
		private string mIcon									= "XianShi/ToolTip/IconKuang/Icon";
		private string mName									= "XianShi/ToolTip/IconKuang/Name";
		private string mDescription1							= "XianShi/ToolTip/Description1";
		private string mDescription2							= "XianShi/ToolTip/Description2";
		private string mDescription3							= "XianShi/ToolTip/Description3";

        private UIModulesState mState                           = UIModulesState.unInit;
        private EventReceiver mEventHandle                      = null;

        private Vector3 mPos;                       // 掉落原始显示位置
        private float mCurFadeTime          = 0;    // 当前淡入时间

        private float mOffsetY              = 0.1f; // 竖直方向偏移
        private float mFadeTime             = 0.05f;   // 淡入持续时间

        /// <summary>
        /// A field initializer, so the camera is read once when the object is built. If it is
        /// missing then, CaculatePos never moves the tooltip.
        /// </summary>
        private Camera mUiCamera 							= UIManager.GetSingleton()._2DCamera;

        private UI2DBase mUI2DBase;


        public TopToolTip()
		{
		}

        public void Init()
		{
			// The receiver is created here, but onEvent returns false for every event and changes
			// no state.
			mEventHandle 					= new EventReceiver( new LogicEventHandler( onEvent ) );

            mUI2DBase                       = null;
            mState                          = UIModulesState.init;

		}

        public void UnInit()
		{
            mState                              = UIModulesState.unInit;
		}

        public void Open()
		{
            if (UIModulesState.open == mState)
            {
                return;
            }

            // Uses a much higher depth level than the other panels shown here, so it draws above
            // them.
            mUI2DBase       = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_8000000, UI2DBase.IntractiveWhitSceneType.Default);

			
			mUI2DBase.Show("");

            mState = UIModulesState.open;

        }

		public void Close()
		{
            if (UIModulesState.open == mState)
            {
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase                               = null;

                mState                                  = UIModulesState.close;
            }

		}
		
		private bool onEvent(Event evt)
		{
			switch( mState )
			{
				case UIModulesState.init:				break;
				case UIModulesState.unInit:				break;
                case UIModulesState.open:                   break;
				case UIModulesState.close:				break;
			}
			
			return false;
		}

        public void Update(float fDeltaTime)
        {
			if( UIModulesState.open == mState )
			{
				CaculatePos();
                // With mFadeTime 0.05, alpha stays 0 until about 0.05 s of frame time has
                // accumulated (three or four frames at 60 fps), then jumps to 1 rather than
                // blending.
                if ( mCurFadeTime >= mFadeTime )
                {
                    mUI2DBase.GameObject.transform.GetComponent<UIPanel>().alpha = 1;
                }
                else
                {
                    mCurFadeTime += fDeltaTime;
                    mUI2DBase.GameObject.transform.GetComponent<UIPanel>().alpha = 0;
                }

                // On touch-only devices, the tip lives only while a finger is down; when a mouse
                // is present this never closes it.
                if (Input.touchCount == 0 && Input.mousePresent == false)
                {
                    Close();
                }
			}
		}
        /// <summary>
        /// Calling Show again while open skips Open but still resets the fade and position, so the
        /// tip reappears after the same delay at the new point.
        /// </summary>
        public void Show(PublicEnum.MoneyType type,Vector2 pos)
        {
            Open();
            // 显示或更新
            // 重设tooltip
            mCurFadeTime = 0;
            mPos = pos;
            mUI2DBase.GameObject.transform.GetComponent<UIPanel>().alpha = 0;
            UISprite uiTooltip = mUI2DBase.GameObject.transform.FindChild(mTooltip).GetComponent<UISprite>();
            // 设置属性
            HuoBiList huoBiList = HuoBiListMgr.GetSingleton().GetInfo(type);
            UISprite iconKuang          = mUI2DBase.GetComponent<UISprite>(mIconKuang);
            UISprite icon               = mUI2DBase.GetComponent<UISprite>(mIcon);
            UILabel name                = mUI2DBase.GetComponent<UILabel>(mName);
            UILabel description1        = mUI2DBase.GetComponent<UILabel>(mDescription1);
            UILabel description2        = mUI2DBase.GetComponent<UILabel>(mDescription2);
            UILabel description3        = mUI2DBase.GetComponent<UILabel>(mDescription3);
            name.text                   = CommonUtils.QualityTextColor(huoBiList.StrName, (PinZhi)huoBiList.mPinZhi);
            description1.text           = huoBiList.Des;
            description3.text           = huoBiList.mOutPutLocation;
            CommonUtils.SetGoodsQualityIcon(iconKuang, (uint)huoBiList.mPinZhi);
            CommonUtils.SetIcon(icon, huoBiList.mIconAtlasName, huoBiList.mIconSpriteName);
            
            CaculatePos();
        }

        /// <summary>
        /// Maps 1 through 12 to the consecutive string-table ids 101337 to 101348; any other value
        /// returns an empty string.
        /// </summary>
        public string HuoQu(int a)
        {
            if (a == 1)
            {
                return StrTable.getStr(101337);
            }
            else if (a == 2)
                return StrTable.getStr(101338);
            else if (a == 3)
                return StrTable.getStr(101339);
            else if (a == 4)
                return StrTable.getStr(101340);
            else if (a == 5)
                return StrTable.getStr(101341);
            else if (a == 6)
                return StrTable.getStr(101342);
            else if (a == 7)
                return StrTable.getStr(101343);
            else if (a == 8)
                return StrTable.getStr(101344);
            else if (a == 9)
                return StrTable.getStr(101345);
            else if (a == 10)
                return StrTable.getStr(101346);
            else if (a == 11)
                return StrTable.getStr(101347);
            else if (a == 12)
                return StrTable.getStr(101348);
            return "";
        }

		private void CaculatePos()
		{
            UISprite uiTooltip = mUI2DBase.GameObject.transform.FindChild(mTooltip).GetComponent<UISprite>();
			if (mUiCamera)
			{
				Vector3 targetPos 		= mPos;
				Vector2 tooltipSize		= uiTooltip.localSize;

				Vector3 pos				= Vector3.zero;
				float posYOffset 		= 0;
				// Same conversion as PlayerContainerSystem.ShowTip: km is the visible half-height
				// in local units, ks is pixels per local unit, and ss is the tooltip size as a
				// viewport fraction.
				float km 				= mUiCamera.orthographicSize / uiTooltip.transform.parent.lossyScale.y;
				float ks     			= Screen.height * 0.5f / km;
                Vector2 ss 				= new Vector2(ks * tooltipSize.x / Screen.width, ks * tooltipSize.y / Screen.height);

				pos.x 					= targetPos.x / (float)Screen.width - ss.x / 2;
				pos.y 					= targetPos.y / (float)Screen.height + ss.y;
				// mOffsetY is already a viewport fraction (a tenth of the screen height), not
				// pixels.
				posYOffset 				= mOffsetY;
				
				pos.x 					= Mathf.Clamp(pos.x, 0, 1 - ss.x);
				pos.y 					+= posYOffset;

				float yy 				= pos.y;
				pos.y 					= Mathf.Clamp(pos.y, ss.y, 1);
				
				// If clamping pulled the tip down from above the top, it is placed below the
				// target instead. Target y 0.95 with ss.y 0.139 gives yy=1.189, clamped to 1, so
				// pos.y becomes 0.95-0.1=0.85.
				if (pos.y < yy) 
					pos.y 					= yy - ss.y - posYOffset * 2;
					
				uiTooltip.transform.position 	= mUiCamera.ViewportToWorldPoint(pos);
				
				targetPos 				= uiTooltip.transform.localPosition;
				uiTooltip.transform.localPosition = targetPos;
			}

            // Ensures the tooltip node is active after positioning, whether or not the camera was
            // available.
            if (!uiTooltip.gameObject.activeSelf)			
                uiTooltip.gameObject.SetActive(true);

		}

        public void Hide()
		{
            Close();
		}
    }
}
