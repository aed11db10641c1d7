/*
 * Drives a ten-slot energy bar for the main player from battle events and a per-frame Update. The
 * constructor caches the slot sprites, timer overlays, particle holders and labels under mRoot,
 * then subscribes to events. OnEvent sets mStart and mPause, shows or hides the root, and forwards
 * spent energy to Use. Each frame, Update reads the player's current and max energy. It spawns a
 * short-lived pooled particle for every whole unit gained since the last frame, redraws the slot
 * sprites, the partial-fill overlay, the full-bar effect and the total label, and animates the
 * pause dots. Update, Grey and Destory return particle instances to ParticlePoolManager.
 */
using System;
using UnityEngine;

namespace PridaTec
{
    public class FeiContainerUI : SubBaseUI
    {
        /// <summary>
        /// Receives the events registered in the constructor and routes them to OnEvent; Destory
        /// unregisters the same set before dropping it.
        /// </summary>
        private EventReceiver mEventReceiver;
        /// <summary>
        /// Energy seen on the previous Update; its whole part is where the gained-unit loop starts.
        /// The constructor seeds it, so energy already held when the UI opens spawns no particles.
        /// </summary>
        private float mLastEnergy;
        private static string mTotalIcon = "Total";
        private static string mTotalCurValueLable = "Total/Value";
        /// <summary>
        /// Child paths take a 1-based slot number, so slot i looks up the child numbered i+1.
        /// </summary>
        private static string mFeilSprite = "Progress/{0}";
        private static string mFeiTimeSprite = "Progress/{0}/Time";
        private static string mFeiParticleName = "Progress/{0}/Particle";
        private static string mFeiUseEffectRoot = "UseEffect";
        private static string mFeiUseEffectSprite = "UseEffect/{0}";
        private static string mFeiFullEffect = "FullEffect";
        private static string mFeiPause = "Progress/Pause";
        private static string mFeiPausePoint = "Progress/Pause/{0}";
        /// <summary>
        /// Indexed by tier: a filled slot uses entry iconType+1 and an unfilled one uses entry
        /// iconType, so every tier in use needs a following entry.
        /// </summary>
        private static string[] mFeiIconAtlasName = new string[] { "JiChuTuBiao", "JiChuTuBiao", "JiChuTuBiao6", "JiChuTuBiao6", "JiChuTuBiao6", "JiChuTuBiao6", "JiChuTuBiao6", "JiChuTuBiao6", "JiChuTuBiao6", "JiChuTuBiao6", "JiChuTuBiao6" };
        private static string[] mFeiIconSpriteName = new string[] { "ZDJM_fei_aocao", "ZDJM_fei", "ZDJM_fei_CF", "ZDJM_fei_CF", "ZDJM_fei_CF", "ZDJM_fei_CF", "ZDJM_fei_CF", "ZDJM_fei_CF", "ZDJM_fei_CF", "ZDJM_fei_CF", "ZDJM_fei_CF" };
        /// <summary>
        /// Indexed by iconType, the ten-unit tier computed in Update.
        /// </summary>
        private static string[] feiEffectName = new string[] { "eff_ui_hx_nengliangcao_shanguang", "eff_ui_hx_nengliangcao_shanguang_lvse", "eff_ui_hx_nengliangcao_shanguang_lvse", "eff_ui_hx_nengliangcao_shanguang_lvse", "eff_ui_hx_nengliangcao_shanguang_lvse", "eff_ui_hx_nengliangcao_shanguang_lvse", "eff_ui_hx_nengliangcao_shanguang_lvse", "eff_ui_hx_nengliangcao_shanguang_lvse", "eff_ui_hx_nengliangcao_shanguang_lvse", "eff_ui_hx_nengliangcao_shanguang_lvse" };
        private static string[] feiFullEffectName = new string[] { "eff_ui_hx_juesedazhao_nengliang_youce_zise_01", "eff_ui_hx_juesedazhao_nengliang_hengxiang_lvse_01", "eff_ui_hx_juesedazhao_nengliang_hengxiang_lvse_01", "eff_ui_hx_juesedazhao_nengliang_hengxiang_lvse_01", "eff_ui_hx_juesedazhao_nengliang_hengxiang_lvse_01", "eff_ui_hx_juesedazhao_nengliang_hengxiang_lvse_01", "eff_ui_hx_juesedazhao_nengliang_hengxiang_lvse_01", "eff_ui_hx_juesedazhao_nengliang_hengxiang_lvse_01", "eff_ui_hx_juesedazhao_nengliang_hengxiang_lvse_01", "eff_ui_hx_juesedazhao_nengliang_hengxiang_lvse_01" };
        private static string[] feiFullEffectNameHorizontal = new string[] { "eff_ui_hx_juesedazhao_nengliang_hengxiang", "eff_ui_hx_juesedazhao_nengliang_hengxiang_lvse_02", "eff_ui_hx_juesedazhao_nengliang_hengxiang_lvse_02", "eff_ui_hx_juesedazhao_nengliang_hengxiang_lvse_02", "eff_ui_hx_juesedazhao_nengliang_hengxiang_lvse_02", "eff_ui_hx_juesedazhao_nengliang_hengxiang_lvse_02", "eff_ui_hx_juesedazhao_nengliang_hengxiang_lvse_02", "eff_ui_hx_juesedazhao_nengliang_hengxiang_lvse_02", "eff_ui_hx_juesedazhao_nengliang_hengxiang_lvse_02", "eff_ui_hx_juesedazhao_nengliang_hengxiang_lvse_02" };
        private UISprite[] mFei = new UISprite[10];
        private UISprite[] mFeiTime = new UISprite[10];
        private NGUIParticle[] mFeiParticle = new NGUIParticle[10];
        /// <summary>
        /// Seconds left before each slot's gain particle goes back to the pool; -99 marks an idle
        /// slot.
        /// </summary>
        private float[] mFeiParticleTime = new float[10];
        private UIWidget mFeiUseRoot;
        private UISprite[] mFeiUse = new UISprite[10];
        private UISprite mTotalFei;
        private NGUIParticle mFeiFullParticle;
        /// <summary>
        /// Read when the full effect is spawned: false picks feiFullEffectName, true picks
        /// feiFullEffectNameHorizontal.
        /// </summary>
        public bool mHorizontalFull = false;
        private UILabel TotalCurValueLable;
        private GameObject mFeiPauseRoot;
        private GameObject[] mFeiPausePointObj = new GameObject[4];
        /// <summary>
        /// Unscaled seconds gathered while energy is not increasing. It wraps after 4, and its
        /// whole part is the number of pause dots lit.
        /// </summary>
        private float mFeiPausePointValue = 0.0f;

        public FeiContainerUI(BaseUI baseUI, GameObject root)
            : base(baseUI, root)
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_CAN_FIGHT);
            mEventReceiver.RegisterEvent(EEventName.EN_MapLoadFinish);
            mEventReceiver.RegisterEvent(EEventName.EN_USE_ENERGY);
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_Pause);
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_Finsh);
            mEventReceiver.RegisterEvent(EEventName.EN_FEIUI_HIDE);
            mEventReceiver.RegisterEvent(EEventName.EN_FEIUI_SHOW);
            mEventReceiver.RegisterEvent(EEventName.EN_STOP_ENERGY);


            for (int i = 0; i < mFei.Length; ++i)
            {
                // Fills slot indices 0 to 9 from children numbered 1 to 10.
                mFei[i] = mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, string.Format(mFeilSprite, i + 1));
            }
            for (int i = 0; i < mFeiTime.Length; ++i)
            {
                mFeiTime[i] = mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, string.Format(mFeiTimeSprite, i + 1));
            }
            for (int i = 0; i < mFeiParticle.Length; ++i)
            {
                mFeiParticle[i] = mBaseUI.mUI2DBase.GetComponent<NGUIParticle>(mRoot.transform, string.Format(mFeiParticleName, i + 1));
            }
            for (int i = 0; i < mFeiParticleTime.Length; ++i)
            {
                // Every slot starts idle, so Update's countdown skips it until a particle is
                // spawned there.
                mFeiParticleTime[i] = -99f;
            }
            mFeiUseRoot = mBaseUI.mUI2DBase.GetComponent<UIWidget>(mRoot.transform, mFeiUseEffectRoot);
            for (int i = 0; i < mFeiUse.Length; ++i)
            {
                mFeiUse[i] = mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, string.Format(mFeiUseEffectSprite, i + 1));
            }

            
            mTotalFei = CommonUtils.GetComponent<UISprite>(mRoot, mTotalIcon);
            mFeiFullParticle = mBaseUI.mUI2DBase.GetComponent<NGUIParticle>(mRoot.transform, mFeiFullEffect);

            mLastEnergy = PlayState.mainPlayer.Attribute.mCurEnergy;
            TotalCurValueLable = CommonUtils.GetComponent<UILabel>(mRoot, mTotalCurValueLable);


            mFeiPauseRoot = CommonUtils.GetGameObject(mRoot, mFeiPause);
            // The loop starts at 1: slots 1 to 3 come from children numbered 0 to 2, and Update
            // only touches slots 1 to 3.
            for (int i = 1; i < mFeiPausePointObj.Length; ++i)
            {
                mFeiPausePointObj[i] = CommonUtils.GetGameObject(mRoot, string.Format(mFeiPausePoint, i - 1));
            }


        }

        /// <summary>
        /// Unregisters every event the constructor registered. It then hands any live particle
        /// instances back to the pool before clearing references, so pooled objects are not lost
        /// along with this UI.
        /// </summary>
        public override void Destory()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_CAN_FIGHT);
            mEventReceiver.UnregisterEvent(EEventName.EN_MapLoadFinish);
            mEventReceiver.UnregisterEvent(EEventName.EN_USE_ENERGY);
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_Pause);
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_Finsh);
            mEventReceiver.UnregisterEvent(EEventName.EN_FEIUI_HIDE);
            mEventReceiver.UnregisterEvent(EEventName.EN_FEIUI_SHOW);
            mEventReceiver.UnregisterEvent(EEventName.EN_STOP_ENERGY);
            mEventReceiver = null;

            for (int i = 0; i < mFei.Length; ++i)
            {
                mFei[i] = null;
            }
            mFei = null;
            for (int i = 0; i < mFeiTime.Length; ++i)
            {
                mFeiTime[i] = null;
            }
            mFeiTime = null;
            for (int i = 0; i < mFeiParticle.Length; ++i)
            {
                if (null != mFeiParticle[i])
                {
                    if (null != mFeiParticle[i].mInstance)
                    {
                        ParticlePoolManager.GetSingleton().RetrieveInstant(mFeiParticle[i].mInstance);
                        mFeiParticle[i].UnHandleMatche();
                    }
                    mFeiParticle[i] = null;
                }
            }
            mFeiUseRoot = null;
            for (int i = 0; i < mFeiUse.Length; ++i)
            {
                mFeiUse[i] = null;
            }
            mFeiUse = null;
            if (null != mFeiFullParticle)
            {
                if (null != mFeiFullParticle.mInstance)
                {
                    ParticlePoolManager.GetSingleton().RetrieveInstant(mFeiFullParticle.mInstance);
                    mFeiFullParticle.UnHandleMatche();
                }
                mFeiFullParticle = null;
            }
            mFeiPauseRoot = null;
            for (int i = 0; i < mFeiPausePointObj.Length; ++i)
            {
                mFeiPausePointObj[i] = null;
            }
            base.Destory();
        }

        /// <summary>
        /// mStart is set by EN_CAN_FIGHT, or by EN_MapLoadFinish outside server real PVP. mPause is
        /// set by battle finish or by EN_STOP_ENERGY. Either flag stops Update before any energy
        /// work.
        /// </summary>
        bool mStart = false;
        bool mPause = false;

        public void Update()
        {
            // Runs ahead of the early returns, so the full-bar effect hides during a movie or
            // interactive chat and comes back afterwards, even while the bar is paused or not yet
            // started.
            if (null != mFeiFullParticle && null != mFeiFullParticle.mInstance)
            {
                if (MovieManager.mIsPlaing || InteractChatSystem.mIsPlaying)
                {
                    if (mFeiFullParticle.mInstance.activeSelf)
                    {
                        mFeiFullParticle.mInstance.SetActive(false);
                    }
                }
                else
                {
                    if (!MovieManager.mIsPlaing && !InteractChatSystem.mIsPlaying && !mFeiFullParticle.mInstance.activeSelf)
                    {
                        mFeiFullParticle.mInstance.SetActive(true);
                    }
                }
            }

            if (BaseController.mIsPauseEnergy)
                return;

            if (!mStart)
                return;

            if (mPause)
                return;

            int total = (int)PlayState.mainPlayer.Attribute.mCurEnergy;
            // Tier of ten units, capped so a full bar stays on the last tier. With max 100: energy
            // 37.5 gives tier 3, and energy 100 gives 10, capped to (int)(99*0.1) = 9.
            int iconType = (int)(((PlayState.mainPlayer.Attribute.mCurEnergy * 0.1f)));
            iconType = Mathf.Min(iconType, ((int)((PlayState.mainPlayer.Attribute.mMaxEnergy - 1) * 0.1f)));
            // Spawns one gain particle for each whole unit crossed since the last frame, in slot
            // unit%10. Example: last 35.8 and now 37.5 spawns in slots 5 and 6. Any particle still
            // in that slot is returned first, so a slot never holds two instances.
            for (int i = (int)mLastEnergy; i < total; ++i)
            {
                int index = i % 10;
                if (index < mFeiParticle.Length)
                {
                    if (null != mFeiParticle[index].mInstance)
                    {
                        ParticlePoolManager.GetSingleton().RetrieveInstant(mFeiParticle[index].mInstance);
                        mFeiParticle[index].UnHandleMatche();
                    }
                    mFeiParticle[index].HandleMatche(
                        ParticlePoolManager.GetSingleton().getParticleGameModelInstant(feiEffectName[iconType], false, 0).ParticleGO);
                    // The particle lives two unscaled seconds; the countdown near the end of
                    // Update returns it.
                    mFeiParticleTime[index] = 2.0f;
                }
            }

            // The gain sound plays once per frame, however many units were crossed, and only while
            // the bar is visible and no movie or chat plays.
            if (total > (int)mLastEnergy)
            {
                if (mRoot.activeSelf && !MovieManager.mIsPlaing && !InteractChatSystem.mIsPlaying)
                {
                    UISoundManager.GetSingleton().PlayUISound("UISounds/UIS_18", UISoundManager.UISoundType._force, 0);
                }
            }

            mLastEnergy = PlayState.mainPlayer.Attribute.mCurEnergy;

            // A slot counts as filled when energy exceeds its index plus tier*10. With energy 37.5
            // and tier 3, slots 0 to 7 pass (37.5 > 37 for slot 7) and use the tier 4 entries;
            // slots 8 and 9 keep tier 3.
            for (int i = 0; i < mFei.Length; ++i)
            {
                CommonUtils.SetIcon(mFei[i], PlayState.mainPlayer.Attribute.mCurEnergy > (i + iconType * 10) ? mFeiIconAtlasName[iconType + 1] : mFeiIconAtlasName[iconType], PlayState.mainPlayer.Attribute.mCurEnergy > (i + iconType * 10) ? mFeiIconSpriteName[iconType + 1] : mFeiIconSpriteName[iconType]);
            }
            // Places the partly filled unit. Energy 37.5 gives index 7 and position 7.5, so only
            // overlay 7 shows, with fillAmount 1-0.5 = 0.5. With no fractional part the position
            // is a whole number, and the strict comparisons show no overlay.
            int currentIndxe = total % 10;
            float position = PlayState.mainPlayer.Attribute.mCurEnergy - (int)PlayState.mainPlayer.Attribute.mCurEnergy + currentIndxe;
            for (int i = 0; i < mFeiTime.Length; ++i)
            {
                var v = position > i && position < (i + 1);
                CommonUtils.VisableIconByAlpha(mFeiTime[i], v);
                if (v)
                {
                    mFeiTime[i].fillAmount = 1.0f - (PlayState.mainPlayer.Attribute.mCurEnergy - total);
                }
            }

            // At or above max, the full effect is spawned once from the list picked by
            // mHorizontalFull and is kept while it has an instance. Below max it is returned to
            // the pool.
            if (PlayState.mainPlayer.Attribute.mCurEnergy >= PlayState.mainPlayer.Attribute.mMaxEnergy)
            {
                if (null == mFeiFullParticle.mInstance && !mHorizontalFull)
                {
                    mFeiFullParticle.HandleMatche(
                        ParticlePoolManager.GetSingleton().getParticleGameModelInstant(feiFullEffectName[iconType], false, 0).ParticleGO);
                }
                else
                {
                    if (null == mFeiFullParticle.mInstance)
                    {
                        mFeiFullParticle.HandleMatche(
                    ParticlePoolManager.GetSingleton().getParticleGameModelInstant(feiFullEffectNameHorizontal[iconType], false, 0).ParticleGO);
                    }
                }
            }
            else
            {
                if (null != mFeiFullParticle.mInstance)
                {
                    ParticlePoolManager.GetSingleton().RetrieveInstant(mFeiFullParticle.mInstance);
                    mFeiFullParticle.UnHandleMatche();
                }
            }

            // Current energy is truncated to whole units here, while max is printed as stored.
            TotalCurValueLable.text = string.Format("{0}/{1}", (int)PlayState.mainPlayer.Attribute.mCurEnergy, PlayState.mainPlayer.Attribute.mMaxEnergy);

            // Counts down each active slot timer with unscaled time, so Time.timeScale does not
            // change it. At zero the instance goes back to the pool and the slot returns to -99.
            for (int i = 0; i < mFeiParticleTime.Length; ++i)
            {
                if (-99f != mFeiParticleTime[i])
                {
                    mFeiParticleTime[i] -= Time.unscaledDeltaTime;
                    if (mFeiParticleTime[i] <= 0f)
                    {
                        if (null != mFeiParticle[i].mInstance)
                        {
                            ParticlePoolManager.GetSingleton().RetrieveInstant(mFeiParticle[i].mInstance);
                            mFeiParticle[i].UnHandleMatche();
                        }
                        mFeiParticleTime[i] = -99f;
                    }
                }
            }
            // Picks the total icon by whether energy is at most 10. SetIcon is called only when
            // the sprite name differs, so the icon is not reset every frame.
            if (PlayState.mainPlayer.Attribute.mCurEnergy <= 10.0f)
            {
                if (!mTotalFei.spriteName.Equals("ZDJM_feiyong"))
                {
                    CommonUtils.SetIcon(mTotalFei, "JiChuTuBiao", "ZDJM_feiyong");
                }
            }
            else
            {
                if (!mTotalFei.spriteName.Equals("ZDJM_feiyong_CF"))
                {
                    CommonUtils.SetIcon(mTotalFei, "JiChuTuBiao6", "ZDJM_feiyong_CF");
                }
            }

            // Pause dots show only when the player's energy increase ratio is zero or negative; a
            // positive ratio hides them and resets the timer.
            if (PlayState.mainPlayer.mEnergyIncRatio > 0.0f)
            {
                mFeiPauseRoot.SetActive(false);
                mFeiPausePointValue = 0.0f;
            }
            else
            {
                mFeiPauseRoot.SetActive(true);

                mFeiPausePointValue += Time.unscaledDeltaTime;
                if (mFeiPausePointValue > 4.0f)
                {
                    mFeiPausePointValue = 0.0f;
                }

                // Clears dots 1 to 3, then lights dots 1 up to the whole part of the timer: 2.3
                // seconds lights dots 1 and 2.
                for (int i = 1; i < mFeiPausePointObj.Length; ++i)
                {
                    mFeiPausePointObj[i].SetActive(false);
                }
                for (int i = 1; i <= mFeiPausePointValue; ++i)
                {
                    mFeiPausePointObj[i].SetActive(true);
                }
            }
        }

        /// <summary>
        /// Truncates the spent amount to whole units, so 3.7 shows three use sprites.
        /// </summary>
        public void Use(float value)
        {
            PlayUseEffect((int)value);
        }

        /// <summary>
        /// Shows the use sprites for slots below feiValue, then restarts a half-second alpha fade
        /// on the use root.
        /// </summary>
        private void PlayUseEffect(int feiValue)
        {
            for (int i = 0; i < mFeiUse.Length; ++i)
            {
                CommonUtils.VisableIconByAlpha(mFeiUse[i], feiValue > i);
            }
            mFeiUseRoot.alpha = 1.0f;
            // A running TweenAlpha is destroyed at once and replaced, so each new use restarts the
            // fade from full alpha instead of continuing the old one.
            TweenAlpha a = mFeiUseRoot.gameObject.GetComponent<TweenAlpha>();
            if (null != a)
            {
                GameObject.DestroyImmediate(a);
            }
            a = mFeiUseRoot.gameObject.AddComponent<TweenAlpha>();
            a.duration = 0.5f;
            a.from = 1f;
            a.to = 0.0034f;
            a.animationCurve = new AnimationCurve(new Keyframe(0.29859948f, 0.0014668241f, 1.721312f, 1.721312f), new Keyframe(1f, 1f, -1.3992105f, -1.3992105f));
        }

        /// <summary>
        /// Always returns true, whatever the event.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                case EEventName.EN_CAN_FIGHT:
                    {
                        mStart = true;
                        break;
                    }
                case EEventName.EN_MapLoadFinish:
                    {
                        // In server real PVP the start waits for EN_CAN_FIGHT instead.
                        if (!GameManager.GetSingleton().IsServerRealPVP)
                        {
                            mStart = true;
                        }
                        break;
                    }
                case EEventName.EN_USE_ENERGY:
                    {
                        Use(System.Convert.ToSingle(evt.GetParam("Energy")));
                        break;
                    }
                case EEventName.EN_Battle_Finsh:
                    {
                        mPause = true;
                        break;
                    }
                case EEventName.EN_FEIUI_HIDE:
                    {
                        mRoot.SetActive(false);
                        break;
                    }
                case EEventName.EN_FEIUI_SHOW:
                    {
                        mRoot.SetActive(true);
                        break;
                    }
                case EEventName.EN_STOP_ENERGY:
                    {
                        // The parameter must be a boxed bool; false clears mPause and resumes
                        // Update.
                        mPause = (bool)evt.GetParam("isPause");
                        break;
                    }
            }
            return true;
        }

        /// <summary>
        /// Returns every particle instance to the pool and clears the slot and full-effect holders.
        /// It then greys the slot sprites, the total icon and the label.
        /// </summary>
        public void Grey()
        {
            for (int i = 0; i < mFeiParticle.Length; ++i)
            {
                if (null != mFeiParticle[i])
                {
                    if (null != mFeiParticle[i].mInstance)
                    {
                        ParticlePoolManager.GetSingleton().RetrieveInstant(mFeiParticle[i].mInstance);
                        mFeiParticle[i].UnHandleMatche();
                    }
                    mFeiParticle[i] = null;
                }
            }
            if (null != mFeiFullParticle)
            {
                if (null != mFeiFullParticle.mInstance)
                {
                    ParticlePoolManager.GetSingleton().RetrieveInstant(mFeiFullParticle.mInstance);
                    mFeiFullParticle.UnHandleMatche();
                }
                mFeiFullParticle = null;
            }
            for (int i = 0; i < mFei.Length; ++i)
            {
                CommonUtils.NewGreyIcon(mFei[i]);
            }
            TotalCurValueLable.color = Color.grey;
            CommonUtils.NewGreyIcon(mTotalFei);
        }
    }
}
