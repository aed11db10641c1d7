/*
 * Shows one prize tier of a limited-time activity in a popup, lists its items and lets the player
 * claim it. Init creates the event receiver once. Open builds the 2D UI, binds the close button,
 * and binds the confirm button only when the prize can be claimed, greying it otherwise. It then
 * wraps the award list into AnyItemInfo entries for a RewardListUI. Confirming sends a claim
 * message keyed by the tier's required points and closes. Close releases everything Open created,
 * so Open must come before Close or a confirm click.
 */
using UnityEngine;

namespace PridaTec
{
    internal class LimitShenJiangRewardUI : BaseUI
    {
        /// <summary>
        /// Holds state that lives only while the popup is open. Open creates it and Close destroys
        /// it.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public RewardListUI mRewardListUI = null;
            /// <summary>
            /// Points threshold copied from the prize message, so the claim request can name which
            /// tier to award.
            /// </summary>
            public int mNeedJiFen;

            /// <summary>
            /// Clears the reference after destroying it, so a second call does nothing.
            /// </summary>
            public void Destory()
            {
                if(mRewardListUI != null)
                {
                    mRewardListUI.Destory();
                    mRewardListUI = null;
                }
            }
        }
        private class PersistenLogicMember
        {
            
        }

        private NonPersistenLogicMember mNonPersistenLogicMember = null;
        private PersistenLogicMember mPersistenLogicMember = null;
        private EventReceiver mEventReceiver;

        private string mUIName = "NewActLimitShenJiangReward";
        private string mCloseBtn = "GuanBi";
        private string mConfirmBtn = "Btn";
        private string mConfirmLabel = "Btn/Label";
        private string mRewards = "Reward";

        private void RegistNonPersistenEvent() { }
        private void UnRegistNonPersistenEvent() { }

        private void RegistPersistenEvent() { }
        private void UnRegistPersistenEvent() { }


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

        public void Open(NetProto.MsgXSSJPrize prize, bool isCanGet)
        {
            // Returning early when already open keeps a second call from creating another UI or
            // binding the buttons again.
            if(mState == UIModulesState.open)
                return;

            var award_list = prize.award_list;

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mNonPersistenLogicMember.mNeedJiFen = prize.needjifen;

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

            
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase, mCloseBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { CloseOnClick }, null, null, false);
            
            // When the prize can't be claimed, the confirm button gets no click handler and is
            // only greyed, so clicking it does nothing.
            if (isCanGet)
            {
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase, mConfirmBtn).gameObject, 9, new UIEventListener.VoidDelegate[] { ConfirmOnClick }, null, null, false);
            }
            else
            {
                CommonUtils.BrightGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mConfirmBtn), false);
                CommonUtils.BrightGreyLabel(CommonUtils.GetComponent<UILabel>(mUI2DBase, mConfirmLabel), false);
            }

            var anyItemList = new System.Collections.Generic.List<AnyItemInfo>();

            // Each award entry becomes one AnyItemInfo in the same order. An empty award list
            // gives an empty reward list.
            for (int i = 0; i < award_list.Count; i++)
            {
                AnyItemInfo item = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                item.FillData((RewardLibrary.AnyItemType)award_list[i].type, award_list[i].name, award_list[i].count);
                anyItemList.Add(item);
            }

            mNonPersistenLogicMember.mRewardListUI = new RewardListUI(this, CommonUtils.GetGameObject(mUI2DBase, mRewards), anyItemList);

            mUI2DBase.Show("");

            // The state becomes open only after the UI and reward list exist, so Close tears down
            // only what a full Open built.
            mState = UIModulesState.open;

            RegistNonPersistenEvent();
        }

        public override void Close()
        {
            // Close does nothing unless the popup is open, so a repeated Close, or a Close before
            // Open, never touches the nulled members.
            if(mState == UIModulesState.open)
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

        private bool OnEvent(Event evt)
        {
            return false;
        }

        public override void Update(float deltaTime)
        {
            
        }

        private void CloseOnClick(GameObject obj)
        {
            Close();
        }

        private void ConfirmOnClick(GameObject obj)
        {
            NetProto.MsgYYActProto msg = new NetProto.MsgYYActProto();
            // The activity id is read from the per-open state of the LimitShenJiangActivityUI
            // module, so that module must be open when the player confirms.
            msg.id = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LimitShenJiangActivityUI>().mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.actid;
            msg.yy_xssj = new NetProto.MsgYYXSSJ();
            msg.yy_xssj.opt = (int)NetProto.MsgYYXSSJ.XSSJOpt.XSSJOPT_PRIZE;
            // The required points tell the server which prize tier to award.
            msg.yy_xssj.param = mNonPersistenLogicMember.mNeedJiFen;

            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMSG_YY_ACT, msg, ENetSession.ENS_C2S);

            // The popup closes right after sending and does not wait for a reply.
            Close();
        }
    }
}
