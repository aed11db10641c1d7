/*
 * Drives the small chat strip and pop-up chat tips shown over game screens. Open builds or
 * re-shows the UI, and UpdateChatMini picks one of three background panels and anchors it for the
 * given screen type. OnEvent refills the strip with the two newest non-private messages on each
 * new-message event, and re-lays it out when a new screen is entered. PushOneChatContext queues
 * short tip strings, and Update shows them one per frame on two tip panels. The speaker and
 * microphone toggles forward to ChatSystem, but only while the static voice flag set by
 * SetRealtimeYuYinNode is on.
 */
using System;
using NetProto;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

namespace PridaTec
{
    /// <summary>
    /// Lifecycle is Init once, then any number of Open/Close pairs. Every child lookup below goes
    /// through the paths in the string fields, so renaming a node in the prefab means changing the
    /// matching field.
    /// </summary>
    public class ChatButtonAndTipsUI : BaseUI
    {

        private string mUIName = "ChatUI_Mini";
        private string mChatBtnName = "beijing";
        private string mChatBtnNameNew = "beijing1";
        private string mChatBtnNameNew2 = "beijing2";
        private string mChatTipNew = "TopMsgPanel1";
        private string mChatTipContextNew = "TopMsgPanel1/Sprite/Name";
        private string mChatTopBiaoQianNew = "TopMsgPanel1/Sprite/BiaoQian";
        private string mChatTopBiaoQianLabelNew = "TopMsgPanel1/Sprite/BiaoQian/Label";
        private string mChatTip = "TopMsgPanel";
        private string mChatTipContext = "TopMsgPanel/Sprite/Name";
        private string mChatTopBiaoQian = "TopMsgPanel/Sprite/BiaoQian";
        private string mChatTopBiaoQianLabel = "TopMsgPanel/Sprite/BiaoQian/Label";
        private string mChatContent = "TextContent";
        private string mPlayName = "PlayName";
        private string YuyinNode = "YuYinNode";
        private string TiShi = "YuYinNode/TiShi";
        private string pinDaoSprite = "PinDaoSprite";
        private string pinDaoLabel = "PinDaoSprite/PinDaoLabel";
        private GameObject mChatTipGo;
        private GameObject mChatTipGoNew;
        private string mVipNode = "VIP";
        /// <summary>
        /// Blank padding placed before the colon of a message line when the VIP label is shown for
        /// that sender.
        /// </summary>
        private string mVIPSpace = "          ";

        /// <summary>
        /// FIFO of ready-made tip strings. PushOneChatContext fills it, Update takes one entry per
        /// frame, and ChatOnClick and Close empty it.
        /// </summary>
        private Queue<string> mQueueContext = new Queue<string>();
        /// <summary>
        /// Static, so the cached tables are shared by every instance. They are reassigned on each
        /// full Open and are read by UpdateChatMini.
        /// </summary>
        static private UITable mMiniChatTable = null;
        static private UITable mMiniChatTableNew = null;
        private string mMsgContentTable = "beijing/ScrollView/MsgContentTable";
        private string mMsgContentTableNew = "beijing1/ScrollView/MsgContentTable";
        private string mMsgContentTableNew2 = "beijing2/ScrollView/MsgContentTable";
        private string mLuYinBtn = "beijing/LuYinBtn";
        private string mSpeakerBtn = "beijing/SpeakerBtn";

        /// <summary>
        /// Cleared by UpdateChatMini for unrecognised screen types; while it is false,
        /// PushOneChatContext queues nothing.
        /// </summary>
        static private bool isShow = true;//是否在主界面显示小的表情界面

        //非持久数据
        private class NonPersistenLogicMember
        {            
            public float mUpdateTime = 0f;

            public void Destory()
            {
            }
        }
		
        /// <summary>
        /// Set by SetRealtimeYuYinNode even when voice is disabled for the player. CheckSpeaker and
        /// CheckMicrophone do nothing while it is false.
        /// </summary>
        static private bool isYuYinNodeJudge = false;//是否显示语音节点

        //持久数据
        public class PersistenLogicMember
        {
            /// <summary>
            /// Written by CheckSpeaker as the inverse of the speaker toggle. FirstJoinRoom reads it
            /// to decide whether to open the microphone on joining a room.
            /// </summary>
            public bool mRealTimeMic = false;//是否实时聊天
            public List<ChatContentProp> mCacheChatList = new List<ChatContentProp>();
        }


        /// <summary>
        /// Recreated on every Open and set to null in Close, so it lives only while the UI is open.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;
        /// <summary>
        /// Created once in Init and never cleared by Close, so its values carry over between
        /// openings.
        /// </summary>
        public PersistenLogicMember mPersistenLogicMember;

        private EventReceiver mEventReceiver;
        /// <summary>
        /// Called at the end of a full Open and undone in Close. The early-return reopen path in
        /// Open does not call it again, so registrations are not doubled.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_ENTER_NEW_UI);
            mEventReceiver.RegisterEvent(EEventName.EN_CHAT_NEW_MSG);
            mEventReceiver.RegisterEvent(EEventName.EN_JION_ROOM);
        }
        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_ENTER_NEW_UI);
            mEventReceiver.UnregisterEvent(EEventName.EN_CHAT_NEW_MSG);
            mEventReceiver.UnregisterEvent(EEventName.EN_JION_ROOM);
        }

        private void RegistPersistenEvent()
        {

        }

        private void UnRegistPersistenEvent()
        {

        }

        //持久接口
        public override void Init()
        {
            // Open relies on mEventReceiver, which is created here, so Init has to run before the
            // first Open.
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Takes one of three paths. If the module is already open, it re-shows the existing UI and
        /// reapplies the layout. If Region.UseYaoGan is false and a UI object still exists, it only
        /// hides it. Otherwise it creates the UI, wires the buttons, caches the tip panels and
        /// tables, lays out the strip and fills it.
        /// </summary>
        public void Open(UINodeTpye uiType = UINodeTpye.None)
        {
            RegistUpdate();
            //初始化
            {
                mNonPersistenLogicMember = new NonPersistenLogicMember();
            }
            //打开
            if (UIModulesState.open == mState)
            {
                // When voice chat is off for the player, the record and speaker buttons stay
                // hidden whatever layout is applied afterwards.
                if (!PlayState.mainPlayer.mCompleteMember.mYuYinOpen)
                {
                    mUI2DBase.GameObject.transform.FindChild(mLuYinBtn).gameObject.SetActive(false);
                    mUI2DBase.GameObject.transform.FindChild(mSpeakerBtn).gameObject.SetActive(false);
                }
				
                mUI2DBase.GameObject.SetActive(true);
                // Hiding before showing makes the show step run again even when the UI is already
                // visible.
                mUI2DBase.Hide();
                mUI2DBase.Show("");
                UpdateChatMini(uiType);
                return;
            }


            if (Region.UseYaoGan == false && mUI2DBase != null)
            {
                mUI2DBase.Hide();
                return;
            }


            // Created at depth level 1000 with scene interaction marked invalid. From here on
            // mUI2DBase is non-null until Close.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.InValid);
            if (!PlayState.mainPlayer.mCompleteMember.mYuYinOpen)
            {
                mUI2DBase.GameObject.transform.FindChild(mLuYinBtn).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mSpeakerBtn).gameObject.SetActive(false);
            }

            // All three background panels open the full chat on click, so whichever one
            // UpdateChatMini activates behaves the same.
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mChatBtnName).gameObject).onClick = ChatOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mChatBtnNameNew).gameObject).onClick = ChatOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mChatBtnNameNew2).gameObject).onClick = ChatOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mSpeakerBtn).gameObject).onClick = OnChoiceSpeaker;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mLuYinBtn).gameObject).onClick = OnChoiceMicrophone;

            mUI2DBase.Show("");
            // Both tip panels start hidden; Update activates them when a tip is queued.
            mChatTipGo = mUI2DBase.GameObject.transform.FindChild(mChatTip).gameObject;
            mChatTipGo.SetActive(false);
            mChatTipGoNew = mUI2DBase.GameObject.transform.FindChild(mChatTipNew).gameObject;
            mChatTipGoNew.SetActive(false);
            mMiniChatTable = mUI2DBase.GameObject.transform.FindChild(mMsgContentTable).gameObject.GetComponent<UITable>();
            mMiniChatTableNew = mUI2DBase.GameObject.transform.FindChild(mMsgContentTableNew).gameObject.GetComponent<UITable>();
            // The state must be open before UpdateChatMini, because that method only lays out the
            // panels when the state is open.
            mState = UIModulesState.open;

            UpdateChatMini(uiType);

            //UI打开完毕

            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CHAT_NEW_MSG));
            //通知过场 打开完毕
            OpenPost();
            // Registered last, after the UI and its cached objects exist, so handlers that touch
            // mUI2DBase never run against a missing UI.
            RegistNonPersistenEvent();
        }

        /// <summary>
        /// Runs every frame only while open. With tips queued, it takes one entry and starts each
        /// tip panel's fade if it is idle. With the queue empty, it hides any panel whose fade has
        /// finished.
        /// </summary>
        public override void Update(float fDeltaTime)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            if (mQueueContext.Count >= 1)
            {
                TweenAlpha ta = mChatTipGo.GetComponent<TweenAlpha>();
                TweenAlpha tanew = mChatTipGoNew.GetComponent<TweenAlpha>();
                // The entry is removed even if both fades are still running. In that case this
                // frame's tip is consumed without being shown on either panel.
                string context = mQueueContext.Dequeue();
                if (!ta.enabled)
                {
                    mUI2DBase.GameObject.transform.FindChild(mChatTipContext).gameObject.GetComponent<UILabel>().text = context;
                    ta.enabled = true;
                    // Restarting from the beginning replays the full fade for the new text instead
                    // of continuing an earlier run.
                    ta.ResetToBeginning();
                }
                if (!tanew.enabled)
                {
                    mUI2DBase.GameObject.transform.FindChild(mChatTipContextNew).gameObject.GetComponent<UILabel>().text = context;
                    tanew.enabled = true;
                    tanew.ResetToBeginning();
                }
                if (!mChatTipGo.activeSelf)
                {
                    mChatTipGo.SetActive(true);
                }
                if (!mChatTipGoNew.activeSelf)
                {
                    mChatTipGoNew.SetActive(true);
                }
                return;
            }
            else
            {
                if (mChatTipGo.activeSelf)
                {
                    // A tip panel is hidden only once its TweenAlpha has switched itself off, so a
                    // fade in progress is never cut short.
                    if (!mChatTipGo.GetComponent<TweenAlpha>().enabled)
                    {
                        mChatTipGo.SetActive(false);
                    }
                }

                if (mChatTipGoNew.activeSelf)
                {
                    if (!mChatTipGoNew.GetComponent<TweenAlpha>().enabled)
                    {
                        mChatTipGoNew.SetActive(false);
                    }
                }
                return;
            }
        }

        /// <summary>
        /// Always returns true, whichever event arrives.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();


            switch (name)
            {
                case EEventName.EN_CHAT_NEW_MSG:
                    {
                        // Built from ChatSystem's full history on every new-message event. Private
                        // (single) messages are skipped, and so are contents exactly 3 characters
                        // long that contain '#'; the same test appears in AddChatMiniUIContext.
                        List<ChatContentProp> speedList = new List<ChatContentProp>();   //速度队列
                        foreach (ChatContentProp cprop in Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().mPersistenLogicMember.mAllChatInfoList)
                        {
                            if (cprop.Type != NetProto.EChatType.ECT_SINGLE)
                            {
                                if (!(cprop.Content.Contains("#") && cprop.Content.Length == 3))
                                {
                                    speedList.Add(cprop);

                                }

                            }
                        }

                        if (speedList.Count > 2)
                        {
                            // Keeps only the two newest entries. For example, with 5 kept messages
                            // RemoveRange(0, 3) leaves the 4th and 5th, which fill rows "1" and
                            // "2".
                            speedList.RemoveRange(0, speedList.Count - 2);
                        }
	
                        // The same two messages are written into all three tables, so the strip is
                        // current whichever background is visible.
                        AddChatMiniUIContext(speedList, mMsgContentTable);
                        AddChatMiniUIContext(speedList, mMsgContentTableNew);
                        AddChatMiniUIContext(speedList, mMsgContentTableNew2);
                    }
                    break;
                case EEventName.EN_JION_ROOM:

                    FirstJoinRoom();
                    break;
                case EEventName.EN_ENTER_NEW_UI:
                    // Hide runs first for every scene. It also switches the voice buttons off, and
                    // only the branches that reopen or re-show bring the strip back.
                    Hide();
                    string eventParam = evt.GetParam("changjing").ToString();
                    // The scene parameter is compared with string-table entries to choose the
                    // layout. A scene that matches none of them falls through to the final branch.
                    if (StrTable.getStr(100216u, "Code.txt") == eventParam)
                    {
                        Show();
                        UpdateChatMini(UINodeTpye.DaTing);
                    }
                    else if (StrTable.getStr(100266u, "Code.txt") == eventParam || StrTable.getStr(100256u, "Code.txt") == eventParam || StrTable.getStr(100429u, "Code.txt") == eventParam)
                    {
                        Open(UINodeTpye.ArenaMain);
                    }
                    else if (
                        StrTable.getStr(100319u, "Code.txt") == eventParam || 
                        StrTable.getStr(100442u, "Code.txt") == eventParam
                        )
                    {
                        Open(UINodeTpye.ZhanChangWaitting);
                    }
                    else if (
                        StrTable.getStr(100051u, "Code.txt") == eventParam || 
                        StrTable.getStr(100052u, "Code.txt") == eventParam || 
                        StrTable.getStr(100053u, "Code.txt") == eventParam || 
                        StrTable.getStr(100054u, "Code.txt") == eventParam
                        )
                    {
                        Open(UINodeTpye.ZhangJieUI);
                        UpdateChatMini(UINodeTpye.ZhangJieUI);
                        SetRealtimeYuYinNode(false);
                    }
                    else
                    {
                        // For other scenes, the strip opens in the chapter layout only when
                        // MultiPlayerHouseUI is open and neither BuZhenUI nor ChaKanWuJiangUI is
                        // open. Otherwise it stays hidden.
                        if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MultiPlayerHouseUI>().mState != UIModulesState.open ||
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuZhenUI>().mState == UIModulesState.open ||
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChaKanWuJiangUI>().mState == UIModulesState.open)
                        {

                        }
                        else
                        {
                            Open(UINodeTpye.ZhangJieUI);
                            UpdateChatMini(UINodeTpye.ZhangJieUI);
                            SetRealtimeYuYinNode(false);
                        }


                    }

                  
                    break;
            }

            return true;
        }
        /// <summary>
        /// Sets the static voice flag, then shows or hides the record and speaker buttons. Both
        /// buttons stay hidden while voice is disabled for the player.
        /// </summary>
        public void SetRealtimeYuYinNode(bool state)
        {
            isYuYinNodeJudge = state;
            if (!PlayState.mainPlayer.mCompleteMember.mYuYinOpen)
            {
                return;
            }
            mUI2DBase.GameObject.transform.FindChild(mLuYinBtn).gameObject.SetActive(state);
            mUI2DBase.GameObject.transform.FindChild(mSpeakerBtn).gameObject.SetActive(state);
        }//设置语音界面是否显示


        /// <summary>
        /// All three backgrounds are anchored to the UI root and hidden, then exactly one is shown
        /// with anchors chosen by uiType. Anchors use NGUI semantics: relative 0, 0.5 or 1 is the
        /// root's left/bottom, centre or right/top edge, and absolute is a pixel offset from it.
        /// </summary>
        public void UpdateChatMini(UINodeTpye uiType)
        {
            // With no UI yet, nothing can be laid out; the caches used below would not be set
            // either.
            if (mUI2DBase == null)
            {
                return;
            }
            
            if (mState == UIModulesState.open)
            {

                mChatTipGo.SetActive(false);
                mChatTipGoNew.SetActive(false);
                // Reset on every layout. Only the unmatched-type branch at the end clears it
                // again.
                isShow = true;
                var sp = mUI2DBase.GameObject.transform.FindChild(mChatBtnName).GetComponent<UISprite>();
                var sp1 = mUI2DBase.GameObject.transform.FindChild(mChatBtnNameNew).GetComponent<UISprite>();
                var sp2 = mUI2DBase.GameObject.transform.FindChild(mChatBtnNameNew2).GetComponent<UISprite>();

                sp.leftAnchor.target = mUI2DBase.GameObject.transform;
                sp.rightAnchor.target = mUI2DBase.GameObject.transform;
                sp.bottomAnchor.target = mUI2DBase.GameObject.transform;
                sp.topAnchor.target = mUI2DBase.GameObject.transform;
                sp1.leftAnchor.target = mUI2DBase.GameObject.transform;
                sp1.rightAnchor.target = mUI2DBase.GameObject.transform;
                sp1.bottomAnchor.target = mUI2DBase.GameObject.transform;
                sp1.topAnchor.target = mUI2DBase.GameObject.transform;
                sp2.leftAnchor.target = mUI2DBase.GameObject.transform;
                sp2.rightAnchor.target = mUI2DBase.GameObject.transform;
                sp2.bottomAnchor.target = mUI2DBase.GameObject.transform;
                sp2.topAnchor.target = mUI2DBase.GameObject.transform;

                mUI2DBase.GameObject.transform.FindChild(mChatBtnName).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mChatBtnNameNew).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mChatBtnNameNew2).gameObject.SetActive(false);

                // Read once here; only the ZhanChang branch uses it to decide voice visibility.
                PublicEnum.ERegionType rType = Region.getRegionType(PlayState.regionResId);
                if ((int)UINodeTpye.ZhangJieUI == (int)uiType)
                {
                    sp.leftAnchor.absolute = 59;
                    sp.leftAnchor.relative = 0;
                    sp.rightAnchor.absolute = 405;
                    sp.rightAnchor.relative = 0;
                    sp.topAnchor.absolute = 65;
                    sp.topAnchor.relative = 0;
                    sp.bottomAnchor.absolute = 4;
                    sp.bottomAnchor.relative = 0;

                    mUI2DBase.GameObject.transform.FindChild(mChatBtnName).gameObject.SetActive(true);
                }
                else if ((int)UINodeTpye.BattleUI2 == (int)uiType)
                {
                    // Hangs the panel from the top-right corner: it spans from 321 px left of the
                    // right edge to 15 px past it, and from the top edge to 30 px below it.
                    sp2.leftAnchor.absolute = -321;
                    sp2.leftAnchor.relative = 1; ;
                    sp2.rightAnchor.absolute = 15;
                    sp2.rightAnchor.relative = 1;
                    sp2.topAnchor.absolute = 0;
                    sp2.topAnchor.relative = 1;
                    sp2.bottomAnchor.absolute = -30;
                    sp2.bottomAnchor.relative = 1;

                    mUI2DBase.GameObject.transform.FindChild(mChatBtnNameNew2).gameObject.SetActive(true);
                }
                else if ((int)UINodeTpye.ZhanChangWaitting == (int)uiType)
                {
                    sp.leftAnchor.absolute = 127;
                    sp.leftAnchor.relative = 0.5f;
                    sp.rightAnchor.absolute = -7;
                    sp.rightAnchor.relative = 1f;
                    sp.topAnchor.absolute = 68;
                    sp.topAnchor.relative = 0;
                    sp.bottomAnchor.absolute = 7;
                    sp.bottomAnchor.relative = 0; 

                    mUI2DBase.GameObject.transform.FindChild(mChatBtnName).gameObject.SetActive(true);
                }
                else if ((int)UINodeTpye.ZhanChang == (int)uiType)
                {
                    // Centred panel: left edge −173 and right edge +174 from the centre give a
                    // width of 347 px, sitting 7 to 68 px above the bottom.
                    sp.leftAnchor.absolute = -173;
                    sp.leftAnchor.relative = 0.5f;
                    sp.rightAnchor.absolute = 174;
                    sp.rightAnchor.relative = 0.5f;
                    sp.topAnchor.absolute = 68;
                    sp.topAnchor.relative = 0;
                    sp.bottomAnchor.absolute = 7;
                    sp.bottomAnchor.relative = 0;

                    bool isTeamFBEait = false;

                    if (rType == PublicEnum.ERegionType.ERT_FB)
                    {
                        isTeamFBEait = Singleton<RelicCfgManager>.GetSingleton().IsRT_TEAMFB((int)PlayState.regionResId);
                    }

                    // Voice buttons show only in team dungeons, outdoor regions, DuoQi and XiaGu;
                    // every other region hides them.
                    if (isTeamFBEait  || rType == PublicEnum.ERegionType.ETR_OUTDOOR || rType == PublicEnum.ERegionType.ETR_DuoQi || rType == PublicEnum.ERegionType.ETR_XIAGU)
                    {
                        SetRealtimeYuYinNode(true);
                    }
                    else
                    {
                        SetRealtimeYuYinNode(false);
                    }

                    mUI2DBase.GameObject.transform.FindChild(mChatBtnName).gameObject.SetActive(true);
                }
                else if ((int)UINodeTpye.DaTing == (int)uiType)
                {
                    // Left-aligned 281 px wide, placed 20 to 62 px above the vertical centre.
                    sp1.leftAnchor.absolute = 0;
                    sp1.leftAnchor.relative = 0;
                    sp1.rightAnchor.absolute = 281;
                    sp1.rightAnchor.relative = 0;
                    sp1.topAnchor.absolute = 62;
                    sp1.topAnchor.relative = 0.5f;
                    sp1.bottomAnchor.absolute = 20;
                    sp1.bottomAnchor.relative = 0.5f;

                    mUI2DBase.GameObject.transform.FindChild(mChatBtnNameNew).gameObject.SetActive(true);
                }
                else if ((int)UINodeTpye.ArenaMain == (int)uiType)
                {
                    sp1.leftAnchor.absolute = 0;
                    sp1.leftAnchor.relative = 0;
                    sp1.rightAnchor.absolute = 282;
                    sp1.rightAnchor.relative = 0;
                    sp1.topAnchor.absolute = 164;
                    sp1.topAnchor.relative = 0;
                    sp1.bottomAnchor.absolute = 122;
                    sp1.bottomAnchor.relative = 0;

                    mUI2DBase.GameObject.transform.FindChild(mChatBtnNameNew).gameObject.SetActive(true);
                }
                else
                {
                    // No background stays active, and incoming tips are blocked until a recognised
                    // layout is applied.
                    isShow = false;
                }
            }

            // The tables are flagged to reposition whether or not the UI is open, so Open must
            // have cached them before any call reaches this line.
            mMiniChatTable.repositionNow = true;
            mMiniChatTableNew.repositionNow = true;
            mUI2DBase.GameObject.transform.FindChild(mMsgContentTableNew).gameObject.GetComponent<UITable>().repositionNow = true;
        }

        /// <summary>
        /// Does nothing unless open. Otherwise it undoes Open in reverse: stops updates and events,
        /// leaves the voice room, destroys the UI and clears queued tips.
        /// </summary>
        public override void Close()
        {
            if (UIModulesState.open == mState)
            {
                //回收聊天数据
                UnRegistUpdate();
                UnRegistNonPersistenEvent();
                // Leaving the voice room here means the speaker and microphone state does not
                // outlive the strip.
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().ExitYYRoom();
                //销毁
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                //清空
                mQueueContext.Clear();
                //修改状态
                mState = UIModulesState.close;

                ClosePost();
            }
        }

        /// <summary>
        /// Only toggles visibility; the layout and contents stay as they were.
        /// </summary>
        public void Show()
        {
            if (mState == UIModulesState.open)
            {
                mUI2DBase.GameObject.SetActive(true);
            }
        }

        public void Hide()
        {
            if (mState == UIModulesState.open)
            {
                mUI2DBase.GameObject.SetActive(false);

                // Hiding also clears the voice flag, so the speaker and microphone handlers stop
                // working until a layout turns it back on.
                SetRealtimeYuYinNode(false);
            }


        }

        /// <summary>
        /// Turns one message into a short tip and queues it for Update. Nothing is queued unless
        /// the strip is open, the full chat is closed and isShow is set.
        /// </summary>
        public void PushOneChatContext(string PlayerName, string context, NetProto.EChatType type)
        {
            //UI没有打开，大的聊天界面没有打开
            //小的UI没打开
            if (this.mState != UIModulesState.open || Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().mState == UIModulesState.open || isShow == false)
            {
                return;
            }

            // The channel badge is set on whichever tip panel matches the visible background. With
            // the DaTing/ArenaMain panel or the BattleUI2 panel active, sp stays null and the
            // badge is left unchanged.
            UISprite sp = null;
            UILabel lab = null;
            if (mUI2DBase.GameObject.transform.FindChild(mChatBtnName).gameObject.activeSelf)
            {
                sp = mUI2DBase.GameObject.transform.FindChild(mChatTopBiaoQian).gameObject.GetComponent<UISprite>();
                lab = mUI2DBase.GameObject.transform.FindChild(mChatTopBiaoQianLabel).gameObject.GetComponent<UILabel>();
                mUI2DBase.GameObject.transform.FindChild(mChatTopBiaoQianNew).parent.gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mChatTopBiaoQian).parent.gameObject.SetActive(true);
            }
            else if (mUI2DBase.GameObject.transform.FindChild(mChatBtnNameNew).gameObject.activeSelf)
            {
                sp = mUI2DBase.GameObject.transform.FindChild(mChatTopBiaoQianNew).gameObject.GetComponent<UISprite>();
                lab = mUI2DBase.GameObject.transform.FindChild(mChatTopBiaoQianLabelNew).gameObject.GetComponent<UILabel>();
                mUI2DBase.GameObject.transform.FindChild(mChatTopBiaoQian).parent.gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mChatTopBiaoQianNew).parent.gameObject.SetActive(true);
            }

            // Union messages get their own badge; every other channel uses the default badge and
            // label.
            if (sp != null && type == EChatType.ECT_UNION)
            {
                sp.spriteName = "ZDJM_pindao04";
                lab.text = StrTable.getStr(100443u, "Code.txt");
            }
            else if (sp != null)
            {
                sp.spriteName = "ZDJM_pindao05";
                lab.text = StrTable.getStr(100444u, "Code.txt");
            }
            // StripSymbols removes embedded image tags, so any drop in length means the text
            // contained such symbols.
            string context2 = NGUIText.StripSymbols(context);		//去掉字符串中内嵌的图片的标签
            if (context2.Length > 12)
            {
                // Example: 30 raw characters stripping to 14 gives 14 > 12 and 14 < 30, so the
                // first 20 raw characters plus "..." are used. Without symbols, a 25-character
                // text keeps its first 12 characters plus "...".
                if (context2.Length < context.Length)  //裁剪完的字符长度如果小于裁剪前的字符长度， 证明表情符出现
                {
                    context2 = context.Substring(0, Mathf.Min(20, context.Length)) + "...";
                }
                else
                {
                    context2 = context.Substring(0, 12) + "...";
                }
            }
            string tempText;
            // With an empty player name, the untrimmed context is queued as is and the trimming
            // above is ignored.
            if (PlayerName == "")
            {
                tempText = context;
            }
            else
            {
                tempText = PlayerName + " : " + context2;
            }
            mQueueContext.Enqueue(tempText);
        }

        private void ChatOnClick(GameObject obj)
        {
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._continue, 0f);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().Open();
            // Opening the full chat drops pending tips and hides the main tip panel.
            mQueueContext.Clear();
            mChatTipGo.SetActive(false);
        }

		private void OnChoiceSpeaker(GameObject go)
        {
            CheckSpeaker();
        }
		/// <summary>
		/// The toggle's value is read after the click. Unchecked means the speaker is on; the state
		/// is also recorded in mRealTimeMic for FirstJoinRoom.
		/// </summary>
		public void CheckSpeaker()
		{
            // Does nothing unless the voice flag is set and the speaker button is visible.
            if (!isYuYinNodeJudge)
            {
                return;
            }
            if (!mUI2DBase.GameObject.transform.FindChild(mSpeakerBtn).gameObject.activeSelf)
            {
                return;
            }
            bool isChecked = mUI2DBase.GameObject.transform.FindChild(mSpeakerBtn).GetComponent<UIToggle>().value;
            mPersistenLogicMember.mRealTimeMic = !isChecked;
            if (!isChecked)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().OpenSpeaker();
                return;
            }
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().CloseSpeaker();
		}
		
		private void OnChoiceMicrophone(GameObject go)
        {
            CheckMicrophone();
        }


        /// <summary>
        /// Same convention as CheckSpeaker: an unchecked record toggle opens the microphone and a
        /// checked one closes it.
        /// </summary>
        public void CheckMicrophone()
		{
            if (!isYuYinNodeJudge)
            {
                return;
            }
            if (!mUI2DBase.GameObject.transform.FindChild(mLuYinBtn).gameObject.activeSelf)
            {
                return;
            }
            bool isChecked = mUI2DBase.GameObject.transform.FindChild(mLuYinBtn).GetComponent<UIToggle>().value;
            if (isChecked == false)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().OpenMic();//打开麦克风说话
                 Debug.Log("<color=red>" + "正在说话" + "</color>");
            }
            else
            {

                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().CloseMic();//关闭麦克风说话
                Debug.Log("<color=red>" + "没有说话"+ "</color>");
            }
		}
		
		//设置默认语音开关
		private void FirstJoinRoom()
		{
			// Only while open. The speaker is always switched on when joining, and the microphone
			// is turned on only if the last speaker choice set mRealTimeMic.
			if(mState == UIModulesState.open)
			{
				// Setting the toggle to false matches the on state that CheckSpeaker uses.
				mUI2DBase.GameObject.transform.FindChild(mSpeakerBtn).GetComponent<UIToggle>().value = false;
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().OpenSpeaker();

				if(mPersistenLogicMember.mRealTimeMic == true)
				{
					mUI2DBase.GameObject.transform.FindChild(mLuYinBtn).GetComponent<UIToggle>().value = false;
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().OpenMic();
				}
				else
				{
					mUI2DBase.GameObject.transform.FindChild(mLuYinBtn).GetComponent<UIToggle>().value = true;
				}
			}
		}

        /// <summary>
        /// 添加小版聊天界面内容
        /// </summary>
        public void AddChatMiniUIContext(List<ChatContentProp> chatProp, string path = "")
        {
            // An empty path is logged and ignored, because row lookups are built from it.
            if (path == "")
            {
                Debug.LogError("路径为空 Path = " + path);
                return;
            }

            // Entry i fills the existing row named i+1 under path. A missing row makes the lookup
            // return null and the .gameObject access throw, so the table needs as many rows as
            // entries.
            for (int i = 0; i < chatProp.Count; i++)
            {
                //不显示内容
                if (chatProp[i].Content.Contains("#") && chatProp[i].Content.Length == 3)
                {
                    // This returns from the whole method, so entries after a hidden one are not
                    // written either.
                    return;
                }
                GameObject go = null;

                var pinDaoString = OnSwitchMiniPindao(chatProp[i].Type, chatProp[i].senderGUID);

                go = mUI2DBase.GameObject.transform.FindChild(string.Format("{0}/{1}", path, (i + 1).ToString())).gameObject;
                // Optional parts are reset first, so a reused row does not keep the VIP, voice or
                // hint nodes from its previous message.
                go.transform.FindChild(mVipNode).gameObject.SetActive(false);
                go.transform.FindChild(YuyinNode).gameObject.SetActive(false);
                go.transform.FindChild(TiShi).gameObject.SetActive(false);
                go.transform.FindChild(mChatContent).gameObject.SetActive(true);
                // Messages with sender 0 or an empty name are shown as bare content with the name
                // label hidden.
                if (chatProp[i].senderGUID == 0 || chatProp[i].Name == "")
                {
                    go.transform.FindChild(mChatContent).GetComponent<UILabel>().text = "[fdec99]" + chatProp[i].Content + "[-]";
                    go.transform.FindChild(mPlayName).gameObject.SetActive(false);

                }
                else
                {
                    string sp = "";
                    go.transform.FindChild(mPlayName).GetComponent<UILabel>().text = "[00000000]【" + chatProp[i].Name + "】[-]";
                    if (chatProp[i].vipLevel == 0)
                    {
                        go.transform.FindChild(mVipNode).gameObject.SetActive(false);
                    }
                    else
                    {
                        // A VIP level above 0 shows "V" plus the level and inserts mVIPSpace
                        // before the colon.
                        sp = mVIPSpace;
                        go.transform.FindChild(mVipNode).GetComponent<UILabel>().text = string.Format("V{0}", chatProp[i].vipLevel);
                        go.transform.FindChild(mVipNode).gameObject.SetActive(true);
                    }
                    go.transform.FindChild(mChatContent).GetComponent<UILabel>().text = "[1eb5fc]【" + chatProp[i].Name + "】[-]" + sp + ": [fdec99]" + chatProp[i].Content + "[-]";

                }

                // A non-empty soundID shows the voice node on the row.
                if (chatProp[i].soundID != "")
                {
                    go.transform.FindChild(YuyinNode).gameObject.SetActive(true);
                }

                go.transform.FindChild(pinDaoSprite).GetComponent<UISprite>().spriteName = pinDaoString[0];//set channel icon and set name beside the icon
                go.transform.FindChild(pinDaoLabel).GetComponent<UILabel>().text = pinDaoString[1];

                go.SetActive(true);
                CommonUtils.AddChild(mUI2DBase.GameObject.transform.FindChild(path).gameObject, go);
                // The table is repositioned after each row, so the layout follows the row heights
                // just set.
                mUI2DBase.GameObject.transform.FindChild(path).GetComponent<UITable>().Reposition();
            }
        }
        
        /// <summary>
        /// Returns a pair of channel sprite name and label text. Sender 0, ECT_DEBUG and unknown
        /// channels keep the default pair; unknown channels also log an error.
        /// </summary>
        private string[] OnSwitchMiniPindao(NetProto.EChatType chatType, uint senderID)
        {
            string[] tempStr = { "ZDJM_pindao05", StrTable.getStr(100444u, "Code.txt") };
            if (senderID == 0)
            {
                tempStr[0] = "ZDJM_pindao05";
                tempStr[1] = StrTable.getStr(100444u, "Code.txt");
                return tempStr;
            }
            switch (chatType)
            {
                case NetProto.EChatType.ECT_WORLD:
                    tempStr[0] = "ZDJM_pindao02";
                    tempStr[1] = StrTable.getStr(100445u, "Code.txt");
                    break;
                case NetProto.EChatType.ECT_TEAM:
                    tempStr[0] = "ZDJM_pindao01";
                    tempStr[1] = StrTable.getStr(100446u, "Code.txt");
                    break;
                case NetProto.EChatType.ECT_UNION:
                    tempStr[0] = "ZDJM_pindao04";
                    tempStr[1] = StrTable.getStr(100443u, "Code.txt");
                    break;
                case NetProto.EChatType.ECT_KUAFU:
                    tempStr[0] = "ZDJM_pindao03";
                    tempStr[1] = StrTable.getStr(100447u, "Code.txt");
                    break;
                case NetProto.EChatType.ECT_REGION:
                    tempStr[0] = "ZDJM_pindao05";
                    tempStr[1] = StrTable.getStr(100448u, "Code.txt");
                    break;
                case NetProto.EChatType.ECT_DEBUG:
                    break;
                default:
                    Debug.LogError("我不知道现在是什么频道");
                    break;
            }

            return tempStr;
        }

    }
}
