/*
 * Shows a scrolling list built from a MsgBeHelperList, and sends a speed-up request for a given
 * player id. Init creates the persistent members. Open builds the 2D UI, creates the shared static
 * per-opening data, then fills the list. Close tears that data and the UI down in reverse order.
 * The list uses NGUI's UIWrapContent: at most six item objects are created and recycled. The wrap
 * callback fades out the sprites in each item that fall past the end of the data.
 */
using System.Collections.Generic;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    class FWGonghuiUI : BaseUI
    {
        /// <summary>
        /// Static, so every instance and outside code share it. Open sets it and Close sets it back
        /// to null, so it is null whenever the UI is not open.
        /// </summary>
        public static NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;
        private EventReceiver mEventReceiver;

        private string mUIName = "";
        private string mWrapName = "";
        private string mItemName = "Template/TemplateListItem";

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
            mEventReceiver = new EventReceiver(this.OnEvent);
            mState = UIModulesState.init;
        }
        public override void UnInit()
        {
            UnRegistUpdate();
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }
        override public void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();
                // The per-opening data is destroyed and released before the 2D UI is hidden and
                // destroyed.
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

        public void Open(MsgBeHelperList info)
        {
            // A second Open while already open does nothing, so the UI and the per-opening data
            // are never created twice.
            if (mState == UIModulesState.open)
                return;
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_10000, UI2DBase.IntractiveWhitSceneType.Default);
            // The state becomes open before the list is filled, so wrap callbacks fired during
            // setup pass their open-state guard.
            mState = UIModulesState.open;
            RegistNonPersistenEvent();
            mUI2DBase.Show("");
            RefreshHlepdPlayerList(info);
        }

        //刷新好友数据
        private void RefreshHlepdPlayerList(MsgBeHelperList info)
        {
            // PlayCount and mGoodsCount both take the entry count; the wrap callback compares the
            // same number against itself.
            mNonPersistenLogicMember.PlayCount = info.playersid.Count;//呼唤列表的显示个数
            int len = info.playersid.Count;
            mNonPersistenLogicMember.mGoodsCount = len;
            GameObject Warp = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWrapName).gameObject;
            UIWrapContent m_wrapContent = mUI2DBase.GetComponent<UIWrapContent>(mUI2DBase.GameObject.transform, mWrapName);
            // Real indices run from -len up to 0, so the callback's realIndex is never positive
            // and -realIndex is a non-negative row offset.
            m_wrapContent.minIndex = -len;
            m_wrapContent.maxIndex = 0;
            m_wrapContent.onInitializeItem = WrapCallBackPlayList;
            GameObject item = ResourceControl.ResourceManager.LoadPrefabCareLocal(mItemName);
            // Caps the created objects at six; for example, len 10 gives 6 objects recycled by the
            // wrap, and len 3 gives 3.
            int maxlen = len > 6 ? 6 : len;
            for (int i = 0; i < maxlen; ++i)
            {
                GameObject go = GameObject.Instantiate(item) as GameObject;
                CommonUtils.AddChild(Warp, go);
                mNonPersistenLogicMember.mItems.Add(go);
                // Each item's click target is its child named after the loop index, "0" through
                // "5".
                UIEventListener.Get(mUI2DBase.GetTransform(go.transform, i.ToString()).gameObject).onClick = HelpPlayerClick;
            }
        }
        private void WrapCallBackPlayList(GameObject go, int wrapIndex, int realIndex)
        {
            // Close nulls the shared data, so a callback that arrives after closing must not touch
            // it.
            if (mState == UIModulesState.open)
            {
                // Overwritten each time the wrap recycles this object, so it always holds the
                // object's latest real index.
                mNonPersistenLogicMember.mItemRealIndex[go] = realIndex;

                for (int i = 0; i < mNonPersistenLogicMember.PlayCount; ++i)
                {
                    // Sprites named "1" to PlayCount stay visible while the row offset plus i is
                    // within the data. For example, with 5 entries and realIndex -2, i = 0..2
                    // gives 2, 3, 4 (shown) and i = 3, 4 gives 5, 6 (alpha 0.002).
                    if (-realIndex + i < mNonPersistenLogicMember.mGoodsCount)
                    {
                        RefreshPlayerUI();
                        mUI2DBase.GetComponent<UISprite>(go.transform, (i+1).ToString()).alpha = 1;
                    }
                    else
                    {
                        mUI2DBase.GetComponent<UISprite>(go.transform, (i + 1).ToString()).alpha = 0.002f;
                    }
                }
            }
        }
        private void HelpPlayerClick(GameObject obj)
        {
        }
        /// <summary>
        /// Works like RefreshHlepdPlayerList, but counts HelpLog entries and binds the log wrap
        /// callback instead.
        /// </summary>
        private void RefreshHlepdPlayerLogList(MsgBeHelperList info)
        {
            mNonPersistenLogicMember.PlayCount = info.HelpLog.Count;//呼唤列表的显示个数
            int len = info.HelpLog.Count;
            mNonPersistenLogicMember.mGoodsCount = len;
            GameObject Warp = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWrapName).gameObject;
            UIWrapContent m_wrapContent = mUI2DBase.GetComponent<UIWrapContent>(mUI2DBase.GameObject.transform, mWrapName);
            m_wrapContent.minIndex = -len;
            m_wrapContent.maxIndex = 0;
            m_wrapContent.onInitializeItem = WrapCallBackPlayLogList;
            GameObject item = ResourceControl.ResourceManager.LoadPrefabCareLocal(mItemName);
            int maxlen = len > 6 ? 6 : len;
            for (int i = 0; i < maxlen; ++i)
            {
                GameObject go = GameObject.Instantiate(item) as GameObject;
                CommonUtils.AddChild(Warp, go);
                mNonPersistenLogicMember.mItems.Add(go);
                UIEventListener.Get(mUI2DBase.GetTransform(go.transform, i.ToString()).gameObject).onClick = HelpPlayerClick;
            }
        }
        private void WrapCallBackPlayLogList(GameObject go, int wrapIndex, int realIndex)
        {
            if (mState == UIModulesState.open)
            {
                mNonPersistenLogicMember.mItemRealIndex[go] = realIndex;
                for (int i = 0; i < mNonPersistenLogicMember.PlayCount; ++i)
                {
                    if (-realIndex + i < mNonPersistenLogicMember.mGoodsCount)
                    {
                        mUI2DBase.GetComponent<UISprite>(go.transform, (i + 1).ToString()).alpha = 1;
                        RefreshLogUI();
                    }
                    else
                    {
                        mUI2DBase.GetComponent<UISprite>(go.transform, (i + 1).ToString()).alpha = 0.002f;
                    }
                }
            }
        }
        private void RefreshPlayerUI()
        {

        }
        private void RefreshLogUI()
        {

        }
        //实现帮助请求
        public void SendHelpPlayer(int playerid)
        {
            // Wraps the player id in a request message and sends it on the client-to-server
            // session.
            MsgFuWenPowSpeedUp msg = new MsgFuWenPowSpeedUp();
            msg.playerid = playerid;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgrequestFuWenPowSpeedUp, msg, ENetSession.ENS_C2S);
        }

        /// <summary>
        /// Per-opening data, created by Open and released by Close.
        /// </summary>
        public class NonPersistenLogicMember
        {
            public int mGoodsCount;
            public List<GoodsPropertyCfg> mAllGoods = new List<GoodsPropertyCfg>();
            public List<GameObject> mItems = new List<GameObject>();
            public Dictionary<GameObject, int> mItemRealIndex = new Dictionary<GameObject, int>();
            public int PlayCount;
            public int LogCount;
            public void Destory()
            {
            }
        }

        private class PersistenLogicMember
        {
        }
    }
}
