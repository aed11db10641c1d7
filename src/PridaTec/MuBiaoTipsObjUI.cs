/*
 * Shows queued tip messages one at a time on a 2D UI panel. A receiver created in Init listens for
 * tip events; each event opens the panel if needed and queues the text with its position hint.
 * While open, Update starts one coroutine whenever none is busy. The coroutine shows the tip item,
 * sets its label, replays a particle, waits 2.5 s, fades it over 1 s, then parks it off view and
 * clears the busy flag. Init must run before any tip event arrives, and Close stops the running
 * coroutine and drops the queue with the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace PridaTec
{
    public class MuBiaoTipsObjUI : BaseUI
    {
        /// <summary>
        /// Recreated on each Open and set to null on Close, so it holds only per-opening state such
        /// as the queue and the tip object.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;
        /// <summary>
        /// Created in Init and kept across Open and Close, so a tip event can reopen a closed
        /// panel.
        /// </summary>
        private EventReceiver mEventReceiver;
        private string mUIName = "MuBiaoTipsObj";

        private string mMuBiaoTipsItem = "MuBiaoTipsItem";
        /// <summary>
        /// Name of the child under the tip item whose UILabel receives the message text.
        /// </summary>
        private string mMuBiaoTipsItemLabel = "Value";
        
        private void RegistNonPersistenEvent()
        {

        }
        
        private void UnRegistNonPersistenEvent()
        {

        }

        private void RegistPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_MUBIAOTIPS_MSG);
        }

        private void UnRegistPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_MUBIAOTIPS_MSG);
        }

        public override void Init()
        {
            // The receiver must exist before RegistPersistenEvent calls into it.
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        public void Open()
        {
            // Returning early keeps the current queue and tip object when events arrive while
            // already open.
            if (mState == UIModulesState.open)
                return;
            //初始化逻辑
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            //初始化UI
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.InValid);
            mUI2DBase.Show("");
            mState = UIModulesState.open;

            mNonPersistenLogicMember.mMuBiaoTipsObj = GameObject.Instantiate(ResourceControl.ResourceManager.LoadPrefabCareLocal(mMuBiaoTipsItem));
            mNonPersistenLogicMember.mMuBiaoTipsObj.transform.parent = mUI2DBase.GameObject.transform;
            // Parks the item off view until a tip is shown; the coroutine returns it to this same
            // spot when a tip ends.
            mNonPersistenLogicMember.mMuBiaoTipsObj.transform.localPosition = new Vector3(1000, 1000, 1000);
            mNonPersistenLogicMember.mMuBiaoTipsObj.transform.localScale = new Vector3(1f, 1f, 1f);
            // Expects a child named "Particle" with at least one child of its own.
            mNonPersistenLogicMember.mParticle = mNonPersistenLogicMember.mMuBiaoTipsObj.transform.FindChild("Particle").GetChild(0);
            //登记定时器监听
            RegistUpdate();
            //登记非持久化事件监听
            RegistNonPersistenEvent();
            OpenPost();
        }

        public override void Close()
        {
            if(mState == UIModulesState.open)
            {
                UnRegistUpdate();

                UnRegistNonPersistenEvent();

                // Stops any running tip coroutine; queued messages are discarded with the member.
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
                ClosePost("");
            }
        }

        // 事件派发入口
        private bool OnEvent(Event evt)
        {
            EEventName evtName = evt.GetName();
            switch (evtName)
            {
                case EEventName.EN_MUBIAOTIPS_MSG:
                    {
                        // Open runs first so the logic member and its queue exist before the
                        // enqueue.
                        Open();
                        string value = Convert.ToString(evt.GetParam("Value"));
                        // Used when the event has no PosIndex; only "up" changes the tip's
                        // position later.
                        string posindex = "centre";
                        if (evt.HasParam("PosIndex"))
                        {
                            posindex = Convert.ToString(evt.GetParam("PosIndex"));
                        }
                        TipsMsg tipsMsg = new TipsMsg(value, posindex);
                        mNonPersistenLogicMember.mMuBiaoTipsMsg.Enqueue(tipsMsg);
                    }
                    break;
                default:
                    break;
            }
            return false;
        }

        public override void Update(float deltaTime)
        {
            // mWaitTipsMsgFinish is a busy flag, set before the coroutine starts, so only one tip
            // plays at a time. For example, if three events arrive in one frame, the first is
            // dequeued now and the next only after its coroutine clears the flag, about 3.5 s
            // later.
            if(mNonPersistenLogicMember.mWaitTipsMsgFinish == false && mNonPersistenLogicMember.mMuBiaoTipsMsg.Count > 0)
            {
                mNonPersistenLogicMember.mWaitTipsMsgFinish = true;
                mNonPersistenLogicMember.mMuBiaoTipsObjCoroutine = GameManager.GetSingleton().StartCoroutine(MuBiaoTips(mNonPersistenLogicMember.mMuBiaoTipsMsg.Dequeue()));
            }
        }

        private struct TipsMsg
        {
            public string mMsg;
            public string mPosIndex;

            public TipsMsg(string msg, string posIndex)
            {
                mMsg = msg;
                mPosIndex = posIndex;
            }
        }

        //逻辑代码与UI表现分离,提高代码可读性降低模块之间的耦合性
        private class NonPersistenLogicMember
        {
            public GameObject mMuBiaoTipsObj = null;
            public Coroutine mMuBiaoTipsObjCoroutine = null;
            /// <summary>
            /// True from the moment a tip coroutine starts until its final step resets it.
            /// </summary>
            public bool mWaitTipsMsgFinish = false;
            public Transform mParticle = null;
            public void Destory()
            {
                if (null != mMuBiaoTipsObjCoroutine)
                {
                    GameManager.GetSingleton().StopCoroutine(mMuBiaoTipsObjCoroutine);
                    mMuBiaoTipsObjCoroutine = null;
                }
            }
            public Queue<TipsMsg> mMuBiaoTipsMsg = new Queue<TipsMsg>();
        }

        private class PersistenLogicMember
        {
        }

        private IEnumerator MuBiaoTips(TipsMsg info)
        {
            if (mState == UIModulesState.open)
            {
                if (null != mNonPersistenLogicMember.mMuBiaoTipsObj)
                {
                    mNonPersistenLogicMember.mMuBiaoTipsObj.SetActive(true);
                }
                else
                {
                    // Rebuilds the tip item if it has been lost since Open.
                    mNonPersistenLogicMember.mMuBiaoTipsObj = GameObject.Instantiate(ResourceControl.ResourceManager.LoadPrefabCareLocal(mMuBiaoTipsItem));
                }
                CommonUtils.AddChild(mUI2DBase.GameObject, mNonPersistenLogicMember.mMuBiaoTipsObj);
                // Any other PosIndex, including the default "centre", sets no position here.
                if (info.mPosIndex == "up")
                {
                    mNonPersistenLogicMember.mMuBiaoTipsObj.transform.localPosition = new Vector3(0, 177.8f, 0);
                }
                UILabel label = CommonUtils.GetComponent<UILabel>(mNonPersistenLogicMember.mMuBiaoTipsObj, mMuBiaoTipsItemLabel);
                label.text = info.mMsg;
                label.pivot = UIWidget.Pivot.Left;
                // Clamps the label's left edge: an x of -350 becomes -200, while -150 is left as
                // it is.
                if (label.transform.localPosition.x < -200)
                {
                    label.transform.localPosition = new Vector3(-200, label.transform.localPosition.y, 0);
                }
                // Turning the particle off and then on again restarts it for each tip.
                mNonPersistenLogicMember.mParticle.gameObject.SetActive(false);
                mNonPersistenLogicMember.mParticle.gameObject.SetActive(true);
            }
            if (mState == UIModulesState.open)
            {
                yield return new WaitForSecondsRealtime(2.5f);
            }
            if (mState == UIModulesState.open)
            {
                // Removes the fade from the previous tip so that every tip gets a fresh tween.
                // DestroyImmediate ensures the old component is gone before AddComponent runs.
                TweenAlpha tweenAlpha = mNonPersistenLogicMember.mMuBiaoTipsObj.GetComponent<TweenAlpha>();
                if (null != tweenAlpha)
                    GameObject.DestroyImmediate(tweenAlpha);
                tweenAlpha = mNonPersistenLogicMember.mMuBiaoTipsObj.AddComponent<TweenAlpha>();
                tweenAlpha.from = 1;
                tweenAlpha.to = 0.01f;
                tweenAlpha.style = UITweener.Style.Once;
                tweenAlpha.duration = 1f;
                // The two keys shape the tween's 0 to 1 time curve; alpha runs from 1 to 0.01 over
                // the 1 s duration, and the 1 s wait after it matches that duration.
                Keyframe[] keys = new Keyframe[2];
                keys[0] = new Keyframe(0, 0, 0, 1);
                keys[1] = new Keyframe(1, 1, 1, 0);
                tweenAlpha.animationCurve = new AnimationCurve(keys);
                tweenAlpha.ResetToBeginning();
                tweenAlpha.PlayForward();
                yield return new WaitForSecondsRealtime(1f);
            }
            if (mState == UIModulesState.open)
            {
                if (null != mNonPersistenLogicMember.mMuBiaoTipsObj)
                {
                    // Alpha is restored to 1 so the next tip starts fully visible. Clearing the
                    // flag afterward lets Update dequeue the next message.
                    mNonPersistenLogicMember.mMuBiaoTipsObj.GetComponent<UIWidget>().alpha = 1;
                    mNonPersistenLogicMember.mMuBiaoTipsObj.transform.localPosition = new Vector3(1000, 1000, 1000);
                }
                mNonPersistenLogicMember.mWaitTipsMsgFinish = false;
            }
        }
    }
}
