/*
 * Runs a scene screen where clicking the object named Scene_KD_KGan01(Clone) starts a timed
 * animation cycle that ends by sending a WA_KUANG request, and the server's replies then drive
 * reward dialogs, counters and scene model changes. Open builds a fresh NonPersistenLogicMember
 * session, swaps render settings, creates the 2D UI and sends PLAYER_TUXI_START with the given
 * guid; Close undoes these steps and drops the session. BiaoXian starts a cycle, either directly
 * or after a cost check and confirmation when can_ore_count is zero. Update advances the
 * AnNiuState timers, and OnEvent stores each reply in mTuXiInfo while keeping the previous one in
 * mOldTuXiInfo. A box-opening result sets mIsHaveBaoXiang, which PlayAnimation turns into a
 * PrizeDialog whose callback, PlayAnimation1, moves the scene on and refreshes the labels through
 * RefreshUI.
 */
using System;
using System.Collections.Generic;
using NetProto;
using Component = global::UnityEngine.Component;
using Object = global::UnityEngine.Object;

namespace PridaTec
{
    /// <summary>
    /// Session members live in mNonPersistenLogicMember, which exists only between Open and Close;
    /// methods that read it without checking, such as refreshBaoXiang, RefreshUI and Change, assume
    /// an open session.
    /// </summary>
    public class UnionKDChangJingUI : BaseUI
    {
        /// <summary>
        /// Prefab name passed to Create2DUI in Open.
        /// </summary>
        private string mUIName = "GongHuiTuXiChangJingUI";

        /// <summary>
        /// Child path of the progress label, which shows ore_count over TXKuangShiNumber, e.g.
        /// 3/10.
        /// </summary>
        private string mJinDu = "JinDu";

        /// <summary>
        /// Child path of the label that RefreshUI fills with wk.ore.
        /// </summary>
        private string mYiKaiCai = "YiKaiCai";

        /// <summary>
        /// NoMianFei and MianFei are sibling objects, and RefreshUI shows exactly one of them:
        /// MianFei with the can_ore_count value when it is above zero, NoMianFei with the WKXiaoHao
        /// cost otherwise. MianFei also carries the TweenScale kept in mScale.
        /// </summary>
        private string mNoMianFei = "NoMianFei";
        private string mMianFei = "MianFei";
        /// <summary>
        /// Label that shows the formatted count of GoldenOre entries; it is hidden when there are
        /// none.
        /// </summary>
        private string mChengKuangNumber = "Number";

        /// <summary>
        /// Path of the NGUIParticle under the YiKaiCai object; its pooled instance is returned in
        /// Destory.
        /// </summary>
        private string mParticle = "YiKaiCai/myEffect";

        /// <summary>
        /// This label and the next show the running FWpow and FWJingHua totals accumulated from box
        /// rewards.
        /// </summary>
        private string mFWpow = "Fwpow";

        private string mFWjinghua = "FwJingHua";

        private string mKillEvent = "KillEvent";

        /// <summary>
        /// Per-session state; created in Open and set to null in Close.
        /// </summary>
        public NonPersistenLogicMember mNonPersistenLogicMember;

        /// <summary>
        /// Created once in Init; carries no members.
        /// </summary>
        public PersistenLogicMember mPersistenLogicMember;

        /// <summary>
        /// Routes the registered events to OnEvent; created in Init and dropped in UnInit.
        /// </summary>
        private EventReceiver mEventReceiver;

        /// <summary>
        /// Click-cycle phases that Update advances by countdown: chu lasts 0.8s and then freezes
        /// the animator, tingliu1 lasts 0.5s and then sends WA_KUANG and returns to none, tingliu2
        /// is entered from PlayAnimation1 and after 0.5s starts YiDong, and tingliu3 lasts 0.5s and
        /// then re-enables clicking.
        /// </summary>
        public enum AnNiuState
        {
            none = 0,
            chu = 1,                 //初始自由状态
            tingliu1 = 2,            //矿可点击后停留时间（听到咚声提示可点击）
            tingliu2 = 3,            //矿分裂等待时间（分裂后等）
            tingliu3 = 4,            //矿单个移动过度时间
            shou = 5,
        }

        /// <summary>
        /// Holds everything tied to one open session, so Close can discard it as a unit and the
        /// next Open starts from the default field values below, e.g. timers back at their initial
        /// durations.
        /// </summary>
        public class NonPersistenLogicMember
        {

            public RenderSettingChangeModule mRenderSettingChangeModule;

            public UnionKDManager mUnionManager;

            public UnityEngine.Animator mAnimator;

            public bool mJiShi = false;

            /// <summary>
            /// Latest act_data snapshot from the server; null until the first PLAYER_TUXI_START
            /// reply, and BiaoXian checks for that before acting.
            /// </summary>
            public MsgWOOPlayerData mTuXiInfo;

            /// <summary>
            /// Snapshot taken before the latest reply, used to compare ore and can_ore_count. After
            /// PLAYER_TUXI_START and after a WA_KUANG reply it refers to the same object as
            /// mTuXiInfo, so differences only show after BUY_WIN or FIGHT_RESULT.
            /// </summary>
            public MsgWOOPlayerData mOldTuXiInfo ;

            public int mWKindex;

            /// <summary>
            /// Gate for BiaoXian: cleared when a cycle starts and set again when tingliu3 ends, so
            /// a second click during the animation is ignored.
            /// </summary>
            public bool mCanDianJi = true;

            public float mJianGeShiJian = 1f;

            /// <summary>
            /// Set by a FIGHT_RESULT reply; Update then counts mFightTime down from 2 seconds
            /// before showing the outcome.
            /// </summary>
            public bool mCanFight = false;

            public float mFightTime = 2f;

            /// <summary>
            /// Kind of the last handled reply; refreshBaoXiang reads it to decide whether the
            /// PrizeDialog shows the can_ore_count gain.
            /// </summary>
            public MsgWarOfOreProto.eSubProtoID mNowState = MsgWarOfOreProto.eSubProtoID.ALL_INFO;

            /// <summary>
            /// Set when a box-opening result arrives; PlayAnimation opens the PrizeDialog only
            /// while it is true, and RefreshUI adds the box's money rewards to the totals and
            /// clears it.
            /// </summary>
            public bool mIsHaveBaoXiang = false;

            public CCMsgOpenBaoXiang_Ret mAward;

            public NGUIParticle mMyEffect;

            /// <summary>
            /// Current click-cycle phase; none means no phase timer is running.
            /// </summary>
            public AnNiuState mAnNiuState = AnNiuState.none;

            /// <summary>
            /// Each countdown is reset to its starting amount when its phase ends.
            /// </summary>
            public float mChuTime = 0.8f;

            public float mTingLiuTime = 0.5f;

            public float mTingLiu2Time = 0.5f;

            public float mKCYiDongTime = 0.5f;

            /// <summary>
            /// Set when a short prompt contains string 101101; from then on BiaoXian ignores every
            /// click until the session closes.
            /// </summary>
            public bool isJieSan = false;

            /// <summary>
            /// Running totals summed from box rewards across the session.
            /// </summary>
            public int FWpow = 0;

            public int FWJingHua = 0;

            /// <summary>
            /// Message box that BiaoXian opens when the player cannot afford the cost; while it is
            /// set BiaoXian returns without acting, and each of its buttons clears it.
            /// </summary>
            public UI2DBase mBox;
            public TweenScale mScale;

            /// <summary>
            /// Returns the particle instance to the pool only when one was spawned, then drops the
            /// scene references.
            /// </summary>
            public void Destory()
            {
                if (mMyEffect != null)
                {
                    if (mMyEffect.mInstance != null)
                    {
                        Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mMyEffect.mInstance, false);
                        mMyEffect.UnHandleMatche();
                        mMyEffect = null;
                    }
                }
                mRenderSettingChangeModule = null;
                mUnionManager = null;
                mAnimator = null;
            }
        }

        public class PersistenLogicMember
        {

        }

        /// <summary>
        /// Session events, registered in Open after the state becomes open and unregistered in
        /// Close, so OnEvent handles them only between those two calls.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_ActProto);
            mEventReceiver.RegisterEvent(EEventName.EN_OPENNEWBAGBAOXIANG_RET);
            mEventReceiver.RegisterEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_ActProto);
            mEventReceiver.UnregisterEvent(EEventName.EN_OPENNEWBAGBAOXIANG_RET);
            mEventReceiver.UnregisterEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
        }

        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {

        }

        /// <summary>
        /// Runs before any Open. It builds the event receiver and queues ten CreateSceneModel jobs
        /// under KuangDongUI_Scene, each with userData 0 through 9 and a 0.08 float argument.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();

            mEventReceiver = new EventReceiver(OnEvent);

            RegistPersistenEvent();

            for (int i = 0; i < 10; i++)
            {
                EnqueueInitQueue(InitQueueType.KuangDongUI_Scene, CreateSceneModel, null, i, 0.08f);
            }

            mState = UIModulesState.init;
        }


        /// <summary>
        /// Reverses Init by dropping the receiver and marking the module unInit.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();

            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Only while open, calls ResumeRenderSetting on the session module, and huifu below calls
        /// ChangeRenderSetting; the open check matters because the session is null at other times.
        /// </summary>
        public void gaibian()
        {
            if (mState == UIModulesState.open)
            {
                mNonPersistenLogicMember.mRenderSettingChangeModule.ResumeRenderSetting();
            }
        }
        public void huifu()
        {
            if (mState == UIModulesState.open)
            {
                mNonPersistenLogicMember.mRenderSettingChangeModule.ChangeRenderSetting();
            }
        }

        /// <summary>
        /// Turns the stored box result into PrizeDialog items, one per award_list entry, with type,
        /// count and name copied across. PlayAnimation1 is handed to the dialog as its callback,
        /// which continues the click cycle.
        /// </summary>
        public void refreshBaoXiang()
        {
            NetProto.CCMsgOpenBaoXiang_Ret award = mNonPersistenLogicMember.mAward;

            List<PrizeDialog.PrizeItemInfo> mgoodsList = new List<PrizeDialog.PrizeItemInfo>();

            for (int i = 0; i < award.award_list.Count; i++)
            {
                PrizeDialog.PrizeItemInfo itemInfo = new PrizeDialog.PrizeItemInfo();
                itemInfo.mType = (RewardLibrary.AnyItemType)award.award_list[i].type;
                itemInfo.mNum = award.award_list[i].count;
                itemInfo.mID = award.award_list[i].name;
                mgoodsList.Add(itemInfo);
            }

            // For BUY_WIN and FIGHT_RESULT the dialog gets true for its fourth flag and, when
            // can_ore_count rose, text 101097 followed by the gain: old 2 and new 5 give huode 3.
            // Other states pass false and empty text.
            if (mNonPersistenLogicMember.mNowState == MsgWarOfOreProto.eSubProtoID.FIGHT_RESULT || mNonPersistenLogicMember.mNowState == MsgWarOfOreProto.eSubProtoID.BUY_WIN)
            {
                int huode = (int)(mNonPersistenLogicMember.mTuXiInfo.wk.can_ore_count - mNonPersistenLogicMember.mOldTuXiInfo.wk.can_ore_count);
                if (huode > 0)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(mgoodsList, PlayAnimation1, false, true, StrTable.getStr(101097, "Code.txt") + huode);

                }
                else
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(mgoodsList, PlayAnimation1, false, true, "");
                }

            }
            else
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(mgoodsList, PlayAnimation1, false, false, "");
            }
        }

        /// <summary>
        /// Click handler for scene objects; it always returns true. It acts only for
        /// Scene_KD_KGan01(Clone), while mCanDianJi is set, no end-of-session prompt has arrived,
        /// no cost box is open and a snapshot with wk exists.
        /// </summary>
        public bool BiaoXian(UnityEngine.GameObject building)
        {

            if (mNonPersistenLogicMember.isJieSan)
            {
                return true;
            }

            if (mNonPersistenLogicMember.mBox!=null)
            {
                return true;
            }
            string mName = building.name;

            if (mName == "Scene_KD_KGan01(Clone)" && mNonPersistenLogicMember.mCanDianJi == true)
            {

                if (mNonPersistenLogicMember.mTuXiInfo != null && mNonPersistenLogicMember.mTuXiInfo.wk != null)
                {
                    if ((int)mNonPersistenLogicMember.mTuXiInfo.wk.can_ore_count > 0)
                    {
                        // Starting a cycle: block further clicks, take the clicked object's
                        // Animator, set its state parameter to 7, restart the Come clip from time
                        // zero, and enter chu so Update begins its 0.8-second countdown. Each
                        // confirmation callback below repeats these same steps.
                        mNonPersistenLogicMember.mCanDianJi = false;
                        mNonPersistenLogicMember.mAnimator = building.GetComponent<UnityEngine.Animator>();
                        mNonPersistenLogicMember.mAnimator.SetInteger("state", 7);
                        mNonPersistenLogicMember.mAnimator.Play("Come", 0, 0.0f);
                        mNonPersistenLogicMember.mAnNiuState = AnNiuState.chu;
                    }
                    else
                    {
                        // Total funds from GetAllRMB must cover WKXiaoHao; otherwise the else
                        // branch below offers a top-up.
                        if (PlayState.mainPlayer.Attribute.GetAllRMB() >= Singleton<WarOfOreCfg>.GetSingleton().WKXiaoHao)
                        {

                            // When mCurRMB alone is short but the total covers the cost and
                            // CurUsRDTips is on, a purchase-style box shows the cost and the
                            // shortfall: cost 20 with mCurRMB 5 shows 15. Its confirm button
                            // starts the cycle, and its fourth callback flips CurUsRDTips.
                            if (PlayState.mainPlayer.Attribute.mCurRMB < Singleton<WarOfOreCfg>.GetSingleton().WKXiaoHao && PlayState.mainPlayer.Attribute.GetAllRMB() >= Singleton<WarOfOreCfg>.GetSingleton().WKXiaoHao && PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
                            {
                                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(
                                StrTable.getStr(100026, "Code.txt"), Singleton<WarOfOreCfg>.GetSingleton().WKXiaoHao,
                                Singleton<WarOfOreCfg>.GetSingleton().WKXiaoHao - PlayState.mainPlayer.Attribute.mCurRMB,
                                StrTable.getStr(100096, "Code.txt"), StrTable.getStr(100176, "Code.txt"),
                                (self) =>
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                }
                                                                ,
                                (self) =>
                                {
                                    mNonPersistenLogicMember.mCanDianJi = false;
                                    mNonPersistenLogicMember.mAnimator = building.GetComponent<UnityEngine.Animator>();
                                    mNonPersistenLogicMember.mAnimator.SetInteger("state", 7);
                                    mNonPersistenLogicMember.mAnimator.Play("Come", 0, 0.0f);
                                    mNonPersistenLogicMember.mAnNiuState = AnNiuState.chu;
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                }
                                , (self) =>
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                }
                                , (self) =>
                                {
                                    PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
                                },
                                true, null, true, UI2DBase.DepthLevel.Level_5000);
                            }
                            else
                            {
                                // Otherwise the PlayerPrefs key TuXi decides: 0, which is also
                                // what GetInt returns for a missing key, shows a confirmation, and
                                // any other value starts the cycle directly.
                                if (UnityEngine.PlayerPrefs.GetInt("TuXi") == 0)
                                {
                                    // iii follows the box's toggle callback, flipping between 0
                                    // and 1 on each call, and the confirm button writes it to
                                    // TuXi. Confirming after one flip stores 1, so later clicks
                                    // skip this box; confirming without a flip stores 0 and the
                                    // box keeps appearing.
                                    int iii = 0;
                                    Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCun(
                                   StrTable.getStr(100034, "Code.txt"), string.Format(StrTable.getStr(101098, "Code.txt"), Singleton<WarOfOreCfg>.GetSingleton().WKXiaoHao), " ",
                                   StrTable.getStr(100096, "Code.txt"), StrTable.getStr(100589, "Code.txt"),
                                   (self) =>
                                   {
                                       Singleton<MsgBox>.GetSingleton().Hide(self);
                                   }
                                                                   ,
                                   (self) =>
                                   {
                                       UnityEngine.PlayerPrefs.SetInt("TuXi", iii);
                                       mNonPersistenLogicMember.mCanDianJi = false;
                                       mNonPersistenLogicMember.mAnimator = building.GetComponent<UnityEngine.Animator>();
                                       mNonPersistenLogicMember.mAnimator.SetInteger("state", 7);
                                       mNonPersistenLogicMember.mAnimator.Play("Come", 0, 0.0f);
                                       mNonPersistenLogicMember.mAnNiuState = AnNiuState.chu;

                                       Singleton<MsgBox>.GetSingleton().Hide(self);
                                   }
                                   , (self) =>
                                   {
                                       Singleton<MsgBox>.GetSingleton().Hide(self);
                                   },
                                   (self) =>
                                   {
                                       if (iii == 1)
                                       {
                                           iii = 0;
                                       }
                                       else
                                       {
                                           iii = 1;
                                       }
                                   },
                                   false, null, false, UI2DBase.DepthLevel.Level_5000, NGUIText.Alignment.Left, "");
                                }
                                else
                                {
                                    mNonPersistenLogicMember.mCanDianJi = false;
                                    mNonPersistenLogicMember.mAnimator = building.GetComponent<UnityEngine.Animator>();
                                    mNonPersistenLogicMember.mAnimator.SetInteger("state", 7);
                                    mNonPersistenLogicMember.mAnimator.Play("Come", 0, 0.0f);
                                    mNonPersistenLogicMember.mAnNiuState = AnNiuState.chu;
                                }
                            }
                        }
                        else
                        {
                            // Total funds below WKXiaoHao: the box's second button posts
                            // EN_OPEN_VIP_UI with the PAY type. The box is kept in mBox so clicks
                            // are ignored until one of its buttons clears it.
                            UI2DBase box = Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(
                                StrTable.getStr(100026, "Code.txt"), string.Format(StrTable.getStr(101099, "Code.txt"), Singleton<WarOfOreCfg>.GetSingleton().WKXiaoHao), ""
                                ,
                                StrTable.getStr(100096, "Code.txt"), StrTable.getStr(100099, "Code.txt"),
                                (self) =>
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                    mNonPersistenLogicMember.mBox = null;
                                }
                                ,
                                (self) =>
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                    Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                                    evt1.AddParam("type", VIPUIType.PAY);
                                    Singleton<EventManager>.GetSingleton().PostEvent(evt1);
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                    mNonPersistenLogicMember.mBox = null;
                                }
                                ,
                                (self) =>
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                    mNonPersistenLogicMember.mBox = null;
                                }
                                , null, false, UI2DBase.DepthLevel.Level_5000, NGUIText.Alignment.Left, "");

                            mNonPersistenLogicMember.mBox = box; 
                        }
                    }

                }
            }

            return true;
        }

        /// <summary>
        /// Opens the PrizeDialog only once a box result has been stored, so whether the box event
        /// arrives before or after the reply that calls this decides whether anything is shown.
        /// </summary>
        public void PlayAnimation()
        {
            if (mState == UIModulesState.open)
            {
                if(mNonPersistenLogicMember.mIsHaveBaoXiang)
                {
                    refreshBaoXiang();
                }
            }
        }

        /// <summary>
        /// PrizeDialog callback: resumes the animator frozen at the end of chu, enters tingliu2 so
        /// Update schedules YiDong, passes ore_count minus one to ShanChuKuangShi (ore_count 4
        /// gives 3), and refreshes the labels, which also clears mIsHaveBaoXiang.
        /// </summary>
        public void PlayAnimation1()
        {
            if (mState == UIModulesState.open)
            {
                mNonPersistenLogicMember.mAnNiuState = AnNiuState.tingliu2;
                mNonPersistenLogicMember.mAnimator.speed = 1;
                mNonPersistenLogicMember.mUnionManager.ShanChuKuangShi((int)mNonPersistenLogicMember.mTuXiInfo.wk.ore_count - 1);
                RefreshUI();
            }
        }

        /// <summary>
        /// Ignored when already open. The order matters: the session and manager exist before the
        /// 2D UI is created, the UI exists before HideAll and the component lookups, and mState
        /// becomes open before update and events are registered, because Update acts only when open
        /// and OnEvent reads the session.
        /// </summary>
        public void Open(int guid)
        {

            if (mState == UIModulesState.open)
                return;

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mNonPersistenLogicMember.mRenderSettingChangeModule = new RenderSettingChangeModule(RenderSettingChangeModule.UseType.KuangDong);
            mNonPersistenLogicMember.mRenderSettingChangeModule.ChangeRenderSetting();
            mNonPersistenLogicMember.mUnionManager = new UnionKDManager();
            mNonPersistenLogicMember.mUnionManager.Enter(this);

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

            mNonPersistenLogicMember.mUnionManager.Refresh(3);

            // Hides all other UI except this one; Close undoes this with RestoreHideAll.
            Singleton<UIManager>.GetSingleton().HideAll(mUI2DBase);



            mNonPersistenLogicMember.mMyEffect = mUI2DBase.GetComponent<NGUIParticle>(mUI2DBase.GameObject.transform, mParticle);

            mUI2DBase.Show("");

            mState = UIModulesState.open;

            RegistUpdate();

            RegistNonPersistenEvent();
            // The top bar's back button closes this screen, with title string 101100 and four
            // currency displays.
            TopUI topUI = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>();

            UIEventListener.VoidDelegate closeDelegate = CloseOnClick;
            string title = StrTable.getStr(101100, "Code.txt");
            List<PublicEnum.MoneyType> currencyList = new List<PublicEnum.MoneyType>();
            currencyList.Add(PublicEnum.MoneyType.MT_RedDiamond);
            currencyList.Add(PublicEnum.MoneyType.MT_BlueDiamond);
            currencyList.Add(PublicEnum.MoneyType.MT_UNIONBI);
            currencyList.Add(PublicEnum.MoneyType.MT_JinBi);
            topUI.RegisterBackEvent(closeDelegate, title, currencyList);


            // Requests the session data for guid; the PLAYER_TUXI_START reply arrives through
            // OnEvent and fills mTuXiInfo. Until then the progress label shows 0 over
            // TXKuangShiNumber.
            MsgActProtos proto = new MsgActProtos();
            proto.act_type = eActType.AT_WAR_OF_ORE;

            proto.war_of_ore = new MsgWarOfOreProto();
            proto.war_of_ore.sub_proto = MsgWarOfOreProto.eSubProtoID.PLAYER_TUXI_START;
            MsgInt id = new MsgInt();
            id.value = guid;
            proto.war_of_ore.intv = id;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, proto, ENetSession.ENS_C2S);
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mJinDu).text = "0/" + Singleton<WarOfOreCfg>.GetSingleton().TXKuangShiNumber;
            // TweenScale on the MianFei object, replayed by RefreshUI when can_ore_count rises.
            mNonPersistenLogicMember.mScale = mUI2DBase.GetComponent<TweenScale>(mUI2DBase.GameObject.transform, mMianFei);
            OpenPost();
        }

        /// <summary>
        /// Only acts while open. It stops pending scene jobs and updates before the manager exits,
        /// restores render settings and hidden UI, destroys the 2D UI and drops the session, so a
        /// later Open starts fresh; CreateSceneModel checks for the null session this leaves.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();

                StopInitQueue(InitQueueType.KuangDongUI_Scene);

                UnRegistUpdate();

                mNonPersistenLogicMember.mUnionManager.Exit();

                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.mRenderSettingChangeModule.ResumeRenderSetting();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                Singleton<UIManager>.GetSingleton().RestoreHideAll();

                mUI2DBase.Hide();

                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);

                mUI2DBase = null;

                mState = UIModulesState.close;

                ClosePost("");
            }
        }

        /// <summary>
        /// Handles the three session events and always returns false.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();
            switch (eventName)
            {
                case EEventName.EN_SHORTPROMPT_SHOW_MSG:
                    {
                        // A prompt whose MSG text contains string 101101 ends the session:
                        // BiaoXian stops reacting, and a one-button box closes the screen from
                        // either of its callbacks.
                        if (Convert.ToString(evt.GetParam("MSG")).Contains(StrTable.getStr(101101, "Code.txt")))
                        {
                            mNonPersistenLogicMember.isJieSan = true;
                            Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(
                                 StrTable.getStr(100034, "Code.txt"), StrTable.getStr(101102, "Code.txt"), ""
                                 ,
                                  StrTable.getStr(100176, "Code.txt")
                                 ,
                                 (self) =>
                                 {
                                     Singleton<MsgBox>.GetSingleton().Hide(self);
                                     Close();

                                 }
                                 ,
                                 (self) =>
                                 {
                                     Singleton<MsgBox>.GetSingleton().Hide(self);
                                     Close();
                                 }
                                 , null, false, UI2DBase.DepthLevel.Level_5000, NGUIText.Alignment.Left, "");
                        }
                    }
                    break;

                case EEventName.EN_Battle_ActProto:
                    {
                        // user_data in act_data names the request this reply answers, and the
                        // branches below each compare it with one sub-protocol id.
                        MsgActProtos proto = evt.GetParam("info") as MsgActProtos;
                        if (proto.act_type == eActType.AT_WAR_OF_ORE)
                        {
                            if (proto.war_of_ore != null)
                            {
                                if (proto.war_of_ore.act_data != null)
                                {
                                    if (proto.war_of_ore.act_data.user_data == (int)MsgWarOfOreProto.eSubProtoID.PLAYER_TUXI_START)
                                    {
                                        mNonPersistenLogicMember.mNowState = MsgWarOfOreProto.eSubProtoID.PLAYER_TUXI_START;
                                        // Only the first reply of a session builds the scene: both
                                        // snapshots share the same object, and the type of each
                                        // ore_info entry, in order, goes to JianZhuModel. Later
                                        // PLAYER_TUXI_START replies leave mTuXiInfo unchanged and
                                        // only refresh.
                                        if (mNonPersistenLogicMember.mTuXiInfo == null)
                                        {
                                            mNonPersistenLogicMember.mTuXiInfo = proto.war_of_ore.act_data;
                                            mNonPersistenLogicMember.mOldTuXiInfo = proto.war_of_ore.act_data;
                                            List<int> ks = new List<int>();
                                            for (int i = 0; i < mNonPersistenLogicMember.mTuXiInfo.ore_info.Count; i++)
                                            {
                                                ks.Add((int)mNonPersistenLogicMember.mTuXiInfo.ore_info[i].type);
                                            }

                                            mNonPersistenLogicMember.mUnionManager.JianZhuModel(ks);
                                        }
                                        RefreshUI();
                                    }

                                    // BUY_WIN: shift the snapshots, close both result modules, and
                                    // show the box reward if one is stored.
                                    if (proto.war_of_ore.act_data.user_data == (int)MsgWarOfOreProto.eSubProtoID.BUY_WIN)
                                    {
                                        mNonPersistenLogicMember.mNowState = MsgWarOfOreProto.eSubProtoID.BUY_WIN;
                                        mNonPersistenLogicMember.mOldTuXiInfo = mNonPersistenLogicMember.mTuXiInfo;
                                        mNonPersistenLogicMember.mTuXiInfo = proto.war_of_ore.act_data;
                                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionKDZYSW>().Close();
                                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionTuXiFailUI>().Close();
                                        PlayAnimation();
                                    }
                                    // FIGHT_RESULT: shift the snapshots and start the 2-second
                                    // fight timer; Update later compares ore in the two snapshots
                                    // to choose between PlayAnimation and UnionTuXiFailUI.
                                    if (proto.war_of_ore.act_data.user_data == (int)MsgWarOfOreProto.eSubProtoID.FIGHT_RESULT)
                                    {
                                        mNonPersistenLogicMember.mNowState = MsgWarOfOreProto.eSubProtoID.FIGHT_RESULT;
                                        mNonPersistenLogicMember.mOldTuXiInfo = mNonPersistenLogicMember.mTuXiInfo;
                                        mNonPersistenLogicMember.mTuXiInfo = proto.war_of_ore.act_data;
                                      
                                       
                                        mNonPersistenLogicMember.mCanFight = true;

                                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionKDZYSW>().refreshBianHua1();
                                    }
                                    // WA_KUANG answers the request sent at the end of tingliu1.
                                    // PlayAnimation runs only when ore rose, e.g. from 12 to 13,
                                    // and afterwards both snapshots point at the new data, so the
                                    // next RefreshUI sees no can_ore_count difference from this
                                    // reply.
                                    if (proto.war_of_ore.act_data.user_data == (int)MsgWarOfOreProto.eSubProtoID.WA_KUANG)
                                    {
                                        mNonPersistenLogicMember.mNowState = MsgWarOfOreProto.eSubProtoID.WA_KUANG;
                                        mNonPersistenLogicMember.mOldTuXiInfo = mNonPersistenLogicMember.mTuXiInfo;
                                        mNonPersistenLogicMember.mTuXiInfo = proto.war_of_ore.act_data;
                                        if (mNonPersistenLogicMember.mTuXiInfo.wk.ore > mNonPersistenLogicMember.mOldTuXiInfo.wk.ore)
                                        {
                                            PlayAnimation();
                                        }
                                        mNonPersistenLogicMember.mOldTuXiInfo = mNonPersistenLogicMember.mTuXiInfo;
                                    }
                                }

                                // Any reply carrying guard data also opens UnionKDZYSW with the
                                // current snapshot, independent of the branches above.
                                if (proto.war_of_ore.guard != null)
                                {
                                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionKDZYSW>().Open(proto.war_of_ore.guard, mNonPersistenLogicMember.mTuXiInfo);
                                }
                            }
                        }
                    }
                    break;

                // Stores the box result; nothing is shown until a later PlayAnimation call.
                case EEventName.EN_OPENNEWBAGBAOXIANG_RET:
                    {
                        mNonPersistenLogicMember.mIsHaveBaoXiang = true;
                        CCMsgOpenBaoXiang_Ret ret = evt.GetParam("info") as CCMsgOpenBaoXiang_Ret;
                        mNonPersistenLogicMember.mAward = ret;
                    }
                    break;
                default:
                    break;
            }
            return false;
        }

        public void FIGHT_RESULT()
        {
        }

        /// <summary>
        /// Tween-finished callback: writes the current can_ore_count into the MianFei label,
        /// replacing the old value RefreshUI showed while the tween played.
        /// </summary>
        public void Change()
        {
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mMianFei).text = mNonPersistenLogicMember.mTuXiInfo.wk.can_ore_count.ToString();
        }

        /// <summary>
        /// Adds box money rewards to the running totals, then rewrites every label from mTuXiInfo.
        /// The award name is parsed as an integer only for MONEY entries; MT_ZhengqiPoint counts go
        /// to FWpow and MT_WarOfOrePoint counts to FWJingHua, so two MT_ZhengqiPoint entries of 30
        /// and 20 add 50 to FWpow.
        /// </summary>
        private void RefreshUI()
        {
            if (mNonPersistenLogicMember.mIsHaveBaoXiang)
            {
                CCMsgOpenBaoXiang_Ret mAward1 = mNonPersistenLogicMember.mAward;

                for (int i = 0; i < mAward1.award_list.Count; i++)
                {
                    if (mAward1.award_list[i].type == (uint)RewardLibrary.AnyItemType.MONEY)
                    {
                        if (int.Parse(mAward1.award_list[i].name) == (int)PublicEnum.MoneyType.MT_ZhengqiPoint)
                        {
                            mNonPersistenLogicMember.FWpow = mNonPersistenLogicMember.FWpow + mAward1.award_list[i].count;
                        }
                        if (int.Parse(mAward1.award_list[i].name) == (int)PublicEnum.MoneyType.MT_WarOfOrePoint)
                        {
                            mNonPersistenLogicMember.FWJingHua = mNonPersistenLogicMember.FWJingHua + mAward1.award_list[i].count;
                        }
                    }
                }
            }

            // Cleared even when no box was stored, so each box result is added to the totals at
            // most once.
            mNonPersistenLogicMember.mIsHaveBaoXiang = false;
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mYiKaiCai).text = mNonPersistenLogicMember.mTuXiInfo.wk.ore.ToString();

            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mFWpow).text = mNonPersistenLogicMember.FWpow.ToString();

            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mFWjinghua).text = mNonPersistenLogicMember.FWJingHua.ToString();


            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mJinDu).text = mNonPersistenLogicMember.mTuXiInfo.wk.ore_count.ToString() + "/" + Singleton<WarOfOreCfg>.GetSingleton().TXKuangShiNumber.ToString();

            int pp = (int)mNonPersistenLogicMember.mTuXiInfo.wk.can_ore_count;

            // With can_ore_count above zero, the MianFei label first shows the old count. If the
            // new count is larger, the scale tween plays and Change writes the new count when it
            // finishes; otherwise the new count is written at once. Example: old 1 and new 2 shows
            // 1, plays the tween, then shows 2.
            if (pp > 0)
            {
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mMianFei).text = mNonPersistenLogicMember.mOldTuXiInfo.wk.can_ore_count.ToString();
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mMianFei).gameObject.SetActive(true);

                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mNoMianFei).gameObject.SetActive(false);
                if (mNonPersistenLogicMember.mTuXiInfo.wk.can_ore_count > mNonPersistenLogicMember.mOldTuXiInfo.wk.can_ore_count)
                {
                    mNonPersistenLogicMember.mScale.ResetToBeginning();
                    mNonPersistenLogicMember.mScale.PlayForward();
                    mNonPersistenLogicMember.mScale.onFinished.Add(new EventDelegate(Change));
                }
                else
                {
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mMianFei).text = pp.ToString();
                }
            }
            else
            {
                // No can_ore_count left: show the WKXiaoHao cost on NoMianFei and reset MianFei to
                // 0.
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNoMianFei).text = Singleton<WarOfOreCfg>.GetSingleton().WKXiaoHao.ToString();
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mMianFei).gameObject.SetActive(false);
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mNoMianFei).gameObject.SetActive(true);
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mMianFei).text = "0";
            }

            // Counts GoldenOre entries in ore_info; three of them format string 101103 with 3, and
            // none hides the label.
            int gold = 0;
            for (int i = 0; i < mNonPersistenLogicMember.mTuXiInfo.ore_info.Count; i++)
            {
                if (mNonPersistenLogicMember.mTuXiInfo.ore_info[i].type == eOreType.GoldenOre)
                {
                    gold++;
                }
            }

            if (gold > 0)
            {
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mChengKuangNumber).text = string.Format(StrTable.getStr(101103, "Code.txt"), gold);
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mChengKuangNumber).gameObject.SetActive(true);

            }
            else
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mChengKuangNumber).gameObject.SetActive(false);
            }

            // Once ore_count reaches TXKuangShiNumber, e.g. 10 of 10, a one-button box closes the
            // screen from either callback. This check runs on every RefreshUI, including the one
            // after the first reply.
            if ((long)mNonPersistenLogicMember.mTuXiInfo.wk.ore_count >= Singleton<WarOfOreCfg>.GetSingleton().TXKuangShiNumber)
            {
                Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(
                        StrTable.getStr(100034, "Code.txt"), StrTable.getStr(101104, "Code.txt"), ""
                        ,
                         StrTable.getStr(100176, "Code.txt")
                        ,
                        (self) =>
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                            Close();

                        }
                        ,
                        (self) =>
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                            Close();
                        }
                        , null, false, UI2DBase.DepthLevel.Level_5000, NGUIText.Alignment.Left, "");
            }

        }
        /// <summary>
        /// Runs each frame while open. The phase checks are separate ifs in the order chu,
        /// tingliu1, tingliu2, tingliu3, so a phase entered in one block starts its countdown in
        /// the same frame. Timers use unscaledDeltaTime, so Time.timeScale does not affect them.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (mState == UIModulesState.open)
            {
                if (mNonPersistenLogicMember.mUnionManager != null)
                {
                    mNonPersistenLogicMember.mUnionManager.Update();
                }

                if (mNonPersistenLogicMember.mAnNiuState == AnNiuState.chu)
                {

                    mNonPersistenLogicMember.mChuTime -= UnityEngine.Time.unscaledDeltaTime;
                    if (mNonPersistenLogicMember.mChuTime <= 0)
                    {
                        // End of chu: freeze the animator where Come has reached; PlayAnimation1
                        // later sets its speed back to 1.
                        mNonPersistenLogicMember.mAnNiuState = AnNiuState.tingliu1;

                        mNonPersistenLogicMember.mChuTime = 0.8f;
                        mNonPersistenLogicMember.mAnimator.speed = 0;
                    }
                }
                if (mNonPersistenLogicMember.mAnNiuState == AnNiuState.tingliu1)
                {
                    mNonPersistenLogicMember.mTingLiuTime -= UnityEngine.Time.unscaledDeltaTime;
                    if (mNonPersistenLogicMember.mTingLiuTime <= 0)
                    {
                        // End of tingliu1: ask the server for WA_KUANG. The phase returns to none,
                        // and mCanDianJi stays false until the reply's PrizeDialog leads on to
                        // tingliu2 and tingliu3.
                        mNonPersistenLogicMember.mAnNiuState = AnNiuState.none;

                        mNonPersistenLogicMember.mTingLiuTime = 0.5f;


                        MsgActProtos proto = new MsgActProtos();
                        proto.act_type = eActType.AT_WAR_OF_ORE;

                        proto.war_of_ore = new MsgWarOfOreProto();
                        proto.war_of_ore.sub_proto = MsgWarOfOreProto.eSubProtoID.WA_KUANG;

                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, proto, ENetSession.ENS_C2S);
                    }
                }

                if (mNonPersistenLogicMember.mAnNiuState == AnNiuState.tingliu2)
                {
                    mNonPersistenLogicMember.mTingLiu2Time -= UnityEngine.Time.unscaledDeltaTime;
                    if (mNonPersistenLogicMember.mTingLiu2Time <= 0)
                    {
                        mNonPersistenLogicMember.mAnNiuState = AnNiuState.tingliu3;

                        mNonPersistenLogicMember.mTingLiu2Time = 0.5f;


                        // The countdown has just been reset, so YiDong always receives 0.5, the
                        // same length as the tingliu3 wait that follows.
                        mNonPersistenLogicMember.mUnionManager.YiDong(mNonPersistenLogicMember.mTingLiu2Time);
                    }
                }

                if (mNonPersistenLogicMember.mAnNiuState == AnNiuState.tingliu3)
                {
                    mNonPersistenLogicMember.mKCYiDongTime -= UnityEngine.Time.unscaledDeltaTime;
                    if (mNonPersistenLogicMember.mKCYiDongTime <= 0)
                    {
                        mNonPersistenLogicMember.mAnNiuState = AnNiuState.none;

                        mNonPersistenLogicMember.mKCYiDongTime = 0.5f;

                        // End of the cycle: clicks are accepted again.
                        mNonPersistenLogicMember.mCanDianJi = true;
                    }
                }

                if (mNonPersistenLogicMember.mAnimator != null)
                {

                    if (mNonPersistenLogicMember.mJiShi == true)
                    {
                        mNonPersistenLogicMember.mJianGeShiJian -= UnityEngine.Time.unscaledDeltaTime;
                        if (mNonPersistenLogicMember.mJianGeShiJian <= 0)
                        {
                            mNonPersistenLogicMember.mCanDianJi = true;
                            mNonPersistenLogicMember.mJiShi = false;
                            mNonPersistenLogicMember.mJianGeShiJian = 1f;
                            RefreshUI();
                            mNonPersistenLogicMember.mUnionManager.YiDong(mNonPersistenLogicMember.mTingLiu2Time);
                        }
                    }
                }

                // Two seconds after a FIGHT_RESULT reply, close UnionKDZYSW and show the outcome:
                // higher ore than before calls PlayAnimation, otherwise UnionTuXiFailUI opens with
                // the new wk.
                if (mNonPersistenLogicMember.mCanFight == true)
                {
                    mNonPersistenLogicMember.mFightTime -= UnityEngine.Time.unscaledDeltaTime;
                    if (mNonPersistenLogicMember.mFightTime <= 0)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionKDZYSW>().Close();
                        if (mNonPersistenLogicMember.mTuXiInfo.wk.ore > mNonPersistenLogicMember.mOldTuXiInfo.wk.ore)
                        {
                            PlayAnimation();
                        }
                        else
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionTuXiFailUI>().Open(mNonPersistenLogicMember.mTuXiInfo.wk);
                        }
                        mNonPersistenLogicMember.mFightTime = 2f;
                        mNonPersistenLogicMember.mCanFight = false;
                    }
                }
            }
        }

        private void DaTingOnClick(UnityEngine.GameObject obj)
        {
        }

        /// <summary>
        /// Back-button handler registered with TopUI in Open.
        /// </summary>
        private void CloseOnClick(UnityEngine.GameObject obj)
        {
            Close();
        }

        /// <summary>
        /// Init-queue job queued in Init; it forwards userData (0 to 9) to the manager only while a
        /// session with a manager exists, and does nothing otherwise.
        /// </summary>
        private void CreateSceneModel(object userData)
        {
            if (mNonPersistenLogicMember != null && mNonPersistenLogicMember.mUnionManager != null)
            {
                mNonPersistenLogicMember.mUnionManager.CreateSceneModel(userData);
            }
        }

    }
}
