/*
 * Holds the local player's state on top of the shared Player unit: account figures, owned WuJiang,
 * goods, formations, KengWei, FuWen, energy and activity progress. UnPackData copies a full server
 * snapshot into Attribute and mCompleteMember, rebuilds the formation array and posts refresh
 * events. AttriUpdate, UnionAttriUpdate, WuJiangAttriUpdate and the goods and variable setters
 * then apply single changes and tag most events with "up" or "down". Attribute is a cast view of
 * mAttribute, so InitAttribute must run before any member that reads it. Many helpers read
 * PlayState.mainPlayer rather than this, so they act on whatever instance is registered there.
 */
using UnityEngine;
using System;
using NetProto;
using ProtoBuf;
using System.Collections.Generic;

namespace PridaTec
{
    [Serializable]
    public class MainPlayer : Player
    {
        public static int magic_num;

        #region OriginVar
        /// <summary>
        /// Scratch hit result shared by both downward raycasts in Update; only its point is read,
        /// and only right after a successful cast.
        /// </summary>
        RaycastHit mHit;
        /// <summary>
        /// Position of the last ground snap. Update probes the ground only when the current
        /// position differs from it, so a unit standing still costs no raycasts.
        /// </summary>
        Vector3 mLastPos = Vector3.zero;
        public SceneHeadInfo mSceneHeadInfo;
        public MainPlayerCompleteMember mCompleteMember = new MainPlayerCompleteMember();
        public int mWaitWuJiangJinJieUserID = -1;
        /// <summary>
        /// Variable writes queued by SetPlayerVarisDelay and flushed by UpLoadPlayerVarisDelay.
        /// Keyed by name, so a later queued value replaces an earlier one and only the last value
        /// is sent.
        /// </summary>
        Dictionary<string, string> mPlayerVarisDelays = new Dictionary<string, string>();
        /// <summary>
        /// Counts swaps made in the current battle. ChangeWJEnergyConsume uses it to raise the
        /// cost, and ClearBattleData resets it.
        /// </summary>
        public int mUseChangeWJCount = 0;
        /// <summary>
        /// Counts blinks in the current battle. BlinkEnergyConsume uses it to raise the cost, and
        /// ClearBattleData resets it.
        /// </summary>
        public int mUseBlinkCount = 0;

        /// <summary>
        /// Regeneration rate per unscaled second, set through UpdateEnergyIncRatio and applied by
        /// UpdateEnergy.
        /// </summary>
        public float mEnergyIncRatio;
        public float mOrigEnergyIncRatio;
        public Dictionary<BuffElement, float> mBuffAddEnergyRatio = new Dictionary<BuffElement, float>();

        /// <summary>
        /// Uses an "as" cast, so it yields null whenever mAttribute holds some other UnitAttribute,
        /// for example after ChangeAttribute. Nearly every member here dereferences it without a
        /// check and would then throw NullReferenceException.
        /// </summary>
        public MainPlayerAttribute Attribute { get { return mAttribute as MainPlayerAttribute; } }
        #endregion Varialbles

        #region Method
        /// <summary>
        /// Passes false as the last base argument, hides the head bar and starts the unit inactive.
        /// The three events registered here are the same three that Destory unregisters, so the two
        /// lists must be changed together.
        /// </summary>
        public MainPlayer(int id, FxDynamicModel model, uint resId)
            :base(id, model, resId,false)
        {
            _headHp.SetHeadBarPanelFakeActive(false);
            mTeam = UNIT_TEAM.MAINPLAYER_TEAM;
            IsDelete = true;
            eventReceiver.RegisterEvent(EEventName.EN_UI_SHOW);
            eventReceiver.RegisterEvent(EEventName.EN_MONSTER_DIED);
            eventReceiver.RegisterEvent(EEventName.EN_SET_PLAYER_ENERGY);
            SetActive(false);
            // Puts the PVP sync component in send mode. Update only ticks it in the main city.
            SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_SEND);
        }

        /// <summary>
        /// Left empty on purpose for this subclass; attribute setup happens in InitAttribute.
        /// </summary>
        public override void Init()
        {
        }

        /// <summary>
        /// Drops the head-info reference and unbinds from the pool, then unregisters the events
        /// from the constructor. Base teardown runs last, so the subclass cleanup finishes while
        /// the base object is still intact.
        /// </summary>
        public override void Destory()
        {
            mSceneHeadInfo = null;
            Singleton<SceneHeadInfoPoolManager>.GetSingleton().UnBind(this);
            eventReceiver.UnregisterEvent(EEventName.EN_UI_SHOW);
            eventReceiver.UnregisterEvent(EEventName.EN_MONSTER_DIED);
            eventReceiver.UnregisterEvent(EEventName.EN_SET_PLAYER_ENERGY);
            base.Destory();
        }
              

        /// <summary>
        /// Swaps the attribute object without recalculating anything. Pass a MainPlayerAttribute,
        /// or the Attribute property turns null for every later caller.
        /// </summary>
        public void ChangeAttribute(UnitAttribute attribute)
        {
            mAttribute = attribute;
        }

        /// <summary>
        /// Creates a fresh MainPlayerAttribute and runs the base calculation with all three flags
        /// set. This must run before UnPackData or anything else that touches Attribute.
        /// </summary>
        public override void InitAttribute()
        {
            mAttribute = new MainPlayerAttribute();
            CalculateAttr(true, true, true);
        }

        /// <summary>
        /// Overrides the unit's GetType, which returns a UnitType and not a System.Type. Callers on
        /// a MainPlayer reference get UT_MainPlayer.
        /// </summary>
        public override UnitType GetType()
        {
            return UnitType.UT_MainPlayer;
        }

        public override void Update(float fDeltaTime)
        {
            // Cleared at the start of every frame. AttriUpdate sets it on a level change, so it is
            // true only between a network level update and the next Update call.
            mCompleteMember.bHadLevelUpdateOnNetworkFrame = false;
            // The second-day login countdown runs before the active check, so it keeps ticking
            // while the unit is hidden. Once the reward is drawn or the timer reaches zero, this
            // block is skipped.
            if (!Attribute.mIsDrawSecondDayLoginPrized && Attribute.mLeftTimeToSecondLoginDay > 0.0f)
            {
                Attribute.mLeftTimeToSecondLoginDay -= fDeltaTime;
                // Fires once, on the frame the timer crosses zero. For example, 0.5 left minus a
                // 0.7 delta gives -0.2, which is clamped to 0 and the UI is told the reward can be
                // taken. The next frame fails the "> 0" test.
                if (Attribute.mLeftTimeToSecondLoginDay < 0.0f)
                {
                    Attribute.mLeftTimeToSecondLoginDay = 0.0f;
                    Singleton<UIModulesManager>.GetSingleton().DaTingMainUISystem.SecondLoginDayRewardCanGetAble(true);
                }
            }

            // Everything below, including base updates, ground snapping and PVP sync, is skipped
            // while the unit is inactive.
            if (mActive == false)
                return;
            base.Update(fDeltaTime);

            // Ground snap. The check runs only outside scene loading, only after the unit has
            // moved since the last snap, and only when a short ray (10 units down from position
            // plus touchV0) misses the GroundColl layer, meaning the unit is not standing on
            // ground.
            if (GameManager.GetSingleton().IsInLoadingUnityScene == false && mLastPos != GetPosition() && !Physics.Raycast(GetPosition()+ touchV0, Vector3.down, out mHit, 10.0f, LayerMask.GetMask("GroundColl")))
            {
                // The fallback ray starts at position plus touchV1 and reaches 3000 units down. On
                // a hit, the unit is placed 0.2 above the hit point and that spot becomes
                // mLastPos, so the next frame skips the probe until the unit moves again.
                if (Physics.Raycast(GetPosition()+ touchV1, Vector3.down, out mHit, 3000.0f, LayerMask.GetMask("GroundColl")))
                {
                    mLastPos = GetPosition(); 
                    mLastPos.y = mHit.point.y + 0.2f;
                    SetPosition(mLastPos);
                }
                else
                {
                    // mLastPos is not updated on a miss, so the probe and this error repeat every
                    // frame while the position still differs.
                    Debug.LogError("Touch floor failed!!!");
                }
            }
            // PVP position sync is driven only in the main city, only while no region change is in
            // progress, and only when the component exists and the unit is active.
            if (!isInChangeRegion && realPVPsyncComponent != null && GetActive() && PublicEnum.ERegionType.ERT_MainCity == Region.getRegionType(PlayState.regionResId))
                realPVPsyncComponent.Update(fDeltaTime);
        }

        //获取武将配置信息
        public WuJiangInfo GetWuJiangDataByIndex(int index, int playerId = 0)
        {
            // A playerId of 0 or the player's own guid searches the local list first. When that
            // finds nothing, control falls through to the match-player search below with the same
            // playerId, so 0 is then matched against TargetGuid 0.
            if (playerId == 0 || playerId == Attribute.mGuid)
            {
                for (int i = 0; i < mCompleteMember.WuJiangData.Count; ++i)
                {
                    if (index == mCompleteMember.WuJiangData[i].Index)
                    {
                        return mCompleteMember.WuJiangData[i];
                    }
                }
            }

            // For other players, the data is looked up through the MatchPlayer whose TargetGuid
            // equals playerId. The result is null when there is no such player or that player
            // lacks the index.
            MatchPlayer xx = Singleton<MatchPlayerManager>.GetSingleton().mPlayers.Find((MatchPlayer xxx) =>
            {
                return xxx.TargetGuid == playerId;
            });
            if (xx != null)
            {
                WuJiangInfo yy = xx.GetWuJiangDataByIndex(index);
                if (yy != null)
                {
                    return yy;
                }
            }

            return null;
        }
        //根据id获取武将配置信息
        public WuJiangInfo GetWuJiangDataByID(int ID)
        {
            // A linear scan of the local list only, matching the argument against each entry's
            // Index. Unlike GetWuJiangDataByIndex, it never looks at match players. Returns null
            // when nothing matches.
            for (int i = 0; i < mCompleteMember.WuJiangData.Count; ++i)
            {
                if (ID == mCompleteMember.WuJiangData[i].Index)
                {
                    return mCompleteMember.WuJiangData[i];
                }
            }

            return null;
        }

        public WuJiang CreateWuJiangByIndex(int index, Vector3 pos, Quaternion rotation, eFormationJob kengwei = eFormationJob.EFJ_NONE)
        {
            // Looks only in the player's own list, since playerId defaults to 0, and gives up with
            // null when the index is not owned.
            WuJiangInfo info = this.GetWuJiangDataByIndex(index);
            if (info == null)
                return null;
            // Spawns through UnitManager with a newly allocated WuJiang id, the info's Index as
            // resource id and this player's guid as owner, placing it in the given KengWei job. A
            // null unit passes through the cast as null.
            Unit unit = Singleton<UnitManager>.GetSingleton().CreateUnit(UnitManager.CreateAWuJiangID(), UnitType.UT_WuJiang, (uint)info.Index, pos, rotation, this.Attribute.mGuid, kengwei, false, 1, true, Attribute.mParentServerid);
            return (WuJiang)unit;
        }

        public void InitDefaultData()
        {
            // Fills in a fixed local profile: a name from the string table, guid 1000000 and level
            // 10.
            Attribute.mName = StrTable.getStr(100029);
            Attribute.mGuid = 1000000;
            Attribute.mLevel = 10;

            eFormationType[] emValues = (eFormationType[])Enum.GetValues(typeof(eFormationType));

            // Only one formation is created, at index 0. Until UnPackData rebuilds the array, any
            // GetEmBattle call whose type is not at index 0 throws IndexOutOfRangeException.
            mCompleteMember.EmBattles = new EmBattleInfo[1];
            mCompleteMember.EmBattles[0] = new EmBattleInfo(eFormationType.FORMATION_TYPE_NORMAL);
            mCompleteMember.EmBattles[0].mTeamID = 0;

            // Creates five WuJiangInfo with ids 1 to 5, each at 6 stars. WuJiang i+1 goes into job
            // slot i+1 of formation 0, so jobs 1 to 5 are filled.
            mCompleteMember.WuJiangData.Clear();
            for (int i = 0; i < 5; ++i)
            {
                WuJiangInfo info = new WuJiangInfo((uint)(i + 1));
                info.Stars = 6;
                mCompleteMember.WuJiangData.Add(info);
                mCompleteMember.EmBattles[0].Refresh((eFormationJob)(i + 1), info.Index, info.mFighterGuid);
            }

            // The dictionary is cleared first so that a repeated call does not hit Add's
            // duplicate-key exception. Each job 1 to 5 gets a KengWeiInfo built with the value 10,
            // linked back to its owning KengWei before IniAttribute runs.
            mCompleteMember.KengWeiData.Clear();
            for (int i = 0; i <5; i++)
            {
                KengWei Kengweiinfo = new KengWei();
                Kengweiinfo.mKengWeiInfo = new KengWeiInfo((eFormationJob)(i + 1), 10);
                Kengweiinfo.mKengWeiInfo.mKengWei = Kengweiinfo;
                Kengweiinfo.IniAttribute();
                mCompleteMember.KengWeiData.Add(Kengweiinfo.mKengWeiInfo.mJob, Kengweiinfo);
            }
        }
        public void AddUseChangeWJCount()
        {
            // The event lets UI re-read ChangeWJEnergyConsume, which depends on this counter.
            mUseChangeWJCount++;
            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.En_ChangeWJ_Energy_Change));
        }

        public int ChangeWJEnergyConsume(WuJiang up, WuJiang down)
        {
            float fRes = 0;
            // The battle mode comes from the current PlayState. When the current state is not a
            // PlayState, ps is null and the cost falls to the else branch without the dead-unit
            // shortcut.
            PlayState ps = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
            // PVE with Region.UseYaoGan on uses a flat cost from FightCfg. Swapping out a dead
            // unit costs nothing and returns at once, so no buff modifiers are applied.
            if (ps != null && ps.BattleController.GetType() == BattleType.BTTYPE_PVE && Region.UseYaoGan)
            {
                if (down == null || (down != null && down.IsInDead==false))
                {
                    fRes = Singleton<FightCfg>.GetSingleton().ChangeConsume_JuJing;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                if (ps != null)
                {
                    // In PVE without UseYaoGan, or in any of the four arena-style battle types,
                    // swapping out a dead unit is free unless Attribute.mIsUseEnergyDeadWJ is set.
                    bool conditionIsPVE = ps.BattleController.GetType() == BattleType.BTTYPE_PVE && !Region.UseYaoGan;
                    bool conditionIsPVPst = ps.BattleController.GetType() == BattleType.BTTYPE_ARENA || ps.BattleController.GetType() == BattleType.BTTYPE_ARENA_L ||
                    ps.BattleController.GetType() == BattleType.BTTYPE_REALTIMEPVPQIECUO || ps.BattleController.GetType() == BattleType.BTTYPE_ARENA_O;
                    if ((conditionIsPVE || conditionIsPVPst) &&
                        (down != null && down.IsInDead==true && Attribute.mIsUseEnergyDeadWJ==false))
                    {
                        return 0;
                    }
                }

                // Base cost grows with the swap count and is capped at ChangeConsumeMax, the same
                // pattern as BlinkEnergyConsume below.
                fRes = Mathf.Min(Singleton<FightCfg>.GetSingleton().ChangePionerrConsume + mUseChangeWJCount / Singleton<FightCfg>.GetSingleton().ChangeConsumeGrow, Singleton<FightCfg>.GetSingleton().ChangeConsumeMax);
            }

            // Buff modifiers from both units are added on top of the base and may be negative.
            if (up != null)
                fRes += up.Attribute.BuffsModifyChangeWJUpUseEnergyValue;
            if (down != null)
                fRes += down.Attribute.BuffsModifyChangeWJDownUseEnergyValue;

            // A total below zero is clamped to 0. Otherwise it is rounded up, so a base of 3 with
            // a -0.5 modifier costs 3, from ceil(2.5).
            if (fRes < 0)
                return 0;

            return (int)Math.Ceiling(fRes);
        }

        public void AddBlinkCount()
        {
            // Posts an event so UI can re-read BlinkEnergyConsume after the counter rises.
            mUseBlinkCount++;
            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.En_Blink_Energy_Change));
        }

        public int BlinkEnergyConsume
        {
            get
            {
                // Integer arithmetic, since the int result needs no cast. With base 2, grow 3 and
                // max 5: after 7 blinks the cost is 2 + 7/3 = 4, after 9 it is 5, and after 12 it
                // stays at 5. A zero mBlinkConsumeGrow would throw DivideByZeroException.
                return Mathf.Min(Singleton<FightCfg>.GetSingleton().mBlinkConsume + mUseBlinkCount / Singleton<FightCfg>.GetSingleton().mBlinkConsumeGrow, Singleton<FightCfg>.GetSingleton().mBlinkConsumeMax);
            }
        }

        public void ClearBattleData()
        {
            // Resets both per-battle counters so the swap and blink costs fall back to their base
            // values. No change event is posted here.
            mUseChangeWJCount = 0;
            mUseBlinkCount = 0;
        }

        //解包
        public void UnPackData(CMsgDetailPlayerInfo playerData)
        {
            // The rest of this method overwrites the local state from the server snapshot. Most
            // lists and maps are cleared before they are refilled, so stale entries do not survive
            // a re-login.
            Attribute.GetJinBiTodayInOutDoor = playerData.GetJinBiTodayInOutDoor;
            // ParseExact with this fixed pattern throws FormatException on any other text, which
            // stops the unpack partway. The same holds for the account creation time below.
            Attribute.mSeverCreateTime = DateTime.ParseExact(playerData.openservertime, "yyyy-MM-dd HH:mm:ss", null); 
            // Owned head frames are replaced in full, and the current frame id is taken straight
            // from the server.
            mCompleteMember.mHeadFrame.mHadHeadFram.Clear();
            for (int i = 0; i < playerData.touxiangkuangid.Count; ++i)
            {
                mCompleteMember.mHeadFrame.mHadHeadFram.Add(playerData.touxiangkuangid[i]);
            }

            mCompleteMember.mHeadFrame.mCurHeadFramID = playerData.curtouxiangkuangid;
            mCompleteMember.CurGetVipGift = playerData.VipGiftEveryDay;
            // Static UI state from earlier summons and new-hero displays is reset on every full
            // unpack.
            CallCardMovieUI.CallCardTimes = 0;
            GetNewHeroUI.AllGetHeroID.Clear();

            Attribute.actversion = playerData.actversion;
            Attribute.mCurExp = playerData.cur_exp;
            Attribute.mCardTempleLockTime = playerData.RDSysOpenTime;
            Attribute.mGuid = playerData.guid;
            Attribute.mAccount = playerData.account;
            Attribute.mLevel = (uint)playerData.level;
            // Seeded only while still 0, so only the first unpack sets it. Later changes come from
            // the EAT_LEVEL branch of AttriUpdate.
            if (NewDaTingMainUISystem.mLevelBefore == 0)
                NewDaTingMainUISystem.mLevelBefore = Attribute.mLevel;
            Attribute.mCurTiLi = playerData.curtili;
            Attribute.mCurRMB = playerData.curRMB;
            Attribute.mCurRealRMB = playerData.curRealRMB;
            Attribute.mCurJinBi = playerData.jinbi;
            Attribute.mCurWanNengSuiPian = playerData.wannengsuipian;
            Attribute.mCurYingPo = playerData.YingPo;
            Attribute.mCurBuyZuanShi = playerData.zuanShi_charged;
            Attribute.mCurBuyRMB = playerData.rmb_chongZhi;
            // Membership is derived from the name and not sent as a flag: a name that is not ""
            // counts as being in a union.
            Attribute.mHaveUnion = playerData.UnionName != "";
            Attribute.UnionName = playerData.UnionName;
            Attribute.mUnionID = playerData.UnionGuid;
            Attribute.mEUnionJob = (EUnionJob)playerData.UnionJob;
            Attribute.LastMainFBNormal = playerData.lastmainFBnormal;
            Attribute.LastMainFBDifficult = playerData.lastmainFBdifficult;

            Attribute.mIsUseEnergyDeadWJ = playerData.chang_dead_wj_cost;
            Attribute.IsOpenFaceBookShareAct = playerData.facebook_open;

            Attribute.mBuyJinBiToday = playerData.buyJinBiToday;
            Attribute.mBuyTiLiToday = playerData.buyTiLiToday;

            Attribute.mLeftTimeToSecondLoginDay = playerData.leftTimeToSecondLoginDay;
            Attribute.mIsDrawSecondDayLoginPrized = playerData.isDrawSecondDayLoginPrized;

            Attribute.curDayChongZhiRmb = playerData.curDayChongZhiRmb;
            Attribute.curDayCostZuanShi = playerData.curDayCostZuanShi;
            Attribute.mVIPHavedRewardGoods = playerData.vipAwardGetInfo;
            Attribute.mHasGet1stChongZhiAward = playerData.HasAward1stChongZhi;
            Attribute.mAccountCreateTime = DateTime.ParseExact(playerData.account_create_time, "yyyy-MM-dd HH:mm:ss", null);

            Attribute.mTeQuanCardEnabled = playerData.teQuanCardEnabled;
            Attribute.mPMHUnitNum = playerData.sell_slot;
            Attribute.mFBChapterPassBaoXiangState.Clear();
            for (int i = 0; i < playerData.ChapterBaoXiangState.Count; ++i)
            {
                // Uses the indexer, so a repeated ChapterID keeps the last state sent.
                Attribute.mFBChapterPassBaoXiangState[playerData.ChapterBaoXiangState[i].ChapterID] = playerData.ChapterBaoXiangState[i].BaoXiangState;
            }
            Attribute.mMoLiJinCui = playerData.mo_li_jin_cui;
            mCompleteMember.drawRewardinfo.DrawnZuanShiOnceCnt = playerData.DrawnZuanShiOnceCnt;
            mCompleteMember.drawRewardinfo.ZSFirstDraw = playerData.zsfirstdraw;
            Attribute.mRDBeforeVipQiYuanID.Clear();
            for (int i = 0; i < playerData.qiyuanrdgetcardid.Count; ++i)
            {
                Attribute.mRDBeforeVipQiYuanID.Add(playerData.qiyuanrdgetcardid[i]);
            }
            Attribute.mFriendData = playerData.friend_data;
            Attribute.mBlackList = playerData.friend_data.black_list;
            Attribute.mMsgStarList = playerData.inborns;
            Attribute.mShopsOfType = playerData.shop;
            Attribute.mTodayXiLianTime = playerData.inborn_xilian_times_today;            
            Attribute.mUnionTaskRedPoint = playerData.uniontask;
            Attribute.mUnionTaskList = playerData.union_task;

            // Reads PlayState.mainPlayer and not this. The shop list assigned just above is only
            // seen here when this instance is the registered main player. Shop types other than
            // these four are ignored, and a repeated type keeps the last entry.
            for (int i = 0; i < PlayState.mainPlayer.Attribute.mShopsOfType.shop.Count; i++)
            {
                if (PlayState.mainPlayer.Attribute.mShopsOfType.shop[i].shopType == EShopType.EST_PLAYER)
                {
                    Attribute.mShopInfos = PlayState.mainPlayer.Attribute.mShopsOfType.shop[i];
                }
                else if (PlayState.mainPlayer.Attribute.mShopsOfType.shop[i].shopType == EShopType.EST_ARENA)
                {
                    Attribute.mArenaShopInfos = PlayState.mainPlayer.Attribute.mShopsOfType.shop[i];
                }
                else if (PlayState.mainPlayer.Attribute.mShopsOfType.shop[i].shopType == EShopType.EST_UNION)
                {
                    Attribute.mUnionShopInfos = PlayState.mainPlayer.Attribute.mShopsOfType.shop[i];
                }
                else if (PlayState.mainPlayer.Attribute.mShopsOfType.shop[i].shopType == EShopType.EST_BATTLE)
                {
                    Attribute.mBattlefieldShopInfos = PlayState.mainPlayer.Attribute.mShopsOfType.shop[i];
                }

            }
            // The next-login reward is marked taken from the same server flag that drives the
            // countdown check in Update.
            mCompleteMember.mNextLoginReward.IsGet = playerData.isDrawSecondDayLoginPrized;
            mCompleteMember.mNextLoginReward.DrawSecondDayLoginEnable = playerData.DrawSecondDayLoginEnable;
            Attribute.mVIPHadBuyGoods.Clear();
            for (int i = 0; i < playerData.vipgift.Count; ++i)
            {
                Attribute.mVIPHadBuyGoods.Add(playerData.vipgift[i]);
            }

            Attribute.GetHuoYuePrize = playerData.GetHuoYuePrize;

            //武将信息
            mCompleteMember.WuJiangData.Clear();
            // WuJiangData is rebuilt and sorted by Index in ascending order. The lookups above
            // still scan linearly and do not rely on the order.
            for (int i = 0; i < playerData.vWuJiangs.Count; ++i)
            {
                WuJiangInfo info = new WuJiangInfo(playerData.vWuJiangs[i]);
                mCompleteMember.WuJiangData.Add(info);
            }
            mCompleteMember.WuJiangData.Sort((WuJiangInfo a, WuJiangInfo b) =>
                { return a.Index.CompareTo(b.Index); });

            //道具信息
            Attribute.mGoodsList.Clear();
            // Entries with a count of 0 or less are dropped. Keys are goods names, and
            // Dictionary.Add throws if the server sends one name twice.
            foreach (var value in playerData.mGoods)
            {
                if (value.count <= 0)
                    continue;
                Attribute.mGoodsList.Add(value.oriName, new MainPlayerGoodsInfo(value.oriName, value.count));
            }

            //限时道具表
            Singleton<ActGoodsPropertyCfgMgr>.GetSingleton().Refresh(playerData.ActGoods);
            // Both Refresh overloads are fed, first with the timed goods and then with their
            // version.
            Singleton<ActGoodsPropertyCfgMgr>.GetSingleton().Refresh(playerData.actgoodsversion);
            Attribute.mTeQuanKa = playerData.TeQuanKa;
            Attribute.isBuyRealRMBShopGoods = playerData.isBuyRealRMBShopGoods;
            Attribute.ZengSongTeQuanKaCount = playerData.ZengSongTeQuanKaCount;
            //副本信息
            Attribute.mFBStarList.Clear();
            // Keyed by the combined stage-and-difficulty id, with the remaining plays and today's
            // purchases copied in. A duplicate id makes Add throw.
            foreach (var value in playerData.FBStar)
            {
                Attribute.mFBStarList.Add(value.res_id_and_level, new FBStarInfo(value.res_id_and_level, value.star) { mFBPlayTimeLeft = value.FBPlayTime, mBuyFBPlayTime = value.curDayBuyTime });
            }

            //章节星级宝箱
            Attribute.mFBCapterStarBaoXiangPrizeStatus.Clear();
            // Two parallel lists are read at the same position. The status list must be at least
            // as long as the chapter id list, or indexing throws ArgumentOutOfRangeException.
            for (int i = 0; i < playerData.FBCapterBaoXiangPrizeCapterID.Count; ++i)
            {
                Attribute.mFBCapterStarBaoXiangPrizeStatus.Add(playerData.FBCapterBaoXiangPrizeCapterID[i], playerData.FBCapterBaoXiangPrizeStatus[i]);
            }

            //特色玩法信息
            Attribute.mVaris.Clear();
            // mVaris is rebuilt here. The "UCV" write further down must come after this clear, or
            // it would be wiped.
            foreach (var value in playerData.Varis)
            {
                Attribute.mVaris.Add(value.VariName, value.VariValue);
            }

            //公会比

            Attribute.mGongHuiBi = playerData.union_bi;
            //每日活动
            Attribute.DailyActScore = playerData.DailyActScore;
            // Daily activity figures are copied over, and the shop and prize lists below are
            // cleared before they are refilled.
            Attribute.DailyActTicket = playerData.DailyActTicket;
            Attribute.BuyDailyaActTicketCount = playerData.BuyDailyaActTicketCount;
            Attribute.EnterDailyActCount = playerData.EnterDailyActCount;
            Attribute.CurDailyActType = (DailyActivityType)playerData.CurDailyActType;
            Attribute.MostScore = playerData.MostScore;
            Attribute.newShopGoods.Clear();
            foreach (var value in playerData.newShopGoods)
            {
                Attribute.newShopGoods.Add(value);
            }
            Attribute.oldShopGoods.Clear();
            foreach (var value in playerData.oldShopGoods)
            {
                Attribute.oldShopGoods.Add(value);
            }
            Attribute.DailyActPrzieState.Clear();
            foreach (MsgDailyActPrzieState item in playerData.DailyActPrzieState)
            {
                Attribute.DailyActPrzieState.Add(item);
            }
            Attribute.LastDailyPlayTime = playerData.LastDailyPlayTime;
            Attribute.CurDailyActLevel.Clear();
            foreach (int value in playerData.CurDailyActLevel)
            {
                Attribute.CurDailyActLevel.Add(value);
            }
            // Each activity string is parsed by its Refresh helper, which clears its target map
            // first. The same helpers serve the incremental updates in AttriUpdate.
            RefreshTimePayActiveAward(playerData.timePayActiveAward);
            RefreshTimePayActiveWithMoney(playerData.timePayActiveWithMoney);
            RefreshTimeDayPayActiveAward(playerData.timeDayPayActiveAward);
            RefreshTimeDayPayActiveWithDay(playerData.timeDayPayActiveWithDay);
            RefreshTimeWujiangActivityWithNum(playerData.timeWujiangActivityWithNum);
            RefreshTimeWujiangActivityAward(playerData.timeWujiangActivityAward);
            RefreshVIPAward(playerData.timeVipActivityAward);
            RefreshTimeOptionalChargeActivityCouldAwardNum(playerData.timeOptionalChargeActivityCouldAwardNum);
            RefreshTimeOptionalChargeActivityHaveAwardNum(playerData.timeOptionalChargeActivityHaveAwardNum);
            RefreshTimeLimitBuyActivityWithNum(playerData.timeLimitBuyActivityWithNum);
            RefreshTimeLimitBuyActivityAward(playerData.timeLimitBuyActivityAward);
            RefreshTimeConsumeActiveAward(playerData.timeConsumeActiveAward);
            RefreshTimeConsumeActiveWithZuanShi(playerData.timeConsumeActiveWithZuanShi);
            Attribute.mDailytask = playerData.dailytask;
            Attribute.mOncetask = playerData.oncetask;
            Attribute.mNewMail = playerData.mailsys;
            Attribute.EnableLiBaoMa = playerData.EnableLiBaoMa;

            // Purchase history is rebuilt with both fields converted to uint, and the first top-up
            // flag is recomputed afterwards.
            Attribute.UserPayInfo.Clear();
            for (int i = 0; i < playerData.UserPayInfo.Count; ++i)
            {
                Attribute.UserPayInfo.Add(new UserPayInfoItem((uint)playerData.UserPayInfo[i].GoodsID, (uint)playerData.UserPayInfo[i].buyCount));
            }

            Update1stChongZhiFlag();

            // These events are posted before the formation, KengWei, FuWen and fight power data
            // further down are rebuilt.
            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE));
            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UPDATE_CHAT_SHOW_HIDE));
            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UPDATE_WORLD_CHAT_FREE_TIME));
            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UPDATE_KUAFU_CHAT_FREE_TIME));
            // The skill point retrieve time is reset to zero on each unpack.
            mCompleteMember.mSkillPointRetrieveTime = TimeSpan.FromSeconds(0.0);

            mCompleteMember.mArenaInfo.mArenaRecord.Clear();
            mCompleteMember.mArenaInfo.mStagePrizeGetInfo.Clear();
            // Arena lists are cleared before act_data is unpacked into them, so entries are not
            // added twice.
            mCompleteMember.mArenaInfo.UnPacket(playerData.act_data);

            // The old array is kept so that fighter guid lists can be copied onto the rebuilt
            // formations below. The new array has one slot per eFormationType value, and slot i is
            // built for (eFormationType)i.
            EmBattleInfo[] kaZhenInfos = mCompleteMember.EmBattles;
            var emValues = Enum.GetValues(typeof(eFormationType));
            mCompleteMember.EmBattles = new EmBattleInfo[emValues.Length];
            for (int i = 0; i < emValues.Length; ++i)
            {
                mCompleteMember.EmBattles[i] = new EmBattleInfo((eFormationType)i);
            }

            // Each server formation lands in the slot for its type. Its WuJiang list fills job
            // slots starting at 1, since slot 0 is not used: wj [5, 0, 12] sets slots 1, 2 and 3
            // to 5, 0 and 12.
            for (int i = 0; i < playerData.formation.formation.Count; ++i)
            {
                CMsgFormation cmsgF = playerData.formation.formation[i];
                EmBattleInfo emi = mCompleteMember.EmBattles[(int)cmsgF.type];
                for (int j = 1; j <= cmsgF.wj.Count; ++j)
                {
                    emi.mEmWuJiang[j] = cmsgF.wj[j - 1];
                }
                emi.mTeamID = (int)cmsgF.team_id;
                emi.mTianFuIndex = cmsgF.inborn_idx;
            }
            // Rebuilds the mapping from each formation type to the type actually in use. When the
            // server sends none, ARENA_1 is mapped to itself with the last argument true.
            mCompleteMember.mCurKaZuFangAn.Clear();
            for (int i = 0; i < playerData.formation.use.Count; ++i)
            {
                mCompleteMember.SetFormationType((eFormationType)playerData.formation.use[i].key, (eFormationType)playerData.formation.use[i].value,false);
            }
            if (mCompleteMember.mCurKaZuFangAn.Count == 0)
            {
                //默认使用竞技场阵型
                mCompleteMember.SetFormationType(eFormationType.FORMATION_TYPE_ARENA_1, eFormationType.FORMATION_TYPE_ARENA_1,true);
            }


            // Fighter guid lists from the old array are copied by position, so they survive the
            // rebuild. They do not come from the server snapshot.
            if (kaZhenInfos != null)
            {
                for (int i = 0; i < kaZhenInfos.Length; ++i)
                {
                    mCompleteMember.EmBattles[i].mFighterGuidList = kaZhenInfos[i].mFighterGuidList;
                }
            }

            //活动开放信息
            Singleton<ActivityManager>.GetSingleton().GetInfoByUnPack(playerData.ActCfg);
            // Activity configuration and play data are handed to ActivityManager.
            Singleton<ActivityManager>.GetSingleton().GetPlayDataByUnPack(playerData.yyactdata);
            //请求任务信息
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestOnceTask, null);
            // Task details are not part of this snapshot and are requested separately.
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestDailyTask, null);
            // Records the client version under "UCV". SetPlayerVaris reaches the server only when
            // the value differs from what the server just sent.
            SetPlayerVaris("UCV", ResourceControl.ResourceManager.GetSingleton().mClientVersion);

            //请求坑位信息
            mCompleteMember.KengWeiData.Clear();
            // Each KengWei is linked to its info, then suit attributes are updated before
            // IniAttribute. A repeated job key makes Add throw.
            for (int i = 0; i<playerData.keng_wei_list.Count;i++)
            {
                MsgKengWeiInfo info = playerData.keng_wei_list[i];
                KengWei Kengweiinfo = new KengWei();
                Kengweiinfo.mKengWeiInfo = new KengWeiInfo(info);
                Kengweiinfo.mKengWeiInfo.mKengWei = Kengweiinfo;
                Kengweiinfo.mKengWeiInfo.UpdateSuitAttri();
                Kengweiinfo.IniAttribute();
                mCompleteMember.KengWeiData.Add(Kengweiinfo.mKengWeiInfo.mJob, Kengweiinfo);
            }
            //武将技能信息
            for (int i = 0; i < playerData.mo_wen_sys.list.Count;i++ )
            {
                // Must run after the KengWei rebuild above. Each entry indexes KengWeiData by
                // kw_index and throws KeyNotFoundException if that job is missing.
                MsgPutOnFuWenInfo info = playerData.mo_wen_sys.list[i];
                mCompleteMember.KengWeiData[info.index.kw_index].KengWeiInfo.AddOrUpdatePyx((eFormationType)info.index.page_idx, info.index.mw_pos, info.mw_ori_name);
            }
            mCompleteMember.mPyxInfo.UnPack(playerData.mo_wen_sys);


            Attribute.FuWenPow = playerData.FuWenPow;
            Attribute.FuWenJingHua = playerData.FuWenJingHua;
            mCompleteMember.FuWenData.Clear();
            // FuWen keys are positions starting at 1: a level list [3, 5] gives key 1 at level 3
            // and key 2 at level 5, which matches GetFuWenByPos.
            for (int i = 1; i <= playerData.FuWenLevel.Count; i++)
            {
                FuWen fuWen = new FuWen(i, playerData.FuWenLevel[i-1]);
                mCompleteMember.FuWenData.Add(i, fuWen);
            }
            
            Attribute.FWHelpCount = playerData.FWHelpCount;
            Attribute.FWHlepedCount = playerData.FWHelpedCount;
            Attribute.GetFWPowCount = playerData.GetFuWenPowCount;

            Attribute.FuWenPowStartTime = playerData.FuWenPowStartTime;

            Attribute.UseZuanShiChongNengCount = playerData.UseZuanShiChongNengCount;
            Attribute.mXingChenConut = playerData.xin_chen;
            Attribute.mXingLingCount = playerData.xing_ling;
            Attribute.mUnionTaskFreeRandomTime = playerData.CurRandomStarFreeTime;
            Attribute.HuoYueValue = playerData.HuoYue;
            Attribute.mGetBattlePrizeNum = playerData.GetBattlePrizeNum;
            Attribute.mWeekGetBattlePrizeNum = playerData.gettodaybattleprizenum;
            Attribute.mTodayBattlefieldJoinTime = playerData.TodayBattleCount;
            Attribute.mGetTiLiID = playerData.gettiid;
            // Relic entries are rebuilt from their ids only.
            mCompleteMember.mRelicInfos.Clear();
            for (int i = 0; i < playerData.RelicInfo.Count; ++i)
            {
                CMsgRelicInfo info = playerData.RelicInfo[i];
                mCompleteMember.mRelicInfos.Add(new RelicInfo(info.RelicID));
            }
            mCompleteMember.mRelicPlayTimeLeft = playerData.RelicPlayTimeLeft;

            mCompleteMember.mGuideExecuteScript.Clear();
            for (int i = 0; i < playerData.guideExecuteScript.Count; ++i)
            {
                mCompleteMember.mGuideExecuteScript.Add(playerData.guideExecuteScript[i]);
            }
            // GuideLineManager receives the freshly filled script list.
            Singleton<GuideLineManager>.GetSingleton().Enter(mCompleteMember.mGuideExecuteScript);

            // Each fight power block replaces the list for its formation type. The first branch
            // matches type value 0. Types with no branch are ignored, and types the server omits
            // keep their earlier lists.
            for (int i = 0; i < playerData.fight_power.fight_power_list.Count; ++i)
            {
                if ((int)playerData.fight_power.fight_power_list[i].type == 0)
                {
                    mCompleteMember.mFORMATION_TYPE_NORMALBattleEffectiveness.Clear();
                    for (int j = 0; j < playerData.fight_power.fight_power_list[i].fight_power_list_by_kw.Count; j++)
                    {
                        mCompleteMember.mFORMATION_TYPE_NORMALBattleEffectiveness.Add(playerData.fight_power.fight_power_list[i].fight_power_list_by_kw[j]);
                    }
                }
                else if (playerData.fight_power.fight_power_list[i].type == eFormationType.FORMATION_TYPE_BATTLE)
                {
                    mCompleteMember.mFORMATION_TYPE_BATTLEBattleEffectiveness.Clear();
                    for (int j = 0; j < playerData.fight_power.fight_power_list[i].fight_power_list_by_kw.Count; j++)
                    {
                        mCompleteMember.mFORMATION_TYPE_BATTLEBattleEffectiveness.Add(playerData.fight_power.fight_power_list[i].fight_power_list_by_kw[j]);
                    }
                }
                else if (playerData.fight_power.fight_power_list[i].type == eFormationType.FORMATION_TYPE_DAZHUANG)
                {
                    mCompleteMember.mFORMATION_TYPE_DAZHUANGBattleEffectiveness.Clear();
                    for (int j = 0; j < playerData.fight_power.fight_power_list[i].fight_power_list_by_kw.Count; j++)
                    {
                        mCompleteMember.mFORMATION_TYPE_DAZHUANGBattleEffectiveness.Add(playerData.fight_power.fight_power_list[i].fight_power_list_by_kw[j]);
                    }
                }
                else if (playerData.fight_power.fight_power_list[i].type == eFormationType.FORMATION_TYPE_OUTDOOR)
                {
                    mCompleteMember.mFORMATION_TYPE_OUTDOORBattleEffectiveness.Clear();
                    for (int j = 0; j < playerData.fight_power.fight_power_list[i].fight_power_list_by_kw.Count; j++)
                    {
                        mCompleteMember.mFORMATION_TYPE_OUTDOORBattleEffectiveness.Add(playerData.fight_power.fight_power_list[i].fight_power_list_by_kw[j]);
                    }
                }
                else if (playerData.fight_power.fight_power_list[i].type == eFormationType.FORMATION_TYPE_PAOKU)
                {
                    mCompleteMember.mFORMATION_TYPE_PAOKUBattleEffectiveness.Clear();
                    for (int j = 0; j < playerData.fight_power.fight_power_list[i].fight_power_list_by_kw.Count; j++)
                    {
                        mCompleteMember.mFORMATION_TYPE_PAOKUBattleEffectiveness.Add(playerData.fight_power.fight_power_list[i].fight_power_list_by_kw[j]);
                    }
                }
                else if (playerData.fight_power.fight_power_list[i].type == eFormationType.FORMATION_TYPE_QIECUO)
                {
                    mCompleteMember.mFORMATION_TYPE_QIECUOBattleEffectiveness.Clear();
                    for (int j = 0; j < playerData.fight_power.fight_power_list[i].fight_power_list_by_kw.Count; j++)
                    {
                        mCompleteMember.mFORMATION_TYPE_QIECUOBattleEffectiveness.Add(playerData.fight_power.fight_power_list[i].fight_power_list_by_kw[j]);
                    }
                }
                else if (playerData.fight_power.fight_power_list[i].type == eFormationType.FORMATION_TYPE_TEAM_FB)
                {
                    mCompleteMember.mFORMATION_TYPE_TEAM_FBBattleEffectiveness.Clear();
                    for (int j = 0; j < playerData.fight_power.fight_power_list[i].fight_power_list_by_kw.Count; j++)
                    {
                        mCompleteMember.mFORMATION_TYPE_TEAM_FBBattleEffectiveness.Add(playerData.fight_power.fight_power_list[i].fight_power_list_by_kw[j]);
                    }
                }
                else if (playerData.fight_power.fight_power_list[i].type == eFormationType.FORMATION_TYPE_ZHAOCHA)
                {
                    mCompleteMember.mFORMATION_TYPE_ZHAOCHABattleEffectiveness.Clear();
                    for (int j = 0; j < playerData.fight_power.fight_power_list[i].fight_power_list_by_kw.Count; j++)
                    {
                        mCompleteMember.mFORMATION_TYPE_ZHAOCHABattleEffectiveness.Add(playerData.fight_power.fight_power_list[i].fight_power_list_by_kw[j]);
                    }
                }
                else if (playerData.fight_power.fight_power_list[i].type == eFormationType.FORMATION_TYPE_ARENA_1)
                {
                    mCompleteMember.mFORMATION_TYPE_ARENA_1BattleEffectiveness.Clear();
                    for (int j = 0; j < playerData.fight_power.fight_power_list[i].fight_power_list_by_kw.Count; j++)
                    {
                        mCompleteMember.mFORMATION_TYPE_ARENA_1BattleEffectiveness.Add(playerData.fight_power.fight_power_list[i].fight_power_list_by_kw[j]);
                    }
                }
                else if (playerData.fight_power.fight_power_list[i].type == eFormationType.FORMATION_TYPE_ARENA_2)
                {
                    mCompleteMember.mFORMATION_TYPE_ARENA_2BattleEffectiveness.Clear();
                    for (int j = 0; j < playerData.fight_power.fight_power_list[i].fight_power_list_by_kw.Count; j++)
                    {
                        mCompleteMember.mFORMATION_TYPE_ARENA_2BattleEffectiveness.Add(playerData.fight_power.fight_power_list[i].fight_power_list_by_kw[j]);
                    }
                }
                else if (playerData.fight_power.fight_power_list[i].type == eFormationType.FORMATION_TYPE_ARENA_3)
                {
                    mCompleteMember.mFORMATION_TYPE_ARENA_3BattleEffectiveness.Clear();
                    for (int j = 0; j < playerData.fight_power.fight_power_list[i].fight_power_list_by_kw.Count; j++)
                    {
                        mCompleteMember.mFORMATION_TYPE_ARENA_3BattleEffectiveness.Add(playerData.fight_power.fight_power_list[i].fight_power_list_by_kw[j]);
                    }
                }
                else if (playerData.fight_power.fight_power_list[i].type == eFormationType.FORMATION_TYPE_BATTLE_XIAGU)
                {
                    mCompleteMember.mFORMATION_TYPE_XIAGUBattleEffectiveness.Clear();
                    for (int j = 0; j < playerData.fight_power.fight_power_list[i].fight_power_list_by_kw.Count; j++)
                    {
                        mCompleteMember.mFORMATION_TYPE_XIAGUBattleEffectiveness.Add(playerData.fight_power.fight_power_list[i].fight_power_list_by_kw[j]);
                    }
                }
                else if (playerData.fight_power.fight_power_list[i].type == eFormationType.FORMATION_TYPE_SHI_LIAN)
                {
                    mCompleteMember.mFORMATION_TYPE_ShiLianBattleEffectiveness.Clear();
                    for (int j = 0; j < playerData.fight_power.fight_power_list[i].fight_power_list_by_kw.Count; j++)
                    {
                        mCompleteMember.mFORMATION_TYPE_ShiLianBattleEffectiveness.Add(playerData.fight_power.fight_power_list[i].fight_power_list_by_kw[j]);
                    }
                }
                else if (playerData.fight_power.fight_power_list[i].type == eFormationType.FORAMTION_TYPE_ARENA_OFFLINE_DEF)
                {
                    mCompleteMember.mFORMATION_TYPE_LXJJCFangShouBattleEffectiveness.Clear();
                    for (int j = 0; j < playerData.fight_power.fight_power_list[i].fight_power_list_by_kw.Count; j++)
                    {
                        mCompleteMember.mFORMATION_TYPE_LXJJCFangShouBattleEffectiveness.Add(playerData.fight_power.fight_power_list[i].fight_power_list_by_kw[j]);
                    }
                }
                else if (playerData.fight_power.fight_power_list[i].type == eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)
                {
                    mCompleteMember.mFORMATION_TYPE_LXJJCJinGongBattleEffectiveness.Clear();
                    for (int j = 0; j < playerData.fight_power.fight_power_list[i].fight_power_list_by_kw.Count; j++)
                    {
                        mCompleteMember.mFORMATION_TYPE_LXJJCJinGongBattleEffectiveness.Add(playerData.fight_power.fight_power_list[i].fight_power_list_by_kw[j]);
                    }
                }
            }
            
            mCompleteMember.MaxFightPow = (int)playerData.fight_power.max_fight_power;
            mCompleteMember.mYingDaoOpen = playerData.yindaoopen;
            mCompleteMember.mYuYinOpen = playerData.yuyinopen;
            // Derived from the "AUTOF" variable. A missing variable reads as "" and so disables
            // auto battle.
            mCompleteMember.AutoBattleEnable = GetPlayerVaris("AUTOF").Equals("1");

            mCompleteMember.mMsgShiLianPlayerData = playerData.act_data.shi_lian;

            mCompleteMember.mCurStagePrizeID = playerData.mCurStagePrizeID;
            mCompleteMember.mGetCurStagePrize = playerData.mGetCurStagePrize;
            mCompleteMember.mCurStageOpen = playerData.mCurStageOpen;
            mCompleteMember.mCurStageValue = playerData.mCurStageValue;

            // Empty formations are filled only after all WuJiang and formation data above are in
            // place, and red points are refreshed last so they see the final state.
            this.SycDefaultEmBattle();
            Singleton<RedPointSystem>.GetSingleton().Refresh();
        }

        public void SycDefaultEmBattle()
        {
            // Works on PlayState.mainPlayer, not on this. The array index doubles as the formation
            // type passed to the config lookup.
            for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.EmBattles.Length; ++i)
            {
                if (PlayState.mainPlayer.mCompleteMember.EmBattles[i].IsEmpty())
                {
                    BuZhenProperty info = Singleton<BuZhenPropertyMgr>.GetSingleton().GetBuZhenProperty((eFormationType)i);
                    if (info != null)
                    {
                        bool reachCondition = false;
                        // The opening conditions are OR-ed: one reached condition with a positive
                        // id is enough. With no ids at all the formation counts as open. A
                        // non-empty list holding only ids of 0 or below leaves it closed.
                        if (info.mOpeningConditionID.Count > 0)
                        {
                            for (int j = 0; j < info.mOpeningConditionID.Count; j++)
                            {
                                if (info.mOpeningConditionID[j] > 0)
                                {
                                    OpeningCondition iq = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(info.mOpeningConditionID[j]);
                                    reachCondition |= CommonUtils.ReachCondition(iq, true);
                                }
                            }
                        }
                        else
                        {
                            reachCondition = true;
                        }
                        if (reachCondition)
                        {
                            bool haveSend = false;
                            EmBattleInfo emInfo = PlayState.mainPlayer.mCompleteMember.EmBattles[i];
                            // Copies default WuJiang ids into job slots starting at 1, stopping at
                            // whichever runs out first. With 6 slots and defaults [3, 0, 9], slots
                            // 1 to 3 become 3, 0 and 9.
                            for (int j = 1, k = 0; j < emInfo.mEmWuJiang.Length && k< info.mDefaultEm.Count; j++,k++)
                            {
                                emInfo.mEmWuJiang[j] = info.mDefaultEm[k];
                                // A default the player does not own is logged and replaced with 0,
                                // so the formation never refers to a missing WuJiang.
                                if (info.mDefaultEm[k] != 0 && PlayState.mainPlayer.GetWuJiangDataByIndex(info.mDefaultEm[k]) == null)
                                {
                                    Debug.LogWarning(string.Format("客户端在处理默认阵容:{0}，找不到武将:{1}", i, info.mDefaultEm[k]));
                                    emInfo.mEmWuJiang[j] = 0;
                                }

                                // Set once any slot is written, even when every value is 0. The
                                // formation is then sent to the server.
                                haveSend = true;
                            }

                            if (haveSend)
                            {
                                PlayState.mainPlayer.mCompleteMember.EmBattles[i].UpdateToServer();
                            }
                        }
                    }
                }

            }
        }

        //GVG 战况解包
        public void UnPackData(MsgRegionWujiang info)
        {
            // Finds this player's entry by guid, compared as long. When the player is absent from
            // the message, nothing is changed.
            MsgWuJiangDetailInfo MyInfo = null;
            for (int i = 0; i < info.region_player.Count; i++)
            {
                if ((long)info.region_player[i].guid == (long)Attribute.mGuid)
                {
                    MyInfo = info.region_player[i];
                    break;
                }
            }

            if (MyInfo == null)
                return;

            EmBattleInfo emInfo = null;
            // Maps the message type to a formation slot. Types 20, 22 and 11 use whichever
            // formation is currently chosen for ARENA_1, and the rest use fixed indices. Any other
            // type leaves emInfo null and the method returns.
            if (20 == info.type)//请求自己阵容信息时type为20
            {
                emInfo = mCompleteMember.EmBattles[(int)PlayState.mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)];
            }
            else if (2 == info.type)
            {
                emInfo = mCompleteMember.EmBattles[0];
            }
            else if (21 == info.type)
            {
                emInfo = mCompleteMember.EmBattles[2];
            }
            else if (22 == info.type || 11 == info.type)
            {
                emInfo = mCompleteMember.EmBattles[(int)PlayState.mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)];
            }
            else if (23 == info.type)
            {
                emInfo = mCompleteMember.EmBattles[6];
            }
            else if (24 == info.type)
            {
                emInfo = mCompleteMember.EmBattles[4];
            }
            else if (25 == info.type)
            {
                emInfo = mCompleteMember.EmBattles[7];
            }
            else if (31 == info.type)
            {
                emInfo = mCompleteMember.EmBattles[5];
            }
            else if (32 == info.type)
            {
                emInfo = mCompleteMember.EmBattles[3];
            }
            else if (34 == info.type)
            {
                emInfo = mCompleteMember.EmBattles[8];
            }
            else if (33 == info.type)
            {
                emInfo = mCompleteMember.EmBattles[12];
            }
            else if (35 == info.type)
            {
                emInfo = mCompleteMember.EmBattles[16];
            }

            if (emInfo == null)
                return;

            // The chosen formation is cleared before team and jobs are reapplied, so slots the
            // message omits end up empty.
            emInfo.Clear();
            emInfo.mTeamID = (int)MyInfo.team_id;

            for (int j = 0; j < MyInfo.wj.Count; j++)
            {
                CCMsgWuJiangAllInfoAndJob Mwj = MyInfo.wj[j];
                emInfo.Refresh(Mwj.job, Mwj.index, Mwj.fighter_guid);
            }
        }

        //夺旗战 战况解包用
        public void UnPackData_Battlefield(MsgRegionWujiangAndState info)
        {
            // Same own-entry search as UnPackData(MsgRegionWujiang).
            MsgWuJiangDetailInfo MyInfo = null;
            for (int i = 0; i < info.region_player.Count; i++)
            {
                if ((long)info.region_player[i].guid == (long)Attribute.mGuid)
                {
                    MyInfo = info.region_player[i];
                    break;
                }
            }

            if (MyInfo == null)
                return;

            EmBattleInfo emInfo = null;
            // Only type 32 is handled, mapped to formation 3 as in the other overload.
            if (32 == info.type)
            {
                emInfo = mCompleteMember.EmBattles[3];
            }

            if (emInfo == null)
                return;

            emInfo.Clear();
            emInfo.mTeamID = (int)MyInfo.team_id;

            for (int j = 0; j < MyInfo.wj.Count; j++)
            {
                CCMsgWuJiangAllInfoAndJob Mwj = MyInfo.wj[j];
                emInfo.Refresh(Mwj.job, Mwj.index, Mwj.fighter_guid);
            }

            // Scans every player's buffs for the flag buff id from DuoQiZhanCfg. A matching player
            // becomes the flag target, the last match wins, and with no match the earlier target
            // is kept.
            for (int i = 0; i < info.region_player_state.Count; i++)
            {
                for (int j = 0; j < info.region_player_state[i].bufeffect.Count; j++)
                {
                    if (info.region_player_state[i].bufeffect[j].buff_id == Singleton<DuoQiZhanCfg>.GetSingleton().flagBuffID)
                    {
                        PlayState.mainPlayer.Attribute.mDuoQiFlagTargetGuid = info.region_player_state[i].player_guid;
                    }
                }

            }
        }

        public bool IHaveThisWuJiang(uint index)
        {
            // Compares against the configuration uId, not the Index used by the lookups above.
            for (int j = 0; j < mCompleteMember.WuJiangData.Count; ++j)
            {
                if (index == mCompleteMember.WuJiangData[j].WuJiangCfg.uId)
                {
                    return true;
                }
            }

            return false;
        }
        public bool IsNewHero(WuJiangPropertyCfg cfg)
        {
            // Checks the static list GetNewHeroUI keeps of newly summoned heroes.
            for (int i = 0; i < GetNewHeroUI.CallNewHeroID.Count; ++i)
            {
                if (GetNewHeroUI.CallNewHeroID[i] == cfg.uId)
                {
                    return true;
                }
            }
            return false;
        }

        public override bool OnEvent(Event evt)
        {
            // Every path returns true. Events are ignored outside play mode and after destruction,
            // before the base handler runs.
            if (Application.isPlaying == false)
                return true;

            if (mIsDestory || mIsDisposed)
                return true;

            base.OnEvent(evt);

            if (evt.GetName() == EEventName.EN_MONSTER_DIED)
            {
                // A killed monster adds its configured energy, capped at the maximum because
                // beyondMaxEnergy is false.
                Monster mnst = evt.GetParam("DeathUnit") as Monster;
                if (mnst != null)
                    ModifyEnergy(mnst.Attribute.mMonsterProperty.Energy, false, true);
            }
            else if (evt.GetName() == EEventName.EN_SET_PLAYER_ENERGY)
            {
                // Convert.ToInt32 returns 0 for a missing (null) parameter, so such events also
                // count as targeting this player. The energy parameter must be a boxed float, or
                // the unboxing cast throws InvalidCastException.
                int playerID = Convert.ToInt32(evt.GetParam("Player"));
                if (playerID == 0)
                {
                    SetEnergyBySever((float)evt.GetParam("energy"));
                }
            }

            // The two energy events above are handled even when inactive. Everything below,
            // including the state machine, needs an active unit.
            if (GetActive() == false)
                return true;

            // Events carrying a "unit" parameter for some other unit are not passed to this
            // player's state machine.
            if (evt.HasParam("unit") == true && evt.GetParam("unit") != this)
                return true;

            stateMachine.HandleEvent(evt);
            if (evt.GetName() == EEventName.EN_NAVIGATION_START)
            {
                // The auto-navigation UI opens only when a navigation goal is set.
                if (mCompleteMember.mCurNaviGoal != "")
                {
                    Singleton<UIModulesManager>.GetSingleton().AutoNaviUI.Open();
                }
            }
            else if (evt.GetName() == EEventName.EN_NAVIGATION_END)
            {
                // At the end of navigation the UI closes, the picked-position effect moves to the
                // origin, and EN_MAINPLAYER_NAVIGATION_END is posted.
                Singleton<UIModulesManager>.GetSingleton().AutoNaviUI.Close();
                FxEffectManager.Instance().AttachPickedEffectToPos(Vector3.zero);

                Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_NAVIGATION_END));
            }

            return true;
        }

        public void AttriUpdate(EAttriType type, int intValue, string strValue)
        {
            switch (type)
            {
                case EAttriType.EAT_DailyActLevel:
                    // strValue holds "activityId_level" with 1-based activity ids: "2_5" sets
                    // CurDailyActLevel[1] to 5. Bad text makes int.Parse throw.
                    int dailyActID = int.Parse(strValue.Split(new char[] { '_' })[0]);
                    int dailylevel = int.Parse(strValue.Split(new char[] { '_' })[1]);
                    Attribute.CurDailyActLevel[dailyActID - 1] = dailylevel;
                    Event Celevent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NIER_UPCurDailyActLevel);
                    Singleton<EventManager>.GetSingleton().PostEvent(Celevent);
                    break;
                case EAttriType.EAT_ZENGSONGTEQUANKA:
                    Attribute.ZengSongTeQuanKaCount = intValue;
                    break;
                case EAttriType.EAT_CURTILI:
                    // The event gets "up" only on a strict increase, so an equal value is tagged
                    // "down". The same rule applies to every up/down case below.
                    int CurTiLiPre = Attribute.mCurTiLi;
                    Event VPArg = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_VP_UPDATE);
                    if (Attribute.mCurTiLi < intValue)
                        VPArg.AddParam("info", "up");
                    else
                        VPArg.AddParam("info", "down");
                    Attribute.mCurTiLi = intValue;
                    VPArg.AddParam("Pre", (uint)CurTiLiPre);
                    VPArg.AddParam("Cur", (uint)intValue);
                    Singleton<EventManager>.GetSingleton().PostEvent(VPArg);

                    // Resets the buy UI timer only when the value crosses the limit from at or
                    // above it to below it. With a limit of 100, going from 100 to 95 resets it,
                    // but going from 95 to 90 does not.
                    if (CurTiLiPre >= Singleton<GlobalSetup>.GetSingleton().mJingLiCostumLimit && Attribute.mCurTiLi < Singleton<GlobalSetup>.GetSingleton().mJingLiCostumLimit)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuyTiLiUI>().ResetTime();
                    }
                    break;
                case EAttriType.EAT_JINBI:
                    if (Attribute.mCurJinBi < intValue)
                    {
                        // Gains of at least DaLiangJinBi play one sound and smaller gains play
                        // another. Losses play none.
                        if (intValue - Attribute.mCurJinBi >= Singleton<GlobalSetup>.GetSingleton().DaLiangJinBi)
                            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_013");
                        else
                            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_009");
                    }
                    Event JinBiArg = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
                    if (Attribute.mCurJinBi < intValue)
                        JinBiArg.AddParam("info", "up");
                    else
                        JinBiArg.AddParam("info", "down");
                    Attribute.mCurJinBi = intValue;
                    Singleton<EventManager>.GetSingleton().PostEvent(JinBiArg);
                    break;
                case EAttriType.EAT_RMB:
                    if (Attribute.mCurRMB < intValue)
                    {
                        // A sound plays only on increase, before the event is built.
                        Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_010");
                    }
                    Event RMBArg = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_RMB_UPDATE);
                    if (Attribute.mCurRMB < intValue)
                        RMBArg.AddParam("info", "up");
                    else
                        RMBArg.AddParam("info", "down");
                    Attribute.mCurRMB = intValue;
                    Singleton<EventManager>.GetSingleton().PostEvent(RMBArg);
                    break;
                case EAttriType.EAT_REALRMB:
                    if (Attribute.mCurRealRMB < intValue)
                    {
                        // Same pattern as EAT_RMB, with a different sound.
                        Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_011");
                    }
                    Event RealRMBArg = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_REALRMB_UPDATE);
                    if (Attribute.mCurRealRMB < intValue)
                        RealRMBArg.AddParam("info", "up");
                    else
                        RealRMBArg.AddParam("info", "down");
                    Attribute.mCurRealRMB = intValue;
                    Singleton<EventManager>.GetSingleton().PostEvent(RealRMBArg);
                    break;
                case EAttriType.EAT_WNSP:
                    Event WanNengChipArg = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_UPDATE_WNSP);
                    if (Attribute.mCurWanNengSuiPian < intValue)
                        WanNengChipArg.AddParam("info", "up");
                    else
                        WanNengChipArg.AddParam("info", "down");
                    Attribute.mCurWanNengSuiPian = intValue;
                    Singleton<EventManager>.GetSingleton().PostEvent(WanNengChipArg);
                    break;
                case EAttriType.EAT_YINGPO:
                    Event YingPoArg = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_UPDATE_YINGPO);
                    if (Attribute.mCurYingPo < intValue)
                        YingPoArg.AddParam("info", "up");
                    else
                        YingPoArg.AddParam("info", "down");
                    Attribute.mCurYingPo = intValue;
                    Singleton<EventManager>.GetSingleton().PostEvent(YingPoArg);
                    break;
                case EAttriType.EAT_ZUAN_SHI_CHARGE:
                    Attribute.mCurBuyZuanShi = intValue;
                    break;
                case EAttriType.EAT_RMB_BUY:
                    // The initial-payment statistic is sent whenever the stored amount is still 0
                    // or less before this update, whatever the new value is.
                    if (Attribute.mCurBuyRMB <= 0)
                    {
                        // 首次充值
                        GameStatistics.InitialPayment();
                    }
                    Attribute.mCurBuyRMB = intValue;
                    break;
                case EAttriType.EAT_LEVEL:
                    // The old level is kept for the event's Pre value. The network-frame flag and
                    // level-up display are set even when the level goes down.
                    uint prelvl = Attribute.mLevel;
                    mCompleteMember.bHadLevelUpdateOnNetworkFrame = true;
                    NewDaTingMainUISystem.IsShowLevelUp = true;
                    Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UPDATE_CHAT_SHOW_HIDE));
                    Event lvlArg = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_LEVELUP);
                    // intValue is compared with the uint level after widening. Only a strict
                    // increase reports a level-up to GameStatistics.
                    if (Attribute.mLevel < intValue)
                    {
                        lvlArg.AddParam("info", "up");
                        GameStatistics.RoleLevelUp(intValue);
                    }
                    else
                        lvlArg.AddParam("info", "down");
                    lvlArg.AddParam("Pre", prelvl);
                    lvlArg.AddParam("Cur", (uint)intValue);
                    Attribute.mLevel = (uint)intValue;
                    Singleton<EventManager>.GetSingleton().PostEvent(lvlArg);
                    // Updated after the level event is posted, so handlers of that event still see
                    // the previous mLevelBefore.
                    NewDaTingMainUISystem.mLevelBefore = Attribute.mLevel;
                    ArenaShopCfg arenashoppayload = Singleton<ArenaShopCfgMrg>.GetSingleton().GetArenaShopCfg();
                    // The arena store red point is set only on reaching exactly the
                    // PurpleLockLevel, not on passing it.
                    if (Attribute.mLevel == arenashoppayload.PurpleLockLevel)
                    {
                        JJCPaiMingPVPUI.jjcStoreRedPoint = true;
                    }

                    // After any level change, the KengWei information is requested again.
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgGetKengWeiInfo, null);
                    break;
                case EAttriType.EAT_TODAY_CHONG_ZHI_RMB:
                    Attribute.curDayChongZhiRmb = intValue;
                    Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_TODAY_CHONG_ZHI_RMB_UPDATE));
                    break;
                case EAttriType.EAT_TODAY_COST_ZUAN_SHI:
                    Attribute.curDayCostZuanShi = intValue;
                    Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_TODAY_COST_ZUAN_SHI_UPDATE));
                    break;
                case EAttriType.EAT_TIMEACTIVITY_CHONG_ZHI_RMB:
                    RefreshTimePayActiveWithMoney(strValue);
                    break;
                case EAttriType.EAT_TIMEDAYACTIVITY_CHONG_ZHI:
                    RefreshTimeDayPayActiveWithDay(strValue);
                    break;
                case EAttriType.EAT_TIMEWUJIANGAWARD:
                    RefreshTimeWujiangActivityAward(strValue);
                    break;
                case EAttriType.EAT_TIMEWUJIANGCURRENTGET:
                    RefreshTimeWujiangActivityWithNum(strValue);
                    break;
                case EAttriType.EAT_TIMEOPTIONALCHARGEAWARD:
                    RefreshTimeOptionalChargeActivityCouldAwardNum(strValue);
                    break;
                case EAttriType.EAT_TIMEOPTIONALCHARGEACURRENTGET:
                    RefreshTimeOptionalChargeActivityHaveAwardNum(strValue);
                    break;
                case EAttriType.EAT_TIMELIMITBUTGOODSINFO:
                    RefreshTimeLimitBuyActivityWithNum(strValue);
                    // After parsing, one refresh event is posted per activity id, with that id as
                    // "SubID".
                    foreach (var value in Attribute.timeLimitBuyActivityWithNum)
                    {
                        Event buyActgoodsEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ACT_REFRESH_BUYAPPOINTGOODS);
                        buyActgoodsEvent.AddParam("SubID", value.Key);
                        Singleton<EventManager>.GetSingleton().PostEvent(buyActgoodsEvent);
                    }
                    break;
                case EAttriType.EAT_TIMEACTIVITY_CONSUME_ZUANSHI:
                    RefreshTimeConsumeActiveWithZuanShi(strValue);
                    break;
                case EAttriType.EAT_RelicTimeLeft:
                    mCompleteMember.mRelicPlayTimeLeft = intValue;
                    Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UPDATE_RelicTimeLeft));
                    break;
                case EAttriType.EAT_DailyActScore:
                    Event dailyActScoreEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UPDATE_DailyActScore);
                    if (Attribute.DailyActScore < intValue)
                        dailyActScoreEvent.AddParam("info", "up");
                    else
                        dailyActScoreEvent.AddParam("info", "down");
                    // Written through PlayState.mainPlayer, while the comparison above reads this
                    // instance.
                    PlayState.mainPlayer.Attribute.DailyActScore = intValue;
                    Singleton<EventManager>.GetSingleton().PostEvent(dailyActScoreEvent);
                    break;
                case EAttriType.EAT_DailyActTicket:
                    {
                        PlayState.mainPlayer.Attribute.DailyActTicket = intValue;
                        Event naiERyMMEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UPDATE_NELYMENPIAO);
                        Singleton<EventManager>.GetSingleton().PostEvent(naiERyMMEvent);
                        break;
                    }
                case EAttriType.EAT_BuyDailyActTicketCount:
                    PlayState.mainPlayer.Attribute.BuyDailyaActTicketCount = intValue;
                    break;
                case EAttriType.EAT_FuWenPow:
                    Event FuwenArg = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UPDATE_FUWEN);
                    if (Attribute.FuWenPow < intValue)
                        FuwenArg.AddParam("info", "up");
                    else
                        FuwenArg.AddParam("info", "down");
                    Attribute.FuWenPow = intValue;
                    Singleton<EventManager>.GetSingleton().PostEvent(FuwenArg);
                    // FuWen power changes also post an energy update event.
                    Event FuwenEnergeArg = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_ENERGY_UPDATE);
                    Singleton<EventManager>.GetSingleton().PostEvent(FuwenEnergeArg);
                    break;
                case EAttriType.EAT_FuWenJingHua:
                    Event JingHuaArg = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_JINGHUA_UPDATE);
                    if (Attribute.FuWenJingHua < intValue)
                        JingHuaArg.AddParam("info", "up");
                    else
                        JingHuaArg.AddParam("info", "down");
                    Attribute.FuWenJingHua = intValue;
                    Singleton<EventManager>.GetSingleton().PostEvent(JingHuaArg);
                    break;
                case EAttriType.EAT_HuoYUE:
                    Event HuoYueArg = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_HUOYUE_UPDATE);
                    if (Attribute.HuoYueValue < intValue)
                        HuoYueArg.AddParam("info", "up");
                    else
                        HuoYueArg.AddParam("info", "down");
                    Attribute.HuoYueValue = intValue;
                    Singleton<EventManager>.GetSingleton().PostEvent(HuoYueArg);
                    break;
                case EAttriType.EAT_MO_WEN_JIN_CUI:
                    Event JingCuiArg = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_JINCUI_UPDATE);
                    if (Attribute.mMoLiJinCui < intValue)
                        JingCuiArg.AddParam("info", "up");
                    else
                        JingCuiArg.AddParam("info", "down");
                    Attribute.mMoLiJinCui = intValue;
                    Singleton<EventManager>.GetSingleton().PostEvent(JingCuiArg);
                    break;
                case EAttriType.EAT_INBORN_XIN_CHEN:
                    Event XingChenArg = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_XINGCHEN_UPDATE);
                    if (Attribute.mXingChenConut < intValue)
                        XingChenArg.AddParam("info", "up");
                    else
                        XingChenArg.AddParam("info", "down");
                    Attribute.mXingChenConut = intValue;
                    Singleton<EventManager>.GetSingleton().PostEvent(XingChenArg);
                    break;
                case EAttriType.EAT_INBORN_XIN_LING:
                    Event XingLingArg = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_XINGLING_UPDATE);
                    if (Attribute.mXingLingCount < intValue)
                        XingLingArg.AddParam("info", "up");
                    else
                        XingLingArg.AddParam("info", "down");
                    Attribute.mXingLingCount = intValue;
                    Singleton<EventManager>.GetSingleton().PostEvent(XingLingArg);
                    // Star spirit changes also recheck the TipsGetTiFuDian red point.
                    Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsGetTiFuDian>().ChangeState(EEventName.EN_NONE);
                    break;
                case EAttriType.EAT_UNIONTASK_RANDOMFREETIME:
                    Event UnionTaskRandomTimeUpdateEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_UNIONTASK_RANDOM_TIME_UPDATE);
                    if (Attribute.mUnionTaskFreeRandomTime < intValue)
                        UnionTaskRandomTimeUpdateEvent.AddParam("info", "up");
                    else
                        UnionTaskRandomTimeUpdateEvent.AddParam("info", "down");
                    Attribute.mUnionTaskFreeRandomTime = intValue;
                    Singleton<EventManager>.GetSingleton().PostEvent(UnionTaskRandomTimeUpdateEvent);
                    break;
                case EAttriType.EAT_UNION_BI:
                    Event GongHuiBiUpdateEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_GONGHUIBI_UPDATE);
                    if (Attribute.mGongHuiBi < intValue)
                        GongHuiBiUpdateEvent.AddParam("info", "up");
                    else
                        GongHuiBiUpdateEvent.AddParam("info", "down");
                    Attribute.mGongHuiBi = intValue;
                    Singleton<EventManager>.GetSingleton().PostEvent(GongHuiBiUpdateEvent);
                    break;
                case EAttriType.EAT_RES_ID://头像ID
                    Attribute.mRes_id = intValue;
                    Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_HEADICON_REFRESH);
                    break;
                case EAttriType.EAT_CUR_EXP:
                    Attribute.mCurExp = intValue;
                    Event expevent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_EXP);
                    Singleton<EventManager>.GetSingleton().PostEvent(expevent);
                    break;
                case EAttriType.EAT_TODAY_BATTLECOUNT:
                    Attribute.mTodayBattlefieldJoinTime = intValue;
                    Event todaybattleevent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_BATTLETODAY_COUNT);
                    Singleton<EventManager>.GetSingleton().PostEvent(todaybattleevent);
                    break;
                case EAttriType.EAT_BATTLEPRIZE:
                    Event battleprizeevent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_BATTLETODAY_PRIZE);
                    if (Attribute.mGetBattlePrizeNum < intValue)
                        battleprizeevent.AddParam("info", "up");
                    else
                        battleprizeevent.AddParam("info", "down");
                    PlayState.mainPlayer.Attribute.mGetBattlePrizeNum = intValue;
                    Singleton<EventManager>.GetSingleton().PostEvent(battleprizeevent);
                    break;

                case EAttriType.EAT_TODAY_XILIAN_TIMES:
                    Attribute.mTodayXiLianTime = intValue;
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXiLianUI>().RefeshXiLianRMBCost();
                    break;

                case EAttriType.EAT_TODAY_BATTLEPRIZENUM:
                    Attribute.mWeekGetBattlePrizeNum = intValue;
                    Event battlepzenumevent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_BATTLETODAY_PRIZE);
                    Singleton<EventManager>.GetSingleton().PostEvent(battlepzenumevent);
                    break;

                case EAttriType.EAT_TOUXIANGKUANGID:
                    // The frame is added to the owned list without a duplicate check. It becomes
                    // current, and is sent to the server, only when its id is at least the current
                    // id: with current 3, gaining 5 switches, gaining 2 does not.
                    mCompleteMember.mHeadFrame.mHadHeadFram.Add(intValue);
                    if (mCompleteMember.mHeadFrame.mCurHeadFramID <= intValue)
                    {
                        mCompleteMember.mHeadFrame.mCurHeadFramID = intValue;
                        MsgChangeTouXiangKuangID changeHeadFrame = new MsgChangeTouXiangKuangID();
                        changeHeadFrame.TouXiangKuangID = intValue;
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgChangeTouXiangKuangID, changeHeadFrame);
                    }
                    break;
            }
            // Every attribute change, handled or not, ends with a general attribute event and a
            // head-info refresh when head info is bound.
            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE));

            if (mSceneHeadInfo != null)
            {
                mSceneHeadInfo.Refresh();
            }
        }

        public void UnionAttriUpdate(EUnionAttribute type, int intValue, string strValue)
        {
            // Stores one union field. Both union events are posted afterwards, even for a type
            // with no case.
            switch (type)
            {
                case EUnionAttribute.EUA_DONATETIMES:
                    Attribute.mUnionDonateTimes = intValue;
                    break;
                case EUnionAttribute.EUA_XIONGDIBI:
                    Attribute.mUnionXiongDiBi = intValue;
                    break;
                case EUnionAttribute.EUA_CONTRI:
                    Attribute.mUnionContri = intValue;
                    break;
                case EUnionAttribute.EUA_LEVEL:
                    mCompleteMember.mUnionDetailInfo.Level = intValue;
                    break;
                case EUnionAttribute.EUA_JINSHI:
                    mCompleteMember.mUnionDetailInfo.JinShi = intValue;
                    break;
                case EUnionAttribute.EUA_GROWVALUE:
                    mCompleteMember.mUnionDetailInfo.GrowValue = intValue;
                    break;
                case EUnionAttribute.EUA_ICON:
                    mCompleteMember.mUnionDetailInfo.Icon = strValue;
                    break;
                case EUnionAttribute.EUA_NAME:
                    mCompleteMember.mUnionDetailInfo.Name = strValue;
                    break;
            }
            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE));
            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UNION_DETAILINFO));
        }

        public void WuJiangAttriUpdate(int index, EWuJiangAttriType type, int intValue, string strValue,int expParm)
        {
            // Looks only at the player's own WuJiang. For the two handled types, an index the
            // player does not own leaves info null and throws.
            WuJiangInfo info = GetWuJiangDataByIndex(index);
            switch (type)
            {
                case EWuJiangAttriType.EWJAT_CURSTAR:
                    // The growth is the new star count minus the old: going from 3 to 5 stars
                    // posts GrowValue 2.
                    int grow = intValue - info.Stars;
                    info.Stars = intValue;
                    Event starArg = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_WUJIANG_ATTRIBUTEUPDATE_STAR);
                    starArg.AddParam("WJIndex", index);
                    starArg.AddParam("Value", intValue);
                    starArg.AddParam("GrowValue", grow);
                    Singleton<EventManager>.GetSingleton().PostEvent(starArg);
                    break;
                case EWuJiangAttriType.EWJAT_CARDNUM:
                    info.WuJiangCardNum = intValue;
                    Event cardNumArg = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_WUJIANG_ATTRIBUTEUPDATE_CARDNUM);
                    cardNumArg.AddParam("WJIndex", index);
                    cardNumArg.AddParam("Value", intValue);
                    Singleton<EventManager>.GetSingleton().PostEvent(cardNumArg);
                    break;
            }
        }
        //武魂等级属性更新
        public void FuwenAttriUpdate(int zhenrong, int kengwei, int fuwen, int shuxing)
        {
            // zhenrong is cast to a formation type, kengwei to a job, and fuwen is a 1-based slot,
            // so fuwen 1 writes element 0. A job with no KengWei entry throws
            // NullReferenceException.
            this.GetKengWeiInfoByJob((eFormationJob)kengwei).mFuwen[(eFormationType)zhenrong][fuwen - 1] = shuxing;
            Event FuwenArg = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UPDATE_KENGWEIFUWEN);
            FuwenArg.AddParam("kengweiID", kengwei);
            Singleton<EventManager>.GetSingleton().PostEvent(FuwenArg);
        }

        public void AddGoods(string oriName, int count)
        {
            // Counts of 0 or less are ignored entirely, with no event posted.
            if (count <= 0)
                return;

            MainPlayerGoodsInfo info = null;
            // Adds to an existing entry or creates one, then posts the add event with the amount
            // added, not the new total.
            Attribute.mGoodsList.TryGetValue(oriName, out info);
            if (info != null)
            {
                info.mCount += count;
            }
            else
            {
                Attribute.mGoodsList.Add(oriName, new MainPlayerGoodsInfo(oriName, count));
            }

            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
            evt.AddParam("oriName", oriName);
            evt.AddParam("count", count);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);

            // Goods whose property type is WUJIANG_SUIPIAN also post a fragment event. The name
            // must have a goods config, or the property lookup returns null and this line throws.
            if (PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN == Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(oriName).mAttribute)
            {
                evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GOODS_SUIPIAN_ADD);
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
        }

        public void RemoveGoods(string oriName, int count)
        {
            if (count <= 0)
                return;

            MainPlayerGoodsInfo info = null;
            Attribute.mGoodsList.TryGetValue(oriName, out info);
            if (info != null)
            {
                // An entry that falls to 0 or below is removed, so mGoodsList never keeps empty
                // stacks. An unknown name changes nothing but still posts the remove event.
                info.mCount -= count;
                if (info.mCount <= 0)
                {
                    info.mCount = 0;
                    Attribute.mGoodsList.Remove(oriName);
                }
            }

            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            evt.AddParam("oriName", oriName);
            evt.AddParam("count", count);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }

        public void SetGoods(string oriName, int count)
        {
            MainPlayerGoodsInfo info = null;
            Attribute.mGoodsList.TryGetValue(oriName, out info);
            if (info != null)
            {
                // Existing entries take the exact count, and a count of 0 or less removes them.
                // The event reports the requested count.
                info.mCount = count;
                if (info.mCount <= 0)
                {
                    info.mCount = 0;
                    Attribute.mGoodsList.Remove(oriName);
                }

                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_SET_GOODS);
                evt.AddParam("oriName", oriName);
                evt.AddParam("count", count);
                Singleton<EventManager>.GetSingleton().PostEvent(evt);

                if (PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN == Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(oriName).mAttribute)
                {
                    evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GOODS_SUIPIAN_SET);
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                }
            }
            else
            {
                // Unknown names go through AddGoods, which ignores counts of 0 or less and posts
                // its add event instead of the set event. For example, SetGoods("x", 0) on a
                // missing "x" does nothing.
                this.AddGoods(oriName, count);
            }
        }
        
        public string GetPlayerVaris(string name)
        {
            // Names over 40 characters are rejected with an error, and missing names read as "".
            // Callers cannot tell an empty value from an absent one.
            if (name.Length > 40)
            {
                UnityEngine.Debug.LogError("the name is too long,and the name is : " + name);
                return "";
            }
            string value = "";
            if (Attribute.mVaris.TryGetValue(name, out value))
                return value;
            else
                return "";
        }

        // 由于个域中数值有序列化要求设定SetPlayerVarisClient主要用来修改本地数据，SetPlayerVarisServer 用来修改服务器数据
        public void SetPlayerVaris(string name, string value)
        {
            // The server is updated only when the local value actually changed, so repeating the
            // same write costs no message.
            if (SetPlayerVarisClient(name, value))
                SetPlayerVarisServer(name, value);
        }

        bool SetPlayerVarisClient(string name, string value)
        {
            // Name and value are each limited to 40 characters. Longer input is logged and neither
            // stored nor sent.
            if (name.Length > 40)
            {
                UnityEngine.Debug.LogError("the name is too long,and the name is : " + name);
                return false;
            }

            if (value.Length > 40)
            {
                UnityEngine.Debug.LogError("the value is too long,and the value is : " + value);
                return false;
            }

            // Returns true only for a new name or a changed value.
            bool dataDirty = false;
            if (Attribute.mVaris.ContainsKey(name))
            {
                if (Attribute.mVaris[name] != value)
                {
                    Attribute.mVaris[name] = value;
                    dataDirty = true;
                }
            }
            else
            {
                Attribute.mVaris.Add(name, value);
                dataDirty = true;
            }
            return dataDirty;
        }
        void SetPlayerVarisServer(string name, string value)
        {
            // Sends a single name and value pair, without changing the local map.
            CMsgPlayerVaris varis = new CMsgPlayerVaris();
            varis.VariName = name;
            varis.VariValue = value;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgUpdatePlayerVariToServer, varis);
        }
        void SetPlayerVarisDelay(string name, string value)
        {
            // Queues the value for a later upload without touching mVaris or checking length.
            mPlayerVarisDelays[name] = value;
        }

        public void UpLoadPlayerVarisDelay()
        {
            // Each queued pair is sent as it stands, and the queue is emptied afterwards.
            foreach (var item in mPlayerVarisDelays)
            {
                SetPlayerVarisServer(item.Key, item.Value);
            }
            mPlayerVarisDelays.Clear();
        }

        public void DeletePlayerVaris(string name)
        {
            if (Attribute.mVaris.ContainsKey(name))
            {
                Attribute.mVaris.Remove(name);
            }

            // The delete message is sent even when the name was not stored locally.
            CMsgPlayerVaris varis = new CMsgPlayerVaris();
            varis.VariName = name;
            varis.IsDeleteVari = true;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgUpdatePlayerVariToServer, varis);
        }

        public int GetDailyTaskState(uint taskID)
        {
            // Returns 1 when the task is unknown or below its target, 2 when the target
            // mTaskArgument1 is met but the reward not taken, and 3 when met and taken. A task
            // marked rewarded but below target still gives 1.
            if (mCompleteMember.mAllDailyTaskInfo.ContainsKey(taskID))
            {
                DailyTaskInfo info = mCompleteMember.mAllDailyTaskInfo[taskID];
                if (!info.mIsPrized && info.mFinishTimes >= Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().GetPropertyCfg(taskID).mTaskArgument1)
                {
                    return 2;
                }
                else if (info.mIsPrized && info.mFinishTimes >= Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().GetPropertyCfg(taskID).mTaskArgument1)
                {
                    return 3;
                }
                else
                    return 1;
            }

            return 1;
        }

        public bool DailyTaskPromptState()
        {         

            // True as soon as any task is in state 2 of GetDailyTaskState: target met, reward not
            // taken.
            foreach (var value in mCompleteMember.mAllDailyTaskInfo)
            {
                if (!value.Value.mIsPrized && value.Value.mFinishTimes >= Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().GetPropertyCfg(value.Key).mTaskArgument1)
                {
                    return true;
                }
            }
            return false;
        }

        public bool OnceTaskPromptState()
        {
            return false;
        }

        public bool TeQuanFuLiPromptState()
        {
            // True when a bought ZhiZun card has not been claimed today, or when a TeQuan card is
            // still before its end time and not claimed today.
            if (
              (
              (PlayState.mainPlayer.Attribute.mHasBoughtZhiZunCard && !PlayState.mainPlayer.Attribute.mTodayHasAwardZhiZunCard)
              ||
              (PlayState.mainPlayer.Attribute.mTeQuanCardEndTime > CommonUtils.TimeNow && !PlayState.mainPlayer.Attribute.mTodayHasAwardTeQuanCard
              ))
              )
            {
                return true;
            }
            return false;
        }

        public bool OnceTaskCanGet(int taskID)
        {
            return false;
        }

        public bool HasCanUpgradeStar()
        {
            return false;
        }

        public bool CanUpgradeStar(uint WuJiangID)
        {
            return false;
        }

        public bool HasCanComposedWuJiang()
        {
            return false;
        }

        public bool FreeThreasure()
        {
            // Players below the level required by DrawBaoXiangProperty never get a free draw.
            if (PlayState.mainPlayer.Attribute.mLevel < Singleton<DrawBaoXiangProperty>.GetSingleton().mLevelRequire)
                return false;
            // With free JinBi draws left and no recorded draw time, a draw is free at once.
            if (Attribute.freeJinBiDrawTimeLeft != 0 && "" == Attribute.lastJBFreeDrawTime)
            {
                return true;
            }

            if (Attribute.freeJinBiDrawTimeLeft != 0)
            {               
                DateTime lastjbTime;
                // A time that fails to parse leaves lastjbTime at DateTime.MinValue, which makes
                // the elapsed time huge and the draw available. The cooldown is in minutes: with
                // 10, more than 600 seconds must have passed.
                DateTime.TryParseExact(Attribute.lastJBFreeDrawTime, "yyyy-MM-dd HH:mm:ss", null,new System.Globalization.DateTimeStyles(), out lastjbTime);
                if ((CommonUtils.TimeNow - lastjbTime).TotalSeconds > Singleton<DrawBaoXiangProperty>.GetSingleton().mJBFreeCD * 60)
                    return true;
            }

            // The ZuanShi free draw has no remaining-count check: it is free when never used or
            // when mZSFreeCD minutes have passed.
            if ("" == Attribute.lastZSFreeDrawTime)
            {
                return true;
            }
            DateTime lastzsTime;
            DateTime.TryParseExact(Attribute.lastZSFreeDrawTime, "yyyy-MM-dd HH:mm:ss", null, new System.Globalization.DateTimeStyles(), out lastzsTime);
            if ((CommonUtils.TimeNow - lastzsTime).TotalSeconds > Singleton<DrawBaoXiangProperty>.GetSingleton().mZSFreeCD * 60)
                return true;
            return false;
        }
        public bool DatingUnionTips()
        {
            return PlayState.mainPlayer.Attribute.mUnionJoinRequest;
        }

        #region 副本全部完成宝箱
        /// <summary>
        /// Values start at 1, so can_get is 2, getted is 3 and no is 4.
        /// </summary>
        public enum ChapterBaoXiangState
        {
            can_not_get =1, //不可领取
            can_get, //可领取
            getted, //已领取
            no //不包括
        }


        public ChapterBaoXiangState GetChapterStarBaoXiangState(int chapterID, EFBRegionLevel nanDu, int index)
        {
            // A chapter with no stored status counts as 0, with no boxes taken.
            int prizeState = 0;
            if (PlayState.mainPlayer.Attribute.mFBCapterStarBaoXiangPrizeStatus.ContainsKey(chapterID))
            {
                prizeState = PlayState.mainPlayer.Attribute.mFBCapterStarBaoXiangPrizeStatus[chapterID];
            }

            // Status bits: normal boxes 1 to 3 use bits 0 to 2, other difficulties bits 3 to 5.
            // Box 2 on a harder difficulty checks bit 4, mask 16.
            int bitIndex = (index-1) + (EFBRegionLevel.EFBRL_NORMAL == nanDu ? 0 : 3);
            if ((prizeState & (1 << bitIndex)) != 0)
                return ChapterBaoXiangState.getted;

            int maxStar = 0;
            // Three stars per stage, so maxStar is the stage count times 3.
            if (nanDu == EFBRegionLevel.EFBRL_NORMAL)
                maxStar = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPuTongGuanKaCount(chapterID) * 3;
            else
                maxStar = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetJinYingGuanKaID(chapterID).Count * 3;

            // Box i needs a third of the stars per box step, which is stage count times i: with 8
            // normal stages (24 stars), box 2 needs at least 16.
            if (ChapterGuanKaCommonInfo.GetChapterXinJi(chapterID, nanDu) < maxStar / 3 * index)
                return ChapterBaoXiangState.can_not_get;

            return ChapterBaoXiangState.can_get;
        }

        public int ChapterStarBaoXiangCanGetCount(int chapterID, EFBRegionLevel nanDu)
        {
            int openCount = 0;

            // Counts how many of the three boxes are claimable now.
            for (int i = 1; i <= 3; i++)
            {
                if (ChapterBaoXiangState.can_get == GetChapterStarBaoXiangState(chapterID, nanDu, i))
                    openCount++;
            }
            return openCount;
        }

        public bool CanGetChapterStarBaoXiang(EFBRegionLevel nanDu)
        {
            int chaperOpenCount = 0;
            if (EFBRegionLevel.EFBRL_NORMAL == nanDu)
                chaperOpenCount = ChapterGuanKaCommonInfo.PuTongChapterOpenCount();
            else
                chaperOpenCount = ChapterGuanKaCommonInfo.JinYinChapterOpenCount();
            // Chapters are numbered from 1 up to the count of open chapters for that difficulty.
            for (int i = 1; i <= chaperOpenCount; i++)
            {
                if (ChapterStarBaoXiangCanGetCount(i, nanDu) > 0)
                    return true;
            }
            return false;
        }

        public bool CanGetChapterStarBaoXiang()
        {
            return CanGetChapterStarBaoXiang(EFBRegionLevel.EFBRL_NORMAL) || CanGetChapterStarBaoXiang(EFBRegionLevel.EFBRL_DIFFICET);
        }
#endregion 副本全部完成宝箱

        #region 副本通关宝箱
        public int ChapterPassBaoXiangState(int zjid, EFBRegionLevel nanDu)
        {
            // Only the normal difficulty has pass boxes, and other values return 0. A stored state
            // is returned as is.
            if (EFBRegionLevel.EFBRL_NORMAL == nanDu)
            {
                int state;
                if (!PlayState.mainPlayer.Attribute.mFBChapterPassBaoXiangState.TryGetValue(zjid, out state))
                {
                    int maxGK = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPuTongGuanKaCount(zjid);

                    // Without a stored state, the last stage id is built as chapter, then "0",
                    // then the two-digit stage number, then "1": chapter 3 with 8 stages gives
                    // 30081. The result is 1 if that stage is passed, else -1.
                    if (ChapterGuanKaCommonInfo.GuanKaHasPassed(int.Parse(string.Format("{0}0{1:D2}1", zjid, maxGK))))
                        state = 1;
                    else
                        state = -1;
                }

                return state;
            }
            return 0;
        }
        public bool CanGetChapterPassBaoXiang(EFBRegionLevel nanDu)
        {
            //是否有可以领取的副本通关宝箱
            int chaperOpenCount = 0;
            // Any difficulty other than normal leaves the chapter count at 0 and so returns false.
            if (EFBRegionLevel.EFBRL_NORMAL == nanDu)
                chaperOpenCount = ChapterGuanKaCommonInfo.PuTongChapterOpenCount();
            else
                chaperOpenCount = 0;
            for (int i = 1; i <= chaperOpenCount; i++)
            {
                if (ChapterPassBaoXiangState(i, nanDu) == 1)
                    return true;
            }
            return false;
        }

        public bool CanGetChapterPassBaoXiang()
        {
            return CanGetChapterPassBaoXiang(EFBRegionLevel.EFBRL_NORMAL) || CanGetChapterPassBaoXiang(EFBRegionLevel.EFBRL_DIFFICET);
        }

        #endregion 副本通关宝箱

        public bool IsCanCallCardByZHJ(int cardtype)
        {
            CardPoolProperty cp = Singleton<CardPoolCfgMgr>.GetSingleton().GetcardProty();
            if (cardtype == 0)
            {
                // Type 0 needs at least CheckCardByBuleForArch of its goods, type 1 needs at least
                // one of its own goods, and any other type returns false.
                return CommonUtils.GetGoodsCount(cp.BuleCallCardForFreeGoodsID) >= cp.CheckCardByBuleForArch;
            }
            else if (cardtype == 1)
            {
                return CommonUtils.GetGoodsCount(cp.RedCallCardForFreeGoodsID) > 0;
            }

            return false;
        }

        /// <summary>
        /// Same numbering as ChapterBaoXiangState: can_not_get is 1.
        /// </summary>
        public enum HuoYueBaoXiangState
        {
            can_not_get = 1, //不可领取
            can_get, //可领取
            getted, //已领取
        }

        //修改翅膀显示
        public override void RefreshEquipEffect()
        {
            //在有翅膀的情况下去掉英雄的翅膀
            for (int i = 0; i < mCompleteMember.WuJiangData.Count; i++)
            {
                // If the model's ResId matches an owned WuJiang's config uId, its ChiBang is
                // hidden. With no match the model is left as it is.
                if (ResId == (uint)mCompleteMember.WuJiangData[i].WuJiangCfg.uId)
                {
                    this.model.EnableChiBang(false, "", Vector3.zero);
                    return;
                }

            }
        }

        //检查对应的活跃宝箱是否能领取
        public HuoYueBaoXiangState CheckHuoYueBaoXiangState(int HuoYueIndex)
        {
            // Only can_not_get or can_get can come back, never getted. A box is claimable when
            // HuoYueValue reaches its threshold and that threshold is not yet in GetHuoYuePrize,
            // which stores thresholds rather than indices.
            HuoYueBaoXiangState Ret = HuoYueBaoXiangState.can_not_get;
            if (PlayState.mainPlayer.Attribute.HuoYueValue >= Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().listHuoYueProperty[HuoYueIndex].iHuoyue &&
                !PlayState.mainPlayer.Attribute.GetHuoYuePrize.Contains(
                Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().listHuoYueProperty[HuoYueIndex].iHuoyue))
            {
                Ret = HuoYueBaoXiangState.can_get;

            }
            return Ret;
        }

        /// <summary>
        /// A sweep needs three stars and at least one play left on that stage.
        /// </summary>
        public bool CanSaoDangFB(int regionLevelID)
        {
            //没有3星 不能扫荡
            if (!PlayState.mainPlayer.Attribute.mFBStarList.ContainsKey(regionLevelID) || PlayState.mainPlayer.Attribute.mFBStarList[regionLevelID].Stars < 3)
                return false;

            if (PlayState.mainPlayer.Attribute.mFBStarList[regionLevelID].mFBPlayTimeLeft < 1)
                return false;

            // times is fixed at 1, so both cost figures are equal. The last digit of the id picks
            // the difficulty and the rest is the region id: 10052 gives difficulty 2 in region
            // 1005.
            int times = 1;
            //难度
            int nanDu = regionLevelID % 10;
            RegionPropertyCfg rp = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)regionLevelID / 10);
            uint costEnery = 0;
            uint costEnery1 = 0;
            // Only difficulties 1 and 2 have a cost. Any other digit leaves the cost at 0 and
            // passes the energy check.
            if (nanDu == 1)
            {
                costEnery = Singleton<GlobalSetup>.GetSingleton().mNormalCostEnery * (uint)times;
                costEnery1 = Singleton<GlobalSetup>.GetSingleton().mNormalCostEnery;
            }
            else if (nanDu == 2)
            {
                costEnery = Singleton<GlobalSetup>.GetSingleton().mHardCostEnery * (uint)times;
                costEnery1 = Singleton<GlobalSetup>.GetSingleton().mHardCostEnery;
            }

            if (PlayState.mainPlayer.Attribute.mCurTiLi < costEnery1 || PlayState.mainPlayer.Attribute.mCurTiLi < costEnery)
                return false;

            return true;
        }
        public bool hasBaoXiang()
        {
            // True if any held goods has a config of type BAO_XIANG. Names without a config are
            // skipped.
            foreach (var value in Attribute.mGoodsList)
            {
                GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(value.Key);
                if (cfg != null &&
                     cfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_BAO_XIANG)
                {
                    return true;
                }
            }

            return false;
        }
        public bool hasVIPRewards()
        {
            // Checks each VIP level from 1 up to the current one and returns true at the first
            // level whose reward goods are not yet taken.
            for (int i = 1; i <= Singleton<VipManager>.GetSingleton().GetVIPLevel(); i++)
            {
                if (!this.Attribute.isRewardGoodsGeted(i))
                {
                    return true;
                }
            }

            return false;
        }

        public void Update1stChongZhiFlag()
        {
            // Set when UserPayCfg reports a non-zero first top-up amount.
            Attribute.mHas1stChongZhi = UserPayCfg.GetCur1stChongZhiRMB() != 0;
        }

        public void RefreshTimePayActiveWithMoney(string value)
        {
            // Format: entries split by '_', each "id,...|number". Only the first comma field of
            // the left part is kept: "101,0|50_102,0|80" gives {101: 50, 102: 80}. An empty string
            // only clears the map, a null value throws, and a repeated id makes Add throw.
            Attribute.timePayActiveWithMoney.Clear();
            if (value.Equals(""))
            {
                return;
            }
            string[] oneCondition = value.Split(new char[] { '_' });
            foreach (string str1 in oneCondition)
            {
                string[] arr2 = str1.Split(new char[] { '|' });
                Attribute.timePayActiveWithMoney.Add(System.Convert.ToInt32(arr2[0].Split(new char[] { ',' })[0]), System.Convert.ToInt32(arr2[1]));
            }
        }
        public void RefreshTimePayActiveAward(string value)
        {
            // Entries with the same id are grouped into one list: "7,0|1_7,0|2" gives {7: [1, 2]}.
            Attribute.timePayActiveAward.Clear();
            if (value.Equals(""))
            {
                return;
            }
            string[] awardInfo = value.Split(new char[] { '_' });
            foreach (string entry in awardInfo)
            {
                string[] act = entry.Split(new char[] { '|' });
                int conditionID = System.Convert.ToInt32(act[0].Split(new char[] { ',' })[0]);
                List<int> subIDs = null;
                if (Attribute.timePayActiveAward.ContainsKey(conditionID))
                {
                    subIDs = Attribute.timePayActiveAward[conditionID];
                }
                else
                {
                    subIDs = new List<int>();
                    Attribute.timePayActiveAward.Add(conditionID, subIDs);
                }
                subIDs.Add(System.Convert.ToInt32(act[1]));
            }
        }

        public void RefreshTimeDayPayActiveWithDay(string value)
        {
            // Same "id,...|number" format as RefreshTimePayActiveWithMoney.
            Attribute.timeDayPayActiveWithDay.Clear();
            if (value.Equals(""))
            {
                return;
            }
            string[] oneCondition = value.Split(new char[] { '_' });
            foreach (string str1 in oneCondition)
            {
                string[] arr2 = str1.Split(new char[] { '|' });
                Attribute.timeDayPayActiveWithDay.Add(System.Convert.ToInt32(arr2[0].Split(new char[] { ',' })[0]), System.Convert.ToInt32(arr2[1]));
            }
        }
        public void RefreshTimeDayPayActiveAward(string value)
        {
            // Same grouping as RefreshTimePayActiveAward.
            Attribute.timeDayPayActiveAward.Clear();
            if (value.Equals(""))
            {
                return;
            }
            string[] awardInfo = value.Split(new char[] { '_' });
            foreach (string entry in awardInfo)
            {
                string[] act = entry.Split(new char[] { '|' });
                int conditionID = System.Convert.ToInt32(act[0].Split(new char[] { ',' })[0]);
                List<int> subIDs = null;
                if (Attribute.timeDayPayActiveAward.ContainsKey(conditionID))
                {
                    subIDs = Attribute.timeDayPayActiveAward[conditionID];
                }
                else
                {
                    subIDs = new List<int>();
                    Attribute.timeDayPayActiveAward.Add(conditionID, subIDs);
                }
                subIDs.Add(System.Convert.ToInt32(act[1]));
            }
        }


        public void RefreshTimeWujiangActivityWithNum(string value)
        {
            // Here the right part is also comma-separated and its second field is kept: "5,0|3,9"
            // gives {5: 9}.
            Attribute.timeWujiangActivityWithNum.Clear();
            if (value.Equals(""))
            {
                return;
            }
            string[] oneCondition = value.Split(new char[] { '_' });
            foreach (string str1 in oneCondition)
            {
                string[] arr2 = str1.Split(new char[] { '|' });
                Attribute.timeWujiangActivityWithNum.Add(System.Convert.ToInt32(arr2[0].Split(new char[] { ',' })[0]), System.Convert.ToInt32(arr2[1].Split(new char[]{','})[1]));
            }
        }

        public void RefreshTimeWujiangActivityAward(string value)
        {
            // Same shape as RefreshTimeWujiangActivityWithNum: one value per id, taken from the
            // second comma field on the right.
            Attribute.timeWujiangActivityAward.Clear();
            if (value.Equals(""))
            {
                return;
            }
            string[] awardInfo = value.Split(new char[] { '_' });
            foreach (string entry in awardInfo)
            {
                string[] act = entry.Split(new char[] { '|' });
                Attribute.timeWujiangActivityAward.Add(System.Convert.ToInt32(act[0].Split(new char[] { ',' })[0]), System.Convert.ToInt32(act[1].Split(new char[] { ',' })[1]));
            }
        }

        //VIP礼包领取信息
        public void RefreshVIPAward(string value)
        {
            // Groups reward ids per VIP entry, in the same format as RefreshTimePayActiveAward.
            Attribute.timeVipActivityAward.Clear();
            if (value.Equals(""))
            {
                return;
            }
            string[] awardInfo = value.Split(new char[] { '_' });
            foreach (string entry in awardInfo)
            {
                string[] act = entry.Split(new char[] { '|' });
                int conditionID = System.Convert.ToInt32(act[0].Split(new char[] { ',' })[0]);
                List<int> subIDs = null;
                if (Attribute.timeVipActivityAward.ContainsKey(conditionID))
                {
                    subIDs = Attribute.timeVipActivityAward[conditionID];
                }
                else
                {
                    subIDs = new List<int>();
                    Attribute.timeVipActivityAward.Add(conditionID, subIDs);
                }
                subIDs.Add(System.Convert.ToInt32(act[1]));
            }
        }
        public void RefreshTimeOptionalChargeActivityCouldAwardNum(string value)
        {
            // Builds a nested map: "4,0|11,2" gives {4: {11: 2}}. A repeated inner id under the
            // same outer id makes Add throw.
            Attribute.timeOptionalChargeActivityCouldAwardNum.Clear();
            if (value.Equals(""))
            {
                return;
            }
            string[] oneCondition = value.Split(new char[] { '_' });
            foreach (string str1 in oneCondition)
            {
                string[] arr2 = str1.Split(new char[] { '|' });
                int id1 = System.Convert.ToInt32(arr2[0].Split(new char[] { ',' })[0]);
                int id2 = System.Convert.ToInt32(arr2[1].Split(new char[] { ',' })[0]);
                int number = System.Convert.ToInt32(arr2[1].Split(new char[] { ',' })[1]);
                Dictionary<int ,int> info = null;

                if (Attribute.timeOptionalChargeActivityCouldAwardNum.ContainsKey(id1))
                {
                    info = Attribute.timeOptionalChargeActivityCouldAwardNum[id1];
                }
                else
                {
                    info = new Dictionary<int, int>();
                    Attribute.timeOptionalChargeActivityCouldAwardNum.Add(id1, info);
                }
                info.Add(id2, number);
            }
        }

        public void RefreshTimeOptionalChargeActivityHaveAwardNum(string value)
        {
            // Same nested parse as RefreshTimeOptionalChargeActivityCouldAwardNum, into the map of
            // claimed counts.
            Attribute.timeOptionalChargeActivityHaveAwardNum.Clear();
            if (value.Equals(""))
            {
                return;
            }
            string[] oneCondition = value.Split(new char[] { '_' });
            foreach (string str1 in oneCondition)
            {
                string[] arr2 = str1.Split(new char[] { '|' });
                int id1 = System.Convert.ToInt32(arr2[0].Split(new char[] { ',' })[0]);
                int id2 = System.Convert.ToInt32(arr2[1].Split(new char[] { ',' })[0]);
                int number = System.Convert.ToInt32(arr2[1].Split(new char[] { ',' })[1]);
                Dictionary<int, int> info = null;

                if (Attribute.timeOptionalChargeActivityHaveAwardNum.ContainsKey(id1))
                {
                    info = Attribute.timeOptionalChargeActivityHaveAwardNum[id1];
                }
                else
                {
                    info = new Dictionary<int, int>();
                    Attribute.timeOptionalChargeActivityHaveAwardNum.Add(id1, info);
                }
                info.Add(id2, number);
            }
        }

        public void RefreshTimeLimitBuyActivityWithNum(string value)
        {
            // Like the nested parse above, but the inner key stays a string, so it is never
            // converted to a number.
            Attribute.timeLimitBuyActivityWithNum.Clear();
            if (value.Equals(""))
            {
                return;
            }
            string[] oneCondition = value.Split(new char[] { '_' });
            foreach (string str1 in oneCondition)
            {
                string[] arr2 = str1.Split(new char[] { '|' });
                int id1 = System.Convert.ToInt32(arr2[0].Split(new char[] { ',' })[0]);
                string id2 = arr2[1].Split(new char[] { ',' })[0];
                int number = System.Convert.ToInt32(arr2[1].Split(new char[] { ',' })[1]);
                Dictionary<string, int> info = null;

                if (Attribute.timeLimitBuyActivityWithNum.ContainsKey(id1))
                {
                    info = Attribute.timeLimitBuyActivityWithNum[id1];
                }
                else
                {
                    info = new Dictionary<string, int>();
                    Attribute.timeLimitBuyActivityWithNum.Add(id1, info);
                }
                info.Add(id2, number);
            }
        }

        public void RefreshTimeLimitBuyActivityAward(string value)
        {
            // Groups the raw right-hand strings per id, without any number conversion.
            Attribute.timeLimitBuyActivityAward.Clear();
            if (value.Equals(""))
            {
                return;
            }
            string[] awardInfo = value.Split(new char[] { '_' });
            foreach (string entry in awardInfo)
            {
                string[] act = entry.Split(new char[] { '|' });
                int conditionID = System.Convert.ToInt32(act[0].Split(new char[] { ',' })[0]);
                List<string> subIDs = null;
                if (Attribute.timeLimitBuyActivityAward.ContainsKey(conditionID))
                {
                    subIDs = Attribute.timeLimitBuyActivityAward[conditionID];
                }
                else
                {
                    subIDs = new List<string>();
                    Attribute.timeLimitBuyActivityAward.Add(conditionID, subIDs);
                }
                subIDs.Add(act[1]);
            }
        }

        public void RefreshTimeConsumeActiveWithZuanShi(string value)
        {
            // Same "id,...|number" format as RefreshTimePayActiveWithMoney.
            Attribute.timeConsumeActiveWithZuanShi.Clear();
            if (value.Equals(""))
            {
                return;
            }
            string[] oneCondition = value.Split(new char[] { '_' });
            foreach (string str1 in oneCondition)
            {
                string[] arr2 = str1.Split(new char[] { '|' });
                Attribute.timeConsumeActiveWithZuanShi.Add(System.Convert.ToInt32(arr2[0].Split(new char[] { ',' })[0]), System.Convert.ToInt32(arr2[1]));
            }
        }

        public void RefreshTimeConsumeActiveAward(string value)
        {
            // Same grouping as RefreshTimePayActiveAward.
            Attribute.timeConsumeActiveAward.Clear();
            if (value.Equals(""))
            {
                return;
            }
            string[] awardInfo = value.Split(new char[] { '_' });
            foreach (string entry in awardInfo)
            {
                string[] act = entry.Split(new char[] { '|' });
                int conditionID = System.Convert.ToInt32(act[0].Split(new char[] { ',' })[0]);
                {
                    List<int> subIDs = null;
                    if (Attribute.timeConsumeActiveAward.ContainsKey(conditionID))
                    {
                        subIDs = Attribute.timeConsumeActiveAward[conditionID];
                    }
                    else
                    {
                        subIDs = new List<int>();
                        Attribute.timeConsumeActiveAward.Add(conditionID, subIDs);
                    }
                    subIDs.Add(System.Convert.ToInt32(act[1]));
                }
            }
        }
        
        #region 是否拥有双倍卡
        public bool hasDoublePayCard()
        {
            // True if any held goods has a config of type DOUBLE_CHARGECARD. Names without a
            // config are skipped.
            foreach (var value in Attribute.mGoodsList)
            {
                GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(value.Key);
                if (cfg != null &&
                     cfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_DOUBLE_CHARGECARD)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region kengwei data
        public KengWeiInfo GetKengWeiInfoByJob(eFormationJob job)
        {
            // Returns null for a job with no KengWei entry.
            KengWei info = null;
            mCompleteMember.KengWeiData.TryGetValue(job, out info);
            if (info == null)
                return null;
            else
                return info.mKengWeiInfo;
        }

        public bool GetKengweiEquipment(eFormationJob job)
        {
            KengWei info = null;
            mCompleteMember.KengWeiData.TryGetValue(job, out info);
            if (info == null)
                return false;
            else
            {
                // Equipment counts only when the array exists and has exactly six entries.
                if(info.mKengWeiInfo.Equipments == null || info.mKengWeiInfo.Equipments.Length != 6)
                { //坑位并没有对应的装备信息
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        public KengWei GetKengWeiByJob(eFormationJob job)
        {
            KengWei info = null;
            mCompleteMember.KengWeiData.TryGetValue(job, out info);
            if (info == null)
                return null;
            else
                return info;
        }
        #endregion
        //魔纹库
        public FuWen GetFuWenByPos(int pos)
        {
            // Keys start at 1, as set up in UnPackData. A missing position returns null.
            FuWen info = null;
            mCompleteMember.FuWenData.TryGetValue(pos, out info);
            if (info == null)
                return null;
            else
                return info;
        }

        #region Energy
        public void UpdateEnergy(float fdeltaTime)
        {
            // Uses Time.unscaledDeltaTime, not the argument, so regeneration ignores
            // Time.timeScale. At a rate of 2, half a second adds 1. Nothing is added once current
            // energy reaches the maximum.
            if (Attribute.mCurEnergy < Attribute.mMaxEnergy)
            {
                ModifyEnergy(Time.unscaledDeltaTime * mEnergyIncRatio);
            }
        }
        public override void UpdateEnergyIncRatio(float energyIncRatio)
        {
            mEnergyIncRatio = energyIncRatio;
        }

        public void SetEnergyBySever(float energy, float energyLimit = 0)
        {
            // The maximum changes only when a positive limit is given. The current value is not
            // clamped to it.
            Attribute.mCurEnergy = energy;
            if (energyLimit > 0)
                Attribute.mMaxEnergy = energyLimit;
        }

        public float ModifyEnergy(float energy, bool beyondMaxEnergy = false, bool isKeepUpdateValue = false)
        {
            float effectEnergy = 0;
            //负值时超过最大量
            if (energy < 0 || beyondMaxEnergy)
            {
                Attribute.mCurEnergy += energy;
                effectEnergy = energy;
            }
            //正值时不超过最大量
            else
            {
                // A plain gain is capped at the maximum and returns the part actually applied:
                // with 8 of 10, adding 5 sets 10 and returns 2. At or above the maximum, a gain
                // adds nothing and returns 0.
                float targetEnergy = Attribute.mCurEnergy + energy;
                if (Attribute.mCurEnergy < Attribute.mMaxEnergy)
                {
                    if (targetEnergy > Attribute.mMaxEnergy)
                    {
                        effectEnergy = Attribute.mMaxEnergy - Attribute.mCurEnergy;
                        Attribute.mCurEnergy = Attribute.mMaxEnergy;
                    }
                    else
                    {
                        effectEnergy = energy;
                        Attribute.mCurEnergy = targetEnergy;
                    }
                }
            }

            // Energy never stays below zero, but the returned value is still the full requested
            // spend.
            if (Attribute.mCurEnergy < 0)
            {
                Attribute.mCurEnergy = 0;
            }

            // EN_USE_ENERGY is posted only for spends of 1 or more: -0.5 posts nothing.
            if (energy <= -1f)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_USE_ENERGY);
                evt.AddParam("Energy", -energy);
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }

            return effectEnergy;
        }

        public void ModifyEnergyMax(float addMaxValue)
        {
            // If the maximum drops below the current energy, the current energy is lowered to
            // match.
            Attribute.mMaxEnergy += addMaxValue;
            if (Attribute.mCurEnergy > Attribute.mMaxEnergy)
            {
                Attribute.mCurEnergy = Attribute.mMaxEnergy;
            }
        }

        public void ClearEnergy()
        {
            Attribute.mCurEnergy = 0;
        }

        public void ResetMaxEnergy()
        {
            Attribute.mMaxEnergy = Singleton<FightCfg>.GetSingleton().mEnergyMax;
        }

        public void ResetEnergy()
        {
            // The starting energy comes from the current region's configuration.
            Attribute.mCurEnergy = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(PlayState.regionResId).mInitEnergy;
        }
        #endregion

        #region 组队阵型/按职业
        public EmBattleInfo GetEmBattle(eFormationType emType)
        {
            // The formation type's integer value is used directly as the array index.
            return mCompleteMember.EmBattles[(int)emType];
        }

        public int GetEmWuJiang(eFormationType emType, eFormationJob job)
        {
            return mCompleteMember.EmBattles[(int)emType].mEmWuJiang[(int)job];
        }

        public int GetFirstWuJingIndex(eFormationType emType)
        {
            // Job slots start at 1. Returns the first positive WuJiang id, or 0 when none: for [0,
            // 0, 7, 4] it returns 7.
            for (int i = 1; i < mCompleteMember.EmBattles[(int)emType].mEmWuJiang.Length; ++i)
            {
                if (mCompleteMember.EmBattles[(int)emType].mEmWuJiang[i] > 0)
                {
                    return mCompleteMember.EmBattles[(int)emType].mEmWuJiang[i];
                }
            }

            return 0;
        }

        public int GetWuJiangCount(eFormationType emType)
        {
            int count = 0;
            // Counts slots from 1 holding a positive id: [0, 0, 7, 4] gives 2.
            for (int i = 1; i < mCompleteMember.EmBattles[(int)emType].mEmWuJiang.Length; i++)
            {
                if(mCompleteMember.EmBattles[(int)emType].mEmWuJiang[i] > 0)
                {
                    count++;
                }
            }
            return count;
        }

        public eFormationJob GetFirstWuJingeFormationJob(eFormationType emType)
        {
            // Returns the job of the first filled slot, job 2 for [0, 0, 7, 4], or EFJ_NONE when
            // empty.
            for (int i = 1; i < mCompleteMember.EmBattles[(int)emType].mEmWuJiang.Length; ++i)
            {
                if (mCompleteMember.EmBattles[(int)emType].mEmWuJiang[i] > 0)
                {
                    return (eFormationJob)i;
                }
            }

            return eFormationJob.EFJ_NONE;
        }
        #endregion

        public bool IsCanEquipChouJiangForFree()
        {
            // A free draw is available while ZSFreeDrawCount is above zero.
            if (PlayState.mainPlayer.mCompleteMember.drawRewardinfo.ZSFreeDrawCount > 0)
                return true;

            return false;
        }

        //装备是否可以强化
        public bool EquipMentIsCanStarUp(int Kengwei, int Eqpindex)
        {
            // Delegates the check for that KengWei job and equipment slot to
            // KengWeiEquipmentQiangHua.
            if (KengWeiEquipmentQiangHua.IsCanStarUpByEquipment((eFormationJob)Kengwei, Eqpindex) == true)//已有红点
            {
                return true;
            }
            return false;
        }

        public int GetKengWeiEquipStar(int kengweiindex, int equipindex)
        {
            return KengWeiEquipmentQiangHua.GetKengWeiEquipStar((eFormationJob)kengweiindex, equipindex);
        }

        
        //是否英雄可以升级
        public bool IsCanStarUpForWuJiang(int uid)
        {
            // Looks up by Index through GetWuJiangDataByID, so an unowned id returns false.
            WuJiangInfo Info = GetWuJiangDataByID(uid);
            if (Info != null)
            {
                // The star cap depends on PinZhi. Below the cap, the card and JinBi costs for the
                // current star count must both be covered.
                int MaxStarLevel = Singleton<HeroStarCfgMgr>.GetSingleton().GetMaxStarByPinZhi((int)Info.WuJiangCfg.mPinZhi);
                if (Info.Stars < MaxStarLevel)
                {
                    HeroStarUpCfg StarUpCfgInfo = Singleton<HeroStarCfgMgr>.GetSingleton().GetHeroStarUpCfg((int)Info.WuJiangCfg.mPinZhi, Info.Stars);
                    if (Info.WuJiangCardNum >= StarUpCfgInfo.hCardConsume && Attribute.mCurJinBi >= StarUpCfgInfo.hGoldConsume)
                    {
                        return true;
                    }
                    else
                    {
                        return false;

                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;

            }
        }
        public int GetKengWeiJinJieIndex()
        {
            // Passes through the value JieyinUI.IsCanJinJieTimes computes.
            return JieyinUI.IsCanJinJieTimes();
        }

        #endregion

    }
}
