using NetProto;
using UnityEngine;

namespace PridaTec
{
    public class ZhangeJieEndUI : BaseUI
	{
		private ZhangeJieEndUI.NonPersistenLogicMember mNonPersistenLogicMember;

		private ZhangeJieEndUI.PersistenLogicMember mPersistenLogicMember;

		private EventReceiver mEventReceiver;

		private void RegistNonPersistenEvent()
		{
		}
		
		private void UnRegistNonPersistenEvent()
		{
		}
		
		private void RegistPersistenEvent()
		{
		}
		
		private void UnRegistPersistenEvent()
		{
		}

        public override void Init()
		{
			this.mPersistenLogicMember = new ZhangeJieEndUI.PersistenLogicMember();
			this.mEventReceiver = new EventReceiver(new LogicEventHandler(this.OnEvent));
			this.RegistPersistenEvent();
			this.mState = UIModulesState.init;
		}
		
		public override void UnInit()
		{
			this.UnRegistPersistenEvent();
			this.mEventReceiver = null;
			this.mState = UIModulesState.unInit;
		}
		
		/// <summary>
		/// Only one instance is shown at a time: a second call while open is ignored, so the first
		/// chapter ID and continue type stay in effect.
		/// </summary>
		public void Open(int chapterID, WinUI.ContinueType type)
		{
			if (this.mState == UIModulesState.open)
			{
				return;
			}
			ChapterConfig chapterConfig = ChapterConfigManager.GetSingleton().GetChapterConfig(chapterID);
			this.mNonPersistenLogicMember = new ZhangeJieEndUI.NonPersistenLogicMember();
			this.mNonPersistenLogicMember.mType = type;
			this.mUI2DBase = UIManager.GetSingleton().Create2DUI(this.mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
			CommonUtils.GetComponent<UILabel>(this.mUI2DBase, "End/ChapterName").text = chapterConfig.mName;
			// Chapter 1 gets a separate string; every other chapter formats its number as Chinese
			// numerals into a shared template.
			CommonUtils.GetComponent<UILabel>(this.mUI2DBase, "End/ChapterID").text = ((chapterID != 1) ? string.Format(StrTable.getStr(100104u, new string[]
			{
				"Code.txt"
			}), CommonUtils.GetChineseNumber(chapterID)) : StrTable.getStr(100699u, new string[]
			{
				"Code.txt"
			}));
			// The close sequence starts only when the fade tween on "End" finishes; Finish then
			// adds a further one-second delay before leaving.
			CommonUtils.GetComponent<TweenAlpha>(this.mUI2DBase, "End").AddOnFinished(delegate
			{
				this.Finish();
			});
			this.mUI2DBase.Show("");
			this.mState = UIModulesState.open;
			this.RegistUpdate();
			this.RegistNonPersistenEvent();
			this.OpenPost();
		}
		
		public override void Close()
		{
			if (this.mState == UIModulesState.open)
			{
				this.UnRegistUpdate();
				this.UnRegistNonPersistenEvent();
				this.mNonPersistenLogicMember.Destory();
				this.mNonPersistenLogicMember = null;
				this.mUI2DBase.Hide();
				UIManager.GetSingleton().Destory2DUI(this.mUI2DBase);
				this.mUI2DBase = null;
				this.mState = UIModulesState.close;
				this.ClosePost("");
			}
		}
		
		private bool OnEvent(Event evt)
		{
			return false;
		}

        /// <summary>
        /// Unscaled time keeps the countdown running when Time.timeScale is zero. A negative value
        /// means no countdown is pending, so _Finish runs once per Finish call.
        /// </summary>
        public override void Update(float deltaTime)
		{
			if (this.mNonPersistenLogicMember.mCountDownClose > 0f)
			{
				this.mNonPersistenLogicMember.mCountDownClose -= Time.unscaledDeltaTime;
				if (this.mNonPersistenLogicMember.mCountDownClose < 0f)
				{
					this._Finish();
				}
			}
		}
		
		/// <summary>
		/// One second of unscaled time, counted down in Update.
		/// </summary>
		private void Finish()
		{
			this.mNonPersistenLogicMember.mCountDownClose = 1f;
		}
		
		/// <summary>
		/// OpenGuanKa closes the banner before opening the top bar and stage selection. Any other
		/// type leaves the banner open and registers a deferred request to return to the main city.
		/// The handle is kept so Close can unregister it.
		/// </summary>
		private void _Finish()
		{
			if (this.mNonPersistenLogicMember.mType == WinUI.ContinueType.OpenGuanKa)
			{
				this.Close();
				NewUIModulesManager.GetSingleton().GetUIModules<TopUI>().Open();
				ChapterGuanKaControl.OpenGuanKa(ChapterGuanKaControl.OpenGuanKaType.Normal, 1, 1, EFBRegionLevel.EFBRL_NORMAL);
				RegionBackGroundMusic.GetSingleton().PlayMainCityMusic();
			}
			else
			{
				this.mNonPersistenLogicMember.delegateIntValue = DelegateSendNetMsgManager.GetSingleton().Register(delegate
				{
					NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null, ENetSession.ENS_C2S);
				}, null, EEventName.EN_NONE);
			}
		}
		
		private string mUIName = "JuQingLoadingEnd";

		/// <summary>
		/// Per-opening state, recreated in Open and dropped in Close.
		/// </summary>
		private class NonPersistenLogicMember
		{
			public int delegateIntValue;

			public WinUI.ContinueType mType = WinUI.ContinueType.OpenGuanKa;

			/// <summary>
			/// Negative means idle; Finish sets it to 1.
			/// </summary>
			public float mCountDownClose = -1f;

			/// <summary>
			/// Zero or less means nothing is registered, so repeated calls do nothing.
			/// </summary>
			public void Destory()
			{
				if (this.delegateIntValue > 0)
				{
					DelegateSendNetMsgManager.GetSingleton().UnRegister(this.delegateIntValue);
					this.delegateIntValue = 0;
				}
			}
		}

		private class PersistenLogicMember
		{
		}
	}
}
