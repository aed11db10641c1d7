/*
 * Shows a window listing every place where one goods item can be obtained, and sends the player to
 * the chosen place when a row is clicked. Open builds the 2D UI, binds the close button and hooks
 * WrapCallBack into the scroll list's UIWrapContent. Refresh then fills the header from the item's
 * GoodsPropertyCfg and turns its mOutPutLocation codes into row tables keyed by row index. At most
 * five row objects are recycled by the wrap content, which reports negative realIndex values, so
 * every lookup uses -realIndex. Goods, play-times and sweep events update the held and needed
 * counts or redraw the selected stage row until Close tears everything down.
 */
using ResourceControl;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace PridaTec
{
	public class HuoQuTuJingUI : BaseUI
	{
		/// <summary>
		/// State that lives only while the window is open: Open creates it, and Close destroys and
		/// drops it. The three row tables are keyed by row index (0, 1, 2, …), while mItemRealIndex
		/// maps each recycled row object to the wrap realIndex (0 or below) it currently shows.
		/// </summary>
		private class NonPersistenLogicMember
		{
			public string mOriName;
			/// <summary>
			/// Quantity still wanted. OnEvent lowers it as the held count grows, never below 0, and
			/// a click on a stage row passes it to KuaiSuSaoDang.
			/// </summary>
			public int mNeedCount;
			/// <summary>
			/// Last held count read by GetOldHoldCount; OnEvent compares it before and after a
			/// goods change to find how many were gained.
			/// </summary>
			public int mOldHoldCount;
			/// <summary>
			/// Row object and stage ID of the last clicked stage row whose GetGuanKaXinJi value was
			/// 3, so play-times and sweep results redraw just that row.
			/// </summary>
			public GameObject mCurSelectItem;
			public int mCurId;
			/// <summary>
			/// Row objects made by Refresh, at most five; they are destroyed by Destory or by the
			/// next Refresh.
			/// </summary>
			public List<GameObject> mItems = new List<GameObject>();
			public Dictionary<GameObject, int> mItemRealIndex = new Dictionary<GameObject, int>();
			/// <summary>
			/// Out-location code per row; its Count is the total number of rows that Refresh hands
			/// to the wrap content.
			/// </summary>
			public Dictionary<int, uint> mRealIndexOutLocation = new Dictionary<int, uint>();
			/// <summary>
			/// Stage ID (code 1) or region ID (code 6) per row; rows of the single-row codes have
			/// no entry here.
			/// </summary>
			public Dictionary<int, int> mRealIndexItemInfo = new Dictionary<int, int>();
			public Dictionary<int, string> mRealIndexOutDoorDes = new Dictionary<int, string>();
			/// <summary>
			/// Destroys the row objects at once and clears the object-to-index map; the per-row
			/// tables are left alone because Close drops the whole object right after.
			/// </summary>
			public void Destory()
			{
				for (int i = 0; i < this.mItems.Count; i++)
				{
					UnityEngine.Object.DestroyImmediate(this.mItems[i]);
				}
				this.mItems.Clear();
				this.mItemRealIndex.Clear();
			}
		}
		private class PersistenLogicMember
		{
		}
		private HuoQuTuJingUI.NonPersistenLogicMember mNonPersistenLogicMember;
		private HuoQuTuJingUI.PersistenLogicMember mPersistenLogicMember;
		/// <summary>
		/// Routes registered events to OnEvent; it is built in Init, so Init must run before Open
		/// registers anything on it.
		/// </summary>
		private EventReceiver mEventReceiver;
		/// <summary>
		/// Name passed to Create2DUI; the strings after it are child paths looked up under the UI
		/// root or under one row object.
		/// </summary>
		private string mName = "HuoQuTuJing";
		private string mCloseBtn = "Close";
		private string mKillEvent = "KillEvent";
		private string mBeiJing = "BeiJing";
		private string mWuPing = "WuPing";
		private string mWuPingIcon = "WuPing/Icon";
		private string mWuPingCount = "WuPing/Count";
		private string mWuPiangName = "WuPing/Name";
		private string mWuPingSuiPian = "WuPing/SuiPian";
		private string mScrollView = "Scroll View";
		private string mWrapName = "Scroll View/UIWrap";
		/// <summary>
		/// Prefab loaded once per row object; Icon, Label1 to Label3 and JingYinMark below it are
		/// paths inside that prefab.
		/// </summary>
		private string mDropItemName = "HuoQuTuJing_Item";
		private string mDropItemIcon = "Icon";
		private string mDropItemLabel1 = "Label1";
		private string mDropItemLabel2 = "Label2";
		private string mDropItemLabel3 = "Label3";
		private string mJingYinMark = "JingYinMark";
		private string mNoOutPut = "WuCanChuWeiZhi";
		/// <summary>
		/// These four events are only wanted while the window is open: Open registers them and
		/// Close unregisters them, so the two calls must stay paired.
		/// </summary>
		private void RegistNonPersistenEvent()
		{
			this.mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_SET_GOODS);
			this.mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
			this.mEventReceiver.RegisterEvent(EEventName.EN_FB_PLAY_TIMES_UPDATE);
			this.mEventReceiver.RegisterEvent(EEventName.EN_SAODANG_RET);
		}
		private void UnRegistNonPersistenEvent()
		{
			this.mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_SET_GOODS);
			this.mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
			this.mEventReceiver.UnregisterEvent(EEventName.EN_FB_PLAY_TIMES_UPDATE);
			this.mEventReceiver.UnregisterEvent(EEventName.EN_SAODANG_RET);
		}
		private void RegistPersistenEvent()
		{
		}
		private void UnRegistPersistenEvent()
		{
		}
		/// <summary>
		/// Must come before Open, since Open and Close use mEventReceiver, which is only created
		/// here.
		/// </summary>
		public override void Init()
		{
			this.mPersistenLogicMember = new HuoQuTuJingUI.PersistenLogicMember();
			this.mEventReceiver = new EventReceiver(new LogicEventHandler(this.OnEvent));
			this.RegistPersistenEvent();
			this.mState = UIModulesState.init;
		}
		/// <summary>
		/// Only drops the receiver and sets the state; it does not close a window that is still
		/// open.
		/// </summary>
		public override void UnInit()
		{
			this.UnRegistPersistenEvent();
			this.mEventReceiver = null;
			this.mState = UIModulesState.unInit;
		}
		/// <summary>
		/// Returns early when already open, so a second call does not create a second UI. The list
		/// stays empty until Refresh is called.
		/// </summary>
		public void Open(bool needMove = false)
		{
			if (this.mState == UIModulesState.open)
			{
				return;
			}
			// A fresh state object on every open, so nothing carries over from an earlier showing.
			this.mNonPersistenLogicMember = new HuoQuTuJingUI.NonPersistenLogicMember();
			this.mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(this.mName, UI2DBase.DepthLevel.Level_1920, UI2DBase.IntractiveWhitSceneType.Default);
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(this.mUI2DBase.GameObject, this.mCloseBtn), 1, new UIEventListener.VoidDelegate[]
			{
				new UIEventListener.VoidDelegate(this.CloseOnClick)
			}, null, null, false);
			GameObject wrapObject = this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mWrapName).gameObject;
			UIWrapContent wrapContent = this.mUI2DBase.GetComponent<UIWrapContent>(this.mUI2DBase.GameObject.transform, this.mWrapName);
			// The wrap content calls WrapCallBack each time it assigns a realIndex to a row
			// object; this is what fills the row labels.
			wrapContent.onInitializeItem = new UIWrapContent.OnInitializeItem(this.WrapCallBack);
			this.mUI2DBase.Show("");
			// The state must be open before the steps below run, because OpenMoveAnimation returns
			// at once unless the state is open.
			this.mState = UIModulesState.open;
			this.RegistUpdate();
			this.RegistNonPersistenEvent();
			if (needMove)
			{
				this.OpenMoveAnimation();
			}
			this.OpenPost();
		}
		/// <summary>
		/// Does nothing unless open. Update and events are unregistered before
		/// mNonPersistenLogicMember is set to null, so no handler reaches the dropped state. Row
		/// objects are destroyed before the 2D UI. Afterwards it posts HUOQUTUJINGCLOSE and closes
		/// GoodsComposeUI in every case.
		/// </summary>
		public override void Close()
		{
			if (this.mState == UIModulesState.open)
			{
				this.UnRegistUpdate();
				this.UnRegistNonPersistenEvent();
				this.mNonPersistenLogicMember.Destory();
				this.mNonPersistenLogicMember = null;
				this.mUI2DBase.Hide();
				Singleton<UIManager>.GetSingleton().Destory2DUI(this.mUI2DBase);
				this.mUI2DBase = null;
				this.mState = UIModulesState.close;
				Event closeEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.HUOQUTUJINGCLOSE, null);
				Singleton<EventManager>.GetSingleton().PostEvent(closeEvent);
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<GoodsComposeUI>().Close();
				this.ClosePost("");
			}
		}
		/// <summary>
		/// Ignores everything while not open and returns false on every path.
		/// </summary>
		private bool OnEvent(Event evt)
		{
			if (this.mState != UIModulesState.open)
			{
				return false;
			}
			EEventName name = evt.GetName();
			switch (name)
			{
			// Only changes to the shown item matter. The gain is the new held count minus the old
			// snapshot: need 10 with 3 held that rises to 7 gives a gain of 4 and leaves need 6. A
			// drop from 7 to 5 raises the need by 2.
			case EEventName.EN_MAINPLAYER_ADD_GOODS:
			case EEventName.EN_MAINPLAYER_SET_GOODS:
			{
				string oriName = Convert.ToString(evt.GetParam("oriName"));
				Convert.ToInt32(evt.GetParam("count"));
				if (this.mNonPersistenLogicMember.mOriName.Equals(oriName))
				{
					int oldHoldCount = this.mNonPersistenLogicMember.mOldHoldCount;
					this.GetOldHoldCount();
					this.mNonPersistenLogicMember.mNeedCount -= this.mNonPersistenLogicMember.mOldHoldCount - oldHoldCount;
					// Clamps overshoot: need 2 with a gain of 5 gives -3, which is stored as 0.
					if (this.mNonPersistenLogicMember.mNeedCount < 0)
					{
						this.mNonPersistenLogicMember.mNeedCount = 0;
					}
					this.RefreshCount();
				}
				break;
			}
			// Redraws the remembered stage row so its play-times text is current. When IsReset is
			// true it also closes BuyPlayTimesUI and shows string 100584 as a short prompt.
			case EEventName.EN_FB_PLAY_TIMES_UPDATE:
				if (this.mNonPersistenLogicMember.mCurSelectItem != null)
				{
					this.RefreshGKItem(this.mNonPersistenLogicMember.mCurSelectItem, this.mNonPersistenLogicMember.mCurId);
				}
				if (Convert.ToBoolean(evt.GetParam("IsReset")))
				{
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuyPlayTimesUI>().Close();
					Event promptEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
					promptEvent.AddParam("MSG", string.Format(StrTable.getStr(100584u, "Code.txt"), new object[0]));
					Singleton<EventManager>.GetSingleton().PostEvent(promptEvent);
				}
				break;
			case EEventName.EN_SAODANG_RET:
				if (this.mNonPersistenLogicMember.mCurSelectItem != null)
				{
					this.RefreshGKItem(this.mNonPersistenLogicMember.mCurSelectItem, this.mNonPersistenLogicMember.mCurId);
				}
				break;
			}
			return false;
		}
		public override void Update(float deltaTime)
		{
		}
		private void CloseOnClick(GameObject obj)
		{
			if (this.mState != UIModulesState.open)
			{
				return;
			}
			this.Close();
		}
		/// <summary>
		/// Rebuilds the header and all rows for item oriName. It returns silently when the window
		/// is not open. When the item has no config it logs and returns before anything is cleared,
		/// so the previous content stays on screen.
		/// </summary>
		public void Refresh(string oriName, int needCount)
		{
			if (this.mState != UIModulesState.open)
			{
				return;
			}
			GoodsPropertyCfg propertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(oriName);
			if (propertyCfg == null)
			{
				Debug.LogError(string.Format("在配置：GoodsList.txt中找不到物品：{0}", oriName));
				return;
			}
			GameObject wrapObject = this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mWrapName).gameObject;
			UIWrapContent wrapContent = this.mUI2DBase.GetComponent<UIWrapContent>(this.mUI2DBase.GameObject.transform, this.mWrapName);
			// Clears every row table and removes the old row objects. DetachChildren takes every
			// child off the wrap object, so no old row stays under it when the new ones are added
			// and sorted.
			this.mNonPersistenLogicMember.mItemRealIndex.Clear();
			this.mNonPersistenLogicMember.mRealIndexOutLocation.Clear();
			this.mNonPersistenLogicMember.mRealIndexItemInfo.Clear();
			this.mNonPersistenLogicMember.mRealIndexOutDoorDes.Clear();
			wrapObject.transform.DetachChildren();
			for (int i = 0; i < this.mNonPersistenLogicMember.mItems.Count; i++)
			{
				UnityEngine.Object.DestroyImmediate(this.mNonPersistenLogicMember.mItems[i]);
			}
			this.mNonPersistenLogicMember.mItems.Clear();
			this.mNonPersistenLogicMember.mOriName = oriName;
			this.mNonPersistenLogicMember.mNeedCount = needCount;
			// GetOldHoldCount writes only when the item is held, so the snapshot is zeroed first;
			// otherwise an item not held would keep the previous item's count.
			this.mNonPersistenLogicMember.mOldHoldCount = 0;
			this.GetOldHoldCount();
			// The frame sprite and the coloured name both follow the item quality. The icon is
			// loaded through the delayed icon manager.
			CommonUtils.SetIcon(this.mUI2DBase.GetComponent<UISprite>(this.mUI2DBase.GameObject.transform, this.mWuPing), AnyItemUI.GetPinJieAltasName((NetProto.PinZhi)propertyCfg.mQuality), AnyItemUI.GetPinJieSpriteName((NetProto.PinZhi)propertyCfg.mQuality));
			Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this, this.mUI2DBase.GetComponent<UISprite>(this.mUI2DBase.GameObject.transform, this.mWuPingIcon), propertyCfg.mIconAtlasName, propertyCfg.mIconSpriteName, 2, null);
			this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mWuPiangName).text = CommonUtils.QualityTextColor(propertyCfg.mDisplayName, (NetProto.PinZhi)propertyCfg.mQuality);
			// The SuiPian marker is shown only for the two fragment attribute types tested here.
			CommonUtils.GetGameObject(this.mUI2DBase, this.mWuPingSuiPian).SetActive(propertyCfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN || propertyCfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN);
			this.RefreshCount();
			// nextRow is the next row index. Rows follow the order of mOutPutLocation, and each source
			// adds zero or more rows.
			int nextRow = 0;
			// Code 1 expands into stage rows and code 6 into region rows. The listed codes add one
			// row each. Any other code, 3 and 4 included, adds no row.
			for (int j = 0; j < propertyCfg.mOutPutLocation.Count; j++)
			{
				uint outLocation = propertyCfg.mOutPutLocation[j];
				switch (outLocation)
				{
				case 1u:
				{
					List<int> stageIds = new List<int>();
					List<int> dropList = Singleton<RegionDropPropertyCfgMgr>.GetSingleton().GetDropList(propertyCfg.mOriginalName);
					// Three passes order the stages. First come open stages whose GetGuanKaXinJi
					// value is 3, then other open stages, then stages that are not open, and each
					// must pass GKValid. For dropList [A open/3, B closed, C open/2] the order is
					// A, C, B. A stage listed twice gives two rows.
					if (dropList.Count > 0)
					{
						for (int k = 0; k < dropList.Count; k++)
						{
							if (ChapterGuanKaCommonInfo.GuanKaOpen(dropList[k]) && ChapterGuanKaCommonInfo.GetGuanKaXinJi(dropList[k]) == 3 && HuoQuTuJingUI.GKValid(propertyCfg, dropList[k]))
							{
								stageIds.Add(dropList[k]);
							}
						}
						for (int l = 0; l < dropList.Count; l++)
						{
							if (ChapterGuanKaCommonInfo.GuanKaOpen(dropList[l]) && ChapterGuanKaCommonInfo.GetGuanKaXinJi(dropList[l]) != 3 && HuoQuTuJingUI.GKValid(propertyCfg, dropList[l]))
							{
								stageIds.Add(dropList[l]);
							}
						}
						for (int m = 0; m < dropList.Count; m++)
						{
							if (!ChapterGuanKaCommonInfo.GuanKaOpen(dropList[m]) && HuoQuTuJingUI.GKValid(propertyCfg, dropList[m]))
							{
								stageIds.Add(dropList[m]);
							}
						}
					}
					for (int n = 0; n < stageIds.Count; n++)
					{
						int row = nextRow++;
						this.mNonPersistenLogicMember.mRealIndexOutLocation[row] = propertyCfg.mOutPutLocation[j];
						this.mNonPersistenLogicMember.mRealIndexItemInfo[row] = stageIds[n];
					}
					// The NoOutPut marker is set only here, so for an item without code 1 this
					// method leaves it unchanged. If code 1 appears twice, the last one decides.
					CommonUtils.GetGameObject(this.mUI2DBase, this.mNoOutPut).SetActive(stageIds.Count == 0);
					continue;
				}
				// These codes need no extra data; WrapCallBack and DropItemOnClick act on the code
				// alone.
				case 2u:
				case 8u:
				case 10u:
				case 11u:
				case 12u:
				case 13u:
				case 14u:
				case 15u:
				case 16u:
				case 18u:
				case 19u:
				case 20u:
					this.mNonPersistenLogicMember.mRealIndexOutLocation[nextRow++] = propertyCfg.mOutPutLocation[j];
					continue;
				// Code 6 leaves the switch and runs the region expansion below; every other case
				// ends with continue.
				case 6u:
					break;
				default:
					continue;
				}
				List<int> regionIds = new List<int>();
				List<string> descriptions = new List<string>();
				List<int> uniqueRegionIds = new List<int>();
				List<string> uniqueDescriptions = new List<string>();
				// Fills two parallel lists; descriptions is indexed with each regionIds index, so
				// it must be at least as long.
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorMainUI>().GoodsZhuiZong(this.mNonPersistenLogicMember.mOriName, descriptions, regionIds);
				// Removes duplicate region IDs, keeping the first one met. Regions with an empty
				// description come first and the rest follow. For (5,""), (7,"x"), (5,"y"), (9,"")
				// the result is 5, 9, 7, and the "y" entry is dropped.
				for (int k = 0; k < regionIds.Count; k++)
				{
					if (descriptions[k].Equals("") && !CommonUtils.Contains<int>(uniqueRegionIds, regionIds[k]))
					{
						uniqueRegionIds.Add(regionIds[k]);
						uniqueDescriptions.Add(descriptions[k]);
					}
				}
				for (int k = 0; k < regionIds.Count; k++)
				{
					if (!descriptions[k].Equals("") && !CommonUtils.Contains<int>(uniqueRegionIds, regionIds[k]))
					{
						uniqueRegionIds.Add(regionIds[k]);
						uniqueDescriptions.Add(descriptions[k]);
					}
				}
				for (int k = 0; k < uniqueRegionIds.Count; k++)
				{
					int row = nextRow++;
					this.mNonPersistenLogicMember.mRealIndexOutLocation[row] = propertyCfg.mOutPutLocation[j];
					this.mNonPersistenLogicMember.mRealIndexItemInfo[row] = uniqueRegionIds[k];
					this.mNonPersistenLogicMember.mRealIndexOutDoorDes[row] = uniqueDescriptions[k];
				}
			}
			// Realindex runs from 0 down to -(count-1); with 3 rows minIndex is -2 and realIndex
			// 0, -1, -2 map to rows 0, 1, 2. With 0 or 1 rows minIndex is set to 1, which is above
			// maxIndex.
			int count = this.mNonPersistenLogicMember.mRealIndexOutLocation.Count;
			wrapContent.minIndex = ((count > 1) ? (-count + 1) : 1);
			wrapContent.maxIndex = 0;
			// At most five row objects are made and recycled while scrolling: 12 rows still use 5
			// objects, and 3 rows use 3.
			int rowObjectCount = (count > 5) ? 5 : count;
			for (int i = 0; i < rowObjectCount; i++)
			{
				GameObject rowObject = UnityEngine.Object.Instantiate<GameObject>(ResourceManager.LoadPrefabCareLocal(this.mDropItemName));
				CommonUtils.AddChild(wrapObject, rowObject);
				rowObject.transform.localScale = new Vector3(0.8703902f, 0.8703902f, 1f);
				// Keeping each object in mItems lets Close or the next Refresh destroy it.
				this.mNonPersistenLogicMember.mItems.Add(rowObject);
				Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, rowObject, 20, new UIEventListener.VoidDelegate[]
				{
					new UIEventListener.VoidDelegate(this.DropItemOnClick)
				}, null, null, false).mScaleTypeStyle = new object[]
				{
					0.1f,
					new Vector3(1.01f, 1.01f, 1.01f)
				};
			}
			// Sorting lays out the new children and makes the wrap content run WrapCallBack for
			// them. Then the scroll view is reset to its start position.
			wrapContent.SortBasedOnScrollMovement();
			this.mUI2DBase.GetComponent<UIScrollView>(this.mUI2DBase.GameObject.transform, this.mScrollView).ResetPosition();
		}
		/// <summary>
		/// Writes the snapshot only when the item is in the player's goods list. If the item has
		/// vanished from the list, the old value stays, and OnEvent sees a gain of 0.
		/// </summary>
		private void GetOldHoldCount()
		{
			MainPlayerGoodsInfo mainPlayerGoodsInfo = null;
			PlayState.mainPlayer.Attribute.mGoodsList.TryGetValue(this.mNonPersistenLogicMember.mOriName, out mainPlayerGoodsInfo);
			if (mainPlayerGoodsInfo != null)
			{
				this.mNonPersistenLogicMember.mOldHoldCount = mainPlayerGoodsInfo.mCount;
			}
		}
		/// <summary>
		/// Shows the held amount, or "0" when the item is not held. It relies on the config
		/// existing, which Refresh checked before calling it.
		/// </summary>
		private void RefreshCount()
		{
			GoodsPropertyCfg propertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(this.mNonPersistenLogicMember.mOriName);
			MainPlayerGoodsInfo mainPlayerGoodsInfo = null;
			PlayState.mainPlayer.Attribute.mGoodsList.TryGetValue(propertyCfg.mOriginalName, out mainPlayerGoodsInfo);
			this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mWuPingCount).text = ((mainPlayerGoodsInfo != null) ? mainPlayerGoodsInfo.mCount.ToString() : "0");
		}
		/// <summary>
		/// Records which realIndex this object shows so a click can find its row. The code lookup
		/// uses the indexer, so realIndex must lie within the range set by Refresh. Label3 also
		/// works as the lock state: DropItemOnClick acts on most codes only when it is empty. For
		/// codes other than 1, red "[ff0000]…[-]" markup holds the unmet-condition or union text.
		/// </summary>
		private void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
		{
			if (this.mState != UIModulesState.open)
			{
				return;
			}
			this.mNonPersistenLogicMember.mItemRealIndex[go] = realIndex;
			uint outLocation = this.mNonPersistenLogicMember.mRealIndexOutLocation[-realIndex];
			// Codes outside 1 to 4 get the same sprite as code 1.
			CommonUtils.GetComponent<UISprite>(go, this.mDropItemIcon).spriteName = HuoQuTuJingUI.GetOutLocationTypeSpriteName(outLocation);
			switch (outLocation)
			{
			case 1u:
			{
				int stageId;
				if (!this.mNonPersistenLogicMember.mRealIndexItemInfo.TryGetValue(-realIndex, out stageId))
				{
					break;
				}
				this.RefreshGKItem(go, stageId);
				break;
			}
			case 2u:
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel1).text = StrTable.getStr(100288u, "Code.txt");
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel2).text = "";
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = string.Format(StrTable.getStr(100618u, "Code.txt"), PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurBaoXiangCount);
				CommonUtils.GetGameObject(go, this.mJingYinMark).SetActive(false);
				break;
			case 6u:
			{
				int propertyID;
				if (!this.mNonPersistenLogicMember.mRealIndexItemInfo.TryGetValue(-realIndex, out propertyID))
				{
					break;
				}
				RegionPropertyCfg propertyCfg = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)propertyID);
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel1).text = StrTable.getStr(100619u, "Code.txt");
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel2).text = propertyCfg.mName;
				// A code-6 row reacts to clicks only when condition 22 is met and its stored
				// description is empty, since the description is written into Label3.
				if (!CommonUtils.ReachCondition(Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(22), true))
				{
					CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = string.Format("[ff0000]{0}[-]", CommonUtils.mReachConditionTiShiStr);
				}
				else
				{
					CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = this.mNonPersistenLogicMember.mRealIndexOutDoorDes[-realIndex];
				}
				CommonUtils.GetGameObject(go, this.mJingYinMark).SetActive(false);
				break;
			}
			case 8u:
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel1).text = StrTable.getStr(100620u, "Code.txt");
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel2).text = "";
				if (!CommonUtils.ReachCondition(Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(14), true))
				{
					CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = string.Format("[ff0000]{0}[-]", CommonUtils.mReachConditionTiShiStr);
				}
				else if (!PlayState.mainPlayer.Attribute.mHaveUnion)
				{
					CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = string.Format("[ff0000]{0}[-]", StrTable.getStr(100621u, "Code.txt"));
				}
				else
				{
					CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = "";
				}
				CommonUtils.GetGameObject(go, this.mJingYinMark).SetActive(false);
				break;
			case 10u:
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel1).text = StrTable.getStr(100622u, "Code.txt");
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel2).text = "";
				if (!CommonUtils.ReachCondition(Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(26), true))
				{
					CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = string.Format("[ff0000]{0}[-]", CommonUtils.mReachConditionTiShiStr);
				}
				else if (!PlayState.mainPlayer.Attribute.mHaveUnion)
				{
					CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = string.Format("[ff0000]{0}[-]", StrTable.getStr(100621u, "Code.txt"));
				}
				else
				{
					CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = "";
				}
				CommonUtils.GetGameObject(go, this.mJingYinMark).SetActive(false);
				break;
			case 11u:
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel1).text = StrTable.getStr(100623u, "Code.txt");
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel2).text = "";
				if (!CommonUtils.ReachCondition(Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(13), true))
				{
					CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = string.Format("[ff0000]{0}[-]", CommonUtils.mReachConditionTiShiStr);
				}
				else
				{
					CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = "";
				}
				CommonUtils.GetGameObject(go, this.mJingYinMark).SetActive(false);
				break;
			case 12u:
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel1).text = StrTable.getStr(100624u, "Code.txt");
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel2).text = "";
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = "";
				CommonUtils.GetGameObject(go, this.mJingYinMark).SetActive(false);
				break;
			case 13u:
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel1).text = StrTable.getStr(100051u, "Code.txt");
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel2).text = "";
				if (!CommonUtils.ReachCondition(Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(12), true))
				{
					CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = string.Format("[ff0000]{0}[-]", CommonUtils.mReachConditionTiShiStr);
				}
				else
				{
					CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = "";
				}
				CommonUtils.GetGameObject(go, this.mJingYinMark).SetActive(false);
				break;
			case 14u:
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel1).text = StrTable.getStr(100591u, "Code.txt");
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel2).text = "";
				if (!CommonUtils.ReachCondition(Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(17), true))
				{
					CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = string.Format("[ff0000]{0}[-]", CommonUtils.mReachConditionTiShiStr);
				}
				else
				{
					CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = "";
				}
				CommonUtils.GetGameObject(go, this.mJingYinMark).SetActive(false);
				break;
			case 15u:
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel1).text = StrTable.getStr(100431u, "Code.txt");
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel2).text = "";
				if (!CommonUtils.ReachCondition(Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(23), true))
				{
					CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = string.Format("[ff0000]{0}[-]", CommonUtils.mReachConditionTiShiStr);
				}
				else if (!PlayState.mainPlayer.Attribute.mHaveUnion)
				{
					CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = string.Format("[ff0000]{0}[-]", StrTable.getStr(100621u, "Code.txt"));
				}
				else
				{
					CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = "";
				}
				CommonUtils.GetGameObject(go, this.mJingYinMark).SetActive(false);
				break;
			case 16u:
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel1).text = StrTable.getStr(100625u, "Code.txt");
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel2).text = "";
				if (!CommonUtils.ReachCondition(Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(24), true))
				{
					CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = string.Format("[ff0000]{0}[-]", CommonUtils.mReachConditionTiShiStr);
				}
				else
				{
					CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = "";
				}
				CommonUtils.GetGameObject(go, this.mJingYinMark).SetActive(false);
				break;
			case 18u:
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel1).text = StrTable.getStr(100979u, "Code.txt");
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel2).text = "";
				if (!CommonUtils.ReachCondition(Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(29), true))
				{
					CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = string.Format("[ff0000]{0}[-]", CommonUtils.mReachConditionTiShiStr);
				}
				else
				{
					CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = "";
				}
				CommonUtils.GetGameObject(go, this.mJingYinMark).SetActive(false);
				break;
			case 19u:
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel1).text = StrTable.getStr(101410u, "Code.txt");
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel2).text = "";
				if (!CommonUtils.ReachCondition(Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(31), true))
				{
					CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = string.Format("[ff0000]{0}[-]", CommonUtils.mReachConditionTiShiStr);
				}
				else
				{
					CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = "";
				}
				CommonUtils.GetGameObject(go, this.mJingYinMark).SetActive(false);
				break;
			case 20u:
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel1).text = StrTable.getStr(100627u, "Code.txt");
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel2).text = "";
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = "";
				CommonUtils.GetGameObject(go, this.mJingYinMark).SetActive(false);
				break;
			// Any code without its own case gets string 100626 and blank lines.
			default:
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel1).text = StrTable.getStr(100626u, "Code.txt");
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel2).text = "";
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = "";
				CommonUtils.GetGameObject(go, this.mJingYinMark).SetActive(false);
				break;
			}
		}
		/// <summary>
		/// The guide step for this row is ended before anything else. A row never set up by
		/// WrapCallBack has no realIndex and is ignored. Values needed after Close are held in
		/// locals, because Close sets mNonPersistenLogicMember to null.
		/// </summary>
		private void DropItemOnClick(GameObject row)
		{
			if (this.mState != UIModulesState.open)
			{
				return;
			}
			GuideUI.Instance().GuideEnd(row.GetInstanceID());
			int realIndex;
			if (!this.mNonPersistenLogicMember.mItemRealIndex.TryGetValue(row, out realIndex))
			{
				return;
			}
			uint outLocation = this.mNonPersistenLogicMember.mRealIndexOutLocation[-realIndex];
			switch (outLocation)
			{
			case 1u:
			{
				int gkId;
				if (!this.mNonPersistenLogicMember.mRealIndexItemInfo.TryGetValue(-realIndex, out gkId))
				{
					break;
				}
				// The last digit is the difficulty and the rest is the region. The region splits
				// again as chapter = region / 1000 and stage = region % 1000. For example, 20052
				// gives region 2005, difficulty 2, chapter 2, stage 5.
				int regionId = gkId / 10;
				int difficulty = gkId % 10;
				// A stage that is not open does nothing on click.
				if (!ChapterGuanKaCommonInfo.GuanKaOpen(gkId))
				{
					break;
				}
				if (3 == ChapterGuanKaCommonInfo.GetGuanKaXinJi(gkId))
				{
					// Remembered so that later EN_FB_PLAY_TIMES_UPDATE or EN_SAODANG_RET events
					// redraw this row. With no play times left, the buy flow starts instead of the
					// sweep window.
					this.mNonPersistenLogicMember.mCurSelectItem = row;
					this.mNonPersistenLogicMember.mCurId = gkId;
					if (!GuanKaXiangXiUI.HasPlayTimes(gkId))
					{
						GuanKaXiangXiUI.BuyPlayTimes(gkId);
						break;
					}
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KuaiSuSaoDang>().Open(regionId, difficulty, this.mNonPersistenLogicMember.mOriName, this.mNonPersistenLogicMember.mNeedCount);
				}
				else
				{
					// Other stage rows close this window and nine other modules, then open the
					// stage itself by chapter, stage number and difficulty.
					this.Close();
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JieyinUI>().Close();
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JinjieLevelUpUI>().Close();
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HunSiCaoZuo>().Close();
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengWeiEquipmentQiangHua>().Close();
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<EquipmentStarUpUI>().Close();
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<EquipmentJuexingUI>().Close();
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengWeiEquipmentUI>().Close();
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengWeiPeiYang>().Close();
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewZhangJieUI>().Close();
					ChapterGuanKaControl.OpenGuanKa(ChapterGuanKaControl.OpenGuanKaType.HuoQuWuPing, regionId / 1000, regionId % 1000, (NetProto.EFBRegionLevel)difficulty);
				}
				break;
			}
			case 2u:
				this.Close();
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaMainUI>().Open(false);
				break;
			case 6u:
			{
				int regionId;
				// Needs both a stored region ID and an empty Label3; the region ID is read into a
				// local before Close clears the state.
				if (this.mNonPersistenLogicMember.mRealIndexItemInfo.TryGetValue(-realIndex, out regionId) && CommonUtils.GetComponent<UILabel>(row, this.mDropItemLabel3).text.Equals(""))
				{
					this.Close();
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorMainUI>().Open(regionId);
				}
				break;
			}
			case 8u:
				if (CommonUtils.GetComponent<UILabel>(row, this.mDropItemLabel3).text.Equals(""))
				{
					this.Close();
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionKuangChang>().Open();
				}
				break;
			case 10u:
				if (CommonUtils.GetComponent<UILabel>(row, this.mDropItemLabel3).text.Equals(""))
				{
					this.Close();
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CommonShopUI>().Open(NetProto.EShopType.EST_UNION);
				}
				break;
			case 11u:
				if (CommonUtils.GetComponent<UILabel>(row, this.mDropItemLabel3).text.Equals(""))
				{
					// Also requires the shop lookup to find the item; when it returns NELYSP_NULL,
					// nothing happens and the window stays open.
					NELYShangPing shopGoods = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYShangDianUI>().GoodsZhuiZong(this.mNonPersistenLogicMember.mOriName);
					if (shopGoods != NELYShangPing.NELYSP_NULL)
					{
						this.Close();
						Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYShangDianUI>().Open(shopGoods);
					}
				}
				break;
			case 12u:
				this.Close();
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewTaskSystem>().Open(false);
				break;
			case 13u:
				if (CommonUtils.GetComponent<UILabel>(row, this.mDropItemLabel3).text.Equals(""))
				{
					this.Close();
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZDFBListUI>().Open();
				}
				break;
			case 14u:
				if (CommonUtils.GetComponent<UILabel>(row, this.mDropItemLabel3).text.Equals(""))
				{
					this.Close();
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HeiShiUI>().Open();
				}
				break;
			case 15u:
				if (CommonUtils.GetComponent<UILabel>(row, this.mDropItemLabel3).text.Equals(""))
				{
					// Outside BTTYPE_OUTDOOR, the union task window opens. Inside it, every scene
					// goods model and object is destroyed, the AI stop event is posted and a
					// return to the main city is requested with the GHRW flag, while this window
					// is left open.
					BattleType battleType = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController.GetType();
					if (battleType != BattleType.BTTYPE_OUTDOOR)
					{
						this.Close();
						Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionTaskUI>().Open();
					}
					else
					{
						for (int i = 0; i < Singleton<SceneGoodsManager>.GetSingleton().allGoods.Count; i++)
						{
							if (Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mModel != null)
							{
								UnityEngine.Object.DestroyImmediate(Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mModel.mGameObject);
							}
							if (Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mCaiJi != null)
							{
								UnityEngine.Object.DestroyImmediate(Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mCaiJi);
							}
						}
						Singleton<SceneGoodsManager>.GetSingleton().allGoods.Clear();
						Event stopAiEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_STOP_MAINAIHEART, null);
						Singleton<EventManager>.GetSingleton().PostEvent(stopAiEvent);
						PlayState.mReturnMainCity = PlayState.returnMainCity.GHRW;
						Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null, ENetSession.ENS_C2S);
					}
				}
				break;
			case 16u:
				if (CommonUtils.GetComponent<UILabel>(row, this.mDropItemLabel3).text.Equals(""))
				{
					this.Close();
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldEnterUI>().Open();
				}
				break;
			case 18u:
				if (CommonUtils.GetComponent<UILabel>(row, this.mDropItemLabel3).text.Equals(""))
				{
					this.Close();
					ShiLianMainUI.Instance().Open();
				}
				break;
			case 19u:
				this.Close();
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JJCPaiMingPVPUI>().Open();
				break;
			case 20u:
				// Closes the same modules as a stage click, then opens chapter 1, stage 1 at
				// normal difficulty.
				this.Close();
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JieyinUI>().Close();
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JinjieLevelUpUI>().Close();
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HunSiCaoZuo>().Close();
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengWeiEquipmentQiangHua>().Close();
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<EquipmentStarUpUI>().Close();
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<EquipmentJuexingUI>().Close();
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengWeiEquipmentUI>().Close();
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengWeiPeiYang>().Close();
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewZhangJieUI>().Close();
				ChapterGuanKaControl.OpenGuanKa(ChapterGuanKaControl.OpenGuanKaType.Normal, 1, 1, NetProto.EFBRegionLevel.EFBRL_NORMAL);
				break;
			}
		}
		/// <summary>
		/// Draws a stage row from gkID (region × 10 + difficulty). Region 3007 at difficulty 1
		/// reads "3-7    name". At any other difficulty, the stage number is the region's 1-based
		/// position in the chapter's GetJinYingGuanKaID list, or 1 when absent: [3002, 3005, 3007]
		/// gives "3-3".
		/// </summary>
		private void RefreshGKItem(GameObject go, int gkID)
		{
			int regionId = gkID / 10;
			int difficulty = gkID % 10;
			CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel1).text = ((1 == difficulty) ? StrTable.getStr(100627u, "Code.txt") : StrTable.getStr(100628u, "Code.txt"));
			RegionPropertyCfg propertyCfg = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)regionId);
			if (1 == difficulty)
			{
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel2).text = string.Format("{0}-{1}    {2}", regionId / 1000, regionId % 1000, (propertyCfg == null) ? "" : propertyCfg.mName);
			}
			else
			{
				List<int> jinYingGuanKaID = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetJinYingGuanKaID(regionId / 1000);
				int stageNo = 1;
				for (int i = 0; i < jinYingGuanKaID.Count; i++)
				{
					if (jinYingGuanKaID[i] == regionId)
					{
						stageNo = i + 1;
						break;
					}
				}
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel2).text = string.Format("{0}-{1}    {2}", regionId / 1000, stageNo, (propertyCfg == null) ? "" : propertyCfg.mName);
			}
			// Open stages with value 3 show play times. The player's mFBStarList entry is used
			// when present, and otherwise the configured maximum. A maximum of 0 shows string
			// 100629 instead of a count.
			if (ChapterGuanKaCommonInfo.GuanKaOpen(gkID) && 3 == ChapterGuanKaCommonInfo.GetGuanKaXinJi(gkID))
			{
				FBStarInfo fBStarInfo;
				if (PlayState.mainPlayer.Attribute.mFBStarList.TryGetValue(gkID, out fBStarInfo))
				{
					CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = ((fBStarInfo.MaxPlayTime == 0) ? StrTable.getStr(100629u, "Code.txt") : string.Format(StrTable.getStr(100630u, "Code.txt"), fBStarInfo.mFBPlayTimeLeft.ToString()));
				}
				else
				{
					int maxPlayTime = FBStarInfo.GetMaxPlayTime(regionId, (NetProto.EFBRegionLevel)difficulty);
					CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = ((maxPlayTime == 0) ? StrTable.getStr(100629u, "Code.txt") : string.Format(StrTable.getStr(100630u, "Code.txt"), maxPlayTime));
				}
			}
			else if (ChapterGuanKaCommonInfo.GuanKaOpen(gkID) && 3 != ChapterGuanKaCommonInfo.GetGuanKaXinJi(gkID))
			{
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = StrTable.getStr(100631u, "Code.txt");
			}
			else
			{
				CommonUtils.GetComponent<UILabel>(go, this.mDropItemLabel3).text = StrTable.getStr(100632u, "Code.txt");
			}
			// The JingYinMark is shown only at difficulty 2.
			CommonUtils.GetGameObject(go, this.mJingYinMark).SetActive(2 == difficulty);
		}
		/// <summary>
		/// Codes 1 to 4 have their own sprites; any other code falls back to the code-1 sprite.
		/// </summary>
		public static string GetOutLocationTypeSpriteName(uint OutLocation)
		{
			if (1u == OutLocation)
			{
				return "HQTJ_zhuxian";
			}
			if (2u == OutLocation)
			{
				return "HQTJ_jingjichang";
			}
			if (3u == OutLocation)
			{
				return "HQTJ_jingying";
			}
			if (4u == OutLocation)
			{
				return "HQTJ_huodong";
			}
			return "HQTJ_zhuxian";
		}
		/// <summary>
		/// Decides whether stage id (region × 10 + difficulty) should be listed. A chapter unknown
		/// to hasJinYingGuanKaIDChapter is only logged, and the check goes on. At difficulty 2 the
		/// region must be in the chapter's list, and an empty list means false. Every other
		/// difficulty needs a region config whose mJieDian is true: 40031 checks region 4003.
		/// </summary>
		public static bool GKValid(GoodsPropertyCfg cfg, int id)
		{
			int regionId = id / 10;
			int difficulty = id % 10;
			int chapter = regionId / 1000;
			if (!Singleton<RegionPropertyCfgMgr>.GetSingleton().hasJinYingGuanKaIDChapter(chapter))
			{
				Debug.LogError(string.Format("物品:{0}配置在RegionDropList中,配置在章节：{1},但实际并没有{2}章。 找策划！！！", cfg.mOriginalName, chapter, chapter));
			}
			if (2 == difficulty)
			{
				List<int> jinYingGuanKaID = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetJinYingGuanKaID(chapter);
				if (jinYingGuanKaID.Count == 0)
				{
					return false;
				}
				for (int i = 0; i < jinYingGuanKaID.Count; i++)
				{
					if (jinYingGuanKaID[i] == regionId)
					{
						return true;
					}
				}
				return false;
			}
			else
			{
				RegionPropertyCfg propertyCfg = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)regionId);
				if (propertyCfg == null)
				{
					Debug.LogError(string.Format("物品:{0}配置的产出关卡为:{1}。但是在RegionList.txt中又没{2}章节配置。", cfg.mOriginalName, regionId, regionId));
					return false;
				}
				return propertyCfg.mJieDian;
			}
		}
		/// <summary>
		/// Hides the KillEvent and BeiJing objects and replaces any existing TweenPosition, so
		/// repeated opens never stack tweens. The new tween slides the root from x 0 to 233.18
		/// once, over 0.25 seconds.
		/// </summary>
		private void OpenMoveAnimation()
		{
			if (this.mState != UIModulesState.open)
			{
				return;
			}
			CommonUtils.GetGameObject(this.mUI2DBase, this.mKillEvent).SetActive(false);
			CommonUtils.GetGameObject(this.mUI2DBase, this.mBeiJing).SetActive(false);
			TweenPosition tweenPosition = this.mUI2DBase.GameObject.GetComponent<TweenPosition>();
			if (null != tweenPosition)
			{
				UnityEngine.Object.DestroyImmediate(tweenPosition);
			}
			tweenPosition = this.mUI2DBase.GameObject.AddComponent<TweenPosition>();
			tweenPosition.from = new Vector3(0f, 0f, 0f);
			tweenPosition.to = new Vector3(233.18f, 0f, 0f);
			tweenPosition.style = UITweener.Style.Once;
			tweenPosition.duration = 0.25f;
			Keyframe[] keys = new Keyframe[]
			{
				new Keyframe(0f, 0f, 0f, 0f),
				new Keyframe(1f, 1f, 1f, 0f)
			};
			tweenPosition.animationCurve = new AnimationCurve(keys);
		}
	}
}
