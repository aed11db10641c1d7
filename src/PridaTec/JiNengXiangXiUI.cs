/*
 * Shows a skill-detail panel for up to five heroes (WuJiang) and pauses battle while it is open,
 * except in server real-time PVP. Open fills one portrait slot per non-null hero, binds their
 * clicks to WJOnClick, and selects slot 0. SelectWJ highlights one slot and calls
 * RefreshSkill(WuJiang), which hides skill slots 1 to 5 and then fills them in a fixed order
 * through the three-argument RefreshSkill. Close undoes the pause and destroys the UI, and it must
 * mirror Open's pause exactly because both key off the same IsServerRealPVP check.
 */
using UnityEngine;

//士兵技能详细界面
namespace PridaTec
{
    public class JiNengXiangXiUI : BaseUI
    {
        //新加的正式UI ，可以声明服务器数据等
        class PersistenLogicMember
        {

        };

        //重进战斗需要重新初始化的UI，
        class NonPersistenLogicMember
        {
            /// <summary>
            /// Heroes shown by this opening; index i matches portrait slot "Back/WJ/i", and null
            /// entries hide that slot.
            /// </summary>
            public WuJiang[] mWJ;
            public void Destory()
            {

            }
        };

        string mUIName = "JiNengXiangXiUI";

        string mCloseBtn = "Back/CloseBtn";
        /// <summary>
        /// Portrait slot path, formatted with the zero-based hero index; WJOnClick parses the slot
        /// object's name back into that index.
        /// </summary>
        string mWJ = "Back/WJ/{0}";
        string mWJSelected = "Back/WJ/{0}/Select";
        /// <summary>
        /// Skill slot paths below are formatted with a one-based slot number from 1 to 5, filled
        /// consecutively by RefreshSkill.
        /// </summary>
        string mSkill = "Back/Skill{0}";
        string mSkillIcon = "Back/Skill{0}/Icon";
        string mSkillLock = "Back/Skill{0}/Lock";
        string mSkillName1 = "Back/Skill{0}/Name1";
        string mSkillName1_Back = "Back/Skill{0}/Name1_Back";
        string mSkillName2 = "Back/Skill{0}/Name2";
        string mSkillTime = "Back/Skill{0}/Time";
        string mSkillDis = "Back/Skill{0}/Dis";
        string mSkillDescribePanel = "Back/Skill{0}/Scroll View";
        string mSkillDescribe = "Back/Skill{0}/Scroll View/Describe";

        PersistenLogicMember mPersistenLogicMember = null;

        /// <summary>
        /// Created in Open and nulled in Close, so code that reads mWJ is only valid while the
        /// panel is open.
        /// </summary>
        NonPersistenLogicMember mNonPersistenLogicMember = null;


        EventReceiver mEventReceiver = null;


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

        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }
        public void Open(WuJiang[] wj)
        {
            // A second Open while already open is ignored, so the hero list from the first call
            // stays in use.
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mNonPersistenLogicMember.mWJ = wj;

            // The UI object must exist before any GetGameObject or GetComponent lookup below,
            // since they all resolve paths under mUI2DBase.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName,
            UI2DBase.DepthLevel.Level_1920, UI2DBase.IntractiveWhitSceneType.Default);
            // Clicking the close button goes through UIButtonDelayMgr to CloseOnClick, which just
            // calls Close.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase, mCloseBtn), 1, new UIEventListener.VoidDelegate[] { CloseOnClick }, null, null, false);
            

            for (int i = 0; i < mNonPersistenLogicMember.mWJ.Length; i++)
            {
                WuJiang wuJiang = mNonPersistenLogicMember.mWJ[i];
                if (wuJiang != null)
                {
                    //1、初始化武将
                    CommonUtils.GetGameObject(mUI2DBase, string.Format(mWJ, i)).SetActive(true); 
                    // The hero's config is looked up by its info index to build an AnyItemInfo for
                    // the slot.
                    WuJiangPropertyCfg wuJiangPropertyCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)wuJiang.WuJiangInfo.Index);
                    AnyItemInfo anyItemInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                    wuJiangPropertyCfg.ConvertBaseInfoToAnyItemInfo(anyItemInfo);
                    anyItemInfo.mDefaultOnPressEnable = false;
                    // The AnyItemUI is built over the slot and then destroyed, and its info is
                    // returned to the manager on the next lines, so neither outlives this
                    // iteration.
                    AnyItemUI anyItemUI = new AnyItemUI(this, CommonUtils.GetGameObject(mUI2DBase, string.Format(mWJ, i)), anyItemInfo);
                    anyItemUI.Destory();
                    Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(anyItemInfo);
                    // Every visible portrait gets WJOnClick; hidden slots get no binding.
                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase, string.Format(mWJ, i)), 0, new UIEventListener.VoidDelegate[] { WJOnClick }, null, null, false);
                }
                else
                {
                    CommonUtils.GetGameObject(mUI2DBase, string.Format(mWJ, i)).SetActive(false); 
                }
            }

            // The panel always opens on the first hero; SelectWJ reads mWJ[0] directly.
            SelectWJ(0);

            // mState becomes open only after the UI is shown, so Close does nothing if Open fails
            // before this point.
            mUI2DBase.Show("");
            mState = UIModulesState.open;
            RegistNonPersistenEvent();

            //战斗内打开暂停
            if (!GameManager.GetSingleton().IsServerRealPVP)
            {
                // Outside server real-time PVP, opening freezes the scene, broadcasts
                // EN_Battle_Pause with Pause=true and stops energy; Close reverses all three with
                // the same condition.
                Singleton<SceneEffectManager>.GetSingleton().TimeControl(true, null, 0, true, false);
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Battle_Pause);
                evt.AddParam("Pause", true);
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                BaseController.mIsPauseEnergy = true;
            }

            OpenPost();
        }
        public override void Close()
        {
            // Only an open panel runs the teardown, so repeated Close calls are harmless.
            if (mState == UIModulesState.open)
            {                
                //战斗内取消暂停
                if (!GameManager.GetSingleton().IsServerRealPVP)
                {
                    // Time control is restored with scale 1 and Pause=false is posted, matching
                    // the pause done in Open.
                    Singleton<SceneEffectManager>.GetSingleton().TimeControl(false, null, 1f, false, false);
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Battle_Pause);
                    evt.AddParam("Pause", false);
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                    BaseController.mIsPauseEnergy = false;
                }

                UnRegistNonPersistenEvent();
                // The per-open state is dropped before the UI is destroyed; a later Open creates a
                // fresh one.
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;

                ClosePost("");
            }
        }
        bool OnEvent(Event evt)
        {
            // Events received through mEventReceiver are all ignored here.
            return false;
        }
        public override void Update(float deltaTime)
        {

        }

        private void WJOnClick(GameObject obj)
        {
            int index;
            // Portrait objects are named by their index, so the name parses to the hero index; a
            // name that is not a number makes the click do nothing.
            if (int.TryParse(obj.name, out index))
            {
                // Clicking the already selected hero is skipped to avoid rebuilding the same skill
                // list.
                if (!CommonUtils.GetGameObject(mUI2DBase, string.Format(mWJSelected, index)).activeSelf)
                {
                    SelectWJ(index);
                }
            }
        }

        private void SelectWJ(int index)
        {
            // Exactly five highlight objects are toggled so only the chosen slot shows its Select
            // child.
            for (int i = 0; i < 5; i++)
            {
                CommonUtils.GetGameObject(mUI2DBase, string.Format(mWJSelected, i)).SetActive(i == index);
            }
            RefreshSkill(mNonPersistenLogicMember.mWJ[index]);
        }
        /// <summary>
        /// Hides all five skill slots, then shows one per skill the hero has, packed from slot 1.
        /// For example, a hero with a normal attack, no MinJiang, no SkillA, a SkillB and a passive
        /// gets normal in slot 1, SkillB in slot 2 and the passive in slot 3.
        /// </summary>
        private void RefreshSkill(WuJiang wj)
        {
            //1、清空
            for (int i = 1; i < 6; i++)
            {
                CommonUtils.GetGameObject(mUI2DBase, string.Format(mSkill, i)).SetActive(false);
            }

            //2、刷新
            if (wj.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL) == null)
            {
                Debug.LogError("不支持显示没有普通攻击的武将");
                return;
            }
            int UIIndex = 1;
            RefreshSkill(wj, EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL, UIIndex++);
            if (wj.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) != null)
            {
                RefreshSkill(wj, EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG, UIIndex++);
            }
            if (wj.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA) != null)
            {
                RefreshSkill(wj, EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA, UIIndex++);
            }
            if (wj.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB) != null)
            {
                RefreshSkill(wj, EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB, UIIndex++);
            }
            // The passive id comes from mBeiDongs at skillBeiDongIndex, or at index 0 when that
            // index is -1; an id of 0 means no passive slot is shown.
            uint beiDongSkillId = wj.WuJiangInfo.WuJiangCfg.mBeiDongs[wj.WuJiangInfo.skillBeiDongIndex != -1 ? wj.WuJiangInfo.skillBeiDongIndex : 0];
            if (beiDongSkillId > 0)
            {
                RefreshSkill(wj, EUNIT_SKILL_INDEX.EUNIT_SKILL_BEIDONG, UIIndex++);
            }
        }
        /// <summary>
        /// Fills one skill slot for either an active skill (looked up by skillIndex) or the passive
        /// (looked up through the passive config). Both branches apply the same star lock, name
        /// label choice and scroll reset, and differ in where the name, icon and description come
        /// from.
        /// </summary>
        private void RefreshSkill(WuJiang wj, EUNIT_SKILL_INDEX skillIndex, int UIIndex)
        {
            CommonUtils.GetGameObject(mUI2DBase, string.Format(mSkill, UIIndex)).SetActive(true);

            //提取武将数值
            InfoForSkillDetals info = new InfoForSkillDetals(wj.WuJiangInfo.WuJiangCfg);
            // Damage bases used in descriptions; for example shuxingzhi[0]=0.5, heroattack=2 and
            // attack=100 give (1+0.5*2)*100 = 200.
            float damageAttack = (1 + info.shuxingzhi[0] * info.heroattack) * info.attack;
            float damageMagic = (1 + info.shuxingzhi[1] * info.mAddMagicByLingWu) * info.magic;
            if (skillIndex != EUNIT_SKILL_INDEX.EUNIT_SKILL_BEIDONG)
            {
                ISkillCD skillCD = wj.GetSkill(skillIndex);
                // The normal attack keeps the slot's existing icon; only other skills get an icon
                // from the skill's atlas and sprite.
                if (skillCD.SkillIndex != EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                {
                    CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mSkillIcon, UIIndex)), skillCD.Skill.uIconAtlasName, skillCD.Skill.uIconSpriteName);
                }
                //锁级和灰显
                int wujiangLevel = wj.WuJiangInfo.Stars;
                // The required star count depends on the hero's quality (mPinZhi) and the skill
                // type. If it is above the hero's current stars, for example 3 against 2, the slot
                // shows the lock text with that number and greys the icon.
                int unLock = Singleton<HeroStarCfgMgr>.GetSingleton().GetSkillLockStar((int)wj.WuJiangInfo.WuJiangCfg.mPinZhi, 1, wj.WuJiangInfo.GetSkillType(skillCD.Skill));
                if (unLock > wujiangLevel)
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mSkillLock, UIIndex)).text = string.Format(StrTable.getStr(100597), unLock);
                    CommonUtils.BrightGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mSkillIcon, UIIndex)), false);
                }
                else
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mSkillLock, UIIndex)).text = "";
                    CommonUtils.BrightGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mSkillIcon, UIIndex)), true);
                }

                // Names containing the full-width vertical bar go to the Name1_Back label instead
                // of Name1, and the unused label is cleared so no old name remains.
                if (!skillCD.Skill.strSkillName.Contains("｜"))
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mSkillName1, UIIndex)).text = skillCD.Skill.strSkillName;
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mSkillName1_Back, UIIndex)).text = "";
                }
                else
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mSkillName1, UIIndex)).text = "";
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mSkillName1_Back, UIIndex)).text = skillCD.Skill.strSkillName;
                }
                // Name2 shows a category string chosen by skill kind: MinJiang, SkillA or SkillB,
                // or normal attack.
                if (skillCD.SkillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG)
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mSkillName2, UIIndex)).text = StrTable.getStr(100245);
                }
                else if (skillCD.SkillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA || skillCD.SkillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB)
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mSkillName2, UIIndex)).text = StrTable.getStr(100246);
                }
                else if (skillCD.SkillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mSkillName2, UIIndex)).text = StrTable.getStr(100244);
                }
                // Normal attacks show attack speed and range; other skills show cooldown and
                // range, each through its own format string.
                if (skillCD.SkillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mSkillTime, UIIndex)).text = string.Format(StrTable.getStr(100651), wj.WuJiangInfo.WuJiangCfg.mAtkSpeed);
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mSkillDis, UIIndex)).text = string.Format(StrTable.getStr(100652), skillCD.Skill.uCaseRange);
                }
                else
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mSkillTime, UIIndex)).text = string.Format(StrTable.getStr(100653), skillCD.Skill.fCoolDown);
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mSkillDis, UIIndex)).text = string.Format(StrTable.getStr(100654), skillCD.Skill.uCaseRange);
                }
                // The description scroll view is reset so a slot reused for another hero starts at
                // the top.
                CommonUtils.GetComponent<UIScrollView>(mUI2DBase, string.Format(mSkillDescribePanel, UIIndex)).ResetPosition();
                UILabel mSkillDescribeLabel = CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mSkillDescribe, UIIndex));
                if (skillCD.SkillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                {
                    // The description template is filled with four values: attack and magic bases,
                    // each times the first or second power increment and the damage count,
                    // truncated to int and made positive. For example, 200 * 1.5 * 2 gives 600.
                    mSkillDescribeLabel.text = MovieManager.MovieTextFormatConvertToView(string.Format(
                        skillCD.Skill.strSkillDesc1[0],
                        Mathf.Abs((int)(damageAttack * skillCD.Skill.mAttackPowerInc_1 * skillCD.Skill.iDamageCount)),
                        Mathf.Abs((int)(damageMagic * skillCD.Skill.mMagicPowerInc_1 * skillCD.Skill.iDamageCount)),
                        Mathf.Abs((int)(damageAttack * skillCD.Skill.mAttackPowerInc_2 * skillCD.Skill.iDamageCount)),
                        Mathf.Abs((int)(damageMagic * skillCD.Skill.mMagicPowerInc_2 * skillCD.Skill.iDamageCount))));
                }
                else
                {
                    // Active skill descriptions use strSkillDesc1: with fewer than two entries the
                    // label is cleared, with two entries entry [1] is used, and with three or more
                    // entry [2] is checked as a buff id.
                    if (skillCD.Skill.strSkillDesc1.Count < 3)
                    {
                        if (skillCD.Skill.strSkillDesc1.Count < 2)
                        {
                            mSkillDescribeLabel.text = "";
                        }
                        else
                        {
                            int buffId = 0;
                            // When entry [1] does not parse as an int, or parses to 0, it is
                            // treated as text to format; a nonzero number is treated as a buff id.
                            int.TryParse(skillCD.Skill.strSkillDesc1[1], out buffId);
                            if (buffId == 0)
                            {
                                mSkillDescribeLabel.text = MovieManager.MovieTextFormatConvertToView(string.Format(
                                skillCD.Skill.strSkillDesc1[1],
                                Mathf.Abs((int)(damageAttack * skillCD.Skill.mAttackPowerInc_1 * skillCD.Skill.iDamageCount)),
                                Mathf.Abs((int)(damageMagic * skillCD.Skill.mMagicPowerInc_1 * skillCD.Skill.iDamageCount)),
                                Mathf.Abs((int)(damageAttack * skillCD.Skill.mAttackPowerInc_2 * skillCD.Skill.iDamageCount)),
                                Mathf.Abs((int)(damageMagic * skillCD.Skill.mMagicPowerInc_2 * skillCD.Skill.iDamageCount))));

                            }
                            else
                            {
                                // A buff description is formatted with the attack and magic bases
                                // times the buff's own coefficients instead of the skill's
                                // increments.
                                Buff buff = Singleton<BuffManager>.GetSingleton().GetBuffTemplate((uint)buffId);
                                mSkillDescribeLabel.text = MovieManager.MovieTextFormatConvertToView(string.Format(buff.mBuffDesc,
                                Mathf.Abs((int)(damageAttack * buff.attackxishu)),
                                Mathf.Abs((int)(damageMagic * buff.magicxishu))));
                            }
                        }
                    }
                    else
                    {
                        int buffId = 0;
                        int.TryParse(skillCD.Skill.strSkillDesc1[2], out buffId);
                        // With three or more entries, the text is entry [1] formatted with skill
                        // damage followed by the buff description of id [2]; when [2] is 0 or not
                        // a number, this branch writes nothing to the label.
                        if (buffId != 0)
                        {
                            buffId = int.Parse(skillCD.Skill.strSkillDesc1[2]);
                            Buff buff = Singleton<BuffManager>.GetSingleton().GetBuffTemplate((uint)buffId);
                            mSkillDescribeLabel.text = MovieManager.MovieTextFormatConvertToView(string.Format(
                            skillCD.Skill.strSkillDesc1[1],
                            Mathf.Abs((int)(damageAttack * skillCD.Skill.mAttackPowerInc_1 * skillCD.Skill.iDamageCount)),
                            Mathf.Abs((int)(damageMagic * skillCD.Skill.mMagicPowerInc_1 * skillCD.Skill.iDamageCount)),
                            Mathf.Abs((int)(damageAttack * skillCD.Skill.mAttackPowerInc_2 * skillCD.Skill.iDamageCount)),
                            Mathf.Abs((int)(damageMagic * skillCD.Skill.mMagicPowerInc_2 * skillCD.Skill.iDamageCount))) +
                            string.Format(buff.mBuffDesc,
                            Mathf.Abs((int)(damageAttack * buff.attackxishu)),
                            Mathf.Abs((int)(damageMagic * buff.magicxishu))));
                        }
                    }
                }

            }
            else
            {
                // The passive branch re-reads the same passive id as RefreshSkill(WuJiang) did,
                // using the same rule of falling back to index 0 when the index is -1.
                uint beiDongSkillId = wj.WuJiangInfo.WuJiangCfg.mBeiDongs[wj.WuJiangInfo.skillBeiDongIndex != -1 ? wj.WuJiangInfo.skillBeiDongIndex : 0];
                SkillBeiDongPropertyCfg cfg = Singleton<SkillBeiDongPropertyCfgMgr>.GetSingleton().GetPropertyCfg(beiDongSkillId);
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mSkillIcon, UIIndex)), cfg.GetIconAtlasName(), cfg.GetIconSpriteName());
                //锁级和灰显
                int wujiangLevel = wj.WuJiangInfo.Stars;
                // The passive's unlock star is looked up with the passive skill type directly
                // instead of a skill object.
                int unLock = Singleton<HeroStarCfgMgr>.GetSingleton().GetSkillLockStar((int)wj.WuJiangInfo.WuJiangCfg.mPinZhi, 1, EUNIT_SKILL_INDEX.EUNIT_SKILL_BEIDONG);
                if (unLock > wujiangLevel)
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mSkillLock, UIIndex)).text = string.Format(StrTable.getStr(100597), unLock);
                    CommonUtils.BrightGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mSkillIcon, UIIndex)), false);
                }
                else
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mSkillLock, UIIndex)).text = "";
                    CommonUtils.BrightGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mSkillIcon, UIIndex)), true);
                }

                if (!cfg.GetSkillName().Contains("｜"))
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mSkillName1, UIIndex)).text = cfg.GetSkillName();
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mSkillName1_Back, UIIndex)).text = "";
                }
                else
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mSkillName1, UIIndex)).text = "";
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mSkillName1_Back, UIIndex)).text = cfg.GetSkillName();
                }
                // Passives have no cooldown or range, so those labels are cleared and Name2 shows
                // the passive category string.
                CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mSkillName2, UIIndex)).text = StrTable.getStr(100247);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mSkillTime, UIIndex)).text = "";
                CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mSkillDis, UIIndex)).text = "";
                CommonUtils.GetComponent<UIScrollView>(mUI2DBase, string.Format(mSkillDescribePanel, UIIndex)).ResetPosition();
                UILabel mSkillDescribeLabel = CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mSkillDescribe, UIIndex));
                // Passive descriptions come from mStrSkillDesc2: when entry [1] exists and parses
                // as an int it is a buff id whose description is formatted; otherwise entry [1] is
                // shown as text, and with a single entry [0] is shown as text.
                if (cfg.mStrSkillDesc2.Count > 1)
                {
                    int buffId = 0;
                    if (int.TryParse(cfg.mStrSkillDesc2[1], out buffId))
                    {
                        Buff buff = Singleton<BuffManager>.GetSingleton().GetBuffTemplate((uint)buffId);
                        mSkillDescribeLabel.text = MovieManager.MovieTextFormatConvertToView(string.Format(buff.mBuffDesc,
                        Mathf.Abs((int)(damageAttack * buff.attackxishu)),
                            Mathf.Abs((int)(damageMagic * buff.magicxishu))));
                    }
                    else
                    {
                        mSkillDescribeLabel.text = MovieManager.MovieTextFormatConvertToView(cfg.mStrSkillDesc2[1]);
                    }
                }
                else
                {
                    mSkillDescribeLabel.text = MovieManager.MovieTextFormatConvertToView(cfg.mStrSkillDesc2[0]);
                }
            }
        }
        /// <summary>
        /// Bound in Open as the close button's click handler.
        /// </summary>
        private void CloseOnClick(GameObject obj)
        {
            Close();
        }
    }
}
