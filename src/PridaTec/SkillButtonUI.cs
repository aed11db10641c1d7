/*
 * Runs one skill slot button for a WuJiang. It shows a locked, cooling or ready icon, turns a
 * short tap into EN_INPUT_ATTACK_CMD with the slot index, and turns a long hold into a skill tip.
 * ChangeWuJiang sets the unit, skill and lock look; Update refreshes brightness and the countdown
 * each frame and times holds; on release, ButtonOnPressed decides between a click and closing the
 * tip. The enabled state of UIButtonScale doubles as the record of whether the icon is currently
 * bright.
 */
using UnityEngine;
using System;
using NetProto;

namespace PridaTec
{
    public class SkillButtonUI : SubBaseUI
    {
        /// <summary>
        /// Besides gating ButtonOnClick, the setter flips UIButtonScale, which Update also reads as
        /// the bright or greyed state, so the next Update may re-brighten or re-grey the icon.
        /// </summary>
        public bool CanOnClick
        {
            set
            {
                mCanOnClick = value;
                mRoot.GetComponent<UIButtonScale>().enabled = value;
            }
        }
        private bool mCanOnClick = true;

        /// <summary>
        /// The root must have children named Icon, CD and Lock; ChangeWuJiang runs before
        /// mSkillTipsUI is stored and does not read it.
        /// </summary>
        public SkillButtonUI(BaseUI baseUI, GameObject root, WuJiang wujiang, EUNIT_SKILL_INDEX index, SkillTipsUI skillTipsUI = null)
            : base(baseUI, root)
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_Finsh);
            mEventReceiver.RegisterEvent(EEventName.EN_SKILLBTN_HIDE);
            mEventReceiver.RegisterEvent(EEventName.EN_SKILLBTN_SHOW);
            mEventReceiver.RegisterEvent(EEventName.EN_CHANGESKILL);

            mSkillOutFrameSprite = mRoot.GetComponent<UISprite>();
            mUIButtonScale = mRoot.GetComponent<UIButtonScale>();
            mSkillIconSprite = mRoot.transform.FindChild(mIcon).GetComponent<UISprite>();
            mSkillCDLabel = mRoot.transform.FindChild(mCD).GetComponent<UILabel>();
            ChangeWuJiang(wujiang, index, true);
            mSkillTipsUI = skillTipsUI;
        }

        public override void Destory()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_Finsh);
            mEventReceiver.UnregisterEvent(EEventName.EN_SKILLBTN_HIDE);
            mEventReceiver.UnregisterEvent(EEventName.EN_SKILLBTN_SHOW);
            mEventReceiver.UnregisterEvent(EEventName.EN_CHANGESKILL);
            mEventReceiver = null;
            mWuJiang = null;
            mSkillOutFrameSprite = null;
            mSkillIconSprite = null;
            mSkillCDLabel = null;
            mUIButtonScale = null;

            base.Destory();
        }

        /// <summary>
        /// Only a learned skill gets the press handler bound. A locked one is tinted grey (71/255
        /// per channel), shows the star requirement from HeroStarCfgMgr and has its collider off.
        /// The icon load is queued at high priority on the first call and at normal priority
        /// afterwards.
        /// </summary>
        public void ChangeWuJiang(WuJiang wujiang, EUNIT_SKILL_INDEX index, bool firstTime)
        {
            mWuJiang = wujiang;
            mIndex = index;
            mSkillCD = mWuJiang.GetSkill(mIndex);
            if (mSkillCD.Learned)
            {
                UIButtonDelayMgr.GetSingleton().Bind(mBaseUI, mRoot, 0,
                                                     null,
                                                     new UIEventListener.BoolDelegate[]
                            { ButtonOnPressed },
                                                     null);
                UILabel substringLabel = mRoot.transform.FindChild(mLock).GetComponent<UILabel>();
                substringLabel.text = "";

                mSkillIconSprite.color = Color.white;
                BoxCollider boxCollider = mRoot.GetComponent<BoxCollider>();
                if (null != boxCollider)
                    boxCollider.enabled = !mFinish;
            }
            else
            {
                mSkillIconSprite.color = new Color(71.0f / 255.0f, 71.0f / 255.0f, 71.0f / 255.0f, 1.0f);

                UILabel substringLabel = mRoot.transform.FindChild(mLock).GetComponent<UILabel>();
                substringLabel.text = string.Format(StrTable.getStr(100597),
                                                    Singleton<HeroStarCfgMgr>.GetSingleton().GetSkillLockStar((int)mWuJiang.WuJiangInfo.WuJiangCfg.mPinZhi,
                                                                                                              mWuJiang.WuJiangInfo.Stars, mIndex));

                BoxCollider boxCollider = mRoot.GetComponent<BoxCollider>();
                if (null != boxCollider)
                    boxCollider.enabled = false;

                mSkillCDLabel.text = "";
            }
            UIAssetDelayCommandMgr.GetSingleton().SetDelayIcon(mBaseUI, mSkillIconSprite, mSkillCD.Skill.uIconAtlasName, mSkillCD.Skill.uIconSpriteName, firstTime ? UIAssetDelayCommandMgr.DelayOption.HighPriority : UIAssetDelayCommandMgr.DelayOption.Normal, null);
        }

        /// <summary>
        /// Re-reads the skill for the same slot after EN_CHANGESKILL and reloads only its icon at
        /// low priority; the lock state and binding are not revisited.
        /// </summary>
        public void RefreshSkillUI()
        {
            mSkillCD = mWuJiang.GetSkill(mIndex);
            if(mSkillCD != null && mSkillCD.Skill != null)
            {
                UIAssetDelayCommandMgr.GetSingleton().SetDelayIcon(mBaseUI, mSkillIconSprite, mSkillCD.Skill.uIconAtlasName, mSkillCD.Skill.uIconSpriteName, UIAssetDelayCommandMgr.DelayOption.LowPriority, null);
            }
        }

        public void Update()
        {
            if (mFinish) return;

            // Hold time grows only while the skill is learned and a tip panel exists. Past 0.8
            // seconds Refresh is called every frame, and SkillTipsUI ignores repeats while it is
            // shown.
            if (mIsSkillPressed)
            {
                if (mSkillCD.Learned && mSkillTipsUI != null)
                {
                    mSkillPressedTime += Time.unscaledDeltaTime;
                    if (mSkillPressedTime > 0.8f)
                    {
                        mSkillTipsUI.Refresh(mSkillCD, mWuJiang.WuJiangInfo.WuJiangCfg);
                    }
                }
            }

            if (mSkillCD != null)
            {
                if (mSkillCD.Learned)
                {
                    if (mSkillCD.IsReady
                        && mWuJiang.IsDie == false)
                    {
                        // Brightens only on the change from greyed to ready, or when the skill was
                        // changed, so the sprites are not rewritten every frame.
                        if (mRoot.GetComponent<UIButtonScale>().enabled == false
                        || mSkillCD.IsChangedSkill)
                        {
                            CommonUtils.BrightGreyIcon(mSkillIconSprite, true);
                            CommonUtils.BrightGreyIcon(mSkillOutFrameSprite, true);
                            mSkillCDLabel.text = "";
                            mRoot.GetComponent<UIButtonScale>().enabled = true;
                        }
                    }
                    else
                    {
                        // Greys on the change from ready to unavailable, or after a skill change;
                        // the cooldown text written in this block is replaced a line later.
                        if (mRoot.GetComponent<UIButtonScale>().enabled == true
                        || mSkillCD.IsChangedSkill)
                        {
                            if (mSkillCD.Skill != null)
                            {
                                CommonUtils.BrightGreyIcon(mSkillIconSprite, false);
                                CommonUtils.BrightGreyIcon(mSkillOutFrameSprite, false);
                                mSkillCDLabel.text = mSkillCD.Skill.fCoolDown.ToString();
                                mRoot.GetComponent<UIButtonScale>().enabled = false;
                            }
                        }
                        // Shows the remaining time rounded up by truncating and adding one: 2.3
                        // seconds shows 3, and 0.4 shows 1.
                        mSkillCDLabel.text = ((int)mSkillCD.GetLeftTimeCD + 1).ToString();
                        // The checks below only blank the label: IsChenMo, IsDie, more than 200
                        // seconds left, or a truncated 0 with IsNeedBuffIDReady false, so 0.4
                        // seconds with that buff check failing shows nothing.
                        if(mWuJiang.IsChenMo == true)
                        {
                            mSkillCDLabel.text = "";
                        }
                        if(mWuJiang.IsDie == true)
                        {
                            mSkillCDLabel.text = "";
                        }

                        if (mSkillCD.GetLeftTimeCD > 200)
                        {//剩余依赖buff时间大于200秒 不显示
                            mSkillCDLabel.text = "";
                        }
                        if ((int)mSkillCD.GetLeftTimeCD == 0 && mSkillCD.IsNeedBuffIDReady() == false)
                        {
                            mSkillCDLabel.text = "";
                        }
                    }
                }
            }
        }

        private void ButtonOnClick(GameObject obj)
        {
            // Reached only through ButtonOnPressed, so all four gates are checked at release time.
            if (mCanOnClick == false || mSkillCD == null || !mSkillCD.Learned || !mSkillCD.IsReady)
                return;

            Event sendEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_INPUT_ATTACK_CMD);
            sendEvent.AddParam("localSkillIndex", mIndex);
            EventManager.GetSingleton().SendEvent(sendEvent);
        }

        private void ButtonOnPressed(GameObject obj, bool state)
        {
            if (state)
            {
                mIsSkillPressed = true;
                return;
            }else
            {
                mIsSkillPressed = false;
                // A release under 0.5 seconds counts as a tap. At 0.3 s the command is sent; at
                // 0.6 s nothing is sent, and since 0.8 s was not passed no tip was shown either.
                // With no tip panel the time never grows, so every release is a tap.
                if (mSkillPressedTime < 0.5f)
                {
                    ButtonOnClick(obj);
                }
                // The timer resets on each release and the tip is hidden, so the next hold starts
                // from zero.
                mSkillPressedTime = 0.0f;
                if (mSkillTipsUI != null)
                {
                    mSkillTipsUI.State(false);
                }
            }
        }

        private bool OnEvent(Event evt)
        {
            EEventName eventname = evt.GetName();
            switch (eventname)
            {
                case EEventName.EN_Battle_Finsh:
                    {
                        BoxCollider boxCollider = mBaseUI.mUI2DBase.GetComponent<BoxCollider>(mRoot.transform);
                        if (null != boxCollider)
                            boxCollider.enabled = false;
                        mFinish = true;
                    }
                    break;
                case EEventName.EN_SKILLBTN_HIDE:
                    {
                        // Hide and show events carry a slot index and affect only the button whose
                        // mIndex matches.
                        if (Convert.ToInt32(evt.GetParam("index")) == (int)mIndex)
                        {
                            mRoot.SetActive(false);
                        }
                    }
                    break;
                case EEventName.EN_SKILLBTN_SHOW:
                    {
                        if (Convert.ToInt32(evt.GetParam("index")) == (int)mIndex)
                        {
                            mRoot.SetActive(true);
                        }
                    }
                    break;
                case EEventName.EN_CHANGESKILL:
                    {
                        RefreshSkillUI();
                    }
                    break;
            }
            return true;
        }

        private EventReceiver mEventReceiver;

        private WuJiang mWuJiang;
        private ISkillCD mSkillCD;
        private UIButtonScale mUIButtonScale;
        private UISprite mSkillOutFrameSprite;
        private UISprite mSkillIconSprite;
        private UILabel mSkillCDLabel;
        private EUNIT_SKILL_INDEX mIndex;
        private float mSkillPressedTime;
        private bool mIsSkillPressed;
        private SkillTipsUI mSkillTipsUI;
        private bool mFinish;
        /// <summary>
        /// Child names looked up under the root for the icon sprite, the countdown label and the
        /// lock label.
        /// </summary>
        private static string mIcon = "Icon";
        private static string mCD = "CD";
        private static string mLock = "Lock";
    }
}
