// Stand-in for the game's server: the player's line-ups (job J24), kept as the client sends them,
// and their fight power (each hero's own, from the player file) as the client reads it.
using System;
using NetProto;

namespace GameServer
{
    public partial class StandInServer
    {
        /// <summary>
        /// A line-up of one formation type, stored as sent (it replaces the type's old one); the
        /// fight power follows it.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgChangeFormation)]
        private void OnChangeFormation(CMsgFormation formation)
        {
            Data.Info.formation.formation.RemoveAll(f => f.type == formation.type);
            Data.Info.formation.formation.Add(formation);
            Save();
            PushFightPower();
        }

        /// <summary>Which line-up a formation type uses, stored as sent; the client reads no answer.</summary>
        [Answers(NET_MSG_C2S.NET_C2SFormationUse)]
        private void OnFormationUse(MsgFormationUse use)
        {
            Data.Info.formation.use.RemoveAll(u => u.key == (int)use.type);
            MsgKeyValue stored = new MsgKeyValue();
            stored.key = (int)use.type;
            stored.value = (int)use.use;
            Data.Info.formation.use.Add(stored);
            Save();
        }

        /// <summary>
        /// Each line-up's fight power by place (the place's hero's fight power, which the client
        /// reads as a hundredth), and the highest line-up's sum as the player's (as it is shown).
        /// </summary>
        private void PushFightPower()
        {
            MsgUpdateFightPower power = new MsgUpdateFightPower();
            foreach (CMsgFormation formation in Data.Info.formation.formation)
            {
                MsgUpdateFightPower.fpData line = new MsgUpdateFightPower.fpData();
                line.type = formation.type;
                long sum = 0;
                for (int i = 0; i < formation.wj.Count; i++)
                {
                    CMsgWuJiang hero = Data.Info.vWuJiangs.Find(w => w.index == formation.wj[i]);
                    if (hero == null)
                    {
                        continue;
                    }
                    MsgUpdateFightPower.kwData place = new MsgUpdateFightPower.kwData();
                    place.idx = (eFormationJob)(i + 1);
                    place.fight_power = hero.fightpower * 100L;
                    line.fight_power_list_by_kw.Add(place);
                    sum += hero.fightpower;
                }
                power.fight_power_list.Add(line);
                power.max_fight_power = Math.Max(power.max_fight_power, sum);
            }
            Data.Info.fight_power = power;
            Push(NET_MSG_S2C.NET_CCMsgUpdateFightPower, power);
        }
    }
}
