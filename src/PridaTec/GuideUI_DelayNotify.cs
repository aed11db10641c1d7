/*
 * Shows the GuideUI_DelayNotify 2D UI at depth Level_9000000 and then closes it on its own after a
 * few Update calls. Init creates the event receiver, Open builds the UI and a fresh countdown and
 * registers for updates, and each Update lowers the countdown until Close tears everything down
 * again.
 */
using UnityEngine;
using ProtoBuf;

namespace PridaTec
{
    public class GuideUI_DelayNotify : BaseUI
    {
        #region 成员变量

        //UI动态下发的资源名称
        private string mUIName = "GuideUI_DelayNotify";

        //非持续性逻辑数据
        private NonPersistenLogicMember mNonPersistenLogicMember = null;

        //持续性逻辑数据
        private PersistenLogicMember mPersistenLogicMember = null;

        //事件接收器，作为Manager接收游戏事件
        private EventReceiver mEventReceiver = null;

        #endregion

        #region 成员类型

        /// <summary>
        /// Per-open state that Open creates and Close drops, so the countdown starts again at its
        /// initial value every time the UI is opened.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public void Destory()
            {
            }

            /// <summary>
            /// From a start of 3, Update leaves 2, 1, 0 and then -1, so Close runs on the fourth
            /// Update after Open.
            /// </summary>
            public int mDelayFrameCount = 3;
        }

        private class PersistenLogicMember
        {
        }
        #endregion

        #region 接口实现

        private void RegistNonPersistenEvent()
        {
        }

        private void UnRegistNonPersistenEvent()
        {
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
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        public void Open()
        {
            // A second Open would create another 2D UI and register for updates again, so a
            // repeated call returns at once.
            if (mState == UIModulesState.open)
                return;

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_9000000, UI2DBase.IntractiveWhitSceneType.InValid);
            mUI2DBase.Show("");
            mState = UIModulesState.open;

            RegistUpdate();
            RegistNonPersistenEvent();
        }

        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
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

        private bool OnEvent(Event evt)
        {
            return false;
        }

        //update方法可注册到UIManager
        public override void Update(float deltaTime)
        {
            // This reads the per-open member, so Update must only run while the UI is open; Close
            // unregisters updates before it sets that member to null.
            mNonPersistenLogicMember.mDelayFrameCount--;
            if (mNonPersistenLogicMember.mDelayFrameCount < 0)
            {
                Close();
            }
        }

        #endregion

    }
}
