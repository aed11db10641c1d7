/*
 * Runs the chapter and stage selection panel for the two region levels EFBRL_NORMAL and
 * EFBRL_DIFFICET. The left side has a scrolling chapter list; the right side has a scrolling stage
 * list, stage details (monsters, drops, lineup, play counts, sweep and fight buttons), star-reward
 * chests and growth entries. The selected level, chapter and stage live in the static
 * ChapterGuanKaControl arrays, which are indexed by the level's int value, so every refresh reads
 * them from there. Open builds the 2D UI and runs SetNan, SetChapterList, SetGuanKaList and the
 * growth setup in that order. A chapter click rebuilds the stage list, while a stage click
 * repaints two items and the details. Per-open state sits in NonPersistenLogicMember, created in
 * Open and torn down in Close, and server replies arrive as events that OnEvent handles only while
 * the panel is open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using NetProto;
using ProtoBuf;
using PublicEnum;
using ResourceControl;

namespace PridaTec
{
    /// <summary>
    /// Lifecycle is Init once, then any number of Open/Close pairs, then UnInit; Update runs only
    /// between RegistUpdate in Open and UnRegistUpdate in Close.
    /// </summary>
    public class NewZhangJieUI : BaseUI
    {
        /// <summary>
        /// Name passed to Create2DUI when the panel is opened.
        /// </summary>
        private string mUIName = "NewZhangJieUI";
        /// <summary>
        /// State that exists only while the panel is open: Open creates a fresh instance and Close
        /// calls Destory and drops it, so nothing here carries over between openings. The
        /// three-element arrays are indexed by the int value of the selected level, and slot 0 is
        /// unused (its dictionaries are null). The shown code pairs slot 1 with EFBRL_NORMAL and
        /// slot 2 with EFBRL_DIFFICET when toggling list visibility.
        /// </summary>
        private class NonPersistenLogicMember
        {
            /// <summary>
            /// Chapter list sub-module per level, built lazily by SetChapterList the first time
            /// that level is shown and kept until Close.
            /// </summary>
            public GameObject[] mChapterListObj = new GameObject[3];
            /// <summary>
            /// Reverse map from a chapter list item to the chapter id it currently shows. The wrap
            /// content recycles items while scrolling, so RefreshChapterItem overwrites the entry
            /// on every repaint, and the click handlers read the id from here.
            /// </summary>
            public Dictionary<GameObject, int>[] mChapterObj = new Dictionary<GameObject, int>[3] { null, new Dictionary<GameObject, int>(), new Dictionary<GameObject, int>() };
            /// <summary>
            /// Same kind of map, keyed by the chest child of each chapter item;
            /// ZhangJieBaoXiangOnClick uses it to find which chapter's pass chest was tapped.
            /// </summary>
            public Dictionary<GameObject, int>[] mChapterJiangLiObj = new Dictionary<GameObject, int>[3] { null, new Dictionary<GameObject, int>(), new Dictionary<GameObject, int>() };
            /// <summary>
            /// Current stage list sub-module; SetGuanKaList destroys and recreates it on every
            /// call.
            /// </summary>
            public GameObject mGuanKaListObj;
            /// <summary>
            /// Maps a stage list item to its gkID (chapter*1000 + stage number for normal stages);
            /// it is cleared on each SetGuanKaList and refilled as items are painted.
            /// </summary>
            public Dictionary<GameObject, int> mGuanKaObj = new Dictionary<GameObject, int>();

            /// <summary>
            /// Drop preview data for the selected stage; it is returned to AnyItemInfoManager
            /// before being replaced and on Destory.
            /// </summary>
            public List<AnyItemInfo> mDropItemInfo = null;
            /// <summary>
            /// Pool of drop widgets reused across stage lists. They are detached from the old list
            /// before that list is destroyed, so Destory has to destroy their roots itself.
            /// </summary>
            public List<AnyItemUI> mDropItemUI = new List<AnyItemUI>();
            /// <summary>
            /// Monster preview data for the selected stage, released to AnyItemInfoManager before
            /// each refresh.
            /// </summary>
            public List<AnyItemInfo> mGuaiWuItemInfo = null;
            /// <summary>
            /// Monster widgets: element 0 wraps the template node already in the panel, and later
            /// elements are clones parented beside it.
            /// </summary>
            public List<AnyItemUI> mGuaiWuItemUI = new List<AnyItemUI>();
            /// <summary>
            /// Guard so the lineup buttons are bound only once per opening.
            /// </summary>
            public bool mBindBuZhen = false;
            /// <summary>
            /// Guard so the three star chest buttons are bound only once per opening.
            /// </summary>
            public bool mBindTreasure = false;
            /// <summary>
            /// Activity flags cached per level, with -1 meaning not computed yet.
            /// RefreshChapterItem fills the current level's entry on first use and reuses it for
            /// every later chapter item until Close.
            /// </summary>
            public int[] mHuoDongType = new int[3] { -1, -1, -1 };

            /// <summary>
            /// Whether the growth container is slid in; OpenChengZhangXiTong toggles it and
            /// ShowAnima reads it.
            /// </summary>
            public bool mChengZhangControl = false;
            /// <summary>
            /// Handle of the running ShowAnima coroutine, kept so Destory can stop it on
            /// GameManager.
            /// </summary>
            public Coroutine mChengZhangControlRefresh;
            /// <summary>
            /// Paths of the growth entries currently shown, in layout order; entry i takes position
            /// mChengZhangPos[i].
            /// </summary>
            public List<string> mChengZhangShow = new List<string>();

            /// <summary>
            /// Time.realtimeSinceStartup of the last accepted sweep request, with 0 meaning no
            /// wait. SaoDangOnClick blocks new requests for 3 seconds after it, and EN_SAODANG_RET
            /// resets it to 0.
            /// </summary>
            public float mSaoDangTime = 0f;
            /// <summary>
            /// Instance id of the last tapped chest, passed to GuideUI.GuideEnd when a chest reply
            /// arrives; the star chest reply resets it to 0.
            /// </summary>
            public int mBoxInstanceID = 0;

            /// <summary>
            /// Snapshot of each level's selected chapter and stage, taken in Open. SetGuanKaList
            /// restores the snapshot stage whenever the user comes back to the snapshot chapter,
            /// instead of the first stage that ChapterOnClick sets.
            /// </summary>
            public int[] mSpeicalSelectChapterID = new int[] { 0,-1, -1 };
            public int[] mSpeicalSelectGuanKaID = new int[] { 0,-1, -1 };
            public NetProto.EFBRegionLevel mSpeicalSelectNanDu = NetProto.EFBRegionLevel.EFBRL_NORMAL;

            /// <summary>
            /// Releases everything this instance owns. Item infos go back to AnyItemInfoManager,
            /// and drop widget roots are destroyed outright because they may be detached from the
            /// UI tree. Monster widgets only get Destory, since their roots sit in the panel
            /// hierarchy that Close destroys, and the growth coroutine is stopped. The lists are
            /// nulled afterwards, so the instance must not be reused.
            /// </summary>
            public void Destory()
            {
                if (null != mDropItemInfo)
                {
                    for (int i = 0; i < mDropItemInfo.Count; ++i)
                    {
                        Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mDropItemInfo[i]);
                    }
                    mDropItemInfo.Clear();
                    mDropItemInfo = null;
                }
                for (int i = 0; i < mDropItemUI.Count; ++i)
                {
                    if (mDropItemUI[i].mRoot != null)
                    {
                        UnityEngine.Object.DestroyImmediate(mDropItemUI[i].mRoot);
                    }
                    mDropItemUI[i].Destory();
                }
                mDropItemUI.Clear();
                mDropItemUI = null;
                if (null != mGuaiWuItemInfo)
                {
                    for (int i = 0; i < mGuaiWuItemInfo.Count; ++i)
                    {
                        Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mGuaiWuItemInfo[i]);
                    }
                    mGuaiWuItemInfo.Clear();
                    mGuaiWuItemInfo = null;
                }
                for (int i = 0; i < mGuaiWuItemUI.Count; ++i)
                {
                    mGuaiWuItemUI[i].Destory();
                }
                mGuaiWuItemUI.Clear();
                mGuaiWuItemUI = null;

                // The coroutine runs on GameManager, not on this UI, so it has to be stopped there
                // explicitly.
                if (null != mChengZhangControlRefresh)
                {
                    GameManager.GetSingleton().StopCoroutine(mChengZhangControlRefresh);
                    mChengZhangControlRefresh = null;
                }
            }
        }

        /// <summary>
        /// State that outlives a single opening: Init creates it, and Close only resets it. It is
        /// public so other modules can set the flags and queue heroes before Open runs.
        /// </summary>
        public class PersistenLogicMember
        {
            /// <summary>
            /// When true, ViewZhangJieMovie skips the chapter movie check; Close sets it back to
            /// false.
            /// </summary>
            public bool mCloseViewZhangJieMovie = false;
            public bool mCloseAutoFightJingYing = false;
            public bool mCloseSpecificFightJingYing = false;
            /// <summary>
            /// Hero indices queued by PushNewShowWJ and shown one at a time through OpenShowWJ;
            /// Close clears whatever is left.
            /// </summary>
            public Queue<uint> mRewardWJs = new Queue<uint>();
        }

        NonPersistenLogicMember mNonPersistenLogicMember;
        public PersistenLogicMember mPersistenLogicMember;
        /// <summary>
        /// Routes logic events to OnEvent; Init creates it, Open registers the per-open events on
        /// it and Close unregisters them.
        /// </summary>
        EventReceiver mEventReceiver;

        /// <summary>
        /// Server replies and UI notifications that matter only while the panel is open; they are
        /// registered near the end of Open and removed in Close by UnRegistNonPersistenEvent, which
        /// mirrors this list one for one.
        /// </summary>
        void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_OnPrizeFBCapterPassBaoXiang_Ret);
            mEventReceiver.RegisterEvent(EEventName.EN_OnPrizeFBCapterStarBaoXiang_Ret);
            mEventReceiver.RegisterEvent(EEventName.EN_FB_PLAY_TIMES_UPDATE);
            mEventReceiver.RegisterEvent(EEventName.EN_UI_BuZhen_Close);
            mEventReceiver.RegisterEvent(EEventName.EN_SAODANG_RET);
            mEventReceiver.RegisterEvent(EEventName.EN_UI_NEWZHANGJIE_OPEN_NEXTFEMAE);
            mEventReceiver.RegisterEvent(EEventName.EN_UI_NEWZHANGJIE_OPEN_NEXTFEMAE2);
            mEventReceiver.RegisterEvent(EEventName.EN_CHANGE_REGION_RET);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_LEVELUP);
        }

        void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_OnPrizeFBCapterPassBaoXiang_Ret);
            mEventReceiver.UnregisterEvent(EEventName.EN_OnPrizeFBCapterStarBaoXiang_Ret);
            mEventReceiver.UnregisterEvent(EEventName.EN_FB_PLAY_TIMES_UPDATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_UI_BuZhen_Close);
            mEventReceiver.UnregisterEvent(EEventName.EN_SAODANG_RET);
            mEventReceiver.UnregisterEvent(EEventName.EN_UI_NEWZHANGJIE_OPEN_NEXTFEMAE);
            mEventReceiver.UnregisterEvent(EEventName.EN_UI_NEWZHANGJIE_OPEN_NEXTFEMAE2);
            mEventReceiver.UnregisterEvent(EEventName.EN_CHANGE_REGION_RET);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_LEVELUP);
        }

        /// <summary>
        /// Hook for events kept from Init to UnInit; the list is empty, so every event this panel
        /// handles is per-open.
        /// </summary>
        void RegistPersistenEvent()
        {
        }

        void UnRegistPersistenEvent()
        {
        }

        /// <summary>
        /// Runs once before any Open: creates the persistent state and the event receiver, whose
        /// handler is OnEvent.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        /// <summary>
        /// Counterpart of Init; Open registers events on the receiver, so Init must run again
        /// before the next Open.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// UI paths of the level buttons and the recommended-power block. The last segment of each
        /// button path ("PuTong", "JinYing") is the GameObject name that NanDuOnClick matches.
        /// </summary>
        string mPuTongBtn = "Left/NanDu/PuTong";
        string mPuTongSelect = "Left/NanDu/PuTong/Select";
        string mPuTongUnSelect = "Left/NanDu/PuTong/UnSelect";
        string mJingYinBtn = "Left/NanDu/JinYing";
        string mJingYinSelect = "Left/NanDu/JinYing/Select";
        string mJingYinUnSelect = "Left/NanDu/JinYing/UnSelect";
        string mJingYinTiShi = "Left/NanDu/JinYing/TiShi";
        string mJingYinNewGuanKa = "Left/NanDu/JinYing/NewGuanKa";
        string mZhanLiNode = "Right/GuanKaXiangXi/TuiJianZhanLi";
        string mTuiJianZhanLi = "Right/GuanKaXiangXi/TuiJianZhanLi/TuiJianValue";
        string mDangQianZhanLi = "Right/GuanKaXiangXi/TuiJianZhanLi/DangQianZhanLi";

        /// <summary>
        /// Returns without building anything if the panel is already open, or if ViewZhangJieMovie
        /// starts a chapter movie instead. Otherwise it snapshots the current selection and creates
        /// the 2D UI while hiding all others. It then builds the level buttons, chapter list, stage
        /// list and growth entries, marks the state open, and hooks the back button and events.
        /// Last it shows queued heroes and updates the new-chapter record.
        /// </summary>
        public void Open()
        {
            if(mState == UIModulesState.open)
            {
                return;
            }

            // A movie leaves the panel unopened; the region change goes through
            // LoadingUI.OnChangeRegionRet.
            if (ViewZhangJieMovie())
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            // Copies each level's selection so SetGuanKaList can later restore the entry stage for
            // the entry chapter.
            for(int i=0;i< mNonPersistenLogicMember.mSpeicalSelectChapterID.Length;++i)
            {
                mNonPersistenLogicMember.mSpeicalSelectChapterID[i] = ChapterGuanKaControl.mCurSelectChapterID[i];
                mNonPersistenLogicMember.mSpeicalSelectGuanKaID[i] = ChapterGuanKaControl.mCurSelectGuanKaID[i];
            }
            mNonPersistenLogicMember.mSpeicalSelectNanDu = ChapterGuanKaControl.mCurSelectNanDu;

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");
            // Everything but this panel is hidden; Close undoes this with RestoreHideAll.
            Singleton<UIManager>.GetSingleton().HideAll(new UI2DBase[] { mUI2DBase });

            SetNan();
            SetChapterList();
            SetGuanKaList();
            SetKuaiShuChengZhang();
            ShowRuKouForChengZhangXiTong();

            // OnEvent and most click handlers check for the open state, so it is set before events
            // are registered and EN_UI_NEWZHANGJIE_OPEN is posted.
            mState = UIModulesState.open;
            // Back on the top bar calls CloseOnClick; the list names the currencies the top bar
            // shows meanwhile.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(CloseOnClick, StrTable.getStr(100849, "Code.txt"), new List<MoneyType>() { MoneyType.MT_TILI, MoneyType.MT_RedDiamond, MoneyType.MT_BlueDiamond, MoneyType.MT_JinBi });

            RegistUpdate();
            RegistNonPersistenEvent();
            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UI_NEWZHANGJIE_OPEN));
            OpenShowWJ();

            // For the normal level, compares the number of opened normal chapters with the count
            // stored in player variable "ZJHD_1", where a missing or non-numeric value counts as
            // 0. When more are open than recorded (stored 3, now 4), the variable becomes 4 and
            // EN_NEWCHAPTER_RECORD_UPDATE is posted, so the event fires once per increase.
            if(ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_NORMAL &&
                ChapterGuanKaControl.HasNewChapter(HunsiEnterUI.OpenSys.NormalFB))
            {
                string newChapterRecord = PlayState.mainPlayer.GetPlayerVaris("ZJHD_1");
                int t = ChapterGuanKaCommonInfo.PuTongChapterOpenCount();
                int old = 0;
                if(!Int32.TryParse(newChapterRecord, out old))
                {
                    old = 0;
                }
                if (t > old)
                {
                    PlayState.mainPlayer.SetPlayerVaris("ZJHD_1", t.ToString());
                    Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NEWCHAPTER_RECORD_UPDATE));
                }
            }

            GuideUI.TiaoGuoYinDaoStateBeError = true;

            OpenPost();
        }

        /// <summary>
        /// Does nothing unless open. Resets the persistent flags and hero queue, restores the UIs
        /// hidden by Open and deletes the three chest particles. It then detaches the back button,
        /// update and events, destroys per-open state, unregisters red point targets, turns the
        /// scene camera back on and destroys the 2D UI.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                mPersistenLogicMember.mCloseViewZhangJieMovie = false;
                mPersistenLogicMember.mCloseAutoFightJingYing = false;
                mPersistenLogicMember.mCloseSpecificFightJingYing = false;
                mPersistenLogicMember.mRewardWJs.Clear();

                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                // Chest particles are numbered 1 to 3 through mTreasureParticle.
                for (int i = 1; i <= 3; ++i)
                {
                    mUI2DBase.GetComponent<NGUIParticle>(mUI2DBase.GameObject.transform, string.Format(mTreasureParticle, i)).HandleDelete();
                }
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                UnRegistUpdate();
                UnRegistNonPersistenEvent();

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<ZhangJieHunsiEnterRedPoint>().UnRegisterGameObject();
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<ZhangJieHunsiEqRedPoint>().UnRegisterGameObject();
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<ZhangJieHunsiJinjieRedPoint>().UnRegisterGameObject();
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<ZhangJieHunsiLvelUpRedPoint>().UnRegisterGameObject();
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<ZhangJieZhenRongRedPoint>().UnRegisterGameObject();

                // Update keeps the scene camera off while the panel is active, so it is switched
                // back on here before the UI is destroyed.
                Singleton<CameraManager>.GetSingleton().Camera.enabled = true;

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
                ClosePost("");
            }
        }

        /// <summary>
        /// Dispatch for the registered events. Events arriving while the panel isn't open are
        /// ignored, because Close has already nulled the per-open state; every branch returns
        /// false.
        /// </summary>
        bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            if (mState != UIModulesState.open)
            {
                return false;
            }

            switch (name)
            {
                // A star chest was claimed: the guide step ends, the box id resets and the
                // EFBRL_DIFFICET hints are repainted. Then the chapter id from the event is
                // searched in both level maps, and the red dot of the first matching item in each
                // is repainted.
                case EEventName.EN_OnPrizeFBCapterStarBaoXiang_Ret:
                    {
                        GuideUI.Instance().GuideEnd(mNonPersistenLogicMember.mBoxInstanceID);
                        mNonPersistenLogicMember.mBoxInstanceID = 0;
                        RefreshJingYingTiShi();
                        int id = System.Convert.ToInt32(evt.GetParam("ChapterID"));
                        // The maps are keyed by GameObject, so finding the item that shows a
                        // chapter is a linear scan over the values.
                        Dictionary<GameObject, int> dic = mNonPersistenLogicMember.mChapterObj[1];
                        GameObject target = null;
                        foreach(var pair in dic)
                        {
                            if(pair.Value == id)
                            {
                                target = pair.Key;
                                break;
                            }
                        }
                        if (null != target)
                        {
                            RefreshChapterTiShi(target, id);
                        }
                        dic = mNonPersistenLogicMember.mChapterObj[2];
                        target = null;
                        foreach (var pair in dic)
                        {
                            if (pair.Value == id)
                            {
                                target = pair.Key;
                                break;
                            }
                        }
                        if (null != target)
                        {
                            RefreshChapterTiShi(target, id);
                        }
                        RefreshZhenRong();
                    }
                    break;
                // Pass chest reply: turns the chapter's mZhangjieBaoXiang reward into prize
                // entries, keeping only positive counts and returning each AnyItemInfo to its
                // manager. It then repaints the matching item in the current level's list and the
                // hints and lineup.
                case EEventName.EN_OnPrizeFBCapterPassBaoXiang_Ret:
                    {
                        GuideUI.Instance().GuideEnd(mNonPersistenLogicMember.mBoxInstanceID);
                        int id = (int)evt.GetParam("id");
                        ChapterConfig cfg = Singleton<ChapterConfigManager>.GetSingleton().GetChapterConfig(id);
                        List<AnyItemInfo> items = Singleton<RewardLibrary>.GetSingleton().GetRewardGoodsInfo(cfg.mZhangjieBaoXiang);
                        List<PrizeDialog.PrizeItemInfo> infos = new List<PrizeDialog.PrizeItemInfo>();
                        for (int i = 0; i < items.Count;++i)
                        {
                            PrizeDialog.PrizeItemInfo info = new PrizeDialog.PrizeItemInfo();
                            info.mType = items[i].mType;
                            info.mNum = items[i].mNum;
                            info.mID = items[i].mID;
                            if(items[i].mNum>0)
                                infos.Add(info);
                            Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(items[i]);
                        }
                        items.Clear();
                        // The prize dialog opens only when the event's "state" param is 2; the
                        // item infos are released either way.
                        if (2 == (int)evt.GetParam("state"))
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(infos,null);
                        }

                        Dictionary<GameObject, int> dic = mNonPersistenLogicMember.mChapterObj[(int)ChapterGuanKaControl.mCurSelectNanDu];
                        GameObject target = null;
                        foreach (var pair in dic)
                        {
                            if (pair.Value == id)
                            {
                                target = pair.Key;
                                break;
                            }
                        }
                        if (null != target)
                        {
                            RefreshChapterItem(target, id);
                        }
                        
                        RefreshJingYingTiShi();
                        RefreshZhenRong();
                    }
                    break;
                // Play counts changed: the counter is repainted, and on a reset BuyPlayTimesUI is
                // closed and short prompt 100584 is shown.
                case EEventName.EN_FB_PLAY_TIMES_UPDATE:
                    {
                        RefreshSaoDangPlayTime();
                        if (Convert.ToBoolean(evt.GetParam("IsReset")))
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuyPlayTimesUI>().Close();
                            Event newEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            newEvt.AddParam("MSG", string.Format(StrTable.getStr(100584, "Code.txt")));
                            Singleton<EventManager>.GetSingleton().PostEvent(newEvt);
                        }
                    }
                    break;
                // The lineup editor closed, so the lineup slots and the power comparison may be
                // stale.
                case EEventName.EN_UI_BuZhen_Close:
                    {
                        RefreshZhenRong();
                        RefreshZhanLi();
                    }
                    break;
                // A sweep finished: counts are repainted and the throttle is cleared, so the next
                // sweep click goes through at once.
                case EEventName.EN_SAODANG_RET:
                    {
                        RefreshSaoDangPlayTime();
                        mNonPersistenLogicMember.mSaoDangTime = 0f;
                    }
                    break;
                // SetChapterList posts this after scrolling the chapter list; it is forwarded as a
                // second event, adding one more PostEvent hop before the nudge below.
                case EEventName.EN_UI_NEWZHANGJIE_OPEN_NEXTFEMAE:
                    {
                        Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UI_NEWZHANGJIE_OPEN_NEXTFEMAE2));
                    }
                    break;
                case EEventName.EN_UI_NEWZHANGJIE_OPEN_NEXTFEMAE2:
                    {
                        // Moves the current level's chapter list by 1 unit on y; the "Value" param
                        // posted with the first event isn't read here.
                        mNonPersistenLogicMember.mChapterListObj[(int)ChapterGuanKaControl.mCurSelectNanDu].GetComponent<UIScrollView>().MoveRelative(new Vector3(0f,1f,0f));
                    }
                    break;
                // After a region change reply, ends any guide step attached to the fight button.
                case EEventName.EN_CHANGE_REGION_RET:
                    {
                        GuideUI.Instance().GuideEnd(CommonUtils.GetGameObject(mUI2DBase, mFight).GetInstanceID());
                    }
                    break;
                // A level up can meet an entry's opening condition, so the growth entries are laid
                // out again.
                case EEventName.EN_MAINPLAYER_LEVELUP:
                    {
                        ShowRuKouForChengZhangXiTong();
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Keeps the scene camera off while the panel's root is active and turns it on while the
        /// root is inactive, touching it only when its state differs.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (mUI2DBase.GameObject.activeSelf && Singleton<CameraManager>.GetSingleton().Camera.enabled)
            {
                Singleton<CameraManager>.GetSingleton().Camera.enabled = false;
            }
            else if (!mUI2DBase.GameObject.activeSelf && !Singleton<CameraManager>.GetSingleton().Camera.enabled)
            {
                Singleton<CameraManager>.GetSingleton().Camera.enabled = true;
            }
        }

        /// <summary>
        /// Back button. It clears the stored selection, then acts on the region type of
        /// PlayState.regionResId. In a movie region it sends a client region-change event and
        /// switches to region 1. In any other region except the main city it asks the server to
        /// return to the main city, and only in the main city does it close the panel directly.
        /// </summary>
        void CloseOnClick(GameObject obj)
        {
            ChapterGuanKaControl.ClearCurSelectInfo();
            if (Region.getRegionType(PlayState.regionResId) == ERegionType.ERT_Movie)
            {
                //剧情关卡返回
                Singleton<EventManager>.GetSingleton().SendEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CHANGE_REGION_RET_ForClient));
                (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).OnClientChangeRegion(1u, true);
                return;
            }
            if (Region.getRegionType(PlayState.regionResId) != ERegionType.ERT_MainCity)
            {
                //副本中返回
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null);
                return;
            }
            if (Region.getRegionType(PlayState.regionResId) == ERegionType.ERT_MainCity)
            {
                Close();
            }
            
        }

        #region 章节宝箱动画
        /// <summary>
        /// Starts the wobble on a claimable chest: a looping z rotation between -30 and 30 degrees
        /// and a looping scale from 1 to 0.8, each lasting 3 seconds and shaped by its own keyframe
        /// curve. Old tweens are removed first, so calling this again on a reused item never stacks
        /// components.
        /// </summary>
        void AddBaoXiangCanGetTween(GameObject boxObj)
        {
            DeleteBaoXiangCanGetTween(boxObj);
            {
                TweenRotation tween = boxObj.AddComponent<TweenRotation>();
                tween.from = new Vector3(0.0f, 0.0f, -30.0f);
                tween.to = new Vector3(0.0f, 0.0f, 30.0f);
                tween.style = UITweener.Style.Loop;
                tween.duration = 3.0f;
                Keyframe[] keys = new Keyframe[8];
                keys[0] = new Keyframe(0.09994221f, 0.5006788f, 0.0f, 0.0f);
                keys[1] = new Keyframe(0.1366948f, 0.8116739f, 0.0f, 0.0f);
                keys[2] = new Keyframe(0.1812834f, 0.2788923f, -0.01609325f, -0.01609325f);
                keys[3] = new Keyframe(0.2308297f, 0.7050059f, 0.003576279f, 0.003576279f);
                keys[4] = new Keyframe(0.2565241f, 0.329331f, -0.004172325f, -0.004172325f);
                keys[5] = new Keyframe(0.2853501f, 0.6094328f, 0.009238719f, 0.009238719f);
                keys[6] = new Keyframe(0.3061852f, 0.3769117f, 0.002384186f, 0.002384186f);
                keys[7] = new Keyframe(0.3263229f, 0.5036147f, 0.0077486038f, 0.0077486038f);
                tween.animationCurve = new AnimationCurve(keys);
            }

            {
                TweenScale tween = boxObj.AddComponent<TweenScale>();
                tween.from = new Vector3(1f, 1f, 1f);
                tween.to = new Vector3(0.8f, 0.8f, 0.8f);
                tween.style = UITweener.Style.Loop;
                tween.duration = 3;
                Keyframe[] keys = new Keyframe[7];
                keys[0] = new Keyframe(0.0f, 0.1999833f, -0.002790052f, -0.002790052f);
                keys[1] = new Keyframe(0.09997226f, 0.2000328f, -0.007442456f, -0.007442456f);
                keys[2] = new Keyframe(0.1502192f, 1.000936f, 0.0f, 0.0f);
                keys[3] = new Keyframe(0.2001345f, 0.001704207f, -0.0006887536f, -0.0006887536f);
                keys[4] = new Keyframe(0.4007437f, -0.0004186647f, 0.02478421f, 0.02478421f);
                keys[5] = new Keyframe(0.4501803f, 0.2000117f, -0.01902164f, -0.01902164f);
                keys[6] = new Keyframe(0.9999629f, 0.2001235f, 0.01851538f, 0.01851538f);
                tween.animationCurve = new AnimationCurve(keys);
            }
        }

        /// <summary>
        /// Removes both tweens and resets rotation and scale, so a chapter item recycled by the
        /// wrap content doesn't keep the pose a previous chest left.
        /// </summary>
        void DeleteBaoXiangCanGetTween(GameObject boxObj)
        {
            TweenRotation tween = boxObj.GetComponent<TweenRotation>();
            if (null != tween)
            {
                UnityEngine.Object.DestroyImmediate(tween);
            }
            TweenScale tween2 = boxObj.GetComponent<TweenScale>();
            if (null != tween2)
            {
                UnityEngine.Object.DestroyImmediate(tween2);
            }
            boxObj.transform.localRotation = Quaternion.identity;
            boxObj.transform.localScale = Vector3.one;
        }
        #endregion
        #region 难度
        /// <summary>
        /// Binds both level buttons to NanDuOnClick and paints their selected state.
        /// </summary>
        void SetNan()
        {
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase, mPuTongBtn)
                , UIButtonDelayMgr.MEventCDType.ECType_0, new UIEventListener.VoidDelegate[1] { NanDuOnClick }, new UIEventListener.BoolDelegate[1], null,true);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase, mJingYinBtn)
                , UIButtonDelayMgr.MEventCDType.ECType_0, new UIEventListener.VoidDelegate[1] { NanDuOnClick }, new UIEventListener.BoolDelegate[1],null,true);

            RefreshNanDu();
        }

        /// <summary>
        /// Shows Select or UnSelect on each button from ChapterGuanKaControl.mCurSelectNanDu, then
        /// refreshes the EFBRL_DIFFICET button's hints.
        /// </summary>
        void RefreshNanDu()
        {
            CommonUtils.GetGameObject(mUI2DBase, mPuTongSelect).SetActive(ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_NORMAL);
            CommonUtils.GetGameObject(mUI2DBase, mPuTongUnSelect).SetActive(ChapterGuanKaControl.mCurSelectNanDu != EFBRegionLevel.EFBRL_NORMAL);
            CommonUtils.GetGameObject(mUI2DBase, mJingYinSelect).SetActive(ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_DIFFICET);
            CommonUtils.GetGameObject(mUI2DBase, mJingYinUnSelect).SetActive(ChapterGuanKaControl.mCurSelectNanDu != EFBRegionLevel.EFBRL_DIFFICET);
            RefreshJingYingTiShi();
        }

        /// <summary>
        /// Button entry point: ends any guide step on the button and dispatches by the button's
        /// GameObject name.
        /// </summary>
        void NanDuOnClick(GameObject nanDuBtn)
        {
            GuideUI.Instance().GuideEnd(nanDuBtn.GetInstanceID());
            NanDuOnClick(nanDuBtn.name);
        }

        /// <summary>
        /// Switches the level by button name ("PuTong" or "JinYing"); it is public so the level can
        /// be switched from outside. Passing the level already selected changes nothing in
        /// ChapterGuanKaControl but still repaints the buttons and both lists.
        /// </summary>
        public void NanDuOnClick(string name)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            // Going back to normal may start a chapter movie, in which case the lists are left as
            // they are because the region is changing.
            if (name.Equals("PuTong") &&
                ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_DIFFICET)
            {
                ChapterGuanKaControl.mCurSelectNanDu = EFBRegionLevel.EFBRL_NORMAL;

                if (ViewZhangJieMovie())
                {
                    return;
                }
            }
            else if (name.Equals("JinYing") &&
                ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_NORMAL)
            {
                // Switching to EFBRL_DIFFICET requires opening condition 7; if it isn't met the
                // click does nothing.
                OpeningCondition condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(7);
                if (
                    !CommonUtils.ReachCondition(condition.gKCondition
                , condition.levelCondition, condition.arenaStage
                , condition.victoryCount))
                {
                    return;
                }
                ChapterGuanKaControl.mCurSelectNanDu = EFBRegionLevel.EFBRL_DIFFICET;

                // First visit to this level: chapter 1 is selected with its first stage, stored as
                // the stage id modulo 1000 (1004 becomes 4).
                if(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] <= 0)
                {
                    ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] = 1;
                    List<int> guankas = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetJinYingGuanKaID(1);
                    ChapterGuanKaControl.mCurSelectGuanKaID[(int)ChapterGuanKaControl.mCurSelectNanDu] = guankas[0] % 1000;
                }

                // Same new-chapter bookkeeping as in Open, but for EFBRL_DIFFICET chapters and
                // player variable "ZJHD_2".
                if (ChapterGuanKaControl.HasNewChapter(HunsiEnterUI.OpenSys.JingyingFB))
                {
                    string newChapterRecord = PlayState.mainPlayer.GetPlayerVaris("ZJHD_2");
                    int t = ChapterGuanKaCommonInfo.JinYinChapterOpenCount();
                    int old = 0;
                    if (!Int32.TryParse(newChapterRecord, out old))
                    {
                        old = 0;
                    }
                    if (t > old)
                    {
                        PlayState.mainPlayer.SetPlayerVaris("ZJHD_2", t.ToString());
                        Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NEWCHAPTER_RECORD_UPDATE));
                        RefreshJingYingTiShi();
                    }
                }
            }
            // Repaints the buttons, shows or creates the new level's chapter list and rebuilds the
            // stage list for its selected chapter.
            RefreshNanDu();
            SetChapterList();
            SetGuanKaList();
        }

        /// <summary>
        /// The hint on the EFBRL_DIFFICET button shows when any star or pass chest of that level
        /// can be claimed; the second marker follows ChapterGuanKaControl.HasNewGuanKa.
        /// </summary>
        void RefreshJingYingTiShi()
        {
            CommonUtils.GetGameObject(mUI2DBase, mJingYinTiShi).SetActive(PlayState.mainPlayer.CanGetChapterStarBaoXiang(EFBRegionLevel.EFBRL_DIFFICET) || PlayState.mainPlayer.CanGetChapterPassBaoXiang(EFBRegionLevel.EFBRL_DIFFICET));
            CommonUtils.GetGameObject(mUI2DBase, mJingYinNewGuanKa).SetActive(ChapterGuanKaControl.HasNewGuanKa(HunsiEnterUI.OpenSys.JingyingFB));
        }
        #endregion
        #region 章节
        /// <summary>
        /// Paths inside the chapter list prefab and each chapter item; mChapterItemHuoDong is
        /// formatted with 1 or 2 for the two activity icon slots.
        /// </summary>
        string mLeftNode = "Left";
        string mChapterListItem = "NewZhangJieList";
        string mChapterListWrap = "Wrap";
        string mChapterItem = "ZhangJieItem";
        string mChapterItemName = "Name";
        string mChapterItemJiangLi = "Root/JiangLi";
        string mChapterItemJiangLiBack = "Root/JiangLi/Back";
        string mChapterItemJiangLiBaoXiang = "Root/JiangLi/BaoXiang";
        string mChapterItemJiangLiName = "Root/JiangLi/Name";
        string mChapterItemSelected = "Root/Selected";
        string mChapterItemJinYingMark = "Root/JinYingMark";
        string mChapterItemLock = "Root/Lock";
        string mChapterItemLockLabel = "Root/Lock/Label";
        string mChapterItemTiShi = "Root/TiShi";
        string mChapterItemStar = "Root/Star";
        string mChapterItemStarCount = "Root/Star/Label";
        string mChapterItemHuoDong = "Root/HuoDong{0}";
        string mCanFight = "Root/CanFight";

        /// <summary>
        /// 设置章节列表
        /// </summary>
        public void SetChapterList()
        {
            //创建章节列表
            if (null == mNonPersistenLogicMember.mChapterListObj[(int)ChapterGuanKaControl.mCurSelectNanDu])
            {
                // The list for the current level is created once per opening, from
                // "NewZhangJieList" for normal or "NewZhangJieList_Difficult" otherwise; later
                // calls only switch which list is visible.
                mNonPersistenLogicMember.mChapterListObj[(int)ChapterGuanKaControl.mCurSelectNanDu] = mUI2DBase.AddSubModule(mChapterListItem
                    , ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_NORMAL ? mChapterListItem : mChapterListItem + "_Difficult", mLeftNode, true);
                GameObject nextOBJ = mNonPersistenLogicMember.mChapterListObj[(int)ChapterGuanKaControl.mCurSelectNanDu];
                nextOBJ.transform.localPosition = new Vector3(0f, -4.85f, 0);

                GameObject clonChildGORoot = CommonUtils.GetGameObject(nextOBJ, mChapterListWrap);
                UIWrapContent clonChildWrap = clonChildGORoot.GetComponent<UIWrapContent>();
                // The wrap range runs from minIndex to 0, and ChapterWrapCallBack maps index r to
                // chapter 1 - r. With ChapterMaxOpenedID 5, minIndex is -4 and indices 0 to -4
                // cover chapters 1 to 5; with at most one opened chapter, minIndex is set to 1.
                clonChildWrap.minIndex = Singleton<ChapterConfigManager>.GetSingleton().ChapterMaxOpenedID > 1 ? -Singleton<ChapterConfigManager>.GetSingleton().ChapterMaxOpenedID + 1 : 1;
                clonChildWrap.maxIndex = 0;
                clonChildWrap.onInitializeItem = ChapterWrapCallBack;

                // At most 4 item objects are instantiated and the wrap content recycles them while
                // scrolling; 7 opened chapters still give 4 items.
                int visableIndex = Singleton<ChapterConfigManager>.GetSingleton().ChapterMaxOpenedID > 4 ? 4 : Singleton<ChapterConfigManager>.GetSingleton().ChapterMaxOpenedID;

                GameObject itemPrefab = ResourceManager.LoadPrefabCareLocal(mChapterItem);
                for (int i = 0; i < visableIndex; ++i)
                {
                    GameObject chapterItem = UnityEngine.Object.Instantiate(itemPrefab) as GameObject;
                    CommonUtils.AddChild(clonChildGORoot, chapterItem);
                }

                //滚动定位
                int selecet = ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu];
                // Scrolls the selected chapter into view at 225 units per chapter beyond the
                // second, minus 65.5926 when it is the last opened chapter. Chapter 3 of 5 moves
                // 225, and chapter 5 of 5 moves 225*3 - 65.5926 = 609.4074; chapters 1 and 2 need
                // no scroll.
                if (selecet > 2)
                {
                    float value = (selecet == Singleton<ChapterConfigManager>.GetSingleton().ChapterMaxOpenedID ? -65.5926f : 0) + 225f * (selecet - 2);
                    mNonPersistenLogicMember.mChapterListObj[(int)ChapterGuanKaControl.mCurSelectNanDu].GetComponent<UIScrollView>().MoveRelative(new UnityEngine.Vector3(0f, value, 0f));
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UI_NEWZHANGJIE_OPEN_NEXTFEMAE);
                    evt.AddParam("Value", value);
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                }
            }

            // Only the selected level's list stays active; the other is hidden but kept alive.
            if (null != mNonPersistenLogicMember.mChapterListObj[1])
            {
                mNonPersistenLogicMember.mChapterListObj[1].SetActive(EFBRegionLevel.EFBRL_NORMAL == ChapterGuanKaControl.mCurSelectNanDu);
            }
            if (null != mNonPersistenLogicMember.mChapterListObj[2])
            {
                mNonPersistenLogicMember.mChapterListObj[2].SetActive(EFBRegionLevel.EFBRL_DIFFICET == ChapterGuanKaControl.mCurSelectNanDu);
            }
            RefreshStarTreasure();
        }

        /// <summary>
        /// Wrap content callback: realIndex 0 is chapter 1, -1 is chapter 2, and so on.
        /// </summary>
        void ChapterWrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            if (mState != UIModulesState.open)
            {//防止界面析构情况下还在回调
                return;
            }
            RefreshChapterItem(go, -realIndex + 1);
        }

        /// <summary>
        /// Paints one chapter item for the current level and records it in the item maps. It sets
        /// the picture, name, activity icons, pass chest, lock text, stars, selection mark and
        /// fight effect, then rebinds the clicks. Items are recycled, so every element is set
        /// explicitly on each call.
        /// </summary>
        void RefreshChapterItem(GameObject chapterItem, int chapterID)
        {
            // An unknown chapter id logs an error and leaves the item as it was.
            ChapterConfig cfg = Singleton<ChapterConfigManager>.GetSingleton().GetChapterConfig(chapterID);
            if (null == cfg)
            {
                Debug.LogError(string.Format("章节{0}找不到。", chapterID));
                return;
            }
            //图片
            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, mUI2DBase.GetComponent<UITexture>(chapterItem.transform, null)
                , cfg.mZhuTiTuPian, "ZJ_01_Alpha", 2);
            bool chapterOpened = ChapterGuanKaCommonInfo.ChapterOpen(chapterID, (int)ChapterGuanKaControl.mCurSelectNanDu);
            CommonUtils.BrightGreyTexture(mUI2DBase.GetComponent<UITexture>(chapterItem.transform, null), chapterOpened);
            CommonUtils.GetComponent<UILabel>(chapterItem, mChapterItemName).text = cfg.mName;
            CommonUtils.GetGameObject(chapterItem, mChapterItemJinYingMark).SetActive(EFBRegionLevel.EFBRL_DIFFICET == ChapterGuanKaControl.mCurSelectNanDu);

            // Scans running activities once per level per opening. An activity counts when now
            // lies strictly between its begin and end and it has a multi-drop config for this
            // level's system type. Matching goods set bit 1, 2 or 3, and if all three are set the
            // value is replaced by bit 4 alone; with no match the cache stays 0.
            if (-1 == mNonPersistenLogicMember.mHuoDongType[(int)ChapterGuanKaControl.mCurSelectNanDu])
            {
                mNonPersistenLogicMember.mHuoDongType[(int)ChapterGuanKaControl.mCurSelectNanDu] = 0;
                for (int i = 0; i < Singleton<ActivityManager>.GetSingleton().m_lisYYActCfg.Count; ++i)
                {
                    TimeSpan t1 = Singleton<ActivityManager>.GetSingleton().GetActivityEndTime(Singleton<ActivityManager>.GetSingleton().m_lisYYActCfg[i]) - CommonUtils.TimeNow;
                    TimeSpan t2 = CommonUtils.TimeNow - Singleton<ActivityManager>.GetSingleton().GetActivityBeginTime(Singleton<ActivityManager>.GetSingleton().m_lisYYActCfg[i]);

                    if (t1.TotalSeconds > 0 && t2.TotalSeconds > 0 && null != Singleton<ActivityManager>.GetSingleton().m_lisYYActCfg[i].yy_act_multi_drop)
                    {
                        for (int j = 0; j < Singleton<ActivityManager>.GetSingleton().m_lisYYActCfg[i].yy_act_multi_drop.onecfg.Count; ++j)
                        {
                            if ((ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_NORMAL &&
                                Singleton<ActivityManager>.GetSingleton().m_lisYYActCfg[i].yy_act_multi_drop.onecfg[j].systemtype == ESystemOperator.ESO_NormalFB) ||
                                (ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_DIFFICET &&
                                Singleton<ActivityManager>.GetSingleton().m_lisYYActCfg[i].yy_act_multi_drop.onecfg[j].systemtype == ESystemOperator.ESO_JYFB))
                            {
                                for (int k = 0; k < Singleton<ActivityManager>.GetSingleton().m_lisYYActCfg[i].yy_act_multi_drop.onecfg[j].goodsinfo.Count; ++k)
                                {
                                    if (Singleton<ActivityManager>.GetSingleton().m_lisYYActCfg[i].yy_act_multi_drop.onecfg[j].goodsinfo[k].type == 3 &&
                                        Singleton<ActivityManager>.GetSingleton().m_lisYYActCfg[i].yy_act_multi_drop.onecfg[j].goodsinfo[k].name == "1")
                                    {//活动卡活动1
                                        mNonPersistenLogicMember.mHuoDongType[(int)ChapterGuanKaControl.mCurSelectNanDu] |= 1 << 1;
                                    }
                                    if (Singleton<ActivityManager>.GetSingleton().m_lisYYActCfg[i].yy_act_multi_drop.onecfg[j].goodsinfo[k].type == 3 &&
                                        Singleton<ActivityManager>.GetSingleton().m_lisYYActCfg[i].yy_act_multi_drop.onecfg[j].goodsinfo[k].name == "15")
                                    {//活动卡活动2
                                        mNonPersistenLogicMember.mHuoDongType[(int)ChapterGuanKaControl.mCurSelectNanDu] |= 1 << 2;
                                    }
                                    if (Singleton<ActivityManager>.GetSingleton().m_lisYYActCfg[i].yy_act_multi_drop.onecfg[j].goodsinfo[k].type == 2 &&
                                        Singleton<ActivityManager>.GetSingleton().m_lisYYActCfg[i].yy_act_multi_drop.onecfg[j].goodsinfo[k].name == "0")
                                    {//活动卡活动3
                                        mNonPersistenLogicMember.mHuoDongType[(int)ChapterGuanKaControl.mCurSelectNanDu] |= 1 << 3;
                                    }
                                }
                            }
                        }
                    }
                }
                if ((mNonPersistenLogicMember.mHuoDongType[(int)ChapterGuanKaControl.mCurSelectNanDu] & 1 << 1) > 0
                    && (mNonPersistenLogicMember.mHuoDongType[(int)ChapterGuanKaControl.mCurSelectNanDu] & 1 << 2) > 0
                    && (mNonPersistenLogicMember.mHuoDongType[(int)ChapterGuanKaControl.mCurSelectNanDu] & 1 << 3) > 0)
                {
                    mNonPersistenLogicMember.mHuoDongType[(int)ChapterGuanKaControl.mCurSelectNanDu] = 1 << 4;//活动卡活动全开
                }
            }
            // Two icon slots, with index 0 unused to keep 1-based numbering, and positions that
            // depend on the level. Icons fill the slots in the order bit 4, bit 1, bit 2, bit 3
            // and stop after two: with bits 1 and 3 set, slot 1 gets FB_JL3 and slot 2 gets
            // FB_JL2.
            UISprite[] sprites = new UISprite[] { 
                null
                , CommonUtils.GetComponent<UISprite>(chapterItem, string.Format(mChapterItemHuoDong,1))
                , CommonUtils.GetComponent<UISprite>(chapterItem, string.Format(mChapterItemHuoDong, 2)) };
            sprites[1].gameObject.SetActive(false);
            sprites[2].gameObject.SetActive(false);
            CommonUtils.BrightGreyIcon(sprites[1], chapterOpened);
            CommonUtils.BrightGreyIcon(sprites[2], chapterOpened);
            sprites[1].transform.localPosition = 
                ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_NORMAL ? new Vector3(145.2f, -32f, 0) : new Vector3(104.7f, -32f, 0);
            sprites[2].transform.localPosition = 
                ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_NORMAL ? new Vector3(60.83f, -32f, 0) : new Vector3(20.33f, -32f, 0);
            int index = 1;
            if ((mNonPersistenLogicMember.mHuoDongType[(int)ChapterGuanKaControl.mCurSelectNanDu] & 1 << 4) > 0 && index < 3)
            {
                sprites[index].gameObject.SetActive(true);
                CommonUtils.SetIcon(sprites[index], "JiChuTuBiao6", "FB_JL4");
                index++;
            }
            if ((mNonPersistenLogicMember.mHuoDongType[(int)ChapterGuanKaControl.mCurSelectNanDu] & 1 << 1) > 0 && index < 3)
            {
                sprites[index].gameObject.SetActive(true);
                CommonUtils.SetIcon(sprites[index], "JiChuTuBiao6", "FB_JL3");
                index++;
            }
            if ((mNonPersistenLogicMember.mHuoDongType[(int)ChapterGuanKaControl.mCurSelectNanDu] & 1 << 2) > 0 && index < 3)
            {
                sprites[index].gameObject.SetActive(true);
                CommonUtils.SetIcon(sprites[index], "JiChuTuBiao6", "FB_JL1");
                index++;
            }
            if ((mNonPersistenLogicMember.mHuoDongType[(int)ChapterGuanKaControl.mCurSelectNanDu] & 1 << 3) > 0 && index < 3)
            {
                sprites[index].gameObject.SetActive(true);
                CommonUtils.SetIcon(sprites[index], "JiChuTuBiao6", "FB_JL2");
                index++;
            }

            // Pass chest state: 0 or an unopened chapter hides the chest block, and -1 greys it.
            // State 2 picks the "JJC_baoxiang3" icon and other states "JJC_baoxiang1"; only state
            // 1 starts the wobble.
            int baoxiangState = PlayState.mainPlayer.ChapterPassBaoXiangState(chapterID, ChapterGuanKaControl.mCurSelectNanDu);
            if (0 == baoxiangState || !chapterOpened)
            {
                CommonUtils.GetGameObject(chapterItem, mChapterItemJiangLi).SetActive(false);
            }
            else
            {
                CommonUtils.GetGameObject(chapterItem, mChapterItemJiangLi).SetActive(true);
                CommonUtils.BrightGreyIcon(mUI2DBase.GetComponent<UISprite>(chapterItem.transform, mChapterItemJiangLiBaoXiang), -1 != baoxiangState);
                CommonUtils.BrightGreyIcon(CommonUtils.GetComponent<UISprite>(chapterItem.transform, mChapterItemJiangLiBack), -1 != baoxiangState);
                CommonUtils.GetComponent<UILabel>(chapterItem.transform, mChapterItemJiangLiName).color = -1 != baoxiangState ? Color.white : Color.grey;
                CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(chapterItem.transform, mChapterItemJiangLiBaoXiang), 2 == baoxiangState ? "JiChuTuBiao5" : "JiChuTuBiao3", 2 == baoxiangState ? "JJC_baoxiang3" : "JJC_baoxiang1");
            }
            GameObject boxOBJ =  mUI2DBase.GetTransform(chapterItem.transform, mChapterItemJiangLiBaoXiang).gameObject;
            DeleteBaoXiangCanGetTween(boxOBJ);//复用
            if (1 == baoxiangState)
            {
                AddBaoXiangCanGetTween(boxOBJ);
            }

            // Lock text for an unopened chapter on the normal level. If the last normal stage of
            // the previous chapter isn't passed, the text names the previous chapter. Otherwise it
            // names the arena stage requirement (when mMaxStage + 1 < mOpenDuanWei) or the level
            // requirement, and logs an error if neither explains the lock.
            if (!chapterOpened)
            {
                if (EFBRegionLevel.EFBRL_NORMAL == ChapterGuanKaControl.mCurSelectNanDu)
                {
                    ChapterGuanKaCommonInfo.PuTongChapterOpenCount();
                    CommonUtils.GetGameObject(chapterItem, mChapterItemLock).SetActive(true);
                    // Stage id of the previous chapter's last normal stage plus suffix 1: for
                    // chapter 4, whose chapter 3 has 12 stages, this checks (3*1000 + 12)*10 + 1 =
                    // 30121.
                    if (!ChapterGuanKaCommonInfo.GuanKaHasPassed((((chapterID - 1) * 1000 + Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPuTongGuanKaCount(chapterID - 1)) * 10 + 1)))
                    {
                        CommonUtils.GetComponent<UILabel>(chapterItem, mChapterItemLockLabel).text = string.Format(StrTable.getStr(100850, "Code.txt"), CommonUtils.GetChineseNumber(chapterID - 1));
                    }
                    else
                    {
                        ChapterConfig o = Singleton<ChapterConfigManager>.GetSingleton().GetChapterConfig(chapterID);
                        if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mMaxStage + 1 < o.mOpenDuanWei)
                        {
                            CommonUtils.GetComponent<UILabel>(chapterItem, mChapterItemLockLabel).text = string.Format(StrTable.getStr(100851, "Code.txt"), Singleton<ArenaStagePropertyMgr>.GetSingleton().GetArenaStageById(o.mOpenDuanWei).mName);
                        }
                        else if ((long)PlayState.mainPlayer.Attribute.mLevel < o.mOpenLevel)
                        {
                            CommonUtils.GetComponent<UILabel>(chapterItem, mChapterItemLockLabel).text = string.Format(StrTable.getStr(100852, "Code.txt"), o.mOpenLevel);
                        }
                        else
                        {
                            Debug.LogError("章节开启判断异常");
                        }
                    }
                }
                else
                {
                    // On EFBRL_DIFFICET it checks the last stage of the newest opened chapter of
                    // that level, with suffix 2. The text names chapterID - 1 when that stage is
                    // unpassed and chapterID otherwise.
                    int ll = ChapterGuanKaCommonInfo.JinYinChapterOpenCount();
                    CommonUtils.GetGameObject(chapterItem, mChapterItemLock).SetActive(true);
                    List<int> guankas = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetJinYingGuanKaID(ll);
                    if (!ChapterGuanKaCommonInfo.GuanKaHasPassed(guankas[guankas.Count - 1] * 10 + 2))
                    {
                        CommonUtils.GetComponent<UILabel>(chapterItem, mChapterItemLockLabel).text = string.Format(StrTable.getStr(100853, "Code.txt"), CommonUtils.GetChineseNumber(chapterID - 1));
                    }
                    else
                    {
                        CommonUtils.GetComponent<UILabel>(chapterItem, mChapterItemLockLabel).text = string.Format(StrTable.getStr(100850, "Code.txt"), CommonUtils.GetChineseNumber(chapterID));
                    }
                }
            }
            else
            {
                CommonUtils.GetGameObject(chapterItem, mChapterItemLock).SetActive(false);
            }

            // A chest in state -1 loses its collider so taps don't reach it; any other state binds
            // it to ZhangJieBaoXiangOnClick.
            if (-1 == baoxiangState)
            {
                BoxCollider box = CommonUtils.GetComponent<BoxCollider>(chapterItem, mChapterItemJiangLiBaoXiang);
                if (null != box)
                {
                    GameObject.DestroyImmediate(box);
                }
            }
            else
            {
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(chapterItem, mChapterItemJiangLiBaoXiang)
                    , UIButtonDelayMgr.MEventCDType.ECType_4, new UIEventListener.VoidDelegate[1] { ZhangJieBaoXiangOnClick }, new UIEventListener.BoolDelegate[1], null, false);
            }


            // Star label "got/total", where total is 3 per stage of the chapter on the current
            // level. The count is wrapped in [ff0000]...[-] unless full, for example
            // "[ff0000]7[-]/30".
            if (chapterOpened)
            {
                CommonUtils.GetGameObject(chapterItem, mChapterItemStar).SetActive(true);
                int star = ChapterGuanKaCommonInfo.GetChapterXinJi(chapterID, ChapterGuanKaControl.mCurSelectNanDu);
                int totalStar = ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_NORMAL ?
                    Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPuTongGuanKaCount(chapterID) * 3
                    : Singleton<RegionPropertyCfgMgr>.GetSingleton().GetJinYingGuanKaID(chapterID).Count * 3;
                CommonUtils.GetComponent<UILabel>(chapterItem, mChapterItemStarCount).text = string.Format("{0}{1}[-]/{2}"
                    , star == totalStar ? "" : "[ff0000]", star, totalStar);
            }
            else
            {
                CommonUtils.GetGameObject(chapterItem, mChapterItemStar).SetActive(false);
            }
            // The Selected mark shows on the globally selected chapter, and the CanFight node on
            // every other item.
            CommonUtils.GetGameObject(chapterItem, mChapterItemSelected).SetActive(ChapterGuanKaControl.GetGlobalSelectedChapterID() == chapterID);

            CommonUtils.GetGameObject(chapterItem, mCanFight).SetActive(!(ChapterGuanKaControl.GetGlobalSelectedChapterID() == chapterID));
            // The fight effect shows only on the newest opened chapter of the level while its last
            // opened stage is unpassed; otherwise any existing effect is deleted. It is created
            // only when no instance exists, so repaints don't duplicate it.
            bool canFight = false;
            if (chapterOpened)
            {
                if (EFBRegionLevel.EFBRL_NORMAL == ChapterGuanKaControl.mCurSelectNanDu)
                {
                    if (ChapterGuanKaCommonInfo.PuTongChapterOpenCount() == chapterID && !ChapterGuanKaCommonInfo.GuanKaHasPassed(ChapterGuanKaCommonInfo.GetPuTongLastOpenChapterGuanKaID() * 10 + 1))
                    {
                        canFight = true;
                    }
                }
                else
                {
                    if (ChapterGuanKaCommonInfo.JinYinChapterOpenCount() == chapterID && !ChapterGuanKaCommonInfo.GuanKaHasPassed(ChapterGuanKaCommonInfo.GetJinYingLastOpenChapterGuanKaID() * 10 + 2))
                    {
                        canFight = true;
                    }
                }
            }
            if (!canFight)
            {
                CommonUtils.GetComponent<NGUIParticle>(chapterItem, mCanFight).HandleDelete();
            }
            else
            {
                NGUIParticle particle = CommonUtils.GetComponent<NGUIParticle>(chapterItem, mCanFight);
                if (null == particle.mInstance)
                {
                    particle.HandleCreate("eff_ui_hx_pipeiduishou_10");
                }
            }

            // Rebinding on every repaint keeps the handler on recycled items.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, chapterItem, UIButtonDelayMgr.MEventCDType.ECType_16, new UIEventListener.VoidDelegate[1] { ChapterOnClick }, new UIEventListener.BoolDelegate[1], null,true);
            RefreshChapterTiShi(chapterItem, chapterID);

            // Records which chapter this item and its chest now show, replacing any earlier
            // chapter for the same objects.
            mNonPersistenLogicMember.mChapterObj[(int)ChapterGuanKaControl.mCurSelectNanDu][chapterItem] = chapterID;
            mNonPersistenLogicMember.mChapterJiangLiObj[(int)ChapterGuanKaControl.mCurSelectNanDu][CommonUtils.GetGameObject(chapterItem, mChapterItemJiangLiBaoXiang)] = chapterID;
        }

        /// <summary>
        /// Sends the pass chest request for the chapter that the current level's map holds for this
        /// chest; the reply arrives as EN_OnPrizeFBCapterPassBaoXiang_Ret.
        /// </summary>
        void ZhangJieBaoXiangOnClick(GameObject boxObj)
        {
            mNonPersistenLogicMember.mBoxInstanceID = boxObj.GetInstanceID();
            NetProto.MsgRequestChapterBaoXiang msg = new NetProto.MsgRequestChapterBaoXiang();
            msg.ChapterID = mNonPersistenLogicMember.mChapterJiangLiObj[(int)ChapterGuanKaControl.mCurSelectNanDu][boxObj];
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestOneChapterBaoXiang, msg, ENetSession.ENS_C2S);
        }

        /// <summary>
        /// Chapter click: ignores items missing from the map and the chapter already selected. For
        /// an opened chapter it updates the selection and repaints the old and new items. It resets
        /// the stage to 1 for normal, or to the first stage modulo 1000 otherwise, then either
        /// starts a chapter movie and stops, or rebuilds the stage list and star chests.
        /// </summary>
        void ChapterOnClick(GameObject chapterItem)
        {
            GuideUI.Instance().GuideEnd(chapterItem.GetInstanceID());
            if (!mNonPersistenLogicMember.mChapterObj[(int)ChapterGuanKaControl.mCurSelectNanDu].ContainsKey(chapterItem))
            {
                return;
            }
            int chapterID = mNonPersistenLogicMember.mChapterObj[(int)ChapterGuanKaControl.mCurSelectNanDu][chapterItem];
            if (chapterID == ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu])
            {
                return;
            }
            //是否开启
            if (ChapterGuanKaCommonInfo.ChapterOpen(chapterID, (int)ChapterGuanKaControl.mCurSelectNanDu))
            {
                // Read before the selection changes, so the previous item can be found by value
                // and repainted.
                int preID = ChapterGuanKaControl.GetGlobalSelectedChapterID();
                ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] = chapterID;
                foreach (var pair in mNonPersistenLogicMember.mChapterObj[(int)ChapterGuanKaControl.mCurSelectNanDu])
                {
                    if (pair.Value == preID)
                    {
                        RefreshChapterItem(pair.Key, preID);
                        break;
                    }
                }
                RefreshChapterItem(chapterItem, ChapterGuanKaControl.GetGlobalSelectedChapterID());

                if (EFBRegionLevel.EFBRL_NORMAL == ChapterGuanKaControl.mCurSelectNanDu)
                {
                    ChapterGuanKaControl.mCurSelectGuanKaID[(int)ChapterGuanKaControl.mCurSelectNanDu] = 1;
                }
                else
                {
                    List<int> guankas = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetJinYingGuanKaID(ChapterGuanKaControl.GetGlobalSelectedChapterID());
                    ChapterGuanKaControl.mCurSelectGuanKaID[(int)ChapterGuanKaControl.mCurSelectNanDu] = guankas[0] % 1000;
                }
                if (ViewZhangJieMovie())
                {
                    return;
                }
                SetGuanKaList();
                RefreshStarTreasure();
            }
        }

        /// <summary>
        /// Decides whether to play a chapter movie in place of the panel, only on the normal level
        /// and unless mCloseViewZhangJieMovie is set. Player variable "ZJKSJQ" holds the highest
        /// chapter handled so far, with empty meaning 0. For a higher selected chapter it looks up
        /// region config 300 + chapter: if found it loads that region and returns true, otherwise
        /// it records one chapter more and returns false.
        /// </summary>
        bool ViewZhangJieMovie()
        {
            if (!mPersistenLogicMember.mCloseViewZhangJieMovie
                && EFBRegionLevel.EFBRL_NORMAL == ChapterGuanKaControl.mCurSelectNanDu)
            {
                int kanshiZhangjie = 0;
                string playlog = PlayState.mainPlayer.GetPlayerVaris("ZJKSJQ");
                if (!playlog.Equals(""))
                {
                    kanshiZhangjie = Convert.ToInt32(playlog);
                }
                // With 2 recorded, selecting chapter 3 loads region 303 and leaves the record at
                // 2, while selecting 5 loads 305 and records 5. If 303 has no config, the record
                // becomes 3 and the panel shows normally.
                if (ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] > kanshiZhangjie)
                {
                    UInt32 movieID = (UInt32)(300 + ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu]);
                    if (null != Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(movieID))
                    {
                        if ((ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] - kanshiZhangjie) > 1)
                        {
                            PlayState.mainPlayer.SetPlayerVaris("ZJKSJQ", ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu].ToString());
                        }
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().OnChangeRegionRet((int)movieID,LoadingUI.DuoQiLeiXing.NorMal);
                        return true;
                    }
                    else
                    {
                        PlayState.mainPlayer.SetPlayerVaris("ZJKSJQ", System.Convert.ToString(kanshiZhangjie + 1));
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Red dot on a chapter item when any of its star chests can be claimed or its pass chest
        /// state is 1.
        /// </summary>
        void RefreshChapterTiShi(GameObject chapterItem, int chapterID)
        {
            CommonUtils.GetGameObject(chapterItem, mChapterItemTiShi).SetActive(0 < PlayState.mainPlayer.ChapterStarBaoXiangCanGetCount(chapterID, ChapterGuanKaControl.mCurSelectNanDu) || 1 == PlayState.mainPlayer.ChapterPassBaoXiangState(chapterID, ChapterGuanKaControl.mCurSelectNanDu));
        }
        #endregion
        #region 关卡
        /// <summary>
        /// Paths for the stage list and stage items; mGuanKaItemStar is formatted with 1 to 3.
        /// </summary>
        string mGuanKaNode = "Right/GuanKa";
        string mGuanKaList = "NewGuanKaList";
        string mGuanKaListWrap = "Wrap";
        string mGuanKaItem = "NewGuanKaItem";
        string mGuanKaItemBack = "Back";
        string mGuanKaItemLeft = "Left";
        string mGuanKaItemStarNode = "Star";
        string mGuanKaItemStar = "Star/{0}";
        string mGuanKaItemName = "Name";
        string mGuanKaItemSelected = "Selected";
        string mGuanKaItemLock = "Lock";
        string mGuanKaItemWuPingNode = "WuPing";
        string mGuanKaItemWuPingItem ="NewGuanKaWuPingItem";
        string mGuanKaItemFinishMark = "FinishMark";
        string mGuanKaItemJieDianMark = "JieDianMark";
        /// <summary>
        /// 设置关卡列表
        /// </summary>
        public void SetGuanKaList()
        {
            // Coming back to the chapter that was selected when the panel opened restores the
            // stage selected at that time.
            if(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] == mNonPersistenLogicMember.mSpeicalSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu])
            {
                ChapterGuanKaControl.mCurSelectGuanKaID[(int)ChapterGuanKaControl.mCurSelectNanDu] = mNonPersistenLogicMember.mSpeicalSelectGuanKaID[(int)ChapterGuanKaControl.mCurSelectNanDu];
            }

            // Drop widgets hang under the selected item of the old list; detaching them first
            // keeps them from being destroyed with it, so the pool can be reused.
            for (int i = 0; i < mNonPersistenLogicMember.mDropItemUI.Count;++i )
            {
                mNonPersistenLogicMember.mDropItemUI[i].mRoot.transform.parent = null;
                mNonPersistenLogicMember.mDropItemUI[i].mRoot.SetActive(false);
            }

            // The map is refilled as items of the new list get painted.
            mNonPersistenLogicMember.mGuanKaObj.Clear();

            //创建关卡列表
            if (null != mNonPersistenLogicMember.mGuanKaListObj)
            {
                mUI2DBase.RemoveSubModule(mNonPersistenLogicMember.mGuanKaListObj, false);
                GameObject.DestroyImmediate(mNonPersistenLogicMember.mGuanKaListObj);
            } 
            
            mNonPersistenLogicMember.mGuanKaListObj = mUI2DBase.AddSubModule(mGuanKaList, mGuanKaList, mGuanKaNode, true);
            GameObject temp = mNonPersistenLogicMember.mGuanKaListObj;
            temp.transform.localPosition = new Vector3(0f, -2.349985f, 0f);
            GameObject clonChildGORoot = CommonUtils.GetGameObject(temp, mGuanKaListWrap);
            UIWrapContent clonChildWrap = clonChildGORoot.GetComponent<UIWrapContent>();
            // Stage count of the selected chapter on the current level. With 8 stages minIndex is
            // -7, and at most 5 items are instantiated for the wrap content to recycle.
            int totalCount = EFBRegionLevel.EFBRL_NORMAL == ChapterGuanKaControl.mCurSelectNanDu
                ? Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPuTongGuanKaCount(ChapterGuanKaControl.GetGlobalSelectedChapterID())
                : Singleton<RegionPropertyCfgMgr>.GetSingleton().GetJinYingGuanKaID(ChapterGuanKaControl.GetGlobalSelectedChapterID()).Count;
            clonChildWrap.minIndex = totalCount > 1 ? -totalCount + 1 : 1;
            clonChildWrap.maxIndex = 0;
            clonChildWrap.onInitializeItem = GuanKaWrapCallBack;

            int visableIndex = totalCount > 5 ? 5 : totalCount;

            GameObject itemPrefab = ResourceManager.LoadPrefabCareLocal(mGuanKaItem);
            for (int i = 0; i < visableIndex; ++i)
            {
                GameObject guanKaItem = UnityEngine.Object.Instantiate(itemPrefab) as GameObject;
                CommonUtils.AddChild(clonChildGORoot, guanKaItem);
            }

            //滚动定位
            {
                // Scrolls 64 units for each stage beyond the fourth. On EFBRL_DIFFICET the stored
                // stage number is first turned into its 1-based position in the chapter's list; a
                // selected 6th stage scrolls 128.
                int selecet = ChapterGuanKaControl.mCurSelectGuanKaID[(int)ChapterGuanKaControl.mCurSelectNanDu];
                if (ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_DIFFICET)
                {
                    List<int> guankas = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetJinYingGuanKaID(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu]);
                    for (int i = 0; i < guankas.Count; ++i)
                    {
                        if (guankas[i] % 1000 == selecet)
                        {
                            selecet = i + 1;
                            break;
                        }
                    }
                }
                if (selecet > 4)
                {
                    mNonPersistenLogicMember.mGuanKaListObj.GetComponent<UIScrollView>().MoveRelative(new UnityEngine.Vector3(0f, 64f * (selecet - 4), 0f));
                }
            }
            RefreshGuanKaXiang();
        }

        /// <summary>
        /// Maps a wrap index to a stage id. Normal stages are numbered in order, so realIndex -2 in
        /// chapter 2 gives 2*1000 + 3 = 2003. EFBRL_DIFFICET stages come from the chapter's id list
        /// at position -realIndex.
        /// </summary>
        void GuanKaWrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            if (mState != UIModulesState.open)
            {//防止界面析构情况下还在回调
                return;
            }
            int gkID = 0;
            if (ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_NORMAL)
            {
                gkID = ChapterGuanKaControl.GetGlobalSelectedChapterID() * 1000 - realIndex + 1;
            }
            else if (ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_DIFFICET)
            {
                List<int> guankas = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetJinYingGuanKaID(ChapterGuanKaControl.GetGlobalSelectedChapterID());
                gkID = guankas[-realIndex];
            }
            RefreshGuanKaItem(go, gkID);
        }

        /// <summary>
        /// Paints one stage item from its opened, selected and passed state: background, left icon,
        /// finish mark, node mark, stars, lock, "n.Name" label and, for the selected item only, up
        /// to four drop previews. It then rebinds the click and records the item's gkID.
        /// </summary>
        void RefreshGuanKaItem(GameObject guanKaItem, int gkID)
        {
            RegionPropertyCfg cfg = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)gkID);
            if (null == cfg)
            {
                Debug.LogError(string.Format("找不到关卡:{0}", gkID));
                return;
            }
            //关卡系统 = gkID 关卡 * 10 + 难度
            int gkSYSID = gkID * 10 + (int)ChapterGuanKaControl.mCurSelectNanDu;

            // Selection and pass state use the stage id with the level's int value appended as the
            // last digit; gkID 3005 on level d becomes 3005*10 + d.
            bool selected = ChapterGuanKaControl.GetGlobalSelectedRegionLevelID() == gkSYSID;
            bool opened = ChapterGuanKaCommonInfo.GuanKaOpen(gkID * 10 + (int)ChapterGuanKaControl.mCurSelectNanDu);
            bool passed = ChapterGuanKaCommonInfo.GuanKaHasPassed(gkSYSID);
            // EFBRL_DIFFICET stage ids of this stage's chapter (gkID / 1000), used for the node
            // mark and the shown position.
            List<int> jingyingGuankaTemp = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetJinYingGuanKaID(gkID / 1000);

            CommonUtils.BrightGreyIcon(CommonUtils.GetComponent<UISprite>(guanKaItem, mGuanKaItemBack), opened);
            CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(guanKaItem, mGuanKaItemBack), selected ? "PHB_liebiaoanniu02" : "PHB_liebiaoanniu01");
            CommonUtils.BrightGreyIcon(CommonUtils.GetComponent<UISprite>(guanKaItem, mGuanKaItemLeft), opened);
            CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(guanKaItem, mGuanKaItemLeft), passed ? "GKXZ_baioshi" : selected ? "GKXZ_fuhao" : "GKXZ_fuhao2");

            CommonUtils.GetGameObject(guanKaItem, mGuanKaItemFinishMark).SetActive(passed);

            // On EFBRL_DIFFICET the node mark shows when gkID is in that list; on normal it
            // follows the config's mJieDian flag. It is shown or hidden through VisableIconByAlpha
            // and greyed when the stage isn't open.
            bool isBossGuanKa = false;
            if (ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_DIFFICET)
            {
                for (int i = 0; i < jingyingGuankaTemp.Count; ++i)
                {
                    if (jingyingGuankaTemp[i] == gkID)
                    {
                        isBossGuanKa = true;
                        break;
                    }
                }
            }
            else
            {
                isBossGuanKa = cfg.mJieDian;
            }
            CommonUtils.VisableIconByAlpha(CommonUtils.GetComponent<UISprite>(guanKaItem, mGuanKaItemJieDianMark), isBossGuanKa);
            CommonUtils.BrightGreyIcon(CommonUtils.GetComponent<UISprite>(guanKaItem, mGuanKaItemJieDianMark), opened);

            if (opened)
            {
                CommonUtils.GetGameObject(guanKaItem, mGuanKaItemStarNode).SetActive(true);
                int star = ChapterGuanKaCommonInfo.GetGuanKaXinJi(gkSYSID);
                for (int i = 1; i <= 3; ++i)
                {
                    CommonUtils.BrightGreyIcon(CommonUtils.GetComponent<UISprite>(guanKaItem, string.Format(mGuanKaItemStar, i)), i <= star);
                }
            }
            else
            {
                CommonUtils.GetGameObject(guanKaItem, mGuanKaItemStarNode).SetActive(false);
            }

            CommonUtils.GetGameObject(guanKaItem, mGuanKaItemLock).SetActive(!opened);

            // Label number: gkID % 1000 on normal (3005 shows as 5) or the 1-based list position
            // on EFBRL_DIFFICET, left at 1 if not found.
            int guankaIndex = 1;
            if (ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_NORMAL)
            {
                guankaIndex = gkID % 1000;
            }
            else if (ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_DIFFICET)
            {
                for (int i = 0; i < jingyingGuankaTemp.Count; ++i)
                {
                    if (jingyingGuankaTemp[i] == gkID)
                    {
                        guankaIndex = i+1;
                        break;
                    }
                }
            }
            CommonUtils.GetComponent<UILabel>(guanKaItem, mGuanKaItemName).text = string.Format("{0}.{1}", guankaIndex, cfg.mName);
            CommonUtils.GetComponent<UILabel>(guanKaItem, mGuanKaItemName).color = opened ? Color.white : Color.grey;

            if (selected)
            {
                CommonUtils.GetGameObject(guanKaItem, mGuanKaItemSelected).SetActive(true);
                CommonUtils.GetGameObject(guanKaItem, mGuanKaItemWuPingNode).SetActive(true);
            }
            else
            {
                CommonUtils.GetGameObject(guanKaItem, mGuanKaItemSelected).SetActive(false);
                CommonUtils.GetGameObject(guanKaItem, mGuanKaItemWuPingNode).SetActive(false);
            }

            // Drop previews: old infos are released before new ones are fetched, and at most 4 are
            // shown, right-aligned by shifting 53.5 per missing slot. Two items sit at x 179.5 and
            // 233. Widgets are created on demand and reused, extras are hidden, and a missing drop
            // config only logs an error.
            if (selected)
            {
                GameObject parentObj = CommonUtils.GetGameObject(guanKaItem, mGuanKaItemWuPingNode);
                RegionDropPropertyCfg DropCfg = Singleton<RegionDropPropertyCfgMgr>.GetSingleton().GetPropertyCfg(gkSYSID);
                if (null != DropCfg)
                {
                    if (null != mNonPersistenLogicMember.mDropItemInfo)
                    {
                        for (int i = 0; i < mNonPersistenLogicMember.mDropItemInfo.Count; ++i)
                        {
                            Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mNonPersistenLogicMember.mDropItemInfo[i]);
                        }
                        mNonPersistenLogicMember.mDropItemInfo.Clear();
                        mNonPersistenLogicMember.mDropItemInfo = null;
                    }
                    mNonPersistenLogicMember.mDropItemInfo = DropCfg.GetDropViewInfo();
                    {
                        int maxcount = mNonPersistenLogicMember.mDropItemInfo.Count > 4 ? 4 : mNonPersistenLogicMember.mDropItemInfo.Count;
                        for (int i = 0; i < maxcount; ++i)
                        {
                            if (mNonPersistenLogicMember.mDropItemUI.Count <= i)
                            {
                                GameObject dropItemObj = UnityEngine.Object.Instantiate(ResourceManager.LoadPrefabCareLocal(mGuanKaItemWuPingItem)) as GameObject;
                                mNonPersistenLogicMember.mDropItemUI.Add(new AnyItemUI(this, dropItemObj, null));
                            }
                            mNonPersistenLogicMember.mDropItemUI[i].mRoot.transform.parent = parentObj.transform;
                            mNonPersistenLogicMember.mDropItemUI[i].mRoot.transform.localPosition = new Vector3(72.5f + 53.5f * (4 - maxcount) + 53.5f * i, 0.2f, 0);
                            mNonPersistenLogicMember.mDropItemUI[i].mRoot.transform.localScale = new Vector3(0.83f, 0.83f, 0.83f);
                            mNonPersistenLogicMember.mDropItemUI[i].Refresh(mNonPersistenLogicMember.mDropItemInfo[i]);
                            mNonPersistenLogicMember.mDropItemUI[i].mRoot.SetActive(true);
                        }
                    }
                    for (int i = mNonPersistenLogicMember.mDropItemInfo.Count; i < mNonPersistenLogicMember.mDropItemUI.Count; ++i)
                    {
                        mNonPersistenLogicMember.mDropItemUI[i].mRoot.SetActive(false);
                    }
                }
                else
                {
                    Debug.LogError(string.Format("关卡:{0} 找不到掉落配置。", gkSYSID));
                }
            }
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, guanKaItem, UIButtonDelayMgr.MEventCDType.ECType_16, new UIEventListener.VoidDelegate[1] { GuanKaOnClick }, new UIEventListener.BoolDelegate[1], null,true);

            mNonPersistenLogicMember.mGuanKaObj[guanKaItem] = gkID;
        }

        /// <summary>
        /// Stage click: ignores the stage already selected. For an open stage it stores the stage
        /// number (gkSYSID / 10 % 1000, so 30052 gives 5) and repaints the previously selected item
        /// and the clicked one. Then it refreshes the details.
        /// </summary>
        void GuanKaOnClick(GameObject guanKaItem)
        {
            GuideUI.Instance().GuideEnd(guanKaItem.GetInstanceID());
            int gkSYSID = mNonPersistenLogicMember.mGuanKaObj[guanKaItem] * 10 + (int)ChapterGuanKaControl.mCurSelectNanDu;
            if (gkSYSID == ChapterGuanKaControl.GetGlobalSelectedRegionLevelID())
            {
                return;
            }
            //是否开启
            if (ChapterGuanKaCommonInfo.GuanKaOpen(gkSYSID))
            {
                // Read before the selection changes; it is a gkID without the level digit,
                // matching the values in mGuanKaObj.
                int pre = ChapterGuanKaControl.GetGlobalSelectedRegionID();
                ChapterGuanKaControl.mCurSelectGuanKaID[(int)ChapterGuanKaControl.mCurSelectNanDu] = gkSYSID / 10 % 1000;
                foreach (var pair in mNonPersistenLogicMember.mGuanKaObj)
                {
                    if (pair.Value == pre)
                    {
                        RefreshGuanKaItem(pair.Key, pre);
                        break;
                    }
                }
                RefreshGuanKaItem(guanKaItem, ChapterGuanKaControl.GetGlobalSelectedRegionID());
                RefreshGuanKaXiang();
            }
        }
        #endregion
        #region 关卡详细
        /// <summary>
        /// Paths in the stage detail, lineup and chest areas; the "{0}" entries take slot numbers 1
        /// to 5, box numbers 1 to 3, or "Total".
        /// </summary>
        string mGuanKaXiangXiGuaiWuItem = "Right/GuanKaXiangXi/DiFangZhenRong/ZhenRong";
        string mZhenRongMiaoShu = "Right/GuanKaXiangXi/ZhenRong/MiaoShu";
        string mZhenRongRenShuXianZhi = "Right/GuanKaXiangXi/ZhenRong/RenShuXianZhi";
        string mZhenRongItem = "Right/GuanKaXiangXi/ZhenRong/WJ/Item{0}";
        string mZhenRongItemIcon = "Right/GuanKaXiangXi/ZhenRong/WJ/Item{0}/Icon";
        string mZhenRongItemStar = "Right/GuanKaXiangXi/ZhenRong/WJ/Item{0}/Star";
        string mZhenRongItemLock = "Right/GuanKaXiangXi/ZhenRong/WJ/Item{0}/Lock";
        string mZhenRongItemAdd = "Right/GuanKaXiangXi/ZhenRong/WJ/Item{0}/Add";
        string mZhenRongBuZhenBtn = "Right/GuanKaXiangXi/ZhenRong/BuZhen";
        string mZhenRongJuQing = "Right/GuanKaXiangXi/ZhenRong/JuQing";
        string mFight = "Right/GuanKaXiangXi/Fight";
        string mTiLi = "Right/GuanKaXiangXi/Fight/TiLi";
        string mChallageCount = "Right/GuanKaXiangXi/SaoDang/TiaoZhanCiShu";
        string mBuyPlayTimes = "Right/GuanKaXiangXi/SaoDang/GouMaiCiShu";
        string mSaoDangBtn = "Right/GuanKaXiangXi/SaoDang/Btn";
        string mSaoDangMulity = "Right/GuanKaXiangXi/SaoDang/Mulity";
        string mSaoDangMulityLabel = "Right/GuanKaXiangXi/SaoDang/Mulity/Label";
        string mSaoDangMulityCheck = "Right/GuanKaXiangXi/SaoDang/Mulity/Sprite";
        string mTreasureCount = "Right/BaoXiang/Num{0}";
        string mTreasureSptite = "Right/BaoXiang/Box{0}";
        string mTreasureGettedSprite = "Right/BaoXiang/Box{0}/Mark";
        string mTreasureParticle = "Right/BaoXiang/Box{0}/Particle";
        string mTreasureProgress = "Right/BaoXiang/JingDu";
        /// <summary>
        /// 刷新关卡详细
        /// </summary>
        void RefreshGuanKaXiang()
        {
            // The first call after Open wraps the template monster node and binds the fight, buy,
            // sweep and multi-sweep buttons; a non-empty widget list marks that this has been
            // done.
            if (0 == mNonPersistenLogicMember.mGuaiWuItemUI.Count)
            {
                mNonPersistenLogicMember.mGuaiWuItemUI.Add(new AnyItemUI(this, CommonUtils.GetGameObject(mUI2DBase.GameObject, mGuanKaXiangXiGuaiWuItem), null));
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mFight).gameObject
                    , UIButtonDelayMgr.MEventCDType.ECType_9, new UIEventListener.VoidDelegate[1] { FightOnClick });
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mBuyPlayTimes).gameObject
                    , UIButtonDelayMgr.MEventCDType.ECType_9, new UIEventListener.VoidDelegate[1] { BuyPlayTimesOnClick });
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mSaoDangBtn).gameObject
                    , UIButtonDelayMgr.MEventCDType.ECType_9, new UIEventListener.VoidDelegate[1] { SaoDangOnClick });
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mSaoDangMulity).gameObject
                    , UIButtonDelayMgr.MEventCDType.ECType_0, new UIEventListener.VoidDelegate[1] { SaoDangMulityCheck });
            }

            if (null != mNonPersistenLogicMember.mGuaiWuItemInfo)
            {
                for (int i = 0; i < mNonPersistenLogicMember.mGuaiWuItemInfo.Count; ++i)
                {
                    Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mNonPersistenLogicMember.mGuaiWuItemInfo[i]);
                }
                mNonPersistenLogicMember.mGuaiWuItemInfo.Clear();
                mNonPersistenLogicMember.mGuaiWuItemInfo = null;
            }

            // Lays out up to 5 monsters. Normal entries step 66.5 from -236.4. A boss (flagged and
            // not first) starts at -225.7 plus 66.5 per entry before the first such boss, steps
            // 84.35 and uses scale 1.315. With a boss at index 3 the start is -26.2, so bosses at
            // 3 and 4 sit at -26.2 and 58.15.
            mNonPersistenLogicMember.mGuaiWuItemInfo = RegionPropertyCfgMgr.GetRegionMonster(ChapterGuanKaControl.GetGlobalSelectedRegionID(), ChapterGuanKaControl.mCurSelectNanDu);
            int count = mNonPersistenLogicMember.mGuaiWuItemInfo.Count > 5 ? 5 : mNonPersistenLogicMember.mGuaiWuItemInfo.Count;
            int offIndex = 0;
            float offValue = -225.7f;
            for (int i = 0; i < count;++i)
            {
                if(mNonPersistenLogicMember.mGuaiWuItemInfo[i].mIsBoss && i!=0)
                {
                    break;
                }
                offValue += 66.5f;
            }
            for (int i = 0; i < count; ++i)
            {
                if (mNonPersistenLogicMember.mGuaiWuItemUI.Count <= i)
                {
                    // Extra monster widgets are clones of the first one, placed under the same
                    // parent.
                    GameObject t = UnityEngine.Object.Instantiate(mNonPersistenLogicMember.mGuaiWuItemUI[0].mRoot) as GameObject;
                    t.transform.parent = mNonPersistenLogicMember.mGuaiWuItemUI[0].mRoot.transform.parent;
                    mNonPersistenLogicMember.mGuaiWuItemUI.Add(new AnyItemUI(this, t, null));
                }
                bool isBoss = mNonPersistenLogicMember.mGuaiWuItemInfo[i].mIsBoss && i != 0;
                if (isBoss && offIndex == 0)
                {
                    offIndex = i;
                }
                mNonPersistenLogicMember.mGuaiWuItemUI[i].mRoot.transform.localPosition = new Vector3((isBoss ? offValue : -236.4f) + (isBoss ? 84.35f * (i - offIndex) : 66.5f * i), isBoss ? 48.73f : 40.2f, 0f);
                float scale = isBoss ? 1.315f : 1f;
                mNonPersistenLogicMember.mGuaiWuItemUI[i].mRoot.transform.localScale = new Vector3(scale, scale, 1);
                mNonPersistenLogicMember.mGuaiWuItemUI[i].Refresh(mNonPersistenLogicMember.mGuaiWuItemInfo[i]);
                CommonUtils.VisableByRot(mNonPersistenLogicMember.mGuaiWuItemUI[i].mRoot, true);
            }

            // Widgets past the info count are hidden through VisableByRot.
            for (int i = mNonPersistenLogicMember.mGuaiWuItemInfo.Count; i < mNonPersistenLogicMember.mGuaiWuItemUI.Count; ++i)
            {
                CommonUtils.VisableByRot(mNonPersistenLogicMember.mGuaiWuItemUI[i].mRoot, false);
            }

            RefreshZhenRong();

            // Stamina cost label, taken from GlobalSetup's normal or hard cost depending on the
            // level.
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mTiLi).text = (EFBRegionLevel.EFBRL_NORMAL == ChapterGuanKaControl.mCurSelectNanDu ? Singleton<GlobalSetup>.GetSingleton().mNormalCostEnery : Singleton<GlobalSetup>.GetSingleton().mHardCostEnery).ToString();

            RefreshSaoDangPlayTime();
            RefreshZhanLi();
        }
        /// <summary>
        /// 刷新阵容情报
        /// </summary>
        void RefreshZhenRong()
        {
            // Lineup preview inside a try/catch that only logs, so a bad config leaves the block
            // partly painted rather than breaking the caller. The stage config chooses between a
            // free lineup (no special heroes) and a fixed one.
            try
            {
                RegionPropertyCfg cfg = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)ChapterGuanKaControl.GetGlobalSelectedRegionID());
                int freePeroleCount = cfg.mFreeEmbattleCountLimit[(int)ChapterGuanKaControl.mCurSelectNanDu];
                List<int> peros = cfg.mSpecialEmbattleWJID[(int)ChapterGuanKaControl.mCurSelectNanDu];
                List<int> starsInt = cfg.mSpecialEmbattleWJStar[(int)ChapterGuanKaControl.mCurSelectNanDu];

                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mZhenRongMiaoShu).text = peros.Count == 0 ? StrTable.getStr(100581, "Code.txt") : StrTable.getStr(100582, "Code.txt");
                // The limit text shows only for a free lineup whose slot count isn't 5.
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mZhenRongRenShuXianZhi).text = peros.Count == 0 ?(freePeroleCount == 5?"":string.Format(StrTable.getStr(100583, "Code.txt"),freePeroleCount)) : "";
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZhenRongBuZhenBtn).gameObject.SetActive(peros.Count == 0);
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZhenRongJuQing).gameObject.SetActive(peros.Count != 0);

                if (peros.Count == 0)
                {
                    // Free slots 1 to freePeroleCount show the player's normal-formation hero for
                    // job (eFormationJob)i, and an empty slot shows a blank frame. The AnyItemUI
                    // is built only to paint the slot: it is disposed at once and its info
                    // returned to the manager.
                    for (int i = 1; i <= freePeroleCount; ++i)
                    {
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItem, i)).gameObject.SetActive(true);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemIcon, i)).gameObject.SetActive(true);
                        int id = PlayState.mainPlayer.GetEmWuJiang(NetProto.eFormationType.FORMATION_TYPE_NORMAL, (NetProto.eFormationJob)i);
                        if (id != 0)
                        {
                            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemStar, i)).gameObject.SetActive(true);
                            WuJiangPropertyCfg wuJiangCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)id);
                            AnyItemInfo info = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                            wuJiangCfg.ConvertBaseInfoToAnyItemInfo(info);
                            info.mStarCount = PlayState.mainPlayer.GetWuJiangDataByID(id).Stars;
                            info.mDefaultOnPressEnable = false;
                            AnyItemUI ui = new AnyItemUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItem, i)).gameObject, info);
                            ui.Destory();
                            Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(info);
                        }
                        else
                        {
                            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemIcon, i)).gameObject.SetActive(false);
                            CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, string.Format(mZhenRongItem, i)), "JiChuTuBiao", "TY_pinzhikuang06");
                            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemStar, i)).gameObject.SetActive(false);
                        }

                        // Slot i unlocks from GlobalSetup arrays at i-1: a required stage pass, a
                        // player level and an arena stage (the current stage must reach stage -
                        // 1), each ignored when 0. The first unmet requirement locks the slot, and
                        // Add shows only on an empty unlocked slot.
                        bool canEmplace = true;
                        int dep = Singleton<GlobalSetup>.GetSingleton().HsOpenGK[i - 1];
                        int level = Singleton<GlobalSetup>.GetSingleton().HsOpenL[i - 1];
                        int stage = Singleton<GlobalSetup>.GetSingleton().HsOpenD[i - 1];

                        if (dep != 0 && !ChapterGuanKaCommonInfo.GuanKaHasPassed(dep))
                        {
                            canEmplace = false;
                        }
                        else if (level != 0 && (long)PlayState.mainPlayer.Attribute.mLevel < level)
                        {
                            canEmplace = false;
                        }
                        else if (stage != 0 && PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurStage < (stage - 1))
                        {
                            canEmplace = false;
                        }

                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemLock, i)).gameObject.SetActive(!canEmplace);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemAdd, i)).gameObject.SetActive((id == 0) & (canEmplace == true));
                    }

                    // Slots past the free count, up to 5, are locked blanks.
                    for (int i = freePeroleCount + 1; i <= 5; ++i)
                    {
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItem, i)).gameObject.SetActive(true);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemIcon, i)).gameObject.SetActive(false);
                        CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, string.Format(mZhenRongItem, i)), "JiChuTuBiao", "TY_pinzhikuang06");
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemLock, i)).gameObject.SetActive(true);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemAdd, i)).gameObject.SetActive(false);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemStar, i)).gameObject.SetActive(false);
                    }

                    // The BuZhen button and all five slots open the lineup editor; they are bound
                    // once per opening.
                    if (!mNonPersistenLogicMember.mBindBuZhen)
                    {
                        Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mZhenRongBuZhenBtn).gameObject
                            , UIButtonDelayMgr.MEventCDType.ECType_9, new UIEventListener.VoidDelegate[1] { BuZhenOnClick });
                        for (int i = 1; i <= 5; ++i)
                        {
                            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItem, i)).gameObject
                                , UIButtonDelayMgr.MEventCDType.ECType_0, new UIEventListener.VoidDelegate[1] { BuZhenOnClick });
                        }
                        mNonPersistenLogicMember.mBindBuZhen = true;
                    }
                }
                else
                {
                    // Fixed lineup: slot i shows peros[i-1] with starsInt[i-1] stars, and the
                    // remaining slots are hidden.
                    for (int i = 1; i <= peros.Count; ++i)
                    {
                        int wjID = peros[i - 1];
                        int count = starsInt[i - 1];

                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItem, i)).gameObject.SetActive(true);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemIcon, i)).gameObject.SetActive(true);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemLock, i)).gameObject.SetActive(false);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemAdd, i)).gameObject.SetActive(false);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemStar, i)).gameObject.SetActive(true);
                        WuJiangPropertyCfg wuJiangCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)wjID);

                        AnyItemInfo info = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                        wuJiangCfg.ConvertBaseInfoToAnyItemInfo(info);
                        info.mStarCount = count;
                        info.mDefaultOnPressEnable = false;
                        info.mDelayFrameCount = 10;
                        AnyItemUI ui = new AnyItemUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItem, i)).gameObject, info);
                        ui.Destory();
                        Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(info);
                    }

                    for (int i = peros.Count + 1; i <= 5; ++i)
                    {
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItem, i)).gameObject.SetActive(false);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemStar, i)).gameObject.SetActive(false);
                    }
                }
            }
            catch(Exception e)
            {
                Debug.LogError(CommonUtils.GetExceptionFormat(e));
            }
        }

        /// <summary>
        /// Shows the recommended power only for an unpassed stage whose value on this level is
        /// above 0. The current normal-formation power is tagged [2aff01] when it reaches that
        /// value and [ff0000] otherwise.
        /// </summary>
        void RefreshZhanLi()
        {
            RegionPropertyCfg pro = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)ChapterGuanKaControl.GetGlobalSelectedRegionID());
            if(!ChapterGuanKaCommonInfo.GuanKaHasPassed(ChapterGuanKaControl.GetGlobalSelectedRegionLevelID())
                && pro.mTuiJianZhanLi[(int)ChapterGuanKaControl.mCurSelectNanDu] > 0)
            {
                CommonUtils.GetGameObject(mUI2DBase, mZhanLiNode).SetActive(true);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mTuiJianZhanLi).text = pro.mTuiJianZhanLi[(int)ChapterGuanKaControl.mCurSelectNanDu].ToString();
                int peroleBattleEfft = CommonUtils.GetTotalBattleEfftByType(NetProto.eFormationType.FORMATION_TYPE_NORMAL);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mDangQianZhanLi).text = string.Format(StrTable.getStr(100854, "Code.txt")
                    , (peroleBattleEfft >= pro.mTuiJianZhanLi[(int)ChapterGuanKaControl.mCurSelectNanDu]) ? "[2aff01]" : "[ff0000]"
                    , peroleBattleEfft);
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mZhanLiNode).SetActive(false);
            }
        }

        /// <summary>
        /// Opens the lineup editor only for stages without a fixed lineup, turning the scene camera
        /// on first.
        /// </summary>
        void BuZhenOnClick(GameObject obj)
        {
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            RegionPropertyCfg pro = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)ChapterGuanKaControl.GetGlobalSelectedRegionID());
            if (pro.mSpecialEmbattleWJID[(int)ChapterGuanKaControl.mCurSelectNanDu].Count == 0)
            {
                Singleton<CameraManager>.GetSingleton().Camera.enabled = true;
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuZhenUI>().Open(NetProto.eFormationType.FORMATION_TYPE_NORMAL);
            }
        }

        /// <summary>
        /// Fight button; the checks run in order and each failure stops. An empty normal formation
        /// (free-lineup stages only) shows a message box, no plays left opens the buy flow, and too
        /// little stamina opens BuyTiLiUI. A stage with mJJCJiaoXue set enters the arena activity
        /// with that id; otherwise the client asks to enter the region at the selected level.
        /// Exceptions are logged and end the guide step on the button.
        /// </summary>
        void FightOnClick(GameObject obj)
        {
            try
            {
                if (mState != UIModulesState.open)
                {
                    return;
                }

                RegionPropertyCfg pro = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)ChapterGuanKaControl.GetGlobalSelectedRegionID());
                if (pro.mSpecialEmbattleWJID[(int)ChapterGuanKaControl.mCurSelectNanDu].Count == 0)
                {
                    if (PlayState.mainPlayer.GetEmBattle(eFormationType.FORMATION_TYPE_NORMAL).IsEmpty())
                    {
                        Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026, "Code.txt"), StrTable.getStr(100324, "Code.txt")
                                , "", StrTable.getStr(100028, "Code.txt"), delegate(UI2DBase self)
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                }
                                , delegate(UI2DBase self)
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                }, null, false, UI2DBase.DepthLevel.Level_5000, NGUIText.Alignment.Left);

                        return;
                    }
                }

                int selected = ChapterGuanKaControl.GetGlobalSelectedRegionLevelID();
                if (!GuanKaXiangXiUI.HasPlayTimes(selected))
                {
                    GuanKaXiangXiUI.BuyPlayTimes(selected);
                    return;
                }
                UInt32 tiliCost = Singleton<GlobalSetup>.GetSingleton().mNormalCostEnery;
                if (EFBRegionLevel.EFBRL_DIFFICET == ChapterGuanKaControl.mCurSelectNanDu)
                {
                    tiliCost = Singleton<GlobalSetup>.GetSingleton().mHardCostEnery;
                }
                if ((long)PlayState.mainPlayer.Attribute.mCurTiLi < tiliCost)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuyTiLiUI>().Open(UI2DBase.DepthLevel.Level_1900);
                    return;
                }
                if (pro.mJJCJiaoXue[(int)ChapterGuanKaControl.mCurSelectNanDu] != 0)
                {
                    PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJiaoXueGuanKaId = pro.mJJCJiaoXue[(int)ChapterGuanKaControl.mCurSelectNanDu];
                    MsgReqEnterAct msg = new MsgReqEnterAct();
                    msg.act_type = NetProto.eActType.AT_ARENA;
                    msg.param = pro.mJJCJiaoXue[(int)ChapterGuanKaControl.mCurSelectNanDu];
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2RMsgReqEnterAct, msg, ENetSession.ENS_C2S);
                }
                else
                {
                    CCMsgRequestEnterFB msg = new CCMsgRequestEnterFB();
                    msg.region_res_id = ChapterGuanKaControl.GetGlobalSelectedRegionID();
                    msg.level = ChapterGuanKaControl.mCurSelectNanDu;
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestEnterFB, msg, ENetSession.ENS_C2S);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(CommonUtils.GetExceptionFormat(e));
                GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            }
        }

        /// <summary>
        /// Play count and sweep buttons. timesOut means a capped stage with 0 plays left. The label
        /// shows "left/max" (red at 0), or text 100482 when uncapped, and without star info it
        /// shows the config maximum as "max/max". Sweep and multi-sweep need the stage passed and
        /// plays left; the buy button takes their place when the stage is passed but out of plays.
        /// </summary>
        void RefreshSaoDangPlayTime()
        {
            bool timesOut = false;
            FBStarInfo fBStarInfo = GuanKaXiangXiUI.GetCurFBStarInfo(ChapterGuanKaControl.GetGlobalSelectedRegionLevelID());
            if (null != fBStarInfo)
            {
                timesOut = fBStarInfo.MaxPlayTime > 0 && 0 == fBStarInfo.mFBPlayTimeLeft;
                CommonUtils.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mChallageCount).text = 0 == fBStarInfo.MaxPlayTime
                    ? StrTable.getStr(100482, "Code.txt")
                    : string.Format("{0}{1}/{2}[-]", (0 == fBStarInfo.mFBPlayTimeLeft ? "[ff0000]" : "[ffffff]"), fBStarInfo.mFBPlayTimeLeft, fBStarInfo.MaxPlayTime);
            }
            else
            {
                int maxCount = FBStarInfo.GetMaxPlayTime(ChapterGuanKaControl.GetGlobalSelectedRegionID(), ChapterGuanKaControl.mCurSelectNanDu);
                CommonUtils.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mChallageCount).text = 0 == maxCount
                    ? StrTable.getStr(100482, "Code.txt") : string.Format("{0}/{1}", maxCount, maxCount);
            }
            bool canSaoDang = ChapterGuanKaCommonInfo.GuanKaHasPassed(ChapterGuanKaControl.GetGlobalSelectedRegionLevelID());
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSaoDangBtn).gameObject.SetActive(!timesOut && canSaoDang);
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSaoDangMulity).gameObject.SetActive(!timesOut && canSaoDang);
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBuyPlayTimes).gameObject.SetActive(timesOut && canSaoDang);

            // The multi-sweep label uses the plays left for a capped stage and "10" otherwise.
            if (!timesOut && canSaoDang)
            {
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mSaoDangMulityLabel).text = string.Format(StrTable.getStr(100855, "Code.txt")
                    , null != fBStarInfo && fBStarInfo.MaxPlayTime > 0 ? fBStarInfo.mFBPlayTimeLeft.ToString() : "10");
            }
        }
        void BuyPlayTimesOnClick(GameObject obj)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            GuanKaXiangXiUI.BuyPlayTimes(ChapterGuanKaControl.GetGlobalSelectedRegionLevelID());
        }
        /// <summary>
        /// Sends a sweep at most once per 3 seconds of real time; the first argument is true when
        /// the multi-sweep mark is hidden. The timestamp moves only when RequstSaoDang returns
        /// true, so a rejected request doesn't start the wait.
        /// </summary>
        void SaoDangOnClick(GameObject obj)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            if ((Time.realtimeSinceStartup - (mNonPersistenLogicMember.mSaoDangTime))
                > 3f && GuanKaXiangXiUI.RequstSaoDang(!CommonUtils.GetGameObject(mUI2DBase, mSaoDangMulityCheck).activeSelf, ChapterGuanKaControl.GetGlobalSelectedRegionID(), ChapterGuanKaControl.mCurSelectNanDu))
            {
                mNonPersistenLogicMember.mSaoDangTime = Time.realtimeSinceStartup;
            }
        }

        /// <summary>
        /// Toggles the multi-sweep mark. Turning it on needs player level of at least
        /// m10SaoDangOpenLevel; below that a short prompt names the level and the mark stays off.
        /// Turning it off always works.
        /// </summary>
        void SaoDangMulityCheck(GameObject obj)
        {
            GameObject t = CommonUtils.GetGameObject(mUI2DBase, mSaoDangMulityCheck);
            if (!t.activeSelf && (float)PlayState.mainPlayer.Attribute.mLevel < Singleton<GlobalSetup>.GetSingleton().m10SaoDangOpenLevel)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", string.Format(StrTable.getStr(100585, "Code.txt"), Singleton<GlobalSetup>.GetSingleton().m10SaoDangOpenLevel));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
            else
            {
                t.SetActive(!t.activeSelf);
            }
        }
        #endregion
        #region 宝箱
        /// <summary>
        /// Paths of the growth block; mNewHeroTiShi is the red point on the lineup button.
        /// </summary>
        string mChengZhangXiTongNode = "Right/ChengZhangXiTong";
        string mContainer = "Right/ChengZhangXiTong/ZuDangPanle/Container";
        string mChengZhangXiTong = "Right/ChengZhangXiTong/DiBan";
        string mShengJi = "Right/ChengZhangXiTong/ZuDangPanle/Container/ShengJi";
        string mJinJie = "Right/ChengZhangXiTong/ZuDangPanle/Container/JinJie";
        string mZhuangBei = "Right/ChengZhangXiTong/ZuDangPanle/Container/ZhuangBei";
        string mChengZhangXiTongTiShi = "Right/ChengZhangXiTong/DiBan/Local/TiShi";
        string mShengJiTiShi = "Right/ChengZhangXiTong/ZuDangPanle/Container/ShengJi/TiShi";
        string mJinJieTiShi = "Right/ChengZhangXiTong/ZuDangPanle/Container/JinJie/TiShi";
        string mZhuangBeiTiShi = "Right/ChengZhangXiTong/ZuDangPanle/Container/ZhuangBei/TiShi";
        string mNewHeroTiShi = "Right/GuanKaXiangXi/ZhenRong/BuZhen/Red";

        /// <summary>
        /// Star chest strip for the selected chapter, with thresholds at a third, two thirds and
        /// all of the chapter's stars. 10 stages give 30 stars and labels 10, 20, 30, while 8
        /// stages give 8, 16, 24 by integer division. Each box is painted from its state (plain,
        /// wobbling with a particle, or greyed with the mark), and the slider shows collected over
        /// total.
        /// </summary>
        void RefreshStarTreasure()
        {
            //事件绑定
            if (!mNonPersistenLogicMember.mBindTreasure)
            {
                for (int i = 1; i <= 3; ++i)
                {
                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mTreasureSptite, i)).gameObject
                        , UIButtonDelayMgr.MEventCDType.ECType_4, new UIEventListener.VoidDelegate[1] { StarTreasureOnClick });
                }
                mNonPersistenLogicMember.mBindTreasure = true;
            }

            int totalNum = EFBRegionLevel.EFBRL_NORMAL == ChapterGuanKaControl.mCurSelectNanDu ?
                  Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPuTongGuanKaCount(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu]) * 3
                : Singleton<RegionPropertyCfgMgr>.GetSingleton().GetJinYingGuanKaID(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu]).Count * 3;

            int curNum = ChapterGuanKaCommonInfo.GetChapterXinJi(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu], ChapterGuanKaControl.mCurSelectNanDu);

            // mTreasureCount is formatted with "Total" for the collected count and "1" to "3" for
            // the thresholds.
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, string.Format(mTreasureCount, "Total")).text = curNum.ToString();
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, string.Format(mTreasureCount, "1")).text = (totalNum / 3).ToString();
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, string.Format(mTreasureCount, "2")).text = (totalNum / 3 * 2).ToString();
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, string.Format(mTreasureCount, "3")).text = (totalNum).ToString();

            for (int i = 1; i <= 3; ++i)
            {
                UISprite s = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, string.Format(mTreasureSptite, i));
                UISprite s2 = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, string.Format(mTreasureGettedSprite, i));
                NGUIParticle particle = mUI2DBase.GetComponent<NGUIParticle>(mUI2DBase.GameObject.transform, string.Format(mTreasureParticle, i));

                MainPlayer.ChapterBaoXiangState state = PlayState.mainPlayer.GetChapterStarBaoXiangState(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu], ChapterGuanKaControl.mCurSelectNanDu, i);
                switch (state)
                {
                    case MainPlayer.ChapterBaoXiangState.can_not_get:
                        {
                            CommonUtils.BrightGreyIcon(s, true);
                            CommonUtils.VisableIconByAlpha(s2, false);
                            particle.HandleDelete();
                            DeleteBaoXiangCanGetTween(s.gameObject);
                            break;
                        }
                    case MainPlayer.ChapterBaoXiangState.can_get:
                        {
                            CommonUtils.BrightGreyIcon(s, true);
                            CommonUtils.VisableIconByAlpha(s2, false);
                            particle.HandleDelayCreate(NGUIParticle.InstanceTypeInFirstLoad.StretchWidget, "eff_ui_hx_guanka_baoxiang"
                                , Vector3.zero, Vector3.zero, Vector3.one);
                            AddBaoXiangCanGetTween(s.gameObject);
                            break;
                        }
                    case MainPlayer.ChapterBaoXiangState.getted:
                        {
                            CommonUtils.BrightGreyIcon(s, false);
                            CommonUtils.VisableIconByAlpha(s2, true);
                            particle.HandleDelete();
                            DeleteBaoXiangCanGetTween(s.gameObject);
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
            CommonUtils.GetComponent<UISlider>(mUI2DBase, mTreasureProgress).value = (float)curNum / (float)totalNum;
        }


        /// <summary>
        /// Box tap, with the index taken from the GameObject name ("Box2" gives 2). An unreachable
        /// box opens the reward preview, a claimed one shows prompt 100856, and a claimable one
        /// sends the claim.
        /// </summary>
        void StarTreasureOnClick(GameObject boxObj)
        {
            mNonPersistenLogicMember.mBoxInstanceID = boxObj.GetInstanceID();
            int boxBitIndex = System.Convert.ToInt32(boxObj.name.Replace("Box", ""));
            MainPlayer.ChapterBaoXiangState boxState = PlayState.mainPlayer.GetChapterStarBaoXiangState(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu], ChapterGuanKaControl.mCurSelectNanDu, boxBitIndex);
            switch (boxState)
            {
                case MainPlayer.ChapterBaoXiangState.can_not_get:
                    {
                        GuideUI.Instance().GuideEnd(boxObj.GetInstanceID());
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TreasureRewardUI>().Open(TreasureRewardUI.TreasureType.Star,
                            ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu],ChapterGuanKaControl.mCurSelectGuanKaID[(int)ChapterGuanKaControl.mCurSelectNanDu],
                            ChapterGuanKaControl.mCurSelectNanDu,boxBitIndex);
                        break;
                    }
                case MainPlayer.ChapterBaoXiangState.can_get:
                    {
                        CMsgPrizeCapterBaoXiang msg = new CMsgPrizeCapterBaoXiang();
                        msg.capterid = ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu];
                        // Shift binds looser than + and -, so this is 1 << (box - 1 + offset),
                        // with offset 3 when the level isn't normal. Box 2 gives 2 on normal and
                        // 16 otherwise.
                        msg.baoxiangid = (NetProto.ECapterBaoXiangID)(1<<boxBitIndex - 1 + (EFBRegionLevel.EFBRL_NORMAL == ChapterGuanKaControl.mCurSelectNanDu ? 0 : 3));
                        Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgPrizeFBCapterBaoXiang, msg, ENetSession.ENS_C2S);
                        break;
                    }
                case MainPlayer.ChapterBaoXiangState.getted:
                    {
                        GuideUI.Instance().GuideEnd(boxObj.GetInstanceID());
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        evt.AddParam("MSG", StrTable.getStr(100856, "Code.txt"));
                        Singleton<EventManager>.GetSingleton().PostEvent(evt);
                        break;
                    }
            }
        }

        /// <summary>
        /// Star chest claim reply. It maps the enum to box 1 to 3 and notes whether that box
        /// belongs to the level now shown. It then shows the rewards from mXinJiBaoXiang at index
        /// box - 1, plus 3 when the current level isn't normal. If the panel is open on that
        /// chapter and level, it marks the box claimed without a full refresh.
        /// </summary>
        public void OpenStarTreasureRet(int zhangJieID, NetProto.ECapterBaoXiangID boxBitIndex)
        {
            bool refreshID = true;
            int boxIndex = 0;
            switch (boxBitIndex)
            {
                case NetProto.ECapterBaoXiangID.ECBXID_Normal_TenStars:
                    {
                        boxIndex = 1;
                        refreshID = EFBRegionLevel.EFBRL_NORMAL == ChapterGuanKaControl.mCurSelectNanDu;
                    }
                    break;
                case NetProto.ECapterBaoXiangID.ECBXID_Normal_TwentyStars:
                    {
                        boxIndex = 2;
                        refreshID = EFBRegionLevel.EFBRL_NORMAL == ChapterGuanKaControl.mCurSelectNanDu;
                    }
                    break;
                case NetProto.ECapterBaoXiangID.ECBXID_Normal_ThirtyStars:
                    {
                        boxIndex = 3;
                        refreshID = EFBRegionLevel.EFBRL_NORMAL == ChapterGuanKaControl.mCurSelectNanDu;
                    }
                    break;
                case NetProto.ECapterBaoXiangID.ECBXID_Difficut_TenStars:
                    {
                        boxIndex = 1;
                        refreshID = EFBRegionLevel.EFBRL_DIFFICET == ChapterGuanKaControl.mCurSelectNanDu;
                    }
                    break;
                case NetProto.ECapterBaoXiangID.ECBXID_Difficut_TwentyStars:
                    {
                        boxIndex = 2;
                        refreshID = EFBRegionLevel.EFBRL_DIFFICET == ChapterGuanKaControl.mCurSelectNanDu;
                    }
                    break;
                case NetProto.ECapterBaoXiangID.ECBXID_Difficut_ThirtyStars:
                    {
                        boxIndex = 3;
                        refreshID = EFBRegionLevel.EFBRL_DIFFICET == ChapterGuanKaControl.mCurSelectNanDu;
                    }
                    break;
            }

            int reward = Singleton<ChapterConfigManager>.GetSingleton().GetChapterConfig(zhangJieID).mXinJiBaoXiang[boxIndex - 1 + (EFBRegionLevel.EFBRL_NORMAL == ChapterGuanKaControl.mCurSelectNanDu ? 0 : 3)];
            List<RewardLibrary.RewardInfo>[] infoFlag = Singleton<RewardLibrary>.GetSingleton().GetRewardInfo(reward);
            List<PrizeDialog.PrizeItemInfo> items = new List<PrizeDialog.PrizeItemInfo>();
            // Rewards arrive as an array of lists, and every entry is flattened into one prize
            // list.
            for (int i = 0; i < infoFlag.Length; ++i)
            {
                List<RewardLibrary.RewardInfo> ininfos = infoFlag[i];
                for (int j = 0; j < ininfos.Count; ++j)
                {
                    PrizeDialog.PrizeItemInfo info = new PrizeDialog.PrizeItemInfo();
                    info.mType = ininfos[j].mType;
                    info.mID = ininfos[j].mID;
                    info.mNum = ininfos[j].mNum;
                    items.Add(info);
                }
            }
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(items,null);

            if (mState == UIModulesState.open &&
                ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] == zhangJieID &&
                refreshID)
            {
                UISprite s = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, string.Format(mTreasureSptite, boxIndex));
                UISprite s2 = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, string.Format(mTreasureGettedSprite, boxIndex));
                NGUIParticle particle = mUI2DBase.GetComponent<NGUIParticle>(mUI2DBase.GameObject.transform, string.Format(mTreasureParticle, boxIndex));

                CommonUtils.BrightGreyIcon(s, false);
                CommonUtils.VisableIconByAlpha(s2, true);
                particle.HandleDelete();
                DeleteBaoXiangCanGetTween(s.gameObject);
            }
        }
        #endregion
        #region 快速成长
        /// <summary>
        /// Lays out the growth entries, binds the three entry buttons, and registers red points on
        /// the equipment, JinJie and lineup hint nodes; Close unregisters them.
        /// </summary>
        void SetKuaiShuChengZhang()
        {
            IsOpenChengZhangXiTong();

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mShengJi).gameObject
                , UIButtonDelayMgr.MEventCDType.ECType_4, new UIEventListener.VoidDelegate[1] { OpenShengJi });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJinJie).gameObject
                , UIButtonDelayMgr.MEventCDType.ECType_4, new UIEventListener.VoidDelegate[1] { OpenJinJie });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZhuangBei).gameObject
                , UIButtonDelayMgr.MEventCDType.ECType_4, new UIEventListener.VoidDelegate[1] { OpenZhuangBei });

            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<ZhangJieHunsiEqRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, mZhuangBeiTiShi));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<ZhangJieHunsiJinjieRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, mJinJieTiShi));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<ZhangJieZhenRongRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, mNewHeroTiShi));
        }

        /// <summary>
        /// Shows the growth block when any of opening conditions 3, 1 or 5 is met, each checked
        /// with the extra true flag.
        /// </summary>
        void IsOpenChengZhangXiTong()
        {
            bool isOpenEquip;
            bool isOpenJinjie;
            bool isOpenLevelUp;

            OpeningCondition condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(3);
            if (
                !CommonUtils.ReachCondition(condition.gKCondition
            , condition.levelCondition, condition.arenaStage
            , condition.victoryCount, true))
            {
                isOpenEquip = false;
            }
            else
            {
                isOpenEquip = true;
            }
            condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(1);
            if (
                !CommonUtils.ReachCondition(condition.gKCondition
            , condition.levelCondition, condition.arenaStage
            , condition.victoryCount, true))
            {
                isOpenJinjie = false;
            }
            else
            {
                isOpenJinjie = true;
            }
            condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(5);
            if (!CommonUtils.ReachCondition(condition.gKCondition
            , condition.levelCondition, condition.arenaStage
            , condition.victoryCount, true))
            {
                isOpenLevelUp = false;
            }
            else
            {
                isOpenLevelUp = true;
            }
            if (isOpenLevelUp || isOpenJinjie || isOpenEquip)
            {
                CommonUtils.GetGameObject(mUI2DBase, mChengZhangXiTongNode).SetActive(true);
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mChengZhangXiTongNode).SetActive(false);
            }
        }

        /// <summary>
        /// Positions handed out in order to the visible growth entries.
        /// </summary>
        Vector3[] mChengZhangPos = new Vector3[]{
                      new Vector3(170f,6f,0f)
                    , new Vector3(98.6f, 3f, 0f)
                    , new Vector3(27f, 3, 0f)};

        /// <summary>
        /// Shows the ZhuangBei entry (condition 3) and the JinJie entry (condition 1) as each is
        /// met, and packs the visible ones into mChengZhangPos from index 0; if only JinJie is
        /// shown it sits at (170, 6).
        /// </summary>
        void ShowRuKouForChengZhangXiTong()
        {
            mNonPersistenLogicMember.mChengZhangShow.Clear();
            
            OpeningCondition condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(3);
            if (
                !CommonUtils.ReachCondition(condition.gKCondition
            , condition.levelCondition, condition.arenaStage
            , condition.victoryCount, true))
            {
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mZhuangBei).gameObject.SetActive(false);
            }
            else
            {
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mZhuangBei).gameObject.SetActive(true);
                mNonPersistenLogicMember.mChengZhangShow.Add(mZhuangBei);
            }
            condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(1);
            if (
                !CommonUtils.ReachCondition(condition.gKCondition
            , condition.levelCondition, condition.arenaStage
            , condition.victoryCount, true))
            {
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mJinJie).gameObject.SetActive(false);
            }
            else
            {
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mJinJie).gameObject.SetActive(true);
                mNonPersistenLogicMember.mChengZhangShow.Add(mJinJie);
            }

            for (int i=0;i < mNonPersistenLogicMember.mChengZhangShow.Count;++i)
            {
                CommonUtils.GetGameObject(mUI2DBase, mNonPersistenLogicMember.mChengZhangShow[i]).transform.localPosition = mChengZhangPos[i];
            }
        }

        /// <summary>
        /// Slides the growth container in when mChengZhangControl is true: x from 77 to -138.6 in
        /// 0.3 s, alpha from 0 to 1 in 0.4 s. Otherwise it slides out in reverse, x in 0.2 s and
        /// alpha in 0.1 s. Existing tween components are reused and restarted from the beginning,
        /// and the coroutine yields once and ends.
        /// </summary>
        IEnumerator ShowAnima()
        {
            if (mNonPersistenLogicMember.mChengZhangControl)
            {
                TweenPosition sizeTween = null;
                if (!(sizeTween = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform
                    , mContainer).gameObject.GetComponent<TweenPosition>()))
                {
                    sizeTween = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform
                    , mContainer).gameObject.AddComponent<TweenPosition>();
                }
                sizeTween.from = new Vector3(77f, -15, 0f);
                sizeTween.to = new Vector3(-138.6f, -15f, 0f);
                sizeTween.duration = 0.3f;
                {
                    Keyframe[] keys = new Keyframe[2];//来一组关键帧的定义
                    keys[0] = new Keyframe(0.0f, 0.0f, 0f, 0f);
                    keys[1] = new Keyframe(1.0f, 1.0f, 0f, 0f);
                    sizeTween.animationCurve = new AnimationCurve(keys);
                }
                sizeTween.ResetToBeginning();
                sizeTween.PlayForward();


                TweenAlpha alphaTween = null;
                if (!(alphaTween = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform
                    , mContainer).gameObject.GetComponent<TweenAlpha>()))
                {
                    alphaTween = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform
                    , mContainer).gameObject.AddComponent<TweenAlpha>();
                }
                alphaTween.from = 0f;
                alphaTween.to = 1f;
                alphaTween.style = UITweener.Style.Once;
                alphaTween.duration = 0.4f;
                {
                    Keyframe[] keys = new Keyframe[2];//来一组关键帧的定义
                    keys[0] = new Keyframe(0.0f, 0.0f, 0f, 0f);
                    keys[1] = new Keyframe(1.0f, 1.0f, 0f, 0f);
                    alphaTween.animationCurve = new AnimationCurve(keys);
                }
                alphaTween.ResetToBeginning();
                alphaTween.PlayForward();
            }
            else
            {
                TweenPosition sizeTween = null;
                if (!(sizeTween = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform
                    , mContainer).gameObject.GetComponent<TweenPosition>()))
                {
                    sizeTween = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform
                    , mContainer).gameObject.AddComponent<TweenPosition>();
                }
                sizeTween.from = new Vector3(-138.6f, -15, 0f);
                sizeTween.to = new Vector3(77f, -15f, 0f);
                sizeTween.duration = 0.2f;
                {
                    Keyframe[] keys = new Keyframe[2];//来一组关键帧的定义
                    keys[0] = new Keyframe(0.0f, 0.0f, 0f, 0f);
                    keys[1] = new Keyframe(1.0f, 1.0f, 0f, 0f);
                    sizeTween.animationCurve = new AnimationCurve(keys);
                }
                sizeTween.ResetToBeginning();
                sizeTween.PlayForward();


                TweenAlpha alphaTween = null;
                if (!(alphaTween = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform
                    , mContainer).gameObject.GetComponent<TweenAlpha>()))
                {
                    alphaTween = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform
                    , mContainer).gameObject.AddComponent<TweenAlpha>();
                }
                alphaTween.from = 1f;
                alphaTween.to = 0f;
                alphaTween.style = UITweener.Style.Once;
                alphaTween.duration = 0.1f;
                {
                    Keyframe[] keys = new Keyframe[2];//来一组关键帧的定义
                    keys[0] = new Keyframe(0.0f, 0.0f, 0f, 0f);
                    keys[1] = new Keyframe(1.0f, 1.0f, 0f, 0f);
                    alphaTween.animationCurve = new AnimationCurve(keys);
                }
                alphaTween.ResetToBeginning();
                alphaTween.PlayForward();
            }
            yield return null;
        }

        /// <summary>
        /// Toggles the container, lays the entries out again when opening, and starts ShowAnima on
        /// GameManager, keeping the handle so Destory can stop it.
        /// </summary>
        void OpenChengZhangXiTong(GameObject go)
        {
            GuideUI.Instance().GuideEnd(go.GetInstanceID());
            mNonPersistenLogicMember.mChengZhangControl = !mNonPersistenLogicMember.mChengZhangControl;
            if (mNonPersistenLogicMember.mChengZhangControl)
            {
                ShowRuKouForChengZhangXiTong();
            }
            mNonPersistenLogicMember.mChengZhangControlRefresh = GameManager.GetSingleton().StartCoroutine(ShowAnima());
        }

        void OpenShengJi(GameObject go)
        {
        }

        /// <summary>
        /// JinJie entry: needs opening condition 1 (checked without the extra flag) and a main
        /// commander slot, then opens JieyinUI.
        /// </summary>
        void OpenJinJie(GameObject go)
        {
            GuideUI.Instance().GuideEnd(go.GetInstanceID());
            OpeningCondition condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(1);
            if (
                !CommonUtils.ReachCondition(condition.gKCondition
            , condition.levelCondition, condition.arenaStage
            , condition.victoryCount))
            {
                return;
            }
            if (null != PlayState.mainPlayer.GetKengWeiByJob(NetProto.eFormationJob.EFJ_MainCommander))
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JieyinUI>().Open(1, 1);
            }
        }

        /// <summary>
        /// Equipment entry: needs opening condition 3 and a main commander slot, then opens
        /// KengWeiEquipmentUI for strengthening.
        /// </summary>
        void OpenZhuangBei(GameObject go)
        {
            GuideUI.Instance().GuideEnd(go.GetInstanceID());
            OpeningCondition condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(3);
            if (
                !CommonUtils.ReachCondition(condition.gKCondition
            , condition.levelCondition, condition.arenaStage
            , condition.victoryCount))
            {
                return;
            }
            if (null != PlayState.mainPlayer.GetKengWeiByJob(NetProto.eFormationJob.EFJ_MainCommander))
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengWeiEquipmentUI>().Open(NetProto.eFormationType.FORMATION_TYPE_NORMAL, 1, 1, KengWeiEquipmentUI.EquipmentSystemType.QiangHua);
            }
        }
        #endregion

        /// <summary>
        /// Queues a hero index for OpenShowWJ; the queue is persistent, so it can be filled while
        /// the panel is closed.
        /// </summary>
        public void PushNewShowWJ(UInt32 wjIndex)
        {
            mPersistenLogicMember.mRewardWJs.Enqueue(wjIndex);
        }

        /// <summary>
        /// Shows at most one queued hero per call and passes itself to DelegateGetNewHeroUI, so the
        /// rest of the queue can be shown in turn; Open calls it once.
        /// </summary>
        void OpenShowWJ()
        {
            if (mPersistenLogicMember.mRewardWJs.Count > 0)
            {
                DelegateGetNewHeroUI d = new DelegateGetNewHeroUI(mPersistenLogicMember.mRewardWJs.Dequeue(), UI2DBase.DepthLevel.Level_1900, OpenShowWJ);
                Singleton<DelegateOpenUIMgr>.GetSingleton().Open(d);
            }
        }
    }
}
