/*
 * Base class for operations activities: a subclass reports its YYActivityType and overrides the
 * empty handlers for condition counts, config, player data and activity protocol messages.
 */
using UnityEngine;
using NetProto;
using msg_php;

namespace PridaTec
{
	//运营活动的基类，每个活动必须继承此类	
	public class YYActBase
	{
		//申明自己是什么活动，必须写
		public virtual YYActivityType GetYYActType()
		{
			// YYACT_NONE is returned when a subclass does not declare its type.
			return YYActivityType.YYACT_NONE;
		}
		
		//当服务器回复协议条件的完成计数时，调用此函数
		public virtual void OnProtoCond(MsgYYActCondCnt data)
		{
			
		}
		
		//当获取活动配置时，调用此函数
		public virtual void OnParseCfg(MsgYYActCfg cfg)
		{
			
		}
		
		//当接受到玩家自己相关数据的时候，调用此函数
		public virtual void OnPlayerData(MsgPlayerOneYYActData playerData)
		{
			
		}
		
		//当接收到自己玩法的相关协议的时候，调用此函数
		public virtual void OnProto(MsgYYActProto data)
		{
			
		}
	}
}
