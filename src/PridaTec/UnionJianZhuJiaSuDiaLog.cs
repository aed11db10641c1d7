/*
 * Confirms paying to speed up a union building. Open records the building type in the static
 * mNonPersistenLogicMember, binds four controls and shows the cost and time values held by the
 * Union singleton. QueDing checks the player's currency against that cost, then sends the speed-up
 * request with the recorded type and closes. Every control other than the confirm button only
 * closes the dialog, and Close clears the static member, so the type lives only while the dialog
 * is open.
 */
using System;
using NetProto;
using UnityEngine;

namespace PridaTec
{
    public class UnionJianZhuJiaSuDiaLog : BaseUI
    {
        private string mUIName = "GongHuiJianZhuJiaSuDialog";
        public static string UnionIcon = "";
        static public NonPersistenLogicMember mNonPersistenLogicMember = null;
        private string mKillEvent = "KillEvent";
        private string mClose = "Close";
        private string mQueRen = "Back/QueRen";
        private string mQuXiao = "Back/QuXiao";
        private string mUse = "Back/ZuanShi/Count";
        private string mTime = "Back/Time";
        public class NonPersistenLogicMember
        {
            /// <summary>
            /// Holds the building type given to Open. QueDing copies it into the request.
            /// </summary>
            public NetProto.EUnionBuildingType index;
            public void Destory()
            {

            }
        };
        private void RegistNonPersistenEvent()
        {

        }
        private void UnRegistNonPersistenEvent()
        {
        }


        private EventReceiver mEventReceiver;

        /////////////////////////////////////////基类方法///////////////////////

        public override void Init()
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mState = UIModulesState.init;
        }
        public override void UnInit()
        {
            UnRegistUpdate();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }
        public override void Close()
        {
            // Returns unless the dialog is open, so back, which is bound to three controls, cannot
            // run the teardown twice.
            if (mState != UIModulesState.open)
                return;
            UnRegistUpdate();
            UnRegistNonPersistenEvent();
            mNonPersistenLogicMember.Destory();
            mNonPersistenLogicMember = null;
            mUI2DBase.Hide();
            Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
            mUI2DBase = null;
            mState = UIModulesState.close;
        }
        //////////////////////////////////////////////////////////////////////////
        //事件处理
        //////////////////////////////////////////////////////////////////////////
        private bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();
            return false;
        }

        public override void Update(float deltaTime)
        {
        }

        //打开场景
        public void Open(NetProto.EUnionBuildingType type)
        {
            if (mState == UIModulesState.open)
                return;

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
            mState = UIModulesState.open;

            RegistNonPersistenEvent();

            mUI2DBase.Show("");
            // The type is stored before the buttons are bound, so QueDing can read it on any
            // click.
            mNonPersistenLogicMember.index = type;


            // Close is bound with 4, while KillEvent, QuXiao and QueRen use 0. All of them except
            // QueRen route to back, which only calls Close.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mClose).gameObject, 4, new UIEventListener.VoidDelegate[]
            {
                back
            });

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mKillEvent).gameObject, 0, new UIEventListener.VoidDelegate[]
            {
                back
            });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mQuXiao).gameObject, 0, new UIEventListener.VoidDelegate[]
            {
                back
            });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mQueRen).gameObject, 0, new UIEventListener.VoidDelegate[]
            {
                QueDing
            });

            // Both labels show the raw values from Union through ToString, with no formatting of
            // the time.
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mUse).text = Union.GetSingleton().JSJZxiaohao.ToString();
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mTime).text = Union.GetSingleton().JSJZjieshengTime.ToString();

        }

   

        void QueDing(GameObject obj)
        {

            // Uses >=, so a balance exactly equal to the cost passes. With JSJZxiaohao at 50, a
            // total of 50 sends the request, and a total of 49 shows prompt 100436.
            if (PlayState.mainPlayer.Attribute.GetAllRMB() >= Union.GetSingleton().JSJZxiaohao)
            {
                MsgUnionBuildingSpeedUp info = new MsgUnionBuildingSpeedUp();
                info.building_index = mNonPersistenLogicMember.index;
                NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CSMsgUnionBuildingSpeedUp, info, ENetSession.ENS_C2S);
                // The dialog closes right after sending, without waiting for any reply.
                Close();
            }
            else
            {
                Event evENEROLL = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evENEROLL.AddParam("MSG", StrTable.getStr(100436, "Code.txt"));
                EventManager.GetSingleton().PostEvent(evENEROLL);
            }

        }


        void back(GameObject obj)
        {
            Close();
        }


    }
}
