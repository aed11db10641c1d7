/*
 * Minimal BaseUI module with the full lifecycle in place and empty hooks: Init creates persistent
 * state and an event receiver once, Open builds and shows a 2D UI with fresh per-open state, and
 * Close undoes Open's steps roughly in reverse before calling ClosePost.
 */
using UnityEngine;

namespace PridaTec
{
    public class TemplateNULL : BaseUI
    {
        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;
        private EventReceiver mEventReceiver;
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

        /// <summary>
        /// Called once by the manager's InitUI; per-open state stays null until Open.
        /// </summary>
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

        /// <summary>
        /// Returns early when already open, so a repeat call does not create a second 2D UI;
        /// mUI2DBase is set before OpenPost, which reads its logical name.
        /// </summary>
        public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI("", UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");

            mState = UIModulesState.open;

            RegistNonPersistenEvent();
            OpenPost();
        }
        /// <summary>
        /// Acts only when open, so the manager's scene-change pass can call it on a closed module;
        /// ClosePost gets no name because mUI2DBase is already null.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
                ClosePost();
            }
        }

        bool OnEvent(Event evt)
        {
            return false;
        }

        public override void Update(float deltaTime)
        {
        }


        private class NonPersistenLogicMember
        {
            public void Destory()
            {
            }
        };


        private class PersistenLogicMember
        {
        };


    }
}
