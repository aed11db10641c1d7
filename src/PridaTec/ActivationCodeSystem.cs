/*
 * Shows an activation-code dialog for one account, checks that the typed code is exactly 12
 * characters, and sends it to the server with the account and the Android device id. Open creates
 * the 2D UI, wires two close controls and the confirm button, then marks the module open. Close
 * tears the UI down, but only while the module is open. Init and UnInit only set the state, and
 * Update is empty. The account lives in a nested holder that Open creates and Close drops.
 */
using UnityEngine;
using ProtoBuf;
using NetProto;
namespace PridaTec
{
    public class ActivationCodeSystem
    {
        /// <summary>
        /// Holds data valid only while the dialog is open: Open builds a new instance each time and
        /// Close sets it to null.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public string mAccount = "";

        }

        private UIModulesState mState;
        private UI2DBase mUI2DBase;
        private NonPersistenLogicMember mNonPersistenLogicMember;

        /// <summary>
        /// Prefab name passed to Create2DUI; the paths below are looked up under that UI's root
        /// object.
        /// </summary>
        private string mUIName = "JiHuoMa";
        private string mActivationButton = "XianShi/queDing";

        private string mInputFiled = "XianShi/LiBaoInput/Label";

        private string mCloseButton = "XianShi/guanBiAnNiu";
        private string mCloseButton2 = "quanpingzhudang";
        public ActivationCodeSystem()
        {

        }



        public void Init()
        {
            mState = UIModulesState.init;
        }

        public void UnInit()
        {
            mState = UIModulesState.unInit;
        }
  
        public void Update()
        {

        }

        public void Open(string account)
        {
            // Returning early stops a second Open from adding the click handlers again and from
            // replacing the UI that is already shown.
            if (UIModulesState.open == mState)
                return;

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mNonPersistenLogicMember.mAccount = account;

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000);

            // Both close controls go to the same handler, so either one runs the full Close path.
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mCloseButton).gameObject).onClick += CloseOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mCloseButton2).gameObject).onClick += CloseOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mActivationButton).gameObject).onClick += ActivationOnClick;

            mUI2DBase.Show("");

            // The state only becomes open after the UI exists and is shown, and Close relies on
            // this to know there is something to destroy.
            mState = UIModulesState.open;
        }

        public void Close()
        {
            // Outside the open state Close does nothing, so calling it twice, or before Open, is
            // harmless.
            if (UIModulesState.open == mState)
            {
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mState = UIModulesState.close;

            }
        }

        /// <summary>
        /// Returns false in every state; the switch has no case that does any work.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            switch (mState)
            {
                case UIModulesState.open:
                    break;
                default:
                    break;
            }
            return false;
        }

        private void CloseOnClick(GameObject obj)
        {
            Close();
        }

        private void ActivationOnClick(GameObject obj)
        {
            // The code is read from the text of the label under the input path, not from an input
            // component.
            string jihuoma = mUI2DBase.GameObject.transform.FindChild(mInputFiled).gameObject.GetComponent<UILabel>().text;
            // The length must be exactly 12: with 11 or 13 characters, short prompt 101263 from
            // Code.txt is posted and nothing is sent.
            if (jihuoma.Length != 12)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr((uint)(101263), "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                return;
            }
            CCMsg_Account_Check_JiHuoMa cCMsg_Account_Check_JiHuoMa = new CCMsg_Account_Check_JiHuoMa();

            // The account comes from the latest Open; the server's reply is not handled in this
            // class.
            cCMsg_Account_Check_JiHuoMa.account = mNonPersistenLogicMember.mAccount;
			cCMsg_Account_Check_JiHuoMa.deviceid = AndroidConnector.GetAndroidDeviceID ();
            cCMsg_Account_Check_JiHuoMa.jihuoma = jihuoma;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsg_Account_Check_JiHuoMa, cCMsg_Account_Check_JiHuoMa, ENetSession.ENS_C2S);            
        }
    }
    
}
