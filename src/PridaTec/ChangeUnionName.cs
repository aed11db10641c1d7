/*
 * Lets the player rename their union. Open shows the rename cost, keeps the name label and input,
 * and registers for UNION_CHANGENAME. QueDing checks the entered text, the currency and the
 * dirty-word filter, then sends a CCMsgModifyUnionIconAndName with only union_name set. OnEvent
 * handles the UNION_CHANGENAME result: on success it stores the name locally and closes; otherwise
 * it shows a prompt and leaves the panel open for another try.
 */
using System;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    public class ChangeUnionName : BaseUI
    {
        /// <summary>
        /// Per-open references to the name label and input, created in Open and released in Close.
        /// </summary>
        public class NonPersistenLogicMember
        {
            public UILabel UnionName;
            public UIInput Input;

            public void Destory()
            {

            }
        }
        ///非持久逻辑成员
        public static ChangeUnionName.NonPersistenLogicMember mNonPersistenLogicMember = null;
        /// <summary>
        /// Created in Init, so Init must run before Open registers UNION_CHANGENAME on it.
        /// </summary>
        private EventReceiver mEventReceiver = null;

        private string mUIName = "GongHuiXiuGaiMingCheng";
        private string mKillEvent = "KillEvent";
        private string mClose = "Back/Close";
        private string mHuaFei = "Back/HuaFei";
        private string mQueRen = "Back/QueRen";
        /// <summary>
        /// Label whose text QueDing submits and OnEvent stores as the new name.
        /// </summary>
        private string mName = "Back/MingCheng/Value";
        private string mInput = "Back/MingCheng";

        /// <summary>
        /// Paired with UnRegistNonPersistenEvent in Close, which runs before the member object is
        /// set to null.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.UNION_CHANGENAME);
        }
        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.UNION_CHANGENAME);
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
        /// Returns at once unless open. The event is unregistered before mNonPersistenLogicMember
        /// is set to null, because OnEvent reads UnionName from it.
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
                case EEventName.UNION_CHANGENAME:

                    // Expects a MsgCommonRet under info; ret 1 counts as success, and any other
                    // value counts as failure.
                    NetProto.MsgCommonRet info = evt.GetParam("info") as NetProto.MsgCommonRet;
                    if (info.ret == 1)
                    {
                        Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        evt1.AddParam("MSG", StrTable.getStr(100405));
                        Singleton<EventManager>.GetSingleton().PostEvent(evt1);

                        // Stores the label's text as it is when the result is handled, read before
                        // Close sets the member object to null.
                        PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.Name = mNonPersistenLogicMember.UnionName.text;

                        Close();
                    }
                    else {
                        // On failure the panel stays open, so the player can edit the name and try
                        // again.
                        Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        evt1.AddParam("MSG", StrTable.getStr(100406));
                        Singleton<EventManager>.GetSingleton().PostEvent(evt1);
                    }
                    break;
                default:
                    break;
            }

            return false;
        }

        public override void Update(float deltaTime)
        {
        }

        /// <summary>
        /// Returns at once if already open; otherwise builds the UI, binds the buttons and keeps
        /// the label and input.
        /// </summary>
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

            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mClose).gameObject, 4, new UIEventListener.VoidDelegate[] { back });
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKillEvent).gameObject, 0, new UIEventListener.VoidDelegate[] { back });

            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mQueRen).gameObject, 0, new UIEventListener.VoidDelegate[] { QueDing });

            // Shows the rename cost; QueDing checks the currency against the same changenameRMB.
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mHuaFei).text=Singleton<Union>.GetSingleton().changenameRMB.ToString();

            mNonPersistenLogicMember.UnionName = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mName);

            mNonPersistenLogicMember.Input =mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mInput).GetComponent<UIInput>();
        }

        /// <summary>
        /// Sends a rename request. The text must be non-empty and differ from the placeholder
        /// string from the table, the total currency must cover changenameRMB, and the name must
        /// pass ContainsDirtyWord. Unlike the icon panel, the local name is not changed here; that
        /// waits for OnEvent, and the panel stays open until then.
        /// </summary>
        private void QueDing(GameObject obj)
        {
            if (mNonPersistenLogicMember.UnionName.text != "" && mNonPersistenLogicMember.UnionName.text != StrTable.getStr(100407))
            {
                if (PlayState.mainPlayer.Attribute.GetAllRMB() >= Singleton<Union>.GetSingleton().changenameRMB)
                {
                    CCMsgModifyUnionIconAndName info = new CCMsgModifyUnionIconAndName();
                    info.union_name = mNonPersistenLogicMember.UnionName.text;
                    // Checked only after the currency test, so a player short of currency sees the
                    // pay dialog before any name check.
                    if (CommonUtils.ContainsDirtyWord(info.union_name) == true)
                    {
                        Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        evt1.AddParam("MSG", StrTable.getStr(100408));
                        Singleton<EventManager>.GetSingleton().PostEvent(evt1);
                        return;
                    }
                    // Uses the same message id as the icon change, with only union_name set.
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgModifyUnionIcon, info, ENetSession.ENS_C2S);
                }
                else
                {
                    // Not enough currency: the second callback posts EN_OPEN_VIP_UI with
                    // VIPUIType.PAY and closes this panel.
                    Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026), string.Format(StrTable.getStr(100403), Singleton<Union>.GetSingleton().changenameRMB),"",
                          StrTable.getStr(100096), StrTable.getStr(100099), (self) =>
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, (self) =>
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);

                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                            evt.AddParam("type", VIPUIType.PAY);
                            Singleton<EventManager>.GetSingleton().PostEvent(evt);
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                            Close();
                        }, (self) =>
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, null, false, UI2DBase.DepthLevel.Level_5000);
                }
            }
            else
            {
                Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt1.AddParam("MSG", StrTable.getStr(100409));
                Singleton<EventManager>.GetSingleton().PostEvent(evt1);
            }
        }

        private void back(GameObject obj)
        {
            Close();
        }
    }
}
