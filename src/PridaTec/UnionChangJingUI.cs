/*
 * Runs a union scene screen: Init creates a long-lived event receiver for building-list events and
 * queues ten scene-model steps, and Open asks the server for union info, switches render settings,
 * starts a UnionManager, builds the 2D UI, binds its buttons and red points, and requests the
 * building list. OnEvent caches that list in the persistent member and, while open, RefreshUI
 * draws each hall, mine and task building's level, contribution percentage and upgrade countdown.
 * Remaining upgrade seconds per building type live in mShengJiTimeList; Update takes one from each
 * roughly once per second and RefreshTime redraws the timers and sliders. Close undoes Open and
 * discards the per-open state, but the cached building list survives until UnInit.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using NetProto;

namespace PridaTec
{
    /// <summary>
    /// State is split in two: mPersistenLogicMember lives from Init to UnInit, while
    /// mNonPersistenLogicMember and mUI2DBase exist only between Open and Close, so any path that
    /// reads them must first see mState equal to open.
    /// </summary>
    public class UnionChangJingUI : BaseUI
    {
        /// <summary>
        /// Prefab name handed to Create2DUI in Open; the paths below are resolved relative to that
        /// UI's root object.
        /// </summary>
        private string mUIName = "GongHuiChangJingUI";

        /// <summary>
        /// Each building entry node holds children looked up by name elsewhere: "Level", "BaiFenBi"
        /// (percentage label), "JinDuDi" (slider with "Add" button and "Time" label) and "TiShi"
        /// (red point).
        /// </summary>
        private string mGangKou = "Center/GangKou";
        private string mDaTing = "Center/DaTing";
        private string mRenWu = "Center/RenWu";
        private string mShangDian = "Center/ShangDian";
        private string mKuangChang = "Center/KuangChang";
        private string mGongGao = "Center/GongGao";
        /// <summary>
        /// Label under the GongGao node that shows the union notice text; written by Open,
        /// gengxingonggao and RefreshGongGao.
        /// </summary>
        private string mGongGaoLabel = "Center/GongGao/Label";
        /// <summary>
        /// Bound in Open to a press handler rather than a click handler, so both press and release
        /// reach KillEventOnPress.
        /// </summary>
        private string mKillEvent = "KillEvent";
        /// <summary>
        /// Built fresh in every Open and dropped in Close, so its countdowns, timer accumulator and
        /// UnionManager never carry over between openings.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public RenderSettingChangeModule mRenderSettingChangeModule;
            public UnionManager mUnionManager;
            public UnityEngine.Coroutine mRefresh;
            /// <summary>
            /// Building type to remaining upgrade seconds; filled by RefreshUI and the speed-up and
            /// invest events, reduced by Update, drawn by RefreshTime, and any entry at all makes
            /// RefreshUI start the looping sound.
            /// </summary>
            public Dictionary<EUnionBuildingType,int> mShengJiTimeList = new Dictionary<EUnionBuildingType,int>() ;
            public Transform Container;
            /// <summary>
            /// Unscaled seconds gathered since the last one-second countdown tick in Update.
            /// </summary>
            public float control = 0.0f;

            /// <summary>
            /// Called by Close after UnionManager.Exit and ResumeRenderSetting, so the references
            /// it clears are no longer needed; a running mRefresh coroutine is stopped through the
            /// GameManager singleton before the field is cleared.
            /// </summary>
            public void Destory()
            {
                mRenderSettingChangeModule = null;
                mUnionManager = null;
                if (mRefresh != null)
                {
                    GameManager.GetSingleton().StopCoroutine(mRefresh);
                    mRefresh = null;
                }
            }
            
        }
        /// <summary>
        /// Created in Init and left alone by Close, so a building list that arrives while the
        /// screen is closed is kept and reused by later event handlers.
        /// </summary>
        public class PersistenLogicMember
        {
           /// <summary>
           /// Replaced whole on every UNION_BuildingList event and patched in place by the level-up
           /// handler.
           /// </summary>
           public MsgUnionBuildingList mBuildList;
        }
        private NonPersistenLogicMember mNonPersistenLogicMember ;
        public PersistenLogicMember mPersistenLogicMember ;
        /// <summary>
        /// Routes every registered event to OnEvent; created in Init before any registration and
        /// set to null in UnInit.
        /// </summary>
        EventReceiver mEventReceiver;    
        #region NonPersisten Data

        /// <summary>
        /// Registered near the end of Open and removed in Close, so these events reach OnEvent only
        /// while the screen is open; UNION_BuildingList is also in the persistent set.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.UNION_BuildingList );
            mEventReceiver.RegisterEvent(EEventName.UNION_JUANXIANEXP);
            mEventReceiver.RegisterEvent(EEventName.UNION_JIANZHUJIASU);
            mEventReceiver.RegisterEvent(EEventName.UNION_JIANZHULEVEUP);
            mEventReceiver.RegisterEvent(EEventName.EN_UNION_DETAILINFO);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.UNION_BuildingList);
            mEventReceiver.UnregisterEvent(EEventName.UNION_JUANXIANEXP);
            mEventReceiver.UnregisterEvent(EEventName.UNION_JIANZHUJIASU);
            mEventReceiver.UnregisterEvent(EEventName.UNION_JIANZHULEVEUP);
            mEventReceiver.UnregisterEvent(EEventName.EN_UNION_DETAILINFO);
        }

        #endregion

        #region Persisten Data

        /// <summary>
        /// Registered from Init until UnInit, so building-list replies are cached even when the
        /// screen is not open.
        /// </summary>
        private void RegistPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.UNION_BuildingList);
        }

        private void UnRegistPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.UNION_BuildingList);
        }

        #endregion
        
        /// <summary>
        /// mEventReceiver must exist before RegistPersistenEvent, which calls into it.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();

            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();

            // Ten queued calls get userData 0 to 9; CreateSceneModel skips its work unless Open
            // has already built the UnionManager, and Close stops whatever is still queued.
            for (int i = 0; i < 10; i++)
            {
                EnqueueInitQueue(InitQueueType.GongHuiUI_Scene, CreateSceneModel, null, i,0.08f);
            }
            mState = UIModulesState.init;
        }

        /// <summary>
        /// Removes the persistent registration before dropping the receiver it belongs to; the
        /// cached building list is left in place.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// 显示渲染设置
        /// </summary>
        public void gaibian()
        {
            // Acts only while open because mNonPersistenLogicMember is null otherwise; it calls
            // ResumeRenderSetting, the call Close uses to put render settings back.
            if (this.mState == UIModulesState.open)
            {
                mNonPersistenLogicMember.mRenderSettingChangeModule.ResumeRenderSetting();
            }
        }

        /// <summary>
        /// 隐藏渲染设置
        /// </summary>
        public void huifu()
        {
            // Open-only like gaibian; it calls ChangeRenderSetting, the same call Open makes when
            // the screen appears.
            if (this.mState == UIModulesState.open)
            {
                mNonPersistenLogicMember.mRenderSettingChangeModule.ChangeRenderSetting();
            }
        }

        public void BiaoXian(string name)
        {
            // Reads mUI2DBase.GameObject, so it needs the 2D UI created by Open.
            if (mUI2DBase.GameObject.activeSelf == false)
            {
                return;
            }
            switch (name)
            {
                case "DaTing":
                    break;
                case "ShangDian":
                    break;
                case "KuangDong":
                    break;
                case "RenWu":
                    break;
                case "GongGao":
                    break;
                case "GangKou":
                    break;
            }
        }
        public void setpos(string name, Vector3 pos)
        {
            // The child's local position becomes pos minus the root's local position; root at
            // (100, 0, 0) and pos (150, 20, 0) give (50, 20, 0). The name "KuangDong" moves the
            // node at mKuangChang.
            Vector3 delta = pos - mUI2DBase.GameObject.transform.localPosition;
            switch (name)
            {
                case "DaTing":
                    CommonUtils.GetTransform(mUI2DBase.GameObject, mDaTing).localPosition = delta;
                    break;
                case "ShangDian":
                    CommonUtils.GetTransform(mUI2DBase.GameObject, mShangDian).localPosition = delta;
                    break;
                case "KuangDong":
                    CommonUtils.GetTransform(mUI2DBase.GameObject, mKuangChang).localPosition = delta;
                    break;
                case "RenWu":
                    CommonUtils.GetTransform(mUI2DBase.GameObject, mRenWu).localPosition = delta;
                    break;
                case "GongGao":
                    CommonUtils.GetTransform(mUI2DBase.GameObject, mGongGao).localPosition = delta;
                    break;
                case "GangKou":
                    CommonUtils.GetTransform(mUI2DBase.GameObject, mGangKou).localPosition = delta;
                    break;
            }
        }
        /// <summary>
        /// A second Open while open returns at once, so the server requests, UI creation and
        /// bindings below run once per opening.
        /// </summary>
        public void Open()
        {
            if (this.mState == UIModulesState.open)
            {
                return;
            }
            // The detail reply arrives as EN_UNION_DETAILINFO and is only handled once
            // RegistNonPersistenEvent below has run and the state is open.
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestUnionBrefInfo, null);
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestUnionDetailInfo, null);
            // A new instance means mShengJiTimeList starts empty and control starts at zero on
            // every opening.
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mNonPersistenLogicMember.mRenderSettingChangeModule = new RenderSettingChangeModule(RenderSettingChangeModule.UseType.GongHui);
            mNonPersistenLogicMember.mRenderSettingChangeModule.ChangeRenderSetting();

            mNonPersistenLogicMember.mUnionManager = new UnionManager();
            // UnionManager.Enter receives this screen before the 2D UI exists; Update and
            // KillEventOnPress drive it later.
            mNonPersistenLogicMember.mUnionManager.Enter(this);

            // mUI2DBase must be set here before any GetTransform or GetComponent call that
            // follows.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

            mNonPersistenLogicMember.mUnionManager.Refresh(15);
            // Everything except this UI and the chat button UI is hidden; Close calls
            // RestoreHideAll to undo it.
            Singleton<UIManager>.GetSingleton().HideAll(new UI2DBase[] { mUI2DBase, Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatButtonAndTipsUI>().mUI2DBase});
            // Five entries get delayed click handlers through UIButtonDelayMgr; the GangKou node
            // gets none here.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mDaTing).gameObject, UIButtonDelayMgr.DelayTime.Normal, new UIEventListener.VoidDelegate[] { DaTingOnClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mRenWu).gameObject, UIButtonDelayMgr.DelayTime.Normal, new UIEventListener.VoidDelegate[] { RenWuOnClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mShangDian).gameObject, UIButtonDelayMgr.DelayTime.Normal, new UIEventListener.VoidDelegate[] { ShangDianOnClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mKuangChang).gameObject, UIButtonDelayMgr.DelayTime.Normal, new UIEventListener.VoidDelegate[] { KuangChangOnClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mGongGao).gameObject, UIButtonDelayMgr.DelayTime.Normal, new UIEventListener.VoidDelegate[] { GongGaoOnClick }, null, null, false);
            // Only this binding passes a BoolDelegate, so the handler gets true on press and false
            // on release.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mKillEvent).gameObject, UIButtonDelayMgr.DelayTime.Normal, null, new UIEventListener.BoolDelegate[] { KillEventOnPress }, null, false);
            
            // Fills the notice from the player's cached union detail so text shows before the
            // detail request above is answered.
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mGongGaoLabel).text = PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.Notice;

            mUI2DBase.Show("");
            
            // The state must be open before the building list is requested, since OnEvent only
            // calls RefreshUI for UNION_BuildingList when mState is open.
            mState = UIModulesState.open;
            RegistUpdate();
            RegistNonPersistenEvent();

            // The reply comes back as UNION_BuildingList, which OnEvent caches and, with the
            // screen now open, draws through RefreshUI.
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CSMsgGetBuildingList, null);
            

            TopUI tui = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>();
            // The top bar's back action becomes CloseOnClick, with a title from StrTable entry
            // 100429 and four currency types.
            tui.RegisterBackEvent(CloseOnClick, StrTable.getStr(100429),new List<PublicEnum.MoneyType>(){PublicEnum.MoneyType.MT_RedDiamond,PublicEnum.MoneyType.MT_BlueDiamond,PublicEnum.MoneyType.MT_UNIONBI,PublicEnum.MoneyType.MT_JinBi});
            // Three red point types attach to the TiShi child of the hall, task and shop nodes,
            // then each gets ChangeState with EN_NONE; Close unregisters the same three.
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<GongHuiChangJingDaTingRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "Center/DaTing/TiShi"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<GongHuiDaTingTaskRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "Center/RenWu/TiShi"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<GongHuiDaTingShangDianRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "Center/ShangDian/TiShi"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<GongHuiChangJingDaTingRedPoint>().ChangeState(EEventName.EN_NONE);
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<GongHuiDaTingTaskRedPoint>().ChangeState(EEventName.EN_NONE);
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<GongHuiDaTingShangDianRedPoint>().ChangeState(EEventName.EN_NONE);
            OpenPost();
            
            // ZhuDangUI is closed as the last step of opening.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhuDangUI>().Close();
        }

        /// <summary>
        /// Does the same as RefreshGongGao; OnEvent calls it for EN_UNION_DETAILINFO and it returns
        /// early unless the screen is open.
        /// </summary>
        public void gengxingonggao()
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mGongGaoLabel).text = PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.Notice;
        }

        /// <summary>
        /// Does nothing unless open, so calling it twice is harmless; the steps reverse what Open
        /// set up.
        /// </summary>
        public override void Close()
        {
            if (this.mState == UIModulesState.open)
            {                
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                // Stops pending CreateSceneModel calls queued by Init so none run after the
                // UnionManager is gone.
                StopInitQueue(InitQueueType.GongHuiUI_Scene);

                UnRegistUpdate();
                // UnionManager.Exit runs while mNonPersistenLogicMember is still set, before
                // Destory and the null assignment below.
                mNonPersistenLogicMember.mUnionManager.Exit();
                
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<GongHuiChangJingDaTingRedPoint>().UnRegisterGameObject();
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<GongHuiDaTingTaskRedPoint>().UnRegisterGameObject();
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<GongHuiDaTingShangDianRedPoint>().UnRegisterGameObject();
                UnRegistNonPersistenEvent();

                // Restores what Open changed with ChangeRenderSetting; this must come before the
                // module reference is dropped.
                mNonPersistenLogicMember.mRenderSettingChangeModule.ResumeRenderSetting();

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                // Brings back what Open hid with HideAll before this UI is hidden and destroyed.
                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;                

                mState = UIModulesState.close;

                // Stops the looping sound that RefreshUI starts while any upgrade countdown
                // exists.
                Singleton<UISoundManager>.GetSingleton().StopUISound("UISounds/UIS_037", UISoundManager.UISoundType._continue);
                ClosePost();
            }
        }

        /// <summary>
        /// Every branch returns false, including the early exits in the invest handler.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName tEventName = evt.GetName();
            switch (tEventName)
            {
                case EEventName.EN_UNION_DETAILINFO:
                    gengxingonggao();
                    break;
                case EEventName.UNION_BuildingList:
                    // The list is cached whether or not the screen is open; it is drawn only when
                    // open.
                    MsgUnionBuildingList tMsg = (MsgUnionBuildingList)evt.GetParam("info");
                    mPersistenLogicMember.mBuildList = tMsg;
                    if (this.mState == UIModulesState.open)
                    {
                        RefreshUI();
                    }
                    break;
                // The cache is updated first so the level reads in the switch below see the new
                // level; a finished upgrade resets exp and upgrade_time to zero.
                case EEventName.UNION_JIANZHULEVEUP:
                    MsgUnionBuildingLevelUp mbup = (MsgUnionBuildingLevelUp)evt.GetParam("info") ;
                    //不管为不打开刷新界面
                    for (int i = 0; i < mPersistenLogicMember.mBuildList.building_list.Count; i++)
                    {
                        if (mbup.building_index == mPersistenLogicMember.mBuildList.building_list[i].type)
                        {
                            mPersistenLogicMember.mBuildList.building_list[i].curExp = 0;
                            mPersistenLogicMember.mBuildList.building_list[i].level = mbup.cur_level;
                            mPersistenLogicMember.mBuildList.building_list[i].upgrade_time = 0 ;
                        }
                    }
                    // For the leveled building: percentage back to 0, progress bar hidden, level
                    // label updated.
                    switch (mbup.building_index)
                    {
                        case EUnionBuildingType.E_UBT_HALL:
                            CommonUtils.GetTransform(mUI2DBase.GameObject, mDaTing).FindChild("BaiFenBi").GetComponent<UILabel>().text = "[FC0301FF]( 0% )";
                            CommonUtils.GetTransform(mUI2DBase.GameObject, mDaTing).FindChild("JinDuDi").gameObject.SetActive(false);
                            CommonUtils.GetTransform(mUI2DBase.GameObject, mDaTing).FindChild("Level").GetComponent<UILabel>().text = "Lv."+mbup.cur_level.ToString();
                            // The new hall level is copied into the player's union detail, and a
                            // fresh building list is requested so RefreshUI redraws every
                            // building.
                            PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.Level =(int) mbup.cur_level;
                            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CSMsgGetBuildingList, null);
                            break;
                        case EUnionBuildingType.E_UBT_MINE:
                            CommonUtils.GetTransform(mUI2DBase.GameObject, mKuangChang).FindChild("BaiFenBi").GetComponent<UILabel>().text = "[FC0301FF]( 0% )";
                            CommonUtils.GetTransform(mUI2DBase.GameObject, mKuangChang).FindChild("JinDuDi").gameObject.SetActive(false);
                            CommonUtils.GetTransform(mUI2DBase.GameObject, mKuangChang).FindChild("Level").GetComponent<UILabel>().text = "Lv."+mbup.cur_level.ToString();
                            // Reads back the mine level just written above and looks up config key
                            // 20 + level, e.g. level 3 gives 23; zero experience there hides the
                            // percentage as a maxed building.
                            int levelhll = 0;
                            for (int i = 0; i < mPersistenLogicMember.mBuildList.building_list.Count; i++)
                            {
                                if (EUnionBuildingType.E_UBT_MINE == mPersistenLogicMember.mBuildList.building_list[i].type)
                                {
                                    levelhll = mPersistenLogicMember.mBuildList.building_list[i].level;
                                }
                            }
                            if (Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel(20*1+levelhll).mJingYan == 0)
                            {
                                CommonUtils.GetTransform(mUI2DBase.GameObject, mKuangChang).FindChild("BaiFenBi").gameObject.SetActive(false);
			                }
                            break;
                        case EUnionBuildingType.E_UBT_TASK:
			                CommonUtils.GetTransform(mUI2DBase.GameObject, mRenWu).FindChild("BaiFenBi").GetComponent<UILabel>().text = "[FC0301FF]( 0% )";
			                CommonUtils.GetTransform(mUI2DBase.GameObject, mRenWu).FindChild("JinDuDi").gameObject.SetActive(false);
			                CommonUtils.GetTransform(mUI2DBase.GameObject, mRenWu).FindChild("Level").GetComponent<UILabel>().text = "Lv."+mbup.cur_level.ToString();
                            // Same as the mine branch with key 30 + level, e.g. level 4 gives 34.
                            int levelhl = 0;
                            for (int i = 0; i < mPersistenLogicMember.mBuildList.building_list.Count; i++)
                            {
                                if (EUnionBuildingType.E_UBT_TASK == mPersistenLogicMember.mBuildList.building_list [i].type)
                                {
                                    levelhl = mPersistenLogicMember.mBuildList.building_list[i].level;
                                }
                            }
                            if (Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel(30 * 1 + levelhl).mJingYan == 0)
                            {
                                CommonUtils.GetTransform(mUI2DBase.GameObject, mRenWu).FindChild("BaiFenBi").gameObject.SetActive(false);
			                }
                            break ;
                    }
                    break;
                case EEventName.UNION_JIANZHUJIASU:
                    MsgUnionBuildingSpeedUp msp = (MsgUnionBuildingSpeedUp)evt.GetParam("info");
                    // Seconds since the Unix epoch in UTC; leftup is how far last_time is ahead of
                    // now, e.g. last_time 1,000 seconds in the future gives 1,000.
                    TimeSpan ts = DateTime.UtcNow - new DateTime(1970,1,1,0,0,0,0);
		            int leftup = (int)msp.last_time - (int)ts.TotalSeconds;
                    // Only the countdown changes here; the next one-second tick in Update redraws
                    // the time and slider through RefreshTime.
                    mNonPersistenLogicMember.mShengJiTimeList[msp.building_index] = leftup;
                    break;
                case EEventName.UNION_JUANXIANEXP:
                    // Config key is (int)type * 10 + level for the invested building; it returns
                    // early when that building is mid-upgrade (upgrade_time non-zero), missing
                    // from the cache, or at max level (mJingYan 0).
                    MsgUnionBuildingInvest mjuan = (MsgUnionBuildingInvest)evt.GetParam("info");
                    //所有建筑
                    GongHuiBuildCfg gcfg = null;
                    for (int i = 0; i < mPersistenLogicMember.mBuildList.building_list.Count; i++)
                    {
                        if (mjuan.building_index == mPersistenLogicMember.mBuildList.building_list[i].type)
                        {
                            gcfg = Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)mPersistenLogicMember.mBuildList.building_list[i].type*10+mPersistenLogicMember.mBuildList.building_list[i].level  );
                            if (mPersistenLogicMember.mBuildList.building_list[i].upgrade_time != 0)
                            {
                                return false;
                            }
                        }
                    }
                    if (gcfg == null)
                    {
                        return false;
                    }
                    //已满级
                    if (gcfg.mJingYan == 0)
                    {
                        return false;
                    }
                    switch (mjuan.building_index)
                    {
                        case EUnionBuildingType.E_UBT_HALL:
                            int jinmax =(int) gcfg.mJingYan;
                            // Integer percent: exp 45 of 200 gives 22; under 100 only the
                            // percentage label changes.
                            int jindu = ((int)mjuan.building_cur_exp ) * 100 / jinmax;
                            if (jindu < 100)
                            {
                                CommonUtils.GetTransform(mUI2DBase.GameObject, mDaTing).FindChild("BaiFenBi").GetComponent<UILabel>().text = "[FC0301FF](" + jindu.ToString() + "% )";
                            }
                            else
                            {
                                // At 100 percent or more the label takes a different colour tag,
                                // the upgrade bar shows with its speed-up button bound, and a full
                                // countdown starts.
                                CommonUtils.GetTransform(mUI2DBase.GameObject, mDaTing).FindChild("BaiFenBi").GetComponent<UILabel>().text = "[40FF00FF]( 100% )";
                                CommonUtils.GetTransform(mUI2DBase.GameObject, mDaTing).FindChild("JinDuDi").gameObject.SetActive(true);
			                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mDaTing).FindChild("JinDuDi/Add").gameObject, UIButtonDelayMgr.DelayTime.Normal, new UIEventListener.VoidDelegate[] { JiaSuOnClick }, null, null, false);
			                    CommonUtils.GetTransform(mUI2DBase.GameObject, mDaTing).FindChild("JinDuDi").GetComponent<UISlider>().value = 0 ;
			                    CommonUtils.GetTransform(mUI2DBase.GameObject, mDaTing).FindChild("JinDuDi/Time").GetComponent<UILabel>().text = "";
			                    // mTime is in minutes; mTime 90 gives 5,400 seconds, split into 1
			                    // h, 30 m, 0 s and shown as 01:30:00.
			                    int maxtime = gcfg.mTime*60;
                                int xh = maxtime / 3600;
                                int xm = (maxtime - xh * 3600) / 60;
                                int xs = (maxtime - xh * 3600 - xm * 60);
                                CommonUtils.GetTransform(mUI2DBase.GameObject, mDaTing).FindChild("JinDuDi/Time").GetComponent<UILabel>().text = xh.ToString("D2") + ":" + xm.ToString("D2") + ":" + xs.ToString("D2");
                                // The full duration is stored as the countdown so Update keeps
                                // decrementing it from here.
                                mNonPersistenLogicMember.mShengJiTimeList[mjuan.building_index] = gcfg.mTime * 60;
                            }
                            break;
                        case EUnionBuildingType.E_UBT_MINE:							
                            int jinmaxhl = (int)gcfg.mJingYan;
                            int jindu1 = ((int)mjuan.building_cur_exp) * 100 / jinmaxhl;
                            if (jindu1 < 100)
                            {
                                CommonUtils.GetTransform(mUI2DBase.GameObject, mKuangChang).FindChild("BaiFenBi").GetComponent<UILabel>().text = "[FC0301FF](" + jindu1.ToString() + "% )";
                            }
                            else
                            {
                                // The mine can only start upgrading while its level is below the
                                // hall's; hall 5 and mine 5 make it return with the label at 100
                                // percent and no bar.
                                CommonUtils.GetTransform(mUI2DBase.GameObject, mKuangChang).FindChild("BaiFenBi").GetComponent<UILabel>().text = "[FC0301FF]( 100% )";
                                int hallmax =0;
			                    for(int i = 0;i < mPersistenLogicMember.mBuildList.building_list.Count;i++)
                                {
				                    if(mPersistenLogicMember.mBuildList.building_list[i].type == EUnionBuildingType.E_UBT_HALL)
                                    {
					                    hallmax = mPersistenLogicMember.mBuildList.building_list[i].level;
				                    }
			                    }
			                    for(int i = 0;i < mPersistenLogicMember.mBuildList.building_list.Count;i++)
                                {
				                    if(mPersistenLogicMember.mBuildList.building_list[i].type == EUnionBuildingType.E_UBT_MINE &&mPersistenLogicMember.mBuildList.building_list[i].level >= hallmax)
                                    {
					                    return false;
				                    }
			                    }
			                    // Past the level check, it sets up the bar, button and countdown
			                    // the same way as the hall branch.
			                    CommonUtils.GetTransform(mUI2DBase.GameObject,mKuangChang).FindChild("JinDuDi").gameObject.SetActive(true);
			                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mKuangChang).FindChild("JinDuDi/Add").gameObject, UIButtonDelayMgr.DelayTime.Normal, new UIEventListener.VoidDelegate[] { JiaSuOnClick }, null, null, false);
			                    CommonUtils.GetTransform(mUI2DBase.GameObject, mKuangChang).FindChild("JinDuDi").GetComponent<UISlider>().value = 0 ;
			                    int maxtimehl = gcfg.mTime*60;
                                int xhhl = maxtimehl / 3600;
                                int xmhl = (maxtimehl - xhhl * 3600) / 60;
                                int xshl = (maxtimehl - xhhl * 3600 - xmhl * 60);
                                CommonUtils.GetTransform(mUI2DBase.GameObject, mKuangChang).FindChild("JinDuDi/Time").GetComponent<UILabel>().text = xhhl.ToString("D2") + ":" + xmhl.ToString("D2") + ":" + xshl.ToString("D2") ;
                                 mNonPersistenLogicMember.mShengJiTimeList[mjuan.building_index] = gcfg.mTime * 60;
                            }
                            break;
                        case EUnionBuildingType.E_UBT_TASK:
                            int jinmaxhl1 =(int) gcfg.mJingYan;
                            int jindu2 = ((int)mjuan.building_cur_exp) * 100 / jinmaxhl1;
                            if (jindu2 < 100)
                            {
                                CommonUtils.GetTransform(mUI2DBase.GameObject, mRenWu).FindChild("BaiFenBi").GetComponent<UILabel>().text = "[FC0301FF](" + jindu2.ToString() + "% )";
                            }
                            else
                            {
                                // The task building follows the same hall-level cap as the mine:
                                // task level at or above hall level returns before the bar is
                                // shown.
                                CommonUtils.GetTransform(mUI2DBase.GameObject, mRenWu).FindChild("BaiFenBi").GetComponent<UILabel>().text = "[FC0301FF]( 100% )";
                                int hallmax = 0;
			                    for(int i = 0;i < mPersistenLogicMember.mBuildList.building_list.Count;i++)
                                {
				                    if(mPersistenLogicMember.mBuildList.building_list[i].type == EUnionBuildingType.E_UBT_HALL)
                                    {
					                    hallmax = mPersistenLogicMember.mBuildList.building_list[i].level;
				                    }
			                    }
			                    for(int i = 0;i < mPersistenLogicMember.mBuildList.building_list.Count;i++)
                                {
				                    if(mPersistenLogicMember.mBuildList.building_list[i].type == EUnionBuildingType.E_UBT_TASK &&mPersistenLogicMember.mBuildList.building_list[i].level >= hallmax)
                                    {
					                    return false;
				                    }
			                    }
			                    CommonUtils.GetTransform(mUI2DBase.GameObject,mRenWu).FindChild("JinDuDi").gameObject.SetActive(true);
			                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mRenWu).FindChild("JinDuDi/Add").gameObject, UIButtonDelayMgr.DelayTime.Normal, new UIEventListener.VoidDelegate[] { JiaSuOnClick }, null, null, false);
			                    CommonUtils.GetTransform(mUI2DBase.GameObject, mRenWu).FindChild("JinDuDi").GetComponent<UISlider>().value = 0 ;
			                    int maxtimehlv = gcfg.mTime*60;
                                int xhhl1 = maxtimehlv / 3600;
                                int xmhl1 = (maxtimehlv - xhhl1 * 3600) / 60;
                                int xshl1 = (maxtimehlv - xhhl1 * 3600 - xmhl1 * 60);
                                CommonUtils.GetTransform(mUI2DBase.GameObject, mRenWu).FindChild("JinDuDi/Time").GetComponent<UILabel>().text = xhhl1.ToString("D2") + ":" + xmhl1.ToString("D2") + ":" +xshl1.ToString("D2") ;
                                mNonPersistenLogicMember.mShengJiTimeList[mjuan.building_index] = gcfg.mTime * 60;
                            }
                            break;
                }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Each cached building gets its config at (int)type * 10 + level; types other than hall,
        /// mine and task are skipped by the switch.
        /// </summary>
        private void RefreshUI()
        {
            for (int i = 0; i < mPersistenLogicMember.mBuildList.building_list.Count; i++)
            {
                GongHuiBuildCfg cfg = Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)mPersistenLogicMember.mBuildList.building_list[i].type*10+mPersistenLogicMember.mBuildList.building_list[i].level );
                switch (mPersistenLogicMember.mBuildList.building_list[i].type)
                {
			        case EUnionBuildingType.E_UBT_HALL:
                        CommonUtils.GetTransform(mUI2DBase.GameObject, mDaTing).FindChild("Level").gameObject.SetActive(true);
                        CommonUtils.GetTransform(mUI2DBase.GameObject, mDaTing).FindChild("Level").GetComponent<UILabel>().text = "Lv." + mPersistenLogicMember.mBuildList.building_list[i].level.ToString();
				        CommonUtils.GetTransform(mUI2DBase.GameObject, mDaTing).FindChild("BaiFenBi").gameObject.SetActive(true);
				        // A non-zero upgrade_time is the upgrade's end in Unix seconds; the entry
				        // shows full percentage, the bar and speed-up button, and a countdown.
				        if (mPersistenLogicMember.mBuildList.building_list[i].upgrade_time != 0)
                        {
					        CommonUtils.GetTransform(mUI2DBase.GameObject, mDaTing).FindChild("BaiFenBi").GetComponent<UILabel>().text = "[40FF00FF]( 100% )";
					        CommonUtils.GetTransform(mUI2DBase.GameObject, mDaTing).FindChild("JinDuDi").gameObject.SetActive(true);
					        Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mDaTing).FindChild("JinDuDi/Add").gameObject, UIButtonDelayMgr.DelayTime.Normal, new UIEventListener.VoidDelegate[] { JiaSuOnClick }, null, null, false);
					        TimeSpan ts = DateTime.UtcNow-new DateTime(1970,1,1,0,0,0,0);
					        int leftup = mPersistenLogicMember.mBuildList.building_list[i].upgrade_time - (int)ts.TotalSeconds;
					        int maxtimehl = cfg.mTime*60;
					        // With mTime 60 (3,600 s) and 900 s left, progress is 2,700, the
					        // slider 0.75 and the label 00:15:00; the slider is clamped to at most
					        // 1.
					        int progress = maxtimehl-leftup;
                            // Seeds the countdown that Update reduces each second.
                            mNonPersistenLogicMember.mShengJiTimeList[mPersistenLogicMember.mBuildList.building_list[i].type] = leftup ;
                            CommonUtils.GetTransform(mUI2DBase.GameObject, mDaTing).FindChild("JinDuDi").GetComponent<UISlider>().value = (float)progress / (float)maxtimehl > 1f ? 1f : (float)progress / (float)maxtimehl;
					        int lefthrup = leftup / 3600;
					        int leftminup = (leftup - lefthrup * 3600) / 60;
					        int lestslup = leftup - lefthrup * 3600 - leftminup * 60;
					        CommonUtils.GetTransform(mUI2DBase.GameObject, mDaTing).FindChild("JinDuDi/Time").GetComponent<UILabel>().text = lefthrup.ToString("D2")+":"+leftminup.ToString("D2")+":"+lestslup.ToString("D2");
				        }
				        else 
                        {
					        // Zero experience in config marks the building as maxed, so the
					        // percentage label is hidden instead of dividing by it.
					        int over =cfg.mJingYan;
					        if(over == 0)  //满级了
                            {
						        CommonUtils.GetTransform(mUI2DBase.GameObject, mDaTing).FindChild("BaiFenBi").gameObject.SetActive(false);
					        }
					        else
                            {
						        // Percent is curExp * 100 / required exp with integer division,
						        // e.g. 150 of 400 gives 37.
						        int percent =(int) mPersistenLogicMember.mBuildList.building_list[i].curExp * 100/ over;
						        CommonUtils.GetTransform(mUI2DBase.GameObject, mDaTing).FindChild("BaiFenBi").GetComponent<UILabel>().text ="[FC0301FF](" + percent.ToString()+"% )";
                                CommonUtils.GetTransform(mUI2DBase.GameObject, mDaTing).FindChild("BaiFenBi").gameObject.SetActive(true);
					        }
				        }
				        break;
			        case EUnionBuildingType.E_UBT_MINE:
                        CommonUtils.GetTransform(mUI2DBase.GameObject, mKuangChang).FindChild("Level").gameObject.SetActive(true);
				        CommonUtils.GetTransform(mUI2DBase.GameObject, mKuangChang).FindChild("Level").GetComponent<UILabel>().text = "Lv." + mPersistenLogicMember.mBuildList.building_list[i].level.ToString();
				        CommonUtils.GetTransform(mUI2DBase.GameObject, mKuangChang).FindChild("BaiFenBi").gameObject.SetActive(true);
				        if (mPersistenLogicMember.mBuildList.building_list[i].upgrade_time != 0)
                        {
					        CommonUtils.GetTransform(mUI2DBase.GameObject, mKuangChang).FindChild("BaiFenBi").GetComponent<UILabel>().text = "[40FF00FF]( 100% )";
					        CommonUtils.GetTransform(mUI2DBase.GameObject, mKuangChang).FindChild("JinDuDi").gameObject.SetActive(true);
					        Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mKuangChang).FindChild("JinDuDi/Add").gameObject , UIButtonDelayMgr.DelayTime.Normal, new UIEventListener.VoidDelegate[] { JiaSuOnClick }, null, null, false);
					        TimeSpan ts = DateTime.UtcNow-new DateTime(1970,1,1,0,0,0,0);
					        int leftup = mPersistenLogicMember.mBuildList.building_list[i].upgrade_time - (int)ts.TotalSeconds;
					        int maxtimehl = cfg.mTime*60;
                            mNonPersistenLogicMember.mShengJiTimeList[mPersistenLogicMember.mBuildList.building_list[i].type] = leftup;
					        int progress = maxtimehl-leftup;
					        CommonUtils.GetTransform(mUI2DBase.GameObject, mKuangChang).FindChild("JinDuDi").GetComponent<UISlider>().value = (float)progress / (float)maxtimehl > 1f ? 1f : (float)progress / (float)maxtimehl;
					        int lefthrup = leftup / 3600;
					        int leftminup = (leftup - lefthrup * 3600) / 60;
					        int lestslup = leftup - lefthrup * 3600 - leftminup * 60;
					        CommonUtils.GetTransform(mUI2DBase.GameObject, mKuangChang).FindChild("JinDuDi/Time").GetComponent<UILabel>().text =lefthrup.ToString("D2")+":"+leftminup.ToString("D2")+":"+lestslup.ToString("D2");
				        }
				        else
                        {
					        int over =cfg.mJingYan;
					        if(over == 0)  //满级了
                            {
						        CommonUtils.GetTransform(mUI2DBase.GameObject, mKuangChang).FindChild("BaiFenBi").gameObject.SetActive(false); ;
					        }
					        else 
                            {
						        int percent = (int)mPersistenLogicMember.mBuildList.building_list[i].curExp * 100 / over;
						        CommonUtils.GetTransform(mUI2DBase.GameObject, mKuangChang).FindChild("BaiFenBi").GetComponent<UILabel>().text ="[FC0301FF](" + percent.ToString()+"% )";
						        CommonUtils.GetTransform(mUI2DBase.GameObject, mKuangChang).FindChild("BaiFenBi").gameObject.SetActive(true);
                            }
				        }
				        break;
			        case EUnionBuildingType.E_UBT_TASK:
                        CommonUtils.GetTransform(mUI2DBase.GameObject, mRenWu).FindChild("Level").gameObject.SetActive(true) ;
				        CommonUtils.GetTransform(mUI2DBase.GameObject, mRenWu).FindChild("Level").GetComponent<UILabel>().text = "Lv." + mPersistenLogicMember.mBuildList.building_list[i].level.ToString();
				        CommonUtils.GetTransform(mUI2DBase.GameObject, mRenWu).FindChild("BaiFenBi").gameObject.SetActive(true);
				        if (mPersistenLogicMember.mBuildList.building_list[i].upgrade_time != 0 )
                        {
					        CommonUtils.GetTransform(mUI2DBase.GameObject, mRenWu).FindChild("BaiFenBi").GetComponent<UILabel>().text = "[40FF00FF]( 100% )";
					        CommonUtils.GetTransform(mUI2DBase.GameObject, mRenWu).FindChild("JinDuDi").gameObject.SetActive(true);
					        Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mRenWu).FindChild("JinDuDi/Add").gameObject , UIButtonDelayMgr.DelayTime.Normal, new UIEventListener.VoidDelegate[] { JiaSuOnClick }, null, null, false);
					        TimeSpan ts = DateTime.UtcNow-new DateTime(1970,1,1,0,0,0,0);
					        int leftup = mPersistenLogicMember.mBuildList.building_list[i].upgrade_time - (int)ts.TotalSeconds;
					        int maxtimehl = cfg.mTime*60;
					        int progress = maxtimehl-leftup;
                            mNonPersistenLogicMember.mShengJiTimeList[mPersistenLogicMember.mBuildList.building_list[i].type] = leftup;
					        CommonUtils.GetTransform(mUI2DBase.GameObject, mRenWu).FindChild("JinDuDi").GetComponent<UISlider>().value = (float)progress / (float)maxtimehl > 1f ? 1f : (float)progress / (float)maxtimehl;
					        int lefthrup = leftup / 3600;
					        int leftminup = (leftup - lefthrup * 3600) / 60;
					        int lestslup = leftup - lefthrup * 3600 - leftminup * 60;
					        CommonUtils.GetTransform(mUI2DBase.GameObject, mRenWu).FindChild("JinDuDi/Time").GetComponent<UILabel>().text = lefthrup.ToString("D2")+":"+leftminup.ToString("D2")+":"+lestslup.ToString("D2");
				        }
                        else
                        {
					        int over = cfg.mJingYan;
					        if(over == 0)  //满级了
                            {
						        CommonUtils.GetTransform(mUI2DBase.GameObject, mRenWu).FindChild("BaiFenBi").gameObject.SetActive(false) ;
					        }
					        else 
                            {
						        int  percent =(int)mPersistenLogicMember.mBuildList.building_list[i].curExp * 100/ over;
						        CommonUtils.GetTransform(mUI2DBase.GameObject, mRenWu).FindChild("BaiFenBi").GetComponent<UILabel>().text ="[FC0301FF](" + percent.ToString()+"% )";
						        CommonUtils.GetTransform(mUI2DBase.GameObject, mRenWu).FindChild("BaiFenBi").gameObject.SetActive(true);

					        }
				        }
				        break;
		        }
	        }
            // The dictionary is not cleared here, so a countdown entry stays after its building
            // leaves the upgrading state, and the sound starts if any entry exists.
            if (mNonPersistenLogicMember.mShengJiTimeList.Count > 0)
            {
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_037", UISoundManager.UISoundType._continue, 0f);
            }
        }

        /// <summary>
        /// Runs only while open; the UnionManager is updated only when the UI's root object is
        /// active.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (this.mState == UIModulesState.open)
            {
                if (mNonPersistenLogicMember.mUnionManager != null && mUI2DBase.GameObject.activeSelf)
                {
                    mNonPersistenLogicMember.mUnionManager.Update();
                }        
                // Keys are copied first so the loop can assign through the dictionary indexer
                // without enumerating its live key collection.
                List<EUnionBuildingType> tKeys = new List<EUnionBuildingType>(mNonPersistenLogicMember.mShengJiTimeList.Keys);                
                // Unscaled time keeps the countdown running regardless of Time.timeScale;
                // resetting control to zero drops any excess, so each tick spans at least one
                // second.
                mNonPersistenLogicMember.control += Time.unscaledDeltaTime;
                if (mNonPersistenLogicMember.control > 1.0f)
                {
                    for (int i = 0; i < tKeys.Count; i++)
                    {
                        mNonPersistenLogicMember.mShengJiTimeList[tKeys[i]] = mNonPersistenLogicMember.mShengJiTimeList[tKeys[i]] - 1;
                    }
                    RefreshTime();
                    mNonPersistenLogicMember.control = 0.0f;
                }                
            }
        }

        /// <summary>
        /// Redraws every countdown: time label in HH:MM:SS and slider as elapsed over total upgrade
        /// seconds, clamped at 1.
        /// </summary>
        private void RefreshTime()
        {
            List<EUnionBuildingType> tKeys = new List<EUnionBuildingType>(mNonPersistenLogicMember.mShengJiTimeList.Keys);
            for (int i = 0; i < tKeys.Count; i++)
            {
                GongHuiBuildCfg cfg = null;
                // Looks up the config for this key from the cached building list; the last
                // matching entry wins.
                for (int j = 0; j < mPersistenLogicMember.mBuildList.building_list.Count; j++)
                {
				    if (tKeys[i] == mPersistenLogicMember.mBuildList.building_list[j].type)
				    {
                        cfg = Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)mPersistenLogicMember.mBuildList.building_list[j].type * 10 + mPersistenLogicMember.mBuildList.building_list[j].level);
                    }
				}
                int maxtime = cfg.mTime * 60;
			    int progress = maxtime-mNonPersistenLogicMember.mShengJiTimeList[tKeys[i]];
			    // 3,725 seconds split into 1 hour, 2 minutes and 5 seconds and shown as 01:02:05.
			    int lefthrup = mNonPersistenLogicMember.mShengJiTimeList[tKeys[i]] / 3600;
			    int leftminup = (mNonPersistenLogicMember.mShengJiTimeList[tKeys[i]] - lefthrup * 3600) / 60;
			    int lestslup = mNonPersistenLogicMember.mShengJiTimeList[tKeys[i]] - lefthrup * 3600 - leftminup * 60;
			    switch (tKeys[i])
			    {
			        case EUnionBuildingType.E_UBT_HALL:
                        CommonUtils.GetTransform(mUI2DBase.GameObject, mDaTing).FindChild("JinDuDi/Time").GetComponent<UILabel>().text = lefthrup.ToString("D2")+":"+leftminup.ToString("D2")+":"+lestslup.ToString("D2");
				        CommonUtils.GetTransform(mUI2DBase.GameObject, mDaTing).FindChild("JinDuDi").GetComponent<UISlider>().value = (float)progress / (float)maxtime > 1f ? 1f : (float)progress / (float)maxtime;
				        break;
			        case EUnionBuildingType.E_UBT_MINE:
                        CommonUtils.GetTransform(mUI2DBase.GameObject, mKuangChang).FindChild("JinDuDi/Time").GetComponent<UILabel>().text = lefthrup.ToString("D2")+":"+leftminup.ToString("D2")+":"+lestslup.ToString("D2");
				        CommonUtils.GetTransform(mUI2DBase.GameObject, mKuangChang).FindChild("JinDuDi").GetComponent<UISlider>().value = (float)progress / (float)maxtime > 1f ? 1f : (float)progress / (float)maxtime;
				        break;
			        case EUnionBuildingType.E_UBT_TASK:
                        CommonUtils.GetTransform(mUI2DBase.GameObject, mRenWu).FindChild("JinDuDi/Time").GetComponent<UILabel>().text = lefthrup.ToString("D2")+":"+leftminup.ToString("D2")+":"+lestslup.ToString("D2");
				        CommonUtils.GetTransform(mUI2DBase.GameObject, mRenWu).FindChild("JinDuDi").GetComponent<UISlider>().value = (float)progress / (float)maxtime > 1f ? 1f : (float)progress / (float)maxtime;
				        break;
			    }
            }
        }
        /// <summary>
        /// 加速
        /// </summary>
        /// <param name="obj"></param>
        private void JiaSuOnClick(GameObject obj)
        {
            // The Add button sits under JinDuDi inside a building node, so the grandparent's name
            // picks the type; any other name leaves E_UBT_NONE, which is still passed to the
            // dialog.
            EUnionBuildingType tType = EUnionBuildingType.E_UBT_NONE;
            if (obj.transform.parent.parent.gameObject.name == "DaTing")
            {
                tType = EUnionBuildingType.E_UBT_HALL;
            }
            if (obj.transform.parent.parent.gameObject.name == "KuangChang")
            {
                tType = EUnionBuildingType.E_UBT_MINE;
            }
            if (obj.transform.parent.parent.gameObject.name == "RenWu")
            {
                tType = EUnionBuildingType.E_UBT_TASK;
            }
            
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionJianZhuJiaSuDiaLog>().Open(tType);
        }
          
        /// <summary>
        /// 港口
        /// </summary>
        /// <param name="obj"></param>
        private void GangKouOnClick(GameObject obj)
        {
        }
        /// <summary>
        /// 大厅
        /// </summary>
        /// <param name="obj"></param>
        private void DaTingOnClick(GameObject obj)
        {
            // Ends a guide step keyed by the clicked object's instance id, then sets mKillInput on
            // the UnionManager before opening the hall UI on its jibenxinxi page.
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            mNonPersistenLogicMember.mUnionManager.mKillInput = true ;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionDaTing>().Open(UnionDatingEnum.jibenxinxi);
        }
        /// <summary>
        /// 任务
        /// </summary>
        /// <param name="obj"></param>
        private void RenWuOnClick(GameObject obj)
        {
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            // A missing opening condition counts as open; otherwise ReachCondition must pass, and
            // a failed check leaves the click with no effect.
            OpeningCondition tCondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById((int)EOpeningConditionID.EOCI_UNION_MISSSION);
            if ((tCondition != null && CommonUtils.ReachCondition(tCondition.gKCondition, tCondition.levelCondition, 0, 0, false)) || tCondition == null)
            {
                mNonPersistenLogicMember.mUnionManager.mKillInput = true ;
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionTaskUI>().Open();
            }
        }
        /// <summary>
        /// 商店
        /// </summary>
        /// <param name="obj"></param>
        private void ShangDianOnClick(GameObject obj)
        {
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            // Same gate as the task button, using the union shop condition, before opening
            // CommonShopUI with the union shop type.
            OpeningCondition tCondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById((int)EOpeningConditionID.EOCI_UNION_SHOP);
            if ((tCondition != null && CommonUtils.ReachCondition(tCondition.gKCondition, tCondition.levelCondition, 0, 0, false)) || tCondition == null)
            {
                mNonPersistenLogicMember.mUnionManager.mKillInput = true ;
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CommonShopUI>().Open(EShopType.EST_UNION);
            }
        }
        /// <summary>
        /// 矿厂
        /// </summary>
        /// <param name="obj"></param>
        private void KuangChangOnClick(GameObject obj)
        {
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            // Same gate with the union mining condition; passing it leads to UnionKuangChang being
            // opened.
            OpeningCondition tCondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById((int)EOpeningConditionID.EOCI_UNION_MINING);
            if ((tCondition != null && CommonUtils.ReachCondition(tCondition.gKCondition, tCondition.levelCondition, 0, 0, false)) || tCondition == null)
            {
                System.DateTime dt = CommonUtils.TimeNow; 
                string strtimestart = dt.Year.ToString("d4") + "-" + dt.Month.ToString("d2") + "-" + dt.Day.ToString("d2") +" "+ Singleton<WarOfOreCfg>.GetSingleton().TuXiStartTime;
                string strtimeend = dt.Year.ToString() + "-" + dt.Month.ToString() + "-" + dt.Day.ToString() +" "+Singleton<WarOfOreCfg>.GetSingleton().TuXiEndTime;
                DateTime tStart = DateTime.Parse(strtimestart);
                DateTime tEnd = DateTime.Parse(strtimeend);
                if (tStart < CommonUtils.TimeNow && CommonUtils.TimeNow < tEnd)
                {
                    mNonPersistenLogicMember.mUnionManager.mKillInput = true ;
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionKuangChang>().Open();
                }
                else
                {
                    mNonPersistenLogicMember.mUnionManager.mKillInput = true ;
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionKuangChang>().Open();
                }
            }
        }
        /// <summary>
        /// 工会公告
        /// </summary>
        /// <param name="obj"></param>
        private void GongGaoOnClick(GameObject obj)
        {
            // Permission comes from the player's union job; only XiuGaiGongGao equal to 1 opens
            // the notice editor.
            if (Singleton<UnionQuanXianMgr>.GetSingleton().GetQuanXianByZhiWei((int)PlayState.mainPlayer.Attribute.mEUnionJob).XiuGaiGongGao == 1)
            {
                mNonPersistenLogicMember.mUnionManager.mKillInput = true ;
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionGongGao>().Open();
            }
            else
            {
                // Other players get a short prompt with StrTable text 101052, posted through
                // EventManager.
                Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                e.AddParam("MSG", StrTable.getStr(101052));
                Singleton<EventManager>.GetSingleton().PostEvent(e);
            }
        }
        /// <summary>
        /// 刷新工会公告
        /// </summary>
        public void RefreshGongGao()
        {
            // Same open check and label write as gengxingonggao, reading the notice from the
            // player's cached union detail.
            if (this.mState != UIModulesState.open)
            {
                return;
            }
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mGongGaoLabel).text = PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.Notice;
        }
        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="obj"></param>
        private void CloseOnClick(GameObject obj)
        {
            // Clears the chapter selection and closes GuanKaXiangXiUI before this screen closes.
            ChapterGuanKaControl.ClearCurSelectInfo();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<GuanKaXiangXiUI>().Close();
            Close();
            // After closing, a movie region switches to the main city locally, any other
            // non-main-city region asks the server to go back, and the main city itself needs
            // nothing.
            if (Region.getRegionType(PlayState.regionResId) == PublicEnum.ERegionType.ERT_Movie)
            {
                (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).OnClientChangeRegion((uint)PublicEnum.ERegionType.ERT_MainCity);
            }
            else if (Region.getRegionType(PlayState.regionResId) != PublicEnum.ERegionType.ERT_MainCity)
            {
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity,null);
            }   
        }

        private void KillEventOnPress(GameObject obj,bool state)
        {
            if (mNonPersistenLogicMember.mUnionManager != null)
            {
                // Pressing sets mKillInput false and releasing sets it true, and the manager is
                // updated at once instead of waiting for the next frame.
                mNonPersistenLogicMember.mUnionManager.mKillInput = !state;
                mNonPersistenLogicMember.mUnionManager.Update();
            }
        }
        private void CreateSceneModel(object userData)
        {
            // Queued by Init with indices 0 to 9; before Open, or after Close, there is no
            // UnionManager and the call does nothing.
            if (mNonPersistenLogicMember != null && mNonPersistenLogicMember.mUnionManager != null)
            {
                mNonPersistenLogicMember.mUnionManager.CreateSceneModel(userData);
            }
        }
    }//class
}//namespace
