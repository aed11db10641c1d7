/*
 * Runs a scripted "book" sequence that a movie can trigger, plus a singleton that starts and stops
 * interactive chats. Each BookUIMoudle is an Update-driven state machine: flash the screen, spawn
 * a dynamic book model and a UI page, typewrite the text across left and right labels, wait for
 * the skip button, play the model's "Dead" skill, flash again, delete the model and tear down. Its
 * progress is kept in mStateIndex, mStateValue and mStateTimeDelta, which are shared with the
 * typewriter callbacks and click handlers that also advance the state. MovieInteractChatManager
 * owns the modules, ticks them every frame and clears them on Reset. In the editor it drives its
 * own InteractChatSystem directly; otherwise it only sends play and end events.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PridaTec
{
    /// <summary>
    /// 动画中触发的交互式聊天模块
    /// </summary>
    public class BookUIMoudle
    {
        /// <summary>
        /// The text is split between the two pages later, in state 3. The GUID is the 32-character
        /// hex form of a new Guid and tags this module's dynamic model in the create, play-skill
        /// and delete events.
        /// </summary>
        public BookUIMoudle(string fullText, bool pauseTimeLine)
        {
            mFullText = fullText;
            mPauseTimeLine = pauseTimeLine;
            mGuid = System.Guid.NewGuid().ToString().Replace("-", "");
        }

        public void Flicker()
        {
            // Sends one full-screen texture event with fade-in, hold and fade-out timings. The
            // state machine calls it on entry to states 1 and 7, before waiting 0.75 s and 0.3 s
            // respectively.
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MOVIE_UI_FULLSCREEN_TEX);
            evt.AddParam("TextureName", "QuanBai");
            evt.AddParam("OpenGradualTime", 0.2f);
            evt.AddParam("CloseGradualTime", 0.3f);
            evt.AddParam("Time", 0.5f);
            Singleton<EventManager>.GetSingleton().SendEvent(evt);
        }

        public void CreateBook()
        {
            // The model is created with its "Come" skill. When that skill ends, OnEvent switches
            // it to a looping "Idle".
            Event evtCreateModel = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MOVIE_RTDYNAMICMODEL_CREATE);
            evtCreateModel.AddParam("GUID", mGuid);
            evtCreateModel.AddParam("ResourceName", "JQ_riji");
            evtCreateModel.AddParam("RTSize", 1024);
            evtCreateModel.AddParam("TextureWidth", 960);
            evtCreateModel.AddParam("TextureHeight", 960);
            evtCreateModel.AddParam("PosX", 8.46f);
            evtCreateModel.AddParam("PosY", -20.32f);
            evtCreateModel.AddParam("ComeSkill", "Come");
            Singleton<EventManager>.GetSingleton().SendEvent(evtCreateModel);
            
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI_Movie("Movie_Book");
            // Each label's typewriter reports completion through these delegates. The Reset flags
            // in BookLeftFinish and BookRightFinish make the first report from each label a no-op.
            mUI2DBase.GameObject.transform.FindChild("LeftLabel").GetComponent<TypewriterEffect>().onFinished.Add(new EventDelegate(BookLeftFinish));
            mUI2DBase.GameObject.transform.FindChild("RightLabel").GetComponent<TypewriterEffect>().onFinished.Add(new EventDelegate(BookRightFinish));
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild("AlphaTween/TiaoGuoJuQing").gameObject).onClick += CloseOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild("QuanPingDianJiJieShou").gameObject).onClick += QuanPingDianJiJieShouOnClick;
            mUI2DBase.Show("");
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_11", 
                UISoundManager.UISoundType._force, 0.5f);
        }

        public void Enter()
        {
            // The mInter guard makes repeated calls register the skill-end receiver only once.
            // Exist clears the flag again.
            if (!mInter)
            {
                mEventReceiver = new EventReceiver(OnEvent);
                Singleton<EventManager>.GetSingleton().RegisterEvent(mEventReceiver, EEventName.EN_MOVIE_SkillEND_CMD);
                mInter = true;
            }
        }

        public void Exist()
        {
            // Teardown only runs while entered, so calling it twice is harmless. It resumes the
            // timeline only when the module was built with pauseTimeLine, destroys the UI if it
            // exists, drops the event receiver and stops the continuous UIS_13 sound.
            if (mInter)
            {
                if (mPauseTimeLine)
                {
                    Event evtResumeTimeLine = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MOVIE_COMMON_RESUME_TIMELINE);
                    Singleton<EventManager>.GetSingleton().SendEvent(evtResumeTimeLine);
                }
                if (null != mUI2DBase)
                {
                    mUI2DBase.Hide();
                    Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                    mUI2DBase = null;
                }
                Singleton<EventManager>.GetSingleton().UnregisterEvent(mEventReceiver, EEventName.EN_MOVIE_SkillEND_CMD);
                mEventReceiver = null;
                Singleton<UISoundManager>.GetSingleton().StopUISound("UISounds/UIS_13", UISoundManager.UISoundType._continue);
                mInter = false;
            }
        }

        public void Update()
        {
            // States run from 1 to 9. mStateValue is false until a state's entry action has run,
            // and true while it waits to leave.
            if (mInter)
            {
                // This first chain runs the entry action of the current state. Nearly every branch
                // is gated on !mStateValue, so the action fires once per visit.
                if (1 == mStateIndex && !mStateValue)
                {
                    Flicker();
                    mStateValue = true;
                }
                else if (2 == mStateIndex && !mStateValue)
                {
                    CreateBook();
                    mStateValue = true;
                }
                else if (3 == mStateIndex && !mStateValue)
                {
                    // The full text is put into the left label so UILabel can lay it out.
                    // processedText then holds the part that fits on the left page.
                    mUI2DBase.GameObject.transform.FindChild("LeftLabel").gameObject.SetActive(true);

                    mUI2DBase.GameObject.transform.FindChild("LeftLabel").GetComponent<UILabel>().text = mFullText;
                    mLeftText = mUI2DBase.GameObject.transform.FindChild("LeftLabel").GetComponent<UILabel>().processedText;

                    // The right page gets whatever lies past the left page's length. For example,
                    // a 300-character text of which 180 fit on the left gives 120 characters on
                    // the right.
                    mRightText = mFullText.Substring(mLeftText.Length);

                    mUI2DBase.GameObject.transform.FindChild("LeftLabel").GetComponent<UILabel>().text = mLeftText;
                    // Restarting the typewriter here produces the left label's second onFinished.
                    // That is the one BookLeftFinish acts on.
                    mUI2DBase.GameObject.transform.FindChild("LeftLabel").GetComponent<TypewriterEffect>().ResetToBeginning();

                    for (int i = 0; i < 10000; i++)
                    {
                        Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_13", 
                            UISoundManager.UISoundType._continue, 0.0f);
                    }

                    mStateValue = true;
                }
                else if (4 == mStateIndex && !mStateValue)
                {
                    // Showing AlphaTween reveals the skip button. State 4 waits for CloseOnClick
                    // to advance it.
                    mUI2DBase.GameObject.transform.FindChild("AlphaTween").gameObject.SetActive(true);
                    mStateValue = true;
                }
                else if (5 == mStateIndex && !mStateValue)
                {
                    // Both pages are cleared before the model plays "Dead". The state then lingers
                    // for 1.0 s.
                    mUI2DBase.GameObject.transform.FindChild("LeftLabel").GetComponent<UILabel>().text = "";
                    mUI2DBase.GameObject.transform.FindChild("RightLabel").GetComponent<UILabel>().text = "";

                    Event evtPlaySkill = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MOVIE_RTDYNAMICMODEL_PLAYSKILL);
                    evtPlaySkill.AddParam("GUID", mGuid);
                    evtPlaySkill.AddParam("SkillName", "Dead");
                    Singleton<EventManager>.GetSingleton().SendEvent(evtPlaySkill);

                    Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_12",
                        UISoundManager.UISoundType._force, 0.0f);

                    mStateValue = true;
                }
                else if (6 == mStateIndex && !mStateValue)
                {
                    // State 6 has no entry action. The timing chain below moves it on to state 7
                    // in the same frame.
                    mStateValue = true;
                }
                else if (7 == mStateIndex && !mStateValue)
                {
                    Flicker();
                    mStateValue = true;
                }
                else if (8 == mStateIndex)
                {
                    // Unlike the other states, this branch has no !mStateValue check. It still
                    // runs only once, because the timing chain moves to state 9 in the same frame.
                    Event evtDestoryModel = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MOVIE_RTDYNAMICMODEL_DELETE);
                    evtDestoryModel.AddParam("GUID", mGuid);
                    Singleton<EventManager>.GetSingleton().SendEvent(evtDestoryModel);
                    mStateValue = true;
                }
                else if (9 == mStateIndex)
                {
                    // Exist clears mInter, so later Updates do nothing. The module stays in the
                    // manager's list until Reset clears it.
                    Exist();
                }

                // This second chain decides when to leave a state. The timers use unscaled time,
                // so the waits still elapse while the game's time scale is zero.
                if (1 == mStateIndex && mStateValue)
                {
                    mStateTimeDelta += Time.unscaledDeltaTime;
                    if (mStateTimeDelta > 0.75f)
                    {
                        mStateIndex++;
                        mStateTimeDelta = 0.0f;
                        mStateValue = false;
                    }
                }
                else if (2 == mStateIndex && mStateValue)
                {
                    mStateTimeDelta += Time.unscaledDeltaTime;
                    if (mStateTimeDelta > 1.5f)
                    {
                        mStateIndex++;
                        mStateTimeDelta = 0.0f;
                        mStateValue = false;
                    }
                }
                else if (3 == mStateIndex && mStateValue)
                {
                    // States 3 and 4 have no timer. State 3 is advanced by BookRightFinish, or by
                    // a full-screen click that forces it. State 4 is advanced by CloseOnClick.
                    ;
                }
                else if (4 == mStateIndex && mStateValue)
                {
                    
                }
                else if (5 == mStateIndex && mStateValue)
                {
                    mStateTimeDelta += Time.unscaledDeltaTime;
                    if (mStateTimeDelta > 1.0f)
                    {
                        mStateIndex++;
                        mStateTimeDelta = 0.0f;
                        mStateValue = false;
                    }
                }
                else if (6 == mStateIndex && mStateValue)
                {
                    // State 6 leaves in the frame it was entered.
                    mStateIndex++;
                    mStateTimeDelta = 0.0f;
                    mStateValue = false;
                }
                else if (7 == mStateIndex && mStateValue)
                {
                    mStateTimeDelta += Time.unscaledDeltaTime;
                    if (mStateTimeDelta > 0.3f)
                    {
                        mStateIndex++;
                        mStateTimeDelta = 0.0f;
                        mStateValue = false;
                    }
                }
                else if (8 == mStateIndex && mStateValue)
                {
                    // mStateTimeDelta is not reset here. This does no harm, because state 9 only
                    // calls Exist.
                    mStateIndex++;
                    mStateValue = false;
                }
            }
        }

        public void BookLeftFinish()
        {
            // The first completion report from the left label only sets leftBookReset. After that,
            // each report fills the right page with mRightText, starts its typewriter and marks
            // the left page as finished.
            if (leftBookReset)
            {
                mUI2DBase.GameObject.transform.FindChild("RightLabel").gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild("RightLabel").GetComponent<UILabel>().text = mRightText;
                mUI2DBase.GameObject.transform.FindChild("RightLabel").GetComponent<TypewriterEffect>().ResetToBeginning();

                leftBookFinish = true;
            }
            else
            {
                leftBookReset = true;
            }
        }

        public void BookRightFinish()
        {
            // The right label's first report is likewise ignored. A later one moves state 3 on to
            // 4 and stops the continuous typing sound.
            if (rightBookReset)
            {
                mStateIndex++;
                mStateTimeDelta = 0.0f;
                mStateValue = false;

                Singleton<UISoundManager>.GetSingleton().StopUISound("UISounds/UIS_13",
                        UISoundManager.UISoundType._continue);

                rightBookFinish = true;
            }
            else
            {
                rightBookReset = true;
            }
        }

        public void QuanPingDianJiJieShouOnClick(GameObject obj)
        {
            // A full-screen click finishes typing early. If the left typewriter still exists, it
            // is destroyed and the whole left text is shown. If the left page had not finished,
            // the right page is started and the method returns, so one click completes one page.
            if (mUI2DBase.GameObject.transform.FindChild("LeftLabel").gameObject.activeSelf)
            {
                TypewriterEffect typewriterEffect = mUI2DBase.GameObject.transform.FindChild("LeftLabel").gameObject.GetComponent<TypewriterEffect>();
                if (null != typewriterEffect)
                {
                    GameObject.DestroyImmediate(typewriterEffect);
                    mUI2DBase.GameObject.transform.FindChild("LeftLabel").GetComponent<UILabel>().text = mLeftText;

                    if (!leftBookFinish)
                    {
                        leftBookReset = true;
                        BookLeftFinish();
                        return;
                    }
                }
            }
            // This point is reached once the left typewriter is gone or the left page is already
            // done. The right page is then completed the same way, and BookRightFinish is forced
            // so the state advances.
            if (mUI2DBase.GameObject.transform.FindChild("RightLabel").gameObject.activeSelf)
            {
                TypewriterEffect typewriterEffect = mUI2DBase.GameObject.transform.FindChild("RightLabel").gameObject.GetComponent<TypewriterEffect>();
                if (null != typewriterEffect)
                {
                    GameObject.DestroyImmediate(typewriterEffect);
                    mUI2DBase.GameObject.transform.FindChild("RightLabel").GetComponent<UILabel>().text = mRightText;

                    if (!rightBookFinish)
                    {
                        rightBookReset = true;
                        BookRightFinish();
                    }
                }
            }
            
        }

        public void CloseOnClick(GameObject obj)
        {
            // Clicking the skip button advances the state whatever it currently is, then hides the
            // button's parent.
            mStateIndex++;
            mStateTimeDelta = 0.0f;
            mStateValue = false;

            obj.transform.parent.gameObject.SetActive(false);
        }

        private bool OnEvent(Event evt)
        {
            // Returning false tells the event manager that a module which has not entered, or has
            // exited, did not handle the event.
            if (!mInter)
            {
                return false;
            }
            EEventName type = evt.GetName();
            if (type == EEventName.EN_MOVIE_SkillEND_CMD)
            {
                string strID = System.Convert.ToString(evt.GetParam("SkillName"));
                FxDynamicModel fxDynamicModel = evt.GetParam("dynamicModel") as FxDynamicModel;

                // Only the end of the "Come" or "Born" skill on a model whose GameObject name
                // contains "JQ_riji" triggers the loop. The Idle skill is then sent to this
                // module's GUID.
                if ("Come" == strID || "Born" == strID)                //技能播放结束指令
                {
                    if (fxDynamicModel.GetGameObject().name.Contains("JQ_riji"))
                    {
                        Event evtLoopSkill = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MOVIE_RTDYNAMICMODEL_PLAYSKILL);
                        evtLoopSkill.AddParam("GUID", mGuid);
                        evtLoopSkill.AddParam("SkillName", "Idle");
                        Singleton<EventManager>.GetSingleton().SendEvent(evtLoopSkill);
                    }
                }
            }
            return true;
        }

        private UI2DBase mUI2DBase = null;

        private string mFullText = "";
        private string mLeftText = "";
        private string mRightText = "";
        private bool mPauseTimeLine = true;  

        private string mGuid = "";

        /// <summary>
        /// This is the current step of the Update state machine. It starts at 1, so the first
        /// Update after Enter flashes the screen.
        /// </summary>
        private int mStateIndex = 1;
        /// <summary>
        /// This is true once the current state's entry action has run. Every transition resets it
        /// to false.
        /// </summary>
        private bool mStateValue = false;
        /// <summary>
        /// This is the unscaled time spent waiting in the current state. It is compared against
        /// 0.75 s, 1.5 s, 1.0 s or 0.3 s depending on the state.
        /// </summary>
        private float mStateTimeDelta = 0.0f;

        /// <summary>
        /// The Reset flags make each label's first typewriter completion a no-op. The Finish flags
        /// record that a page completed, so a full-screen click does not force it a second time.
        /// </summary>
        private bool leftBookReset = false;
        private bool rightBookReset = false;
        private bool leftBookFinish = false;
        private bool rightBookFinish = false;

        /// <summary>
        /// This is true between Enter and Exist. Update, Exist and OnEvent all do nothing while it
        /// is false.
        /// </summary>
        private bool mInter = false;
        private EventReceiver mEventReceiver;
    }

    public class MovieInteractChatManager : Singleton<MovieInteractChatManager>
    {
        public MovieInteractChatManager()
        {
        }

        public void Reset()
        {
            // Every module is torn down before the list is emptied, even ones whose sequence has
            // already exited.
            for (int i = 0; i < mAllBookUIMoudles.Count; i++)
            {
                mAllBookUIMoudles[i].Exist();
            }
            mAllBookUIMoudles.Clear();
        }

        public void PrePlay()
        {

        }

        public void PostPlay()
        {
            // Outside the editor, the end of playback also ends any interactive chat and discards
            // all book modules. In the editor, the modules are kept.
            if (!MovieManager.mIsEditor)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_END_INTERACT_CHAT);
                Singleton<EventManager>.GetSingleton().SendEvent(evt);

                Reset();
            }
        }

        public void Update(float fDeltaTime)
        {
            // In the editor, the chat system is ticked here with the given delta. Book modules
            // ignore that delta and read unscaled time themselves.
            if (MovieManager.mIsEditor && null != mInteractChatSystem)
            {
                mInteractChatSystem.Update(fDeltaTime);
            }

            for (int i = 0; i < mAllBookUIMoudles.Count; i++)
            {
                mAllBookUIMoudles[i].Update();
            }
        }

        public void PlayInteractChat(int ID)
        {
            if (MovieManager.mIsEditor)
            {
                // The editor chat system is created and initialised lazily on first use, then
                // reused for later IDs.
                if (null == mInteractChatSystem)
                {
                    mInteractChatSystem = new InteractChatSystem();
                    mInteractChatSystem.Init();
                }
                mInteractChatSystem.PlayInteractChat(ID);
            }
            else
            {
                // Outside the editor, the chat ID is only passed on as an event parameter, under
                // InteractChatSystem's parameter key.
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_PLAY_INTERACT_CHAT);
                evt.AddParam(InteractChatSystem.playIDParam, ID);
                Singleton<EventManager>.GetSingleton().SendEvent(evt);
            }
        }

        public void StopInteractChat()
        {
            if (MovieManager.mIsEditor)
            {
                if (null != mInteractChatSystem)
                {
                    mInteractChatSystem.EndPlay();
                }
            }
            else
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_END_INTERACT_CHAT);
                Singleton<EventManager>.GetSingleton().SendEvent(evt);
            }
        }

        /// <summary>
        /// Several books can be active together. Each registers for skill-end events at once and
        /// begins its sequence on the manager's next Update.
        /// </summary>
        public void Book(string fullText, bool pauseTimeLine)
        {
            BookUIMoudle module = new BookUIMoudle(fullText, pauseTimeLine);
            mAllBookUIMoudles.Add(module);
            module.Enter();
        }

        /// 所有同时显示BooksUI
        private List<BookUIMoudle> mAllBookUIMoudles = new List<BookUIMoudle>();
        /// 交互式聊天系统
        private InteractChatSystem mInteractChatSystem;

    }
}
