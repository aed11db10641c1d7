/*
 * Opens a window with ten tab toggles that all feed one texture view. Open hooks a shared
 * validator on toggles 1 to 10 and on the close button. When a toggle switches on, the validator
 * reads the tab number from the toggle's parent name and asks the delayed-asset manager to load
 * that tab's texture into the view. Close releases the window and the per-opening state.
 */
using UnityEngine;

namespace PridaTec
{
    public class TemplateToggle : BaseUI
	{
		private class NonPersistenLogicMember
        {
			public int mToggleIndex = -1;
		}

		private NonPersistenLogicMember mNonPersistenLogicMember;

		private string mUIName = "Template/TemplateToggle";

		private string mClose = "XianShi_5_20/GuanBi";

		/// <summary>
		/// Formatted with 1 to 10 in Open. The numbered node is the toggle's parent, whose name
		/// Toggled parses back into the tab number.
		/// </summary>
		private string mToggleName = "XianShi_5_20/LeiXingBiaoQian/{0}/WeiXuanZhong";
		/// <summary>
		/// The single texture every tab writes to, so each tab's request replaces the one before
		/// it.
		/// </summary>
		private string mView = "XianShi_5_20/View";

		public override void Init()
		{
			mState = UIModulesState.init;
		}

		public override void UnInit()
		{
			mState = UIModulesState.unInit;
		}

		/// <summary>
		/// Only the open state blocks a second call. Setup runs in one go here, so the state
		/// becomes open at the end.
		/// </summary>
		public void Open()
		{
			if (mState == UIModulesState.open)
			{
				return;
			}

			mNonPersistenLogicMember = new NonPersistenLogicMember();

			mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

			for (int i = 1; i <= 10; i++)
            {
				mUI2DBase.GetComponent<UIToggle>(mUI2DBase.GameObject.transform, string.Format(mToggleName, i)).validator = Toggled;
			}

			UIEventListener.Get(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mClose).gameObject).onClick = CloseOnClick;

			mUI2DBase.Show("");
			mState = UIModulesState.open;
		}

		private void CloseOnClick(GameObject obj)
		{
			Close();
		}

		/// <summary>
		/// Closing twice, or before Open, does nothing, because only the open state is handled.
		/// </summary>
		public override void Close()
		{
			if (mState == UIModulesState.open)
			{
				mNonPersistenLogicMember = null;

				mUI2DBase.Hide();
				UIManager.GetSingleton().Destory2DUI(mUI2DBase);
				mUI2DBase = null;
				mState = UIModulesState.close;
			}
		}

		/// <summary>
		/// Runs on each toggle change. Switching off, a null object or a non-numeric parent name
		/// does nothing, and an index outside 1 to 10 matches no case. It always returns true.
		/// </summary>
		private bool Toggled(bool choice, GameObject obj)
		{
			int index;
			if (choice && null != obj && null != obj.transform.parent && int.TryParse(obj.transform.parent.name, out index))
			{
				switch (index)
				{
					case 1:
						Refresh1();
						break;
					case 2:
						Refresh2();
						break;
					case 3:
						Refresh3();
						break;
					case 4:
						Refresh4();
						break;
					case 5:
						Refresh5();
						break;
					case 6:
						Refresh6();
						break;
					case 7:
						Refresh7();
						break;
					case 8:
						Refresh8();
						break;
					case 9:
						Refresh9();
						break;
					case 10:
						Refresh10();
						break;
				}
			}
			return true;
		}

		/// <summary>
		/// Passes this window as owner together with the texture name. Refresh2 to Refresh10 differ
		/// only in that name.
		/// </summary>
		private void Refresh1()
		{
			UIAssetDelayCommandMgr.GetSingleton().SetDelayTexture(this, mUI2DBase.GetComponent<UITexture>(mUI2DBase.GameObject.transform, mView), "XG_a01", null, 2, null);
        }

		private void Refresh2()
		{
			UIAssetDelayCommandMgr.GetSingleton().SetDelayTexture(this, mUI2DBase.GetComponent<UITexture>(mUI2DBase.GameObject.transform, mView), "XG_a02", null, 2, null);
		}

		private void Refresh3()
		{
			UIAssetDelayCommandMgr.GetSingleton().SetDelayTexture(this, mUI2DBase.GetComponent<UITexture>(mUI2DBase.GameObject.transform, mView), "XG_a03", null, 2, null);
		}

		private void Refresh4()
		{
			UIAssetDelayCommandMgr.GetSingleton().SetDelayTexture(this, mUI2DBase.GetComponent<UITexture>(mUI2DBase.GameObject.transform, mView), "XG_b01", null, 2, null);
		}

		private void Refresh5()
		{
			UIAssetDelayCommandMgr.GetSingleton().SetDelayTexture(this, mUI2DBase.GetComponent<UITexture>(mUI2DBase.GameObject.transform, mView), "XG_b02", null, 2, null);
		}

		private void Refresh6()
		{
			UIAssetDelayCommandMgr.GetSingleton().SetDelayTexture(this, mUI2DBase.GetComponent<UITexture>(mUI2DBase.GameObject.transform, mView), "XG_b03", null, 2, null);
		}

		private void Refresh7()
		{
			UIAssetDelayCommandMgr.GetSingleton().SetDelayTexture(this, mUI2DBase.GetComponent<UITexture>(mUI2DBase.GameObject.transform, mView), "XG_c01", null, 2, null);
		}

		private void Refresh8()
		{
			UIAssetDelayCommandMgr.GetSingleton().SetDelayTexture(this, mUI2DBase.GetComponent<UITexture>(mUI2DBase.GameObject.transform, mView), "XG_c02", null, 2, null);
		}

		private void Refresh9()
		{
			UIAssetDelayCommandMgr.GetSingleton().SetDelayTexture(this, mUI2DBase.GetComponent<UITexture>(mUI2DBase.GameObject.transform, mView), "XG_c03", null, 2, null);
		}

		private void Refresh10()
		{
			UIAssetDelayCommandMgr.GetSingleton().SetDelayTexture(this, mUI2DBase.GetComponent<UITexture>(mUI2DBase.GameObject.transform, mView), "XG_d01", null, 2, null);
		}
	}
}
