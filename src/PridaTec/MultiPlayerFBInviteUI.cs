/*
 * Shows an invite panel with two lists: online friends, and online members from the local player's
 * mUnionDetailInfo. Pressing a row's button sends a team-invite request for that player. Init
 * creates a cooldown table and a per-frame update that last for the object's life. Open builds
 * fresh per-open state, binds the close and tab buttons and selects a tab; Close tears that state
 * and the UI down but keeps the cooldowns. The friend list is built when an EN_GET_FRIENDINFO
 * event arrives after Open requests a friend update, while the GongHui list is built directly from
 * member data already held. Both lists share one button-to-guid index, used by the click handlers
 * to find the target and by Update to re-enable a button once its cooldown passes mZDFBInviteTime.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
using NetProto;
using ResourceControl;

/// <summary>
/// 多人战斗--邀请界面
/// </summary>
namespace PridaTec
{
    /// <summary>
    /// Has two lifetimes: Init and UnInit bracket the object, while Open and Close bracket each
    /// showing. Data in mPersistenLogicMember survives Close; data in mNonPersistenLogicMember does
    /// not.
    /// </summary>
    public class MultiPlayerFBInviteUI : BaseUI
    {
        /// <summary>
        /// Chooses which list is shown; Friend rows come from the online friend list, GongHui rows
        /// from the online members of mUnionDetailInfo.
        /// </summary>
        public enum InviteType
        {
            Friend = 0,
            GongHui = 1
        }

        //UI的名称
        string mUIName = "ZDYaoQing";

        /// <summary>
        /// 界面上的操作类控件
        /// </summary>
        string mCloseBtn = "CloseBtn";//关闭
        /// <summary>
        /// Bound to CloseOnClick like the close button but at low priority, so pressing this object
        /// also closes the panel.
        /// </summary>
        string mKillEventBtn = "KillEvent";//关闭
        string mTabFriend = "TabHaoYou";//好友邀请这个Tab
        string mTabGongHui = "TabGongHuiChengYuan";//公会邀请这个Tab
        /// <summary>
        /// Container roots switched on and off in OpenSelectOper so only the selected tab's list is
        /// visible; rows go under the Table children, and the Null nodes are shown when a list
        /// comes out empty.
        /// </summary>
        string mRongQiHaoYou = "RongQi/HaoYou";//好友的根节点
        string mRongQiGongHui = "RongQi/GongHui";//公会的根节点
        string mRongQiHaoYouTable = "RongQi/HaoYou/Table";
        string mRongQiGongHuiTable = "RongQi/GongHui/Table";
        string mNullHaoYou = "RongQi/HaoYou/NullHaoYou";//好友空节点
        string mNullGongHui = "RongQi/GongHui/NullGongHui";//公会成员的空节点

        /// <summary>
        /// Row prefab, loaded by name and instantiated once per listed player; the names below are
        /// child paths inside each row.
        /// </summary>
        string mZDYQItem = "ZDYQItem";//战斗邀请界面的具体考虑信息prefab
        string mHeadIcon = "HeadIcon";
        string mLevel = "Level";
        string mName = "Name";
        string mFightValue = "FightValue";
        string mInviteBtn = "YaoQing";

        /// <summary>
        /// Per-open state: created in Open and dropped in Close, so the button index and the
        /// built-once flags start over each time the panel is shown.
        /// </summary>
        class NonPersistenLogicMember
        {
            public InviteType mInviteType;
            public List<MsgFriendInfo> mOnLineMyFriends;
            /// <summary>
            /// Maps each row's invite button to its target guid. Both lists fill it, both click
            /// handlers read it, and Update searches it for the button to re-enable. Keys are newly
            /// instantiated objects, so Add never meets a duplicate key.
            /// </summary>
            public Dictionary<GameObject, uint> mRongQiHaoYouItemsIndex = new Dictionary<GameObject, uint>();
            /// <summary>
            /// Set once the friend list has been built or its empty node shown in this open, so
            /// later EN_GET_FRIENDINFO events and tab switches don't add rows again.
            /// </summary>
            public bool mRongQiHaoYouInit;
            /// <summary>
            /// Built-once flag for the GongHui list, checked in OpenSelectOper.
            /// </summary>
            public bool mRongQiHaoYouGongHuiInit;
            /// <summary>
            /// Decides which invite operation the click handlers send.
            /// </summary>
            public PublicEnum.eTeamType mEnumTeamType;
            /// <summary>
            /// Minimum target level for an invite; Open defaults it to 0, so any level passes.
            /// </summary>
            public int mLevelLimit;
            /// <summary>
            /// Called from Close; only the index is cleared here, because the row objects go away
            /// with the destroyed UI.
            /// </summary>
            public void Destory()
            {
                mRongQiHaoYouItemsIndex.Clear();
            }
        }
        private NonPersistenLogicMember mNonPersistenLogicMember;
        /// <summary>
        /// Created in Init rather than Open, so invite cooldowns survive Close and a reopened panel
        /// can grey buttons that are still cooling down.
        /// </summary>
        public PersistenLogicMember mPersistenLogicMember;
        public class PersistenLogicMember
        {
            //记录和好友的邀请时间
            public class FloatValueHelper
            {
                /// <summary>
                /// Wrapping the float in a class lets Update change it through item.Value inside a
                /// foreach over the dictionary, where a KeyValuePair's Value can't be assigned.
                /// </summary>
                public float mValue;
                public FloatValueHelper(float value)
                {
                    mValue = value;
                }
            }
            /// <summary>
            /// Keyed by target guid and shared by friend and GongHui rows. Single.MinValue means
            /// ready; 0 or more means cooling, counting seconds since the invite. Adding a frame's
            /// delta to Single.MinValue leaves it unchanged at float precision, so ready entries
            /// stay negative.
            /// </summary>
            public Dictionary<uint, FloatValueHelper> mFriendsInviteTimes = new Dictionary<uint, FloatValueHelper>();
        }
        //注册
        void RegistNonPersistenEvent()
        {
            // Only the friend-info event is listened to, and only between Open and Close.
            mEventReceiver.RegisterEvent(EEventName.EN_GET_FRIENDINFO);
        }
        //反注册
        void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_GET_FRIENDINFO);
        }
        //注册持久性事件
        void RegistPersistenEvent()
        {
        }
        //反注册持久性事件
        void UnRegistPersistenEvent()
        {
        }
        //监听
        EventReceiver mEventReceiver;
        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            // The update registered below also runs while the panel is closed, so cooldowns keep
            // advancing between opens.
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            RegistUpdate();

            mState = UIModulesState.init;
        }

        /// <summary>
        /// 反初始化
        /// </summary>
        public override void UnInit()
        {
            // Reverses Init; the cooldown table is not cleared here.
            UnRegistUpdate();
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// 界面操作类函数
        /// </summary>
        /// <param name="inviteType"></param>
        public void Open(InviteType inviteType,PublicEnum.eTeamType teamType = PublicEnum.eTeamType.eTT_PVE,int levelLimit=0)
        {
            // A second Open while already open is ignored, so the existing rows and state are
            // kept. The GongHui info request below is sent on each real open.
            if (mState == UIModulesState.open)
                return;
            //拉取公会信息
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestUnionDetailInfo, null);
            // Fresh per-open state with both built-once flags false, so the selected tab builds
            // its list again.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mNonPersistenLogicMember.mInviteType = inviteType;
            // A snapshot of online friends taken at open time and taken again when the friend-info
            // reply arrives. Rows and click lookups use this list.
            mNonPersistenLogicMember.mOnLineMyFriends = GetOnLineMyFriend();
            mNonPersistenLogicMember.mEnumTeamType = teamType;
            mNonPersistenLogicMember.mLevelLimit = levelLimit;

            // The 2D UI is created on each Open and destroyed on each Close, so every bound button
            // and row is new each time.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName,UI2DBase.DepthLevel.Level_1900,UI2DBase.IntractiveWhitSceneType.Default);

            
            // Close and KillEvent both call CloseOnClick. The two tabs share TabsOnClick, which
            // tells them apart by object name.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform,mCloseBtn).gameObject, (int)UIButtonDelayMgr.ePriority.CloseBtnPriority, CloseOnClick);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKillEventBtn).gameObject, (int)UIButtonDelayMgr.ePriority.LowPriority, CloseOnClick); 
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTabFriend).gameObject, (int)UIButtonDelayMgr.ePriority.LowPriority, TabsOnClick);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTabGongHui).gameObject, (int)UIButtonDelayMgr.ePriority.LowPriority, TabsOnClick);

            //初始化选中哪个页签
            RefreshSelectTabs(mNonPersistenLogicMember.mInviteType);
            // For Friend this only sends a friend update request, and the rows appear later in
            // OnEvent; for GongHui the rows are built right here.
            OpenSelectOper(mNonPersistenLogicMember.mInviteType);

            mUI2DBase.Show("");
            mState = UIModulesState.open;
            // Registered after the state becomes open; OnEvent drops any event that arrives while
            // the state is not open.
            RegistNonPersistenEvent();
        }

        /// <summary>
        ///关闭
        /// </summary>
        public override void Close()
        {
            // Does nothing unless open, so a repeated Close, or a Close before any Open, changes
            // nothing.
            if (mState == UIModulesState.open)
            {
                
                // Stops listening before the per-open state that OnEvent reads is dropped.
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                // Destroying the UI also removes the rows; entries in mPersistenLogicMember remain
                // and keep counting in Update.
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
            }
        }

        //UI事件
        bool OnEvent(Event evt)
        {
            // Every path through this handler returns false.
            if (mState != UIModulesState.open)
                return false;
            EEventName name = evt.GetName();
            switch (name)
            {
                case EEventName.EN_GET_FRIENDINFO:
                    {
                        //获取当前在线的好友列表
                        if (!mNonPersistenLogicMember.mRongQiHaoYouInit)
                        {
                            // Replaces the snapshot taken in Open with one read after the friend
                            // update reply; FriendInviteOnClick searches this list.
                            mNonPersistenLogicMember.mOnLineMyFriends = GetOnLineMyFriend();
                            List<MsgFriendInfo> onLineFriends = mNonPersistenLogicMember.mOnLineMyFriends;
                            // With no online friends, the else branch shows the empty node
                            // instead.
                            if (onLineFriends.Count > 0)
                            {
                                for (int i = 0; i < onLineFriends.Count;i++ )
                                {
                                    PersistenLogicMember.FloatValueHelper value;
                                    // Adds a ready entry for friends never invited. Existing
                                    // entries keep their running cooldown, which is how a reopened
                                    // panel knows who is still cooling.
                                    if(!mPersistenLogicMember.mFriendsInviteTimes.TryGetValue(onLineFriends[i].guid,out value))
                                    {
                                        mPersistenLogicMember.mFriendsInviteTimes.Add(onLineFriends[i].guid, new PersistenLogicMember.FloatValueHelper(System.Single.MinValue));
                                    }
                                }
                                GameObject itemTable = CommonUtils.GetGameObject(mUI2DBase.GameObject, mRongQiHaoYouTable);
                                // Loaded once, then instantiated for each row.
                                GameObject itempPre = ResourceManager.LoadPrefabCareLocal(mZDYQItem);

                                for (int i = 0; i < onLineFriends.Count;i++ )
                                {
                                    MsgFriendInfo friendInfo = onLineFriends[i];
                                    GameObject item = GameObject.Instantiate(itempPre) as GameObject;
                                    // The row itself is bound with no callback; only its invite
                                    // button gets FriendInviteOnClick.
                                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, item, (int)UIButtonDelayMgr.ePriority.MaxPriority);
                                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(item,mInviteBtn), (int)UIButtonDelayMgr.ePriority.MaxPriority, FriendInviteOnClick);
                                    CommonUtils.AddChild(itemTable, item);
                                    GameObject btn = CommonUtils.GetGameObject(item,mInviteBtn);
                                    // The button is the key because the click callback receives
                                    // the button, and Update re-enables the button.
                                    mNonPersistenLogicMember.mRongQiHaoYouItemsIndex.Add(btn, friendInfo.guid);

                                    //根据具体的对象设置相应的值
                                    WuJiangPropertyCfg cfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)friendInfo.res_id);
                                    // The head icon comes from the config found by res_id and is
                                    // set through a delayed asset command; level, name and
                                    // formatted fight value are set directly.
                                    Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this, CommonUtils.GetComponent<UISprite>(item, mHeadIcon), cfg.uBigHeadAtalsName, cfg.uBigHeadSpriteName, (int)UIAssetDelayCommandMgr.ePriority.HighPriority);
                                    CommonUtils.GetComponent<UILabel>(item, mLevel).text = friendInfo.level.ToString();
                                    CommonUtils.GetComponent<UILabel>(item, mName).text = friendInfo.name;
                                    CommonUtils.GetComponent<UILabel>(item, mFightValue).text = string.Format(StrTable.getStr(100732), friendInfo.fight_value);
                                    //判断数据中是否有此人如果时间大于0表示还在续CD中
                                    if (mPersistenLogicMember.mFriendsInviteTimes[friendInfo.guid].mValue >= 0)
                                    {
                                        //自己也有续CD
                                        var uiBtns = btn.GetComponents<UIButtonColor>();
                                        // A friend still cooling from an earlier invite gets a
                                        // disabled, greyed button, the same look as right after a
                                        // click; Update restores it when the cooldown ends.
                                        foreach (var btnItem in uiBtns)
                                        {
                                            btnItem.enabled = false;
                                        }
                                        CommonUtils.BrightGreyIcon(btn.GetComponentInChildren<UISprite>(), false);
                                        btn.GetComponentInChildren<UILabel>().color = Color.grey;
                                    }
                                }
                                // Runs once after all rows are added, so the table lays them out
                                // together.
                                itemTable.GetComponent<UITable>().Reposition();
                            }
                            else
                            {
                                CommonUtils.GetGameObject(mUI2DBase, mNullHaoYou).SetActive(true);
                            }
                            // Set in both branches, so an empty result is not rebuilt on a later
                            // event during this open.
                            mNonPersistenLogicMember.mRongQiHaoYouInit = true;
                        }
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// 界面更新函数
        /// </summary>
        /// <param name="deltaTime"></param>
        public override void Update(float deltaTime)
        {
            //更新续CD时间
            foreach (var item in mPersistenLogicMember.mFriendsInviteTimes)
            {
                // Example: after an invite the value is 0; with mZDFBInviteTime at 30 and
                // 0.02-second frames it passes 30 after about 1500 frames. The button is then
                // re-enabled and the value reset to ready. Ready entries at Single.MinValue never
                // pass the test.
                item.Value.mValue += deltaTime;
                if (item.Value.mValue > Singleton<GlobalSetup>.GetSingleton().mZDFBInviteTime)
                {
                    //续CD时间到
                    if (mState == UIModulesState.open)
                    {
                        //将对应的控件激活
                        foreach (var guiditem in mNonPersistenLogicMember.mRongQiHaoYouItemsIndex)
                        {
                            // Buttons are touched only while open. When closed, the timer is still
                            // reset, so the next Open sees the entry as ready.
                            if (guiditem.Value == item.Key)
                            {
                                // Re-enables the UIButtonColor components, brightens the icon and
                                // whitens the label, reversing the greying done at build or click
                                // time.
                                var uiBtns = guiditem.Key.GetComponents<UIButtonColor>();
                                foreach (var btnItem in uiBtns)
                                {
                                    btnItem.enabled = true;
                                }
                                CommonUtils.BrightGreyIcon(guiditem.Key.GetComponentInChildren<UISprite>(), true);
                                guiditem.Key.GetComponentInChildren<UILabel>().color = Color.white;
                                // Stops at the first button that matches this guid.
                                break;
                            }
                        }
                    }
                    //重置此续时间
                    item.Value.mValue = System.Single.MinValue;
                }
            }
        }

        /// <summary>
        /// 回调函数
        /// </summary>
        /// <param name="obj"></param>
        void CloseOnClick(GameObject obj)
        {
            // Both the close button and KillEvent route here.
            Close();
        }

        void TabsOnClick(GameObject obj)
        {
            InviteType type = InviteType.Friend;
            // Compared against literals that match mTabFriend and mTabGongHui; any other name
            // falls back to Friend.
            if (obj.name.Equals("TabHaoYou"))
            {
                type = InviteType.Friend;
            }
            else if (obj.name.Equals("TabGongHuiChengYuan"))
            {
                type = InviteType.GongHui;
            }
            // Swaps the tab sprites first, then builds the list if needed and switches the
            // containers.
            RefreshSelectTabs(type);
            OpenSelectOper(type);
        }

        void RefreshSelectTabs(InviteType type)
        {
            // The selected tab gets one sprite name and the other tab gets the other, so exactly
            // one tab shows as selected.
            CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mTabFriend), type == InviteType.Friend ? "PHB_liebiaoanniu02" : "PHB_liebiaoanniu01");
            CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mTabGongHui), type == InviteType.GongHui ? "PHB_liebiaoanniu02" : "PHB_liebiaoanniu01");
        }

        void OpenSelectOper(InviteType type)
        {
            switch (type)
            {
                case InviteType.Friend:
                    // Friend rows are built in OnEvent. Until that has happened, the update
                    // request is sent each time this tab is chosen.
                    if (!mNonPersistenLogicMember.mRongQiHaoYouInit)
                    {
                        MsgInt msg = new MsgInt();
                        msg.value = 1;
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgFriendUpdate, msg);
                    }
                    break;
                case InviteType.GongHui:
                    {
                        //初始化公会成员
                        if (!mNonPersistenLogicMember.mRongQiHaoYouGongHuiInit)
                        {
                            // Keeps members that are online and whose Guid differs from the local
                            // player's. It reads the data held at this moment; nothing here waits
                            // for the reply to the request sent in Open.
                            List<UnionMemberInfo> onLineFriends = new List<UnionMemberInfo>();
                            for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo.Count;i++ )
                            {
                                if (PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].IsOnline
                                    && PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].Guid != PlayState.mainPlayer.Attribute.mGuid)
                                {
                                    onLineFriends.Add(PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i]);
                                }
                            }

                            // Same steps as the friend list in OnEvent, with each member's Guid
                            // cast to uint for the shared cooldown table and button index.
                            if (onLineFriends.Count > 0)
                            {
                                for (int i = 0; i < onLineFriends.Count; i++)
                                {
                                    PersistenLogicMember.FloatValueHelper value;
                                    if (!mPersistenLogicMember.mFriendsInviteTimes.TryGetValue((uint)onLineFriends[i].Guid, out value))
                                    {
                                        mPersistenLogicMember.mFriendsInviteTimes.Add((uint)onLineFriends[i].Guid, new PersistenLogicMember.FloatValueHelper(System.Single.MinValue));
                                    }
                                }
                                GameObject itemTable = CommonUtils.GetGameObject(mUI2DBase.GameObject, mRongQiGongHuiTable);
                                GameObject itempPre = ResourceManager.LoadPrefabCareLocal(mZDYQItem);

                                for (int i = 0; i < onLineFriends.Count; i++)
                                {
                                    UnionMemberInfo friendInfo = onLineFriends[i];
                                    GameObject item = GameObject.Instantiate(itempPre) as GameObject;
                                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, item, (int)UIButtonDelayMgr.ePriority.MaxPriority);
                                    // This invite button calls GongHuiFriendInviteOnClick, which
                                    // looks the target up in mUnionDetailInfo instead of the
                                    // friend snapshot.
                                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(item, mInviteBtn), (int)UIButtonDelayMgr.ePriority.MaxPriority, GongHuiFriendInviteOnClick);
                                    CommonUtils.AddChild(itemTable, item);
                                    GameObject btn = CommonUtils.GetGameObject(item, mInviteBtn);
                                    mNonPersistenLogicMember.mRongQiHaoYouItemsIndex.Add(btn, (uint)friendInfo.Guid);

                                    //根据具体的对象设置相应的值
                                    WuJiangPropertyCfg cfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)friendInfo.ResId);
                                    Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this, CommonUtils.GetComponent<UISprite>(item, mHeadIcon), cfg.uBigHeadAtalsName, cfg.uBigHeadSpriteName, (int)UIAssetDelayCommandMgr.ePriority.HighPriority);
                                    CommonUtils.GetComponent<UILabel>(item, mLevel).text = friendInfo.Level.ToString();
                                    CommonUtils.GetComponent<UILabel>(item, mName).text = friendInfo.Name;
                                    CommonUtils.GetComponent<UILabel>(item, mFightValue).text = string.Format(StrTable.getStr(100732), friendInfo.Fight_power);
                                    //判断数据中是否有此人如果时间大于0表示还在续CD中
                                    if (mPersistenLogicMember.mFriendsInviteTimes[(uint)friendInfo.Guid].mValue >= 0)
                                    {
                                        //自己也有续CD
                                        var uiBtns = btn.GetComponents<UIButtonColor>();
                                        foreach (var btnItem in uiBtns)
                                        {
                                            btnItem.enabled = false;
                                        }
                                        CommonUtils.BrightGreyIcon(btn.GetComponentInChildren<UISprite>(), false);
                                        btn.GetComponentInChildren<UILabel>().color = Color.grey;
                                    }
                                }
                                // Lays the rows out once after all have been added.
                                itemTable.GetComponent<UITable>().Reposition();
                            }
                            else
                            {
                                // Shown when no other member is online.
                                CommonUtils.GetGameObject(mUI2DBase, mNullGongHui).SetActive(true);
                            }
                            // Set in both branches, so later visits to this tab during the same
                            // open only switch containers.
                            mNonPersistenLogicMember.mRongQiHaoYouGongHuiInit = true;
                        }
                    }
                    break;
            }
            // Runs for either tab after any build, leaving only the selected container active.
            CommonUtils.GetGameObject(mUI2DBase, mRongQiHaoYou).SetActive(type == InviteType.Friend);
            CommonUtils.GetGameObject(mUI2DBase, mRongQiGongHui).SetActive(type == InviteType.GongHui);
        }

        void FriendInviteOnClick(GameObject obj)
        {
            uint targetGuid;
            // Objects not in the index are ignored.
            if (mNonPersistenLogicMember.mRongQiHaoYouItemsIndex.TryGetValue(obj, out targetGuid))
            {
                MsgFriendInfo friendInfo = null;
                // Looks the friend up again in the snapshot to read their level and
                // guid.
                for (int i = 0; i < mNonPersistenLogicMember.mOnLineMyFriends.Count; i++)
                {
                    if (mNonPersistenLogicMember.mOnLineMyFriends[i].guid == targetGuid)
                    {
                        friendInfo = mNonPersistenLogicMember.mOnLineMyFriends[i];
                        break;
                    }
                }

                // If the guid is no longer in the snapshot, nothing is sent and no prompt appears.
                if (friendInfo != null)
                {
                    // Example: with mLevelLimit 20, a level 18 friend gets the prompt and no
                    // invite; with the default 0, every friend passes.
                    if (friendInfo.level < mNonPersistenLogicMember.mLevelLimit)
                    {
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        evt.AddParam("MSG", StrTable.getStr(100733));
                        Singleton<EventManager>.GetSingleton().PostEvent(evt);
                        // The level gate comes before the cooldown check, so a low-level friend
                        // gets this prompt even while cooling.
                        return;
                    }
                    //邀请计时小于0表示冷却已结束，可以邀请
                    if (mPersistenLogicMember.mFriendsInviteTimes[friendInfo.guid].mValue < 0)
                    {
                        // Only reached when the entry is negative, meaning ready; a cooling friend
                        // gets the prompt in the else branch.
                        MsgTeamOpt msg = new MsgTeamOpt();
                        //如果是多期，则邀请消息要改动
                        if (mNonPersistenLogicMember.mEnumTeamType == PublicEnum.eTeamType.eTT_BATTLE_DUOQI)
                        {
                            // DUOQI and XIAGU team types both send INVITE_DUOQI, and every other
                            // type sends INVITE; all three branches fill the same target and team
                            // fields.
                            msg.opt = (int)MsgTeamOpt.OperateType.INVITE_DUOQI;
                            msg.targetplayerid = (int)friendInfo.guid;
                            msg.teamtype = (int)mNonPersistenLogicMember.mEnumTeamType;
                        }
                        else if (mNonPersistenLogicMember.mEnumTeamType == PublicEnum.eTeamType.eTT_BATTLE_XIAGU)
                        {
                            msg.opt = (int)MsgTeamOpt.OperateType.INVITE_DUOQI;
                            msg.targetplayerid = (int)friendInfo.guid;
                            msg.teamtype = (int)mNonPersistenLogicMember.mEnumTeamType;
                        }
                        else
                        {
                            msg.opt = (int)MsgTeamOpt.OperateType.INVITE;
                            msg.targetplayerid = (int)friendInfo.guid;
                            msg.teamtype = (int)mNonPersistenLogicMember.mEnumTeamType;
                        }
                        // The invite is sent, then the button is greyed at once. The reply is not
                        // awaited.
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg);
                        var uiBtns = obj.GetComponents<UIButtonColor>();
                        foreach (var btnItem in uiBtns)
                        {
                            btnItem.enabled = false;
                        }
                        CommonUtils.BrightGreyIcon(obj.GetComponentInChildren<UISprite>(), false);
                        obj.GetComponentInChildren<UILabel>().color = Color.grey;
                        // Setting 0 starts the cooldown that Update counts up and ends.
                        mPersistenLogicMember.mFriendsInviteTimes[friendInfo.guid].mValue = 0;
                    }
                    else
                    {
                        // Shown when the target is still cooling from an earlier invite.
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        evt.AddParam("MSG", string.Format(StrTable.getStr(100334)));
                        Singleton<EventManager>.GetSingleton().PostEvent(evt);
                    }
                }
            }

        }


        void GongHuiFriendInviteOnClick(GameObject obj)
        {
            uint targetGuid;
            // Mirrors FriendInviteOnClick, but resolves the target from the current
            // mUnionDetailInfo member list, so a member no longer listed there gets no invite.
            if (mNonPersistenLogicMember.mRongQiHaoYouItemsIndex.TryGetValue(obj, out targetGuid))
            {
                UnionMemberInfo friendInfo = null;
                // A linear search that stops at the first member whose Guid matches.
                for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo.Count; i++)
                {
                    if (PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].Guid == targetGuid)
                    {
                        friendInfo = PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i];
                        break;
                    }
                }

                if (friendInfo != null)
                {
                    // Same level gate as for friends, compared against the member's Level.
                    if (friendInfo.Level < mNonPersistenLogicMember.mLevelLimit)
                    {
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        evt.AddParam("MSG", StrTable.getStr(100733));
                        Singleton<EventManager>.GetSingleton().PostEvent(evt);
                        return;
                    }
                    //邀请计时小于0表示冷却已结束，可以邀请
                    if (mPersistenLogicMember.mFriendsInviteTimes[(uint)friendInfo.Guid].mValue < 0)
                    {
                        // The operation is chosen the same way as for friends; here targetplayerid
                        // takes Guid without a cast.
                        MsgTeamOpt msg = new MsgTeamOpt();
                        //如果是多期，则邀请消息要改动
                        if (mNonPersistenLogicMember.mEnumTeamType == PublicEnum.eTeamType.eTT_BATTLE_DUOQI)
                        {
                            msg.opt = (int)MsgTeamOpt.OperateType.INVITE_DUOQI;
                            msg.targetplayerid = friendInfo.Guid;
                            msg.teamtype = (int)mNonPersistenLogicMember.mEnumTeamType;
                        }else if (mNonPersistenLogicMember.mEnumTeamType == PublicEnum.eTeamType.eTT_BATTLE_XIAGU)
                        {
                            msg.opt = (int)MsgTeamOpt.OperateType.INVITE_DUOQI;
                            msg.targetplayerid = friendInfo.Guid;
                            msg.teamtype = (int)mNonPersistenLogicMember.mEnumTeamType;
                        }else
                        {
                            msg.opt = (int)MsgTeamOpt.OperateType.INVITE;
                            msg.targetplayerid = friendInfo.Guid;
                            msg.teamtype = (int)mNonPersistenLogicMember.mEnumTeamType;
                        }
                        // Same greying and cooldown start as the friend handler.
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg);
                        var uiBtns = obj.GetComponents<UIButtonColor>();
                        foreach (var btnItem in uiBtns)
                        {
                            btnItem.enabled = false;
                        }
                        CommonUtils.BrightGreyIcon(obj.GetComponentInChildren<UISprite>(), false);
                        obj.GetComponentInChildren<UILabel>().color = Color.grey;
                        mPersistenLogicMember.mFriendsInviteTimes[(uint)friendInfo.Guid].mValue = 0;
                    }
                    else
                    {
                        // Same prompt as for a cooling friend.
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        evt.AddParam("MSG", string.Format(StrTable.getStr(100334)));
                        Singleton<EventManager>.GetSingleton().PostEvent(evt);
                    }
                }
            }
        }
        #region tools
        /// <summary>
        /// 获得服务器给出的相应活跃好友列表
        /// </summary>
        List<MsgFriendInfo> GetOnLineMyFriend()
        {
            // The local player's full friend list; only the online entries are copied.
            List<MsgFriendInfo> friends = PlayState.mainPlayer.Attribute.mFriendData.friends;
            List<MsgFriendInfo> onlineFriend = new List<MsgFriendInfo>();
            for (int i = 0; i < friends.Count; i++)
            {
                // Keeps only entries flagged online, in their original order. An empty result
                // makes the friend tab show its empty node.
                if (friends[i].online)
                {
                    onlineFriend.Add(friends[i]);
                }
            }
            // Returns a new list on each call, so adding or removing friends later doesn't change
            // a snapshot already stored.
            return onlineFriend;
        }
        #endregion
    }
}
