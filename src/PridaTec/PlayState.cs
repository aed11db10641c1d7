/*
 * Keeps the play-mode state: the current region, instance info, the battle controller and an event
 * receiver bound to OnEvent when the state is built. It reports itself as the play state and
 * stores the state to move to. A static helper posts an event carrying an unlock ID and sets a
 * shared flag for one ID.
 */
using NetProto;
using UnityEngine;
using PridaTec;

namespace PridaTec
{
    public partial class PlayState : IGameState
    {
        /// <summary>
        /// Static, so every PlayState instance sees the same player.
        /// </summary>
        public static MainPlayer mainPlayer;
        public bool isplayChat = false;
        GameStateType stateTo;
        EventReceiver eventReceiver;
        private int mNET_CCMsgQuestFirstEnterRegionID = -1;
        private int mNET_CCMsgLevelLoadFinishID = -1;
        bool bFirstEnterGameWorld;
        bool bNeedShowInGameNotice = false; //是否进入游戏的时候需要显示游戏公告
        Region mRegion;
        CCSMsgFBInfo mFbInfo;

        public Region Region
        {
            get { return mRegion; }
        }

        public CCSMsgFBInfo FbInfo
        {
            get { return mFbInfo; }
        }

        public BaseController BattleController
        {
            get { return battleController; }
            set { battleController = value; }
        }

        Coroutine mCoroutine;
        public int mNeedCloseLoadingUI; //打开关太频繁，需要记录,不依赖load finish 1
        private BaseController battleController;
        public float mPostLevelLoadFinish;

        public static bool isUnionOpen = false;

        public PlayState()
        {
            // Event handling starts here, so OnEvent can be called once the receiver is
            // registered.
            eventReceiver = new EventReceiver(OnEvent);
            bFirstEnterGameWorld = true;
            mRegion = null;
        }

        public GameStateType GetStateType() { return GameStateType.GS_Play; }
        public void SetStateTo(GameStateType gs) { stateTo = gs; }

        public static void TiShiOpenID(int id)
        {
            Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_LEVELUP_OPENID);
            evt.AddParam("ID", id);
            EventManager.GetSingleton().PostEvent(evt);
            // The event is posted for every ID, but only ID 14 also sets isUnionOpen.
            if (id == 14)
            {
                isUnionOpen = true;
            }
        }

    }

}
