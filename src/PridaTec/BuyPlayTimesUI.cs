/*
 * Runs the dialog that buys one more play of the dungeon level described by an FBStarInfo. Open
 * stores that info, builds the panel at depth Level_1920, and wires four buttons: close,
 * full-screen blocker and cancel all call Close, while confirm calls ConfirmOnClick. It then fills
 * two labels from their own template text with the next purchase's cost, the remaining count and
 * the maximum count. ConfirmOnClick checks the purchase limit, then the player's total diamonds,
 * then whether the mixed-currency prompt should be shown, and finally sends NET_CCMsgBuyFBPlayTime
 * with the level id. The cost and maximum depend on IsJY in both Open and ConfirmOnClick.
 */
using System;
using NetProto;
using UnityEngine;

namespace PridaTec
{
    //远征门票购买界面
    public class BuyPlayTimesUI : BaseUI
    {
        /// <summary>
        /// Asset name that Create2DUI loads for this dialog.
        /// </summary>
        string mUIName = "BuyPlayTimes";

        //界面控件名字
        string mMsgLableName = "Msg";
        string mMsg2LableName = "Msg2";
        /// <summary>
        /// Child node name of the full-screen blocker. A click on it closes the dialog just like
        /// the close button.
        /// </summary>
        string mQuanPingZhuDang = "KillEvent";
        string mGuanBi = "GuanBi";             //界面上的关闭按钮
        string mCancleBtn = "Cancle";          //界面上的取消按钮
        string mConfirmBtn = "Confirm";        //界面上的确认购买按钮

        /// <summary>
        /// Created by Open and cleared by Close. ConfirmOnClick reads curPlayTime from it, so it
        /// must exist while the dialog is open.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;
        private EventReceiver mEventReceiver;

        //非持久数据
        private class NonPersistenLogicMember
        {
            public FBStarInfo curPlayTime;    //当前购买的远征FB

            public void Destory()
            {
                curPlayTime = null;
            }
        }

        //持久数据
        private class PersistenLogicMember
        {
            
        }

        //非持久事件
        void RegistNonPersistenEvent()
        {

        }

        //注销非持久数据事件
        void UnRegistNonPersistenEvent()
        {

        }

        //注册持久事件
        void RegistPersistenEvent()
        {
            
        }

        //注销持久数据事件
        void UnRegistPersistenEvent()
        {
           
        }

        //初始化
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            // Init registers persistent events once for the module's lifetime, and UnInit undoes
            // this.
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        //打开界面
        public void Open(FBStarInfo curPlayTime)
        {
            // A repeat Open while the dialog is already open is ignored, so the stored FBStarInfo
            // is not replaced.
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mNonPersistenLogicMember.curPlayTime = curPlayTime;

            // A new panel is created on every Open, and its labels begin with their template text.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1920, UI2DBase.IntractiveWhitSceneType.Default);

            // The close button and the blocker bind with Click. Cancel and confirm bind with
            // SomeCommonClick.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(
                   this,
                   CommonUtils.GetTransform(mUI2DBase.GameObject, mGuanBi).gameObject,
                   UIButtonDelayType.Click,
                   new UIEventListener.VoidDelegate[] { CloseOnClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(
                   this,
                   CommonUtils.GetTransform(mUI2DBase.GameObject, mQuanPingZhuDang).gameObject,
                   UIButtonDelayType.Click,
                   new UIEventListener.VoidDelegate[] { CloseOnClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(
                   this,
                   CommonUtils.GetTransform(mUI2DBase.GameObject, mCancleBtn).gameObject,
                   UIButtonDelayType.SomeCommonClick,
                   new UIEventListener.VoidDelegate[] { CloseOnClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(
                   this,
                   CommonUtils.GetTransform(mUI2DBase.GameObject, mConfirmBtn).gameObject,
                   UIButtonDelayType.SomeCommonClick,
                   new UIEventListener.VoidDelegate[] { ConfirmOnClick }, null, null, false);

            //设置提示文字的显示
            int buyReturn = Singleton<BuyXXXInRMBProperty>.GetSingleton().GetBuyFBResetCost(curPlayTime.IsJY, curPlayTime.mBuyFBPlayTime + 1);
            // The limit comes from VipManager. It is the JY limit when IsJY is set and the normal
            // limit otherwise.
            var MaxBuyCount = curPlayTime.IsJY ? Singleton<VipManager>.GetSingleton().JYFBResetMaxCount : Singleton<VipManager>.GetSingleton().FBResetMaxCount;
            var lable = CommonUtils.GetComponent<UILabel>(mUI2DBase, mMsgLableName);
            // The label's existing text serves as the format string, so its {0} becomes the cost
            // of the next purchase. That cost is looked up with index mBuyFBPlayTime + 1; for
            // example, after 2 purchases it is the price of the 3rd.
            lable.text = string.Format(lable.text, buyReturn);
            var lable2 = CommonUtils.GetComponent<UILabel>(mUI2DBase, mMsg2LableName);
            // The second label receives the remaining purchases and the maximum. For example, with
            // a maximum of 5 and 2 bought, it shows 3 and 5.
            lable2.text = string.Format(lable2.text, (MaxBuyCount - curPlayTime.mBuyFBPlayTime), MaxBuyCount);

            mUI2DBase.Show("");
            // The state becomes open only after the panel is shown, so Close has an effect from
            // this point on.
            mState = UIModulesState.open;

            RegistNonPersistenEvent();
        }

        //关闭界面
        public override void Close()
        {
            // Close is bound to three buttons, and this check stops a second click from tearing
            // the dialog down twice.
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }

        //消息定义
        bool OnEvent(Event evt)
        {
            return false;
        }

        //刷新界面
        public override void Update(float deltaTime)
        {
        }

        //关闭按钮
        void CloseOnClick(GameObject obj)
        {
            Close();
        }

        /// <summary>
        /// Each exit path either shows a message box or sends the purchase request, and none of
        /// them calls Close. The dialog therefore stays open after confirm.
        /// </summary>
        void ConfirmOnClick(GameObject obj)
        {

            //判断购买上限
            if (mNonPersistenLogicMember.curPlayTime.mBuyFBPlayTime >= (mNonPersistenLogicMember.curPlayTime.IsJY ? Singleton<VipManager>.GetSingleton().JYFBResetMaxCount : Singleton<VipManager>.GetSingleton().FBResetMaxCount))
            {
                // This branch runs when mBuyFBPlayTime is already at or above the limit for this
                // level type. A one-button box then shows the current count and the maximum. Its
                // confirm callback sends EN_OPEN_VIP_UI with the TEQUAN type before hiding the
                // box, and the method returns without buying.
                var maxCount = mNonPersistenLogicMember.curPlayTime.IsJY ? Singleton<VipManager>.GetSingleton().JYFBResetMaxCount : Singleton<VipManager>.GetSingleton().FBResetMaxCount;

                Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(
                    StrTable.getStr(100354),
                    StrTable.getStr(100355),
                    string.Format(StrTable.getStr(100356), mNonPersistenLogicMember.curPlayTime.mBuyFBPlayTime.ToString(), maxCount),
                    StrTable.getStr(100357),
                    self2 =>
                    {
                        Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                        e.AddParam("type", VIPUIType.TEQUAN);
                        Singleton<EventManager>.GetSingleton().SendEvent(e);
                        Singleton<MsgBox>.GetSingleton().Hide(self2);
                    },
                    self2 =>
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self2);
                    });
                // Returning here means no cost lookup or network message happens once the limit is
                // reached.
                return;
            }


            //花费了多少
            int buyReturn = Singleton<BuyXXXInRMBProperty>.GetSingleton().GetBuyFBResetCost(mNonPersistenLogicMember.curPlayTime.IsJY, mNonPersistenLogicMember.curPlayTime.mBuyFBPlayTime + 1);

            // Three cases are handled in order. If total diamonds are below the cost, a shortage
            // message appears at this dialog's depth and the method stops. If current diamonds
            // alone are short but the total covers the cost, and CurUsRDTips is set, the
            // mixed-payment box appears. In every other case the request is sent directly.
            if (PlayState.mainPlayer.Attribute.GetAllRMB() < buyReturn)
            {
                CommonUtils.RMBLackMsg(buyReturn, UI2DBase.DepthLevel.Level_1920);
                return;
            }
            else if (PlayState.mainPlayer.Attribute.mCurRMB < buyReturn && PlayState.mainPlayer.Attribute.GetAllRMB() >= buyReturn && PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
            {
              //显示混合滴的提示
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(
                    StrTable.getStr(100026),
                    buyReturn,
                    buyReturn - PlayState.mainPlayer.Attribute.mCurRMB,
                    StrTable.getStr(100096),
                    StrTable.getStr(100176),
                    self =>
                    {
                        // The mixed box gets four callbacks, in order: cancel, buy, close and a
                        // tip toggle. The box receives the full cost and the shortfall, which is
                        // cost minus mCurRMB; for example, a cost of 50 with 30 current diamonds
                        // gives 20.
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    },
                    self =>
                    {
                      
                        //购买门票预防秒杀
                        var msgSend = new CCMsgFBPlayTimeInfo();
                        // The server identifies the level by mLevelAndDiff, and this message
                        // carries only that field.
                        msgSend.fbID = mNonPersistenLogicMember.curPlayTime.mLevelAndDiff;
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgBuyFBPlayTime, msgSend, ENetSession.ENS_C2S);

                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    },
                    self =>
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    },
                    self =>
                    {
                        // Flipping CurUsRDTips to false makes later purchases skip this box and go
                        // straight to the direct send below.
                        PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
                    });
                return;
            }
            //购买门票预防秒杀
            var msg = new CCMsgFBPlayTimeInfo();
            // This is the direct purchase path, reached when current diamonds cover the cost or
            // the mixed tip is turned off.
            msg.fbID = mNonPersistenLogicMember.curPlayTime.mLevelAndDiff;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgBuyFBPlayTime, msg, ENetSession.ENS_C2S);
        }
    }
}
