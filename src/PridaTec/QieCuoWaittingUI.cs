/*
 * Shows a countdown panel while waiting on a QieCuo with another player, titled with that player's
 * name. Open sets the remaining seconds and registers for per-frame updates. Update counts down
 * and closes the panel once time runs out. Either leave button sends a cancel to the server and
 * closes the panel.
 */
using UnityEngine;
using NetProto;

namespace PridaTec
{
    class QieCuoWaittingUI : BaseUI
    {
        /// <summary>
        /// Holds the countdown seconds and the label that shows them; it exists only between Open
        /// and Close.
        /// </summary>
        class NonPersistenLogicMember
        {
            public float mNowTime;
            public UILabel mRemindTimeLabel;
            public void Destory()
            {

            }
        }
        class PersistenLogicMember
        {

        }
        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;
        private EventReceiver mEventReceiver;
        void RegistNonPersistenEvent()
        {

        }
        void UnRegistNonPersistenEvent()
        {

        }
        void RegistPersistenEvent()
        {

        }
        void UnRegistPersistenEvent()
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

        /// <summary>
        /// Ignored when the panel is already open; a null msg logs an error and nothing opens. time
        /// is in seconds and is shown as minutes and seconds, e.g. 90 gives "01 : 30".
        /// </summary>
        public void Open(MsgFriendInfo msg, int time)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            if (msg == null)
            {
                Debug.LogError("对方玩家数据为空");
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mQieCuoUIName, UI2DBase.DepthLevel.Level_1920, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");

            mNonPersistenLogicMember.mNowTime = System.Convert.ToSingle(time);

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLeaveBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickOut }); ;
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mClose).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickOut }); ;

            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBiaoTi).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100959), msg.name);
            mNonPersistenLogicMember.mRemindTimeLabel = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRemindTime).GetComponent<UILabel>();
            // The float is cast to int before dividing, so the fraction is dropped: 89.7 seconds
            // shows "01 : 29".
            mNonPersistenLogicMember.mRemindTimeLabel.text = string.Format("{0:D2} : {1:D2}", (int)mNonPersistenLogicMember.mNowTime / 60, (int)mNonPersistenLogicMember.mNowTime % 60);


            mState = UIModulesState.open;
            // Update reads mNonPersistenLogicMember, so it is registered only after that holder
            // and its label exist. Close unregisters it before nulling them.
            RegistUpdate();
            RegistNonPersistenEvent();

            OpenPost();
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
        /// <summary>
        /// The check comes before the subtraction, so the panel closes on the first frame after the
        /// time has gone below zero, not on the frame where it crosses zero.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (mNonPersistenLogicMember.mNowTime < 0)
            {
                Close();
                return;
            }
            mNonPersistenLogicMember.mNowTime -= deltaTime;
            mNonPersistenLogicMember.mRemindTimeLabel.text = string.Format("{0:D2} : {1:D2}", (int)mNonPersistenLogicMember.mNowTime / 60, (int)mNonPersistenLogicMember.mNowTime % 60);
        }

        void OnClickOut(GameObject go)
        {
            // The cancel message has no body, and the panel closes locally right after sending,
            // without waiting for a reply.
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgQieCuoCancel, null, ENetSession.ENS_C2S);
            Close();
        }

        private string mQieCuoUIName = "QieCuoWaitting";
        private string mClose = "Close";
        private string mBiaoTi = "DiBan/CanFight/Label";
        private string mLeaveBtn = "DiBan/CanFight/LeaveBtn";
        private string mRemindTime = "DiBan/CanFight/RemindTime";
    }
}
