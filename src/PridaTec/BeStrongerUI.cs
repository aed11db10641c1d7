/*
 * Builds a full-screen panel that shows the main player's profile and, for one of four left-hand
 * categories, a scrolling list of game systems with a jump button per row. Init creates the event
 * receiver, so it must run before Open, which uses it. Open creates the panel, selects the
 * BianQiang category and fills the list through RefreshSelectType. The list's UIWrapContent then
 * calls WrapCallBack to fill each recycled row and record which system index that row shows.
 * GoOnClick reads that record to open the matching module, OnEvent redraws parts of the panel
 * while it is open, and Close unregisters the events and destroys the panel.
 */
using ResourceControl;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace PridaTec {
	public class BeStrongerUI : BaseUI {
		/// <summary>
		/// Exists only while the panel is open: Open creates a fresh instance and Close sets it to
		/// null, so every method that reads it must run between those two calls.
		/// </summary>
		private class NonPersistenLogicMember {
			public BeStrongEnum mOpenType;
			public GameObject mXuanZhong;
			/// <summary>
			/// Maps each row's root object to its index in mOpenTypeID. GoOnClick looks up the
			/// clicked button's parent, so the go button must stay a direct child of the row root.
			/// </summary>
			public Dictionary<GameObject, int> mCurSysTem = new Dictionary<GameObject, int>();
			/// <summary>
			/// System IDs of the current category; their order is the order of the rows, and index
			/// i is shown at wrap realIndex -i.
			/// </summary>
			public List<int> mOpenTypeID = new List<int>();
			/// <summary>
			/// Set to 1 by RefreshSelectType, so each scroll row holds exactly one system.
			/// </summary>
			public int ItemCountEveryLine;
			public GameObject mUIScrollView;
			public GameObject mWrap;
			public UIWrapContent wrap;
			public void Destory() {
			}
		}
		private class PersistenLogicMember {
		}
		/// <summary>
		/// The first three names are loaded as a panel, a sub-module and a row prefab; the paths
		/// after them are transform paths inside the panel.
		/// </summary>
		private string mUIName = "BeStrongerUI";
		private string mBeStrongItem = "BeStrongItem";
		private string mBeStrongScrollItem = "BeStrongScrollItem";
		private string mPlayerIcon = "WanJiaMianBan/IconDiBan/Icon";
		private string mPlayerLevel = "WanJiaMianBan/DengJi/Label";
		private string mPlayerName = "WanJiaMianBan/NameLabel";
		private string mVipLevel = "WanJiaMianBan/Vip/VipLabel";
		private string mZhanLiValue = "WanJiaMianBan/ZhanLi/NameLabel";
		private string mVipIcon = "WanJiaMianBan/VipIcon";
		private string mGongHuiName = "WanJiaMianBan/GongHui/Name";
		private string mID = "WanJiaMianBan/ID/Name";
		private string mDuanWei = "WanJiaMianBan/DuanWei/Name";
		private string mXuanZhongSpr = "CutLeft/XuanZhong";
		/// <summary>
		/// Left tab paths. OpenCutLeft parses the tab object's name as a BeStrongEnum value, and
		/// RefreshXuanZhong reads this array at enum value minus 1, so "CutLeft/n" must match enum
		/// value n.
		/// </summary>
		private string[] mMianBan = new string[]{
			"CutLeft/1", 
			"CutLeft/2", 
			"CutLeft/3", 
			"CutLeft/4"
		};
		private string mParticleVIP = "WanJiaMianBan/Vip/ParticleVIP";
		/// <summary>
		/// Paths relative to the root of one row built from the BeStrongItem prefab.
		/// </summary>
		private string mItemIcon = "Icon";
		private string mItemJinDuObj = "JinDu";
		private string mItemJinDuPingJiValue = "JinDu/JinDuValue";
		private string mItemSliderValue = "JinDu/Value";
		private string mSlider = "JinDu/JinDuDi";
		private string mItemMiaoSuObj = "MiaoSu";
		private string mItemMiaoSuDes = "MiaoSu/NeiRong";
		private string mItemSystemName = "Name";
		private string mItemGoBtn = "GoBtn";
		private BeStrongerUI.NonPersistenLogicMember mNonPersistenLogicMember;
		private BeStrongerUI.PersistenLogicMember mPersistenLogicMember;
		private EventReceiver mEventReceiver;
		/// <summary>
		/// Called from Open after the player info is drawn; every event listed here reaches OnEvent
		/// until Close unregisters it.
		/// </summary>
		private void RegistNonPersistenEvent() {
			this.mEventReceiver.RegisterEvent(EEventName.NEWKENGWEISHENGJIUPDATE);
			this.mEventReceiver.RegisterEvent(EEventName.EN_JIEYINREDPOINT);
			this.mEventReceiver.RegisterEvent(EEventName.ALLQIANGHUA);
			this.mEventReceiver.RegisterEvent(EEventName.QIANGHUAEQUIPMENTFORSTRONG);
			this.mEventReceiver.RegisterEvent(EEventName.EN_EAT_STAR_LEVEL);
			this.mEventReceiver.RegisterEvent(EEventName.EN_EAT_JIN_JIE_LEVEL);
			this.mEventReceiver.RegisterEvent(EEventName.EN_UPDATE_FUWEN);
			this.mEventReceiver.RegisterEvent(EEventName.EN_EAT_PIN_ZHI);
			this.mEventReceiver.RegisterEvent(EEventName.EN_UPDATE_FUWENLEVEL);
			this.mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_LEVELUP);
			this.mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_REALRMB_UPDATE);
			this.mEventReceiver.RegisterEvent(EEventName.BATTLEPOWCHANGE);
			this.mEventReceiver.RegisterEvent(EEventName.UPDATEWJFIGHTPOWER);
			this.mEventReceiver.RegisterEvent(EEventName.EN_WUJIANG_ATTRIBUTEUPDATE_STAR);
			this.mEventReceiver.RegisterEvent(EEventName.EN_BESTRONGUPDATE);
		}
		/// <summary>
		/// Removes the same 15 events as RegistNonPersistenEvent, in a different order. An event
		/// added to one list must be added to the other, or OnEvent could run after Close has set
		/// mNonPersistenLogicMember to null.
		/// </summary>
		private void UnRegistNonPersistenEvent() {
			this.mEventReceiver.UnregisterEvent(EEventName.EN_BESTRONGUPDATE);
			this.mEventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_ATTRIBUTEUPDATE_STAR);
			this.mEventReceiver.UnregisterEvent(EEventName.QIANGHUAEQUIPMENTFORSTRONG);
			this.mEventReceiver.UnregisterEvent(EEventName.NEWKENGWEISHENGJIUPDATE);
			this.mEventReceiver.UnregisterEvent(EEventName.EN_JIEYINREDPOINT);
			this.mEventReceiver.UnregisterEvent(EEventName.ALLQIANGHUA);
			this.mEventReceiver.UnregisterEvent(EEventName.EN_EAT_STAR_LEVEL);
			this.mEventReceiver.UnregisterEvent(EEventName.EN_EAT_JIN_JIE_LEVEL);
			this.mEventReceiver.UnregisterEvent(EEventName.EN_EAT_PIN_ZHI);
			this.mEventReceiver.UnregisterEvent(EEventName.EN_UPDATE_FUWENLEVEL);
			this.mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_LEVELUP);
			this.mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_REALRMB_UPDATE);
			this.mEventReceiver.UnregisterEvent(EEventName.BATTLEPOWCHANGE);
			this.mEventReceiver.UnregisterEvent(EEventName.UPDATEWJFIGHTPOWER);
			this.mEventReceiver.UnregisterEvent(EEventName.EN_UPDATE_FUWEN);
		}
		private void RegistPersistenEvent() {
		}
		private void UnRegistPersistenEvent() {
		}
		/// <summary>
		/// Creates the receiver that both event lists use; Open depends on it being set.
		/// </summary>
		public override void Init() {
			this.mPersistenLogicMember = new BeStrongerUI.PersistenLogicMember();
			this.mEventReceiver = new EventReceiver(new LogicEventHandler(this.OnEvent));
			this.RegistPersistenEvent();
			this.mState = UIModulesState.init;
		}
		/// <summary>
		/// Only the persistent events are removed here, so Close should run before UnInit, while
		/// mEventReceiver is still set.
		/// </summary>
		public override void UnInit() {
			this.UnRegistPersistenEvent();
			this.mEventReceiver = null;
			this.mState = UIModulesState.unInit;
		}
		/// <summary>
		/// A second Open while already open returns at once, so the panel and bindings are not
		/// built twice.
		/// </summary>
		public void Open() {
			if (this.mState == UIModulesState.open) {
				return;
			}
			this.mNonPersistenLogicMember = new BeStrongerUI.NonPersistenLogicMember();
			// Other 2D UIs are hidden while this one shows; Close calls RestoreHideAll to bring
			// them back.
			this.mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(this.mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
			Singleton<UIManager>.GetSingleton().HideAll(new UI2DBase[]{
				this.mUI2DBase
			});
			this.mUI2DBase.Show("");
			// Puts a back button on the shared top bar that calls Close, labelled from the string
			// table, with four currency displays. Close removes it with UnRegisterBackEvent.
			TopUI uIModules = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>();
			UIEventListener.VoidDelegate backClickHandle = new UIEventListener.VoidDelegate(this.CloseClik);
			string backStrText = StrTable.getStr(100350u, "Code.txt");
			List<PublicEnum.MoneyType> moneyTypes = new List<PublicEnum.MoneyType>();
			moneyTypes.Add(PublicEnum.MoneyType.MT_TILI);
			moneyTypes.Add(PublicEnum.MoneyType.MT_RedDiamond);
			moneyTypes.Add(PublicEnum.MoneyType.MT_BlueDiamond);
			moneyTypes.Add(PublicEnum.MoneyType.MT_JinBi);
			uIModules.RegisterBackEvent(backClickHandle, backStrText, moneyTypes);
			// The state is set before the list is built, because WrapCallBack ignores every call
			// unless the state is open.
			this.mState = UIModulesState.open;
			// Each of the four tabs is bound to OpenCutLeft through the delay manager, with 1 as
			// the manager's argument.
			for (int i = 0; i < this.mMianBan.Length; i++) {
				Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mMianBan[i]).gameObject, 1, new UIEventListener.VoidDelegate[]{
					new UIEventListener.VoidDelegate(this.OpenCutLeft)
				}, null, null, false);
			}
			// The panel always opens on BianQiang, the only category whose rows show progress
			// bars.
			this.mNonPersistenLogicMember.mOpenType = BeStrongEnum.BianQiang;
			this.mNonPersistenLogicMember.mXuanZhong = CommonUtils.GetGameObject(this.mUI2DBase, this.mXuanZhongSpr);
			// The VIP particle is created on each open, then its instance is given a fixed local
			// position and scale.
			CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticleVIP).HandleCreate(null);
			CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticleVIP).mInstance.transform.localPosition = new Vector3(-75.2f, 1.1f, 0f);
			CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticleVIP).mInstance.transform.localScale = new Vector3(290f, 320f, 0f);
			this.RefreshXuanZhong();
			this.RefreshPlayerInfo();
			this.RegistNonPersistenEvent();
			// The list is built last, after the selection marker, the profile and the event
			// registration are in place.
			this.RefreshSelectType(this.mNonPersistenLogicMember.mOpenType);
			base.OpenPost();
		}
		private void CloseClik(GameObject go) {
			this.Close();
		}
		/// <summary>
		/// The tab's object name is parsed with int.Parse, so a non-numeric name throws. Clicking
		/// the tab that is already selected returns early, so the list is not rebuilt.
		/// </summary>
		private void OpenCutLeft(GameObject go) {
			BeStrongEnum openType = (BeStrongEnum)int.Parse(go.name);
			if (openType == this.mNonPersistenLogicMember.mOpenType) {
				return;
			}
			this.mNonPersistenLogicMember.mOpenType = openType;
			// Moves the selection marker under the clicked tab and centres it there.
			CommonUtils.AddChild(go, this.mNonPersistenLogicMember.mXuanZhong);
			this.mNonPersistenLogicMember.mXuanZhong.transform.localPosition = Vector3.zero;
			this.RefreshSelectType(this.mNonPersistenLogicMember.mOpenType);
		}
		/// <summary>
		/// Rebuilds the list from scratch. It fetches the ID list, clears the row map because the
		/// old rows are destroyed, and destroys the previous scroll view. When the category has no
		/// IDs it stops after the destroy and leaves an empty area.
		/// </summary>
		private void RefreshSelectType(BeStrongEnum type) {
			this.mNonPersistenLogicMember.mOpenTypeID = Singleton<BeStrongProperyMgr>.GetSingleton().GetCurTypeInfo((int)type);
			this.mNonPersistenLogicMember.mCurSysTem.Clear();
			this.mNonPersistenLogicMember.ItemCountEveryLine = 1;
			int itemCount = 0;
			GameObject originWrap = null;
			GameObject item = null;
			int itemCreateCount = 0;
			if (this.mNonPersistenLogicMember.mUIScrollView != null) {
				// A destroyed Unity object compares equal to null, so the next call after an early
				// return skips this step.
				UnityEngine.Object.DestroyImmediate(this.mNonPersistenLogicMember.mUIScrollView);
			}
			if (this.mNonPersistenLogicMember.mOpenTypeID.Count <= 0) {
				return;
			}
			this.mNonPersistenLogicMember.mUIScrollView = this.mUI2DBase.AddSubModule(this.mBeStrongScrollItem, this.mBeStrongScrollItem, null, true);
			this.mNonPersistenLogicMember.mUIScrollView.transform.localPosition = new Vector3(96f, -80f, 0f);
			this.mNonPersistenLogicMember.mWrap = CommonUtils.GetComponent<UIWrapContent>(this.mNonPersistenLogicMember.mUIScrollView, "Wrap").gameObject;
			// Ceiling of count divided by items per line. For 7 IDs and 1 per line: (7-1)/1+1 = 7
			// rows; with 3 per line it would be (7-1)/3+1 = 3.
			itemCount = (this.mNonPersistenLogicMember.mOpenTypeID.Count - 1) / this.mNonPersistenLogicMember.ItemCountEveryLine + 1;
			originWrap = this.mNonPersistenLogicMember.mWrap;
			this.mNonPersistenLogicMember.wrap = this.mNonPersistenLogicMember.mWrap.GetComponent<UIWrapContent>();
			// Wrap indices run from 0 down to -(itemCount-1), and WrapCallBack negates them. For 7
			// rows, minIndex is -6 and maxIndex is 0. For a single row, minIndex is set to 1,
			// above maxIndex.
			this.mNonPersistenLogicMember.wrap.minIndex = ((itemCount <= 1) ? 1 : (-itemCount + 1));
			this.mNonPersistenLogicMember.wrap.maxIndex = 0;
			this.mNonPersistenLogicMember.wrap.onInitializeItem = new UIWrapContent.OnInitializeItem(this.WrapCallBack);
			item = ResourceManager.LoadPrefabCareLocal(this.mBeStrongItem);
			// At most 5 row objects are created, and UIWrapContent reuses them while scrolling.
			// For 7 IDs it creates 5 rows; for 3 IDs it creates 3.
			itemCreateCount = ((itemCount <= 5) ? itemCount : 5);
			for (int i = 0; i < itemCreateCount; i++) {
				GameObject rowObject = UnityEngine.Object.Instantiate<GameObject>(item);
				CommonUtils.AddChild(originWrap, rowObject);
			}
		}
		/// <summary>
		/// realIndex counts down from 0, so -realIndex is the position in mOpenTypeID. A row past
		/// the end of the list is hidden and not recorded, so clicking it has no entry for
		/// GoOnClick to find.
		/// </summary>
		private void WrapCallBack(GameObject go, int wrapIndex, int realIndex) {
			if (this.mState != UIModulesState.open) {
				return;
			}
			int index = -realIndex;
			if (index >= this.mNonPersistenLogicMember.mOpenTypeID.Count) {
				go.SetActive(false);
				return;
			}
			go.SetActive(true);
			this.RefreshItem(go, index);
			this.mNonPersistenLogicMember.mCurSysTem[go] = index;
		}
		/// <summary>
		/// Looks up the display data and the opening condition by system ID. The row icon comes
		/// from the opening condition and the name from the display data. The go button is bound
		/// again each time the row is refreshed, with 9 as the manager's argument.
		/// </summary>
		private void RefreshItem(GameObject go, int index) {
			BeStrongPropery infoBySystemID = Singleton<BeStrongProperyMgr>.GetSingleton().GetInfoBySystemID((int)this.mNonPersistenLogicMember.mOpenType, this.mNonPersistenLogicMember.mOpenTypeID[index]);
			OpeningCondition openingConditionById = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(this.mNonPersistenLogicMember.mOpenTypeID[index]);
			UITexture iconTexture = CommonUtils.GetComponent<UITexture>(go, this.mItemIcon);
			CommonUtils.SetUIMainTexture(iconTexture, openingConditionById.logTex);
			UILabel nameLabel = CommonUtils.GetComponent<UILabel>(go, this.mItemSystemName);
			nameLabel.text = infoBySystemID.SystemName;
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(go, this.mItemGoBtn), 9, new UIEventListener.VoidDelegate[]{
				new UIEventListener.VoidDelegate(this.GoOnClick)
			}, null, null, false);
			// BianQiang rows show progress and hide the description; every other category does the
			// opposite.
			if (this.mNonPersistenLogicMember.mOpenType == BeStrongEnum.BianQiang) {
				CommonUtils.GetGameObject(go, this.mItemMiaoSuObj).SetActive(false);
				CommonUtils.GetGameObject(go, this.mItemJinDuObj).SetActive(true);
				string sliderValueBySystemID = this.GetSliderValueBySystemID(infoBySystemID.SystemID);
				UISlider slider = CommonUtils.GetComponent<UISlider>(go, this.mSlider);
				UILabel sliderValueLabel = CommonUtils.GetComponent<UILabel>(go, this.mItemSliderValue);
				UILabel gradeLabel = CommonUtils.GetComponent<UILabel>(go, this.mItemJinDuPingJiValue);
				// The string is "current_max", for example "12_40": the slider gets 12/40 = 0.3,
				// the label reads "12 / 40" and the grade is B. Both parts must parse as integers.
				// A max of 0 gives a float division, so the value becomes Infinity or NaN, and
				// both fall through to SS.
				string[] parts = sliderValueBySystemID.Split(new char[]{
					'_'
				});
				slider.value = (float)int.Parse(parts[0]) / (float)int.Parse(parts[1]);
				sliderValueLabel.text = string.Format("{0} / {1}", parts[0], parts[1]);
				gradeLabel.text = this.GetPinJieStr(slider.value);
				return;
			}
			CommonUtils.GetGameObject(go, this.mItemMiaoSuObj).SetActive(true);
			CommonUtils.GetGameObject(go, this.mItemJinDuObj).SetActive(false);
			UILabel desLabel = CommonUtils.GetComponent<UILabel>(go, this.mItemMiaoSuDes);
			desLabel.text = infoBySystemID.SystemDes;
		}
		/// <summary>
		/// Maps a fraction to a grade wrapped in an NGUI colour tag: below 0.25 C, up to 0.5 B, up
		/// to 0.8 A, up to 0.99 S, otherwise SS. For example 0.95 gives S and 0.99 gives SS. NaN
		/// fails every comparison and also ends at SS.
		/// </summary>
		private string GetPinJieStr(float value) {
			if (value < 0.25) {
				return "[ff0000]C[-]";
			}
			if (value >= 0.25 && value < 0.5) {
				return "[7dff01]B[-]";
			}
			if (value >= 0.5 && value < 0.8) {
				return "[1eb5fc]A[-]";
			}
			if (value >= 0.8 && value < 0.99) {
				return "[bf2aff]S[-]";
			}
			return "[ffd700]SS[-]";
		}
		/// <summary>
		/// Returns progress as "current_max" for the systems that have a known measure. Any other
		/// ID gets "0_1", which shows 0 / 1 and grade C.
		/// </summary>
		private string GetSliderValueBySystemID(int systemid) {
			// Sums the slot levels over formation jobs 1 to 5, skipping empty slots, against
			// player level times 5. At level 20 the max is 100.
			if (systemid == 5) {
				int totalLevel = 0;
				for (int i = 1; i <= 5; i++) {
					KengWeiInfo kengWeiInfoByJob = PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)i);
					if (kengWeiInfoByJob != null) {
						totalLevel += (int)kengWeiInfoByJob.mLevel;
					}
				}
				return string.Format("{0}_{1}", totalLevel, PlayState.mainPlayer.Attribute.mLevel * 5u);
			}
			// Sums the upgrade counts of slots 1 to 5 against the number allowed at the player's
			// level.
			if (systemid == 1) {
				int canJinJieTimes = Singleton<KengWeiUnlockMrg>.GetSingleton().GetCanJinJieTimes((int)PlayState.mainPlayer.Attribute.mLevel);
				int totalJinJieTimes = 0;
				for (int j = 1; j <= 5; j++) {
					totalJinJieTimes += Singleton<KengWeiUnlockMrg>.GetSingleton().GetCurKengWeiJinJieTimes(j);
				}
				return string.Format("{0}_{1}", totalJinJieTimes, canJinJieTimes);
			}
			// Adds the star_level of every equipment in each filled slot, against the maximum star
			// count for the player's level.
			if (systemid == 20) {
				int maxStars = Singleton<EquipMentStarUpCfgMgr>.GetSingleton().GetCurLevelMaxStars(PlayState.mainPlayer.Attribute.mLevel);
				int totalStars = 0;
				for (int k = 1; k <= 5; k++) {
					KengWeiInfo kengWeiInfoByJob2 = PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)k);
					if (kengWeiInfoByJob2 != null) {
						for (int l = 0; l < kengWeiInfoByJob2.Equipments.Length; l++) {
							totalStars += (int)kengWeiInfoByJob2.Equipments[l].star_level;
						}
					}
				}
				return string.Format("{0}_{1}", totalStars, maxStars);
			}
			// The remaining IDs take both numbers from their own managers.
			if (systemid == 21) {
				return string.Format("{0}_{1}", Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetCURinJieTimes(), Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetCanJinJieTimes());
			}
			if (systemid == 3) {
				return string.Format("{0}_{1}", Singleton<EquipmentUpgradeCfgMgr>.GetSingleton().GetCurAllLevelNum(), Singleton<EquipmentUpgradeCfgMgr>.GetSingleton().GetCanLevelUpNum());
			}
			if (systemid == 10) {
				return string.Format("{0}_{1}", Singleton<FuwenLevelAttriMgr>.GetSingleton().GetMyAllLevel(), Singleton<FuwenLevelAttriMgr>.GetSingleton().GetCurAllLevel());
			}
			if (systemid == 132) {
				return string.Format("{0}_{1}", Singleton<HeroStarCfgMgr>.GetSingleton().CurWuJiangStarsNum(), Singleton<HeroStarCfgMgr>.GetSingleton().GetMaxStarNumsByBianQiang());
			}
			if (systemid == 9) {
				return string.Format("{0}_{1}", PyxInfo.GetCurFormationInlayTotalLevel(NetProto.eFormationType.FORMATION_TYPE_NORMAL), PyxInfo.GetCurInlayMaxTotalLevel());
			}
			return "0_1";
		}
		/// <summary>
		/// The clicked object is the go button; its parent is the row root recorded by
		/// WrapCallBack. If that row was never recorded, the click does nothing. Each system ID
		/// opens its own module, and IDs 12, 14 and 16 to 19, as well as unlisted IDs, do nothing.
		/// </summary>
		private void GoOnClick(GameObject go) {
			int index = 0;
			if (!this.mNonPersistenLogicMember.mCurSysTem.TryGetValue(go.transform.parent.gameObject, out index)) {
				return;
			}
			int systemId = this.mNonPersistenLogicMember.mOpenTypeID[index];
			switch (systemId) {
			case 1:
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JieyinUI>().Open(1, 1);
				return;
			case 3:
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengWeiEquipmentUI>().Open(NetProto.eFormationType.FORMATION_TYPE_NORMAL, 1, 1, KengWeiEquipmentUI.EquipmentSystemType.QiangHua);
				return;
			case 6:
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewTaskSystem>().Open(false);
				return;
			// Closes this panel first, then compares squared distance with radius squared times
			// 1.5, which means within about 1.22 radii. With radius 4 the limit is 24, about 4.9
			// units. When near, it opens the stage screen; otherwise, if the player is active, it
			// sets the PVE flag and navigates there with stop distance 1. The casts need the
			// current state to be PlayState with a DaTingController.
			case 8: {
				this.Close();
				Vector3 position = PlayState.mainPlayer.GetPosition();
				Vector3 pVEDestination = ((Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController as DaTingController).GetPVEDestination();
				float pVEDestinationRadius = ((Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController as DaTingController).GetPVEDestinationRadius();
				Vector3 offset = position - pVEDestination;
				if (offset.sqrMagnitude < pVEDestinationRadius * pVEDestinationRadius * 1.5f) {
					ChapterGuanKaControl.OpenGuanKa(ChapterGuanKaControl.OpenGuanKaType.Normal, 1, 1, NetProto.EFBRegionLevel.EFBRL_NORMAL);
				} else {
					if (!PlayState.mainPlayer.GetActive()) {
						return;
					}
					DaTingController.mPVEType = 1;
					Event @event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
					@event.AddParam("Destination", pVEDestination);
					@event.AddParam("StopDist", 1f);
					Singleton<EventManager>.GetSingleton().PostEvent(@event, PlayState.mainPlayer.eventReceiver);
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<AutoNaviUI>().Open();
				}
				return;
			}
			case 9:
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PyxSmeltUI>().Open(true);
				return;
			case 10:
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FuWenUI>().Open(PyxAndFuWenConfigUI.ConfigName.OnlyFuWen);
				return;
			case 11:
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CallCradUI>().Open();
				return;
			case 12:
			case 17:
			case 18:
			case 19:
				return;
			case 13:
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYSystemUI>().Open();
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYSystemUI>().Refresh();
				return;
			case 14:
				return;
			case 15:
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CommonShopUI>().Open(NetProto.EShopType.EST_PLAYER);
				return;
			case 16:
				return;
			case 20:
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengWeiEquipmentUI>().Open(NetProto.eFormationType.FORMATION_TYPE_NORMAL, 1, 1, KengWeiEquipmentUI.EquipmentSystemType.ShengXing);
				return;
			case 21:
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengWeiEquipmentUI>().Open(NetProto.eFormationType.FORMATION_TYPE_NORMAL, 1, 1, KengWeiEquipmentUI.EquipmentSystemType.JueXing);
				return;
			case 29:
				ShiLianMainUI.Instance().Open();
				return;
			// Same range test as case 8, but against the PVP destination. When near it opens
			// ArenaEnter; otherwise it navigates without setting mPVEType.
			case 30: {
				this.Close();
				Vector3 position2 = PlayState.mainPlayer.GetPosition();
				Vector3 pVPDestination = ((Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController as DaTingController).GetPVPDestination();
				float pVPDestinationRadius = ((Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController as DaTingController).GetPVPDestinationRadius();
				Vector3 offset = position2 - pVPDestination;
				if (offset.sqrMagnitude < pVPDestinationRadius * pVPDestinationRadius * 1.5f) {
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaEnter>().Open(true);
				} else {
					if (!PlayState.mainPlayer.GetActive()) {
						return;
					}
					Event event2 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
					event2.AddParam("Destination", pVPDestination);
					event2.AddParam("StopDist", 1f);
					Singleton<EventManager>.GetSingleton().PostEvent(event2, PlayState.mainPlayer.eventReceiver);
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<AutoNaviUI>().Open();
				}
				return;
			}
			// Same steps as case 30.
			case 31: {
				this.Close();
				Vector3 position3 = PlayState.mainPlayer.GetPosition();
				Vector3 pVPDestination2 = ((Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController as DaTingController).GetPVPDestination();
				float pVPDestinationRadius2 = ((Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController as DaTingController).GetPVPDestinationRadius();
				Vector3 offset = position3 - pVPDestination2;
				if (offset.sqrMagnitude < pVPDestinationRadius2 * pVPDestinationRadius2 * 1.5f) {
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaEnter>().Open(true);
				} else {
					if (!PlayState.mainPlayer.GetActive()) {
						return;
					}
					Event event3 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
					event3.AddParam("Destination", pVPDestination2);
					event3.AddParam("StopDist", 1f);
					Singleton<EventManager>.GetSingleton().PostEvent(event3, PlayState.mainPlayer.eventReceiver);
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<AutoNaviUI>().Open();
				}
				return;
			}
			case 131:
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewVIPUISystem>().Open();
				return;
			case 132:
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<WuJiangRongQi>().Open();
				return;
			case 133:
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewTaskSystem>().Open(true);
				return;
			}
		}
		/// <summary>
		/// Returns the job slot from 1 to 5 with the lowest mJinJieLevel below 18, keeping the
		/// first slot on ties. For levels 5, 3, 3, 7 and an empty slot, it returns 2. If no slot is
		/// below 18, it returns 1.
		/// </summary>
		private int GetNeedJinJieKWindex() {
			int lowestJinJieLevel = 18;
			int result = 1;
			for (int i = 1; i < 6; i++) {
				KengWeiInfo kengWeiInfoByJob = PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)i);
				if (kengWeiInfoByJob != null && (int)kengWeiInfoByJob.mJinJieLevel < lowestJinJieLevel) {
					lowestJinJieLevel = (int)kengWeiInfoByJob.mJinJieLevel;
					result = i;
				}
			}
			return result;
		}
		/// <summary>
		/// Reparents the marker under the tab for mOpenType, which must be 1 to 4 to stay inside
		/// mMianBan.
		/// </summary>
		private void RefreshXuanZhong() {
			CommonUtils.AddChild(CommonUtils.GetGameObject(this.mUI2DBase, this.mMianBan[(int)this.mNonPersistenLogicMember.mOpenType - 1]), this.mNonPersistenLogicMember.mXuanZhong);
			this.mNonPersistenLogicMember.mXuanZhong.transform.localPosition = Vector3.zero;
		}
		/// <summary>
		/// Redraws every profile field once on open; afterwards OnEvent redraws only the fields
		/// tied to each event.
		/// </summary>
		private void RefreshPlayerInfo() {
			this.UpdateTouXiang();
			this.UpDateVipIconFrame();
			this.UpdateVip();
			this.UpdateZhanLi();
			this.UpDatePlayerName();
			this.UpDateLevel();
			this.UpDateGongHui();
			this.UpDateDuanWei();
			this.UpDateVipTouXiang();
		}
		private void UpDateDuanWei() {
			// Shows the name of the player's current arena stage.
			CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.mDuanWei).text = Singleton<ArenaStagePropertyMgr>.GetSingleton().GetArenaStageName(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurStage);
		}
		private void UpDateGongHui() {
			CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.mGongHuiName).text = PlayState.mainPlayer.Attribute.UnionName;
		}
		private void UpDatePlayerName() {
			CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.mPlayerName).text = PlayState.mainPlayer.Attribute.mName;
		}
		private void UpDateLevel() {
			// Shows the player level; OnEvent redraws it on level up.
			CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.mPlayerLevel).text = PlayState.mainPlayer.Attribute.mLevel.ToString();
		}
		public void UpdateZhanLi() {
			// Shows the MaxFightPow value; OnEvent redraws it on either fight power event.
			CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.mZhanLiValue).text = PlayState.mainPlayer.mCompleteMember.MaxFightPow.ToString();
		}
		/// <summary>
		/// Sets the portrait from the head image for the player's resource id and also fills the ID
		/// label with the player's guid.
		/// </summary>
		public void UpdateTouXiang() {
			PlayerHeadImg headImg = Player.GetHeadImg((uint)PlayState.mainPlayer.Attribute.mRes_id);
			UISprite iconSprite = CommonUtils.GetComponent<UISprite>(this.mUI2DBase, this.mPlayerIcon);
			CommonUtils.SetIcon(iconSprite, headImg.headImgAltas, headImg.headImg);
			CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.mID).text = PlayState.mainPlayer.Attribute.mGuid.ToString();
		}
		/// <summary>
		/// A sprite name of "0" means the player has no VIP frame, so the icon is hidden.
		/// UpDateVipTouXiang does the same steps and is the one OnEvent calls.
		/// </summary>
		public void UpDateVipIconFrame() {
			UISprite vipIcon = CommonUtils.GetComponent<UISprite>(this.mUI2DBase, this.mVipIcon);
			string frameSpriteName = NewDaTingMainUISystem.VipIconSprName();
			if (frameSpriteName != "0") {
				vipIcon.gameObject.SetActive(true);
				vipIcon.spriteName = frameSpriteName;
			} else {
				vipIcon.gameObject.SetActive(false);
			}
		}
		public void UpdateVip() {
			CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.mVipLevel).text = PlayState.mainPlayer.Attribute.mVIPLevel.ToString();
		}
		private void UpDateVipTouXiang() {
			UISprite vipIcon = CommonUtils.GetComponent<UISprite>(this.mUI2DBase, this.mVipIcon);
			string frameSpriteName = NewDaTingMainUISystem.VipIconSprName();
			if (frameSpriteName != "0") {
				vipIcon.gameObject.SetActive(true);
				vipIcon.spriteName = frameSpriteName;
			} else {
				vipIcon.gameObject.SetActive(false);
			}
		}
		/// <summary>
		/// Events are unregistered before mNonPersistenLogicMember is cleared, because OnEvent
		/// reads it. After the panel is destroyed the state becomes close, so a later Close or a
		/// late WrapCallBack does nothing.
		/// </summary>
		public override void Close() {
			if (this.mState != UIModulesState.open) {
				return;
			}
			this.UnRegistNonPersistenEvent();
			Singleton<UIManager>.GetSingleton().RestoreHideAll();
			this.mNonPersistenLogicMember.Destory();
			this.mNonPersistenLogicMember = null;
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
			this.mUI2DBase.Hide();
			Singleton<UIManager>.GetSingleton().Destory2DUI(this.mUI2DBase);
			this.mUI2DBase = null;
			this.mState = UIModulesState.close;
			base.ClosePost("");
		}
		/// <summary>
		/// Level up redraws the level label. Level up and the upgrade events rebuild the list only
		/// while BianQiang is shown, since only its rows depend on progress. Currency changes
		/// redraw the VIP label and frame, and fight power events redraw that one label. Every
		/// event returns false.
		/// </summary>
		private bool OnEvent(Event evt) {
			EEventName name = evt.GetName();
			switch (name) {
			case EEventName.EN_MAINPLAYER_LEVELUP:
				this.UpDateLevel();
				if (this.mNonPersistenLogicMember.mOpenType == BeStrongEnum.BianQiang) {
					this.RefreshSelectType(this.mNonPersistenLogicMember.mOpenType);
				}
				break;
			case EEventName.EN_MAINPLAYER_REALRMB_UPDATE:
				this.UpdateVip();
				this.UpDateVipTouXiang();
				break;
			case EEventName.EN_WUJIANG_ATTRIBUTEUPDATE_STAR:
			case EEventName.EN_EAT_STAR_LEVEL:
			case EEventName.EN_EAT_JIN_JIE_LEVEL:
			case EEventName.EN_EAT_PIN_ZHI:
			case EEventName.EN_UPDATE_FUWEN:
			case EEventName.EN_UPDATE_FUWENLEVEL:
			case EEventName.EN_JIEYINREDPOINT:
			case EEventName.NEWKENGWEISHENGJIUPDATE:
			case EEventName.ALLQIANGHUA:
			case EEventName.QIANGHUAEQUIPMENTFORSTRONG:
			case EEventName.EN_BESTRONGUPDATE:
				if (this.mNonPersistenLogicMember.mOpenType == BeStrongEnum.BianQiang) {
					this.RefreshSelectType(this.mNonPersistenLogicMember.mOpenType);
				}
				break;
			case EEventName.BATTLEPOWCHANGE:
			case EEventName.UPDATEWJFIGHTPOWER:
				this.UpdateZhanLi();
				break;
			}
			return false;
		}
		public override void Update(float deltaTime) {
		}
	}
}
