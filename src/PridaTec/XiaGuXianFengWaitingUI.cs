/*
 * Drives a team matchmaking waiting screen whose layout depends on the match phase (searching,
 * match found) and on whether the player is in the main city or elsewhere. Persistent state lives
 * in PersistenLogicMember and survives Close, while per-open label references live in
 * NonPersistenLogicMember, which Open creates and Close drops. Server team replies arrive through
 * RequestTeamOpt_Ret, GetForecastTime and UpdateTeamInfo, which update the stored team, mirror it
 * into XiaGuXianFengMatchUI and often post EN_OPEN_WAIT_UI_XIAGU. OnEvent turns that event, and
 * region-change events, into Close followed by Open. Update runs only while the screen is open; it
 * advances the search timer and counts down the accept deadline.
 */
using UnityEngine;
using System;
namespace PridaTec
{
	class XiaGuXianFengWaitingUI : BaseUI
	{
		/// <summary>
		/// Phase of the screen; none, StarPiPei and PiPeiChengGong take the values 0, 1 and 2 by
		/// implicit numbering.
		/// </summary>
		public enum OpenType
		{
			none = 0,
			StarPiPei,
			PiPeiChengGong,
			
		}

		public static class OpenTeamType
		{
			public const OpenType OPENTYPE_0 = OpenType.none;
		}
		/// <summary>
		/// Name of the 2D UI resource that Open passes to UIManager.Create2DUI.
		/// </summary>
		string mUIName = "BattlefieldWaitingUI";
		
		/// <summary>
		/// Per-open state; it is null whenever the screen is closed, so code that reads it outside
		/// Open, Update or Close checks it for null first, as OnEvent does.
		/// </summary>
		private NonPersistenLogicMember		mNonPersistenLogicMember;
		/// <summary>
		/// Phase, timers and team info kept across Close and reopen; it is created once in Init and
		/// never set to null.
		/// </summary>
		public PersistenLogicMember 		mPersistenLogicMember;
		
		private EventReceiver 				mEventReceiver;
		//下轨  UI 显示 的名字
		private string mQuanPingZhuDang = "QuanPingZhuDang";
		private string mBeiJing			= "beijing";
		//玩法中匹配成功
		private string mPiPeiChengGongWanFaZhong = "WanFaZhong";
		private string mWanFaZhongTiShi			 = "WanFaZhong/TiShi";
		private string mWanFaZhongEnter			 = "WanFaZhong/Enter";
		//匹配大厅
		private string mDaTing 				= "DaTing";
		private string mCloseDaTing 		= "DaTing/Close";
		private string mYuJiShiJian			= "DaTing/YuJiShiJian";
		private string mPiPeiShiJian		= "DaTing/PiPeiShiJian";
		//匹配成功
		private string mPiPeiChengGong		= "PiPeiChengGong";
		private string mCloseChengGong 		= "PiPeiChengGong/Close";
		private string mRenShu				= "PiPeiChengGong/RenShu";
		private string mDaoJiShi			= "PiPeiChengGong/DaoJiShi";
		private string mQueDing				= "PiPeiChengGong/QueDing";
		private string mXiaoRen 			= "PiPeiChengGong/XiaoRen";
		public XiaGuXianFengWaitingUI()
		{
			
		}
		
		/// <summary>
		/// Holds the label references found in Open; Destory is empty, so Close simply drops the
		/// object.
		/// </summary>
		private class NonPersistenLogicMember
		{
			public UILabel					mPiPeiShiJianLabel;
			public UILabel					mYuJiShiJianLabel;
			public UILabel					mPiPeiChengGongShiJianLabel;
			public UILabel					mWanFaZhongPiPeiChengGongShiJianLabel;
			
			/// <summary>
			/// Increased by Update on every tick; it starts again from zero on each Open.
			/// </summary>
			public float					mCurTimeCount = 0.0f;
			public void Destory()
			{
			}

			/// <summary>
			/// Updated by the region-change event only while the screen is open.
			/// </summary>
			public PublicEnum.ERegionType mCurRegionType = PublicEnum.ERegionType.ERT_MainCity;
			
		}
		
		public class PersistenLogicMember
		{
			/// <summary>
			/// Predicted search time in seconds, taken from the event's "info2" parameter and shown
			/// once in Open as "mm : ss".
			/// </summary>
			public float 				mYuJiPiPeiShiJian = 0;
			/// <summary>
			/// Elapsed search time in seconds; Open does not reset it, so reopening during a search
			/// continues the count. Only the exit-queue reply, cancel, refusal and EnterXiaGu set
			/// it back to 0.
			/// </summary>
			public float				mPiPeiShiJian = 0;
			/// <summary>
			/// Length of the accept window in seconds; Open adds it to the current time to set the
			/// deadline, and every reset path writes 45 back.
			/// </summary>
			public float				mPiPeiChengGongShiJian = 45;
			public			OpenType			mOpenType = OpenType.none;
			public NetProto.MsgOneTeamInfo mTeamInfo;
			public bool					isTongYiEnter = false;
			public bool					isJuJueEnter= false;
			/// <summary>
			/// DateTime.MinValue, the field default, marks "no deadline set"; Open only sets a
			/// deadline when it finds this value, so reopening during the same match keeps the
			/// original deadline.
			/// </summary>
			public DateTime				mJieZhiTongYiShiJian;
		}
		void RegistNonPersistenEvent()
		{

		}		
		void UnRegistNonPersistenEvent()
		{
			
		}
		/// <summary>
		/// These registrations live from Init to UnInit, not only while the screen is open, so the
		/// events can open a closed screen.
		/// </summary>
		void RegistPersistenEvent()
		{
			mEventReceiver.RegisterEvent(EEventName.EN_ENTER_WHAT_CHANGJING);
			mEventReceiver.RegisterEvent(EEventName.EN_OPEN_WAIT_UI_XIAGU);
			mEventReceiver.RegisterEvent(EEventName.EN_NET_RECONNECT_SUCCESS_SERVER);
		}		
		void UnRegistPersistenEvent()
		{
			mEventReceiver.UnregisterEvent(EEventName.EN_ENTER_WHAT_CHANGJING);
			mEventReceiver.UnregisterEvent(EEventName.EN_OPEN_WAIT_UI_XIAGU);
			mEventReceiver.UnregisterEvent(EEventName.EN_NET_RECONNECT_SUCCESS_SERVER);
		}
		/// <summary>
		/// Init must run before any other member is used, because the persistent state and the
		/// event receiver are created here.
		/// </summary>
		public override void Init()
		{
			mPersistenLogicMember = new PersistenLogicMember();
			mEventReceiver = new EventReceiver(OnEvent);
			RegistPersistenEvent();
			mState = UIModulesState.init;
		}
		
		public override void UnInit()
		{
			UnRegistPersistenEvent();
			mEventReceiver = null;
			mState = UIModulesState.unInit;
		}
		
		
		/// <summary>
		/// Only the type argument is read here; curTime and mayTime are not used. Update branches
		/// on the stored mOpenType, not on this argument, so callers set mOpenType first, as
		/// OnEvent does.
		/// </summary>
		public void Open(OpenType type, float curTime = 0, float  mayTime= 0)
		{
			// A second Open is ignored, so callers that need a different layout call Close first.
			if (mState == UIModulesState.open)
			{
				return;
			}
			mNonPersistenLogicMember = new NonPersistenLogicMember();

			mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, 
									UI2DBase.DepthLevel.Level_1920 , 
									UI2DBase.IntractiveWhitSceneType.InValid);
			mUI2DBase.Show("");
			mState = UIModulesState.open;
            // The two close buttons share OnClickClose, which decides what to do by checking which
            // panel is active.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCloseChengGong).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickClose }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCloseDaTing).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickClose }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFaZhongEnter).gameObject, 1, new UIEventListener.VoidDelegate[] { WanFaZhongOnclick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mQueDing).gameObject, 1, new UIEventListener.VoidDelegate[] { TongYiEnter }, null, null, false);
			

			// StarPiPei shows only the hall panel in the main city; outside it every panel is
			// hidden, but the screen still opens and its timer still runs.
			if (type == OpenType.StarPiPei)
			{
				//大厅
				if (Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(PlayState.regionResId).mType ==PublicEnum.ERegionType.ERT_MainCity )
				{
					mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mDaTing).gameObject.SetActive(true);
					mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPiPeiChengGong).gameObject.SetActive(false);
					mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPiPeiChengGongWanFaZhong).gameObject.SetActive(false);
					mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mQuanPingZhuDang).gameObject.SetActive(false);
					mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBeiJing).gameObject.SetActive(false);
				}
				else
				{
					mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mDaTing).gameObject.SetActive(false);
					mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPiPeiChengGong).gameObject.SetActive(false);
					mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPiPeiChengGongWanFaZhong).gameObject.SetActive(false);
					mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mQuanPingZhuDang).gameObject.SetActive(false);
					mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBeiJing).gameObject.SetActive(false);
				}
			}
			else if (type != OpenType.none)
			{
				// Match found: the device vibrates and the accept deadline is fixed here, e.g.
				// TimeNow plus 45 seconds.
				Handheld.Vibrate();
				
				Debug.Log("匹配成功");
				if (mPersistenLogicMember.mJieZhiTongYiShiJian == DateTime.MinValue)
					mPersistenLogicMember.mJieZhiTongYiShiJian = CommonUtils.TimeNow.AddSeconds(mPersistenLogicMember.mPiPeiChengGongShiJian);
				//匹配成功 大厅
				if (Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(PlayState.regionResId).mType ==PublicEnum.ERegionType.ERT_MainCity )
				{
					mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mDaTing).gameObject.SetActive(false);
					mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPiPeiChengGong).gameObject.SetActive(true);
					mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPiPeiChengGongWanFaZhong).gameObject.SetActive(false);
					mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mQuanPingZhuDang).gameObject.SetActive(true);
					mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBeiJing).gameObject.SetActive(true);
					// In the main city the success panel comes with the full-screen cover,
					// background and ZhuDangUI; Close closes ZhuDangUI again.
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhuDangUI>().Open(-1f);
				}
				else
				{
					mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mDaTing).gameObject.SetActive(false);
					mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPiPeiChengGong).gameObject.SetActive(false);
					mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPiPeiChengGongWanFaZhong).gameObject.SetActive(true);
					mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mQuanPingZhuDang).gameObject.SetActive(false);
					mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBeiJing).gameObject.SetActive(false);
				}
			}
			
			// The labels are looked up after the layout is set, and Update writes to them, so they
			// must be stored before RegistUpdate starts the ticks.
			mNonPersistenLogicMember.mPiPeiShiJianLabel = mUI2DBase.GameObject.transform.FindChild(mPiPeiShiJian).GetComponent<UILabel>();
			mNonPersistenLogicMember.mPiPeiChengGongShiJianLabel = mUI2DBase.GameObject.transform.FindChild(mDaoJiShi).GetComponent<UILabel>();
			mNonPersistenLogicMember.mYuJiShiJianLabel = mUI2DBase.GameObject.transform.FindChild(mYuJiShiJian).GetComponent<UILabel>();
			// The cast binds before the division, e.g. 125.7 becomes 125, giving 125 / 60 = 2 and
			// 125 % 60 = 5, shown as "02 : 05".
			mNonPersistenLogicMember.mYuJiShiJianLabel.text = string.Format("{0:D2} : {1:D2}", (int)mPersistenLogicMember.mYuJiPiPeiShiJian / 60, (int)mPersistenLogicMember.mYuJiPiPeiShiJian % 60);
			mNonPersistenLogicMember.mWanFaZhongPiPeiChengGongShiJianLabel = mUI2DBase.GameObject.transform.FindChild(mWanFaZhongTiShi).GetComponent<UILabel>();

			
			RegistUpdate();
			RegistNonPersistenEvent();
			OpenPost();
		}
		
		/// <summary>
		/// Does nothing unless the screen is open. Persistent state is kept, but the shared
		/// XiaGuXianFengMatchUI.mIsXiaGuMatching flag is cleared on every real close.
		/// </summary>
		public override void Close()
		{
			if (mState == UIModulesState.open)
			{
				UnRegistUpdate();
				UnRegistNonPersistenEvent();
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhuDangUI>().Close();

				mNonPersistenLogicMember.Destory();
				mNonPersistenLogicMember = null;
				
				mUI2DBase.Hide();
				Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
				mUI2DBase = null;
				
				mState = UIModulesState.close;				
				XiaGuXianFengMatchUI.mIsXiaGuMatching = false;
				ClosePost("");
			}
		}
		/// <summary>
		/// Handles one server team operation chosen by msg.Opt; most branches store or clear
		/// mTeamInfo and copy it into XiaGuXianFengMatchUI so both screens see the same team.
		/// </summary>
		public void RequestTeamOpt_Ret( NetProto.MsgOneTeamInfo msg)
		{
			PublicEnum.TeamOpt serverTeamOpt = (PublicEnum.TeamOpt)msg.Opt;
			
			switch (serverTeamOpt)
			{

			case PublicEnum.TeamOpt.TO_CREATE:
			{
				mPersistenLogicMember.mTeamInfo = msg;
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().mPersistenLogicMember.mMsgOneTeamInfo = mPersistenLogicMember.mTeamInfo;
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().Refresh();
			}
				break;
			// msgOneTeamInfoTemp keeps the team held before this update, so the match screen is
			// opened below only when no team was stored yet.
			case PublicEnum.TeamOpt.TO_UPDATE:
			{
				NetProto.MsgOneTeamInfo msgOneTeamInfoTemp = null;
					
				msgOneTeamInfoTemp = mPersistenLogicMember.mTeamInfo;
				
				//队伍信息最大值为5
				if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().mState == UIModulesState.open)
				{
					// More than five members is only logged; the message is still stored.
					if (msg.TeamPlayer.Count > 5)
					{
						UnityEngine.Debug.LogError("队伍信息错误，当前队员数量为  ：  " + msg.TeamPlayer.Count);
					}
					mPersistenLogicMember.mTeamInfo = msg;
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().mPersistenLogicMember.mMsgOneTeamInfo = mPersistenLogicMember.mTeamInfo;
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().Refresh();
				}
				else
				{
					// When the match screen is closed, the update is accepted only if opening
					// condition 24 is met or is not configured; otherwise the message is dropped
					// and mTeamInfo stays unchanged.
					OpeningCondition xiaGuXiaoLiDui = Singleton<OpeningConditionProperty>.GetSingleton().
						GetOpeningConditionById(24);
					
					if ( (xiaGuXiaoLiDui != null && CommonUtils.ReachCondition(xiaGuXiaoLiDui.gKCondition,xiaGuXiaoLiDui.levelCondition, 0, 0, false,0)) ||
					     (xiaGuXiaoLiDui == null))
					{
						mPersistenLogicMember.mTeamInfo = msg;
						Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().mPersistenLogicMember.mMsgOneTeamInfo = (msg);
						Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().Refresh();
						if (msgOneTeamInfoTemp == null)
							Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().Open();
					}
				}
			}
				break;
			// Leaving the team clears team and phase; the TopUI return happens only while the
			// match screen is open.
			case PublicEnum.TeamOpt.TO_EXIT:
			{
				mPersistenLogicMember.mTeamInfo = null;
				mPersistenLogicMember.mOpenType = OpenType.none;
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().mPersistenLogicMember.mMsgOneTeamInfo = mPersistenLogicMember.mTeamInfo;
				if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().mState == UIModulesState.open)
				{
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().ReturnToWhat(StrTable.getStr(100300, "Code.txt"));
				}
				Close();
			}
				break;
			case PublicEnum.TeamOpt.TO_DESTORY:
			{
				mPersistenLogicMember.mTeamInfo = null;
				mPersistenLogicMember.mOpenType = OpenType.none;
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().mPersistenLogicMember.mMsgOneTeamInfo = mPersistenLogicMember.mTeamInfo;
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().Refresh();
				Close();
			}
				break;
			// Being kicked closes both screens and shows a single-button box whose two callbacks
			// only hide it.
			case PublicEnum.TeamOpt.TO_KickOut:
			{
				Close();
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().Close();
				Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026, "Code.txt"),
				                                                     string.Format(StrTable.getStr(100338, "Code.txt")),
				                                                     "", StrTable.getStr(100028, "Code.txt"),
				                                                     (UI2DBase self) =>
				                                                     {
					Singleton<MsgBox>.GetSingleton().Hide(self);
				}, (UI2DBase self) =>
				{
					Singleton<MsgBox>.GetSingleton().Hide(self);
				});
			}
				break;
			case PublicEnum.TeamOpt.TO_ERROR:
			{
				mPersistenLogicMember.mTeamInfo = null;
				mPersistenLogicMember.mOpenType = OpenType.none;
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().mPersistenLogicMember.mMsgOneTeamInfo = mPersistenLogicMember.mTeamInfo;
				Close();
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().Close();
			}
				break;
			// Leaving the queue resets the search timer and phase; the stored team is kept, with
			// only its Opt and optplayerid replaced, so the match screen can read the latest
			// operation.
			case PublicEnum.TeamOpt.TO_EXITQUEUE:
			{
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengWaitingUI>().Close();
				mPersistenLogicMember.mPiPeiShiJian = 0;
				mPersistenLogicMember.mOpenType = OpenType.none;
				if (mPersistenLogicMember.mTeamInfo != null)
				{
					mPersistenLogicMember.mTeamInfo.Opt = msg.Opt;
					mPersistenLogicMember.mTeamInfo.optplayerid = msg.optplayerid;
				}
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().mPersistenLogicMember.mMsgOneTeamInfo = mPersistenLogicMember.mTeamInfo;
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().Refresh();
			}
				break;
			// Every member is ready: the team is stored and EN_OPEN_WAIT_UI_XIAGU is posted with
			// the match-found type, which OnEvent turns into Close plus Open.
			case PublicEnum.TeamOpt.TO_BATTLETEAMREADY:
			{
				mPersistenLogicMember.mTeamInfo = msg;
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().mPersistenLogicMember.mMsgOneTeamInfo = mPersistenLogicMember.mTeamInfo;
				// The deadline is cleared here. Open sets it when the event reopens this screen
				// with the success type.
				mPersistenLogicMember.mJieZhiTongYiShiJian = DateTime.MinValue;
				Event eventb = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_WAIT_UI_XIAGU);
				eventb.AddParam("info", (float)0);
				eventb.AddParam("info2", (float)0);
				// OnEvent casts this value to this class's OpenType, so the two enums are matched
				// by their underlying numbers.
				eventb.AddParam("state", BattlefieldWaitingUI.OpenType.PiPeiChengGong);
				Singleton<EventManager>.GetSingleton().PostEvent(eventb);
			}
				break;
			case 	PublicEnum.TeamOpt.TO_UpdateAgreeCount:
				// refreshRenShu returns at once if the screen is closed, so counts that arrive
				// then are not shown.
				refreshRenShu(msg.exParam);

				break;
			case 	PublicEnum.TeamOpt.TO_ENTERBATTEL_Refuse:
			case 	PublicEnum.TeamOpt.TO_ENTERBATTEL_Refuse_FS:
			{
				// isJuJueEnter is set by the hall close dialog in OnClickClose. If it is set, the
				// refusal is this player's own and everything is reset; otherwise another member
				// refused, and this player is sent back to searching with a fresh 45-second
				// window.
				if (mPersistenLogicMember.isJuJueEnter == true)
				{
					mPersistenLogicMember.isJuJueEnter = false;
					mPersistenLogicMember.mOpenType = OpenType.none;
					mPersistenLogicMember.mYuJiPiPeiShiJian = 0;
					mPersistenLogicMember.mPiPeiShiJian = 0;
					mPersistenLogicMember.mPiPeiChengGongShiJian = 45;
					mPersistenLogicMember.mTeamInfo = null;
					Close();
				}
				else
				{
					if (Region.getCurRegionType() == PublicEnum.ERegionType.ERT_MainCity)
					{
						Event eventPP_Success = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
						eventPP_Success.AddParam("MSG", StrTable.getStr(100342, "Code.txt"));
						Singleton<EventManager>.GetSingleton().PostEvent(eventPP_Success);
					}
					Close();
					mPersistenLogicMember.mOpenType = OpenType.StarPiPei;
					mPersistenLogicMember.mPiPeiChengGongShiJian = 45;
					mPersistenLogicMember.isTongYiEnter = false;
					Event eventa = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_WAIT_UI_XIAGU);
					eventa.AddParam("info", (float)0);
					// The stored predicted time is passed again so the reopened hall panel shows
					// the same estimate.
					eventa.AddParam("info2", (float)mPersistenLogicMember.mYuJiPiPeiShiJian);
					eventa.AddParam("state", BattlefieldWaitingUI.OpenType.StarPiPei);
					Singleton<EventManager>.GetSingleton().PostEvent(eventa);
				}
				// This runs for both refusal paths, so the match screen sees a null team after a
				// player's own refusal.
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().mPersistenLogicMember.mMsgOneTeamInfo = mPersistenLogicMember.mTeamInfo;
			}
				break;
			// Invitations are ignored while the match screen is open, and shown only in the main
			// city when neither MultiPlayerFBDatingUI nor ZDFBListUI is open.
			case PublicEnum.TeamOpt.TO_Invite:
			{
				if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().mState == UIModulesState.open)
					return;
				
				if (Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(PlayState.regionResId).mType == PublicEnum.ERegionType.ERT_MainCity 
				    && Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MultiPlayerFBDatingUI>().mState != UIModulesState.open
				    && Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZDFBListUI>().mState != UIModulesState.open)
				{
					Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026, "Code.txt"),
					                                                     string.Format(StrTable.getStr(100339, "Code.txt"), msg.leadername,StrTable.getStr(100442, "Code.txt")),
					                                                     "", StrTable.getStr(100096, "Code.txt"),
					                                                     StrTable.getStr(100028, "Code.txt"),
					                                                     (UI2DBase self) =>
					                                                     {
						NetProto.MsgTeamOpt reqTeam = new NetProto.MsgTeamOpt();
						reqTeam.opt = (int)NetProto.ServerTeamOpt.RQ_Deal;
						reqTeam.targetplayerid = msg.optplayerid;
						reqTeam.teamtype = (int)PublicEnum.RelicType.RT_XIAGU;
						NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTeamOpt, reqTeam);	
						Singleton<MsgBox>.GetSingleton().Hide(self);
					}, (UI2DBase self) =>
					                                                     {
						// The join callback refuses to send RQ_QUICKADD when both checked
						// formations are empty and shows a prompt instead; the first and third
						// callbacks both answer with RQ_Deal to the inviting player.
						if (PlayState.mainPlayer.GetEmBattle(PlayState.mainPlayer.mCompleteMember.GetFormationType(NetProto.eFormationType.FORMATION_TYPE_ARENA_1)).IsEmpty() &&
						    PlayState.mainPlayer.GetEmBattle(NetProto.eFormationType.FORMATION_TYPE_BATTLE_XIAGU).IsEmpty())
						{
							Event eventj = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
							eventj.AddParam("MSG", StrTable.getStr(100324, "Code.txt"));
							Singleton<EventManager>.GetSingleton().PostEvent(eventj);
						}
						else
						{
							NetProto.MsgTeamOpt reqTeam = new NetProto.MsgTeamOpt();
							reqTeam.opt = (int)NetProto.ServerTeamOpt.RQ_QUICKADD;
							reqTeam.teamid = msg.teamid;
							reqTeam.teamtype = (int)PublicEnum.RelicType.RT_XIAGU;
							NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTeamOpt, reqTeam);
							//正在聊天
							if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().mState == UIModulesState.open)
							{
								Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().Hide();
							}
							
						}
						Singleton<MsgBox>.GetSingleton().Hide(self);
					}, (UI2DBase self)=>
					                                                     {
						NetProto.MsgTeamOpt reqTeam = new NetProto.MsgTeamOpt();
						reqTeam.opt = (int)NetProto.ServerTeamOpt.RQ_Deal;
						reqTeam.targetplayerid = msg.optplayerid;
						reqTeam.teamtype = (int)PublicEnum.RelicType.RT_XIAGU;
						NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTeamOpt, reqTeam);	
						Singleton<MsgBox>.GetSingleton().Hide(self);
					}, null, true);
				}
			}
				break;
			case PublicEnum.TeamOpt.TO_UpdateMatchPlayerNum:
				// Forwards the match player count to the match screen.
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().RefreshNumber(msg.exParam);
				break;
			case PublicEnum.TeamOpt.TO_ADD:
			case PublicEnum.TeamOpt.TO_Invite_OK:
			case PublicEnum.TeamOpt.TO_Invite_Refuse:
			case PublicEnum.TeamOpt.TO_QUICKADD:
			case PublicEnum.TeamOpt.TO_CLEAR:
			case PublicEnum.TeamOpt.TO_EndFight:
			case PublicEnum.TeamOpt.TO_Invite_ByChat:
			case PublicEnum.TeamOpt.TO_Union_MemberList:
			case PublicEnum.TeamOpt.TO_CHANGELEADER:
			case PublicEnum.TeamOpt.TO_ENTERQUEUE:
			case PublicEnum.TeamOpt.TO_InviteAndCreate:
			case PublicEnum.TeamOpt.TO_ENTERBATTEL_OK:
			default:
				break;
			}
		}
		
		/// <summary>
		/// Always returns false. The region-change case records the new region and reopens the
		/// screen for a stored phase: searching only in the main city, match found anywhere.
		/// </summary>
		bool OnEvent(Event evt)
		{
			EEventName name = evt.GetName();
			switch(name)
			{
				case EEventName.EN_ENTER_WHAT_CHANGJING:
					PublicEnum.ERegionType type =  (PublicEnum.ERegionType)evt.GetParam("type");
					if ( mNonPersistenLogicMember != null)
					    {
						mNonPersistenLogicMember.mCurRegionType = type ;
						
					}
					//玩法中
					if (mPersistenLogicMember.mOpenType == OpenType.StarPiPei
					    && type == PublicEnum.ERegionType.ERT_MainCity)
					{
						// Open returns at once if the screen is already open, so repeated region
						// events do not rebuild it.
						Open(OpenType.StarPiPei);
					}
					//匹配成功时间到了发现在玩法中
					if (mPersistenLogicMember.mOpenType == OpenType.PiPeiChengGong )
					{
						Open(OpenType.PiPeiChengGong);
					}
					break;
				case EEventName.EN_OPEN_WAIT_UI_XIAGU:
				{
					// The phase and predicted time are stored before the early return below, so a
					// later region-change event can still open the screen while ArenaFindPlayerUI
					// or LoadingUI is blocking.
					OpenType type1 = (OpenType)evt.GetParam("state");
					float tmpInfo2 = Convert.ToSingle(evt.GetParam("info2"));
					mPersistenLogicMember.mYuJiPiPeiShiJian = tmpInfo2;
					mPersistenLogicMember.mOpenType = type1;
					if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaFindPlayerUI>().mState == UIModulesState.open
					    || Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().mState == UIModulesState.open)
					{
						return false;
					}
					// Close comes first because Open ignores calls while open; without it a switch
					// from searching to match found would keep the old layout.
					Close();
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengWaitingUI>().Open(type1);
				}
					break;
			case EEventName.EN_NET_RECONNECT_SUCCESS_SERVER:
				// On reconnect EnterXiaGu(true) resets state, but only when the player is in the
				// main city.
				EnterXiaGu(true);
				break;
			}
			return false;
		}
		
		/// <summary>
		/// Runs only between RegistUpdate in Open and UnRegistUpdate in Close, so
		/// mNonPersistenLogicMember is set here.
		/// </summary>
		public override void Update(float deltaTime)
		{
			
			mNonPersistenLogicMember.mCurTimeCount += deltaTime;
			if (mPersistenLogicMember.mOpenType == OpenType.StarPiPei)
			{
				//计算匹配时间
				mPersistenLogicMember.mPiPeiShiJian += deltaTime;
				mNonPersistenLogicMember.mPiPeiShiJianLabel.text = string.Format("{0:D2} : {1:D2}", (int)mPersistenLogicMember.mPiPeiShiJian / 60, (int)mPersistenLogicMember.mPiPeiShiJian % 60);
			}
			if (mPersistenLogicMember.mOpenType == OpenType.PiPeiChengGong)
			{
				// Remaining seconds to the deadline; the cast truncates toward zero, e.g. 12.8
				// shows "12" and -0.4 shows "0", while the branch below already fires because -0.4
				// < 0.
				double curRemind = (mPersistenLogicMember.mJieZhiTongYiShiJian - CommonUtils.TimeNow).TotalSeconds;
				mNonPersistenLogicMember.mPiPeiChengGongShiJianLabel.text = string.Format("{0}", (int)curRemind);
				mNonPersistenLogicMember.mWanFaZhongPiPeiChengGongShiJianLabel.text = string.Format(StrTable.getStr(101187, "Code.txt"), (int)curRemind);
				if (curRemind < 0)
				{
					// If this player accepted, the timeout sends them back to searching through
					// the open event; otherwise the phase becomes none and the match screen text
					// is updated. Both paths close the screen and show a box.
					if (mPersistenLogicMember.isTongYiEnter == true)
					{
						mPersistenLogicMember.mPiPeiChengGongShiJian = 45;
						mPersistenLogicMember.mOpenType = OpenType.StarPiPei;
						mPersistenLogicMember.isTongYiEnter = false;
						Event eventa = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_WAIT_UI_XIAGU);
						eventa.AddParam("info", (float)0);
						eventa.AddParam("info2", (float)mPersistenLogicMember.mYuJiPiPeiShiJian);
						eventa.AddParam("state", BattlefieldWaitingUI.OpenType.StarPiPei);
						Singleton<EventManager>.GetSingleton().PostEvent(eventa);
					}
					else
					{
						mPersistenLogicMember.mPiPeiChengGongShiJian = 45;
						mPersistenLogicMember.mOpenType = OpenType.none;
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().GengXinWenZi();
					}
					this.Close();
					Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100302, "Code.txt"),
					                                                     StrTable.getStr(100344, "Code.txt"),
					                                                     "", StrTable.getStr(100176, "Code.txt"),
					                                                     (UI2DBase self) =>
					                                                     {
						Singleton<MsgBox>.GetSingleton().Hide(self);
					}, (UI2DBase self) =>
					                                                     {
						Singleton<MsgBox>.GetSingleton().Hide(self);
					});
				}
			}
		}
		
		/// <summary>
		/// Leaves the current activity after a match is found: the phase is set to PiPeiChengGong
		/// first, so the region-change event after the return to the main city reopens the success
		/// screen.
		/// </summary>
		void WanFaZhongOnclick(GameObject go)
		{			
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldMatchUI>().mPersistenLogicMember.isMatching = false;
			mPersistenLogicMember.mOpenType = OpenType.PiPeiChengGong;
			//以下是退出战斗的对应数据
			PublicEnum.ERegionType curRegionType = Region.getRegionType(PlayState.regionResId);
			switch(curRegionType)
			{
			case PublicEnum.ERegionType.ERT_ARENA:
			{
				PlayState playState = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
				if (playState != null)
				{
					ArenaController arenaController = playState.BattleController as ArenaController; 
					if (arenaController != null)
					{
						arenaController.ExitGame();
					}
				}
				
				Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null);
			}
				break;
			case PublicEnum.ERegionType.ERT_RealTime_QIE_CUO:
			{
				PlayState playState = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
				if (playState != null)
				{
					QieCuoController controller = playState.BattleController as QieCuoController;
					if (controller != null)
					{
						controller.ExitGame();
					}
				}
				
				Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null);
			}
				break;
			case PublicEnum.ERegionType.ERT_PAOKU:
				Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null);
				break;
			case PublicEnum.ERegionType.ERT_FB:
				if (Singleton<RelicCfgManager>.GetSingleton().IsRT_TEAMFB((int)PlayState.regionResId))
				{
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MultiPlayerHouseUI>().mPersistenLogicMember.mBackComplete = false;
					NetProto.CMsgBackToMainRegion req = new NetProto.CMsgBackToMainRegion();
					req.isComplete = false;
					Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, req);
				}
				else
				{
					Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null);
				}
				break;
			case PublicEnum.ERegionType.ERT_DAZHUANG:
				Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null);
				break;
			case PublicEnum.ERegionType.ERT_ZHAOCHA:
				//发送消息，退出战场
				Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null);
				break;
			// Outdoors, scene goods models and gather objects are destroyed and the list cleared
			// before the return request is sent.
			case (PublicEnum.ERegionType.ETR_OUTDOOR):
			{
				for(int i = 0; i < Singleton<SceneGoodsManager>.GetSingleton().allGoods.Count; i++)
				{
					if(Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mModel != null)
					{
						GameObject.DestroyImmediate(Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mModel.mGameObject);
					}
					if(Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mCaiJi != null)
					{
						GameObject.DestroyImmediate(Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mCaiJi);
					}
				}
				Singleton<SceneGoodsManager>.GetSingleton().allGoods.Clear();
				Event eventA =Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_STOP_MAINAIHEART);
				Singleton<EventManager>.GetSingleton().PostEvent(eventA);
				
				Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null);
			}
				break;
			case (PublicEnum.ERegionType.ETR_DuoQi):
				Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null);
				break;
			// This region sends an exit result through the activity message instead of the return
			// request; regions not listed send nothing.
			case (PublicEnum.ERegionType.ETR_SHI_LIAN):
			{
				NetProto.MsgActProtos reqDown = new NetProto.MsgActProtos();
				reqDown.act_type = NetProto.eActType.AT_SHI_LIAN;
				reqDown.shi_lian = new NetProto.MsgShiLianClientProto();
				reqDown.shi_lian.level_id = ShiLianMainUI.Instance().mPersistenLogicMember.mCurChallengeLevel;
				reqDown.shi_lian.shi_lian_result = new NetProto.MsgShiLianResult();
				reqDown.shi_lian.shi_lian_result.is_exit = true;
				Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgActProto, reqDown);
			}
				break;
			default:
				break;
			}			
		}
		
		/// <summary>
		/// Picks the dialog from the active panel: hall means refusing the queue, success panel
		/// means cancelling the match, and any other state closes the screen directly.
		/// </summary>
		void OnClickClose(GameObject go)
		{
			if (mUI2DBase.GameObject.transform.FindChild(mDaTing).gameObject.activeSelf)
			{
				Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100302, "Code.txt"),
				                                                     StrTable.getStr(100345, "Code.txt"),
				                                                     "", StrTable.getStr(100096, "Code.txt"),
				                                                     StrTable.getStr(100176, "Code.txt"),
				                                                     (UI2DBase self) =>
				                                                     {
					Singleton<MsgBox>.GetSingleton().Hide(self);
				}, (UI2DBase self) =>
				                                                     {
					// The flag tells the later refusal reply in RequestTeamOpt_Ret that this
					// player refused, so that path fully resets instead of returning to searching.
					mPersistenLogicMember.isJuJueEnter = true;
					NetProto.MsgTeamOpt reqTeam = new NetProto.MsgTeamOpt();
					reqTeam.opt = (int)NetProto.ServerTeamOpt.RQ_ENTERBATTEL_Refuse;
					reqTeam.teamtype = (int)PublicEnum.RelicType.RT_XIAGU;
					NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTeamOpt, reqTeam);
					Singleton<MsgBox>.GetSingleton().Hide(self);
					Close();
					mPersistenLogicMember.mOpenType = OpenType.none;
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().GengXinWenZi();
				}, (UI2DBase self) =>
				                                                     {
					Singleton<MsgBox>.GetSingleton().Hide(self);
				});
			}
			else if (mUI2DBase.GameObject.transform.FindChild(mPiPeiChengGong).gameObject.activeSelf)
			{
				Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100302, "Code.txt"),
				                                                     StrTable.getStr(101188, "Code.txt"),
				                                                     "", StrTable.getStr(100096, "Code.txt"),
				                                                     StrTable.getStr(100176, "Code.txt"),
				                                                     (UI2DBase self) =>
				                                                     {
					Singleton<MsgBox>.GetSingleton().Hide(self);
				}, (UI2DBase self) =>
				                                                     {
					NetProto.MsgTeamOpt reqTeam = new NetProto.MsgTeamOpt();
					reqTeam.opt = (int)NetProto.ServerTeamOpt.RQ_CANCEL;
					reqTeam.teamtype = (int)PublicEnum.RelicType.RT_XIAGU;
					// Reads exParam from mTeamInfo, which TO_BATTLETEAMREADY stored before the
					// success panel was shown.
					reqTeam.exparam = mPersistenLogicMember.mTeamInfo.exParam;
					NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTeamOpt, reqTeam);
					Singleton<MsgBox>.GetSingleton().Hide(self);
					//设置为 大厅
					mPersistenLogicMember.mPiPeiChengGongShiJian = 45;
					mPersistenLogicMember.mOpenType = OpenType.none;
					mPersistenLogicMember.mPiPeiShiJian = 0;
					Close();
				}, (UI2DBase self) =>
				                                                     {
					Singleton<MsgBox>.GetSingleton().Hide(self);
				});
				
				return;
			}
			else
			{
				Close();
			}
		}
		/// <summary>
		/// Marks acceptance, which Update's timeout branch and the refusal reply read, sends
		/// Re_Enter, and hides the close and confirm buttons, so the screen then waits for the
		/// deadline or a server reply.
		/// </summary>
		void TongYiEnter(GameObject go)
		{
			mPersistenLogicMember.isTongYiEnter = true;
			NetProto.MsgTeamOpt reqTeam = new NetProto.MsgTeamOpt();
			reqTeam.opt = (int)NetProto.ServerTeamOpt.Re_Enter;
			reqTeam.teamtype = (int)PublicEnum.RelicType.RT_XIAGU;
			reqTeam.exparam = mPersistenLogicMember.mTeamInfo.exParam;
			NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTeamOpt, reqTeam);
			mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCloseChengGong).gameObject.SetActive(false);
			mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mQueDing).gameObject.SetActive(false);
		}
		/// <summary>
		/// Slots 1 to count get the filled icon with their label hidden, and slots count+1 to 10
		/// the empty icon with the label shown; e.g. count 3 fills slots 1 to 3 and leaves 4 to 10
		/// empty.
		/// </summary>
		void refreshRenShu(int count)
		{
			if (mState != UIModulesState.open)
			{
				return ;
			}
			mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mRenShu).text = count.ToString();
			for (int i = 1; i <= count; i++)
			{
				CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mXiaoRen + "/" + i.ToString()), "JiChuTuBiao5", "5V5_jiuxu");
				mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mXiaoRen + "/" + i.ToString() + "/Label").gameObject.SetActive(false);
			}
			for (int i = count + 1; i <= 10; i++)
			{
				CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mXiaoRen + "/" + i.ToString()), "JiChuTuBiao", "TY_shuxingkuang");
				mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mXiaoRen + "/" + i.ToString() + "/Label").gameObject.SetActive(true);
			}
		}
		/// <summary>
		/// Resets all matchmaking state and closes the screen. With chonglian it does nothing
		/// outside the main city, and it calls TopUI only if this screen was open; without
		/// chonglian it also closes the match screen.
		/// </summary>
		public void EnterXiaGu(bool chonglian = false)
		{
			if (Region.getCurRegionType() != PublicEnum.ERegionType.ERT_MainCity && chonglian)
			{
				return;
			}
			mPersistenLogicMember.mOpenType = OpenType.none;
			mPersistenLogicMember.mYuJiPiPeiShiJian = 0;
			mPersistenLogicMember.mPiPeiShiJian = 0;
			//匹配成功时间45秒
			mPersistenLogicMember.mPiPeiChengGongShiJian = 45;
			mPersistenLogicMember.mTeamInfo = null;
			mPersistenLogicMember.isTongYiEnter = false;
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().mPersistenLogicMember.mMsgOneTeamInfo = mPersistenLogicMember.mTeamInfo;
			if (chonglian)
			{
				if (mState == UIModulesState.open)
				{
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().ReturnToWhat(StrTable.getStr(100300, "Code.txt"));
				}
			}
			else
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().Close();
			Close();
		}

		/// <summary>
		/// Enters the searching phase and posts the open event with the server's predicted time as
		/// "info2"; OnEvent stores it, e.g. 90 seconds shows as "01 : 30".
		/// </summary>
		public void GetForecastTime(NetProto.MsgTeamEnterFightReginTime msg)
		{
			float forecastTime = msg.time;
			mPersistenLogicMember.mOpenType = OpenType.StarPiPei;
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().Refresh();
			Event eventa = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_WAIT_UI_XIAGU);
			
			eventa.AddParam("info2", (float)forecastTime);
			eventa.AddParam("state", BattlefieldWaitingUI.OpenType.StarPiPei);
			Singleton<EventManager>.GetSingleton().PostEvent(eventa);

		}

		/// <summary>
		/// Applies field changes to the team member whose playerid equals msg.optplayerid, only
		/// while the screen is open. Value type 0 is compared as an int and sets state; the other
		/// three types set resid, star and fightpow, and unknown types are skipped.
		/// </summary>
		public void UpdateTeamInfo(NetProto.MsgChangeTeamPlayerInfo msg)
		{
			if (mState != UIModulesState.open)
			{
				return;
			}
			if (mPersistenLogicMember.mTeamInfo != null)
			{
				for (int i = 0;  i < mPersistenLogicMember.mTeamInfo.TeamPlayer.Count; i++)
				{
					if (mPersistenLogicMember.mTeamInfo.TeamPlayer[i].playerid == msg.optplayerid)
					{
						for (int j = 0; j < msg.info.Count; j++)
						{
							NetProto.MsgTeamPlayerChangeInfo info = msg.info[j];
							if ((int)info.valuetype == 0)
							{
								mPersistenLogicMember.mTeamInfo.TeamPlayer[i].state = info.value;
							}
							else if (info.valuetype == NetProto.ChangeTeamPlayerInfoType.CTPIT_WJIndex)
							{
								mPersistenLogicMember.mTeamInfo.TeamPlayer[i].resid = info.value;
							}
							else if (info.valuetype == NetProto.ChangeTeamPlayerInfoType.CTPIT_WJStar)
							{
								mPersistenLogicMember.mTeamInfo.TeamPlayer[i].star = info.value;
							}
							else if (info.valuetype == NetProto.ChangeTeamPlayerInfoType.CTPIT_FighterPow)
							{
								mPersistenLogicMember.mTeamInfo.TeamPlayer[i].fightpow = info.value;
							}
						}
					}
				}
			}
			// The match screen is refreshed even when no team is stored, in which case it receives
			// null.
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().mPersistenLogicMember.mMsgOneTeamInfo = mPersistenLogicMember.mTeamInfo;
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().Refresh();
		}
	}
}
