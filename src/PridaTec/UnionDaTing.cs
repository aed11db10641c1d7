/*
 * Runs the union hall screen. Open creates a 2D UI, caches its widgets, binds its buttons and asks
 * the server for the union's detail info; Close undoes these steps. Server replies and union
 * changes arrive as events in OnEvent. OnEvent re-sorts members and redraws the info panel through
 * OnBackMsgResquset and the pooled member list through RefreshCYLB, or it patches single labels
 * and building progress bars in place. State for one opening lives in a NonPersistenLogicMember
 * that Open creates and Close discards. The building rows are built once per opening by OpenGHJS
 * and are found later by row names equal to the building type number.
 */
using NetProto;
using ResourceControl;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;

namespace PridaTec
{
    #region 组件内部逻辑

    /// <summary>
    /// A screen module driven by the base class lifecycle. Init and UnInit run once around the
    /// module's life, and Open and Close run each time the screen is shown. Nearly every handler
    /// reads mNonPersistenLogicMember or mUI2DBase, and both of those exist only between Open and
    /// Close.
    /// </summary>
    internal class UnionDaTing : BaseUI
    {
        #region 私有成员变量

        #region 非持久模块成员变量

        /// <summary>
        /// Holds the widget references, row pool and cached lists for one opening of the screen.
        /// Open creates a new instance each time, so every flag and list here starts empty again on
        /// the next opening.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public UISprite UnionIcon; //公会图标
            public UILabel UnionName; //公会名字
            public UISprite UnionMail;//公会邮件按钮
            public UILabel UnionMailNumber;//公会每天可发邮件的数量
            public UISprite UnionRiZhi;//公会日志按钮
            public UILabel HuizhangName;//会长名字
            public UISprite JieSanBtn;//解散公会按钮
            public UILabel UnionID;//公会ID
            public UILabel RenShu;//公会人数
            public UILabel UnionPaiMing;//公会排名
            public UILabel QingQiuCd;//请求冷却cd 
            public UISprite UnionShenHe;//公会审核按钮
            /// <summary>
            /// Sprite of the first tab button. CutTag and Open set its alpha to 1 when that tab is
            /// selected and to 0.01 when it is not.
            /// </summary>
            public UISprite XiangxiBtn;
            /// <summary>
            /// Sprite of the building tab button. It follows the same 1 and 0.01 alpha scheme as
            /// XiangxiBtn.
            /// </summary>
            public UISprite UnionJianshe;//公会建设按钮
            public GameObject XiangxiPrefab;//公会信息prefab
            public GameObject JianShePRefab;//公会建设prefab
            /// <summary>
            /// Row action box shared by all member rows. Every row refresh receives it, and
            /// scrolling, tab clicks and the other buttons hide it again through Xcaozuo.
            /// </summary>
            public GameObject CaoZuo;//成员列表操作框
            /// <summary>
            /// Scroll container that OnBaakZhiyuan fills with support cards. It is separate from
            /// the member list container that RefreshCYLB looks up by path.
            /// </summary>
            public UIWrapContent Wrap;//循环列表

            public int zhanlipaixu = 1;
            public int zhiweipaixu = 1;
            public int jinrigongxianpaixu = 1;
            public int leijigongxianpaixu = 1;
            public int lixianshijianpaixu = 1;
            /// <summary>
            /// Countdown in seconds. Open computes it from CanGetTime against the current UTC epoch
            /// seconds, and the detail-info event computes it again with eight hours (28800
            /// seconds) added.
            /// </summary>
            public int daojishi = -1;
            public float control;

            /// <summary>
            /// Pool of member row wrappers, at most ten. The entry at index i owns the GameObject
            /// named i+1, and WrapCallBack1 depends on that naming to find a row from its
            /// GameObject.
            /// </summary>
            public List<UnionChengYuanItem> mItems = new List<UnionChengYuanItem>();  //item列表
            /// <summary>
            /// Its MemberInfo points at the same sorted list that RefreshCYLB last drew.
            /// WrapCallBack1 reads members from it by scroll index.
            /// </summary>
            public UnionDetailInfo UnionInfo = new UnionDetailInfo();//总信息 
            public List<MsgSupport> mSupportList = new List<MsgSupport>();//支援信息

            public List<UnionMemberInfo> memberinfo = new List<UnionMemberInfo>();

            /// <summary>
            /// The support list from the last OnBaakZhiyuan call. RefreshLiebiaoItem indexes into
            /// it with the non-negative index taken from the wrap callback.
            /// </summary>
            public List<MsgSupport> ZhiYuanList = new List<MsgSupport>();//支援信息（替换支援信息）
            /// <summary>
            /// Maps each support card GameObject to the list index it currently shows. WrapCallBack
            /// rewrites the entry every time it recycles the card.
            /// </summary>
            public Dictionary<GameObject, int> ZhiYuanDic = new Dictionary<GameObject, int>();//支援信息（替换支援信息）
            /// <summary>
            /// Set to true after OpenGHJS builds the building rows, so that later tab switches in
            /// the same opening do not add a second set of rows.
            /// </summary>
            public bool JianSheIsRefresh = false;//建设界面刷新状态 

            /// <summary>
            /// Called by Close before the holder is dropped. It releases each pooled member row and
            /// empties the pool.
            /// </summary>
            public void Destory()
            {


                for (int i = 0; i < mItems.Count; i++)
                {
                    mItems[i].Destory();
                }
                mItems.Clear();


            }
        }

        /// <summary>
        /// Exists only while the screen is open. Open assigns it first and Close sets it to null
        /// last, after events are unregistered, so an event arriving after Close cannot reach a
        /// null holder.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;

        #endregion

        #region 持久模块成员变量

        private class PersistenLogicMember
        {

        }

        /// <summary>
        /// Created in Init and kept across openings. It carries no state yet.
        /// </summary>
        private PersistenLogicMember mPersistenLogicMember;

        #endregion

        #region 事件处理

        /// <summary>
        /// Created in Init with OnEvent as its callback. The same receiver gets the per-opening
        /// registrations in Open and the removals in Close.
        /// </summary>
        private EventReceiver mEventReceiver;

        #endregion

        /// <summary>
        /// Name passed to UIManager.Create2DUI to build this screen. Every path string below is
        /// resolved relative to that UI's root transform.
        /// </summary>
        private string mUIName = "GongHuiDaTing";
        /// <summary>
        /// Path of a full-screen catcher that Open binds to CloseCaoZuo, so a click on it hides the
        /// row action box.
        /// </summary>
        private string mKillEvent = "KillEvent";
        private string mUnionIcon = "XuanXiang/PrefabCut/GongHuiDaTing_JiBenXingXi/Left/TuBiao/Icon";
        private string mUnionName = "XuanXiang/PrefabCut/GongHuiDaTing_JiBenXingXi/Left/Name";
        private string mChangeNmae = "XuanXiang/PrefabCut/GongHuiDaTing_JiBenXingXi/Left/XiuGaiMingCheng";
        private string mChangeIcon = "XuanXiang/PrefabCut/GongHuiDaTing_JiBenXingXi/Left/XiuGaiTuBiao";
        private string mUnionRiZhi = "XuanXiang/PrefabCut/GongHuiDaTing_JiBenXingXi/Left/RiZhi";
        private string mUnionYoujian = "XuanXiang/PrefabCut/GongHuiDaTing_JiBenXingXi/Left/YouJian";
        private string mUnionTiShi = "XuanXiang/PrefabCut/GongHuiDaTing_JiBenXingXi/Left/XiaoXi";//公会提示
        private string mUnionMailNumber = "XuanXiang/PrefabCut/GongHuiDaTing_JiBenXingXi/Left/YouJian/Label";
        private string mHuizhang = "XuanXiang/PrefabCut/GongHuiDaTing_JiBenXingXi/Left/HuiZhang";
        private string mJieSan = "XuanXiang/PrefabCut/GongHuiDaTing_JiBenXingXi/Left/JieSanGongHui";
        private string mJieSanLabel = "XuanXiang/PrefabCut/GongHuiDaTing_JiBenXingXi/Left/JieSanGongHui/Label";
        private string mUnionI = "XuanXiang/PrefabCut/GongHuiDaTing_JiBenXingXi/Left/GongHuiID";
        private string mUnionPaiming = "XuanXiang/PrefabCut/GongHuiDaTing_JiBenXingXi/Left/GonhHuiPaiMing";
        private string mUnionPaimingBtn = "XuanXiang/PrefabCut/GongHuiDaTing_JiBenXingXi/Left/GongHuiPaiHang";//公会排名按钮
        private string mUnionRenshu = "XuanXiang/PrefabCut/GongHuiDaTing_JiBenXingXi/Left/GonhHuiRenShu";
        private string mQingQiuCd = "XuanXiang/PrefabCut/GongHuiDaTing_JiBenXingXi/Left/QingqiuCd";
        private string mZhiyuan = "XuanXiang/PrefabCut/GongHuiDaTing_JiBenXingXi/Left/QingQiuZiYuan";//请求支援
        private string mZhiyuanTiShi = "XuanXiang/PrefabCut/GongHuiDaTing_JiBenXingXi/Left/QingQiuZiYuan/TiShi";//请求支援提示
        private string mShenhe = "XuanXiang/PrefabCut/GongHuiDaTing_JiBenXingXi/Left/ShengHe";//审核
        private string mShenheHongDian = "XuanXiang/PrefabCut/GongHuiDaTing_JiBenXingXi/Left/ShengHe/TiShi";//审核红点

        private string mJiBenXinXiHongDian = "XuanXiang/JiBenXinXiLabel/Red";//基本信息红点


        /// <summary>
        /// Root of the info panel. Open caches it, and CutTag or the building opening mode toggle
        /// it with SetActive.
        /// </summary>
        private string mXiangxiPrefab = "XuanXiang/PrefabCut/GongHuiDaTing_JiBenXingXi";
        private string mJianShePrefab = "XuanXiang/PrefabCut/GongHuiDaTing_GongHuiJianShe";

        /// <summary>
        /// UIWrapContent that holds the member rows. Its parent carries the UIScrollView that
        /// RefreshCYLB resets and whose drag start hides the action box.
        /// </summary>
        private string mSupportContentRoot = "XuanXiang/PrefabCut/GongHuiDaTing_JiBenXingXi/Right/ScrollView/Wrap"; //成员支援 滚动容器
        private string mIsEmpty = "XuanXiang/PrefabCut/GongHuiDaTing_JiBenXingXi/Right/IsEmpty"; //成员支援 空提示

        /// <summary>
        /// Prefab name of one member row, loaded in RefreshCYLB through
        /// ResourceManager.LoadPrefabCareLocal.
        /// </summary>
        private string mListItem = "GongHuiDaTing_ChengYuanLieBiao_Item";//成员列表item;

        private string mSupportListItem = "UnionCardItem";

        private string mCurCaoZuoChengYuan = "XuanXiang/PrefabCut/GongHuiDaTing_JiBenXingXi/Right/ScrollView/GongHuiDaTing_ChengYuanLieBiao_CaoZuoKuang";  //操作框

        private string mJibenXinxi = "XuanXiang/JibenXinxi";
        private string mJianShe = "XuanXiang/JianShe";
        private string mUnionZhiyuan = "UnionCardItem";

        /// <summary>
        /// UITable that OpenGHJS fills with building rows. The event handlers search its children
        /// by building type number to update a single row.
        /// </summary>
        private string mContentTable = "XuanXiang/PrefabCut/GongHuiDaTing_GongHuiJianShe/ScrollView/Table";
        private string mJuanXianCount = "XuanXiang/PrefabCut/GongHuiDaTing_GongHuiJianShe/JuanXian/Label";
        private string mJianSheItem = "GongHuiDaTing_GongHuiJianShe_Item";
        #endregion

        #region 模块内部成员函数
        /// <summary>
        /// Subscribes to every event this screen handles while open. Open calls it after setting
        /// the state to open, and Close calls the matching removal.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_RANKLIST_UPDATE);
            mEventReceiver.RegisterEvent(EEventName.EN_UNION_DETAILINFO);
            mEventReceiver.RegisterEvent(EEventName.EN_UNIONICON);
            mEventReceiver.RegisterEvent(EEventName.UNION_KICKOUT);
            mEventReceiver.RegisterEvent(EEventName.UNION_YOUJIAN);
            mEventReceiver.RegisterEvent(EEventName.UNION_QINGQIUSUPPORT);
            mEventReceiver.RegisterEvent(EEventName.UNION_SUPPORTLIST);
            mEventReceiver.RegisterEvent(EEventName.UNION_RENMING);
            mEventReceiver.RegisterEvent(EEventName.EN_UNION_REQUESTERJOININUNIONRET);

            mEventReceiver.RegisterEvent(EEventName.UNION_JIESAN);
            mEventReceiver.RegisterEvent(EEventName.UNION_TUICHU);
            mEventReceiver.RegisterEvent(EEventName.EN_UNION_PLAYERJOINRET);
            mEventReceiver.RegisterEvent(EEventName.UNION_JUANXIANEXP);
            mEventReceiver.RegisterEvent(EEventName.UNION_JUANXIANCOUNT);
            mEventReceiver.RegisterEvent(EEventName.UNION_JIANZHULEVEUP);
        }

        /// <summary>
        /// Mirrors RegistNonPersistenEvent event for event. An event added to one list must also be
        /// added to the other, or the receiver keeps firing after Close.
        /// </summary>
        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_RANKLIST_UPDATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_UNION_DETAILINFO);
            mEventReceiver.UnregisterEvent(EEventName.EN_UNIONICON);
            mEventReceiver.UnregisterEvent(EEventName.UNION_KICKOUT);
            mEventReceiver.UnregisterEvent(EEventName.UNION_YOUJIAN);
            mEventReceiver.UnregisterEvent(EEventName.UNION_QINGQIUSUPPORT);
            mEventReceiver.UnregisterEvent(EEventName.UNION_SUPPORTLIST);
            mEventReceiver.UnregisterEvent(EEventName.UNION_RENMING);
            mEventReceiver.UnregisterEvent(EEventName.EN_UNION_REQUESTERJOININUNIONRET);
            mEventReceiver.UnregisterEvent(EEventName.UNION_JIESAN);
            mEventReceiver.UnregisterEvent(EEventName.UNION_TUICHU);
            mEventReceiver.UnregisterEvent(EEventName.EN_UNION_PLAYERJOINRET);
            mEventReceiver.UnregisterEvent(EEventName.UNION_JUANXIANEXP);
            mEventReceiver.UnregisterEvent(EEventName.UNION_JUANXIANCOUNT);
            mEventReceiver.UnregisterEvent(EEventName.UNION_JIANZHULEVEUP);
        }

        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }
        #endregion

        #region 组件虚方法

        /// <summary>
        /// Creates the module-lifetime objects before any Open call, so mEventReceiver already
        /// exists when Open registers its events.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            this.mState = UIModulesState.init;
        }

        /// <summary>
        /// Drops the receiver. After UnInit, a call to Open would fail at RegistNonPersistenEvent.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();

            mEventReceiver = null;
            this.mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Tears the screen down only if it is open, so repeated calls do nothing. Several paths
        /// call it, including the disband event and the confirm buttons in JieSanUnion.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                // Restores the UIs that Open hid with HideAll.
                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                UnRegistUpdate();
                // Detaches both red point markers before the 2D UI that holds their GameObjects is
                // destroyed below.
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<GongHuiDaTingShengHeRedPoint>().UnRegisterGameObject();
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<GongHuiDaTingJiBenXinXiRedPoint>().UnRegisterGameObject();
                // Events are unregistered before the holder is nulled. A handler that ran after
                // that point would dereference null.
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI((UI2DBase)mUI2DBase);
                mUI2DBase = null;
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                mState = UIModulesState.close;
                // ClosePost and OpenPost bracket the module's open period for the base class.
                ClosePost("");
            }
        }
        /// <summary>
        /// Single callback for every registered event. It returns false for every event. Some cases
        /// check the open state first, and the others read the per-opening holder directly.
        /// </summary>
        bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                case EEventName.EN_RANKLIST_UPDATE:
                    {
                        // Rank replies can arrive after Close, and the label they write exists
                        // only while the screen is open.
                        if (mState != UIModulesState.open)
                            return false;
                        // Reads the cached local union ranking. A self_rank of -1 shows string
                        // 100524 instead of a number.
                        MsgRankList rankinfo = PlayState.mainPlayer.mCompleteMember.rankListInfo.GetRankListInfo(eRankType.RT_UNION_LOCAL);
                        if (rankinfo != null)
                        {
                            if (rankinfo.self_rank == -1)
                                mNonPersistenLogicMember.UnionPaiMing.text = StrTable.getStr(100524); //排名信息无
                            else
                                mNonPersistenLogicMember.UnionPaiMing.text = rankinfo.self_rank.ToString();
                        }
                    }
                    break;

                case EEventName.EN_UNION_DETAILINFO:
                    {
                        UnionDetailInfo detailinfo = PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo;
                        TimeSpan ts = CommonUtils.TimeNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
                        // Seconds left until CanGetTime plus 28800. Example: with CanGetTime 100
                        // seconds ahead of the computed now, daojishi = 100 + 28800 = 28900.
                        mNonPersistenLogicMember.daojishi = (int)PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.CanGetTime - (int)ts.TotalSeconds + 60 * 60 * 8;
                        // Sorts members in place on the shared detail info, so other readers of
                        // MemberInfo see the new order. RefreshCYLB uses the same comparator again
                        // afterwards.
                        detailinfo.MemberInfo.Sort((a, b) =>
                    {
                        // Higher Job values sort first, so the ordering depends on how the
                        // EUnionJob values are numbered.
                        if (a.Job > b.Job)
                            return -1;

                        if (a.Job < b.Job)
                            return 1;


                        // Within one Job, online members come before offline ones. The bools
                        // become 1 and 0 so they can be compared as numbers.
                        int a_is_online = a.IsOnline ? 1 : 0;
                        int b_is_online = b.IsOnline ? 1 : 0;

                        if (a_is_online > b_is_online)
                            return -1;

                        if (a_is_online < b_is_online)
                            return 1;

                        // Two online members reach this point only with equal Job, so the checks
                        // below return 0 and their order is left to the sort.
                        if (a_is_online == 1)
                        {
                            if (a.Job > b.Job)
                                return -1;

                            if (a.Job < b.Job)
                                return 1;
                            return 0;
                        }

                        // Two offline members are ordered by time since they went offline,
                        // shortest first. Example: offline 60 s ago sorts before offline 3600 s
                        // ago. If either string is empty, the pair compares equal.
                        if ((a.OfflineTime != "") && (b.OfflineTime != ""))
                        {
                            // Convert.ToDateTime parses with the current culture, so the server's
                            // OfflineTime format has to be parseable there.
                            DateTime aTime = Convert.ToDateTime(a.OfflineTime);
                            TimeSpan nowTimea = CommonUtils.TimeNow - aTime;
                            double aTime_ = nowTimea.TotalSeconds;

                            DateTime bTime = Convert.ToDateTime(b.OfflineTime);
                            TimeSpan nowTimeb = CommonUtils.TimeNow - bTime;
                            double bTime_ = nowTimeb.TotalSeconds;

                            if (aTime_ > bTime_)
                                return 1;
                            if (aTime_ < bTime_)
                                return -1;
                            return 0;
                        }
                        return 0;
                    });
                        // Redraws the info panel and then the member list from the same freshly
                        // sorted data.
                        OpenJBXX(detailinfo);
                        OpenCYLB(detailinfo);
                    }
                    break;
                case EEventName.EN_UNIONICON:
                    {
                        // The event's info parameter is the new icon name, drawn from the Union
                        // singleton's atlas.
                        string str = evt.GetParam("info") as string;
                        CommonUtils.SetIcon(mNonPersistenLogicMember.UnionIcon, Singleton<Union>.GetSingleton().Atlas, str);
                    }
                    break;
                case EEventName.UNION_KICKOUT:
                    {
                        // The kicked member is matched by the message's UnionGuid field against
                        // each member's Guid.
                        CMsgUnionGuid e1 = evt.GetParam("info") as CMsgUnionGuid;
                        for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo.Count; i++)
                        {
                            // Removing inside an index loop shifts the following members down by
                            // one, and i still advances past that slot.
                            if ((long)e1.UnionGuid == PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].Guid)
                            {

                                PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo.Remove(PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i]);
                            }

                        }
                        // Only the member list is redrawn here. The member count label in the info
                        // panel keeps its earlier value until the next OpenJBXX.
                        RefreshCYLB(PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo);
                    }
                    break;
                case EEventName.UNION_YOUJIAN:
                    {
                        Event ef = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        ef.AddParam("MSG", StrTable.getStr(101069));
                        Singleton<EventManager>.GetSingleton().PostEvent(ef);

                        // Counts the mail just sent locally rather than waiting for fresh detail
                        // info. Example: limit 5 and a count going from 2 to 3 gives the label
                        // "2/5".
                        PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.Cur_mail_cnt++;
                        mNonPersistenLogicMember.UnionMailNumber.text = string.Format("{0}/{1}", Singleton<Union>.GetSingleton().YouJianSendCount - PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.Cur_mail_cnt, Singleton<Union>.GetSingleton().YouJianSendCount);
                    }
                    break;
                case EEventName.UNION_JIESAN:
                    {
                        Event ef = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        ef.AddParam("MSG", StrTable.getStr(101070));
                        Singleton<EventManager>.GetSingleton().PostEvent(ef);
                        // Close returns this screen to the closed state while still inside the
                        // handler.
                        Close();
                    }
                    break;
                case EEventName.UNION_TUICHU:
                    {
                        // The member who left is identified by player_guid and removed in the same
                        // way as in the kick case.
                        NetProto.MsgPlayerGuid info = evt.GetParam("info") as NetProto.MsgPlayerGuid;

                        for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo.Count; i++)
                        {
                            if ((long)info.player_guid == PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].Guid)
                            {
                                PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo.Remove(PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i]);
                            }

                        }
                        RefreshCYLB(PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo);
                    }
                    break;
                case EEventName.UNION_RENMING:
                    {
                        if (mState != UIModulesState.open)
                            return false;
                        // Applies each new job in job_list to every member with a matching Guid.
                        // The member list is neither re-sorted nor redrawn here.
                        MsgUnionJobList info = evt.GetParam("info") as MsgUnionJobList;

                        for (int i = 0; i < info.job_list.Count; i++)
                        {
                            for (int j = 0; j < PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo.Count; j++)
                            {
                                if ((long)info.job_list[i].player_guid == PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[j].Guid)
                                {
                                    PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[j].Job = info.job_list[i].newJob;
                                }
                            }
                        }
                        // If the local player's own job changed, OpenJBXX redraws the info panel,
                        // because the review, mail and rename buttons depend on the player's job.
                        for (int i = 0; i < info.job_list.Count; i++)
                        {
                            if ((long)info.job_list[i].player_guid == PlayState.mainPlayer.Attribute.mGuid)
                            {
                                OpenJBXX(PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo);
                            }
                        }
                    }
                    break;
                case EEventName.EN_UNION_PLAYERJOINRET:
                    {
                        // On a successful join, sends the same detail request that Open sends.
                        bool condition = (evt.GetParam("info") as CCMsgNotifyPlayerJoinInUnion_Ret).Success;
                        if (condition == true)
                        {
                            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestUnionDetailInfo, null, ENetSession.ENS_C2S);
                        }
                    }
                    break;
                case EEventName.EN_UNION_REQUESTERJOININUNIONRET:
                    {
                        if (mState != UIModulesState.open)
                            return false;
                        // A request to join was approved. The new member is copied field by field
                        // into a UnionMemberInfo and appended locally, so the list updates without
                        // asking the server again.
                        CCMsgNotifyUnionManagerRequesterJoinInUnion_Ret msg = (evt.GetParam("info") as CCMsgNotifyUnionManagerRequesterJoinInUnion_Ret);
                        if (msg.Success)
                        {
                            UnionMemberInfo newInfo = new UnionMemberInfo();
                            newInfo.Contri = msg.newMember.Contri;
                            newInfo.Guid = msg.newMember.Guid;
                            newInfo.IsOnline = msg.newMember.IsOnline;
                            newInfo.Job = msg.newMember.Job;
                            newInfo.Level = msg.newMember.Level;
                            newInfo.Name = msg.newMember.Name;
                            newInfo.OfflineTime = msg.newMember.OfflineTime;
                            newInfo.ResId = msg.newMember.ResId;
                            newInfo.Fight_power = msg.newMember.fight_power;
                            newInfo.touxiangkuangid = msg.newMember.tou_xiang_kuang_id;//头像框ID
                            PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo.Add(newInfo);

                            // The member list is redrawn first so its sort sets the order, then
                            // the info panel updates the member count.
                            OpenCYLB(PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo);
                            OpenJBXX(PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo);
                            // Keeps the count in the review window in step with the new member
                            // total.
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionShenHeUI>().refreshRenShu(PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo.Count);

                        }
                    }
                    break;
                case EEventName.UNION_JUANXIANEXP:
                    {


                        // Updates one building row's progress after a donation. The building list
                        // is read from UnionChangJingUI's persistent state.
                        MsgUnionBuildingInvest msg = evt.GetParam("info") as MsgUnionBuildingInvest;
                        MsgUnionBuildingList msgBuildlist = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionChangJingUI>().mPersistenLogicMember.mBuildList;
                        GongHuiBuildCfg cfg = null,
                            curLevelCfg = null;
                        for (int i = 0; i < msgBuildlist.building_list.Count; i++)
                        {
                            // Config key is type * 10 + level. Example: type 2 at level 3 looks up
                            // 23. If several entries share the type, the last one wins.
                            if (msgBuildlist.building_list[i].type == msg.building_index)
                                cfg = Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)msgBuildlist.building_list[i].type * 10 + msgBuildlist.building_list[i].level);
                        }
                        if (cfg == null)
                            break;
                        // Rows exist only after OpenGHJS has run in this opening. If the row is
                        // missing, the event is ignored.
                        Transform trans = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mContentTable);
                        Transform tableItemTrans = trans.FindChild(((int)msg.building_index).ToString());
                        if (tableItemTrans == null)
                            break;
                        // When the level needs experience (mJingYan > 0), the bar shows cur_exp /
                        // mJingYan capped at 1. Example: 150 of 100 fills the bar and labels it
                        // "150/100".
                        if (cfg.mJingYan != 0)
                        {
                            (tableItemTrans.FindChild("JinDuDi").GetComponent<UISlider>() as UIProgressBar).value = ((float)msg.building_cur_exp / (float)cfg.mJingYan) > 1 ? 1 : (float)msg.building_cur_exp / (float)cfg.mJingYan;
                            tableItemTrans.FindChild("JinDuDi/Num").GetComponent<UILabel>().text = msg.building_cur_exp + "/" + cfg.mJingYan;
                        }
                        else
                        {
                            // A level whose mJingYan is 0 is shown as full, using the previous
                            // level's requirement, for example "500/500".
                            for (int i = 0; i < msgBuildlist.building_list.Count; i++)
                            {
                                if (msgBuildlist.building_list[i].type == msg.building_index)
                                    curLevelCfg = Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)msgBuildlist.building_list[i].type * 10 + msgBuildlist.building_list[i].level - 1);
                            }
                            if (curLevelCfg == null)
                                break;
                            (tableItemTrans.FindChild("JinDuDi").GetComponent<UISlider>() as UIProgressBar).value = 1;
                            tableItemTrans.FindChild("JinDuDi/Num").GetComponent<UILabel>().text = curLevelCfg.mJingYan + "/" + curLevelCfg.mJingYan;
                        }


                    }

                    break;
                case EEventName.UNION_JUANXIANCOUNT:
                    {
                        // Redraws the donation label from the local player's member record.
                        // Remaining is the VIP level's mUnionDonationMaxCount minus
                        // JuanXian_Today.
                        for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo.Count; i++)
                        {
                            if (PlayState.mainPlayer.Attribute.mGuid == PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].Guid)
                            {
                                // NGUI colour tags: red when the daily cap is reached, green
                                // otherwise. Example: a cap of 3 with 3 used today gives
                                // "[FF0000FF]0/3".
                                if (Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount <= (PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].JuanXian_Today))
                                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mJuanXianCount).text = "[FF0000FF]" + (Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount - (PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].JuanXian_Today)) + "/" + Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount;
                                else
                                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mJuanXianCount).text = "[00FF00FF]" + (Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount - (PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].JuanXian_Today)) + "/" + Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount; ;
                            }
                        }
                    }
                    break;
                case EEventName.UNION_JIANZHULEVEUP:
                    {
                        // Resets a building row for its new level. It looks up the config the same
                        // way as the donation case, using the level in the cached building list.
                        MsgUnionBuildingLevelUp msg = evt.GetParam("info") as MsgUnionBuildingLevelUp;
                        MsgUnionBuildingList msgBuildlist = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionChangJingUI>().mPersistenLogicMember.mBuildList;
                        GongHuiBuildCfg cfg = null,
                            curLevelCfg = null;
                        for (int i = 0; i < msgBuildlist.building_list.Count; i++)
                        {
                            if (msgBuildlist.building_list[i].type == msg.building_index)
                                cfg = Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)msgBuildlist.building_list[i].type * 10 + msgBuildlist.building_list[i].level);
                        }
                        Transform trans = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mContentTable);
                        // When the construction tab has not been built yet there are no rows; only
                        // the union name is refreshed for a hall level-up.
                        Transform tableItemTrans = trans.FindChild(((int)msg.building_index).ToString());
                        if (tableItemTrans == null)
                        {
                            // A hall level-up still changes the union name header when no rows
                            // have been built.
                            if (msg.building_index == NetProto.EUnionBuildingType.E_UBT_HALL)
                                mNonPersistenLogicMember.UnionName.text = string.Format("{0}  Lv.{1}", PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.Name, msg.cur_level);
                            break;
                        }

                        if (cfg != null)
                        {
                            // The new level starts at "0/required". A level with mJingYan 0 is
                            // drawn full, using the previous level's requirement.
                            if (cfg.mJingYan != 0)
                            {
                                (tableItemTrans.FindChild("JinDuDi").GetComponent<UISlider>() as UIProgressBar).value = 0;
                                tableItemTrans.FindChild("JinDuDi/Num").GetComponent<UILabel>().text = "0/" + cfg.mJingYan;
                            }
                            else
                            {
                                for (int i = 0; i < msgBuildlist.building_list.Count; i++)
                                {
                                    if (msgBuildlist.building_list[i].type == msg.building_index)
                                        curLevelCfg = Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)msgBuildlist.building_list[i].type * 10 + msgBuildlist.building_list[i].level - 1);
                                }
                                if (curLevelCfg != null)
                                {
                                    (tableItemTrans.FindChild("JinDuDi").GetComponent<UISlider>() as UIProgressBar).value = 1;
                                    tableItemTrans.FindChild("JinDuDi/Num").GetComponent<UILabel>().text = curLevelCfg.mJingYan + "/" + curLevelCfg.mJingYan;
                                }

                            }
                        }

                        // Rewrites the row title from a per-type format string and the new level.
                        // The hall case also refreshes the union name header.
                        switch (msg.building_index)
                        {
                            case NetProto.EUnionBuildingType.E_UBT_HALL:
                                tableItemTrans.FindChild("Tip/NameAndLevel").GetComponent<UILabel>().text = string.Format(StrTable.getStr(101071), msg.cur_level);
                                mNonPersistenLogicMember.UnionName.text = string.Format("{0}  Lv.{1}", PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.Name, msg.cur_level);
                                break;
                            case NetProto.EUnionBuildingType.E_UBT_MINE:
                                tableItemTrans.FindChild("Tip/NameAndLevel").GetComponent<UILabel>().text = string.Format(StrTable.getStr(101072), msg.cur_level);
                                // GetMaxLevelByType(2) returns the cap used for this branch. Below
                                // the cap the Next label gives the next level, and at the cap it
                                // shows string 101074.
                                int nowMaxLevelKD = Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetMaxLevelByType(2);

                                if (msg.cur_level < nowMaxLevelKD)
                                {
                                    tableItemTrans.FindChild("Next").GetComponent<UILabel>().text = StrTable.getStr(101073) + (msg.cur_level + 1);
                                }
                                else
                                {
                                    tableItemTrans.FindChild("Next").GetComponent<UILabel>().text = StrTable.getStr(101074);
                                }
                                break;
                            case NetProto.EUnionBuildingType.E_UBT_TASK:
                                tableItemTrans.FindChild("Tip/NameAndLevel").GetComponent<UILabel>().text = string.Format(StrTable.getStr(101075), msg.cur_level);
                                // This branch uses GetMaxLevelByType(3) as its cap, and below the
                                // cap it formats string 101076 with the next level.
                                int nowMaxLevelRW = Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetMaxLevelByType(3);
                                if (msg.cur_level < nowMaxLevelRW)
                                {
                                    tableItemTrans.FindChild("Next").GetComponent<UILabel>().text = string.Format(StrTable.getStr(101076), msg.cur_level + 1);
                                }
                                else
                                {
                                    tableItemTrans.FindChild("Next").GetComponent<UILabel>().text = StrTable.getStr(101074);
                                }
                                break;
                        }

                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Static check for the screen's red point. It returns false for every call.
        /// </summary>
        public static bool IsNeedShowRedPoint()
        {
            return false;
        }
        #endregion

        #region  组件UI基类虚函数
        /// <summary>
        /// Runs every frame between RegistUpdate in Open and UnRegistUpdate in Close. With exactly
        /// one member row left at (0, -96, 0), it moves that row to the origin.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if ((mNonPersistenLogicMember.mItems.Count == 1) && (mNonPersistenLogicMember.mItems[0].mRoot.transform.localPosition == new Vector3(0.0f, -96.0f, 0.0f)))
                mNonPersistenLogicMember.mItems[0].mRoot.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        }
        #endregion

        #region  组件UI接口
        /// <summary>
        /// Opens the screen on the info tab, or on the building tab when asked. A second call while
        /// already open returns at once.
        /// </summary>
        public void Open(UnionDatingEnum type = UnionDatingEnum.jibenxinxi)
        {
            if (mState == UIModulesState.open)
                return;
            // Fresh per-opening state, so the row pool and the build flag start empty each time.
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

            // Hides every other UI except this one and UnionChangJingUI's. Close undoes this with
            // RestoreHideAll.
            Singleton<UIManager>.GetSingleton().HideAll(mUI2DBase, Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionChangJingUI>().mUI2DBase);
            // The state is set to open before events are registered, so the handlers that check it
            // accept events from now on.
            mState = UIModulesState.open;

            RegistNonPersistenEvent();

            mUI2DBase.Show("");

            RegistUpdate();
            // Caches widgets by path. A path missing from the prefab makes GetComponent fail here,
            // before any data is shown.
            mNonPersistenLogicMember.UnionIcon = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mUnionIcon).GetComponent<UISprite>();
            mNonPersistenLogicMember.UnionName = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mUnionName).GetComponent<UILabel>();
            mNonPersistenLogicMember.UnionRiZhi = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mUnionRiZhi).GetComponent<UISprite>();
            mNonPersistenLogicMember.UnionMail = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mUnionYoujian).GetComponent<UISprite>();
            mNonPersistenLogicMember.UnionMailNumber = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mUnionMailNumber).GetComponent<UILabel>();
            mNonPersistenLogicMember.HuizhangName = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mHuizhang).GetComponent<UILabel>();
            mNonPersistenLogicMember.JieSanBtn = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJieSan).GetComponent<UISprite>();
            mNonPersistenLogicMember.UnionID = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mUnionI).GetComponent<UILabel>();
            mNonPersistenLogicMember.RenShu = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mUnionRenshu).GetComponent<UILabel>();
            mNonPersistenLogicMember.QingQiuCd = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mQingQiuCd).GetComponent<UILabel>();
            mNonPersistenLogicMember.UnionPaiMing = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mUnionPaiming).GetComponent<UILabel>();
            mNonPersistenLogicMember.UnionShenHe = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mShenhe).GetComponent<UISprite>();

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind<UnionDaTing>(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mUnionPaimingBtn).gameObject, UIButtonDelayMgr.EButtonGroupState.State_OnStopAllLock, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(this.UnionRank) });
            // Both tab buttons go to CutTag, which tells them apart by GameObject name.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind<UnionDaTing>(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJibenXinxi).gameObject, UIButtonDelayMgr.EButtonGroupState.State_OnStopAllLock, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(this.CutTag) });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind<UnionDaTing>(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJianShe).gameObject, UIButtonDelayMgr.EButtonGroupState.State_OnStopAllLock, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(this.CutTag) });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind<UnionDaTing>(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mUnionTiShi).gameObject, UIButtonDelayMgr.EButtonGroupState.State_OnStopAllLock, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(this.TiShiOnClick) });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind<UnionDaTing>(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKillEvent).gameObject, UIButtonDelayMgr.EButtonGroupState.State_OnStopAllLock, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(CloseCaoZuo) });

            mNonPersistenLogicMember.XiangxiBtn = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJibenXinxi).GetComponent<UISprite>();
            mNonPersistenLogicMember.UnionJianshe = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJianShe).GetComponent<UISprite>();
            mNonPersistenLogicMember.XiangxiPrefab = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mXiangxiPrefab).gameObject;
            mNonPersistenLogicMember.JianShePRefab = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJianShePrefab).gameObject;
            mNonPersistenLogicMember.CaoZuo = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCurCaoZuoChengYuan).gameObject;


            TopUI topUI = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>();
            // Lets the shared top bar's back button close this screen and show four currency
            // types. Close unregisters it again.
            topUI.RegisterBackEvent(new UIEventListener.VoidDelegate(CloseOnClick), StrTable.getStr(100443), new List<PublicEnum.MoneyType> {
				PublicEnum.MoneyType.MT_RedDiamond,
				PublicEnum.MoneyType.MT_BlueDiamond,
				PublicEnum.MoneyType.MT_UNIONBI,
				PublicEnum.MoneyType.MT_JinBi
			});
            
            // The panels are filled only when the reply arrives as EN_UNION_DETAILINFO. Until then
            // they show the prefab's defaults.
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestUnionDetailInfo, null, ENetSession.ENS_C2S);

            TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            // Initial countdown from the cached CanGetTime against UTC epoch seconds. The
            // detail-info handler later replaces it.
            mNonPersistenLogicMember.daojishi = (int)PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.CanGetTime - (int)ts.TotalSeconds;

            // Building opening mode: selects that tab's visuals and builds its rows right away.
            if (type == UnionDatingEnum.gonghuijianshe)
            {
                mNonPersistenLogicMember.XiangxiBtn.alpha = 0.01f;
                mNonPersistenLogicMember.UnionJianshe.alpha = 1;
                mNonPersistenLogicMember.XiangxiPrefab.SetActive(false);
                mNonPersistenLogicMember.JianShePRefab.SetActive(true);
                OpenGHJS();
            }

            // Attaches the two red point markers to their GameObjects and updates their state at
            // once with EN_NONE.
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<GongHuiDaTingShengHeRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, mShenheHongDian));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<GongHuiDaTingJiBenXinXiRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, mJiBenXinXiHongDian));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<GongHuiDaTingShengHeRedPoint>().ChangeState(EEventName.EN_NONE);
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<GongHuiDaTingJiBenXinXiRedPoint>().ChangeState(EEventName.EN_NONE);
            // Any drag on the member scroll view hides the action box, which would otherwise float
            // away from its row.
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSupportContentRoot).transform.parent.gameObject.GetComponent<UIScrollView>().onDragStarted = ScrowStart;

            OpenPost();
        }
        private void ScrowStart()
        {
            mNonPersistenLogicMember.CaoZuo.SetActive(false);
        }

        /// <summary>
        /// Opens the shared help window with the keys "Union" and "PlayingInstrution".
        /// </summary>
        private void TiShiOnClick(GameObject obj)
        {
            Xcaozuo();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BaoDianCommonUI>().Open("Union", "PlayingInstrution");
        }

        private void CloseOnClick(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// Redraws the info panel. It delegates to OnBackMsgResquset.
        /// </summary>
        public void OpenJBXX(UnionDetailInfo info)
        {
            OnBackMsgResquset(info);
        }

        /// <summary>
        /// Redraws the member list. It delegates to RefreshCYLB.
        /// </summary>
        public void OpenCYLB(UnionDetailInfo info)
        {
            RefreshCYLB(info);
        }
        /// <summary>
        /// Handles a donate button. It parses the parent row's name back to a building type:
        /// OpenGHJS names each row after (int)type, so row "2" opens the donation window for type
        /// 2.
        /// </summary>
        public void OnClickJuanXian(GameObject go)
        {
            EUnionBuildingType type = (EUnionBuildingType)int.Parse(go.transform.parent.name);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionJuanXian>().Open(type);
        }

        /// <summary>
        /// Builds the building tab rows once per opening. It does nothing once JianSheIsRefresh is
        /// true, and donation and level-up events keep the rows current after that.
        /// </summary>
        public void OpenGHJS()
        {
            if (mNonPersistenLogicMember.JianSheIsRefresh == false)
            {
                // Same donation label rule as the UNION_JUANXIANCOUNT event: remaining is the VIP
                // cap minus today's donations, red at the cap and green below it.
                for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo.Count; i++)
                {
                    if (PlayState.mainPlayer.Attribute.mGuid == PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].Guid)
                    {
                        if (Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount <= (PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].JuanXian_Today))
                            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mJuanXianCount).text = "[FF0000FF]" + (Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount - (PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].JuanXian_Today)) + "/" + Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount;
                        else
                            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mJuanXianCount).text = "[00FF00FF]" + (Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount - (PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].JuanXian_Today)) + "/" + Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount; ;
                    }
                }



                // Rows come from UnionChangJingUI's cached building list, so that module must have
                // loaded it before this tab is shown.
                MsgUnionBuildingList msgBuildlist = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionChangJingUI>().mPersistenLogicMember.mBuildList;
                UITable table = mUI2DBase.GetComponent<UITable>(mUI2DBase.GameObject.transform, mContentTable);
                table.padding.x = 2f;
                // Loads the row prefab once and clones it for every building.
                GameObject go = ResourceManager.loadImmediateCareLocal(mJianSheItem, typeof(GameObject), ResourceControl.ResourceType.PREFAB, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1).Asset as GameObject;
                //建设-矿场
                for (int i = msgBuildlist.building_list.Count - 1; i >= 0; i--)
                {
                    // Three passes add rows in a fixed order: mine, then task, then hall. Within
                    // each pass the list is walked backwards. Only the switch case matching the
                    // pass's type runs.
                    if (msgBuildlist.building_list[i].type == NetProto.EUnionBuildingType.E_UBT_MINE)
                    {
                        // Key type * 10 + level. Example: type 3 at level 1 gives 31.
                        GongHuiBuildCfg cfg = Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)msgBuildlist.building_list[i].type * 10 + msgBuildlist.building_list[i].level);
                        GameObject item = NGUITools.AddChild(table.gameObject, go);
                        // The row name is the type number. OnClickJuanXian and the event handlers
                        // look rows up by this name.
                        item.name = ((int)msgBuildlist.building_list[i].type).ToString();
                        UIEventListener.Get(item.transform.FindChild("JuanXian").gameObject).onClick = OnClickJuanXian;
                        // A level with mJingYan 0 is drawn full from the previous level's
                        // requirement. Otherwise it shows curExp / mJingYan capped at 1.
                        if (cfg.mJingYan == 0)
                        {
                            GongHuiBuildCfg curLevelCfg = Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)msgBuildlist.building_list[i].type * 10 + msgBuildlist.building_list[i].level - 1);
                            item.transform.FindChild("JinDuDi/Num").GetComponent<UILabel>().text = curLevelCfg.mJingYan + "/" + curLevelCfg.mJingYan;
                            (item.transform.FindChild("JinDuDi").GetComponent<UISlider>() as UIProgressBar).value = 1;
                        }
                        else
                        {
                            item.transform.FindChild("JinDuDi/Num").GetComponent<UILabel>().text = msgBuildlist.building_list[i].curExp.ToString() + "/" + cfg.mJingYan;
                            (item.transform.FindChild("JinDuDi").GetComponent<UISlider>() as UIProgressBar).value = (float)(msgBuildlist.building_list[i].curExp / (float)cfg.mJingYan) > 1 ? 1 : (float)msgBuildlist.building_list[i].curExp / (float)cfg.mJingYan;
                        }
                        switch (msgBuildlist.building_list[i].type)
                        {
                            case NetProto.EUnionBuildingType.E_UBT_HALL:
                                item.transform.FindChild("Tip/NameAndLevel").GetComponent<UILabel>().text = StrTable.getStr(101077) + msgBuildlist.building_list[i].level;
                                item.transform.FindChild("MiaoSu").GetComponent<UILabel>().text = StrTable.getStr(101435);
                                CommonUtils.SetUIMainTexture(item.transform.FindChild("TuPian").GetComponent<UITexture>(), "GH_DT");
                                CommonUtils.SetUIAlphaTexture(item.transform.FindChild("TuPian").GetComponent<UITexture>(), "GH_DT_TY_Alpha");
                                break;
                            case NetProto.EUnionBuildingType.E_UBT_MINE:
                                item.transform.FindChild("Tip/NameAndLevel").GetComponent<UILabel>().text = StrTable.getStr(101078) + msgBuildlist.building_list[i].level;
                                item.transform.FindChild("MiaoSu").GetComponent<UILabel>().text = StrTable.getStr(101436);
                                CommonUtils.SetUIMainTexture(item.transform.FindChild("TuPian").GetComponent<UITexture>(), "GH_KD");
                                int nowMaxLevelKD = Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetMaxLevelByType(2);
                                if (msgBuildlist.building_list[i].level < nowMaxLevelKD)
                                {
                                    item.transform.FindChild("Next").GetComponent<UILabel>().text = StrTable.getStr(101073) + (msgBuildlist.building_list[i].level + 1);
                                }
                                else
                                {
                                    item.transform.FindChild("Next").GetComponent<UILabel>().text = StrTable.getStr(101074);
                                }
                                break;
                            case NetProto.EUnionBuildingType.E_UBT_TASK:
                                item.transform.FindChild("Tip/NameAndLevel").GetComponent<UILabel>().text = StrTable.getStr(101079) + msgBuildlist.building_list[i].level;
                                item.transform.FindChild("MiaoSu").GetComponent<UILabel>().text = StrTable.getStr(101437);
                                CommonUtils.SetUIMainTexture(item.transform.FindChild("TuPian").GetComponent<UITexture>(), "GH_RW");
                                int nowMaxLevelRW = Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetMaxLevelByType(3);
                                if (msgBuildlist.building_list[i].level < nowMaxLevelRW)
                                {
                                    item.transform.FindChild("Next").GetComponent<UILabel>().text = StrTable.getStr(101073) + (msgBuildlist.building_list[i].level + 1);
                                }
                                else
                                {
                                    item.transform.FindChild("Next").GetComponent<UILabel>().text = StrTable.getStr(101074);
                                }
                                break;
                        }
                    }
                }
                //建设-任务
                for (int i = msgBuildlist.building_list.Count - 1; i >= 0; i--)
                {
                    // Second pass, task buildings. The rows use the same layout rules as the first
                    // pass.
                    if (msgBuildlist.building_list[i].type == NetProto.EUnionBuildingType.E_UBT_TASK)
                    {
                        GongHuiBuildCfg cfg = Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)msgBuildlist.building_list[i].type * 10 + msgBuildlist.building_list[i].level);
                        GameObject item = NGUITools.AddChild(table.gameObject, go);
                        item.name = ((int)msgBuildlist.building_list[i].type).ToString();
                        UIEventListener.Get(item.transform.FindChild("JuanXian").gameObject).onClick = OnClickJuanXian;
                        if (cfg.mJingYan == 0)
                        {
                            GongHuiBuildCfg curLevelCfg = Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)msgBuildlist.building_list[i].type * 10 + msgBuildlist.building_list[i].level - 1);
                            item.transform.FindChild("JinDuDi/Num").GetComponent<UILabel>().text = curLevelCfg.mJingYan + "/" + curLevelCfg.mJingYan;
                            (item.transform.FindChild("JinDuDi").GetComponent<UISlider>() as UIProgressBar).value = 1;
                        }
                        else
                        {
                            item.transform.FindChild("JinDuDi/Num").GetComponent<UILabel>().text = msgBuildlist.building_list[i].curExp.ToString() + "/" + cfg.mJingYan;
                            (item.transform.FindChild("JinDuDi").GetComponent<UISlider>() as UIProgressBar).value = (float)(msgBuildlist.building_list[i].curExp / (float)cfg.mJingYan) > 1 ? 1 : (float)msgBuildlist.building_list[i].curExp / (float)cfg.mJingYan;
                        }
                        switch (msgBuildlist.building_list[i].type)
                        {
                            case NetProto.EUnionBuildingType.E_UBT_HALL:
                                item.transform.FindChild("Tip/NameAndLevel").GetComponent<UILabel>().text = StrTable.getStr(101077) + msgBuildlist.building_list[i].level;
                                item.transform.FindChild("MiaoSu").GetComponent<UILabel>().text = StrTable.getStr(101435);
                                CommonUtils.SetUIMainTexture(item.transform.FindChild("TuPian").GetComponent<UITexture>(), "GH_DT");
                                CommonUtils.SetUIAlphaTexture(item.transform.FindChild("TuPian").GetComponent<UITexture>(), "GH_DT_TY_Alpha");
                                break;
                            case NetProto.EUnionBuildingType.E_UBT_MINE:
                                item.transform.FindChild("Tip/NameAndLevel").GetComponent<UILabel>().text = StrTable.getStr(101078) + msgBuildlist.building_list[i].level;
                                item.transform.FindChild("MiaoSu").GetComponent<UILabel>().text = StrTable.getStr(101436);
                                CommonUtils.SetUIMainTexture(item.transform.FindChild("TuPian").GetComponent<UITexture>(), "GH_KD");
                                int nowMaxLevelKD = Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetMaxLevelByType(2);
                                if (msgBuildlist.building_list[i].level < nowMaxLevelKD)
                                {
                                    item.transform.FindChild("Next").GetComponent<UILabel>().text = StrTable.getStr(101073) + (msgBuildlist.building_list[i].level + 1);
                                }
                                else
                                {
                                    item.transform.FindChild("Next").GetComponent<UILabel>().text = StrTable.getStr(101074);
                                }
                                break;
                            case NetProto.EUnionBuildingType.E_UBT_TASK:
                                item.transform.FindChild("Tip/NameAndLevel").GetComponent<UILabel>().text = StrTable.getStr(101079) + msgBuildlist.building_list[i].level;
                                item.transform.FindChild("MiaoSu").GetComponent<UILabel>().text = StrTable.getStr(101437);
                                CommonUtils.SetUIMainTexture(item.transform.FindChild("TuPian").GetComponent<UITexture>(), "GH_RW");
                                int nowMaxLevelRW = Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetMaxLevelByType(3);
                                if (msgBuildlist.building_list[i].level < nowMaxLevelRW)
                                {
                                    item.transform.FindChild("Next").GetComponent<UILabel>().text = StrTable.getStr(101073) + (msgBuildlist.building_list[i].level + 1);
                                }
                                else
                                {
                                    item.transform.FindChild("Next").GetComponent<UILabel>().text = StrTable.getStr(101074);
                                }
                                break;
                        }
                    }
                }
                //建设-大厅
                for (int i = msgBuildlist.building_list.Count - 1; i >= 0; i--)
                {
                    // Third pass, hall rows. The hall row also gets an alpha texture along with
                    // its main texture.
                    if (msgBuildlist.building_list[i].type == NetProto.EUnionBuildingType.E_UBT_HALL)
                    {
                        GongHuiBuildCfg cfg = Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)msgBuildlist.building_list[i].type * 10 + msgBuildlist.building_list[i].level);
                        GameObject item = NGUITools.AddChild(table.gameObject, go);
                        item.name = ((int)msgBuildlist.building_list[i].type).ToString();
                        UIEventListener.Get(item.transform.FindChild("JuanXian").gameObject).onClick = OnClickJuanXian;
                        if (cfg.mJingYan == 0)
                        {
                            GongHuiBuildCfg curLevelCfg = Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)msgBuildlist.building_list[i].type * 10 + msgBuildlist.building_list[i].level - 1);
                            item.transform.FindChild("JinDuDi/Num").GetComponent<UILabel>().text = curLevelCfg.mJingYan + "/" + curLevelCfg.mJingYan;
                            (item.transform.FindChild("JinDuDi").GetComponent<UISlider>() as UIProgressBar).value = 1;
                        }
                        else
                        {
                            item.transform.FindChild("JinDuDi/Num").GetComponent<UILabel>().text = msgBuildlist.building_list[i].curExp.ToString() + "/" + cfg.mJingYan;
                            (item.transform.FindChild("JinDuDi").GetComponent<UISlider>() as UIProgressBar).value = (float)(msgBuildlist.building_list[i].curExp / (float)cfg.mJingYan) > 1 ? 1 : (float)msgBuildlist.building_list[i].curExp / (float)cfg.mJingYan;
                        }
                        switch (msgBuildlist.building_list[i].type)
                        {
                            case NetProto.EUnionBuildingType.E_UBT_HALL:
                                item.transform.FindChild("Tip/NameAndLevel").GetComponent<UILabel>().text = StrTable.getStr(101077) + msgBuildlist.building_list[i].level;
                                item.transform.FindChild("MiaoSu").GetComponent<UILabel>().text = StrTable.getStr(101435);
                                CommonUtils.SetUIMainTexture(item.transform.FindChild("TuPian").GetComponent<UITexture>(), "GH_DT");
                                CommonUtils.SetUIAlphaTexture(item.transform.FindChild("TuPian").GetComponent<UITexture>(), "GH_DT_TY_Alpha");
                                break;
                            case NetProto.EUnionBuildingType.E_UBT_MINE:
                                item.transform.FindChild("Tip/NameAndLevel").GetComponent<UILabel>().text = StrTable.getStr(101078) + msgBuildlist.building_list[i].level;
                                item.transform.FindChild("MiaoSu").GetComponent<UILabel>().text = StrTable.getStr(101436);
                                CommonUtils.SetUIMainTexture(item.transform.FindChild("TuPian").GetComponent<UITexture>(), "GH_KD");
                                int nowMaxLevelKD = Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetMaxLevelByType(2);
                                if (msgBuildlist.building_list[i].level < nowMaxLevelKD)
                                {
                                    item.transform.FindChild("Next").GetComponent<UILabel>().text = StrTable.getStr(101073) + (msgBuildlist.building_list[i].level + 1);
                                }
                                else
                                {
                                    item.transform.FindChild("Next").GetComponent<UILabel>().text = StrTable.getStr(101074);
                                }
                                break;
                            case NetProto.EUnionBuildingType.E_UBT_TASK:
                                item.transform.FindChild("Tip/NameAndLevel").GetComponent<UILabel>().text = StrTable.getStr(101079) + msgBuildlist.building_list[i].level;
                                item.transform.FindChild("MiaoSu").GetComponent<UILabel>().text = StrTable.getStr(101437);
                                CommonUtils.SetUIMainTexture(item.transform.FindChild("TuPian").GetComponent<UITexture>(), "GH_RW");
                                int nowMaxLevelRW = Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetMaxLevelByType(3);
                                if (msgBuildlist.building_list[i].level < nowMaxLevelRW)
                                {
                                    item.transform.FindChild("Next").GetComponent<UILabel>().text = StrTable.getStr(101073) + (msgBuildlist.building_list[i].level + 1);
                                }
                                else
                                {
                                    item.transform.FindChild("Next").GetComponent<UILabel>().text = StrTable.getStr(101074);
                                }
                                break;
                        }
                    }
                }
                // Marks the rows as built so that later calls in this opening skip them.
                mNonPersistenLogicMember.JianSheIsRefresh = true;
            }
        }

        #region 是否自己时再管理层公会成员列表循环容器
        /// <summary>
        /// Fills a recycled member row. realIndex runs from 0 down to -(count-1), so -realIndex is
        /// the member position. The row GameObject's name is 1-based, so row "3" maps to mItems[2].
        /// </summary>
        private void WrapCallBack1(GameObject go, int wrapIndex, int realIndex)
        {
            if (mState != UIModulesState.open)
                return;
            // Guards against an index past the member list. Example: with 12 members, realIndex
            // -12 is skipped.
            if (-realIndex < mNonPersistenLogicMember.UnionInfo.MemberInfo.Count)
                mNonPersistenLogicMember.mItems[Convert.ToInt32((System.Object)go.name) - 1].Refresh(mNonPersistenLogicMember.UnionInfo.MemberInfo[-realIndex], mNonPersistenLogicMember.CaoZuo);

            return;
        }
        #endregion
        /// <summary>
        /// Sorts the members and shows them in a pool of at most ten recycled rows. The wrap
        /// callback fills rows as they scroll.
        /// </summary>
        public void RefreshCYLB(UnionDetailInfo info)
        {
            mNonPersistenLogicMember.CaoZuo.SetActive(false);
            // tmpInfo is reassigned to info on the next lines, so the sort below reorders
            // info.MemberInfo itself.
            UnionDetailInfo tmpInfo = new UnionDetailInfo();
            tmpInfo.MemberInfo = new List<UnionMemberInfo>();
            tmpInfo = info;
            tmpInfo.MemberInfo.Sort((a, b) =>
              {
                  if (a.Job > b.Job)
                      return -1;

                  if (a.Job < b.Job)
                      return 1;


                  int a_is_online = a.IsOnline ? 1 : 0;
                  int b_is_online = b.IsOnline ? 1 : 0;

                  if (a_is_online > b_is_online)
                      return -1;

                  if (a_is_online < b_is_online)
                      return 1;

                  if (a_is_online == 1)
                  {
                      if (a.Job > b.Job)
                          return -1;

                      if (a.Job < b.Job)
                          return 1;
                      return 0;
                  }

                  if ((a.OfflineTime != "") && (b.OfflineTime != ""))
                  {
                      DateTime aTime = Convert.ToDateTime(a.OfflineTime);
                      TimeSpan nowTimea = CommonUtils.TimeNow - aTime;
                      double aTime_ = nowTimea.TotalSeconds;

                      DateTime bTime = Convert.ToDateTime(b.OfflineTime);
                      TimeSpan nowTimeb = CommonUtils.TimeNow - bTime;
                      double bTime_ = nowTimeb.TotalSeconds;

                      if (aTime_ > bTime_)
                          return 1;
                      if (aTime_ < bTime_)
                          return -1;
                      return 0;
                  }
                  return 0;
              });
            // Stores the sorted list so that WrapCallBack1 reads the same order that the first n
            // rows show.
            mNonPersistenLogicMember.UnionInfo.MemberInfo = tmpInfo.MemberInfo;
            Transform tans = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSupportContentRoot);
            UIWrapContent wrap = tans.gameObject.GetComponent<UIWrapContent>();
            // The index range runs from -(count-1) to 0. Example: 25 members give minIndex -24 and
            // maxIndex 0.
            wrap.minIndex = -info.MemberInfo.Count + 1;
            wrap.maxIndex = 0;
            wrap.onInitializeItem = WrapCallBack1;
            GameObject prefab = ResourceManager.LoadPrefabCareLocal(mListItem);
            // The pool size is the member count capped at 10. Example: 4 members give 4 rows, and
            // 30 give 10.
            int n = info.MemberInfo.Count > 10 ? 10 : info.MemberInfo.Count;
            // Releases surplus rows from the end when the union has shrunk, so the pool never
            // holds more than n rows.
            while (mNonPersistenLogicMember.mItems.Count > n)
            {
                mNonPersistenLogicMember.mItems[mNonPersistenLogicMember.mItems.Count - 1].Destory();
                mNonPersistenLogicMember.mItems.RemoveAt(mNonPersistenLogicMember.mItems.Count - 1);
            }
            for (int i = 0; i < n; i++)
            {
                UnionChengYuanItem item = null;
                if (mNonPersistenLogicMember.mItems.Count <= i)
                {
                    GameObject go = UnityEngine.Object.Instantiate(prefab);
                    // The name i+1 is what WrapCallBack1 parses to find this row's wrapper.
                    go.name = (i + 1).ToString();
                    item = new UnionChengYuanItem(this, go);
                    CommonUtils.AddChild(tans.gameObject, go);
                    mNonPersistenLogicMember.mItems.Add(item);
                }
                else
                {
                    item = mNonPersistenLogicMember.mItems[i];
                }
                item.Refresh(info.MemberInfo[i], mNonPersistenLogicMember.CaoZuo);
            }

            // Orders the rows by name now, and again on the next Invoke, so their positions match
            // the 1..n naming after they are added.
            wrap.SortAlphabetically();
            wrap.Invoke("SortAlphabetically", 0f);
            // Scrolls back to the top so the first sorted member is visible.
            tans.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
        }

        /// <summary>
        /// Opens the local union ranking list after hiding the action box.
        /// </summary>
        public void UnionRank(GameObject obj)
        {

            Xcaozuo();

            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<RankListMainUI>().OpenRanListByType(eRankType.RT_UNION_LOCAL);
        }

        void CloseCaoZuo(GameObject obj)
        {
            Xcaozuo();
        }

        /// <summary>
        /// Hides the row action box if it exists and is showing. Most button handlers call this
        /// first.
        /// </summary>
        void Xcaozuo()
        {
            if (mNonPersistenLogicMember.CaoZuo != null && mNonPersistenLogicMember.CaoZuo.activeSelf)
                mNonPersistenLogicMember.CaoZuo.SetActive(false);
        }

        /// <summary>
        /// Switches between the tabs. It ends any guide step tied to the clicked object, plays the
        /// click sound, and then branches on the object's name.
        /// </summary>
        void CutTag(GameObject obj)
        {
            Xcaozuo();
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._force);
            string _name = obj.name;

            switch (_name)
            {
                // "JibenXinxi" shows the info panel. The selected tab keeps alpha 1 and the other
                // drops to 0.01.
                case "JibenXinxi":
                    {
                        mNonPersistenLogicMember.XiangxiBtn.alpha = 1;
                        mNonPersistenLogicMember.UnionJianshe.alpha = 0.01f;
                        mNonPersistenLogicMember.XiangxiPrefab.SetActive(true);
                        mNonPersistenLogicMember.JianShePRefab.SetActive(false);
                    }
                    break;
                // "LieBiao" hides both panels and dims both tab sprites.
                case "LieBiao":
                    {
                        mNonPersistenLogicMember.XiangxiBtn.alpha = 0.01f;
                        mNonPersistenLogicMember.UnionJianshe.alpha = 0.01f;
                        mNonPersistenLogicMember.XiangxiPrefab.SetActive(false);
                        mNonPersistenLogicMember.JianShePRefab.SetActive(false);
                    }
                    break;
                // "JianShe" shows the building panel. OpenGHJS builds its rows only on the first
                // visit in an opening.
                case "JianShe":
                    {
                        mNonPersistenLogicMember.XiangxiBtn.alpha = 0.01f;
                        mNonPersistenLogicMember.UnionJianshe.alpha = 1;
                        mNonPersistenLogicMember.XiangxiPrefab.SetActive(false);
                        mNonPersistenLogicMember.JianShePRefab.SetActive(true);
                        OpenGHJS();
                    }
                    break;
            }
        }
        /// <summary>
        /// Sends the same detail request as Open, with no payload.
        /// </summary>
        private void SendRequestUnionXiangxi()
        {
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestUnionDetailInfo, null, ENetSession.ENS_C2S);
        }

        /// <summary>
        /// Redraws the info panel from a detail snapshot and binds its buttons. It runs on every
        /// detail or job refresh, so these bindings are made again each time.
        /// </summary>
        public void OnBackMsgResquset(UnionDetailInfo info)
        {
            mUI2DBase.GameObject.GetComponent<UIPanel>().alpha = 1;

            //基本信息
            if (PlayState.mainPlayer != null && PlayState.mainPlayer.Attribute != null)
            {
                // Ownership is decided by comparing the owner's name to the player's name. The
                // owner's button label gets string 101080, and everyone else's gets 101081.
                if (info.Owner_name == PlayState.mainPlayer.Attribute.mName)
                {
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mJieSanLabel).text =StrTable.getStr(101080);
                }
                else
                {
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mJieSanLabel).text = StrTable.getStr(101081);
                }


                //公会icon赋值
                CommonUtils.SetIcon(mNonPersistenLogicMember.UnionIcon, "HeadIcon1", info.Icon);
                // Header text in the form "Name  Lv.N". Example: union A at level 3 shows "A
                // Lv.3".
                mNonPersistenLogicMember.UnionName.text = string.Format("{0}  Lv.{1}", info.Name, info.Level);
                // Permission flags come from the player's current EUnionJob. A flag value of 1
                // enables the matching button.
                UnionQuanXian q = Singleton<UnionQuanXianMgr>.GetSingleton().GetQuanXianByZhiWei((int)PlayState.mainPlayer.Attribute.mEUnionJob);
                //审核按钮显示
                if (q.ShenHe == 1)
                {
                    mNonPersistenLogicMember.UnionShenHe.gameObject.SetActive(true);
                }
                else
                {
                    mNonPersistenLogicMember.UnionShenHe.gameObject.SetActive(false);
                }

                //是否有发公会邮件的权限
                if (q.FaSongYouJian == 1)
                {
                    mNonPersistenLogicMember.UnionMail.gameObject.SetActive(true);
                    // Remaining mails is the daily limit minus Cur_mail_cnt. Example: limit 5 with
                    // 1 sent gives "4/5".
                    mNonPersistenLogicMember.UnionMailNumber.text = string.Format("{0}/{1}", Singleton<Union>.GetSingleton().YouJianSendCount - info.Cur_mail_cnt, Singleton<Union>.GetSingleton().YouJianSendCount);
                }
                else
                {
                    mNonPersistenLogicMember.UnionMail.gameObject.SetActive(false);
                }

                //是否有修改公会名称和徽章的权限
                if (q.XiuGaiHuiZhangName == 1)
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mChangeIcon).gameObject.SetActive(true);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mChangeNmae).gameObject.SetActive(true);
                }
                else
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mChangeIcon).gameObject.SetActive(false);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mChangeNmae).gameObject.SetActive(false);
                }


                mNonPersistenLogicMember.HuizhangName.text = info.Owner_name;
                mNonPersistenLogicMember.UnionID.text = info.Guid.ToString();
                //公会人数信息
                GongHuiBuildCfg cfg = null;
                // The member cap comes from the hall building's config field mParm. Example: 18
                // members with mParm 30 shows "18/30".
                var msgBuildlist = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionChangJingUI>().mPersistenLogicMember.mBuildList;
                if (msgBuildlist != null)
                {
                    for (int i = 0; i < msgBuildlist.building_list.Count; i++)
                    {
                        if (msgBuildlist.building_list[i].type == NetProto.EUnionBuildingType.E_UBT_HALL)
                            cfg = Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)msgBuildlist.building_list[i].type * 10 + msgBuildlist.building_list[i].level);
                    }
                    mNonPersistenLogicMember.RenShu.text = info.MemberInfo.Count.ToString() + "/" + cfg.mParm.ToString();
                }
            }
            else
                Debug.LogError("PlayState.mainPlayer == null||PlayState.mainPlayer.Attribute == null");

            //公会排名显示
            if (PlayState.mainPlayer != null && PlayState.mainPlayer.mCompleteMember != null && PlayState.mainPlayer.mCompleteMember.rankListInfo != null)
            {
                NetProto.MsgRankList rankinfo = PlayState.mainPlayer.mCompleteMember.rankListInfo.GetRankListInfo(eRankType.RT_UNION_LOCAL);
                if (rankinfo != null)
                {
                    // Shows the cached rank, or string 100524 when self_rank is -1.
                    if (rankinfo.self_rank == -1)
                        mNonPersistenLogicMember.UnionPaiMing.text = StrTable.getStr(100524); //排名信息无
                    else
                        mNonPersistenLogicMember.UnionPaiMing.text = rankinfo.self_rank.ToString();
                }
                else
                {
                    // Without cached rank data it requests the list. rankinfo is null on this
                    // branch, so the version sent is 0, and the reply arrives as
                    // EN_RANKLIST_UPDATE.
                    MsgReqRankList req = new MsgReqRankList();
                    req.type = eRankType.RT_UNION_LOCAL;
                    req.version = rankinfo == null ? 0 : rankinfo.version;
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SReqRankList, req, ENetSession.ENS_C2S);
                }
            }
            else
                Debug.LogError("PlayState.mainPlayer == null||PlayState.mainPlayer.mCompleteMember==null|| PlayState.mainPlayer.mCompleteMember.rankListInfo==null");

            //公会日志按钮
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind<UnionDaTing>(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mUnionRiZhi).gameObject, UIButtonDelayMgr.EButtonGroupState.State_OnStopAllLock, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(UnionRizhi) });
            //修改名字
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind<UnionDaTing>(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mChangeNmae).gameObject, UIButtonDelayMgr.EButtonGroupState.State_OnStopAllLock, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(this.ChangeUnionName) });
            //修改图标
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind<UnionDaTing>(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mChangeIcon).gameObject, UIButtonDelayMgr.EButtonGroupState.State_OnStopAllLock, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(ChanegUnionIcon) });
            //公会邮件
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind<UnionDaTing>(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mUnionYoujian).gameObject, UIButtonDelayMgr.EButtonGroupState.State_OnStopAllLock, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(UnionMailSend) });
            //解散公会
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind<UnionDaTing>(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJieSan).gameObject, UIButtonDelayMgr.EButtonGroupState.State_OnStopAllLock, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(JieSanUnion) });
            //审核人员
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind<UnionDaTing>(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mShenhe).gameObject, UIButtonDelayMgr.EButtonGroupState.State_OnStopAllLock, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(ShenheRember) });
            //请求支援
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind<UnionDaTing>(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZhiyuan).gameObject, UIButtonDelayMgr.EButtonGroupState.State_OnStopAllLock, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(RequestZhiyuan) });
        }

        /// <summary>
        /// Replaces the support card list. It destroys all existing cards, sets the wrap range, and
        /// spawns at most three cards for WrapCallBack to fill.
        /// </summary>
        public void OnBaakZhiyuan(MsgSupportList info)
        {
            mNonPersistenLogicMember.ZhiYuanList = info.support_list;
            //Wrap
            {
                int count = mNonPersistenLogicMember.Wrap.transform.childCount;
                for (int i = 0; i < count; i++)
                {
                    // DestroyImmediate detaches the child at once, so removing index 0 count times
                    // empties the container.
                    GameObject.DestroyImmediate(mNonPersistenLogicMember.Wrap.transform.GetChild(0).gameObject);
                }
            }

            // With more than one entry, minIndex is -(count-1), for example 5 entries give -4.
            // With zero or one entry, minIndex becomes 1, above maxIndex 0.
            mNonPersistenLogicMember.Wrap.minIndex = (mNonPersistenLogicMember.ZhiYuanList.Count) > 1 ? -(mNonPersistenLogicMember.ZhiYuanList.Count) + 1 : 1;
            mNonPersistenLogicMember.Wrap.maxIndex = 0;
            mNonPersistenLogicMember.Wrap.onInitializeItem = null;
            mNonPersistenLogicMember.Wrap.onInitializeItem = WrapCallBack;
            GameObject prefab = ResourceManager.LoadPrefabCareLocal(mUnionZhiyuan);
            {
                // The card count is capped at 3. Example: 7 entries spawn 3 cards.
                int count = mNonPersistenLogicMember.ZhiYuanList.Count > 3 ? 3 : mNonPersistenLogicMember.ZhiYuanList.Count;
                for (int i = 0; i < count; i++)
                {
                    GameObject go = UnityEngine.Object.Instantiate(prefab);
                    CommonUtils.AddChild(mNonPersistenLogicMember.Wrap.gameObject, go);
                }
            }
        }

        /// <summary>
        /// Records which support entry a recycled card now shows, then redraws it. The index is
        /// -realIndex.
        /// </summary>
        private void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            if (mState != UIModulesState.open)
                return;
            mNonPersistenLogicMember.ZhiYuanDic[go] = -realIndex;
            RefreshLiebiaoItem(go, -realIndex);
        }

        /// <summary>
        /// Draws one support card. The hero head icon always updates. The count labels update only
        /// if the player owns that hero, so a recycled card for an unowned hero keeps its previous
        /// numbers.
        /// </summary>
        private void RefreshLiebiaoItem(GameObject obj, int index)
        {
            Transform tans = obj.transform;
            tans.FindChild("Wujiang/Icon").GetComponent<UISprite>().spriteName = (Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(
                (uint)mNonPersistenLogicMember.ZhiYuanList[index].wj_index).uSmallHeadSpriteName);
            WuJiangInfo wujiangInfo = PlayState.mainPlayer.GetWuJiangDataByID(mNonPersistenLogicMember.ZhiYuanList[index].wj_index);
            if (wujiangInfo != null)
            {
                tans.FindChild("ihave").GetComponent<UILabel>().text = wujiangInfo.WuJiangCardNum.ToString();
                // Cards needed is read from the hero star config for the hero's quality and
                // current stars.
                tans.FindChild("need").GetComponent<UILabel>().text = Singleton<HeroStarCfgMgr>.GetSingleton().GetHeroStarUpCfg((int)wujiangInfo.WuJiangCfg.mPinZhi, wujiangInfo.Stars).hCardConsume.ToString();
                tans.FindChild("Slder/Num").GetComponent<UILabel>().text = string.Format("{0}/{1}", mNonPersistenLogicMember.ZhiYuanList[index].support_count, mNonPersistenLogicMember.ZhiYuanList[index].need_count);
            }
        }

        void UnionRizhi(GameObject obj)
        {
            Xcaozuo();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionRiZhi>().Open();
        }

        void ChangeUnionName(GameObject obj)
        {
            Xcaozuo();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChangeUnionName>().Open();


        }

        void ChanegUnionIcon(GameObject obj)
        {
            Xcaozuo();
            // Passes the Union singleton's current icon and atlas to the icon picker.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChangeUnionIcon>().Open(Singleton<Union>.GetSingleton().icon, Singleton<Union>.GetSingleton().Atlas, true);
        }

        void UnionMailSend(GameObject obj)
        {
            Xcaozuo();
            // Blocks sending once Cur_mail_cnt reaches the daily limit, shows string 101082 and
            // returns.
            if (PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.Cur_mail_cnt >= Singleton<Union>.GetSingleton().YouJianSendCount)
            {
                //显示今日邮件已达上线弹窗
                Event ef = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                ef.AddParam("MSG", StrTable.getStr(101082));
                Singleton<EventManager>.GetSingleton().PostEvent(ef);
                return;
            }
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionYouJian>().Open();
        }

        void JieSanUnion(GameObject obj)
        {
            Xcaozuo();
            // The owner gets a disband confirmation and everyone else a quit confirmation, decided
            // again by name. In both boxes only the second callback acts, and the others just hide
            // the box.
            if (PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.Owner_name == PlayState.mainPlayer.Attribute.mName)
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026), string.Format(StrTable.getStr(101083), PlayState.mainPlayer.Attribute.UnionName), "", StrTable.getStr(100096),
                    StrTable.getStr(100028), (self) =>
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }, (self) =>
                    {
                        // Asks the server to destroy the union, then clears the player's union
                        // fields and closes both this screen and UnionChangJingUI without waiting
                        // for a reply.
                        Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgDestroyUnion, null, ENetSession.ENS_C2S);
                        Event ef = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        ef.AddParam("MSG", StrTable.getStr(101084));
                        Singleton<EventManager>.GetSingleton().PostEvent(ef);
                        PlayState.mainPlayer.Attribute.mHaveUnion=false;
                        PlayState.mainPlayer.Attribute.mEUnionJob = NetProto.EUnionJob.EUJ_NONE;
                        PlayState.mainPlayer.Attribute.UnionName = "";
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                        Close();
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionChangJingUI>().Close();
                    }, (self) =>
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    });
            else
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026), string.Format(StrTable.getStr(101085)), "", StrTable.getStr(100096),
                    StrTable.getStr(100028), (self) =>
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }, (self) =>
                    {

                        // Sends the quit request and clears the local union state in the same way
                        // as the disband path.
                        Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgQuitUnion, null, ENetSession.ENS_C2S);
                        Event ef = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        ef.AddParam("MSG", StrTable.getStr(101086));
                        Singleton<EventManager>.GetSingleton().PostEvent(ef);
                        PlayState.mainPlayer.Attribute.mHaveUnion = false;
                        PlayState.mainPlayer.Attribute.mEUnionJob = NetProto.EUnionJob.EUJ_NONE;
                        PlayState.mainPlayer.Attribute.UnionName = "";
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                        Close();
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionChangJingUI>().Close();
                    }, (self) =>
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    });
        }

        void ShenheRember(GameObject obj)
        {
            Xcaozuo();
            // Opens the review window with a null argument.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionShenHeUI>().Open(null);
        }

        /// <summary>
        /// Looks up the player's own job in the member list. With no entry it shows string 100353.
        /// A player whose job has ZhaoMuXinXi set to 1 sends NET_CSMsgUnionRecruitMember, and
        /// anyone else sees string 101434.
        /// </summary>
        void RequestZhiyuan(GameObject obj)
        {
            Xcaozuo();
            EUnionJob playerZhiWei = NetProto.EUnionJob.EUJ_NONE;
            for (var i = 0; i < PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo.Count;
                i++)
            {
                if (PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].Guid ==
                    PlayState.mainPlayer.Attribute.mGuid)
                {
                    playerZhiWei =
                        PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].Job;
                }
            }

            if (playerZhiWei == EUnionJob.EUJ_NONE)
            {
                Event ev = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                ev.AddParam("MSG", StrTable.getStr(100353));
                Singleton<EventManager>.GetSingleton().PostEvent(ev);
                return;
            }
            UnionQuanXian QuanXian = Singleton<UnionQuanXianMgr>.GetSingleton().GetQuanXianByZhiWei((int)playerZhiWei);
            if (QuanXian.ZhaoMuXinXi == 1)
            {
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CSMsgUnionRecruitMember, null, ENetSession.ENS_C2S);
            }
            else
            {
                Event ev = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                ev.AddParam("MSG", StrTable.getStr(101434));
                Singleton<EventManager>.GetSingleton().PostEvent(ev);
            }
        }
        #endregion
    }
    #endregion
}
