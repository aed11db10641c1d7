// Stand-in for the game's server: the guide lines (job J18).
using NetProto;

namespace GameServer
{
    public partial class StandInServer
    {
        /// <summary>
        /// A guide script the player finished (or skipped) leaves the list of scripts still to do.
        /// The same message carrying only desc is the client's guide log, which is not kept.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgGuideLineFinish)]
        private void OnGuideLineFinish(MsgGuideExecuteScript finish)
        {
            if (Data.Info.guideExecuteScript.RemoveAll(s => s.Weight == finish.Weight && s.ScriptName == finish.ScriptName) > 0)
            {
                Save();
            }
        }
    }
}
