/*
 * Shows a timed boss-appearance prompt. Open creates and shows the 2D panel and plays the warning
 * sound, but does nothing when muted or already open. Update, which the owner must call every
 * frame, counts real time while the prompt is open and calls Close once more than 3 seconds have
 * passed, which hides and destroys the panel.
 */
using UnityEngine;
using ProtoBuf;
using NetProto;

namespace PridaTec
{
	public class BOSSAppearPromptSystem
	{
		private UIModulesState  mState;
		private bool mute;
		private UI2DBase        mUI2DBase = null;
		private float	        mTimeDelta; //!<如果自动关闭的话，这个是计时器。
		private string mUIName = "BOSSChuXianTiShi";

		public BOSSAppearPromptSystem()
		{
		}
		
		public void SetMute(bool value)
		{
			mute = value;
		}

		public void	Init()
		{
			mState = UIModulesState.init;
		}

		public void	UnInit()
		{
			mState = UIModulesState.unInit;
		}
		
		public void	Update()
		{
			if( UIModulesState.open == mState )
			{
				// Unscaled delta keeps the 3-second timeout running even when Time.timeScale is
				// slowed or zero.
				mTimeDelta += Time.unscaledDeltaTime;
				if( mTimeDelta > 3.0f )
				{
					Close();
				}
			}
		}
        	
		public void	Open()
		{
			// 静音时，就啥都不执行了。
			if( mute )
			{
				return;
			}
			
			if( UIModulesState.open == mState )
			{return;}
			
			mTimeDelta = 0.0f;
			mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI( mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.InValid );

			mUI2DBase.Show("");
			
			Singleton<SoundManager>.GetSingleton().PlayMusic("Other/warning",1f,false,1f,true,null);
			
			mState = UIModulesState.open;
		}
		
		public void	Close()
		{
			if( UIModulesState.open == mState )
			{
				mUI2DBase.Hide();
				Singleton<UIManager>.GetSingleton().Destory2DUI( mUI2DBase );

				mUI2DBase	= null;

				mState = UIModulesState.close;
			}
		}
	}
}
