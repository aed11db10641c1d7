/*
 * Keeps the embattle screen's state in two nested classes. One holds per-opening UI objects, built
 * during a refresh and released by Destory. The other holds values that outlive a single opening
 * and pick heroes to put first in the hero list.
 */
using UnityEngine;
using System.Collections.Generic;
using ResControl = ResourceControl;

namespace PridaTec
{
	public partial class EmBattleSystem
	{
		/// <summary>
		/// Created anew on each Open and dropped on Close. Destory must run before it is dropped so
		/// the scene objects and renders it tracks are released.
		/// </summary>
		class NonPersistenLogicMember
		{
			public GameObject mMainCommanderObject = null;

			public WuJiangInfo mMainCommanderWuJiangInfo = null;
			public SkillBeiDongPropertyCfg mDuiZhangJiCfg = null;

			public GameObject mPioneer1Object = null;
			public GameObject mPioneer2Object = null;
			public GameObject mBackUp1Object = null;
			public GameObject mBackUp2Object = null;

			public GameObject mQuanBuTypeTable = null;
			public GameObject mGongJiTypeTable = null;
			public GameObject mFangYuTypeTable = null;
			public GameObject mFuZhuTypeTable = null;

			/// <summary>
			/// Keyed by hero Index. Each value is a cloned list item whose name is that same Index
			/// as text.
			/// </summary>
			public Dictionary<int, GameObject> mWuJiangContainer = new Dictionary<int, GameObject>();
			public Dictionary<UITexture, UIParticle> mUITextureToUIParticle = new Dictionary<UITexture, UIParticle>();

			public int mCurSelectType = -1;

			public List<WuJiangInfo> mAllWuJiangSorted = new List<WuJiangInfo>();

			public CountDownManager.CountDown mCountDown = null;
			public UILabel mCountDownLabel = null;

			/// <summary>
			/// Renders are removed before the items are destroyed. The countdown is deleted only if
			/// one exists, then nulled so a repeated call skips it.
			/// </summary>
			public void Destory()
			{
				foreach (KeyValuePair<UITexture, UIParticle> pair in mUITextureToUIParticle) {
					Singleton<UIModelManager>.GetSingleton().RemoveUIRender(pair.Value);
				}
				mUITextureToUIParticle.Clear();

				foreach (KeyValuePair<int, GameObject> pair in mWuJiangContainer) {
					GameObject.DestroyImmediate(pair.Value);
				}
				mWuJiangContainer.Clear();

				if (null != mCountDown) {
					Singleton<CountDownManager>.GetSingleton().Delete(mCountDown);
					mCountDown = null;
				}
			}
		}

		public class PersistenLogicMember
		{
			public int QiangKuang_ID_ForDef = 0;
			public int QiangKuang_Oper_Type = 0;
			/// <summary>
			/// uint.MaxValue means no hero is pinned; Close resets both pins to it.
			/// </summary>
			public uint mSpecifiedWuJiangID = uint.MaxValue;
			public uint mSpecifiedWuJiangID2 = uint.MaxValue;
		}
	}
}
