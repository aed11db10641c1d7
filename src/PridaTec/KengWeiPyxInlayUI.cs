/*
 * Builds and runs a 2D panel that shows three PyxInlaySite slots for one selected eFormationJob.
 * Open creates fresh per-session state and the UI. It wraps the children named "1" to "3" under
 * JobPyxRoot and PyxEffect as slots, then fills them through RefreshContent. Later selections come
 * from the SwichKengWei event or a direct OnClickTabCallBack call, and server put-on results come
 * through PutOnOrOffFromSrv. Close tears the panel down and drops the per-session state. Init must
 * run before Open, because Open registers on the EventReceiver that Init creates.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProto;


namespace PridaTec
{
    public class KengWeiPyxInlayUI : BaseUI
    {
        /// <summary>
        /// Background texture names, indexed in RefreshContent by the job's offset from
        /// EFJ_FirstChainman. For example, EFJ_FirstChainman itself gives index 0, "MW_dipan01".
        /// The offset must be 0 to 4 for the lookup to succeed.
        /// </summary>
        private static string[] mIconTexRes = { "MW_dipan01", 
                                                "MW_dipan03", 
                                                "MW_dipan04",
                                                "MW_dipan05",
                                                "MW_dipan06"};
                                        
        /// <summary>
        /// Prefab name passed to Create2DUI. The strings below it are child names looked up under
        /// that prefab's root.
        /// </summary>
        private string mUIName = "KengWeiPyxInlay";
        private string mJobPyx = "JobPyxRoot";
        private string mIcon = "Icon";
        private string mPyxEffect = "PyxEffect";
       
        private string mPyxPackageBtn = "PyxPackage";
        private string mPyxComposeBtn = "PyxCompose";

        /// <summary>
        /// Per-session state, created in Open and cleared then set to null in Close, so it is null
        /// whenever the panel is closed.
        /// </summary>
        public NonPersistenLogicMember mNonPersistenLogicMember = null;
        private EventReceiver mEventReceiver = null;
        /// <summary>
        /// Holds the current job and the slot wrappers. The array length of 3 fixes how many
        /// numbered children Open looks up.
        /// </summary>
        public class NonPersistenLogicMember
        {
            public NetProto.eFormationJob mCurSelectJob = eFormationJob.EFJ_MainCommander;
            public PyxInlaySite[] mPyxInlaySite = new PyxInlaySite[3];

            /// <summary>
            /// Puts the selection back to EFJ_MainCommander and drops every slot reference.
            /// </summary>
            public void Destroy()
            {
                mCurSelectJob = eFormationJob.EFJ_MainCommander;

                for (int i = 0; i < mPyxInlaySite.Length; i++)
                {
                    mPyxInlaySite[i] = null;
                }
            }
        } 

        public override void Init()
        {
            mState = UIModulesState.init;
            // The receiver routes events to OnEvent. The SwichKengWei subscription itself is made
            // per open, not here.
            mEventReceiver = new EventReceiver(OnEvent);
        }

        public override void UnInit()
        {
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        public void Open(NetProto.eFormationJob job)
        {
            // A second Open while already open returns early, so it neither rebuilds the UI nor
            // changes the selection.
            if (mState == UIModulesState.open)
                return;

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mNonPersistenLogicMember.mCurSelectJob = job;

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

            var jobPyx = mUI2DBase.GameObject.transform.FindChild(mJobPyx);
            var pyxEffect = mUI2DBase.GameObject.transform.FindChild(mPyxEffect);
            // Slot i wraps the children named i+1 under both roots and gets site number i+1. For
            // example, i = 0 uses "1" and site 1.
            for (int i = 0; i < mNonPersistenLogicMember.mPyxInlaySite.Length; i++)
            {
                mNonPersistenLogicMember.mPyxInlaySite[i] = new PyxInlaySite(this, jobPyx.FindChild((i + 1).ToString()).gameObject, pyxEffect.FindChild((i + 1).ToString()), i + 1);
            }


            // The first draw happens before the buttons are bound and before the panel is shown.
            RefreshContent(job);

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPyxPackageBtn).gameObject,
                (int)UIButtonDelayMgr.ButtonType.BT_Normal, OnClickPyxPackage);

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPyxComposeBtn).gameObject,
                (int)UIButtonDelayMgr.ButtonType.BT_Normal, OnClickPyxCompose);


            mUI2DBase.Show("");

            mState = UIModulesState.open;

            TopUI topUI = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>();
            // Makes OnClickClose the top bar's back handler, with string 100683 and four money
            // types. Close unregisters it again.
            topUI.RegisterBackEvent(this.OnClickClose, StrTable.getStr (100683, "Code.txt"), new List<PublicEnum.MoneyType>() { PublicEnum.MoneyType.MT_MLJC, PublicEnum.MoneyType.MT_RedDiamond, PublicEnum.MoneyType.MT_BlueDiamond, PublicEnum.MoneyType.MT_JinBi });

            RefershTabRedPoint();

            // Subscribes only after the state is open and the per-session state exists, since the
            // handler writes into that state.
            mEventReceiver.RegisterEvent(EEventName.SwichKengWei);
			OpenPost ();
        }

        public override void Close()
        {
            // Acts only when open. It releases the back handler, destroys the UI, clears the
            // state, then unsubscribes from SwichKengWei.
            if (mState == UIModulesState.open)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mNonPersistenLogicMember.Destroy();
                mNonPersistenLogicMember = null;
                mUI2DBase = null;
                mState = UIModulesState.close;

                mEventReceiver.UnregisterEvent(EEventName.SwichKengWei);
				ClosePost ("");
            }
        }

        void OnClickClose(GameObject go)
        {
            // Closes the HunSiCaoZuo module before closing this one.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HunSiCaoZuo>().Close();
            this.Close();
        }

        /// <summary>
        /// Returns true for every event. Only SwichKengWei does any work: its "mJob" parameter
        /// becomes the new selection.
        /// </summary>
        bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            switch (name)
            {
                case EEventName.SwichKengWei:
                    OnClickTabCallBack((eFormationJob)evt.GetParam("mJob"));
                    break;
            }
            return true;
        }

        void OnClickPyxPackage(GameObject go)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PyxPackage>().Open(null, false);
        }

        void OnClickPyxCompose(GameObject go)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PyxComposeUI>().Open();
        }

        /// <summary>
        /// Always stores the job, but redraws only for jobs other than EFJ_MainCommander. Choosing
        /// that job leaves the previous content on screen.
        /// </summary>
        public void OnClickTabCallBack(NetProto.eFormationJob job)
        {
            mNonPersistenLogicMember.mCurSelectJob = job;
            if (job != NetProto.eFormationJob.EFJ_MainCommander)
            {
                RefreshContent(job);
            } 
        }

        /// <summary>
        /// Ignored while closed. When open, it redraws content and red points only if the message's
        /// kw_index equals the current selection; a change to another job's slot leaves the display
        /// as it is.
        /// </summary>
        public void PutOnOrOffFromSrv(NetProto.MsgMoWenPutOn info)
        {
            if (mState != UIModulesState.open)
                return;

            if (mNonPersistenLogicMember.mCurSelectJob == info.mw_index.kw_index)
            {
                RefreshContent(mNonPersistenLogicMember.mCurSelectJob);
                RefershTabRedPoint();
            }
        }

        /// <summary>
        /// Guarded by the open state, so callers may use it at any time.
        /// </summary>
        public void RefershTabRedPoint()
        {
            if (mState != UIModulesState.open)
                return;
        }

        /// <summary>
        /// Needs an open UI. It queues the job's Icon texture through the delay manager, also
        /// passing "MW_dipan_TY_Alpha", then has each of the three slots refresh for the same job.
        /// </summary>
        public void RefreshContent(NetProto.eFormationJob job)
        {
            var jobPyx = mUI2DBase.GameObject.transform.FindChild(mJobPyx);
            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, jobPyx.FindChild(mIcon).gameObject.GetComponent<UITexture>(), mIconTexRes[(int)(job - NetProto.eFormationJob.EFJ_FirstChainman)], "MW_dipan_TY_Alpha", UIAssetDelayCommandMgr.DelayFactor.Factor2);

            for (int i = 0; i < mNonPersistenLogicMember.mPyxInlaySite.Length; i++)
            {
                mNonPersistenLogicMember.mPyxInlaySite[i].Refresh(job);
            }
        }
    }
}
