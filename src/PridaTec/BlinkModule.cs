using System;
using UnityEngine;
using NetProto;
using ProtoBuf;

namespace PridaTec
{
	/// <summary>
	/// Turns a tapped screen point into a hero teleport. One hero at a time is armed through
	/// mBlinkWuJiang, and the move is applied locally and, in live PVP, also sent to the server.
	/// </summary>
	public class BlinkModule
	{

		/// <summary>
		/// Static, so it is shared by every instance. Each constructor and Destory resets it to
		/// false, and only the EN_MOVIE_KICKSENCE_BLINK event sets it.
		/// </summary>
		public static bool IsKickSence = false;

		EventReceiver eventReceiver;

		private BaseController mController;

		/// <summary>
		/// Static as well, so a second module would see and clear the same armed hero. Null means
		/// no teleport is pending.
		/// </summary>
		public static WuJiang mBlinkWuJiang;

		Vector3 mGuidePos = Vector3.zero;

		/// <summary>
		/// A value of -1 means there is no guide target. Any other value requires the tapped point
		/// to land within this radius of mGuidePos before a teleport is accepted.
		/// </summary>
		float mGuideRadius = -1f;

		float mGuideDelayTime = 0f;

		float mGuideDelayDeltaTime = 0f;

		public bool mEnable = true;

		public BlinkModule(BaseController controller)
		{
			eventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));

			eventReceiver.RegisterEvent(EEventName.EN_INPUT_BLINK_CMD);
			eventReceiver.RegisterEvent(EEventName.EN_INPUT_CHANGE_PIONEER);
			eventReceiver.RegisterEvent(EEventName.EN_USE_MINGJIANGSKILL);
			eventReceiver.RegisterEvent(EEventName.EN_INPUT_JIHUO_CMD);
			eventReceiver.RegisterEvent(EEventName.EN_MOVIE_KICKSENCE_BLINK);
			eventReceiver.RegisterEvent(EEventName.EN_MOVIE_BLINK_SPECIAL_POS);
			eventReceiver.RegisterEvent(EEventName.EN_INPUT_BLINK_STATE);
			IsKickSence = false;
			mController = controller;

		}

		public void Destory()
		{
			eventReceiver.UnregisterEvent(EEventName.EN_INPUT_BLINK_CMD);
			eventReceiver.UnregisterEvent(EEventName.EN_INPUT_CHANGE_PIONEER);
			eventReceiver.UnregisterEvent(EEventName.EN_USE_MINGJIANGSKILL);
			eventReceiver.UnregisterEvent(EEventName.EN_INPUT_JIHUO_CMD);
			eventReceiver.UnregisterEvent(EEventName.EN_MOVIE_KICKSENCE_BLINK);
			eventReceiver.UnregisterEvent(EEventName.EN_MOVIE_BLINK_SPECIAL_POS);
			eventReceiver.UnregisterEvent(EEventName.EN_INPUT_BLINK_STATE);
			mBlinkWuJiang = null;
			IsKickSence = false;
			mController = null;
		}

		public void Clear()
		{
			mBlinkWuJiang = null;
		}

		public void Update()
		{
			// The guide timer only runs while a guide target is set. It uses unscaled time so it
			// keeps counting when the game's time scale is slowed or paused.
			if (-1f != mGuideRadius)
			{
				mGuideDelayDeltaTime += Time.unscaledDeltaTime;
			}
			if (mBlinkWuJiang != null)
			{
				// A hero that has become invalid is disarmed every frame, so a stale selection can
				// never teleport.
				if (mBlinkWuJiang.IsInYingKong() || !mBlinkWuJiang.mCanBlink || mBlinkWuJiang.IsInDead)
				{
					StopBlink();
				}
			}
			// Taps are polled only while all three hold: the module is enabled, the scene flag is
			// on, and a hero is armed.
			if (mEnable && IsKickSence && mBlinkWuJiang != null)
			{
				UpdateRayBlink();
			}
		}

		bool OnEvent(Event evt)
		{
			switch (evt.GetName())
			{
				case EEventName.EN_INPUT_BLINK_CMD:
					// Arming only happens once a real PVP fight has begun. Outside that the event
					// is ignored, and is not even treated as a cancel.
					if (GameManager.GetSingleton().IsRealPVPFightBegin)
					{
						// An event without WJGuid acts as a cancel request rather than an arm
						// request.
						if (evt.HasParam("WJGuid"))
						{
							int wjguid = (int)evt.GetParam("WJGuid");
							for (int i = 0; i < mController.myWuJiang.Length; i++)
							{
								if (mController.myWuJiang[i] != null && mController.myWuJiang[i].GuidFromServer == wjguid)
								{
									mBlinkWuJiang = mController.myWuJiang[i];
									mBlinkWuJiang.SetNavMeshObstacle(false);
									// The camera zooms out to 20 while choosing a spot. StopBlink
									// restores the configured zoom for the same controller type.
									if(Singleton<CameraManager>.GetSingleton().CurController.GetCtrlType() == ECameraControlType.ECCT_MULTISMOOTHTRACK)
									{
										Singleton<CameraManager>.GetSingleton().CameraDummy.m_MultiSmooth_Zoom = 20f;
									}
									else if(Singleton<CameraManager>.GetSingleton().CurController.GetCtrlType() == ECameraControlType.ECCT_SMOOTHTRACK)
									{
										Singleton<CameraManager>.GetSingleton().CameraDummy.m_Zoom = 20f;
										Singleton<CameraManager>.GetSingleton().CurController.OnDelegateCameraNodeUpdate(Singleton<CameraManager>.GetSingleton().CameraDummy);
									}
									Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHANXIAN_SUCCESS));
									
								}
							}
						}
						else
						{
							StopBlink();
						}
					}
					break;
				case EEventName.EN_INPUT_CHANGE_PIONEER:
				case EEventName.EN_USE_MINGJIANGSKILL:
					StopBlink();
					break;
				case EEventName.EN_INPUT_JIHUO_CMD:
					// Stops when the Selecting flag is missing or true, so only an explicit false
					// keeps the teleport armed.
					if (!evt.HasParam("Selecting") || (bool)evt.GetParam("Selecting") == true)
					{
						StopBlink();
					}
					break;
				case EEventName.EN_MOVIE_KICKSENCE_BLINK:
					IsKickSence = (bool)evt.GetParam("IsKickSence");
					break;
				case EEventName.EN_MOVIE_BLINK_SPECIAL_POS:
					// Setting a guide restarts its delay timer, so a tap is only accepted once
					// DelayTime has passed since this event.
					mGuidePos = (Vector3)evt.GetParam("Pos");
					mGuideRadius = (float)evt.GetParam("Radius");
					mGuideDelayTime = (float)evt.GetParam("DelayTime");
					mGuideDelayDeltaTime = 0f;
					break;
				case EEventName.EN_INPUT_BLINK_STATE:
					mEnable = (bool)evt.GetParam("Enable");
					break;
			}
			return true;
		}

		public void UpdateRayBlink()
		{
			Vector3 inputPosition = Vector3.zero;
			// Only the release of a touch or of the left mouse button counts, which keeps a drag
			// from firing several teleports.
			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				inputPosition = Input.GetTouch(0).position;
			}
			else if (Input.GetMouseButtonUp(0) && Input.mousePresent)
			{
				inputPosition = Input.mousePosition;
			}
			else
			{
				return;
			}
			Singleton<SystemOptimizationManager>.GetSingleton().ModifyScreenPosition(ref inputPosition);

			UnityEngine.Ray ray = Singleton<CameraManager>.GetSingleton().Camera.ScreenPointToRay(inputPosition);
			// This second ray points from the camera at the hero. It is blended in if the tapped
			// ray finds no usable ground.
			UnityEngine.Ray ray2 = new Ray(ray.origin, mBlinkWuJiang.GetPosition() - ray.origin);
			float maxLength = Singleton<CameraManager>.GetSingleton().Camera.farClipPlane - Singleton<CameraManager>.GetSingleton().Camera.nearClipPlane;

			// The loop tries up to 10 directions that step from the tap ray toward the hero ray.
			// With index 3, for example, the direction is 7/10 of the tap ray plus 3/10 of the
			// hero ray. Each step pulls the aim closer to the hero until ground is hit.
			int index = 0;
			int segment = 10;
			RaycastHit hit;
			Vector3 pos = Vector3.zero;
			bool validBlink = false;
			while (!validBlink && index < segment)
			{
				if (Physics.Raycast(new Ray(ray.origin,
							ray.direction * (segment - index) / segment + ray2.direction * index / segment)
						, out hit, maxLength
						, LayerMask.GetMask("GroundColl")
				))
				{
					mBlinkWuJiang.SetNavMeshObstacle(false);
					// It first looks for a random free spot within radius 1 of the hit. If none is
					// found, it falls back to the raw hit point, but only when that point is close
					// to a navmesh-obstacle unit.
					if (CommonUtils.GetAroundRandomPos(mBlinkWuJiang.GetPosition(), hit.point, ref pos, 0f, 1f, 0f, default(Vector3), 180f))
					{
						validBlink = true;
						break;
					}
					else if (Singleton<UnitManager>.GetSingleton().CloseToNavMeshObstacleUnit(hit.point))
					{
						pos = hit.point;
						validBlink = true;
						break;
					}
				}
				index++;
			}
			if (validBlink)
			{
				if (-1f != mGuideRadius)
				{
					// While a guide is set, an early or off-target tap returns without disarming,
					// so the player can tap again.
					if (mGuideDelayDeltaTime < mGuideDelayTime)
					{
						return;
					}
					// Squared distances are compared, so no square root is needed. For example, a
					// radius of 3 accepts points up to a squared distance of 9.
					if (Vector3.SqrMagnitude(pos - mGuidePos) > mGuideRadius * mGuideRadius)
					{
						return;
					}
					// A guide is satisfied once: clearing it here means later teleports skip the
					// check.
					mGuideRadius = -1f;
					mGuideDelayDeltaTime = 0f;
					Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHANXIAN_XUANQU_SUCCESS));
				}
				if (!mBlinkWuJiang.IsDie)
				{
					Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Show_Energy_Consume_MSG);
					evt.AddParam("Count", -PlayState.mainPlayer.BlinkEnergyConsume);
					evt.AddParam("WJGuid", mBlinkWuJiang.GuidFromServer);
					Singleton<EventManager>.GetSingleton().PostEvent(evt);
				}
				if (!mBlinkWuJiang.IsDie)
				{
					RequestBlink(mBlinkWuJiang, pos, mBlinkWuJiang.GetRotation().eulerAngles.y);
				}
				StopBlink();
			}
		}

		/// <summary>
		/// Disarms the hero on whichever battle UI is open, then restores the camera zoom. The
		/// camera is restored even when no hero was armed.
		/// </summary>
		public void StopBlink()
		{
			if (mBlinkWuJiang != null)
			{
				if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>().mState == UIModulesState.open)
				{
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>().StopBlink(mBlinkWuJiang.GuidFromServer);
				}
				if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PVEBattle2UI>().mState == UIModulesState.open)
				{
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PVEBattle2UI>().StopBlink(mBlinkWuJiang.GuidFromServer);
				}

				mBlinkWuJiang = null;
			}
			if(Singleton<CameraManager>.GetSingleton().CurController.GetCtrlType() == ECameraControlType.ECCT_MULTISMOOTHTRACK)
			{
				Singleton<CameraManager>.GetSingleton().CameraDummy.m_MultiSmooth_Zoom = Singleton<GlobalSetup>.GetSingleton().camera_smooth_Zoom;
			}
			else if(Singleton<CameraManager>.GetSingleton().CurController.GetCtrlType() == ECameraControlType.ECCT_SMOOTHTRACK)
			{
				Singleton<CameraManager>.GetSingleton().CameraDummy.m_Zoom = Singleton<GlobalSetup>.GetSingleton().camera_Zoom;
				Singleton<CameraManager>.GetSingleton().CurController.OnDelegateCameraNodeUpdate(Singleton<CameraManager>.GetSingleton().CameraDummy);
			}
		}

		/// <summary>
		/// Teleports a given hero near pos without any tap, picking a spot within radius. If no
		/// valid spot is found, nothing is sent and the blink stays armed.
		/// </summary>
		public void BlinkToPosition(WuJiang wujiang, Vector3 pos, float radius)
		{
			Vector3 blinkpos = Vector3.zero;
			bool validBlink = false;
			wujiang.SetNavMeshObstacle(false);
			if (CommonUtils.GetAroundRandomPos(wujiang.GetPosition(), pos, ref blinkpos, 0f, radius, 0f, default(Vector3), 180f))
			{
				validBlink = true;
			}
			else if (Singleton<UnitManager>.GetSingleton().CloseToNavMeshObstacleUnit(pos))
			{
				blinkpos = pos;
				validBlink = true;
			}
			if (validBlink)
			{
				if (!wujiang.IsDie)
				{
					RequestBlink(wujiang, blinkpos, wujiang.GetRotation().eulerAngles.y);
				}
				StopBlink();
			}
		}

		/// <summary>
		/// The move is applied locally right away in every mode. In live PVP the same message is
		/// also sent to the server.
		/// </summary>
		public void RequestBlink(WuJiang wujiang, Vector3 pos, float yaw)
		{
			MsgBlink msg = new MsgBlink();
			msg.pl_guid = (uint)wujiang.ParentPlayerGUID;
			msg.pos = new CCMsgVector3();
			msg.pos.x = pos.x;
			msg.pos.y = pos.y;
			msg.pos.z = pos.z;
			msg.yaw = yaw;
			msg.wj = Skill.FillMessageData(wujiang);
			// Energy is deducted only in DoBlink and only when not in server PVP, so in server PVP
			// the local client does not deduct it.
			if (GameManager.GetSingleton().IsServerRealPVP)
			{
				Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgBlink, msg, ENetSession.ENS_C2S);
			}
			DoBlink(msg);
		}

		public void DoBlink(MsgBlink info)
		{
			WuJiang blinkWuJiang = PlayState.GetUnit(info.wj) as WuJiang;
			if (blinkWuJiang != null)
			{
				mController.PlayBlinkLostEffect(blinkWuJiang);
				blinkWuJiang.SetPosition(new Vector3(info.pos.x, info.pos.y, info.pos.z));
				blinkWuJiang.SetRotation(Quaternion.Euler(new Vector3(0, info.yaw, 0)));
				BaseController.PlayBlinkComeOutEffect(blinkWuJiang);
				// The energy cost, blink-attack flag and blink count apply only to the main
				// player's own heroes. Other players' heroes get a talk bubble, an AI notification
				// and an enemy usage count instead.
				if (blinkWuJiang.ParentPlayerGUID == PlayState.mainPlayer.Attribute.mGuid)
				{
					if (!GameManager.GetSingleton().IsServerRealPVP)
					{
						PlayState.mainPlayer.ModifyEnergy(-PlayState.mainPlayer.BlinkEnergyConsume);
					}
					blinkWuJiang.IsBlinkAttack = true;

					Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Show_Energy_Consume_MSG);
					evt.AddParam("Count", -PlayState.mainPlayer.BlinkEnergyConsume);
                    evt.AddParam("WJGuid", blinkWuJiang.GuidFromServer);
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);

                    PlayState.mainPlayer.AddBlinkCount();
				}
				else
				{
					blinkWuJiang.CreateTalkUI(StrTable.getStr(101254), 0f);
                    MatchPlayer enemyPlayer = Singleton<MatchPlayerManager>.GetSingleton().GetMatchPlayerByGuid(blinkWuJiang.ParentPlayerGUID);
                    PlayState curState = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
                    if (curState != null)
                    {
                        PVPBaseController battleController = curState.BattleController as PVPBaseController;
                        if (battleController != null && battleController.GetComponent<PVPBattleAI>() != null)
                        {
                            battleController.GetComponent<PVPBattleAI>().DoBlink();
                        }
                    }
                    if (enemyPlayer != null)
                    {
                        enemyPlayer.mUseBlinkCount++;
                    }
                }
				blinkWuJiang.OnTrigger(blinkWuJiang, blinkWuJiang, BEIDONG_CREATE_TYPE.CREATE_AT_BLINK);
			}
		}
	}
}
