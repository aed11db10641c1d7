/*
 * Offers a one-tap sweep of the ShiLian activity. Open shows the panel only when NeedSaoDang finds
 * enough cleared levels and a day record that no one has passed yet, and it fills two labels from
 * the player's ShiLian data. The button sends a sweep request, and the panel listens for
 * EN_Battle_ActProto only while it is open. A successful sweep reply closes this panel and opens
 * ShiLianSaoDangResultUI with the reply's sweep payload. Init must run before Open, because Open
 * registers on the receiver that Init creates and UnInit drops.
 */
using System;
using System.Linq;
using UnityEngine;
using ProtoBuf;
using NetProto;

namespace PridaTec
{
    public class ShiLianSaoDangUI : BaseUI
    {
        private class NonPersistenLogicMember
        {
            public void Destory()
            {

            }
        }

        private class PersistenLogicMember
        {
        }

        private NonPersistenLogicMember mNonPersistenLogicMember = null;
        private PersistenLogicMember mPersistenLogicMember = null;
		private EventReceiver mEventReceiver = null;

		private string mUIName = "ShiLianSaoDang";
        private string mTopLabel = "Top";
        private string mMiaoShuLabel = "MiaoShu";

        private string mBtn = "Btn";

		void RegistNonPersistenEvent()
		{
			mEventReceiver.RegisterEvent(EEventName.EN_Battle_ActProto);
		}

		void UnRegistNonPersistenEvent()
		{
			mEventReceiver.UnregisterEvent(EEventName.EN_Battle_ActProto);
		}

		void RegistPersistenEvent()
		{

		}

		void UnRegistPersistenEvent()
		{

		}

		public override void Init()
		{
			mPersistenLogicMember = new PersistenLogicMember ();
			mEventReceiver = new EventReceiver (OnEvent);

			RegistPersistenEvent ();

			mState = UIModulesState.init;
		}

		public override void UnInit()
		{
			UnRegistPersistenEvent ();

			mEventReceiver = null;

			mState = UIModulesState.unInit;
		}

        /// <summary>
        /// Returns true only when both checks pass. For example, with mCanSaoDangGKCount 5, a
        /// player with 4 entries in level_data gets false. A player with 5 entries still needs
        /// act_data to hold at least one day entry whose pass_player_guid list is empty.
        /// </summary>
        public bool NeedSaoDang()
        {
            if (PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.level_data.Count < Singleton<ShiLianCfg>.GetSingleton().mCanSaoDangGKCount)
            {
                return false;
            }

            // Only index 0 of act_data.level_data is read, so later day entries play no part in
            // the decision.
            if (PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.act_data.level_data.Count <= 0 //没有当天的数据
                || PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.act_data.level_data[0].pass_player_guid.Count != 0) //当天的数据，已通关人数不为0 
            {
                return false;
            }

            return true;
        }

		public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            
            // The check runs before any UI is built, so a false result leaves no UI and keeps the
            // previous state.
            if (NeedSaoDang() == false)
            {
                return;
            }

			mNonPersistenLogicMember = new NonPersistenLogicMember ();

			mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1900, UI2DBase.IntractiveWhitSceneType.Default);

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase, mBtn), 9, SaoDangOnClick);

            CommonUtils.GetComponent<UILabel>(mUI2DBase, mTopLabel).text = string.Format(StrTable.getStr(100993), PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.level_data.Count);

            // The description number is the cleared count minus mSaoDanResetGKCount plus the VIP
            // ShiLianSaoDangAddLevel; for example, 12 cleared, reset 3 and VIP 1 give 10.
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mMiaoShuLabel).text = string.Format(StrTable.getStr(100994), PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.level_data.Count - Singleton<ShiLianCfg>.GetSingleton().mSaoDanResetGKCount + Singleton<VipManager>.GetSingleton().ShiLianSaoDangAddLevel);

            mUI2DBase.Show();

            // The state becomes open before events are registered, so Close can undo everything
            // from this point on.
            mState = UIModulesState.open;

			RegistNonPersistenEvent ();

            OpenPost();
		}

        public override void Close()
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            // Events are unregistered first. Then the per-open member is dropped and the 2D UI is
            // hidden and destroyed, which leaves mUI2DBase null until the next Open creates a
            // fresh one.
            UnRegistNonPersistenEvent();

            mNonPersistenLogicMember.Destory ();

            mNonPersistenLogicMember = null;
            mUI2DBase.Hide();
			Singleton<UIManager>.GetSingleton().Destory2DUI (mUI2DBase);
            mUI2DBase = null;

            mState = UIModulesState.close;

            ClosePost();
        }

        private bool OnEvent(Event evt)
        {
			EEventName name = evt.GetName();
            switch (name)
            {
                case EEventName.EN_Battle_ActProto:
                    {
                        NetProto.MsgActProtos info = evt.GetParam("info") as NetProto.MsgActProtos;
                        if (info.act_type == eActType.AT_SHI_LIAN)
                        {
                            if (info.shi_lian.shi_lian_sao_dang != null && info.shi_lian.shi_lian_sao_dang.is_success)
                            {
                                // Close runs before the result UI opens, so this panel's receiver
                                // is unregistered and its UI destroyed before the next panel
                                // appears. Replies for other activity types, or without a
                                // successful sweep, leave the panel open.
                                Close();
                                //奖励信息界面
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ShiLianSaoDangResultUI>().Open(info.shi_lian.shi_lian_sao_dang);
                            }
                        }
                    }
                    break;
            }
            return false;
        }

        public override void Update(float deltaTime)
        {

        }

        /// <summary>
        /// Sends an AT_SHI_LIAN request with level_id fixed at 1 and an empty sweep message as the
        /// marker. The panel stays open until the reply arrives in OnEvent.
        /// </summary>
        private void SaoDangOnClick(GameObject obj)
        {
            MsgActProtos info = new MsgActProtos();
            info.act_type = eActType.AT_SHI_LIAN;

            info.shi_lian = new MsgShiLianClientProto();

            info.shi_lian.level_id = 1;

            info.shi_lian.shi_lian_sao_dang = new MsgShiLianSaoDang();

            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, info);
        }
    }
}
