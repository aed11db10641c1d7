/*
 * Runs the heads-up display for a PVE battle: Open builds one set of widget helpers into a
 * NonPersistenLogicMember, Update drives them each frame, and Close destroys them and the 2D UI
 * together. All widgets are found by path under the root created by UIManager. Open must run
 * before Update or any of the battle calls, because these reach into the member object without
 * checking for null. BeginFight switches the HUD between its fight and pre-fight looks by pausing
 * or resuming timers and playing or reversing tweens. Update also refreshes a network-delay
 * indicator every two seconds and a wall-clock label when the minute changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PridaTec;
using PublicEnum;

namespace PridaTec
{
    public class PVEBattle2UI : BaseUI
    {
        /// <summary>
        /// Prefab name given to Create2DUI in Open; the root it creates is the base for every path
        /// below.
        /// </summary>
        string mUIName = "PVEBattle2UI";

        string mPause = "LeftUp/LeftUp/PauseBtn";
        string mAuto = "LeftUp/LeftUp/SwitchBattleModel";
        string mAutoInValid = "LeftUp/LeftUp/ZiDongBtn";
        string mCountDown = "CountDown";

        /// <summary>
        /// Format path for a fighter slot; {0} is filled with the zero-based slot index 0, 1 or 2
        /// in Open.
        /// </summary>
        string mWuJiangUI = "ButtomCenter/ButtomCenter/WuJiang/{0}";
        string mFeiContainerName = "ButtomCenter/ButtomCenter/FeiContainer";
        string mRightDownBtn = "RightDown/RightDown";
        string mJiHuoBtn = "RightDown/RightDown/JiHuo";
        string mButtomCenter = "ButtomCenter/ButtomCenter";
        string mFlashBtn = "ButtomCenter/ButtomCenter/Flash";
        string mWuJiangBackup = "Backup/Backup";
        string mPress = "Press/Press";
        /// <summary>
        /// Format path for a teammate panel; {0} is 0 or 1, because Open builds at most two of
        /// these.
        /// </summary>
        string mTeamWuJiangUIName = "RightUp/RightUp/DuiYuan/{0}";

        /// <summary>
        /// Paths to the wall-clock label, the signal-strength sprite and the delay label under it,
        /// which Open caches on the member object.
        /// </summary>
        string mNowTime = "Line/Time/Value";
        string mWiff = "Line/Wiff";
        string mNowDelay = "Line/Wiff/Value";

        /// <summary>
        /// 这里的成员变量并不是单纯的变量，而是有逻辑模块的对象，所以需要考虑对象的移除
        /// </summary>
        public NonPersistenLogicMember mNonPersistenLogicMember;
        /// <summary>
        /// Wraps OnEvent and is created in Init and dropped in UnInit.
        /// </summary>
        EventReceiver mEventReceiver;


        void RegistNonPersistenEvent()
        {
        }

        void UnRegistNonPersistenEvent()
        {
        }

        public override void Init()
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Builds every widget and opens the companion modules. wjs must hold at least three
        /// entries, because each fixed fighter slot reads wjs[i]. When teamWuJiangs is given,
        /// mPlayers must hold at least as many entries as there are teammate panels. A second call
        /// while already open returns at once, so the widgets are not built twice.
        /// </summary>
        public void Open(WuJiang[] wjs, uint guanKaID, List<WuJiang> teamWuJiangs = null, List<MatchPlayer> mPlayers = null)
        {
            if (mState == UIModulesState.open)
                return;

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000);

            mNonPersistenLogicMember.wjs = wjs;            
               
            // The last argument is true only when no team list is passed, so PauseBtn can tell a
            // solo run from a team run.
            mNonPersistenLogicMember.mPauseBtn = new PauseBtn(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPause).gameObject, (null==teamWuJiangs));

            // With the arena camera, the real mode switch is replaced by a button that only shows
            // a prompt (see ZiDongClick). Otherwise the switch starts in mode 1 when the player's
            // auto battle is enabled and in mode 0 when it is not.
            if (!Region.UseJJCCamera)
            {
                GameObject go1 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mAuto).gameObject;
                mNonPersistenLogicMember.mSwitchBattleModelUI = new SwitchBattleModelUI(this, go1, (SwitchBattleModelUI.BattleModel)((PlayState.mainPlayer.mCompleteMember.AutoBattleEnable) ? 1 : 0));
                go1.SetActive(true);
            }
            else
            {
                GameObject go1 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mAutoInValid).gameObject;
                UIButtonDelayMgr.GetSingleton().Bind(this, go1, UIEventType.Click, new UIEventListener.VoidDelegate[] { ZiDongClick });
                go1.SetActive(true);

            }

            // The trial region type gets an elapsed-time recorder. Every other region gets a
            // countdown whose length comes from the level config for guanKaID. Both start paused
            // until BeginFight(true).
            if (Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(PlayState.regionResId).mType == PublicEnum.ERegionType.ETR_SHI_LIAN)
            {
                mNonPersistenLogicMember.mBattleTimeRecodeUI = new BattleTimeRecodeUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCountDown).gameObject, BattleCountDownUI.CountDownState.Pause);
            }
            else
            {
                mNonPersistenLogicMember.mCountDownUI = new BattleCountDownUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCountDown).gameObject, BattleCountDownUI.CountDownState.Pause, Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(guanKaID).mGuanKaTime);
            }

            mNonPersistenLogicMember.mWJBackupQueue = new WuJiangBackupQueue(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWuJiangBackup).gameObject, wjs, BattleType.BTTYPE_NONE);
            mNonPersistenLogicMember.mFeiContainerUI = new FeiContainerUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mFeiContainerName).gameObject);
            mNonPersistenLogicMember.mFeiContainerUI.mHorizontalFull = true;

            // The activation count depends on the region: the trial type uses mJiHuoNum, and other
            // types use mJiHuoNum_JuJing. The cooldown is mJiHuoCD_JuJing in every case.
            mNonPersistenLogicMember.mJiHuoUI = new JiHuoUI(this, mUI2DBase.GameObject.transform.FindChild(mJiHuoBtn).gameObject, Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(PlayState.regionResId).mType == PublicEnum.ERegionType.ETR_SHI_LIAN ? Singleton<FightCfg>.GetSingleton().mJiHuoNum : Singleton<FightCfg>.GetSingleton().mJiHuoNum_JuJing, Singleton<FightCfg>.GetSingleton().mJiHuoCD_JuJing);
            mNonPersistenLogicMember.mBlinkUI = new BlinkUI(this, mUI2DBase.GameObject.transform.FindChild(mFlashBtn).gameObject);


            // The child path uses the zero-based index, while the slot number passed in is
            // one-based. For example, i = 2 reads ".../WuJiang/2", binds wjs[2] and is given
            // number 3. Each slot also gets the shared array, blink UI and backup queue so it can
            // reach its siblings.
            for (int i = 0; i < mNonPersistenLogicMember.mBattleWuJiangUI.Length; i++)
            {
                mNonPersistenLogicMember.mBattleWuJiangUI[i] = new BattleWuJiangUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mWuJiangUI, i)).gameObject, mNonPersistenLogicMember.wjs[i], i + 1, true);
                mNonPersistenLogicMember.mBattleWuJiangUI[i].mParentArray = mNonPersistenLogicMember.mBattleWuJiangUI;
                mNonPersistenLogicMember.mBattleWuJiangUI[i].RefBlinkUI = mNonPersistenLogicMember.mBlinkUI;
                mNonPersistenLogicMember.mBattleWuJiangUI[i].mWuJiangBackupQueue = mNonPersistenLogicMember.mWJBackupQueue;
            }

            mNonPersistenLogicMember.mGoodHPUI = new GoodHPUI(this, null);

            if (null != teamWuJiangs && null != mPlayers)
            {
                // Caps the teammate panels at two, so a list of five teammates still builds only
                // DuiYuan/0 and DuiYuan/1.
                int count = Mathf.Min(2, teamWuJiangs.Count);
                mNonPersistenLogicMember.mTeamWuJiangUIs = new TeamWuJiangUI[count];
                for (int i = 0; i < count; i++)
                {
                    mNonPersistenLogicMember.mTeamWuJiangUIs[i] = new TeamWuJiangUI(this,mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mTeamWuJiangUIName, i)).gameObject,teamWuJiangs[i],mPlayers[i]);
                }
            }

            // While the press area is held, both modules' IsKickSence flags are true; they turn
            // false again on release.
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mPress).gameObject).onPress = delegate(GameObject go, bool state)
            {
                BlinkModule.IsKickSence = state;
                JiHuoModule.IsKickSence = state;
            };

            mNonPersistenLogicMember.NowTime = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNowTime);
            mNonPersistenLogicMember.NowDelay = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNowDelay);
            mNonPersistenLogicMember.Wiff = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mWiff);



            // The state becomes open before RegistUpdate, so the first Update and the
            // state-guarded refresh methods already see an open UI.
            mUI2DBase.Show("");
            mState = UIModulesState.open;

            RegistUpdate();
            RegistNonPersistenEvent();

            NewUIModulesManager.GetSingleton().GetUIModules<IndicateUI>().Open();
            NewUIModulesManager.GetSingleton().GetUIModules<PVEBattleInfoUI>().Open();
            NewUIModulesManager.GetSingleton().GetUIModules<ChatButtonAndTipsUI>().Open(UINodeTpye.BattleUI2);
            // The navigation module follows the first fighter, and only when the arena camera is
            // not in use.
            if (!Region.UseJJCCamera)
                NewUIModulesManager.GetSingleton().GetUIModules<NaviUI>().Open(mNonPersistenLogicMember.wjs[0]);
           
        }


        /// <summary>
        /// Writes the clock label as zero-padded hours and minutes; for example, 9 and 5 give
        /// "09:05". It does nothing unless the UI is open.
        /// </summary>
        public void updateNowTime(int hour, int minuete)
        {
            if (mState == UIModulesState.open)
            {
                string strHour = hour.ToString().PadLeft(2, '0');
                string sttMinuete = minuete.ToString().PadLeft(2, '0');

                mNonPersistenLogicMember.NowTime.text = strHour + ":" + sttMinuete;
            }
        }


        /// <summary>
        /// 更新网络延迟
        /// </summary>
        public void updateDelay()
        {
            // Sorts the delay into three bands: below 200 ms is green with icon 01, 200 to 350 ms
            // inclusive is yellow with icon 02, and above 350 ms is red with icon 03. The
            // bracketed prefix is an NGUI RRGGBBAA colour tag. The number is truncated to int and
            // formatted with N0, so 1234.7 is shown as "1,234MS" with the current culture's group
            // separator.
            if (mState == UIModulesState.open)
            {
                if (NetworkManager.GetSingleton().mDelay < 200)
                {
                    CommonUtils.SetIcon(mNonPersistenLogicMember.Wiff, "JiChuTuBiao", "TY_wifi01");
                    // Looks the label up by path again on each write instead of using the cached
                    // NowDelay.
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNowDelay).text = "[00FF00FF]" + ((int)NetworkManager.GetSingleton().mDelay).ToString("N0") + "MS";
                }
                if (NetworkManager.GetSingleton().mDelay <= 350 && NetworkManager.GetSingleton().mDelay >= 200)
                {
                    CommonUtils.SetIcon(mNonPersistenLogicMember.Wiff, "JiChuTuBiao", "TY_wifi02");
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNowDelay).text = "[FFE825FF]" + ((int)NetworkManager.GetSingleton().mDelay).ToString("N0") + "MS";
                }
                if (NetworkManager.GetSingleton().mDelay > 350)
                {
                    // Above 9999 ms the number is replaced by "--MS", and the method returns so
                    // the general red branch below does not overwrite it.
                    if (NetworkManager.GetSingleton().mDelay > 9999)
                    {
                        CommonUtils.SetIcon(mNonPersistenLogicMember.Wiff, "JiChuTuBiao", "TY_wifi03");
                        mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNowDelay).text = "[FF1E00FF]--MS";   
                        return;
                    }
                    CommonUtils.SetIcon(mNonPersistenLogicMember.Wiff, "JiChuTuBiao", "TY_wifi03");
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNowDelay).text = "[FF1E00FF]" + ((int)NetworkManager.GetSingleton().mDelay).ToString("N0") + "MS";
                }
            }
        }

        /// <summary>
        /// Only acts when the UI is open, so a repeated Close does nothing. UnRegistUpdate runs
        /// before the member object is destroyed and nulled, so no later Update reaches the null
        /// member. The 2D root is hidden and then destroyed last, after its child widgets have
        /// released themselves.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                NewUIModulesManager.GetSingleton().GetUIModules<IndicateUI>().Close();
                NewUIModulesManager.GetSingleton().GetUIModules<PVEBattleInfoUI>().Close();
                UnRegistUpdate();
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }

        /// <summary>
        /// Accepts an event only while the UI is open and does no other handling: it returns false
        /// in any other state and true otherwise.
        /// </summary>
        bool OnEvent(Event evt)
        {
            if (mState != UIModulesState.open)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Seconds gathered toward the next delay refresh.
        /// </summary>
        float control = 0f;
        /// <summary>
        /// Minute of the clock as seen on the last frame, used to detect the change of minute.
        /// </summary>
        int mUpTimeLabel = 0;
        /// <summary>
        /// Ticks every widget through the member object, which is null outside Open and Close, so
        /// this must only run while registered. The delay timer adds Unity's Time.deltaTime rather
        /// than the deltaTime argument, and it resets to zero instead of carrying the excess. For
        /// example, 2.03 s of frames starts the next two seconds from 0.
        /// </summary>
        public override void Update(float deltaTime)
        {
            mNonPersistenLogicMember.Update(deltaTime);
            control += Time.deltaTime;
            if (control >= 2f)
            {
                updateDelay();
                control = 0f;
            }
            // Writes the clock only when the minute differs from the last frame's, so the label is
            // set about once a minute instead of every frame.
            if (CommonUtils.TimeNow.Minute != mUpTimeLabel)
            {
                updateNowTime(CommonUtils.TimeNow.Hour, CommonUtils.TimeNow.Minute);
            }
            mUpTimeLabel = CommonUtils.TimeNow.Minute;
        }

        /// <summary>
        /// Every slot is refreshed from wjs[i], so the caller must already have updated that shared
        /// array with the new lineup. Only the slot that still showed wj has its drag-down prompt
        /// cleared. The backup queue is then refreshed to match.
        /// </summary>
        public void ChangeWJ(WuJiang wj)
        {
            if (UIModulesState.open == mState)
            {
                for (int i = 0; i < mNonPersistenLogicMember.mBattleWuJiangUI.Length; i++)
                {
                    if (wj == mNonPersistenLogicMember.mBattleWuJiangUI[i].mWuJiang)
                    {
                        mNonPersistenLogicMember.mBattleWuJiangUI[i].ShowDragDownPrompt(false);
                    }
                    mNonPersistenLogicMember.mBattleWuJiangUI[i].RefreshWJ(mNonPersistenLogicMember.wjs[i]);
                }

                mNonPersistenLogicMember.mWJBackupQueue.Refresh();
            }
        }

        /// <summary>
        /// Same as ChangeWJ, but the drag-down prompt is cleared on every slot, not just the one
        /// that matched.
        /// </summary>
        public void RefreshWuJiang()
        {
            if (UIModulesState.open == mState)
            {
                for (int i = 0; i < mNonPersistenLogicMember.mBattleWuJiangUI.Length; i++)
                {
                    mNonPersistenLogicMember.mBattleWuJiangUI[i].ShowDragDownPrompt(false);
                    mNonPersistenLogicMember.mBattleWuJiangUI[i].RefreshWJ(mNonPersistenLogicMember.wjs[i]);
                }

                mNonPersistenLogicMember.mWJBackupQueue.Refresh();
            }
        }

        /// <summary>
        /// Matches slots by the fighter's server GUID and hides the switch-main prompt on each
        /// match. Empty slots are skipped. It has no open-state check, so it requires Open to have
        /// run.
        /// </summary>
        public void StopBlink(int guid)
        {
            for (int i = 0; i < mNonPersistenLogicMember.mBattleWuJiangUI.Length; i++)
            {
                if (null != mNonPersistenLogicMember.mBattleWuJiangUI[i].mWuJiang && mNonPersistenLogicMember.mBattleWuJiangUI[i].mWuJiang.GuidFromServer == guid)
                {
                    mNonPersistenLogicMember.mBattleWuJiangUI[i].ShowSwitchMainPrompt(false);
                }
            }
        }

        /// <summary>
        /// true moves the HUD into its fight look and false back to its pre-fight look. It ignores
        /// calls while the UI is not open. Only one of the countdown and the time recorder exists,
        /// so each is null-checked.
        /// </summary>
        public void BeginFight(bool bBegin)
        {
            if (mState != UIModulesState.open)
                return;

            if (bBegin)
            {
                if (null != mNonPersistenLogicMember.mCountDownUI)
                {
                    mNonPersistenLogicMember.mCountDownUI.State = BattleCountDownUI.CountDownState.Normal;
                }

                if (null != mNonPersistenLogicMember.mBattleTimeRecodeUI)
                {
                    mNonPersistenLogicMember.mBattleTimeRecodeUI.State = BattleCountDownUI.CountDownState.Normal;
                }


                mUI2DBase.GameObject.transform.FindChild(mRightDownBtn).gameObject.GetComponent<TweenAlpha>().enabled = true;

                // The backup queue's fade runs only when its root is active. If
                // JiHuoSelecting(true) has hidden it, the fade is skipped.
                if (mNonPersistenLogicMember.mWJBackupQueue.mRoot.activeSelf)
                    mNonPersistenLogicMember.mWJBackupQueue.mRoot.GetComponent<TweenAlpha>().enabled = true;

                Component com = mUI2DBase.FindChild(mButtomCenter);
                CommonUtils.VisableIconByAlpha(com.gameObject.GetComponent<UIWidget>(), true);

                TweenPosition tp = com.gameObject.GetComponent<TweenPosition>();

                // Sets the slide so the bottom panel moves up into its current place from 175
                // units below. For example, at local y = -300 it tweens from -475 to -300. Because
                // it reads the current position, the panel must be at its resting place when this
                // runs.
                tp.to = tp.transform.localPosition;
                tp.from = tp.transform.localPosition - new Vector3(0, 175.0f, 0);

                tp.enabled = true;
                mNonPersistenLogicMember.mWJBackupQueue.BeginFight(bBegin);
                mNonPersistenLogicMember.mJiHuoUI.BeginCountDown();


                for (int i = 0; i < mNonPersistenLogicMember.mBattleWuJiangUI.Length; i++)
                {
                    // Fighter slots may show energy particles only while fighting; the false
                    // branch turns this back off.
                    mNonPersistenLogicMember.mBattleWuJiangUI[i].mIsCanShowEnergyParticle = true;
                }
            }
            else
            {
                if (null != mNonPersistenLogicMember.mCountDownUI)
                {
                    mNonPersistenLogicMember.mCountDownUI.State = BattleCountDownUI.CountDownState.Pause;
                }

                if (null != mNonPersistenLogicMember.mBattleTimeRecodeUI)
                {
                    mNonPersistenLogicMember.mBattleTimeRecodeUI.State = BattleCountDownUI.CountDownState.Pause;
                }



                 Component com = mUI2DBase.FindChild(mButtomCenter);

                 // Each tween is reversed and then reset to its start, so the next
                 // BeginFight(true) replays it from the beginning.
                 com.gameObject.GetComponent<TweenPosition>().PlayReverse();
                 com.gameObject.GetComponent<TweenPosition>().ResetToBeginning();

                mUI2DBase.GameObject.transform.FindChild(mRightDownBtn).gameObject.GetComponent<TweenAlpha>().PlayReverse();
                mUI2DBase.GameObject.transform.FindChild(mRightDownBtn).gameObject.GetComponent<TweenAlpha>().ResetToBeginning();

                mNonPersistenLogicMember.mWJBackupQueue.mRoot.GetComponent<TweenAlpha>().PlayReverse();
                mNonPersistenLogicMember.mWJBackupQueue.mRoot.GetComponent<TweenAlpha>().ResetToBeginning();

                // Unlike the true branch, this reverses the backup queue's fade whether or not its
                // root is active.
                mNonPersistenLogicMember.mWJBackupQueue.BeginFight(false);


                for (int i = 0; i < mNonPersistenLogicMember.mBattleWuJiangUI.Length; i++)
                {
                    mNonPersistenLogicMember.mBattleWuJiangUI[i].ShowDragDownPrompt(false);


                    mNonPersistenLogicMember.mBattleWuJiangUI[i].ShowEnergyPrompt(false);
                    mNonPersistenLogicMember.mBattleWuJiangUI[i].mIsCanShowEnergyParticle = false;
                     

                }

                mNonPersistenLogicMember.mJiHuoUI.EndCountDown();

                // Pulls back every energy-cost prompt still on screen, so none remain once the
                // fight ends.
                Singleton<EnergyConsumePrompt>.GetSingleton().RetriveAll();

            }
        }

        /// <summary>
        /// Spends one activation through JiHuoUI. It is null-guarded, so a call before Open or
        /// after Close does nothing.
        /// </summary>
        public void BeginJiHuoCountDown()
        {
            if (null != mNonPersistenLogicMember && null != mNonPersistenLogicMember.mJiHuoUI)
            {
                mNonPersistenLogicMember.mJiHuoUI.UseCount();
            }
        }

        /// <summary>
        /// Hides the parent of the FeiContainer and the backup queue while an activation target is
        /// being chosen, and shows both again afterwards.
        /// </summary>
        public void JiHuoSelecting(bool select)
        {
            if (select)
            {
                mNonPersistenLogicMember.mFeiContainerUI.mRoot.transform.parent.gameObject.SetActive(false);
                mNonPersistenLogicMember.mWJBackupQueue.mRoot.SetActive(false);
            }
            else
            {
                mNonPersistenLogicMember.mFeiContainerUI.mRoot.transform.parent.gameObject.SetActive(true);
                mNonPersistenLogicMember.mWJBackupQueue.mRoot.SetActive(true);
            }
        }
        private void ZiDongClick(GameObject obj)
        {
            Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            evt.AddParam("MSG", StrTable.getStr(100913u, "Code.txt"));
            EventManager.GetSingleton().PostEvent(evt);
        }

        /// <summary>
        /// Holds every widget built by one Open, so Close can release them all by calling Destory
        /// once and then dropping the object.
        /// </summary>
        public class NonPersistenLogicMember
        {
            public WuJiang[] wjs;

            public PauseBtn mPauseBtn;
            public SwitchBattleModelUI mSwitchBattleModelUI;
            public BattleCountDownUI mCountDownUI;
            public BattleTimeRecodeUI mBattleTimeRecodeUI;
            /// <summary>
            /// Fixed at three fighter slots; Open, Update and the refresh methods all loop over
            /// this length.
            /// </summary>
            public BattleWuJiangUI[] mBattleWuJiangUI = new BattleWuJiangUI[3];
            public WuJiangBackupQueue mWJBackupQueue;
            public FeiContainerUI mFeiContainerUI;
            public JiHuoUI mJiHuoUI;
            public BlinkUI mBlinkUI;
            public GoodHPUI mGoodHPUI;
            public TeamWuJiangUI[] mTeamWuJiangUIs;

            public UILabel NowTime;
            public UILabel NowDelay;
            public UISprite Wiff;
            /// <summary>
            /// Releases each widget once and nulls its field, so a second call skips everything
            /// already released. The nullable widgets (the mode switch, countdown, recorder and
            /// team panels) are only destroyed when Open created them. wjs is only dropped here;
            /// the array itself belongs to the caller.
            /// </summary>
            public void Destory()
            {
                if (null != mPauseBtn)
                {
                    mPauseBtn.Destory();
                    mPauseBtn = null;
                }

                if (null != mSwitchBattleModelUI)
                {
                    mSwitchBattleModelUI.Destory();
                    mSwitchBattleModelUI = null;
                }

                if (null != mCountDownUI)
                {
                    mCountDownUI.Destory();
                    mCountDownUI = null;
                }

                if (null != mBattleTimeRecodeUI)
                {
                    mBattleTimeRecodeUI.Destory();
                    mBattleTimeRecodeUI = null;
                }

                for (int i = 0; i < mBattleWuJiangUI.Length; i++)
                {
                    if (null != mBattleWuJiangUI[i])
                    {
                        mBattleWuJiangUI[i].Destory();
                        mBattleWuJiangUI[i] = null;
                    }
                }
               
                if (null != mWJBackupQueue)
                {
                    mWJBackupQueue.Destory();
                    mWJBackupQueue = null;
                }

                if (null != mFeiContainerUI)
                {
                    mFeiContainerUI.Destory();
                    mFeiContainerUI = null;
                }

                if (null != mBlinkUI)
                {
                    mBlinkUI.Destory();
                    mBlinkUI = null;
                }

                if (null != mJiHuoUI)
                {
                    mJiHuoUI.Destory();
                    mJiHuoUI = null;
                }

                if (null != mGoodHPUI)
                {
                    mGoodHPUI.Destory();
                    mGoodHPUI = null;
                }

                if (null != mTeamWuJiangUIs)
                {
                    for (int i = 0; i < mTeamWuJiangUIs.Length; i++)
                    {
                        if (null != mTeamWuJiangUIs[i])
                        {
                            mTeamWuJiangUIs[i].Destory();
                            mTeamWuJiangUIs[i] = null;
                        }
                    }
                }

                wjs = null;
            }

            /// <summary>
            /// The countdown and recorder are null-checked because only one of them exists.
            /// FeiContainer, backup queue, JiHuo and HP are called without checks because Open
            /// always builds them. Team panels run only when a team was given.
            /// </summary>
            public void Update(float deltaTime)
            {
                if (null != mCountDownUI)
                {
                    mCountDownUI.Update(true);
                }

                if (null != mBattleTimeRecodeUI)
                {
                    mBattleTimeRecodeUI.Update(true);
                }

                for (int i = 0; i < mBattleWuJiangUI.Length; i++)
                {
                    if (null != mBattleWuJiangUI[i])
                    {
                        mBattleWuJiangUI[i].Update();
                    }
                }

                mFeiContainerUI.Update();
                mWJBackupQueue.Update(deltaTime);
                mJiHuoUI.Update(deltaTime);
                mGoodHPUI.Update();

                if (null != mTeamWuJiangUIs)
                {
                    for (int i = 0; i < mTeamWuJiangUIs.Length; i++)
                    {
                        if (null != mTeamWuJiangUIs[i])
                        {
                            mTeamWuJiangUIs[i].Update();
                        }
                    }
                }
            }
        }
    }
}
