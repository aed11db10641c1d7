/*
 * Shows a detail panel for another player, filled from a MsgGetPlayerInfo message: avatar and
 * frame, name, VIP, level, ID, fight value, either guild or server name, arena stage, and a
 * five-slot lineup. Init creates the persistent member and event receiver, and UnInit drops them.
 * Open builds the 2D UI, binds the close button and fills every field. Close tears all of that
 * down. The close button calls OnHideXiangXi, which routes to Close, and mState keeps Open and
 * Close from acting twice.
 */
using UnityEngine;
using NetProto;

namespace PridaTec
{
    class FindPlayerDetileInfo : BaseUI
    {
        /// <summary>
        /// Divisor that splits a guid into a server number. A guid of 3000042 gives server 3.
        /// </summary>
        private const int MAX_PLAYER_COUNT = 1000000;
        /// <summary>
        /// Number of lineup slots on the panel. The slot paths below are filled with 1 to 5, not 0
        /// to 4.
        /// </summary>
        private const int EMBATTLE_SLOT_COUNT = 5;
        private string FriendXiangXiUI = "FriendXiangXiInfo";

        private string XiangXiTouXiang = "TouXiangSprite";	
        private string XiangXiName = "Name";
        private string XiangXiVIP = "VIP";
        private string XiangXiLevel = "Level";
        private string XiangXiGonghuiName = "GonghuiName";
        private string XiangXiServerName = "ServerName";
        private string XiangXiID = "ID";
        private string DuanWei = "DuanWei";
        private string XiangXiFightValue = "FightValue";
        private string XiangXiGuanBiAnNiu = "GuanBiAnNiu";
        private string PlayerEmBattleHeadInfo = "ZhenRongInfo/{0}/TouXiang";
        private string PlayerEmBattlePinZhi = "ZhenRongInfo/{0}/Kuang";
        private string PlayerEmBattleNull = "ZhenRongInfo/{0}/Null";
        private string PlayerWuJiangXunJi = "ZhenRongInfo/{0}/XunJi";

        /// <summary>
        /// Created on each Open and destroyed on Close, so it exists only while the panel is open.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;
        /// <summary>
        /// Created once in Init and kept across Open and Close cycles.
        /// </summary>
        private PersistenLogicMember mPersistenLogicMember;
        private EventReceiver mEventReceiver;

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

        private class NonPersistenLogicMember
        {
            public void Destory()
            {
            }
        }

        private class PersistenLogicMember
        {
            public PersistenLogicMember()
            {
            }
        }

        /// <summary>
        /// Sets up the long-lived pieces and moves the state to init. No UI object is created here.
        /// </summary>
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

        /// <summary>
        /// Returns early if the panel is already open, so a repeated call does not create a second
        /// UI object. The close button is bound only after mUI2DBase exists, because the lookup
        /// walks its GameObject.
        /// </summary>
        public void Open(MsgGetPlayerInfo msgFriendInfo)
        {
            if(mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(
                    FriendXiangXiUI, UI2DBase.DepthLevel.Level_1920, UI2DBase.IntractiveWhitSceneType.Default);

            mUI2DBase.Show("");
           
            mState = UIModulesState.open; 

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
                                                          CommonUtils.GetTransform(mUI2DBase.GameObject, XiangXiGuanBiAnNiu).gameObject,
                                                          1, new UIEventListener.VoidDelegate[] { OnHideXiangXi }, null, null, false);
            
            // The resource id is cast to uint to pick the head image. Its headImg sprite name goes
            // onto the avatar sprite below.
            PlayerHeadImg headImg = Player.GetHeadImg((uint)msgFriendInfo.res_id);

            ArenaRankListItem.RefreshTouXiangKuang(mUI2DBase.GameObject, msgFriendInfo.tou_xiang_kuang_id);
            mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, XiangXiTouXiang).spriteName = headImg.headImg;
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, XiangXiName).text = msgFriendInfo.name;
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, XiangXiVIP).text = msgFriendInfo.vip.ToString();
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, XiangXiLevel).text = msgFriendInfo.level.ToString();
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, XiangXiGonghuiName).text = msgFriendInfo.union_name;
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, XiangXiServerName).text = msgFriendInfo.server_name;
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, XiangXiID).text = msgFriendInfo.guid.ToString();
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, XiangXiFightValue).text = msgFriendInfo.fight_value.ToString();

            // The cast applies to guid before the division. For example, guid 3000042 becomes
            // server 3, and the local player's guid goes through the same split for comparison.
            int nPlayerServerID = (int)msgFriendInfo.guid / MAX_PLAYER_COUNT;
            int selfServerID = PlayState.mainPlayer.Attribute.mGuid / MAX_PLAYER_COUNT;

            // A player on the local server, or one whose guid is below 1000000 (server 0), shows
            // the guild name with the server name hidden. Any other server shows the server name
            // instead of the guild.
            if(nPlayerServerID == selfServerID || nPlayerServerID == 0)
            {
                mUI2DBase.GameObject.transform.FindChild(XiangXiGonghuiName).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(XiangXiServerName).gameObject.SetActive(false);
            }else
            {
                mUI2DBase.GameObject.transform.FindChild(XiangXiServerName).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(XiangXiGonghuiName).gameObject.SetActive(false);
            }

            // An arena_team of -1 hides the stage label. Any other value is looked up in the arena
            // stage table and shown as its name.
            if(msgFriendInfo.arena_team == -1)
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, DuanWei).
                    gameObject.SetActive(false);
            }else
            {
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform,DuanWei).text = Singleton<ArenaStagePropertyMgr>.GetSingleton().
                    GetArenaStageName((int)msgFriendInfo.arena_team);
            }


            // Always walks all five slots, so unused slots are reset to the empty look. Entries in
            // wj past the fifth are not shown.
            for (int i = 0; i < EMBATTLE_SLOT_COUNT; ++i)
            {
                WuJiangPropertyCfg wujiangProperty = null;
                // The bounds check leaves wujiangProperty null for slots past the end of wj, which
                // sends them down the empty branch.
                if (i < msgFriendInfo.wj.Count)
                {
                    wujiangProperty = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)msgFriendInfo.wj[i].index);
                }

                UISprite head = null;
                UISprite background = null;

                head = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, string.Format(PlayerEmBattleHeadInfo, i+1));
                background =  mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, string.Format(PlayerEmBattlePinZhi, i+1));
                
                // A slot with a config entry shows the portrait and star label and hides the empty
                // marker. A null lookup is drawn as an empty slot.
                if (wujiangProperty != null)
                {
                    mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerEmBattleHeadInfo, i + 1)).gameObject.SetActive(true);
                    mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerWuJiangXunJi, i + 1)).gameObject.SetActive(true);
                    mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerEmBattleNull, i + 1)).gameObject.SetActive(false);
                    // Writes the lineup entry's star count into the XunJi label of the same slot.
                    mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerWuJiangXunJi, i + 1)).GetComponent<UILabel>().text = msgFriendInfo.wj[i].stars.ToString(); 
                    CommonUtils.SetIcon(head, wujiangProperty.uBigHeadAtalsName, wujiangProperty.uBigHeadSpriteName);
                    CommonUtils.SetGoodsQualityIcon(background, (uint)wujiangProperty.mPinZhi);

                }else
                {
                    mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerEmBattleHeadInfo, i + 1)).gameObject.SetActive(false);
                    mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerWuJiangXunJi, i + 1)).gameObject.SetActive(false);
                    mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerEmBattleNull, i + 1)).gameObject.SetActive(true);
                    // Empty slots get a fixed frame sprite in place of a quality frame, so a frame
                    // left from an earlier open is overwritten.
                    CommonUtils.SetIcon(background, "JiChuTuBiao", "TY_pinzhikuang06");

                }
            }
                        
            RegistNonPersistenEvent();

            OpenPost();
        }

        /// <summary>
        /// Acts only when the panel is open, so extra calls do nothing. Event unregistering and
        /// member cleanup come before the UI object is destroyed and mUI2DBase is cleared, and
        /// ClosePost runs last.
        /// </summary>
        public override void Close()
        {
            if(mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;

                ClosePost("");
            }
        }

        /// <summary>
        /// Receiver callback passed in Init. It returns false for every event.
        /// </summary>
        bool OnEvent(Event evt)
        {
            return false;
        }

        public override void Update(float deltaTime)
        {

        }

        /// <summary>
        /// Delegate bound to the close button in Open.
        /// </summary>
        public void OnHideXiangXi(GameObject go)
        {
            Close();
        }

    }
}
