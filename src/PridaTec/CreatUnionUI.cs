/*
 * Drives a union screen with two tabs: a paged, searchable list of existing unions that the player
 * can apply to, and a form for founding a new union. Init must run first, because Open registers
 * event names on the EventReceiver that Init creates. Open builds the 2D UI, wires buttons and
 * inputs, and asks the server for list page 1. Server replies arrive as events in OnEvent, which
 * renders list pages through MsgCallBacKByLiebiao, or, on a join or create result, opens ZhuDangUI
 * and UnionChangJingUI and closes this screen. Per-open state lives in the static
 * NonPersistenLogicMember that Open creates and Close releases, so the list callbacks check mState
 * before using it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetProto;
namespace PridaTec
{
    public class CreatUnionUI : BaseUI
    {
        /// <summary>
        /// Holds the state of one opening of the screen. Open creates a fresh instance, and Close
        /// calls Destory and then drops it, so nothing here outlives a single open/close cycle.
        /// </summary>
        public class NonPersistenLogicMember
        {
            /// <summary>
            /// Pooled row controllers for the list, one per instantiated row. MsgCallBacKByLiebiao
            /// never creates more than seven, and WrapCallBack reuses them by wrap index.
            /// </summary>
            public List<UnionLieBiaoItem> mItems = new List<UnionLieBiaoItem>();
            /// <summary>
            /// Icon chosen for a new union; EN_UNIONICON sets it. SendCreatUnion refuses to send
            /// while it is still the empty string.
            /// </summary>
            public string mCurUnionIcon = "";
            /// <summary>
            /// Every sprite name in the union atlas. Open fills it, and the random-icon picks and
            /// the icon chooser draw from it.
            /// </summary>
            public List<string> mHuiZhangIcon = new List<string>();
            /// <summary>
            /// Last list reply from the server. JiaRuOnClick, WrapCallBack and KuaiShuJiaRuClick
            /// read rows from it, so it must match what the list is showing.
            /// </summary>
            public CCMsgRequestUnions_Ret UnionDateList = new CCMsgRequestUnions_Ret();
            /// <summary>
            /// Maps a row's root GameObject to the real index UIWrapContent last gave it (zero or
            /// negative). JiaRuOnClick uses it to find which union a clicked row stands for.
            /// </summary>
            public Dictionary<GameObject, int> mItemRealIndex = new Dictionary<GameObject, int>();
            public Dictionary<CUnionSimpleInfo, int> mRealShuJu = new Dictionary<CUnionSimpleInfo, int>();
            /// <summary>
            /// Page the player is asking for. The arrow buttons change it and clamp it to the range
            /// 1..mMaxYeShu, and each list reply resets it to the page actually received.
            /// </summary>
            public int mYeShu = 1;
            /// <summary>
            /// Total page count from the last reply, clamped to at least 1.
            /// </summary>
            public int mMaxYeShu = 100;
            /// <summary>
            /// Page the last reply reported. It starts at 1000 so that, before any reply arrives,
            /// an arrow click never matches it and always sends a request.
            /// </summary>
            public int mLastYeShu = 1000;
            /// <summary>
            /// Name length seen on the previous change of the create-name field, used by OnSubmitX
            /// to warn only while the text grows.
            /// </summary>
            public int zishu = 0;
            public void Destory()
            {
                mItems.Clear();
                mHuiZhangIcon.Clear();
            }
        }
        /// <summary>
        /// Name of the UI prefab that Open passes to Create2DUI.
        /// </summary>
        private string mUIName = "ChuangJianGongHui";
        /// <summary>
        /// Paths from here down are looked up under the root of the created UI with GetTransform.
        /// The last segments of this path and of mCreatGonghui are the object names that CutTag
        /// switches on.
        /// </summary>
        private string mLiebiao = "XuanXiang/Liebiao";
        private string mCreatGonghui = "XuanXiang/CreatGonghui";
        private string mLiebiaoLable = "XuanXiang/LiebiaoLable";
        private string mCreatGonghuiLable = "XuanXiang/CreatGonghuiLable";
        /// <summary>
        /// Root of the list tab, shown and hidden as a whole by CutTag.
        /// </summary>
        private string mLiebiaoPrefab = "XuanXiang/PrefabCut/ChuangJianGongHui_LieBiao";
        /// <summary>
        /// Root of the create tab, shown and hidden as a whole by CutTag.
        /// </summary>
        private string mCreatPrefab = "XuanXiang/PrefabCut/ChuangJianGongHui_ChuangJian";
        private string mYeshu = "XuanXiang/PrefabCut/ChuangJianGongHui_LieBiao/LineValue";
        /// <summary>
        /// UIWrapContent that recycles the list rows. Its parent must carry the UIScrollView that
        /// MsgCallBacKByLiebiao resets.
        /// </summary>
        private string mWrap = "XuanXiang/PrefabCut/ChuangJianGongHui_LieBiao/Scroll View/Wrap";
        /// <summary>
        /// Prefab loaded by ResourceManager for each list row.
        /// </summary>
        private string mGonghuiLiebiaoItem = "ChuangJianGongHui_LieBiao_Item";
        /// <summary>
        /// Search input whose text filters the list requests.
        /// </summary>
        private string mInput = "XuanXiang/PrefabCut/ChuangJianGongHui_LieBiao/MingCheng";
        private string mSousuo = "XuanXiang/PrefabCut/ChuangJianGongHui_LieBiao/SouShuo";
        /// <summary>
        /// Placeholder shown when a reply holds no unions; it is toggled against mUP.
        /// </summary>
        private string mIsKong = "XuanXiang/PrefabCut/ChuangJianGongHui_LieBiao/IsEmpty";
        private string mUP = "XuanXiang/PrefabCut/ChuangJianGongHui_LieBiao/UP";
        private string mKuaiShuJiaRu = "XuanXiang/PrefabCut/ChuangJianGongHui_LieBiao/KuaiShuJiaRu";
        private string mLeft = "XuanXiang/PrefabCut/ChuangJianGongHui_LieBiao/Left";
        private string mRight = "XuanXiang/PrefabCut/ChuangJianGongHui_LieBiao/Right";

        private string mRand = "Rand";
        private string mRand1 = "Rand1";
        private string mUnionIcon = "Icon";
        private string mUnionNmae = "GongHuiMingCeng";
        private string mHuizhangName = "HuiZhangMingCheng";
        private string mUnionRenShu = "RenShu";
        private string mJionXianZhi = "XianZhi";
        private string mJionTiaojian = "XuShengQing";
        private string mXuShengQing = "XuShengQing";
        /// <summary>
        /// Child of each list row holding the join button. MsgCallBacKByLiebiao hooks its onClick
        /// to JiaRuOnClick, so that handler reaches the row root through the button's parent.
        /// </summary>
        private string mJiaRu = "JiaRu";
        private string mManyuan = "YiManYuan";
        /// <summary>
        /// Child marking a row as already applied. JiaRuOnClick finds it by the same literal name.
        /// </summary>
        private string mYiShenqing = "YiShengQing";



        /// <summary>
        /// Paths from here down belong to the create tab.
        /// </summary>
        private string mLevelLimit = "XuanXiang/PrefabCut/ChuangJianGongHui_ChuangJian/DengJiXianZhi";
        private string mInputName = "XuanXiang/PrefabCut/ChuangJianGongHui_ChuangJian/MingCheng";
        /// <summary>
        /// Label read as the new union's name. OnSubmitX measures it and SendCreatUnion sends its
        /// text.
        /// </summary>
        private string mCreatName = "XuanXiang/PrefabCut/ChuangJianGongHui_ChuangJian/MingCheng/Value";
        /// <summary>
        /// Sprite that shows the chosen union icon. Clicking it opens the icon chooser through
        /// ChangeHuiZhang.
        /// </summary>
        private string mHuiZhang = "XuanXiang/PrefabCut/ChuangJianGongHui_ChuangJian/WeiZhang/Icon";
        private string mNeedRMB = "XuanXiang/PrefabCut/ChuangJianGongHui_ChuangJian/ChuangJianFeiYong/Value";
        private string mChuangJian = "XuanXiang/PrefabCut/ChuangJianGongHui_ChuangJian/ChuangJianGongHui";
        private string mSuiJiHuiZhang = "XuanXiang/PrefabCut/ChuangJianGongHui_ChuangJian/WeiZhang/SuiJi";
        Dictionary<GameObject, int> LieObjDic = new Dictionary<GameObject, int>();
        /// <summary>
        /// Static flag set to true when the player has founded or joined a union through this
        /// screen; it is readable without an instance.
        /// </summary>
        public static bool mCreateUnionOK = false;
        /// <summary>
        /// Receives the event names that RegistNonPersistenEvent registers and forwards them to
        /// OnEvent. Init creates it and UnInit drops it.
        /// </summary>
        EventReceiver mEventReceiver = null;
        UISprite Liebiao = null;
        UISprite CreatUnion = null;
        UILabel LiebiaoText = null;
        UILabel CreatTetx = null;
        Transform LiebiaoPrefab = null;
        Transform CreatPrefab = null;
        UILabel CurYeshu = null;
        UIWrapContent Wrap = null;
        UIInput Input = null;
        UILabel LevelLimit = null;
        UILabel UnionName = null;
        UISprite CreatUnionIcon = null;
        UILabel CreatNeedRMB = null;
        /// <summary>
        /// Static so the state is reachable from anywhere, but it is null whenever the screen is
        /// closed.
        /// </summary>
        public static NonPersistenLogicMember mNonPersistenLogicMember = null;
        bool IsRequestLiebiao = false;
        int mCurYesuh = 1;
        #region 参数
        /// <summary>
        /// 注册非持久事件
        /// </summary>
        void RegistNonPersistenEvent()
        {
            // These five events are the server replies and UI signals this screen reacts to. They
            // stay registered only while the screen is open, so the same set must be removed in
            // UnRegistNonPersistenEvent.
            mEventReceiver.RegisterEvent(EEventName.EN_UNIONICON);
            mEventReceiver.RegisterEvent(EEventName.EN_CLOSE_UNIONCREATEANDJOIN_UI);
            mEventReceiver.RegisterEvent(EEventName.EN_REQUESTUNIONS);
            mEventReceiver.RegisterEvent(EEventName.EN_UNION_PLAYERJOINRET);
            mEventReceiver.RegisterEvent(EEventName.EN_UNION_REQUESTERJOININUNIONRET);
        }
        /// <summary>
        /// 取消注册非持久事件
        /// </summary>
        void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_UNIONICON);
            mEventReceiver.UnregisterEvent(EEventName.EN_CLOSE_UNIONCREATEANDJOIN_UI);
            mEventReceiver.UnregisterEvent(EEventName.EN_REQUESTUNIONS);
            mEventReceiver.UnregisterEvent(EEventName.EN_UNION_PLAYERJOINRET);
            mEventReceiver.UnregisterEvent(EEventName.EN_UNION_REQUESTERJOININUNIONRET);
        }
        #endregion
        #region BaseUI override
        /// <summary>
        /// Creating the receiver here, and not in Open, is what lets Open register events on it;
        /// Open depends on Init having run.
        /// </summary>
        public override void Init()
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mState = UIModulesState.init;
        }
        /// <summary>
        /// Drops the receiver, so Init must run again before the next Open.
        /// </summary>
        public override void UnInit()
        {
            base.UnRegistUpdate();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }
        /// <summary>
        /// Runs only from the open state, so repeated calls are harmless. The order matters: other
        /// UIs are restored and events unregistered before the logic member is nulled, the TopUI
        /// back handler is removed, and only then are the 2D UI hidden and destroyed. After this,
        /// mNonPersistenLogicMember is null, and any handler that still fires must not touch it.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UIManager.GetSingleton().RestoreHideAll();
                base.UnRegistUpdate();
                this.UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                NewUIModulesManager.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                this.mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(this.mUI2DBase);
                this.mUI2DBase = null;
                mState = UIModulesState.close;
                this.ClosePost("");
            }
        }
        /// <summary>
        /// Dispatches registered events. Each case reads its payload from the "info" parameter, and
        /// the method always returns false.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                // Stores the chosen icon and shows it on the create tab. Open and SuiJiHuiZhang
                // post this event themselves with a random atlas sprite.
                case EEventName.EN_UNIONICON:
                    {
                        string Icon = evt.GetParam("info") as string;
                        mNonPersistenLogicMember.mCurUnionIcon = Icon;
                        CommonUtils.SetIcon(CreatUnionIcon, Union.GetSingleton().Atlas, Icon);
                        CreatUnionIcon.spriteName = Icon;
                    }
                    break;
                // Same exit path as a successful join: ZhuDangUI opens before Close, and
                // UnionChangJingUI opens after it.
                case EEventName.EN_CLOSE_UNIONCREATEANDJOIN_UI:
                    {
                        mCreateUnionOK = true;
                        NewUIModulesManager.GetSingleton().GetUIModules<ZhuDangUI>().Open();
                        Close();
                        NewUIModulesManager.GetSingleton().GetUIModules<UnionChangJingUI>().Open();
                    }
                    break;
                // A list page arrived; it is stored and rendered.
                case EEventName.EN_REQUESTUNIONS:
                    IsRequestLiebiao = true;
                    CCMsgRequestUnions_Ret msg = evt.GetParam("info") as CCMsgRequestUnions_Ret;
                    mNonPersistenLogicMember.UnionDateList = msg;
                    MsgCallBacKByLiebiao(msg);
                    break;
                // When the reply reports success, the player is treated as now in a union: a short
                // prompt shows and the screen moves on as for a created union. A failed reply
                // changes nothing.
                case EEventName.EN_UNION_REQUESTERJOININUNIONRET:
                    CCMsgNotifyUnionManagerRequesterJoinInUnion_Ret Ret5 = evt.GetParam("info") as CCMsgNotifyUnionManagerRequesterJoinInUnion_Ret;
                    if (Ret5.Success)
                    {
                        mCreateUnionOK = true;
                        Event evt1 = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        evt1.AddParam("MSG", StrTable.getStr(100486));
                        EventManager.GetSingleton().PostEvent(evt1);
                        NewUIModulesManager.GetSingleton().GetUIModules<ZhuDangUI>().Open();
                        Close();
                        NewUIModulesManager.GetSingleton().GetUIModules<UnionChangJingUI>().Open();
                    }
                    break;
                // On success, the player's cached union membership, job and union name are set
                // locally, and union details are requested before moving to the union screens. On
                // failure, a short prompt picked by the reason shows; reasons not listed here show
                // nothing.
                case EEventName.EN_UNION_PLAYERJOINRET:
                    {
                        CCMsgNotifyPlayerJoinInUnion_Ret Ret1 = evt.GetParam("info") as CCMsgNotifyPlayerJoinInUnion_Ret;
                        if (Ret1.Success)
                        {
                            Event evt2 = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            string str = StrTable.getStr(100487);
                            evt2.AddParam("MSG", string.Format(str, Ret1.UnionName));
                            EventManager.GetSingleton().PostEvent(evt2);
                            PlayState.mainPlayer.Attribute.mHaveUnion = true;
                            PlayState.mainPlayer.Attribute.mEUnionJob = EUnionJob.EUJ_Member;
                            PlayState.mainPlayer.Attribute.UnionName = Ret1.UnionName;
                            NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestUnionDetailInfo, null);
                            NewUIModulesManager.GetSingleton().GetUIModules<ZhuDangUI>().Open();
                            Close();
                            NewUIModulesManager.GetSingleton().GetUIModules<UnionChangJingUI>().Open();
                        }
                        else
                        {
                            EFailJoinInUnionReason fReason = Ret1.FailReason;
                            switch (fReason)
                            {
                                case EFailJoinInUnionReason.EFJIUR_LEVEL:
                                    {
                                        Event evt3 = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                        evt3.AddParam("MSG", StrTable.getStr(100488));
                                        EventManager.GetSingleton().PostEvent(evt3);
                                    }
                                    break;
                                case EFailJoinInUnionReason.EFJIUR_ALREADYHAVEUNION:
                                    {
                                        Event evt3 = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                        evt3.AddParam("MSG", StrTable.getStr(100170));
                                        EventManager.GetSingleton().PostEvent(evt3);
                                    }
                                    break;
                                case EFailJoinInUnionReason.EFJIUR_MAXMEMBERCOUNT:
                                    {
                                        Event evt3 = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                        evt3.AddParam("MSG", StrTable.getStr(100171));
                                        EventManager.GetSingleton().PostEvent(evt3);
                                    }
                                    break;
                                case EFailJoinInUnionReason.EFJIUR_NOTPERMITEJOIN:
                                    {
                                        Event evt3 = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                        evt3.AddParam("MSG", StrTable.getStr(100172));
                                        EventManager.GetSingleton().PostEvent(evt3);
                                    }
                                    break;
                                case EFailJoinInUnionReason.EFJIUR_QUITUNIONCDTIME:
                                    {
                                        Event evt3 = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                        evt3.AddParam("MSG", StrTable.getStr(100173));
                                        EventManager.GetSingleton().PostEvent(evt3);
                                    }
                                    break;
                            }
                        }
                    }
                    break;
            }
            return false;
        }
        public override void Update(float deltaTime)
        {
        }
        /// <summary>
        /// 创建UI
        /// </summary>                        
        public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            this.mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            // Hides the other UIs while this one shows; Close undoes this with RestoreHideAll.
            UIManager.GetSingleton().HideAll(this.mUI2DBase);
            mState = UIModulesState.open;
            RegistNonPersistenEvent();
            this.mUI2DBase.Show("");
            Liebiao = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLiebiao).GetComponent<UISprite>();
            LiebiaoText = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLiebiaoLable).GetComponent<UILabel>();
            LiebiaoPrefab = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLiebiaoPrefab);
            CreatUnion = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCreatGonghui).GetComponent<UISprite>();
            mNonPersistenLogicMember.mHuiZhangIcon = CommonUtils.GetTheAtlasAllSprite(Union.GetSingleton().Atlas);
            CreatTetx = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCreatGonghuiLable).GetComponent<UILabel>();
            CreatPrefab = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCreatPrefab);
            CurYeshu = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mYeshu).GetComponent<UILabel>();
            Wrap = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWrap).GetComponent<UIWrapContent>();
            Input = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mInput).GetComponent<UIInput>();
            // Both inputs report on every text change: the create-name field drives the length
            // warning, and the search field drives the reset to the unfiltered list.
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mInputName).GetComponent<UIInput>().onChange.Add(new EventDelegate(OnSubmitX));
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mInput).GetComponent<UIInput>().onChange.Add(new EventDelegate(OnSubmitX1));
            LevelLimit = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLevelLimit).GetComponent<UILabel>();
            CreatUnionIcon = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mHuiZhang).GetComponent<UISprite>();
            CreatNeedRMB = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mNeedRMB).GetComponent<UILabel>();
            UnionName = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCreatName).GetComponent<UILabel>();
            // Both tab headers share CutTag, which tells them apart by GameObject name.
            UIButtonDelayMgr.GetSingleton().Bind(this, Liebiao.gameObject, ButtonTransitionType.None, new UIEventListener.VoidDelegate[] { CutTag }, null, null, false);
            UIButtonDelayMgr.GetSingleton().Bind(this, CreatUnion.gameObject, ButtonTransitionType.None, new UIEventListener.VoidDelegate[] { CutTag }, null, null, false);
            UIButtonDelayMgr.GetSingleton().Bind(this, CreatUnionIcon.gameObject, ButtonTransitionType.None, new UIEventListener.VoidDelegate[] { ChangeHuiZhang }, null, null, false);
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSousuo).gameObject, ButtonTransitionType.CustomMutualExclusionAlpha, new UIEventListener.VoidDelegate[] { SouSuoUnion }, null, null, false);
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKuaiShuJiaRu).gameObject, ButtonTransitionType.CustomMutualExclusionAlpha, new UIEventListener.VoidDelegate[] { KuaiShuJiaRuClick }, null, null, false);
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSuiJiHuiZhang).gameObject, ButtonTransitionType.CustomMutualExclusionAlpha, new UIEventListener.VoidDelegate[] { SuiJiHuiZhang }, null, null, false);
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mChuangJian).gameObject, ButtonTransitionType.CustomMutualExclusionAlpha, new UIEventListener.VoidDelegate[] { SendCreatUnion }, null, null, false);
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLeft).gameObject, ButtonTransitionType.CustomMutualExclusionAlpha, new UIEventListener.VoidDelegate[] { LeftOnClick }, null, null, false);
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRight).gameObject, ButtonTransitionType.CustomMutualExclusionAlpha, new UIEventListener.VoidDelegate[] { RightOnClick }, null, null, false);
            // The TopUI back button closes this screen; Close unregisters it again.
            NewUIModulesManager.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(new UIEventListener.VoidDelegate(OnClickClose), StrTable.getStr(100443), null);
            // The first list request carries only page 1 and no name filter.
            CCMsgUnionFuzzyName msg = new CCMsgUnionFuzzyName();
            msg.page_count = 1;
            NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestUnionList, msg);
            LevelLimit.text = string.Format(StrTable.getStr(100489), Union.GetSingleton().CreatUnionLimit);
            CreatNeedRMB.text = Union.GetSingleton().CreatUnionRMB.ToString();
            // UnityEngine.Random.Range with int bounds excludes the upper bound, so the index
            // falls in 0..Count-1 of the atlas sprite list.
            int index = UnityEngine.Random.Range(0, mNonPersistenLogicMember.mHuiZhangIcon.Count);
            Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_UNIONICON);
            evt.AddParam("info", mNonPersistenLogicMember.mHuiZhangIcon[index]);
            EventManager.GetSingleton().PostEvent(evt);
            OpenPost();
        }
        /// <summary>
        /// Steps one page back, never below 1. A request goes out only when the target differs from
        /// the page last shown. For example, on page 1 the value goes 1 to 0, is clamped back to 1,
        /// matches mLastYeShu and sends nothing. The search text is included so paging stays inside
        /// the current search.
        /// </summary>
        void LeftOnClick(GameObject obj)
        {
            mNonPersistenLogicMember.mYeShu--;
            if (mNonPersistenLogicMember.mYeShu <= 1)
            {
                mNonPersistenLogicMember.mYeShu = 1;
            }
            if (mNonPersistenLogicMember.mYeShu != mNonPersistenLogicMember.mLastYeShu)
            {
                CCMsgUnionFuzzyName msg = new CCMsgUnionFuzzyName();
                msg.UnionName = Input.value;
                msg.page_count = mNonPersistenLogicMember.mYeShu;
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestUnionList, msg);
            }
        }
        /// <summary>
        /// Steps one page forward, never past mMaxYeShu, and requests only a page different from
        /// the one shown. For example, with 3 pages while viewing page 3, the value goes 3 to 4, is
        /// clamped to 3, equals mLastYeShu and sends nothing.
        /// </summary>
        void RightOnClick(GameObject obj)
        {
            mNonPersistenLogicMember.mYeShu++;
            if (mNonPersistenLogicMember.mYeShu >= mNonPersistenLogicMember.mMaxYeShu)
            {
                mNonPersistenLogicMember.mYeShu = mNonPersistenLogicMember.mMaxYeShu;
            }
            if (mNonPersistenLogicMember.mYeShu != mNonPersistenLogicMember.mLastYeShu)
            {
                CCMsgUnionFuzzyName msg = new CCMsgUnionFuzzyName();
                msg.UnionName = Input.value;
                msg.page_count = mNonPersistenLogicMember.mYeShu;
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestUnionList, msg);
            }
        }
        /// <summary>
        /// Warns with a short prompt when the name reaches 7 or more characters and has grown since
        /// the last change. Typing from 6 to 7 or from 7 to 8 warns; deleting from 8 to 7 does not,
        /// because 7 is not greater than the stored 8. The stored length is updated in both
        /// branches.
        /// </summary>
        void OnSubmitX()
        {
            if (UnionName.text.Length >= 7 && UnionName.text.Length > mNonPersistenLogicMember.zishu)
            {
                mNonPersistenLogicMember.zishu = UnionName.text.Length;
                Event evt1 = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt1.AddParam("MSG", StrTable.getStr(100490));
                EventManager.GetSingleton().PostEvent(evt1);
            }
            else
            {
                mNonPersistenLogicMember.zishu = UnionName.text.Length;
            }

        }
        /// <summary>
        /// When the search field is emptied, the unfiltered page 1 is requested again, so the list
        /// leaves the search results.
        /// </summary>
        void OnSubmitX1()
        {
            if (Input.value.Length <= 0)
            {
                CCMsgUnionFuzzyName msg = new CCMsgUnionFuzzyName();
                msg.page_count = 1;
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestUnionList, msg);
            }
        }
        void OnClickClose(GameObject go)
        {
            Close();
        }
        /// <summary>
        /// Plays the click sound, then makes the clicked tab active. The active header gets alpha 1
        /// and no gradient on its label, the other header gets alpha 0.01 and a gradient, and only
        /// the matching tab root stays active. Any object name other than the two cases changes
        /// nothing.
        /// </summary>
        void CutTag(GameObject obj)
        {
            UISoundManager.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._force, 0f);
            switch (obj.name)
            {
                case "Liebiao":
                    Liebiao.alpha = 1f;
                    CreatUnion.alpha = 0.01f;
                    LiebiaoText.applyGradient = false;
                    CreatTetx.applyGradient = true;
                    LiebiaoPrefab.gameObject.SetActive(true);
                    CreatPrefab.gameObject.SetActive(false);
                    break;
                case "CreatGonghui":
                    Liebiao.alpha = 0.01f;
                    CreatUnion.alpha = 1f;
                    LiebiaoText.applyGradient = true;
                    CreatTetx.applyGradient = false;
                    LiebiaoPrefab.gameObject.SetActive(false);
                    CreatPrefab.gameObject.SetActive(true);
                    break;
            }
        }
        /// <summary>
        /// Renders one reply page into the wrap list. Real indexes from UIWrapContent run from 0
        /// down to -(Count-1), so minIndex is -Count+1 and every data lookup negates the index;
        /// with 12 unions, minIndex is -11 and real index -4 reads entry 4. At most seven rows are
        /// instantiated, and the wrap recycles them for longer pages.
        /// </summary>
        public void MsgCallBacKByLiebiao(CCMsgRequestUnions_Ret msg)
        {
            mNonPersistenLogicMember.UnionDateList = msg;
            // The empty placeholder and the mUP object are shown in turn depending on whether the
            // page has any unions.
            if (mNonPersistenLogicMember.UnionDateList.UnionSimpleInfo.Count <= 0)
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mIsKong).gameObject.SetActive(true);
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mUP).gameObject.SetActive(false);
            }
            else
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mIsKong).gameObject.SetActive(false);
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mUP).gameObject.SetActive(true);
            }
            int Child = Wrap.transform.childCount;
            {
                // DestroyImmediate detaches the child at once, so index 0 always holds the next
                // remaining child and the loop runs once per original child.
                for (int i = 0; i < Child; i++)
                {
                    GameObject.DestroyImmediate(Wrap.transform.GetChild(0).gameObject);
                }
                Wrap.minIndex = -msg.UnionSimpleInfo.Count + 1;
                Wrap.maxIndex = 0;
                Wrap.onInitializeItem = WrapCallBack;
                GameObject pPrefab = ResourceControl.ResourceManager.LoadPrefabCareLocal(mGonghuiLiebiaoItem);
                int alpha = msg.UnionSimpleInfo.Count > 7 ? 7 : msg.UnionSimpleInfo.Count;
                mNonPersistenLogicMember.mItems.Clear();
                while (mNonPersistenLogicMember.mItems.Count > alpha)
                {
                    mNonPersistenLogicMember.mItems[mNonPersistenLogicMember.mItems.Count - 1].Destory();
                    mNonPersistenLogicMember.mItems.RemoveAt(mNonPersistenLogicMember.mItems.Count - 1);
                }
                // The page numbers come from the reply and are clamped to at least 1. mYeShu is
                // then synced, so the next arrow click starts from the page actually shown.
                mNonPersistenLogicMember.mLastYeShu = (int)msg.cur_page;
                mNonPersistenLogicMember.mMaxYeShu = (int)msg.total_page;
                if (mNonPersistenLogicMember.mMaxYeShu <= 1)
                {
                    mNonPersistenLogicMember.mMaxYeShu = 1;
                }
                if (mNonPersistenLogicMember.mLastYeShu <= 1)
                {
                    mNonPersistenLogicMember.mLastYeShu = 1;
                }
                mNonPersistenLogicMember.mYeShu = mNonPersistenLogicMember.mLastYeShu;
                // A missing row is instantiated, named by its index, parented under the wrap and
                // given the JiaRu click handler; otherwise the pooled row is reused. Row i shows
                // entry i of the reply.
                for (int i = 0; i < alpha; i++)
                {
                    UnionLieBiaoItem pItem = null;
                    if (mNonPersistenLogicMember.mItems.Count <= i)
                    {
                        GameObject pObj = (GameObject)GameObject.Instantiate(pPrefab);
                        pObj.name = i.ToString();
                        pItem = new UnionLieBiaoItem(this, pObj);
                        pItem.Refresh(msg.UnionSimpleInfo[i], i, mNonPersistenLogicMember.mLastYeShu);
                        CommonUtils.AddChild(Wrap.gameObject, pObj);
                        mNonPersistenLogicMember.mItems.Add(pItem);
                        UIEventListener.Get(mUI2DBase.GetTransform(pObj.transform, mJiaRu).gameObject).onClick = JiaRuOnClick;
                    }
                    else
                    {
                        pItem = mNonPersistenLogicMember.mItems[i];
                    }
                    pItem.Refresh(msg.UnionSimpleInfo[i], i, mNonPersistenLogicMember.mLastYeShu);

                }
                // SortAlphabetically orders the wrap's children by name and lays them out. Because
                // the rows are named "0" to "6", alphabetical order equals index order, which
                // keeps children in the same order as mItems.
                Wrap.Invoke("SortAlphabetically", 0f);
                Wrap.SortAlphabetically();
                // Scrolls the list back to its start so a new page is shown from the top.
                Wrap.gameObject.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
                // The page label reads current/total, for example "2/5".
                CurYeshu.text = mNonPersistenLogicMember.mLastYeShu + "/" + mNonPersistenLogicMember.mMaxYeShu;
            }
        }
        /// <summary>
        /// Handles a row's join button. Its parent is the row root, which WrapCallBack recorded
        /// with its real index; a row not yet recorded, or a click while closed, does nothing. If
        /// the player's level meets the union's join level, the union's Guid is sent as a join
        /// request and the row switches from the button to the applied mark. Otherwise a short
        /// prompt shows.
        /// </summary>
        void JiaRuOnClick(GameObject obj)
        {
            {

                if (mState == UIModulesState.open && mNonPersistenLogicMember.mItemRealIndex.ContainsKey(obj.transform.parent.gameObject))
                {
                    int realIndex = mNonPersistenLogicMember.mItemRealIndex[obj.transform.parent.gameObject];
                    if (PlayState.mainPlayer.Attribute.mLevel >= mNonPersistenLogicMember.UnionDateList.UnionSimpleInfo[-realIndex].JoinLevelLimit)
                    {
                        CMsgUnionGuid msg = new CMsgUnionGuid();
                        msg.UnionGuid = mNonPersistenLogicMember.UnionDateList.UnionSimpleInfo[-realIndex].Guid;
                        NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestJoinInUnion, msg);
                        obj.SetActive(false);
                        obj.transform.parent.FindChild("YiShengQing").gameObject.SetActive(true);
                    }
                    else
                    {
                        Event evt1 = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        evt1.AddParam("MSG", StrTable.getStr(100164));
                        EventManager.GetSingleton().PostEvent(evt1);
                    }
                }
            }

        }
        /// <summary>
        /// Called by UIWrapContent whenever it places a row. It does nothing while the screen is
        /// not open or when the negated real index lies past the reply's data. Otherwise it records
        /// the row's real index for JiaRuOnClick and refreshes the pooled row at wrapIndex with
        /// data entry -realIndex.
        /// </summary>
        void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            else
            {
                if (-realIndex >= mNonPersistenLogicMember.UnionDateList.UnionSimpleInfo.Count)
                {
                    return;
                }
                mNonPersistenLogicMember.mItemRealIndex[go] = realIndex;
                mNonPersistenLogicMember.mItems[wrapIndex].Refresh(mNonPersistenLogicMember.UnionDateList.UnionSimpleInfo[-realIndex], -realIndex, mNonPersistenLogicMember.mLastYeShu);
            }
        }
        void RefreshLiebiaoItem(GameObject obj, int index)
        {
            Transform tf = obj.transform;
            if (mCurYesuh == 1)
            {
                tf.FindChild(mRand).localPosition = new Vector3(-392f, -3f, 0);
                tf.FindChild(mRand).GetComponent<UISprite>().alpha = 1;
                tf.FindChild(mRand1).GetComponent<UISprite>().alpha = 0;
                if (index <= 3)
                {
                    tf.FindChild(mRand).GetComponent<UISprite>().spriteName = "PHB_" + index;
                }
                else
                {
                    tf.FindChild(mRand).GetComponent<UISprite>().spriteName = index.ToString();
                }
            }
            else
            {
                tf.FindChild(mRand).localPosition = new Vector3(-392f, -3f, 0);
                tf.FindChild(mRand1).localPosition = new Vector3(-355f, -3f, 0);
                tf.FindChild(mRand).GetComponent<UISprite>().alpha = 1;
                tf.FindChild(mRand1).GetComponent<UISprite>().alpha = 1;
                tf.FindChild(mRand).GetComponent<UISprite>().spriteName = (20 * (mCurYesuh - 1) / 10).ToString();
                tf.FindChild(mRand1).GetComponent<UISprite>().spriteName = index.ToString();
            }
            tf.FindChild(mUnionIcon).GetComponent<UISprite>().spriteName = mNonPersistenLogicMember.UnionDateList.UnionSimpleInfo[index].Icon;
            tf.FindChild(mUnionNmae).GetComponent<UILabel>().text = mNonPersistenLogicMember.UnionDateList.UnionSimpleInfo[index].Name;
            if (mNonPersistenLogicMember.UnionDateList.UnionSimpleInfo[index].MemberCount >= Union.GetSingleton().UnionRenShuLimit)
            {
                tf.FindChild(mUnionRenShu).GetComponent<UILabel>().text = string.Format("[FE1300FF]{0}/{1}", mNonPersistenLogicMember.UnionDateList.UnionSimpleInfo[index].MemberCount, Union.GetSingleton().UnionRenShuLimit);
            }
            else
            {
                tf.FindChild(mUnionRenShu).GetComponent<UILabel>().text = string.Format("[F01FF41F]{0}/{1}", mNonPersistenLogicMember.UnionDateList.UnionSimpleInfo[index].MemberCount, Union.GetSingleton().UnionRenShuLimit);
            }
            if (mNonPersistenLogicMember.UnionDateList.UnionSimpleInfo[index].JoinLevelLimit == 0)
            {
                tf.FindChild(mJionTiaojian).GetComponent<UILabel>().text = StrTable.getStr(100482);
                tf.FindChild(mJionTiaojian).GetComponent<UILabel>().color = Color.white;
            }
            else
            {
                tf.FindChild(mJionTiaojian).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100491), mNonPersistenLogicMember.UnionDateList.UnionSimpleInfo[index].JoinLevelLimit);
                tf.FindChild(mJionTiaojian).GetComponent<UILabel>().color = Color.red;
            }
            switch (mNonPersistenLogicMember.UnionDateList.UnionSimpleInfo[index].JoinType)
            {
                case EUnionJoinType.EUJT_ALL:
                    tf.FindChild(mJionXianZhi).GetComponent<UILabel>().text = StrTable.getStr(100483);
                    break;
                case EUnionJoinType.EUJT_Verify:
                    tf.FindChild(mJionXianZhi).GetComponent<UILabel>().text = StrTable.getStr(100484);

                    break;
            }
            if (mNonPersistenLogicMember.UnionDateList.UnionSimpleInfo[index].MemberCount >= Union.GetSingleton().UnionRenShuLimit)
            {
                tf.FindChild(mManyuan).GetComponent<UILabel>().alpha = 1;
                tf.FindChild(mYiShenqing).GetComponent<UISprite>().alpha = 0;
                tf.Find(mJiaRu).GetComponent<UISprite>().alpha = 0;

            }
            else
            {
                if (mNonPersistenLogicMember.UnionDateList.UnionSimpleInfo[index].IsRequest)
                {
                    tf.FindChild(mManyuan).GetComponent<UILabel>().alpha = 0;
                    tf.FindChild(mYiShenqing).GetComponent<UISprite>().alpha = 1;
                    tf.Find(mJiaRu).GetComponent<UISprite>().alpha = 0;
                }
                else
                {
                    tf.FindChild(mManyuan).GetComponent<UILabel>().alpha = 0;

                    tf.FindChild(mYiShenqing).GetComponent<UISprite>().alpha = 0;
                    tf.Find(mJiaRu).GetComponent<UISprite>().alpha = 1;
                    if (tf.Find(mJiaRu).GetComponent<UIEventListener>() == null)
                    {
                        UIButtonDelayMgr.GetSingleton().Bind(this, tf.Find(mJiaRu).gameObject, ButtonTransitionType.CustomMutualExclusionAlpha, new UIEventListener.VoidDelegate[] { SendJionUnion }, null, null, false);
                    }
                }
            }
        }
        void SendJionUnion(GameObject obj)
        {
            CMsgUnionGuid msg = new CMsgUnionGuid();
            msg.UnionGuid = mNonPersistenLogicMember.UnionDateList.UnionSimpleInfo[LieObjDic[obj]].Guid;
            NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestJoinInUnion, msg);
            obj.transform.parent.FindChild(mJiaRu).GetComponent<UISprite>().alpha = 0;
            obj.transform.parent.FindChild(mYiShenqing).GetComponent<UISprite>().alpha = 1;
            HunsiEnterUI.BoxMsg(StrTable.getStr(100492));
        }
        /// <summary>
        /// Picks a random atlas sprite and routes it through EN_UNIONICON, the same path Open uses,
        /// so the stored icon and the shown sprite change together.
        /// </summary>
        void SuiJiHuiZhang(GameObject obj)
        {
            int index = UnityEngine.Random.Range(0, mNonPersistenLogicMember.mHuiZhangIcon.Count);
            Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_UNIONICON);
            evt.AddParam("info", mNonPersistenLogicMember.mHuiZhangIcon[index]);
            EventManager.GetSingleton().PostEvent(evt);
        }
        /// <summary>
        /// Searches by the typed name and starts again from page 1.
        /// </summary>
        void SouSuoUnion(GameObject obj)
        {
            if (Input.value == "")
            {
                HunsiEnterUI.BoxMsg(StrTable.getStr(100493));
            }
            CCMsgUnionFuzzyName msg = new CCMsgUnionFuzzyName();
            msg.UnionName = Input.value;
            msg.page_count = 1;
            NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestUnionList, msg);
        }
        /// <summary>
        /// Opens the icon chooser with the full atlas sprite list and the atlas.
        /// </summary>
        void ChangeHuiZhang(GameObject obj)
        {
            NewUIModulesManager.GetSingleton().GetUIModules<SelectUnionIcon>().Open(mNonPersistenLogicMember.mHuiZhangIcon, Union.GetSingleton().Atlas);
        }
        /// <summary>
        /// Scans only the current reply for a union that is open to all, whose join level the
        /// player meets, and whose member count is below the mParm of the build config for level 10
        /// plus the union level (for example, union level 2 reads config 12). The scan only decides
        /// whether a short prompt shows; the quick-join request is sent in both cases, and the
        /// server picks the union.
        /// </summary>
        void KuaiShuJiaRuClick(GameObject obj)
        {
            bool CanJinRu = false;
            for (int i = 0; i < mNonPersistenLogicMember.UnionDateList.UnionSimpleInfo.Count; i++)
            {
                if (mNonPersistenLogicMember.UnionDateList.UnionSimpleInfo[i].JoinType == EUnionJoinType.EUJT_ALL && PlayState.mainPlayer.Attribute.mLevel >= mNonPersistenLogicMember.UnionDateList.UnionSimpleInfo[i].JoinLevelLimit)
                {
                    GongHuiBuildCfg pGongHuiCfg = GongHuiBuildCfgMgr.GetSingleton().GetCfgByLevel(10 + mNonPersistenLogicMember.UnionDateList.UnionSimpleInfo[i].Level);
                    if (mNonPersistenLogicMember.UnionDateList.UnionSimpleInfo[i].MemberCount < pGongHuiCfg.mParm)
                    {
                        CanJinRu = true;
                    }
                }
            }
            if (!CanJinRu)
            {
                Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100494));
                EventManager.GetSingleton().PostEvent(evt);
            }
            NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgQuickJoinInUnion, null);
        }
        /// <summary>
        /// Checks run in order: player level against the create limit, then total currency from
        /// GetAllRMB against the cost, then a non-empty name that differs from the string 100496,
        /// then a chosen icon. A short total opens a two-button box whose confirm button posts
        /// EN_OPEN_VIP_UI with the PAY type.
        /// </summary>
        void SendCreatUnion(GameObject obj)
        {
            if (PlayState.mainPlayer.Attribute.mLevel < Union.GetSingleton().CreatUnionLimit)
            {
                HunsiEnterUI.BoxMsg(Union.GetSingleton().CreatUnionLimit + StrTable.getStr(100495));
            }
            else if (PlayState.mainPlayer.Attribute.GetAllRMB() < Union.GetSingleton().CreatUnionRMB)
            {
                MsgBox.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026),
                string.Format(StrTable.getStr(100403), Union.GetSingleton().CreatUnionRMB),
                "", StrTable.getStr(100096), StrTable.getStr(100099),
                (UI2DBase self) => { MsgBox.GetSingleton().Hide(self); },
                (UI2DBase self) =>
                {
                    MsgBox.GetSingleton().Hide(self);
                    {
                        Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                        evt.AddParam("type", VIPUIType.PAY);
                        EventManager.GetSingleton().PostEvent(evt);
                    }
                    MsgBox.GetSingleton().Hide(self);
                },
                (UI2DBase self) => { MsgBox.GetSingleton().Hide(self); }
                );
            }
            else
            {
                // An empty name, or one equal to string 100496, is rejected before anything is
                // sent.
                if (UnionName.text == "" || UnionName.text == StrTable.getStr(100496))
                {
                    HunsiEnterUI.BoxMsg(StrTable.getStr(100497));
                    return;
                }
                if (mNonPersistenLogicMember.mCurUnionIcon == "")
                {
                    HunsiEnterUI.BoxMsg(StrTable.getStr(100498));
                }
                else
                {
                    CCMsgRequestCreateUnion msg = null;
                    // This dialog appears only when the current currency alone is short but the
                    // total covers the cost and the CurUsRDTips flag is set. It shows the cost and
                    // the shortfall, and its confirm button sends the create request. For example,
                    // with a cost of 500, mCurRMB of 300 and a total of 800, the shortfall shown
                    // is 200. The last callback flips CurUsRDTips, and while that flag is false
                    // the create request is sent here without the dialog.
                    if (PlayState.mainPlayer.Attribute.mCurRMB < Union.GetSingleton().CreatUnionRMB && PlayState.mainPlayer.Attribute.GetAllRMB() >= Union.GetSingleton().CreatUnionRMB && PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
                    {
                        MsgBox.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(StrTable.getStr(100026),
                             Union.GetSingleton().CreatUnionRMB,
                             Union.GetSingleton().CreatUnionRMB - PlayState.mainPlayer.Attribute.mCurRMB,
                             StrTable.getStr(100096), StrTable.getStr(100176), (UI2DBase self) =>
                             { MsgBox.GetSingleton().Hide(self); }, (UI2DBase self) =>
                             {
                                 msg = new CCMsgRequestCreateUnion();
                                 msg.UnionIcon = mNonPersistenLogicMember.mCurUnionIcon;
                                 msg.UnionName = UnionName.text;
                                 NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestCreateUnion, msg);
                                 MsgBox.GetSingleton().Hide(self);
                             }, (UI2DBase self) => { MsgBox.GetSingleton().Hide(self); }, (UI2DBase self) =>
                             {
                                 PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
                             });
                    }
                    else
                    {
                        // With enough current currency, or with the tip flag off, the request
                        // carries the chosen icon and the name label's text.
                        msg = new CCMsgRequestCreateUnion();
                        msg.UnionIcon = mNonPersistenLogicMember.mCurUnionIcon;
                        msg.UnionName = UnionName.text;
                        NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestCreateUnion, msg);
                    }
                }
            }
        }
        /// <summary>
        /// Shows a message and closes the screen; the fields of the reply are not read.
        /// </summary>
        public void OnBackCreatUnion(CCMsgRequestCreateUnion_Ret info)
        {
            HunsiEnterUI.BoxMsg(StrTable.getStr(100499));
            Close();
        }
        #endregion
    }
}
