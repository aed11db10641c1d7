/*
 * Shows the arena matchmaking screen and closes it automatically once the wait runs past the
 * current stage's limit. Open creates the per-opening state, a MatchingUI on the "FindRoot" child
 * and a loading tip, then registers for per-frame updates. Update forwards each frame to
 * MatchingUI and accumulates elapsed time. A scene-exit event plays a sound while the screen is
 * open.
 */
using UnityEngine;
using NetProto;

namespace PridaTec
{
    public class ArenaFindPlayerUI : BaseUI
    {

        private class NonPersistenLogicMember
        {
            public MatchingUI mMatchUI;
            public float mTimeLost;
            public int mCurStageMatchTime;

            /// <summary>
            /// Reads the maximum matching time of the player's current arena stage once, when the
            /// screen opens.
            /// </summary>
            public NonPersistenLogicMember()
            {
                mTimeLost = 0f;
                mCurStageMatchTime = Singleton<ArenaStagePropertyMgr>.GetSingleton().GetArenaStageById(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurStage).mMaxMatchingTime;
            }

            public void Destroy()
            {
                mMatchUI.Destory();
                mMatchUI = null;
                mTimeLost = 0;
                mCurStageMatchTime = 0;
            }
        }

        private string mUIName = "ArenaFindPlayerUI";
        private string mLostTime = "FindRoot";
        private EventReceiver mEventReceiver;
        private NonPersistenLogicMember mNonPersistenLogicMember;

        //初始化
        public override void Init()
        {
            mState = UIModulesState.init;
            mEventReceiver = new EventReceiver(OnEvent);
        }

        //反初始化
        public override void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        public bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            if (name == EEventName.EN_UNITY_EXIT_CURSCENE)
            {
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_063", UISoundManager.UISoundType._force);
            }
            return true;
        }

        public void Open(int calcuTime, eActType actType)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_10000, UI2DBase.IntractiveWhitSceneType.Default);
            // MatchingUI receives the countdown value and activity type from the caller and is
            // updated by this module every frame.
            mNonPersistenLogicMember.mMatchUI = new MatchingUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLostTime).gameObject, calcuTime, actType);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, "Tips/Text").text = CommonUtils.GetALoadingTips();
            RegistUpdate();
            mUI2DBase.Show("");
            mState = UIModulesState.open;
            mEventReceiver.RegisterEvent(EEventName.EN_UNITY_EXIT_CURSCENE);
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_014", UISoundManager.UISoundType._force);
        }

        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mNonPersistenLogicMember = null;
                mUI2DBase = null;
                UnRegistUpdate();
                mEventReceiver.UnregisterEvent(EEventName.EN_UNITY_EXIT_CURSCENE);
                mState = UIModulesState.close;
            }
        }

        //帧更新
        public override void Update(float deltaTime)
        {
            // This relies on Open having created mNonPersistenLogicMember, since Update is
            // registered only there and unregistered in Close.
            mNonPersistenLogicMember.mMatchUI.Update(deltaTime);
            mNonPersistenLogicMember.mTimeLost += deltaTime;
            // The screen closes 10 seconds after the stage limit; for example, a 30 s limit closes
            // it once the elapsed time reaches 40 s.
            if (mNonPersistenLogicMember.mTimeLost >= mNonPersistenLogicMember.mCurStageMatchTime + 10)
            {
                Close();
            }
        }
    }
}
