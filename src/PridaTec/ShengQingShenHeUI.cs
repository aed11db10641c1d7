/*
 * Shows a union's pending join requests and lets the player accept or reject them. UnionShenHeUI
 * keeps the request list in a static field, which the persistent EN_UNION_REQUESTPLAYERS event
 * fills even while the panel is closed. While the panel is open it shows at most ten reusable
 * UnionShenHeItem rows inside a UIWrapContent, and scrolling rebinds those rows to other entries.
 * Each row sends an accept or reject message to the server. A rejection also posts
 * UNION_BENDIJUJUE, which the panel handles by removing that requester from the list and
 * rebuilding the rows.
 */
using System;
using System.Collections.Generic;
using NetProto;
using ProtoBuf;
using ResourceControl;
using UnityEngine;

namespace PridaTec
{
	/// <summary>
	/// One row of the request list, built from an instantiated prefab whose name is its 1-based
	/// slot number. The parent panel finds the row by that name when the wrap content recycles it.
	/// </summary>
	public class UnionShenHeItem : SubBaseUI
	{
		/// <summary>
		/// Requester currently shown in this row. It is replaced on every Refresh, so the buttons
		/// always act on the latest bound entry.
		/// </summary>
		private CMsgUnionRequester mInfo;

		/// <summary>
		/// Each of these strings is a child path relative to the row root, resolved through the
		/// owning panel's mUI2DBase.
		/// </summary>
		private string mPlayerIcon = "Icon";

		private string mPlayerLvel = "Level/Label";

		private string mPlayerName = "Name";

		private string mPlayerVip = "Name/VipLevel";

		private string mPlayerVipIcon = "Name/Vip";

		private string mPlayerZhanli = "ZhanLi";

		private string mResqusetTime = "ShengQingShiJian";

		private string mTongyiBtn = "TongYi";

		private string mJuejueBtn = "JuJue";

		public UnionShenHeItem(BaseUI baseUI, GameObject root) : base(baseUI, root)
		{
		}

		/// <summary>
		/// Destroys the row's GameObject immediately, so the caller must also drop the row from its
		/// item list, as ShowRequestItem does.
		/// </summary>
		public override void Destory()
		{
			UnityEngine.Object.DestroyImmediate(this.mRoot);
			base.Destory();
		}

		/// <summary>
		/// Fills every widget from the requester data and binds the click handlers. The wrap
		/// content calls this repeatedly on the same row as it recycles rows during scrolling.
		/// </summary>
		public void Refresh(CMsgUnionRequester info)
		{
			this.mInfo = info;
			PlayerHeadImg headImg = Player.GetHeadImg(this.mInfo.icon);
			CommonUtils.SetIcon(this.mBaseUI.mUI2DBase.GetComponent<UISprite>(this.mRoot.transform, this.mPlayerIcon), headImg.headImgAltas, headImg.headImg);
			this.mBaseUI.mUI2DBase.GetComponent<UILabel>(this.mRoot.transform, this.mPlayerZhanli).text = info.FightPower.ToString();
			this.mBaseUI.mUI2DBase.GetComponent<UILabel>(this.mRoot.transform, this.mPlayerLvel).text = info.Level.ToString();
			this.mBaseUI.mUI2DBase.GetComponent<UILabel>(this.mRoot.transform, this.mPlayerName).text = info.Name;
			// The VIP label and icon are both shown only for a positive VIP level, and both are
			// hidden otherwise.
			if (info.vip > 0)
			{
				this.mBaseUI.mUI2DBase.GetTransform(this.mRoot.transform, this.mPlayerVip).gameObject.SetActive(true);
				this.mBaseUI.mUI2DBase.GetTransform(this.mRoot.transform, this.mPlayerVipIcon).gameObject.SetActive(true);
				this.mBaseUI.mUI2DBase.GetComponent<UILabel>(this.mRoot.transform, this.mPlayerVip).text = info.vip.ToString();
			}
			else
			{
				this.mBaseUI.mUI2DBase.GetTransform(this.mRoot.transform, this.mPlayerVip).gameObject.SetActive(false);
				this.mBaseUI.mUI2DBase.GetTransform(this.mRoot.transform, this.mPlayerVipIcon).gameObject.SetActive(false);
			}
			// request_time is treated as Unix seconds. Elapsed time is the current UTC epoch
			// seconds minus that value.
			TimeSpan timeSpan = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
			double seconds = timeSpan.TotalSeconds - (double)info.request_time;
			// Example: 7500 seconds elapsed gives hours = 2 and minutes = (7500 - 7200) / 60 = 5,
			// so the hours-and-minutes string is used. Anything over 24 hours shows a single fixed
			// string, and under a minute shows another.
			int hours = (int)seconds / 3600;
			int minutes = (int)(seconds - (double)(hours * 3600)) / 60;
			if (hours > 24)
			{
				this.mBaseUI.mUI2DBase.GetComponent<UILabel>(this.mRoot.transform, this.mResqusetTime).text = StrTable.getStr(101062u, "Code.txt");
			}
			else if (hours != 0)
			{
				this.mBaseUI.mUI2DBase.GetComponent<UILabel>(this.mRoot.transform, this.mResqusetTime).text = string.Format(StrTable.getStr(101063u, "Code.txt"), hours, minutes);
			}
			else if (minutes != 0)
			{
				this.mBaseUI.mUI2DBase.GetComponent<UILabel>(this.mRoot.transform, this.mResqusetTime).text = string.Format(StrTable.getStr(100250u, "Code.txt"), minutes);
			}
			else
			{
				this.mBaseUI.mUI2DBase.GetComponent<UILabel>(this.mRoot.transform, this.mResqusetTime).text = StrTable.getStr(101064u, "Code.txt");
			}
			// The root click and both button bindings all route to OnClick, which then tells the
			// actions apart by the clicked object's name.
			UIEventListener.Get(this.mRoot).onClick += new UIEventListener.VoidDelegate(this.OnClick);
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this.mBaseUI, this.mRoot.transform.FindChild(this.mTongyiBtn).gameObject, EPressType.Click, new UIEventListener.VoidDelegate[]
			{
				new UIEventListener.VoidDelegate(this.OnClick)
			});
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this.mBaseUI, this.mRoot.transform.FindChild(this.mJuejueBtn).gameObject, EPressType.Click, new UIEventListener.VoidDelegate[]
			{
				new UIEventListener.VoidDelegate(this.OnClick)
			});
		}

		/// <summary>
		/// Handles both buttons by GameObject name. The literals must match mTongyiBtn and
		/// mJuejueBtn and the names used in the prefab.
		/// </summary>
		public void OnClick(GameObject button)
		{
			if (button.name == "TongYi")
			{
				// Accepting is refused locally once the union's member count reaches its limit,
				// and no message is sent in that case.
				if (PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberCount >= Singleton<Union>.GetSingleton().UnionRenShuLimit)
				{
					HunsiEnterUI.BoxMsg(StrTable.getStr(101125u, "Code.txt"));
					return;
				}
				CCMsgHandleUnionRequester handleRequest = new CCMsgHandleUnionRequester();
				handleRequest.RequesterGuid = this.mInfo.Guid;
				handleRequest.Agree = true;
				// The accepted entry is not removed here. The list shrinks when the server's
				// EN_UNION_REQUESTERJOININUNIONRET arrives.
				Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgHandleUnionRequester, handleRequest, ENetSession.ENS_C2S);
			}
			if (button.name == "JuJue")
			{
				CCMsgHandleUnionRequester handleRequest = new CCMsgHandleUnionRequester();
				handleRequest.RequesterGuid = this.mInfo.Guid;
				handleRequest.Agree = false;
				Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgHandleUnionRequester, handleRequest, ENetSession.ENS_C2S);
				// A rejection is removed from the list at once through this local event, without
				// waiting for a server reply.
				Event rejectEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.UNION_BENDIJUJUE);
				rejectEvent.AddParam("info", this.mInfo.Guid);
				Singleton<EventManager>.GetSingleton().PostEvent(rejectEvent);
				HunsiEnterUI.BoxMsg(StrTable.getStr(101126u, "Code.txt"));
			}
		}
	}

	/// <summary>
	/// Panel for reviewing union join requests. Persistent events run from Init to UnInit, and
	/// non-persistent events and the 2D UI exist only between Open and Close.
	/// </summary>
	public class UnionShenHeUI : BaseUI
	{
		/// <summary>
		/// Holds state that lives only while the panel is open. Open creates it, and Close discards
		/// it.
		/// </summary>
		public class NonPersistenLogicMember
		{
			/// <summary>
			/// Reusable row objects, at most ten. A row's index in this list is its GameObject name
			/// minus one.
			/// </summary>
			public List<UnionShenHeItem> mItems = new List<UnionShenHeItem>();

			public void Destory()
			{
			}
		}

		public class PersistenLogicMember
		{
		}

		private string mUIName = "GongHuiShengQingShenHe";

		private string mShenqingItem = "GongHuiShengQingShenHe_Item";

		private string mContentRoot = "ScrollView/Wrap";

		private string mCurRember = "UnionRember/Renshu";

		private string mShenqingTj = "SqTiaojian";

		private string mXianZhiSheZhi = "XianZhiBtn";

		private string mZhaoMuChengYuan = "ZhaoMuChengYuan";

		private string mYiJianJuJue = "YiJianJuJue";

		private string mIsKong = "IsEmpty";

		/// <summary>
		/// RequstDic is declared but not read anywhere in this class.
		/// </summary>
		private Dictionary<GameObject, int> RequstDic = new Dictionary<GameObject, int>();

		public UnionShenHeUI.NonPersistenLogicMember mNonPersistenLogicMember;

		private UnionShenHeUI.PersistenLogicMember mPersistenLogicMember;

		/// <summary>
		/// Static request list shared by the instance handlers and IsNeedShowRedPoint. It survives
		/// Close, so the red-point check still works while the panel is hidden.
		/// </summary>
		private static List<CMsgUnionRequester> RequsetList = new List<CMsgUnionRequester>();

		private EventReceiver mEventReceiver;

		private UIWrapContent Wrap;

		private UILabel UnionRember;

		private UILabel UnionShenQingTj;

		/// <summary>
		/// These events matter only while the panel is visible. They are registered in Open and
		/// removed in Close.
		/// </summary>
		private void RegistNonPersistenEvent()
		{
			this.mEventReceiver.RegisterEvent(EEventName.EN_CHANGEINONLIMIT);
			this.mEventReceiver.RegisterEvent(EEventName.EN_UNION_REQUESTERJOININUNIONRET);
			this.mEventReceiver.RegisterEvent(EEventName.UNION_BENDIJUJUE);
		}

		private void UnRegistNonPersistenEvent()
		{
			this.mEventReceiver.UnregisterEvent(EEventName.EN_CHANGEINONLIMIT);
			this.mEventReceiver.UnregisterEvent(EEventName.EN_UNION_REQUESTERJOININUNIONRET);
			this.mEventReceiver.UnregisterEvent(EEventName.UNION_BENDIJUJUE);
		}

		/// <summary>
		/// Registered once in Init, so the request list stays current even when the panel is
		/// closed.
		/// </summary>
		private void RegistPersistenEvent()
		{
			this.mEventReceiver.RegisterEvent(EEventName.EN_UNION_REQUESTPLAYERS);
		}

		private void UnRegistPersistenEvent()
		{
			this.mEventReceiver.UnregisterEvent(EEventName.EN_UNION_REQUESTPLAYERS);
		}

		/// <summary>
		/// Creates the event receiver before registering with it, because every Regist call goes
		/// through mEventReceiver.
		/// </summary>
		public override void Init()
		{
			this.mEventReceiver = new EventReceiver(new LogicEventHandler(this.OnEvent));
			this.RegistPersistenEvent();
			this.mState = UIModulesState.init;
		}

		public override void UnInit()
		{
			this.UnRegistPersistenEvent();
			this.mEventReceiver = null;
			this.mState = UIModulesState.unInit;
		}

		public void OnClose(GameObject go)
		{
			this.Close();
		}

		/// <summary>
		/// Close does anything only when the panel is open. It undoes Open in reverse: it restores
		/// the hidden UIs, drops events, releases the row container and destroys the 2D UI.
		/// </summary>
		public override void Close()
		{
			if (this.mState == UIModulesState.open)
			{
				Singleton<UIManager>.GetSingleton().RestoreHideAll();
				this.UnRegistUpdate();
				this.UnRegistNonPersistenEvent();
				this.mNonPersistenLogicMember.Destory();
				this.mNonPersistenLogicMember = null;
				this.mUI2DBase.Hide();
				Singleton<UIManager>.GetSingleton().Destory2DUI(this.mUI2DBase);
				this.mUI2DBase = null;
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
				this.mState = UIModulesState.close;
			}
		}

		/// <summary>
		/// Handles every event the panel registered for and returns false in all cases.
		/// </summary>
		private bool OnEvent(Event evt)
		{
			EEventName name = evt.GetName();
			switch (name)
			{
			case EEventName.EN_CHANGEINONLIMIT:
				this.ShowBottomInfo();
				break;
			case EEventName.UNION_BENDIJUJUE:
			{
				// The rejected requester's Guid comes from the row's UNION_BENDIJUJUE event, and
				// that entry is removed from the list.
				int guid = (int)evt.GetParam("info");
				for (int j = 0; j < UnionShenHeUI.RequsetList.Count; j++)
				{
					if (UnionShenHeUI.RequsetList[j].Guid == guid)
					{
						UnionShenHeUI.RequsetList.Remove(UnionShenHeUI.RequsetList[j]);
					}
				}
				this.ShowRequestItem();
				break;
			}
			case EEventName.EN_UNION_REQUESTERJOININUNIONRET:
			{
				CCMsgNotifyUnionManagerRequesterJoinInUnion_Ret joinRet = evt.GetParam("info") as CCMsgNotifyUnionManagerRequesterJoinInUnion_Ret;
				// On failure, each known FailReason is shown as a short prompt. The entry is still
				// removed from the list below, whether the request succeeded or failed.
				if (!joinRet.Success)
				{
					if (joinRet.FailReason == EHandleRequestErrorType.E_HRET_HAS_UNION)
					{
						Event hasUnionEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
						hasUnionEvent.AddParam("MSG", StrTable.getStr(101127u, "Code.txt"));
						Singleton<EventManager>.GetSingleton().PostEvent(hasUnionEvent);
					}
					if (joinRet.FailReason == EHandleRequestErrorType.E_HRET_MEM_FULL)
					{
						Event memFullEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
						memFullEvent.AddParam("MSG", StrTable.getStr(101128u, "Code.txt"));
						Singleton<EventManager>.GetSingleton().PostEvent(memFullEvent);
					}
					if (joinRet.FailReason == EHandleRequestErrorType.E_HRET_IN_CD)
					{
						Event inCdEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
						inCdEvent.AddParam("MSG", StrTable.getStr(101129u, "Code.txt"));
						Singleton<EventManager>.GetSingleton().PostEvent(inCdEvent);
					}
					if (joinRet.FailReason == EHandleRequestErrorType.E_HRET_PARA_ERROR)
					{
						Event paraErrorEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
						paraErrorEvent.AddParam("MSG", StrTable.getStr(101130u, "Code.txt"));
						Singleton<EventManager>.GetSingleton().PostEvent(paraErrorEvent);
					}
				}
				for (int i = 0; i < UnionShenHeUI.RequsetList.Count; i++)
				{
					if (UnionShenHeUI.RequsetList[i].Guid == joinRet.newMember.Guid)
					{
						UnionShenHeUI.RequsetList.Remove(UnionShenHeUI.RequsetList[i]);
					}
				}
				this.ShowRequestItem();
				// Four red-point markers are told to change state after the request list has
				// changed.
				Singleton<RedPointSystem>.GetSingleton().GetRedPoint<GongHuiDaTingShengHeRedPoint>().ChangeState(EEventName.EN_NONE);
				Singleton<RedPointSystem>.GetSingleton().GetRedPoint<GongHuiDaTingJiBenXinXiRedPoint>().ChangeState(EEventName.EN_NONE);
				Singleton<RedPointSystem>.GetSingleton().GetRedPoint<GongHuiChangJingDaTingRedPoint>().ChangeState(EEventName.EN_NONE);
				Singleton<RedPointSystem>.GetSingleton().GetRedPoint<DaTingGongHuiRedPoint>().ChangeState(EEventName.EN_NONE);
				break;
			}
			case EEventName.EN_UNION_REQUESTPLAYERS:
				// Replaces the whole static list with the server's reply. The red points update
				// even when the panel is closed, but the rows are rebuilt only while it is open.
				UnionShenHeUI.RequsetList = (evt.GetParam("info") as CCMsgGetUnionRequestPlayers_Ret).Requesters;
				Singleton<RedPointSystem>.GetSingleton().GetRedPoint<GongHuiDaTingShengHeRedPoint>().ChangeState(EEventName.EN_NONE);
				Singleton<RedPointSystem>.GetSingleton().GetRedPoint<GongHuiDaTingJiBenXinXiRedPoint>().ChangeState(EEventName.EN_NONE);
				Singleton<RedPointSystem>.GetSingleton().GetRedPoint<GongHuiChangJingDaTingRedPoint>().ChangeState(EEventName.EN_NONE);
				Singleton<RedPointSystem>.GetSingleton().GetRedPoint<DaTingGongHuiRedPoint>().ChangeState(EEventName.EN_NONE);
				if (this.mState != UIModulesState.open)
				{
					return false;
				}
				this.ShowRequestItem();
				break;
			}
			return false;
		}

		public override void Update(float deltaTime)
		{
		}

		/// <summary>
		/// Sets the member-count label to number over the hall's capacity, and returns early unless
		/// the panel is open, because the label exists only then.
		/// </summary>
		public void refreshRenShu(int number)
		{
			if (this.mState != UIModulesState.open)
			{
				return;
			}
			GongHuiBuildCfg gongHuiBuildCfg = null;
			MsgUnionBuildingList buildList = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionChangJingUI>().mPersistenLogicMember.mBuildList;
			for (int i = 0; i < buildList.building_list.Count; i++)
			{
				if (buildList.building_list[i].type == EUnionBuildingType.E_UBT_HALL)
				{
					// The hall config key is the building type value times ten plus its level. If
					// several hall entries exist, the last one wins.
					gongHuiBuildCfg = Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)buildList.building_list[i].type * 10 + buildList.building_list[i].level);
				}
			}
			this.UnionRember.text = number.ToString() + "/" + gongHuiBuildCfg.mParm.ToString();
		}

		/// <summary>
		/// Creates the UI, hides all other 2D UIs except this one, and sets the state to open
		/// before registering events and filling labels. The rows are built later, when the
		/// requested player list comes back through EN_UNION_REQUESTPLAYERS.
		/// </summary>
		public void Open(CCMsgGetUnionRequestPlayers_Ret info = null)
		{
			if (this.mState == UIModulesState.open)
			{
				return;
			}
			this.mNonPersistenLogicMember = new UnionShenHeUI.NonPersistenLogicMember();
			this.mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(this.mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
			Singleton<UIManager>.GetSingleton().HideAll(new UI2DBase[]
			{
				this.mUI2DBase
			});
			this.mState = UIModulesState.open;
			this.RegistNonPersistenEvent();
			this.mUI2DBase.Show("");
			// The label references are cached here and used by ShowBottomInfo and refreshRenShu
			// until Close.
			this.UnionRember = this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mCurRember).GetComponent<UILabel>();
			this.UnionShenQingTj = this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mShenqingTj).GetComponent<UILabel>();
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mXianZhiSheZhi).gameObject, EPressType.Click, new UIEventListener.VoidDelegate[]
			{
				new UIEventListener.VoidDelegate(this.SetLimilt)
			});
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mYiJianJuJue).gameObject, EPressType.Click, new UIEventListener.VoidDelegate[]
			{
				new UIEventListener.VoidDelegate(this.OneKeyJuejue)
			});
			// Hooks the shared top bar's back button to OnClose, with a title and four currency
			// types. Close unregisters it.
			TopUI topUI = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>();
			UIEventListener.VoidDelegate backEvent = new UIEventListener.VoidDelegate(this.OnClose);
			string title = StrTable.getStr(101131u, "Code.txt");
			List<PublicEnum.MoneyType> moneyTypes = new List<PublicEnum.MoneyType>();
			moneyTypes.Add(PublicEnum.MoneyType.MT_RedDiamond);
			moneyTypes.Add(PublicEnum.MoneyType.MT_BlueDiamond);
			moneyTypes.Add(PublicEnum.MoneyType.MT_UNIONBI);
			moneyTypes.Add(PublicEnum.MoneyType.MT_JinBi);
			topUI.RegisterBackEvent(backEvent, title, moneyTypes);
			// Asks the server for current requesters with an empty payload. The reply arrives
			// through the persistent event handler.
			Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgGetUnionRequestPlayers, null, ENetSession.ENS_C2S);
			this.ShowBottomInfo();
		}

		/// <summary>
		/// Writes the member count over hall capacity and the join-condition text, using the
		/// player's union details and the building list held by UnionChangJingUI.
		/// </summary>
		private void ShowBottomInfo()
		{
			GongHuiBuildCfg gongHuiBuildCfg = null;
			MsgUnionBuildingList buildList = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionChangJingUI>().mPersistenLogicMember.mBuildList;
			for (int i = 0; i < buildList.building_list.Count; i++)
			{
				if (buildList.building_list[i].type == EUnionBuildingType.E_UBT_HALL)
				{
					gongHuiBuildCfg = Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)buildList.building_list[i].type * 10 + buildList.building_list[i].level);
				}
			}
			this.UnionRember.text = PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo.Count.ToString() + "/" + gongHuiBuildCfg.mParm.ToString();
			string joinTypeText = string.Empty;
			switch (PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.JoinType)
			{
			case EUnionJoinType.EUJT_ALL:
				joinTypeText = StrTable.getStr(101132u, "Code.txt");
				break;
			case EUnionJoinType.EUJT_Verify:
				joinTypeText = StrTable.getStr(101133u, "Code.txt");
				break;
			case EUnionJoinType.EUJT_NONE:
				joinTypeText = StrTable.getStr(101134u, "Code.txt");
				break;
			}
			string levelLimitText = string.Empty;
			OpeningCondition openingConditionById = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(14);
			// The level requirement is appended in red only when the union's join level limit is
			// at least the opening condition's level. Otherwise an empty string is appended.
			if (PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.JoinLevelLimit >= openingConditionById.levelCondition)
			{
				levelLimitText = string.Format(StrTable.getStr(101135u, "Code.txt"), PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.JoinLevelLimit);
			}
			// When the join type is EUJT_NONE, only the join type text is shown, with no level
			// part.
			if (PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.JoinType == EUnionJoinType.EUJT_NONE)
			{
				this.UnionShenQingTj.text = joinTypeText;
			}
			else
			{
				this.UnionShenQingTj.text = joinTypeText + CommonUtils.ColorText(levelLimitText, CommonUtils.Color.red);
			}
		}

		/// <summary>
		/// Wrap content callback for recycled rows. Indices run from 0 down to -(Count-1), so
		/// -realIndex is the list index. Example: with 15 requests, realIndex -14 binds entry 14 to
		/// the row whose name gives its slot.
		/// </summary>
		private void WrapCallBack1(GameObject go, int wrapIndex, int realIndex)
		{
			if (this.mState != UIModulesState.open)
			{
				return;
			}
			// Skips indices beyond the current list, for example after the list shrinks while rows
			// are still laid out.
			if (-realIndex >= UnionShenHeUI.RequsetList.Count)
			{
				return;
			}
			this.mNonPersistenLogicMember.mItems[Convert.ToInt32(go.name) - 1].Refresh(UnionShenHeUI.RequsetList[-realIndex]);
		}

		/// <summary>
		/// Rebuilds the visible rows from the static list, reusing row objects where it can. Only
		/// the first min(Count, 10) entries are bound directly, and the wrap callback handles the
		/// rest while scrolling.
		/// </summary>
		private void ShowRequestItem()
		{
			// The empty-state marker is shown exactly when there are no requests.
			if (UnionShenHeUI.RequsetList.Count <= 0)
			{
				this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mIsKong).gameObject.SetActive(true);
			}
			else
			{
				this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mIsKong).gameObject.SetActive(false);
			}
			Transform contentRoot = this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mContentRoot);
			UIWrapContent wrapContent = contentRoot.gameObject.GetComponent<UIWrapContent>();
			// A negative index range from -(Count-1) to 0 matches the negation in WrapCallBack1.
			// For example, 3 requests give minIndex -2 and maxIndex 0.
			wrapContent.minIndex = -UnionShenHeUI.RequsetList.Count + 1;
			wrapContent.maxIndex = 0;
			wrapContent.onInitializeItem = new UIWrapContent.OnInitializeItem(this.WrapCallBack1);
			GameObject itemPrefab = ResourceManager.LoadPrefabCareLocal(this.mShenqingItem);
			int rowObjectCount = (UnionShenHeUI.RequsetList.Count <= 10) ? UnionShenHeUI.RequsetList.Count : 10;
			// Extra rows are trimmed from the end, so the remaining names still match their list
			// positions (1..n).
			while (this.mNonPersistenLogicMember.mItems.Count > rowObjectCount)
			{
				this.mNonPersistenLogicMember.mItems[this.mNonPersistenLogicMember.mItems.Count - 1].Destory();
				this.mNonPersistenLogicMember.mItems.RemoveAt(this.mNonPersistenLogicMember.mItems.Count - 1);
			}
			for (int i = 0; i < rowObjectCount; i++)
			{
				UnionShenHeItem unionShenHeItem = null;
				if (this.mNonPersistenLogicMember.mItems.Count <= i)
				{
					GameObject row = UnityEngine.Object.Instantiate(itemPrefab) as GameObject;
					// The name is the 1-based slot number, and WrapCallBack1 parses it back to
					// find the row.
					row.name = (i + 1).ToString();
					unionShenHeItem = new UnionShenHeItem(this, row);
					CommonUtils.AddChild(contentRoot.gameObject, row);
					this.mNonPersistenLogicMember.mItems.Add(unionShenHeItem);
				}
				else
				{
					unionShenHeItem = this.mNonPersistenLogicMember.mItems[i];
				}
				unionShenHeItem.Refresh(UnionShenHeUI.RequsetList[i]);
			}
			// Sorts the rows now, then again through Invoke with zero delay, which Unity runs
			// after this call returns. The scroll view is then reset to its start.
			wrapContent.SortAlphabetically();
			wrapContent.Invoke("SortAlphabetically", 0f);
			contentRoot.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
			// A single row is placed at the content origin.
			if (this.mNonPersistenLogicMember.mItems.Count == 1)
			{
				this.mNonPersistenLogicMember.mItems[0].mRoot.transform.localPosition = new Vector3(0f, 0f, 0f);
			}
		}

		private void SetLimilt(GameObject obj)
		{
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<SetUnionLimitUI>().Open();
		}

		/// <summary>
		/// Rejects all requests with one server message, and clears and redraws the local list at
		/// once without waiting for a reply.
		/// </summary>
		private void OneKeyJuejue(GameObject obj)
		{
			Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgHandleUnionRequesterOneKey, null, ENetSession.ENS_C2S);
			UnionShenHeUI.RequsetList.Clear();
			this.ShowRequestItem();
			Singleton<RedPointSystem>.GetSingleton().GetRedPoint<GongHuiDaTingShengHeRedPoint>().ChangeState(EEventName.EN_NONE);
			Singleton<RedPointSystem>.GetSingleton().GetRedPoint<GongHuiDaTingJiBenXinXiRedPoint>().ChangeState(EEventName.EN_NONE);
			Singleton<RedPointSystem>.GetSingleton().GetRedPoint<GongHuiChangJingDaTingRedPoint>().ChangeState(EEventName.EN_NONE);
			Singleton<RedPointSystem>.GetSingleton().GetRedPoint<DaTingGongHuiRedPoint>().ChangeState(EEventName.EN_NONE);
		}

		/// <summary>
		/// Sends the recruit-member message with no payload.
		/// </summary>
		private void Zhaomu(GameObject obj)
		{
			Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgUnionRecruitMember, null, ENetSession.ENS_C2S);
		}

		/// <summary>
		/// True only when the main player holds a union job, that job's permission entry has ShenHe
		/// equal to 1, and at least one request is pending.
		/// </summary>
		public static bool IsNeedShowRedPoint()
		{
			EUnionJob eUnionJob = EUnionJob.EUJ_NONE;
			// Scans the member list for the main player's Guid, and the last match determines the
			// job. If there is no match, the job stays EUJ_NONE and the result is false.
			for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo.Count; i++)
			{
				if (PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].Guid == PlayState.mainPlayer.Attribute.mGuid)
				{
					eUnionJob = PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].Job;
				}
			}
			return eUnionJob != EUnionJob.EUJ_NONE && Singleton<UnionQuanXianMgr>.GetSingleton().GetQuanXianByZhiWei((int)eUnionJob).ShenHe == 1 && UnionShenHeUI.RequsetList.Count > 0;
		}
	}
}
