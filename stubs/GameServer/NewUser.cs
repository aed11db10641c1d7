// Stand-in for the game's server: the new player's role pick (Login.cs) and first battle (job J04):
// the result the client reports once it is won (BattleFinish, the region's id), kept as sent; the
// client waits for no answer.
using NetProto;

namespace GameServer
{
    public partial class PlayerData
    {
        /// <summary>The first battle's region as the client reported it (0 until won).</summary>
        public int FirstFB;

        /// <summary>The role picked at creation as the client sent it (selectID: the right-hand one).</summary>
        public bool RoleRight;
    }

    public partial class StandInServer
    {
        [Answers(NET_MSG_C2S.NET_C2S_FirstFB_Result)]
        private void OnFirstFBResult(MsgInt result)
        {
            Data.FirstFB = result.value;
            Save();
        }
    }
}
