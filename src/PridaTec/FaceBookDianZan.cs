/*
 * Stores the activity configuration it is given and reports its activity type. Condition counts,
 * player data and protocol messages are accepted and ignored, so this activity never sets a red
 * point or posts an event.
 */
using NetProto;
using UnityEngine;
using msg_php;

/// <summary>
/// facebook点赞活动
/// </summary>
namespace PridaTec
{
    public class FaceBookDianZan : YYActBase
    {
        //活动配置
        public MsgYYActCfg ActCfg;

        public override void OnProtoCond(MsgYYActCondCnt data)
        {

        }

        public override void OnParseCfg(MsgYYActCfg cfg)
        {
            ActCfg = cfg;
        }

        public override void OnPlayerData(MsgPlayerOneYYActData playerData)
        {
         
        }

        public override void OnProto(MsgYYActProto info)
        {
          
        }

        public override YYActivityType GetYYActType()
        {
            return YYActivityType.YYACT_DIAN_ZHAN;
        }
    }
}
