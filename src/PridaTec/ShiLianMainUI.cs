/*
 * Runs the screen for a leveled challenge mode. Open works out the highest reachable level and the
 * selected level from the main player's ShiLian data and config, sends two version-stamped
 * requests, builds the 2D UI and fills a recycled list of level items, a detail panel, a five-slot
 * formation view and the QiFu icon. State that lasts for one open (level-item map, countdowns,
 * item UIs) lives in a NonPersistenLogicMember that Open creates and Close destroys. The selected
 * level lives in a PersistenLogicMember created once in Init, so Init must run before Open.
 * OnEvent takes server replies: act data refreshes the visible level items, while player data
 * replaces the cached record and rebuilds the UI by closing and reopening it.
 */
#region using
using UnityEngine;
using System;
using System.Collections.Generic;
using ResourceControl;
using NetProto;
#endregion

namespace PridaTec
{
	/// <summary>
	/// Lifetime follows mState through Init, Open, Close and UnInit. Most refresh helpers
	/// dereference mUI2DBase and mNonPersistenLogicMember, so they may only run between Open and
	/// Close.
	/// </summary>
	public class ShiLianMainUI : BaseUI
	{
		#region 引用
		/// <summary>
		/// Filled lazily by Instance() from NewUIModulesManager and reused after that.
		/// </summary>
		private static ShiLianMainUI mInstance;
		/// <summary>
		/// Null while the UI is closed; Open creates it and Close destroys it.
		/// </summary>
		private NonPersistenLogicMember mNonPersistenLogicMember;
		/// <summary>
		/// Created once in Init and never replaced, so mCurChallengeLevel outlives Close; Open
		/// still recomputes it on every open.
		/// </summary>
		public PersistenLogicMember mPersistenLogicMember;
		/// <summary>
		/// Built in Init with OnEvent as its callback. The persistent event stays registered for
		/// the module's whole life, while the non-persistent ones are registered only while the UI
		/// is open.
		/// </summary>
		private EventReceiver mEventReceiver;

		/// <summary>
		/// Name passed to Create2DUI in Open.
		/// </summary>
		private string mUIName = "ShiLianMainUI";

        /// <summary>
        /// Child paths below the UI root, looked up through CommonUtils or mUI2DBase.
        /// </summary>
        private string mPaiHang = "XiangXi/PaiHang";
        private string mTips = "XiangXi/TiShi";
		private string mXiangXiName = "XiangXi/Name";
		private string mXiangXiCiShu = "XiangXi/CiShu";
        private string mXiangXiTuiJianFightPower = "XiangXi/TuiJianZhanLi";
        private string mXiangXiDiFangZhenRongItem = "XiangXi/DiFangZhenRong/ZhenRong";
		private string mXiangXiGongLue = "XiangXi/GongLue";
        private string mXiangXiJiangLiName = "XiangXi/JiangLiLeiXing";
        private string mXiangXiJiangLiItem = "XiangXi/JiangLi/Item";
		private string mXiangXiFight = "XiangXi/Fight";
		private string mXiangXiFightLabel = "XiangXi/Fight/Label";
		private string mXiangXiFightZS = "XiangXi/Fight/ZS";
		private string mXiangXiFightZSValue = "XiangXi/Fight/Value";
        /// <summary>
        /// Format strings whose {0} takes formation slot 1 to 5, filled in Open and
        /// RefreshZhenRong.
        /// </summary>
        private string mZhenRongItem = "XiangXi/ZhenRong/WJ/Item{0}";
        private string mZhenRongItemIcon = "XiangXi/ZhenRong/WJ/Item{0}/Icon";
        private string mZhenRongItemStar = "XiangXi/ZhenRong/WJ/Item{0}/Star";
        private string mZhenRongItemLock = "XiangXi/ZhenRong/WJ/Item{0}/Lock";
        private string mZhenRongItemAdd = "XiangXi/ZhenRong/WJ/Item{0}/Add";
        private string mZhenRongBuZhenBtn = "XiangXi/ZhenRong/BuZhen";

		/// <summary>
		/// Wrap container for the level list; each child is a clone of the mTaItem prefab, and the
		/// Lock/UnLock/Selected paths below are relative to one such child.
		/// </summary>
		private string mTaWrap = "TaScrollView/Wrap";
        private string mTaItem = "ShiLian_TaItem";
        private string mTaItemLockLeft = "Lock/Left";
		private string mTaItemLockRight = "Lock/Right";
		private string mTaItemLockCountTime = "Lock/CountTime";
		private string mTaItemUnLockName = "UnLock/Name";
		private string mTaItemUnLockKaiTuoZhe = "UnLock/KaiTuoZhe";
		private string mTaItemUnLockJiSuTongGuan = "UnLock/JiSuTongGuan";
		private string mTaItemUnLockJiSuTongGuanTime = "UnLock/Time";
		private string mTaItemSelected = "Selected";

		/// <summary>
		/// Sprite and label that QiFuRefresh sets from the selected level's buff_id.
		/// </summary>
		private string mQiFu = "XiangXi/QiFu";
		private string mQiFuMark = "XiangXi/QiFuMark";
		#endregion

		#region 生命周期
		/// <summary>
		/// Lazy accessor for the module instance; OnEvent uses it to read mState.
		/// </summary>
		public static ShiLianMainUI Instance()
		{
			if (mInstance == null)
			{
				mInstance = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ShiLianMainUI>();
			}
			return mInstance;
		}
		/// <summary>
		/// Events that only matter while the UI is open; registered at the end of Open and removed
		/// in Close, so the two must stay paired.
		/// </summary>
		private void RegistNonPersistenEvent()
		{
			mEventReceiver.RegisterEvent(EEventName.EN_UI_BuZhen_Close);
            mEventReceiver.RegisterEvent(EEventName.EN_FORMATION_UPDATE);
            mEventReceiver.RegisterEvent(EEventName.BATTLEPOWCHANGE);
			mEventReceiver.RegisterEvent(EEventName.EN_UI_SHILIANQIFU_CLOSE);
		}
		private void UnRegistNonPersistenEvent()
		{
			mEventReceiver.UnregisterEvent(EEventName.EN_UI_BuZhen_Close);
            mEventReceiver.UnregisterEvent(EEventName.EN_FORMATION_UPDATE);
            mEventReceiver.UnregisterEvent(EEventName.BATTLEPOWCHANGE);
			mEventReceiver.UnregisterEvent(EEventName.EN_UI_SHILIANQIFU_CLOSE);
		}
		/// <summary>
		/// Registered for the whole lifetime from Init, so server act replies update the cached
		/// player data even while the UI is closed.
		/// </summary>
		private void RegistPersistenEvent()
		{
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_ActProto);
		}
		private void UnRegistPersistenEvent()
		{
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_ActProto);
		}

		/// <summary>
		/// The persistent member must exist before Open, which writes mCurChallengeLevel without a
		/// null check.
		/// </summary>
		public override void Init()
		{
			mPersistenLogicMember = new PersistenLogicMember();

            this.mEventReceiver = new EventReceiver(OnEvent);
			RegistPersistenEvent();

            mState = UIModulesState.init;
		}
		/// <summary>
		/// Removes only the persistent registration and drops the receiver; non-persistent
		/// registrations and the open UI are left to Close.
		/// </summary>
		public override void UnInit()
		{
			UnRegistPersistenEvent();
            this.mEventReceiver = null;

			mState = UIModulesState.unInit;
		}
		public void Open()
		{
			// A second Open while already open does nothing.
			if (mState == UIModulesState.open)
				return;

			// Needs at least five configured levels; otherwise it logs an error and returns with
			// mState unchanged.
			if (Singleton<ShiLianLevelCfgMgr>.GetSingleton().propertyCfgList.Count < 5)
			{
				Debug.LogError("请配置超过5层塔");
				return;
			}

			// Fresh per-open state; the previous one was destroyed in Close.
			mNonPersistenLogicMember = new NonPersistenLogicMember();

			//最大挑战次数
			mNonPersistenLogicMember.mMaxChallengeLevel = PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.level_data.Count + 1;
			// The maximum is one past the number of personal level_data entries, capped at the
			// config count. Example: 3 entries with 10 configs gives 4, and 10 entries gives 11,
			// capped to 10.
			if (mNonPersistenLogicMember.mMaxChallengeLevel > Singleton<ShiLianLevelCfgMgr>.GetSingleton().propertyCfgList.Count)
				mNonPersistenLogicMember.mMaxChallengeLevel = Singleton<ShiLianLevelCfgMgr>.GetSingleton().propertyCfgList.Count;
			//当前挑战次数
			mPersistenLogicMember.mCurChallengeLevel = 0;
			// Counts the leading act_data levels whose pass list is non-empty and stops at the
			// first empty one. Example: pass lists of sizes 2, 1, 0, 3 give 2.
			for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.act_data.level_data.Count; ++i)
			{
				if (PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.act_data.level_data[i].pass_player_guid.Count == 0)
				{
					break;
				}
				mPersistenLogicMember.mCurChallengeLevel = i + 1;
			}

            // 检查是否可以开下一层
            if (mPersistenLogicMember.mCurChallengeLevel < Singleton<ShiLianLevelCfgMgr>.GetSingleton().propertyCfgList.Count)
            {
                // Elapsed time since the server creation time. The next level is added when its
                // configured delay is no larger than that. Example: the count above is 2 and level
                // 3's delay is 2 days; on day 3 the selection becomes 3.
                TimeSpan aTime = new TimeSpan(CommonUtils.TimeNow.Ticks - PlayState.mainPlayer.Attribute.mSeverCreateTime.Ticks);

                if (Singleton<ShiLianLevelCfgMgr>.GetSingleton().GetShiLianLevelCfg(mPersistenLogicMember.mCurChallengeLevel+1).GetDelayOpenTime() <= aTime)
                {
                    mPersistenLogicMember.mCurChallengeLevel++;
                }
            }

            // Keeps the selection within personal reach. Example: act data allows 5 but there are
            // 2 personal entries, so the maximum is 3 and the selection is clamped to 3.
            if (mPersistenLogicMember.mCurChallengeLevel > mNonPersistenLogicMember.mMaxChallengeLevel)
                mPersistenLogicMember.mCurChallengeLevel = mNonPersistenLogicMember.mMaxChallengeLevel;

            // 发送下层开启判断
            MsgActProtos shiLianInfo = new MsgActProtos();
            // Two requests follow, both with level_id 1. This one carries only the cached act-data
            // version and the next only the cached player-data version. Their replies arrive as
            // EN_Battle_ActProto in OnEvent.
            shiLianInfo.act_type = eActType.AT_SHI_LIAN;
            shiLianInfo.shi_lian = new MsgShiLianClientProto();
            shiLianInfo.shi_lian.level_id = 1;        // 不做全局检查，检查本玩家
            shiLianInfo.shi_lian.shi_lian_act_data = new MsgShiLianData();
            shiLianInfo.shi_lian.shi_lian_act_data.version = PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.act_data.version;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, shiLianInfo, ENetSession.ENS_C2S);

            // 此处如果实时请求也可以验证
            MsgActProtos shiLianInfo1 = new MsgActProtos();
            shiLianInfo1.act_type = eActType.AT_SHI_LIAN;
            shiLianInfo1.shi_lian = new MsgShiLianClientProto();
            shiLianInfo1.shi_lian.level_id = 1;        // 不做全局检查，检查本玩家
            shiLianInfo1.shi_lian.shi_lian_player_data = new MsgShiLianPlayerData();
            shiLianInfo1.shi_lian.shi_lian_player_data.version = PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.version;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, shiLianInfo1, ENetSession.ENS_C2S);

            // The UI object exists only from here on; every binding and refresh below depends on
            // it.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase, mPaiHang),
                12, new UIEventListener.VoidDelegate[] { PaiHangOnClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase, mTips),
                1, new UIEventListener.VoidDelegate[] { TipsOnClick }, null, null, false);
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mZhenRongBuZhenBtn).gameObject,
                9, new UIEventListener.VoidDelegate[] { BuZhenOnClick }, null, null, false);
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mQiFu).gameObject,
                0, new UIEventListener.VoidDelegate[] { QiFuOnClick }, null, null, false);
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mXiangXiFight).gameObject,
                9, new UIEventListener.VoidDelegate[] { FightOnClick }, null, null, false);
			// All five formation slots share the BuZhen handler with the BuZhen button.
			for (int i = 1; i <= 5; i++)
			{
				Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItem, i)).gameObject,
                    0, new UIEventListener.VoidDelegate[] { BuZhenOnClick }, null, null, false);
			}

			// RefreshTa reads mMaxChallengeLevel, while RefreshXiangXi and QiFuRefresh read
			// mCurChallengeLevel, so both must already be set.
			RefreshTa();
			RefreshXiangXi();
			QiFuRefresh();

			mUI2DBase.Show();
			mState = UIModulesState.open;

			// RefreshZhenRong returns early unless mState is open, so its call inside
			// RefreshXiangXi above did nothing; this call after the state change is the one that
			// fills the formation slots.
			RefreshZhenRong();
			RegistUpdate();
			RegistNonPersistenEvent();
            // Routes the TopUI back button to CloseOnClick; Close removes it again.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(CloseOnClick,
                StrTable.getStr(100979u, "Code.txt"), null);

            // Opens ShiLianSaoDangUI together with this screen.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ShiLianSaoDangUI>().Open();

            // If the last personal level_data entry's pass_status has is_personal_first set, it
            // opens the first-reward UI with that status and the entry count as the level. Each
            // link is null-checked, so missing data simply skips this step.
            if (null != PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData && null != PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.level_data
                && PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.level_data.Count > 0
                && PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.level_data[PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.level_data.Count - 1] != null
                && PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.level_data[PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.level_data.Count - 1].pass_status != null
                && PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.level_data[PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.level_data.Count - 1].pass_status.is_personal_first)
            {
                MsgShiLianResult result = new MsgShiLianResult();
                result.pass_status = PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.level_data[PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.level_data.Count - 1].pass_status;
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ShiLianShouCiJiangLiUI>().Open(result, PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.level_data.Count);
            }

			// Base hook, called after everything above is in place.
			OpenPost ();
		}
		public override void Close()
		{
			// Does nothing unless the UI is open. Teardown stops updates and events first and then
			// frees the per-open state, so no handler runs against a null
			// mNonPersistenLogicMember.
			if (this.mState == UIModulesState.open)
			{
				UnRegistUpdate();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
				UnRegistNonPersistenEvent();
				// Frees the AnyItemInfo and AnyItemUI objects and the countdowns that the refresh
				// methods created.
				this.mNonPersistenLogicMember.Destory();
				this.mNonPersistenLogicMember = null;

				mUI2DBase.Hide();
				// Destroys the 2D UI; all item objects in the level list go with it.
				Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
				this.mUI2DBase = null;

				mState = UIModulesState.close;

				ClosePost ();	
			}
		}

		private bool OnEvent(Event evt)
		{
			EEventName name = evt.GetName();
			switch (name)
			{
                case EEventName.EN_Battle_ActProto:
			    {
					MsgActProtos info = evt.GetParam("info") as MsgActProtos;
					// Handles only AT_SHI_LIAN messages with no shi_lian_formation. When both act
					// data and player data are present, only the act data branch runs because of
					// the else-if.
					if (info.act_type == eActType.AT_SHI_LIAN && info.shi_lian.shi_lian_formation == null)
					{
						if (info.shi_lian.shi_lian_act_data != null)
						{
							PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.act_data = info.shi_lian.shi_lian_act_data;
 
							if (mState == UIModulesState.open)
							{
								// Force-redraws each tracked level item without changing the map
								// (needSyc false). Both null checks skip empty map entries and
								// Unity objects that were destroyed.
								foreach(KeyValuePair<int, GameObject> kvp in mNonPersistenLogicMember.mTaItemObj)
								{
                                    if (kvp.Value != null && !kvp.Value.Equals(null))
									    TaItemRefresh(kvp.Value, kvp.Key, false, true, false);
								}
							}
						}
                        // 检查层数据是否可以开启（活动数据）
                        else if (info.shi_lian.shi_lian_player_data != null)
                        {
                            // Replaces the whole cached player record. When the UI is open, Close
                            // followed by Open rebuilds everything from it, including the max and
                            // selected levels.
                            PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData = info.shi_lian.shi_lian_player_data;

                            if (Instance().mState == UIModulesState.open)
                            {
                                // 重新开启界面                                
                                this.Close();
                                this.Open();
                            }
                        }
					}
				}
				break;
				case EEventName.EN_UI_SHILIANQIFU_CLOSE:
				{
					// The QiFu UI may have changed the selected level's buff, so the icon is
					// redrawn.
					QiFuRefresh();
				}
				break;
				case EEventName.BATTLEPOWCHANGE: //战力刷新
				{
					// Writes the SHI_LIAN formation's total power into the selected level's
					// record, which is either a level_data entry or new_level, as
					// GetLevelPlayerData decides.
					ShiLianMainUI.GetLevelPlayerData(mPersistenLogicMember.mCurChallengeLevel).fight_power = CommonUtils.GetTotalBattleEfftByType(eFormationType.FORMATION_TYPE_SHI_LIAN);
					RefreshZhenRong();
				}
				break;
				case EEventName.EN_UI_BuZhen_Close://布阵界面关闭
				{
					RefreshZhenRong();
				}
				break;
			}
			// Returns false for every event.
			return false;
		}
		/// <summary>
		/// Left empty, although Open registers the module for updates.
		/// </summary>
		public override void Update(float deltaTime)
		{
		}

		/// <summary>
		/// levelCount is 1-based into level_data; past the end it returns new_level. Example: with
		/// 3 entries, level 3 reads index 2 and level 4 returns new_level. levelCount must be at
		/// least 1, because 0 would read index -1.
		/// </summary>
		public static NetProto.MsgShiLianLevelPlayerData GetLevelPlayerData(int levelCount)
		{
			NetProto.MsgShiLianLevelPlayerData msg = null;       
			if (PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.level_data.Count > (levelCount - 1))
			{
				msg = PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.level_data[levelCount - 1];
			}
			else
			{
				msg = PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.new_level;
			}
			return msg;
		}
		#endregion

		#region 控件响应
		/// <summary>
		/// Outside the main city it only sends a back-to-main-city request with no payload and
		/// leaves this UI open; in the main city it closes the UI.
		/// </summary>
		private void CloseOnClick(GameObject obj)
		{
			if (Region.getRegionType(PlayState.regionResId) != PublicEnum.ERegionType.ERT_MainCity)
			{
				Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null, ENetSession.ENS_C2S);
			}
			else if (Region.getRegionType(PlayState.regionResId) == PublicEnum.ERegionType.ERT_MainCity)
			{
				Close();
			}
		}
		private void PaiHangOnClick(GameObject obj)
		{
            // Opens the rank list filtered to the ShiLian type.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<RankListMainUI>().OpenRanListByType(eRankType.RT_SHI_LIAN);
		}
        private void TipsOnClick(GameObject obj)
        {
            // Opens BaoDianCommonUI with the ShiLian keys.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BaoDianCommonUI>().Open("ShiLian", "PlayingInstrution");
        }
        private void BuZhenOnClick(GameObject obj)
        {
			// Pushes formation entry 12 to the server before the SHI_LIAN formation editor opens.
			PlayState.mainPlayer.mCompleteMember.EmBattles[12].UpdateToServer();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuZhenUI>().Open(eFormationType.FORMATION_TYPE_SHI_LIAN, -1, null);
        }
		/// <summary>
		/// Reads the cost back from the label that RefreshXiangXi set, which is "0" when free
		/// attempts remain. Convert.ToInt32 throws if the label is not numeric.
		/// </summary>
		private void FightOnClick(GameObject obj)
		{
			int cost = System.Convert.ToInt32(CommonUtils.GetComponent<UILabel>(mUI2DBase, mXiangXiFightZSValue).text);
			// Three cases. If current RMB is short but total RMB covers the cost, it confirms or
			// fights. If total RMB is short, it shows the lack message. Otherwise it fights.
			// Example: cost 50, current 20, total 80 shows the dialog with 50 and a shortfall of
			// 30.
			if (PlayState.mainPlayer.Attribute.mCurRMB < cost
				&& PlayState.mainPlayer.Attribute.GetAllRMB() >= cost)
			{
				if (PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
				{
					Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(StrTable.getStr(100026u, "Code.txt"), cost, cost - PlayState.mainPlayer.Attribute.mCurRMB, StrTable.getStr(100096u, "Code.txt"), StrTable.getStr(100176u, "Code.txt"),
						delegate(UI2DBase self)
						{
							Singleton<MsgBox>.GetSingleton().Hide(self);
						}
						,
						delegate(UI2DBase self)
						{
							Fight();
							Singleton<MsgBox>.GetSingleton().Hide(self);
						}
						,
						delegate(UI2DBase self)
						{
							Singleton<MsgBox>.GetSingleton().Hide(self);
						}
						,
						delegate(UI2DBase self)
						{
							// Flips CurUsRDTips, which the check above reads to decide whether
							// this dialog appears.
							PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
						}
						, true, null, true, UI2DBase.DepthLevel.Level_5000);
				}
				else
				{
					Fight();
				}

			}
			else if (PlayState.mainPlayer.Attribute.GetAllRMB() < cost)
			{
				CommonUtils.RMBLackMsg(cost, UI2DBase.DepthLevel.Level_1900);
			}
			else
			{
				Fight();
			}
		}
		private void Fight()
		{
			// With an empty formation entry 12 it only shows a one-button message and sends
			// nothing.
			if (PlayState.mainPlayer.mCompleteMember.EmBattles[12].IsEmpty())
			{
                Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026u, "Code.txt"), StrTable.getStr(100980u, "Code.txt"), "", StrTable.getStr(100176u, "Code.txt"), 
					delegate(UI2DBase self)
					{
						Singleton<MsgBox>.GetSingleton().Hide(self);
					}
					,
					delegate(UI2DBase self)
					{
						Singleton<MsgBox>.GetSingleton().Hide(self);
					}
					, null
					, false, UI2DBase.DepthLevel.Level_5000, NGUIText.Alignment.Left, "");
			}
			else
			{
				// Requests entry into the selected level; the message carries just the level id
				// and an empty enter-region body.
				NetProto.MsgActProtos msg = new NetProto.MsgActProtos();
				msg.act_type = NetProto.eActType.AT_SHI_LIAN;
				msg.shi_lian = new NetProto.MsgShiLianClientProto();
				msg.shi_lian.level_id = mPersistenLogicMember.mCurChallengeLevel;
				msg.shi_lian.shi_lian_enter_region = new NetProto.MsgShiLianEnterRegion();
				Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, msg, ENetSession.ENS_C2S);

			}
		}

		#region ta界面
		/// <summary>
		/// Sets the wrap index range and item count. Example: max 6 with 10 configs gives
		/// wrapMaxCount 7, indices -7 to 0 and 5 items. Max 2 gives wrapMaxCount 4, indices -3 to 0
		/// and 4 items. Max 5 with exactly 5 configs caps wrapMaxCount at 5, giving indices -5 to 0
		/// that map to levels 1 to 6.
		/// </summary>
		private void RefreshTa()
		{
            GameObject TaWrap = CommonUtils.GetGameObject(mUI2DBase, mTaWrap);
            UIWrapContent aWrap = TaWrap.GetComponent<UIWrapContent>();

			int wrapMaxCount = mNonPersistenLogicMember.mMaxChallengeLevel > 2 ? (mNonPersistenLogicMember.mMaxChallengeLevel + 1) : 4;
			if (wrapMaxCount > Singleton<ShiLianLevelCfgMgr>.GetSingleton().propertyCfgList.Count)
				wrapMaxCount = Singleton<ShiLianLevelCfgMgr>.GetSingleton().propertyCfgList.Count;
			aWrap.minIndex = -wrapMaxCount + (mNonPersistenLogicMember.mMaxChallengeLevel > 2 ? 0 : 1);
			aWrap.maxIndex = 0;
			aWrap.onInitializeItem = TaWrapCallBack;

            int itemCount = mNonPersistenLogicMember.mMaxChallengeLevel > 2 ? 5 : 4;
            // The prefab is loaded once and cloned itemCount times. UIWrapContent then recycles
            // those clones across indices through TaWrapCallBack.
            GameObject pItemT = ResourceManager.LoadPrefabCareLocal(mTaItem);
			for (int i = 0; i < itemCount; ++i)
            {
                GameObject taItem = (GameObject)GameObject.Instantiate(pItemT);
                CommonUtils.AddChild(TaWrap, taItem);
            }
			mUI2DBase.MarkPlaneChange(false);
		}

		private void TaWrapCallBack(GameObject go, int wrapIndex, int realIndex)
		{
			// Ignores wrap callbacks that arrive while the UI is not open.
			if (mState == UIModulesState.open)
			{
				int wrapMaxCount = mNonPersistenLogicMember.mMaxChallengeLevel > 2 ? (mNonPersistenLogicMember.mMaxChallengeLevel + 1) : 4;
				if (wrapMaxCount > Singleton<ShiLianLevelCfgMgr>.GetSingleton().propertyCfgList.Count)
					wrapMaxCount = Singleton<ShiLianLevelCfgMgr>.GetSingleton().propertyCfgList.Count;
				// Converts the wrap's non-positive realIndex to a floor number. Example: max 6 of
				// 10 gives wrapMaxCount 7, so realIndex 0 maps to floor 8 and -7 maps to floor 1.
				// With max ≤ 2, wrapMaxCount is 4 and minIndex is -3, so 0 maps to 4 and -3 maps to 1.
				TaItemRefresh(go, (wrapMaxCount + realIndex + (mNonPersistenLogicMember.mMaxChallengeLevel > 2 ? 1 : 0)));
			}
		}

		/// <summary>
		/// Rebuilds an item only when levelIndex has no live mapped object or forceRefresh is set.
		/// needSyc records the object under levelIndex, and forceRefreshOpenAnimation re-checks the
		/// door animation for items that are already mapped.
		/// </summary>
		private void TaItemRefresh(GameObject taItem, int levelIndex, bool needSyc = true, bool forceRefresh = false, bool forceRefreshOpenAnimation = false)
		{
			GameObject oldObj;
			if ((!mNonPersistenLogicMember.mTaItemObj.TryGetValue(levelIndex, out oldObj) ||  null == oldObj) || forceRefresh)
			{
				// Resets the item to closed doors, white textures and a hidden timer first,
				// because a recycled object may still carry another level's look.
				GameObject LockLeft = CommonUtils.GetGameObject(taItem, mTaItemLockLeft);
				LockLeft.transform.localPosition = new Vector3(-66.4f, 0, 0);
				LockLeft.GetComponent<UITexture>().color = Color.white;
				GameObject LockRight = CommonUtils.GetGameObject(taItem, mTaItemLockRight);
				LockRight.transform.localPosition = new Vector3(45.8f, 0, 0);
				LockRight.GetComponent<UITexture>().color = Color.white;
				CommonUtils.GetComponent<UILabel>(taItem, mTaItemLockCountTime).enabled = false;
                CountDownManager.CountDownWithLabel oldCountDownWithLabel;
                // Drops any earlier countdown for this level so each level has at most one.
                if (mNonPersistenLogicMember.mItemCountDown.TryGetValue(levelIndex, out oldCountDownWithLabel))
                {
                    mNonPersistenLogicMember.mItemCountDown.Remove(levelIndex);
                    Singleton<CountDownManager>.GetSingleton().Delete(oldCountDownWithLabel);
                }

                bool isUseNormalPosition = false;
				// Levels up to the maximum are shown as reachable; only the maximum itself can be
				// time-locked.
				if (mNonPersistenLogicMember.mMaxChallengeLevel >= levelIndex)
				{
					bool isLock = false;
					if (mNonPersistenLogicMember.mMaxChallengeLevel == levelIndex)
					{
						TimeSpan aTime = new TimeSpan(CommonUtils.TimeNow.Ticks - PlayState.mainPlayer.Attribute.mSeverCreateTime.Ticks);
						TimeSpan endTime = Singleton<ShiLianLevelCfgMgr>.GetSingleton().GetShiLianLevelCfg(levelIndex).GetDelayOpenTime();
						// The timer gets the whole remaining seconds plus one. Example: 90.4 s
						// left gives 91. mItemCountDownLevelIndex records the level for
						// TaCountDownFinishHandle.
						if (endTime > aTime)
						{
							isLock = true;
							mNonPersistenLogicMember.mItemCountDownLevelIndex = levelIndex;
							CountDownManager.CountDownWithLabel cwl = Singleton<CountDownManager>.GetSingleton().CreateCountDownLabel(
								(int)(endTime - aTime).TotalSeconds + 1, CommonUtils.GetComponent<UILabel>(taItem, mTaItemLockCountTime),
								null, TaCountDownFinishHandle, StrTable.getStr(100981u, "Code.txt"), 4, false);
                            cwl.mCountDown.mToStringType = 2;
                            mNonPersistenLogicMember.mItemCountDown[levelIndex] = cwl;
						}
					}
					if (isLock)
					{
						LockLeft.GetComponent<UITexture>().color = Color.grey;
						LockRight.GetComponent<UITexture>().color = Color.grey;
						CommonUtils.GetComponent<UILabel>(taItem, mTaItemLockCountTime).enabled = true;
					}
					else
					{
                        // Unlocked levels move their doors to the open positions and become
                        // eligible for the open animation below.
                        isUseNormalPosition = true;
                        LockLeft.transform.localPosition = new Vector3(-203.7f, 0, 0);
						LockRight.transform.localPosition = new Vector3(211.8f, 0, 0);
						ShiLianLevelCfg shiLianLevelCfg = Singleton<ShiLianLevelCfgMgr>.GetSingleton().GetShiLianLevelCfg(levelIndex);
						if (shiLianLevelCfg == null)
						{
							Debug.LogError(string.Format("在ShiLianLevelCfg.txt中找不到key为：{0}的项", levelIndex));
							// A missing config returns early, which also skips the selection
							// marker, the click binding and the needSyc mapping for this item.
							return;
						}
						RegionPropertyCfg regionPropertyCfg = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)shiLianLevelCfg.mResID);
						if (regionPropertyCfg == null)
						{
							Debug.LogError(string.Format("RegionList.txt中找不到key为：{0}的项", shiLianLevelCfg.mResID));
							return;
						}
						CommonUtils.GetComponent<UILabel>(taItem, mTaItemUnLockName).text = string.Format(StrTable.getStr(100977u, "Code.txt"), levelIndex, regionPropertyCfg.mName);
						// Uses the act_data entry for this level when one exists. Without an
						// entry, or when first_player_name is empty, all three labels fall back to
						// the placeholder text, and the time is shown with three decimals and an
						// "s".
						NetProto.MsgShiLianData.MsgShiLianLevelData msg = null;
                        if (PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.act_data.level_data.Count > (levelIndex - 1))
                        {
							msg = PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.act_data.level_data[levelIndex - 1];
                        }
                        CommonUtils.GetComponent<UILabel>(taItem, mTaItemUnLockKaiTuoZhe).text = StrTable.getStr(100982u, "Code.txt") + (msg != null && !msg.first_player_name.Equals("") ? string.Format("[4a0f01]{0}[-]", msg.first_player_name) : StrTable.getStr(100983u, "Code.txt"));
                        CommonUtils.GetComponent<UILabel>(taItem, mTaItemUnLockJiSuTongGuan).text = StrTable.getStr(100984u, "Code.txt") + (msg != null && !msg.first_player_name.Equals("") ? string.Format("[4a0f01]{0}[-]", msg.fastest_player_name) : StrTable.getStr(100983u, "Code.txt"));
                        CommonUtils.GetComponent<UILabel>(taItem, mTaItemUnLockJiSuTongGuanTime).text = (msg != null && !msg.first_player_name.Equals("")) ? string.Format("[f30000]({0})[-]", msg.fastest_pass_time.ToString("F3")+"s") : "";
                    }
				}
				else
				{
					// Above the maximum, only the level one past the config count gets the grey
					// look and the fixed text; any other level keeps the reset closed look.
					if (levelIndex == (Singleton<ShiLianLevelCfgMgr>.GetSingleton().propertyCfgList.Count + 1))
					{
						LockLeft.GetComponent<UITexture>().color = Color.grey;
						LockRight.GetComponent<UITexture>().color = Color.grey;
						CommonUtils.GetComponent<UILabel>(taItem, mTaItemLockCountTime).enabled = true;
						CommonUtils.GetComponent<UILabel>(taItem, mTaItemLockCountTime).text = StrTable.getStr(100985u, "Code.txt");
					}
				}

				// The marker follows mCurChallengeLevel, and the whole item is bound to
				// TaItemOnClick.
				CommonUtils.GetGameObject(taItem, mTaItemSelected).SetActive(mPersistenLogicMember.mCurChallengeLevel == levelIndex);
				Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, taItem, 16, new UIEventListener.VoidDelegate[] { TaItemOnClick }, new UIEventListener.BoolDelegate[1], null, true);

				// The animation is re-evaluated only on the first mapping or when forced. Player
				// var "RYSLT" holds the highest level already animated and is read as 0 if it does
				// not parse. Example: stored "3" and an unlocked level 4 play the animation and
				// store "4".
				if ((!mNonPersistenLogicMember.mTaItemObj.TryGetValue(levelIndex, out oldObj) || null == oldObj) || forceRefreshOpenAnimation)
				{
					DeleteTaOpenAnimation(taItem);
					int oldMaxChallengeLevel;
					if (!int.TryParse(PlayState.mainPlayer.GetPlayerVaris("RYSLT"), out oldMaxChallengeLevel))
						oldMaxChallengeLevel = 0;
					if (levelIndex > oldMaxChallengeLevel && isUseNormalPosition)
					{
						AddTaOpenAnimation(taItem);
						PlayState.mainPlayer.SetPlayerVaris("RYSLT", levelIndex.ToString());
					}
				}
			}
			// Keys that pointed at this recycled object are set to null rather than removed, so a
			// later TryGetValue finds a null and rebuilds. Example: an object moving from level 2
			// to level 7 leaves key 2 null and key 7 set to the object.
			if (needSyc)
			{
				List<int> keysToDel = new List<int>();
				foreach (KeyValuePair<int, GameObject> kvp in mNonPersistenLogicMember.mTaItemObj)
				{
					if (kvp.Value == taItem)
						keysToDel.Add(kvp.Key);
				}

				for (int i = 0; i < keysToDel.Count; ++i)
				{
					mNonPersistenLogicMember.mTaItemObj[keysToDel[i]] = null;
				}
				mNonPersistenLogicMember.mTaItemObj[levelIndex] = taItem;
			}
		}

		/// <summary>
		/// When the countdown ends, it force-redraws the counted-down level with the animation
		/// check; since its delay has now passed, that level draws as unlocked. It stops at the
		/// first matching key whether or not the object is live.
		/// </summary>
		private void TaCountDownFinishHandle()
		{
			foreach (KeyValuePair<int, GameObject> kvp in mNonPersistenLogicMember.mTaItemObj)
			{
				if (kvp.Key == mNonPersistenLogicMember.mItemCountDownLevelIndex)
				{
                    if (kvp.Value != null && !kvp.Value.Equals(null))
					{
						TaItemRefresh(kvp.Value, mNonPersistenLogicMember.mItemCountDownLevelIndex, false, true, true);
					}
					return;
				}
			}
		}

		/// <summary>
		/// Removes TweenPosition components left on either door, so a recycled item does not keep
		/// an earlier tween.
		/// </summary>
		private void DeleteTaOpenAnimation(GameObject taItem)
		{
			TweenPosition tweenPos = CommonUtils.GetGameObject(taItem, mTaItemLockLeft).GetComponent<TweenPosition>();
			if (null != tweenPos)
			{
				GameObject.DestroyImmediate(tweenPos);
			}
			tweenPos = CommonUtils.GetGameObject(taItem, mTaItemLockRight).GetComponent<TweenPosition>();
			if (null != tweenPos)
			{
				GameObject.DestroyImmediate(tweenPos);
			}
		}
		/// <summary>
		/// Adds a one-second Once tween to each door, from its closed position to its open one,
		/// replacing any existing tween. The curve runs from (0,0) with tangent 0 to (1,1) with
		/// tangent 2, so the doors start slow and end fast.
		/// </summary>
		private void AddTaOpenAnimation(GameObject taItem)
		{
			GameObject door = null;
			TweenPosition tweenPos = null;
            door = CommonUtils.GetGameObject(taItem, mTaItemLockLeft);
            door.transform.localPosition = new Vector3(-66.4f, 0, 0);
            tweenPos = door.GetComponent<TweenPosition>();
            if (null != tweenPos)
            {
                GameObject.DestroyImmediate(tweenPos);
            }
            tweenPos = door.AddComponent<TweenPosition>();
            tweenPos.from = new Vector3(-66.4f, 0, 0);
            tweenPos.to = new Vector3(-203, 0, 0);
            tweenPos.style = UITweener.Style.Once;
            tweenPos.duration = 1f;
            Keyframe[] ks = new Keyframe[2];
            ks[0] = new Keyframe(0, 0, 0, 0);
            ks[1] = new Keyframe(1, 1, 2, 2);
            tweenPos.animationCurve = new AnimationCurve(ks);
            door = CommonUtils.GetGameObject(taItem, mTaItemLockRight);
            door.transform.localPosition = new Vector3(45.8f, 0, 0);
            tweenPos = door.GetComponent<TweenPosition>();
            if (null != tweenPos)
            {
                GameObject.DestroyImmediate(tweenPos);
            }
            tweenPos = door.AddComponent<TweenPosition>();
            tweenPos.from = new Vector3(45.8f, 0, 0);
            tweenPos.to = new Vector3(211.8f, 0, 0);
            tweenPos.style = UITweener.Style.Once;
            tweenPos.duration = 1f;
            ks = new Keyframe[2];
            ks[0] = new Keyframe(0, 0, 0, 0);
            ks[1] = new Keyframe(1, 1, 2, 2);
            tweenPos.animationCurve = new AnimationCurve(ks);
		}

		/// <summary>
		/// Acts on the clicked object only if it is mapped to a reachable level that is not
		/// time-locked. needSyc leaves at most one key per object, so at most one level matches.
		/// </summary>
		private void TaItemOnClick(GameObject taItem)
		{
			foreach (KeyValuePair<int, GameObject> kvp in mNonPersistenLogicMember.mTaItemObj)
			{
				if (kvp.Value == taItem && mNonPersistenLogicMember.mMaxChallengeLevel >= kvp.Key)
				{
					bool isLock = false;
					if (mNonPersistenLogicMember.mMaxChallengeLevel == kvp.Key)
					{
						TimeSpan aTime = new TimeSpan(CommonUtils.TimeNow.Ticks - PlayState.mainPlayer.Attribute.mSeverCreateTime.Ticks);
						TimeSpan endTime = Singleton<ShiLianLevelCfgMgr>.GetSingleton().GetShiLianLevelCfg(kvp.Key).GetDelayOpenTime();
						if (endTime > aTime)
						{
							isLock = true;
						}
					}
					if (!isLock)
					{
						// Clears every live marker before setting this one, keeping a single
						// selection visible.
						foreach (KeyValuePair<int, GameObject> tkvp in mNonPersistenLogicMember.mTaItemObj)
						{
                            if (tkvp.Value != null && !tkvp.Value.Equals(null))
							    CommonUtils.GetGameObject(tkvp.Value, mTaItemSelected).SetActive(false);
						}
                        CommonUtils.GetGameObject(taItem, mTaItemSelected).SetActive(true);

						mPersistenLogicMember.mCurChallengeLevel = kvp.Key;

						RefreshXiangXi();
						QiFuRefresh();
					}
				}
			}
		}
		#endregion
		#region 详细部分
		/// <summary>
		/// Fills the detail panel for mCurChallengeLevel. A missing level or region config logs an
		/// error and leaves the panel as it was.
		/// </summary>
		private void RefreshXiangXi()
		{
            ShiLianLevelCfg shiLianLevelCfg = Singleton<ShiLianLevelCfgMgr>.GetSingleton().GetShiLianLevelCfg(mPersistenLogicMember.mCurChallengeLevel);
            if (shiLianLevelCfg == null)
            {
                Debug.LogError(string.Format("在ShiLianLevelCfg.txt中找不到key为：{0}的项", mPersistenLogicMember.mCurChallengeLevel));
                return;
            }
            RegionPropertyCfg regionPropertyCfg = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)shiLianLevelCfg.mResID);
            if (regionPropertyCfg == null)
            {
                Debug.LogError(string.Format("RegionList.txt中找不到key为：{0}的项", shiLianLevelCfg.mResID));
                return;
            }
			NetProto.MsgShiLianLevelPlayerData msg = GetLevelPlayerData(mPersistenLogicMember.mCurChallengeLevel);
            
			CommonUtils.GetComponent<UILabel>(mUI2DBase, mXiangXiName).text = string.Format(StrTable.getStr(100977u, "Code.txt"), mPersistenLogicMember.mCurChallengeLevel, regionPropertyCfg.mName);
			CommonUtils.GetComponent<UILabel>(mUI2DBase, mXiangXiGongLue).text = MovieManager.MovieTextFormatConvertToView(regionPropertyCfg.mDescribe);
			int alreadyChanceCount = msg.already_change_cnt;
			// Free attempts left are the configured count minus attempts used, floored at 0.
			// Example: 3 free and 5 used leave 0.
			int leftFreeChanceCount = Mathf.Max(Singleton<ShiLianCfg>.GetSingleton().mFreeFightCount - alreadyChanceCount, 0);
			CommonUtils.GetComponent<UILabel>(mUI2DBase, mXiangXiCiShu).text = string.Format(StrTable.getStr(100986u, "Code.txt"), leftFreeChanceCount > 0 ? "[02eb1e]" : "[ff0101]", leftFreeChanceCount, Singleton<ShiLianCfg>.GetSingleton().mFreeFightCount);
			if (leftFreeChanceCount > 0)
			{
				CommonUtils.GetTransform(mUI2DBase, mXiangXiFightLabel).localPosition = new Vector3(-34.7f, -1.7f, 0);
				CommonUtils.GetGameObject(mUI2DBase, mXiangXiFightZS).SetActive(false);
				CommonUtils.GetGameObject(mUI2DBase, mXiangXiFightZSValue).SetActive(false);
				CommonUtils.GetComponent<UILabel>(mUI2DBase, mXiangXiFightZSValue).text = "0";
			}
			else
			{
				CommonUtils.GetTransform(mUI2DBase, mXiangXiFightLabel).localPosition = new Vector3(-12.07f, -1.7f, 0);
				CommonUtils.GetGameObject(mUI2DBase, mXiangXiFightZS).SetActive(true);
				CommonUtils.GetGameObject(mUI2DBase, mXiangXiFightZSValue).SetActive(true);
				// The cost index is attempts past the free count, clamped to the cost list.
				// Example: 3 free and 5 used give index 2, or the last entry if the list is
				// shorter; 3 used gives index 0.
				int index = Mathf.Min(alreadyChanceCount - Singleton<ShiLianCfg>.GetSingleton().mFreeFightCount, Singleton<ShiLianCfg>.GetSingleton().mUnFreeFightCostZS.Count - 1);
				index = Mathf.Max(index, 0);
				CommonUtils.GetComponent<UILabel>(mUI2DBase, mXiangXiFightZSValue).text = Singleton<ShiLianCfg>.GetSingleton().mUnFreeFightCostZS[index].ToString();
			}

			// The first monster slot is the existing scene object; extra slots are cloned from it
			// under the same parent and reused later.
			if (mNonPersistenLogicMember.mGuaiWuItemUI.Count == 0)
			{
				mNonPersistenLogicMember.mGuaiWuItemUI.Add(new AnyItemUI(this, CommonUtils.GetGameObject(mUI2DBase.GameObject, mXiangXiDiFangZhenRongItem)));
			}
			// AnyItemInfo objects from the previous level are returned to the manager before the
			// list is replaced.
			if (mNonPersistenLogicMember.mGuaiWuItemInfo != null)
			{
				for (int i = 0; i < mNonPersistenLogicMember.mGuaiWuItemInfo.Count; i++)
				{
					Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mNonPersistenLogicMember.mGuaiWuItemInfo[i]);
				}
				mNonPersistenLogicMember.mGuaiWuItemInfo.Clear();
				mNonPersistenLogicMember.mGuaiWuItemInfo = null;
			}
			mNonPersistenLogicMember.mGuaiWuItemInfo = RegionPropertyCfgMgr.GetRegionMonster(shiLianLevelCfg.mResID, EFBRegionLevel.EFBRL_NORMAL);
			{
				// At most five monsters are shown, with slot i placed at x = -58.9 + 83.18 * i.
				// Example: slot 2 sits at 107.46.
				int temp = mNonPersistenLogicMember.mGuaiWuItemInfo.Count > 5 ? 5 : mNonPersistenLogicMember.mGuaiWuItemInfo.Count;
				for (int i = 0; i < temp; ++i)
				{
					if (mNonPersistenLogicMember.mGuaiWuItemUI.Count <= i)
					{
						GameObject newObj = (GameObject)GameObject.Instantiate(mNonPersistenLogicMember.mGuaiWuItemUI[0].mRoot);
						newObj.transform.parent = mNonPersistenLogicMember.mGuaiWuItemUI[0].mRoot.transform.parent;
						mNonPersistenLogicMember.mGuaiWuItemUI.Add(new AnyItemUI(this, newObj));
					}

					mNonPersistenLogicMember.mGuaiWuItemUI[i].mRoot.transform.localPosition = new Vector3(-58.9f + 83.18f* i, 121.2f, 0);
					mNonPersistenLogicMember.mGuaiWuItemUI[i].mRoot.transform.localScale = new Vector3(1, 1, 1);

					mNonPersistenLogicMember.mGuaiWuItemInfo[i].mNum = -1;
					mNonPersistenLogicMember.mGuaiWuItemUI[i].Refresh(mNonPersistenLogicMember.mGuaiWuItemInfo[i]);
					CommonUtils.VisableByRot(mNonPersistenLogicMember.mGuaiWuItemUI[i].mRoot, true);
				}
				// Hides slots that are not filled for this level.
				for (int i = mNonPersistenLogicMember.mGuaiWuItemInfo.Count; i < mNonPersistenLogicMember.mGuaiWuItemUI.Count; ++i)
				{
					CommonUtils.VisableByRot(mNonPersistenLogicMember.mGuaiWuItemUI[i].mRoot, false);
				}

				if (mNonPersistenLogicMember.mDropItemUI.Count == 0)
				{
					mNonPersistenLogicMember.mDropItemUI.Add(new AnyItemUI(this, CommonUtils.GetGameObject(mUI2DBase.GameObject, mXiangXiJiangLiItem)));
				}
				if (mNonPersistenLogicMember.mDropItemInfo != null)
				{
					for (int i = 0; i < mNonPersistenLogicMember.mDropItemInfo.Count; i++)
					{
						Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mNonPersistenLogicMember.mDropItemInfo[i]);
					}
					mNonPersistenLogicMember.mDropItemInfo.Clear();
					mNonPersistenLogicMember.mDropItemInfo = null;
				}
				
                // Reward mode is 1 when the selected level is beyond the personal level_data
                // count, and 2 when an act_data entry exists for the level with an empty pass
                // list. Otherwise it stays 3, and the reward label and items are hidden. Example:
                // 3 personal entries and level 4 give 1.
                int getFirstAwardsAtTimes = 3;

                if (mPersistenLogicMember.mCurChallengeLevel > PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.level_data.Count)   // 下层人数据没有，则给首通奖励
                {
                    getFirstAwardsAtTimes = 1;
                }
                else
                {
                    // 要求人数据数量大于层数
                    if (PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.act_data.level_data.Count > mPersistenLogicMember.mCurChallengeLevel - 1
                        && PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.act_data.level_data[mPersistenLogicMember.mCurChallengeLevel - 1].pass_player_guid.Count == 0)
                    {
                        getFirstAwardsAtTimes = 2;
                    }
                }               

                if (1 == getFirstAwardsAtTimes || 2 == getFirstAwardsAtTimes)
                {
                    if (1 == getFirstAwardsAtTimes)
                    {
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mXiangXiJiangLiName).text = StrTable.getStr(100987u, "Code.txt");
                        mNonPersistenLogicMember.mDropItemInfo = shiLianLevelCfg.GetFirstPassDropViewInfo();
                    }
                    else if (2 == getFirstAwardsAtTimes)
                    {
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mXiangXiJiangLiName).text = StrTable.getStr(100988u, "Code.txt");
                        mNonPersistenLogicMember.mDropItemInfo = shiLianLevelCfg.GetDropViewInfo();
                    }
                    // Drop slots grow by cloning the first one and use the same spacing as the
                    // monster slots.
                    for (int i = 0; i < mNonPersistenLogicMember.mDropItemInfo.Count; ++i)
                    {
                        if (mNonPersistenLogicMember.mDropItemUI.Count <= i)
                        {
                            GameObject newObj = (GameObject)GameObject.Instantiate(mNonPersistenLogicMember.mDropItemUI[0].mRoot);
                            newObj.transform.parent = mNonPersistenLogicMember.mDropItemUI[0].mRoot.transform.parent;
                            mNonPersistenLogicMember.mDropItemUI.Add(new AnyItemUI(this, newObj));
                        }

                        mNonPersistenLogicMember.mDropItemUI[i].mRoot.transform.localPosition = new Vector3(-58.9f + 83.18f* i, 121.2f, 0);
                        mNonPersistenLogicMember.mDropItemUI[i].mRoot.transform.localScale = new Vector3(1, 1, 1);

                        mNonPersistenLogicMember.mDropItemUI[i].Refresh(mNonPersistenLogicMember.mDropItemInfo[i]);
                        CommonUtils.VisableByRot(mNonPersistenLogicMember.mDropItemUI[i].mRoot, true);
                    }
                    for (int i = mNonPersistenLogicMember.mDropItemInfo.Count; i < mNonPersistenLogicMember.mDropItemUI.Count; ++i)
                    {
                        CommonUtils.VisableByRot(mNonPersistenLogicMember.mDropItemUI[i].mRoot, false);
                    }
                }
                else
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mXiangXiJiangLiName).text = "";
                    for (int i = 0; i < mNonPersistenLogicMember.mDropItemUI.Count; ++i)
                    {
                        CommonUtils.VisableByRot(mNonPersistenLogicMember.mDropItemUI[i].mRoot, false);
                    }
                }

				
				// During Open this call returns early because mState is not open yet.
				RefreshZhenRong();
			}
		}

        /// <summary>
        /// Returns true when no wj entry is positive, including for an empty list.
        /// </summary>
        private bool IsEmptyFormation(NetProto.CMsgFormation info)
        {
            for (int i = 0; i < info.wj.Count; ++i)
            {
                if (info.wj[i] > 0)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// 刷新真容列表
        /// </summary>
		private void RefreshZhenRong()
		{
			// Returns before any config lookup while the UI is not open.
			if (mState != UIModulesState.open)
			{
				return;
			}
            ShiLianLevelCfg shiLianLevelCfg = Singleton<ShiLianLevelCfgMgr>.GetSingleton().GetShiLianLevelCfg(mPersistenLogicMember.mCurChallengeLevel);
            if (shiLianLevelCfg == null)
            {
                Debug.LogError(string.Format("在ShiLianLevelCfg.txt中找不到key为：{0}的项", mPersistenLogicMember.mCurChallengeLevel));
                return;
            }
			NetProto.MsgShiLianLevelPlayerData msg = GetLevelPlayerData(mPersistenLogicMember.mCurChallengeLevel);

			// The recommended-power label is tinted by comparing the configured value with the
			// current SHI_LIAN formation power.
			CommonUtils.GetComponent<UILabel>(mUI2DBase, mXiangXiTuiJianFightPower).text = string.Format(StrTable.getStr(100989u, "Code.txt"), shiLianLevelCfg.mTuiJianFightPower <= CommonUtils.GetTotalBattleEfftByType(eFormationType.FORMATION_TYPE_SHI_LIAN) ? "[00ff00]" : "[fe0000]", shiLianLevelCfg.mTuiJianFightPower);

            for (int i = 1; i <= 5; i++)
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemIcon, i)).gameObject.SetActive(true);
				// Looks up the general in this formation slot and the slot's KengWeiInfo by job 1
				// to 5. A null KengWeiInfo shows the lock; an empty but existing slot shows the
				// add marker.
				int emWuJiang = PlayState.mainPlayer.GetEmWuJiang(eFormationType.FORMATION_TYPE_SHI_LIAN, (eFormationJob)i);
				KengWeiInfo keng = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)i);
				if (emWuJiang != 0)
				{
					mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemStar, i)).gameObject.SetActive(true);
					WuJiangPropertyCfg cfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)emWuJiang);
					AnyItemInfo anyItemInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
					cfg.ConvertBaseInfoToAnyItemInfo(anyItemInfo);

					anyItemInfo.mStarCount = PlayState.mainPlayer.GetWuJiangDataByID(emWuJiang).Stars;
					anyItemInfo.mDefaultOnPressEnable = false;
					anyItemInfo.mNum = -1;
					// The AnyItemUI is built over the slot object and destroyed at once, and its
					// AnyItemInfo is returned to the manager, so neither is stored between
					// refreshes.
					AnyItemUI itemUI = new AnyItemUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItem, i)).gameObject, anyItemInfo);
					itemUI.Destory();
					Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(anyItemInfo);
				}
				else
				{
					mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemIcon, i)).gameObject.SetActive(false);
					CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, string.Format(mZhenRongItem, i)), "JiChuTuBiao", "TY_pinzhikuang06");
					mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemStar, i)).gameObject.SetActive(false);
				}
				mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemLock, i)).gameObject.SetActive(keng == null);
				mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemAdd, i)).gameObject.SetActive(emWuJiang == 0 && keng != null);
            }
		}

		#endregion

		#region 祈福
		private void QiFuRefresh()
		{
			NetProto.MsgShiLianLevelPlayerData msg = GetLevelPlayerData(mPersistenLogicMember.mCurChallengeLevel);
			// With a positive buff_id the icon comes from its config; if the config is missing,
			// only an error is logged and the icon stays as it was, but the label is still set.
			if (msg.buff_id > 0)
			{
				ShiLianAddBuffCfg shiLianAddBuffCfg = Singleton<ShiLianAddBuffCfgMgr>.GetSingleton().GetCfg(msg.buff_id);
				if (shiLianAddBuffCfg == null)
				{
					Debug.LogError(string.Format("ShiLianAddBuffCfg.txt中没有key为:{0}的项 in function QuFuRefresh", msg.buff_id));
				}
				else
				{
					Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mQiFu), shiLianAddBuffCfg.mIconAtlas, shiLianAddBuffCfg.mIconSprite, 2, null);
				}
				CommonUtils.GetComponent<UILabel>(mUI2DBase, mQiFuMark).text = StrTable.getStr(100990u, "Code.txt");
			}
			else
			{
				// With no buff, a fixed default icon and the no-buff text are shown.
				Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mQiFu), "JiChuTuBiao6", "QF_none", 2, null);
				CommonUtils.GetComponent<UILabel>(mUI2DBase, mQiFuMark).text = StrTable.getStr(100991u, "Code.txt");
			}
		}

		private void QiFuOnClick(GameObject obj)
		{
			// Opens the QiFu UI for the currently selected level.
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ShiLianQiFuUI>().Open(mPersistenLogicMember.mCurChallengeLevel);
		}
		#endregion
		/// <summary>
		/// Static, so it works without the UI being open. For a win it picks the first matching
		/// flag in order: server first, personal first, fastest, then the plain win screen. A loss
		/// opens FailUI.
		/// </summary>
		public static void HandleAwardsUI(NetProto.MsgShiLianResult result)
		{
			if (result.is_win)
			{
				if(result.pass_status.is_server_first)			//全服首通
				{
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ShiLianQuanFuShouTongUI>().Open(result);
				}
				else if(result.pass_status.is_personal_first)	//个人首通
				{
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ShiLianShouCiJiangLiUI>().Open(result, 0);
				}
				else if (result.pass_status.is_fastest)			//本服最快
				{
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ShiLianChuangZhaoJiLuUI>().Open(result);
				}
				else	//胜利界面
				{
					// For the plain win it shows the first living general in myWuJiang, or the
					// main commander when none is alive.
					BaseController baCon = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController;
					if (baCon != null)
					{
						WuJiang wj = baCon.GetMyWuJiang(eFormationJob.EFJ_MainCommander);
						for (int i = 0; i < baCon.myWuJiang.Length; i++)
						{
							if (baCon.myWuJiang[i] != null)
							{
								if (!baCon.myWuJiang[i].IsDie)
								{
									wj = baCon.myWuJiang[i];
									break;
								}
							}
						}
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<WinUI>().Open("ShiLianWin", WinUI.UIType.ShiLian, wj.WuJiangInfo.WuJiangCfg, result, WinUI.ContinueType.OpenGuanKa);
					}
				}
			}
			else	//失败界面
			{
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FailUI>().Open(WinUI.ContinueType.OpenGuanKa);
            }
		}
		#endregion

		#region 天道轮回
		/// <summary>
		/// Holds what one open needs; Destory releases it, and nothing reuses it after that.
		/// </summary>
		private class NonPersistenLogicMember	//每次开启UI要实例一次，每次关闭UI，需要申请的内存调用摧毁方法
		{
			public List<AnyItemInfo> mGuaiWuItemInfo;
			public List<AnyItemUI> mGuaiWuItemUI = new List<AnyItemUI>();
			public List<AnyItemInfo> mDropItemInfo;
			public List<AnyItemUI> mDropItemUI = new List<AnyItemUI>();
			/// <summary>
			/// Highest level the player may reach, set in Open.
			/// </summary>
			public int mMaxChallengeLevel = 0;
			/// <summary>
			/// Maps a level to the recycled list object showing it, or to null once that object
			/// moved to another level.
			/// </summary>
			public Dictionary<int, GameObject> mTaItemObj = new Dictionary<int, GameObject>();
            public Dictionary<int, CountDownManager.CountDownWithLabel> mItemCountDown = new Dictionary<int, CountDownManager.CountDownWithLabel>();
			/// <summary>
			/// Level of the most recent lock countdown, read by TaCountDownFinishHandle.
			/// </summary>
			public int mItemCountDownLevelIndex;
			/// <summary>
			/// Returns all item infos to AnyItemInfoManager, destroys item UIs and deletes
			/// countdowns. The item lists are set to null, so the object cannot be refreshed again.
			/// </summary>
			public void Destory()
			{
				if(mGuaiWuItemInfo != null)
				{
					for(int i = 0; i < mGuaiWuItemInfo.Count; ++i)
					{
						Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mGuaiWuItemInfo[i]);
					}
					mGuaiWuItemInfo.Clear();
					mGuaiWuItemInfo = null;
				}
				for(int i = 0; i < mGuaiWuItemUI.Count; ++i)
				{
					mGuaiWuItemUI[i].Destory();
				}
				mGuaiWuItemUI.Clear();
				mGuaiWuItemUI = null;

				if(mDropItemInfo !=null)
				{
					for(int i = 0; i < mDropItemInfo.Count; ++i)
					{
						Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mDropItemInfo[i]);
					}
					mDropItemInfo.Clear();
					mDropItemInfo = null;
				}
				for(int i = 0; i < mDropItemUI.Count; ++i)
				{
					mDropItemUI[i].Destory();
				}
				mDropItemUI.Clear();
				mDropItemUI = null;

                foreach (KeyValuePair<int, CountDownManager.CountDownWithLabel> kvp in mItemCountDown)
				{
                    Singleton<CountDownManager>.GetSingleton().Delete(kvp.Value);
				}
			    mItemCountDown.Clear();
			}
		}
		/// <summary>
		/// Holds only the selected level, which is overwritten in place rather than reallocated.
		/// </summary>
		public class PersistenLogicMember		//在只在初始化时实例一次，方法调用都是重赋值
		{
			public int mCurChallengeLevel;
		}
		#endregion
	}
}
