/*
 * Shows a level-up popup that compares the previous and current player level, stamina and stamina
 * limit. Open builds the 2D UI and shows it with a fade-in and a level-up model render; while
 * hold-on is set it keeps the UI hidden, and HoldOn(false) later reveals it the same way.
 * FillInfos opens the popup, merges the previous values from calls that arrive within one second
 * of each other by keeping the lowest, and then fills the labels. Close releases the model and
 * destroys the UI. The static mDisable blocks both Open and FillInfos.
 */
using System;
using UnityEngine;

namespace PridaTec
{
	public class GongLueZuShengJiUI
	{
		/// <summary>
		/// Static, so one switch blocks Open and FillInfos on every instance.
		/// </summary>
		public static bool mDisable = false;
		private UIModulesState mState = UIModulesState.null_state;
		private EventReceiver mEventHandle = null;
		/// <summary>
		/// Time of the last FillInfos call that supplied preLevel. A call within 1 second of it
		/// merges values instead of replacing them.
		/// </summary>
		private float mLevelExcuteTime = 0f;
		/// <summary>
		/// Time of the last FillInfos call that supplied preVp. It is used the same way, only for
		/// stamina.
		/// </summary>
		private float mVpExcuteTime = 0f;
		private UIModel mModel = null;
		private UI2DBase mUI2DBase = null;

		/// <summary>
		/// While true, Open creates the UI hidden. Changing it from true to false shows the UI.
		/// </summary>
		private bool mbHoldOn = false;

		#region define
		private string mUIName = "GongLueZuShengJi";
		private string mClose = "Close";
		private string mCurLevel = "XianShi_5_20/CurLevel";
		private string mPreTiLi = "XianShi_5_20/PreTiLi";
		private string mCurTiLi = "XianShi_5_20/CurTiLi";
		private string mPreTiLiLimit = "XianShi_5_20/PreTiLiLimit";
		private string mCurTiLiLimit = "XianShi_5_20/CurTiLiLimit";
		private string mPreHeroLevelLimit = "XianShi_5_20/PreHeroLevelLimit";
		private string mCurHeroLevelLimit = "XianShi_5_20/CurHeroLevelLimit";
		private string mTexture = "Texture";
		#endregion

		/// <summary>
		/// UInt32.MaxValue means "no value yet". These fields are kept between FillInfos calls.
		/// </summary>
		private UInt32 mPreLevel = UInt32.MaxValue;
		private UInt32 mPreVp = UInt32.MaxValue;
		private UInt32 mPreVpLimit = UInt32.MaxValue;
		public GongLueZuShengJiUI()
		{
		}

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

		/// <summary>
		/// Acts only on a change from held to released, and only if the UI exists. It shows the UI,
		/// creates the model and its render texture if they are missing, plays the sound and
		/// restarts the fade. The close collider is enabled when the fade finishes.
		/// </summary>
		public void HoldOn(bool bHold)
		{
			if (mbHoldOn != bHold)
			{
				if(!bHold)
				{
					if(null != mUI2DBase)
					{
						mUI2DBase.Show("");
						mUI2DBase.GameObject.SetActive(true);

						if (mModel == null)
						{
							mModel = Singleton<UIModelManager>.GetSingleton().CreateUIModel("Levelup", null, 1024, 1.0f, false);
							((UITexture)mUI2DBase.GameObject.transform.FindChild(mTexture).GetComponent<UITexture>()).mainTexture = mModel.renderTexture;
								
							Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_08", UISoundManager.UISoundType._continue);

						}
						mUI2DBase.GameObject.transform.FindChild("XianShi_5_20").GetComponent<TweenAlpha>().enabled = true;
						mUI2DBase.GameObject.transform.FindChild("XianShi_5_20").GetComponent<TweenAlpha>().ResetToBeginning();
						mUI2DBase.GameObject.transform.FindChild("XianShi_5_20").GetComponent<TweenAlpha>().PlayForward();
						mUI2DBase.GameObject.transform.FindChild("XianShi_5_20").GetComponent<TweenAlpha>().SetOnFinished(new global::EventDelegate(delegate()
						{
							mUI2DBase.GameObject.transform.FindChild(mClose).GetComponent<BoxCollider>().enabled = true;
						}));
					}
				}
				
			}

			mbHoldOn = bHold;
		}

		public bool IsHoldOn()
		{
			return mbHoldOn;
		}

		/// <summary>
		/// Returns early when the UI is open or disabled, so repeated FillInfos calls reuse the UI
		/// that is already open.
		/// </summary>
		public void Open()
		{
			if (UIModulesState.open == mState || mDisable)
			{
				return;
			}

			// The opened event is sent before the UI is created.
			Singleton<EventManager>.GetSingleton().SendEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GONGLUEZUSHENGJIUIOPENED));

			mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_10000, UI2DBase.IntractiveWhitSceneType.Default);

			if (!mbHoldOn)
			{
				mUI2DBase.Show("");
				mUI2DBase.GameObject.SetActive(true);
				if (mModel == null)
				{
					mModel = Singleton<UIModelManager>.GetSingleton().CreateUIModel("Levelup", null, 1024, 1.0f, false);
					((UITexture)mUI2DBase.GameObject.transform.FindChild(mTexture).GetComponent<UITexture>()).mainTexture = mModel.renderTexture;

					Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_08", UISoundManager.UISoundType._force);
				}
				mUI2DBase.GameObject.transform.FindChild("XianShi_5_20").GetComponent<TweenAlpha>().enabled = true;
				mUI2DBase.GameObject.transform.FindChild("XianShi_5_20").GetComponent<TweenAlpha>().ResetToBeginning();
				mUI2DBase.GameObject.transform.FindChild("XianShi_5_20").GetComponent<TweenAlpha>().PlayForward();
				mUI2DBase.GameObject.transform.FindChild("XianShi_5_20").GetComponent<TweenAlpha>().SetOnFinished(new global::EventDelegate(delegate()
				{
					mUI2DBase.GameObject.transform.FindChild(mClose).GetComponent<BoxCollider>().enabled = true;
				}));
			}
			else
			{
				mUI2DBase.Hide();
				mUI2DBase.GameObject.SetActive(false);
			}
			
			UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mClose).gameObject).onClick += OnCloseClicked;
			mState = UIModulesState.open;
		}



		public void Close()
		{
			// The closed event is sent on every call, before the open-state check.
			Singleton<EventManager>.GetSingleton().SendEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GONGLUEZUSHENGJIUICLOSED));
			if (UIModulesState.open == mState)
			{
				// Detaches the render texture from the UI before the model is removed.
				if (mModel != null)
				{
					((UITexture)mUI2DBase.GameObject.transform.FindChild(mTexture).GetComponent<UITexture>()).mainTexture = null;
					Singleton<UIModelManager>.GetSingleton().RemoveUIRender(mModel);
					mModel = null;
				}
				mUI2DBase.Hide();
				Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
				mUI2DBase = null;
				mState = UIModulesState.close;
			}
		}

		public void OnCloseClicked(UnityEngine.GameObject go)
		{
			Close();
		}

		private bool onEvent(Event evt)
		{

			return false;
		}

		/// <summary>
		/// A MaxValue argument means the caller supplied no value.
		/// </summary>
		public void FillInfos(UInt32 preLevel=UInt32.MaxValue, UInt32 preVp=UInt32.MaxValue)
		{
			if (mDisable)
			{
				return;
			}

			Open();

			bool bLevelExcute = false;
			// Within 1 second of the last supplied preLevel, values merge. For example, preLevel
			// 10 at t=5.0 followed by 11 at t=5.4 keeps 10, so the popup shows the level from
			// before both rises. After 1 second, a new preLevel replaces the stored one.
			if ((Time.realtimeSinceStartup - mLevelExcuteTime) < 1.0f)
			{
				bLevelExcute = true;
			}
			if (preLevel != UInt32.MaxValue)
			{
				mLevelExcuteTime = Time.realtimeSinceStartup;
			}

			bool bVpExcute = false;
			if ((Time.realtimeSinceStartup - mVpExcuteTime) < 1.0f)
			{
				bVpExcute = true;
			}
			if (preVp!= UInt32.MaxValue)
			{
				mVpExcuteTime = Time.realtimeSinceStartup;
			}

			if (!bLevelExcute)
			{
				if (preLevel != UInt32.MaxValue)
				{
					mPreLevel = preLevel;
				}

				if (mPreLevel != UInt32.MaxValue)
				{
					// Both branches store the current GlobalSetup limit as the previous limit. The
					// merge branch stores it only if it is lower than the value already stored.
					mPreVpLimit = (uint)Singleton<GlobalSetup>.GetSingleton().mJingLiCostumLimit;
				}

			}
			else
			{
				if (preLevel < mPreLevel)
				{
					mPreLevel = preLevel;
				}

				if (mPreLevel != UInt32.MaxValue)
				{
					if (Singleton<GlobalSetup>.GetSingleton().mJingLiCostumLimit < mPreVpLimit)
					{
						mPreVpLimit = (uint)Singleton<GlobalSetup>.GetSingleton().mJingLiCostumLimit;
					}
				}
			}
			

			// Stamina merges the same way, using its own timer.
			if (!bVpExcute)
			{
				if (preVp != UInt32.MaxValue)
				{
					mPreVp = preVp;
				}
			}
			else
			{
				if (preVp < mPreVp)
				{
					mPreVp = preVp;
				}
			}

			// Any previous value that is still unset falls back to the current value, so that
			// label shows the same number before and after.
			if (mPreLevel == UInt32.MaxValue)
			{
				mPreLevel = PlayState.mainPlayer.Attribute.mLevel;
			}

			if (mPreVp == UInt32.MaxValue)
			{
				mPreVp = (uint)PlayState.mainPlayer.Attribute.mCurTiLi;
			}

			if (mPreVpLimit == UInt32.MaxValue)
			{
				mPreVpLimit = (uint)Singleton<GlobalSetup>.GetSingleton().mJingLiCostumLimit;
			}

			uint curLevel = PlayState.mainPlayer.Attribute.mLevel;
			uint curVp = (uint)PlayState.mainPlayer.Attribute.mCurTiLi;
			uint curVpLimit = (uint)Singleton<GlobalSetup>.GetSingleton().mJingLiCostumLimit;


			((UILabel)mUI2DBase.GameObject.transform.FindChild(mCurLevel).GetComponent<UILabel>()).text = "Lv." + curLevel.ToString();
			// The previous values come from the merged fields; the current values are read fresh.
			UILabel lblPreVp = (UILabel)mUI2DBase.GameObject.transform.FindChild(mPreTiLi).GetComponent<UILabel>();
			UILabel lblCurVp = (UILabel)mUI2DBase.GameObject.transform.FindChild(mCurTiLi).GetComponent<UILabel>();
			lblPreVp.text = mPreVp.ToString();
			lblCurVp.text = curVp.ToString();

			UILabel lblPreVpLimit = (UILabel)mUI2DBase.GameObject.transform.FindChild(mPreTiLiLimit).GetComponent<UILabel>();
			UILabel lblCurVpLimit = (UILabel)mUI2DBase.GameObject.transform.FindChild(mCurTiLiLimit).GetComponent<UILabel>();
			lblPreVpLimit.text = mPreVpLimit.ToString();
			lblCurVpLimit.text = curVpLimit.ToString();

			UILabel lblPreHeroLevelLimit = (UILabel)mUI2DBase.GameObject.transform.FindChild(mPreHeroLevelLimit).GetComponent<UILabel>();
			UILabel lblCurHeroLevelLimit = (UILabel)mUI2DBase.GameObject.transform.FindChild(mCurHeroLevelLimit).GetComponent<UILabel>();
			lblPreHeroLevelLimit.text = mPreLevel.ToString();
			lblCurHeroLevelLimit.text = curLevel.ToString();
		}
	}
}
