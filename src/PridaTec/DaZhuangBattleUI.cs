/*
 * Drives the battle screen for one timed challenge. Open builds every widget of a 2D screen and
 * keeps them in a NonPersistenLogicMember, Update ticks those widgets and a remaining-time counter
 * each frame, and Close tears them down again. Init must run before Open, because it creates the
 * event receiver that Open and Close register and unregister. Damage reports go through
 * refreshShangHai, which turns damage into a tiered score and redraws it through refreshFenShu in
 * whole-point steps. A monster death sends the time spent to the server, and running out of time
 * posts a timeout event instead.
 */
using System;
using UnityEngine;
using ResourceControl;
using NetProto;
namespace PridaTec
{
    public class DaZhuangBattleUI : BaseUI
    {
        /// <summary>
        /// Holds every widget and counter of the current session. A fresh instance is made on each
        /// Open and it is null after Close, so members that touch it depend on the open state.
        /// </summary>
        public NonPersistenLogicMember mNonPersistenLogicMember;
        /// <summary>
        /// Created in Init and kept across Open/Close cycles.
        /// </summary>
        private PersistenLogicMember mPersistenLogicMember;
        private string mUIName = "DaZhuangBattle";
        /**开始暂停按钮**/
        private string mPause = "LeftUp/PauseBtn";
        /**开启自动按钮**/
        private string mAuto = "LeftUp/SwitchBattleModel";
        /**挑战倒计时文字**/
        private string mCountDown = "LeftUp/CountDown";
        private string mNormalAttack = "RightDown/NormalAttack";
        private string mSkillA = "RightDown/SkillA";
        private string mSkillB = "RightDown/SkillB";
        /// <summary>
        /// Format pattern for the hero panels; Open fills {0} with the slots 0, 1 and 2.
        /// </summary>
        private string mWuJiangUI = "RightCenter/WuJiang/{0}";
        private string mFeiContainerName = "RightCenter/FeiContainer";
        /**倒计时**/
        private string m321FightName = "321Fight";
        /**武将**/
        private string mWuJiang = "RightCenter/WuJiang";
        /**伤害索值**/
        private string mShangHai = "ShangHai/Label";
        /**分数**/
        private string mFenShu = "LeftUp/ChengJi/FenShu";
        /**时间**/
        private string mUseTime = "UseTime/Value";

        private string mJiNengXiangXiBtn = "JiNengXiangXiBtn/JiNengXiangXiBtn";

        private string mAttackRoot = "RightDown";
        private string mFollowBtn = "RightDown/Follow";
        /// <summary>
        /// Created in Init with OnEvent as its handler. Open and Close register and unregister the
        /// battle events on it, so it must exist before either is called.
        /// </summary>
        private EventReceiver mEventReceiver;
        private void RegistNonPersistenEvent()
        {
            // Both events are handled in OnEvent, which ignores them unless the screen is open.
            mEventReceiver.RegisterEvent(EEventName.EN_CAN_FIGHT);
            mEventReceiver.RegisterEvent(EEventName.EN_MONSTER_DIED);
        }
        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_CAN_FIGHT);
            mEventReceiver.UnregisterEvent(EEventName.EN_MONSTER_DIED);
        }
        private void RegistPersistenEvent()
        {
        }
        private void UnRegistPersistenEvent()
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
            // After UnInit the receiver is gone, so Init has to run again before the next Open.
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }


        /// <summary>
        /// Opens the skill-detail screen for the heroes passed to the current Open.
        /// </summary>
        private void JiNengXiangXiBtnOnClick(GameObject obj)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JiNengXiangXiUI>().Open(mNonPersistenLogicMember.wjs);
        }


        /// <summary>
        /// Does nothing if the screen is already open. wjs must hold at least three heroes, because
        /// the panel loop indexes wjs[0] to wjs[2] for the fixed three slots.
        /// </summary>
        public void Open(WuJiang[] wjs)
        {
            if (mState == UIModulesState.open)
                return;
            // A new member object resets the saved score to 0 and the remaining time to the
            // configured start time, which is read when the object is built.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.InValid);
            // Set before the widgets are built, since the hero panels and the attack control read
            // it.
            mNonPersistenLogicMember.wjs = wjs;
            mNonPersistenLogicMember.mPauseBtn = new PauseBtn(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPause).gameObject,false);
            // The countdown starts paused; EN_CAN_FIGHT or BeginBattle(true) switches it to
            // Normal.
            mNonPersistenLogicMember.mCountDownUI = new BattleCountDownUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCountDown).gameObject, BattleCountDownUI.CountDownState.Pause, Singleton<DailyShopMgr>.GetSingleton().dazhuangstarttime,false);
            mNonPersistenLogicMember.mSwitchBattleModelUI = new SwitchBattleModelUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mAuto).gameObject,(SwitchBattleModelUI.BattleModel)(PlayState.mainPlayer.mCompleteMember.AutoBattleEnable ? 1 : 0));
            mNonPersistenLogicMember.m321FightUI = new ThreeTwoOneFightUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, m321FightName).gameObject);
            for (int i = 0; i < mNonPersistenLogicMember.mBattleWuJiangUI.Length; ++i)
            {
                mNonPersistenLogicMember.mBattleWuJiangUI[i] = new BattleWuJiangUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mWuJiangUI, i)).gameObject, mNonPersistenLogicMember.wjs[i], i + 1,false);
                // Every panel gets a reference to the same array, so each panel can reach its
                // siblings.
                mNonPersistenLogicMember.mBattleWuJiangUI[i].mParentArray = mNonPersistenLogicMember.mBattleWuJiangUI;
            }
            mNonPersistenLogicMember.mFeiContainerUI = new FeiContainerUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mFeiContainerName).gameObject);
            mNonPersistenLogicMember.mFeiContainerUI.mHorizontalFull = false;
            mNonPersistenLogicMember.mGoodHPUI = new GoodHPUI(this, null);
            mNonPersistenLogicMember.ShangHai = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mShangHai);
            mNonPersistenLogicMember.FeiContainer = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mFeiContainerName);
            mNonPersistenLogicMember.WuJiang = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWuJiang);
            mNonPersistenLogicMember.Auto = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mAuto);
            // 绑定技能详细按钮
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(this.mUI2DBase, mJiNengXiangXiBtn), 0, new UIEventListener.VoidDelegate[] { JiNengXiangXiBtnOnClick }, null, null, false);
            // The attack control is attached to the Auto child under RightDown.
            mNonPersistenLogicMember.mAttackControlUI = AddComponent<AttackControlUI>(new AttackControlUI(this, mUI2DBase.FindChild(mAttackRoot).FindChild("Auto").gameObject, mNonPersistenLogicMember.wjs, true, null));
            mUI2DBase.Show("");
            mState = UIModulesState.open;
            // Update and event registration come after the state becomes open, and Close undoes
            // them before it destroys the members, so neither Update nor OnEvent sees a null
            // member object.
            RegistUpdate();
            RegistNonPersistenEvent();
        }

        /// <summary>
        /// Ignored unless the screen is open. Damage reported after the countdown label reads zero
        /// is dropped; otherwise the raw damage is shown and converted into a tiered score.
        /// </summary>
        public void refreshShangHai(int damage)
        {

            if (mState == UIModulesState.open)
            {
                // The label text must be in minutes:seconds form, or int.Parse throws; for example
                // 1:05 gives 65 seconds.
                string[] strTitleArr = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mCountDown + "/Value").text.Split(new char[] { ':' });
                int fenzhong = int.Parse(strTitleArr[0]);
                int miao = int.Parse(strTitleArr[1]);
                if ((fenzhong * 60 + miao) <= 0)
                {
                    return;
                }
                mNonPersistenLogicMember.ShangHai.text = damage.ToString();
                // Key of the config row is the entry type times ten plus the difficulty, so type 2
                // with difficulty 3 gives 23.
                int shuju = (int)Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYSystemUI>().mPersistenLogicMember.JinRuLeiXing * 10
                          + (int)Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYSystemUI>().mPersistenLogicMember.JinRuNanDu;
                int maxhurt = Singleton<DailyMarkMgr>.GetSingleton().GetMarkByShuJu(shuju).jichuparm;
                // Damage as a percentage of the row's jichuparm; 800 against 1000 gives 80.
                float damagePercent = ((float)damage / (float)maxhurt) * 100;
                System.Collections.Generic.List<float> parm3bili = new System.Collections.Generic.List<float>();
                System.Collections.Generic.List<float> parm3value = new System.Collections.Generic.List<float>();
                // parm3 holds threshold_rate pairs separated by '|'. Each threshold is a damage
                // percentage, and each rate is divided by 10000 below.
                string parm3 = Singleton<DailyMarkMgr>.GetSingleton().GetMarkByShuJu(shuju).parm3;
                for (int z = 0; z < parm3.Split('|').Length; ++z)
                {
                    parm3bili.Add(float.Parse(parm3.Split('|')[z].Split('_')[0]));
                    parm3value.Add(float.Parse(parm3.Split('|')[z].Split('_')[1]));
                }
                int bili = 0;
                float gongxianPercent = 0.0f;
                // Damage above maxhurt leaves the score at 0, so no redraw follows.
                if (damage <= maxhurt)
                {
                    // bili becomes the index of the first bracket whose threshold is at or above
                    // the damage percentage; it stays 0 when there is none.
                    for (int z = 0; z < parm3bili.Count; ++z)
                    {
                        if (damagePercent <= parm3bili[z])
                        {
                            bili = z;
                            break;
                        }
                    }
                    // In the first bracket the whole percentage is paid at the first rate; the
                    // inner loop runs zero times here.
                    if (bili == 0)
                    {
                        for (int z = 0; z < bili; ++z)
                        {
                            gongxianPercent += parm3bili[z] * parm3value[z] / 10000;
                        }
                        gongxianPercent += damagePercent * parm3value[bili] / 10000;
                    }
                    else
                    {
                        // Worked example with parm3 50_100|100_200 and 80 percent: bili is 1, this
                        // loop adds 50*100/10000 = 0.5 for the full first bracket, and the step
                        // below adds (80-50)*200/10000 = 0.6, for 1.1 in all.
                        for (int z = 0; z < bili; ++z)
                        {
                            if (z == 0)
                            {
                                gongxianPercent += parm3bili[z] * parm3value[z] / 10000;
                                continue;
                            }
                            gongxianPercent += (parm3bili[z] - parm3bili[z - 1]) * parm3value[z] / 10000;
                        }
                        // Only the part of the percentage above the previous threshold is paid at
                        // this bracket's rate.
                        gongxianPercent += (damagePercent - parm3bili[bili - 1]) * parm3value[bili] / 10000;
                    }
                }
                // Redraws only when the score has grown by at least one whole point since the last
                // redraw. A score of 1.1 against a saved 0 redraws; a later 1.9 does not.
                if (gongxianPercent - mNonPersistenLogicMember.baocunfenshu >= 1)
                {
                    Debug.Log("diaoxue+   " + damagePercent);
                    mNonPersistenLogicMember.baocunfenshu = gongxianPercent;
                    refreshFenShu(gongxianPercent);
                }
            }
        }
        /// <summary>
        /// Math.Round with zero digits rounds halves to the even integer, so 2.5 shows 2 and 3.5
        /// shows 4. Each call builds a new number widget on the score node and replaces the stored
        /// reference.
        /// </summary>
        public void refreshFenShu(float score)
        {
            if (mState == UIModulesState.open)
            {
                int roundedScore = (int)Math.Round(score, 0);
                mNonPersistenLogicMember.texNumber = new TexNumberUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mFenShu).gameObject, roundedScore);
            }
        }
        /// <summary>
        /// Reveals the container and the hero panels and slides the Auto node right from x -90 to
        /// -20 over 0.2 s; DongHuaEnd plays the reverse. Each call adds another TweenPosition
        /// component to Auto.
        /// </summary>
        public void DongHua()
        {
            this.mNonPersistenLogicMember.FeiContainer.gameObject.SetActive(true);
            this.mNonPersistenLogicMember.WuJiang.gameObject.SetActive(true);
            TweenPosition forrightpos = mNonPersistenLogicMember.Auto.gameObject.AddComponent<TweenPosition>();
            forrightpos.from = new Vector3(-90, -70, 0);
            forrightpos.to = new Vector3(-20, -70, 0);
            forrightpos.duration = 0.2f;
            // Flat tangents at both keys give an ease-in, ease-out curve from 0 to 1.
            Keyframe[] keys = new Keyframe[2];
            keys[0] = new Keyframe(0, 0, 0, 0);
            keys[1] = new Keyframe(1, 1, 0, 0);
            forrightpos.animationCurve = new AnimationCurve(keys);
        }
        public void DongHuaEnd()
        {
            mNonPersistenLogicMember.FeiContainer.gameObject.SetActive(false);
            this.mNonPersistenLogicMember.WuJiang.gameObject.SetActive(false);
            TweenPosition forrightpos = mNonPersistenLogicMember.Auto.gameObject.AddComponent<TweenPosition>();
            forrightpos.from = new Vector3(-20, -70, 0);
            forrightpos.to = new Vector3(-90, -70, 0);
            forrightpos.duration = 0.2f;
            Keyframe[] keys = new Keyframe[2];
            keys[0] = new Keyframe(0, 0, 0, 0);
            keys[1] = new Keyframe(1, 1, 0, 0);
            forrightpos.animationCurve = new AnimationCurve(keys);
        }
        /// <summary>
        /// Starts or pauses the battle clock. isBgin controls whether Update counts the remaining
        /// time down, and the countdown widget state follows it.
        /// </summary>
        public void BeginBattle(bool begin)
        {
            if (mState != UIModulesState.open)
                return;
            if (begin)
            {
                mNonPersistenLogicMember.isBgin = true;
                mNonPersistenLogicMember.mCountDownUI.State = BattleCountDownUI.CountDownState.Normal;
                for (int i = 0; i < mNonPersistenLogicMember.mBattleWuJiangUI.Length; ++i)
                {
                    mNonPersistenLogicMember.mBattleWuJiangUI[i].mIsCanShowEnergyParticle = true;
                }
            }
            else
            {
                // Pausing leaves the heroes' energy-particle flag as it was.
                mNonPersistenLogicMember.isBgin = false;
                mNonPersistenLogicMember.mCountDownUI.State = BattleCountDownUI.CountDownState.Pause;
            }
        }
        public void Play321()
        {
            if (mState != UIModulesState.open)
                return;
            if (mNonPersistenLogicMember.m321FightUI != null)
                mNonPersistenLogicMember.m321FightUI.ResetAndPlay(4);
        }
        /// <summary>
        /// Only acts when the screen is open, so a second call, or a call before Open, does
        /// nothing.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }
        /// <summary>
        /// Returns false on every path.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            if (mState != UIModulesState.open)
                return false;
            EEventName tEventType = evt.GetName();
            switch (tEventType)
            {
                case EEventName.EN_CAN_FIGHT:
                    {
                        // Starts the countdown widget without touching isBgin, so the
                        // remaining-time counter in Update is not started here.
                        mNonPersistenLogicMember.mCountDownUI.State = BattleCountDownUI.CountDownState.Normal;
                        break;
                    }
                case EEventName.EN_MONSTER_DIED:
                    {
                        string[] strTitleArr = mUI2DBase.GetComponent<UILabel>(
                            mUI2DBase.GameObject.transform, mCountDown + "/Value").text.Split(new char[] { ':' });
                        int fenzhong = int.Parse(strTitleArr[0]);
                        int miao = int.Parse(strTitleArr[1]);
                        // usetime counts down from the start time, so start minus remaining is the
                        // time spent: a 60 s start with 42.5 s left gives 17.5 s.
                        float usetime = Singleton<DailyShopMgr>.GetSingleton().dazhuangstarttime - mNonPersistenLogicMember.usetime;
                        // Stopping the clock here keeps Update from also posting the timeout event
                        // after a kill.
                        mNonPersistenLogicMember.isBgin = false;
                        CCMsgResultDailyAct msg = new CCMsgResultDailyAct();
                        msg.type = DailyActivityType.E_DAT_DAZHUANG;
                        msg.result = 1;
                        // Sent in whole milliseconds, truncated: 17.5 s becomes 17500.
                        msg.ExParam = (int)(usetime*1000);
                       Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgResultDailyActRegion, msg);
                        int shuju = (int)Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYSystemUI>().mPersistenLogicMember.JinRuLeiXing * 10
                              + (int)Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYSystemUI>().mPersistenLogicMember.JinRuNanDu;
                        int maxusetime = Singleton<DailyMarkMgr>.GetSingleton().GetMarkByShuJu(shuju).parm2;
                        float numperms = Singleton<DailyMarkMgr>.GetSingleton().GetMarkByShuJu(shuju).parm1;
                        float timeScore = 100 - (int)Math.Round((((usetime * 1000) - maxusetime) / 1000) * numperms, 1) - 5;
                        break;
                    }
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// 刷新武将技能进度
        /// </summary>
        public void RefreshWuJiang()
        {
            // Only runs when open; wjs must still hold an entry for each of the three panels.
            if (UIModulesState.open == mState)
            {
                for (int i = 0; i < mNonPersistenLogicMember.mBattleWuJiangUI.Length; i++)
                {
                    mNonPersistenLogicMember.mBattleWuJiangUI[i].RefreshWJ(mNonPersistenLogicMember.wjs[i]);
                }
            }
        }

        /// <summary>
        /// Runs only between Open and Close, because RegistUpdate and UnRegistUpdate bracket the
        /// session. It reads the member object without a null check.
        /// </summary>
        public override void Update(float deltaTime)
        {
            mNonPersistenLogicMember.Update(deltaTime);
            if (mNonPersistenLogicMember.isBgin)
            {
                // Uses unscaled frame time instead of deltaTime, so the clock keeps real time even
                // when Time.timeScale changes.
                mNonPersistenLogicMember.usetime-=Time.unscaledDeltaTime;
                // Fires the timeout event once. isBgin is cleared and the counter is clamped at 0,
                // so later frames neither post again nor show a negative time.
                if (mNonPersistenLogicMember.usetime <= 0)
                {
                    Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NORMAL_FB_MAINUI_TIMEOUT));
                    mNonPersistenLogicMember.isBgin = false;
                    mNonPersistenLogicMember.usetime = 0;
                }
            }
            double DateTimes1 = Math.Round(mNonPersistenLogicMember.usetime, 1);
            string DateTimes = DateTimes1.ToString();
            // Shows the remaining seconds with two decimals, for example 42.50.
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mUseTime).text = mNonPersistenLogicMember.usetime.ToString("f2");
            
        }
        #region PersistenLogicMember
        #endregion

        #region NonPersistenLogicMember
        /// <summary>
        /// Per-session state: created by Open and released by Destory in Close.
        /// </summary>
        public class NonPersistenLogicMember
        {
            public WuJiang[] wjs;
            public PauseBtn mPauseBtn;
            public BattleCountDownUI mCountDownUI;
            public FeiContainerUI mFeiContainerUI;
            public ThreeTwoOneFightUI m321FightUI;
            public GoodHPUI mGoodHPUI;
            public SwitchBattleModelUI mSwitchBattleModelUI;
            /// <summary>
            /// Fixed at three slots; Open, RefreshWuJiang and Update all loop over this length.
            /// </summary>
            public BattleWuJiangUI[] mBattleWuJiangUI = new BattleWuJiangUI[3];
            public UILabel ShangHai;
            public TexNumberUI texNumber;
            public Transform FeiContainer;
            public Transform WuJiang;
            public Transform Auto;
            /// <summary>
            /// Score at the last redraw; refreshShangHai compares each new score against it.
            /// </summary>
            public float baocunfenshu=0;
            /// <summary>
            /// Remaining seconds. The value is read from the config when the object is built and
            /// counted down by the outer Update.
            /// </summary>
            public float usetime= Singleton<DailyShopMgr>.GetSingleton().dazhuangstarttime;
            public bool isBgin=false;
            public AttackControlUI mAttackControlUI;

            /// <summary>
            /// Destroys each widget that exists and nulls it, so a repeated call skips whatever is
            /// already gone.
            /// </summary>
            public void Destory()
            {
                if (mPauseBtn != null)
                {
                    mPauseBtn.Destory();
                    mPauseBtn = null;
                }
                if (mSwitchBattleModelUI != null)
                {
                    mSwitchBattleModelUI.Destory();
                    mSwitchBattleModelUI = null;
                }
                if (mCountDownUI != null)
                {
                    mCountDownUI.Destory();
                    mCountDownUI = null;
                }
                for (int i = 0; i < mBattleWuJiangUI.Length; ++i)
                {
                    if (mBattleWuJiangUI[i] != null)
                    {
                        mBattleWuJiangUI[i].Destory();
                        mBattleWuJiangUI[i] = null;
                    }
                }
                if (mFeiContainerUI != null)
                {
                    mFeiContainerUI.Destory();
                    mFeiContainerUI = null;
                }
                if (mGoodHPUI != null)
                {
                    mGoodHPUI.Destory();
                    mGoodHPUI = null;
                }
                if (mAttackControlUI != null)
                {
                    mAttackControlUI.Destory();
                    mAttackControlUI = null;
                }
                wjs = null;
            }
            /// <summary>
            /// Calls each widget without null checks, apart from the hero panels. It only works
            /// after Open has built them and before Destory runs.
            /// </summary>
            public void Update(float deltaTime)
            {
                mCountDownUI.Update(false);
                for (int i = 0; i < mBattleWuJiangUI.Length; ++i)
                {
                    if (mBattleWuJiangUI[i] != null)
                    {
                        mBattleWuJiangUI[i].Update();
                    }
                }
                mFeiContainerUI.Update();
                m321FightUI.Update(deltaTime);
                mGoodHPUI.Update();
                mAttackControlUI.Update();
            }
        }
        #endregion

        #region PersistenLogicMember

        /// <summary>
        /// Made in Init and never read in this class.
        /// </summary>
        private class PersistenLogicMember
        {
        }
        #endregion
    }
}
