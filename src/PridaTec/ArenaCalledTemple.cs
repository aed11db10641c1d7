/*
 * Shows the card-pool progress screen after an arena reward and requests a free card chest open
 * from the server. Open snapshots the pool level and experience, sends the request and draws the
 * progress bar. EN_KAPIAN delivers the drawn cards, and EN_PLAYERCARDBAOXIANGUPDATE animates the
 * bar by the experience gained since the snapshot. Half a second after opening, Update binds the
 * full-screen click that opens CallSuccessUI with the received cards and then closes this screen.
 */
using System.Collections.Generic;
using UnityEngine;


namespace PridaTec
{
    public class ArenaCalledTemple : BaseUI
    {

        private string mUIName = "ArenaCalledTemple";
        private string mTips = "AniRoot/Tips";
        private string mLevel = "AniRoot/JinDu/Level";
        private string mJinDu = "AniRoot/JinDu/jindutiao";
        private string mJinDuText = "AniRoot/JinDu/jingyantiao";
        private string mZhuDeng = "QuanPingZhuDang";
        private string mDianJiTiShi = "AniRoot/DianJiTiShi";
        private string mAniRootJindu = "AniRoot/JinDu";
        /// <summary>
        /// Card info delivered by EN_KAPIAN, later passed to CallSuccessUI; it is replaced with a
        /// new empty list on each Open.
        /// </summary>
        List<NetProto.CCMsgCardInfo> list = new List<NetProto.CCMsgCardInfo>();
        private EventReceiver mEventReceiver;
        /// <summary>
        /// Seconds since Open, advanced by Update and used to delay the full-screen click binding.
        /// </summary>
        float mOpenTime;
        /// <summary>
        /// Guards the one-time click binding in Update; it is cleared on Open and Close.
        /// </summary>
        bool mIsSendMsg;
        int mCurGetJF;
        /// <summary>
        /// Set once card info arrives; it controls both the click hint and whether click opens
        /// CallSuccessUI.
        /// </summary>
        bool mIsCallCard;
        bool mIsCanClick;
        bool mIsAddClick;

        /// <summary>
        /// Pool level and experience as of the last redraw; FlashUI measures gains against these
        /// values and then updates them.
        /// </summary>
        int level;
        int Exp;

        //初始化
        public override void Init()
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mState = UIModulesState.init;
        }

        //反初始化
        public override void UnInit()
        {
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        public void Open(int jf)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");
            mState = UIModulesState.open;
            mIsSendMsg = false;
            mIsCallCard = false;
            list = new List<NetProto.CCMsgCardInfo>();
            mCurGetJF = jf;
            mEventReceiver.RegisterEvent(EEventName.EN_KAPIAN);
            mEventReceiver.RegisterEvent(EEventName.EN_PLAYERCARDBAOXIANGUPDATE);
            level = PlayState.mainPlayer.Attribute.mBDPoolLevel;
            Exp = PlayState.mainPlayer.Attribute.mBDPoolExp;
            RegistUpdate();
            mOpenTime = 0;

            // Chest-open request with type 1, marked free, keyed by the points passed to Open.
            NetProto.CCMsgOpenCardBaoXiang msg = new NetProto.CCMsgOpenCardBaoXiang();
            msg.type = 1;
            msg.free = true;
            msg.key = mCurGetJF;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestOpenCardBaoXiang, msg, ENetSession.ENS_C2S);

            Refersh();
            OpenPost();
        }

        //关闭
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                mEventReceiver.UnregisterEvent(EEventName.EN_KAPIAN);
                mEventReceiver.UnregisterEvent(EEventName.EN_PLAYERCARDBAOXIANGUPDATE);
                mOpenTime = 0;
                mIsSendMsg = false;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                UnRegistUpdate();
                mState = UIModulesState.close;
                ClosePost("");
            }
        }

        private void OnClickClose(GameObject go)
        {
            Close();
        }

              /// <summary>
              /// 事件消息的分发
              /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            if (name == EEventName.EN_KAPIAN)
            {
                mIsCallCard = true;
                list = (List<NetProto.CCMsgCardInfo>)evt.GetParam("info");
            }
            else if (name == EEventName.EN_PLAYERCARDBAOXIANGUPDATE)
            {
                FlashUI();
            }
            return true;
        }

        /// <summary>
        /// 刷新进度条
        /// </summary>
        private void Refersh()
        {
            CardPoolProperty mCardPool = Singleton<CardPoolCfgMgr>.GetSingleton().GetcardProty();
           CardPoolCfg mCradPoolCfg= Singleton<CardPoolCfgMgr>.GetSingleton().GetCardPoolCfg(1, PlayState.mainPlayer.Attribute.mBDPoolLevel);

            mUI2DBase.GameObject.transform.FindChild(mLevel).gameObject.GetComponent<UILabel>().text = string.Format("Lv.{0}", PlayState.mainPlayer.Attribute.mBDPoolLevel);
            // "MAX" appears only when experience equals the level's upgrade limit and the level is
            // the pool's maximum; otherwise the label shows "exp/limit".
            if (PlayState.mainPlayer.Attribute.mBDPoolExp == mCradPoolCfg.UpgradeExpLimit && PlayState.mainPlayer.Attribute.mBDPoolLevel == Singleton<CardPoolCfgMgr>.GetSingleton().GetMaxLevel(1))
            {
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mJinDuText).text = "MAX";
            }
            else
            {
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mJinDuText).text = PlayState.mainPlayer.Attribute.mBDPoolExp + "/" + mCradPoolCfg.UpgradeExpLimit;
            }
            // The slider shows the fraction of the current level filled; for example 40 of 100
            // gives 0.4.
            CommonUtils.GetComponent<UISlider>(mUI2DBase, mAniRootJindu).value = PlayState.mainPlayer.Attribute.mBDPoolExp / (float)mCradPoolCfg.UpgradeExpLimit;
            // Shows CheckCradByBuleForSum minus the player's mBDGetCardTimes count.
            mUI2DBase.GameObject.transform.FindChild(mTips).gameObject.GetComponent<UILabel>().text = (mCardPool.CheckCradByBuleForSum - PlayState.mainPlayer.Attribute.mBDGetCardTimes).ToString();
        }

        private void FlashUI()
        {
            CardPoolCfg mCradPoolCfg = Singleton<CardPoolCfgMgr>.GetSingleton().GetCardPoolCfg(1, PlayState.mainPlayer.Attribute.mBDPoolLevel);
            // On a level-up, the gain is the rest of the old level plus the filled part of the new
            // one; for example, old limit 100, old exp 80, new exp 30 and new limit 200 give 0.2 +
            // 0.15 = 0.35.
            if (level < PlayState.mainPlayer.Attribute.mBDPoolLevel)
            {
                CardPoolCfg LastLevelData=Singleton<CardPoolCfgMgr>.GetSingleton().GetCardPoolCfg(1,level);
                float value = (LastLevelData.UpgradeExpLimit - Exp) / (float)LastLevelData.UpgradeExpLimit + (PlayState.mainPlayer.Attribute.mBDPoolExp / (float)mCradPoolCfg.UpgradeExpLimit);
                CommonUtils.GetComponent<AutoGrowSlider>(mUI2DBase, mAniRootJindu).AddValue( value);
                Debug.Log("valueman:" + value);
            }
            else
            {
                CardPoolCfg LastLevelData = Singleton<CardPoolCfgMgr>.GetSingleton().GetCardPoolCfg(1, level);
                // Without a level-up, the gain is the experience difference over the old level's
                // limit; for example 80 to 95 with limit 100 gives 0.15.
                float value = (PlayState.mainPlayer.Attribute.mBDPoolExp - Exp) / (float)LastLevelData.UpgradeExpLimit;
                CommonUtils.GetComponent<AutoGrowSlider>(mUI2DBase, mAniRootJindu).AddValue(value);
                Debug.Log("value" + value);
            }
            // Moving the snapshot forward makes the next update animate only the newly gained
            // amount.
            level = PlayState.mainPlayer.Attribute.mBDPoolLevel;
            Exp = PlayState.mainPlayer.Attribute.mBDPoolExp;
        }

        /// <summary>
        /// //点击打开展示界面
        /// </summary>
        /// <param name="go"></param>
        private void click(GameObject go)
        {
            Debug.Log("dianjile");
            if (mIsCallCard)
            {
                // CallSuccessUI opens only if EN_KAPIAN has arrived; either way this screen
                // closes.
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CallSuccessUI>().Open(list);
            }
            Close();
        }

        //帧更新
        public override void Update(float deltaTime)
        {
            this.mOpenTime += deltaTime;

            // The tap hint appears only after the click is bound and the cards have arrived.
            if (mIsCanClick&&mIsCallCard)
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mDianJiTiShi).gameObject.SetActive(true);
            }

            if (mOpenTime >= 5)
            {
                
            }
            else if(mOpenTime>0.5&&!mIsSendMsg)
            {
                mIsSendMsg = true;
                
                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZhuDeng).gameObject,
                         0, new UIEventListener.VoidDelegate[] { click }, null, null, false);
                    mIsCanClick = true;
            }
        }
    }
}
