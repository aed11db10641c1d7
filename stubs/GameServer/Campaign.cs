// Stand-in for the game's server: the story campaign (jobs J08, J09): entering a stage, chapter
// chests, bought attempts and sweeps.
using NetProto;

namespace GameServer
{
    public partial class StandInServer
    {
        /// <summary>The stage asked for is the region the client changes to.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestEnterFB)]
        private void OnRequestEnterFB(CCMsgRequestEnterFB enter)
        {
            CCMsgChangeRegion ret = new CCMsgChangeRegion();
            ret.region_res_id = enter.region_res_id;
            Reply(NET_MSG_S2C.NET_CSMsgChangeRegionRet, ret);
        }
    }
}
