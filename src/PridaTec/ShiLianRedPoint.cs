namespace PridaTec
{
    /// <summary>
    /// The daily page's trial entry: the next trial level is waiting and the player has not gone in
    /// yet. PlayState reports each trial level the player enters.
    /// </summary>
    public class ShiLianRedPoint : BaseRedPoint
    {
        /// <summary>
        /// The highest trial level entered since the game started.
        /// </summary>
        private static int sAlreadyChallengeLevel = 0;

        public ShiLianRedPoint()
        {
            mCareEvent.Add(EEventName.EN_SHILIAN_CHALLANGE_UPDATE);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_LEVELUP);
        }

        public static void UpdateAlreadyChallengeLevel(int level)
        {
            if (level > sAlreadyChallengeLevel)
            {
                sAlreadyChallengeLevel = level;
            }
            ShiLianRedPoint redPoint = Singleton<RedPointSystem>.GetSingleton().GetRedPoint<ShiLianRedPoint>();
            if (null != redPoint)
            {
                redPoint.ChangeState(EEventName.EN_NONE);
            }
        }

        public override void ChangeState(EEventName name)
        {
            NetProto.MsgShiLianPlayerData data = null == PlayState.mainPlayer ? null : PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData;
            State = null != data && null != data.new_level && data.new_level.id > sAlreadyChallengeLevel;
        }
    }
}
