/*
 * Groups per-player client state into one object: two small info classes and a
 * MainPlayerCompleteMember. MainPlayerCompleteMember holds formation overrides, auto-battle flags,
 * shop slots, task dictionaries, union data and per-formation power lists. Most members are bare
 * public fields that other code fills. The few methods map a shop type to a slot, read and change
 * formation overrides (optionally sending MsgFormationUse through NetworkManager), and count union
 * members by job. The auto-battle switch goes through a property that also writes the player
 * variable AUTOF, may show a one-time prompt, and posts EN_AUTO_BATTLE_REFRESH.
 */
using System.Collections.Generic;
using UnityEngine;
// ReSharper disable once RedundantUsingDirective
using System;
using NetProto;
using Message = NetProto;

namespace PridaTec
{
    public class RelicInfo
    {
        public RelicInfo(int _RelicID)
        {
            RelicID = _RelicID;
        }
        public int RelicID;
    }
    
    public class NextLoginReward
    {
        public bool IsGet;
        public bool DrawSecondDayLoginEnable;
    }

    /// <summary>
    /// 玩家附属信息结构体
    /// </summary>
    public class MainPlayerCompleteMember
    {
        public bool mCreateFromUpdateResID = false;

        public TimeSpan mSkillPointRetrieveTime;

        public bool mSignNeedPrompt = false;

        public EmBattleInfo[] EmBattles;

        /// <summary>
        /// Backing field for AutoBattleEnable. Writing it directly skips the AUTOF player variable,
        /// the prompt and the refresh event, so code should go through the property.
        /// </summary>
        private bool mAutoBattleEnable = false;

        /// <summary>
        /// Maps a formation type to the type used in its place. GetFormationType falls back to the
        /// key itself, so an empty map means every type uses itself.
        /// </summary>
        public Dictionary<eFormationType, eFormationType> mCurKaZuFangAn = new Dictionary<eFormationType, eFormationType>();

        /// <summary>
        /// Per-mode auto-battle switches kept apart from AutoBattleEnable; unlike it, setting these
        /// runs no side effects here.
        /// </summary>
        public bool  BOBAutoBattleEnable= false;
        public bool  UnionPVPAutoBattleEnable= false;
        public bool UnionBossAutoBattleEnable = false;
        public bool JieBiaoAutoBattleEnable = false;
        public bool MirrorAutoBattleEnable = false;
        public bool QiangKuangAutoBattleEnable = false;
        public bool CloneZhanAutoBattleEnable = false;

        public bool bHadLevelUpdateOnNetworkFrame = false;
        public string mCurNaviGoal = "";

        public float mEnergyRecoverTime = 0;

        public bool AutoCastSpellEnable = true;
        public bool PVPAutoCastSpellEnable = true;
        public int mRelicPlayTimeLeft = 0;
        public int MaxFightPow;
        public int CurBuffId = 0;
        public int CurGetVipGift = -1;
        public Message.MsgShiLianPlayerData mMsgShiLianPlayerData;
        public int mCurStagePrizeID;
        public bool mGetCurStagePrize;
        public bool mCurStageOpen;
        public int mCurStageValue;
        /// <summary>
        /// These containers are created together with the object, so GetJingYingCount and
        /// GetFuHuiZhangCount see an empty list rather than null unless the field is replaced.
        /// </summary>
        public UnionDetailInfo mUnionDetailInfo = new UnionDetailInfo();
        public List<RelicInfo> mRelicInfos = new List<RelicInfo>();
        public DrawRewardInfo drawRewardinfo = new DrawRewardInfo();
        public List<WuJiangInfo> WuJiangData = new List<WuJiangInfo>();
        public Dictionary<eFormationJob, KengWei> KengWeiData = new Dictionary<eFormationJob, KengWei>();
        public Dictionary<int, FuWen> FuWenData = new Dictionary<int, FuWen>();

        /// <summary>
        /// Starts true, so daily task info counts as needing a server sync until some caller clears
        /// it; mAllOnceTaskInfoNeedSyncServer below works the same way.
        /// </summary>
        public bool mAllDailyTaskInfoNeedSyncServer = true;
        public Dictionary<uint, DailyTaskInfo> mAllDailyTaskInfo = new Dictionary<uint, DailyTaskInfo>();

        public bool mAllOnceTaskInfoNeedSyncServer = true;
        public Dictionary<uint, OnceTaskInfo> mAllOnceTaskInfo = new Dictionary<uint, OnceTaskInfo>();

        /// <summary>
        /// Five slots that GetShopInfo indexes by EShopType minus one. Only type values 1 to 5 map
        /// to a slot; any other value throws IndexOutOfRangeException.
        /// </summary>
        public ShopInfo[] mShopInfo = new ShopInfo[]{
            new ShopInfo()
           ,new ShopInfo()
           ,new ShopInfo()
           ,new ShopInfo()
           ,new ShopInfo()
        };

        public SignInInfo mSignInInfo = new SignInInfo();

        public ArenaInfo mArenaInfo = new ArenaInfo();

        public PyxInfo mPyxInfo = new PyxInfo();

        public ActivityStatusInfo activityStatusInfo = new ActivityStatusInfo();

        public ExchangeInATimeInfo exchangeInATimeInfo = new ExchangeInATimeInfo();

        public RankListInfo rankListInfo = new RankListInfo();

        public List<Message.MsgGuideExecuteScript> mGuideExecuteScript = new List<Message.MsgGuideExecuteScript>();
        /// <summary>
        /// One power list per formation type, each started empty and kept separately from the
        /// others.
        /// </summary>
        public List<Message.MsgUpdateFightPower.kwData> mFORMATION_TYPE_NORMALBattleEffectiveness = new List<Message.MsgUpdateFightPower.kwData>();
        public List<Message.MsgUpdateFightPower.kwData> mFORMATION_TYPE_QIECUOBattleEffectiveness = new List<Message.MsgUpdateFightPower.kwData>();
        public List<Message.MsgUpdateFightPower.kwData> mFORMATION_TYPE_TEAM_FBBattleEffectiveness = new List<Message.MsgUpdateFightPower.kwData>();
        public List<Message.MsgUpdateFightPower.kwData> mFORMATION_TYPE_BATTLEBattleEffectiveness = new List<Message.MsgUpdateFightPower.kwData>();
        public List<Message.MsgUpdateFightPower.kwData> mFORMATION_TYPE_DAZHUANGBattleEffectiveness = new List<Message.MsgUpdateFightPower.kwData>();
        public List<Message.MsgUpdateFightPower.kwData> mFORMATION_TYPE_OUTDOORBattleEffectiveness = new List<Message.MsgUpdateFightPower.kwData>();
        public List<Message.MsgUpdateFightPower.kwData> mFORMATION_TYPE_PAOKUBattleEffectiveness = new List<Message.MsgUpdateFightPower.kwData>();
        public List<Message.MsgUpdateFightPower.kwData> mFORMATION_TYPE_ZHAOCHABattleEffectiveness = new List<Message.MsgUpdateFightPower.kwData>();
        public List<Message.MsgUpdateFightPower.kwData> mFORMATION_TYPE_ARENA_1BattleEffectiveness = new List<Message.MsgUpdateFightPower.kwData>();
        public List<Message.MsgUpdateFightPower.kwData> mFORMATION_TYPE_ARENA_2BattleEffectiveness = new List<Message.MsgUpdateFightPower.kwData>();
        public List<Message.MsgUpdateFightPower.kwData> mFORMATION_TYPE_ARENA_3BattleEffectiveness = new List<Message.MsgUpdateFightPower.kwData>();
        public List<Message.MsgUpdateFightPower.kwData> mFORMATION_TYPE_XIAGUBattleEffectiveness = new List<Message.MsgUpdateFightPower.kwData>();
        public List<Message.MsgUpdateFightPower.kwData> mFORMATION_TYPE_ShiLianBattleEffectiveness = new List<Message.MsgUpdateFightPower.kwData>();
        public List<Message.MsgUpdateFightPower.kwData> mFORMATION_TYPE_LXJJCJinGongBattleEffectiveness = new List<Message.MsgUpdateFightPower.kwData>();
        public List<Message.MsgUpdateFightPower.kwData> mFORMATION_TYPE_LXJJCFangShouBattleEffectiveness = new List<Message.MsgUpdateFightPower.kwData>();

        public bool CurUsRDTips = true;

        public HeadFrame mHeadFrame = new HeadFrame();

        public bool mYingDaoOpen = true;
        public bool mYuYinOpen = true;
        public NextLoginReward mNextLoginReward = new NextLoginReward();
        public ShopInfo GetShopInfo(Message.EShopType type)
        {
            // Shop types are 1-based here: type 1 returns mShopInfo[0] and type 5 returns
            // mShopInfo[4].
            return mShopInfo[(int)type-1];
        }
        public Message.eFormationType GetFormationType(Message.eFormationType fangan)
        {
            // Returns the stored override, or fangan itself when none is stored. For example, with
            // an empty map, passing any type returns that same type.
            if (mCurKaZuFangAn.ContainsKey(fangan))
            {
                return mCurKaZuFangAn[fangan];
            }
            return fangan;
        }

        public void SetFormationType(Message.eFormationType type, Message.eFormationType use, bool sycToServer = true)
        {
            // The local map is updated first, so the override applies even when sycToServer is
            // false. With the default of true, the method also sends NET_C2SFormationUse carrying
            // both types on the client-to-server session.
            mCurKaZuFangAn[type] = use;
            if (sycToServer)
            {
                Message.MsgFormationUse sendmsg = new Message.MsgFormationUse();
                sendmsg.type = type;
                sendmsg.use = use;
                Singleton<NetworkManager>.GetSingleton().Send(Message.NET_MSG_C2S.NET_C2SFormationUse, sendmsg, ENetSession.ENS_C2S);
            }
        }

        /// <summary>
        /// The setter does more than store the flag: it mirrors the value into a player variable,
        /// may show a prompt once, and always posts a refresh event.
        /// </summary>
        public bool AutoBattleEnable
        {
            get
            {
                return mAutoBattleEnable;
            }

            set
            {
                mAutoBattleEnable = value;
                // Stores the flag as "1" or "0" under AUTOF on the main player, so
                // PlayState.mainPlayer must exist before this property is written.
                PlayState.mainPlayer.SetPlayerVaris("AUTOF", mAutoBattleEnable ? "1" : "0");
                if(mAutoBattleEnable)
                {
                    // Runs only when auto-battle is being turned on, while the prompt flag is
                    // still set and Region.UseYaoGan is true. The flag is cleared before the box
                    // is shown, so the box appears at most once per saved flag.
                    if(Singleton<UserCfgManager>.GetSingleton().PromptMJManualCast() && Region.UseYaoGan)
                    {
                        Singleton<UserCfgManager>.GetSingleton().SetPromptMJManualCast(false);
                        // Both callbacks only hide the box; neither button triggers any other
                        // action.
                        Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026), StrTable.getStr(100027), "", StrTable.getStr(100028),
                            delegate(UI2DBase selfBase) {Singleton<MsgBox>.GetSingleton().Hide(selfBase);},
                            delegate(UI2DBase selfBase) {Singleton<MsgBox>.GetSingleton().Hide(selfBase);});
                    }
                }
                // Posted on every set, on or off, even when the new value equals the old one.
                Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_AUTO_BATTLE_REFRESH));
            }
        }

        // 军营/副会长数量
        public int GetJingYingCount()
        {
            // Counts members whose Job is EUJ_Elder in a single linear pass; an empty member list
            // gives 0.
            int count = 0;
            for (int i = 0; i < mUnionDetailInfo.MemberInfo.Count; ++i)
            {
                if (mUnionDetailInfo.MemberInfo[i].Job == EUnionJob.EUJ_Elder)
                    count++;
            }
            return count;
        }

        public int GetFuHuiZhangCount()
        {
            // Same pass as GetJingYingCount but counts EUJ_CoLeader. For example, members with
            // jobs Elder, CoLeader and CoLeader give 2 here and 1 there.
            int count = 0;
            for (int i = 0; i < mUnionDetailInfo.MemberInfo.Count; ++i)
            {
                if (mUnionDetailInfo.MemberInfo[i].Job == EUnionJob.EUJ_CoLeader)
                    count++;
            }
            return count;
        }
    }
}
