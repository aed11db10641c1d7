/*
 * Plays the opening interaction chat over its own panel. Open hides all NGUI particles, shows the
 * ShowFirstWuJiang UI at depth Level_10000, listens for EN_INTERACT_CHAT_FINISH_Immediate, and
 * then starts chat 1. When that event arrives, OnEvent closes the panel and resumes the particles,
 * undoing Open's HideAll. The receiver comes from Init, so Init must run before Open.
 */
using UnityEngine;
using ProtoBuf ;
using NetProto;

namespace PridaTec
{
    public class ShowFirstWuJiangUI : BaseUI
    {
        private class NonPersistenLogicMember
        {
            public void Destory()
            {

            }
        }

        private class PersistenLogicMember
        {
        }

        private NonPersistenLogicMember mNonPersistenLogicMember = null;
        private PersistenLogicMember mPersistenLogicMember = null;
		private EventReceiver mEventReceiver = null;

        void RegistNonPersistenEvent()
		{
            mEventReceiver.RegisterEvent(EEventName.EN_INTERACT_CHAT_FINISH_Immediate);
		}

		void UnRegistNonPersistenEvent()
		{
            mEventReceiver.UnregisterEvent(EEventName.EN_INTERACT_CHAT_FINISH_Immediate);
		}

		void RegistPersistenEvent()
		{
            
		}

		void UnRegistPersistenEvent()
		{

		}

		public override void Init()
		{
			mPersistenLogicMember = new PersistenLogicMember ();
			mEventReceiver = new EventReceiver (OnEvent);

			RegistPersistenEvent ();

			mState = UIModulesState.init;
		}

		public override void UnInit()
		{
			UnRegistPersistenEvent ();

			mEventReceiver = null;

			mState = UIModulesState.unInit;
		}

		public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            // Particles are hidden before the UI is created. They are resumed only in OnEvent
            // after the chat finishes, not by Close itself.
            NGUIParticle.HideAll();

			mNonPersistenLogicMember = new NonPersistenLogicMember ();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI("ShowFirstWuJiang", UI2DBase.DepthLevel.Level_10000, UI2DBase.IntractiveWhitSceneType.Default);

            mUI2DBase.Show();

            mState = UIModulesState.open;

			// Registering before PlayInteractChat means the receiver is already listening when the
			// chat starts.
			RegistNonPersistenEvent ();

            OpenPost();

            // Chat 1 starts last, after the panel is shown and the state is open.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<InteractChatSystem>().PlayInteractChat(1);   //开场白
		}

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

        private bool OnEvent(Event evt)
        {
                EEventName name = evt.GetName();
                switch (name)
                {
                    case EEventName.EN_INTERACT_CHAT_FINISH_Immediate:
                        {
                            // Close unregisters this receiver before the particles resume. Because
                            // registration exists only while the panel is open, finish events
                            // after this are not handled here.
                            Close();
                            NGUIParticle.ResumeAll();
                            break;
                        }
                }

			return false;
        }


        public override void Update(float deltaTime)
        {

        }

        
    }
}
