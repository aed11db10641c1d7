/*
 * Shows a floating tooltip next to a screen point, either as a single description or as a skill
 * layout with name, type and description rows. Show and Showjineng open the panel at depth
 * Level_8000000, fill the labels, size the background sprite from the text and place it with
 * CaculatePos. Update must be called each frame with the frame time. It keeps repositioning the
 * tooltip and holds the panel fully transparent until mFadeTime has passed. It then closes the
 * tooltip when a timed display runs out, or, for an untimed one, when there is no touch and no
 * mouse.
 */
using UnityEngine;

namespace PridaTec
{
	/// <summary>
	/// Tooltip界面，用来当ToolTip使用
	/// </summary>
	public class CommonTooltip 
	{
		UIModulesState mState;
		EventReceiver mEventHandle;

		UI2DBase mUI2DBase;

		string mUIName = "CommonTips";//这是NGUI面板名字

		string mTooltip					= "XianShi_5_20/Tooltip";		//整个ToolTip	UI
		string mDesc					= "XianShi_5_20/Tooltip/Description"; // 用来显示ToolTip内容的UILabel
		string mDesName                 = "XianShi_5_20/Tooltip/Name";
		string mDesType                 = "XianShi_5_20/Tooltip/MiaoSu";
		string mDes1                    = "XianShi_5_20/Tooltip/Description1";

		//鼠标(手指)提示物品信息时，调用的相机
		Camera mUiCamera = Singleton<UIManager>.GetSingleton()._2DCamera;
		//鼠标(手指)提示物品信息时，ToolTip到鼠标(手指)按下去的Y轴相对距离
		//为了保证鼠标显示的ToolTip一直是整体的显示在屏幕内，我们对ToolTip进行动态位置设置
		//例如鼠标按下是在屏幕靠近下方的位置，如果不进行调整，则整个ToolTip会跑出屏幕外而导致部分信息不可见
		//然而如果往下面的相反方向调整太多，会导致方位离鼠标按下距离太远
		//所以有个Y轴的相对位置，默认值为0.1f
		float mOffsetY					= 0.1f;
		//Tooltip淡入时间
		float mFadeTime					= 0.05f;

		/// <summary>
		/// Screen-pixel point the tooltip is anchored to; set by Show or Showjineng and read by
		/// CaculatePos on every Update.
		/// </summary>
		Vector3 mPos;
		//淡入所用时间
		float mCurFadeTime				= 0.0f;

		/// <summary>
		/// When true, the tooltip closes after mShowTimeLong seconds of accumulated Update time
		/// instead of following input; mCurShowTimeLong counts up from zero.
		/// </summary>
		bool mIsShowTimeLong			= false;
		float mShowTimeLong				= 0.0f;
		float mCurShowTimeLong			= 0.0f;


		public void Init()
		{
			mEventHandle = new EventReceiver(onEvent);

			mUI2DBase = null;

			mState = UIModulesState.init;
		}

		public void UnInit()
		{
			mState = UIModulesState.unInit;
		}

		public void Open()
		{
			if( UIModulesState.open == mState )
			{
				return;
			}

			// Open returns early while already open, so repeated Show calls refill the same panel
			// instead of creating another.
			mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_8000000, UI2DBase.IntractiveWhitSceneType.Default);
			mUI2DBase.Show("");

			mState = UIModulesState.open;
		}

		public void Close()
		{
			if( UIModulesState.open == mState )
			{
				mIsShowTimeLong = false;
				mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
				mUI2DBase = null;

				mState = UIModulesState.close;
			}
		}
		
		bool onEvent(Event evt)
		{
			return false;
		}

		public void Update( float fDeltaTime ) 
		{
			if( UIModulesState.open == mState )
			{
				//使用局部坐标
				CaculatePos();

				//ToolTip的淡入
				if (mCurFadeTime >= mFadeTime)
				{
					// Alpha stays at zero until mFadeTime seconds have accumulated and then jumps
					// to 1; at the default 0.05 s and 60 frames per second, that is about three
					// hidden frames.
					mUI2DBase.GameObject.transform.GetComponent<UIPanel>().alpha = 1.0f;
				}
				else
				{
					mCurFadeTime += fDeltaTime;

					//淡入效果
					mUI2DBase.GameObject.transform.GetComponent<UIPanel>().alpha = 0.0f;
				}
				
				// A timed display ignores input and closes only when its time runs out; after
				// Close the state is no longer open, so later Updates do nothing.
				if (mIsShowTimeLong)
				{
					mCurShowTimeLong += fDeltaTime;
					if (mCurShowTimeLong >= mShowTimeLong)
					{
						Close();
					}
				}
				//当没有手指或者鼠标,则可以停止显示了
				else if (Input.touchCount == 0 && Input.mousePresent == false)
				{
					// An untimed display closes once there is no touch and no mouse is present;
					// while a mouse is present, this branch never closes it.
					Close();
				}
			}
		}

		//调整ToolTip位置
		private void CaculatePos()
		{
			// Maps the anchor point to viewport space and centres the tooltip horizontally on it.
			// It places the tooltip above the point by its own height plus mOffsetY and clamps it
			// inside the screen, moving it lower when it would pass the top. It also reactivates
			// the sprite that the Show methods hid.
			UISprite tooltipBg = mUI2DBase.GameObject.transform.FindChild(mTooltip).GetComponent<UISprite>();

			if (mUiCamera != null)
			{
				//把鼠标（手指）的像素坐标转换成屏幕坐标
				Vector3 mousePos = mPos;

				//ToopTip Sprite的面板大小
				Vector2 tooltipSize = tooltipBg.localSize;

				//ToolTip的位置(屏幕坐标)
				Vector3 pos = Vector3.zero;
				float offsetY = 0.0f;

				//世界坐标下每个yUnit(也包括xUnit)的大小 = this.mUiCamera.orthographicSize / this.transform.lossyScale.y
				//提供的2DCameraGraphicHeight是144像素，因此屏幕总体像素高度是144像素出来的，
				//同时我们每单位1像素这个大小在屏幕上确实也是1像素，因此144也是总共的YUnit(1像素) = lossyScale(为了去除在视口上绘制点时产生的 裁剪上的bug) / cameraSize,
				float pixSize = mUiCamera.orthographicSize / tooltipBg.transform.parent.lossyScale.y;
				// pixSize is half the camera's view height in the parent's local units, so
				// totalWidth is screen pixels per local unit, and sprite size times that over
				// screen size is a viewport fraction. Example: screen height 720 and pixSize 360
				// give 1 pixel per unit, so a 200×100 sprite on a 1280×720 screen spans
				// 0.156×0.139 of the viewport.
				float totalWidth = Screen.height * 0.5f / pixSize;//一半的屏幕像素数
				//ToolTip的x,y大小(屏幕坐标）
				Vector2 toolTipShowSize = new Vector2(totalWidth * tooltipSize.x / Screen.width, totalWidth * tooltipSize.y / Screen.height);

				//ToolTip的X像素坐标中心为鼠标点击的X像素坐标（鼠标点击的X像素坐标/整个屏幕的X像素坐标 - ToolTip x像素（x像素对应的屏幕坐标）/2，这样以后鼠标点击位置在ToolTip的x像素正中心
				pos.x = mousePos.x / Screen.width - toolTipShowSize.x / 2;
				//ToolTip的Y像素坐标为鼠标点击的Y像素坐标 + ToolTip的高度大小
				pos.y = mousePos.y / Screen.height + toolTipShowSize.y;
				//再加上ToolTip的Y相对位置，让其呈现为我们肉眼观察不到的角度
				offsetY = mOffsetY;

				//把当前计算的ToolTip像素坐标限制在屏幕内
				//x像素坐标，需要 0 < x < 1
				pos.x = Mathf.Clamp(pos.x, 0.0f, 1.0f - toolTipShowSize.x);
				// x is clamped so the whole width stays within 0 to 1, and y is then clamped
				// between the tooltip height and 1 so its full height stays on screen.
				pos.y += offsetY;

				////y像素坐标
				float tmpYVerticalPos = pos.y;
				//y像素坐标，需要 ToolTip的y像素 < y < 1
				pos.y = Mathf.Clamp(pos.y, toolTipShowSize.y, 1.0f);
				//如果限制前的y坐标小于限制后的Y坐标（说明鼠标点击的y像素坐标在限制后的坐标下面，如果把y像素坐标限制在限制后的坐标则会出现提示信息在下面被切割，因此需要调整），则把y像素坐标调整为 （限制前y坐标 - ToolTip 的y大小 上下调整偏差）
				if (pos.y < tmpYVerticalPos)
				{
					// Example with height 0.14 and offset 0.1: a touch at viewport y 0.9 gives
					// 1.14, which clamps to 1.0, so y becomes 1.14 - 0.14 - 0.2 = 0.8, lower than
					// the touch. A touch at 0.5 gives 0.74 and is left alone.
					pos.y = tmpYVerticalPos - toolTipShowSize.y - offsetY * 2;
				}

				//veiwportToWorld()方法是转换到"世界坐标系",需要ViewportX ( 0.0f ~ 1.0f ) ,ViewportY ( 0.0f ~ 1.0f)
				//UI为局部坐标,因此需要继续转换
				tooltipBg.transform.position = mUiCamera.ViewportToWorldPoint(pos);
				mousePos = tooltipBg.transform.localPosition;
				tooltipBg.transform.localPosition = mousePos;
			}

			// 避免初始化的时候显示了一下……有点怪怪的样子
			if (!tooltipBg.gameObject.activeSelf)
				tooltipBg.gameObject.SetActive(true);
		}

		/// <summary>
		/// A showTime above 0.01 s makes the tooltip timed; otherwise it follows input. The panel
		/// is made transparent and the sprite deactivated before the text and size change, and
		/// CaculatePos reactivates the sprite at its new place.
		/// </summary>
		public void Show( string strDesc, Vector2 pos, float showTime = 0.0f)
		{
			Open();
			//显示时间太短,看不清内容,主要是做显示装备的时候用
			if (showTime > 0.01f)
			{
				mIsShowTimeLong = true;
				mShowTimeLong = showTime;
				mCurShowTimeLong = 0.0f;
			}
			else
			{
				mIsShowTimeLong = false;
			}
			mCurFadeTime = 0;
			mPos = pos;

            mUI2DBase.GameObject.transform.GetComponent<UIPanel>().alpha = 0.0f;
			UISprite tooltipBg = mUI2DBase.GameObject.transform.FindChild(mTooltip).GetComponent<UISprite>();
			tooltipBg.gameObject.SetActive(false);
        	UILabel label = mUI2DBase.GameObject.transform.FindChild(mDesc).GetComponent<UILabel>();
			UILabel labeDes = mUI2DBase.GameObject.transform.FindChild(mDes1).GetComponent<UILabel>();
			UILabel labelType = mUI2DBase.GameObject.transform.FindChild(mDesType).GetComponent<UILabel>();
			labeDes.text = "";
			labelType.text = "";
			mUI2DBase.GameObject.transform.FindChild(mDesName).GetComponent<UILabel>().text = "";
			// A null strDesc keeps whatever text the description label already has.
			if (strDesc != null)
			{
				label.text = strDesc;
			}

			// The label is narrowed to its printed text width, and the background is padded by 30
			// in width and 25 in height. For example, text printed 170 wide in a label 40 high
			// gives a 200×65 background.
			int w = Mathf.RoundToInt(label.printedSize.x);
			label.width = w;
			tooltipBg.width = label.width+30;
			tooltipBg.height = label.height + 25;

			CaculatePos();

		}
		/// <summary>
		/// Same flow as Show, but the text goes to Description1 with the name and type rows filled
		/// and the plain Description label cleared; a null name or an empty type leaves those
		/// labels unchanged.
		/// </summary>
		public void Showjineng( string strDesc, string strName, string StrType, Vector2 pos, float showTime = 0.0f)
		{
			Open();
			//显示时间太短,看不清内容,主要是做显示装备的时候用
			if (showTime > 0.01f)
			{
				mIsShowTimeLong = true;
				mShowTimeLong = showTime;
				mCurShowTimeLong = 0.0f;
			}
			else
			{
				mIsShowTimeLong = false;
			}
			mCurFadeTime = 0;
			mPos = pos;

            mUI2DBase.GameObject.transform.GetComponent<UIPanel>().alpha = 0.0f;
			UISprite tooltipBg = mUI2DBase.GameObject.transform.FindChild(mTooltip).GetComponent<UISprite>();
			tooltipBg.gameObject.SetActive(false);
			UILabel label1 = mUI2DBase.GameObject.transform.FindChild(mDes1).GetComponent<UILabel>();
			UILabel lable2 = mUI2DBase.GameObject.transform.FindChild(mDesName).GetComponent<UILabel>();
			UILabel lable3 = mUI2DBase.GameObject.transform.FindChild(mDesc).GetComponent<UILabel>();
			UILabel label4 = mUI2DBase.GameObject.transform.FindChild(mDesType).GetComponent<UILabel>();
			lable3.text = "";
			if (strDesc != null)
			{
				label1.text = strDesc;
			}
			if (strName != null)
			{
				lable2.text = strName;
			}
			if (StrType != "")
			{
				label4.text = StrType;
			}
			int w = Mathf.RoundToInt(label1.printedSize.x);
			label1.width = w;
			// The 48 px leaves room for the name and type rows above the description. The
			// background width follows the description with the same padding as Show.
			tooltipBg.width = label1.width + 30;
			tooltipBg.height = 48 + label1.height + 25;
			CaculatePos();

		}
		public void Hide()
		{
			Close();
		}


	}
}
