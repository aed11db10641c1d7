/*
 * Keeps per-item experience and a smelt count from the server, and answers static queries about
 * Pyx items inlaid across KengWei slots and formations. GetCurFormationCanInlay combines inventory
 * counts with copies inlaid in other formations. IsHasPyxCanInlay uses that result per slot to
 * decide whether a better item could go in, and IsNeedRedPointByJob and IsNeedShowRedPoint roll
 * that up per job and overall behind the OT_PutOnMoWen opening condition. All static methods read
 * PlayState.mainPlayer directly.
 */
namespace PridaTec
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
    using NetProto;

    public class PyxInfo
    {
        /// <summary>
        /// Experience per item keyed by PyxExpInfo.oriName, rebuilt on each UnPack.
        /// </summary>
        private Dictionary<string,PyxExpInfo> mPyxExpInfoDic = new Dictionary<string,PyxExpInfo>();
        public int mCurSmeltTimes = 0;

        /// <summary>
        /// Replaces all stored experience. Dictionary.Add throws if the message holds two entries
        /// with the same oriName.
        /// </summary>
        public void UnPack(MsgPutOnMoWenList pyxData)
        {
            mPyxExpInfoDic.Clear();
            for (int i = 0; i < pyxData.mw_exp_by_level_list.Count; ++i)
            {
                PyxExpInfo info = new PyxExpInfo((int)pyxData.mw_exp_by_level_list[i].mw_type, (int)pyxData.mw_exp_by_level_list[i].mw_level, pyxData.mw_exp_by_level_list[i].mw_exp_by_lv);
                mPyxExpInfoDic.Add(info.oriName,info);
            }
            mCurSmeltTimes = (int)pyxData.rong_lian_times;
        }

        /// <summary>
        /// 获取魔印经验值
        /// </summary>
        /// <param name="oriName"></param>
        /// <returns></returns>
        public long GetPyxExpInfo(string oriName)
        {
            if(mPyxExpInfoDic.ContainsKey(oriName))
            {
                return mPyxExpInfoDic[oriName].exp;
            }
            return 0;
        }

        /// <summary>
        /// Returns, per item name, the copies usable in formation fType: inventory count plus
        /// copies inlaid in other formations that fType does not already use. Example: item A
        /// inlaid twice in formation X and once in Y gives a maximum of 2; with one A already in
        /// fType, 1 remains; with 3 A in inventory the result holds A with count 4.
        /// </summary>
        public static List<MainPlayerGoodsInfo> GetCurFormationCanInlay(eFormationType fType = eFormationType.FORMATION_TYPE_NONE) 
        {
            List<MainPlayerGoodsInfo> mGoodsList = new List<MainPlayerGoodsInfo>();

            // Item name to formation to number of slots holding it, counted over every KengWei,
            // skipping fType.
            Dictionary<string, Dictionary<eFormationType, int>> nonCurPyXInlay = new Dictionary<string, Dictionary<eFormationType, int>>();
            foreach (KeyValuePair<NetProto.eFormationJob, KengWei> kv in PlayState.mainPlayer.mCompleteMember.KengWeiData)
            {
                foreach (KeyValuePair<eFormationType, Dictionary<int, string>> zhenrong_kv in kv.Value.KengWeiInfo.mPyxInlay)
                {
                    if (zhenrong_kv.Key != fType)
                    {
                        foreach (KeyValuePair<int, string> pos_kv in zhenrong_kv.Value)
                        {
                            if (!nonCurPyXInlay.ContainsKey(pos_kv.Value))
                                nonCurPyXInlay.Add(pos_kv.Value, new Dictionary<eFormationType, int>());

                            if (!nonCurPyXInlay[pos_kv.Value].ContainsKey(zhenrong_kv.Key))
                            {
                                nonCurPyXInlay[pos_kv.Value].Add(zhenrong_kv.Key, 1);
                            }
                            else
                            {
                                nonCurPyXInlay[pos_kv.Value][zhenrong_kv.Key] += 1;
                            }
                        }
                    }
                }
            }


            Dictionary<string , int > nonCurPyXInlayTotal = new Dictionary<string, int>();
            foreach (KeyValuePair<string, Dictionary<eFormationType, int>> kv in nonCurPyXInlay)
            {
                int totalCount = 0;
                foreach (KeyValuePair<eFormationType, int> kv2 in kv.Value)
                {
                    // The maximum over formations is kept, not the sum.
                    if (kv2.Value > totalCount)
                    {
                        totalCount = kv2.Value;
                    }
                }
                nonCurPyXInlayTotal[kv.Key] = totalCount;
            }


            List<string> keyList = new List<string>(nonCurPyXInlayTotal.Keys);
            for(int i =0 ;i < keyList.Count; i++)
            {
                int curFrotNum = GetCurFormationInlayCount(keyList[i],fType);
                // Names the current formation already uses at least as often are dropped;
                // otherwise its own count is subtracted.
                if(curFrotNum >= nonCurPyXInlayTotal[keyList[i]])
                {
                    nonCurPyXInlayTotal.Remove(keyList[i]);
                }
                else
                {
                    nonCurPyXInlayTotal[keyList[i]] -= curFrotNum;
                }
            }

            foreach (KeyValuePair<string, MainPlayerGoodsInfo> kv in PlayState.mainPlayer.Attribute.mGoodsList)
            {
                GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(kv.Key);
                if (cfg != null && cfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_MOYIN && kv.Value.mCount > 0)
                {
                    // New info objects are built, so the count additions below do not change the
                    // player's inventory entries.
                    MainPlayerGoodsInfo info = new MainPlayerGoodsInfo(kv.Value.mOriName, kv.Value.mCount);
                    mGoodsList.Add(info);
                }
            }

            foreach (KeyValuePair<string, int> kv in nonCurPyXInlayTotal)
            {
                int i = 0;
                for(; i < mGoodsList.Count; i ++)
                {
                    if (mGoodsList[i].mOriName == kv.Key)
                    {
                        mGoodsList[i].mCount += kv.Value;
                        break;
                    }
                }
                // An item with no inventory entry is added with its leftover count.
                if (i == mGoodsList.Count && kv.Value >= 1)
                {
                    MainPlayerGoodsInfo info = new MainPlayerGoodsInfo(kv.Key, kv.Value);
                    mGoodsList.Add(info);
                }
            }
            return mGoodsList;  
        }

        /// <summary>
        /// Item name to the largest number of slots it fills within any single formation, across
        /// all formations including none excluded.
        /// </summary>
        public static Dictionary<string,int> GetAllFormationInlayedCount()
        {
            Dictionary<string, Dictionary<eFormationType, int>> allPyXInlay = new Dictionary<string, Dictionary<eFormationType, int>>();
            foreach (KeyValuePair<NetProto.eFormationJob, KengWei> kv in PlayState.mainPlayer.mCompleteMember.KengWeiData)
            {
                foreach (KeyValuePair<eFormationType, Dictionary<int, string>> zhenrong_kv in kv.Value.KengWeiInfo.mPyxInlay)
                {
                    foreach (KeyValuePair<int, string> pos_kv in zhenrong_kv.Value)
                    {
                        if (!allPyXInlay.ContainsKey(pos_kv.Value))
                            allPyXInlay.Add(pos_kv.Value, new Dictionary<eFormationType, int>());

                        if (!allPyXInlay[pos_kv.Value].ContainsKey(zhenrong_kv.Key))
                        {
                            allPyXInlay[pos_kv.Value].Add(zhenrong_kv.Key, 1);
                        }
                        else
                        {
                            allPyXInlay[pos_kv.Value][zhenrong_kv.Key] += 1;
                        }
                    }
                }
            }


            Dictionary<string, int> nonCurPyXInlayTotal = new Dictionary<string, int>();
            foreach (KeyValuePair<string, Dictionary<eFormationType, int>> kv in allPyXInlay)
            {
                int totalCount = 0;
                foreach (KeyValuePair<eFormationType, int> kv2 in kv.Value)
                {
                    if (kv2.Value > totalCount)
                    {
                        totalCount = kv2.Value;
                    }
                }
                nonCurPyXInlayTotal[kv.Key] = totalCount;
            }
            
            return nonCurPyXInlayTotal;
        }

        /// <summary>
        /// Sums the configured level of every item inlaid in eFType across all KengWei; items with
        /// no MoYin config add nothing, and FORMATION_TYPE_NONE returns 0.
        /// </summary>
        public static int GetCurFormationInlayTotalLevel(eFormationType eFType = eFormationType.FORMATION_TYPE_NONE) 
        {
            if (eFType == eFormationType.FORMATION_TYPE_NONE)
                return 0;

            int totalLevel = 0;
            GoodsPropertyCfg cfg = null;
            foreach (KeyValuePair<NetProto.eFormationJob, KengWei> kv in PlayState.mainPlayer.mCompleteMember.KengWeiData)
            {
                if (kv.Value.KengWeiInfo.mPyxInlay.ContainsKey(eFType))
                {
                    foreach (KeyValuePair<int, string> kengWei_kv in kv.Value.KengWeiInfo.mPyxInlay[eFType])
                    {
                        cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(kengWei_kv.Value);
                        if (cfg != null && cfg.mMoYinCfg != null)
                        {
                            totalLevel += cfg.mMoYinCfg.level;
                        }
                    }
                }
            }
            return totalLevel;
        }
        
        /// <summary>
        /// Adds 8 for each of the fifteen (i, j) pairs whose kwBigJinJie the player level has
        /// reached; for example six reached pairs give 48. Returns 0 while the function is not
        /// open.
        /// </summary>
        public static int GetCurInlayMaxTotalLevel()
        {
            if (!CommonUtils.ReachCondition(FunctionOpenMap.OpenType.OT_PutOnMoWen))
                return 0;

            int totalLevel = 0;
            for(int i=1 ;i <= 5; i ++)
            {
                for(int j =1 ;j <= 3; j ++)
                {
                    KWPyxOpenPropery openPropery = Singleton<KengWeiPyxPropertyMgr>.GetSingleton().GetKWFuMoOpen(i,j) ;
                    if(PlayState.mainPlayer.Attribute.mLevel >= openPropery.kwBigJinJie)
                    {
                        totalLevel += 8;
                    }
                }
            }
            return totalLevel;
        }

        /// <summary>
        /// Counts slots in formation eFType, over every KengWei, that hold exactly this name. With
        /// the default, only entries stored under FORMATION_TYPE_NONE are counted.
        /// </summary>
        public static int GetCurFormationInlayCount(string name, eFormationType eFType = eFormationType.FORMATION_TYPE_NONE)
        {
            int count = 0;
            foreach (KeyValuePair<NetProto.eFormationJob, KengWei> kv in PlayState.mainPlayer.mCompleteMember.KengWeiData)
            {
                if (kv.Value.KengWeiInfo.mPyxInlay.ContainsKey(eFType))
                {
                    foreach (KeyValuePair<int, string> kengWei_kv in kv.Value.KengWeiInfo.mPyxInlay[eFType])
                    {
                        if (kengWei_kv.Value == name)
                            count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Counts the name per formation, then returns the largest count of any formation other
        /// than except. Example: X holds it twice and Y three times; with except Y the result is 2.
        /// </summary>
        public static int GetAllFormationInlayCount(string name, eFormationType except = eFormationType.FORMATION_TYPE_NONE)
        {
            int count = 0;
            Dictionary<eFormationType, int> calCountDic = new Dictionary<eFormationType, int>();
            foreach (KeyValuePair<NetProto.eFormationJob, KengWei> kv in PlayState.mainPlayer.mCompleteMember.KengWeiData)
            {
                foreach (KeyValuePair<eFormationType, Dictionary<int, string>> kvTmp in kv.Value.KengWeiInfo.mPyxInlay)
                {
                    foreach (KeyValuePair<int, string> kengWei_kv in kvTmp.Value)
                    {
                        if (kengWei_kv.Value == name)
                        {
                            if (calCountDic.ContainsKey(kvTmp.Key))
                                calCountDic[kvTmp.Key] ++ ;
                            else
                                calCountDic[kvTmp.Key] = 1;
                        }
                    }
                }
            }

            foreach (KeyValuePair<eFormationType, int> kv in calCountDic)
            {
                if (kv.Value > count && kv.Key != except)
                    count = kv.Value;
            }
           
            return count;
        }

        public static bool IsNeedRedPointByJob(eFormationJob job)
        {
            OpeningCondition condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById((int)FunctionOpenMap.OpenType.OT_PutOnMoWen);
            if (!CommonUtils.ReachCondition(condition.gKCondition, condition.levelCondition, condition.arenaStage, condition.victoryCount, true))
                return false;

            // Checks positions 1 to 3 of this job and stops at the first reached by the player
            // level that IsHasPyxCanInlay accepts.
            for(int i =1 ; i <=3 ;i ++)
            {
                if (PlayState.mainPlayer.GetKengWeiInfoByJob(job) != null)
                {
                    KWPyxOpenPropery kengWeiOpenPropery = Singleton<KengWeiPyxPropertyMgr>.GetSingleton().GetKWFuMoOpen((int)job, i);
                    if (PlayState.mainPlayer.Attribute.mLevel >= kengWeiOpenPropery.kwBigJinJie && IsHasPyxCanInlay(job, i))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True when some candidate from GetCurFormationCanInlay could go into position pos of this
        /// job's KengWei. The candidate's category must be under its limit and absent from the
        /// job's other positions, and pos must be empty or hold the same category at a lower level.
        /// </summary>
        public static bool IsHasPyxCanInlay(eFormationJob job, int pos)
        {
            KengWeiInfo kengWeiInfo = PlayState.mainPlayer.GetKengWeiInfoByJob(job);

            // The candidate list is rebuilt on every call, for PlayState.CurZhenRong rather than a
            // formation passed in.
            List<MainPlayerGoodsInfo> mGoodsList = GetCurFormationCanInlay(PlayState.CurZhenRong);
            for (int j = 0; j < mGoodsList.Count; j++)
            {
                MainPlayerGoodsInfo goodsInfo = mGoodsList[j];
                GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(goodsInfo.mOriName);
                if (cfg != null && cfg.mMoYinCfg != null && goodsInfo.mCount >= 1)
                {
                    if (cfg.mMoYinCfg.limit != 0)
                    {
                        //检测本阵容是否有同名的，超过了阵上限 //检测上限同名的
                        int sameCount = 0;
                        // Same-category inlays are counted over every KengWei.
                        foreach (KeyValuePair<eFormationJob, KengWei> kv in PlayState.mainPlayer.mCompleteMember.KengWeiData)
                        {
                            sameCount += (kv.Value.KengWeiInfo.GetPyxInlayNumByType(cfg.mMoYinCfg.category, eFormationType.FORMATION_TYPE_NONE));
                        }
                        if (kengWeiInfo.mCurPyxInlay.ContainsKey(pos) && Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(kengWeiInfo.mCurPyxInlay[pos]).mMoYinCfg.category == cfg.mMoYinCfg.category)
                            sameCount -= 1;

                        if (sameCount >= cfg.mMoYinCfg.limit)
                            continue;


                    }

                    //满足突破，满足品质等级
                    if (kengWeiInfo != null && cfg != null)
                    {
                        bool hasHighLevel = false;

                        foreach (KeyValuePair<int, string> pyx_kv in kengWeiInfo.mCurPyxInlay)
                        {
                            GoodsPropertyCfg cfgInline = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(pyx_kv.Value);

                            if (cfgInline != null && cfg.mMoYinCfg.category == cfgInline.mMoYinCfg.category &&
                                pyx_kv.Key != pos)
                            {
                                // The same category already sits in another position of this
                                // KengWei.
                                hasHighLevel = true;
                            }
                            else if (cfgInline != null && pyx_kv.Key == pos)
                            {
                                if (cfg.mMoYinCfg.category != cfgInline.mMoYinCfg.category ||
                                   cfgInline.mMoYinCfg.level >= cfg.mMoYinCfg.level)
                                {
                                    // pos holds a different category, or the same category at an
                                    // equal or higher level. Example: pos holds level 3 and the
                                    // candidate is level 5 of that category, so this stays false.
                                    hasHighLevel = true;
                                }
                            }
                        }
                        if (!hasHighLevel)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 是否需要显示小红点
        /// </summary>
        /// <returns></returns>
        public static bool IsNeedShowRedPoint()
        {
            OpeningCondition condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById((int)FunctionOpenMap.OpenType.OT_PutOnMoWen);
            if (!CommonUtils.ReachCondition(condition.gKCondition, condition.levelCondition, condition.arenaStage, condition.victoryCount, true))
                return false;

            // Casts 1 to 5 to eFormationJob and returns true at the first job needing a red point.
            for(int i =1 ;i<= 5; i ++)
            {
                if (IsNeedRedPointByJob((eFormationJob)i))
                    return true;
            }

            return false;
        }
    }
}
