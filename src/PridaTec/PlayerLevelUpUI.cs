/*
 * Shows a level-up popup for one formation position, comparing its previous and current JinJie
 * tier and listing its attribute values. Open creates the 2D UI, stores the position index in the
 * static mNonPersistenLogicMember and binds the button. RefreshInfo then fills the attribute
 * labels, and Refresh sets the tier sprites and names. The button ends the guide step and calls
 * Close, which tears the UI down, nulls the shared member and posts EN_LEVELUPREDPOINT.
 */
using System;
using System.Collections.Generic;
using NetProto;
using UnityEngine;

namespace PridaTec
{
    public class PlayerLevelUpUI : BaseUI
    {
        #region property

        /// <summary>
        /// Static, so it is shared by every instance; it exists only between Open and Close.
        /// </summary>
        public static NonPersistenLogicMember mNonPersistenLogicMember;
        private string mUIName = "PlayerLevelUI";
        private string mbefore = "dikuang/before/level";
        private string mnow = "dikuang/now/level";

        private string mbeforeSprite = "dikuang/before";
        private string mnowSprite = "dikuang/now";

        private string mBtn = "dikuang/Btn";


        /// <summary>
        /// Label paths in the order attack, spell, armor, spell resistance, HP. RefreshInfo reads
        /// this array, mAttriValueNext, mAttriValueNextParticle and both value lists with the same
        /// index, so all of them must keep this order.
        /// </summary>
        private string[] mAttriValue = new string[]
        {
            "AttriValue/attackValue", "AttriValue/spellValue", "AttriValue/armorValue", "AttriValue/spellresValue", "AttriValue/hpValue",
        };

        private string[] mAttriValueNext = new string[]
        {
            "AttriValueNext/attackValue", "AttriValueNext/spellValue", "AttriValueNext/armorValue", "AttriValueNext/spellresValue", "AttriValueNext/hpValue",
        };


        private string[] mAttriValueNextParticle = new string[]
        {
            "AttriValueNext/attackValue/Particle" ,"AttriValueNext/spellValue/Particle", "AttriValueNext/armorValue/Particle", "AttriValueNext/spellresValue/Particle", "AttriValueNext/hpValue/Particle",
        };

        public class NonPersistenLogicMember
        {
            /// <summary>
            /// Position index passed to Open and cast to eFormationJob for player lookups.
            /// </summary>
            public int CurKengweiIndex;

            public void Destory()
            {
            }
        }

        #endregion

        #region method

        private void RegistNonPersistenEvent()
        {
        }

        private void UnRegistNonPersistenEvent()
        {
        }

        private EventReceiver mEventReceiver;

        public UILabel BeforeLevel;
        public UILabel NowLevel;

        public UILabel PlayerLevel;

        public override void Init()
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            UnRegistUpdate();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        public override void Close()
        {
            // Does nothing unless the popup is open, so repeated calls tear it down only once.
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();
                UnRegistNonPersistenEvent();
                // The static member is cleared here, so RefreshInfo and Refresh must not run after
                // Close.
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
                Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_LEVELUPREDPOINT);
                Singleton<EventManager>.GetSingleton().PostEvent(_event);
            }
        }

        /// <summary>
        /// Handles no event and returns false for each one.
        /// </summary>
        private bool OnEvent(Event _event)
        {
            EEventName name = _event.GetName();
            return false;
        }

        public override void Update(float deltaTime)
        {
        }

        public void Open(int CurKengweiIndex)
        {
            // A second Open while the popup is open is ignored, and the first index is kept.
            if (mState == UIModulesState.open)
            {
                return;
            }
            // Must exist and hold the index before RefreshInfo and Refresh run, because both read
            // it.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1920, UI2DBase.IntractiveWhitSceneType.Default);
            mState = UIModulesState.open;
            RegistNonPersistenEvent();
            mUI2DBase.Show();

            BeforeLevel = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mbefore).GetComponent<UILabel>();
            NowLevel = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mnow).GetComponent<UILabel>();

            mNonPersistenLogicMember.CurKengweiIndex = CurKengweiIndex;

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBtn).gameObject, 4, new UIEventListener.VoidDelegate[] { ClickBtn });

            RefreshInfo();
            Refresh();

            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UI_TeamLevelUp");
        }
        private void RefreshInfo()
        {
            // Current attribute totals from JieyinUI, used in the same five-value order as
            // mAttriValue.
            List<float> CurArriList = new List<float>();
            CurArriList = JieyinUI.GetCurShuXing(mNonPersistenLogicMember.CurKengweiIndex);
            KengWeiInfo _info = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)mNonPersistenLogicMember.CurKengweiIndex);
            KengWeiJinJie Curjinjieinfo = Singleton<KengWeiJinJieMrg>.GetSingleton().GetKengWeiJinJieInfo(_info.mJinJieLevel);

            // Bonuses of the current JinJie tier, in the same order.
            List<float> LastArriList = new List<float>();
            LastArriList.Add(Curjinjieinfo.jieAttack);
            LastArriList.Add(Curjinjieinfo.jieSpell);
            LastArriList.Add(Curjinjieinfo.jieArmor);
            LastArriList.Add(Curjinjieinfo.jieSpellRes);
            LastArriList.Add(Curjinjieinfo.jieHp);
            for (int i = 0; i < 5; i++)
            {
                // The left column shows the total minus the tier bonus and the right column shows
                // the total, both truncated to int. For example, attack 120.7 with a bonus of 20
                // shows +100 and +120.
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mAttriValue[i]).text = string.Format("+{0}", (int)(CurArriList[i] - LastArriList[i]));
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mAttriValueNext[i]).text = string.Format("+{0}", (int)CurArriList[i]);
            }
            // Particles on all five right-hand values start when the first right-hand value's
            // position tween finishes.
            CommonUtils.GetComponent<TweenPosition>(mUI2DBase, mAttriValueNext[0]).SetOnFinished(() =>
            {
                for (int i = 0; i < 5; i++)
                {
                    CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mAttriValueNextParticle[i]).HandleCreate(null);
                }
            });

        }
        private void ClickBtn(GameObject obj)
        {
            // Reports the click to the guide by the button's instance id before closing.
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            Close();
        }
        private void Refresh()
        {
            KengWeiInfo _info = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)mNonPersistenLogicMember.CurKengweiIndex);

            // Without position info, the tier sprites and names stay as the prefab set them.
            if (_info != null)
            {

                // Compares tier mJinJieLevel - 1 as the before state with mJinJieLevel as the now
                // state; both entries come from KengWeiJinJieMrg.
                KengWeiJinJie curJieInfo = Singleton<KengWeiJinJieMrg>.GetSingleton().GetKengWeiJinJieInfo(Convert.ToInt32(_info.mJinJieLevel));
                KengWeiJinJie lastJieInfo = Singleton<KengWeiJinJieMrg>.GetSingleton().GetKengWeiJinJieInfo(Convert.ToInt32(_info.mJinJieLevel - 1));
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mbeforeSprite), GetSpriteName(lastJieInfo.colortype));
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mnowSprite), GetSpriteName(curJieInfo.colortype));
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mbefore).text = CommonUtils.TianFuTextColor(lastJieInfo.PinZhiName, (uint)lastJieInfo.colortype);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mnow).text = CommonUtils.TianFuTextColor(curJieInfo.PinZhiName, (uint)curJieInfo.colortype);
            }
        }
        /// <summary>
        /// Maps colortype to a frame sprite. Values 1 to 4 pick their own sprite, and any other
        /// value, such as 0 or 7, gives PYJJ_hunke05.
        /// </summary>
        private string GetSpriteName(int curjie)
        {
            if (curjie == 1)
            {
                return "PYJJ_hunke01";
            }
            else if (curjie == 2)
            {
                return "PYJJ_hunke02";
            }
            else if (curjie == 3)
            {
                return "PYJJ_hunke03";
            }
            else if (curjie == 4)
            {
                return "PYJJ_hunke04";
            }
            else 
            {
                return "PYJJ_hunke05";
            }
        }
        #endregion
    }
}
