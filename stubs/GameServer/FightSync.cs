// Stand-in for the game's server: the fight server's relay in a live match. What a fighter's client
// reports of its own units is sent on, unchanged, to the clients of the fight (here the one client,
// whose handlers leave its own units alone); the acknowledgements of key messages are taken. The
// fight's rules (hits, health, energy, buffs) are not played here.
using System.Collections.Generic;
using NetProto;

namespace GameServer
{
    public partial class StandInServer
    {
        // The last pose each fighter's client reported, by fighter guid, as sent.
        private readonly Dictionary<int, CCMsgRealPVPEntityPhyInfo> mPoses = new Dictionary<int, CCMsgRealPVPEntityPhyInfo>();

        /// <summary>A fighter's pose as its client reports it: kept, and sent on to the fight.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRealTimePVPEntityPhyUpdate)]
        private void OnEntityPhyUpdate(CCMsgRealPVPEntityPhyInfo pose)
        {
            if (pose.wj != null)
            {
                mPoses[pose.wj.fighter_guid] = pose;
            }
            Relay(pose);
        }

        /// <summary>
        /// The client has a key message (its guid): taken. Nothing is sent again here, so there is
        /// nothing to stop.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgSyncDataRet)]
        private void OnSyncDataRet(CCMsgSyncDataRet ret)
        {
        }

        [Answers(NET_MSG_C2S.NET_C2SMsgRecvKeyMsg)]
        private void OnRecvKeyMsg(MsgInt key)
        {
        }

        /// <summary>The fighters whose client reported a pose, and the last pose of each.</summary>
        public Dictionary<int, CCMsgRealPVPEntityPhyInfo> Poses
        {
            get
            {
                lock (mLock)
                {
                    return new Dictionary<int, CCMsgRealPVPEntityPhyInfo>(mPoses);
                }
            }
        }

        /// <summary>
        /// Sends a fighter's pose to the fight as the fight server does. Tests call it for the
        /// opponent, whose client is not here.
        /// </summary>
        public void Relay(CCMsgRealPVPEntityPhyInfo pose)
        {
            Push(NET_MSG_S2C.NET_SCMsgRealTimePVPEntityPhyUpdate_Ret, pose);
        }

        /// <summary>
        /// Sends one sync pack of the given items to the fight. Tests call it for what the fight
        /// server's rules would send (health, energy...), which are not played here.
        /// </summary>
        public void Relay(params CCMsgFightS2CSyncItem[] items)
        {
            CCMsgFightS2CSyncPack pack = new CCMsgFightS2CSyncPack();
            pack.syncItems.AddRange(items);
            Push(NET_MSG_S2C.NET_CCMsgFight_S2C_Sync_Pack, pack);
        }
    }
}
