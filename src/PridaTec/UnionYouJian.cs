/*
 * Lets the player write a union mail and send it. Open caps the input at YouJianWenZiLimit
 * characters and fills the label with a placeholder built from that limit. QueDing sends the label
 * text as content, with a title from the string table, through NET_CSMsgUnionMail. If the text is
 * empty or still the placeholder, it shows a prompt instead. The panel stays open after sending;
 * only the Close button and the KillEvent backdrop close it.
 */
using UnityEngine;
using NetProto;

namespace PridaTec
{
    public class UnionYouJian:BaseUI
    {
        /// <summary>
        /// Holds the label that is read on send; created in Open and released in Close.
        /// </summary>
        public class NonPersistenLogicMember
        {
            public UILabel LeiRong;
            public void Destory()
            {

            }
        }
        ///非持久逻辑成员
        public static UnionYouJian.NonPersistenLogicMember mNonPersistenLogicMember = null;
        private EventReceiver mEventReceiver = null;

        private string mUIName = "GongHuiYouJian";
        private string mKillEvent = "KillEvent";
        private string mFaSong = "Back/FaSong";
        private string mLeiRong = "Back/LeiRong/Label";
        private string mInPut = "Back/LeiRong";
        private string mClose = "Back/Close";

        private void RegistNonPersistenEvent()
        {
        }
        private void UnRegistNonPersistenEvent()
        {
        }
        //功能操作
        public override void Init()
        {
            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));

            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            UnRegistUpdate();

            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Returns at once unless open; releases the member object and destroys the UI.
        /// </summary>
        public override void Close()
        {
            if (mState != UIModulesState.open)
                return;

            UnRegistUpdate();

            UnRegistNonPersistenEvent();

            mNonPersistenLogicMember.Destory();
            mNonPersistenLogicMember = null;

            mUI2DBase.Hide();
            UIManager.GetSingleton().Destory2DUI(mUI2DBase);
            mUI2DBase = null;

            mState = UIModulesState.close;
        }

        /// <summary>
        /// 事件管理
        /// </summary>
        /// <param name="evt"></param>
        /// <returns></returns>
        private bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();
            switch (eventName)
            {
                default:
                    break;
            }

            return false;
        }

        public override void Update(float deltaTime)
        {
        }

        public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);

            mState = UIModulesState.open;

            RegistNonPersistenEvent();

            mUI2DBase.Show("");

            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mClose).gameObject, 0, new UIEventListener.VoidDelegate[] { back });
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKillEvent).gameObject, 0, new UIEventListener.VoidDelegate[] { back });

            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mFaSong).gameObject, 0, new UIEventListener.VoidDelegate[] { QueDing });

            // Caps the input length with the same limit that the placeholder text shows.
            mUI2DBase.GetComponent<UIInput>(mUI2DBase.GameObject.transform, mInPut).characterLimit=Singleton<Union>.GetSingleton().YouJianWenZiLimit;

            mNonPersistenLogicMember.LeiRong = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mLeiRong);
            // Placeholder text. QueDing rebuilds the same string to tell that nothing was typed,
            // so both places must use the same format and limit.
            mNonPersistenLogicMember.LeiRong.text = string.Format(StrTable.getStr(100410), Singleton<Union>.GetSingleton().YouJianWenZiLimit);
        }

        /// <summary>
        /// Sends only when the text is neither empty nor the placeholder. The title comes from the
        /// string table, not from the player.
        /// </summary>
        private void QueDing(GameObject obj)
        {
            if (mNonPersistenLogicMember.LeiRong.text != "" && mNonPersistenLogicMember.LeiRong.text != string.Format(StrTable.getStr(100410), Singleton<Union>.GetSingleton().YouJianWenZiLimit))
            {
                NetProto.MsgPersonalMailInfo info = new NetProto.MsgPersonalMailInfo();
                info.content = mNonPersistenLogicMember.LeiRong.text;
                info.title = StrTable.getStr(100411);
                // No reply is handled here, and the label keeps its text after sending.
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgUnionMail, info, ENetSession.ENS_C2S);
            }
            else {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100412));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
        }

        private void back(GameObject obj)
        {
            Close();
        }
    }
}
