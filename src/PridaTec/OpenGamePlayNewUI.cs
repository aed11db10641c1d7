/*
 * Shows a panel announcing a newly opened game feature, chosen by the id passed to Open. Init
 * creates the long-lived holder and the event receiver once. Each Open makes a fresh
 * NonPersistenLogicMember to cache the panel's widgets and coroutine handle, creates the 2D view,
 * fills it through RefreshUI and starts a delayed particle effect. Close stops the coroutine,
 * drops the per-open holder and destroys the view. Both are guarded by mState, so repeated calls
 * do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using NetProto;
using ResourceControl;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    ///     打开玩法
    /// </summary>
    class OpenGamePlayNewUI : BaseUI
    {
        private string mUIName = "OpenGamePlayNewUI";

        private string mCloseBtn = "CloseBtn";
        private string mPartic = "Effect";

        private string mIcon = "Icon";
        private string mSysName = "SysString/SysName";
        private string mSysDis = "SysString/SysDis";
        private string mSysDis1 = "SysString/SysDis1";

        /// <summary>
        /// Holds everything that lives for only one opening of the panel; Close discards it and
        /// Open makes a new one.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public Coroutine mStarAnimation;
            public Transform Effect;
            public UITexture Icon;
            public UILabel SysName;
            public UILabel SysDis;
            public UILabel SysDis1;
            /// <summary>
            /// The effect coroutine runs on the GameManager, not on this panel, so it keeps going
            /// after the view is destroyed unless it is stopped here.
            /// </summary>
            public void Destory()
            {
                if (mStarAnimation != null)
                {
                    GameManager.GetSingleton().StopCoroutine(mStarAnimation);
                    mStarAnimation = null;
                }
            }
        }

        private class PersistenLogicMember
        {
        }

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

        public override void Close()
        {
            // Only an open panel has a live holder and view to release, so a second Close, or one
            // before Open, touches no null fields.
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();
                // The coroutine is stopped before the view is destroyed, so CreatPar cannot resume
                // and look up the Effect child in a view that no longer exists.
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }

        private bool OnEvent(Event evt)
        {
            return false;
        }

        public void Open(int id)
        {
            // A second Open while open is ignored, so a different id passed then does not change
            // the panel.
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mState = UIModulesState.open;
            RegistNonPersistenEvent();
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCloseBtn).gameObject, 4, new UIEventListener.VoidDelegate[] { CloseClick });
            // The widgets must be cached before RefreshUI runs at the end of Open, since it writes
            // straight into them.
            mNonPersistenLogicMember.Icon = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mIcon).GetComponent<UITexture>();
            mNonPersistenLogicMember.SysName = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSysName).GetComponent<UILabel>();
            mNonPersistenLogicMember.SysDis = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSysDis).GetComponent<UILabel>();
            mNonPersistenLogicMember.SysDis1 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSysDis1).GetComponent<UILabel>();
            mNonPersistenLogicMember.mStarAnimation = GameManager.GetSingleton().StartCoroutine(CreatPar());
            UISoundManager.GetSingleton().PlayUISound("UISounds/UIS_008", UISoundManager.UISoundType._force);
            RefreshUI(id);
        }

        void RefreshUI(int id)
        {
            // The feature's own config supplies the texts, and its Opnelevel field is the key for
            // the opening-condition entry that names the icon texture.
            var cfg = UpcomingListkMrg.GetSingleton().GstSysOpenParm(id);
            var opcfg = OpeningConditionProperty.GetSingleton().GetOpeningConditionById(cfg.Opnelevel);
            CommonUtils.SetUIMainTexture(mNonPersistenLogicMember.Icon, opcfg.logTex);
            // The alpha texture name is the main texture name with "_Alpha" appended, e.g. "abc"
            // becomes "abc_Alpha".
            CommonUtils.SetUIAlphaTexture(mNonPersistenLogicMember.Icon, opcfg.logTex + "_Alpha");
            mNonPersistenLogicMember.SysName.text = cfg.SysName;
            mNonPersistenLogicMember.SysDis.text = cfg.Dis;
            mNonPersistenLogicMember.SysDis1.text = cfg.Dis1;
        }

        void CloseClick(GameObject obj)
        {
            Close();
        }

        IEnumerator CreatPar()
        {
            // WaitForSecondsRealtime counts unscaled time, so the 0.3 second delay holds even if
            // Time.timeScale changes.
            yield return new WaitForSecondsRealtime(0.3f);
            mNonPersistenLogicMember.Effect = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPartic);
            mNonPersistenLogicMember.Effect.GetComponent<NGUIParticle>().HandleCreate();
            mNonPersistenLogicMember.Effect.GetChild(0).localPosition = Vector3.zero;
        }
    }
}
