/*
 * Queues requests for character voice lines and plays at most one each frame. WantPlayVoice drops
 * any request whose configured voice is "0" and queues the rest. Update, called every frame,
 * counts down the fight cooldown and any delayed voice using unscaled time. It then plays one
 * random queued request through PlayWuJiangVoice and discards the others. PlayWuJiangVoice starts
 * a line only when the previous one is no longer playing, unless the new line is MingJiang. A
 * MingJiang line is not played at once: it is stored, and Update plays it after a configured
 * delay.
 */
using System;
using System.Collections.Generic;

namespace PridaTec
{
    public class RoleVoiceManager : Singleton<RoleVoiceManager>
    {
        /// <summary>
        /// Name of the last voice started; "" means none, otherwise SoundManager is asked whether
        /// it is still playing.
        /// </summary>
        string mCurVoice = "";
        RoleVoiceType mCurVoiceType = RoleVoiceType.None;

        /// <summary>
        /// Seconds left before a FightNormal line may play again; a value of zero or below allows
        /// it.
        /// </summary>
        float mCurFightCD = 0;
        /// <summary>
        /// -1 means no delayed voice is pending; a positive value is counted down in Update.
        /// </summary>
        float mMingJiangVoiceDelayTime = -1;
        /// <summary>
        /// A non-empty value blocks every new voice in PlayWuJiangVoice until Update plays it and
        /// clears it.
        /// </summary>
        string mCurMingJiangVoice = "";
        Player mCurPlayer = null;
        /// <summary>
        /// Requests gathered since the last Update; duplicates are kept, but only one entry is
        /// played.
        /// </summary>
        List<WantVoicePlayer> mPlayers = new List<WantVoicePlayer>();
        bool mEnable = true;
        /// <summary>
        /// Set only by DisableVoiceManager and never cleared here, so once set every method returns
        /// early for good.
        /// </summary>
        bool mDisableVoiceManager = false;

        /// <summary>
        /// Seeds the cooldown so that the first fight voice also waits for it.
        /// </summary>
        public void Init()
        {
            ResetFightVoiceCD();
        }

        //外部调用而来
        public void WantPlayVoice(WuJiang wuJiang, RoleVoiceType voiceType)
        {
            if (!mEnable || mDisableVoiceManager)
                return;

            // A value of "0" means the character has no voice of that kind; types not listed here
            // are queued unchecked.
            switch (voiceType)
            {
                case RoleVoiceType.Come:
                    {
                        if (wuJiang.Attribute.mWuJiangPropertyCfg.mWuJiangGetVoice == "0")
                            return;
                    }
                    break;
                case RoleVoiceType.Click:
                    {
                        if (wuJiang.Attribute.mWuJiangPropertyCfg.mWuJiangClickVoice == "0")
                            return;
                    }
                    break;
                case RoleVoiceType.FightNormal:
                    {
                        if (wuJiang.Attribute.mWuJiangPropertyCfg.mWuJiangFightNormalVoice == "0")
                            return;
                    }
                    break;
                case RoleVoiceType.MingJiang:
                    {
                        if (wuJiang.Attribute.mWuJiangPropertyCfg.mWuJiangMingJiangVoice == "0")
                            return;
                    }
                    break;
            }

            mPlayers.Add(new WantVoicePlayer(wuJiang, voiceType));
        }

        //内部调用，实际播放
        public void PlayWuJiangVoice(WuJiangPropertyCfg wujiangCfg, RoleVoiceType voiceType, Player player = null)
        {
            if (!mEnable || mDisableVoiceManager)
                return;

            if (wujiangCfg == null)
                return;

            // Fight and MingJiang lines are never played in the main city region.
            PublicEnum.ERegionType regionType = Region.getRegionType(PlayState.regionResId);
            if (voiceType == RoleVoiceType.FightNormal || voiceType == RoleVoiceType.MingJiang)
            {
                if (regionType == PublicEnum.ERegionType.ERT_MainCity)
                    return;
            }

            //当动画播放或者句聊天在播放时，不能民将台叫声
            if (MovieManager.mIsPlaing || InteractChatSystem.mIsPlaying)
                return;

            if (mCurMingJiangVoice != "") //在民将台叫声延迟阶段，不播
            {
                return;
            }

            bool bForceMingJiang = false;
            if (voiceType == RoleVoiceType.MingJiang)//传进来是民将叫声时，清掉当前的，优先播民将叫声
            {
                bForceMingJiang = true;
            }

            // A new line may start if it is MingJiang, if nothing has played yet, or if the
            // previous voice has finished.
            if (bForceMingJiang || mCurVoice == "" || (mCurVoice != "" && !Singleton<SoundManager>.GetSingleton().IsPlaying(mCurVoice)))
            {
                switch (voiceType)
                {
                    case RoleVoiceType.Come:
                        {
                            if (wujiangCfg.mWuJiangGetVoice == "0")
                                return;

                            Singleton<SoundManager>.GetSingleton().PlayMusic(wujiangCfg.mWuJiangGetVoice, 1f);
                            mCurVoice = wujiangCfg.mWuJiangGetVoice;

                            if (player != null)
                            {
                                player.CreateSceneVoiceUI(1f);
                            }
                        }
                        break;
                    case RoleVoiceType.Click:
                        {
                            if (wujiangCfg.mWuJiangClickVoice == "0")
                                return;

                            Singleton<SoundManager>.GetSingleton().PlayMusic(wujiangCfg.mWuJiangClickVoice, 1f);
                            mCurVoice = wujiangCfg.mWuJiangClickVoice;
                            if (player != null)
                            {
                                player.CreateSceneVoiceUI(1f);
                            }
                        }
                        break;
                    case RoleVoiceType.FightNormal:
                        {
                            if (wujiangCfg.mWuJiangFightNormalVoice == "0")
                                return;

                            // While the cooldown is running the line is dropped, but mCurVoiceType
                            // below is still set to FightNormal.
                            if (mCurFightCD <= 0)
                            {
                                Singleton<SoundManager>.GetSingleton().PlayMusic(wujiangCfg.mWuJiangFightNormalVoice, 1f, false, Singleton<SoundCfg>.GetSingleton().mMingJiangVoiceOtherLow);
                                mCurVoice = wujiangCfg.mWuJiangFightNormalVoice;

                                if (player != null)
                                {
                                    player.CreateSceneVoiceUI(1f);
                                }

                                ResetFightVoiceCD();
                            }
                        }
                        break;
                    case RoleVoiceType.MingJiang:
                        {
                            if (wujiangCfg.mWuJiangMingJiangVoice == "0")
                                return;

                            // The line is only scheduled here; the non-empty mCurMingJiangVoice
                            // makes later calls return early until Update plays it.
                            mCurMingJiangVoice = wujiangCfg.mWuJiangMingJiangVoice;
                            mMingJiangVoiceDelayTime = Singleton<FightCfg>.GetSingleton().mFightVoiceDelayTime;
                            mCurPlayer = player;
                        }
                        break;
                }

                mCurVoiceType = voiceType;
            }
        }

        public void Update()
        {
            if (!mEnable || mDisableVoiceManager)
                return;

            //unscaleDeltaTime
            if (mCurFightCD > 0)
            {
                // Unscaled time keeps the timers running even when the game's time scale is
                // changed.
                mCurFightCD -= UnityEngine.Time.unscaledDeltaTime;
            }

            if (mMingJiangVoiceDelayTime > 0)
            {
                mMingJiangVoiceDelayTime -= UnityEngine.Time.unscaledDeltaTime;
                // For example, with a delay of 0.5 and frames of 0.3 each, the timer goes 0.5 →
                // 0.2 → -0.1, and the line plays on the second frame.
                if (mMingJiangVoiceDelayTime <= 0)
                {
                    Singleton<SoundManager>.GetSingleton().PlayMusic(mCurMingJiangVoice, 1f, false, Singleton<SoundCfg>.GetSingleton().mMingJiangVoiceOtherLow);
                    mCurVoice = mCurMingJiangVoice;
                    if (mCurPlayer != null)
                    {
                        mCurPlayer.CreateSceneVoiceUI(1f);
                    }
                    mCurMingJiangVoice = "";
                    mCurPlayer = null;
                }
            }

            //每一帧只播放一个
            int cnt = mPlayers.Count;
            if (cnt > 0)
            {
                // The integer overload of Range excludes its upper bound, so with three queued
                // requests it picks index 0, 1 or 2.
                int index = UnityEngine.Random.Range(0, cnt);
                if (mPlayers[index] != null)
                {
                    PlayWuJiangVoice(mPlayers[index].mWujiang.Attribute.mWuJiangPropertyCfg, mPlayers[index].mVoiceType, mPlayers[index].mWujiang);
                }

                // The requests that were not picked are discarded, not kept for later frames.
                mPlayers.Clear();
            }
        }

        /// <summary>
        /// Stops the current voice and clears every pending state; passing false also mutes all
        /// later requests until it is called again with true.
        /// </summary>
        public void StopWuJiangVoice(bool enable = true)
        {
            if (mDisableVoiceManager)
                return;

            mEnable = enable;
            Singleton<SoundManager>.GetSingleton().StopSound(mCurVoice);//当前播民将台叫声的情况下，立刻关掉事件
            mCurVoice = "";
            mCurVoiceType = RoleVoiceType.None;

            mCurMingJiangVoice = "";
            mCurPlayer = null;

            mMingJiangVoiceDelayTime = -1;
            mPlayers.Clear();
        }

        /// <summary>
        /// Called from Init and after each FightNormal line starts.
        /// </summary>
        public void ResetFightVoiceCD()
        {
            if (mDisableVoiceManager)
                return;

            mCurFightCD = UnityEngine.Random.Range(Singleton<FightCfg>.GetSingleton().mFightVoiceCDRandomMin, Singleton<FightCfg>.GetSingleton().mFightVoiceCDRandomMin);
        }

        /// <summary>
        /// Nothing in this class resets the flag, so the disable is permanent.
        /// </summary>
        public void DisableVoiceManager()
        {
            mDisableVoiceManager = true;
        }
    }
}
