/*
 * Sends a battle request with id 0 and the WuJiang's ParentPlayerGUID when the collision script
 * reports a collider belonging to the player's own WuJiang or to a robot WuJiang.
 */
using UnityEngine;

namespace PridaTec
{
	class OnDuoQiTrigger : MonoBehaviour
	{
		// Use this for initialization
		void Start()
		{
			gameObject.GetComponent<CollisionScript>().TriggerEnterEvent += OnTriggerStay;
		}
		
		void OnTriggerStay(Collider other)
		{
			Unit unit = filtrate(other);

			bool isMyWuJiang = false;
			WuJiang wuJiang = unit as WuJiang;
			if (wuJiang == null)
			{
				return;
			}
			BattlefieldController controll = ( Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController as BattlefieldController;
			if(controll != null)
			{
				isMyWuJiang = controll.IsMyWuJiang( unit );
			}

			// Enemy WuJiang that are not robots are ignored; isMyWuJiang stays false when no
			// BattlefieldController is found.
			if( !isMyWuJiang && !wuJiang.mIsRobotWuJiang)
			{
				return;
			}

			NetProto.CMsgBattleQiZi type = new NetProto.CMsgBattleQiZi();
			type.id = 0;
			type.playerid = wuJiang.ParentPlayerGUID;
			Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestGetBattleQiZi, type, ENetSession.ENS_C2S);
		}
		
		/// <summary>
		/// 过滤碰撞到碰撞盒
		/// </summary>
		/// <param name="collider"></param>
		protected Unit filtrate(Collider collider)
		{
			// Inactive objects and colliders without a holder or model yield null, which the
			// caller's WuJiang cast turns into an early return.
			if(!collider.gameObject.activeSelf)
			{
				return null;
			}
			GameObjectHolder temHolder = collider.gameObject.GetComponent<GameObjectHolder>();
			
			if(temHolder == null || temHolder.model == null)
			{
				return null;
			}
			else
			{
				return temHolder.model.mUnit;
			}		
		}
		
		// Update is called once per frame
		void Update()
		{

		}
	}
}
