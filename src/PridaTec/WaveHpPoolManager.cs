/*
 * Pools floating damage and heal number labels shown over units, reusing PreWaveHp entries instead
 * of creating a GameObject per hit. Init fills the per-type color and scale table, creates the
 * persistent root and a first batch of entries, then warms them up. Callers ask for a label
 * through the type overload, which can fold a number into a recent label on the same unit, or else
 * takes a free entry through the color overload and records it in the normal or top list and under
 * its unit. RetrieveInstant hands an entry back, and Update later hides handed-back GameObjects,
 * one per call, while ageing each unit's labels.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProto;

namespace PridaTec
{
	//卷血预设池管理
	class WaveHpPoolManager : Singleton<WaveHpPoolManager>
	{

		#region **************************************************Properties
		/// <summary>
		/// Every entry ever created; it grows by preCreatCount when no entry is free, and it is
		/// searched linearly both to take an entry and to return one.
		/// </summary>
		private List<PreWaveHp> waveHpPool;
		/// <summary>
		/// Entries handed back whose GameObject is still active; Update hides them once
		/// unusedOverTime reports true, and reusing an entry removes it from here first.
		/// </summary>
		private List<PreWaveHp> fakeActiveWaveHpPool;
		/// <summary>
		/// Entries in use, oldest first; once it holds maxCount, the entry at index 0 is handed
		/// back before another is given out. usedTopedWaveHps works the same way for top labels.
		/// </summary>
		private List<PreWaveHp> usedWaveHps = new List<PreWaveHp>();
		private List<PreWaveHp> usedTopedWaveHps = new List<PreWaveHp>();
		private int maxCount = 10;


		/// <summary>
		/// Widget, top and bottom colors plus start and end scale for each type, read by the type
		/// overload; a type missing here makes that lookup throw KeyNotFoundException.
		/// </summary>
		private Dictionary<WAVEHPTYPE, WaveHpColorAndScale> WaveHpColors = new Dictionary<WAVEHPTYPE, WaveHpColorAndScale>();

		//记录每个Unit身上飘血的Label，Unit消失时记录列表也应相应清除
		private Dictionary<Unit, List<StayWaveHp>> WaveHpUnits = new Dictionary<Unit, List<StayWaveHp>>();
		/// <summary>
		/// Only read and set in RetrieveInstant, where it is reset from the remaining normal
		/// entries.
		/// </summary>
		private int maxDepth;
		private const int mTopDepth = 100;
		
		private GameObject waveHpPoolRoot;
		public GameObject WaveHpPoolRoot
		{
			get { return waveHpPoolRoot; }
			set { waveHpPoolRoot = value; }
		}
		const int preCreatCount = 20;
		#endregion


		#region **************************************************Inits
		/// <summary>
		/// Must run once before any label is requested: the table is filled with Dictionary.Add, so
		/// a second call throws on the duplicate keys.
		/// </summary>
		public void Init()
		{
			WaveHpColors.Add(WAVEHPTYPE.NORMALHIT_MAIN, new WaveHpColorAndScale(new Color(255/255f, 157/255f, 135/255f, 255/255f), new Color(255/255f, 0/255f, 0/255f, 255/255f), new Color(255/255f, 255/255f, 255/255f, 255/255f), new Vector3(0.25f, 0.25f, 1f), new Vector3(0.5f, 0.5f, 1f)));
			WaveHpColors.Add(WAVEHPTYPE.NORMALHIT_ENEMY, new WaveHpColorAndScale(new Color(230/255f, 245/255f, 255/255f, 255/255f), new Color(171/255f, 214/255f, 255/255f, 255/255f), new Color(255/255f, 255/255f, 255/255f, 255/255f), new Vector3(0.25f, 0.25f, 1f), new Vector3(0.5f, 0.5f, 1f)));
			WaveHpColors.Add(WAVEHPTYPE.BAOJI, new WaveHpColorAndScale(new Color(255/255f, 216/255f, 0/255f, 255/255f), new Color(2.8977273f, 0/255f, 0/255f, 255/255f), new Color(255/255f, 255/255f, 255/255f, 255/255f), new Vector3(0.3f, 0.3f, 1f), new Vector3(0.6f, 0.6f, 1f)));
			WaveHpColors.Add(WAVEHPTYPE.NORMALHEAL, new WaveHpColorAndScale(new Color(195/255f, 253/255f, 40/255f, 255/255f), new Color(39/255f, 139/255f, 0/255f, 255/255f), new Color(192/255f, 254/255f, 39/255f, 255/255f), new Vector3(0.25f, 0.25f, 1f), new Vector3(0.5f, 0.5f, 1f)));
			WaveHpColors.Add(WAVEHPTYPE.LanSe, new WaveHpColorAndScale(new Color32(185, 222, 255, 255), new Color32(9, 135, 249, 255), new Color(255/255f, 255/255f, 255/255f, 255/255f), new Vector3(0.25f, 0.25f, 1f), new Vector3(0.5f, 0.5f, 1f)));
			WaveHpColors.Add(WAVEHPTYPE.ZiSe, new WaveHpColorAndScale(new Color32(205, 191, 206, 255), new Color32(238, 0, 255, 255), new Color(255/255f, 255/255f, 255/255f, 255/255f), new Vector3(0.25f, 0.25f, 1f), new Vector3(0.5f, 0.5f, 1f)));
			WaveHpColors.Add(WAVEHPTYPE.ShenZiSe, new WaveHpColorAndScale(new Color32(211, 200, 238, 255), new Color32(101, 45, 204, 255), new Color(255/255f, 255/255f, 255/255f, 255/255f), new Vector3(0.25f, 0.25f, 1f), new Vector3(0.5f, 0.5f, 1f)));
			WaveHpColors.Add(WAVEHPTYPE.JuHuangSe, new WaveHpColorAndScale(new Color32(254, 200, 149, 255), new Color32(216, 103, 06, 255), new Color(255/255f, 255/255f, 255/255f, 255/255f), new Vector3(0.25f, 0.25f, 1f), new Vector3(0.5f, 0.5f, 1f)));
			WaveHpColors.Add(WAVEHPTYPE.HuangSe, new WaveHpColorAndScale(new Color32(255, 234, 127, 255), new Color32(248, 196, 13, 255), new Color(255/255f, 255/255f, 255/255f, 255/255f), new Vector3(0.25f, 0.25f, 1f), new Vector3(0.5f, 0.5f, 1f)));
			WaveHpColors.Add(WAVEHPTYPE.HongSe, new WaveHpColorAndScale(new Color32(255, 0, 0, 255), new Color32(255, 0, 0, 255), new Color(255/255f, 255/255f, 255/255f, 255/255f), new Vector3(0.25f, 0.25f, 1f), new Vector3(0.5f, 0.5f, 1f)));
			WaveHpColors.Add(WAVEHPTYPE.LvSe, new WaveHpColorAndScale(new Color32(0, 255, 0, 255), new Color32(0, 255, 0, 255), new Color(255/255f, 255/255f, 255/255f, 255/255f), new Vector3(0.25f, 0.25f, 1f), new Vector3(0.5f, 0.5f, 1f)));
			WaveHpColors.Add(WAVEHPTYPE.HongSeSmall, new WaveHpColorAndScale(new Color32(252, 144, 141, 255), new Color32(253, 23, 03, 255), new Color(255/255f, 255/255f, 255/255f, 255/255f), new Vector3(0.2f, 0.2f, 1f), new Vector3(0.3f, 0.3f, 1f)));

			waveHpPoolRoot = new GameObject("WaveHpPoolRoot");
			waveHpPoolRoot.layer = LayerMask.NameToLayer("NGUI_3D");

			waveHpPool = new List<PreWaveHp>();
			fakeActiveWaveHpPool = new List<PreWaveHp>();
			GameObject.DontDestroyOnLoad(waveHpPoolRoot);
			// The lists above must exist before increasePool adds the first 20 entries.
			increasePool();
			GameObject item = null;
			//生成10个飘血数字预热
			for (int i = 0; i < 10; i++)
			{
				// Unit is null, so no merge is tried and nothing is tracked per unit; each label
				// is handed straight back, which queues it in fakeActiveWaveHpPool for Update to
				// hide.
				item = GetWaveHpInstant(Vector3.zero, i.ToString(), WAVEHPTYPE.NORMALHIT_MAIN, null);
				RetrieveInstant(item);
			}
			// The last warm-up GameObject is hidden at once instead of waiting for Update.
			item.SetActive(false);
		}
		#endregion

		
		#region **************************************************Instantiates
		/// <summary>
		/// Clears mNoReInited on each entry's UIPanel, then empties the pool list.
		/// </summary>
		public void UnInit()
		{
			int count = waveHpPool.Count;
			for (int i = 0; i < count; i++)
			{
				waveHpPool[i].WaveHp.GetComponent<UIPanel>().mNoReInited = false;
			}
			waveHpPool.Clear();
		}
		/// <summary>
		/// Adds preCreatCount (20) new entries; Init calls it once, and GetWaveHpInstant calls it
		/// again whenever it finds no free entry.
		/// </summary>
		void increasePool()
		{
			for (int i = 0; i < preCreatCount; i++)
			{
				waveHpPool.Add(new PreWaveHp());
			}
		}

		/// <summary>
		/// Takes the first entry whose Used flag is false, applies the given text, colors, scales
		/// and fade time, and returns its GameObject; with none free it grows the pool by 20 and
		/// retries.
		/// </summary>
		public GameObject GetWaveHpInstant(Vector3 pos, string val, Color widgetCol, Color topCol, Color bottomCol, Vector3 fromScale, Vector3 toScale, Unit unit, WAVEHPTYPE waveHpType, bool top = false, bool small = false,float alphaDruation = 0.8f)
		{
			PreWaveHp item = null;
			foreach (var waveHp in waveHpPool)
			{
				if (waveHp.Used == false)
				{
					item = waveHp;
					break;
				}
			}
			if (item != null)
			{
				// Caps each list at maxCount: with 10 normal labels in use, the 11th request first
				// hands back usedWaveHps[0], the oldest one.
				if (usedWaveHps.Count >= maxCount)
				{
					RetrieveInstant(usedWaveHps[0].WaveHp);
				}

				if (usedTopedWaveHps.Count >= maxCount)
				{
					RetrieveInstant(usedTopedWaveHps[0].WaveHp);
				}

				//fake active
					if (item.WaveHp.activeSelf)
					{
						fakeActiveWaveHpPool.Remove(item);
					}
					item.setFakeActive(true);
				

				item.setWaveHp(pos, val, widgetCol, topCol, bottomCol, fromScale, toScale, waveHpType, small);
				item.setWaveHpAlphaDruation(alphaDruation);

				// Top labels get depth 100 and are counted in their own capped list.
				if (top)
				{
					item.setDepth(mTopDepth);
					usedTopedWaveHps.Add(item);
				}
				else
				{
					usedWaveHps.Add(item);
				}

				// Links the entry to its unit so the merge overload can find it and Update can age
				// it.
				if (unit != null)
				{
					List<StayWaveHp> waveHpsInfo;
					if (!WaveHpUnits.TryGetValue(unit, out waveHpsInfo))
					{
						waveHpsInfo = new List<StayWaveHp>();
						WaveHpUnits.Add(unit, waveHpsInfo);
					}
					waveHpsInfo.Add(new StayWaveHp(item));
				}
				return item.WaveHp;
			}
			else
			{
				increasePool();
				return GetWaveHpInstant(pos, val, widgetCol, topCol, bottomCol, fromScale, toScale, unit, waveHpType);
			}			
		}

		public class DepthClass
		{
			public int depth;
			public PreWaveHp waveHp;
		}
		/// <summary>
		/// Finds the entry that owns go by a linear search, lets it reset itself, removes it from
		/// both used lists and from every unit list that holds it, then queues it for Update to
		/// hide.
		/// </summary>
		public void RetrieveInstant(GameObject go)
		{
			PreWaveHp pwh = null;
            foreach (var item in waveHpPool)
            {
                if (item.WaveHp == go)
                {
                    pwh = item;
                    break;
                }
            }
            pwh.retreive();
			usedWaveHps.Remove(pwh);
            usedTopedWaveHps.Remove(pwh);

			// The key is removed after the loop because a Dictionary cannot be changed while it is
			// being enumerated; only the last unit whose list became empty is remembered.
			Unit key = null;
			foreach (var wp in WaveHpUnits)
			{
				StayWaveHp item = wp.Value.Find(x => x.mPreWaveHp == pwh);
				if (item != null)
				{
					wp.Value.Remove(item);
					if (wp.Value.Count == 0)
						key = wp.Key;
				}				
			}
			if (key != null)
				WaveHpUnits.Remove(key);
			
			// When the returned entry held maxDepth, the newest remaining normal entry's depth
			// becomes the new maximum, or 0 if none remain.
			if (pwh.getDepth() == maxDepth)
			{
				if (usedWaveHps.Count > 0)
				{
					maxDepth = usedWaveHps[usedWaveHps.Count - 1].getDepth();
				}
				else
				{
					maxDepth =  0;
				}
			}
			fakeActiveWaveHpPool.Add(pwh);
			


		}
		#endregion -------------------

		#region **************************************************else
		/// <summary>
		/// Hides at most one expired entry per call, and the break right after RemoveAt keeps the
		/// cached count from running past the shortened list. It then adds the frame time to every
		/// tracked label's stay time, which the merge overload compares with 0.5 s.
		/// </summary>
		public void Update()
		{
			int count = fakeActiveWaveHpPool.Count;
			for (int i = 0; i < count; i++)
			{
				if (fakeActiveWaveHpPool[i].unusedOverTime())
				{
					fakeActiveWaveHpPool[i].WaveHp.SetActive(false);
					fakeActiveWaveHpPool.RemoveAt(i);
					break;
				}
			}
			foreach (var kv in WaveHpUnits)
			{
				count = kv.Value.Count;
				for (int i = 0; i < count; i++)
				{
					kv.Value[i].mCurStayTime += Time.deltaTime;
				}
			}
		}

		//飘血合并
		public GameObject GetWaveHpInstant(Vector3 pos, string val, WAVEHPTYPE type, Unit unit, bool top = false, bool small = false, float alphaDruation = 0.8f)
		{
			// Merge path: when val is an integer, some label on the unit has stayed under 0.5 s,
			// and the unit's newest label has an integer text and the same type, that label shows
			// the sum and is returned. For example, newest "120" plus val "30" shows "150".
			// Otherwise the call falls through to the color overload with WaveHpColors[type].
			int oldValue = 0, newValue = 0;
			if (unit != null)
			{
				List<StayWaveHp> waveHpsInfo;
				// The unit's list is created even when no merge happens, so the color overload
				// then appends the new label to it.
				if (!WaveHpUnits.TryGetValue(unit, out waveHpsInfo))
				{
					waveHpsInfo = new List<StayWaveHp>();
					WaveHpUnits.Add(unit, waveHpsInfo);
				}

				// oldValue holds the incoming value and is added to the shown amount on merge.
				if (int.TryParse(val, out oldValue))
				{
					for (int i = waveHpsInfo.Count - 1; i >= 0; i--)
					{
						if (waveHpsInfo[i].mCurStayTime < 0.5f && int.TryParse(waveHpsInfo[waveHpsInfo.Count - 1].mPreWaveHp.valString, out newValue) && waveHpsInfo[waveHpsInfo.Count - 1].mPreWaveHp.mWaveHpType == type)
						{
							waveHpsInfo[waveHpsInfo.Count - 1].mPreWaveHp.setText((oldValue + newValue).ToString(), type);
							return waveHpsInfo[waveHpsInfo.Count - 1].mPreWaveHp.WaveHp;
						}
					}
				}
			}
			return GetWaveHpInstant(pos, val, WaveHpColors[type].WidgetCol, WaveHpColors[type].TopCol, WaveHpColors[type].BottomCol, WaveHpColors[type].FromScale, WaveHpColors[type].ToScale, unit, type, top ,small, alphaDruation);
		}

		/// <summary>
		/// Counts pool entries whose GameObject is active, including handed-back ones Update has
		/// not hidden yet, and logs the count at error level.
		/// </summary>
		public void DebugLog()
		{
			int x = 0;
			Debug.LogError("---------------------------------------");
			foreach (var item in waveHpPool)
			{
				if (item.WaveHp.activeSelf)
				{
					x++;
				}				
			}
			Debug.LogError("WaveHpPoolManager used count " + x);
		}
		#endregion -------------------
	}
}
