/*
 * Asks the player to confirm an equipment reinforce that costs diamonds. Open builds the UI, binds
 * three closing buttons and a confirm button, puts the diamond count into the message and looks up
 * the reinforce config for the next level. On confirm, the diamond amount and the config's gold
 * cost are checked against the player's funds. If both are covered, a reinforce request is sent
 * for the slot and equipment and the dialog closes; otherwise a short prompt is posted.
 */
using UnityEngine;

namespace PridaTec
{
    public class EquipJiaGuByZuanshi : BaseUI
    {
        /// <summary>
        /// Name of the UI to create, then child names looked up under it.
        /// </summary>
        string mUIName = "BuyEquipmentJiaguGood";
        string mMsgLableName = "Msg";
        /// <summary>
        /// Full-screen blocker; clicking it closes the dialog just as the GuanBi and Cancle buttons
        /// do.
        /// </summary>
        string mQuanPingZhuDang = "KillEvent";
        string mGuanBi = "GuanBi";
        string mCancleBtn = "Cancle";
        string mConfirmBtn = "Confirm";
        public int KengweiIndex;
        public int EquipmentIndex;
        public int NextJiaGuDengJi;

        NonPersistenLogicMember mNonPersistenLogicMember;
        PersistenLogicMember mPersistenLogicMember;
        EventReceiver mEventReceiver;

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
            //初始化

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
        /// Ignored while already open. zuanshi is the diamond amount that is shown and checked on
        /// confirm; equipindex is 1-based.
        /// </summary>
        public void Open(int zuanshi, int kengweiindex, int equipindex, float[] jiagushuxing1, float[] jiagushuxing2, int nextjiagu)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mNonPersistenLogicMember.curZuanshinum = zuanshi;
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_100000, UI2DBase.IntractiveWhitSceneType.Default);
            // All four buttons go through UIButtonDelayMgr; three of them close and only Confirm
            // sends a request.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mGuanBi).gameObject, 1, new UIEventListener.VoidDelegate[] { CloseOnClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mQuanPingZhuDang).gameObject, 1, new UIEventListener.VoidDelegate[] { CloseOnClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mCancleBtn).gameObject, 9, new UIEventListener.VoidDelegate[] { CloseOnClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mConfirmBtn).gameObject, 9, new UIEventListener.VoidDelegate[] { ConfirmOnClick }, null, null, false);
            KengweiIndex = kengweiindex;
            EquipmentIndex = equipindex;
            mNonPersistenLogicMember.JiaGuSuccessShuXing1 = jiagushuxing1;
            mNonPersistenLogicMember.JiaGuSuccessshuxing2 = jiagushuxing2;
            NextJiaGuDengJi = nextjiagu;

            // The label's current text is used as the format pattern, so its {0} takes the diamond
            // count; without a {0} the count is not shown.
            UILabel msgLabel = CommonUtils.GetComponent<UILabel>(mUI2DBase, mMsgLableName);
            msgLabel.text = string.Format(msgLabel.text, mNonPersistenLogicMember.curZuanshinum);
            mUI2DBase.Show("");
            mState = UIModulesState.open;
            RegistNonPersistenEvent();
            mNonPersistenLogicMember.equipment = PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)kengweiindex).Equipments[equipindex - 1];
            // The config is for reinforce_level + 1, the level this reinforce would reach; its
            // ConsumGold is checked on confirm.
            mNonPersistenLogicMember.equipmentReinforceCfg = Singleton<EquipmentReinforceCfgMgr>.GetSingleton().GetEquipmentReinforceByLevel((uint)(mNonPersistenLogicMember.equipment.reinforce_level + 1));
        }

        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                //移除事件监听
                UnRegistNonPersistenEvent();

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }

        bool OnEvent(Event evt)
        {
            return false;
        }

        public override void Update(float deltaTime)
        {

        }
        void CloseOnClick(GameObject obj)
        {
            Close();
        }

        void ConfirmOnClick(GameObject obj)
        {
            // Both must hold: the diamond amount at most GetAllRMB() and the config's gold cost at
            // most mCurJinBi; if either fails, only the prompt is shown and the dialog stays open.
            if (mNonPersistenLogicMember.curZuanshinum <= PlayState.mainPlayer.Attribute.GetAllRMB() && mNonPersistenLogicMember.equipmentReinforceCfg.ConsumGold <= PlayState.mainPlayer.Attribute.mCurJinBi)
            {

                NetProto.MsgEquipmentIndex msg = new NetProto.MsgEquipmentIndex();
                // The stored indices are sent as they were given to Open, cast to the protocol
                // enums.
                msg.kw_index = (NetProto.eFormationJob)KengweiIndex;
                msg.equipment_index = (NetProto.EEquipmentType)EquipmentIndex;
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgEquipmentReinforce, msg, ENetSession.ENS_C2S);
                // Closes right after sending, without waiting for a reply.
                Close();
            }
            else
            {
                BoxMsg(StrTable.getStr(100515, "Code.txt"));
            }
        }

        /// <summary>
        /// Posts the text as an EN_SHORTPROMPT_SHOW_MSG event under the "MSG" key.
        /// </summary>
        void BoxMsg(string msg)
        {
            Event tevent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            tevent.AddParam("MSG", msg);
            Singleton<EventManager>.GetSingleton().PostEvent(tevent);
        }

        /// <summary>
        /// Per-open state; Open replaces both arrays with the ones passed in.
        /// </summary>
        class NonPersistenLogicMember
        {
            public int curZuanshinum;
            public Equipment equipment;
            public EquipmentReinforceCfg equipmentReinforceCfg;
            public float[] JiaGuSuccessShuXing1 = new float[5];
            public float[] JiaGuSuccessshuxing2 = new float[5];
            public void Destory()
            {
                curZuanshinum = 0;
            }
        }

        class PersistenLogicMember
        {

        }
    }
}
