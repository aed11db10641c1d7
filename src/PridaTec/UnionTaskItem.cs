/*
 * Builds one selectable row of a union task list from a server task message. It instantiates a
 * prefab and fills in the title, the completion mark and the star display from a config entry
 * keyed by id * 10 + type, then parents the row under a UITable. All rows share the static
 * listTaskItem, and each row's GameObject name is its index there. Clicking a row's Diban toggle
 * selects that row, deselects the rest and sends the task values to UnionTaskUI. Star effects are
 * pooled particles on NGUIParticle components, and they are returned to the pool before new ones
 * attach or the row is destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
	internal class UnionTaskItem
	{
		/// <summary>
		/// Copies the message fields before calling Initial, which reads them to build the row.
		/// </summary>
		public UnionTaskItem(UITable parent, NetProto.CMsgUoionTask msg)
		{
			this.mID = msg.id;
			this.eTaskType = msg.roomtype;
			this.mStar = msg.star;
			this.mCount = msg.count;
			this.getPrize = msg.getprize;
			this.Initial(parent);
		}

		private void Initial(UITable parent)
		{
			string sourceId = string.Empty;
			string targetId = string.Empty;
			Dictionary<int, UnionTaskContentCfg> mUnionTaskContentCfgMgr = Singleton<UnionTaskContentCfgMgr>.GetSingleton().mUnionTaskContentCfgMgr;
			this.taskItem = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(ResourceControl.ResourceManager.loadImmediateCareLocal(this.mTaskItemUIName, typeof(UnityEngine.GameObject), ResourceControl.ResourceType.PREFAB, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1).Asset as UnityEngine.GameObject);
			// The name is the list count taken before the row is added at the end of Initial, so
			// it equals the row's index in listTaskItem. OnTaskChoice matches rows by this name.
			this.taskItem.name = UnionTaskItem.listTaskItem.Count.ToString();
			// The config key combines id and type; for example, id 12 with type 3 gives key 123. A
			// missing key throws KeyNotFoundException. The completion mark shows only when the
			// count exactly equals the required count.
			if (this.mCount == mUnionTaskContentCfgMgr[this.mID * 10 + this.eTaskType].mNecessaryCount)
			{
				this.taskItem.transform.FindChild(this.mCompelet).gameObject.SetActive(true);
			}
			else
			{
				this.taskItem.transform.FindChild(this.mCompelet).gameObject.SetActive(false);
			}
			for (int i = 1; i <= 6; i++)
			{
				this.taskItem.transform.FindChild(this.mStarUI + "/" + i.ToString() + "/Light").gameObject.SetActive(false);
				this.taskItem.transform.FindChild(this.mStarUI + "/" + i.ToString() + "/Dark").gameObject.SetActive(true);
			}
			this.SetStarLevel(this.mStar);
			sourceId = mUnionTaskContentCfgMgr[this.mID * 10 + this.eTaskType].mSourceID;
			targetId = mUnionTaskContentCfgMgr[this.mID * 10 + this.eTaskType].mTargetID;
			// Fills the title format string with the name from UnionTaskUI.AccrodingIDReturnName
			// and the required count.
			this.taskItem.transform.FindChild(this.mBiaoTi).GetComponent<UILabel>().text = string.Format(StrTable.getStr(101439u, "Code.txt"), UnionTaskUI.AccrodingIDReturnName(this.mID, sourceId, targetId), mUnionTaskContentCfgMgr[this.mID * 10 + this.eTaskType].mNecessaryCount);
			this.taskItem.transform.FindChild(UnionTaskItem.mDiban).GetComponent<UIToggle>().value = false;
			UIEventListener.Get(this.taskItem.transform.FindChild(UnionTaskItem.mDiban).gameObject).onClick += new UIEventListener.VoidDelegate(this.OnTaskChoice);
			UnionTaskItem.listTaskItem.Add(this.taskItem);
			CommonUtils.AddChild(parent.gameObject, this.taskItem);
			// Asks the table to lay out its children again so the new row is placed.
			parent.repositionNow = true;
		}

		/// <summary>
		/// First clears every effect and darkens all six stars, then lights stars 1 to star. With
		/// star 4, stars 1 to 4 light with the one-shot effect and 5 and 6 stay dark. With star 6,
		/// all six use the other effect. A value of 0 or less lights none.
		/// </summary>
		public void SetStarLevel(int star)
		{
			this.mStar = star;
			for (int i = 1; i <= 6; i++)
			{
				this.DeleteEffect(i);
				this.taskItem.transform.FindChild(this.mStarUI + "/" + i.ToString() + "/Dark").gameObject.SetActive(true);
				this.taskItem.transform.FindChild(this.mStarUI + "/" + i.ToString() + "/Light").gameObject.SetActive(false);
			}
			for (int j = 1; j <= star; j++)
			{
				if (star == 6)
				{
					this.PlayEffectRepeat(j);
				}
				else
				{
					this.PlayEffectOnce(j);
				}
				this.taskItem.transform.FindChild(this.mStarUI + "/" + j.ToString() + "/Light").gameObject.SetActive(true);
				this.taskItem.transform.FindChild(this.mStarUI + "/" + j.ToString() + "/Dark").gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Any particle already attached at Star/index/effect goes back to the pool and is detached
		/// first, so effects do not stack. PlayEffectRepeat follows the same steps and differs only
		/// in the pooled effect name.
		/// </summary>
		public void PlayEffectOnce(int index)
		{
			if (CommonUtils.GetComponent<NGUIParticle>(this.taskItem, string.Format("{0}/{1}/{2}", this.mStarUI, index, this.mParticle)).mInstance != null)
			{
				Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(CommonUtils.GetComponent<NGUIParticle>(this.taskItem, string.Format("{0}/{1}/{2}", this.mStarUI, index, this.mParticle)).mInstance, false);
				CommonUtils.GetComponent<NGUIParticle>(this.taskItem, string.Format("{0}/{1}/{2}", this.mStarUI, index, this.mParticle)).UnHandleMatche();
			}
			CommonUtils.GetComponent<NGUIParticle>(this.taskItem, string.Format("{0}/{1}/{2}", this.mStarUI, index, this.mParticle)).HandleMatche(Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_gonghuirenwu_shuaxin", false, 0, false).ParticleGO, false);
		}

		public void PlayEffectRepeat(int index)
		{
			if (CommonUtils.GetComponent<NGUIParticle>(this.taskItem, string.Format("{0}/{1}/{2}", this.mStarUI, index, this.mParticle)).mInstance != null)
			{
				Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(CommonUtils.GetComponent<NGUIParticle>(this.taskItem, string.Format("{0}/{1}/{2}", this.mStarUI, index, this.mParticle)).mInstance, false);
				CommonUtils.GetComponent<NGUIParticle>(this.taskItem, string.Format("{0}/{1}/{2}", this.mStarUI, index, this.mParticle)).UnHandleMatche();
			}
			CommonUtils.GetComponent<NGUIParticle>(this.taskItem, string.Format("{0}/{1}/{2}", this.mStarUI, index, this.mParticle)).HandleMatche(Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_gonghuirenwu_manxingji", false, 0, false).ParticleGO, false);
		}

		public void DeleteEffect(int index)
		{
			// Returns early when the star has no NGUIParticle component, so clearing a star
			// without one is harmless.
			if (null == CommonUtils.GetComponent<NGUIParticle>(this.taskItem, string.Format("{0}/{1}/{2}", this.mStarUI, index, this.mParticle)))
			{
				return;
			}
			if (CommonUtils.GetComponent<NGUIParticle>(this.taskItem, string.Format("{0}/{1}/{2}", this.mStarUI, index, this.mParticle)).mInstance != null)
			{
				Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(CommonUtils.GetComponent<NGUIParticle>(this.taskItem, string.Format("{0}/{1}/{2}", this.mStarUI, index, this.mParticle)).mInstance, false);
				CommonUtils.GetComponent<NGUIParticle>(this.taskItem, string.Format("{0}/{1}/{2}", this.mStarUI, index, this.mParticle)).UnHandleMatche();
			}
		}

		/// <summary>
		/// go is the Diban child, so its parent's name is the row index set in Initial. Only the
		/// matching row's toggle is left on.
		/// </summary>
		private void OnTaskChoice(GameObject go)
		{
			for (int i = 0; i < UnionTaskItem.listTaskItem.Count; i++)
			{
				if (go.transform.parent.gameObject.name == i.ToString())
				{
					UnionTaskItem.listTaskItem[i].transform.FindChild(UnionTaskItem.mDiban).GetComponent<UIToggle>().value = true;
				}
				else
				{
					UnionTaskItem.listTaskItem[i].transform.FindChild(UnionTaskItem.mDiban).GetComponent<UIToggle>().value = false;
				}
			}
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionTaskUI>().SetUnionTaskPanleInfo(this.mID, this.eTaskType, this.mStar, this.mCount, this.getPrize);
		}

		/// <summary>
		/// Turns on only the first row's toggle. Unlike a click, it does not push task values to
		/// UnionTaskUI.
		/// </summary>
		public static void FirstOpenTaskUI()
		{
			if (UnionTaskItem.listTaskItem.Count != 0)
			{
				foreach (GameObject gameObject in UnionTaskItem.listTaskItem)
				{
					gameObject.transform.FindChild(UnionTaskItem.mDiban).GetComponent<UIToggle>().value = true;
					break;
				}
			}
		}

		public void OnDestroyTaskItem()
		{
			// The null check makes repeated calls do nothing after the first.
			if (this.taskItem == null)
			{
				return;
			}
			for (int i = 1; i <= 6; i++)
			{
				this.DeleteEffect(i);
			}
			// Removed from the shared list before destruction so later loops over listTaskItem do
			// not touch a destroyed object.
			UnionTaskItem.listTaskItem.Remove(this.taskItem);
			UnityEngine.Object.DestroyImmediate(this.taskItem);
			this.taskItem = null;
		}

		private string mTaskItemUIName = "UnionTaskItem";

		private string mBiaoTi = "BiaoTi";

		private string mCompelet = "Compelet";

		private string mStarUI = "Star";

		private string mParticle = "effect";

		private static string mDiban = "Diban";

		public int mID;

		public int eTaskType;

		public int mStar;

		public int mCount;

		public int mMaxCount;

		public bool getPrize;

		private GameObject taskItem;

		private const int MAX_STARLEVEL = 6;

		/// <summary>
		/// One list is shared by every row instance and is read by the static FirstOpenTaskUI and
		/// by each row's click handler.
		/// </summary>
		public static List<GameObject> listTaskItem = new List<GameObject>();
	}
}
