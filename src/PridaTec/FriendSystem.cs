/*
 * Drives the friends panel. It keeps widget lists for friends, recent teammates, strangers, the
 * black list and add requests, and rebuilds each list from
 * PlayState.mainPlayer.Attribute.mFriendData when the matching event reaches OnEvent. It also
 * sends one-to-one text, emote and sound chat to the partner whose guid is held in strGuid. Init
 * must run first, because it creates the static mNonPersistenLogicMember holder and the event
 * receiver; Open then builds the UI, caches its tables and posts the list events so the lists fill
 * from cached data. Close saves chat history to FriendChatCacheManager and destroys the UI. Static
 * fields such as strGuid, the group flags and mMsgIntGuid are shared by every instance, and
 * mMsgIntGuid carries a guid from the info popup to that popup's button handlers.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProto;
using ProtoBuf;
using System.Linq;

namespace PridaTec
{
    /// <summary>
    /// mUI2DBase holds the panel root from Open until Close, which sets it back to null. mState
    /// moves through init, open, close and unInit, and several methods read it to decide whether
    /// the UI can be touched.
    /// </summary>
    class FriendSystem : BaseUI
    {
        /// <summary>
        /// Time.fixedTime of the last whisper that was actually sent. All three send paths (text,
        /// emote, sound) read and write it, so they share one cooldown. The value 0 means nothing
        /// has been sent yet, and in that case the cooldown check is skipped.
        /// </summary>
        private float mLastWhisperChat;
        /// <summary>
        /// Cancel hint node that is visible while the record button is held. Update hides it when
        /// the upward swipe cancels a recording.
        /// </summary>
        private GameObject mRecordNode;
        /// <summary>
        /// True from the press on the record button until either release or a cancel swipe. Because
        /// both paths clear it, a recording is either stopped and sent on release or only stopped
        /// on cancel, never both.
        /// </summary>
        private bool recording;
        /// <summary>
        /// Holder for state that survives Close. It is created in Init, but its class declares no
        /// members.
        /// </summary>
        private PersistenLogicMember mPersistenLogicMember;
        /// <summary>
        /// Routes every event registered in RegistPersistenEvent to OnEvent. It exists from Init
        /// until UnInit, so those events are still handled while the panel is closed.
        /// </summary>
        private EventReceiver mEventReceiver;

        /// <summary>
        /// Called as a pair with UnRegistNonPersistenEvent, from Open and from Close. It currently
        /// registers nothing.
        /// </summary>
        void RegistNonPersistenEvent()
        {
        }

        void UnRegistNonPersistenEvent()
        {
        }

        /// <summary>
        /// Registered once in Init and kept until UnInit. OnEvent has cases for most of these
        /// names; EN_NET_S2CMsgReqQieCuo, EN_CHAT_UI_HYPERLINK_CLICKED and EN_GET_FRIENDINFO have
        /// no case there, so for them OnEvent only returns false.
        /// </summary>
        void RegistPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_NET_S2CMsgFriendAddReqList);
            mEventReceiver.RegisterEvent(EEventName.EN_NET_S2CMsgFriendList);
            mEventReceiver.RegisterEvent(EEventName.EN_NET_S2CMsgLastPlayerList);
            mEventReceiver.RegisterEvent(EEventName.EN_NET_S2CMsgStrangersList);
            mEventReceiver.RegisterEvent(EEventName.EN_NET_S2CMsgBlackFriendAdd);
            mEventReceiver.RegisterEvent(EEventName.EN_NET_S2CMsgFriendFindPlayer);
            mEventReceiver.RegisterEvent(EEventName.EN_NET_S2CMsgReqQieCuo);
            mEventReceiver.RegisterEvent(EEventName.QIECUO_IS_READY);
            mEventReceiver.RegisterEvent(EEventName.SAVE_THIS_TWOBUTTONWIND_HANDLE);
            mEventReceiver.RegisterEvent(EEventName.EN_CHAT_UI_HYPERLINK_CLICKED);
            mEventReceiver.RegisterEvent(EEventName.EN_GET_FRIENDINFO);
            mEventReceiver.RegisterEvent(EEventName.EN_CHAT_WITH_FRIEND);
            mEventReceiver.RegisterEvent(EEventName.EN_SEND_YY);
            mEventReceiver.RegisterEvent(EEventName.EN_PLAY_YY_END);
            mEventReceiver.RegisterEvent(EEventName.EN_RECOMMEND_FRIEND);

        }

        /// <summary>
        /// Mirrors RegistPersistenEvent one for one. Any event added to the register list should
        /// also be added here, so that UnInit leaves nothing bound to OnEvent.
        /// </summary>
        void UnRegistPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_NET_S2CMsgFriendAddReqList);
            mEventReceiver.UnregisterEvent(EEventName.EN_NET_S2CMsgFriendList);
            mEventReceiver.UnregisterEvent(EEventName.EN_NET_S2CMsgLastPlayerList);
            mEventReceiver.UnregisterEvent(EEventName.EN_NET_S2CMsgStrangersList);
            mEventReceiver.UnregisterEvent(EEventName.EN_NET_S2CMsgBlackFriendAdd);
            mEventReceiver.UnregisterEvent(EEventName.EN_NET_S2CMsgFriendFindPlayer);
            mEventReceiver.UnregisterEvent(EEventName.EN_NET_S2CMsgReqQieCuo);
            mEventReceiver.UnregisterEvent(EEventName.QIECUO_IS_READY);
            mEventReceiver.UnregisterEvent(EEventName.SAVE_THIS_TWOBUTTONWIND_HANDLE);
            mEventReceiver.UnregisterEvent(EEventName.EN_CHAT_UI_HYPERLINK_CLICKED);
            mEventReceiver.UnregisterEvent(EEventName.EN_GET_FRIENDINFO);
            mEventReceiver.UnregisterEvent(EEventName.EN_CHAT_WITH_FRIEND);
            mEventReceiver.UnregisterEvent(EEventName.EN_SEND_YY);
            mEventReceiver.UnregisterEvent(EEventName.EN_PLAY_YY_END);
            mEventReceiver.UnregisterEvent(EEventName.EN_RECOMMEND_FRIEND);
        }
        /// <summary>
        /// Creates both holders and the receiver, then registers events. mNonPersistenLogicMember
        /// is static, so each Init replaces the instance that every FriendSystem shares.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            // Takes the cached chat dictionary only when it has entries; otherwise the empty
            // dictionary from the field initializer stays. Close writes to mPlayerChatDict on the
            // same manager, while this line reads returnChatDict.
            if (Singleton<FriendChatCacheManager>.GetSingleton().returnChatDict.Count != 0)
            {
                this.playerChatDict = Singleton<FriendChatCacheManager>.GetSingleton().returnChatDict;
            }
            mState = UIModulesState.init;
            
        }
        /// <summary>
        /// Unregisters before nulling the receiver. The unregister calls go through mEventReceiver,
        /// so the reverse order would dereference null.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// UnRegistUpdate runs on every call. The teardown block runs only while mUI2DBase exists,
        /// so a second Close skips it; BlackListPlayerItem.ReleaseRes still runs each time.
        /// </summary>
        public override void Close()
        {
            UnRegistUpdate();
            if (mUI2DBase != null)
            {
                UnRegistNonPersistenEvent();
                // Hands the per-partner history to the cache manager before the UI goes away, so
                // Init can pick it up again.
                Singleton<FriendChatCacheManager>.GetSingleton().mPlayerChatDict = this.playerChatDict;
                // The item lists are emptied so that the list events posted by the next Open start
                // from no items instead of appending to stale ones.
                mNonPersistenLogicMember.mBlackItems.Clear();
                mNonPersistenLogicMember.mAddFriendItems.Clear();
                mNonPersistenLogicMember.mFriendItems.Clear();
                FriendItem.listNotReadGuid.Clear();
                // "0" is the no-partner value. The send paths check it and RefreshChatTabel
                // replaces it.
                strGuid = "0";
                // Resets the group flags to false. The next click on a group header then flips the
                // flag to true and shows that group's items.
                stateFriend = false;
                statePlayer = false;
                stateStrangers = false;
                // Zeroes the online counters. UpdateListPlayerCount recomputes them from the
                // cached lists each time it runs.
                iFriendOnline = 0;
                iPlayerOnline = 0;
                iStrangerOnline = 0;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                Singleton<UIManager>.GetSingleton().Destory2DUI(mNonPersistenLogicMember.mFriendPopUI);
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<FriendRequsetRedPoint>().UnRegisterGameObject();
                // Nulling mUI2DBase is what makes the block above skip on a repeat Close. It also
                // stops UpdateListPlayerCount from writing labels.
                mUI2DBase = null;
                mNonPersistenLogicMember.mFriendPopUI = null;
                mBiaoQingItem = null;
                mState = UIModulesState.close;
            }

            BlackListPlayerItem.ReleaseRes();
        }

        /// <summary>
        /// Dispatch for every registered event; it always returns false. The three person-list
        /// cases share one pattern: destroy the items of one FriendType, rebuild them from
        /// mFriendData with online players first, request a relayout if the panel is open, and
        /// refresh the counters.
        /// </summary>
        bool OnEvent(Event evt)
        {
            EEventName eventname = evt.GetName();

            switch (eventname)
            {
                // Removes only request items (isFindResult false), so search or recommendation
                // results stay. After a Remove, index is decremented so the element that shifts
                // into the freed slot is checked. Example: [request A, result B, request C]
                // removes A, keeps B at index 0, then removes C.
                case EEventName.EN_NET_S2CMsgFriendAddReqList:
                    {
                        for( int index = 0 ; index < mNonPersistenLogicMember.mAddFriendItems.Count ; index++ )
                        {
                            if( mNonPersistenLogicMember.mAddFriendItems[index].isFindResult == false )
                            {
                                mNonPersistenLogicMember.mAddFriendItems[index].DestroySelf();
                                mNonPersistenLogicMember.mAddFriendItems.Remove( mNonPersistenLogicMember.mAddFriendItems[index] );
                                index--;
                            }
                        }

                        // One AddFriendItem per pending request in the cached reqs list, all
                        // parented to the JieJiao table and flagged as non-search items.
                        for( int index = 0 ; index < PlayState.mainPlayer.Attribute.mFriendData.reqs.Count ; index++ )
                        {
                            mNonPersistenLogicMember.mAddFriendItems.Add( new AddFriendItem( mNonPersistenLogicMember.mJieJiaoTable , PlayState.mainPlayer.Attribute.mFriendData.reqs[index] , false ) );
                        }
                    }
                    break;

                // Collects the Normal items first and removes them afterwards, so the indexed loop
                // never sees the list shrink under it. LastPlater and Stranger items in the same
                // mFriendItems list are left alone.
                case EEventName.EN_NET_S2CMsgFriendList:
                    {
                        List<FriendItem> removeFriendItems = new List<FriendItem>();
                        for( int i = 0 ; i < mNonPersistenLogicMember.mFriendItems.Count ; i++ )
                        {
                            if( FriendType.Normal == mNonPersistenLogicMember.mFriendItems[ i ].mType )
                            {
                                mNonPersistenLogicMember.mFriendItems[ i ].OnDestroySelf();
                                removeFriendItems.Add( mNonPersistenLogicMember.mFriendItems[ i ] );
                            }
                        }
                        foreach( FriendItem item in removeFriendItems )
                        {
                            if( mNonPersistenLogicMember.mFriendItems.Contains( item ) )
                            {
                                mNonPersistenLogicMember.mFriendItems.Remove( item );
                            }
                        }

                        // Builds display order in two passes: online entries first, then offline,
                        // each keeping server order. The Contains check skips any entry already
                        // added. Example: friends [A offline, B online, C offline] becomes [B, A,
                        // C].
                        List<MsgFriendInfo> friendList = new List<MsgFriendInfo>();
                        if( PlayState.mainPlayer.Attribute.mFriendData.friends.Count > 0 )
                        {
                            for( int i = 0 ; i < PlayState.mainPlayer.Attribute.mFriendData.friends.Count ; i++ )
                            {
                                if( PlayState.mainPlayer.Attribute.mFriendData.friends[ i ].online == true && friendList.Contains( PlayState.mainPlayer.Attribute.mFriendData.friends[ i ] ) == false )
                                {
                                    friendList.Add( PlayState.mainPlayer.Attribute.mFriendData.friends[ i ] );

                                }
                            }

                            for( int i = 0 ; i < PlayState.mainPlayer.Attribute.mFriendData.friends.Count ; i++ )
                            {
                                if( PlayState.mainPlayer.Attribute.mFriendData.friends[ i ].online == false && friendList.Contains( PlayState.mainPlayer.Attribute.mFriendData.friends[ i ] ) == false )
                                {
                                    friendList.Add( PlayState.mainPlayer.Attribute.mFriendData.friends[ i ] );

                                }
                            }
                        }

                        // The info parameter is a tag plus count, set by Open as "open" and by
                        // DeleteFriendInList as "delete".
                        Debug.Log( string.Format( "当前好友总数  {0}  人    info {1}" , friendList.Count , evt.GetParam( "info" ) ) );
                        for( int i = 0 ; i < friendList.Count ; i++ )
                        {
                            mNonPersistenLogicMember.mFriendItems.Add( new FriendItem( mNonPersistenLogicMember.mFriendTable , friendList[ i ] , FriendType.Normal ) );
                        }

                        // Relayout of the outer table is requested only while the panel is open.
                        if( mState == UIModulesState.open )
                        {
                            mNonPersistenLogicMember.FriendListTable.repositionNow = true;
                        }

                        // Refreshes the online/total labels for all three groups, not only the
                        // friends group.
                        UpdateListPlayerCount();

                    }
                    break;

                // Same rebuild as the friend list, but for the cached teamates list, using
                // FriendType.LastPlater and mLastPlayerTable.
                case EEventName.EN_NET_S2CMsgLastPlayerList:
                    {
                        List<FriendItem> removeFriendItems = new List<FriendItem>();
                        for( int i = 0 ; i < mNonPersistenLogicMember.mFriendItems.Count ; i++ )
                        {
                            if( FriendType.LastPlater == mNonPersistenLogicMember.mFriendItems[ i ].mType )
                            {
                                mNonPersistenLogicMember.mFriendItems[ i ].OnDestroySelf();
                                removeFriendItems.Add( mNonPersistenLogicMember.mFriendItems[ i ] );
                            }
                        }
                        foreach( FriendItem item in removeFriendItems )
                        {
                            if( mNonPersistenLogicMember.mFriendItems.Contains( item ) )
                            {
                                mNonPersistenLogicMember.mFriendItems.Remove( item );
                            }
                        }

                        // Online-first ordering again: teammates [X offline, Y online] are shown
                        // as [Y, X].
                        List<MsgFriendInfo> friendList = new List<MsgFriendInfo>();
                        if( PlayState.mainPlayer.Attribute.mFriendData.teamates.Count > 0 )
                        {
                            for( int i = 0 ; i < PlayState.mainPlayer.Attribute.mFriendData.teamates.Count ; i++ )
                            {
                                if( PlayState.mainPlayer.Attribute.mFriendData.teamates[ i ].online == true && friendList.Contains( PlayState.mainPlayer.Attribute.mFriendData.teamates[ i ] ) == false )
                                {
                                    friendList.Add( PlayState.mainPlayer.Attribute.mFriendData.teamates[ i ] );

                                }
                            }

                            for( int i = 0 ; i < PlayState.mainPlayer.Attribute.mFriendData.teamates.Count ; i++ )
                            {
                                if( PlayState.mainPlayer.Attribute.mFriendData.teamates[ i ].online == false && friendList.Contains( PlayState.mainPlayer.Attribute.mFriendData.teamates[ i ] ) == false )
                                {
                                    friendList.Add( PlayState.mainPlayer.Attribute.mFriendData.teamates[ i ] );

                                }
                            }
                        }
                        for( int i = 0 ; i < friendList.Count ; i++ )
                        {
                            mNonPersistenLogicMember.mFriendItems.Add( new FriendItem( mNonPersistenLogicMember.mLastPlayerTable , friendList[ i ] , FriendType.LastPlater ) );
                        }

                        if( mState == UIModulesState.open )
                        {
                            mNonPersistenLogicMember.FriendListTable.repositionNow = true;
                        }

                        UpdateListPlayerCount();
                    }
                    break;

                // Same rebuild for the cached strangers list, using FriendType.Stranger and
                // mStrangersTable.
                case EEventName.EN_NET_S2CMsgStrangersList:
                    {
                        List<FriendItem> removeFriendItems = new List<FriendItem>();
                        for( int i = 0 ; i < mNonPersistenLogicMember.mFriendItems.Count ; i++ )
                        {
                            if( FriendType.Stranger == mNonPersistenLogicMember.mFriendItems[ i ].mType )
                            {
                                mNonPersistenLogicMember.mFriendItems[ i ].OnDestroySelf();
                                removeFriendItems.Add( mNonPersistenLogicMember.mFriendItems[ i ] );
                            }
                        }
                        foreach( FriendItem item in removeFriendItems )
                        {
                            if( mNonPersistenLogicMember.mFriendItems.Contains( item ) )
                            {
                                mNonPersistenLogicMember.mFriendItems.Remove( item );
                            }
                        }

                        // Online strangers come before offline ones, with duplicates skipped as in
                        // the other lists.
                        List<MsgFriendInfo> friendList = new List<MsgFriendInfo>();
                        if( PlayState.mainPlayer.Attribute.mFriendData.strangers.Count > 0 )
                        {
                            for( int i = 0 ; i < PlayState.mainPlayer.Attribute.mFriendData.strangers.Count ; i++ )
                            {
                                if( PlayState.mainPlayer.Attribute.mFriendData.strangers[ i ].online == true && friendList.Contains( PlayState.mainPlayer.Attribute.mFriendData.strangers[ i ] ) == false )
                                {
                                    friendList.Add( PlayState.mainPlayer.Attribute.mFriendData.strangers[ i ] );

                                }
                            }

                            for( int i = 0 ; i < PlayState.mainPlayer.Attribute.mFriendData.strangers.Count ; i++ )
                            {
                                if( PlayState.mainPlayer.Attribute.mFriendData.strangers[ i ].online == false && friendList.Contains( PlayState.mainPlayer.Attribute.mFriendData.strangers[ i ] ) == false )
                                {
                                    friendList.Add( PlayState.mainPlayer.Attribute.mFriendData.strangers[ i ] );

                                }
                            }
                        }
                        for( int i = 0 ; i < friendList.Count ; i++ )
                        {
                            mNonPersistenLogicMember.mFriendItems.Add( new FriendItem( mNonPersistenLogicMember.mStrangersTable , friendList[ i ] , FriendType.Stranger ) );
                        }

                        if( mState == UIModulesState.open )
                        {
                            mNonPersistenLogicMember.FriendListTable.repositionNow = true;
                        }

                        UpdateListPlayerCount();
                    }
                    break;

                // The black list is rebuilt whole: every item is destroyed and the list cleared,
                // then one item is made per cached entry in server order, with no online sorting.
                case EEventName.EN_NET_S2CMsgBlackFriendAdd:
                    {
                        for( int i = 0 ; i < mNonPersistenLogicMember.mBlackItems.Count ; i++ )
                        {
                            mNonPersistenLogicMember.mBlackItems[ i ].DestroySelf();
                        }
                        mNonPersistenLogicMember.mBlackItems.Clear();
                        if( PlayState.mainPlayer.Attribute.mFriendData.black_list.Count > 0 )
                        {
                            for( int i = 0 ; i < PlayState.mainPlayer.Attribute.mFriendData.black_list.Count ; i++ )
                            {
                                mNonPersistenLogicMember.mBlackItems.Add( new BlackListPlayerItem( mNonPersistenLogicMember.mBlackList , PlayState.mainPlayer.Attribute.mFriendData.black_list[ i ] ) );
                            }
                        }
                    }
                    break;

                // Appends each returned player as a search-result item (isFindResult true).
                // OnClickSearch has already cleared the earlier results before sending, so only
                // the newest search is shown next to the pending requests.
                case EEventName.EN_NET_S2CMsgFriendFindPlayer:
                    {
                        List<NetProto.MsgFriendInfo> msg = (evt.GetParam("info") as NetProto.MsgFriendFindPlayer).ret;
                        if (msg.Count > 0)
                        {
                            for (int i = 0; i < msg.Count; i++)
                            {
                                mNonPersistenLogicMember.mAddFriendItems.Add(new AddFriendItem(mNonPersistenLogicMember.mJieJiaoTable, msg[i], true));
                            }
                        }
                    }
                    break;
                // Replaces earlier search or recommendation items with the players UpdateFriend
                // stored in mNewFriend. These are also flagged as results, so the next search or
                // recommendation clears them while request items stay.
                case EEventName.EN_RECOMMEND_FRIEND:
                    {
                        CleanAddFriendTableSize(mNonPersistenLogicMember.mAddFriendItems);
                        List<MsgFriendInfo> msg = mNonPersistenLogicMember.mNewFriend;
                        if (msg.Count > 0)
                        {
                            for (int i = 0; i < msg.Count; i++)
                            {
                                mNonPersistenLogicMember.mAddFriendItems.Add(new AddFriendItem(mNonPersistenLogicMember.mJieJiaoTable, msg[i], true));
                            }
                        }
                    }
                    break;

                case EEventName.QIECUO_IS_READY:
                    // The info parameter is cast to MsgFriendInfo and passed to
                    // QieCuoWaittingUI.Open together with the literal 3.
                    MsgFriendInfo info = evt.GetParam("info") as MsgFriendInfo;
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<QieCuoWaittingUI>().Open(info , 3);
                    // Hides the two-button dialog whose handle was stored by
                    // SAVE_THIS_TWOBUTTONWIND_HANDLE, if one was stored.
                    if( mNonPersistenLogicMember.mMsgBoxHandle != null )
                    {
                        Singleton<MsgBox>.GetSingleton().Hide( mNonPersistenLogicMember.mMsgBoxHandle );
                    }
                    break;

                case EEventName.SAVE_THIS_TWOBUTTONWIND_HANDLE:
                    // Keeps the dialog handle for the QIECUO_IS_READY case. A later event
                    // overwrites it.
                    mNonPersistenLogicMember.mMsgBoxHandle = evt.GetParam( "self" ) as UI2DBase;
                    break;

                case EEventName.EN_CHAT_WITH_FRIEND:
                    {
                        // The guid parameter is converted with Convert.ToUInt32. Only the first
                        // friend item with that guid has its message red point cleared.
                        uint chatFriendGuid = System.Convert.ToUInt32( evt.GetParam( "guid" ) );
                        for( int i = 0 ; i < mNonPersistenLogicMember.mFriendItems.Count ; i++ )
                        {
                            if( chatFriendGuid == mNonPersistenLogicMember.mFriendItems[ i ].msgFriendInfo.guid )
                            {
                                mNonPersistenLogicMember.mFriendItems[ i ].SetFriendMsgRedPoint( false );
                                break;
                            }

                        }
                    }
                    break;

                case EEventName.EN_SEND_YY:
                    {
                        // Length and id come from the event parameters. SendYYMsg returns at once
                        // unless the panel is open.
                        int len = (int)evt.GetParam("length");
                        string id = evt.GetParam("id").ToString();
                        SendYYMsg(id, len);
                        
                    }
                    break;

                case EEventName.EN_PLAY_YY_END:
                    {
                        // After playback ends, every chat row holding this sound id is updated,
                        // and the sound manager's user volume setting is restored.
                        string id = (string)evt.GetParam("id");
                        Debug.Log("Play Over");
                        SetNowStopYuYin(id);
                        Singleton<SoundManager>.GetSingleton().RecoverUserSettingVolume();
                    }
                    break;
            }
            return false;
        }

        //yy
        private MsgInt mRequestUpdata = new MsgInt();
        /// <summary>
        /// Pointer position captured when the record button is pressed. Update measures the upward
        /// swipe from it, and it is reset to (0,0) when a recording ends.
        /// </summary>
        private Vector2 inputPos = new Vector2(0,0);
        /// <summary>
        /// Upward distance in screen units, measured from inputPos, at which a held recording is
        /// cancelled.
        /// </summary>
        private int moveToCancleSay = 120;
        /// <summary>
        /// While recording, each frame compares the current pointer y with the press point.
        /// Example: pressed at y 300, the pointer at 420 gives 120 ≥ 120 and cancels; at 419
        /// recording goes on. Cancelling stops recording without sending, and because recording
        /// becomes false, the later release sends nothing.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (recording == true && UnityEngine.Input.mousePosition.y - inputPos.y >= moveToCancleSay)
            {
                Debug.Log("取消發送語音");
                recording = false;
                inputPos = new Vector2(0, 0);
                mRecordNode.SetActive(false);
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().StopRecording();
            }
        }

        /// <summary>
        /// Returns early if already open. Order matters: initFriendUI must cache the tables before
        /// the list events are posted, because their handlers parent new items to those tables and
        /// set FriendListTable. The update request goes to the server, and the five posted events
        /// rebuild the lists from the data already cached.
        /// </summary>
        public void Open()
        {
            if (UIModulesState.open == mState)
            {
                return;
            }

            // The same request object is sent again by OnClickFriendToggle.
            mRequestUpdata.value = 1;

            mState = UIModulesState.open;

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(FriendBaseUI, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
            mNonPersistenLogicMember.mFriendPopUI = Singleton<UIManager>.GetSingleton().Create2DUI( FriendClickPopUI , UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default );
            // The info popup is created hidden and is only shown by ShowFriendInfoPopPanel.
            mNonPersistenLogicMember.mFriendPopUI.GameObject.SetActive( false );

            initFriendUI();
            ResetPositionOfJieJiao();

            // mTabBiaoQing is assigned in initFriendUI, so this has to follow it. Close nulls
            // mBiaoQingItem, so a new item is built on each open.
            if (null == mBiaoQingItem)
            {
                mBiaoQingItem = new BiaoQingItem(mTabBiaoQing);
            }
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgFriendUpdate, mRequestUpdata, ENetSession.ENS_C2S);

            Singleton<EventManager>.GetSingleton().PostEvent( Singleton<EventManager>.GetSingleton().CreateEvent( EEventName.EN_NET_S2CMsgFriendAddReqList ) );
            Event friendList = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NET_S2CMsgFriendList);
            // The "open" tag and the current friend count show up in the friend-list handler's log
            // line.
            friendList.AddParam("info", "open    " + PlayState.mainPlayer.Attribute.mFriendData.friends.Count);
            Singleton<EventManager>.GetSingleton().PostEvent(friendList);
            Singleton<EventManager>.GetSingleton().PostEvent( Singleton<EventManager>.GetSingleton().CreateEvent( EEventName.EN_NET_S2CMsgLastPlayerList ) );
            Singleton<EventManager>.GetSingleton().PostEvent( Singleton<EventManager>.GetSingleton().CreateEvent( EEventName.EN_NET_S2CMsgStrangersList ) );
            Singleton<EventManager>.GetSingleton().PostEvent( Singleton<EventManager>.GetSingleton().CreateEvent( EEventName.EN_NET_S2CMsgBlackFriendAdd ) );

            // Copies ChatSystem's config when it has one. Every send path reads
            // mChatConfig.whisperCD for the whisper cooldown.
            if (ChatSystem.mChatConfig != null)
            {
                FriendSystem.mChatConfig = ChatSystem.mChatConfig;
            }
            
            // Hooks four red-point systems to hint nodes in this UI; Close unregisters
            // FriendRequsetRedPoint.
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<FriendRequsetRedPoint>().RegisterGameObject( CommonUtils.GetGameObject( mUI2DBase , FriendRequsetTiShi ) );
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<FriendMsgRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, FriendNewMsgTiShi));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<FriendTableRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, friendMsgTishi));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<StrangerMsgRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, strangerMsgTiShi));
            // The panel is shown first, then per-frame Update is registered, then the
            // non-persistent events.
            mUI2DBase.Show("");
            RegistUpdate();
            RegistNonPersistenEvent();
        }

        /// <summary>
        /// Wires the panel once per Open. Buttons are bound through UIButtonDelayMgr with a delay
        /// argument of 1, then every table and input label is cached in mNonPersistenLogicMember.
        /// All paths are relative to the mUI2DBase root, except the emote table and background,
        /// which are looked up under the emote button.
        /// </summary>
        void initFriendUI ()
        {
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind( this , CommonUtils.GetTransform( mUI2DBase.GameObject , guanBiAnNiu ).gameObject , 1 , new UIEventListener.VoidDelegate[] { OnCloseFriend } , null , null , false );
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind( this , CommonUtils.GetTransform( mUI2DBase.GameObject , friendList ).gameObject , 1 , new UIEventListener.VoidDelegate[] { OnOpenFriendList } , null , null , false );
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind( this , CommonUtils.GetTransform( mUI2DBase.GameObject , LastPlayerList ).gameObject , 1 , new UIEventListener.VoidDelegate[] { OnOpenLastPlayerList } , null , null , false );
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind( this , CommonUtils.GetTransform( mUI2DBase.GameObject , LastConvList ).gameObject , 1 , new UIEventListener.VoidDelegate[] { OnOpenLastConvList } , null , null , false );
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind( this , CommonUtils.GetTransform( mUI2DBase.GameObject , DiBan ).gameObject , 1 , new UIEventListener.VoidDelegate[] { OnCloseFriend } , null , null , false );
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind( this , CommonUtils.GetTransform( mUI2DBase.GameObject , ChatSendbtn ).gameObject , 1 , new UIEventListener.VoidDelegate[] { OnClickSendWhisper } , null , null , false );
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind( this , CommonUtils.GetTransform( mUI2DBase.GameObject , JieJiaoSearch ).gameObject , 1 , new UIEventListener.VoidDelegate[] { OnClickSearch } , null , null , false );
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind( this , CommonUtils.GetTransform( mUI2DBase.GameObject , BlackListAllDel ).gameObject , 1 , new UIEventListener.VoidDelegate[] { OnDeleteAllBlack } , null , null , false );

            // Clicking the input box hides the emote panel.
            UIEventListener.Get( mUI2DBase.GameObject.transform.FindChild( ChatInputBeijing ).gameObject ).onClick += OnClickInput;
            mNonPersistenLogicMember.FriendListTable = mUI2DBase.GameObject.transform.FindChild( FriendAllList ).gameObject.GetComponent<UITable>();
            // Each table is marked for relayout so its first frame lays out the current children.
            mNonPersistenLogicMember.FriendListTable.repositionNow = true;
            mNonPersistenLogicMember.mJieJiaoTable = mUI2DBase.GameObject.transform.FindChild( JieJiaoTable ).gameObject.GetComponent<UITable>();
            mNonPersistenLogicMember.mJieJiaoTable.repositionNow = true;
            mNonPersistenLogicMember.mBlackList = mUI2DBase.GameObject.transform.FindChild( BlackListTable ).gameObject.GetComponent<UITable>();
            mNonPersistenLogicMember.mBlackList.repositionNow = true;
            mNonPersistenLogicMember.mFriendChatTable = mUI2DBase.GameObject.transform.FindChild( FriendChatTable ).gameObject.GetComponent<UITable>();
            mNonPersistenLogicMember.mFriendChatTable.repositionNow = true;
            mNonPersistenLogicMember.mFriendTable = mUI2DBase.GameObject.transform.FindChild( FriendTable ).gameObject.GetComponent<UITable>();
            mNonPersistenLogicMember.mFriendTable.repositionNow = true;
            mNonPersistenLogicMember.mLastPlayerTable = mUI2DBase.GameObject.transform.FindChild( LastPlayerTable ).gameObject.GetComponent<UITable>();
            mNonPersistenLogicMember.mLastPlayerTable.repositionNow = true;
            mNonPersistenLogicMember.mStrangersTable = mUI2DBase.GameObject.transform.FindChild( LastConvTable ).gameObject.GetComponent<UITable>();
            mNonPersistenLogicMember.mStrangersTable.repositionNow = true;
            mUI2DBase.GameObject.transform.FindChild( "bgFriend/BiaoQianScroll" ).GetComponent<UIScrollView>().ResetPosition();
            // The whisper input label and the search label are read by the send and search paths.
            mNonPersistenLogicMember.mWhisperInputLabel = mUI2DBase.GetComponent<UILabel>( mUI2DBase.GameObject.transform , ChatInput );
            mNonPersistenLogicMember.mSearchLabel = mUI2DBase.GetComponent<UILabel>( mUI2DBase.GameObject.transform , JieJiaoSearchContent );

            // Plain assignment replaces any handler already on these objects, unlike the += used
            // for the input box.
            UIEventListener.Get( mUI2DBase.GameObject.transform.FindChild( JieJiaoAllAgree ).gameObject ).onClick = OnAgreeAllAddFriend;
            UIEventListener.Get( mUI2DBase.GameObject.transform.FindChild( JieJiaoAllAgainst ).gameObject ).onClick = OnAgainstAllAddFriend;
            // The friend tab also re-requests friend data, while the black-list and JieJiao tabs
            // only relayout their tables.
            EventDelegate.Add( mUI2DBase.GameObject.transform.FindChild( FriendToggle ).GetComponent<UIButton>().onClick , OnClickFriendToggle );
            EventDelegate.Add( mUI2DBase.GameObject.transform.FindChild( BlackListToggle ).GetComponent<UIButton>().onClick , ResetPositionOfBlackList );
            EventDelegate.Add( mUI2DBase.GameObject.transform.FindChild( JieJiaoToggle ).GetComponent<UIButton>().onClick , ResetPositionOfJieJiao );

            //yy
            mYuyin = mUI2DBase.GameObject.transform.FindChild(butLuyin).gameObject;
            // Same node as the one OnSoundSendClick looks up by path.
            mRecordNode = mUI2DBase.GameObject.transform.FindChild( yuYinQuxiao ).gameObject;
            // onPress fires with true on press and false on release. OnSoundSendClick uses that to
            // start and end a recording.
            UIEventListener.Get(mYuyin).onPress = OnSoundSendClick;
            // Chat controls stay hidden until a partner is picked through RefreshChatTabel.
            SetInputContextState(false);
            mBtnBiaoQing = mUI2DBase.GameObject.transform.FindChild(btnBiaoQing).gameObject;
            UIEventListener.Get(mBtnBiaoQing).onClick = SetBiaoQingChoiceTable;
            mBeiJingBiaoQing = mBtnBiaoQing.transform.FindChild(biaoQingBeiJing).gameObject.GetComponent<UISprite>();
            // The emote panel starts hidden. Its background's active state is what
            // SetBiaoQingChoiceTable and HideBiaoQingTable toggle.
            mBeiJingBiaoQing.gameObject.SetActive(false);
            mTabBiaoQing = mBtnBiaoQing.transform.FindChild(biaoQingTable).gameObject.GetComponent<UITable>();
            mTabBiaoQing.Reposition();
        }

        /// <summary>
        /// Sends the same update request as Open, then lays out the three group tables and the
        /// outer table at once with Reposition. Elsewhere the code only sets repositionNow.
        /// </summary>
        public void OnClickFriendToggle ()
        {
            if( mRequestUpdata != null )
            {
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgFriendUpdate, mRequestUpdata , ENetSession.ENS_C2S );
            }
            mNonPersistenLogicMember.mFriendTable.Reposition();
            mNonPersistenLogicMember.mLastPlayerTable.Reposition();
            mNonPersistenLogicMember.mStrangersTable.Reposition();
            mNonPersistenLogicMember.FriendListTable.Reposition();
        }

        /// <summary>
        /// A press stores the pointer for the swipe check, shows the cancel hint and starts
        /// recording through ChatSystem. A release stops recording and sends the voice only if the
        /// recording was not cancelled by Update.
        /// </summary>
        void OnSoundSendClick(GameObject go, bool state)
        {
            inputPos = (Vector2)UnityEngine.Input.mousePosition;
            Debug.Log("inputPos:x:" + inputPos.x + "y:" + inputPos.y);

            mUI2DBase.GameObject.transform.FindChild( yuYinQuxiao).gameObject.SetActive(state);
            if (state == true)
            {
                recording = true;
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().PressSaySomething();
            }
            else
            {
                if( recording == true )
                {
                    recording = false;
                    inputPos = new Vector2( 0 , 0 );
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().StopRecording();
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().SendVoiceToGVoice();
                }
            }
        }
        #region 好友列表
        /// <summary>
        /// Expand state for the three groups, static and so shared by every instance. True means
        /// that group's items are active. Close resets all three to false.
        /// </summary>
        public static bool stateFriend = false;
        public static bool statePlayer = false;
        public static bool stateStrangers = false;
        /// <summary>
        /// Online counters written by UpdateListPlayerCount.
        /// </summary>
        private static int iFriendOnline = 0;
        private static int iPlayerOnline = 0;
        private static int iStrangerOnline = 0;
        /// <summary>
        /// Selected chat partner's guid, held as a decimal string, with "0" meaning none. The send
        /// paths parse it with both uint.Parse and int.Parse.
        /// </summary>
        public static string strGuid = "0";

        /// <summary>
        /// Counts online entries in each cached list and writes "online / total" labels. Example: 5
        /// friends with 2 online gives "2 / 5". The counters are always recomputed, but labels are
        /// written only while the UI exists.
        /// </summary>
        public void UpdateListPlayerCount()
        {
            iFriendOnline = 0;
            iPlayerOnline = 0;
            iStrangerOnline = 0;
            for ( int index = 0 ; index < PlayState.mainPlayer.Attribute.mFriendData.friends.Count ; index++ )
            {
                if( PlayState.mainPlayer.Attribute.mFriendData.friends[ index ].online )
                {
                    iFriendOnline++;
                }
            }
            for( int index = 0 ; index < PlayState.mainPlayer.Attribute.mFriendData.teamates.Count ; index++ )
            {
                if( PlayState.mainPlayer.Attribute.mFriendData.teamates[ index ].online )
                {
                    iPlayerOnline++;
                }
            }
            for( int index = 0 ; index < PlayState.mainPlayer.Attribute.mFriendData.strangers.Count ; index++ )
            {
                if( PlayState.mainPlayer.Attribute.mFriendData.strangers[ index ].online )
                {
                    iStrangerOnline++;
                }
            }
            if( mUI2DBase != null )
            {
                mUI2DBase.GetComponent<UILabel>( mUI2DBase.GameObject.transform , friendCount ).text = string.Format( "{0} / {1}" , iFriendOnline , PlayState.mainPlayer.Attribute.mFriendData.friends.Count );
                mUI2DBase.GetComponent<UILabel>( mUI2DBase.GameObject.transform , LastPlayerCount ).text = string.Format( "{0} / {1}" , iPlayerOnline , PlayState.mainPlayer.Attribute.mFriendData.teamates.Count );
                mUI2DBase.GetComponent<UILabel>( mUI2DBase.GameObject.transform , LastConvCount ).text = string.Format( "{0} / {1}" , iStrangerOnline , PlayState.mainPlayer.Attribute.mFriendData.strangers.Count );
            }
        }

        /// <summary>
        /// Merges a server update into the cached lists. Each cached friend, teammate or stranger
        /// is replaced by an update entry with the same guid; update entries with no cached match
        /// are ignored, and cached entries absent from the update stay. The item widgets are not
        /// rebuilt here. Non-empty recommendations then replace mNewFriend, and EN_GET_FRIENDINFO
        /// carries the friends list.
        /// </summary>
        public void UpdateFriend( MsgFriendInfoUpdate inputStream )
        {
            if( inputStream == null )
            {
                return;
            }

            // Without a main player there is no cache to merge into, so the update is dropped.
            if (PlayState.mainPlayer == null)
                return;
           MsgFriendInfoUpdate result = inputStream;

           if( result.friends.Count > 0 )
           {
               // Nested scan over cached entries and update entries. If several update entries
               // share a guid, the last one wins.
               for( int i = 0; i < PlayState.mainPlayer.Attribute.mFriendData.friends.Count ; i++ )
               {
                   for( int j = 0 ; j < result.friends.Count ; j++ )
                   {
                       if( PlayState.mainPlayer.Attribute.mFriendData.friends[ i ].guid == result.friends[ j ].guid )
                       {
                           PlayState.mainPlayer.Attribute.mFriendData.friends[ i ] = result.friends[ j ];
                       }
                   }
               }   
           }

           if( result.teamates.Count > 0 )
           {
               for( int i = 0; i < PlayState.mainPlayer.Attribute.mFriendData.teamates.Count; i++ )
               {
                   for( int j = 0 ; j < result.teamates.Count ; j++ )
                   {
                       if( PlayState.mainPlayer.Attribute.mFriendData.teamates[ i ].guid == result.teamates[ j ].guid )
                       {
                           PlayState.mainPlayer.Attribute.mFriendData.teamates[ i ] = result.teamates[ j ];
                       }
                   }
               }   
           }

           if( result.strangers.Count > 0 )
           {
               for( int i = 0; i < PlayState.mainPlayer.Attribute.mFriendData.strangers.Count; i++ )
               {
                   for( int j = 0 ; j < result.strangers.Count ; j++ )
                   {
                       if( PlayState.mainPlayer.Attribute.mFriendData.strangers[ i ].guid == result.strangers[ j ].guid )
                       {
                           PlayState.mainPlayer.Attribute.mFriendData.strangers[ i ] = result.strangers[ j ];
                       }
                   }
               }   
           }

           // An empty rand list leaves the previous recommendations in mNewFriend untouched.
           if( result.rand.Count > 0 )
           {
               mNonPersistenLogicMember.mNewFriend.Clear();
               foreach (MsgFriendInfo info in result.rand)
                   {
                       mNonPersistenLogicMember.mNewFriend.Add(info);
                   }

               // This event reaches the EN_RECOMMEND_FRIEND case of OnEvent, which turns
               // mNewFriend into items.
               Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_RECOMMEND_FRIEND));
           }

            // Posted on every update, even when no entry matched.
            Event getinfo = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GET_FRIENDINFO);
            getinfo.AddParam("info", PlayState.mainPlayer.Attribute.mFriendData.friends);
            Singleton<EventManager>.GetSingleton().PostEvent(getinfo);
        }

        /// <summary>
        /// Bound to both the close button and the backdrop.
        /// </summary>
        private void OnCloseFriend (UnityEngine.GameObject go)
        {
            Close();
        }

        /// <summary>
        /// Flips stateFriend and shows or hides the Normal items. mFriendItems also holds teammate
        /// and stranger items, so mType picks the group. Both the group table and the outer table
        /// are then relaid out.
        /// </summary>
        private void OnOpenFriendList( GameObject go )
        {
            Singleton<UISoundManager>.GetSingleton().PlayUISound( "UISounds/UIS_001" , UISoundManager.UISoundType._continue , 0f );
            stateFriend = !stateFriend;
            if( stateFriend )
            {
                for( int index = 0 ; index < mNonPersistenLogicMember.mFriendItems.Count ; index++ )
                {
                    if( mNonPersistenLogicMember.mFriendItems[ index ].mType == FriendType.Normal )
                    {
                        mNonPersistenLogicMember.mFriendItems[ index ].mFriendItem.SetActive( true );
                    }
                }
            }
            else
            {
                for( int index = 0 ; index < mNonPersistenLogicMember.mFriendItems.Count ; index++ )
                {
                    if( mNonPersistenLogicMember.mFriendItems[ index ].mType == FriendType.Normal )
                    {
                        mNonPersistenLogicMember.mFriendItems[ index ].mFriendItem.SetActive( false );
                    }
                }
            }
            mNonPersistenLogicMember.mFriendTable.repositionNow = true;
            mUI2DBase.GameObject.transform.FindChild( FriendAllList ).GetComponent<UITable>().repositionNow = true;
        }

        /// <summary>
        /// Same toggle for the LastPlater items and statePlayer.
        /// </summary>
        private void OnOpenLastPlayerList( GameObject go )
        {
            Singleton<UISoundManager>.GetSingleton().PlayUISound( "UISounds/UIS_001" , UISoundManager.UISoundType._continue , 0f );
            statePlayer = !statePlayer;
            if( statePlayer )
            {
                for( int index = 0 ; index < mNonPersistenLogicMember.mFriendItems.Count ; index++ )
                {
                    if( mNonPersistenLogicMember.mFriendItems[ index ].mType == FriendType.LastPlater )
                    {
                        mNonPersistenLogicMember.mFriendItems[ index ].mFriendItem.SetActive( true );
                    }
                }
            }
            else
            {
                for( int index = 0 ; index < mNonPersistenLogicMember.mFriendItems.Count ; index++ )
                {
                    if( mNonPersistenLogicMember.mFriendItems[ index ].mType == FriendType.LastPlater )
                    {
                        mNonPersistenLogicMember.mFriendItems[ index ].mFriendItem.SetActive( false );
                    }
                }
            }
            mNonPersistenLogicMember.mLastPlayerTable.repositionNow = true;
            mUI2DBase.GameObject.transform.FindChild( FriendAllList ).GetComponent<UITable>().repositionNow = true;
        }

        /// <summary>
        /// Plays the click sound, then toggles the stranger group.
        /// </summary>
        private void OnOpenLastConvList( GameObject go )
        {
            Singleton<UISoundManager>.GetSingleton().PlayUISound( "UISounds/UIS_001" , UISoundManager.UISoundType._continue , 0f );
            OnRefreshStrangerList();
        }

        /// <summary>
        /// Each call flips stateStrangers, so two calls in a row leave the group as it was.
        /// </summary>
        public void OnRefreshStrangerList()
        {
            stateStrangers = !stateStrangers;
            if( stateStrangers )
            {
                for( int index = 0 ; index < mNonPersistenLogicMember.mFriendItems.Count ; index++ )
                {
                    if( mNonPersistenLogicMember.mFriendItems[ index ].mType == FriendType.Stranger )
                    {
                        mNonPersistenLogicMember.mFriendItems[ index ].mFriendItem.SetActive( true );
                    }
                }
            }
            else
            {
                for( int index = 0 ; index < mNonPersistenLogicMember.mFriendItems.Count ; index++ )
                {
                    if( mNonPersistenLogicMember.mFriendItems[ index ].mType == FriendType.Stranger )
                    {
                        mNonPersistenLogicMember.mFriendItems[ index ].mFriendItem.SetActive( false );
                    }
                }
            }
            mNonPersistenLogicMember.mStrangersTable.repositionNow = true;
            mUI2DBase.GameObject.transform.FindChild( FriendAllList ).GetComponent<UITable>().repositionNow = true;
        }

        /// <summary>
        /// Prefab name passed to Create2DUI. The strings that follow are child paths relative to
        /// that prefab's root.
        /// </summary>
        private string FriendBaseUI = "FriendSystem";
        private string DiBan = "Diban";
        private string guanBiAnNiu = "GuanBiButton";

        /// <summary>
        /// Tab buttons and their hint nodes; the hint nodes are registered with red points in Open.
        /// </summary>
        private string FriendToggle = "BiaoQian/tabFriend";
        private string BlackListToggle = "BiaoQian/tabBlackList";
        private string JieJiaoToggle = "BiaoQian/tabLastTime";
        private string FriendRequsetTiShi = "BiaoQian/tabLastTime/TiShi";
        private string FriendNewMsgTiShi = "BiaoQian/tabFriend/TiShi";

        /// <summary>
        /// Outer table that stacks the three groups. The group headers, hint nodes, count labels
        /// and item tables sit under it.
        /// </summary>
        private string FriendAllList = "bgFriend/BiaoQianScroll/Table";
        private string friendList = "bgFriend/BiaoQianScroll/Table/FriendList";
        private string friendMsgTishi = "bgFriend/BiaoQianScroll/Table/FriendList/TiShi";
        private string LastPlayerList = "bgFriend/BiaoQianScroll/Table/LastPlayerList";
        private string LastConvList = "bgFriend/BiaoQianScroll/Table/LastConvList";
        private string strangerMsgTiShi = "bgFriend/BiaoQianScroll/Table/LastConvList/TiShi";

        private string friendCount = "bgFriend/BiaoQianScroll/Table/FriendList/PlayerCount";
        private string LastPlayerCount = "bgFriend/BiaoQianScroll/Table/LastPlayerList/PlayerCount";
        private string LastConvCount = "bgFriend/BiaoQianScroll/Table/LastConvList/PlayerCount";

        private string FriendTable = "bgFriend/BiaoQianScroll/Table/FriendList/PlayerTable";
        private string LastPlayerTable = "bgFriend/BiaoQianScroll/Table/LastPlayerList/PlayerTable";
        private string LastConvTable = "bgFriend/BiaoQianScroll/Table/LastConvList/PlayerTable";

        /// <summary>
        /// Paths inside the JieJiao page: its item table, the accept-all and reject-all buttons,
        /// the search button and the search input.
        /// </summary>
        private string JieJiaoTable = "bgJieJiao/AgreeScrollView/AgreeTable";
        private string JieJiaoAllAgree = "bgJieJiao/AllAgree";
        private string JieJiaoAllAgainst = "bgJieJiao/AllAgainst";
        private string JieJiaoSearch = "bgJieJiao/ChaZhao";
        private string JieJiaoSearchContent = "bgJieJiao/SearchBeiJing/Input";

        private string BlackListTable = "bgBlackList/BlackScrollView/BlacklistTable";
        private string BlackListAllDel = "bgBlackList/AllDelete";

        /// <summary>
        /// Chat pane: its table and scroll view, the input box, the send button, the not-selected
        /// label and the record controls.
        /// </summary>
        private string FriendChatTable = "bgFriend/PlayerChatPanle/ChatTable";
        private string FriendChatScroll = "bgFriend/PlayerChatPanle";
        private string ChatInputBeijing = "bgFriend/ChatInput/bgShuRuKuang";
            private string WeiXuanZhongState = "bgFriend/WeiXuanZhongLabel";
        private string ChatInput = "bgFriend/ChatInput/bgShuRuKuang/labelShuRuKuang";
        private string ChatSendbtn = "bgFriend/ChatInput/btnFaSong";
        private string ChatInputNode = "bgFriend/ChatInput";
        private string butLuyin = "bgFriend/LuYin/butLuyin";
        private string yuYinQuxiao = "bgFriend/PlayerChatPanle/QuXiao";
        private string btnYuyinNode = "bgFriend/LuYin";

        /// <summary>
        /// Popup prefab name. The Pop and button paths after it are relative to the popup's root.
        /// </summary>
        private string FriendClickPopUI = "FriendTouXiangXuanZe";
        private string PopBeiJing = "beiJing";
        private string PopTouXiang = "touXiangXuanXiang/bghead/imgHead";
        private string PopName = "touXiangXuanXiang/nameLabel";
        private string PopLevel = "touXiangXuanXiang/bgLevel/Label";
        private string PopGonghuiName = "touXiangXuanXiang/gongHuiLabel";
        private string PopNoneGonghui = "touXiangXuanXiang/weiJiaRuGongHui";
        private string PopPlayerID = "touXiangXuanXiang/PlayerID/ID";
        private string PopFightValueName = "touXiangXuanXiang/FightValue/label";
        private string InvateJion = "touXiangXuanXiang/btnInvite";
        private string BlackListset = "touXiangXuanXiang/btnBlackList";
        private string QieCuo = "touXiangXuanXiang/btnQieCuo";
        private string PlayerInfo = "touXiangXuanXiang/btnInfo";
        private string DeleteFriend = "touXiangXuanXiang/btnDelete";
        private string TianJia = "touXiangXuanXiang/btnTianJia";

	    /// <summary>
	    /// Emote button path from the panel root. biaoQingTable and biaoQingBeiJing are looked up
	    /// under that button.
	    /// </summary>
	    private string btnBiaoQing = "bgFriend/BiaoQing";
	    private string biaoQingTable = "Panel/BeiJing/BiaoQingTable";
	    private string biaoQingBeiJing = "Panel/BeiJing";

        /// <summary>
        /// Scratch holder. The accept-all and reject-all loops copy its fields into a new
        /// MsgCheckReqList for each send. is_all is not assigned anywhere in this class.
        /// </summary>
        private MsgCheckReqList addFriendChoice = new MsgCheckReqList();

        /// <summary>
        /// Target used for the black-list check and the echoed targetGUID. OnClickSendWhisper and
        /// OnClickSendBiaoQing set its guid from strGuid; SendYYMsg reads the value they stored
        /// last.
        /// </summary>
        private FriendChatPorp mWhisperTargetProp = new FriendChatPorp();

        /// <summary>
        /// Per-partner chat history. Sent messages are filed under the target guid and received
        /// ones under the sender guid. RefreshChatTabel replays one entry into the chat table, and
        /// Close hands the whole dictionary to FriendChatCacheManager.
        /// </summary>
        private Dictionary <uint, List<ChatContentProp>> playerChatDict = new Dictionary <uint, List<ChatContentProp>>();
        public List <ChatContentProp> playerChatList = new List<ChatContentProp>();

        /// <summary>
        /// Guid of the player whose popup was opened last. ShowFriendInfoPopPanel sets it, and the
        /// popup buttons send it. It is static, so it is shared by every instance.
        /// </summary>
        private static MsgInt mMsgIntGuid = new MsgInt();
        /// <summary>
        /// Copied from ChatSystem in Open. Only whisperCD is read from it.
        /// </summary>
        private static ChatConfig mChatConfig = null;
        /// <summary>
        /// Prompt texts fetched from the Code.txt string table once, when the type is initialized.
        /// </summary>
        private static string tooShortChatTime = StrTable.getStr( 100454 , "Code.txt" );
        private static string noMoney = StrTable.getStr( 100455 , "Code.txt" );
        private static string needWhisperTarget = StrTable.getStr( 100456 , "Code.txt" );
        private static string blackListCheck = StrTable.getStr( 100527 , "Code.txt" );
        private static string needJoinGuildChat = StrTable.getStr( 100457 , "Code.txt" );
        private static string yuYinSendLose = StrTable.getStr( 100458 , "Code.txt" );

        /// <summary>
        /// Per-open state of the panel: cached tables, labels and popups plus the item lists built
        /// from them. Close clears the lists and nulls the popup, but the same holder object lives
        /// until the next Init.
        /// </summary>
        public class NonPersistenLogicMember
        {
            public UILabel mWhisperInputLabel;
            public UILabel mSearchLabel;
            public UITable FriendListTable;
            public UITable mFriendChatTable;
            public UITable mBlackList;
            public UITable mJieJiaoTable;
            public UITable mFriendTable;
            public UITable mLastPlayerTable;
            public UITable mStrangersTable;
            public UI2DBase mFriendPopUI;
            /// <summary>
            /// Dialog handle supplied by the SAVE_THIS_TWOBUTTONWIND_HANDLE event and hidden when
            /// QIECUO_IS_READY arrives.
            /// </summary>
            public UI2DBase mMsgBoxHandle;
            private MsgFriendInfo msgFriendInfo = new MsgFriendInfo();
            private MsgFriendInfo msgStrangers = new MsgFriendInfo();
            /// <summary>
            /// Mixes request items (isFindResult false) with search or recommendation items (true).
            /// Each handler removes only its own kind.
            /// </summary>
            public List<AddFriendItem> mAddFriendItems = new List<AddFriendItem>();
            public List<BlackListPlayerItem> mBlackItems = new List<BlackListPlayerItem>();

            /// <summary>
            /// Friend, teammate and stranger items share this list and are told apart by mType.
            /// </summary>
            public List<FriendItem> mFriendItems = new List<FriendItem>();

            /// <summary>
            /// Rows currently in the chat table. RefreshChatTabel clears it and SetNowStopYuYin
            /// searches it by sound id.
            /// </summary>
            public List<PlayerChat> mPlayerChats = new List<PlayerChat>();

            /// <summary>
            /// Recommended players filled by UpdateFriend and turned into items by the
            /// EN_RECOMMEND_FRIEND case.
            /// </summary>
            public List<MsgFriendInfo> mNewFriend = new List<MsgFriendInfo>();

            
            public void Destory()
            {
            }
        }
        private class PersistenLogicMember
        {
        }
        /// <summary>
        /// Static, so every instance shares it. It stays null until Init runs.
        /// </summary>
        public static NonPersistenLogicMember mNonPersistenLogicMember = null;
        #endregion

        /// <summary>
        /// Fills the popup from the given player and stores its guid for the popup buttons. A null
        /// player returns before anything is shown. The buttons are re-bound on every show. The
        /// guild label appears only when union_name is non-empty, otherwise the no-guild node does.
        /// Normal friends get the QieCuo button; other types get the add button.
        /// </summary>
        public void ShowFriendInfoPopPanel( MsgFriendInfo msgFriendInfo , FriendType type )
        {
            if (null == msgFriendInfo)
            {
                return;
            }
            mNonPersistenLogicMember.mFriendPopUI.GameObject.SetActive( true );

            PlayerHeadImg pho = Player.GetHeadImg((uint)msgFriendInfo.res_id);
            mNonPersistenLogicMember.mFriendPopUI.GetComponent<UISprite>( mNonPersistenLogicMember.mFriendPopUI.GameObject.transform , PopTouXiang ).spriteName = pho.headImg;
            mNonPersistenLogicMember.mFriendPopUI.GetComponent<UILabel>( mNonPersistenLogicMember.mFriendPopUI.GameObject.transform , PopName ).text = msgFriendInfo.name;
            mNonPersistenLogicMember.mFriendPopUI.GetComponent<UILabel>( mNonPersistenLogicMember.mFriendPopUI.GameObject.transform , PopLevel ).text = msgFriendInfo.level.ToString();
            mNonPersistenLogicMember.mFriendPopUI.GetComponent<UILabel>( mNonPersistenLogicMember.mFriendPopUI.GameObject.transform , PopPlayerID ).text = msgFriendInfo.guid.ToString();
            mNonPersistenLogicMember.mFriendPopUI.GetComponent<UILabel>( mNonPersistenLogicMember.mFriendPopUI.GameObject.transform , PopFightValueName ).text = msgFriendInfo.fight_value.ToString();
            // Must be set before the user presses a popup button, because every button handler
            // reads this static guid.
            mMsgIntGuid.value = (int)msgFriendInfo.guid;

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind( this , CommonUtils.GetTransform( mNonPersistenLogicMember.mFriendPopUI.GameObject , PopBeiJing).gameObject , 1 , new UIEventListener.VoidDelegate[] { OnHidePopUI } , null , null , false );
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind( this , CommonUtils.GetTransform( mNonPersistenLogicMember.mFriendPopUI.GameObject , InvateJion).gameObject , 1 , new UIEventListener.VoidDelegate[] { OnInvateJion } , null , null , false );
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind( this , CommonUtils.GetTransform( mNonPersistenLogicMember.mFriendPopUI.GameObject , BlackListset).gameObject , 1 , new UIEventListener.VoidDelegate[] { SetBlackList } , null , null , false );
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind( this , CommonUtils.GetTransform( mNonPersistenLogicMember.mFriendPopUI.GameObject , QieCuo).gameObject , 1 , new UIEventListener.VoidDelegate[] { OnQieCuo } , null , null , false );
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind( this , CommonUtils.GetTransform( mNonPersistenLogicMember.mFriendPopUI.GameObject , TianJia).gameObject , 1 , new UIEventListener.VoidDelegate[] { OnClickFriendAddInPanel } , null , null , false );
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind( this , CommonUtils.GetTransform( mNonPersistenLogicMember.mFriendPopUI.GameObject , PlayerInfo).gameObject , 1 , new UIEventListener.VoidDelegate[] { OnPlayerInfo } , null , null , false );
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind( this , CommonUtils.GetTransform( mNonPersistenLogicMember.mFriendPopUI.GameObject , DeleteFriend).gameObject , 1 , new UIEventListener.VoidDelegate[] { OnDeleteFriend } , null , null , false );
            // Both guild nodes are hidden first, so exactly one is turned back on below.
            mNonPersistenLogicMember.mFriendPopUI.GameObject.transform.FindChild( PopNoneGonghui ).gameObject.SetActive( false );
            mNonPersistenLogicMember.mFriendPopUI.GameObject.transform.FindChild( PopGonghuiName ).gameObject.SetActive( false );
            if( "" == msgFriendInfo.union_name )
            {
                mNonPersistenLogicMember.mFriendPopUI.GameObject.transform.FindChild( PopNoneGonghui ).gameObject.SetActive( true );
            }
            else
            {
                mNonPersistenLogicMember.mFriendPopUI.GameObject.transform.FindChild( PopGonghuiName ).gameObject.SetActive( true );
                mNonPersistenLogicMember.mFriendPopUI.GameObject.transform.FindChild( PopGonghuiName ).GetComponent<UILabel>().text = msgFriendInfo.union_name;
            }
            // QieCuo and the add button are mutually exclusive: Normal shows QieCuo, every other
            // type shows add.
            if( type == FriendType.Normal )
            {
                mNonPersistenLogicMember.mFriendPopUI.GameObject.transform.FindChild( QieCuo ).gameObject.SetActive( true );
                mNonPersistenLogicMember.mFriendPopUI.GameObject.transform.FindChild( TianJia ).gameObject.SetActive( false );
            }
            else
            {
                mNonPersistenLogicMember.mFriendPopUI.GameObject.transform.FindChild( QieCuo ).gameObject.SetActive( false );
                mNonPersistenLogicMember.mFriendPopUI.GameObject.transform.FindChild( TianJia ).gameObject.SetActive( true );
            }
        }
        /// <summary>
        /// Bound to the popup background, so clicking outside the buttons hides the popup.
        /// </summary>
        public void OnHidePopUI( GameObject go )
        {
            mNonPersistenLogicMember.mFriendPopUI.GameObject.SetActive( false );
        }

        /// <summary>
        /// 邀请加入工会
        /// </summary>
        /// <param name="go"></param>
        public void OnInvateJion( GameObject go )
        {
            // Three outcomes: no guild shows a prompt, a guild member who is neither leader nor
            // co-leader sees a different prompt, and otherwise the invite is sent for mMsgIntGuid.
            // The popup closes in all three.
            if(! PlayState.mainPlayer.Attribute.mHaveUnion)
            {
                Event ev = Singleton<EventManager>.GetSingleton().CreateEvent( EEventName.EN_SHORTPROMPT_SHOW_MSG );
                ev.AddParam( "MSG" , StrTable.getStr(100450, "Code.txt") );
                Singleton<EventManager>.GetSingleton().PostEvent(ev);
            }
            else if( PlayState.mainPlayer.Attribute.mEUnionJob != EUnionJob.EUJ_Leader && PlayState.mainPlayer.Attribute.mEUnionJob != EUnionJob.EUJ_CoLeader )
            {
                Event ev = Singleton<EventManager>.GetSingleton().CreateEvent( EEventName.EN_SHORTPROMPT_SHOW_MSG );
                ev.AddParam( "MSG" , StrTable.getStr( 100451 , "Code.txt" ) );
                Singleton<EventManager>.GetSingleton().PostEvent( ev );
            }
            else
            {
                MsgInt req = new MsgInt();
                req.value = FriendSystem.mMsgIntGuid.value;
                Singleton<NetworkManager>.GetSingleton().Send( NET_MSG_C2S.NET_C2SMsgInviterJionUnion , req , ENetSession.ENS_C2S );
            }
            mNonPersistenLogicMember.mFriendPopUI.GameObject.SetActive( false );
        }

        /// <summary>
        /// 设置黑名单
        /// </summary>
        /// <param name="go"></param>
        public void SetBlackList( GameObject go )
        {
            // Sends the block request, then removes the player from the cached friends list by
            // comparing the guid as a long.
            MsgInt req = new MsgInt();
            req.value = FriendSystem.mMsgIntGuid.value;
            Singleton<NetworkManager>.GetSingleton().Send( NET_MSG_C2S.NET_C2SMsgAddBlackList , req , ENetSession.ENS_C2S );
            mNonPersistenLogicMember.mFriendPopUI.GameObject.SetActive( false );
            // Both tables are marked for relayout. The friend items themselves are rebuilt only by
            // a later friend-list event.
            mUI2DBase.GameObject.transform.FindChild( FriendTable ).GetComponent<UITable>().repositionNow = true;
            mUI2DBase.GameObject.transform.FindChild( FriendAllList ).GetComponent<UITable>().repositionNow = true;
            for( int index = 0 ; index < PlayState.mainPlayer.Attribute.mFriendData.friends.Count ; index++ )
            {
                if( (long)PlayState.mainPlayer.Attribute.mFriendData.friends[ index ].guid == FriendSystem.mMsgIntGuid.value )
                {
                    PlayState.mainPlayer.Attribute.mFriendData.friends.Remove( PlayState.mainPlayer.Attribute.mFriendData.friends[ index ] );
                }
            }

            // Counters now reflect the shortened cached friends list.
            UpdateListPlayerCount();
        }

        /// <summary>
        /// 邀请切磋
        /// </summary>
        /// <param name="go"></param>
        public void OnQieCuo( GameObject go )
        {
            // Sends a QieCuo request for the popup's player and hides the popup.
            MsgInt req = new MsgInt();
            req.value = FriendSystem.mMsgIntGuid.value;
            Singleton<NetworkManager>.GetSingleton().Send( NET_MSG_C2S.NET_C2SMsgReqQieCuo , req , ENetSession.ENS_C2S );
            mNonPersistenLogicMember.mFriendPopUI.GameObject.SetActive( false );
        }

        /// <summary>
        /// 玩家信息
        /// </summary>
        /// <param name="go"></param>
        public void OnPlayerInfo( GameObject go )
        {
            // The popup is hidden first, then the info request is sent for the stored guid.
            MsgInt req = new MsgInt();
            req.value = FriendSystem.mMsgIntGuid.value;
            mNonPersistenLogicMember.mFriendPopUI.GameObject.SetActive( false );
            Singleton<NetworkManager>.GetSingleton().Send( NET_MSG_C2S.NET_C2SMsgGetFriendInfo , req , ENetSession.ENS_C2S );
        }

        /// <summary>
        /// 删除好友
        /// </summary>
        /// <param name="go"></param>
        public void OnDeleteFriend( GameObject go )
        {
            // Only sends the delete request. DeleteFriendInList is the method that removes the
            // entry locally and rebuilds the list.
            MsgInt req = new MsgInt();
            req.value = FriendSystem.mMsgIntGuid.value;
            Singleton<NetworkManager>.GetSingleton().Send( NET_MSG_C2S.NET_C2SMsgDelFriend , req , ENetSession.ENS_C2S );
            mNonPersistenLogicMember.mFriendPopUI.GameObject.SetActive( false );
        }

        /// <summary>
        /// 搜索玩家好友
        /// </summary>
        private static float fSearchCD = 5f;
        /// <summary>
        /// Time.fixedTime of the last sent search, paired with the 5-second fSearchCD. Because it
        /// starts at 0, a search in the first 5 seconds of fixedTime is also rejected.
        /// </summary>
        private static float fLastSearchTime = 0f;
        /// <summary>
        /// Ignores empty input, input made only of spaces, and input equal to one string-table
        /// entry. Enforces the cooldown, clears older result items and sends the search. Example:
        /// last search at 10.0, a click at 13.0 is refused since 13 &lt; 15, and a click at 15.0
        /// goes through. The sent value is the label text as typed, spaces included.
        /// </summary>
        public void OnClickSearch( GameObject go )
        {
            string searchContent = mNonPersistenLogicMember.mSearchLabel.text;
            searchContent = searchContent.Replace( " " , "" );
            if( "" == searchContent || StrTable.getStr( 100529, "Code.txt" ) == searchContent )
            {
                return;
            }
            // A refused search shows a prompt and does not move fLastSearchTime.
            if( Time.fixedTime < fLastSearchTime + fSearchCD )
            {
                Event ev = Singleton<EventManager>.GetSingleton().CreateEvent( EEventName.EN_SHORTPROMPT_SHOW_MSG );
                ev.AddParam( "MSG" , StrTable.getStr( 100530 , "Code.txt" ) );
                Singleton<EventManager>.GetSingleton().PostEvent( ev );
                return;
            }
            MsgStr info = new MsgStr();
            CleanAddFriendTableSize( mNonPersistenLogicMember.mAddFriendItems );
            info.value = mNonPersistenLogicMember.mSearchLabel.text;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgFindFriend, info, ENetSession.ENS_C2S );
            // The timestamp is updated only after a search is actually sent.
            fLastSearchTime = Time.fixedTime;
        }

        /// <summary>
        /// 切磋和详细信息拍照界面的添加好友
        /// </summary>
        /// <param name="go"></param>
        public void OnClickFriendAddInPanel( GameObject go )
        {
            // The add button and the ID label share the parent touXiangXuanXiang, so "PlayerID/ID"
            // reaches the PopPlayerID label that ShowFriendInfoPopPanel filled with the guid. A
            // guid of 0 is dropped by OnAddFriend.
            int guid = 0;
            string idStr = "";
            idStr = (go.transform.parent.FindChild( "PlayerID/ID" ).GetComponent<UILabel>().text );
            guid = idStr != null?int.Parse(idStr):0;
            OnAddFriend( guid );
            mNonPersistenLogicMember.mFriendPopUI.GameObject.SetActive( false );
        }

        /// <summary>
        /// 发送添加好友
        /// </summary>
        /// <param name="senderID"></param>
        public void OnAddFriend( int senderID )
        {
            // Zero is treated as no player, and nothing is sent.
            if( 0 == senderID )
            {
                return;
            }
            MsgInt req = new MsgInt();
            req.value = senderID;
            Singleton<NetworkManager>.GetSingleton().Send( NET_MSG_C2S.NET_C2SMsgReqAddFriend , req , ENetSession.ENS_C2S );
        }

        /// <summary>
        /// 同意好友申请
        /// </summary>
        /// <param name="go"></param>
        public void OnAgreeAllAddFriend( GameObject go )
        {
            // is_agree is set before the empty check. With no cached requests nothing else
            // happens. Otherwise one MsgCheckReqList is sent per entry in mAddFriendItems, with
            // that entry's guid. Each widget is destroyed, the cached requests are cleared, result
            // items are removed from the list, and the request and friend red points plus
            // EN_FRIEND_MSG_UPDATE are refreshed.
            addFriendChoice.is_agree = true;
            if( 0 == PlayState.mainPlayer.Attribute.mFriendData.reqs.Count )
            {
                return;
            }
            for( int index = 0 ; index < mNonPersistenLogicMember.mAddFriendItems.Count ; index++ )
            {
                addFriendChoice.guid = mNonPersistenLogicMember.mAddFriendItems[ index ].addFriendProp.guid;

                // A new message object is made per entry, filled from the shared addFriendChoice.
                MsgCheckReqList info = new MsgCheckReqList();
                info.guid = addFriendChoice.guid;
                info.is_agree = addFriendChoice.is_agree;
                info.is_all = addFriendChoice.is_all;
                Singleton<NetworkManager>.GetSingleton().Send( NET_MSG_C2S.NET_C2SMsgFriendCheckReqList , info , ENetSession.ENS_C2S );
                mNonPersistenLogicMember.mAddFriendItems[ index ].DestroySelf();
            }
            PlayState.mainPlayer.Attribute.mFriendData.reqs.Clear();
            CleanAddFriendTableSize( mNonPersistenLogicMember.mAddFriendItems );
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<FriendRequsetRedPoint>().ChangeState( EEventName.EN_NONE );
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<FriendRedPoint>().ChangeState( EEventName.EN_NONE );
            Event ev = Singleton<EventManager>.GetSingleton().CreateEvent( EEventName.EN_FRIEND_MSG_UPDATE );
            Singleton<EventManager>.GetSingleton().PostEvent(ev);
        }

        /// <summary>
        /// 拒绝好友申请
        /// </summary>
        /// <param name="go"></param>
        public void OnAgainstAllAddFriend( GameObject go )
        {
            // Same flow as OnAgreeAllAddFriend, but every entry is answered with is_agree false.
            addFriendChoice.is_agree = false;
            if( 0 == PlayState.mainPlayer.Attribute.mFriendData.reqs.Count )
            {
                return;
            }
            for( int index = 0 ; index < mNonPersistenLogicMember.mAddFriendItems.Count ; index++ )
            {
                addFriendChoice.guid = mNonPersistenLogicMember.mAddFriendItems[ index ].addFriendProp.guid;

                MsgCheckReqList info = new MsgCheckReqList();
                info.guid = addFriendChoice.guid;
                info.is_agree = addFriendChoice.is_agree;
                info.is_all = addFriendChoice.is_all;
                Singleton<NetworkManager>.GetSingleton().Send( NET_MSG_C2S.NET_C2SMsgFriendCheckReqList , info , ENetSession.ENS_C2S );
                mNonPersistenLogicMember.mAddFriendItems[ index ].DestroySelf();
            }
            PlayState.mainPlayer.Attribute.mFriendData.reqs.Clear();
            CleanAddFriendTableSize( mNonPersistenLogicMember.mAddFriendItems );
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<FriendRequsetRedPoint>().ChangeState( EEventName.EN_NONE );
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<FriendRedPoint>().ChangeState( EEventName.EN_NONE );
            Event ev = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_FRIEND_MSG_UPDATE);
            Singleton<EventManager>.GetSingleton().PostEvent(ev);
        }

        /// <summary>
        /// 清除查找结果项
        /// </summary>
        /// <param name="table"></param>
        private void CleanAddFriendTableSize( List<AddFriendItem> table )
        {
            // Removes and destroys only result items (isFindResult true) and keeps request items.
            // A null list returns at once. After RemoveAt, index is decremented so the element
            // that shifts into the freed slot is checked; example [result A, request B] removes A
            // and then checks B at index 0.
            if( null == table )
            {
                return;
            }
            for( int index = 0 ; index < table.Count ; index++ )
            {
                if( table[ index ].isFindResult )
                {
                    table[ index ].DestroySelf();
                    table.RemoveAt( index );
                    index--;
                }
            }
        }

        /// <summary>
        /// 清空黑名单
        /// </summary>
        /// <param name="go"></param>
        private void OnDeleteAllBlack( GameObject go )
        {
            // One request with is_all true. The local black list changes only through
            // DeleteBlackFriend or a later black-list event.
            MsgDelBlackList info = new MsgDelBlackList();
            info.is_all = true;
            Singleton<NetworkManager>.GetSingleton().Send( NET_MSG_C2S.NET_C2SMsgDelBlackList , info , ENetSession.ENS_C2S );
        }

        /// <summary>
        /// 删除好友列表中的玩家
        /// </summary>
        /// <param name="msg"></param>
        public void DeleteFriendInList( MsgInt msg )
        {
            // Removes cached friends whose guid matches msg.value as a long. It then posts the
            // friend-list event tagged "delete" with the new count, and that event rebuilds the
            // Normal items.
            for( int index = 0 ; index < PlayState.mainPlayer.Attribute.mFriendData.friends.Count ; index++ )
            {
                if( msg.value == (long)PlayState.mainPlayer.Attribute.mFriendData.friends[ index ].guid )
                {
                    PlayState.mainPlayer.Attribute.mFriendData.friends.Remove( PlayState.mainPlayer.Attribute.mFriendData.friends[ index ] );
                }
            }
            Event friendListEvent = Singleton<EventManager>.GetSingleton().CreateEvent( EEventName.EN_NET_S2CMsgFriendList );
            friendListEvent.AddParam( "info" , "delete    " + PlayState.mainPlayer.Attribute.mFriendData.friends.Count );
            Singleton<EventManager>.GetSingleton().PostEvent( friendListEvent );
        }

        /// <summary>
        /// 删除黑名单中的玩家
        /// </summary>
        /// <param name="msg"></param>
        public void DeleteBlackFriend( MsgInt msg )
        {
            // Same removal for the cached black list, followed by the event that rebuilds every
            // black-list item.
            for( int index = 0 ; index < PlayState.mainPlayer.Attribute.mFriendData.black_list.Count ; index++ )
            {
                if( msg.value == (long)PlayState.mainPlayer.Attribute.mFriendData.black_list[ index ].guid )
                {
                    PlayState.mainPlayer.Attribute.mFriendData.black_list.Remove( PlayState.mainPlayer.Attribute.mFriendData.black_list[ index ] );
                }
            }
            Singleton<EventManager>.GetSingleton().PostEvent( Singleton<EventManager>.GetSingleton().CreateEvent( EEventName.EN_NET_S2CMsgBlackFriendAdd ) );
        }

        /// <summary>
        /// 删除最近组队的玩家
        /// </summary>
        /// <param name="msg"></param>
        public void DeleteLastPlayer( MsgInt msg )
        {
            // Same removal for cached teammates, followed by the event that rebuilds the
            // LastPlater items.
            for( int index = 0 ; index < PlayState.mainPlayer.Attribute.mFriendData.teamates.Count ; index++ )
            {
                if( msg.value == (long)PlayState.mainPlayer.Attribute.mFriendData.teamates[ index ].guid )
                {
                    PlayState.mainPlayer.Attribute.mFriendData.teamates.Remove( PlayState.mainPlayer.Attribute.mFriendData.teamates[ index ] );
                }
            }
            Singleton<EventManager>.GetSingleton().PostEvent( Singleton<EventManager>.GetSingleton().CreateEvent( EEventName.EN_NET_S2CMsgLastPlayerList ) );
        }

        /// <summary>
        /// 删除陌生人
        /// </summary>
        /// <param name="msg"></param>
        public void DeleteStranger( MsgInt msg )
        {
            // Same removal for cached strangers, followed by the event that rebuilds the Stranger
            // items.
            for( int index = 0 ; index < PlayState.mainPlayer.Attribute.mFriendData.strangers.Count ; index++ )
            {
                if( msg.value == (long)PlayState.mainPlayer.Attribute.mFriendData.strangers[ index ].guid )
                {
                    PlayState.mainPlayer.Attribute.mFriendData.strangers.Remove( PlayState.mainPlayer.Attribute.mFriendData.strangers[ index ] );
                }
            }
            Singleton<EventManager>.GetSingleton().PostEvent( Singleton<EventManager>.GetSingleton().CreateEvent( EEventName.EN_NET_S2CMsgStrangersList ) );
        }

        /// <summary>
        /// 发送按钮
        /// </summary>
        /// <param name="go"></param>
        public void OnClickSendWhisper( GameObject go )
        {
			// Order of checks: hide emotes, set the target, drop empty input, refuse a blocked
			// target, enforce the cooldown, filter words, and refuse when no partner is selected.
			// Only then is the message sent and echoed locally, by adding it to playerChatDict
			// under the target and appending an own-message row. The input is cleared and the time
			// stored last.
			HideBiaoQingTable();

            uint guid = 0;
            // "0" parses to 0, so the no-partner case still gets this far and is caught further
            // down.
            guid = uint.Parse(strGuid);
            mWhisperTargetProp.guid = guid;

            if( string.IsNullOrEmpty( mNonPersistenLogicMember.mWhisperInputLabel.text ) )
                return;

            if (PlayState.mainPlayer != null)
            {
                // Looks in the main player's mBlackList, comparing the guid as ulong. This list is
                // separate from mFriendData.black_list.
                MsgBlackFriendInfo blacklistFriend = PlayState.mainPlayer.Attribute.mBlackList.Find((MsgBlackFriendInfo m) => m.guid == (ulong)(mWhisperTargetProp != null ? mWhisperTargetProp.guid : 0));
                if (blacklistFriend != null)
                {
                    Event ev = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    ev.AddParam("MSG", (string.Format(blackListCheck, StrTable.getStr(100528,"Code.txt"))));
                    Singleton<EventManager>.GetSingleton().PostEvent(ev);

                    return;
                }
            }
            // Example: whisperCD 3 and last send at 20.0; a send at 22.5 is refused and one at
            // 23.0 passes. A never-sent state (0) skips the check.
            if(mLastWhisperChat != 0)
            {
                if (Time.fixedTime < (mLastWhisperChat + mChatConfig.whisperCD))
                {
                    Event ev = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    ev.AddParam("MSG", tooShortChatTime);
                    Singleton<EventManager>.GetSingleton().PostEvent(ev);

                    return;
                }
            }
            // The filtered text is written back into the label so that the sent text and the
            // echoed text match.
            mNonPersistenLogicMember.mWhisperInputLabel.text = CommonUtils.WordFilter( mNonPersistenLogicMember.mWhisperInputLabel.text);

            CCMsgChatToSvr msgChatToSvr = new CCMsgChatToSvr();
            msgChatToSvr.type = EChatType.ECT_SINGLE;

            msgChatToSvr.Text = mNonPersistenLogicMember.mWhisperInputLabel.text;
            
            msgChatToSvr.TargetGuid = strGuid != "0" ? int.Parse(strGuid) : 0;
            // With no partner the typed text is discarded and nothing is sent or echoed.
            if ("0"==strGuid)
            {
                mNonPersistenLogicMember.mWhisperInputLabel.text = "";
                return;
            }
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgChatToSvr, msgChatToSvr, ENetSession.ENS_C2S);

            ChatContentProp chatProp = new ChatContentProp();        
            chatProp.Name = PlayState.mainPlayer.Attribute.mName;
            chatProp.ResID = PlayState.mainPlayer.ResId;
            chatProp.Type = EChatType.ECT_SINGLE;
            chatProp.Content = mNonPersistenLogicMember.mWhisperInputLabel.text;
            chatProp.targetGUID = (uint)(mWhisperTargetProp != null ? mWhisperTargetProp.guid : 0);
            chatProp.senderGUID = (uint)PlayState.mainPlayer.Attribute.mGuid;

            // This one-item list becomes the history only when the target has no entry yet;
            // otherwise chatProp is appended to the existing list.
            List<ChatContentProp> chats = new List <ChatContentProp>();
            chats.Add(chatProp);

            guid = 0;
            if (strGuid != "0")
            {
                guid = uint.Parse(strGuid);
                if (!playerChatDict.ContainsKey(guid))
                {
                    playerChatDict.Add(guid, chats);
                }
                else
                {
                    playerChatDict[guid].Add(chatProp);
                }
            } 

            // true marks the row as the player's own message, as RefreshChatTabel does for entries
            // whose sender is the main player.
            mNonPersistenLogicMember.mPlayerChats.Add( new PlayerChat( mNonPersistenLogicMember.mFriendChatTable , chatProp , true ) );
            mUI2DBase.GameObject.transform.FindChild( FriendChatScroll ).GetComponent<UIScrollView>().ResetPosition();
            mNonPersistenLogicMember.mWhisperInputLabel.text = "";
            mUI2DBase.GameObject.transform.FindChild(ChatInputBeijing).GetComponent<UIInput>().value = "";

            // Only a message that was actually sent starts the cooldown.
            mLastWhisperChat = Time.fixedTime;
        }

		/// <summary>
		/// 点击发送表情
		/// </summary>
		/// <param name="biaoqing"></param>
		public void OnClickSendBiaoQing( string biaoqing )
		{
			// Same checks and echo as OnClickSendWhisper, but the content is the given emote
			// string instead of the typed text, there is no empty-input check, and the typed input
			// is left in place after a successful send.
			HideBiaoQingTable();

			uint guid = 0;
			guid = uint.Parse(strGuid);
			mWhisperTargetProp.guid = guid;

			if( PlayState.mainPlayer != null )
			{
				MsgBlackFriendInfo blacklistFriend = PlayState.mainPlayer.Attribute.mBlackList.Find((MsgBlackFriendInfo m) => m.guid == (ulong)(mWhisperTargetProp != null ? mWhisperTargetProp.guid : 0));
				if (blacklistFriend != null)
				{
					Event ev = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
					ev.AddParam("MSG", (string.Format(blackListCheck, StrTable.getStr(100528,"Code.txt"))));
					Singleton<EventManager>.GetSingleton().PostEvent(ev);

					return;
				}
			}
			if(mLastWhisperChat != 0)
			{
				if (Time.fixedTime < (mLastWhisperChat + mChatConfig.whisperCD))
				{
					Event ev = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
					ev.AddParam("MSG", tooShortChatTime);
					Singleton<EventManager>.GetSingleton().PostEvent(ev);

					return;
				}
			}
			mNonPersistenLogicMember.mWhisperInputLabel.text = CommonUtils.WordFilter( mNonPersistenLogicMember.mWhisperInputLabel.text);

			CCMsgChatToSvr msgChatToSvr = new CCMsgChatToSvr();
			msgChatToSvr.type = EChatType.ECT_SINGLE;

			// The emote string is sent as the chat text, in place of the input label.
			msgChatToSvr.Text = biaoqing;

			msgChatToSvr.TargetGuid = strGuid != "0" ? int.Parse(strGuid) : 0;
			if ("0"==strGuid)
			{
				mNonPersistenLogicMember.mWhisperInputLabel.text = "";
				return;
			}
			Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgChatToSvr, msgChatToSvr, ENetSession.ENS_C2S);

			ChatContentProp chatProp = new ChatContentProp();        
			chatProp.Name = PlayState.mainPlayer.Attribute.mName;
			chatProp.ResID = PlayState.mainPlayer.ResId;
			chatProp.Content = biaoqing;
			chatProp.targetGUID = (uint)(mWhisperTargetProp != null ? mWhisperTargetProp.guid : 0);
			chatProp.senderGUID = (uint)PlayState.mainPlayer.Attribute.mGuid;

			List<ChatContentProp> chats = new List <ChatContentProp>();
			chats.Add(chatProp);

			guid = 0;
			if (strGuid != "0")
			{
				guid = uint.Parse(strGuid);
				if (!playerChatDict.ContainsKey(guid))
				{
					playerChatDict.Add(guid, chats);
				}
				else
				{
					playerChatDict[guid].Add(chatProp);
				}
			} 

			mNonPersistenLogicMember.mPlayerChats.Add( new PlayerChat( mNonPersistenLogicMember.mFriendChatTable , chatProp , true ) );
			mUI2DBase.GameObject.transform.FindChild( FriendChatScroll ).GetComponent<UIScrollView>().ResetPosition();

			// Emote sends share the whisper cooldown timestamp with text and sound.
			mLastWhisperChat = Time.fixedTime;
		}

        /// <summary>
        /// 更新聊天
        /// </summary>
        /// <param name="chatProp"></param>
        public void UpdateFriendChat( ChatContentProp chatProp )
        {
            // Handles an incoming whisper. It files the message in FriendItem.listNotReadGuid
            // under the sender, refreshes four red points and posts EN_FRIEND_MSG_UPDATE. For
            // senders other than 0 and 1 it adds the message to playerChatDict and sends an
            // add-stranger request. It then either appends a row, when the sender is the open
            // partner, or lights that friend's red point.
            if (chatProp == null)
            {
                return;
            }

            MsgInt addStrangerInfo = new MsgInt() ;

            List<ChatContentProp> chats = new List <ChatContentProp>();

            // Appends to the sender's unread list if one exists; otherwise creates a new list for
            // that sender.
            if (FriendItem.listNotReadGuid.TryGetValue(chatProp.senderGUID, out chats))
            {
                FriendItem.listNotReadGuid[chatProp.senderGUID].Add(chatProp);
            }
            else
            {
                List<ChatContentProp> newChats = new List <ChatContentProp>();
                newChats.Add(chatProp);
                FriendItem.listNotReadGuid.Add(chatProp.senderGUID, newChats);
            }


            
                // These red-point calls and the update event run for every incoming message,
                // whoever sent it.
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<FriendMsgRedPoint>().ChangeState(EEventName.EN_NONE);
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<FriendRedPoint>().ChangeState(EEventName.EN_NONE);
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<FriendTableRedPoint>().ChangeState(EEventName.EN_NONE);
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<StrangerMsgRedPoint>().ChangeState(EEventName.EN_NONE);
                Event ev = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_FRIEND_MSG_UPDATE);
                Singleton<EventManager>.GetSingleton().PostEvent(ev);
           


            List <ChatContentProp> mChatChatList = new List<ChatContentProp>();
            mChatChatList.Add(chatProp);
            // Sender guids 0 and 1 are kept out of the history and get no add-stranger request.
            if (chatProp.senderGUID != 0 && chatProp.senderGUID!= 1)
            {
                if (!playerChatDict.ContainsKey(chatProp.senderGUID))
                {
                    playerChatDict.Add(chatProp.senderGUID, mChatChatList);
                }
                else
                {
                    playerChatDict[chatProp.senderGUID].Add(chatProp);
                }
                // The sender guid is cast to int for the MsgInt request.
                addStrangerInfo.value = (int)chatProp.senderGUID;

                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgAddStranger, addStrangerInfo, ENetSession.ENS_C2S);
            }

            // strGuid "0" leaves guid at 0, so no sender can match the open partner in that case.
            uint guid = 0;
            if( strGuid != "0" )
            {
                guid = uint.Parse( strGuid );
            }

            // Rows and red points are touched only after initFriendUI has cached the chat table.
            if( mNonPersistenLogicMember.mFriendChatTable != null )
            {
                if( chatProp.senderGUID == guid )
                {
                    mNonPersistenLogicMember.mPlayerChats.Add(new PlayerChat(mNonPersistenLogicMember.mFriendChatTable, chatProp, false));
                    mUI2DBase.GameObject.transform.FindChild(FriendChatScroll).GetComponent<UIScrollView>().ResetPosition();
                }
                else
                {
                    // If the sender is not the open partner, only the first friend item with the
                    // sender's guid gets its message red point.
                    for (int i = 0; i < mNonPersistenLogicMember.mFriendItems.Count; i++)
                    {
                        if (chatProp.senderGUID == mNonPersistenLogicMember.mFriendItems[i].msgFriendInfo.guid)
                        {
                            mNonPersistenLogicMember.mFriendItems[i].SetFriendMsgRedPoint(true);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 刷新聊天面板
        /// </summary>
        public void RefreshChatTabel( string guid )
        {
            // Selects a chat partner. An empty guid returns early; otherwise the input controls
            // are shown, existing rows are cleared, strGuid is stored, and the rows are rebuilt
            // from playerChatDict. A row is marked as own when its sender equals the main player's
            // guid. A partner with no history gets an empty table.
            if ("" == guid)
                return;
            SetInputContextState(true);
            mNonPersistenLogicMember.mPlayerChats.Clear();
            // Called as a static method on PlayerChat, so it works on rows without going through
            // mPlayerChats, which was cleared just above.
            PlayerChat.DestroySelf();
            strGuid = guid;

            uint id = uint.Parse(strGuid);

            if( playerChatDict.ContainsKey( id ) )
            {
                for (int chatIndex = 0; chatIndex < playerChatDict[id].Count; ++chatIndex)
                {
                    if (playerChatDict[id][chatIndex].senderGUID != (uint)PlayState.mainPlayer.Attribute.mGuid)
                    {
                        mNonPersistenLogicMember.mPlayerChats.Add( new PlayerChat( mNonPersistenLogicMember.mFriendChatTable , playerChatDict[ id ][ chatIndex ] , false ) );
                    }
                    else
                    {
                        mNonPersistenLogicMember.mPlayerChats.Add( new PlayerChat( mNonPersistenLogicMember.mFriendChatTable , playerChatDict[ id ][ chatIndex ] , true ) );
                    }
                }
            }
            // The scroll view is reset after rebuilding so the new rows are laid out from the
            // start position.
            mUI2DBase.GameObject.transform.FindChild( FriendChatScroll ).GetComponent<UIScrollView>().ResetPosition();
        }

        /// <summary>
        /// 重置黑名单滚动面板位置
        /// </summary>
        public void ResetPositionOfBlackList()
        {
            // Called from the black-list tab's onClick, set in initFriendUI.
            mNonPersistenLogicMember.mBlackList.repositionNow = true;
        }

        /// <summary>
        /// 重置结交滚动界面位置
        /// </summary>
        public void ResetPositionOfJieJiao()
        {
            // Called by Open and by the JieJiao tab's onClick.
            mNonPersistenLogicMember.mJieJiaoTable.repositionNow = true;
        }

        /// <summary>
        /// 初始化好友常用列表
        /// </summary>
        public void OnResetAllFriend()
        {
            // Turns off the UIToggle on every item in mFriendItems, whatever its type.
            for( int index = 0 ; index < mNonPersistenLogicMember.mFriendItems.Count ; index++ )
            {
                mNonPersistenLogicMember.mFriendItems[ index ].mFriendItem.GetComponent<UIToggle>().Set(false);
            }
        }

        /// <summary>
        /// true shows the send button, emote button, input and record nodes and hides the
        /// not-selected label; false does the reverse. It is called with false when the UI is built
        /// and with true once a partner is chosen.
        /// </summary>
        public void SetInputContextState( bool state )
        {
            mUI2DBase.GameObject.transform.FindChild( WeiXuanZhongState ).gameObject.SetActive( !state );
            mUI2DBase.GameObject.transform.FindChild( ChatSendbtn ).gameObject.SetActive( state );
            mUI2DBase.GameObject.transform.FindChild( btnBiaoQing ).gameObject.SetActive( state );
            mUI2DBase.GameObject.transform.FindChild( ChatInputNode ).gameObject.SetActive( state );
            mUI2DBase.GameObject.transform.FindChild( btnYuyinNode).gameObject.SetActive( state );

        }

        // Voice
       private void SendYYMsg(string id, int length)
       {
           if (mState != UIModulesState.open)
               return;

           Debug.Log("语音id：" + id + "长度:" + length);
           HideBiaoQingTable();

           if (PlayState.mainPlayer != null)
           {
               MsgBlackFriendInfo blacklistFriend = PlayState.mainPlayer.Attribute.mBlackList.Find((MsgBlackFriendInfo m) => m.guid == (ulong)(mWhisperTargetProp != null ? mWhisperTargetProp.guid : 0));
               if (blacklistFriend != null)
               {
                   Event ev = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                   ev.AddParam("MSG", (string.Format(blackListCheck, StrTable.getStr(100528, "Code.txt"))));
                   Singleton<EventManager>.GetSingleton().PostEvent(ev);

                   return;
               }
           }
           if (mLastWhisperChat != 0)
           {
               if (Time.fixedTime < (mLastWhisperChat + mChatConfig.whisperCD))
               {
                   Event ev = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                   ev.AddParam("MSG", tooShortChatTime);
                   Singleton<EventManager>.GetSingleton().PostEvent(ev);

                   return;
               }
           }

           CCMsgChatToSvr msgChatToSvr = new CCMsgChatToSvr();
           msgChatToSvr.type = EChatType.ECT_SINGLE;

           // SoundData carries the id string from the EN_SEND_YY event, and SoundLen its length
           // value.
           msgChatToSvr.SoundData = id;
           msgChatToSvr.SoundLen = length;
           msgChatToSvr.TargetGuid = strGuid != "0" ? int.Parse(strGuid) : 0;
           msgChatToSvr.Text = "";
           // With no partner selected, the voice is not sent and the input label is cleared.
           if ("0" == strGuid)
           {
               mNonPersistenLogicMember.mWhisperInputLabel.text = "";
               return;
           }
           Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgChatToSvr, msgChatToSvr, ENetSession.ENS_C2S);

           ChatContentProp chatProp = new ChatContentProp();
           chatProp.Name = PlayState.mainPlayer.Attribute.mName;
           chatProp.ResID = PlayState.mainPlayer.ResId;
           chatProp.Type = EChatType.ECT_SINGLE;
           chatProp.Content = "";
           chatProp.soundID = id;
           chatProp.soundLen = length;
           chatProp.targetGUID = (uint)(mWhisperTargetProp != null ? mWhisperTargetProp.guid : 0);
           chatProp.senderGUID = (uint)PlayState.mainPlayer.Attribute.mGuid;

           List<ChatContentProp> chats = new List<ChatContentProp>();
           chats.Add(chatProp);

           uint guid = 0;
           if (strGuid != "0")
           {
               guid = uint.Parse(strGuid);
               if (!playerChatDict.ContainsKey(guid))
               {
                   playerChatDict.Add(guid, chats);
               }
               else
               {
                   playerChatDict[guid].Add(chatProp);
               }
           }



           // The row is marked as own, and the input is cleared as in a text send.
           mNonPersistenLogicMember.mPlayerChats.Add(new PlayerChat(mNonPersistenLogicMember.mFriendChatTable, chatProp, true));
           mUI2DBase.GameObject.transform.FindChild(FriendChatScroll).GetComponent<UIScrollView>().ResetPosition();
           mNonPersistenLogicMember.mWhisperInputLabel.text = "";
           mUI2DBase.GameObject.transform.FindChild(ChatInputBeijing).GetComponent<UIInput>().value = "";

           mLastWhisperChat = Time.fixedTime;
          
       }

       /// <summary>
       /// Calls SetAnimation on every row whose soundID equals Id, so several rows sharing one id
       /// are all updated.
       /// </summary>
       private void SetNowStopYuYin(string Id)
       {
           foreach (PlayerChat soundIsReady in mNonPersistenLogicMember.mPlayerChats)
           {
               if (soundIsReady.mContentProp.soundID == Id)
               {
                   soundIsReady.SetAnimation(Id);
               }
           }

       }

       //biao qing table
	   private BiaoQingItem mBiaoQingItem = null;
	   /// <summary>
	   /// Record button; initFriendUI wires its onPress to OnSoundSendClick.
	   /// </summary>
	   GameObject mYuyin  = null;
	   
       /// <summary>
       /// Emote button found in initFriendUI. The emote background and table are looked up under
       /// it.
       /// </summary>
       private GameObject mBtnBiaoQing = null;
	   /// <summary>
	   /// Its active state is the emote panel's open or closed state.
	   /// </summary>
	   private UISprite mBeiJingBiaoQing = null;
       private UITable mTabBiaoQing = null;
	   /// <summary>
	   /// Toggles the emote panel on each click of the emote button.
	   /// </summary>
	   public void SetBiaoQingChoiceTable( GameObject go )
	   {
		   if( !mBeiJingBiaoQing.gameObject.activeSelf )
		   {
			   mBeiJingBiaoQing.gameObject.SetActive( true );
		   
		   }
		   else
		   {
			   mBeiJingBiaoQing.gameObject.SetActive( false );
		   }
	   }
	   /// <summary>
	   /// Clicking the input box closes the emote panel.
	   /// </summary>
	   private void OnClickInput( GameObject go )
	   {
		   HideBiaoQingTable();
	   }
	   /// <summary>
	   /// Closes the emote panel if it is open. Each send path calls it first.
	   /// </summary>
	   private void HideBiaoQingTable()
	   {
			if( mBeiJingBiaoQing.gameObject.activeSelf )
		   {
			   mBeiJingBiaoQing.gameObject.SetActive( false );
		   }
	   }

       /// <summary>
       /// Forwards the given message unchanged as an add-stranger request.
       /// </summary>
       public void AddStrangerChat(MsgInt msg)
       {
           Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgAddStranger, msg, ENetSession.ENS_C2S);
       }
    }
}
