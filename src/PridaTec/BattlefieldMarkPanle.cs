/*
 * Shows the end-of-battle score screen for a CMsgDuoQiResult. Open splits the message's players
 * into a friendly and an enemy UITable, creating one BattlefieldMarkInfo row for each, then binds
 * the back and replay buttons and reveals the Continue group. Close destroys every row and the UI.
 * Both buttons send the same request to go back to the main city, and replay also sets the static
 * isPlayAgain flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ResourceControl;
using NetProto;

namespace PridaTec
{
    class BattlefieldMarkPanle : BaseUI
    {
        /// <summary>
        /// Static, so it is shared and outlives this panel. The replay button sets it to true, and
        /// nothing in this class resets it.
        /// </summary>
        public static bool isPlayAgain=false;
        //--------------ui-------------
        private string mUIName = "BattlefieldMarkPanle";

        string mContinue = "Continue";
        string mBackCity = "Continue/BackCity";
        string mReplay = "Continue/Replay";
        string mEnemyPanle = "EnemyPanle";
        string mMinePanle = "MinePanle";
        string mTeamerPool = "TeamerPool";

        List<CMsgDuoQiPlayer> listPlayerInfos = new List<CMsgDuoQiPlayer>();

        CMsgDuoQiResult listDuoQiInfoMsg = new CMsgDuoQiResult();

        /// <summary>
        /// Rows built by the current session. Close destroys them and clears the list so a later
        /// Open starts empty.
        /// </summary>
        List<BattlefieldMarkInfo> listBattlefieldMarkInfo = new List<BattlefieldMarkInfo>();

        private class NonPersistenLogicMember
        {
            public Transform mEnemyRootTransform;
            public Transform mMineRootTransform;
            public UITable mEnemyTable;
            public UITable mMineTable;

            public void Destory()
            {
            }
        }

        private class PersistenLogicMember
        {
        }

        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;

        private EventReceiver mEventReceiver;

        #region Init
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
        #endregion

        #region Public

        //1.init
        override public void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();

            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        //2. unInit
        override public void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        public void Open(CMsgDuoQiResult msg)
        {
            // The message is stored before the open-state check, so a second Open while open
            // updates these fields but builds no rows.
            listDuoQiInfoMsg = msg;
            listPlayerInfos = msg.playerinfo;
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            //加载ui
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1500, UI2DBase.IntractiveWhitSceneType.Default);

            mUI2DBase.Show("");

            // The state is set to open before the rows are built and before StarAnimation starts,
            // since StarAnimation only reveals Continue when open.
            mState = UIModulesState.open;

            mNonPersistenLogicMember.mEnemyRootTransform = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mEnemyPanle);
            mNonPersistenLogicMember.mMineRootTransform = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mMinePanle);
            mNonPersistenLogicMember.mEnemyTable = mNonPersistenLogicMember.mEnemyRootTransform.FindChild(mTeamerPool).GetComponent<UITable>();
            mNonPersistenLogicMember.mMineTable = mNonPersistenLogicMember.mMineRootTransform.FindChild(mTeamerPool).GetComponent<UITable>();

            for (int i = 0; i < listPlayerInfos.Count; i++)
            {
                // A player whose teamid equals the team id in EmBattles[3] goes into the MinePanle
                // table, and all others go into EnemyPanle. Each row gets the full result message
                // so it can check the honor lists.
                if (listPlayerInfos[i].teamid == PlayState.mainPlayer.mCompleteMember.EmBattles[3].mTeamID)
                {
                    listBattlefieldMarkInfo.Add(new BattlefieldMarkInfo(mNonPersistenLogicMember.mMineTable, listPlayerInfos[i], listDuoQiInfoMsg));
                }
                else
                {
                    listBattlefieldMarkInfo.Add(new BattlefieldMarkInfo(mNonPersistenLogicMember.mEnemyTable, listPlayerInfos[i], listDuoQiInfoMsg));
                }
            }

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBackCity).gameObject, 1, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(ContinueOnClick) }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mReplay).gameObject, 1, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(RePlayOnClick) }, null, null, false);
            // Unity runs the coroutine up to its first yield inside StartCoroutine, so Continue is
            // activated during Open.
            GameManager.GetSingleton().StartCoroutine(StarAnimation());

            RegistNonPersistenEvent();

            OpenPost();
        }

        //2.close
        override public void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                // Each row is destroyed before the UI root is, then the list is cleared so the
                // next Open starts from zero rows.
                if (listBattlefieldMarkInfo.Count != 0)
                {
                    foreach (BattlefieldMarkInfo item in listBattlefieldMarkInfo)
                    {
                        item.DestroySelf();
                    }
                    listBattlefieldMarkInfo.Clear();
                }

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);

                mUI2DBase = null;

                mState = UIModulesState.close;
                ClosePost("");
            }
        }
        #endregion

        #region private
        private bool OnEvent(Event evt)
        {
            return false;
        }
        public override void Update(float deltaTime)
        {

        }
        /// <summary>
        /// Single step: it shows Continue if the panel is still open, then yields once and ends.
        /// </summary>
        private IEnumerator StarAnimation()
        {
            if (mState == UIModulesState.open)
            {   
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mContinue).gameObject.SetActive(true);
            }
            yield return null;
        }
	 
	    private void ContinueOnClick(GameObject go)
	    {
            // Sends the back-to-main-city request with no payload; the panel itself is not closed
            // here.
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null, ENetSession.ENS_C2S);
	    }

        private void RePlayOnClick(GameObject go)
        {
            // Same request as ContinueOnClick; only the isPlayAgain flag tells the two apart.
            isPlayAgain = true;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null, ENetSession.ENS_C2S);
        }
	    #endregion
    }
}
