/*
 * Shows a 2D panel named by mUIName, at depth Level_10000, under an init, open, close and uninit
 * state machine kept in mState. Init creates the persistent holder and the event receiver. Open
 * builds a fresh non-persistent holder and the panel, then shows it. Close tears both down in
 * reverse order. RefreshFuwen reads a general's data by id and writes empty text into one
 * AttriList label per rune in that general's normal-formation rune list.
 */
using System.Collections.Generic;
using NetProto;
using UnityEngine;

namespace PridaTec
{
    internal class BuZhenFuwenFumoUI : BaseUI
    {
        string mUIName = "";

        //非持久数据
        public class NonPersistenLogicMember
        {
            public UILabel Attack;
            public UILabel Spell;
            public UILabel Attack1;
            public UILabel Spell1;
            public UILabel Attack2;
            public UILabel Spell2;
            public List<UILabel> AttriList;

            public void Destory()
            {   
            }
        }
        /// <summary>
        /// Because this holder is static, every instance of the class and any outside code see the
        /// same one. Open replaces it and Close sets it back to null.
        /// </summary>
        public static NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;
        private EventReceiver mEventReceiver;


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
            mState = UIModulesState.init;
        }

        //释放
        public override void UnInit()
        {
            // UnInit unregisters updates and persistent events before it drops the receiver and
            // marks the module unInit. It does not close an open panel.
            UnRegistUpdate();
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        //关闭
        public override void Close()
        {
            // Teardown runs only from the open state, so calling Close twice, or calling it before
            // Open, does nothing.
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                // The holder is cleared after Destory, and the next Open creates a new one.
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                // The panel is hidden and then handed back to UIManager for destruction. The
                // reference is then cleared so no later call reaches the destroyed panel.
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

        //刷新
        public override void Update(float deltaTime)
        {
        }

        //打开
        public void Open(int wujiangid)
        {
            // A second Open while the panel is already up is ignored, which keeps the current
            // panel and holder.
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_10000, UI2DBase.IntractiveWhitSceneType.Default);
            mState = UIModulesState.open;

            RegistNonPersistenEvent();
         
            mUI2DBase.Show("");
        }

        void RefreshFuwen(int wujiangid)
        {
            
            WuJiangInfo wuJiangInfo = PlayState.mainPlayer.GetWuJiangDataByID(wujiangid);
            // The loop runs once per rune in the normal-formation list. For example, three runes
            // blank AttriList[0] through AttriList[2].
            for (int i = 0; i < wuJiangInfo.Fuwen[eFormationType.FORMATION_TYPE_NORMAL].Count; i++)
            {
                mNonPersistenLogicMember.AttriList[i].text = "";
            }
        }

        void ChangeClick(GameObject obj)
        {
        }
    }
}
