/*
 * Shows a detail panel for one union member in two passes. Open builds the 2D UI, fills the
 * portrait, frame and text labels from the UnionMemberInfo it is given, then sends a friend-info
 * request keyed by the member's Guid. refresh later fills the duan wei label and five lineup slots
 * from a MsgGetPlayerInfo. The UI handle mUI2DBase and the state field tie Open, refresh and Close
 * together: Open sets both and Close clears them, so refresh belongs between the two.
 */
using System;
using System.Linq;
using NetProto;
using UnityEngine;


namespace PridaTec
{
    public class UnionChengYuanInfo : BaseUI
    {
        private string mUIName = "FriendXiangXiInfo";

        public static String UnionIcon = "";

        /// <summary>
        /// Holds per-opening state. Open creates a new one and Close destroys it and drops it, so
        /// it exists only while the panel is open.
        /// </summary>
        public class NonPersistenLogicMember
        {
            public void Destory()
            {

            }
        };


        //界面路径
        private string XiangXiTouXiang = "TouXiangSprite";
        private string XiangXiName = "Name";
        private string XiangXiVIP = "VIP";
        private string XiangXiLevel = "Level";
        private string XiangXiGonghuiName = "GonghuiName";
        private string XiangXiServerName = "ServerName";
        private string XiangXiID = "ID";
        private string DuanWei = "DuanWei";

        //阵容结构
        private string XiangXiFightValue = "FightValue";

        //关闭按钮
        private string XiangXiGuanBiAnNiu = "GuanBiAnNiu";

        /// <summary>
        /// These slot path templates take a 1-based slot number, so string.Format with index + 1
        /// turns slot 0 into ZhenRongInfo/1/TouXiang.
        /// </summary>
        private string PlayerEmBattleHeadInfo = "ZhenRongInfo/{0}/TouXiang";
        public NonPersistenLogicMember mNonPersistenLogicMember;
        private string PlayerEmBattlePinZhi = "ZhenRongInfo/{0}/Kuang";
        private string PlayerEmBattleNull = "ZhenRongInfo/{0}/Null";
        private string PlayerWuJiangXunJi = "ZhenRongInfo/{0}/XunJi";

        private void RegistNonPersistenEvent()
        {

        }
        private void UnRegistNonPersistenEvent()
        {
        }

        private EventReceiver mEventReceiver;

        /////////////////////////////////////////基类方法///////////////////////

        public override void Init()
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mState = UIModulesState.init;
        }
        public override void UnInit()
        {
            UnRegistUpdate();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }
        /// <summary>
        /// Returns at once unless the panel is open, so repeated calls do nothing. Otherwise it
        /// hides the UI before handing it to the UIManager to destroy, then nulls the handle and
        /// marks the state closed so a later Open starts fresh.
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
            Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
            mUI2DBase = null;
            mState = UIModulesState.close;
        }
        //////////////////////////////////////////////////////////////////////////
        //事件处理
        //////////////////////////////////////////////////////////////////////////
        private bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();
            return false;
        }

        public override void Update(float deltaTime)
        {
        }

        //打开场景
        public void Open(UnionMemberInfo info)
        {
            // A second Open while the panel is already open keeps the current panel and ignores
            // the new member info.
            if (mState == UIModulesState.open)
                return;

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
            mState = UIModulesState.open;

            RegistNonPersistenEvent();

            mUI2DBase.Show("");

            // The close button is bound through UIButtonDelayMgr with a value of 4, and its
            // handler back only calls Close.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, XiangXiGuanBiAnNiu).gameObject, 4, new UIEventListener.VoidDelegate[]
            {
                this.back
            });

            // ResId is cast to uint to look up the head image whose atlas and sprite are set on
            // the portrait below.
            PlayerHeadImg img = Player.GetHeadImg((uint)info.ResId);
            

            ArenaRankListItem.RefreshTouXiangKuang(mUI2DBase.GameObject, info.touxiangkuangid);


            CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, XiangXiTouXiang), img.headImgAltas, img.headImg);

            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, XiangXiName).text = info.Name;
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, XiangXiVIP).text = info.Vip.ToString();
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, XiangXiLevel).text = info.Level.ToString();
            // The union name comes from the main player's own union details, not from info.
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, XiangXiGonghuiName).text = PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.Name;
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, XiangXiID).text = info.Guid.ToString();
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, XiangXiFightValue).text = info.Fight_power.ToString();

            // Asks the server for this member's player record by Guid. The duan wei label and the
            // lineup slots are filled only by refresh.
            MsgInt sendInfo = new MsgInt();
            sendInfo.value = info.Guid;
            NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgGetFriendInfo, sendInfo, ENetSession.ENS_C2S);

        }

        /// <summary>
        /// Expects Open to have run, since every lookup goes through mUI2DBase, which Close sets to
        /// null.
        /// </summary>
        public void refresh(MsgGetPlayerInfo msgGetPlayerInfo)
        {

            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, DuanWei).text = Singleton<ArenaStagePropertyMgr>.GetSingleton().GetArenaStageName(msgGetPlayerInfo.arena_team);


            // Always walks five slots. When wj holds fewer heroes, say three, slots 4 and 5 get no
            // cfg and are shown as empty, and any entries past the fifth are ignored.
            for (int index = 0; index < 5; index++)
            {

                WuJiangPropertyCfg cfg = null;
                if (index < msgGetPlayerInfo.wj.Count)
                {
                    // A config lookup that returns null takes the same empty-slot branch as a
                    // missing hero.
                    cfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)msgGetPlayerInfo.wj[index].index);
                }


                //显示角色头像
                UISprite HeadImg = null;
                UISprite HeadPinzhi = null;
                HeadImg = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, string.Format(PlayerEmBattleHeadInfo, index + 1));
                HeadPinzhi = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, string.Format(PlayerEmBattlePinZhi, index + 1));
                // For a filled slot, this shows the portrait and the star label, hides the empty
                // marker, writes the hero's star count, and sets the portrait and quality frame
                // from the config.
                if (cfg != null)
                {
                    mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerEmBattleHeadInfo, index + 1)).gameObject.SetActive(true);
                    mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerWuJiangXunJi, index + 1)).gameObject.SetActive(true);
                    mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerEmBattleNull, index + 1)).gameObject.SetActive(false);
                    mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerWuJiangXunJi, index + 1)).GetComponent<UILabel>().text=msgGetPlayerInfo.wj[index].stars.ToString();

                    CommonUtils.SetIcon(HeadImg, cfg.uBigHeadAtalsName, cfg.uBigHeadSpriteName);
                    CommonUtils.SetGoodsQualityIcon(HeadPinzhi, (uint)((int)cfg.mPinZhi));



                }
                else
                {
                    mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerEmBattleHeadInfo, index+1)).gameObject.SetActive(false);
                    mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerWuJiangXunJi, index + 1)).gameObject.SetActive(false);
                    mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerEmBattleNull, index + 1)).gameObject.SetActive(true);

                    // For an empty slot, the quality frame gets a fixed sprite from the
                    // JiChuTuBiao atlas instead of a hero quality.
                    CommonUtils.SetIcon(HeadPinzhi, "JiChuTuBiao", "TY_pinzhikuang06");
                }


            }

        }
        //按钮的点击回调
        void back(GameObject obj)
        {
            Close();
        }

    }
}
