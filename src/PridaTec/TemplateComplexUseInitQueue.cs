/*
 * Builds a tabbed window whose setup is split into three init queues, so the work is spread over
 * steps instead of being done in one call. Init only enqueues the steps. Open starts the base
 * queue, which creates the window, binds the close button and finally hooks the two tab toggles.
 * Choosing tab 1 or tab 2 starts that tab's queue once per opening: the queue attaches four
 * sub-panels, then creates one prefab model per panel and shows its render texture. Close stops
 * all three queues and releases the models and the window, and state Queue marks the window as
 * still loading.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    public class TemplateComplexUseInitQueue : BaseUI
    {
		/// <summary>
		/// Per-opening state. BaseInit creates it fresh and Close drops it, so tab flags and models
		/// never carry over from one opening to the next.
		/// </summary>
		private class NonPersistenLogicMember
        {
			public int mToggleIndex = -1;
			/// <summary>
			/// Set once the tab's queue has been started, so selecting tab 1 or 2 again during the
			/// same opening does not restart its queue.
			/// </summary>
			public bool mSub1Init;
			public bool mSub2Init;
			/// <summary>
			/// Each model is filled by its SubNRefresh step and stays null until that step runs,
			/// which is why Destory checks every one before removing it.
			/// </summary>
			public UIPrefabModel mSub1Modle;
			public UIPrefabModel mSub2Modle;
			public UIPrefabModel mSub3Modle;
			public UIPrefabModel mSub4Modle;
			public UIPrefabModel mSub5Modle;
			public UIPrefabModel mSub6Modle;
			public UIPrefabModel mSub7Modle;
			public UIPrefabModel mSub8Modle;

			/// <summary>
			/// Removes each created model from the model manager and clears the reference. Models
			/// whose step never ran are skipped, so this can be called after a queue that only
			/// partly ran.
			/// </summary>
			public void Destory()
			{
				if (mSub1Modle != null)
				{
					UIModelManager.GetSingleton().RemoveUIRender(mSub1Modle);
					mSub1Modle = null;
				}

				if (mSub2Modle != null)
				{
					UIModelManager.GetSingleton().RemoveUIRender(mSub2Modle);
					mSub2Modle = null;
				}

				if (mSub3Modle != null)
				{
					UIModelManager.GetSingleton().RemoveUIRender(mSub3Modle);
					mSub3Modle = null;
				}

				if (mSub4Modle != null)
				{
					UIModelManager.GetSingleton().RemoveUIRender(mSub4Modle);
					mSub4Modle = null;
				}

				if (mSub5Modle != null)
				{
					UIModelManager.GetSingleton().RemoveUIRender(mSub5Modle);
					mSub5Modle = null;
				}

				if (mSub6Modle != null)
				{
					UIModelManager.GetSingleton().RemoveUIRender(mSub6Modle);
					mSub6Modle = null;
				}

				if (mSub7Modle != null)
				{
					UIModelManager.GetSingleton().RemoveUIRender(mSub7Modle);
					mSub7Modle = null;
				}

				if (mSub8Modle != null)
				{
					UIModelManager.GetSingleton().RemoveUIRender(mSub8Modle);
					mSub8Modle = null;
				}
			}
		}

		private NonPersistenLogicMember mNonPersistenLogicMember;

		private string mUIName = "Template/TemplateComplex";

		private string mClose = "XianShi_5_20/GuanBi";

		/// <summary>
		/// Formatted with tab number 1 or 2 in End. The toggle's parent is the numbered node, whose
		/// name Toggled parses back into the tab index.
		/// </summary>
		private string mToggleName = "XianShi_5_20/LeiXingBiaoQian/{0}/WeiXuanZhong";

		/// <summary>
		/// Parent node for sub-panels 1 to 4. The mSubNUIView paths below point inside the nodes
		/// that AddSubModule creates here, so they only resolve after Sub1234Init has run.
		/// </summary>
		private string mXianshi1Node = "XianShi_5_20/View/1";
		private string mSubUIName1 = "Template/TemplateComplex_Sub1";
		private string mSub1UINodeName = "TemplateComplex_Sub1";
		private string mSubUIName2 = "Template/TemplateComplex_Sub2";
		private string mSub2UINodeName = "TemplateComplex_Sub2";
		private string mSubUIName3 = "Template/TemplateComplex_Sub3";
		private string mSub3UINodeName = "TemplateComplex_Sub3";
		private string mSubUIName4 = "Template/TemplateComplex_Sub4";
		private string mSub4UINodeName = "TemplateComplex_Sub4";

		private string mSub1UIView = "XianShi_5_20/View/1/TemplateComplex_Sub1/View";
		private string mSub2UIView = "XianShi_5_20/View/1/TemplateComplex_Sub2/View";
		private string mSub3UIView = "XianShi_5_20/View/1/TemplateComplex_Sub3/View";
		private string mSub4UIView = "XianShi_5_20/View/1/TemplateComplex_Sub4/View";

		/// <summary>
		/// Parent node for sub-panels 5 to 8. Its view paths only resolve after Sub5678Init has
		/// run.
		/// </summary>
		private string mXianshi2Node = "XianShi_5_20/View/2";
		private string mSubUIName5 = "Template/TemplateComplex_Sub5";
		private string mSub5UINodeName = "TemplateComplex_Sub5";
		private string mSubUIName6 = "Template/TemplateComplex_Sub6";
		private string mSub6UINodeName = "TemplateComplex_Sub6";
		private string mSubUIName7 = "Template/TemplateComplex_Sub7";
		private string mSub7UINodeName = "TemplateComplex_Sub7";
		private string mSubUIName8 = "Template/TemplateComplex_Sub8";
		private string mSub8UINodeName = "TemplateComplex_Sub8";

		private string mSub5UIView = "XianShi_5_20/View/2/TemplateComplex_Sub5/View";
		private string mSub6UIView = "XianShi_5_20/View/2/TemplateComplex_Sub6/View";
		private string mSub7UIView = "XianShi_5_20/View/2/TemplateComplex_Sub7/View";
		private string mSub8UIView = "XianShi_5_20/View/2/TemplateComplex_Sub8/View";

		/// <summary>
		/// Steps are listed in the order they depend on each other. The window must exist before
		/// Bind and End use it, and sub-panels must be attached before the refresh steps look up
		/// their views. Each refresh step is paired with a predicate that reports whether its
		/// prefab has loaded.
		/// </summary>
		public override void Init()
		{
			EnqueueInitQueue(InitQueueType.TemplateComplex_Base, BaseInit, null, null, 0.08f);
			EnqueueInitQueue(InitQueueType.TemplateComplex_Base, Bind, null, null, 0.08f);
			EnqueueInitQueue(InitQueueType.TemplateComplex_Base, End, null, null, 0.08f);

			EnqueueInitQueue(InitQueueType.TemplateComplex_Sub1, Sub1234Init, null, null, 0.08f);
			EnqueueInitQueue(InitQueueType.TemplateComplex_Sub1, Sub1Refresh, Sub1RefreshContinueNext, null, 0.08f);
			EnqueueInitQueue(InitQueueType.TemplateComplex_Sub1, Sub2Refresh, Sub2RefreshContinueNext, null, 0.08f);
			EnqueueInitQueue(InitQueueType.TemplateComplex_Sub1, Sub3Refresh, Sub3RefreshContinueNext, null, 0.08f);
			EnqueueInitQueue(InitQueueType.TemplateComplex_Sub1, Sub4Refresh, Sub4RefreshContinueNext, null, 0.08f);

			EnqueueInitQueue(InitQueueType.TemplateComplex_Sub2, Sub5678Init, null, null, 0.08f);
			EnqueueInitQueue(InitQueueType.TemplateComplex_Sub2, Sub5Refresh, Sub5RefreshContinueNext, null, 0.08f);
			EnqueueInitQueue(InitQueueType.TemplateComplex_Sub2, Sub6Refresh, Sub6RefreshContinueNext, null, 0.08f);
			EnqueueInitQueue(InitQueueType.TemplateComplex_Sub2, Sub7Refresh, Sub7RefreshContinueNext, null, 0.08f);
			EnqueueInitQueue(InitQueueType.TemplateComplex_Sub2, Sub8Refresh, Sub8RefreshContinueNext, null, 0.08f);

			mState = UIModulesState.init;
		}

		public override void UnInit()
		{
			mState = UIModulesState.unInit;
		}

		public void Open()
		{
			// Queue covers the time from starting the base queue until End runs, so a second Open
			// while loading does not start the queue again.
			if (mState == UIModulesState.open || mState == UIModulesState.Queue)
			{
				return;
			}

			// BaseInit, Bind and End run from the queue, so the window only counts as open once
			// End sets the state.
			StartInitQueue(InitQueueType.TemplateComplex_Base);
			mState = UIModulesState.Queue;
		}

		private void CloseOnClick(GameObject obj)
		{
			Close();
		}

		public override void Close()
		{
			// Also handles Queue, so closing mid-load is possible. The queues are stopped before
			// the window and models are released, because their pending steps read mUI2DBase and
			// the logic member.
			if (mState == UIModulesState.open || mState == UIModulesState.Queue)
			{
				StopInitQueue(InitQueueType.TemplateComplex_Base);
				StopInitQueue(InitQueueType.TemplateComplex_Sub1);
				StopInitQueue(InitQueueType.TemplateComplex_Sub2);

				// Null when closing before BaseInit has run from the queue; the same holds for
				// mUI2DBase below.
				if (mNonPersistenLogicMember != null)
				{
					mNonPersistenLogicMember.Destory();
				}
				mNonPersistenLogicMember = null;

				if (mUI2DBase != null)
				{
					mUI2DBase.Hide();
					UIManager.GetSingleton().Destory2DUI(mUI2DBase);
				}
				mUI2DBase = null;
				mState = UIModulesState.close;
			}
		}

		/// <summary>
		/// Validator shared by both tab toggles; the parent name is the tab number. Only a toggle
		/// switching on does anything, and it always returns true. Example: choosing tab 2 the
		/// first time starts TemplateComplex_Sub2 and sets mSub2Init; choosing it again in the same
		/// opening does nothing.
		/// </summary>
		private bool Toggled(bool choice, GameObject obj)
		{
			int index;
			if (choice && null != obj && null != obj.transform.parent && int.TryParse(obj.transform.parent.name, out index))
			{
				switch (index)
				{
					case 1:
						if (!mNonPersistenLogicMember.mSub1Init)
						{
							StartInitQueue(InitQueueType.TemplateComplex_Sub1);
							mNonPersistenLogicMember.mSub1Init = true;
						}
						break;
					case 2:
						if (!mNonPersistenLogicMember.mSub2Init)
						{
							StartInitQueue(InitQueueType.TemplateComplex_Sub2);
							mNonPersistenLogicMember.mSub2Init = true;
						}
						break;
				}
			}
			return true;
		}

		/// <summary>
		/// First base step. It creates the logic member before the window so that later steps and
		/// Close can rely on it.
		/// </summary>
		private void BaseInit(object userData)
		{
			mNonPersistenLogicMember = new NonPersistenLogicMember();
			
			mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

			mUI2DBase.Show("");
		}

		private void Bind(object userData)
		{
			// Clicking the close node calls Close, which still works while a tab queue is running.
			UIEventListener.Get(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mClose).gameObject).onClick = CloseOnClick;
		}

		/// <summary>
		/// Last base step. It marks the window open and only then attaches the validators, so tab
		/// queues can start only after every base step has finished.
		/// </summary>
		private void End(object userData)
		{
			mState = UIModulesState.open;

			for (int i = 1; i <= 2; i++)
			{
				mUI2DBase.GetComponent<UIToggle>(mUI2DBase.GameObject.transform, string.Format(mToggleName, i)).validator = Toggled;
			}
		}

		/// <summary>
		/// First step of the tab 1 queue. It attaches the four sub-panels under node 1 so that the
		/// views used by Sub1Refresh to Sub4Refresh exist.
		/// </summary>
		private void Sub1234Init(object userData)
		{
			mUI2DBase.AddSubModule(mSubUIName1, mSub1UINodeName, mXianshi1Node, true);
			mUI2DBase.AddSubModule(mSubUIName2, mSub2UINodeName, mXianshi1Node, true);
			mUI2DBase.AddSubModule(mSubUIName3, mSub3UINodeName, mXianshi1Node, true);
			mUI2DBase.AddSubModule(mSubUIName4, mSub4UINodeName, mXianshi1Node, true);
		}

		private void Sub1Refresh(object userData)
		{
			// Creates the model and shows its render texture in sub-panel 1's view. Sub2Refresh to
			// Sub8Refresh repeat this with another prefab name and view path.
			mNonPersistenLogicMember.mSub1Modle = UIModelManager.GetSingleton().CreateUIPrefabModel("SAO_POH", 1024, 2, 24, 1, 1);
			mUI2DBase.GetComponent<UITexture>(mUI2DBase.GameObject.transform, mSub1UIView).mainTexture = mNonPersistenLogicMember.mSub1Modle.renderTexture;
		}

		/// <summary>
		/// Queued together with Sub1Refresh; returns true once the prefab with the same name is
		/// loaded. The other SubNRefreshContinueNext predicates check their own step's prefab the
		/// same way.
		/// </summary>
		private bool Sub1RefreshContinueNext()
		{
			return ResourceControl.ResourceManager.PrefabLoaded("SAO_POH");
		}

		private void Sub2Refresh(object userData)
		{
			mNonPersistenLogicMember.mSub2Modle = UIModelManager.GetSingleton().CreateUIPrefabModel("SAO_FIY", 1024, 2, 24, 1, 1);
			mUI2DBase.GetComponent<UITexture>(mUI2DBase.GameObject.transform, mSub2UIView).mainTexture = mNonPersistenLogicMember.mSub2Modle.renderTexture;
		}

		private bool Sub2RefreshContinueNext()
		{
			return ResourceControl.ResourceManager.PrefabLoaded("SAO_FIY");
		}

		private void Sub3Refresh(object userData)
		{
			mNonPersistenLogicMember.mSub3Modle = UIModelManager.GetSingleton().CreateUIPrefabModel("SAO_ALBLX", 1024, 2, 24, 1, 1);
			mUI2DBase.GetComponent<UITexture>(mUI2DBase.GameObject.transform, mSub3UIView).mainTexture = mNonPersistenLogicMember.mSub3Modle.renderTexture;
		}

		private bool Sub3RefreshContinueNext()
		{
			return ResourceControl.ResourceManager.PrefabLoaded("SAO_ALBLX");
		}

		private void Sub4Refresh(object userData)
		{
			mNonPersistenLogicMember.mSub4Modle = UIModelManager.GetSingleton().CreateUIPrefabModel("SAO_KLDE", 1024, 2, 24, 1, 1);
			mUI2DBase.GetComponent<UITexture>(mUI2DBase.GameObject.transform, mSub4UIView).mainTexture = mNonPersistenLogicMember.mSub4Modle.renderTexture;
		}

		private bool Sub4RefreshContinueNext()
		{
			return ResourceControl.ResourceManager.PrefabLoaded("SAO_KLDE");
		}

		/// <summary>
		/// First step of the tab 2 queue. It does the same as Sub1234Init for sub-panels 5 to 8
		/// under node 2.
		/// </summary>
		private void Sub5678Init(object userData)
		{
			mUI2DBase.AddSubModule(mSubUIName5, mSub5UINodeName, mXianshi2Node, true);
			mUI2DBase.AddSubModule(mSubUIName6, mSub6UINodeName, mXianshi2Node, true);
			mUI2DBase.AddSubModule(mSubUIName7, mSub7UINodeName, mXianshi2Node, true);
			mUI2DBase.AddSubModule(mSubUIName8, mSub8UINodeName, mXianshi2Node, true);
		}

		private void Sub5Refresh(object userData)
		{
			mNonPersistenLogicMember.mSub5Modle = UIModelManager.GetSingleton().CreateUIPrefabModel("SAO_XX", 1024, 2, 24, 1, 1);
			mUI2DBase.GetComponent<UITexture>(mUI2DBase.GameObject.transform, mSub5UIView).mainTexture = mNonPersistenLogicMember.mSub5Modle.renderTexture;
		}

		private bool Sub5RefreshContinueNext()
		{
			return ResourceControl.ResourceManager.PrefabLoaded("SAO_XX");
		}

		private void Sub6Refresh(object userData)
		{
			mNonPersistenLogicMember.mSub6Modle = UIModelManager.GetSingleton().CreateUIPrefabModel("SAO_AJE", 1024, 2, 24, 1, 1);
			mUI2DBase.GetComponent<UITexture>(mUI2DBase.GameObject.transform, mSub6UIView).mainTexture = mNonPersistenLogicMember.mSub6Modle.renderTexture;
		}

		private bool Sub6RefreshContinueNext()
		{
			return ResourceControl.ResourceManager.PrefabLoaded("SAO_AJE");
		}

		private void Sub7Refresh(object userData)
		{
			mNonPersistenLogicMember.mSub7Modle = UIModelManager.GetSingleton().CreateUIPrefabModel("GGO_SN", 1024, 2, 24, 1, 1);
			mUI2DBase.GetComponent<UITexture>(mUI2DBase.GameObject.transform, mSub7UIView).mainTexture = mNonPersistenLogicMember.mSub7Modle.renderTexture;
		}

		private bool Sub7RefreshContinueNext()
		{
			return ResourceControl.ResourceManager.PrefabLoaded("GGO_SN");
		}

		private void Sub8Refresh(object userData)
		{
			mNonPersistenLogicMember.mSub8Modle = UIModelManager.GetSingleton().CreateUIPrefabModel("SAO_XLK", 1024, 2, 24, 1, 1);
			mUI2DBase.GetComponent<UITexture>(mUI2DBase.GameObject.transform, mSub8UIView).mainTexture = mNonPersistenLogicMember.mSub8Modle.renderTexture;
		}

		private bool Sub8RefreshContinueNext()
		{
			return ResourceControl.ResourceManager.PrefabLoaded("SAO_XLK");
		}
	}
}
