/*
 * Drives the ranking-arena screen. Open builds the 2D UI and binds its buttons. It fills any empty
 * attack and defence formations from a base or default line-up, pushes them to the server, then
 * requests rank-list and activity data. Results come back as events through one EventReceiver:
 * activity data re-runs refreshUI, and rank-list updates go through OpenCYLB to RefreshCYLB, which
 * drives a pool of at most ten row items under a UIWrapContent. Per-opening state lives in
 * NonPersistenLogicMember, created in Open and dropped in Close; Init and UnInit bracket the one
 * event that stays registered between openings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetProto;
using UnionDetailInfo = NetProto.MsgUnionDetailN;

namespace PridaTec
{
    #region 竞技场排名主界面
    /// <summary>
    /// UI module whose life runs Init, then any number of Open/Close pairs, then UnInit; mState
    /// gates every handler so nothing touches mUI2DBase unless the screen is open.
    /// </summary>
    class JJCPaiMingPVPUI : BaseUI
    {
        /// <summary>
        /// Static, so it outlives each opening; Open copies it onto the shop marker child, and
        /// ShangDian only hides that child for the current opening without changing this flag.
        /// </summary>
        public static bool jjcStoreRedPoint = false;
        /// <summary>
        /// Non-null only between Open and Close; Update, WrapCallBack1 and RefreshCYLB all
        /// dereference it, so they must not run outside that window.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;
        private EventReceiver mEventReceiver;

        /// <summary>
        /// Name passed to Create2DUI in Open; the path strings below are child paths resolved from
        /// the root of that created UI.
        /// </summary>
        private string mUIName = "JJCPaiMingPVP";
        private string mName = "Right/Name";
        private string mLevel = "Right/Level/Label";
        private string mIcon = "Right/TuBiao/Icon";
        private string mZhanLi = "Right/ZhanLi/Label";
        private string mJiFen = "Right/JiFen";
        private string mPaiMing = "Right/PaiMing";
        private string mMenPiao = "Right/MenPiao/Count";
        private string mMianFei = "Right/MenPiao/MianFei/Count";
        private string mAddMenPiao = "Right/MenPiao/Add";
        private string mZhanDou = "Right/ZhanDou";
        private string mShangDian = "Right/ShangDian";
        private string mShangDianRedPoint = "Right/ShangDian/TiShi";
        private string mZhenRong = "Right/ZhenRong";
        private string mZhanBao = "Right/ZhanBao";
        private string mJiangLi = "Right/JiangLi";
        private string mGuiZeShuoMing = "Right/ShuoMing";

        private string mSupportContentRoot = "Left/ScrollView/Wrap";
        private string mIsEmpty = "Left/IsEmpty";
        private string mShengYuTime = "Left/ShengYuTime";

        /// <summary>
        /// Prefab loaded in RefreshCYLB and instantiated once per pooled row.
        /// </summary>
        private string mListItem = "JJCPaiMingMoShi_Item";

        #region 非持久变量
        /// <summary>
        /// Holds everything built for one opening so Close can throw it away in one step and the
        /// next Open starts fresh.
        /// </summary>
        class NonPersistenLogicMember
        {
            public UIWrapContent Wrap = null;
            /// <summary>
            /// Pool of row items, capped at ten by RefreshCYLB; the item at index i has a
            /// GameObject named i + 1, which WrapCallBack1 parses back to find it.
            /// </summary>
            public List<UnionChengYuanItem11> mItems = new List<UnionChengYuanItem11>();
            public UnionDetailInfo UnionInfo = new UnionDetailInfo();
            public List<MsgSupport> mSupportList = new List<MsgSupport>();
            /// <summary>
            /// Replaced by RefreshCYLB and read by WrapCallBack1 whenever the wrap content recycles
            /// a row.
            /// </summary>
            public MsgRankList RankList = new MsgRankList();
            public System.Collections.Generic.List<MsgSupport> ZhiYuanList = new List<MsgSupport>();
            public System.Collections.Generic.Dictionary<UnityEngine.GameObject, int> ZhiYuanDic = new Dictionary<UnityEngine.GameObject, int>();
            public float control = 0;
            public bool JianSheIsRefresh = false;

            /// <summary>
            /// Destroys every pooled row before clearing the list, so no row objects are left
            /// behind when Close drops this holder.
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
        #endregion

        #region 持久变量

        class PersistenLogicMember
        {

        }

        #endregion

        #region "注册事件"
        /// <summary>
        /// Called from Open and undone in Close; these events only matter while the screen is
        /// shown.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            //消息
            mEventReceiver.RegisterEvent(EEventName.EN_RANKLIST_UPDATE);
            mEventReceiver.RegisterEvent(EEventName.EN_UI_BuZhen_Close);
        }

        private void UnRegistNonPersistenEvent()
        {
            //消息
            mEventReceiver.UnregisterEvent(EEventName.EN_RANKLIST_UPDATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_UI_BuZhen_Close);
        }

        /// <summary>
        /// Called once from Init, so EN_Battle_ActProto keeps arriving even while the screen is
        /// closed; OnEvent handles that case itself.
        /// </summary>
        private void RegistPersistenEvent()
        {
            //消息
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_ActProto);
        }

        private void UnRegistPersistenEvent()
        {
            //消息
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_ActProto);
        }
        #endregion

        #region "UIModules"
        /// <summary>
        /// The receiver must exist before RegistPersistenEvent uses it; the non-persistent holder
        /// is not made here but in Open.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        /// <summary>
        /// Drops the receiver after unregistering, so Init must run again before another Open can
        /// register events.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Does nothing unless open, so calling it twice is harmless.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                // Update is stopped before the holder is nulled, because Update reads
                // mNonPersistenLogicMember.mItems without a null check.
                UnRegistUpdate();
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                // Undoes the back-button registration made at the end of Open.
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                mState = UIModulesState.close;
                ClosePost();
            }
        }

        /// <summary>
        /// Always returns false, whichever branch runs.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();
            switch (eventName)
            {
                case EEventName.EN_Battle_ActProto:
                    {
                        MsgActProtos info = evt.GetParam("info") as MsgActProtos;
                        if (info != null && info.act_type == eActType.AT_OFFLINE_ARENA)
                        {
                            // ACT_DATA can arrive while the screen is closed, because this event
                            // is registered for the module's whole life; the state check stops
                            // refreshUI from touching a UI that no longer exists.
                            if (info.offline_arena.sub_proto == MsgOfflineArena.eSubProtoID.ACT_DATA)
                            {
                                if (mState != UIModulesState.open)
                                {
                                    return false;
                                }
                                refreshUI();
                            }

                            // WIN_PRIZE is forwarded to JJCPaiMingFanPaiUI whether or not this
                            // screen is open, but only when the prize list is present.
                            if (info.offline_arena.sub_proto == MsgOfflineArena.eSubProtoID.WIN_PRIZE && info.offline_arena.prizes != null)
                            {
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JJCPaiMingFanPaiUI>().refreshUI(info.offline_arena.prizes);
                            }
                        }
                    }
                    break;
                // Only registered while open; re-reads the defence-formation total into the
                // mZhanLi label after that formation screen closes.
                case EEventName.EN_UI_BuZhen_Close:
                    {
                        mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mZhanLi).text = CommonUtils.GetTotalBattleEfftByType(eFormationType.FORAMTION_TYPE_ARENA_OFFLINE_DEF).ToString();
                    }
                    break;
                case EEventName.EN_RANKLIST_UPDATE:
                    {
                        if (mState != UIModulesState.open)
                        {
                            return false;
                        }

                        // Only offline-arena rank lists are shown. A stored rank of -1 shows
                        // string 100524 in place of a number; the list itself is read back from
                        // rankListInfo rather than from the event.
                        if ((eRankType)evt.GetParam("type") == eRankType.RT_OFFLINE_ARENA)
                        {
                            if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mLiXianJJCRank == -1)
                            {
                                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mPaiMing).text = StrTable.getStr(100524, "Code.txt");
                            }
                            else
                            {
                                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mPaiMing).text = (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mLiXianJJCRank).ToString();
                            }
                            MsgRankList msg = PlayState.mainPlayer.mCompleteMember.rankListInfo.GetRankListInfo(eRankType.RT_OFFLINE_ARENA);
                            OpenCYLB(msg);
                        }
                    }
                    break;
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Runs each frame while registered. When exactly one row exists and it sits at (0, -96,
        /// 0), it is moved to the origin; any other count or position is left alone.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (mNonPersistenLogicMember.mItems.Count == 1 && mNonPersistenLogicMember.mItems[0].mRoot.transform.localPosition == new Vector3(0, -96f, 0))
            {
                mNonPersistenLogicMember.mItems[0].mRoot.transform.localPosition = new Vector3(0f, 0f, 0f);
            }
            return;
        }

        #endregion

        #region 逻辑

        /// <summary>
        /// Returns at once if already open. The holder and UI are built first, and mState is set to
        /// open before events are registered and refreshUI runs, so state checks in OnEvent and
        /// WrapCallBack1 pass from then on.
        /// </summary>
        public void Open()
        {
            if (mState == UIModulesState.open)
                return;
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            // Hides every other UI except this screen and the UnionChangJingUI module's UI.
            Singleton<UIManager>.GetSingleton().HideAll(new UI2DBase[] { mUI2DBase, Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionChangJingUI>().mUI2DBase });

            mState = UIModulesState.open;
            RegistNonPersistenEvent();
            mUI2DBase.Show();

            RegistUpdate();

            refreshUI();

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform,
                mAddMenPiao).gameObject, UIButtonDelayMgr.PressType.LeftMouse,
                new UIEventListener.VoidDelegate[] { AddMenPiao });

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform,
                mZhanDou).gameObject, UIButtonDelayMgr.PressType.LeftMouse,
                new UIEventListener.VoidDelegate[] { ZhanDou });

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform,
                mShangDian).gameObject, UIButtonDelayMgr.PressType.LeftMouse,
                new UIEventListener.VoidDelegate[] { ShangDian });

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform,
                mZhenRong).gameObject, UIButtonDelayMgr.PressType.LeftMouse,
                new UIEventListener.VoidDelegate[] { ZhenRong });

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform,
                mZhanBao).gameObject, UIButtonDelayMgr.PressType.LeftMouse,
                new UIEventListener.VoidDelegate[] { ZhanBao });

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform,
                mJiangLi).gameObject, UIButtonDelayMgr.PressType.LeftMouse,
                new UIEventListener.VoidDelegate[] { JiangLi });

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform,
                mGuiZeShuoMing).gameObject, UIButtonDelayMgr.PressType.LeftMouse, new UIEventListener.VoidDelegate[] { GuiZeShuoMing });

            // Puts a back action, string 100288 and four money types on TopUI; Close removes it
            // again.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(CloseOnClick, StrTable.getStr(100288, "Code.txt"), new List<PublicEnum.MoneyType>() { PublicEnum.MoneyType.MT_RedDiamond, PublicEnum.MoneyType.MT_BlueDiamond, PublicEnum.MoneyType.MT_JJCBi, PublicEnum.MoneyType.MT_JinBi });

            // Shows the shop marker from the static flag each time the screen opens.
            mUI2DBase.GameObject.transform.FindChild(mShangDianRedPoint).gameObject.SetActive(jjcStoreRedPoint);


            // When GetFirstWuJingIndex returns 0 for the defence formation, it is seeded. If
            // mBaseID is not negative, the first slot of the base formation that is non-zero and
            // passes WJInValid is copied into the same slot here, and the loop stops after one
            // copy. If the index is still 0 and defaults exist, slots 1 onward take mDefaultEm in
            // order, so slot 0 is untouched and the default count must stay below
            // mEmWuJiang.Length.
            BuZhenProperty buzhen = Singleton<BuZhenPropertyMgr>.GetSingleton().GetBuZhenProperty(eFormationType.FORAMTION_TYPE_ARENA_OFFLINE_DEF);
            if (PlayState.mainPlayer.GetFirstWuJingIndex(eFormationType.FORAMTION_TYPE_ARENA_OFFLINE_DEF) == 0)
            {
                if (buzhen.mBaseID >= 0)
                {
                    // The base formation is found by casting mBaseID to eFormationType and mapping
                    // it through GetFormationType; its index into EmBattles is rebuilt in each
                    // expression of this loop.
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.EmBattles[(int)
                        PlayState.mainPlayer.mCompleteMember.GetFormationType((eFormationType)buzhen.mBaseID)].mEmWuJiang.Length; i++)
                    {
                        if (PlayState.mainPlayer.mCompleteMember.EmBattles[(int)
                            PlayState.mainPlayer.mCompleteMember.GetFormationType((eFormationType)buzhen.mBaseID)].mEmWuJiang[i] != 0 && !buzhen.WJInValid(PlayState.mainPlayer.mCompleteMember.EmBattles[(int)
                            PlayState.mainPlayer.mCompleteMember.GetFormationType((eFormationType)buzhen.mBaseID)].mEmWuJiang[i]))
                        {
                            PlayState.mainPlayer.mCompleteMember.EmBattles[(int)eFormationType.FORAMTION_TYPE_ARENA_OFFLINE_DEF].mEmWuJiang[i] =
                                PlayState.mainPlayer.mCompleteMember.EmBattles[(int)
                                PlayState.mainPlayer.mCompleteMember.GetFormationType((eFormationType)buzhen.mBaseID)].mEmWuJiang[i];
                            break;
                        }
                    }
                }
                if (PlayState.mainPlayer.GetFirstWuJingIndex(eFormationType.FORAMTION_TYPE_ARENA_OFFLINE_DEF) == 0 && buzhen.mDefaultEm.Count > 0)
                {
                    for (int i = 0; i < buzhen.mDefaultEm.Count; i++)
                    {
                        PlayState.mainPlayer.mCompleteMember.EmBattles[(int)
                            eFormationType.FORAMTION_TYPE_ARENA_OFFLINE_DEF].mEmWuJiang[i + 1] = buzhen.mDefaultEm[i];
                    }
                }

                // Sent whenever the formation started at index 0, even if neither the base copy
                // nor the defaults changed anything.
                PlayState.mainPlayer.mCompleteMember.EmBattles[(int)eFormationType.FORAMTION_TYPE_ARENA_OFFLINE_DEF].UpdateToServer();
            }

            // Same seeding as the defence formation above, applied to the attack formation with
            // its own BuZhenProperty.
            BuZhenProperty buzhenAtk = Singleton<BuZhenPropertyMgr>.GetSingleton().GetBuZhenProperty(eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK);
            if (PlayState.mainPlayer.GetFirstWuJingIndex(eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK) == 0)
            {
                if (buzhenAtk.mBaseID >= 0)
                {
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.EmBattles[(int)
                        PlayState.mainPlayer.mCompleteMember.GetFormationType((eFormationType)buzhenAtk.mBaseID)].mEmWuJiang.Length; i++)
                    {
                        if (PlayState.mainPlayer.mCompleteMember.EmBattles[(int)
                            PlayState.mainPlayer.mCompleteMember.GetFormationType((eFormationType)buzhenAtk.mBaseID)].mEmWuJiang[i] != 0 && !buzhenAtk.WJInValid(PlayState.mainPlayer.mCompleteMember.EmBattles[(int)
                             PlayState.mainPlayer.mCompleteMember.GetFormationType((eFormationType)buzhenAtk.mBaseID)].mEmWuJiang[i]))
                        {
                            PlayState.mainPlayer.mCompleteMember.EmBattles[(int)eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK].mEmWuJiang[i] =
                                PlayState.mainPlayer.mCompleteMember.EmBattles[(int)
                                PlayState.mainPlayer.mCompleteMember.GetFormationType((eFormationType)buzhenAtk.mBaseID)].mEmWuJiang[i];
                            break;
                        }
                    }
                }

                if (PlayState.mainPlayer.GetFirstWuJingIndex(eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK) == 0 && buzhenAtk.mDefaultEm.Count > 0)
                {
                    for (int i = 0; i < buzhenAtk.mDefaultEm.Count; i++)
                    {
                        PlayState.mainPlayer.mCompleteMember.EmBattles[(int)
                            eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK].mEmWuJiang[i + 1] = buzhenAtk.mDefaultEm[i];
                    }
                }

                PlayState.mainPlayer.mCompleteMember.EmBattles[(int)eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK].UpdateToServer();
            }

            MsgRankList msg = PlayState.mainPlayer.mCompleteMember.rankListInfo.GetRankListInfo(eRankType.RT_OFFLINE_ARENA);
            // Two separate requests are sent, first RANK_LIST, then ACT_DATA; OnEvent refreshes
            // the labels when an EN_Battle_ActProto carrying ACT_DATA arrives.
            MsgActProtos req = new MsgActProtos();
            req.act_type = eActType.AT_OFFLINE_ARENA;
            req.offline_arena = new MsgOfflineArena();
            req.offline_arena.sub_proto = MsgOfflineArena.eSubProtoID.RANK_LIST;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgActProto, req, ENetSession.ENS_C2S);

            MsgActProtos req1 = new MsgActProtos();
            req1.act_type = eActType.AT_OFFLINE_ARENA;
            req1.offline_arena = new MsgOfflineArena();
            req1.offline_arena.sub_proto = MsgOfflineArena.eSubProtoID.ACT_DATA;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgActProto, req1, ENetSession.ENS_C2S);

            OpenPost();
        }

        /// <summary>
        /// Writes the player's name, level, defence total, score, head icon, rank, ticket goods
        /// count and free count into their labels, then the season countdown. Needs mUI2DBase, so
        /// OnEvent calls it only while open.
        /// </summary>
        public void refreshUI()
        {
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mName).text = PlayState.mainPlayer.Attribute.mName;
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mLevel).text = PlayState.mainPlayer.Attribute.mLevel.ToString();
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mZhanLi).text = CommonUtils.GetTotalBattleEfftByType(eFormationType.FORAMTION_TYPE_ARENA_OFFLINE_DEF).ToString();
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mJiFen).text = PlayState.mainPlayer.mCompleteMember.mArenaInfo.mLiXianJJCScore.ToString();
            PlayerHeadImg headImg = Player.GetHeadImg((uint)PlayState.mainPlayer.Attribute.mRes_id);
            CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mIcon), headImg.headImgAltas, headImg.headImg);
            // A stored rank of -1 shows string 100524 in place of a number; OnEvent repeats the
            // same rule on rank-list updates.
            if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mLiXianJJCRank == -1)
            {
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mPaiMing).text = StrTable.getStr(100524, "Code.txt");
            }
            else
            {
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mPaiMing).text = (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mLiXianJJCRank).ToString();
            }
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mMenPiao).text = CommonUtils.GetGoodsCount(Singleton<JJCPaiMingCfgMgr>.GetSingleton().MenPaiaoDaoJu).ToString();
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mMianFei).text = PlayState.mainPlayer.mCompleteMember.mArenaInfo.mLiXianJJCFree.ToString();

            // SaiJiTime is split on '_'. The first part minus one is compared with the weekday,
            // where DayOfWeek's Sunday value 0 is turned into 7 so days run 1 to 7; a first part
            // of 1 gives 0, which also becomes 7. The second part is an hour. Both parts must
            // parse as int, or int.Parse throws.
            string time = Singleton<JJCPaiMingCfgMgr>.GetSingleton().SaiJiTime;
            int resetMonth = int.Parse(time.Split('_')[0]) - 1;
            resetMonth = resetMonth == 0 ? 7 : resetMonth;
            int resetTime = int.Parse(time.Split('_')[1]);
            DateTime now = CommonUtils.TimeNow;
            int nowMonth = (int)now.DayOfWeek;
            nowMonth = nowMonth == 0 ? 7 : nowMonth;

            int nowTime = now.Hour;
            int nowFen = now.Minute;

            // Example with SaiJiTime "2_5": the target weekday is 1 and the hour 5. On weekday 3
            // the label shows 1 + 7 - 3 = 5 days; on weekday 1 at hour 2 it shows 3 hours. At hour
            // 4 the hour text is replaced by string 101421, and from hour 5 on it shows 7 days.
            if (nowMonth != resetMonth)
            {
                if (nowMonth < resetMonth)
                {
                    int day = resetMonth - nowMonth;
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mShengYuTime).text = string.Format(StrTable.getStr(101419, "Code.txt"), day);
                }

                if (nowMonth > resetMonth)
                {
                    int day = resetMonth + 7 - nowMonth;
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mShengYuTime).text = string.Format(StrTable.getStr(101419, "Code.txt"), day);
                }
            }
            else
            {
                if (nowTime < resetTime)
                {
                    int hour = resetTime - nowTime;
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mShengYuTime).text = string.Format(StrTable.getStr(101420, "Code.txt"), hour);
                }

                if (nowTime >= resetTime)
                {
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mShengYuTime).text = string.Format(StrTable.getStr(101419, "Code.txt"), 7);
                }

                // Checked after the hour branch, so for the last hour before the reset it
                // overwrites the hour text just written.
                if (nowTime + 1 == resetTime)
                {
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mShengYuTime).text = StrTable.getStr(101421, "Code.txt");
                }
            }
        }

        private void CloseOnClick(GameObject go)
        {
            Close();
        }

        public void OpenCYLB(MsgRankList info)
        {
            RefreshCYLB(info);
        }

        /// <summary>
        /// Wrap indices run from minIndex, which is one minus the list length, up to 0, so the
        /// negated realIndex is the rank entry's index; realIndex -12 on a 25-entry list shows
        /// items[12]. The row is found by parsing its GameObject name minus one, which relies on
        /// RefreshCYLB naming rows 1 to count.
        /// </summary>
        void WrapCallBack1(GameObject go, int wrapIndex, int realIndex)
        {
            if (mState != UIModulesState.open)
                return;

            if (-realIndex < mNonPersistenLogicMember.RankList.items.Count)
                mNonPersistenLogicMember.mItems[System.Convert.ToInt32(go.name) - 1].Refresh(mNonPersistenLogicMember.RankList.items[-realIndex]);
        }

        /// <summary>
        /// Stores the list for WrapCallBack1, sets the wrap range to cover every entry, and then
        /// resizes the pool to min(entries, 10). Rows past that count are destroyed from the end,
        /// missing rows are instantiated, named and parented, and every kept row is refreshed with
        /// the entry at its index. A list of 25 gives minIndex -24 and ten rows; an empty list
        /// gives zero rows.
        /// </summary>
        public void RefreshCYLB(MsgRankList info)
        {
            mNonPersistenLogicMember.RankList = info;
            Transform transContainer = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSupportContentRoot);
            UIWrapContent wrap = transContainer.gameObject.GetComponent<UIWrapContent>();
            wrap.minIndex = -info.items.Count + 1;
            wrap.maxIndex = 0;
            wrap.onInitializeItem = WrapCallBack1;

            GameObject source = ResourceControl.ResourceManager.LoadPrefabCareLocal(mListItem);
            int count = info.items.Count > 10 ? 10 : info.items.Count;

            // Trims from the end so the remaining rows keep the names 1 to count that
            // WrapCallBack1 parses.
            while (mNonPersistenLogicMember.mItems.Count > count)
            {
                mNonPersistenLogicMember.mItems[mNonPersistenLogicMember.mItems.Count - 1].Destory();
                mNonPersistenLogicMember.mItems.RemoveAt(mNonPersistenLogicMember.mItems.Count - 1);
            }

            for (int i = 0; i < count; i++)
            {
                UnionChengYuanItem11 cyItem = null;
                if (mNonPersistenLogicMember.mItems.Count <= i)
                {
                    GameObject go = GameObject.Instantiate(source) as GameObject;
                    go.name = (i + 1).ToString();
                    cyItem = new UnionChengYuanItem11(this, go);
                    CommonUtils.AddChild(transContainer.gameObject, go);
                    mNonPersistenLogicMember.mItems.Add(cyItem);
                }
                else
                {
                    cyItem = mNonPersistenLogicMember.mItems[i];
                }

                cyItem.Refresh(info.items[i]);
            }

            // Sorts now and schedules a second SortAlphabetically through Unity's Invoke with zero
            // delay, then resets the scroll view to its start.
            wrap.SortAlphabetically();
            wrap.Invoke("SortAlphabetically", 0);
            transContainer.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
        }

        public void AddMenPiao(GameObject obj)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JJCPaiMingGouMaiUI>().Open();
        }

        /// <summary>
        /// GuideEnd runs before the check. Battle is refused with the prompt string 101422 only
        /// when both the free count and the ticket goods count are at or below zero; either one
        /// being positive opens the opponent chooser.
        /// </summary>
        public void ZhanDou(GameObject obj)
        {
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mLiXianJJCFree <= 0 && CommonUtils.GetGoodsCount(Singleton<JJCPaiMingCfgMgr>.GetSingleton().MenPaiaoDaoJu) <= 0)
            {
                Event evt_ = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt_.AddParam("MSG", StrTable.getStr(101422, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(evt_);
            }
            else
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JJCPaiMingChoiceDuiShou>().Open();
            }
        }

        /// <summary>
        /// Opening condition 18 must pass ReachCondition; on failure the method returns with
        /// nothing changed. On success it hides the shop marker for this opening and opens the
        /// shop.
        /// </summary>
        public void ShangDian(GameObject obj)
        {
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            OpeningCondition oc = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(18);
            if(!CommonUtils.ReachCondition(oc.gKCondition, oc.levelCondition, oc.arenaStage, oc.victoryCount))
            {
                return;
            }
            mUI2DBase.GameObject.transform.FindChild(mShangDianRedPoint).gameObject.SetActive(false);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaShopUI>().Open();
        }

        /// <summary>
        /// Always opens the formation screen on the defence formation; EN_UI_BuZhen_Close then
        /// refreshes the mZhanLi label here.
        /// </summary>
        public void ZhenRong(GameObject obj)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuZhenUI>().Open(eFormationType.FORAMTION_TYPE_ARENA_OFFLINE_DEF);
        }

        /// <summary>
        /// Opens the report screen first, then fills it with the stored record and the argument 2.
        /// </summary>
        public void ZhanBao(GameObject obj)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleReport>().Open();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleReport>().Refresh(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mLiXianJJCRecord, 2);
        }

        public void JiangLi(GameObject obj)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JJCPaiMingJiangLiUI>().Open();
        }

        public void GuiZeShuoMing(GameObject obj)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BaoDianCommonUI>().Open("JJC", "PlayingInstrution");
        }
        #endregion
    }
    #endregion
}
