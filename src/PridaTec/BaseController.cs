using System;
using System.Collections.Generic;
using UnityEngine;
using NetProto;

namespace PridaTec
{
	public class BaseController : Entity
	{
		public static List<BattleUnitStatItem> listBattleTongJi = new List<BattleUnitStatItem>();
		
		/// <summary>
		/// Starts paused; energy only flows once an EN_STOP_ENERGY event clears this.
		/// </summary>
		public static bool mIsPauseEnergy = true;              //全局能量暂停
		/// <summary>
		/// Seconds left before energy may grow again; never below zero after Update.
		/// </summary>
		public static float mPauseEnergyDeltaTime = 0.0f;	//暂停能量累加
		
		protected Region         un;
		protected EventReceiver  eventReceiver;
		
		public WuJiang[] myWuJiang  = new WuJiang[5];
		public int MainCommandIndex = 0;
		public PublicEnum.ERegionType mRegionType;
		public bool IsTeam = false;

		public BaseUI mBattleUI = null;

		//战斗buff服务器状态
		public Dictionary<int, int> mAIBuffStateFromServer = new Dictionary<int, int>();

		public virtual BattleType GetType()
		{
			return BattleType.BTTYPE_NONE;
		}
		
		public BaseController(Region region)
		{
			un = region;	
			eventReceiver = new EventReceiver(OnEvent);
			eventReceiver.RegisterEvent(EEventName.EN_PORTAL_TRIGGER);
			eventReceiver.RegisterEvent(EEventName.EN_PORTAL_VALID);
			eventReceiver.RegisterEvent(EEventName.EN_STOP_ENERGY);
			eventReceiver.RegisterEvent(EEventName.EN_ENTER_MINGJIANG_SUCCESS);
		}

		public void SyncAIBuffState(MsgSyncBuffStatus info)
		{
			// An end message removes the buff whatever its stack level; any other message sets the
			// stack, replacing the old value.
			if (info.is_end)
			{
				if (mAIBuffStateFromServer.ContainsKey(info.buff_id))
				{
					mAIBuffStateFromServer.Remove(info.buff_id);
				}
			}
			else
			{
				if (mAIBuffStateFromServer.ContainsKey(info.buff_id))
				{
					mAIBuffStateFromServer[info.buff_id] = info.buff_stack_level;
				}
				else
				{
					mAIBuffStateFromServer.Add(info.buff_id, info.buff_stack_level);
				}
			}
		}

		public int GetAIBuffStack(int buffId)
		{
			// Buffs the server never reported, or reported as ended, read as stack 0.
			if (mAIBuffStateFromServer.ContainsKey(buffId))
				return mAIBuffStateFromServer[buffId];
			return 0;
		}
		
		public virtual void Exit()
		{
			// Statics outlive the controller, so they are reset here or the next battle would
			// start paused with a leftover countdown and old statistics.
			mIsPauseEnergy = true;
			mPauseEnergyDeltaTime = 0.0f;
			eventReceiver.UnregisterEvent(EEventName.EN_PORTAL_TRIGGER);
			eventReceiver.UnregisterEvent(EEventName.EN_PORTAL_VALID);
			eventReceiver.UnregisterEvent(EEventName.EN_STOP_ENERGY);
			eventReceiver.UnregisterEvent(EEventName.EN_ENTER_MINGJIANG_SUCCESS);
			
			PlayState.mainPlayer.ClearBattleData();
			for (int i = 0; i < Singleton<MatchPlayerManager>.GetSingleton().mPlayers.Count; ++i)
			{
				Singleton<MatchPlayerManager>.GetSingleton().mPlayers[i].ClearBattleData();
			}
			listBattleTongJi.Clear();
		}
		
		public virtual void Update(float deltaTime)
		{
			// The pause countdown runs on unscaled time, so slow motion or a zero time scale does
			// not stretch it; it is clamped at zero so a later pause starts from the full length.
			mPauseEnergyDeltaTime -= Time.unscaledDeltaTime;
			if (mPauseEnergyDeltaTime < 0.0f)
			{
				mPauseEnergyDeltaTime = 0.0f;
			}
			
			// Energy grows only when the global pause flag is off and the countdown has run out;
			// either one alone holds energy still.
			if (!mIsPauseEnergy && mPauseEnergyDeltaTime <= 0.0f)
			{
				PlayState.mainPlayer.UpdateEnergy(deltaTime);
			}
		}
		
		public virtual void DoChangePioneer(MsgChangeWJNew wjData)
		{
		}
		
		public virtual void DoJiHuo(MsgJiHuo info)
		{
		}
		
		public virtual void SetShowEnemyEdge(bool show)
		{
		}

		public virtual void SetTrackWJ(WuJiang wJ)
		{
			if ( wJ != null )
			{
				wJ.Track(ECameraControlType.ECCT_SMOOTHTRACK);
			}		
		}

		public virtual void SetTrackWJ(WuJiang wJ, Vector3 curPos, Vector3 curOff)
		{
			if (wJ != null)
			{
				wJ.Track(curPos, curOff, ECameraControlType.ECCT_SMOOTHTRACK);
			}
		}

		public virtual void Reconnect(MsgReConnRegionInfo info)
		{
		}

		public virtual WuJiang GetWuJiangByIndex(bool mainplayerTeam, int index, int playerGUID)
		{
			return null;
		}
		
		public WuJiang GetMyWuJiang(eFormationJob job)
		{
			if (job == eFormationJob.EFJ_MainCommander)
			{
				return myWuJiang[MainCommandIndex];
			}
			else if(job == eFormationJob.EFJ_PioneerCommander_1 || job == eFormationJob.EFJ_PioneerCommander_2)
			{
				// Pioneers are numbered from the slots left after the main commander: index starts
				// at 1 and reaches 2 for the first non-main slot among 0..2, which must match the
				// value of EFJ_PioneerCommander_1. Example: MainCommandIndex 1 gives slot 0 for
				// pioneer 1 and slot 2 for pioneer 2.
				int index = 1;
				for (int i = 0; i < 3; i++)
				{
					if (i != MainCommandIndex)
					{
						index = index + 1;
						
						if (index == (int)job )
						{
							return myWuJiang[i];
						}
					}
				}
			}
			else
			{
				// Other jobs map straight to slot job - 1, so their enum values must lie in 1..5
				// to stay inside myWuJiang.
				return myWuJiang[(int)job - 1];
			}
			return null;
		}
		
		public bool IsMyWuJiang(Unit unit)
		{
			foreach(WuJiang j in myWuJiang)
			{
				// A summon counts as mine when its parent is one of my generals; its own identity
				// is never compared.
				if(unit.mIsSummon)
				{
					if(unit.mSummonParent == j)
					{
						return true;
					}
				}
				else if(j == unit)
				{
					return true;
				}
			}
			return false;
		}
		
		public void PlayWuJiangLostEffect( WuJiang preWuJiang, int effType = 0)
		{
			// effType selects the entry: 0 or 1 only.
			string[] effName = {"eff_hx_qiejiang_008_benfang_lanse", "eff_hx_qiejiang_008"};
			FxEffectManager.Instance().CreateEffectToScene(effName[effType], null, preWuJiang.GetPosition(), Quaternion.identity);
		}
		
		public void PlayBlinkLostEffect( WuJiang preWuJiang )
		{
			FxEffectManager.Instance().CreateEffectToScene("eff_hx_shanxian_02", null, preWuJiang.GetPosition(), Quaternion.identity);
		}
		
		/// <summary>
		/// The first living general in the order main, pioneer 1, pioneer 2 lands on the portal
		/// point and takes its yaw; each later living one is scattered 2 to 4 units around it and
		/// keeps its rotation.
		/// </summary>
		private void Portal(Vector3 pos, float yaw)
		{
			bool mainIsAlive = GetMyWuJiang(eFormationJob.EFJ_MainCommander) != null && !GetMyWuJiang(eFormationJob.EFJ_MainCommander).IsDie;
			if(mainIsAlive)
			{
				GetMyWuJiang(eFormationJob.EFJ_MainCommander).SetPosition(pos);
				GetMyWuJiang(eFormationJob.EFJ_MainCommander).SetRotation(Quaternion.Euler(0, yaw, 0));
			}
			
			bool pioneer01IsAlive = GetMyWuJiang(eFormationJob.EFJ_PioneerCommander_1) != null && !GetMyWuJiang(eFormationJob.EFJ_PioneerCommander_1).IsDie;
			if(mainIsAlive && pioneer01IsAlive)
			{
				Vector3 htPos = Vector3.zero;
				CommonUtils.GetAroundRandomPos(pos, pos, ref htPos, 2.0f, 4.0f);
				GetMyWuJiang(eFormationJob.EFJ_PioneerCommander_1).SetPosition(htPos);
			}
			else if(!mainIsAlive && pioneer01IsAlive)
			{
				GetMyWuJiang(eFormationJob.EFJ_PioneerCommander_1).SetPosition(pos);
				GetMyWuJiang(eFormationJob.EFJ_PioneerCommander_1).SetRotation(Quaternion.Euler(0, yaw, 0));
			}
			
			bool pioneer02IsAlive = GetMyWuJiang(eFormationJob.EFJ_PioneerCommander_2) != null && !GetMyWuJiang(eFormationJob.EFJ_PioneerCommander_2).IsDie;
			if((mainIsAlive || pioneer01IsAlive) && pioneer02IsAlive)
			{
				Vector3 htPos = Vector3.zero;
				CommonUtils.GetAroundRandomPos(pos, pos, ref htPos, 2.0f, 4.0f);
				GetMyWuJiang(eFormationJob.EFJ_PioneerCommander_2).SetPosition(htPos);
			}
			else if(!mainIsAlive && !pioneer01IsAlive && pioneer02IsAlive)
			{
				GetMyWuJiang(eFormationJob.EFJ_PioneerCommander_2).SetPosition(pos);
				GetMyWuJiang(eFormationJob.EFJ_PioneerCommander_2).SetRotation(Quaternion.Euler(0, yaw, 0));
			}

			// The camera is refreshed even when no general moved.
			Singleton<CameraManager>.GetSingleton().CurController.Refresh();
		}

		private void PortalRobot(Vector3 pos, float yaw, WuJiang wujiang)
		{
			if (wujiang != null && !wujiang.IsDie)
			{
				wujiang.SetPosition(pos);
				wujiang.SetRotation(Quaternion.Euler(0, yaw, 0));
			}

			Singleton<CameraManager>.GetSingleton().CurController.Refresh();
		}

		public static void PlayWuJiangComeOutEffect(WuJiang wj, int effType = 0)
		{
			// effType must be 0, 1 or 2.
			string[] effName = {"eff_hx_qiejiang_007_benfang_lanse", "eff_hx_qiejiang_007", "eff_hx_qiejiang_007_fuben" };
			FxEffectManager.Instance().CreateEffectToScene(effName[effType], null, wj.GetPosition(), Quaternion.identity);
			
			float radius = Singleton<FightCfg>.GetSingleton().ChangePioneerBeatBackRadius;
			float distance =  Singleton<FightCfg>.GetSingleton().ChangePioneerBeatBackDistance;
			float time = Singleton<FightCfg>.GetSingleton().ChangePioneerBeatBackTime;
			foreach (KeyValuePair<int, Unit> pair in Singleton<UnitManager>.GetSingleton().GetAroundUnit())
			{
				Unit unit = pair.Value;
				// Units with a nonzero knock-back immunity count, dead or inactive units, and
				// allies are skipped.
				if (unit.GetActive() && unit.mTeam != wj.mTeam && !unit.IsDie && unit.IsMianYiJiTui == 0)
				{
					Vector3 dir = unit.GetPosition() - wj.GetPosition();
					// Distance is measured to the edge of the body, so large units are knocked
					// back from farther away than the radius alone allows.
					if (dir.magnitude - unit.GetBodyRadius() < radius)
					{
						// The push is kept horizontal; when the unit stands exactly on the
						// general, it is pushed backward along its own facing instead of by a zero
						// vector.
						dir.y = 0;
						dir.Normalize();
						if( dir == Vector3.zero )
						{
							dir = -unit.GetDynamicModel().GetTransform().forward;
						}
						Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_BEAT_BACK);
						evt.AddParam("Direction", dir);
						evt.AddParam("Distance", distance);
						evt.AddParam("Time", time);
						// A skillGuid of -1 marks the knock-back as not coming from any skill.
						evt.AddParam("skillGuid", -1);
						Singleton<EventManager>.GetSingleton().PostEvent(evt, unit.eventReceiver);
					}
				}
			}
		}
		
		public static void PlayBlinkComeOutEffect(WuJiang wj)
		{
			FxEffectManager.Instance().CreateEffectToScene("eff_lw_shanxian", null, wj.GetPosition(), Quaternion.identity);
			Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_021", UISoundManager.UISoundType._force);
		}
		
		protected virtual bool OnEvent(Event evt)
		{
			EEventName name = evt.GetName();
			switch(name)
			{
			case EEventName.EN_PORTAL_TRIGGER:
				{
					Vector3 pos = (Vector3)evt.GetParam("Pos");
					float yaw = (float)evt.GetParam("Yaw");
					WuJiang wujiang = evt.GetParam("Unit") as WuJiang;
					// Only robot-owned generals in the flag battle type are moved on a trigger;
					// the player's own team moves on EN_PORTAL_VALID instead.
					if ((Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState).BattleController.GetType() == BattleType.BTTYPE_DUOQI
						&& wujiang != null && wujiang.ParentPlayerGUID != PlayState.mainPlayer.Attribute.mGuid)
					{
						PortalRobot(pos, yaw, wujiang);
					}
				}
				break;
			case EEventName.EN_PORTAL_VALID:
				{
					Vector3 pos = (Vector3)evt.GetParam("Pos");
					float yaw = (float)evt.GetParam("Yaw");
					Portal(pos, yaw);
				}
				break;
			case EEventName.EN_STOP_ENERGY:
				{
					mIsPauseEnergy = (bool)evt.GetParam("isPause");
				}
				break;
			case EEventName.EN_ENTER_MINGJIANG_SUCCESS:
				{
					// Assumes the event carries a WuJiang whose famous-general skill is a SkillCD;
					// a missing one throws here.
					Player.SkillCD mjSkillCD = (evt.GetParam("wujiang") as WuJiang).GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD;
					// Keeps the longer of the remaining pause and the new skill's pause, so a
					// short skill never cuts an earlier longer pause.
					if (mPauseEnergyDeltaTime < mjSkillCD.Skill.mPauseTimeInAoYi)
					{
						mPauseEnergyDeltaTime = mjSkillCD.Skill.mPauseTimeInAoYi;
					}
				}
				break;
			}
			
			return true;
		}

		public bool InMyWujiangDistance(Unit unit, float distance)
		{
			// Compared as squares to avoid a square root per general; the test is strict, so a
			// unit at exactly the distance is outside.
			float  distanceSqr = distance * distance;

			foreach(WuJiang j in myWuJiang)
			{
				if(j != null)
				{
					if ((j.GetPosition() - unit.GetPosition()).sqrMagnitude < distanceSqr)
					{
						return true;
					}
				}
			}
			return false;
		}

		public static void DebugShowListBattleTongJi()
		{
			foreach(BattleUnitStatItem battleData in listBattleTongJi)
			{
				if (battleData.Type != UnitType.UT_Monster)
				{
					Debug.Log( "|||||||"+ battleData.mWuJiangCfg.strName + "|||||||" );
					Debug.Log( string.Format( "Phy:{0}, Mag:{1}, Rel:{2}", battleData.mAllPhyDamage, battleData.mAllMagDamage, battleData.mAllRealDamage) );
					Debug.Log( string.Format("all:{0},old UnitAttackDamage:{1},allSkillDamage:{2}", battleData.mAllPhyDamage+battleData.mAllMagDamage+battleData.mAllRealDamage, battleData.UnitAttackDamage, (battleData.GetSkillNormalDamageOrCure(true) + battleData.GetSkillADamageOrCure(true) + battleData.GetSkillBDamageOrCure(true) + battleData.GetSkillMingJiangDamageOrCure(true) + battleData.GetSkillBeiDongDamageOrCure(true)).ToString()) );
					Debug.Log( string.Format("SkillNormal:{0},SkillA:{1},SkillB:{2},SkillMingJiang:{3},SkillBeiDong:{4}",battleData.GetSkillNormalDamageOrCure(true), battleData.GetSkillADamageOrCure(true), battleData.GetSkillBDamageOrCure(true), battleData.GetSkillMingJiangDamageOrCure(true), battleData.GetSkillBeiDongDamageOrCure(true)) );
					Debug.Log( "mAllCureValue " + battleData.mAllCureValue + " allSkillCure " + (battleData.GetSkillNormalDamageOrCure(false) + battleData.GetSkillADamageOrCure(false) + battleData.GetSkillBDamageOrCure(false) + battleData.GetSkillMingJiangDamageOrCure(false) + battleData.GetSkillBeiDongDamageOrCure(false)).ToString() );
					Unit unit = Singleton<UnitManager>.GetSingleton().GetUnit(battleData.UnitId );
					if ( unit != null )
						Debug.Log( "mAllBeAttackDamage " + battleData.mAllBeAttackDamage + " hurtAll " + (unit.Attribute.mMaxHp - unit.Attribute.mCurHp) + " curHp " + unit.Attribute.mCurHp + " maxHp " + unit.Attribute.mMaxHp );
					else 
						Debug.Log( "mAllBeAttackDamage " + battleData.mAllBeAttackDamage + " hurtAll " + (battleData.mMaxHp - battleData.mCurHp) + " curHp " + battleData.mCurHp + " maxHp " + battleData.mMaxHp );
				}
			}
		}
	}

	/// <summary>
	/// Refills a robot's energy on a fixed timer instead of by the player's energy path.
	/// </summary>
	class RobotMatchPlayerEngryModule
	{
		public MatchPlayer mRobotPlayer;
		public float mEnergyRecoverTime;

		public RobotMatchPlayerEngryModule(MatchPlayer player)
		{
			mRobotPlayer = player;
			mEnergyRecoverTime = 0.0f;
			// A robot starts each battle at the region's initial energy.
			mRobotPlayer.Attribute.mCurEnergy = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(PlayState.regionResId).mInitEnergy;
		}

		public void Update()
		{
			// Honours the skill pause countdown but not the global pause flag.
			if (BaseController.mPauseEnergyDeltaTime <= 0.0f)
			{
				mEnergyRecoverTime += Time.unscaledDeltaTime;
				if (mEnergyRecoverTime >= Singleton<FightCfg>.GetSingleton().mEnergyRecoverTime)
				{
					// The timer restarts on each tick even at full energy, so a robot that spends
					// energy waits a whole interval before the next refill.
					mEnergyRecoverTime = 0.0f;
					if (mRobotPlayer.Attribute.mCurEnergy < mRobotPlayer.Attribute.mMaxEnergy)
					{
						mRobotPlayer.ModifyEnergy(Singleton<FightCfg>.GetSingleton().mEnergyRecoverVal, false);
					}
				}
			}
		}
	}
}
