/*
 * Shows the Xia Gu battle result panel from the server's result message. Open builds the panel,
 * sorts players into the own-team or enemy table by comparing each team id with the local player's
 * Xia Gu formation team, and creates one XiaGuXianFengMarkInfo row per player. Close destroys
 * those rows and the panel. The two buttons both request a return to the main city and differ only
 * in the static isPlayAgain flag they set first. Init must run before Open so the event receiver
 * exists, and mState blocks a second open and a close while not open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace PridaTec
{
    class XiaGuXianFengMarkPanle : BaseUI
    {
        /// <summary>
        /// Holds references that exist only while the panel is open; it is created in Open and
        /// dropped in Close, and its Destory does nothing.
        /// </summary>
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

        #region  成员
        string mUIName = "BattlefieldMarkPanle";
        string mContinue = "Continue";
        string mBackCity = "Continue/BackCity";
        string mReplay = "Continue/Replay";
        string mEnemyPanle = "EnemyPanle";
        string mMinePanle = "MinePanle";
        string mTeamerPool = "TeamerPool";
        string mMyFlag = "MinePanle/InfoType/Flag";
        string mOtherFlag = "EnemyPanle/InfoType/Flag";
       /// <summary>
       /// Set by the two buttons just before the same back-to-city request, recording whether
       /// Replay or BackCity was pressed.
       /// </summary>
       public static  bool isPlayAgain;
        List<NetProto.MSgXiaGuResultPlayerInfo> listPlayerInfos = new List<NetProto.MSgXiaGuResultPlayerInfo>();
        NetProto.MsgXiaGuResult listXiaGuInfoMsg = new NetProto.MsgXiaGuResult();
        /// <summary>
        /// Rows created by Open; Close destroys and clears them, so a reopen starts with an empty
        /// list.
        /// </summary>
        List<XiaGuXianFengMarkInfo> listXiaGuXianFengMarkInfo = new List<XiaGuXianFengMarkInfo>();
        NonPersistenLogicMember mNonPersistenLogicMember = null;
        PersistenLogicMember mPersistenLogicMember = null;
        EventReceiver mEventReceiver = null;
        #endregion

        #region 系统函数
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

        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            // The receiver wraps OnEvent, which returns false for every event, and the register
            // methods are empty, so no event is handled by this panel.
            mEventReceiver = new EventReceiver(new LogicEventHandler(this.OnEvent));

            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        public void Open(NetProto.MsgXiaGuResult msg)
        {
            // The message is stored before the open check, so a second Open while already open
            // replaces the stored data but builds no new rows.
            listXiaGuInfoMsg = msg;
            listPlayerInfos = msg.playerinfo;
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = (UI2DBase)Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1500, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");

            mState = UIModulesState.open;

            mNonPersistenLogicMember.mEnemyRootTransform = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mEnemyPanle);
            mNonPersistenLogicMember.mMineRootTransform = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mMinePanle);

            mNonPersistenLogicMember.mEnemyTable = mNonPersistenLogicMember.mEnemyRootTransform.FindChild(mTeamerPool).GetComponent<UITable>();
            mNonPersistenLogicMember.mMineTable = mNonPersistenLogicMember.mMineRootTransform.FindChild(mTeamerPool).GetComponent<UITable>();

            // Each player goes to exactly one table. With teams 1 and 2 and local formation team
            // 1, team-1 players land in MinePanle and team-2 players in EnemyPanle.
            for (int i = 0; i < listPlayerInfos.Count; i++)
            {
                if (listPlayerInfos[i].teamid == PlayState.mainPlayer.mCompleteMember.EmBattles[(int)NetProto.eFormationType.FORMATION_TYPE_BATTLE_XIAGU].mTeamID)
                {
                    listXiaGuXianFengMarkInfo.Add(new XiaGuXianFengMarkInfo(mNonPersistenLogicMember.mMineTable, listPlayerInfos[i], listXiaGuInfoMsg));
                }
                else
                {
                    listXiaGuXianFengMarkInfo.Add(new XiaGuXianFengMarkInfo(mNonPersistenLogicMember.mEnemyTable, listPlayerInfos[i], listXiaGuInfoMsg));
                }
            }
            // Both buttons are bound through UIButtonDelayMgr with the same argument and a single
            // handler each.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(
                 this,
                 this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mBackCity).gameObject, 1, new UIEventListener.VoidDelegate[]
                 {
                     this.ContinueOnClick
                 });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(
                 this,
                 this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mReplay).gameObject, 1, new UIEventListener.VoidDelegate[]
                 {
                     this.RePlayOnClick
                 });
            // StarAnimation runs synchronously up to its first yield, so the Continue node is
            // shown within this call. mState is already open at this point, which its check
            // requires.
            GameManager.GetSingleton().StartCoroutine(StarAnimation());
            this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mMyFlag).gameObject.SetActive(false);
            this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mOtherFlag).gameObject.SetActive(false);
            RegistNonPersistenEvent();

            OpenPost();
        }

        public override void Close()
        {
            // Only an open panel is torn down, and the rows are destroyed before the 2D UI that
            // holds their parent tables.
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                if (listXiaGuXianFengMarkInfo.Count != 0)
                {
                    foreach (var item in listXiaGuXianFengMarkInfo)
                    {
                        item.DestroySelf();
                    }
                    listXiaGuXianFengMarkInfo.Clear();
                }
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
                ClosePost("");
            }
        }

        bool OnEvent(Event evt)
        {
            return false;
        }

        public override void Update(float deltaTime)
        {

        }

        /// <summary>
        /// Activates the Continue container only while the panel is open, then ends after one
        /// frame.
        /// </summary>
        IEnumerator StarAnimation()
        {
            if (mState == UIModulesState.open)
            {
                this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mContinue).gameObject.SetActive(true);
            }
            yield return null;
        }

        void ContinueOnClick(GameObject go)
        {
            isPlayAgain = false;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null);
        }

        void RePlayOnClick(GameObject go)
        {
            isPlayAgain = true;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null);
        }
        #endregion

    }
}
