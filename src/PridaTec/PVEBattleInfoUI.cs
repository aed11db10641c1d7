/*
 * Shows the PVE in-level info panel: win conditions, a kill count, remaining waves for an area, an
 * area countdown, and a bar tracking how far one monster has moved along its route. Open builds
 * the 2D UI and registers the region and monster events. Refresh, run while open, fills the parts
 * that come from the current PlayState's Region. OnEvent then updates counters as events arrive.
 * Per-open state lives in a NonPersistenLogicMember that Open creates and Close destroys, so the
 * counters restart on each open. Event, button and countdown callbacks check that the state is
 * open, because they can arrive after Close.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    ///  关卡玩法介绍(PVE)
    /// </summary>
    public class PVEBattleInfoUI : BaseUI
    {
        /// <summary>
        /// Per-open state. A -1 in an ID, total or distance field means that display is inactive,
        /// and OnEvent tests for that value before it touches the matching widget.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public Coroutine mPlayMethodCoroutine;
            public bool mWinFailBackOpen;

            /// <summary>
            /// -1 means this region has no kill target. Refresh copies the region total in, and
            /// only after that do destroy events raise the count.
            /// </summary>
            public int mKillMonsterCountProgressTotalCount = -1;
            public int mKillMonsterCountProgressCurCount;

            /// <summary>
            /// ID of the area whose fixed-wave counter is shown, or -1 when there is none. Only the
            /// first FixedWave area entered is tracked, until its exit resets this to -1.
            /// </summary>
            public int mAreaFiexdWaveAreaID = -1;
            public int mAreaFixedWaveRestCount;
            public int mAreaFixedWaveTotalCount;

            /// <summary>
            /// ID of the area whose wave countdown is shown, or -1 when there is none. It is set on
            /// area entry and cleared on that area's exit.
            /// </summary>
            public int mAreaCountDownAreaID = -1;
            public float mAreaCountDownTime;
            public int mAreaCountDownCurCount;
            public int mAreaCountDownTotalCount;
            public CountDownManager.CountDownWithLabel mAreaCountDownLabel;

            /// <summary>
            /// Stays -1 until the tracked monster's route is measured when it is created. After
            /// that it is the denominator for the rest-distance progress.
            /// </summary>
            public float mMonsterDisProgressMonsterDis = -1.0f;
            /// <summary>
            /// Smallest remaining-distance ratio seen so far, starting at 1. The bar shows 1 minus
            /// this value.
            /// </summary>
            public float mMonsterDisProgressMonsterRadio = 1.0f;
            // 销毁
            public void Destory()
            {
                // Stops the coroutine through GameManager, the object it would have been started
                // on, and deletes the countdown label from CountDownManager. Both fields are
                // nulled, so a second call does nothing.
                if(null != mPlayMethodCoroutine)
                {
                    GameManager.GetSingleton().StopCoroutine(mPlayMethodCoroutine);
                    mPlayMethodCoroutine = null;
                }
                if(null != mAreaCountDownLabel)
                {
                    CountDownManager.GetSingleton().Delete(mAreaCountDownLabel);
                    mAreaCountDownLabel = null;
                }
                
            }
        }

        private class PersistenLogicMember
        {
            
        }

        /// <summary>
        /// Name passed to Create2DUI. The strings below are child paths looked up under the created
        /// UI's root.
        /// </summary>
        private string mUIName = "PVEBattleInfo";
        private string mPlayMethod = "PlayMethod";          // 玩法介绍
        private string mPlayMethodValue = "PlayMethod/Label";

        private string mWinFailBtn = "LeftUp/WinFail";  // 胜负条件 按钮
        private string mWinFailBack = "LeftUp/WinFail/Back";// 胜负条件 背景
        private string mWinFailValue = "LeftUp/WinFail/Back/Value";// 胜负条件 值

        private string mKillMonsterCount = "LeftUp/KillMonsterCount";         // 杀怪统计
        private string mKillMonsterCountValue = "LeftUp/KillMonsterCount/Value";

        private string mAreaFixedWave = "LeftUp/AreaFixedWave";         // 进入区域的剩余波次
        private string mAreaFixedWaveValue = "LeftUp/AreaFixedWave/Value";

        private string mAreaCountDown = "ButtomCenter/AreaCountDown"; // 区域倒计时
        private string mAreaCountDownTime = "ButtomCenter/AreaCountDown/CountDown";
        
        private string mMonsterDisProgressMonster = "LeftUp/MonsterDisProgress";
        private string mMonsterDisProgressMonsterRadio = "LeftUp/MonsterDisProgress/Icon/Label";

        private string mWanFaPrompt = "LeftUp/WanFaPrompt";      // 玩法介绍
        private string mWanFaPromptLabel = "LeftUp/WanFaPrompt/Value";
        
        /// <summary>
        /// Null while closed. Open creates it fresh and Close releases it.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;

        /// <summary>
        /// Created in Init with OnEvent as its handler. Open and Close add and remove the region
        /// events on it.
        /// </summary>
        private EventReceiver mEventReceiver;

        // 注册非持久性消息
        private void RegistNonPersistenEvent()
        {
            // These seven events must match UnRegistNonPersistenEvent, so that Close leaves no
            // registration behind.
            mEventReceiver.RegisterEvent(EEventName.EN_REGIONMONSTER_CREATE);
            mEventReceiver.RegisterEvent(EEventName.EN_REGIONMONSTER_DESTORY);
            mEventReceiver.RegisterEvent(EEventName.EN_REGIONAREA_ENTER);
            mEventReceiver.RegisterEvent(EEventName.EN_REGIONAREA_EXIT);
            mEventReceiver.RegisterEvent(EEventName.EN_REGIONWAVE_ENTER);
            mEventReceiver.RegisterEvent(EEventName.EN_REGIONWAVE_EXIT);
            mEventReceiver.RegisterEvent(EEventName.EN_MONSTER_NAVI_RESTDIS);
        }

        // 反注册非持久性消息
        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_REGIONMONSTER_CREATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_REGIONMONSTER_DESTORY);
            mEventReceiver.UnregisterEvent(EEventName.EN_REGIONAREA_ENTER);
            mEventReceiver.UnregisterEvent(EEventName.EN_REGIONAREA_EXIT);
            mEventReceiver.UnregisterEvent(EEventName.EN_REGIONWAVE_ENTER);
            mEventReceiver.UnregisterEvent(EEventName.EN_REGIONWAVE_EXIT);
            mEventReceiver.UnregisterEvent(EEventName.EN_MONSTER_NAVI_RESTDIS);
        }

        // 注册持久性消息
        private void RegistPersistenEvent()
        {

        }

        // 反注册持久性消息
        private void UnRegistPersistenEvent()
        {

        }

        // 初始化
        public override void Init()
        {
            // Init only sets up the receiver. The UI itself is not built until Open.
            mPersistenLogicMember = new PersistenLogicMember();

            mEventReceiver = new EventReceiver(OnEvent);

            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        // 反初始化
        public override void UnInit()
        {
            UnRegistPersistenEvent();

            // Open after UnInit needs Init to run again first, because RegistNonPersistenEvent
            // uses this receiver.
            mEventReceiver = null;
            
            mState = UIModulesState.unInit;
        }

        // 打开
        public void Open()
        {
            // Stops a second Open from creating a duplicate 2D UI and resetting the counters
            // mid-level.
            if (mState == UIModulesState.open)
            {
                return;
            }
            // Fresh state, so every sentinel is back to -1 and every count is back to zero.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            // 创建2DUI
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.InValid);

            // 绑定按钮
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase, mWinFailBtn), 1, null, new UIEventListener.BoolDelegate[] { WinFailOnPress });

            mUI2DBase.Show();

            mState = UIModulesState.open;

            // Events are registered last, after mUI2DBase exists, because OnEvent writes to its
            // widgets.
            RegistNonPersistenEvent();
            
        }

        // 关闭
        public override void Close()
        {
            // Events are removed first, then the per-open state, then the UI. The state change at
            // the end makes late callbacks return early.
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();

                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }

        // 事件
        private bool OnEvent(Event evt)
        {
            // Returns false while closed. Otherwise it returns true, whether or not the event
            // matched a case below.
            if (UIModulesState.open != mState)
            {
                return false;
            }

            EEventName name = evt.GetName();
            switch(name)
            {
                case EEventName.EN_REGIONMONSTER_CREATE:    // 怪物创建
                    {
                        Monster mon = evt.GetParam("Monster") as Monster;
                        // Only the first matching creation is measured. Once the distance is set,
                        // later creations skip this block.
                        if(mNonPersistenLogicMember.mMonsterDisProgressMonsterDis == -1.0f)
                        {
                            Region region = (GameStateManager.GetSingleton().CurrentState as PlayState).Region;
                            // Region holds the global ID of the monster to track and the start and
                            // end of its route. -1 means there is no tracked monster.
                            if (-1 != region.mMonsterDisProgressMonsterGlobalID &&
                                region.mMonsterDisProgressMonsterGlobalID == mon.mGKGlobalID )
                            {
                                NavMeshPath path = new NavMeshPath();
                                // If the path is partial or invalid, the distance stays -1 and the
                                // bar never appears.
                                NavMesh.CalculatePath( region.mMonsterDisProgressStarPos, region.mMonsterDisProgressEndPos, NavMesh.AllAreas, path);
                                if (path.status == NavMeshPathStatus.PathComplete)
                                {
                                    mNonPersistenLogicMember.mMonsterDisProgressMonsterDis = 0.0f;
                                    // Adds the squared length of each segment between consecutive
                                    // corners. For example, corners (0,0,0), (3,0,4) and (3,0,10)
                                    // give 25 + 36 = 61. A path with a single corner gives 0.
                                    for( int i = 0;i < path.corners.Length - 1;i++ )
                                    {
                                        mNonPersistenLogicMember.mMonsterDisProgressMonsterDis += ( path.corners[i + 1] - path.corners[i]).sqrMagnitude;
                                    }
                                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mMonsterDisProgressMonster).gameObject.SetActive(true);
                                    // Flag set on the monster once its route is measured. The bar
                                    // is fed by the EN_MONSTER_NAVI_RESTDIS case below.
                                    mon.mSendNavigationToPosDis = true;
                                }
                            }
                        }
                    }
                    break;
                case EEventName.EN_REGIONMONSTER_DESTORY:    // 怪物销毁
                    {
                        Monster mon = evt.GetParam("Monster") as Monster;

                        // Counts every monster destroyed while a target exists, and stops at the
                        // total, so the label never goes past, for example, 10/10.
                        if (-1 != mNonPersistenLogicMember.mKillMonsterCountProgressTotalCount)
                        {
                            if (mNonPersistenLogicMember.mKillMonsterCountProgressCurCount < mNonPersistenLogicMember.mKillMonsterCountProgressTotalCount )
                            {
                                // The pre-increment makes the label show the new count: a count of
                                // 3 becomes 4 and the label reads 4/10.
                                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mKillMonsterCountValue).text = string.Format("{0}/{1}",++mNonPersistenLogicMember.mKillMonsterCountProgressCurCount, mNonPersistenLogicMember.mKillMonsterCountProgressTotalCount);
                            }
                        }
                        // Hides the bar when the tracked monster is destroyed. The distance stays
                        // set, so a later creation with the same ID is not measured again.
                        if (-1.0f != mNonPersistenLogicMember.mMonsterDisProgressMonsterDis)
                        {
                            Region region = (GameStateManager.GetSingleton().CurrentState as PlayState).Region;
                            if (mon.mGKGlobalID == region.mMonsterDisProgressMonsterGlobalID)
                            {
                                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mMonsterDisProgressMonster).gameObject.SetActive(false);
                            }
                        }
                    }
                    break;
                case EEventName.EN_REGIONAREA_ENTER:         // 区域
                    {
                        string progressType = evt.GetParam("ProgressType") as string;
                        // ProgressType chooses which display the area drives. Any other value is
                        // ignored.
                        if( progressType.Equals("FixedWave") )
                        {
                            // Only one fixed-wave area is tracked at a time. Entering another area
                            // while one is active changes nothing.
                            if (-1 == mNonPersistenLogicMember.mAreaFiexdWaveAreaID)
                            {
                                mNonPersistenLogicMember.mAreaFiexdWaveAreaID = Convert.ToInt32(evt.GetParam("AreaID"));
                                // FixedWave gives the number of waves. The label starts at
                                // total/total and counts down on each wave exit, for example 3/3,
                                // 2/3, 1/3.
                                mNonPersistenLogicMember.mAreaFixedWaveTotalCount = Convert.ToInt32(evt.GetParam("FixedWave"));
                                mNonPersistenLogicMember.mAreaFixedWaveRestCount = mNonPersistenLogicMember.mAreaFixedWaveTotalCount;

                                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mAreaFixedWaveValue).text = string.Format("{0}/{1}",mNonPersistenLogicMember.mAreaFixedWaveRestCount ,mNonPersistenLogicMember.mAreaFixedWaveTotalCount);
                                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mAreaFixedWave).gameObject.SetActive(true);
                            }
                        }
                        else if( progressType.Equals("CountDownTime") )
                        {
                            // Countdown areas only record their ID and total here, and the total
                            // is also read from the FixedWave parameter. The widget appears on the
                            // first wave entry.
                            if (-1 == mNonPersistenLogicMember.mAreaCountDownAreaID)
                            {
                                mNonPersistenLogicMember.mAreaCountDownAreaID = Convert.ToInt32(evt.GetParam("AreaID"));
                                mNonPersistenLogicMember.mAreaCountDownCurCount = 0;
                                mNonPersistenLogicMember.mAreaCountDownTotalCount = Convert.ToInt32(evt.GetParam("FixedWave"));
                            }
                        }
                    }
                    
                    break;
                case EEventName.EN_REGIONAREA_EXIT:         // 区域
                    {
                        int areaID = Convert.ToInt32(evt.GetParam("AreaID"));
                        // Exit matches by area ID. The fixed-wave check comes first, so if one ID
                        // held both displays, only the fixed-wave one would reset.
                        if (areaID == mNonPersistenLogicMember.mAreaFiexdWaveAreaID)
                        {
                            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mAreaFixedWave).gameObject.SetActive(false);
                            mNonPersistenLogicMember.mAreaFiexdWaveAreaID = -1;
                        }
                        else if (areaID == mNonPersistenLogicMember.mAreaCountDownAreaID)
                        {
                            // The label object stays in mAreaCountDownLabel here. It is deleted on
                            // the next wave entry, when it finishes, or in Close.
                            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mAreaCountDown).gameObject.SetActive(false);
                            mNonPersistenLogicMember.mAreaCountDownAreaID = -1;
                        }
                    }
                    break;

                case EEventName.EN_REGIONWAVE_ENTER:        // 波次
                    {
                        int AreaID = Convert.ToInt32(evt.GetParam("AreaID"));
                        // Only waves of the tracked countdown area restart the timer.
                        if (mNonPersistenLogicMember.mAreaCountDownAreaID == AreaID)
                        {
                            int delayTime = Convert.ToInt32( evt.GetParam("DelayTime"));
                            // The wave number counts up from 1. The heading text is built from a
                            // string-table format string with the current and total counts.
                            mNonPersistenLogicMember.mAreaCountDownCurCount++;
                            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mAreaCountDown).text = string.Format(StrTable.getStr(100914), mNonPersistenLogicMember.mAreaCountDownCurCount, mNonPersistenLogicMember.mAreaCountDownTotalCount);
                            // The previous countdown is deleted before a new one is created, so
                            // only one label runs. DelayTime is the countdown length and
                            // AreaCountDownFinish is its finish callback.
                            if (null != mNonPersistenLogicMember.mAreaCountDownLabel)
                            {
                                CountDownManager.GetSingleton().Delete(mNonPersistenLogicMember.mAreaCountDownLabel);
                            }
                            mNonPersistenLogicMember.mAreaCountDownLabel = CountDownManager.GetSingleton().CreateCountDownLabel( delayTime, mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mAreaCountDownTime), null, AreaCountDownFinish);
                            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mAreaCountDown).gameObject.SetActive(true);
                        }
                    }
                    break;
                case EEventName.EN_REGIONWAVE_EXIT:        // 波次
                    {
                        int areaID = Convert.ToInt32(evt.GetParam("AreaID"));
                        // Each wave exit in the tracked fixed-wave area lowers the remaining count
                        // by one.
                        if (areaID == mNonPersistenLogicMember.mAreaFiexdWaveAreaID)
                        {
                            mNonPersistenLogicMember.mAreaFixedWaveRestCount--;
                            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mAreaFixedWaveValue).text = string.Format("{0}/{1}", mNonPersistenLogicMember.mAreaFixedWaveRestCount, mNonPersistenLogicMember.mAreaFixedWaveTotalCount);
                        }   
                    }
                    break;

                case EEventName.EN_MONSTER_NAVI_RESTDIS:
                    {
                        // RestDis is the monster's remaining route distance, carried by the event.
                        float dis = Convert.ToSingle(evt.GetParam("RestDis"));
                        if (-1.0f != mNonPersistenLogicMember.mMonsterDisProgressMonsterDis)
                        {
                            // Ratio of the remaining distance to the measured route. For example,
                            // rest 30 over 120 gives 0.25, which is shown as 75%.
                            float progress = dis / mNonPersistenLogicMember.mMonsterDisProgressMonsterDis;
                            progress = Mathf.Clamp(progress, 0.0f, 1.0f );
                            // Values under 1% snap to 0, so the bar can reach a full 100%.
                            if( progress < 0.01f )
                            {
                                progress = 0.0f;
                            }
                            // Keeps the minimum ratio so the bar never moves back. For example,
                            // after 0.25, a later 0.4 still shows 75%.
                            if (progress < mNonPersistenLogicMember.mMonsterDisProgressMonsterRadio)
                            {
                                mNonPersistenLogicMember.mMonsterDisProgressMonsterRadio = progress;
                            }
                            mUI2DBase.GetComponent<UISlider>(mUI2DBase.GameObject.transform, mMonsterDisProgressMonster).value = 1 - mNonPersistenLogicMember.mMonsterDisProgressMonsterRadio;
                            // The int cast truncates: a ratio of 0.257 gives 0.743 × 100 = 74.3,
                            // which shows as 74%.
                            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mMonsterDisProgressMonsterRadio).text = string.Format("{0}%", (int)((1 - mNonPersistenLogicMember.mMonsterDisProgressMonsterRadio) * 100.0f));
                        }
                    }
                    break;
            }
            return true;
        }

        // 更新
        public override void Update(float deltaTime)
        {

        }

        // 刷新
        public void Refresh()
        {
            // Does nothing unless open. It reads the current state as a PlayState, so it expects
            // to run during play.
            if (mState != UIModulesState.open)
            {
                return;
            }
            Region region = (GameStateManager.GetSingleton().CurrentState as PlayState).Region;

            if ( -1 != region.mPlayMethodID)
            {
                // The play-method text is not placed in this UI. It is posted as an
                // EN_MUBIAOTIPS_MSG event with position "up".
                WanFaDescribe wanFaDescribe = GuanKaTypePropertyMgr.GetSingleton().GetWanFaDescribe(region.mPlayMethodID);
                if (null != wanFaDescribe )
                {
                    Event mtEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_MUBIAOTIPS_MSG);
                    mtEvent.AddParam("Value", wanFaDescribe.mDes);
                    mtEvent.AddParam("PosIndex", "up");
                    EventManager.GetSingleton().PostEvent(mtEvent);
                }
            }

            // When UseYaoGan is false, the win/fail button moves to a fixed local position.
            if( !Region.UseYaoGan )
            {
                CommonUtils.GetGameObject(mUI2DBase, mWinFailBtn).transform.localPosition = new Vector3(-13, -283, 0);
            }

            StringBuilder builder = new StringBuilder();
            int index = 0;
            // Lists only win entries that have both a property record and a describe record.
            // Numbering uses the entry's index in mFinishTypeInfos, so skipped entries leave gaps,
            // for example 1, 3.
            for( int i = 0;i < region.mFinishTypeInfos.Count;i++ )
            {
                FinishTypeInfo info = region.mFinishTypeInfos[i];
                if(info.mWin)
                {
                    FinishTypeProperty finishTypeProperty = GuanKaTypePropertyMgr.GetSingleton().GetFinishTypeProperty(info.mID);
                    if (null != finishTypeProperty)
                    {
                        FinishTypeDescribe finishTypeDescribe = GuanKaTypePropertyMgr.GetSingleton().GetFinishTypeDescribe(info.mDescribeID);
                        if (null != finishTypeDescribe)
                        {
                            // Each line is wrapped in an NGUI colour tag, and [-] ends the colour.
                            builder.AppendLine(string.Format("{0}{1}、{2}[-]", info.mWin ? "[00ff00]" : "[ff0000]", i + 1, finishTypeDescribe.mDes ));
                            index++;
                        }
                    }
                }
            }
            
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mWinFailValue).text = builder.ToString();
            // The background is 93 units high for the first line and grows 27 per extra line:
            // three lines give 93 + 54 = 147. With no lines it keeps its prefab size.
            if (index > 0 )
            {
                UISprite wineFailBack = CommonUtils.GetComponent<UISprite>(mUI2DBase, mWinFailBack);
                wineFailBack.height = 93 + 27 * (index - 1);

                if (!Region.UseYaoGan)
                {
                    // In this layout the background's y position follows its height.
                    wineFailBack.gameObject.transform.localPosition = new Vector3(26, 93 + 27 * (index - 1), 0);
                }
            }
            
            // The total goes into per-open state so destroy events can count against it. Destroy
            // events that arrive before this point are not counted.
            if( -1 != region.mKillMonsterCountProgressTotalCount )
            {
                mNonPersistenLogicMember.mKillMonsterCountProgressTotalCount = region.mKillMonsterCountProgressTotalCount;
                CommonUtils.GetGameObject(mUI2DBase, mKillMonsterCount).SetActive(true);
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mKillMonsterCountValue).text = string.Format("{0}/{1}", mNonPersistenLogicMember.mKillMonsterCountProgressCurCount, mNonPersistenLogicMember.mKillMonsterCountProgressTotalCount );
            }

            // The prompt is shown only when its record exists. Otherwise the widget keeps its
            // prefab visibility.
            if( -1 != region.mWanFaPromptID )
            {
                WanFaPrompt wanFaPrompt = GuanKaTypePropertyMgr.GetSingleton().GetWanFaPrompt( region.mWanFaPromptID );
                if( null != wanFaPrompt )
                {
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mWanFaPromptLabel).text = wanFaPrompt.mDes;
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFaPrompt).gameObject.SetActive(true);
                }
            }

            // For region ID 1000 the win/fail button is hidden entirely.
            if( region.ID == 1000)
            {
                CommonUtils.GetGameObject(mUI2DBase, mWinFailBtn).SetActive(false);
            }
        }

        // 玩法介绍动画
        private IEnumerator PlayMethodAnimation()
        {
            // 淡入
            if ( UIModulesState.open == mState )
            {
                // Each phase re-checks the open state because Close can happen during a yield. The
                // panel fades in over 1 s, is held until 2 s, then fades out over 1 s and is
                // hidden. Real-time waits keep the timing independent of Time.timeScale.
                GameObject playMethod = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPlayMethod).gameObject;
                TweenAlpha tweenFrom = playMethod.AddComponent<TweenAlpha>();
                tweenFrom.from = 0;
                tweenFrom.to = 1;
                tweenFrom.style = UITweener.Style.Once;
                tweenFrom.duration = 1;
                Keyframe[] keyframesFrom = new Keyframe[2];
                keyframesFrom[0] = new Keyframe( 0, 0, 0, 1 );
                keyframesFrom[1] = new Keyframe(1, 1, 1, 0);
                tweenFrom.animationCurve = new AnimationCurve(keyframesFrom);
                playMethod.SetActive(true );
                yield return new WaitForSecondsRealtime(2);
            }
            
            // 淡出
            if ( UIModulesState.open == mState )
            {
                GameObject playMethod = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPlayMethod).gameObject;
                // The fade-in tween is removed first, so only the new TweenAlpha drives the alpha.
                GameObject.DestroyImmediate(playMethod.GetComponent<TweenAlpha>() );
                TweenAlpha tweenTo = playMethod.AddComponent<TweenAlpha>();
                tweenTo.from = 1;
                tweenTo.to = 0;
                tweenTo.style = UITweener.Style.Once;
                tweenTo.duration = 1;
                Keyframe[] keyframesTo = new Keyframe[2];
                keyframesTo[0] = new Keyframe(0, 0, 0, 1);
                keyframesTo[1] = new Keyframe(1, 1, 1, 0);
                tweenTo.animationCurve = new AnimationCurve(keyframesTo);
                
                yield return new WaitForSecondsRealtime(1);
                playMethod.SetActive( false );
            }

            if ( UIModulesState.open == mState )
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPlayMethod).gameObject.SetActive( false );
            }
        }

        // 胜利失败按钮按下
        private void WinFailOnPress( GameObject obj, bool state )
        {
            // The background shows while the button is held and hides when it is released, because
            // state carries the press flag.
            if (mState != UIModulesState.open )
            {
                return;
            }
            CommonUtils.GetGameObject(mUI2DBase, mWinFailBack).SetActive(state);
        }

        // 区域倒计时结束
        private void AreaCountDownFinish()
        {
            // Runs when the area countdown ends. It hides the widget and drops the label, but the
            // area ID and counts stay, so the next wave entry of that area shows the countdown
            // again.
            if( UIModulesState.open != mState )
            {
                return;
            }

            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mAreaCountDown).gameObject.SetActive(false);
            if (null != mNonPersistenLogicMember.mAreaCountDownLabel)
            {
                CountDownManager.GetSingleton().Delete(mNonPersistenLogicMember.mAreaCountDownLabel);
            }
            mNonPersistenLogicMember.mAreaCountDownLabel = null;
        }
    }
}
