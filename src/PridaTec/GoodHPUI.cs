using System;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// Layered boss health bar. It follows one monster with a positive blood layer and can open the
    /// enemy-boss warning.
    /// </summary>
    public class GoodHPUI : SubBaseUI
    {
        EventReceiver mEventReceiver;

        const int maxCount = 15;
        static string mUIName = "GoodHP";
        static string mName = "Back/Name";
        static string mBloodName = "Back/Blood{0}";
        static string mYuJinName = "Back/YuJing";
        static string mCurCount = "Back/CurCount";
        static string mBloodBack = "Back/BloodBack";
        UILabel mNameLabel;
        UISlider[] mBloodUI = new UISlider[maxCount];
        UISlider mYuJinUI;
        UILabel mCurCountLable;
        UISprite mBloodBackSprite;

        Monster mUnit;

        float mLastCurHp = 0.0f;
        float mLastMaxHp = 0.0f;

        bool mFinish;
        float mDeadTimeDelat = -1.0f;
        public GoodHPUI(BaseUI baseUI, GameObject root)
            : base(baseUI, root)
        {
            // The root from the base class is replaced by a fresh instance of the prefab. Destory
            // destroys this instance, so this class owns it.
            mRoot = GameObject.Instantiate(ResourceControl.ResourceManager.LoadPrefabCareLocal(mUIName)) as GameObject;
            CommonUtils.AddChild(baseUI.mUI2DBase.GameObject, mRoot);

            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_Finsh);
            mEventReceiver.RegisterEvent(EEventName.EN_CHANGE_BOSS_BLOOD);
            mEventReceiver.RegisterEvent(EEventName.EN_OPEN_BOSSAPPEARPROMPT_UI);


            mNameLabel = CommonUtils.GetComponent<UILabel>(mRoot, mName);
            for (int i = 0; i < maxCount; ++i)
            {
                mBloodUI[i] = CommonUtils.GetComponent<UISlider>(mRoot, string.Format(mBloodName, i + 1));
            }
            mYuJinUI = CommonUtils.GetComponent<UISlider>(mRoot, mYuJinName);
            mCurCountLable = CommonUtils.GetComponent<UILabel>(mRoot, mCurCount);
            mBloodBackSprite = CommonUtils.GetComponent<UISprite>(mRoot, mBloodBack);
            CommonUtils.VisableByRot(mRoot, false);
        }

        public override void Destory()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_Finsh);
            mEventReceiver.UnregisterEvent(EEventName.EN_CHANGE_BOSS_BLOOD);
            mEventReceiver.UnregisterEvent(EEventName.EN_OPEN_BOSSAPPEARPROMPT_UI);
            mEventReceiver = null;
            mNameLabel = null;
            mBloodUI = null;
            mYuJinUI = null;
            mCurCountLable = null;
            mUnit = null;

            GameObject.DestroyImmediate(mRoot);
            base.Destory();
        }

        /// <summary>
        /// Nothing changes after the battle finishes, so the bar keeps its last values.
        /// </summary>
        private void SycHpUI()
        {
            if (null != mUnit && !mFinish)
            {
                int Layer = mUnit.Attribute.mMonsterProperty.mBossBloodLayer;
                // Limited to the fifteen slider slots. For example, a layer of 0 still draws one
                // full-range bar.
                Layer = Mathf.Clamp(Layer, 1, maxCount);
                float hp = ((float)mUnit.mCurHpForLogic) / ((float)mUnit.Attribute.mMaxHp);
                float delValue = (1.0f / ((float)Layer));
                for (int i = 0; i < Layer; ++i)
                {
                    // Each layer covers 1/Layer of health. With 3 layers and 50% health, layer 0
                    // is 1, layer 1 is 0.5, and layer 2 is 0 after clamping.
                    float currentValue = 1.0f - ((1.0f - (delValue * i) - hp) / (delValue));
                    currentValue = Mathf.Clamp(currentValue, 0.0f, 1.0f);
                    mBloodUI[i].value = currentValue;
                }
                for (int i = Layer; i < maxCount; ++i)
                {
                    mBloodUI[i].value = 0.0f;
                }
                // Counts the layers that still have health. For example, 50% over 3 layers gives
                // 2. Exactly full would give Layer + 1 and exactly zero would give 1, so both ends
                // are set directly.
                int showCount = ((int)(hp / delValue)) + 1;
                if (1.0d == hp)
                {
                    showCount = Layer;
                }
                else if (0.0d == hp)
                {
                    showCount = 0;
                }
                mCurCountLable.text = string.Format("x{0}", showCount);
            }
        }

        public void Update()
        {
            if (null != mUnit)
            {
                // Redraws only when current or max health changes, so the sliders are not reset
                // every frame.
                if ( mLastCurHp != mUnit.mCurHpForLogic || mLastMaxHp != mUnit.Attribute.mMaxHp )
                {
                    SycHpUI();
                    mLastCurHp = mUnit.mCurHpForLogic;
                    mLastMaxHp = mUnit.Attribute.mMaxHp;
                }

                if (mUnit.mfProgressForBreak > 0.0f && mUnit.mfProgressForBreak < 1.0f)
                {
                    mYuJinUI.value = mUnit.mfProgressForBreak;
                    mYuJinUI.gameObject.SetActive(true);
                    mBloodBackSprite.height = 19;
                }
                else
                {
                    mYuJinUI.gameObject.SetActive(false);
                    mBloodBackSprite.height = 16;
                }

                // Each branch runs only when the current state already matches what it sets, so
                // neither one changes the shown state here.
                if (mUnit.GetDynamicModel() != null && null != mUnit.GetDynamicModel().GetGameObject() && !mUnit.GetActive() && !CommonUtils.IsVisableByRot(mRoot))
                {
                    CommonUtils.VisableByRot(mRoot, false);
                }
                else if (mUnit.GetDynamicModel() != null && null != mUnit.GetDynamicModel().GetGameObject() && mUnit.GetActive() && CommonUtils.IsVisableByRot(mRoot))
                {
                    CommonUtils.VisableByRot(mRoot, true);
                }
            }

            // About two seconds after the boss reaches zero health, the bar hides. -1 means no
            // timer is running, and RefreshUnit restarts the timer at 0.
            if (mLastCurHp == 0.0f && -1.0f != mDeadTimeDelat)
            {
                mDeadTimeDelat += Time.unscaledDeltaTime;
                if (mDeadTimeDelat > 2.0f)
                {
                    CommonUtils.VisableByRot(mRoot, false);
                    mDeadTimeDelat = -1.0f;
                }
            }
        }

        private void RefreshUnit(Monster unit)
        {
            mUnit = unit;
            if (null != mUnit)
            {
                mNameLabel.text = mUnit.GetDescName();
                mLastCurHp = mUnit.mCurHpForLogic;
                mLastMaxHp = mUnit.Attribute.mMaxHp;

                mDeadTimeDelat = 0.0f;

                SycHpUI();
                CommonUtils.VisableByRot(mRoot, true);
            }
            else
            {
                CommonUtils.VisableByRot(mRoot, false);
            }
        }

        private bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                case EEventName.EN_CHANGE_BOSS_BLOOD:
                    {
                        Monster mon = evt.GetParam("Monster") as Monster;
                        Unit src = evt.GetParam("srcUnit") as Unit;
                        // Switches only to bosses that have layers; a hit on the boss already
                        // shown does not reset the bar.
                        if (mon.Attribute.mMonsterProperty.mBossBloodLayer > 0 && mon != mUnit)
                        {
                            RefreshUnit(mon);
                        }
                        break;
                    }
                case EEventName.EN_OPEN_BOSSAPPEARPROMPT_UI:
                    {
                        int currentBossID = Convert.ToInt32(evt.GetParam("BossID"));
                        // The ID is tried as a unit ID first, then as a GUID.
                        Unit unit = Singleton<UnitManager>.GetSingleton().GetUnit(currentBossID);
                        if (null == unit)
                        {
                            unit = Singleton<UnitManager>.GetSingleton().GetUnitByGuid(currentBossID);
                        }
                        if (null != unit && unit is Monster)
                        {
                            Monster currentBoss = unit as Monster;
                            if (currentBoss != mUnit)
                            {
                                if (currentBoss.Attribute.mMonsterProperty.mBossBloodLayer > 0 && currentBoss != mUnit)
                                {
                                    RefreshUnit(currentBoss);
                                }
                                // The warning is only for non-allied bosses, and not when the
                                // arena camera is in use.
                                if (currentBoss.mTeam != UNIT_TEAM.MAINPLAYER_TEAM && !Region.UseJJCCamera)
                                {
                                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<WarningUI>().Open();
                                }
                            }
                        }
                        break;
                    }
                case EEventName.EN_Battle_Finsh:
                    {
                        mFinish = true;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            return true;
        }
    }
}
