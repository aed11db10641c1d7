/*
 * Shows a button at depth Level_10000000. Clicking it closes this window and also closes the
 * GuideUI module with Close(true). It follows the same Init/UnInit and Open/Close lifecycle as the
 * other UI modules: Open creates the UI and binds the button, and Close destroys it.
 */
using UnityEngine;

namespace PridaTec
{
    public class TiaoGuoGuideUI : BaseUI
    {
        private string mUIName = "TiaoGuoGuideUI";

        #region AssetName
        /// <summary>
        /// Path of the clickable object, relative to the created UI root.
        /// </summary>
        private string mLable = "Btn";
        #endregion
        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;
        private EventReceiver mEventReceiver;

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

        public void Open()
        {
            // Returns early while open, so the button is never bound twice on one UI.
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.singleton.Create2DUI(mUIName, UI2DBase.DepthLevel.Level_10000000, UI2DBase.IntractiveWhitSceneType.Default);
            // The click is bound before Show, with the same arguments pattern as the OK button in
            // TeamLevelUpUI.
            Singleton<UIButtonDelayMgr>.singleton.Bind(this, CommonUtils.GetGameObject(mUI2DBase, mLable), 9, CloseOnClick);
            mUI2DBase.Show("");
            mState = UIModulesState.open;
            RegistNonPersistenEvent();
        }

        public override void Close()
        {
            // Teardown runs only while open, so a repeated Close does nothing.
            if (mState == UIModulesState.open)
            {
                //反注册事件
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.singleton.Destory2DUI(mUI2DBase);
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
            // Closes this window first, then looks up GuideUI through NewUIModulesManager and
            // closes it with true.
            Close();
            Singleton<NewUIModulesManager>.singleton.GetUIModules<GuideUI>().Close(true);
        }


        private class NonPersistenLogicMember
        {
            public void Destory()
            {

            }
        }

        private class PersistenLogicMember
        {

        }
    }
}
