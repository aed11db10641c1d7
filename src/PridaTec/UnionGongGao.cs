/*
 * Lets the player edit the union notice in a dialog. Open loads the current notice from the main
 * player's union details into a 50-character input and remembers it in the static
 * mNonPersistenLogicMember. QueDing sends a modify request only when the label text is non-empty
 * and differs from that remembered text, and XiuGaiJieGuo closes the dialog once the reply reports
 * success. The static member is shared by every instance and is null whenever the dialog is
 * closed.
 */
using NetProto;
using UnityEngine;

namespace PridaTec
{
    public class UnionGongGao : BaseUI
    {
        private string mUIName = "GongHuiGongGao";
        private string mKillEvent = "KillEvent";
        private string mQueDing = "Back/QueDing";
        private string mLeiRong = "Back/LeiRong/Label";
        private string mInPut = "Back/LeiRong";

        static public NonPersistenLogicMember mNonPersistenLogicMember = null;

        public class NonPersistenLogicMember
        {
            /// <summary>
            /// LeiRong is the input's label. morenleirong is the text a submission must differ
            /// from: either the saved notice or the placeholder built in Open.
            /// </summary>
            public UILabel LeiRong;
            public string morenleirong = "";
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
        public void Open()
        {

            if (mState == UIModulesState.open)
                return;

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
            mState = UIModulesState.open;

            RegistNonPersistenEvent();

            mUI2DBase.Show("");

            // The background KillEvent area and the QueDing button are both bound with a value of
            // 0. The background closes the dialog.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mKillEvent).gameObject, 0, new UIEventListener.VoidDelegate[]
            {
                back
            });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mQueDing).gameObject, 0, new UIEventListener.VoidDelegate[]
            {
                QueDing
            });
            // The limit of 50 here matches the literal "50" placed in the placeholder text below.
            mUI2DBase.GetComponent<UIInput>(mUI2DBase.GameObject.transform, mInPut ).characterLimit = 50;
            mNonPersistenLogicMember.LeiRong = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mLeiRong);
            mNonPersistenLogicMember.morenleirong = PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.Notice;
            // The input receives the saved notice as it is, even when it is empty, before the
            // placeholder replaces morenleirong.
            mUI2DBase.GetComponent<UIInput>(mUI2DBase.GameObject.transform, mInPut).value= mNonPersistenLogicMember.morenleirong;
            if (mNonPersistenLogicMember.morenleirong=="")
            {
                // With no saved notice, the reference text becomes string 100437, then "50", then
                // string 100438. The label shows this text, and because it equals morenleirong,
                // submitting without typing is refused.
                mNonPersistenLogicMember.morenleirong = StrTable.getStr(100437, "Code.txt") + "50" + StrTable.getStr(100438, "Code.txt");
            }
            mNonPersistenLogicMember.LeiRong.text = mNonPersistenLogicMember.morenleirong;
        }



        /// <summary>
        /// There are three outcomes. Empty label text and text equal to morenleirong both post
        /// short prompt 100439, and only changed, non-empty text is sent. After sending, the dialog
        /// stays open until the reply arrives.
        /// </summary>
        void QueDing(GameObject obj)
        {
            if (mNonPersistenLogicMember.LeiRong.text != "")
            {
                if (mNonPersistenLogicMember.LeiRong.text != mNonPersistenLogicMember.morenleirong)
                {
                    CCMsgModifyUnionNotice info = new CCMsgModifyUnionNotice();
                    info.NewNotice = mNonPersistenLogicMember.LeiRong.text;
                    NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgModifyUnionNotice, info, ENetSession.ENS_C2S);
                }
                else
                {
                    Event evENEROLL = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evENEROLL.AddParam("MSG", StrTable.getStr(100439, "Code.txt"));
                    EventManager.GetSingleton().PostEvent(evENEROLL);
                }

            }
            else
            {
                Event evENEROLL = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evENEROLL.AddParam("MSG", StrTable.getStr(100439, "Code.txt"));
                EventManager.GetSingleton().PostEvent(evENEROLL);
            }
        }
        /// <summary>
        /// Ignores replies while the dialog is not open. Only NOTICE_SUCC is handled: it posts
        /// prompt 100405 and closes. Any other error_type leaves the dialog open with no message.
        /// </summary>
        public void XiuGaiJieGuo(CCMsgModifyUnionNotice info1)
        {
            if (mState != UIModulesState.open)
                return;

            switch (info1.error_type)
            {
                case CCMsgModifyUnionNotice.ModifyUnionNoticeError.NOTICE_SUCC:
                    //成功
                    Event evENEROLL11 = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evENEROLL11.AddParam("MSG", StrTable.getStr(100405, "Code.txt"));
                    EventManager.GetSingleton().PostEvent(evENEROLL11);
                    Close();
                    break;
            }

        }

     
        void back(GameObject obj)
        {
            Close();
        }


    }
}
