/*
 * Shows another player's arena lineup. Init creates the event receiver once. Open builds a 2D UI,
 * fills in the player's name and fight value, and binds a close button. It then fills five lineup
 * slots from the message's wj list: each slot shows either a hero head, star count and quality
 * frame, or a placeholder. Close tears the UI down, and only when it is open.
 */
using System;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    /// <summary>
    /// 竞技场玩家信息
    /// </summary>
    class JJCPaiMingZhenRongUI : BaseUI
    {
        string mUIName = "JJCPaiMingZhenRong";
        string mZhanLi = "ZhanLi";
        string mName = "Name";
        /// <summary>
        /// Each {0} is filled with the 1-based slot number, so loop index 0 resolves to
        /// "ZhenRongInfo/1/Icon".
        /// </summary>
        string PlayerEmBattleHeadInfo = "ZhenRongInfo/{0}/Icon";
        string PlayerEmBattlePinZhi = "ZhenRongInfo/{0}/DiKuang";
        string PlayerEmBattleNull = "ZhenRongInfo/{0}/Null";
        string PlayerWuJiangXunJi = "ZhenRongInfo/{0}/Level";
        string mkill = "QuanPingZuDang";

        /// <summary>
        /// A new instance is created on every Open and destroyed and cleared on Close, so it lives
        /// only while the panel is open.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public void Destory()
            {
                
            }

        }
        private class PersistenLogicMember
        {
        }

        NonPersistenLogicMember mNonPersistenLogicMember;
        PersistenLogicMember mPersistenLogicMember;
        EventReceiver mEventReceiver;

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
        /// Runs once, before any Open, to create the persistent members and the receiver that
        /// routes events to OnEvent.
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
        /// Returns at once if already open, so a second call does not create a second UI.
        /// </summary>
        public void Open(MsgGetPlayerInfo msgFriendInfo)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            //创建UI
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_5000,
                                                            UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");

            mState = UIModulesState.open;

            // Both labels are set after Show and after the state becomes open.
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform,mName).text = msgFriendInfo.name;
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mZhanLi).text = msgFriendInfo.fight_value.ToString();

            // Clicking the full-screen blocking widget closes the panel through mCloseOnClick.
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetComponent<UIWidget>(mUI2DBase, mkill).gameObject, 9, mCloseOnClick);

            // Always fills five slots whatever the list length: with three wj entries, slots 1 to
            // 3 show heroes and slots 4 and 5 show the Null placeholder.
            for (int i = 0; i < 5; i++)
            {
                   WuJiangPropertyCfg itemCfg = null;

                   // Entries past wj.Count leave itemCfg null, and a null lookup result is handled
                   // the same way, as an empty slot.
                   if (i < msgFriendInfo.wj.Count)
                   {
                       itemCfg = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg((uint)msgFriendInfo.wj[i].index);
                   }
                UISprite headSpriteGo = null;
                UISprite dikuangSpriteGo = null;
               headSpriteGo = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, string.Format(PlayerEmBattleHeadInfo, i + 1));
               dikuangSpriteGo = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, string.Format(PlayerEmBattlePinZhi, i + 1));
               // Head and Level are shown and Null hidden for a filled slot; the else branch does
               // the exact opposite.
               if (itemCfg != null)
               {
                   mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerEmBattleHeadInfo, i + 1)).gameObject.SetActive(true);
                   mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerWuJiangXunJi, i + 1)).gameObject.SetActive(true);
                   mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerEmBattleNull, i + 1)).gameObject.SetActive(false);
                   // The Level label shows the hero's star count, not a level.
                   mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerWuJiangXunJi, i + 1)).GetComponent<UILabel>().text = msgFriendInfo.wj[i].stars.ToString();
                       
                   CommonUtils.SetIcon(headSpriteGo, itemCfg.uBigHeadAtalsName, itemCfg.uBigHeadSpriteName);
                   CommonUtils.SetGoodsQualityIcon(dikuangSpriteGo, (uint)itemCfg.mPinZhi);
               }
               else
               {
                   mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerEmBattleHeadInfo, i + 1)).gameObject.SetActive(false);
                   mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerWuJiangXunJi, i + 1)).gameObject.SetActive(false);
                   mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerEmBattleNull, i + 1)).gameObject.SetActive(true);
                   // An empty slot's frame is reset to a fixed sprite, so a quality frame from an
                   // earlier filled slot does not remain.
                   CommonUtils.SetIcon(dikuangSpriteGo, "JiChuTuBiao", "TY_pinzhikuang06");
               }
            }
               


            //注册界面事件
            RegistNonPersistenEvent();
            // OpenPost runs last, after the UI and all slots are built.
            OpenPost();
        }

        public void mCloseOnClick(GameObject go)
        {
            this.Close();
        }

        /// <summary>
        /// Acts only when open, so repeated calls do nothing. It clears the per-open members, hides
        /// and then destroys the UI, and calls ClosePost last.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {

                UnRegistNonPersistenEvent();

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
                ClosePost("");
            }
        }

        /// <summary>
        /// Returns false for every event, so no event is consumed here.
        /// </summary>
        private bool OnEvent(Event evt)
        {

            return false;
        }

        public override void Update(float deltaTime)
        {

        }

        /// <summary>
        /// Closes the panel, the same as mCloseOnClick.
        /// </summary>
        public void OnHideXiangXi(GameObject go)
        {
            this.Close();
        }

        

    }
}
