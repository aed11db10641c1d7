/*
 * Shows a popup with the rewards of one chapter star chest and, when the chest can be claimed,
 * sends the claim request to the server. Open stores the chest's chapter, difficulty and 1-based
 * index, reads its claim state from the main player and its reward id from the chapter config,
 * builds the 2D UI, binds the buttons and fills a RewardListUI. ConfirmOnClick builds a
 * CMsgPrizeCapterBaoXiang from the stored fields and then calls Close, which tears down the list
 * and the UI.
 */
using System;
using NetProto;
using ProtoBuf;
using UnityEngine;

namespace PridaTec
{
    public class TreasureRewardUI : BaseUI
    {
        //UI名称
        string mUIName = "TreasureReward";
        //部件地址
        string mKillEvent = "KillEvent";
        string mCloseBtn = "GuanBi";
        string mConfirmBtn = "Btn";
        string mConfirmLabel = "Btn/Label";
        string mRewards = "Reward";
        string mMsg = "Msg";

        /// <summary>
        /// The only type is Star, and the branches in Open and ConfirmOnClick test for it.
        /// </summary>
        public enum TreasureType
        {
            Star,
        }

        //组件池
        //订阅事件池
        //组建对象池
        //逻辑状态池
        class NonPersistenLogicMember
        {
            /// <summary>
            /// Owned by this holder: Destory calls RewardListUI.Destory and clears the field, so
            /// Close can drop the whole holder.
            /// </summary>
            public RewardListUI mRewardListUI;
            public TreasureType mTreasureType;
            public int mChapterID;
            public int mGuanKaID;
            public EFBRegionLevel mNanDu;
            /// <summary>
            /// 1-based chest index within a difficulty; together with mNanDu it picks the slot for
            /// both the config lookup and the claim bit.
            /// </summary>
            public int mBaoXiangIndex;
            
            public void Destory()
            {
                if (mRewardListUI != null)
                {
                    mRewardListUI.Destory();
                    mRewardListUI = null;
                }
            }
        }

        private NonPersistenLogicMember mNonPersistenLogicMember;


        //持久逻辑成员
        
        //订阅事件池
        //组建对象池
        //逻辑状态池
        class PersistenLogicMember
        {
        }

        private PersistenLogicMember mPersistenLogicMember;

        //事件接收器
        private EventReceiver mEventReceiver;

        ////////////////////////////////////////////////////////////////////////////////////////
        private void RegistNonPersistenEvent()
        {
        }

        private void UnRegistNonPersistenEvent()
        {
        }

        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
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

        //打开界面
        public void Open(TreasureType treasureType, int chapterID, int guankaID, EFBRegionLevel nanDu, int baoxiangIndex)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            // Any exception thrown while building is logged by the catch below. mState becomes
            // open only after Show, so a throw before then leaves the popup not open, and a later
            // Open runs again.
            try 
            {
                //创建对象池
                mNonPersistenLogicMember = new NonPersistenLogicMember();

                mNonPersistenLogicMember.mTreasureType = treasureType;
                mNonPersistenLogicMember.mChapterID = chapterID;
                mNonPersistenLogicMember.mGuanKaID = guankaID;
                mNonPersistenLogicMember.mNanDu = nanDu;
                mNonPersistenLogicMember.mBaoXiangIndex = baoxiangIndex;

                ChapterConfig config = Singleton<ChapterConfigManager>.GetSingleton().GetChapterConfig(mNonPersistenLogicMember.mChapterID);


                // This default applies to any type other than Star, and with it the confirm button
                // is neither bound nor greyed.
                MainPlayer.ChapterBaoXiangState state = MainPlayer.ChapterBaoXiangState.getted;

                int xinJiID = 0;
                if (treasureType == TreasureType.Star)
                {
                    state = PlayState.mainPlayer.GetChapterStarBaoXiangState(mNonPersistenLogicMember.mChapterID, nanDu, baoxiangIndex);
                    // Six slots: normal difficulty uses 0–2 and any other difficulty uses 3–5.
                    // Example: index 2 on a non-normal difficulty gives 2 − 1 + 3 = 4.
                    xinJiID = config.mXinJiBaoXiang[baoxiangIndex - 1 + (EFBRegionLevel.EFBRL_NORMAL == nanDu ? 0 : 3)];
                }

                //创建对象
                mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1900,
                    UI2DBase.IntractiveWhitSceneType.Default);

                //绑定按钮消息
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase, mCloseBtn).gameObject, UIButtonDelayMgr.eBIND.Delay_1,
               new UIEventListener.VoidDelegate[] { CloseOnClick });

                // The backdrop closes too, with Delay_0 instead of the close button's Delay_1.
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase, mKillEvent).gameObject, UIButtonDelayMgr.eBIND.Delay_0,
               new UIEventListener.VoidDelegate[] { CloseOnClick });

                if (treasureType == TreasureType.Star)
                {
                    // Msg is hidden for Star chests whatever their state.
                    CommonUtils.GetGameObject(mUI2DBase, mMsg).SetActive(false);
                }
                

                // The state decides the confirm button. can_get binds ConfirmOnClick. can_not_get
                // greys the sprite and label without binding. getted does neither, so the button
                // stays unbound.
                if (state == MainPlayer.ChapterBaoXiangState.can_get)
                {
                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase, mConfirmBtn).gameObject, UIButtonDelayMgr.eBIND.Delay_9,
                new UIEventListener.VoidDelegate[] { ConfirmOnClick });

                    CommonUtils.GetGameObject(mUI2DBase, mMsg).SetActive(false);
                }
                else if (state == MainPlayer.ChapterBaoXiangState.can_not_get)
                {
                    CommonUtils.BrightGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mConfirmBtn), false);
                    CommonUtils.BrightGreyLabel(CommonUtils.GetComponent<UILabel>(mUI2DBase, mConfirmLabel), false);
                }

                // xinJiID stays 0 for any type other than Star.
                mNonPersistenLogicMember.mRewardListUI = new RewardListUI(this, CommonUtils.GetGameObject(mUI2DBase, mRewards), Singleton<RewardLibrary>.GetSingleton().GetRewardGoodsInfo(xinJiID));

                //显示UI
                mUI2DBase.Show();
                mState = UIModulesState.open;
                //注册本地监听事件
                RegistNonPersistenEvent();

                //打开界面后事件
                OpenPost();
            }
            catch (Exception ex)
            {
                Debug.LogError(CommonUtils.GetExceptionFormat(ex));
            }
        }

        /// <summary>
        /// Runs only while open. It unregisters, destroys the reward list, hides and destroys the
        /// UI, then clears both references so the next Open starts fresh.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                //注销本地聆听事件
                UnRegistNonPersistenEvent();

                //销毁对象池
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                //隐藏UI
                mUI2DBase.Hide();
                //销毁对象
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
                //关闭界面后事件
                ClosePost();
            }
        }

        private bool OnEvent(Event evt)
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
			GuideUI.Instance().GuideEnd (obj.GetInstanceID ());
			if (mNonPersistenLogicMember.mTreasureType == TreasureType.Star)
            {
                CMsgPrizeCapterBaoXiang msg = new CMsgPrizeCapterBaoXiang();
                msg.capterid = mNonPersistenLogicMember.mChapterID;

                // Same slot as the config lookup, turned into a bit. Index 2 on a non-normal
                // difficulty gives 1 << 4 = 16, and index 1 on normal gives 1 << 0 = 1.
                msg.baoxiangid = (ECapterBaoXiangID)(1 << (mNonPersistenLogicMember.mBaoXiangIndex - 1 + (EFBRegionLevel.EFBRL_NORMAL == mNonPersistenLogicMember.mNanDu ? 0 : 3)));

                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgPrizeFBCapterBaoXiang, msg, ENetSession.ENS_C2S);
            }
            // The popup closes right after Send, without waiting for a reply.
            Close();
        }
    }
}
