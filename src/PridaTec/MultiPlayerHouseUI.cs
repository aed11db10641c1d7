/*
 * Runs the room screen for a three-slot team dungeon. Open builds the view from a team snapshot
 * and a relic config, binds the slot and room buttons, and calls Refresh, which redraws slot
 * labels, 3D hero models and leader-only controls. Most button handlers only send team requests
 * and change nothing locally. Server replies arrive through RequestTeamOpt_Ret and the two change
 * handlers, which patch the snapshot and call Refresh again. Per-opening state lives in
 * NonPersistenLogicMember and Close tears it down, while PersistenLogicMember, created once in
 * Init, keeps the last snapshot and player slots so OpenInBackCity can rebuild or leave the room.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;
using NetProto;

namespace PridaTec
{
    /// <summary>
    /// 多人副本房间UI
    /// </summary>
    public class MultiPlayerHouseUI : BaseUI
    {
        #region
        /// <summary>
        /// Created fresh in each Open and destroyed and nulled in Close, so it is only valid while
        /// mState is open; handlers that touch it check the state first.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;
        /// <summary>
        /// Created once in Init and never cleared by Close, so the team snapshot and slot map
        /// outlive the screen itself.
        /// </summary>
        public PersistenLogicMember mPersistenLogicMember;
        /// <summary>
        /// Bound to OnEvent in Init; network events are registered on it only between Open and
        /// Close.
        /// </summary>
        private EventReceiver mEventReceiver;
        #endregion


        #region 事件
        /// <summary>
        ///非持久化事件响应
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            // Both events are routed to OnEvent, which asks the server to leave the room after a
            // connect or reconnect.
            mEventReceiver.RegisterEvent(EEventName.EN_NET_CONNECT_SUCCESS);
            mEventReceiver.RegisterEvent(EEventName.EN_NET_RECONNECT_SUCCESS_SERVER);
        }
        
        /// <summary>
        ///非持久化反注册事件响应
        /// </summary>
        private void UnRegistNonPersistenEvent()
        {
            // Must mirror RegistNonPersistenEvent exactly, otherwise OnEvent would keep firing
            // after Close while mNonPersistenLogicMember is null.
            mEventReceiver.UnregisterEvent(EEventName.EN_NET_CONNECT_SUCCESS);
            mEventReceiver.UnregisterEvent(EEventName.EN_NET_RECONNECT_SUCCESS_SERVER);
        }
        
        /// <summary>
        ///持久化事件响应
        /// </summary>
        private void RegistPersistenEvent()
        {
        }
        /// <summary>
        ///持久化事件响应
        /// </summary>
        private void UnRegistPersistenEvent()
        {
        }
        #endregion
        
        #region UI基类实现
        /// <summary>
        ///初始持久化化
        /// </summary>
        public override void Init()
        {
            // The join-state push is registered for the module's whole lifetime, not per opening,
            // so its handler must check mState itself; typeof tells the dispatcher which message
            // type to hand over.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgChangeOneTeamJoinInfoToClient, OnNET_CCMsgChangeOneTeamJoinInfoToClient, typeof(MsgChangeTeamJoinInfo));
            
            // Lives from Init to UnInit, which is what lets OpenInBackCity run while the screen is
            // closed.
            mPersistenLogicMember = new PersistenLogicMember();
            
            // The receiver must exist before Open calls RegistNonPersistenEvent on it.
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();

            // Open only proceeds when the state is anything other than open, so init is a valid
            // starting state.
            mState = UIModulesState.init;
        }
        
        /// <summary>
        ///UnInit
        /// </summary>
        public override void UnInit()
        {
            // Undoes the registration made in Init; after this the join-state push no longer
            // reaches this module.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgChangeOneTeamJoinInfoToClient);
            
            UnRegistPersistenEvent();
            
            // Dropping the receiver after UnInit means a later Open would fail until Init runs
            // again.
            mEventReceiver = null;
            
            // Marks the module as torn down so the open checks in every handler fail.
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// 打开房间界面
        /// </summary>
        public void Open(MsgOneTeamInfo teamInfo, RelicCfg relicCfg)
        {
            // Opening twice would rebind buttons and rebuild models over live ones, so a second
            // call is ignored; OpenInBackCity closes first for this reason.
            if (UIModulesState.open == mState)
            {
                return;
            }

            // Slot positions from a previous room would otherwise mix with the new team's; Refresh
            // refills the map.
            mPersistenLogicMember.mEnterFBPos.Clear();

            // 顶部UI
            uint ucFubenIndex = System.Convert.ToUInt32(relicCfg.mParam);
            // relicCfg.mParam holds the region index as text; it is parsed to look up the region
            // whose name becomes the top bar title.
            RegionPropertyCfg cfg = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(ucFubenIndex);
            // The top bar's back button is routed to ExitOnClick, so going back sends an exit
            // request instead of closing the screen directly.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(ExitOnClick, cfg.mName, null);

            // Each opening gets new model slots and a new invite timer; the last room's members
            // were released in Close.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mNonPersistenLogicMember.mMsgOneTeamInfo = teamInfo;
            // The persistent copy is what OpenInBackCity later reopens from.
            mPersistenLogicMember.mMsgOneTeamInfoBackCity = teamInfo;
            mNonPersistenLogicMember.mRelicCfg = relicCfg;

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            // Slots are named Player1 to Player3, so i runs 1..3 and the model array is indexed i
            // - 1.
            for (int i = 1; i <= 3; i++)
            {
                GameObject itemRoot = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mWuJiangItem, i)).gameObject;

                // Detail, kick and invite buttons are bound per slot; the handlers later recover
                // the slot number from the button's grandparent name.
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(itemRoot, mChaKanXiangXi), (int)UIButtonDelayType.UIButtonDelayType_Long, new UIEventListener.VoidDelegate[] { CheckDetialOnClick }, null, null, false);
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(itemRoot, mTiRen), (int)UIButtonDelayType.UIButtonDelayType_Long, new UIEventListener.VoidDelegate[] { KickOutOnClick }, null, null, false);
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(itemRoot, mInvite), (int)UIButtonDelayType.UIButtonDelayType_Change, new UIEventListener.VoidDelegate[] { InviteOnClick }, null, null, false);
                // Each slot's NGUIParticle host is cached here; Refresh attaches and removes hero
                // models on it by position.
                mNonPersistenLogicMember.m3DModel[i - 1] = CommonUtils.GetComponent<NGUIParticle>(itemRoot, mModel);
            }
            // Room-wide buttons: start or ready, join lock, hero change and one-key invite.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase.GameObject, mBeginBtn), (int)UIButtonDelayType.UIButtonDelayType_Confirm, new UIEventListener.VoidDelegate[] { BeginOnClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase.GameObject, mLockCollider), (int)UIButtonDelayType.UIButtonDelayType_No, new UIEventListener.VoidDelegate[] { ChangeJoinState }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase.GameObject, mChangeWuJiang), (int)UIButtonDelayType.UIButtonDelayType_Confirm, new UIEventListener.VoidDelegate[] { ChangeWuJiang }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase.GameObject, mYiJianInvite), (int)UIButtonDelayType.UIButtonDelayType_Confirm, new UIEventListener.VoidDelegate[] { YiJianInvite }, null, null, false);

            // Shows the player's remaining relic plays next to the daily limit from the global
            // setup.
            CommonUtils.GetComponent<UILabel>(mUI2DBase.GameObject, mShengYuCiShu).text = string.Format(StrTable.getStr(101441, "Code.txt"), PlayState.mainPlayer.mCompleteMember.mRelicPlayTimeLeft, Singleton<GlobalSetup>.GetSingleton().mTeamRelicDailyCount);


            // The screen is shown, then every other UI is hidden; Close undoes this with
            // RestoreHideAll.
            mUI2DBase.Show("");
            Singleton<UIManager>.GetSingleton().HideAll(mUI2DBase);

            // Must be set before Refresh, which returns at once unless the state is open.
            mState = UIModulesState.open;

            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatButtonAndTipsUI>().Open(UINodeTpye.ZhangJieUI);

            Refresh();

            // Starts the per-frame Update that drives the one-key invite cooldown.
            RegistUpdate();

            RegistNonPersistenEvent();

            //断线重连需要赋值
            mNonPersistenLogicMember.mMsgOneTeamInfo = teamInfo;
            // The other assignment at this spot, like this one, repeats the values set near the
            // top of Open.
            mNonPersistenLogicMember.mRelicCfg = relicCfg;
            
            OpenPost();
        }

        /// <summary>
        /// Does nothing unless open; teardown runs in a fixed order so no update, event or model
        /// callback can reach the non-persistent data after it is nulled.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                // The formation screen may have been opened from ChangeWuJiang, so it is closed
                // along with the room.
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuZhenUI>().Close();

                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                UnRegistUpdate();

                UnRegistNonPersistenEvent();

                // Releases every attached hero model and NGUIParticle before the UI object that
                // hosts them is destroyed.
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;

                // Clears the back handler that Open registered on the top bar.
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                ClosePost();
                
            }
        }

        /// <summary>
        /// Handles only the two network events registered in RegistNonPersistenEvent and returns
        /// false in every case.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                case EEventName.EN_NET_CONNECT_SUCCESS:
                case EEventName.EN_NET_RECONNECT_SUCCESS_SERVER:
                    //退出房间
                    ExitOnClick(null);
                    break;
            }
            return false;
        }
        
        /// <summary>
        /// Runs only between RegistUpdate in Open and UnRegistUpdate in Close.
        /// </summary>
        public override void Update(float deltaTime)
        {
            // The timer starts at float.MinValue, and adding a frame's deltaTime to that does not
            // change it, so it stays negative until YiJianInvite sets it to 0 and real counting
            // starts.
            mNonPersistenLogicMember.mYiJianInviteTime += deltaTime;
            // With mZDFBInviteTime at 10, for example, the button is restored on the first frame
            // after ten seconds have passed since the invite.
            if (mNonPersistenLogicMember.mYiJianInviteTime > Singleton<GlobalSetup>.GetSingleton().mZDFBInviteTime)
            {
                UIButtonColor[] aryColor = CommonUtils.GetGameObject(mUI2DBase.GameObject, mYiJianInvite).GetComponents<UIButtonColor>();
                for (int i = 0; i < aryColor.Length; i++)
                {
                    aryColor[i].enabled = false;
                }
                // Same calls as in YiJianInvite but with true and a white label, undoing the grey
                // look set there.
                CommonUtils.BrightGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase.GameObject, mYiJianInvite), true);
                CommonUtils.GetGameObject(mUI2DBase.GameObject, mYiJianInvite).GetComponentInChildren<UILabel>().color = Color.white;
                // Resetting to float.MinValue both stops the counting and makes YiJianInvite's
                // less-than-zero check pass again.
                mNonPersistenLogicMember.mYiJianInviteTime = float.MinValue;
            }
        }
        #endregion

        #region
        /// <summary>
        /// Redraws the whole room from mMsgOneTeamInfo: filled slots, empty slots, leader controls,
        /// a leadership prompt and the saved player positions. Server handlers call it after
        /// patching the snapshot.
        /// </summary>
        private void Refresh()
        {
            if (UIModulesState.open != mState)
            {
                return;
            }

            // Looked up once here to pick the ready or cancel label for a non-leader further down;
            // it is null if the player is not in the team.
            MsgTeamPlayerInfo selfPlayerInfo = GetSelfMsgTeamPlayerInfo();
            for (int i = 0; i < mNonPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer.Count; i++)
            {
                MsgTeamPlayerInfo msgTeamPlayerInfo = mNonPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[i];
                // Each player's pos (1..3) picks the slot object, so the team list's order does
                // not matter.
                GameObject itemRoot = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mWuJiangItem, msgTeamPlayerInfo.pos)).gameObject;
                CommonUtils.GetGameObject(itemRoot, mWuJiangView).SetActive(true);
                CommonUtils.GetGameObject(itemRoot, mInvite).SetActive(false);
                CommonUtils.GetComponent<UILabel>(itemRoot, mFightValue).text = msgTeamPlayerInfo.fightpow.ToString();
                CommonUtils.GetComponent<UILabel>(itemRoot, mName).text = msgTeamPlayerInfo.playername;
                CommonUtils.GetComponent<UILabel>(itemRoot, mLevel).text = msgTeamPlayerInfo.level.ToString();
                WuJiangPropertyCfg wuJiangCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)msgTeamPlayerInfo.resid);
                // The star label shows the maximum star for the hero's quality, not the star value
                // carried in the message.
                CommonUtils.GetComponent<UILabel>(itemRoot, mStar).text = Singleton<HeroStarCfgMgr>.GetSingleton().GetMaxStarByPinZhi((int)wuJiangCfg.mPinZhi).ToString();
                // The kick button appears only when the local player leads the team, and never on
                // the leader's own slot.
                CommonUtils.GetGameObject(itemRoot, mTiRen).SetActive(PlayState.mainPlayer.Attribute.mGuid == mNonPersistenLogicMember.mMsgOneTeamInfo.leaderid && msgTeamPlayerInfo.playerid != PlayState.mainPlayer.Attribute.mGuid);
                // A state of 1 means ready, both here and in BeginOnClick.
                CommonUtils.GetGameObject(itemRoot, mPreparePrompt).SetActive(msgTeamPlayerInfo.state == 1);
                //模型
                if (!mNonPersistenLogicMember.m3DModel[msgTeamPlayerInfo.pos - 1].PrefabName.Equals(wuJiangCfg.strModel) || string.IsNullOrEmpty(mNonPersistenLogicMember.m3DModel[msgTeamPlayerInfo.pos - 1].PrefabName) || null == mNonPersistenLogicMember.m3DModel[msgTeamPlayerInfo.pos - 1].mInstance)
                {
                    // The old dynamic model is unlinked from its host, detached from its parent,
                    // then removed by id, and the slot is nulled so it is not removed twice.
                    if (null != mNonPersistenLogicMember.m3DFxDynamicModel[msgTeamPlayerInfo.pos - 1])
                    {
                        mNonPersistenLogicMember.m3DFxDynamicModel[msgTeamPlayerInfo.pos - 1].mNGUIParticleParent = null;
                        mNonPersistenLogicMember.m3DFxDynamicModel[msgTeamPlayerInfo.pos - 1].mGameObject.transform.parent = null;
                        FxDyanmcModelManager.Instance().RemoveDynamicModel(mNonPersistenLogicMember.m3DFxDynamicModel[msgTeamPlayerInfo.pos - 1].mID);
                        mNonPersistenLogicMember.m3DFxDynamicModel[msgTeamPlayerInfo.pos - 1] = null;
                    }

                    mNonPersistenLogicMember.m3DModel[msgTeamPlayerInfo.pos - 1].UnHandleMatche();
                    mNonPersistenLogicMember.m3DModel[msgTeamPlayerInfo.pos - 1].HandleDelete();

                    // Scale grows with the hero's model scale; with mModelScale 1 and
                    // mModelYOffset 0.1 the scale is 162.4982 and y becomes -193.3 + 16.25 =
                    // -177.05.
                    Vector3 mScale = new Vector3(162.4982f, 162.4982f, 162.4982f) * wuJiangCfg.mModelScale;
                    Vector3 mPos = new Vector3(-13.5f, -193.3f, 1000f);
                    mPos.y += wuJiangCfg.mModelYOffset * mScale.y;

                    // Created at the origin with unit scale; the match position, rotation and
                    // scale set below place it in the UI.
                    mNonPersistenLogicMember.m3DFxDynamicModel[msgTeamPlayerInfo.pos - 1] = FxDyanmcModelManager.Instance().CreateDynamicModel(UnitType.UT_WuJiang,
                        wuJiangCfg.strModel, Vector3.zero, Quaternion.identity, Vector3.one);
                    mNonPersistenLogicMember.m3DFxDynamicModel[msgTeamPlayerInfo.pos - 1].mIsUIDynamicModel = true;
                    mNonPersistenLogicMember.m3DFxDynamicModel[msgTeamPlayerInfo.pos - 1].mNGUIParticleParent = mNonPersistenLogicMember.m3DModel[msgTeamPlayerInfo.pos - 1];
                    mNonPersistenLogicMember.m3DFxDynamicModel[msgTeamPlayerInfo.pos - 1].mNGUIParticleMatchPos = mPos;
                    mNonPersistenLogicMember.m3DFxDynamicModel[msgTeamPlayerInfo.pos - 1].mNGUIParticleMatchRot = Quaternion.Euler(0, -180, 0);
                    mNonPersistenLogicMember.m3DFxDynamicModel[msgTeamPlayerInfo.pos - 1].mNGUIParticleMatchScale = mScale;
                    // Binds the new model's GameObject to this slot's host; mInstance is then used
                    // to set the same transform directly.
                    mNonPersistenLogicMember.m3DModel[msgTeamPlayerInfo.pos - 1].HandleMatche(mNonPersistenLogicMember.m3DFxDynamicModel[msgTeamPlayerInfo.pos - 1].mGameObject);
                    
                    mNonPersistenLogicMember.m3DModel[msgTeamPlayerInfo.pos - 1].mInstance.transform.localPosition = mPos;
                    mNonPersistenLogicMember.m3DModel[msgTeamPlayerInfo.pos - 1].mInstance.transform.localRotation = Quaternion.Euler(0, -180, 0);
                    mNonPersistenLogicMember.m3DModel[msgTeamPlayerInfo.pos - 1].mInstance.transform.localScale = mScale;

                    // Starts the idle animation so the hero does not stand still in the slot.
                    FxSkillManager.Instance().PlaySkillForMovie("Idle", 1, SkillPhaseType.perform, mNonPersistenLogicMember.m3DFxDynamicModel[msgTeamPlayerInfo.pos - 1], null, 0, true);                    
                }
            }
            // Second pass over the three slots: any slot no player occupies is switched to its
            // invite button and has its model removed.
            for (int i = 0; i < 3; i++)
            {
                bool existent = false;
                // Linear search for a player whose pos is i + 1; with players at 1 and 3, only
                // slot 2 is cleared.
                for (int j = 0; j < mNonPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer.Count; j++)
                {
                    if (mNonPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[j].pos == i + 1)
                    {
                        existent = true;
                        break;
                    }
                }
                if (!existent)
                {
                    GameObject itemRoot = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mWuJiangItem, i + 1)).gameObject;
                    CommonUtils.GetGameObject(itemRoot, mWuJiangView).SetActive(false);
                    CommonUtils.GetGameObject(itemRoot, mInvite).SetActive(true);
                    
                    if (null != mNonPersistenLogicMember.m3DFxDynamicModel[i])
                    {
                        mNonPersistenLogicMember.m3DFxDynamicModel[i].mNGUIParticleParent = null;
                        mNonPersistenLogicMember.m3DFxDynamicModel[i].mGameObject.transform.parent = null;
                        FxDyanmcModelManager.Instance().RemoveDynamicModel(mNonPersistenLogicMember.m3DFxDynamicModel[i].mID);
                        mNonPersistenLogicMember.m3DFxDynamicModel[i] = null;
                    }
                    mNonPersistenLogicMember.m3DModel[i].UnHandleMatche();
                    mNonPersistenLogicMember.m3DModel[i].HandleDelete();
                }
            }

            // The leader sees the start label and the join lock; the lock mark is shown while
            // bJoin is false.
            if (PlayState.mainPlayer.Attribute.mGuid == mNonPersistenLogicMember.mMsgOneTeamInfo.leaderid)
            {
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mBeginBtnLabel).text = StrTable.getStr(100734, "Code.txt");
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLock).gameObject.SetActive(true);
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLockMark).gameObject.SetActive(!mNonPersistenLogicMember.mMsgOneTeamInfo.bJoin);
            }
            else
            {
                // A non-leader's button toggles readiness, so the label follows the player's own
                // state; a missing self entry counts as not ready.
                if(null != selfPlayerInfo && 1 == selfPlayerInfo.state)
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mBeginBtnLabel).text = StrTable.getStr(100735, "Code.txt");
                else
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mBeginBtnLabel).text = StrTable.getStr(100736, "Code.txt");
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLock).gameObject.SetActive(false);
            }
            // mTeamLeader starts true, so a team's first leader gets no prompt; the box appears
            // only when the local player becomes leader after a refresh in which they were not.
            if (false == mNonPersistenLogicMember.mTeamLeader && PlayState.mainPlayer.Attribute.mGuid == mNonPersistenLogicMember.mMsgOneTeamInfo.leaderid)
            {
                Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026, "Code.txt"),
                    string.Format(StrTable.getStr(100737, "Code.txt")),
                    "", StrTable.getStr(100028, "Code.txt"), delegate(UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }, delegate(UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    });
            }
            // Recorded after the check so the prompt shows once per change of leadership.
            mNonPersistenLogicMember.mTeamLeader = PlayState.mainPlayer.Attribute.mGuid == mNonPersistenLogicMember.mMsgOneTeamInfo.leaderid;
            //保存玩家位置，交战时用于显示
            for (int i = 0; i < mNonPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer.Count; i++)
            {
                MsgTeamPlayerInfo msgTeamPlayerInfo = mNonPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[i];
                // The indexer overwrites earlier entries for the same player; entries for players
                // who left stay until Open clears the map.
                mPersistenLogicMember.mEnterFBPos[msgTeamPlayerInfo.playerid] = msgTeamPlayerInfo.pos;
            }
        }

        /// <summary>
        /// Shows the hero of the player in the clicked slot. The slot number is parsed from the
        /// grandparent name, so PlayerN/View/XiangQing gives N.
        /// </summary>
        private void CheckDetialOnClick(GameObject obj)
        {
            if (UIModulesState.open != mState)
            {
                return;
            }
            // For example "Player2" becomes "2" and then 2; slot names that do not follow this
            // pattern would make the conversion throw.
            int iPos = System.Convert.ToInt32(obj.transform.parent.parent.name.Replace("Player", ""));
            for (int i = 0; i < mNonPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer.Count; i++)
            {
                MsgTeamPlayerInfo msgTeamPlayerInfo = mNonPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[i];
                if (msgTeamPlayerInfo.pos == iPos)
                {
                    WuJiangInfo wuJiangInfo = null;
                    //查看详细 如果为自己武将
                    if (msgTeamPlayerInfo.playerid == PlayState.mainPlayer.Attribute.mGuid)
                    {
                        wuJiangInfo = new WuJiangInfo((uint)msgTeamPlayerInfo.resid);
                        wuJiangInfo.Stars = Singleton<HeroStarCfgMgr>.GetSingleton().GetMaxStarByPinZhi((int)wuJiangInfo.WuJiangCfg.mPinZhi);
                    }
                    // Other players' heroes use the star sent by the server.
                    if (null == wuJiangInfo)
                    {
                        wuJiangInfo = new WuJiangInfo((uint)msgTeamPlayerInfo.resid);
                        wuJiangInfo.Stars = msgTeamPlayerInfo.star;
                    }
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChaKanWuJiangUI>().Open(wuJiangInfo);

                
                    break;
                }
            }
        }

        /// <summary>
        /// Asks for confirmation before sending a kick for the player in the clicked slot; nothing
        /// changes locally until the server pushes a team update.
        /// </summary>
        private void KickOutOnClick(GameObject obj)
        {
            if (UIModulesState.open != mState)
            {
                return;
            }
            // Same slot parsing as in CheckDetialOnClick.
            int iPos = System.Convert.ToInt32(obj.transform.parent.parent.name.Replace("Player", ""));
            MsgTeamPlayerInfo playerInfo = null;
            for (int i = 0; i < mNonPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer.Count; ++i)
            {
                MsgTeamPlayerInfo msgTeamPlayerInfo = mNonPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[i];
                if (msgTeamPlayerInfo.pos == iPos)
                {
                    playerInfo = msgTeamPlayerInfo;
                    break;
                }
            }
            // An empty slot has no player, so no prompt is shown.
            if (null != playerInfo)
            {
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026, "Code.txt"),
                    string.Format(StrTable.getStr(100738, "Code.txt"),
                        playerInfo.playername),
                    "", StrTable.getStr(100096, "Code.txt"), StrTable.getStr(100176, "Code.txt"), delegate(UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }, delegate(UI2DBase self)
                    {
                        // Only the second delegate sends the kick; the first and third just close
                        // the box. The closure captures playerInfo from the click.
                        MsgTeamOpt sendMsg = new MsgTeamOpt();
                        sendMsg.opt = (int)PublicEnum.TeamOpt.TO_KickOut;
                        sendMsg.targetplayerid = playerInfo.playerid;
                        sendMsg.teamtype = (int)PublicEnum.eTeamType.eTT_PVE;
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestTeamOpt, sendMsg, ENetSession.ENS_C2S);

                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }, delegate(UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    });
            }
        }

        /// <summary>
        /// Only the leader can invite. The friend invite window receives the relic's open level;
        /// others get a short prompt.
        /// </summary>
        private void InviteOnClick(UnityEngine.GameObject obj)
        {
            if (UIModulesState.open != mState)
            {
                return;
            }
            if (PlayState.mainPlayer.Attribute.mGuid == mNonPersistenLogicMember.mMsgOneTeamInfo.leaderid)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MultiPlayerFBInviteUI>().Open(MultiPlayerFBInviteUI.InviteType.Friend, PublicEnum.eTeamType.eTT_PVE, mNonPersistenLogicMember.mRelicCfg.mOpenLevel);
            }
            else
            {
                Event feedBack;
                feedBack = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                feedBack.AddParam("MSG", string.Format(StrTable.getStr(100330, "Code.txt")));
                Singleton<EventManager>.GetSingleton().PostEvent(feedBack);
            }
        }

        /// <summary>
        /// Only asks the server to leave; the screen closes later in RequestTeamOpt_Ret when
        /// TO_EXIT comes back.
        /// </summary>
        private void ExitOnClick(UnityEngine.GameObject obj)
        {
            if (UIModulesState.open != mState)
            {
                return;
            }
            MsgTeamOpt msg = new MsgTeamOpt();
            msg.opt = (int)PublicEnum.TeamOpt.TO_EXIT;
            msg.teamtype = (int)PublicEnum.eTeamType.eTT_PVE;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg, ENetSession.ENS_C2S);
        }

        /// <summary>
        /// For the leader it checks team size and readiness before requesting entry; for others it
        /// toggles their own ready state.
        /// </summary>
        private void BeginOnClick(UnityEngine.GameObject obj)
        {
            if (UIModulesState.open != mState)
            {
                return;
            }
            if (PlayState.mainPlayer.Attribute.mGuid == mNonPersistenLogicMember.mMsgOneTeamInfo.leaderid)
            {
                // Fewer than two players blocks the start and shows a one-button box.
                if (mNonPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer.Count < 2)
                {
                    Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026, "Code.txt"),
                        string.Format(StrTable.getStr(100739, "Code.txt")),
                        "", StrTable.getStr(100028, "Code.txt"), delegate(UI2DBase self)
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, delegate(UI2DBase self)
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        });
                    return;
                }
                bool allReady = true;
                // Every member, the leader included, must have state 1 for the start to go ahead.
                for (int i = 0; i < mNonPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer.Count; i++)
                {
                    if (1 != mNonPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[i].state)
                    {
                        allReady = false;
                        break;
                    }
                }
                if (false == allReady)
                {
                    Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026, "Code.txt"),
                        string.Format(StrTable.getStr(100740, "Code.txt")),
                        "", StrTable.getStr(100028, "Code.txt"), delegate(UI2DBase self)
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, delegate(UI2DBase self)
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        });
                    return;
                }
                // Two ready players get a two-button confirmation, and only its second delegate
                // sends the entry request; a full team of three sends at once below.
                if (mNonPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer.Count < 3)
                {
                    Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026, "Code.txt"),
                        string.Format(StrTable.getStr(100741, "Code.txt")),
                        "", StrTable.getStr(100096, "Code.txt"), StrTable.getStr(100176, "Code.txt"), delegate(UI2DBase self)
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, delegate(UI2DBase self)
                        {
                            MsgEnterTeamFB msg = new MsgEnterTeamFB();
                            msg.optplayerid = PlayState.mainPlayer.Attribute.mGuid;
                            msg.teamid = mNonPersistenLogicMember.mMsgOneTeamInfo.teamid;
                            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestEnterTeamFB, msg, ENetSession.ENS_C2S);

                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, delegate(UI2DBase self)
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        });
                    return;
                }
                MsgEnterTeamFB msgEnterTeamFB = new MsgEnterTeamFB();
                msgEnterTeamFB.optplayerid = PlayState.mainPlayer.Attribute.mGuid;
                msgEnterTeamFB.teamid = mNonPersistenLogicMember.mMsgOneTeamInfo.teamid;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestEnterTeamFB, msgEnterTeamFB, ENetSession.ENS_C2S);
            }
            else
            {
                MsgTeamPlayerInfo teamPlayerInfo = GetSelfMsgTeamPlayerInfo();
                MsgChangeTeamPlayerInfo msg = new MsgChangeTeamPlayerInfo();
                MsgTeamPlayerChangeInfo change = new MsgTeamPlayerChangeInfo();
                change.valuetype = ChangeTeamPlayerInfoType.CTPIT_State;
                // Flips readiness: 1 becomes 0, and anything else, including a missing entry,
                // becomes 1.
                change.value = null != teamPlayerInfo && 1 == teamPlayerInfo.state ? 0 : 1;
                msg.info.Add(change);
                msg.optplayerid = teamPlayerInfo.playerid;
                msg.teamid = mNonPersistenLogicMember.mMsgOneTeamInfo.teamid;
                msg.TeamType = ((int)PublicEnum.eTeamType.eTT_PVE);
                // The local state is not changed here; the server's change push updates the
                // snapshot and Refresh redraws the label.
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestChangeOneTeamPlayerInfo, msg, ENetSession.ENS_C2S);
            
            }
        }

        /// <summary>
        /// Only the leader can toggle whether others may join; the request carries the opposite of
        /// the current bJoin, and the local value changes only when
        /// OnNET_CCMsgChangeOneTeamJoinInfoToClient receives the push.
        /// </summary>
        private void ChangeJoinState(UnityEngine.GameObject obj)
        {
            if (UIModulesState.open != mState)
            {
                return;
            }
            if (PlayState.mainPlayer.Attribute.mGuid == mNonPersistenLogicMember.mMsgOneTeamInfo.leaderid)
            {
                MsgChangeTeamJoinInfo msg = new MsgChangeTeamJoinInfo();
                msg.optplayerid = mNonPersistenLogicMember.mMsgOneTeamInfo.leaderid;
                msg.teamid = mNonPersistenLogicMember.mMsgOneTeamInfo.teamid;
                msg.join = !mNonPersistenLogicMember.mMsgOneTeamInfo.bJoin;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestChangeOneTeamJoinInfo, msg, ENetSession.ENS_C2S);
            }
        }

        /// <summary>
        /// Sends a one-key invite when no cooldown is running, greys out the button and starts the
        /// timer that Update advances.
        /// </summary>
        private void YiJianInvite(UnityEngine.GameObject obj)
        {
            if (UIModulesState.open != mState)
            {
                return;
            }
            // A negative timer means idle, since Update resets it to float.MinValue when the
            // cooldown ends; zero or above means a cooldown is running.
            if (mNonPersistenLogicMember.mYiJianInviteTime < 0)
            {
                MsgTeamOpt msg = new MsgTeamOpt();
                msg.opt = (int)PublicEnum.TeamOpt.TO_1KEY_INVITE;
                msg.teamtype = (int)PublicEnum.eTeamType.eTT_PVE;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg, ENetSession.ENS_C2S);

                UIButtonColor[] aryColor = obj.GetComponents<UIButtonColor>();
                for (int i = 0; i < aryColor.Length; i++)
                {
                    aryColor[i].enabled = false;
                }
                CommonUtils.BrightGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase.GameObject, mYiJianInvite), false);
                obj.GetComponentInChildren<UILabel>().color = Color.grey;
                // Starting at 0 lets Update's deltaTime sum reach mZDFBInviteTime.
                mNonPersistenLogicMember.mYiJianInviteTime = 0;
            }
            else
            {
                Event feedBack;
                feedBack = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                feedBack.AddParam("MSG", string.Format(StrTable.getStr(100334, "Code.txt")));
                Singleton<EventManager>.GetSingleton().PostEvent(feedBack);
            }
        }

        /// <summary>
        /// Builds the hero list for the team formation screen: every owned hero at its maximum
        /// star, plus the relic's free heroes the player does not own, placed at the front.
        /// </summary>
        private void ChangeWuJiang(UnityEngine.GameObject obj)
        {
            // Tells the guide system this button was pressed, keyed by the object's instance id.
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());

            int curResid = GetSelfMsgTeamPlayerInfo().resid;

            List<WuJiangInfo> wujiangs = new List<WuJiangInfo>();

            for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.WuJiangData.Count; i++)
            {
                WuJiangInfo mWuJiangInfo = PlayState.mainPlayer.mCompleteMember.WuJiangData[i];
                WuJiangInfo info = new WuJiangInfo(mWuJiangInfo.WuJiangCfg, Singleton<HeroStarCfgMgr>.GetSingleton().GetMaxStarByPinZhi((int)mWuJiangInfo.WuJiangCfg.mPinZhi));
                // Copies built from owned heroes are flagged not local; the free heroes added
                // below keep the constructor's default.
                info.mIsLocal = false;
                wujiangs.Add(info);
            }

            // Each free hero is added only if no hero in the list has its index. With owned
            // indexes [5, 7] and free [7, 9], 9 is inserted and the list becomes [9, 5, 7].
            for (int i = 0; i < mNonPersistenLogicMember.mRelicCfg.mFreePlayHero.Count; ++i)
            {
                int index = mNonPersistenLogicMember.mRelicCfg.mFreePlayHero[i];
                bool add = true;
                for (int j = 0; j < wujiangs.Count; ++j)
                {
                    if (wujiangs[j].Index == index)
                    {
                        add = false;
                        break;
                    }
                }

                if (add)
                {
                    WuJiangPropertyCfg cfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)index);
                    WuJiangInfo wuJiang = new WuJiangInfo(cfg,
                        Singleton<HeroStarCfgMgr>.GetSingleton().GetMaxStarByPinZhi((int)cfg.mPinZhi));
                    // Inserting at index 0 puts later free heroes before earlier ones: free [9,
                    // 11] gives [11, 9, 5, 7].
                    wujiangs.Insert(0, wuJiang);
                }
            }

            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuZhenUI>().Open(NetProto.eFormationType.FORMATION_TYPE_TEAM_FB, 1, wujiangs);
        }

        /// <summary>
        /// Linear search of the team for the local player's entry; returns null when they are not
        /// in the team.
        /// </summary>
        NetProto.MsgTeamPlayerInfo GetSelfMsgTeamPlayerInfo()
        {
            for (int i = 0; i < mNonPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer.Count; i++)
            {
                if (mNonPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[i].playerid == PlayState.mainPlayer.Attribute.mGuid)
                {
                    return mNonPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[i];
                }
            }
            return null;
        }
        #endregion

        #region 处理服务端消息


        /// <summary>
        /// 组队操作返回
        /// </summary>
        public void RequestTeamOpt_Ret(MsgOneTeamInfo msg)
        {
            // Replies that arrive while the screen is closed are dropped, so a reply can never
            // touch the nulled per-opening data.
            if (UIModulesState.open == mState)
            {
                switch ((PublicEnum.TeamOpt)msg.Opt)
                {
                    case PublicEnum.TeamOpt.TO_Invite:
                        {
                        }
                        break;
                    case PublicEnum.TeamOpt.TO_Invite_OK:
                        {
                        }
                        break;
                    case PublicEnum.TeamOpt.TO_Invite_Refuse:
                        {
                        }
                        break;
                    case PublicEnum.TeamOpt.TO_UPDATE:
                        {
                            // The whole snapshot is replaced in both holders, so the back-to-city
                            // copy always matches the last full update.
                            mNonPersistenLogicMember.mMsgOneTeamInfo = msg;
                            mPersistenLogicMember.mMsgOneTeamInfoBackCity = msg;
                            Refresh();
                        }
                        break;
                    case PublicEnum.TeamOpt.TO_EXIT:
                    case PublicEnum.TeamOpt.TO_DESTORY:
                        {
                            // The relic config is read before Close, because Close nulls
                            // mNonPersistenLogicMember and the lobby screen needs it to reopen.
                            RelicCfg originRelicCfg = mNonPersistenLogicMember.mRelicCfg;
                            Close();
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MultiPlayerFBDatingUI>().Open(originRelicCfg);
                        }
                        break;
                    case PublicEnum.TeamOpt.TO_KickOut:
                        {
                            RelicCfg originRelicCfg = mNonPersistenLogicMember.mRelicCfg;
                            Close();
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MultiPlayerFBDatingUI>().Open(originRelicCfg);
                            // The notice box is shown after the lobby opens, so the lobby's
                            // HideAll does not hide it.
                            Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026, "Code.txt"),
                                string.Format(StrTable.getStr(100338, "Code.txt")),
                                "", StrTable.getStr(100028, "Code.txt"), delegate(UI2DBase self)
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                }, delegate(UI2DBase self)
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                });
                        }
                        break;
                    case PublicEnum.TeamOpt.TO_ERROR:
                        {
                            RelicCfg originRelicCfg = mNonPersistenLogicMember.mRelicCfg;
                            Close();
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MultiPlayerFBDatingUI>().Open(originRelicCfg);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// 小队玩家准备状态改变
        /// </summary>
        public void OnNET_CCMsgChangeOneTeamPlayerInfoToClient(NetProto.MsgChangeTeamPlayerInfo msg)
        {
            // Applies one player's field changes from the server to the snapshot and redraws;
            // pushes that arrive while closed are ignored.
            if (UIModulesState.open != mState)
            {
                return;
            }
            if (null != mNonPersistenLogicMember.mMsgOneTeamInfo)
            {
                for (int i = 0; i < mNonPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer.Count; ++i)
                {
                    // Matches the player by optplayerid; one message can carry several changes,
                    // and each is applied in order by its value type.
                    if (mNonPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[i].playerid == msg.optplayerid)
                    {
                        for (int j = 0; j < msg.info.Count; ++j )
                        {
                            NetProto.MsgTeamPlayerChangeInfo playerChangeInfo = msg.info[j];
                            // Value types other than state, hero index, star and fight power are
                            // ignored.
                            if ((int)playerChangeInfo.valuetype == (int)ChangeTeamPlayerInfoType.CTPIT_State)
                            {
                                mNonPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[i].state = playerChangeInfo.value;
                            }
                            else if (playerChangeInfo.valuetype == ChangeTeamPlayerInfoType.CTPIT_WJIndex)
                            {
                                mNonPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[i].resid = playerChangeInfo.value;
                            }
                            else if (playerChangeInfo.valuetype == ChangeTeamPlayerInfoType.CTPIT_WJStar)
                            {
                                mNonPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[i].star = playerChangeInfo.value;
                            }
                            else if (playerChangeInfo.valuetype == ChangeTeamPlayerInfoType.CTPIT_FighterPow)
                            {
                                mNonPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[i].fightpow = playerChangeInfo.value;
                            }
                        }
                    }
                }
            }
            
            // Refresh runs even when no field matched, so the view is redrawn on every push while
            // open.
            Refresh();
        }
        
        
        /// <summary>
        /// Dispatcher callback for the join-state push. It returns false while closed and true once
        /// the screen is open, whether or not a snapshot was present.
        /// </summary>
        private bool OnNET_CCMsgChangeOneTeamJoinInfoToClient(object inputStream)
        {
            if (UIModulesState.open != mState)
            {
                return false;
            }
            
            if (null != mNonPersistenLogicMember.mMsgOneTeamInfo)
            {
                // The dispatcher decodes the stream as the type given at registration in Init, so
                // the cast expects MsgChangeTeamJoinInfo.
                NetProto.MsgChangeTeamJoinInfo srvMsg = inputStream as NetProto.MsgChangeTeamJoinInfo;

                // Only bJoin is changed; Refresh then shows the lock mark when joining is
                // disabled.
                mNonPersistenLogicMember.mMsgOneTeamInfo.bJoin = srvMsg.join;

                Refresh();
            }
            
            return true;
        }


        #endregion


        #region UI属性
        /// <summary>
        /// Name of the 2D UI that Open creates and Close destroys.
        /// </summary>
        string mUIName = "ZDFBFangJian";

        /// <summary>
        /// Format for slot object names; slot 2 gives "Player2", which the click handlers turn back
        /// into the number.
        /// </summary>
        string mWuJiangItem = "Player{0}";
        /// <summary>
        /// Child paths below are relative to a PlayerN slot object; the View part is shown for
        /// filled slots and hidden for empty ones.
        /// </summary>
        string mWuJiangView = "View";
        string mFightValue = "View/FightValue";
        string mName = "View/Name";
        string mLevel = "View/Level";
        string mStar = "View/Star/Label";
        string mChaKanXiangXi = "View/XiangQing";
        string mTiRen = "View/Ti";
        string mPreparePrompt = "View/Prepare";
        string mModel = "Model";
        /// <summary>
        /// Invite button for an empty slot, shown only when no player sits there.
        /// </summary>
        string mInvite = "DianJiYaoQing";

        /// <summary>
        /// Paths below are relative to the UI root rather than to a slot.
        /// </summary>
        string mBeginBtn = "RightDown/kaiShi";
        string mBeginBtnLabel = "RightDown/kaiShi/Label";
        string mLock = "RightDown/Lock";
        string mLockCollider = "RightDown/Lock/JinZhiJiaRu";
        /// <summary>
        /// Shown while the team does not accept joining, and only for the leader.
        /// </summary>
        string mLockMark = "RightDown/Lock/JinZhiJiaRuMark";
        string mYiJianInvite = "RightDown/YaoQing";
        string mChangeWuJiang = "RightDown/GenHuanYinXiong";

        /// <summary>
        /// Label for the remaining relic plays set in Open.
        /// </summary>
        string mShengYuCiShu = "CiShu";


        #endregion


        #region 非持久逻辑数据
        /// <summary>
        /// Holds state that is valid only for one opening: the live team snapshot, the relic
        /// config, leadership tracking, three model slots indexed by pos - 1, and the invite
        /// cooldown timer.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public MsgOneTeamInfo mMsgOneTeamInfo = null;
            public RelicCfg mRelicCfg;
            
            /// <summary>
            /// Starts true so a player who is leader on first refresh gets no leadership prompt.
            /// </summary>
            public bool mTeamLeader = true;
            public FxDynamicModel[] m3DFxDynamicModel = new FxDynamicModel[3];
            public NGUIParticle[] m3DModel = new NGUIParticle[3];
            /// <summary>
            /// float.MinValue means no cooldown; see Update and YiJianInvite.
            /// </summary>
            public float mYiJianInviteTime = float.MinValue;

            /// <summary>
            /// Called by Close: each dynamic model is unlinked and removed, then each NGUIParticle
            /// host is cleared, and every array slot is nulled.
            /// </summary>
            public void Destory()
            {
                for (int i = 0; i < m3DFxDynamicModel.Length; ++i )
                {
                    if (null != m3DFxDynamicModel[i])
                    {
                        m3DFxDynamicModel[i].mNGUIParticleParent = null;
                        m3DFxDynamicModel[i].mGameObject.transform.parent = null;
                        FxDyanmcModelManager.Instance().RemoveDynamicModel(m3DFxDynamicModel[i].mID);
                        m3DFxDynamicModel[i] = null;
                    }
                }
                for (int i = 0; i < m3DModel.Length; ++i)
                {
                    if (null != m3DModel[i])
                    {
                        m3DModel[i].UnHandleMatche();
                        m3DModel[i].HandleDelete();
                        m3DModel[i] = null;
                    }
                }
            }
        }
        #endregion

        #region 持久化逻辑数据
        /// <summary>
        /// Survives Close so the last team snapshot and player positions stay available after the
        /// room screen is gone.
        /// </summary>
        public class PersistenLogicMember
        {
            /// <summary>
            /// OpenInBackCity does nothing while this is false; the shown code clears it only on
            /// the leave branch.
            /// </summary>
            public bool mBackComplete = false;
            /// <summary>
            /// Replaced on every full team update; OpenInBackCity rebuilds the room from it.
            /// </summary>
            public MsgOneTeamInfo mMsgOneTeamInfoBackCity = null;

            public Dictionary<int, int> mEnterFBPos = new Dictionary<int, int>();   // 玩家位置key:=player_guid,value:=player_pos

            /// <summary>
            /// Either rebuilds the room from the saved snapshot and asks the server for a new team,
            /// or asks to leave and drops the snapshot, depending on returnType.
            /// </summary>
            public void OpenInBackCity(PlayState.returnMainCity returnType)
            {
                if (mBackComplete && mMsgOneTeamInfoBackCity != null)
                {
                    if (returnType == PlayState.returnMainCity.re_createRoom)
                    {
                        // 将除自己之外所有已准备玩家设置为未准备
                        for(int i = 0; i < mMsgOneTeamInfoBackCity.TeamPlayer.Count; ++i)
                        {
                            if (mMsgOneTeamInfoBackCity.TeamPlayer[i].playerid != PlayState.mainPlayer.Attribute.mGuid)
                            {
                                mMsgOneTeamInfoBackCity.TeamPlayer[i].state = 0;
                            }
                        }
                        // The room is closed before Open because Open ignores calls while already
                        // open; its relic config is found by the snapshot's targetid.
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatButtonAndTipsUI>().Close();
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MultiPlayerHouseUI>().Close();
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MultiPlayerHouseUI>().Open(mMsgOneTeamInfoBackCity, Singleton<RelicCfgManager>.GetSingleton().GetRelicCfg(mMsgOneTeamInfoBackCity.targetid));

                        // The new-team request carries the same targetid, so the recreated team
                        // aims at the same dungeon.
                        MsgTeamOpt msg = new MsgTeamOpt();
                        msg.opt = (int)PublicEnum.TeamOpt.TO_NEW;
                        msg.targetid = mMsgOneTeamInfoBackCity.targetid;
                        msg.teamtype = (int)PublicEnum.eTeamType.eTT_PVE;
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg, ENetSession.ENS_C2S);
                    }
                    else
                    {
                        MsgTeamOpt msg = new MsgTeamOpt();
                        msg.opt = (int)PublicEnum.TeamOpt.TO_EXIT;
                        msg.targetid = mMsgOneTeamInfoBackCity.targetid;
                        msg.teamtype = (int)PublicEnum.eTeamType.eTT_PVE;
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg, ENetSession.ENS_C2S);
                        // After leaving, the flag and snapshot are cleared so a later call does
                        // nothing until both are set again.
                        mBackComplete = false;
                        mMsgOneTeamInfoBackCity = null;
                    }
                }
            }
        }
        #endregion
    }


}
