/*
 * Plays a one-off animation that flies a copy of an existing UI node into place, then closes
 * itself and announces that it has finished. Init builds an EventReceiver that routes
 * EN_NEWFUNCTIONOPEN_OPEN to OnEvent, which reads the event's NodePath and optional Type and calls
 * Open. Open resolves the path under UIManager's 2D root, creates a Level_1000 2D UI, clones the
 * node into it and attaches tweens chosen by type. The finishing tween calls Finish, which runs
 * Close and then posts EN_NEWFUNCTIONOPEN_FINISH. mState keeps a second Open from starting while
 * one is already showing.
 */
using System;
using System.Linq;
using UnityEngine;
using PublicEnum;


namespace PridaTec
{
    public class NewFunctionOpenUI : BaseUI
    {
        #region 逻辑相关联

        /// <summary>
        /// Per-open state, created in Open and released in Close through Destory; it currently
        /// holds nothing to release.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public void Destory()
            {

            }

            public NonPersistenLogicMember() { }
        }

        /// <summary>
        /// State kept from Init to UnInit; it has no fields.
        /// </summary>
        private class PersistenLogicMember
        {
            public PersistenLogicMember() { }
        }

        private NonPersistenLogicMember mNonPersistenLogicMember = null;
        private PersistenLogicMember mPersistenLogicMember = null;
        /// <summary>
        /// Created in Init and set to null in UnInit, so RegistPersistenEvent and
        /// UnRegistPersistenEvent must run while it exists.
        /// </summary>
        private EventReceiver mEventReceiver;


        #endregion

        /// <summary>
        /// Name handed to Create2DUI to choose which 2D UI UIManager builds.
        /// </summary>
        private string mNameUI = "NewFunctionOpen";



        #region 事件注册

        /// <summary>
        /// This and UnRegistNonPersistenEvent are empty; Open and Close call them once per open.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
        }

        private void UnRegistNonPersistenEvent()
        {
        }

        private void RegistPersistenEvent()
        {
            // The only subscription, so other code starts this UI by posting this event with a
            // NodePath parameter.
            mEventReceiver.RegisterEvent(EEventName.EN_NEWFUNCTIONOPEN_OPEN);
        }

        private void UnRegistPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_NEWFUNCTIONOPEN_OPEN);
        }

        #endregion

        #region public 接口

        /// <summary>
        /// The receiver is built before RegistPersistenEvent because that method dereferences
        /// mEventReceiver.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        /// <summary>
        /// Reverses Init: unregisters before dropping the receiver. It does not close a UI that is
        /// still open.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// If the path finds nothing under UIRoot2D, nothing opens, so Finish never runs and no
        /// finish event is posted.
        /// </summary>
        public void Open(string nodePath, int type = 1)
        {
            GameObject sourceNode = CommonUtils.GetGameObject(Singleton<UIManager>.GetSingleton().UIRoot2D, nodePath);
            if (null != sourceNode)
            {
                Open(sourceNode, type);
            }
        }

        /// <summary>
        /// type = 1 按钮飞入功能排序
        /// type = 2 天梯的晶体交换
        /// type = 3 按钮从活动清单飞入功能排序
        /// </summary>
        public void Open(GameObject sourceNode, int type = 1)
        {
            // A request that arrives while already open is dropped, not queued.
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mNameUI, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            // The source is cloned so the tweens move the copy and leave the original where it is;
            // the copy is activated even if the source is hidden.
            GameObject goIcon = GameObject.Instantiate(sourceNode);
            goIcon.SetActive(true);
            UIWidget widget = goIcon.GetComponent<UIWidget>();
            // Clearing the anchor targets detaches the copy from the source's layout, so anchoring
            // does not hold it in place while it is tweened.
            if (null != widget)
            {
                widget.leftAnchor.target = null;
                widget.rightAnchor.target = null;
                widget.topAnchor.target = null;
                widget.bottomAnchor.target = null;
            }
            // Parenting under the new UI root places the copy in the Level_1000 layer; the
            // localPosition values below are relative to that root.
            goIcon.transform.parent = mUI2DBase.GameObject.transform;
            if (type == 1)
            {
                // Type 1 pops up at the root's centre: scale grows from 0 to the source's scale
                // over 0.5 s, overshooting to about 1.18 around the midpoint of the curve.
                goIcon.transform.localPosition = Vector3.zero;

                TweenScale scale = goIcon.AddComponent<TweenScale>();
                scale.from = new Vector3(0, 0, 0);
                scale.to = sourceNode.transform.localScale;
                scale.style = UITweener.Style.Once;
                scale.duration = 0.5f;
                scale.animationCurve = new AnimationCurve(
                    new Keyframe(0, 0, 2, 2),
                    new Keyframe(0.5098053f, 1.183372f, 0.8937716f, 0.8937716f),
                    new Keyframe(1, 1, 0, 0));
                TweenTransform transform = goIcon.AddComponent<TweenTransform>();
                transform.to = sourceNode.transform;
                transform.duration = 0.6f;
                // The move waits until the scale ends at 0.5 s, so Finish fires at about 0.5 + 0.6
                // = 1.1 s.
                transform.delay = 0.5f;
                transform.animationCurve = new AnimationCurve(
                    new Keyframe(0, 0, 0, 1),
                    new Keyframe(1, 1, 1, 0));
                transform.AddOnFinished(Finish);
            }
            else if (type == 2)
            {
                // Type 2 sits exactly over the source in world space and fades in over 1 s, with
                // no movement.
                goIcon.transform.position = sourceNode.transform.position;
                goIcon.transform.localScale = sourceNode.transform.localScale;
                TweenAlpha alpha = goIcon.AddComponent<TweenAlpha>();
                alpha.from = 0;
                alpha.to = 1;
                alpha.duration = 1f;
                alpha.animationCurve = new AnimationCurve(
                    new Keyframe(0, 0, 0, 1),
                    new Keyframe(1, 1, 1, 0));
                alpha.AddOnFinished(Finish);
            }
            else if (type == 3)
            {
                // Type 3 starts at x = -210 in the root's space, taking y from the source's own
                // local y.
                goIcon.transform.localPosition = new Vector3(-210, sourceNode.transform.localPosition.y, 0);
                TweenScale scale = goIcon.AddComponent<TweenScale>();
                scale.from = new Vector3(0, 0, 0);
                scale.to = sourceNode.transform.localScale;
                scale.style = UITweener.Style.Once;
                scale.duration = 0.7f;
                scale.animationCurve = new AnimationCurve(
                    new Keyframe(0, 0, 2, 2),
                    new Keyframe(0.5098053f, 1.183372f, 0.8937716f, 0.8937716f),
                    new Keyframe(1, 1, 0, 0));
                TweenTransform transform = goIcon.AddComponent<TweenTransform>();
                transform.to = sourceNode.transform;
                transform.duration = 0.6f;
                // The 0.6 s delay starts the move before the 0.7 s scale ends, so the two overlap
                // by 0.1 s, and Finish fires at about 1.2 s.
                transform.delay = 0.6f;
                transform.animationCurve = new AnimationCurve(
                    new Keyframe(0, 0, 0, 1),
                    new Keyframe(1, 1, 1, 0));
                transform.AddOnFinished(Finish);

                // One full turn about Y over the same 0.6 s window as the move. It is started
                // explicitly, and Finish is tied to the move, not to this rotation.
                TweenRotation r = goIcon.AddComponent<TweenRotation>();
                r.enabled = true;
                r.from = new Vector3(0, 0, 0);
                r.to = new Vector3(0, 360, 0);
                r.duration = 0.6f;
                r.delay = 0.6f;
                r.ResetToBeginning();
                r.PlayForward();
            }
            // A type other than 1, 2 or 3 attaches no tween, so Finish never runs and the UI stays
            // open until Close is called from elsewhere.
            mUI2DBase.Show("");
            mState = UIModulesState.open;

            RegistNonPersistenEvent();
            OpenPost();
        }

        public override void Close()
        {
            if (mState == UIModulesState.open)
            {

                // Teardown runs in the reverse order of Open and only while open, so a second
                // Close does nothing.
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;

                ClosePost("");
            }
        }
        #endregion



        #region 事件处理

        private bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();
            switch (eventName)
            {
                case EEventName.EN_NEWFUNCTIONOPEN_OPEN:
                    // Type defaults to 1 when the event carries none.
                    int t = 1;
                    if (evt.HasParam("Type"))
                    {
                        // Both the string "2" and a boxed int 2 convert to 2; a non-numeric string
                        // makes Convert.ToInt32 throw.
                        t = Convert.ToInt32(evt.GetParam("Type"));
                    }
                    Open(Convert.ToString(evt.GetParam("NodePath")),t);
                    break;
            }

            // This handler always returns false.
            return false;
        }

        public override void Update(float deltaTime)
        {

        }

        private void Finish()
        {
            // Close runs before the finish event is posted, so its listeners already see this UI
            // in the close state.
            Close();
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NEWFUNCTIONOPEN_FINISH);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }
        #endregion
    }
}
