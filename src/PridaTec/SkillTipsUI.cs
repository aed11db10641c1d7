/*
 * Fills and shows the tip panel for a held skill button. Refresh does nothing while the panel is
 * active, so the per-frame calls from a long press fill it once, and State(false) on release lets
 * the next hold refill it. The heading picks one of three string-table entries by skill slot. The
 * description formats the skill's description strings with damage values from InfoForSkillDetals,
 * and can add a buff's own description after them.
 */
using UnityEngine;

namespace PridaTec
{
    public class SkillTipsUI : SubBaseUI
    {
        private string mName1 = "NameRoot/Des1";
        private string mName2 = "NameRoot/Des2";

        private string mDescribe = "Describe";
        private InfoForSkillDetals info;

        public SkillTipsUI(BaseUI baseUI, GameObject root)
            : base(baseUI, root)
        {
        }

        /// <summary>
        /// skill.Skill must be non-null; cfg is turned into the attack and magic values that feed
        /// every number shown.
        /// </summary>
        public void Refresh(ISkillCD skill, WuJiangPropertyCfg cfg)
        {
            if (mRoot.activeSelf)
            {
                return;
            }
            State(true);

            CommonUtils.GetComponent<UILabel>(mRoot, mName1).text = skill.Skill.strSkillName;

            if (skill.SkillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG)
            {
                CommonUtils.GetComponent<UILabel>(mRoot, mName2).text = StrTable.getStr(100245);
            }
            else if (skill.SkillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA ||
                    skill.SkillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB)
            {
                CommonUtils.GetComponent<UILabel>(mRoot, mName2).text = StrTable.getStr(100246);
            }
            else
            {
                CommonUtils.GetComponent<UILabel>(mRoot, mName2).text = StrTable.getStr(100244);
            }

            info = new InfoForSkillDetals(cfg);

            float attack = info.attack;
            float magic = info.magic;

            UILabel DescribeLabel = CommonUtils.GetComponent<UILabel>(mRoot, mDescribe);

            //普通攻击 特殊处理
            if (skill.SkillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
            {
                // Each value is attack or magic times a power increase times the damage count,
                // truncated and made positive: attack 120, increase 1.5 and count 2 give 360.
                string str = string.Format(skill.Skill.strSkillDesc1[0], 
                    Mathf.Abs((int)(attack * skill.Skill.mAttackPowerInc_1 * skill.Skill.iDamageCount)),
                    Mathf.Abs((int)(magic * skill.Skill.mMagicPowerInc_1 * skill.Skill.iDamageCount)),
                    Mathf.Abs((int)(attack * skill.Skill.mAttackPowerInc_2 * skill.Skill.iDamageCount)),
                    Mathf.Abs((int)(magic * skill.Skill.mMagicPowerInc_2 * skill.Skill.iDamageCount)));
                DescribeLabel.text = MovieManager.MovieTextFormatConvertToView(str);
            }
            else
            {
                // Other skills read a list. With fewer than two entries the text is cleared. With
                // exactly two, entry 1 is either a format string or, if it parses as a nonzero
                // integer, a buff id. With three or more, entry 2 names the buff to append.
                if (skill.Skill.strSkillDesc1.Count < 3)
                {
                    if (skill.Skill.strSkillDesc1.Count < 2)
                    {
                        DescribeLabel.text = "";
                        return;
                    }

                    int buffID = 0;
                    int.TryParse(skill.Skill.strSkillDesc1[1], out buffID);
                    // Zero covers both a failed parse and a literal 0; in both cases entry 1 is
                    // used as the format string.
                    if (buffID == 0)
                    {
                        string str = string.Format(skill.Skill.strSkillDesc1[1], 
                            Mathf.Abs((int)(attack * skill.Skill.mAttackPowerInc_1 * skill.Skill.iDamageCount)), 
                            Mathf.Abs((int)(magic * skill.Skill.mMagicPowerInc_1 * skill.Skill.iDamageCount)),
                            Mathf.Abs((int)(attack * skill.Skill.mAttackPowerInc_2 * skill.Skill.iDamageCount)),
                            Mathf.Abs((int)(magic * skill.Skill.mMagicPowerInc_2 * skill.Skill.iDamageCount)));
                        DescribeLabel.text = MovieManager.MovieTextFormatConvertToView(str);
                    }
                    else
                    {
                        Buff b = BuffManager.GetSingleton().GetBuffTemplate((uint)buffID);
                        // Buff text gets only two values: attack times attackxishu and magic times
                        // magicxishu.
                        string str2 = string.Format(b.mBuffDesc,
                             Mathf.Abs((int)(attack * b.attackxishu)),
                             Mathf.Abs((int)(magic * b.magicxishu)));
                        DescribeLabel.text = MovieManager.MovieTextFormatConvertToView(str2);
                    }
                }
                else
                {
                    int buffID = 0;
                    int.TryParse(skill.Skill.strSkillDesc1[2], out buffID);
                    // When entry 2 is not a nonzero integer nothing is written, so the label keeps
                    // the text from the previous Refresh.
                    if (buffID != 0)
                    {
                        buffID = int.Parse(skill.Skill.strSkillDesc1[2]);
                        Buff buff = BuffManager.GetSingleton().GetBuffTemplate((uint)buffID);
                        string str = string.Format(skill.Skill.strSkillDesc1[1], 
                            Mathf.Abs((int)(attack * skill.Skill.mAttackPowerInc_1 * skill.Skill.iDamageCount)), 
                            Mathf.Abs((int)(magic * skill.Skill.mMagicPowerInc_1 * skill.Skill.iDamageCount)),
                            Mathf.Abs((int)(attack * skill.Skill.mAttackPowerInc_2 * skill.Skill.iDamageCount)),
                            Mathf.Abs((int)(magic * skill.Skill.mMagicPowerInc_2 * skill.Skill.iDamageCount)))
                            + string.Format(buff.mBuffDesc,
                            Mathf.Abs((int)(attack * buff.attackxishu)),
                            Mathf.Abs((int)(magic * buff.magicxishu)));
                        DescribeLabel.text = MovieManager.MovieTextFormatConvertToView(str);
                    }
                }
            }
        }

        /// <summary>
        /// Shows or hides the panel by toggling the root; Refresh relies on this active flag to
        /// decide whether to fill.
        /// </summary>
        public void State(bool state)
        {
            mRoot.SetActive(state);
        }
    }
}
