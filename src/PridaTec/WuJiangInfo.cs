using System;
using System.Collections.Generic;
using NetProto;
using UnityEngine;
using Message = NetProto;

namespace PridaTec
{
    /// <summary>
    /// One hero's data. The skill slot indexes follow from Stars, so WuJiangCfg must be set before
    /// Stars is assigned.
    /// </summary>
    public class WuJiangInfo
    {
        /// <summary>
        /// The skill indexes select an entry in the config skill arrays; -1 means the slot is not
        /// unlocked.
        /// </summary>
        public int skillAIndex;
        public int skillBIndex;
        public int skillMingJiangIndex;
        public int skillBeiDongIndex;
        private int mStars = 1;
        public int TargetGuid;
        public int Index;
        public WuJiangPropertyCfg WuJiangCfg;
        public FuWen[]  WujiangFuwen;
        public eFormationType FuwenType;
        public int Curexp;
        public int baseFightPower;
        public bool mIsLocal = false;
        /// <summary>
        /// -1 until a server message supplies a fighter guid.
        /// </summary>
        public int mFighterGuid = -1;

        public bool mIsChangedSkill = false;
        public uint mSkillNormalNew = 0;
        public uint mSkillANew = 0;
        public uint mSkillBNew = 0;
        public uint mSkillMJNew = 0;

        public Dictionary<eFormationType, List<int>> Fuwen = new Dictionary<eFormationType, List<int>>();      //阵型符文

        /// <summary>
        /// 武将数量 牌子数量 最小为1
        /// </summary>
        public int WuJiangCardNum = 1;

        /// <summary>
        /// Copy constructor. Index, WuJiangCfg and the skill overrides are copied, but the Fuwen
        /// data, TargetGuid, card count and fighter guid are not.
        /// </summary>
        public WuJiangInfo(WuJiangInfo wujiang)
        {
            Index = wujiang.Index;
            WuJiangCfg = wujiang.WuJiangCfg;
            Curexp = wujiang.Curexp;
            // Assigned after WuJiangCfg because the Stars setter reads WuJiangCfg.mPinZhi.
            Stars = wujiang.Stars;
            baseFightPower = wujiang.baseFightPower;
            mIsLocal = wujiang.mIsLocal;

            mSkillNormalNew = wujiang.mSkillNormalNew;
            mSkillANew = wujiang.mSkillANew;
            mSkillBNew = wujiang.mSkillBNew;
            mSkillMJNew = wujiang.mSkillMJNew;
        }

        public WuJiangInfo(Message.CMsgWuJiang wujiang)
        {
            Index = wujiang.index;
            // The config is looked up by Index, so Index has to be assigned first.
            WuJiangCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)Index);
            Stars = wujiang.stars;
            WuJiangCardNum = wujiang.cardnum;
            baseFightPower = wujiang.fightpower;
        }

        public WuJiangInfo(Message.CCMsgWuJiangAllInfoAndJob wujiang)
        {
            Curexp = 0;
            baseFightPower = 0;
            Index = wujiang.index;
            WuJiangCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)Index);
            Stars = wujiang.stars;
            mFighterGuid = wujiang.fighter_guid;
        }

        public WuJiangInfo(Message.CCMsgWuJiangAllInfoAndJobAndHp wujiang)
        {
            Index = wujiang.index;
            Curexp = 0;
            baseFightPower = 0;
            WuJiangCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)Index);
            Stars = wujiang.stars;
        }

        public WuJiangInfo(Message.CCMsgWuJiangAllInfoAndJobAndHpAndEnergy wujiang)
        {
            Index = wujiang.index;
            Curexp = 0;
            baseFightPower = 0;
            WuJiangCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)Index);
            Stars = wujiang.stars;
        }

        public WuJiangInfo(Message.CMsgWuJiangJobAndBriefInfoAndHp wujiang)
        {
            Index = wujiang.wjBriefInfo.index;
            Curexp = 0;
            baseFightPower = 0;
            WuJiangCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)Index);
            Stars = wujiang.wjBriefInfo.stars;
        }

        public WuJiangInfo(Message.CCMsgRemotePlayerWuJiangDetail wujiang)
        {
            Index = wujiang.detailInfo.index;
            baseFightPower = wujiang.detailInfo.fightpower;
            WuJiangCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)Index);
            Stars = wujiang.detailInfo.stars;
        }

        /// <summary>
        /// Local heroes built from an index keep the default 1 star, so the setter never runs and
        /// every skill index stays 0.
        /// </summary>
        public WuJiangInfo(uint index)
        {
            Index = (int)index;
            WuJiangCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(index);
            mIsLocal = true;
        }

        public WuJiangInfo(WuJiangPropertyCfg cfg, int stars)
        {
            Index = (int)cfg.uId;
            WuJiangCfg = cfg;
            mIsLocal = true;
            Stars = stars;
        }

        public void SyncWuJiangInfo(Message.CCMsgWuJiangAllInfoAndJob wujiang)
        {
            Index = wujiang.index;
            WuJiangCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)Index);
            Stars = wujiang.stars;
        }

        public void SyncWuJiangInfo(Message.CCMsgWuJiangAllInfoAndJobAndHp wujiang)
        {
            Index = wujiang.index;
            WuJiangCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)Index);
            Stars = wujiang.stars;
        }

        /// <summary>
        /// Setting Stars recomputes every skill slot index from the star-up config for this quality
        /// and star count.
        /// </summary>
        public int Stars
        {
            get
            {
                return mStars;
            }
            set
            {
                mStars = value;
                // Throws if WuJiangCfg is null, so the config must already be resolved.
                HeroStarUpCfg cfg = Singleton<HeroStarCfgMgr>.GetSingleton().GetHeroStarUpCfg((int)WuJiangCfg.mPinZhi, mStars);
                if(cfg != null)
                {
                    // The highest unlocked tier wins. For example, hSkillA_3=0, hSkillA_2=1 gives
                    // index 1, and hSkillA=0 with neither upgrade flag set gives -1.
                    if (cfg.hSkillA_3 == 1)
                    {
                        skillAIndex = 2;
                    }
                    else if(cfg.hSkillA_3 == 0 && cfg.hSkillA_2 == 1)
                    {
                        skillAIndex = 1;
                    }
                    else if(cfg.hSkillA == 0)
                    {
                        skillAIndex = -1;
                    }
                    else
                    {
                        skillAIndex = 0;
                    }

                    if (cfg.hSkillB_3 == 1)
                    {
                        skillBIndex = 2;
                    }
                    else if (cfg.hSkillB_3 == 0 && cfg.hSkillB_2 == 1)
                    {
                        skillBIndex = 1;
                    }
                    else if (cfg.hSkillB == 0)
                    {
                        skillBIndex = -1;
                    }
                    else
                    {
                        skillBIndex = 0;
                    }

                    // The hAoYi check comes first, so an unlocked second tier counts only when the
                    // base is unlocked.
                    if (cfg.hAoYi == 0)
                    {
                        skillMingJiangIndex = -1;
                    }
                    else if (cfg.hSkillAoYi_2 == 1)
                    {
                        skillMingJiangIndex = 1;
                    }
                    else
                    {
                        skillMingJiangIndex = 0;
                    }

                    if (cfg.hSkillPassive == 1)
                    {
                        skillBeiDongIndex = 0;
                    }
                    else
                    {
                        skillBeiDongIndex = -1;
                    }
                }
                else
                {
                    // With no star-up row for this quality and star count, every skill is treated
                    // as fully upgraded.
                    skillAIndex = 2;
                    skillBIndex = 2;
                    skillMingJiangIndex = 1;
                    skillBeiDongIndex = 0;
                }
            }
        }

        public int Fightpower(bool isTotal = true)
        {
            int result = baseFightPower;
            return result;
        }

        public int GetSkillLevel(uint skillResId)
        {
            return 1;
        }

        /// <summary>
        /// Active skills are looked up first; an id found only in the passive table is reported as
        /// BEIDONG, and an unknown id as NONE.
        /// </summary>
        public EUNIT_SKILL_INDEX GetSkillType(uint skillId)
        {
            EUNIT_SKILL_INDEX skillIndex = EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE;

            SkillPropertyCfg skillProperty = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillId);
            if (skillProperty != null)
            {
                skillIndex = GetSkillType(skillProperty);
            }
            else if (Singleton<SkillBeiDongPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillId) != null)
            {
                skillIndex = EUNIT_SKILL_INDEX.EUNIT_SKILL_BEIDONG;
            }
            return skillIndex;
        }

        /// <summary>
        /// The order of checks sets the priority: base normal, MingJiang, A, B and the dead skill,
        /// then the per-hero replacement ids, then the parent skills as the FOLLOW variants.
        /// </summary>
        public EUNIT_SKILL_INDEX GetSkillType(SkillPropertyCfg skillProperty)
        {
            if (skillProperty == null)
            {
                return EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE;
            }

            WuJiangPropertyCfg wjCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)Index);

            // A combo skill counts as the normal attack when its group has more than one entry and
            // the first entry is the normal skill id.
            if (wjCfg.uNormalSkillIndex == skillProperty.uId || (skillProperty.listComboSkillGroup.Count > 1 && wjCfg.uNormalSkillIndex == skillProperty.listComboSkillGroup[0]))
            {
                return EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL;
            }

            // A locked slot (-1) is still matched against entry 0 of the config array.
            int index = skillMingJiangIndex != -1 ? skillMingJiangIndex : 0;
            if (wjCfg.mMingJiang[index] == skillProperty.uId)
            {
                return EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG;
            }

            index = skillAIndex != -1 ? skillAIndex : 0;

            if (wjCfg.mSkillA[index] == skillProperty.uId)
            {
                return EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA;
            }

            index = skillBIndex != -1 ? skillBIndex : 0;
            if (wjCfg.mSkillB[index] == skillProperty.uId)
            {
                return EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB;
            }
            
            if (wjCfg.mDeadSkill == skillProperty.uId)
            {
                return EUNIT_SKILL_INDEX.EUNIT_SKILL_DEADSKILL;
            }


            // These replacement ids start at 0, so a skill whose id is 0 would match them.
            if (mSkillNormalNew == skillProperty.uId || (skillProperty.listComboSkillGroup.Count > 1 && mSkillNormalNew == skillProperty.listComboSkillGroup[0]))
            {
                return EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL;
            }
            if (mSkillANew == skillProperty.uId)
            {
                return EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA;
            }
            if (mSkillBNew == skillProperty.uId)
            {
                return EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB;
            }
            if (mSkillMJNew == skillProperty.uId)
            {
                return EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG;
            }

            //尝试从父技能再次判断

            if (skillProperty.uFollowParentId.Count > 0)
            {
                // Only the first parent that matches decides the result; the dead skill is not
                // checked for parents.
                foreach (var item in skillProperty.uFollowParentId)
                {
                    SkillPropertyCfg childSkillPropertyCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(item);
                    if (wjCfg.uNormalSkillIndex == childSkillPropertyCfg.uId || (childSkillPropertyCfg.listComboSkillGroup.Count > 1 && wjCfg.uNormalSkillIndex == childSkillPropertyCfg.listComboSkillGroup[0]))
                    {
                        return EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL_FOLLOW;
                    }

                    index = skillMingJiangIndex != -1 ? skillMingJiangIndex : 0;
                    if (wjCfg.mMingJiang[index] == childSkillPropertyCfg.uId)
                    {
                        return EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG_FOLLOW;
                    }

                    index = skillAIndex != -1 ? skillAIndex : 0;

                    if (wjCfg.mSkillA[index] == childSkillPropertyCfg.uId)
                    {
                        return EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA_FOLLOW;
                    }

                    index = skillBIndex != -1 ? skillBIndex : 0;
                    if (wjCfg.mSkillB[index] == childSkillPropertyCfg.uId)
                    {
                        return EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB_FOLLOW;
                    }


                    if (mSkillNormalNew == childSkillPropertyCfg.uId || (childSkillPropertyCfg.listComboSkillGroup.Count > 1 && mSkillNormalNew == childSkillPropertyCfg.listComboSkillGroup[0]))
                    {
                        return EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL_FOLLOW;
                    }
                    if (mSkillANew == childSkillPropertyCfg.uId)
                    {
                        return EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA_FOLLOW;
                    }
                    if (mSkillBNew == childSkillPropertyCfg.uId)
                    {
                        return EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB_FOLLOW;
                    }
                    if (mSkillMJNew == childSkillPropertyCfg.uId)
                    {
                        return EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG_FOLLOW;
                    }
                }
            }

            return EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE;
        }

        public float GetMianBanAttackValue()
        {
            float result = 0;
            return result;
        }
    }

}
