/*
 * Drives a timed, wave-based battle HUD. Open builds a fresh NonPersistenLogicMember whose widget
 * wrappers are bound to child paths of a newly created 2D UI, then registers for per-frame updates
 * and four events; Close removes those before destroying the widgets. Once BeginBattle(true) sets
 * isBgin, Update counts usetime down and posts EN_NORMAL_FB_MAINUI_TIMEOUT at zero, which OnEvent
 * turns into a failure result message. OnEvent also counts destroyed monsters against
 * PlayState.mCurAllMonsters, advances the wave label and adds bonus seconds from
 * DailyShopMgr.counttime. On the last wave it sets isshengli, and Update sends a success message
 * about five seconds later.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    public class ZhaoChaBattleUI : BaseUI
    {
        /// <summary>
        /// Name passed to Create2DUI in Open to build this screen.
        /// </summary>
        string mUIName = "ZhaoChaBattle";
        /// <summary>
        /// This and the path strings below are resolved as child transform paths under the root of
        /// the 2D UI created in Open.
        /// </summary>
        string mPause = "LeftUp/PauseBtn";
        string mAuto = "LeftUp/SwitchBattleModel";

        string mNormalAttack = "RightDown/NormalAttack";
        string mSkillA = "RightDown/SkillA";
        string mSkillB = "RightDown/SkillB";
        string mJiHuoBtn = "RightDown/JiHuo";

        /// <summary>
        /// Format string whose {0} is replaced by the slot index in Open, for example slot 1 gives
        /// "RightCenter/WuJiang/1".
        /// </summary>
        string mWuJiangUI = "RightCenter/WuJiang/{0}";
        string mFeiContainerName = "RightCenter/FeiContainer";
        string m321FightName = "321Fight";
        string mWuJiang = "RightCenter/WuJiang";

        string mBoShu = "BoShu/Label";
        string mAddTime="UseTime/AddTime";
        string mTiShi = "LeftUp/TiShi";
        string mUseTime = "UseTime/Value";
        string mJiNengXiangXiBtn = "JiNengXiangXiBtn/JiNengXiangXiBtn";

        /// <summary>
        /// Rebuilt on every successful Open and set to null by Close, so it is null whenever the
        /// screen is not open.
        /// </summary>
        public NonPersistenLogicMember mNonPersistenLogicMember;
        /// <summary>
        /// Created in Init; the class has no members.
        /// </summary>
        PersistenLogicMember mPersistenLogicMember;

        /// <summary>
        /// Created in Init and routes every registered event to OnEvent; UnInit sets it to null.
        /// </summary>
        EventReceiver mEventReceiver;
        /// <summary>
        /// Registers the four events that OnEvent handles; Open calls it last, after mState is
        /// already open.
        /// </summary>
        void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_CAN_FIGHT);
            mEventReceiver.RegisterEvent(EEventName.EN_REGIONMONSTER_DESTORY);
            mEventReceiver.RegisterEvent(EEventName.EN_NORMAL_FB_MAINUI_TIMEOUT);
            mEventReceiver.RegisterEvent(EEventName.EN_REGIONAREA_ENTER);
        }

        /// <summary>
        /// Unregisters the same four events that RegistNonPersistenEvent registers; the order
        /// differs but the set is the same.
        /// </summary>
        void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_CAN_FIGHT);
            mEventReceiver.UnregisterEvent(EEventName.EN_REGIONMONSTER_DESTORY);
            mEventReceiver.UnregisterEvent(EEventName.EN_REGIONAREA_ENTER);
            mEventReceiver.UnregisterEvent(EEventName.EN_NORMAL_FB_MAINUI_TIMEOUT);
        }

        void RegistPersistenEvent()
        {

        }

        void UnRegistPersistenEvent()
        {

        }

        /// <summary>
        /// The receiver is created before RegistPersistenEvent because any registration goes
        /// through it.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();

            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        /// <summary>
        /// Only drops the persistent registrations and the receiver; it does not call Close, so an
        /// open screen keeps its 2D UI.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        // 现阶段为临时方案
        public void DongHua()
        {
            // Each call adds new TweenPosition components instead of reusing existing ones. All
            // three tweens run 0.2 s on a curve from (0,0) to (1,1) with zero tangents, which
            // eases in and out. Together they slide FeiContainer from y -558 to -287.4, WuJiang
            // from y -253 to 0, and JiHuo from (110,20) to (-126,57). They need the cached
            // Transforms that Open sets.
            TweenPosition t1 = mNonPersistenLogicMember.FeiContainer.gameObject.AddComponent<TweenPosition>();
            t1.from = new Vector3(-432, -558.0f, 0);
            t1.to = new Vector3(-432, -287.40f, 0);
            t1.duration = 0.2f;
            Keyframe kTween1 = new Keyframe();
            kTween1.time = 0;
            kTween1.value = 0;
            kTween1.inTangent = 0;
            kTween1.outTangent = 0;
            Keyframe kTween1_1 = new Keyframe();
            kTween1_1.time = 1;
            kTween1_1.value = 1;
            kTween1_1.inTangent = 0;
            kTween1_1.outTangent = 0;
            Keyframe[] kTweens1 = new Keyframe[2] { kTween1, kTween1_1 };
            t1.animationCurve = new AnimationCurve(kTweens1);


            TweenPosition t2 = mNonPersistenLogicMember.WuJiang.gameObject.AddComponent<TweenPosition>();
            t2.from = new Vector3(0, -253f, 0);
            t2.to = new Vector3(0, 0, 0);
            t2.duration = 0.2f;
            Keyframe kTween2 = new Keyframe();
            kTween2.time = 0;
            kTween2.value = 0;
            kTween2.inTangent = 0;
            kTween2.outTangent = 0;
            Keyframe kTween2_1 = new Keyframe();
            kTween2_1.time = 1;
            kTween2_1.value = 1;
            kTween2_1.inTangent = 0;
            kTween2_1.outTangent = 0;
            Keyframe[] kTweens2 = new Keyframe[2] { kTween2, kTween2_1 };
            t2.animationCurve = new AnimationCurve(kTweens2);
            
            TweenPosition t3 = mNonPersistenLogicMember.JiHuo.gameObject.AddComponent<TweenPosition>();
            t3.from = new Vector3(110, 20.00f, 0);
            t3.to = new Vector3(-126, 57.00f, 0);
            t3.duration = 0.2f;
            Keyframe kTween3 = new Keyframe();
            kTween3.time = 0;
            kTween3.value = 0;
            kTween3.inTangent = 0;
            kTween3.outTangent = 0;
            Keyframe kTween3_1 = new Keyframe();
            kTween3_1.time = 1;
            kTween3_1.value = 1;
            kTween3_1.inTangent = 0;
            kTween3_1.outTangent = 0;
            Keyframe[] kTweens3 = new Keyframe[2] { kTween3, kTween3_1 };
            t3.animationCurve = new AnimationCurve(kTweens3);
        }

        public void DongHuaEnd()
        {
            // Runs the same three 0.2 s tweens as DongHua with from and to swapped, moving the
            // widgets back to their start positions. It again adds new components on every call.
            TweenPosition t1 = mNonPersistenLogicMember.FeiContainer.gameObject.AddComponent<TweenPosition>();
            t1.from = new Vector3(-432, -287.40f, 0);
            t1.to = new Vector3(-432, -558.0f, 0);
            t1.duration = 0.2f;
            Keyframe kTween1 = new Keyframe();
            kTween1.time = 0;
            kTween1.value = 0;
            kTween1.inTangent = 0;
            kTween1.outTangent = 0;
            Keyframe kTween1_1 = new Keyframe();
            kTween1_1.time = 1;
            kTween1_1.value = 1;
            kTween1_1.inTangent = 0;
            kTween1_1.outTangent = 0;
            Keyframe[] kTweens1 = new Keyframe[2] { kTween1, kTween1_1 };
            t1.animationCurve = new AnimationCurve(kTweens1);


            TweenPosition t2 = mNonPersistenLogicMember.WuJiang.gameObject.AddComponent<TweenPosition>();
            t2.from = new Vector3(0, 0, 0);
            t2.to = new Vector3(0, -253.00f, 0);
            t2.duration = 0.2f;
            Keyframe kTween2 = new Keyframe();
            kTween2.time = 0;
            kTween2.value = 0;
            kTween2.inTangent = 0;
            kTween2.outTangent = 0;
            Keyframe kTween2_1 = new Keyframe();
            kTween2_1.time = 1;
            kTween2_1.value = 1;
            kTween2_1.inTangent = 0;
            kTween2_1.outTangent = 0;
            Keyframe[] kTweens2 = new Keyframe[2] { kTween2, kTween2_1 };
            t2.animationCurve = new AnimationCurve(kTweens2);

            TweenPosition t3 = mNonPersistenLogicMember.JiHuo.gameObject.AddComponent<TweenPosition>();
            t3.from = new Vector3(-126, 57.00f, 0);
            t3.to = new Vector3(110, 20.00f, 0);
            t3.duration = 0.2f;
            Keyframe kTween3 = new Keyframe();
            kTween3.time = 0;
            kTween3.value = 0;
            kTween3.inTangent = 0;
            kTween3.outTangent = 0;
            Keyframe kTween3_1 = new Keyframe();
            kTween3_1.time = 1;
            kTween3_1.value = 1;
            kTween3_1.inTangent = 0;
            kTween3_1.outTangent = 0;
            Keyframe[] kTweens3 = new Keyframe[2] { kTween3, kTween3_1 };
            t3.animationCurve = new AnimationCurve(kTweens3);
        }


        void JiNengXiangXiBtnOnClick(GameObject obj)
        {
            // Bound to a button in Open; passes the same wjs array this screen was opened with.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JiNengXiangXiUI>().Open(mNonPersistenLogicMember.wjs);
        }

        public void Open(WuJiang[] wjs)
        {
            // A second Open while already open is ignored, even with a different wjs array.
            if (mState == UIModulesState.open)
                return;

            // Casts the current game state to PlayState to read its Region.
            Region currentRegion = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).Region;

            // A new member resets all counters: total -1, current 0, and usetime read again from
            // DailyShopMgr.zhaochastarttime.
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.InValid);

            // 检查是否为多波战斗，如果是，会约定该战斗为击杀C战斗
            if (-1 != currentRegion.mKillMonsterCountProgressTotalCount)
            {


                // The label shows the wave about to be fought, CurCount + 1; with a total of 3 it
                // reads "1/3" on open. When the region reports -1, the label is left untouched and
                // the total stays -1 until EN_REGIONAREA_ENTER sets it.
                mNonPersistenLogicMember.mKillMonsterCountProgressTotalCount = currentRegion.mKillMonsterCountProgressTotalCount;
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mBoShu).text = string.Format("{0}/{1}", (mNonPersistenLogicMember.mKillMonsterCountProgressCurCount + 1), mNonPersistenLogicMember.mKillMonsterCountProgressTotalCount);              
            }
                

            mNonPersistenLogicMember.wjs = wjs;

            mNonPersistenLogicMember.mPauseBtn = new PauseBtn(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPause).gameObject);
            mNonPersistenLogicMember.mSwitchBattleModelUI = new SwitchBattleModelUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mAuto).gameObject, SwitchBattleModelUI.BattleModel.Handle);
            // The normal-attack button and both skill buttons are bound to wjs[0] only.
            mNonPersistenLogicMember.mNormalAttackUI = new NormalAttackUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mNormalAttack).gameObject, mNonPersistenLogicMember.wjs[0]);
            mNonPersistenLogicMember.mSkillAButtonUI = new SkillButtonUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSkillA).gameObject, mNonPersistenLogicMember.wjs[0], EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA);
            mNonPersistenLogicMember.mSkillBButtonUI = new SkillButtonUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSkillB).gameObject, mNonPersistenLogicMember.wjs[0], EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB);
            mNonPersistenLogicMember.m321FightUI = new ThreeTwoOneFightUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, m321FightName).gameObject);
            // mBattleWuJiangUI always has 3 slots, so wjs needs at least three entries. Slot i
            // receives wjs[i] and the display index i + 1.
            for (int i = 0; i < mNonPersistenLogicMember.mBattleWuJiangUI.Length; i++)
            {
                mNonPersistenLogicMember.mBattleWuJiangUI[i] = new BattleWuJiangUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mWuJiangUI, i)).gameObject, mNonPersistenLogicMember.wjs[i], i + 1);
                // Each slot gets the shared slot array while it is still being filled, so entries
                // after i are still null when slot i is built.
                mNonPersistenLogicMember.mBattleWuJiangUI[i].mParentArray = mNonPersistenLogicMember.mBattleWuJiangUI;
            }

            mNonPersistenLogicMember.mFeiContainerUI = new FeiContainerUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mFeiContainerName).gameObject);
            mNonPersistenLogicMember.mFeiContainerUI.mHorizontalFull = true;
            // Built with -1 and the zhaochajihuoCD value from DailyShopMgr.
            mNonPersistenLogicMember.mJiHuoUI = new JiHuoUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiHuoBtn).gameObject,-1,Singleton<DailyShopMgr>.GetSingleton().zhaochajihuoCD);
            // The cached Transforms below are used by DongHua, DongHuaEnd, JiHuoSelecting,
            // PlayAddTime and the member's Update.
            mNonPersistenLogicMember.BoShu = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mBoShu);
            mNonPersistenLogicMember.FeiContainer = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mFeiContainerName);
            mNonPersistenLogicMember.WuJiang = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWuJiang);
            mNonPersistenLogicMember.Auto = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mAuto);
            mNonPersistenLogicMember.JiHuo = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiHuoBtn);
            mNonPersistenLogicMember.AddTime = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mAddTime);
            // The hint button and the detail button are both bound through UIButtonDelayMgr with a
            // delay argument of 0.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTiShi).gameObject, 0, new UIEventListener.VoidDelegate[] { TiShi });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase, mJiNengXiangXiBtn), 0, new UIEventListener.VoidDelegate[] { JiNengXiangXiBtnOnClick });
            mUI2DBase.Show("");
            // The state is set to open before update and event registration, so the first tick and
            // the first event pass their open checks.
            mState = UIModulesState.open;

            RegistUpdate();
            RegistNonPersistenEvent();
        }
        public void TiShi(GameObject go)
        {
            // The list is reused, so it is cleared first and always ends with exactly two ids.
            mNonPersistenLogicMember.ListName.Clear();
            // Indexes area_list by the count of cleared waves and takes index 0 of the common list
            // and then of the special list; both lists need at least one entry.
            string templateid = PlayState.mCurAllMonsters.area_list[mNonPersistenLogicMember.mKillMonsterCountProgressCurCount].common_monster_list[0];
            mNonPersistenLogicMember.ListName.Add(templateid);
            templateid = PlayState.mCurAllMonsters.area_list[mNonPersistenLogicMember.mKillMonsterCountProgressCurCount].special_monster_list[0];
            mNonPersistenLogicMember.ListName.Add(templateid);

            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYZhaoChaDuiBi>().Open(-1, mNonPersistenLogicMember.ListName);
        }
        

        public void BeginBattle(bool begin)
        {
            // Ignored unless open, so calls made before Open or after Close have no effect.
            if (mState != UIModulesState.open)
                return;

            if (begin)
            {
                // Setting isBgin starts the usetime countdown in Update.
                mNonPersistenLogicMember.isBgin = true;

                mNonPersistenLogicMember.mJiHuoUI.BeginCountDown();

                for (int i = 0; i < mNonPersistenLogicMember.mBattleWuJiangUI.Length; i++)
                {
                    // Enables the energy particle flag on every slot. Passing false does not
                    // switch these flags back off.
                    mNonPersistenLogicMember.mBattleWuJiangUI[i].mIsCanShowEnergyParticle = true;
                }
            }
            else
            {
                // Clearing isBgin freezes usetime where it is; the label keeps showing it.
                mNonPersistenLogicMember.isBgin = false;

                mNonPersistenLogicMember.mJiHuoUI.EndCountDown();
            }
        }

        public void Play321()
        {
            if (mState != UIModulesState.open)
                return;

            if (mNonPersistenLogicMember.m321FightUI != null)
            {
                // Restarts the countdown widget with 4 seconds.
                mNonPersistenLogicMember.m321FightUI.ResetAndPlay(4f);
            }
        }
        public void PlayAddTime()
        {
            // Shows the bonus label and adds a new TweenScale from 1 to 2 over 0.5 s with
            // ease-in-out keys. The member's Update hides the label again after 0.5 s. There is no
            // open check here.
            mNonPersistenLogicMember.AddTime.gameObject.SetActive(true);
            TweenScale t3 = mNonPersistenLogicMember.AddTime.gameObject.AddComponent<TweenScale>();
            t3.from = new Vector3(1, 1, 1);
            t3.to = new Vector3(2.00f, 2.00f, 2.00f);
            t3.duration = 0.5f;
            Keyframe kTween3 = new Keyframe();
            kTween3.time = 0;
            kTween3.value = 0;
            kTween3.inTangent = 0;
            kTween3.outTangent = 0;
            Keyframe kTween3_1 = new Keyframe();
            kTween3_1.time = 1;
            kTween3_1.value = 1;
            kTween3_1.inTangent = 0;
            kTween3_1.outTangent = 0;
            Keyframe[] kTweens3 = new Keyframe[2] { kTween3, kTween3_1 };
            t3.animationCurve = new AnimationCurve(kTweens3);

        }
        /// <summary>
        /// 开始使用技能
        /// </summary>
        public void BeginJiHuoCountDown()
        {
            // The null checks make this a no-op when the screen is closed or the JiHuo widget was
            // never built.
            if (mNonPersistenLogicMember != null)
            {
                if (mNonPersistenLogicMember.mJiHuoUI != null)
                {
                    mNonPersistenLogicMember.mJiHuoUI.UseCount();
                }
            }
        }

        public void JiHuoSelecting(bool select)
        {
            if (select)
            {
                // Toggles the parent of the container root, so the whole parent subtree is hidden
                // while selecting and shown again afterwards.
                mNonPersistenLogicMember.mFeiContainerUI.mRoot.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                mNonPersistenLogicMember.mFeiContainerUI.mRoot.transform.parent.gameObject.SetActive(true);
            }
        }

        public override void Close()
        {
            // Updates and events are removed before the member is destroyed and nulled, because
            // Update and OnEvent dereference it without a null check.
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

        bool OnEvent(Event evt)
        {
            // Events arriving while not open are dropped. Every path returns false.
            if (mState != UIModulesState.open)
                return false;

            EEventName eventName = evt.GetName();
            switch (eventName){
                case EEventName.EN_REGIONAREA_ENTER:
                    // Takes the total from the event's FixedWave parameter and resets the label to
                    // "1/total"; CurCount itself is left as is.
                    mNonPersistenLogicMember.mKillMonsterCountProgressTotalCount = System.Convert.ToInt32(evt.GetParam("FixedWave"));
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mBoShu).text = string.Format("{0}/{1}",1, mNonPersistenLogicMember.mKillMonsterCountProgressTotalCount);
                    break;
                case EEventName.EN_NORMAL_FB_MAINUI_TIMEOUT:
                    // On timeout, sends result 2 with ExParam2 set to the number of waves cleared,
                    // CurCount.
                    NetProto.CCMsgResultDailyAct msg = new NetProto.CCMsgResultDailyAct();
                    msg.type = NetProto.DailyActivityType.E_DAT_ZHAOCHA;
                    msg.result = 2;//战斗失败
                    msg.ExParam2 = mNonPersistenLogicMember.mKillMonsterCountProgressCurCount;
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgResultDailyActRegion, msg);
                    break;
                case EEventName.EN_REGIONMONSTER_DESTORY:
                    Monster monster = evt.GetParam("Monster") as Monster;
                    // Only monsters whose mGKGlobalID equals 1 are counted, and only once a wave
                    // total is known, meaning it is not -1.
                    if (monster.mGKGlobalID == 1 && -1 != mNonPersistenLogicMember.mKillMonsterCountProgressTotalCount)
                    {
                        Debug.Log(monster.mParentRegionMonster.mParentMonsterWave.mParentRegionDifficulty.mParentArea.mId);
                        bool waveDone = false;
                        // Matches the dead monster's area id and wave id against every entry; each
                        // matching entry increments the kill counter.
                        for (int i = 0; i < PlayState.mCurAllMonsters.area_list.Count; i++)
                        {
                            if (monster.mParentRegionMonster.mParentMonsterWave.mParentRegionDifficulty.mParentArea.mId == PlayState.mCurAllMonsters.area_list[i].area_id 
                                && monster.mParentRegionMonster.mParentMonsterWave.mMonsterWaveId == PlayState.mCurAllMonsters.area_list[i].monster_wave_id)
                            {
                                mNonPersistenLogicMember.mCurAreaWaveDieMonsterCount++;
                                // A wave completes when the counted kills equal that entry's
                                // special_monster_list count. For example, with 2 special entries
                                // the second counted kill completes it and resets the counter to
                                // 0.
                                if (mNonPersistenLogicMember.mCurAreaWaveDieMonsterCount == PlayState.mCurAllMonsters.area_list[i].special_monster_list.Count)
                                {
                                     //本波怪物刷新完毕
                                    mNonPersistenLogicMember.mCurAreaWaveDieMonsterCount = 0;
                                    waveDone = true;
                                    if (mNonPersistenLogicMember.mKillMonsterCountProgressCurCount < mNonPersistenLogicMember.mKillMonsterCountProgressTotalCount)
                                    {
                                        // Pre-increments CurCount, then shows the next wave
                                        // number. With a total of 3, CurCount goes from 0 to 1 and
                                        // the label reads "2/3".
                                        mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mBoShu).text = string.Format("{0}/{1}", ++mNonPersistenLogicMember.mKillMonsterCountProgressCurCount + 1, mNonPersistenLogicMember.mKillMonsterCountProgressTotalCount);
                                    }

                                    if (mNonPersistenLogicMember.mKillMonsterCountProgressCurCount >= mNonPersistenLogicMember.mKillMonsterCountProgressTotalCount)
                                    {
                                        // On the last wave the label above would read one past the
                                        // total; for example, CurCount 2 to 3 gives "4/3", so it
                                        // is overwritten with "3/3".
                                        mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mBoShu).text = string.Format("{0}/{1}", mNonPersistenLogicMember.mKillMonsterCountProgressTotalCount, mNonPersistenLogicMember.mKillMonsterCountProgressTotalCount);
                                    }
                                    Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REGION_KILLMONSTER_STOP_WAVE);
                                    // The parameter is a comma-joined string: area id, new
                                    // CurCount, and the literal true.
                                    e.AddParam("param", PlayState.mCurAllMonsters.area_list[i].area_id + "," + mNonPersistenLogicMember.mKillMonsterCountProgressCurCount + ",true");
                                    Singleton<EventManager>.GetSingleton().PostEvent(e);
                                }
                            }
                        }

                        // This check runs on every counted kill, not only when a wave just
                        // finished. Reaching the total stops the clock, starts the delayed success
                        // report in Update, and plays Victory on every WuJiang unit returned by
                        // GetAroundUnit.
                        if (mNonPersistenLogicMember.mKillMonsterCountProgressCurCount >= mNonPersistenLogicMember.mKillMonsterCountProgressTotalCount)
                        {
                            //通关
                            
                            mNonPersistenLogicMember.isshengli = true;
                            mNonPersistenLogicMember.isBgin = false;
                            foreach (KeyValuePair<int, Unit> kvp in Singleton<UnitManager>.GetSingleton().GetAroundUnit())
                            {
                                if (kvp.Value.GetType() == UnitType.UT_WuJiang)
                                {
                                    kvp.Value.GetDynamicModel().PlayAnimation("Victory", 1f, true);
                                }

                            }
                           
                        }
                        else if (waveDone)
                        {
                            // Not cleared, so the bonus for the wave just finished is
                            // counttime[CurCount-1]. Entries are strings parsed as whole seconds;
                            // this runs only when the wave loop above advanced CurCount to 1 or
                            // more.
                            string a = Singleton<DailyShopMgr>.GetSingleton().counttime[mNonPersistenLogicMember.mKillMonsterCountProgressCurCount-1];
                            // The label shows the raw string with a leading plus sign, and
                            // int.Parse throws if the entry is not an integer.
                            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mAddTime).text ="+"+ a;
                            mNonPersistenLogicMember.usetime += int.Parse(a);
                            PlayAddTime();
                        }
                    }
                    break;
                case EEventName.EN_CAN_FIGHT:
                    break;
            }

            return false;
        }

        /// <summary>
        /// Re-binds each slot to the current wjs entry with the same index; it does nothing unless
        /// open.
        /// </summary>
        public void RefreshWuJiang()
        {
            if (UIModulesState.open == mState)
            {
                for (int i = 0; i < mNonPersistenLogicMember.mBattleWuJiangUI.Length; i++)
                {
                    mNonPersistenLogicMember.mBattleWuJiangUI[i].RefreshWJ(mNonPersistenLogicMember.wjs[i]);
                }
            }
        }

        public override void Update(float deltaTime)
        {
            // Child widgets are ticked first; this relies on Open having built them.
            mNonPersistenLogicMember.Update(deltaTime);

            if (mNonPersistenLogicMember.isBgin)
            {
                // Uses unscaled time rather than the deltaTime argument, so the clock keeps
                // running when the time scale is changed.
                mNonPersistenLogicMember.usetime -= Time.unscaledDeltaTime;
                if (mNonPersistenLogicMember.usetime <= 0)
                {
                    Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NORMAL_FB_MAINUI_TIMEOUT);
                    Singleton<EventManager>.GetSingleton().PostEvent(e);
                    // Clearing isBgin and clamping usetime to 0 makes the timeout event post only
                    // once per countdown.
                    mNonPersistenLogicMember.isBgin = false;
                    mNonPersistenLogicMember.usetime = 0;
                }
            }

            // Written on every tick with two decimals, for example 12.5 shows as "12.50", whether
            // or not the clock is running.
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform,mUseTime).text = mNonPersistenLogicMember.usetime.ToString("f2");


            if (mNonPersistenLogicMember.isshengli)
            {
                // Starts a five-second unscaled delay after victory before the result is sent.
                mNonPersistenLogicMember.isshenglitime += Time.unscaledDeltaTime;
                if (mNonPersistenLogicMember.isshenglitime > 5)
                {
                    List<string> time = Singleton<DailyShopMgr>.GetSingleton().counttime;
                    int i = 0;
                    for (int k = 0; k < time.Count; k++)
                    {
                        // Sums every counttime entry as whole seconds, regardless of how many
                        // bonuses were actually granted.
                        i += int.Parse(time[k]);
                    }
                    NetProto.CCMsgResultDailyAct msg = new NetProto.CCMsgResultDailyAct();
                    msg.type = NetProto.DailyActivityType.E_DAT_ZHAOCHA;
                    msg.result = 6;//战斗成功
                    // Elapsed milliseconds equal start time plus all bonus seconds minus time
                    // left. For example, a start of 60, counttime ["10","10"] and 25 s left give
                    // (60+20-25)*1000 = 55000.
                    msg.ExParam = (int)((Singleton<DailyShopMgr>.GetSingleton().zhaochastarttime + i - mNonPersistenLogicMember.usetime) * 1000);
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgResultDailyActRegion, msg);
                    // Clearing isshengli makes the report send once. The large negative timer
                    // would also delay any later victory by about 10005 s.
                    mNonPersistenLogicMember.isshenglitime = -10000;
                    mNonPersistenLogicMember.isshengli = false;
                }
            }
        }

        /// <summary>
        /// Holds everything that lives for one Open/Close cycle of the screen.
        /// </summary>
        public class NonPersistenLogicMember
        {
            public WuJiang[] wjs;
            public PauseBtn mPauseBtn;
            public JiHuoUI mJiHuoUI;
            public NormalAttackUI mNormalAttackUI;
            public SkillButtonUI mSkillAButtonUI;
            public SkillButtonUI mSkillBButtonUI;
            /// <summary>
            /// Fixed at three slots; Open fills them from wjs[0] to wjs[2].
            /// </summary>
            public BattleWuJiangUI[] mBattleWuJiangUI = new BattleWuJiangUI[3];
            public FeiContainerUI mFeiContainerUI;
            public ThreeTwoOneFightUI m321FightUI;
            public SwitchBattleModelUI mSwitchBattleModelUI;
            public UILabel BoShu;
            public Transform FeiContainer;
            public Transform WuJiang;
            public Transform Auto;
            public Transform JiHuo;
            public Transform AddTime;
            /// <summary>
            /// -1 means no wave total is known yet; kill counting in OnEvent is skipped while it
            /// stays -1.
            /// </summary>
            public int mKillMonsterCountProgressTotalCount = -1;
            /// <summary>
            /// Waves cleared so far, starting at 0; the label shows this value plus one until the
            /// last wave.
            /// </summary>
            public int mKillMonsterCountProgressCurCount = 0;
            /// <summary>
            /// Kills counted toward the current wave; reset to 0 each time a wave completes.
            /// </summary>
            public int mCurAreaWaveDieMonsterCount = 0;
            public List<string> ListName = new List<string>();
            public Transform addtime;
            /// <summary>
            /// The field initializer reads DailyShopMgr when this object is constructed, which
            /// happens once per Open. The value is in seconds left, and wave bonuses add to it.
            /// </summary>
            public float usetime = Singleton<DailyShopMgr>.GetSingleton().zhaochastarttime;
            /// <summary>
            /// Measures how long the AddTime label has been visible.
            /// </summary>
            float time1;
            public bool isshengli = false;
            /// <summary>
            /// Seconds since victory; Update sends the success result once this passes 5.
            /// </summary>
            public float isshenglitime = 0;
            public bool isBgin = false;
            /// <summary>
            /// Destroys and nulls each widget wrapper that exists. m321FightUI, the label and the
            /// cached Transforms are only dropped along with this object.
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

                if (mNormalAttackUI != null)
                {
                    mNormalAttackUI.Destory();
                    mNormalAttackUI = null;
                }

                if (mSkillAButtonUI != null)
                {
                    mSkillAButtonUI.Destory();
                    mSkillAButtonUI = null;
                }

                if (mSkillBButtonUI != null)
                {
                    mSkillBButtonUI.Destory();
                    mSkillBButtonUI = null;
                }

                for (int i = 0; i < mBattleWuJiangUI.Length; i++)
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

                if (mJiHuoUI != null)
                {
                    mJiHuoUI.Destory();
                    mJiHuoUI = null;
                }

                wjs = null;
            }

            public void Update(float deltaTime)
            {
                // Calls most widgets without null checks, so this must only run between Open and
                // Close.
                mNormalAttackUI.Update();
                mSkillAButtonUI.Update();
                mSkillBButtonUI.Update();
                for (int i = 0; i < mBattleWuJiangUI.Length; i++)
                {
                    if (mBattleWuJiangUI[i] != null)
                    {
                        mBattleWuJiangUI[i].Update();
                    }
                }
                mFeiContainerUI.Update();
                m321FightUI.Update(deltaTime);
                mJiHuoUI.Update(deltaTime);

                // Hides the bonus label once it has been visible for more than 0.5 s of unscaled
                // time, matching the 0.5 s tween in PlayAddTime.
                if (AddTime.gameObject.activeSelf)
                {
                    time1 += Time.unscaledDeltaTime;
                    if (time1 > 0.5f)
                    {
                        AddTime.gameObject.SetActive(false);
                        time1 = 0;
                    }
                }

            }
        }

        private class PersistenLogicMember
        {

        }
    }
}
