/*
 * Shows a reward preview for a region object that needs an item to unlock it, and sends the unlock
 * request when the player holds enough of that item. Open builds all per-open state in a
 * NonPersistenLogicMember, pauses the given WuJiang's AI, parses the cost from the object's
 * jiesuoxiaohao, and fills the cost icon and the reward list. Close restores the AI, releases that
 * state and destroys the 2D UI. Init must run before Open, since it creates the event receiver and
 * sets the first state. The confirm handler JieShuo checks the held count again before it sends
 * the stored CMsgRequestGetRegionObject, then closes the panel.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using NetProto;

namespace PridaTec
{
    public class OutDoorRewardUI : BaseUI
    {
        /// <summary>
        /// Per-open state: Open creates a fresh instance and Close tears it down, so every field
        /// here is valid only while the panel is open.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public RewardListUI mRewardListUI;
            public YWRegionObject mBaoXiangIndex;
            /// <summary>
            /// Request supplied by the caller of Open and sent unchanged by JieShuo once the player
            /// has enough of the cost item.
            /// </summary>
            public CMsgRequestGetRegionObject dianji;
            public GoodsPropertyCfg mGoodsCfg;
            /// <summary>
            /// Cost item name and required count, taken from the second and third '_' fields of
            /// jiesuoxiaohao.
            /// </summary>
            public string mGoodsName;
            public int mGoodsCount;
            /// <summary>
            /// Unit whose AI is paused while the panel is up; may be null, in which case no unit is
            /// touched.
            /// </summary>
            public WuJiang mwujiang;
            public List<AnyItemUI> mDropItemUI = new List<AnyItemUI>();
            /// <summary>
            /// AnyItemInfo entries behind the cost icon, created through AnyItemInfoManager in Open
            /// and handed back to it in Destory.
            /// </summary>
            public List<AnyItemInfo> mDropItemInfo;

            /// <summary>
            /// Frees the reward list, returns each cost AnyItemInfo to AnyItemInfoManager and
            /// destroys the icon widgets. mDropItemUI is nulled at the end, so this must run once
            /// per instance; Close drops the instance right after calling it.
            /// </summary>
            public void Destory()
            {
                if (mRewardListUI != null)
                {
                    mRewardListUI.Destory();
                    mRewardListUI = null;
                }
                if (mDropItemInfo != null)
                {
                    for (int i = 0; i < mDropItemInfo.Count; i++)
                    {
                        Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mDropItemInfo[i]);
                    }
                    mDropItemInfo.Clear();
                    mDropItemInfo = null;
                }
                for (int i = 0; i < mDropItemUI.Count; i++)
                {
                    mDropItemUI[i].Destory();
                }
                mDropItemUI.Clear();
                mDropItemUI = null;
            }

        }

        private class PersistenLogicMember
        {
        }

        /// <summary>
        /// Prefab name and child paths looked up under the created 2D UI; mKillEvent names a second
        /// object that closes the panel like the close button.
        /// </summary>
        private string mUIName = "YWReward";
        private string mKillEvent = "KillEvent";
        private string mCloseBtn = "GuanBi";
        private string mConfirmBtn = "Btn";
        private string mRewards = "Reward";
        private string mNeedDi = "NeedDi";
        private string mNeedIcon = "NeedDi/Icon";
        private string mNeedCount = "NeedDi/Count";

        private NonPersistenLogicMember mNonPersistenLogicMember = null;
        private PersistenLogicMember mPersistenLogicMember = null;
        private EventReceiver mEventReceiver = null;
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

        /// <summary>
        /// Creates the persistent members and the event receiver and sets mState to init; Open and
        /// Close both rely on mState.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();

            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));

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
        /// Does nothing while already open, so a second call cannot stack two panels or leak the
        /// first one's state.
        /// </summary>
        public void Open(YWRegionObject info,CMsgRequestGetRegionObject msg,WuJiang wujiang = null)
        {
            if (mState != UIModulesState.open)
            {
                mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

                mNonPersistenLogicMember = new NonPersistenLogicMember();

                mNonPersistenLogicMember.mwujiang = wujiang;
                if (mNonPersistenLogicMember.mwujiang != null)
                {
                    // Holds the unit still while the panel is up: AI off, idle pose, and a
                    // stop-navigation event posted to the unit's own receiver.
                    mNonPersistenLogicMember.mwujiang.GetAI().Enable = false;
                    mNonPersistenLogicMember.mwujiang.ResetToIdle();
                    Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVI_TO_STOP);
                    Singleton<EventManager>.GetSingleton().PostEvent(_event, wujiang.eventReceiver);
                }
               
                // The close button and the KillEvent object both close the panel without sending
                // any request.
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase, mCloseBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { CloseOnClick }, null, null);
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase, mKillEvent).gameObject, 0, new UIEventListener.VoidDelegate[] { CloseOnClick }, null, null);

                mNonPersistenLogicMember.mBaoXiangIndex = info;
                // jiesuoxiaohao has the form Goods_Name_9: index 1 is the item name and index 2
                // the count, so 'Goods_X_9' gives mGoodsName 'X' and mGoodsCount 9; fewer than
                // three fields or a non-numeric count throws here.
                string[] needgoods = info.jiesuoxiaohao.Split('_');
                mNonPersistenLogicMember.mGoodsName=needgoods[1];
                mNonPersistenLogicMember.mGoodsCount = int.Parse(needgoods[2]);
                mNonPersistenLogicMember.dianji = msg;

                // cfg is used without a null check, so the cost item must exist in the goods
                // config.
                GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mGoodsName);
                mNonPersistenLogicMember.mGoodsCfg=cfg;
                string iconAtlasName = cfg.mIconAtlasName;
                string iconSpriteName = cfg.mIconSpriteName;
                string iconBackgroundSpriteName = AnyItemUI.GetPinJieSpriteName((PinZhi)cfg.mQuality);

                // On a shortfall the held count is drawn in red, e.g. holding 3 of 9 shows
                // '[FA1819FF]3/[FFFFFFFF]9'; otherwise the plain text '12/9' is shown.
                if (CommonUtils.GetGoodsCount(mNonPersistenLogicMember.mGoodsName) < mNonPersistenLogicMember.mGoodsCount)
                {
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNeedCount).text = "[FA1819FF]" + CommonUtils.GetGoodsCount(mNonPersistenLogicMember.mGoodsName) + "/[FFFFFFFF]" + mNonPersistenLogicMember.mGoodsCount;
                }
                else
                {
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNeedCount).text = CommonUtils.GetGoodsCount(mNonPersistenLogicMember.mGoodsName)+ "/" + mNonPersistenLogicMember.mGoodsCount;
  
                }

                // Only one cost entry is built, so mDropItemInfo[0] below is the item just added.
                mNonPersistenLogicMember.mDropItemInfo = new List<AnyItemInfo>();

                AnyItemInfo itemInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                cfg.ConvertBaseInfoToAnyItemInfo(itemInfo);
                mNonPersistenLogicMember.mDropItemInfo.Add(itemInfo);
                // Clicking the cost icon runs huoqu, which opens the ways-to-obtain panel for this
                // item.
                itemInfo.mOnClick = new UIEventListener.VoidDelegate(huoqu);
                mNonPersistenLogicMember.mDropItemUI.Add(new AnyItemUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mNeedDi).gameObject, mNonPersistenLogicMember.mDropItemInfo[0]));

                // Confirm goes through JieShuo, which checks the count again at click time instead
                // of relying on the label set above.
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase, mConfirmBtn).gameObject, 9, new UIEventListener.VoidDelegate[] { JieShuo }, null, null);

                #region 战利品信息数组
                List<AnyItemInfo> reward = new List<AnyItemInfo>();
                // GetRewardInfo yields groups of rewards for chanchuID; they are flattened into
                // one list for RewardListUI.
                foreach (List<RewardLibrary.RewardInfo> rewards in Singleton<RewardLibrary>.GetSingleton().GetRewardInfo(info.chanchuID))
                {

                    for (int i = 0; i < rewards.Count; ++i)
                    {
                        RewardLibrary.RewardInfo rewardInfo = rewards[i];
                        AnyItemInfo newanyItemInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                        newanyItemInfo.FillData(rewardInfo.mType, rewardInfo.mID, rewardInfo.mNum);
                        reward.Add(newanyItemInfo);
                    }

                }
                mNonPersistenLogicMember.mRewardListUI = new RewardListUI(this, CommonUtils.GetGameObject(mUI2DBase, mRewards), reward);
                #endregion


                mUI2DBase.Show("");

                mState = UIModulesState.open;

                // Update is driven only after RegistUpdate, so the per-frame scroll reset starts
                // from here.
                RegistUpdate();

                RegistNonPersistenEvent();
            }



}
        /// <summary>
        /// Reads mNonPersistenLogicMember, so it only works while the panel is open; HuoQuTuJingUI
        /// gets the cost item name and the required count.
        /// </summary>
        public void huoqu(UnityEngine.GameObject obj)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HuoQuTuJingUI>().Open(false);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HuoQuTuJingUI>().Refresh(mNonPersistenLogicMember.mGoodsName, mNonPersistenLogicMember.mGoodsCount);
        }
        /// <summary>
        /// Acts only when open, so a second click or a close after JieShuo does nothing more.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();

                UnRegistNonPersistenEvent();

                if (mNonPersistenLogicMember.mwujiang != null)
                {
                    // AI is re-enabled from the main player's auto-battle setting, not from the
                    // state it had before Open.
                    mNonPersistenLogicMember.mwujiang.GetAI().Enable = PlayState.mainPlayer.mCompleteMember.AutoBattleEnable;
                }
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
            }
        }
        /// <summary>
        /// Handler given to mEventReceiver in Init; returns false for every event.
        /// </summary>
        bool OnEvent(Event evt)
        {
            return false;
        }

        /// <summary>
        /// While the UI exists, the reward list's Container scroll view is reset with ResetPosition
        /// on every frame, so the list keeps its reset position.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if(mUI2DBase!=null)
            {
                UIScrollView view = (UIScrollView)CommonUtils.GetGameObject(mUI2DBase, mRewards).transform.FindChild("Container").GetComponent<UIScrollView>();
                view.ResetPosition();
            }
            
        }

        void CloseOnClick(UnityEngine.GameObject obj)
        {
            Close();
        }


        /// <summary>
        /// On a shortfall, posts a short prompt naming the cost item in its quality colour and
        /// leaves the panel open; otherwise sends the stored request on the client-to-server
        /// session and closes.
        /// </summary>
        void JieShuo(UnityEngine.GameObject obj)
        {
            if (CommonUtils.GetGoodsCount(mNonPersistenLogicMember.mGoodsName) < mNonPersistenLogicMember.mGoodsCount)
            {
                Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                _event.AddParam<String>("MSG", string.Format(StrTable.getStr(100877), CommonUtils.QualityTextColor(mNonPersistenLogicMember.mGoodsCfg.mDisplayName, (PinZhi)mNonPersistenLogicMember.mGoodsCfg.mQuality)));
                Singleton<EventManager>.GetSingleton().PostEvent(_event);
                return;
            }
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestGetRegionObject, mNonPersistenLogicMember.dianji, ENetSession.ENS_C2S);
            Close();
        }


    }
}
