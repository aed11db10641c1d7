/*
 * Shows short text prompts, each with up to three optional icons, in a stack of four reusable
 * rows. Messages arrive through PopShortPrompt or the EN_SHORTPROMPT_SHOW_MSG event and wait in
 * two queues that are kept in step. Update releases one message at most every 0.5 s into a free
 * row, pushes the visible rows up one slot, and plays the new row's position and fade tweens. When
 * a row's second alpha tween finishes, PromptOnAlphaFinish recycles the oldest row. The whole UI
 * is hidden after 5 s with no active rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    public class ShortPromptInDaTingSystem : Singleton<ShortPromptInDaTingSystem>
    {
        /// <summary>
        /// Parallel arrays, one entry per icon; Update reads every array at each index below
        /// mSpriteName.Length, so all of them must be at least that long. The size arrays hold one
        /// entry by default.
        /// </summary>
        public class IconInfo
        {
            public int[] SizeWidth = new int[] { 34 };
            public int[] SizeHight = new int[] { 36 };
            public string[] mAtlasName;
            public string[] mSpriteName;
            public float[] mPosX;
        }

        private EventReceiver mEventReceiver;


        private string mShortPromptName = "ShortPrompt";
        private string mMsgLable = "Label";
        private string mMsgIcon = "Icon{0}";
        private int mCount = 4;
        public UI2DBase mUI2DBase;
        //对象管理
        private List<GameObject> mAllMsgGameObject = new List<GameObject>();
        /// <summary>
        /// Each message is enqueued together with an icon entry (null for none), so both queues
        /// dequeue in step.
        /// </summary>
        private Queue<string> mAllMsg = new Queue<string>();
        private Queue<IconInfo> mAllIconInfo = new Queue<IconInfo>();
        private List<GameObject> mActiveMsgGameObject = new List<GameObject>();
        /// <summary>
        /// Starting above 0.5 lets the first queued message appear on the first Update.
        /// </summary>
        private float mExeTime = 1;
        private float mFreeTime = 0;

        public ShortPromptInDaTingSystem()
		{
		}

        #region ----初始化
        public void Init()
        {
            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
            mEventReceiver.RegisterEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            mEventReceiver.RegisterEvent(EEventName.EN_UNITY_SCENE_LOAD_BEGIN);

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mShortPromptName, UI2DBase.DepthLevel.Level_9000000, UI2DBase.IntractiveWhitSceneType.InValid);
            mUI2DBase.LogicUIName = GuideManager.ExcludeKeyName + mShortPromptName;//标记为引导隐藏UI对象

            mUI2DBase.GameObject.SetActive(false);
            for (int i = 1; i <= mCount;++i )
            {
                GameObject msg = mUI2DBase.GameObject.transform.FindChild(System.Convert.ToString(i)).gameObject;
                // Only the second TweenAlpha on each row triggers recycling, so the order of the
                // components matters.
                msg.GetComponents<TweenAlpha>()[1].onFinished.Add(new EventDelegate(PromptOnAlphaFinish));
                mAllMsgGameObject.Add(msg);
            }
            mUI2DBase.Show("");
        }

        public void UnInit()
        {
            mUI2DBase.Hide();
            mAllMsgGameObject.Clear();
            mActiveMsgGameObject.Clear();
            Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
            mUI2DBase = null;

            mEventReceiver.UnregisterEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            mEventReceiver.UnregisterEvent(EEventName.EN_UNITY_SCENE_LOAD_BEGIN);
            mEventReceiver = null;
        }
        #endregion

        #region ----update
        public void Update()
        {
            //显示时间控制
            if (mUI2DBase.GameObject.activeSelf)
            {
                if (mActiveMsgGameObject.Count == 0)
                {
                    mFreeTime += Time.unscaledDeltaTime;
                    // The UI is hidden only after more than 5 s pass with no visible rows.
                    if (mFreeTime > 5)
                    {
                        mUI2DBase.GameObject.SetActive(false);
                        mFreeTime = 0;
                    }
                }
            }
            
            

            if (mAllMsg.Count > 0)
            {
                mExeTime += Time.unscaledDeltaTime;
                if (mExeTime > 0.5f)
                {
                    if (!mUI2DBase.GameObject.activeSelf)
                    {
                        mUI2DBase.GameObject.SetActive(true);
                    }

                    GameObject msgObject = GetFreeMsg();
                    // If no row is free, mExeTime stays above 0.5, so the message is tried again
                    // on the next frame.
                    if (null == msgObject)
                    {
                        return;
                    }

                    string msg = mAllMsg.Dequeue();
                    IconInfo info = mAllIconInfo.Dequeue();
                    msgObject.transform.FindChild(mMsgLable).gameObject.GetComponent<UILabel>().text = msg;
                    // All three icon slots are hidden first, so icons from a row's earlier message
                    // do not remain.
                    for (int i = 0; i < 3; ++i )
                    {
                        msgObject.transform.FindChild(string.Format(mMsgIcon, i + 1)).gameObject.SetActive(false);
                    }
                    if (null != info)
                    {
                        for (int i = 0; i < info.mSpriteName.Length;++i )
                        {
                            UISprite sprite = msgObject.transform.FindChild(string.Format(mMsgIcon, i + 1)).GetComponent<UISprite>();
                            CommonUtils.SetIcon(sprite, info.mAtlasName[i], info.mSpriteName[i]);
                            sprite.height = info.SizeHight[i];
                            sprite.width = info.SizeWidth[i];
                            sprite.gameObject.transform.localPosition = new Vector3(info.mPosX[i], 0, 0);
                            sprite.gameObject.SetActive(true);
                        }
                    }
                    // With three rows already visible, the oldest is recycled before the new one
                    // is added, so at most three stay on screen.
                    if (mActiveMsgGameObject.Count == mCount - 1)
                    {
                        PromptOnAlphaFinish();
                    }
                    // Each visible row moves up one 43-unit slot above the 159 base; the oldest
                    // goes highest. With two rows, row 0 goes to 159+2*43 = 245 and row 1 to 202.
                    // A row still moving restarts from where it is, so it does not jump.
                    for (int i = 0; i < mActiveMsgGameObject.Count; ++i)
                    {
                        TweenPosition tween = mActiveMsgGameObject[i].GetComponent<TweenPosition>();
                        if (tween.enabled)
                        {
                            Vector3 from = tween.transform.localPosition;
                            tween.ResetToBeginning();
                            tween.from = from;
                            tween.to = new Vector3(0, 115 + 44 + (mActiveMsgGameObject.Count - i)*43, 0);
                            tween.PlayForward();
                        }
                        else
                        {
                            tween.ResetToBeginning();
                            // A row whose tween has finished is assumed to sit one slot lower, so
                            // it starts from there.
                            tween.from = new Vector3(0, 115 + 44 + (mActiveMsgGameObject.Count - i - 1) * 43, 0);
                            tween.to = new Vector3(0, 115 + 44 + (mActiveMsgGameObject.Count - i) * 43, 0);
                            tween.PlayForward();
                        }
                    }
                    mActiveMsgGameObject.Add(msgObject);
                    ActiveMsg(msgObject);

                    mExeTime = 0;
                }
            }
            else
            {
                // When the queue empties, the timer is raised to 0.5, so the next message after an
                // idle period shows on the following frame.
                if (mExeTime <= 0.5f)
                {
                    mExeTime = 0.5f;
                }
            }
        }

        /// <summary>
        /// Returns the first inactive row of the four, or null when all are in use.
        /// </summary>
        private GameObject GetFreeMsg()
        {
            for (int i = 0; i < mCount;++i )
            {
                if (!mAllMsgGameObject[i].activeSelf)
                {
                    return mAllMsgGameObject[i];
                }
            }
            return null;
        }

        private void ActiveMsg(GameObject msgObject)
        {
            msgObject.SetActive(true);
            msgObject.GetComponent<TweenPosition>().PlayForward();
            msgObject.GetComponents<TweenAlpha>()[0].PlayForward();
            msgObject.GetComponents<TweenAlpha>()[1].PlayForward();
        }

        /// <summary>
        /// Requires at least one active row, because it reads index 0. It resets the oldest row to
        /// y=116 with a 116-to-159 position tween and rewound fades, restores the 1 s fade-out
        /// delay, and deactivates it so GetFreeMsg can return it again. It posts
        /// EN_SHORTPROMPT_SHOW_FINISH once no rows remain.
        /// </summary>
        private void PromptOnAlphaFinish()
        {
            //retrive
            GameObject oldest = mActiveMsgGameObject[0];
            oldest.GetComponent<TweenPosition>().ResetToBeginning();
            oldest.transform.localPosition = new Vector3(0, 116, 0);
            oldest.GetComponent<TweenPosition>().from = new Vector3(0, 116, 0);
            oldest.GetComponent<TweenPosition>().to = new Vector3(0, 159, 0);
            oldest.GetComponents<TweenAlpha>()[0].ResetToBeginning();
            oldest.GetComponents<TweenAlpha>()[1].delay = 1;
            oldest.GetComponents<TweenAlpha>()[1].ResetToBeginning();
            oldest.SetActive(false);
            mActiveMsgGameObject.RemoveAt(0);
            if (0 == mActiveMsgGameObject.Count)
            {
                //发送显示完成的消息
                Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_FINISH));
            }
        }
        #endregion

        #region ----事件
        public void PopShortPrompt(string msg)
        {
            mAllMsg.Enqueue(msg);
            mAllIconInfo.Enqueue(null);
        }

        /// <summary>
        /// The "MSG" parameter is turned into text with Convert.ToString, and the optional
        /// "IconInfo" parameter must be an IconInfo or the cast throws.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            if (name == EEventName.EN_SHORTPROMPT_SHOW_MSG)
            {
                mAllMsg.Enqueue(System.Convert.ToString(evt.GetParam("MSG")));
                mAllIconInfo.Enqueue(evt.HasParam("IconInfo") ? (IconInfo)evt.GetParam("IconInfo") : null);
            }
            return false;
        }
        #endregion
    }
}
