/*
 * Keeps the other players in the current match as MatchPlayer objects. The two UnPackData
 * overloads fill the list from server messages, and the other methods answer guid lookups for
 * energy costs and usage counters. The constructor registers for EN_SET_PLAYER_ENERGY, and UnInit
 * must be called to unregister it. Each lookup scans mPlayers in order and acts on the first entry
 * whose TargetGuid matches.
 */
using System.Collections.Generic;
using Message = NetProto;
using System;
namespace PridaTec
{
	public class MatchPlayerManager : Singleton<MatchPlayerManager>
	{
		/// <summary>
		/// Receiver created in the constructor with OnEvent as its callback; it stays registered
		/// until UnInit runs.
		/// </summary>
		private EventReceiver eventReciver;
		public List<MatchPlayer> mPlayers = new List<MatchPlayer>();

		public MatchPlayerManager()
		{
			eventReciver = new EventReceiver(OnEvent);
			eventReciver.RegisterEvent(EEventName.EN_SET_PLAYER_ENERGY);
		}

		public void UnInit()
		{
			eventReciver.UnregisterEvent(EEventName.EN_SET_PLAYER_ENERGY);
		}

		public void Clear()
		{
			mPlayers.Clear();
		}

		public bool OnEvent(Event evt)
		{
			if (evt.GetName() == EEventName.EN_SET_PLAYER_ENERGY)
			{
				// The Player param is a 1-based index into mPlayers: 1 addresses mPlayers[0],
				// while 0, negative values and values above Count are ignored.
				int idx = Convert.ToInt32(evt.GetParam("Player"));
				if (idx > 0 && mPlayers.Count >= idx)
				{
					// The energy param is unboxed with a float cast, so the event must carry it as
					// a boxed float.
					mPlayers[idx-1].SetEnergy((float)evt.GetParam("energy"), 0);
				}
			}

			// Returns true for every event, whether or not it was handled.
			return true;
		}

		public MatchPlayer GetMatchPlayerByGuid(int guid)
		{
			// Linear scan; returns null when no player has the guid.
			for (int i = 0; i < mPlayers.Count; ++i)
			{
				if(mPlayers[i].TargetGuid == guid)
				{
					return mPlayers[i];
				}
			}
			return null;
		}

		public void AddChangeWJCount(int guid)
		{
			// Unknown guids are ignored, and only the first matching player's counter is
			// incremented.
			for (int i = 0; i < mPlayers.Count; ++i)
			{
				if (mPlayers[i].TargetGuid == guid)
				{
					mPlayers[i].mUseChangeWJCount++;
					return;
				}
			}
		}
		
		/// <summary>
		/// Returns 0 when no player has the guid. A match can also cost 0, so a 0 result does not
		/// show that the guid was found.
		/// </summary>
		public int GetChangeWJConsume(int guid, WuJiang up, WuJiang down)
		{
			for(int i=0;i<mPlayers.Count;++i)
			{
				if(mPlayers[i].TargetGuid == guid)
				{
					return mPlayers[i].ChangeWJEnergyConsume(up, down);
				}
			}
			return 0;
		}
		
		public void AddBlinkWJCount(int guid)
		{
			for (int i = 0; i < mPlayers.Count; ++i)
			{
				if (mPlayers[i].TargetGuid == guid)
				{
					mPlayers[i].mUseBlinkCount++;
					return;
				}
			}
		}
		
		/// <summary>
		/// Like GetChangeWJConsume, 0 means either a zero cost or no matching guid.
		/// </summary>
		public int GetBlinkConsume(int guid)
		{
			for (int i = 0; i < mPlayers.Count; ++i)
			{
				if (mPlayers[i].TargetGuid == guid)
				{
					return mPlayers[i].BlinkEnergyConsume;
				}
			}
			return 0;
		}

		public void UnPackData(Message.MsgRegionWujiang info)
		{
			// Replaces the whole list, skipping the entry whose guid equals the main player's.
			// Each remaining player is built with a null state.
			mPlayers.Clear();
			for (int i = 0; i < info.region_player.Count; ++i)
			{
				if ((long)info.region_player[i].guid != (long)PlayState.mainPlayer.Attribute.mGuid)
				{
					mPlayers.Add(new MatchPlayer(info.region_player[i], null));
				}
			}
		}

		public void UnPackData(Message.MsgRegionWujiangAndState info)
		{
			for (int pIdx = 0; pIdx < info.region_player.Count; ++pIdx)
			{
				// Guids are compared as long on both sides, so the main player is skipped even
				// when the two fields have different integer types.
				if ((long)info.region_player[pIdx].guid != (long)PlayState.mainPlayer.Attribute.mGuid)
				{
					Message.CCMsgFighterStateInfo myPlayerState = info.region_player_state[pIdx];
					for (int mPlayerIdx = 0;mPlayerIdx < mPlayers.Count; ++mPlayerIdx)
					{
						// A player already in the list gets a delete-fighter event, and its old
						// entry is removed from mPlayers before the new one is added.
						if((long)info.region_player[pIdx].guid == mPlayers[mPlayerIdx].TargetGuid)
						{
							Message.MsgDeleteFighter sendmsg = new Message.MsgDeleteFighter();
							sendmsg.playerid = mPlayers[mPlayerIdx].TargetGuid;
							Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_DELET_FIGHTER);
							evt.AddParam("info", sendmsg);
							Singleton<EventManager>.GetSingleton().SendEvent(evt);
							mPlayers.RemoveAt(mPlayerIdx);
							// Steps the index back so the element that shifted into the removed
							// slot is still checked.
							--mPlayerIdx;
						}
					}
					if (info.region_player[pIdx].wj == null || info.region_player[pIdx].wj.Count == 0)
					{
                        Crasheye.SendScriptException("info.region_player[m].wj==null","","");
                        // Returns without posting EN_UPDATE_INITWJINFOANDSTATE. Players handled
                        // earlier in the loop stay added, later ones are not processed, and this
                        // guid's old entry has already been removed.
                        return;
					}
					// region_player_state is read at the same index as region_player, so the two
					// lists must line up and the state list must be at least as long.
					mPlayers.Add(new MatchPlayer(info.region_player[pIdx], info.region_player_state[pIdx]));
				}
			}
			// Posted once after the loop, and only when every non-local player had a non-empty wj
			// list.
			Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UPDATE_INITWJINFOANDSTATE);
			Singleton<EventManager>.GetSingleton().PostEvent(eve);
		}
	}
}
