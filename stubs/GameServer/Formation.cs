// Stand-in for the game's server: the player's line-ups (job J24), kept as the client sends them.
using NetProto;

namespace GameServer
{
    public partial class StandInServer
    {
        /// <summary>A line-up of one formation type, stored as sent (it replaces the type's old one).</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgChangeFormation)]
        private void OnChangeFormation(CMsgFormation formation)
        {
            Data.Info.formation.formation.RemoveAll(f => f.type == formation.type);
            Data.Info.formation.formation.Add(formation);
            Save();
        }
    }
}
