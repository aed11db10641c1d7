/*
 * Runs the team-formation screen, where the player fills five slots (main commander, two pioneers,
 * two backups) by dragging between slots or clicking heroes in a filtered list. Open binds the
 * static drag and click-drop hooks and builds the UI. The EN_SYNC_EMBATTLE_UI event then calls
 * Refresh, which fills the slots and clones one list item per hero, and moves the state to
 * synServerFinish. Every handler does nothing before that state. mChangeWuJiangOperation is set
 * when an operation is granted and cleared on release, so a second one is refused meanwhile. Close
 * sends CurrentInfo up and tears the per-opening state down.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ResControl = ResourceControl;
using NetProto;

namespace PridaTec
{
	public partial class EmBattleSystem
	{
		/// <summary>
		/// Result of DragType: one of the five slots, a hero item in the list, or None when neither
		/// matches.
		/// </summary>
		enum WuJiangType
		{
			None,
			ContainerWuJiang,
			MainCommander,
			Pioneer1,
			Pioneer2,
			BackUp1,
			BackUp2,
		}

		/// <summary>
		/// The formation being edited, read by Open, Refresh and every handler, so it must be
		/// assigned before Open. mEmWuJiang holds one hero Index per slot, with 0 meaning empty.
		/// </summary>
		public static EmBattleInfo CurrentInfo = null;

		EventReceiver mEventReceiver = null;
		UIModulesState mState = UIModulesState.unInit;
		UI2DBase mUI2DBase = null;
		EmBattleInfo mBackUpInfo = null;
		/// <summary>
		/// Null while closed. Recreated by Open and destroyed by Close.
		/// </summary>
		NonPersistenLogicMember mNonPersistenLogicMember = null;
		/// <summary>
		/// Kept across openings apart from the fields Close resets. Setting mSpecifiedWuJiangID or
		/// mSpecifiedWuJiangID2 makes RefreshWuJiangContainer place that hero first.
		/// </summary>
		public PersistenLogicMember mPersistenLogicMember = new PersistenLogicMember();
		/// <summary>
		/// Set when a drag or click-drop is granted and cleared when it is released or started.
		/// While set, both enable checks refuse any new operation.
		/// </summary>
		bool mChangeWuJiangOperation = false;
		public static int sycFinishCnt = 1;
		/// <summary>
		/// Static so it can be set from outside. While true, OnEnableClickDropHandle refuses every
		/// click; Close clears it.
		/// </summary>
		public static bool mBindClickDropOperation = false;

		#region UI macro
		/// <summary>
		/// The strings below are child paths under the created UI root, looked up with FindChild at
		/// each use. Renaming a node in the prefab means changing the matching string.
		/// </summary>
		string mEmBattleUIName = "BuZheng";
		string mBattlaValueLabelName = "XianShi_5_20/ZhanDouLi";
		string mDragViewPanelName = "XianShi_5_20/DragViewPanel";
		string mWuJiangContainer = "XianShi_5_20/WuJiangRongQi/RongQi";
		string mWuJiangContainerTable_QuanBu = "XianShi_5_20/WuJiangRongQi/RongQi/QuanBu";
		string mWuJiangContainerTable_GongJi = "XianShi_5_20/WuJiangRongQi/RongQi/GongJi";
		string mWuJiangContainerTable_FangYu = "XianShi_5_20/WuJiangRongQi/RongQi/FangYu";
		string mWuJiangContainerTable_FuZhu = "XianShi_5_20/WuJiangRongQi/RongQi/FuZhu";
		string mWuJiangContainerTable_YongBin = "XianShi_5_20/WuJiangRongQi/RongQi/YongBin";
		string mWuJiangContainerType_QuanBu = "XianShi_5_20/WuJiangRongQi/YeQian/QuanBu/WeiXuanZhong";
		string mWuJiangContainerType_GongJi = "XianShi_5_20/WuJiangRongQi/YeQian/GongJi/WeiXuanZhong";
		string mWuJiangContainerType_FangYu = "XianShi_5_20/WuJiangRongQi/YeQian/FangYu/WeiXuanZhong";
		string mWuJiangContainerType_FuZhu = "XianShi_5_20/WuJiangRongQi/YeQian/FuZhu/WeiXuanZhong";
		string mWuJiangContainerType_YongBin = "XianShi_5_20/WuJiangRongQi/YeQian/YongBin/WeiXuanZhong";
		string mWuJiangYongBinRoot = "XianShi_5_20/WuJiangRongQi/YeQian/YongBin";
		/// <summary>
		/// Prefab loaded once in Refresh and instantiated once per owned hero.
		/// </summary>
		string mWuJiangItemName = "BuZheng_WuJiangItem";
		string mWuJiangItemTexture = "Texture";
		string mYongBinItem = "BuZheng_YongBinItem";
		/// <summary>
		/// Child of a slot's or list item's drag area that holds the portrait, stars and labels.
		/// SetWuJiangInfo, GreyWuJiang and DarkWuJiang all work relative to it.
		/// </summary>
		string mWuJiangItemViewName = "DragArea/XianShi";
		string mYongBingDiBan = "DiBan";
		string mYongBingIcon = "Icon";
		string mYongBingFengGeXian = "fengexian";
		string mYongBingDiKuang = "DiKuang";
		string mYongBingDiKuangIcon = "DiKuang/Icon";
		string mWuJiangPinJieKuangSpriteName = "PinJieKuang";
		string mWuJiangHeadIconSpriteName = "TouXiang";
		string mWuJiangLevelLabelName = "DengJi";
		string mWuJiangStarName = "XinJi";
		/// <summary>
		/// Looked up two levels above the view object, so the view must sit at
		/// item/DragArea/XianShi for the selection mark to be found.
		/// </summary>
		string mWuJiangSelectedName = "XuanZhongBiaoJi";
		string mWuJiangYongBinCool = "DragArea/Cool";
		string mWuJiangYongBinCoolTime = "DragArea/Cool/Time";
		string mYongBinPlayerName = "PlayerName";
		string mYongBinPrice = "Price";
		string mWuJiangBloodName = "XueTiao";
		string mWuJiangBloodFront = "XueTiao/Sprite";
		string mWuJiangBloodBack = "XueTiao";
		string mWuJiangQiangKuangState_Dead = "QiangKuangZhuangTai/ZhengWang";
		string mWuJiangQiangKuangState_Working = "QiangKuangZhuangTai/KaiCaiZhong";
		string mWuJiangQiangKuangState_DianJiFuHuo = "QiangKuangZhuangTai/DianJiFuHuo";
		string mWuJiangYiShiYong = "YiShiYong";
		//WuJiangMingCheng
		string mWuJiangNameNode = "DragArea/XianShi/MingCheng";
		string mWuJiangName = "DragArea/XianShi/MingCheng/Label";
		//WuJiangNameCopy
		string mWuJiangNameNodeCopy = "MingCheng";
		/// <summary>
		/// Relative to the view object; this is the PVE name label that GreyWuJiang tints.
		/// </summary>
		string mWuJiangNameCopy = "MingCheng/Label";
		string mWuJiangHasUsed = "YiYong";

		//Drag UI
		string mDragMainCommanderName = "ZhuJiang";
		/// <summary>
		/// Like ZhuJiang above, these are matched as substrings of object names by DragType, so any
		/// name containing one of them counts as that slot.
		/// </summary>
		string mDragPioneer1Name = "DuiYuan1";
		string mDragPionner2Name = "DuiYuan2";
		string mDragBackUp1Name = "ZhiYuan1";
		string mDragBackUp2Name = "ZhiYuan2";

		/// <summary>
		/// View node of each slot: shown when the slot holds a hero, hidden when it is empty or
		/// while its hero is being dragged.
		/// </summary>
		string mMainCommanderName = "XianShi_5_20/ZhuJiang/ZhuJiang/DragArea/XianShi";

		string mPioneer1Name = "XianShi_5_20/DuiYuan/DuiYuan1/DragArea/XianShi";

		string mPioneer2Name = "XianShi_5_20/DuiYuan/DuiYuan2/DragArea/XianShi";

		string mBackUp1Name = "XianShi_5_20/ZhiYuan/ZhiYuan1/DragArea/XianShi";

		string mBackUp2Name = "XianShi_5_20/ZhiYuan/ZhiYuan2/DragArea/XianShi";

		/// <summary>
		/// Drag area of each slot, used as the target of click-drop moves and as the receiver of
		/// OnClick messages.
		/// </summary>
		string mMainCommanderDropName = "XianShi_5_20/ZhuJiang/ZhuJiang/DragArea";

		string mPioneer1DropName = "XianShi_5_20/DuiYuan/DuiYuan1/DragArea";

		string mPioneer2DropName = "XianShi_5_20/DuiYuan/DuiYuan2/DragArea";

		string mBackUp1DropName = "XianShi_5_20/ZhiYuan/ZhiYuan1/DragArea";

		string mBackUp2DropName = "XianShi_5_20/ZhiYuan/ZhiYuan2/DragArea";

		/// <summary>
		/// Flash nodes per slot, replayed by ShanSuo.
		/// </summary>
		string mShanSuoMainCommander = "XianShi_5_20/ShanSuo/ZhuJiang";
		string mShanSuoPioneer1 = "XianShi_5_20/ShanSuo/DuiYuan1";
		string mShanSuoPioneer2 = "XianShi_5_20/ShanSuo/DuiYuan2";
		string mShanSuoBackUp1 = "XianShi_5_20/ShanSuo/ZhiYuan1";
		string mShanSuoBackUp2 = "XianShi_5_20/ShanSuo/ZhiYuan2";

		/// <summary>
		/// Lock masks over slots. In the click check, an active mask lets an empty slot count as
		/// filled.
		/// </summary>
		string mBanMaskPioneer1 = "XianShi_5_20/DuiYuan/DuiYuan1/Mask";

		string mBanMaskPioneer2 = "XianShi_5_20/DuiYuan/DuiYuan2/Mask";

		string mBanMaskBackUp1 = "XianShi_5_20/ZhiYuan/ZhiYuan1/Mask";

		string mBanMaskBackUp2 = "XianShi_5_20/ZhiYuan/ZhiYuan2/Mask";

		/// <summary>
		/// Labels on the backup masks; Open writes the unlock text into them in PVE.
		/// </summary>
		string mBanMaskBackUp1Label = "XianShi_5_20/ZhiYuan/ZhiYuan1/Mask/Label";

		string mBanMaskBackUp2Label = "XianShi_5_20/ZhiYuan/ZhiYuan2/Mask/Label";

		string mCloseButtonName = "XianShi_5_20/GuanBi";

		string mCloseButtonName2 = "QuanPingZhuDang";

		string mBeginBattlaButtonName = "XianShi_5_20/ChuZhan";

		string mCountDown = "XianShi_5_20/DaoJiShi";
		#endregion // UI macro

		#region IModules
		/// <summary>
		/// Must run before Open so that the sync event reaches OnEvent and triggers Refresh.
		/// </summary>
		public void Init()
		{
			mEventReceiver = new EventReceiver(OnEvent);
			mEventReceiver.RegisterEvent(EEventName.EN_SYNC_EMBATTLE_UI);
			mEventReceiver.RegisterEvent(EEventName.EN_ZBZStateChange);

			mState = UIModulesState.init;
		}
		
		/// <summary>
		/// Unregisters in the reverse order of Init and uses mEventReceiver without a null check,
		/// so Init must have run.
		/// </summary>
		public void UnInit()
		{
			mEventReceiver.UnregisterEvent(EEventName.EN_ZBZStateChange);
			mEventReceiver.UnregisterEvent(EEventName.EN_SYNC_EMBATTLE_UI);
			mEventReceiver = null;
			mState = UIModulesState.unInit;
		}
		
		/// <summary>
		/// A second Open while open or synced returns early. The UI and the PVE locks are set up
		/// here, but slots and list stay empty until the sync event calls Refresh.
		/// </summary>
		public void Open()
		{
			if (UIModulesState.open == mState || UIModulesState.synServerFinish == mState) {
				return;
			}

			// The drag and click-drop classes expose static hooks. Assigning them below routes
			// every drag and click in the UI to this instance and replaces whatever was bound
			// before.
			mNonPersistenLogicMember = new NonPersistenLogicMember();

			//binding dragdropitem event
			MyDragDropItem.OnEnableDragHandle				= OnEnableDragHandle;
			MyDragDropItem.OnCloneHandle					= OnCloneHandle;
			MyDragDropItem.OnDragDropStartHandle			= OnDragDropStartHandle;
			MyDragDropItem.OnDragDropReleaseHandle			= OnDragDropReleaseHandle;
			//binding onchildclick event
			MyOnClickDropItem.OnEnableClickDropHandle		= OnEnableClickDropHandle;
			MyOnClickDropItem.OnDropInfoHandle				= GetClickDropInfo;
			MyOnClickDropItem.OnCloneHandle					= OnClickDropCloneHandle;
			MyOnClickDropItem.OnClickDropStartHandle		= OnClickDropStartHandle;
			MyOnClickDropItem.OnClickDropReleaseHandle		= OnClickDropReleaseHandle;

			mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mEmBattleUIName);
			BindEvent();

			// In PVE the two backup slots stay masked while the configured limit is at or above
			// the last opened stage ID, and are unmasked once it is lower.
			if (EmBattleInfo.EmState.PVE == CurrentInfo.mType) {
				mUI2DBase.LogicUIName = mEmBattleUIName + "_PVE";
				int lastOpenGuanKa = ChapterGuanKaCommonInfo.GetPuTongLastOpenChapterGuanKaID();
				if (Singleton<GlobalSetup>.GetSingleton().mEmBattleBackupSlotGuanKaLimit >= lastOpenGuanKa) {
					mUI2DBase.GameObject.transform.FindChild(mBanMaskBackUp1).gameObject.SetActive(true);
					mUI2DBase.GameObject.transform.FindChild(mBanMaskBackUp2).gameObject.SetActive(true);
				} else {
					mUI2DBase.GameObject.transform.FindChild(mBanMaskBackUp1).gameObject.SetActive(false);
					mUI2DBase.GameObject.transform.FindChild(mBanMaskBackUp2).gameObject.SetActive(false);
				}
				// The limit is split into limit / 1000 and limit % 1000 as two format arguments.
				// For example, a limit of 3012 gives 3 and 12.
				string open = string.Format(StrTable.getStr(101285u, "Code.txt"), Singleton<GlobalSetup>.GetSingleton().mEmBattleBackupSlotGuanKaLimit / 1000, Singleton<GlobalSetup>.GetSingleton().mEmBattleBackupSlotGuanKaLimit % 1000);
				mUI2DBase.GameObject.transform.FindChild(mBanMaskBackUp1Label).GetComponent<UILabel>().text = open;
				mUI2DBase.GameObject.transform.FindChild(mBanMaskBackUp2Label).GetComponent<UILabel>().text = open;
				mUI2DBase.GameObject.transform.FindChild(mBanMaskBackUp1Label).gameObject.SetActive(true);
				mUI2DBase.GameObject.transform.FindChild(mBanMaskBackUp2Label).gameObject.SetActive(true);
			}
			
			// The state becomes open here; drags and clicks are still refused until the sync moves
			// it to synServerFinish.
			mUI2DBase.Show("");
			mState = UIModulesState.open;
		}

		/// <summary>
		/// Runs only after the sync. When a countdown exists, its text is formatted into the label
		/// each frame, so mCountDownLabel must be set whenever mCountDown is.
		/// </summary>
		public void Update(float deltaTime)
		{
			if (UIModulesState.synServerFinish == mState) {
				if (null != mNonPersistenLogicMember.mCountDown) {
					mNonPersistenLogicMember.mCountDownLabel.text = string.Format(StrTable.getStr(101286u, "Code.txt"), mNonPersistenLogicMember.mCountDown.ToString());
				}
			}
		}
		
		/// <summary>
		/// Acts only when open or synced, so a second call does nothing.
		/// </summary>
		public void Close()
		{
			if (UIModulesState.open == mState || UIModulesState.synServerFinish == mState) {
				// The formation is sent before the per-opening state is destroyed. The two pins
				// and QiangKuang_Oper_Type are reset, while QiangKuang_ID_ForDef is kept.
				CurrentInfo.UpdateToServer();

				mNonPersistenLogicMember.Destory();
				mNonPersistenLogicMember = null;
				
				mPersistenLogicMember.mSpecifiedWuJiangID = uint.MaxValue;
				mPersistenLogicMember.mSpecifiedWuJiangID2 = uint.MaxValue;
				mPersistenLogicMember.QiangKuang_Oper_Type = 0;


				// The UI is hidden and destroyed before the drag hooks are cleared and the state
				// becomes close.
				mUI2DBase.Hide();
				Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
				mUI2DBase = null;
				sycFinishCnt = 1;
				MyDragDropItem.OnEnableDragHandle				= null;
				MyDragDropItem.OnDragDropStartHandle			= null;
				MyDragDropItem.OnDragDropReleaseHandle			= null;
				// Clearing both guards lets the next opening start operations even if one was cut
				// off by this close.
				mChangeWuJiangOperation							= false;
				mBindClickDropOperation							= false;

				mState = UIModulesState.close;
			}
		}
		#endregion

		/// <summary>
		/// Called once per Open on the newly created UI. Both close buttons share one handler, and
		/// the five tab buttons share TypeOnClick, which tells them apart by their parent's name.
		/// </summary>
		void BindEvent()
		{
			UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mCloseButtonName).gameObject).onClick += CloseOnClick;
			UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mCloseButtonName2).gameObject).onClick += CloseOnClick;
			UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mBeginBattlaButtonName).gameObject).onClick += BeginBattlaOnClick;
			UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mWuJiangContainerType_QuanBu).gameObject).onClick += TypeOnClick;
			UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mWuJiangContainerType_GongJi).gameObject).onClick += TypeOnClick;
			UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mWuJiangContainerType_FangYu).gameObject).onClick += TypeOnClick;
			UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mWuJiangContainerType_FuZhu).gameObject).onClick += TypeOnClick;
			UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mWuJiangContainerType_YongBin).gameObject).onClick += TypeOnClick;
		}


		/// <summary>
		/// Builds the screen from CurrentInfo. It fills the five slots, shows the summed battle
		/// value, clones one hidden list item per owned hero in power order, then shows the All
		/// tab. It runs once per opening, from OnEvent; a second run would Add the same keys to
		/// mWuJiangContainer, which Dictionary.Add rejects by throwing.
		/// </summary>
		void Refresh()
		{
			mUI2DBase.GameObject.transform.FindChild(mBeginBattlaButtonName).GetComponent<UISprite>().spriteName = "zhandouannniu";
			mUI2DBase.GameObject.transform.FindChild(mBeginBattlaButtonName).GetComponent<UIButton>().pressedSprite = "zhandouannniu_down";

			// Each slot's view object is cached in mNonPersistenLogicMember for later handlers.
			mNonPersistenLogicMember.mMainCommanderObject = mUI2DBase.GameObject.transform.FindChild(mMainCommanderName).gameObject;
			// A slot holding 0 is hidden. Otherwise its hero and config are looked up by Index and
			// drawn; the same pattern repeats for the other four slots.
			if (0 != CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.MainCommander]) {
				mNonPersistenLogicMember.mMainCommanderObject.SetActive(true);
				WuJiangInfo info = PlayState.mainPlayer.GetWuJiangDataByIndex(CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.MainCommander], 0);
				WuJiangPropertyCfg property = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)info.Index);
				SetWuJiangInfo(mNonPersistenLogicMember.mMainCommanderObject, info, property);
			} else {
				mNonPersistenLogicMember.mMainCommanderObject.SetActive(false);
			}

			mNonPersistenLogicMember.mPioneer1Object = mUI2DBase.GameObject.transform.FindChild(mPioneer1Name).gameObject;
			if (0 != CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.Pioneer1]) {
				mNonPersistenLogicMember.mPioneer1Object.SetActive(true);
				WuJiangInfo info = PlayState.mainPlayer.GetWuJiangDataByIndex(CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.Pioneer1], 0);
				WuJiangPropertyCfg property = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)info.Index);
				SetWuJiangInfo(mNonPersistenLogicMember.mPioneer1Object, info, property);
			} else {
				mNonPersistenLogicMember.mPioneer1Object.SetActive(false);
			}

			mNonPersistenLogicMember.mPioneer2Object = mUI2DBase.GameObject.transform.FindChild(mPioneer2Name).gameObject;
			if (0 != CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.Pioneer2]) {
				mNonPersistenLogicMember.mPioneer2Object.SetActive(true);
				WuJiangInfo info = PlayState.mainPlayer.GetWuJiangDataByIndex(CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.Pioneer2], 0);
				WuJiangPropertyCfg property = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)info.Index);
				SetWuJiangInfo(mNonPersistenLogicMember.mPioneer2Object, info, property);
			} else {
				mNonPersistenLogicMember.mPioneer2Object.SetActive(false);
			}

			mNonPersistenLogicMember.mBackUp1Object = mUI2DBase.GameObject.transform.FindChild(mBackUp1Name).gameObject;
			if (0 != CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.BackUp1]) {
				mNonPersistenLogicMember.mBackUp1Object.SetActive(true);
				WuJiangInfo info = PlayState.mainPlayer.GetWuJiangDataByIndex(CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.BackUp1], 0);
				WuJiangPropertyCfg property = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)info.Index);
				SetWuJiangInfo(mNonPersistenLogicMember.mBackUp1Object, info, property);
			} else {
				mNonPersistenLogicMember.mBackUp1Object.SetActive(false);
			}

			mNonPersistenLogicMember.mBackUp2Object = mUI2DBase.GameObject.transform.FindChild(mBackUp2Name).gameObject;
			if (0 != CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.BackUp2]) {
				mNonPersistenLogicMember.mBackUp2Object.SetActive(true);
				WuJiangInfo info = PlayState.mainPlayer.GetWuJiangDataByIndex(CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.BackUp2], 0);
				WuJiangPropertyCfg property = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)info.Index);
				SetWuJiangInfo(mNonPersistenLogicMember.mBackUp2Object, info, property);
			} else {
				mNonPersistenLogicMember.mBackUp2Object.SetActive(false);
			}

			// Computed after the slots so the label matches CurrentInfo as received.
			mUI2DBase.GameObject.transform.FindChild(mBattlaValueLabelName).GetComponent<UILabel>().text = CalculateBattleValue().ToString();

			//QuanBu, GongJi, FangYu, FuZhu will recreate by WuJiangItemName's duplicate
			mNonPersistenLogicMember.mQuanBuTypeTable = mUI2DBase.GameObject.transform.FindChild(mWuJiangContainerTable_QuanBu).gameObject;
			// All four tables start hidden; RefreshWuJiangContainer activates only the selected
			// one.
			mNonPersistenLogicMember.mGongJiTypeTable = mUI2DBase.GameObject.transform.FindChild(mWuJiangContainerTable_GongJi).gameObject;
			mNonPersistenLogicMember.mFangYuTypeTable = mUI2DBase.GameObject.transform.FindChild(mWuJiangContainerTable_FangYu).gameObject;
			mNonPersistenLogicMember.mFuZhuTypeTable = mUI2DBase.GameObject.transform.FindChild(mWuJiangContainerTable_FuZhu).gameObject;

			mNonPersistenLogicMember.mQuanBuTypeTable.SetActive(false);
			mNonPersistenLogicMember.mGongJiTypeTable.SetActive(false);
			mNonPersistenLogicMember.mFangYuTypeTable.SetActive(false);
			mNonPersistenLogicMember.mFuZhuTypeTable.SetActive(false);
			// PVE lists use a horizontal padding of -0.5, pulling items slightly closer together.
			if (EmBattleInfo.EmState.PVE == CurrentInfo.mType) {
				mNonPersistenLogicMember.mQuanBuTypeTable.GetComponent<UITable>().padding.x = -0.5f;
				mNonPersistenLogicMember.mGongJiTypeTable.GetComponent<UITable>().padding.x = -0.5f;
				mNonPersistenLogicMember.mFangYuTypeTable.GetComponent<UITable>().padding.x = -0.5f;
				mNonPersistenLogicMember.mFuZhuTypeTable.GetComponent<UITable>().padding.x = -0.5f;
			}

			// One template is loaded and then cloned per hero in the loop below.
			GameObject wuJiangItemTemplate = ResControl.ResourceManager.LoadPrefabCareLocal(mWuJiangItemName);

			// The sorted list is rebuilt from the player's heroes so that display order is
			// independent of storage order.
			mNonPersistenLogicMember.mAllWuJiangSorted.Clear();
			for (int index = 0; index < PlayState.mainPlayer.mCompleteMember.WuJiangData.Count; index++) {
				mNonPersistenLogicMember.mAllWuJiangSorted.Add(PlayState.mainPlayer.mCompleteMember.WuJiangData[index]);
			}
			// Sorts by Fightpower(true), highest first, with ties broken by Index, highest first.
			// For example, (power 500, Index 3), (500, 7) and (800, 1) come out as Index 1, 7, 3.
			mNonPersistenLogicMember.mAllWuJiangSorted.Sort(delegate (WuJiangInfo a, WuJiangInfo b) {
				return a.Fightpower(true) == b.Fightpower(true) ? b.Index - a.Index : b.Fightpower(true) - a.Fightpower(true);
			});
			for (int index = 0; index < mNonPersistenLogicMember.mAllWuJiangSorted.Count; index++) {
				WuJiangInfo info = mNonPersistenLogicMember.mAllWuJiangSorted[index];
				WuJiangPropertyCfg property = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)info.Index);

				// Each clone is named with its hero Index. DragType and the click handlers parse
				// that name back with Convert.ToInt32, so it must stay numeric.
				GameObject wuJiangObject = GameObject.Instantiate(wuJiangItemTemplate) as GameObject;
				wuJiangObject.name = info.Index.ToString();
				if (EmBattleInfo.EmState.PVE == CurrentInfo.mType) {
					// PVE items show their name node; GreyWuJiang later tints or restores it.
					wuJiangObject.transform.FindChild(mWuJiangNameNode).gameObject.SetActive(true);
				}
				SetWuJiangInfo(wuJiangObject.transform.FindChild(mWuJiangItemViewName).gameObject, info, property);

				SetWuJiangSelected(wuJiangObject.transform.FindChild(mWuJiangItemViewName).gameObject, info);
				// Created hidden. RefreshWuJiangContainer activates and parents the items the
				// selected tab shows.
				wuJiangObject.SetActive(false);
				// Keyed by the parsed name, which equals info.Index.
				mNonPersistenLogicMember.mWuJiangContainer.Add(Convert.ToInt32(wuJiangObject.name), wuJiangObject);
			}

			// Showing the All tab also sets mCurSelectType from -1 to All.
			RefreshWuJiangContainer((int)EmBattleInfo.EmContainerType.All);
		}

		/// <summary>
		/// Only the sync event is acted on, and only in the open state, so Refresh runs at most
		/// once per opening. Returns true for every event.
		/// </summary>
		bool OnEvent(Event evt)
		{
			EEventName name = evt.GetName();
			if (EEventName.EN_SYNC_EMBATTLE_UI == name)
			{
				if (UIModulesState.open == mState) {
					Refresh();
					mState = UIModulesState.synServerFinish;
				}
			}
			
			return true;
		}


		/// <summary>
		/// Sums Fightpower(true) over the five slots, skipping empty slots and indices the player
		/// has no data for. For example, slots with powers 1200 and 900 plus three empty slots give
		/// 2100.
		/// </summary>
		int CalculateBattleValue()
		{
			int value = 0;

			if (0 != CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.MainCommander]) {
				WuJiangInfo info = PlayState.mainPlayer.GetWuJiangDataByIndex(CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.MainCommander]);
				if (null != info) {
					value += info.Fightpower(true);
				}
			}
			if (0 != CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.Pioneer1]) {
				WuJiangInfo info = PlayState.mainPlayer.GetWuJiangDataByIndex(CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.Pioneer1]);
				if (null != info) {
					value += info.Fightpower(true);
				}
			}
			if (0 != CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.Pioneer2]) {
				WuJiangInfo info = PlayState.mainPlayer.GetWuJiangDataByIndex(CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.Pioneer2]);
				if (null != info) {
					value += info.Fightpower(true);
				}
			}
			if (0 != CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.BackUp1]) {
				WuJiangInfo info = PlayState.mainPlayer.GetWuJiangDataByIndex(CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.BackUp1]);
				if (null != info) {
					value += info.Fightpower(true);
				}
			}
			if (0 != CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.BackUp2]) {
				WuJiangInfo info = PlayState.mainPlayer.GetWuJiangDataByIndex(CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.BackUp2]);
				if (null != info) {
					value += info.Fightpower(true);
				}
			}

			return value;
		}
		
		/// <summary>
		/// Sets the big head icon and shows star nodes 1 to GetStarViewCount(Stars), hiding the
		/// rest up to GetStarViewUpper(). For example, a count of 3 with an upper bound of 5 shows
		/// XinJi/1-3 and hides XinJi/4-5.
		/// </summary>
		void SetWuJiangInfo(GameObject wuJiangViewObject, WuJiangInfo wuJiangInfo, WuJiangPropertyCfg wuJiangProperty)
		{
			CommonUtils.SetIcon(wuJiangViewObject.transform.FindChild(mWuJiangHeadIconSpriteName).gameObject.GetComponent<UISprite>(), wuJiangProperty.uBigHeadAtalsName, wuJiangProperty.uBigHeadSpriteName);
			for (int lop = 1; lop <= WuJiangUpStarProperty.GetStarViewCount(wuJiangInfo.Stars); lop++) {
				WuJiangUpStarProperty.UpdateWuJiangStarIcon(wuJiangInfo.Stars, lop, wuJiangViewObject.transform.FindChild(mWuJiangStarName + "/" + lop.ToString()).gameObject.GetComponent<UISprite>(), false);
				wuJiangViewObject.transform.FindChild(mWuJiangStarName + "/" + lop.ToString()).gameObject.SetActive(true);
			}
			for (int lop = WuJiangUpStarProperty.GetStarViewCount(wuJiangInfo.Stars) + 1; lop <= WuJiangUpStarProperty.GetStarViewUpper(); lop++) {
				wuJiangViewObject.transform.FindChild(mWuJiangStarName + "/" + lop.ToString()).gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// A hero already in any slot gets the selection mark and the grey look in the list;
		/// otherwise both are removed.
		/// </summary>
		void SetWuJiangSelected(GameObject wuJiangViewObject, WuJiangInfo wuJiangInfo)
		{
			if (IsInTeam(wuJiangInfo.Index)) {
				wuJiangViewObject.transform.parent.parent.FindChild(mWuJiangSelectedName).gameObject.SetActive(true);
				GreyWuJiang(wuJiangViewObject, wuJiangInfo, true);
			}
			else {
				wuJiangViewObject.transform.parent.parent.FindChild(mWuJiangSelectedName).gameObject.SetActive(false);
				GreyWuJiang(wuJiangViewObject, wuJiangInfo, false);
			}
		}

		/// <summary>
		/// Greys by switching each sprite to an atlas named with a "Grey" suffix, rather than
		/// tinting. The head icon's atlas name decides the current state, so a call that asks for
		/// the state already shown falls through both branches and changes nothing.
		/// </summary>
		void GreyWuJiang(GameObject wuJiangViewObject, WuJiangInfo wuJiangInfo, bool active)
		{
			UISprite wuJiangHeadIconSprite = wuJiangViewObject.transform.FindChild(mWuJiangHeadIconSpriteName).gameObject.GetComponent<UISprite>();
			if (active && !wuJiangHeadIconSprite.atlas.name.Contains("Grey")) {
				// Greying uses one fixed frame icon, while ungreying picks the frame icon for the
				// hero's quality, so the two branches are not mirror images.
				CommonUtils.SetIcon(wuJiangViewObject.transform.FindChild(mWuJiangPinJieKuangSpriteName).gameObject.GetComponent<UISprite>(), Singleton<PublicIconPropertyCfg>.GetSingleton().mPingJieGreyIconName[(uint)(1)]);
				CommonUtils.SetIcon(wuJiangHeadIconSprite, wuJiangHeadIconSprite.atlas.name + "Grey", wuJiangHeadIconSprite.spriteName);
				
				for (int lop = 1; lop <= WuJiangUpStarProperty.GetStarViewCount(wuJiangInfo.Stars); lop++) {
					UISprite star = wuJiangViewObject.transform.FindChild(mWuJiangStarName + "/" + lop.ToString()).gameObject.GetComponent<UISprite>();
					// Stripping "Grey" before appending stops a star atlas that is already grey
					// from getting the suffix twice.
					CommonUtils.SetIcon(star, star.atlas.name.Replace("Grey", "") + "Grey", star.spriteName);
				}
				
				//遇见底色是2张图请注意：加上全部，并分开处理
				UISprite wuJiangBloodFrontSprite = wuJiangViewObject.transform.FindChild(mWuJiangBloodFront).gameObject.GetComponent<UISprite>();
				// The blood bar atlases are appended to without stripping, relying on the
				// head-icon check above to avoid greying twice.
				CommonUtils.SetIcon(wuJiangBloodFrontSprite, wuJiangBloodFrontSprite.atlas.name + "Grey", wuJiangBloodFrontSprite.spriteName);
				UISprite wuJiangBloodBackSprite = wuJiangViewObject.transform.FindChild(mWuJiangBloodBack).gameObject.GetComponent<UISprite>();
				CommonUtils.SetIcon(wuJiangBloodBackSprite, wuJiangBloodBackSprite.atlas.name + "Grey", wuJiangBloodBackSprite.spriteName);
				
				if (EmBattleInfo.EmState.PVE == CurrentInfo.mType) {
					// In PVE the copied name label is rewritten and tinted grey; the ungrey branch
					// only sets its colour back to white.
					CommonUtils.SetLabelWithShadow (wuJiangViewObject, mWuJiangNameCopy, wuJiangInfo.WuJiangCfg.strName, 1);
					wuJiangViewObject.transform.FindChild(mWuJiangNameCopy).gameObject.GetComponent<UILabel>().color = Color.grey;
				}

				//Complete
				return ;
			}
			
			if (!active && wuJiangHeadIconSprite.atlas.name.Contains("Grey")) {
				// The frame icon is chosen by the hero's quality, mPinZhi, taking element 1 of the
				// returned names.
				CommonUtils.SetIcon(wuJiangViewObject.transform.FindChild(mWuJiangPinJieKuangSpriteName).gameObject.GetComponent<UISprite>(), Singleton<PublicIconPropertyCfg>.GetSingleton().GetPingJieIconName((uint)wuJiangInfo.WuJiangCfg.mPinZhi)[1]);
				CommonUtils.SetIcon(wuJiangHeadIconSprite, wuJiangHeadIconSprite.atlas.name.Replace("Grey", ""), wuJiangHeadIconSprite.spriteName);
				
				for (int lop = 1; lop <= WuJiangUpStarProperty.GetStarViewCount(wuJiangInfo.Stars); lop++) {
					UISprite star = wuJiangViewObject.transform.FindChild(mWuJiangStarName + "/" + lop.ToString()).gameObject.GetComponent<UISprite>();
					CommonUtils.SetIcon(star, star.atlas.name.Replace("Grey", ""), star.spriteName);
				}
				
				//遇见底色是2张图请注意：加上全部，并分开处理
				UISprite wuJiangBloodFrontSprite = wuJiangViewObject.transform.FindChild(mWuJiangBloodFront).gameObject.GetComponent<UISprite>();
				CommonUtils.SetIcon(wuJiangBloodFrontSprite, wuJiangBloodFrontSprite.atlas.name.Replace("Grey", ""), wuJiangBloodFrontSprite.spriteName);
				UISprite wuJiangBloodBackSprite = wuJiangViewObject.transform.FindChild(mWuJiangBloodBack).gameObject.GetComponent<UISprite>();
				CommonUtils.SetIcon(wuJiangBloodBackSprite, wuJiangBloodBackSprite.atlas.name.Replace("Grey", ""), wuJiangBloodBackSprite.spriteName);
				
				if (EmBattleInfo.EmState.PVE == CurrentInfo.mType) {
					wuJiangViewObject.transform.FindChild(mWuJiangNameCopy).gameObject.GetComponent<UILabel>().color = Color.white;
				}

				//Complete
				return ;
			}
		}

		/// <summary>
		/// Dims by tinting colours rather than switching atlases: frame, head, visible stars and
		/// level label go grey for true and white for false. It has no state check, so repeated
		/// calls give the same result.
		/// </summary>
		void DarkWuJiang(GameObject wuJiangViewObject, WuJiangInfo wuJiangInfo, bool active)
		{
			UISprite wuJiangHeadIconSprite = wuJiangViewObject.transform.FindChild(mWuJiangHeadIconSpriteName).gameObject.GetComponent<UISprite>();
			UISprite wuJiangPinJieKuangSprite = wuJiangViewObject.transform.FindChild(mWuJiangPinJieKuangSpriteName).gameObject.GetComponent<UISprite>();
			
			if (active) {
				wuJiangPinJieKuangSprite.color = Color.grey;
				
				wuJiangHeadIconSprite.color = Color.grey;
				
				for (int lop = 1; lop <= WuJiangUpStarProperty.GetStarViewCount(wuJiangInfo.Stars); lop++) {
					wuJiangViewObject.transform.FindChild(mWuJiangStarName + "/" + lop.ToString()).gameObject.GetComponent<UISprite>().color = Color.grey;
				}
				
				//change color of LevelLabel
				wuJiangViewObject.transform.FindChild(mWuJiangLevelLabelName).gameObject.GetComponent<UILabel>().color = Color.grey;
				
				//complete
				return ;
			}
			
			if (!active) {
				wuJiangPinJieKuangSprite.color = Color.white;
				
				wuJiangHeadIconSprite.color = Color.white;
				
				for (int lop = 1; lop <= WuJiangUpStarProperty.GetStarViewCount(wuJiangInfo.Stars); lop++) {
					wuJiangViewObject.transform.FindChild(mWuJiangStarName + "/" + lop.ToString()).gameObject.GetComponent<UISprite>().color = Color.white;
				}
				
				//change color of LevelLabel
				wuJiangViewObject.transform.FindChild(mWuJiangLevelLabelName).gameObject.GetComponent<UILabel>().color = Color.white;
				//complete
				return ;
			}
		}

		/// <summary>
		/// Returns a view to a neutral look. It undoes grey and dark, clears the selection mark,
		/// draws every star node up to the upper bound as if the hero had the maximum star count,
		/// and hides the blood bar, the three QiangKuang state markers and the used mark.
		/// </summary>
		void ResetWuJiang(GameObject wuJiangViewObject, WuJiangInfo wujiangInfo)
		{
			GreyWuJiang(wuJiangViewObject, wujiangInfo, false);
			DarkWuJiang(wuJiangViewObject, wujiangInfo, false);
			wuJiangViewObject.transform.parent.parent.FindChild(mWuJiangSelectedName).gameObject.SetActive(false);
			for (int lop = 1; lop <= WuJiangUpStarProperty.GetStarViewUpper(); lop++) {
				WuJiangUpStarProperty.UpdateWuJiangStarIcon(WuJiangUpStarProperty.GetStarViewUpper(), lop, wuJiangViewObject.transform.FindChild(mWuJiangStarName + "/" + lop.ToString()).gameObject.GetComponent<UISprite>(), false);
				wuJiangViewObject.transform.FindChild(mWuJiangStarName + "/" + lop.ToString()).gameObject.SetActive(true);
			}
			wuJiangViewObject.transform.FindChild(mWuJiangBloodName).gameObject.SetActive(false);
			wuJiangViewObject.transform.FindChild(mWuJiangQiangKuangState_Dead).gameObject.SetActive(false);
			wuJiangViewObject.transform.FindChild(mWuJiangQiangKuangState_Working).gameObject.SetActive(false);
			wuJiangViewObject.transform.FindChild(mWuJiangQiangKuangState_DianJiFuHuo).gameObject.SetActive(false);

			wuJiangViewObject.transform.FindChild(mWuJiangHasUsed).gameObject.SetActive(false);
		}

		#region Event Response
		void CloseOnClick(GameObject obj)
		{
			Close();
		}

		/// <summary>
		/// Index 1 of mEmWuJiang must be non-zero to start. Otherwise a one-button message box
		/// appears, and both its callbacks only hide it.
		/// </summary>
		void BeginBattlaOnClick(GameObject obj)
		{
			if (0 == CurrentInfo.mEmWuJiang[1]) {
				Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026u, "Code.txt"), StrTable.getStr(101287u, "Code.txt"), "", StrTable.getStr(100028u, "Code.txt"), delegate (UI2DBase self) {
					Singleton<MsgBox>.GetSingleton().Hide(self);
				}, delegate (UI2DBase self) {
					Singleton<MsgBox>.GetSingleton().Hide(self);
				}, null, false);
				return ;
			}
			
			if (EmBattleInfo.EmState.PVE == CurrentInfo.mType) {
				// Close runs first, which sends the formation to the server, before the enter
				// request with the selected region and difficulty is sent.
				Close();
				
				CCMsgRequestEnterFB pValue = new CCMsgRequestEnterFB();
				uint curFbId = (uint)ChapterGuanKaControl.GetGlobalSelectedRegionID();
				pValue.region_res_id = (int)curFbId;
				pValue.level = ChapterGuanKaControl.mCurSelectNanDu;
				Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestEnterFB, pValue, ENetSession.ENS_C2S);
				
				return ;
			}
		}

		/// <summary>
		/// The tab is identified by the clicked object's parent name, and a tab that is already
		/// selected is not rebuilt.
		/// </summary>
		void TypeOnClick(GameObject obj)
		{
			string ObjTypeName = obj.transform.parent.name;

			if ("QuanBu" == ObjTypeName) {
				if (mNonPersistenLogicMember.mCurSelectType != (int)EmBattleInfo.EmContainerType.All) {
					RefreshWuJiangContainer((int)EmBattleInfo.EmContainerType.All);
				}
			}

			if ("GongJi" == ObjTypeName) {
				if (mNonPersistenLogicMember.mCurSelectType != (int)EmBattleInfo.EmContainerType.GongJi) {
					RefreshWuJiangContainer((int)EmBattleInfo.EmContainerType.GongJi);
				}
			}

			if ("FangYu" == ObjTypeName) {
				if (mNonPersistenLogicMember.mCurSelectType != (int)EmBattleInfo.EmContainerType.FangYu) {
					RefreshWuJiangContainer((int)EmBattleInfo.EmContainerType.FangYu);
				}
			}

			if ("FuZhu" == ObjTypeName) {
				if (mNonPersistenLogicMember.mCurSelectType != (int)EmBattleInfo.EmContainerType.FuZhu) {
					RefreshWuJiangContainer((int)EmBattleInfo.EmContainerType.FuZhu);
				}
			}

			if ("YongBin" == ObjTypeName) {
				if (mNonPersistenLogicMember.mCurSelectType != (int)EmBattleInfo.EmContainerType.YongBin) {
					RefreshWuJiangContainer((int)EmBattleInfo.EmContainerType.YongBin);
				}
			}
		}

		/// <summary>
		/// Hides the table shown before, collects the list items that pass the tab's job filter in
		/// power order, and parents them under the new table with pinned heroes first. The same
		/// item objects from mWuJiangContainer serve every tab. A sorted hero with no item is only
		/// logged and left out.
		/// </summary>
		public void RefreshWuJiangContainer(int type)
		{
			// -1 means no table has been shown yet, so there is nothing to hide.
			if (-1 != mNonPersistenLogicMember.mCurSelectType) {
				GameObject selecttypetable = null;
				switch (mNonPersistenLogicMember.mCurSelectType) {
				case (int)EmBattleInfo.EmContainerType.All:
					selecttypetable = mNonPersistenLogicMember.mQuanBuTypeTable;
					break;
				case (int)EmBattleInfo.EmContainerType.GongJi:
					selecttypetable = mNonPersistenLogicMember.mGongJiTypeTable;
					break;
				case (int)EmBattleInfo.EmContainerType.FangYu:
					selecttypetable = mNonPersistenLogicMember.mFangYuTypeTable;
					break;
				case (int)EmBattleInfo.EmContainerType.FuZhu:
					selecttypetable = mNonPersistenLogicMember.mFuZhuTypeTable;
					break;
				}
				selecttypetable.SetActive(false);
			}

			// The switch below sets TypeTable to the All, GongJi, FangYu or FuZhu table.
			GameObject TypeTable = null;
			List<GameObject> wujianglist = new List<GameObject>();

			switch (type) {
			case (int)EmBattleInfo.EmContainerType.All:
				TypeTable = mNonPersistenLogicMember.mQuanBuTypeTable;
				for (int index = 0; index < mNonPersistenLogicMember.mAllWuJiangSorted.Count; index++) {
					WuJiangInfo info = mNonPersistenLogicMember.mAllWuJiangSorted[index];
					if (mNonPersistenLogicMember.mWuJiangContainer.ContainsKey(info.Index)) {
						wujianglist.Add(mNonPersistenLogicMember.mWuJiangContainer[info.Index]);
					} else {
						Debug.LogException(new Exception("1 mWuJiangContainer can't find: " + info.Index));
					}
				}
				break;
			case (int)EmBattleInfo.EmContainerType.GongJi:
				TypeTable = mNonPersistenLogicMember.mGongJiTypeTable;
				for (int index = 0; index < mNonPersistenLogicMember.mAllWuJiangSorted.Count; index++) {
					WuJiangInfo info = mNonPersistenLogicMember.mAllWuJiangSorted[index];
					if (PublicEnum.HeroJob.HJ_Gong == info.WuJiangCfg.mJob) {
						if (mNonPersistenLogicMember.mWuJiangContainer.ContainsKey(info.Index)) {
							wujianglist.Add(mNonPersistenLogicMember.mWuJiangContainer[info.Index]);
						} else {
							Debug.LogException(new Exception("2 mWuJiangContainer can't find: " + info.Index));
						}
					}
				}
				break;
			case (int)EmBattleInfo.EmContainerType.FangYu:
				TypeTable = mNonPersistenLogicMember.mFangYuTypeTable;
				for (int index = 0; index < mNonPersistenLogicMember.mAllWuJiangSorted.Count; index++) {
					WuJiangInfo info = mNonPersistenLogicMember.mAllWuJiangSorted[index];
					if (PublicEnum.HeroJob.HJ_Fang == info.WuJiangCfg.mJob) {
						if (mNonPersistenLogicMember.mWuJiangContainer.ContainsKey(info.Index)) {
							wujianglist.Add(mNonPersistenLogicMember.mWuJiangContainer[info.Index]);
						} else {
							Debug.LogException(new Exception("3 mWuJiangContainer can't find: " + info.Index));
						}
					}
				}
				break;
			case (int)EmBattleInfo.EmContainerType.FuZhu:
				TypeTable = mNonPersistenLogicMember.mFuZhuTypeTable;
				for (int index = 0; index < mNonPersistenLogicMember.mAllWuJiangSorted.Count; index++) {
					WuJiangInfo info = mNonPersistenLogicMember.mAllWuJiangSorted[index];
					if (PublicEnum.HeroJob.HJ_FU == info.WuJiangCfg.mJob) {
						if (mNonPersistenLogicMember.mWuJiangContainer.ContainsKey(info.Index)) {
							wujianglist.Add(mNonPersistenLogicMember.mWuJiangContainer[info.Index]);
						} else {
							Debug.LogException(new Exception("4 mWuJiangContainer can't find: " + info.Index));
						}
					}
				}
				break;
			}

			TypeTable.SetActive(true);
			// Detaching first means Reposition lays out only the items added below.
			TypeTable.transform.DetachChildren(); //Don't use: temptable.transform.Clear () it's has no effect
			GameObject specifiedHero = null;
			// A pinned hero is placed first only if the player has it and it passes this tab's
			// filter. An Index never equals uint.MaxValue, so an unset pin places nothing.
			WuJiangInfo hero1Info = mNonPersistenLogicMember.mAllWuJiangSorted.Find(x => x.Index == mPersistenLogicMember.mSpecifiedWuJiangID);
			if (hero1Info != null)
				specifiedHero = wujianglist.Find(x => x.name == hero1Info.Index.ToString());

			// Inactive items are activated before they are added, since Refresh created all of
			// them hidden.
			if (specifiedHero != null) {
				if (!specifiedHero.activeSelf) {
					specifiedHero.SetActive(true);
				}
				CommonUtils.AddChild(TypeTable, specifiedHero);
			}

			GameObject specifiedHero2 = null;
			WuJiangInfo hero2Info = mNonPersistenLogicMember.mAllWuJiangSorted.Find(x => x.Index == mPersistenLogicMember.mSpecifiedWuJiangID2);
			if (hero2Info != null)
				specifiedHero2 = wujianglist.Find(x => x.name == hero2Info.Index.ToString());

			if (specifiedHero2 != null) {
				if (!specifiedHero2.activeSelf) {
					specifiedHero2.SetActive(true);
				}
				CommonUtils.AddChild(TypeTable, specifiedHero2);
			}

			// The remaining items keep their power order, and the two pinned ones are skipped so
			// neither is added twice.
			for (int index = 0; index < wujianglist.Count; index++) {
				if (wujianglist[index] == specifiedHero || wujianglist[index] == specifiedHero2) {
					continue;
				}

				if (!wujianglist[index].activeSelf) {
					wujianglist[index].SetActive(true);
				}
				CommonUtils.AddChild(TypeTable, wujianglist[index]);
			}

			// Laying out the table and resetting the scroll view puts the list back at its start
			// for the new tab.
			TypeTable.GetComponent<UITable>().Reposition();
			mUI2DBase.GameObject.transform.FindChild(mWuJiangContainer).gameObject.GetComponent<UIScrollView>().ResetPosition();
			mNonPersistenLogicMember.mCurSelectType = type;
		}
		#endregion //Event Response

		#region CallBackOfDragDrop
		/// <summary>
		/// Checks slot names as substrings in the order ZhuJiang, DuiYuan1, DuiYuan2, ZhiYuan1,
		/// ZhiYuan2. Any other name is parsed as a hero Index and counts as a list item only if the
		/// player owns that hero, so every object passed in must be a slot or a numerically named
		/// item.
		/// </summary>
		WuJiangType DragType(GameObject parent)
		{
			string parentName = parent.name;
			if (parentName.Contains(mDragMainCommanderName)) {
				return WuJiangType.MainCommander;
			}
			if (parentName.Contains(mDragPioneer1Name)) {
				return WuJiangType.Pioneer1;
			}
			if (parentName.Contains(mDragPionner2Name)) {
				return WuJiangType.Pioneer2;
			}
			if (parentName.Contains(mDragBackUp1Name)) {
				return WuJiangType.BackUp1;
			}
			if (parentName.Contains(mDragBackUp2Name)) {
				return WuJiangType.BackUp2;
			}
			if (IsInWuJiang(Convert.ToInt32(parentName))) {
				return WuJiangType.ContainerWuJiang;
			}
			return WuJiangType.None;
		}

		/// <summary>
		/// Maps a slot type to the Index stored in that slot, which is 0 when the slot is empty.
		/// List items and None also give 0.
		/// </summary>
		int WuJiangGuid(WuJiangType type)
		{
			switch (type)
			{
			case WuJiangType.MainCommander:
			{
				return CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.MainCommander];
			}
			case WuJiangType.Pioneer1:
			{
				return CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.Pioneer1];
			}
			case WuJiangType.Pioneer2:
			{
				return CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.Pioneer2];
			}
			case WuJiangType.BackUp1:
			{
				return CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.BackUp1];
			}
			case WuJiangType.BackUp2:
			{
				return CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.BackUp2];
			}
			case WuJiangType.None:
			default:
				break;
			}
			return 0;
		}

		bool IsInTeam(int index)
		{
			return CurrentInfo.ContainWuJiang(index);
		}

		/// <summary>
		/// Linear scan of the player's heroes for a matching Index.
		/// </summary>
		bool IsInWuJiang(int index)
		{
			foreach (WuJiangInfo info in PlayState.mainPlayer.mCompleteMember.WuJiangData) {
				if (info.Index == index) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Restarts every TweenAlpha under the chosen slot's flash node and sets that node's sprite
		/// alpha to 0 at once. Passing None flashes all five slots.
		/// </summary>
		void ShanSuo(WuJiangType type)
		{
			if (WuJiangType.None == type || WuJiangType.MainCommander == type) {
				GameObject aShanSuo = mUI2DBase.GameObject.transform.FindChild(mShanSuoMainCommander).gameObject;
				TweenAlpha[] aAlpha = aShanSuo.GetComponentsInChildren<TweenAlpha>(true);
				for (int i = 0; i < aAlpha.Length; i++) {
					aAlpha[i].ResetToBeginning();
					aAlpha[i].PlayForward();
				}
				// Alpha starts at 0 so the flash begins from invisible.
				aShanSuo.GetComponent<UISprite>().alpha = 0.0f;
			}

			if (WuJiangType.None == type || WuJiangType.Pioneer1 == type) {
				GameObject aShanSuo = mUI2DBase.GameObject.transform.FindChild(mShanSuoPioneer1).gameObject;
				TweenAlpha[] aAlpha = aShanSuo.GetComponentsInChildren<TweenAlpha>(true);
				for (int i = 0; i < aAlpha.Length; i++) {
					aAlpha[i].ResetToBeginning();
					aAlpha[i].PlayForward();
				}
				aShanSuo.GetComponent<UISprite>().alpha = 0.0f;
			}

			if (WuJiangType.None == type || WuJiangType.Pioneer2 == type) {
				GameObject aShanSuo = mUI2DBase.GameObject.transform.FindChild(mShanSuoPioneer2).gameObject;
				TweenAlpha[] aAlpha = aShanSuo.GetComponentsInChildren<TweenAlpha>(true);
				for (int i = 0; i < aAlpha.Length; i++) {
					aAlpha[i].ResetToBeginning();
					aAlpha[i].PlayForward();
				}
				aShanSuo.GetComponent<UISprite>().alpha = 0.0f;
			}

			if (WuJiangType.None == type || WuJiangType.BackUp1 == type) {
				GameObject aShanSuo = mUI2DBase.GameObject.transform.FindChild(mShanSuoBackUp1).gameObject;
				TweenAlpha[] aAlpha = aShanSuo.GetComponentsInChildren<TweenAlpha>(true);
				for (int i = 0; i < aAlpha.Length; i++) {
					aAlpha[i].ResetToBeginning();
					aAlpha[i].PlayForward();
				}
				aShanSuo.GetComponent<UISprite>().alpha = 0.0f;
			}

			if (WuJiangType.None == type || WuJiangType.BackUp2 == type) {
				GameObject aShanSuo = mUI2DBase.GameObject.transform.FindChild(mShanSuoBackUp2).gameObject;
				TweenAlpha[] aAlpha = aShanSuo.GetComponentsInChildren<TweenAlpha>(true);
				for (int i = 0; i < aAlpha.Length; i++) {
					aAlpha[i].ResetToBeginning();
					aAlpha[i].PlayForward();
				}
				aShanSuo.GetComponent<UISprite>().alpha = 0.0f;
			}
		}

		/// <summary>
		/// Grants a drag only after the sync and while no other operation is running. A slot can be
		/// dragged only while its view is showing; list items pass unchecked. Granting sets
		/// mChangeWuJiangOperation, which OnDragDropReleaseHandle clears.
		/// </summary>
		bool OnEnableDragHandle(GameObject parent)
		{
			if (UIModulesState.synServerFinish == mState) {
				if (mChangeWuJiangOperation) {
					return false;
				}
				switch (DragType(parent))
				{
				case WuJiangType.None:
				{
					return false;
				}
				case WuJiangType.MainCommander:
				case WuJiangType.Pioneer1:
				case WuJiangType.Pioneer2:
				case WuJiangType.BackUp1:
				case WuJiangType.BackUp2:
				{
					if (false == parent.transform.FindChild(mWuJiangItemViewName).gameObject.activeSelf) {
						return false;
					}
					break;
				}
				}

				mChangeWuJiangOperation = true;
				return true;
			}
			return false;
		}

		//Don't call me direct when has sth wrong occur
		void OnCloneHandle(ref GameObject obj)
		{
		}

		//Don't call me direct when has sth wrong occur
		void OnDragDropStartHandle(GameObject parent)
		{
			// When a slot is dragged its view is hidden, so the slot looks empty under the moving
			// copy; other drags change nothing.
			if (UIModulesState.synServerFinish == mState) {
				switch (DragType(parent))
				{
				case WuJiangType.MainCommander:
				case WuJiangType.Pioneer1:
				case WuJiangType.Pioneer2:
				case WuJiangType.BackUp1:
				case WuJiangType.BackUp2:
				{
					parent.transform.FindChild(mWuJiangItemViewName).gameObject.SetActive(false);
					break;
				}
				default:
					return ;
				}
			}
		}

		//Don't call me direct when has sth wrong occur
		void OnDragDropReleaseHandle(GameObject parent, GameObject targetParent)
		{
			// Releasing a dragged slot on nothing or on a list item restores the slot's view with
			// its unchanged hero. Releasing it on a slot swaps the two views and the two
			// mEmWuJiang entries and redraws the battle value. Every release after the sync clears
			// the guard flag.
			if (UIModulesState.synServerFinish == mState) {
				WuJiangType dragType = DragType(parent);
				WuJiangType passiveType = (null == targetParent)?WuJiangType.None:DragType(targetParent);
				switch (dragType)
				{
				case WuJiangType.MainCommander:
				case WuJiangType.Pioneer1:
				case WuJiangType.Pioneer2:
				case WuJiangType.BackUp1:
				case WuJiangType.BackUp2:
				{
					switch (passiveType) 
					{
					case WuJiangType.None:
					{
						// Redraws the hero the slot still holds, since the drag only hid its view;
						// an empty slot has no data and stays hidden.
						int index = WuJiangGuid(DragType(parent));
						WuJiangInfo info = PlayState.mainPlayer.GetWuJiangDataByIndex(index);
						if (null == info) {
							break;
						}
						WuJiangPropertyCfg property = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)info.Index);
						parent.transform.FindChild(mWuJiangItemViewName).gameObject.SetActive(true);
						SetWuJiangInfo(parent.transform.FindChild(mWuJiangItemViewName).gameObject, info, property);
					}
						break;
					case WuJiangType.ContainerWuJiang:
					{
						int index = WuJiangGuid(DragType(parent));
						WuJiangInfo info = PlayState.mainPlayer.GetWuJiangDataByIndex(index);
						if (null == info) {
							break;
						}
						WuJiangPropertyCfg property = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)info.Index);
						parent.transform.FindChild(mWuJiangItemViewName).gameObject.SetActive(true);
						SetWuJiangInfo(parent.transform.FindChild(mWuJiangItemViewName).gameObject, info, property);
					}
						break;
					case WuJiangType.MainCommander:
					case WuJiangType.Pioneer1:
					case WuJiangType.Pioneer2:
					case WuJiangType.BackUp1:
					case WuJiangType.BackUp2:
					{
						// For example, dragging a Pioneer1 holding 12 onto a BackUp2 holding 0
						// sets Pioneer1 to 0 and BackUp2 to 12. The source view stays hidden
						// because index_2 is 0.
						int index_1 = WuJiangGuid(DragType(parent));
						int index_2 = WuJiangGuid(DragType(targetParent));

						//Swap the Drag Object's individual data
						WuJiangInfo info_1 = null;
						info_1 = PlayState.mainPlayer.GetWuJiangDataByIndex(index_1);
						if (null != info_1) {
							WuJiangPropertyCfg property_1 = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)info_1.Index);
							targetParent.transform.FindChild(mWuJiangItemViewName).gameObject.SetActive(true);
							SetWuJiangInfo(targetParent.transform.FindChild(mWuJiangItemViewName).gameObject, info_1, property_1);
						}
						if (0 != index_2) {
							//targetParent have game object
							info_1 = PlayState.mainPlayer.GetWuJiangDataByIndex(index_2);
							if (null != info_1) {
								WuJiangPropertyCfg property_1 = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)info_1.Index);
								parent.transform.FindChild(mWuJiangItemViewName).gameObject.SetActive(true);
								SetWuJiangInfo(parent.transform.FindChild(mWuJiangItemViewName).gameObject, info_1, property_1);
							}
						}
						
						//1 2 3 4 5
						if (WuJiangType.MainCommander == dragType) {
							CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.MainCommander] = index_2;
						}
						else if (WuJiangType.Pioneer1 == dragType) {
							CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.Pioneer1] = index_2;
						}
						else if (WuJiangType.Pioneer2 == dragType) {
							CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.Pioneer2] = index_2;
						}
						else if (WuJiangType.BackUp1 == dragType) {
							CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.BackUp1] = index_2;
						}
						else if (WuJiangType.BackUp2 == dragType) {
							CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.BackUp2] = index_2;
						}
						
						if (WuJiangType.MainCommander == passiveType) {
							CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.MainCommander] = index_1;
						}
						else if (WuJiangType.Pioneer1 == passiveType) {
							CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.Pioneer1] = index_1;
						}
						else if (WuJiangType.Pioneer2 == passiveType) {
							CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.Pioneer2] = index_1;
						}
						else if (WuJiangType.BackUp1 == passiveType) {
							CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.BackUp1] = index_1;
						}
						else if (WuJiangType.BackUp2 == passiveType) {
							CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.BackUp2] = index_1;
						}
						// Redrawn only for a swap, since the other release cases leave mEmWuJiang
						// unchanged.
						mUI2DBase.GameObject.transform.FindChild(mBattlaValueLabelName).GetComponent<UILabel>().text = CalculateBattleValue().ToString();
					}
						break;
					default:
						break;
					}
				}
					break;
				default:
					break;
				}

				mChangeWuJiangOperation = false;
			}
		}
		#endregion

		#region CallBackOfDragDrop
		/// <summary>
		/// Decides whether a click starts an animated move. A static flag and the busy flag can
		/// each refuse it. A list hero already placed is sent back via its slot, and this click is
		/// refused. A new list hero is refused with a flash when no slot is free. A slot click
		/// needs its view showing.
		/// </summary>
		bool OnEnableClickDropHandle(GameObject parent)
		{
			if (UIModulesState.synServerFinish == mState) {
				if (mBindClickDropOperation) {
					return false;
				}
				if (mChangeWuJiangOperation) {
					return false;
				}
				WuJiangType dragType = DragType(parent);
				switch (dragType)
				{
				case WuJiangType.None:
				{
					return false;
				}
				case WuJiangType.ContainerWuJiang:
				{
					//Drag
					int WuJiangGuid = Convert.ToInt32(parent.name);
					// Sends OnClick to the drag area of the slot holding this hero, so that slot's
					// own click handling runs.
					if (IsInTeam(WuJiangGuid)) {
						//Drop
						if (CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.MainCommander] == WuJiangGuid) {
							//这两句不是关闭窗口，而是去掉窗口上伙伴的剪影。所以不需要关闭之前的界面元素：mDragMainCommanderName，mDragPioneer1Name...
							mUI2DBase.GameObject.transform.FindChild(mMainCommanderDropName).gameObject.SendMessage("OnClick", false);
						} else if (CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.Pioneer1] == WuJiangGuid) {
							mUI2DBase.GameObject.transform.FindChild(mPioneer1DropName).gameObject.SendMessage("OnClick", false);
						} else if (CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.Pioneer2] == WuJiangGuid) {
							mUI2DBase.GameObject.transform.FindChild(mPioneer2DropName).gameObject.SendMessage("OnClick", false);
						} else if (CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.BackUp1] == WuJiangGuid) {
							mUI2DBase.GameObject.transform.FindChild(mBackUp1DropName).gameObject.SendMessage("OnClick", false);
						} else if (CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.BackUp2] == WuJiangGuid) {
							mUI2DBase.GameObject.transform.FindChild(mBackUp2DropName).gameObject.SendMessage("OnClick", false);
						}
						return false;
					}
					
					//Drag
					if (0 != CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.MainCommander]
					    && (0 != CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.Pioneer1] || 0 == CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.Pioneer1] && mUI2DBase.GameObject.transform.FindChild(mBanMaskPioneer1).gameObject.activeSelf)//NoExist or ActiveEnable
					    && (0 != CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.Pioneer2] || 0 == CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.Pioneer2] && mUI2DBase.GameObject.transform.FindChild(mBanMaskPioneer2).gameObject.activeSelf)
					    && (0 != CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.BackUp1] || 0 == CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.BackUp1] && mUI2DBase.GameObject.transform.FindChild(mBanMaskBackUp1).gameObject.activeSelf)
					    && (0 != CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.BackUp2] || 0 == CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.BackUp2] && mUI2DBase.GameObject.transform.FindChild(mBanMaskBackUp2).gameObject.activeSelf)
					    ) {
						// Reached only when the main slot is filled and each other slot is filled
						// or has its mask active. For example, main and both pioneers filled with
						// both backup masks active counts as full and flashes every slot.
						ShanSuo(WuJiangType.None);
						return false;
					}
					
					break;
				}
				case WuJiangType.MainCommander:
				case WuJiangType.Pioneer1:
				case WuJiangType.Pioneer2:
				case WuJiangType.BackUp1:
				case WuJiangType.BackUp2:
				{
					if (false == parent.transform.FindChild(mWuJiangItemViewName).gameObject.activeSelf) {
						return false;
					}
					break;
				}
				}
				
				// The flag is cleared by OnClickDropStartHandle for slot clicks and by
				// OnClickDropReleaseHandle otherwise.
				mChangeWuJiangOperation = true;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Fills the move parameters: the panel to move across, a duration of 0.25 and the target.
		/// userdata gets the mode and state even before the sync.
		/// </summary>
		void GetClickDropInfo(GameObject parent, ref GameObject plane, ref GameObject target, ref float duration, ref bool tweenAlpha, ref string userdata)
		{
			userdata = CurrentInfo.mType.ToString() + " state : " + mState.ToString();
			if (UIModulesState.synServerFinish == mState) {
				plane = mUI2DBase.GameObject.transform.FindChild(mDragViewPanelName).gameObject;
				duration = 0.25f;
				
				WuJiangType dragType = DragType(parent);
				switch (dragType)
				{
				case WuJiangType.ContainerWuJiang:
					// A list hero flies to the first empty slot in the order main, pioneer 1,
					// pioneer 2, backup 1, backup 2. If none is empty, target is left as passed
					// in.
					if (CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.MainCommander] == 0) {
						target = mUI2DBase.GameObject.transform.FindChild(mMainCommanderDropName).gameObject;
					} else if (CurrentInfo.mEmWuJiang[((int)EmBattleInfo.EmIndex.Pioneer1)] == 0) {
						target = mUI2DBase.GameObject.transform.FindChild(mPioneer1DropName).gameObject;
					} else if (CurrentInfo.mEmWuJiang[((int)EmBattleInfo.EmIndex.Pioneer2)] == 0) {
						target = mUI2DBase.GameObject.transform.FindChild(mPioneer2DropName).gameObject;
					} else if (CurrentInfo.mEmWuJiang[((int)EmBattleInfo.EmIndex.BackUp1)] == 0) {
						target = mUI2DBase.GameObject.transform.FindChild(mBackUp1DropName).gameObject;
					} else if (CurrentInfo.mEmWuJiang[((int)EmBattleInfo.EmIndex.BackUp2)] == 0) {
						target = mUI2DBase.GameObject.transform.FindChild(mBackUp2DropName).gameObject;
					}
					tweenAlpha = false;
					break;
				case WuJiangType.MainCommander:
				case WuJiangType.Pioneer1:
				case WuJiangType.Pioneer2:
				case WuJiangType.BackUp1:
				case WuJiangType.BackUp2:
				{
					int index = WuJiangGuid(DragType(parent));
					if (mNonPersistenLogicMember.mWuJiangContainer.ContainsKey(index)) {
						// List items are named and keyed by Index, so the slot's Index finds the
						// item whose drag area the hero flies back to.
						target = mNonPersistenLogicMember.mWuJiangContainer[index].transform.FindChild("DragArea").gameObject;
					}
					tweenAlpha = true;
					break;
				}
				default:
					return ;
				}
			}

		}

		//Don't call me direct when has sth wrong occur
		//OnClickDropCloneHandle
		void OnClickDropCloneHandle(ref GameObject obj)
		{
			// In PVE the moving copy hides its name node at XianShi/MingCheng, if the copy has
			// one.
			if (EmBattleInfo.EmState.PVE == CurrentInfo.mType) {
				if (null != obj.transform.FindChild("XianShi/" + mWuJiangNameNodeCopy))
					obj.transform.FindChild("XianShi/" + mWuJiangNameNodeCopy).gameObject.SetActive(false);
			}
		}

		//Don't call me direct when has sth wrong occur
		void OnClickDropStartHandle(GameObject parent, GameObject targetParent)
		{
			// Applies the model change as the move starts. A list hero is written into the target
			// slot and returns at once, leaving the battle value and the flag to the release
			// handler. A slot is emptied, its list item ungreyed, its view hidden and any bound
			// particle render removed; then the battle value is redrawn and the flag cleared.
			if (UIModulesState.synServerFinish == mState) {
				WuJiangType dragType = DragType(parent);
				switch (dragType) 
				{
				case WuJiangType.ContainerWuJiang:
					{
						WuJiangInfo info = null;
						info = PlayState.mainPlayer.GetWuJiangDataByIndex(Convert.ToInt32(parent.name));
						// Greyed before the slot is written; SetWuJiangSelected then finds it in
						// the team and adds the selection mark.
						GreyWuJiang(parent.transform.FindChild(mWuJiangItemViewName).gameObject, info, true);
						WuJiangType passiveType = DragType(targetParent);
						if (WuJiangType.MainCommander == passiveType) {
							CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.MainCommander] = Convert.ToInt32(parent.name);
						} else if (WuJiangType.Pioneer1 == passiveType) {
							CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.Pioneer1] = Convert.ToInt32(parent.name);
						} else if (WuJiangType.Pioneer2 == passiveType) {
							CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.Pioneer2] = Convert.ToInt32(parent.name);
						} else if (WuJiangType.BackUp1 == passiveType) {
							CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.BackUp1] = Convert.ToInt32(parent.name);
						} else if (WuJiangType.BackUp2 == passiveType) {
							CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.BackUp2] = Convert.ToInt32(parent.name);
						}
						SetWuJiangSelected(parent.transform.FindChild(mWuJiangItemViewName).gameObject, info);
					}
					return ;
				case WuJiangType.MainCommander:
				case WuJiangType.Pioneer1:
				case WuJiangType.Pioneer2:
				case WuJiangType.BackUp1:
				case WuJiangType.BackUp2:
					{
						// Read before the slot is zeroed, so the list item of the hero being
						// removed can still be found.
						int index = WuJiangGuid(DragType(parent));
						if (WuJiangType.MainCommander == dragType) {
							CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.MainCommander] = 0;
						} else if (WuJiangType.Pioneer1 == dragType) {
							CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.Pioneer1] = 0;
						} else if (WuJiangType.Pioneer2 == dragType) {
							CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.Pioneer2] = 0;
						} else if (WuJiangType.BackUp1 == dragType) {
							CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.BackUp1] = 0;
						} else if (WuJiangType.BackUp2 == dragType) {
							CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.BackUp2] = 0;
						}
						// After zeroing, SetWuJiangSelected no longer finds the hero in the team,
						// so its list item is ungreyed and unmarked.
						if (mNonPersistenLogicMember.mWuJiangContainer.ContainsKey(index)) {
							GameObject wuJiang = mNonPersistenLogicMember.mWuJiangContainer[index];
							WuJiangInfo info = PlayState.mainPlayer.GetWuJiangDataByIndex(index);
							SetWuJiangSelected(wuJiang.transform.FindChild(mWuJiangItemViewName).gameObject, info);
						}
						parent.transform.FindChild(mWuJiangItemViewName).gameObject.SetActive(false);
						
						// 解绑UITexture跟UIParticle
						UITexture texture = parent.transform.FindChild(mWuJiangItemViewName + "/" + mWuJiangItemTexture).GetComponent<UITexture>();
						// Only textures with a recorded render are cleared. Removing the pair here
						// keeps Destory from removing it again.
						if (mNonPersistenLogicMember.mUITextureToUIParticle.ContainsKey(texture)) {
							texture.mainTexture = null;
							Singleton<UIModelManager>.GetSingleton().RemoveUIRender(mNonPersistenLogicMember.mUITextureToUIParticle[texture]);
							mNonPersistenLogicMember.mUITextureToUIParticle.Remove(texture);
						}
					}
					break;
				default:
					return ;
				}
				mUI2DBase.GameObject.transform.FindChild(mBattlaValueLabelName).GetComponent<UILabel>().text = CalculateBattleValue().ToString();
				mChangeWuJiangOperation = false;
			}
		}

		/// <summary>
		/// Completes a list-to-slot move: the target slot's view is drawn with the hero and shown,
		/// the slot entry is written, the battle value is redrawn and the slot flashes. Other
		/// combinations only clear the busy flag.
		/// </summary>
		void OnClickDropReleaseHandle(GameObject parent, GameObject targetParent)
		{
			if (UIModulesState.synServerFinish == mState) {
				WuJiangType dragType = DragType(parent);
				WuJiangType passiveType = (null == targetParent)?WuJiangType.None:DragType(targetParent);
				if (dragType == WuJiangType.ContainerWuJiang) {
					switch (passiveType) 
					{
					case WuJiangType.MainCommander:
					case WuJiangType.Pioneer1:
					case WuJiangType.Pioneer2:
					case WuJiangType.BackUp1:
					case WuJiangType.BackUp2:
						// The item's name is the hero Index set in Refresh.
						int index_1 = Convert.ToInt32(parent.name);
						int index_2 = WuJiangGuid(DragType(targetParent)); //maybe is 0
						
						//Swap the Drag Object's individual data
						WuJiangInfo info_1 = null;
						info_1 = PlayState.mainPlayer.GetWuJiangDataByIndex(index_1);
						WuJiangPropertyCfg property_1 = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)info_1.Index);
						// The view is drawn before being shown, so it never appears with stale
						// content.
						SetWuJiangInfo(targetParent.transform.FindChild(mWuJiangItemViewName).gameObject, info_1, property_1);
						targetParent.transform.FindChild(mWuJiangItemViewName).gameObject.SetActive(true);
						
						//1 2 3 4 5
						if (WuJiangType.MainCommander == passiveType) {
							CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.MainCommander] = index_1;
						}
						else if (WuJiangType.Pioneer1 == passiveType) {
							CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.Pioneer1] = index_1;
						}
						else if (WuJiangType.Pioneer2 == passiveType) {
							CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.Pioneer2] = index_1;
						}
						else if (WuJiangType.BackUp1 == passiveType) {
							CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.BackUp1] = index_1;
						}
						else if (WuJiangType.BackUp2 == passiveType) {
							CurrentInfo.mEmWuJiang[(int)EmBattleInfo.EmIndex.BackUp2] = index_1;
						}
						// Shows the new total, including the hero just written into the slot.
						mUI2DBase.GameObject.transform.FindChild(mBattlaValueLabelName).GetComponent<UILabel>().text = CalculateBattleValue().ToString();
						ShanSuo(passiveType);
						break;
					default:
						break;
					}
				}

				// Cleared for every release after the sync, including list-to-slot moves that
				// OnClickDropStartHandle returned from without clearing.
				mChangeWuJiangOperation = false;
			}
		}
		#endregion
	}
}
