/*
 * Shows a popup for a tapped chat sender with their name, level, guild and head icon, plus action
 * buttons for whisper, player info, block, add friend, QieCuo and union invite. Init and UnInit
 * bracket the module's lifetime. Open builds the 2D UI, chooses which buttons are visible by
 * HeadInfoType, binds their handlers and fills the content, and Close destroys the UI. The static
 * mHeadSelProp, set while filling the popup, is the sender that every action handler reads. Close
 * does not clear it, so a handler can still read it after closing.
 */
using UnityEngine;
using System;
using NetProto;
namespace PridaTec
{
    public class ChatHeadInfo : BaseUI
    {
        /// <summary>
        /// Resource name passed to Create2DUI; every path below is relative to the root of the UI
        /// it creates.
        /// </summary>
        string mUIName = "ChatTouXiangXuanZe";
        /// <summary>
        /// Child paths are looked up with FindChild or GetTransform, so renaming or moving a node
        /// in the UI resource breaks the matching lookup here.
        /// </summary>
        String headSelHeadImg = "touXiangXuanXiang/bghead/imgHead";
        String headSelLevelLabel = "touXiangXuanXiang/bgLevel/Label";
        String headSelNameLabel = "touXiangXuanXiang/nameLabel";
        String headSelCloseBtn = "touXiangXuanXiang/closeBtn";
        String gongHuiLabel = "touXiangXuanXiang/gongHuiLabel";
        String weiJiaRuGongHui = "touXiangXuanXiang/weiJiaRuGongHui";
        /// <summary>
        /// Parent UITable of the action buttons; Open repositions it after toggling button
        /// visibility.
        /// </summary>
        String headinfoBtnTable = "touXiangXuanXiang/Table";
        String whisperSetBtn = "touXiangXuanXiang/Table/btnSiliao";
        String playerInfoCheck = "touXiangXuanXiang/Table/btnInfo";
        String addFriendBtn = "touXiangXuanXiang/Table/btnFirend";
        String blackListBtn = "touXiangXuanXiang/Table/btnBlackList";
        String btnInviteUnionBtn = "touXiangXuanXiang/Table/btnInviteUnion";
        String btnQieCuoBtn = "touXiangXuanXiang/Table/btnQieCuo";

        /// <summary>
        /// Static, so it is shared by every instance. ShowHeadSelectionDlg sets it and all button
        /// handlers read it; it stays null for system and blocked senders.
        /// </summary>
        public static ChatContentProp mHeadSelProp;

        /// <summary>
        /// Holds widget references that are valid only while the UI exists; Open creates a fresh
        /// instance and Close drops it.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public UISprite mHeadSelHeadImg;
            public UILabel mHeadSelLevelLabel;
            public UILabel mHeadSelNameLabel;
            public UILabel mGuildLabel;
            public UILabel mNotGuildLabel;

            public void Destory()
            {

            }
        }
        /// <summary>
        /// Null whenever the popup is not open; handlers that touch widgets rely on Open having
        /// run.
        /// </summary>
        NonPersistenLogicMember mNonPersistenLogicMember;

        /// <summary>
        /// Created once in Init and kept across Open and Close; it currently carries no data.
        /// </summary>
        private class PersistenLogicMember
        {

		}
		PersistenLogicMember mPersistenLogicMember;

		/// <summary>
		/// Wraps OnEvent, which returns false for every event.
		/// </summary>
		EventReceiver mEventReceiver;

	    void RegistNonPersistenEvent()
	    {

	    }
	    void UnRegistNonPersistenEvent()
	    {

	    }

	    void RegistPersistenEvent()
	    {

	    }
	    void UnRegistPersistenEvent()
	    {

	    }

	    /// <summary>
	    /// Must run before Open, since it creates the receiver and registers the persistent events.
	    /// </summary>
	    public override void Init()
		{
			mPersistenLogicMember = new PersistenLogicMember();

			mEventReceiver = new EventReceiver(OnEvent);
		    RegistPersistenEvent();

			mState = UIModulesState.init;
		}
		/// <summary>
		/// Unregisters before dropping the receiver, so no registered event is left pointing at a
		/// dropped receiver.
		/// </summary>
		public override void UnInit()
		{
		    UnRegistPersistenEvent();

			mEventReceiver = null;

			mState = UIModulesState.unInit;
		}
        public void Open(ChatContentProp msg, HeadInfoType type)
        {
            // Opening twice is ignored, so the first sender stays shown until Close.
            if (mState == UIModulesState.open)
            {
                return;
            }
            // Widget holder and UI are rebuilt on every Open, because Close destroys both.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1920, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");

            // FindChild followed by gameObject throws if a path no longer exists in the UI
            // resource.
            mNonPersistenLogicMember.mHeadSelHeadImg = mUI2DBase.GameObject.transform.FindChild(headSelHeadImg).gameObject.GetComponent<UISprite>();
            mNonPersistenLogicMember.mHeadSelLevelLabel = mUI2DBase.GameObject.transform.FindChild(headSelLevelLabel).gameObject.GetComponent<UILabel>();
            mNonPersistenLogicMember.mHeadSelNameLabel = mUI2DBase.GameObject.transform.FindChild(headSelNameLabel).gameObject.GetComponent<UILabel>();
            mNonPersistenLogicMember.mGuildLabel = mUI2DBase.GameObject.transform.FindChild(gongHuiLabel).gameObject.GetComponent<UILabel>();
            mNonPersistenLogicMember.mNotGuildLabel = mUI2DBase.GameObject.transform.FindChild(weiJiaRuGongHui).gameObject.GetComponent<UILabel>();


            // Sets per type which buttons show; player info and add friend keep their resource
            // state in every case. For example, Battlefield hides whisper, QieCuo and union invite
            // and leaves block visible.
            switch (type)
            {
                case HeadInfoType.DaTing:
                    CommonUtils.GetTransform(mUI2DBase.GameObject, whisperSetBtn).gameObject.SetActive(false);
                    CommonUtils.GetTransform(mUI2DBase.GameObject, btnQieCuoBtn).gameObject.SetActive(true);
                    CommonUtils.GetTransform(mUI2DBase.GameObject, blackListBtn).gameObject.SetActive(false);

                    CommonUtils.GetTransform(mUI2DBase.GameObject, btnInviteUnionBtn).gameObject.SetActive(true);
                    break;
                case HeadInfoType.Chat:
                    CommonUtils.GetTransform(mUI2DBase.GameObject, whisperSetBtn).gameObject.SetActive(true);
                    CommonUtils.GetTransform(mUI2DBase.GameObject, btnQieCuoBtn).gameObject.SetActive(false);
                    CommonUtils.GetTransform(mUI2DBase.GameObject, blackListBtn).gameObject.SetActive(true);

                    CommonUtils.GetTransform(mUI2DBase.GameObject, btnInviteUnionBtn).gameObject.SetActive(true);
                    break;
                case HeadInfoType.Battlefield:
                    CommonUtils.GetTransform(mUI2DBase.GameObject, whisperSetBtn).gameObject.SetActive(false);
                    CommonUtils.GetTransform(mUI2DBase.GameObject, btnQieCuoBtn).gameObject.SetActive(false);
                    CommonUtils.GetTransform(mUI2DBase.GameObject, blackListBtn).gameObject.SetActive(true);
                    
                    CommonUtils.GetTransform(mUI2DBase.GameObject, btnInviteUnionBtn).gameObject.SetActive(false);
                    break;
                // An unknown type only logs a warning; all four toggled buttons keep their
                // resource state.
                default:
                    Debug.LogWarning("没有找到对应类型 ： Type :" + type.ToString());
                    break;
            }

            // Each button is bound through UIButtonDelayMgr with this module as owner, including
            // buttons hidden by the switch above.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, headSelCloseBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { CloseHeadSelDialog }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, whisperSetBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { SetWhisperTarget }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, playerInfoCheck).gameObject, 1, new UIEventListener.VoidDelegate[] { CheckPlayerInfo }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, blackListBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { SetBlackList }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, addFriendBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { AddFriend }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, btnQieCuoBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { OnQieCuo }, null, null, false);

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, btnInviteUnionBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { OnInviteUnion }, null, null, false);

            // Fills the content and sets mHeadSelProp before any button can be clicked.
            ShowHeadSelectionDlg(msg);


            mState = UIModulesState.open;

            // Re-lays out the button table after the SetActive changes above, so the remaining
            // buttons are rearranged.
            CommonUtils.GetTransform(mUI2DBase.GameObject, headinfoBtnTable).GetComponent<UITable>().Reposition();

            RegistNonPersistenEvent();
            OpenPost();
        }
		public override void Close()
		{
            // Close does nothing unless the popup is open, so repeated calls are harmless.
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                // The UI is hidden and then destroyed, and the reference is cleared so the next
                // Open creates a new one.
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
                ClosePost("");
            }
        }
        bool OnEvent(Event evt)
		{
			return false;
		}
        public override void Update(float deltaTime)
        {

        }

        /// <summary>
        /// Bound to the close button.
        /// </summary>
        void CloseHeadSelDialog(GameObject go)
        {
            Close();
        }

        public void SetWhisperTarget(GameObject go)     // 密聊
        {
            // Closing first is fine here because Close leaves the static mHeadSelProp untouched.
            Close();
            if (mHeadSelProp == null)
            {
                return;
            }
            // Swaps the chat module for the friend module before the stranger conversation is
            // added to it.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().Close();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FriendSystem>().Open();
            WhisperOnePlayer(mHeadSelProp);
        }
        private void WhisperOnePlayer(ChatContentProp targetProp)
        {
            MsgInt msgFriendInfo = new MsgInt();
            string guidString = "";
            msgFriendInfo.value = (int)targetProp.senderGUID;

            // The chat tab key is the decimal text of the int GUID value, the same value sent to
            // AddStrangerChat.
            guidString = msgFriendInfo.value.ToString();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FriendSystem>().AddStrangerChat(msgFriendInfo);

            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FriendSystem>().RefreshChatTabel(guidString);
        }
        /// <summary>
        /// Uses mRemotePlayerData when the sender has it and builds the detail view locally with no
        /// network request. Otherwise it asks the server by GUID, or shows prompt 100449 if no
        /// sender is selected.
        /// </summary>
        void CheckPlayerInfo(GameObject go)
        {
            if ((mHeadSelProp != null) && (mHeadSelProp.mRemotePlayerData != null))
            {
                NetProto.MsgGetPlayerInfo tempGetPlayerInfo = new NetProto.MsgGetPlayerInfo();

                
                tempGetPlayerInfo.fight_value = mHeadSelProp.mRemotePlayerData.mFightValue;
                tempGetPlayerInfo.level = mHeadSelProp.mRemotePlayerData.mLevel;
                tempGetPlayerInfo.name = mHeadSelProp.mRemotePlayerData.mName;
                tempGetPlayerInfo.res_id = mHeadSelProp.mRemotePlayerData.mResID;
                tempGetPlayerInfo.guid = (uint)mHeadSelProp.mRemotePlayerData.mGUID;
                tempGetPlayerInfo.vip = mHeadSelProp.mRemotePlayerData.mVIPLevel;
                tempGetPlayerInfo.union_name = mHeadSelProp.mRemotePlayerData.mUnionName;
                tempGetPlayerInfo.arena_team = mHeadSelProp.mRemotePlayerData.mDuanWei;
                // Fields without a local source are sent as zero or an empty string.
                tempGetPlayerInfo.tou_xiang_kuang_id = 0;
                tempGetPlayerInfo.server_name = "";

                // Copies the first five entries of mWJResID and mWJStar, so both must hold at
                // least five items.
                for (int i = 0; i < 5; i++)
                {
                    CCMsgWuJiangAllInfoAndJob newWJInfo = new CCMsgWuJiangAllInfoAndJob();
                    newWJInfo.index = mHeadSelProp.mRemotePlayerData.mWJResID[i];
                    newWJInfo.stars = mHeadSelProp.mRemotePlayerData.mWJStar[i];

                    tempGetPlayerInfo.wj.Add(newWJInfo);
                }
                
                // The detail window opens before this popup closes.
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FindPlayerDetileInfo>().Open(tempGetPlayerInfo);
                Close();
            }
            else
            {
                UInt64 tempGUID = 0;
                if (mHeadSelProp != null)
                {
                    tempGUID = mHeadSelProp.senderGUID;
                    MsgInt msgFriendInfo = new MsgInt();
                    msgFriendInfo.value = (int)tempGUID;
                    // Only the request is sent here; the popup closes right after, and the reply
                    // is handled elsewhere.
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgGetFriendInfo, msgFriendInfo, ENetSession.ENS_C2S);
                }
                else
                {
                    Event tempEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    tempEvent.AddParam<string>("MSG", StrTable.getStr(100449, "Code.txt"));
                    Singleton<EventManager>.GetSingleton().PostEvent(tempEvent);
                }
                Close();

            }
        }

        // 设置屏蔽
        void SetBlackList(GameObject go)
        {
            MsgInt msgFriendInfo = new MsgInt();
            // With no selected sender the request goes out with value 0.
            msgFriendInfo.value = (mHeadSelProp != null) ? ((int)mHeadSelProp.senderGUID) : 0;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgAddBlackList, msgFriendInfo, ENetSession.ENS_C2S);

            Close();
        }
        void AddFriend(GameObject go)
        {
            // Senders that carry mRemotePlayerData only close the popup; no friend request is
            // made.
            if((mHeadSelProp != null) && (mHeadSelProp.mRemotePlayerData != null))
            {
                Close();
                return;
            }
            int targetGuid = 0;

            // Falls back to 0 when no sender is selected, the same as the block and QieCuo
            // requests.
            targetGuid = (mHeadSelProp != null) ? ((int)mHeadSelProp.senderGUID) : 0;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FriendSystem>().OnAddFriend(targetGuid);

            Close();
        }

        void OnQieCuo(GameObject go)
        {
            // As in AddFriend, senders with mRemotePlayerData only close the popup.
            if((mHeadSelProp != null) && (mHeadSelProp.mRemotePlayerData != null))
            {
                Close();
                return;
            }

            MsgInt msgFriendInfo = new MsgInt();
            msgFriendInfo.value = (mHeadSelProp != null) ? ((int)mHeadSelProp.senderGUID) : 0;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgReqQieCuo, msgFriendInfo, ENetSession.ENS_C2S);

            Close();
        }
        void OnInviteUnion(GameObject go)       // 邀请加入亲道堂
        {

            // Senders with mRemotePlayerData only close the popup, with no invite.
            if ((mHeadSelProp != null) && (mHeadSelProp.mRemotePlayerData != null))
			{
				Close();
				return;
			}

            
            // A player without a union gets prompt 100450. The method returns without closing, so
            // the popup stays open.
            if (PlayState.mainPlayer.Attribute.mHaveUnion == false)
            {
                Event tempEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                tempEvent.AddParam<string>("MSG", StrTable.getStr(100450, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(tempEvent);
                return;
            }

            // Only the Leader or CoLeader job may invite; any other job gets prompt 100451 and the
            // popup stays open.
            if (PlayState.mainPlayer.Attribute.mEUnionJob != NetProto.EUnionJob.EUJ_Leader &&
                PlayState.mainPlayer.Attribute.mEUnionJob != NetProto.EUnionJob.EUJ_CoLeader)
            {
                Event tempEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                tempEvent.AddParam<string>("MSG", StrTable.getStr(100451, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(tempEvent);
                return;
            }

            // Sent only after both checks pass, with 0 as the value if no sender is selected.
            MsgInt msgFriendInfo = new MsgInt();
            msgFriendInfo.value = (mHeadSelProp != null) ? ((int)mHeadSelProp.senderGUID) : 0;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgInviterJionUnion, msgFriendInfo, ENetSession.ENS_C2S);
            
        }


        /// <summary>
        /// This fills the popup for the tapped sender. mHeadSelProp is cleared first and assigned
        /// only after both early returns, so for system or blocked senders it stays null.
        /// </summary>
        void ShowHeadSelectionDlg(ChatContentProp content)
        {
            mHeadSelProp = null;
            // System messages get a fixed icon and return before the labels are written, so level,
            // name and guild keep their resource text.
            if (content.ResID == ChatContentProp.SysResID)
            {
                CommonUtils.SetIcon(mNonPersistenLogicMember.mHeadSelHeadImg, "HeadIcon1", "TX_06");
                return;
            }

            if (PlayState.mainPlayer!= null)
            {
                // Matches the sender GUID against the main player's block list; this check is
                // skipped when mainPlayer is null.
                NetProto.MsgBlackFriendInfo tempBlackFriendInfo = PlayState.mainPlayer.Attribute.mBlackList.Find(delegate(NetProto.MsgBlackFriendInfo m)
                {
                    return m.guid == content.senderGUID;
                }
                );
                // A blocked sender only gets prompt 100195 with their name filled in; the popup
                // stays open with its labels unfilled.
                if (tempBlackFriendInfo != null)
                {
                    Event tempEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    tempEvent.AddParam<string>("MSG",
                        string.Format(StrTable.getStr(100195, "Code.txt"), content.Name));
                    Singleton<EventManager>.GetSingleton().PostEvent(tempEvent);
                    return;
                    
                }
            }
            mNonPersistenLogicMember.mHeadSelLevelLabel.text = content.Level.ToString();
            mNonPersistenLogicMember.mHeadSelNameLabel.text = content.Name;
            mHeadSelProp = content;
            // An empty guild string shows the "no guild" label instead of the guild name.
            if (content.Guild != "")
            {
                mNonPersistenLogicMember.mGuildLabel.text = content.Guild;
                mNonPersistenLogicMember.mGuildLabel.gameObject.SetActive(true);
                mNonPersistenLogicMember.mNotGuildLabel.gameObject.SetActive(false);
            }
            else
            {
                mNonPersistenLogicMember.mGuildLabel.gameObject.SetActive(false);
                mNonPersistenLogicMember.mNotGuildLabel.gameObject.SetActive(true);
            }
            // The icon comes from Player.GetHeadImg using the sender's ResID, as an atlas and
            // sprite pair.
            PlayerHeadImg tempPlayerHead = Player.GetHeadImg(content.ResID);
            CommonUtils.SetIcon(mNonPersistenLogicMember.mHeadSelHeadImg, tempPlayerHead.headImgAltas, tempPlayerHead.headImg);
        }
	}
}
