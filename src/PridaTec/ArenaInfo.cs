/*
 * Holds one player's client-side arena state and fills it from server packets. The UnPacket
 * overloads copy or merge each packet section into the public fields, and skip any section that is
 * null. UnPacket(MsgPlayerActDatas) passes the currency, live-arena and offline-arena parts to
 * their overloads, in that order. Properties such as mPinJuCount and JiaoXuePass are recomputed
 * from those fields on every read. When mJiaoXueGuanKaId is non-zero, DoJiaoXueData rebuilds the
 * main player's lineup and DoJiaoXueWuJiang overwrites opponents' combat stats from guide
 * configuration, but only while the current region is an arena.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    //      精英赛竞技场信息
    public class ArenaInfo
    {
        // 客户端未知的属性
        public int mCurSeason = 1;                      // 当前季节
        /// <summary>
        /// Starts at int.MaxValue as a not-yet-received marker. UnPacket writes it only while it
        /// still holds that value, so it keeps the first stage received: a first packet with team 3
        /// and a later one with team 5 leave mPreStage at 3 and mCurStage at 5.
        /// </summary>
        public int mPreStage = int.MaxValue;            // 上一阶位
        public int mCurStage = int.MaxValue;            //当前阶位
        public int mPreSeasonStage = int.MaxValue;      //上一赛季

        public int mMaxStage = int.MaxValue;            // 历史最高阶位
        public int mTodayBaoXiangCount = 10;            // 今日可刷新宝箱次数
        public int mSeasonPrizeState = 1;               // 赛季奖励领取状态0不可领 1可领待领 2已领
        /// <summary>
        /// Stage prize state keyed by stage, filled from team_prize entries whose key is not 0. A
        /// key missing from a later packet keeps its old value.
        /// </summary>
        public Dictionary<int, int> mStagePrizeGetInfo = new Dictionary<int, int>();
        /// <summary>
        /// Entries from arena_prize are inserted or overwritten, and never removed here.
        /// </summary>
        public Dictionary<int, int> mDayPrizeInfo = new Dictionary<int, int>();//每日奖励，第一场，第二场。。。
        /// <summary>
        /// Guide prize state keyed as sent in guide_prize; JiaoXuePass derives its result from it.
        /// </summary>
        public Dictionary<int, int> mJXPrizeInfo = new Dictionary<int, int>();
        /// <summary>
        /// Live-arena records, merged by time without duplicates and kept newest first;
        /// mLArenaRecord gets the same treatment from record_for_fun.
        /// </summary>
        public List<MsgArenaRecord> mArenaRecord = new List<MsgArenaRecord>();
        public List<MsgArenaRecord> mLArenaRecord = new List<MsgArenaRecord>();
        public int mJJCMoney = 0;       // 精英赛货币

        public int mJJCScore = 0;
        public int mCurScore = 0;       // 精英赛名望 老服务器
        public int mCurBaoXiangCount = 0;//  精英赛宝箱个数
        public int mGetBaoXiangCnt = 0;     // 抢宝箱的次数
        public long mRestoreBaoXiangTime = 0; // 名望恢复时间
        public int mTotalCount = 0;     // 精英赛比赛总场数
        public int mWinCount = 0;       // 胜场
        public int mFailCount = 0;      // 败场数量
        public int mContinueWin = 0;    // 连胜场数
        public int mTodayWinCount = 0;  // 今天胜利次数
        public int mTodayWinCountFun = 0; // 今天娱乐胜利次数

        // 新增 娱乐
        public int mWinCountFun = 0;    // 娱乐胜场数
        /// <summary>
        /// Non-zero selects a guide level; IsJiaoXue, IsFBJiaoXue, DoJiaoXueData and
        /// DoJiaoXueWuJiang all test it.
        /// </summary>
        public int mJiaoXueGuanKaId = 0;//教学关id

        public bool IsJiaoXue
        {
            get { return mJiaoXueGuanKaId != 0; }
        }

        public bool IsFBJiaoXue
        {
            // True only when a guide level is set and its ArenaGuidePropertyMgr entry has
            // mIsShowForArenaGuide false; with no guide level set it is false.
            get{
                if (mJiaoXueGuanKaId != 0)
                {
                    if (Singleton<ArenaGuidePropertyMgr>.GetSingleton().GetPropertyByGuanKaId(mJiaoXueGuanKaId).mIsShowForArenaGuide)
                    {
                        return false;
                    }
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Returns the largest key in mJXPrizeInfo whose value is above 1, or 0 if there is none.
        /// For example {1:2, 2:1, 3:2} gives 3, while {2:1} gives 0.
        /// </summary>
        public int JiaoXuePass
        {
            get
            {
                int mXKey = 0;
                foreach (KeyValuePair<int, int> item in mJXPrizeInfo)
                {
                    if (item.Value > 1 && item.Key > mXKey)
                    {
                        mXKey = item.Key;
                    }
                }
                return mXKey;
            }
        }

        /// <summary>
        /// Replaces the main player's formation data with fixed guide data. It does nothing unless
        /// a guide level is set, the current region is an arena and a guide entry with a matching
        /// guankaId exists.
        /// </summary>
        public void DoJiaoXueData()
        {
            if (!IsJiaoXue)
                return;

            PublicEnum.ERegionType regionType = Region.getRegionType(PlayState.regionResId);
            PublicEnum.ERegionType preRegionType = Region.getRegionType(PlayState.preRegionResId);

            if (regionType == PublicEnum.ERegionType.ERT_ARENA)
            {
                ArenaGuideProperty mArenaGuide = Singleton<ArenaGuidePropertyMgr>.GetSingleton().mListArenaGuide.Find(xxx => xxx.guankaId == mJiaoXueGuanKaId);
                if (mArenaGuide == null)
                {
                    return;
                }
                // Own generals are rebuilt from myEmBattle only when the guide uses no preset
                // formation; otherwise WuJiangData is left as it was. Each pair's key is a general
                // config id, and its value is passed as WuJiangInfo's second argument.
                if (mArenaGuide.UseEmBattle == eFormationType.FORMATION_TYPE_NONE)
                {
                    //玩家部署
                    PlayState.mainPlayer.mCompleteMember.WuJiangData = new List<WuJiangInfo>();
                    foreach (var item in mArenaGuide.myEmBattle)
                    {
                        WuJiangInfo tmpInfo = new WuJiangInfo(Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)item.Key), item.Value);
                        PlayState.mainPlayer.mCompleteMember.WuJiangData.Add(tmpInfo);
                    }
                }

                // Always rebuilds five slots, for jobs 1 to 5, each at level 1 with mJinJieLevel
                // 1. The back reference mKengWei is set before UpdateSuitAttri and IniAttribute
                // run.
                PlayState.mainPlayer.mCompleteMember.KengWeiData = new Dictionary<eFormationJob, KengWei>();
                for (int i = 1; i <= 5; i++)
                {
                    KengWei kw = new KengWei();
                    kw.mKengWeiInfo = new KengWeiInfo((eFormationJob)i, 1);
                    kw.mKengWeiInfo.mKengWei = kw;
                    kw.mKengWeiInfo.mJinJieLevel = 1;
                    kw.mKengWeiInfo.UpdateSuitAttri();
                    kw.IniAttribute();
                    PlayState.mainPlayer.mCompleteMember.KengWeiData.Add(kw.mKengWeiInfo.mJob, kw);
                }

                // The rune dictionary is replaced with an empty one, so the member holds no runes
                // afterwards.
                PlayState.mainPlayer.mCompleteMember.FuWenData = new Dictionary<int, FuWen>();
            }
        }

        /// <summary>
        /// Overwrites the combat stats of every non-null entry in matchWJ with the VPlayerProperty
        /// found through the guide's embattleId. It uses the same checks as DoJiaoXueData, and
        /// changes nothing if that property is missing.
        /// </summary>
        public void DoJiaoXueWuJiang(WuJiang[] matchWJ)
        {
            if (!IsJiaoXue)
                return;

            PublicEnum.ERegionType regionType = Region.getRegionType(PlayState.regionResId);
            PublicEnum.ERegionType preRegionType = Region.getRegionType(PlayState.preRegionResId);

            if (regionType == PublicEnum.ERegionType.ERT_ARENA)
            {
                ArenaGuideProperty mArenaGuide = Singleton<ArenaGuidePropertyMgr>.GetSingleton().mListArenaGuide.Find(xxx => xxx.guankaId == mJiaoXueGuanKaId);
                if (mArenaGuide == null)
                {
                    return;
                }
                VPlayerProperty mVPP = Singleton<VPlayerPropertyMgr>.GetSingleton().GetVPlayerProperty(mArenaGuide.embattleId);
                if (mVPP != null)
                {
                    for (int i = 0; i < matchWJ.Length; i++)
                    {
                        if (matchWJ[i] != null)
                        {
                            matchWJ[i].Attribute.mFightAttr.AttackPower = mVPP.AttackPower;
                            matchWJ[i].Attribute.mFightAttr.MagicPower = mVPP.MagicPower;
                            matchWJ[i].Attribute.mFightAttr.Defense = mVPP.Defense;
                            matchWJ[i].Attribute.mFightAttr.MagicDefense = mVPP.MagicDefense;
                            matchWJ[i].Attribute.mFightAttr.HP = mVPP.HP;
                            matchWJ[i].Attribute.mFightAttr.MagicPenetrate = mVPP.MagicPenetrate;
                            matchWJ[i].Attribute.mFightAttr.DefensePenetrate = mVPP.DefensePenetrate;

                            // Max HP is the overwritten HP plus the constant HP part, each cast to
                            // int, and current HP is reset to that value; HP 1200 and constant HP
                            // 300 give 1500.
                            matchWJ[i].Attribute.mMaxHp = (int)matchWJ[i].Attribute.mFightAttr.HP + (int)matchWJ[i].Attribute.mFightAttrConst.HP;
                            matchWJ[i].Attribute.mCurHp = matchWJ[i].Attribute.mMaxHp;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws are derived rather than stored: 10 total matches, 6 wins and 3 losses give 1.
        /// </summary>
        public int mPinJuCount     // 平局场数
        {
            get { return mTotalCount - mWinCount - mFailCount; }
        }
        /// <summary>
        /// Applies a live-arena packet one section at a time. Scalar sections overwrite fields,
        /// prize sections are upserted by key, records are merged, and the history reward list is
        /// replaced only when the packet's list is non-empty.
        /// </summary>
        public void UnPacket(MsgArenaPlayerData info)
        {
            if (info == null)
                return;
            if (info.score_and_team != null)
            {
                if (mPreStage == int.MaxValue)
                {
                    mPreStage = info.score_and_team.team;
                }
                
                mJJCScore = info.score_and_team.score;
                mCurStage = info.score_and_team.team;
                mMaxStage = info.score_and_team.max_team;
                mTotalCount = info.score_and_team.total_count;
                mWinCount = info.score_and_team.win_count;
                mFailCount = info.score_and_team.lose_count;
                mContinueWin = info.score_and_team.continue_win;
                mWinCountFun = info.score_and_team.win_count_fun;
            }
            if (info.fight_socre != null)
            {
                mCurScore = info.fight_socre.fight_score;
                mTodayWinCount = info.fight_socre.day_win_count;
                mTodayWinCountFun = info.fight_socre.day_win_count_for_fun;
                mCurBattleScore = info.fight_socre.add_fight_score;
                mCurBaoXiangCount = info.fight_socre.point; // 当前宝箱数量
                mGetBaoXiangCnt = info.fight_socre.prize_count;           // 抢宝箱的次数
                mRestoreBaoXiangTime = info.fight_socre.restore_time;
                mTodayBaoXiangCount = info.fight_socre.day_fight_score;                                 // 今天刷新宝箱的可用次数
            }
            if (info.season != null)
            {
                mCurSeason = info.season.season;
                mPreSeasonStage = info.season.last_season_team;
            }



            // A negative win streak from the server is stored as 0.
            if (mContinueWin < 0)
                mContinueWin = 0;

            if(info.team_prize!=null)
            {
                for (int i = 0; i < info.team_prize.Count; i++)
                {
                    // Key 0 carries the season prize state described at mSeasonPrizeState. Every
                    // other key is a stage whose prize state is inserted or overwritten.
                    if(info.team_prize[i].key == 0)
                    {
                        mSeasonPrizeState = info.team_prize[i].value;
                    }
                    else
                    {
                        int key = info.team_prize[i].key; int value = 0;
                        if (mStagePrizeGetInfo.TryGetValue(key, out value))
                            mStagePrizeGetInfo[key] = info.team_prize[i].value;
                        else
                            mStagePrizeGetInfo.Add(key, info.team_prize[i].value);
                    }
                }
            }
            if (info.arena_prize != null)
            {
                for (int i = 0; i < info.arena_prize.Count; i++)
                {
                    int temp = 0;
                    if (mDayPrizeInfo.TryGetValue(info.arena_prize[i].key, out temp))
                        mDayPrizeInfo[info.arena_prize[i].key] = info.arena_prize[i].value;
                    else
                        mDayPrizeInfo.Add(info.arena_prize[i].key, info.arena_prize[i].value);
                }
            }
            if (info.guide_prize != null)
            {
                for (int i = 0; i < info.guide_prize.Count; i++)
                {
                    // Assigning through the indexer inserts or overwrites, the same effect as the
                    // TryGetValue branches used for the other prize maps.
                    mJXPrizeInfo[info.guide_prize[i].key] = info.guide_prize[i].value;
                }
            }
            if (info.record != null)
            {
                for (int i = 0; i < info.record.Count; i++)
                {
                    // Linear search for a stored record with the same time. Only records whose
                    // time is not yet present are appended, so resending the same records adds
                    // nothing.
                    int j = 0;
                    for (; j < mArenaRecord.Count; j++)
                    {
                        if (info.record[i].time == mArenaRecord[j].time)
                            break;
                    }
                    if (j == mArenaRecord.Count)
                        mArenaRecord.Add(info.record[i]);
                }
                // The comparator orders by time descending, newest first, and equal times compare
                // as 0.
                mArenaRecord.Sort((a, b) => a.time > b.time ? -1 : a.time >= b.time ? 0 : 1);
            }
            if (info.record_for_fun != null)
            {
                for (int i = 0; i < info.record_for_fun.Count; i++)
                {
                    int j = 0;
                    for (; j < mLArenaRecord.Count; j++)
                    {
                        if (info.record_for_fun[i].time == mLArenaRecord[j].time)
                            break;
                    }
                    if (j == mLArenaRecord.Count)
                        mLArenaRecord.Add(info.record_for_fun[i]);
                }
                mLArenaRecord.Sort((a, b) => a.time > b.time ? -1 : a.time >= b.time ? 0 : 1);
            }
            // A missing or empty total_prize leaves the previous history list intact. Otherwise
            // the list is rebuilt with one name, type and count string triple per entry.
            if (info.total_prize != null && info.total_prize.Count > 0)
            {
                mHistroyTotalReward.Clear();
                for (int i = 0; i < info.total_prize.Count; i++)
                {
                    string[] reward = new string[3];
                    reward[0] = info.total_prize[i].name;
                    reward[1] = info.total_prize[i].type.ToString();
                    reward[2] = info.total_prize[i].count.ToString();
                    mHistroyTotalReward.Add(reward);
                }
            }
        }

        /// <summary>
        /// Offline-arena packet: the scalar fields are overwritten, and the record list, unlike the
        /// live-arena lists, is cleared and refilled before being sorted newest first.
        /// mLiXianJJCRank is not set here.
        /// </summary>
        public void UnPacket(MsgOfflineArenaPlayerData info)
        {
            if (info == null)
                return;

            mLiXianJJCFree = (int)info.free;
            mLiXianJJCScore = (int)info.score;
            mLiXianJJCBuyCount = (int)info.buy_cnt;
            mLiXianJJCMax = info.max_rank;
            mLiXianWinCount = (int)info.win_cnt;
            if (info.record != null)
            {
                mLiXianJJCRecord.Clear();
                for (int i = 0; i < info.record.Count; i++)
                {
                    mLiXianJJCRecord.Add(info.record[i]);
                }
                mLiXianJJCRecord.Sort((a, b) => a.time > b.time ? -1 : a.time >= b.time ? 0 : 1);
            }
        }

        /// <summary>
        /// Takes the value of the first act_money entry with key 20 as mJJCMoney and stops there.
        /// Other entries are ignored, and mJJCMoney stays unchanged if key 20 is absent.
        /// </summary>
        public void UnPacket(MsgActMoney info)
        {
            if(info==null)
                return;

            //活动数组  key：type  value：act_prize当前槽位已领取，act_count当前槽位可领取
            if (info.act_money != null)
            {
                if (info.act_money != null)
                {
                    for (int i = 0; i < info.act_money.Count; i++)
                    {
                        MsgKeyValue mKeyValue = info.act_money[i];
                        if (mKeyValue.key == 20)
                        {
                            mJJCMoney = mKeyValue.value;
                            return;
                        }
                    }
                }
            }


        }

        /// <summary>
        /// Each overload returns early when its own section is null, so a missing part leaves the
        /// matching fields unchanged.
        /// </summary>
        public void UnPacket(MsgPlayerActDatas info)
        {
            UnPacket(info.act_money);
            UnPacket(info.arena);
            UnPacket(info.offline_arena);
        }

        /// <summary>
        /// Follows the same key-20 rule as UnPacket(MsgActMoney), but also posts
        /// EN_MAINPLAYER_JJCHUOBI_UPDATE after storing the value. Other keys are ignored and post
        /// no event.
        /// </summary>
        public void SetNowJJCmoney(MsgKeyValue info)
        {
            if(info.key == 20)
            {
                mJJCMoney = info.value;
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_JJCHUOBI_UPDATE);
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
        }

        /// <summary>
        /// ArenaStageIconAlpha, ArenaStagePrizeDiBan and ArenaStageColor each hold nine entries,
        /// and some neighbouring entries repeat.
        /// </summary>
        public static string[] ArenaStageIconAlpha = { "HT_TY_Alpha", "QT_TY_Alpha", "BY_TY_Alpha", "HJ_TY_Alpha", "HJ_TY_Alpha", "ZS_TY_Alpha", "DS_TY_Alpha", "DS_TY_Alpha", "DS_TY_Alpha" };

        public static string[] ArenaStagePrizeDiBan = { "CDJL_diban01", "CDJL_diban01", "CDJL_diban01", "CDJL_diban02", "CDJL_diban02", "CDJL_diban03", "CDJL_diban04", "CDJL_diban04", "CDJL_diban04" };

        public static UILabelColor[] ArenaStageColor = { new UILabelColor(0xD6F9F8, 0x325678, 0x182E, 0xffffff), 
                                                 new UILabelColor(0xDDFFC1, 0xD00C, 0xF3502, 0xffffff), 
                                                 new UILabelColor(0xDDFAFF, 0xE2FB, 0x43031, 0xffffff),
                                                 new UILabelColor(0xEBFF90, 0xffa700, 0x321700, 0xffffff),
                                                 new UILabelColor(0xEBFF90, 0xffa700, 0x321700, 0xffffff), 
                                                 new UILabelColor(0xEFD3FF, 0xC207FF, 0x1B0A3C, 0xffffff), 
                                                 new UILabelColor(0xFFD0C4, 0xff0700, 0x340901, 0xffffff),
                                                 new UILabelColor(0xFFD0C4, 0xff0700, 0x340901, 0xffffff),
                                                 new UILabelColor(0xFFD0C4, 0xff0700, 0x340901, 0xffffff) };

        /// <summary>
        /// Offline-arena fields filled by UnPacket(MsgOfflineArenaPlayerData); the rank fields stay
        /// at -1 until a value is assigned.
        /// </summary>
        public int mLiXianJJCFree = 10;        // 擂台离线竞技每天的免费次数
        public int mLiXianJJCRank = -1;        // 当前
        public int mLiXianJJCMax = -1;        // 有史以来最高
        public List<MsgArenaRecord> mLiXianJJCRecord = new List<MsgArenaRecord>();

        public int mLiXianJJCScore = 0;    // 擂台离线竞技分数
        public int mLiXianJJCBuyCount = 0; // 擂台离线竞技剩余次数
        public int mLiXianWinCount = 0; // 擂台离线胜利次数

        /// <summary>
        /// Each entry is a three-string array of name, type and count, built in UnPacket from
        /// total_prize.
        /// </summary>
        public List<string[]> mHistroyTotalReward = new List<string[]>();

        /// <summary>
        /// Set from fight_socre.add_fight_score in UnPacket.
        /// </summary>
        public int mCurBattleScore = 0;
        public bool mTestModeBegin = false;

        // 游戏历史相关信息
        public int mHistroyTotalDiamond = 0;
        public int mHistroyTotalCard = 0;
    }
}
