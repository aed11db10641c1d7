/*
 * Shows a battle statistics window with two tabs: one lists each unit's total, physical, magic and
 * real damage, healing and damage taken, and the other lists damage and healing per skill slot
 * with skill icons. Open filters and sorts the incoming stats, creates the 2D UI and builds the
 * container for the chosen tab; the other tab's container is built the first time that tab is
 * clicked. Each container drives an NGUI UIWrapContent that recycles a small pool of row prefabs
 * and fills a row through WrapCallBack and then RefreshItem. Both containers hold the one filtered
 * list owned by NonPersistenLogicMember, and Close tears everything down and restores the camera
 * and the hidden UIs.
 */
using ResourceControl;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// Follows the BaseUI lifecycle: Init once, then Open and Close pairs; mState makes a second
    /// Open, or a Close without Open, do nothing.
    /// </summary>
    public class ZhanDouXiangXiUI : BaseUI
    {
        /// <summary>
        /// 菜单枚举类型
        /// </summary>
        public enum TongJiType
        {
            /// <summary>
            /// 数据统计
            /// </summary>
            ShuJu = 0,
            /// <summary>
            /// 技能释放
            /// </summary>
            JiNeng = 1,
        };
        /// <summary>
        /// Holds the state of a single opening; Open creates it and Close drops it, so the tab
        /// choice, the filtered list and the containers never carry over between openings.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public TongJiType mTongJiType;
            /// <summary>
            /// Filtered and sorted stats from Open; both containers receive this same list
            /// instance, so destroying either container empties the list the other one reads.
            /// </summary>
            public List<BattleUnitStatItem> mBattleUnitStatItem = new List<BattleUnitStatItem>();
            /// <summary>
            /// IsRefreshShuJu and IsRefreshJiNeng are set once the matching container is built;
            /// CheckOnClick tests them so each container is built at most once per opening.
            /// </summary>
            public bool IsRefreshShuJu;
            public bool IsRefreshJiNeng;
            public ShuJuContainer mShuJuContainer;
            public JiNengContainer mJiNengContainer;
            /// <summary>
            /// Each container is destroyed and then nulled, so a second call does nothing; both
            /// Destory calls clear the shared stat list.
            /// </summary>
            public void Destory()
            {
                if (mShuJuContainer != null)
                {
                    mShuJuContainer.Destory();
                    mShuJuContainer = null;
                }
                if (mJiNengContainer != null)
                {
                    mJiNengContainer.Destory();
                    mJiNengContainer = null;
                }

            }
        };

        private class PersistenLogicMember
        {

        };
        /// <summary>
        /// Fills the data tab: one row per unit with backgrounds and dividers that depend on the
        /// team, the head icon, the quality frame, the damage figures, healing, damage taken and
        /// star level.
        /// </summary>
        private class ShuJuContainer
        {
            private int mUnitStatCount;
            private int itemCountEveryLine;//每行几个
            private List<BattleUnitStatItem> mAllUnitStats;
            /// <summary>
            /// One flag per stat index, 0 until WrapCallBack first shows that index and 1
            /// afterwards.
            /// </summary>
            private int[] mHasRefresh;
            private BaseUI mBaseUI;

            private string mShuJuTongJiItem = "ShuJuTongJiItem";

            private string mDiBanBuleSprite = "ZDTJ_di3";
            private string mDiBanRedSprite = "ZDTJ_di5";

            private string mIcon = "Icon";
            private string mDiBan1 = "DiBan1";
            private string mDiBan2 = "DiBan2";
            private string mAllDam = "AllDam";
            private string mWuLi = "WuLi";
            private string mMoFa = "MoFa";
            private string mPoJi = "PoJi";
            private string mHuiFu = "HuiFu";
            private string mChengShou = "ChengShou";
            /// <summary>
            /// The four divider sprites in each row; RefreshItem switches all of them to the same
            /// atlas and sprite, chosen by team.
            /// </summary>
            private string[] mFenGeSpr = new string[4] { "Fenge", "Fenge1", "Fenge2", "Fenge3" };
            private string mFenGeSprNameMine = "TY_fengeixian02";
            private string mFenGeSprNameOther = "TY_fengeixian05";
            private string mFenGeAltasMine = "JiChuTuBiao";
            private string mFenGeAltasOther = "JiChuTuBiao5";
            private string mStarNode = "Star";
            private string mStarValue = "Star/Label";


            /// <summary>
            /// Pooled row instances; Destory destroys them.
            /// </summary>
            private List<GameObject> mItems = new List<GameObject>();
            public ShuJuContainer(BaseUI baseUI, List<BattleUnitStatItem> AllUnitStats)
            {
                mBaseUI = baseUI;
                mAllUnitStats = AllUnitStats;
                mHasRefresh = new int[AllUnitStats.Count];
                string uiPath = "ShuJuScroll/Scroll/Wrap";
                mUnitStatCount = (int)AllUnitStats.Count;
                itemCountEveryLine = 1;
                // Line count rounded up; with itemCountEveryLine at 1 it equals the stat count,
                // e.g. 20 stats give 20 lines, while 0 stats give (0-1)/1+1 = 0 because integer
                // division truncates toward zero.
                int lines = (mUnitStatCount - 1) / itemCountEveryLine + 1;

                GameObject parentGo = mBaseUI.mUI2DBase.GetTransform(mBaseUI.mUI2DBase.GameObject.transform, uiPath).gameObject;
                UIWrapContent wrap = mBaseUI.mUI2DBase.GetComponent<UIWrapContent>(mBaseUI.mUI2DBase.GameObject.transform, uiPath);
                // With 20 lines the wrap index range is 0 to 19; with a single line the values
                // become minIndex 1 and maxIndex 0.
                wrap.minIndex = lines > 1 ? 0 : 1;
                wrap.maxIndex = lines - 1;
                wrap.onInitializeItem = WrapCallBack;
                GameObject go = ResourceManager.LoadPrefabCareLocal(mShuJuTongJiItem);
                // At most 8 row objects are created however many lines there are; the wrap reuses
                // them as the list scrolls, so 20 stats still use 8 objects.
                int itemCount = lines > 8 ? 8 : lines;
                for (int i = 0; i < itemCount; i++)
                {
                    GameObject item = (GameObject)(GameObject.Instantiate(go));
                    CommonUtils.AddChild(parentGo, item);
                    mItems.Add(item);
                }
                // Runs after the rows are parented and onInitializeItem is assigned, so the wrap
                // can position the new children and call WrapCallBack to fill them.
                wrap.SortBasedOnScrollMovement();
            }

            /// <summary>
            /// The wrap calls this with the data index realIndex for a reused row; an index at or
            /// past the stat count hides the row instead of reading past the list.
            /// </summary>
            void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
            {
                int realIndexTemp = realIndex * itemCountEveryLine;
                if (realIndexTemp < mUnitStatCount)
                {
                    go.SetActive(true);
                    // Passes true only the first time this index is shown and false afterwards;
                    // the flag is set after the refresh.
                    RefreshItem(go, mAllUnitStats[(int)realIndexTemp], mHasRefresh[realIndexTemp] == 1 ? false : true);
                    mHasRefresh[realIndexTemp] = 1;
                }
                else
                {
                    go.SetActive(false);
                }
            }

            void RefreshItem(GameObject obj, BattleUnitStatItem cfg, bool firstTime)
            {
                // The two backgrounds and the dividers use the mDiBanBuleSprite and Mine set for
                // MAINPLAYER_TEAM, and the other set for every other team.
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(obj, mDiBan1), cfg.UnitTeam == UNIT_TEAM.MAINPLAYER_TEAM ? mDiBanBuleSprite : mDiBanRedSprite);
                string mFenGeAltas;
                string mFenGeSprName;
                if (cfg.UnitTeam == UNIT_TEAM.MAINPLAYER_TEAM)
                {
                    mFenGeAltas = mFenGeAltasMine;
                    mFenGeSprName = mFenGeSprNameMine;
                }
                else
                {
                    mFenGeAltas = mFenGeAltasOther;
                    mFenGeSprName = mFenGeSprNameOther;
                }
                for (int i = 0; i < mFenGeSpr.Length; i++)
                    CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(obj, mFenGeSpr[i]), mFenGeAltas, mFenGeSprName);
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(obj, mDiBan2), cfg.UnitTeam == UNIT_TEAM.MAINPLAYER_TEAM ? mDiBanBuleSprite : mDiBanRedSprite);


                // The head icon is queued through UIAssetDelayCommandMgr at Level_2, whereas the
                // other sprites in the row are set directly.
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(mBaseUI, CommonUtils.GetComponent<UISprite>(obj, mIcon), cfg.strUnitHeadAtlas, cfg.strUnitHeadSprite, (int)UIAssetDelayCommand.CommandLevel.Level_2);
                // The row root's own sprite becomes the quality frame chosen by cfg.mPinZhi.
                CommonUtils.SetIcon(obj.GetComponent<UISprite>(), AnyItemUI.GetPinJieAltasName(cfg.mPinZhi), AnyItemUI.GetPinJieSpriteName(cfg.mPinZhi));

                //伤害输出.
                if (cfg.Type == UnitType.UT_Monster)
                {
                    // Monsters always show UnitAttackDamage.
                    CommonUtils.GetComponent<UILabel>(obj, mAllDam).text = GetZhuanhuan((int)cfg.UnitAttackDamage);
                }
                else
                {
                    // Other units show the sum of physical, magic and real damage unless
                    // UnitAttackDamage differs from it by more than 1000. For example, attack
                    // 50,000 with parts summing to 48,500 differs by 1,500, so 50,000 is shown;
                    // parts summing to 49,500 show 49,500.
                    if (Mathf.Abs((cfg.UnitAttackDamage - (cfg.mAllPhyDamage + cfg.mAllMagDamage + cfg.mAllRealDamage))) > 1000)
                    {
                        CommonUtils.GetComponent<UILabel>(obj, mAllDam).text = GetZhuanhuan((int)cfg.UnitAttackDamage);
                    }
                    else
                    {
                        CommonUtils.GetComponent<UILabel>(obj, mAllDam).text = GetZhuanhuan((int)(cfg.mAllPhyDamage + cfg.mAllMagDamage + cfg.mAllRealDamage));
                    }
                }
                CommonUtils.GetComponent<UILabel>(obj, mWuLi).text = GetZhuanhuan((int)cfg.mAllPhyDamage);
                CommonUtils.GetComponent<UILabel>(obj, mMoFa).text = GetZhuanhuan((int)cfg.mAllMagDamage);
                CommonUtils.GetComponent<UILabel>(obj, mPoJi).text = GetZhuanhuan((int)cfg.mAllRealDamage);
                CommonUtils.GetComponent<UILabel>(obj, mHuiFu).text = GetZhuanhuan((int)cfg.mAllCureValue);
                CommonUtils.GetComponent<UILabel>(obj, mChengShou).text = GetZhuanhuan((int)cfg.mAllBeAttackDamage);
                // The star node is hidden at star level 0 or below, but its label is still
                // written.
                CommonUtils.GetGameObject(obj, mStarNode).SetActive((cfg.UnitStarLevel > 0));
                CommonUtils.GetComponent<UILabel>(obj, mStarValue).text = cfg.UnitStarLevel.ToString();
            }
            /// <summary>
            /// Shortens a count using StrTable format 101049 from 100,000,000 up and format 101050
            /// from 10,000 up, with plain digits below that. A scaled value of 10 or more is
            /// printed with no decimals, and one from 1 up to 10 with one decimal, both rounded.
            /// Examples: 2,500,000,000 gives 25, 150,000,000 gives 1.5, 123,456 gives 12, 25,000
            /// gives 2.5, and 99,999 scales to 9.9999, which "f1" prints as 10.0.
            /// </summary>
            public string GetZhuanhuan(int shuliang)
            {
                int t10Thousand = 100000000;
                int tThousand = 10000;
                float yichang = (float)shuliang / (float)t10Thousand;

                if (yichang >= 10)
                {
                    return string.Format(StrTable.getStr(101049), yichang.ToString("0"));
                }
                else if (yichang >= 1 && yichang < 10)
                {
                    return string.Format(StrTable.getStr(101049), yichang.ToString("f1"));
                }
                else if (yichang < 1)
                {
                    float wandong = (float)shuliang / (float)tThousand;
                    if (wandong >= 10)
                    {
                        return string.Format(StrTable.getStr(101050), wandong.ToString("0"));
                    }
                    else if (wandong >= 1 && wandong < 10)
                    {
                        return string.Format(StrTable.getStr(101050), wandong.ToString("f1"));
                    }
                    else
                    {
                        // Counts below 10,000 and every negative count end up here as plain
                        // digits.
                        return shuliang.ToString();
                    }
                }
                else
                {
                    return shuliang.ToString();
                }
            }
            /// <summary>
            /// Destroys the pooled rows immediately and clears the list given to the constructor,
            /// which is the list shared with JiNengContainer.
            /// </summary>
            public void Destory()
            {
                for (int i = 0; i < mItems.Count; i++)
                {
                    GameObject.DestroyImmediate(mItems[i]);
                }
                mItems.Clear();
                mAllUnitStats.Clear();
                mAllUnitStats = null;
            }
        };
        /// <summary>
        /// Fills the skill tab: one row per unit with five skill slots (normal, A, B, MingJiang,
        /// BeiDong), each showing an icon that is bright or grey, a damage figure and a healing
        /// figure.
        /// </summary>
        private class JiNengContainer
        {
            private int mUnitStatCount;
            private int itemCountEveryLine;//每行几个
            private List<BattleUnitStatItem> mAllUnitStats;
            private int[] mHasRefresh;
            private BaseUI mBaseUI;

            private string mJiNengTongJiItem = "JiNengTongJiItem";

            private string mIcon = "Icon";
            private string mDiBan = "DiBan1";
            /// <summary>
            /// mSkill, mDamValue and mHuiFuValue are parallel by slot index and must keep the same
            /// order as the arrays built in RefreshItem.
            /// </summary>
            private string[] mSkill = new string[] { "SkillNormal", "SkillA", "SkillB", "SkillMJ","SkillBD" };
            private string[] mDamValue = new string[] { "SkillNormal/DamValue", "SkillA/DamValue","SkillB/DamValue","SkillMJ/DamValue","SkillBD/DamValue" };
            private string[] mHuiFuValue = new string[] { "SkillNormal/HuiFuValue", "SkillA/HuiFuValue","SkillB/HuiFuValue","SkillMJ/HuiFuValue","SkillBD/HuiFuValue"};

            private string mDiBanBuleSprite = "ZDTJ_di3";
            private string mDiBanRedSprite = "ZDTJ_di5";
            /// <summary>
            /// Five divider paths: one at row level and one under each of the first four skill
            /// slots.
            /// </summary>
            private string[] mFenGeSpr = new string[] { "Fengexian", "SkillNormal/FenGe", "SkillA/FenGe", "SkillB/FenGe", "SkillMJ/FenGe" };

            private string mFenGeSprNameMine = "TY_fengeixian02";
            private string mFenGeSprNameOther = "TY_fengeixian05";
            private string mFenGeAltasMine = "JiChuTuBiao";
            private string mFenGeAltasOther = "JiChuTuBiao5";
            private string mStarNode = "Star";
            private string mStarValue = "Star/Label";

            private List<GameObject> mItems = new List<GameObject>();
            public JiNengContainer(BaseUI baseUI, List<BattleUnitStatItem> AllUnitStats)
            {
                mBaseUI = baseUI;
                mAllUnitStats = AllUnitStats;
                mHasRefresh = new int[AllUnitStats.Count];
                string uiPath = "JiNengScroll/Scroll/Wrap";
                mUnitStatCount = (int)AllUnitStats.Count;
                itemCountEveryLine = 1;
                // Same line and index arithmetic as ShuJuContainer: one line per stat, and 0 lines
                // for an empty list.
                int lines = (mUnitStatCount - 1) / itemCountEveryLine + 1;

                GameObject parentGo = mBaseUI.mUI2DBase.GetTransform(mBaseUI.mUI2DBase.GameObject.transform, uiPath).gameObject;
                UIWrapContent wrap = mBaseUI.mUI2DBase.GetComponent<UIWrapContent>(mBaseUI.mUI2DBase.GameObject.transform, uiPath);
                wrap.minIndex = lines > 1 ? 0 : 1;
                wrap.maxIndex = lines - 1;
                wrap.onInitializeItem = WrapCallBack;
                GameObject go = ResourceManager.LoadPrefabCareLocal(mJiNengTongJiItem);
                // The pool is capped at 6 rows here, against 8 in the data tab.
                int itemCount = lines > 6 ? 6 : lines;
                for (int i = 0; i < itemCount; i++)
                {
                    GameObject item = (GameObject)(GameObject.Instantiate(go));
                    // Each pooled row is bound to UIButtonDelayMgr with level 16 before it is
                    // parented.
                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, item, 16);
                    CommonUtils.AddChild(parentGo, item);
                    mItems.Add(item);
                }
                // Gets UIWrapContent again through parentGo, the same object found by uiPath
                // above.
                parentGo.GetComponent<UIWrapContent>().SortBasedOnScrollMovement();
            }

            void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
            {
                int realIndexTemp = realIndex * itemCountEveryLine;
                if (realIndexTemp < mUnitStatCount)
                {

                    go.SetActive(true);
                    RefreshItem(go, mAllUnitStats[(int)realIndexTemp], mHasRefresh[realIndexTemp] == 1 ? false : true);
                    mHasRefresh[realIndexTemp] = 1;

                }
                else
                {
                    go.SetActive(false);
                }
            }

            void RefreshItem(GameObject obj, BattleUnitStatItem cfg, bool firstTime)
            {
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(obj, mDiBan), cfg.UnitTeam == UNIT_TEAM.MAINPLAYER_TEAM ? mDiBanBuleSprite : mDiBanRedSprite);
                string mFenGeAltas;
                string mFenGeSprName;
                if (cfg.UnitTeam == UNIT_TEAM.MAINPLAYER_TEAM)
                {
                    mFenGeAltas = mFenGeAltasMine;
                    mFenGeSprName = mFenGeSprNameMine;
                }
                else
                {
                    mFenGeAltas = mFenGeAltasOther;
                    mFenGeSprName = mFenGeSprNameOther;
                }
                for (int i = 0; i < mFenGeSpr.Length; i++)
                    CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(obj, mFenGeSpr[i]), mFenGeAltas, mFenGeSprName);

                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(mBaseUI, CommonUtils.GetComponent<UISprite>(obj, mIcon), cfg.strUnitHeadAtlas, cfg.strUnitHeadSprite, (int)UIAssetDelayCommand.CommandLevel.Level_2);
                CommonUtils.SetIcon(obj.GetComponent<UISprite>(), AnyItemUI.GetPinJieAltasName(cfg.mPinZhi), AnyItemUI.GetPinJieSpriteName(cfg.mPinZhi));
                //伤害输出.
                int[] yichuang = new int[] { (int)cfg.GetSkillNormalDamageOrCure(true),
                    (int)cfg.GetSkillADamageOrCure(true),
                    (int)cfg.GetSkillBDamageOrCure(true),
                    (int)cfg.GetSkillMingJiangDamageOrCure(true),
                    (int)cfg.GetSkillBeiDongDamageOrCure(true),
                };
                // Damage (true) and healing (false) for each slot come from the same five getters,
                // and each value is truncated to int before formatting.
                int[] yichuangHuiFu = new int[] { (int)cfg.GetSkillNormalDamageOrCure(false),
                    (int)cfg.GetSkillADamageOrCure(false),
                    (int)cfg.GetSkillBDamageOrCure(false),
                    (int)cfg.GetSkillMingJiangDamageOrCure(false),
                    (int)cfg.GetSkillBeiDongDamageOrCure(false)
                };

                // Each slot's skill id takes only the first entry of mSkillA, mSkillB, mMingJiang
                // and mBeiDongs, so those arrays must be non-empty for every unit shown.
                uint[] skilltableId = new uint[] {
                    cfg.mWuJiangCfg.uNormalSkillIndex,
                    cfg.mWuJiangCfg.mSkillA[0],
                    cfg.mWuJiangCfg.mSkillB[0],
                    cfg.mWuJiangCfg.mMingJiang[0],
                    cfg.mWuJiangCfg.mBeiDongs[0]
                };
                //SetSkillIcon
                for (int i = 0; i < skilltableId.Length; i++)
                {
                    var tmp = CommonUtils.GetComponent<UISprite>(obj, mSkill[i]);
                    // Slots 0 to 3 read their icons from SkillPropertyCfgMgr; the last slot reads
                    // SkillBeiDongPropertyCfgMgr, whose config uses the mIconAtlasName and
                    // mIconSpriteName fields.
                    if (i < skilltableId.Length - 1)
                    {
                        SkillPropertyCfg propertycfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skilltableId[i]);
                        CommonUtils.SetIcon(tmp, propertycfg.uIconAtlasName, propertycfg.uIconSpriteName);
                    }
                    else
                    {
                        SkillBeiDongPropertyCfg propertycfg = Singleton<SkillBeiDongPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skilltableId[i]);
                        CommonUtils.SetIcon(tmp, propertycfg.mIconAtlasName, propertycfg.mIconSpriteName);
                    }
                    // The icon is bright when SetSkillUI reports the skill unlocked on the main
                    // player's hero with the same config id, and grey otherwise; heroes the main
                    // player does not own show all five slots grey.
                    if (SetSkillUI(cfg.mWuJiangCfg, skilltableId[i]))
                        CommonUtils.NewBrightIcon(tmp);
                    else
                        CommonUtils.NewGreyIcon(tmp);
                }

                //伤害、恢复赋值
                for (int i = 0; i < mDamValue.Length; i++)
                {
                    // The loop is bounded by mDamValue.Length (5), which matches the lengths of
                    // yichuang and yichuangHuiFu.
                    CommonUtils.GetComponent<UILabel>(obj, mDamValue[i]).text = GetZhuanhuan(yichuang[i]);
                    CommonUtils.GetComponent<UILabel>(obj, mHuiFuValue[i]).text = GetZhuanhuan(yichuangHuiFu[i]);
                }

                CommonUtils.GetGameObject(obj, mStarNode).SetActive((cfg.UnitStarLevel > 0));
                CommonUtils.GetComponent<UILabel>(obj, mStarValue).text = cfg.UnitStarLevel.ToString();
            }
            /// <summary>
            /// Returns true only when the main player owns a hero with this config's uId and the
            /// unlock star from HeroStarCfgMgr, looked up by quality, current stars and the skill's
            /// type, is at most that hero's stars. For example, a required 3 with a hero at 4 stars
            /// gives true, and a required 5 gives false.
            /// </summary>
            private bool SetSkillUI(WuJiangPropertyCfg wujiangcfg, uint SkillId)
            {
                WuJiangInfo wujiang = PlayState.mainPlayer.GetWuJiangDataByID((int)wujiangcfg.uId);
                if (wujiang == null)
                    return false;
                else
                {
                    //将领星级.
                    if (Singleton<HeroStarCfgMgr>.GetSingleton().GetSkillLockStar((int)wujiangcfg.mPinZhi, wujiang.Stars, wujiang.GetSkillType(SkillId)) <= wujiang.Stars)
                        return true;
                }
                return false;
            }
            /// <summary>
            /// Same formatting as ShuJuContainer.GetZhuanhuan; both copies must change together for
            /// the two tabs to show numbers the same way.
            /// </summary>
            public string GetZhuanhuan(int shuliang)
            {
                int t10Thousand = 100000000;
                int tThousand = 10000;
                float yichang = (float)shuliang / (float)t10Thousand;

                if (yichang >= 10)
                {
                    return string.Format(StrTable.getStr(101049), yichang.ToString("0"));
                }
                else if (yichang >= 1 && yichang < 10)
                {
                    return string.Format(StrTable.getStr(101049), yichang.ToString("f1"));
                }
                else if (yichang < 1)
                {
                    float wandong = (float)shuliang / (float)tThousand;
                    if (wandong >= 10)
                    {
                        return string.Format(StrTable.getStr(101050), wandong.ToString("0"));
                    }
                    else if (wandong >= 1 && wandong < 10)
                    {
                        return string.Format(StrTable.getStr(101050), wandong.ToString("f1"));
                    }
                    else
                    {
                        return shuliang.ToString();
                    }
                }
                else
                {
                    return shuliang.ToString();
                }
            }
            /// <summary>
            /// Same teardown as ShuJuContainer.Destory; when both containers exist, the shared list
            /// is cleared twice.
            /// </summary>
            public void Destory()
            {
                for (int i = 0; i < mItems.Count; i++)
                {
                    GameObject.DestroyImmediate(mItems[i]);
                }
                mItems.Clear();
                mAllUnitStats.Clear();
                mAllUnitStats = null;
            }
        };
        /// <summary>
        /// Name of the 2D UI passed to Create2DUI.
        /// </summary>
        private string mUIName = "ButtleStatistics";
        /// <summary>
        /// Tab button paths; the leaf name "ShuJu" of this path is what CheckOnClick compares
        /// against.
        /// </summary>
        private string mShuJuSprite = "AnNiu/ShuJu";
        private string mShuJuLabel = "AnNiu/ShuJuLabel";
        private string mJiNengSprite = "AnNiu/JiNeng";
        private string mJiNengLabel = "AnNiu/JiNengLabel";
        private string mShuJuScroll = "ShuJuScroll";
        private string mJiNengScroll = "JiNengScroll";
        private string mCloseButton = "CloseButton";

        /// <summary>
        /// Atlas for both tab sprites; mXuanZhongSprite goes on the active tab and
        /// mWeiXuanZhongSprite on the other.
        /// </summary>
        private string mAlstSprite = "JiChuTuBiao2";
        private string mXuanZhongSprite = "HY_yeqian02";
        private string mWeiXuanZhongSprite = "HY_yeqian01";

        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;
        private EventReceiver mEventReceiver;
        void RegistNonPersistenEvent()
        {
        }
        void UnRegistNonPersistenEvent()
        {
        }
        void RegistPersistenEvent()
        {
        }
        void UnRegistPersistenEvent()
        {
        }
        /// <summary>
        /// Runs before any Open: creates the persistent member and the event receiver and moves the
        /// state to init.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        /// <summary>
        /// Does not close an open window; only Close releases the 2D UI and the containers.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }
        public void Open(List<BattleUnitStatItem> BattleUnitStatItem, TongJiType tongjitype = TongJiType.ShuJu)
        {
            // A second Open while the window is open is ignored, including its new stats and tab.
            if (mState == UIModulesState.open)
                return;
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            // Other UIs are hidden here, and Close brings them back through RestoreHideAll.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_2000, UI2DBase.IntractiveWhitSceneType.Default);
            Singleton<UIManager>.GetSingleton().HideAll(mUI2DBase);
            mUI2DBase.Show("");
            mState = UIModulesState.open;
            RegistUpdate();
            mNonPersistenLogicMember.mTongJiType = tongjitype;

            // Keeps only units of MAINPLAYER_TEAM or WUJIANG_TEAM_1 that have a config; units with
            // no config are dropped before the containers can read mWuJiangCfg.
            mNonPersistenLogicMember.mBattleUnitStatItem.Clear();
            for (int i = 0; i < BattleUnitStatItem.Count; i++)
            {
                if (BattleUnitStatItem[i].UnitTeam == UNIT_TEAM.MAINPLAYER_TEAM ||
                    BattleUnitStatItem[i].UnitTeam == UNIT_TEAM.WUJIANG_TEAM_1)
                {
                    if (BattleUnitStatItem[i].mWuJiangCfg != null && BattleUnitStatItem[i].mWuJiangCfg.uId < 1000)    //召唤物不要,排除召唤物.
                    {
                        mNonPersistenLogicMember.mBattleUnitStatItem.Add(BattleUnitStatItem[i]);
                    }
                }
            }
            // Places MAINPLAYER_TEAM units first and treats every other pair as equal; List.Sort
            // is not stable, so the order within each group may not follow the input.
            mNonPersistenLogicMember.mBattleUnitStatItem.Sort(delegate (BattleUnitStatItem a, BattleUnitStatItem b)
            {
                return a.UnitTeam == UNIT_TEAM.MAINPLAYER_TEAM ? b.UnitTeam != UNIT_TEAM.MAINPLAYER_TEAM ? -1 : 0 : b.UnitTeam == UNIT_TEAM.MAINPLAYER_TEAM ? 1 : 0;
            });
            //一级标题按键
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mShuJuSprite).gameObject, (int)UIAssetDelayCommand.CommandLevel.Level_8, new UIEventListener.VoidDelegate[] { CheckOnClick });
            // Both tab buttons share CheckOnClick, which tells them apart by object name; the
            // close button, bound at Level_9, calls Close.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiNengSprite).gameObject, (int)UIAssetDelayCommand.CommandLevel.Level_8, new UIEventListener.VoidDelegate[] { CheckOnClick });
            //关闭按钮
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mCloseButton).gameObject, (int)UIAssetDelayCommand.CommandLevel.Level_9, new UIEventListener.VoidDelegate[] { CloseOnClick });
            // The tab visuals are set first, and only the chosen tab's container is built here;
            // the other one waits for CheckOnClick.
            RefreshCheckTitle(tongjitype);
            if (tongjitype == TongJiType.ShuJu)
            {
                mNonPersistenLogicMember.mShuJuContainer = new ShuJuContainer(this, mNonPersistenLogicMember.mBattleUnitStatItem);
                mNonPersistenLogicMember.IsRefreshShuJu = true;
            }
            else
            {
                mNonPersistenLogicMember.mJiNengContainer = new JiNengContainer(this, mNonPersistenLogicMember.mBattleUnitStatItem);
                mNonPersistenLogicMember.IsRefreshJiNeng = true;
            }
            RegistNonPersistenEvent();
        }
        /// <summary>
        /// The active tab gets mXuanZhongSprite and a white label; the other tab gets
        /// mWeiXuanZhongSprite and the tan color (0.7176, 0.6666, 0.44313).
        /// </summary>
        void RefreshCheckTitle(TongJiType tongjitype)
        {
            CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mShuJuSprite), mAlstSprite, tongjitype == TongJiType.ShuJu ? mXuanZhongSprite : mWeiXuanZhongSprite);
            CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mJiNengSprite), mAlstSprite, tongjitype == TongJiType.ShuJu ? mWeiXuanZhongSprite : mXuanZhongSprite);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuJuLabel).color = tongjitype == TongJiType.ShuJu ? Color.white : new Color(0.7176f, 0.6666f, 0.44313f, 1.0f);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mJiNengLabel).color = tongjitype == TongJiType.ShuJu ? new Color(0.7176f, 0.6666f, 0.44313f, 1.0f) : Color.white;
        }
        /// <summary>
        /// Does nothing unless the window is open. The containers and their pooled rows are
        /// destroyed before the 2D UI, the camera that Update turns off is turned back on, and
        /// RestoreHideAll runs last to bring back the UIs hidden in Open.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                Singleton<CameraManager>.GetSingleton().Camera.enabled = true;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
                Singleton<UIManager>.GetSingleton().RestoreHideAll();
            }
        }

        bool OnEvent(Event evt)
        {
            return false;
        }

        /// <summary>
        /// While the window is open (RegistUpdate in Open, UnRegistUpdate in Close), this turns the
        /// CameraManager camera off every frame, so anything that turns it back on is overridden
        /// until Close.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (Singleton<CameraManager>.GetSingleton().Camera.enabled)
            {
                Singleton<CameraManager>.GetSingleton().Camera.enabled = false;
            }
        }
        void CloseOnClick(GameObject go)
        {
            Close();
        }
        /// <summary>
        /// A click on the tab already active returns early. Switching sets the chosen scroll's
        /// rotation to 0 degrees and the other's to 90 degrees about Y, then builds the chosen
        /// tab's container only if its IsRefresh flag is still false, so each container keeps the
        /// rows it already built.
        /// </summary>
        void CheckOnClick(GameObject go)
        {
            TongJiType tongjitype;
            // Any clicked object not named "ShuJu" selects the skill tab.
            if (go.transform.name == "ShuJu")
                tongjitype = TongJiType.ShuJu;
            else
                tongjitype = TongJiType.JiNeng;
            if (tongjitype == mNonPersistenLogicMember.mTongJiType)
                return;
            mNonPersistenLogicMember.mTongJiType = tongjitype;
            if (mNonPersistenLogicMember.mTongJiType == TongJiType.ShuJu)
            {
                CommonUtils.GetGameObject(mUI2DBase, mShuJuScroll).transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
                CommonUtils.GetGameObject(mUI2DBase, mJiNengScroll).transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 90.0f, 0.0f));
                if (!mNonPersistenLogicMember.IsRefreshShuJu)
                {
                    mNonPersistenLogicMember.mShuJuContainer = new ShuJuContainer(this, mNonPersistenLogicMember.mBattleUnitStatItem);
                    mNonPersistenLogicMember.IsRefreshShuJu = true;
                }
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mShuJuScroll).transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 90.0f, 0.0f));
                CommonUtils.GetGameObject(mUI2DBase, mJiNengScroll).transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
                if (!mNonPersistenLogicMember.IsRefreshJiNeng)
                {
                    mNonPersistenLogicMember.mJiNengContainer = new JiNengContainer(this, mNonPersistenLogicMember.mBattleUnitStatItem);
                    mNonPersistenLogicMember.IsRefreshJiNeng = true;
                }
            }
            RefreshCheckTitle(mNonPersistenLogicMember.mTongJiType);
        }
    };
}
