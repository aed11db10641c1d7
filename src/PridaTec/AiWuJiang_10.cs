/*
 * Drives one computer-controlled general in a match built around a collection area and spawned
 * boss monsters. Events from OnEvent update the objective state: the collection-area state and
 * lists of own-team and enemy monsters. ReFreshMuBiao and ChangeMuBiao then choose an objective id
 * and its distance limits. Each Update first walks the unit to the objective, then switches to a
 * combat loop. That loop chooses targets near the objective, picks a ready skill, and either casts
 * it or chases the target. Init must run before Update, because it binds the unit, reads the
 * skills, registers the events and sets the first objective.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NetProto;
using UnityEngine;
namespace PridaTec
{
	/// <summary>
	/// Objective ids rank by priority: 1 is the collection area while its state is 1, 2, 4, 5 or 7;
	/// 2 is the first own-team monster; 3 is the first enemy monster; 4 is the collection area as a
	/// fallback. A lower id always wins.
	/// </summary>
	public class AiWuJiang_10 : WuJiangAiBase
	{
		/// <summary>
		/// Starts above every real objective id (1–4), so the first ChangeMuBiao call always
		/// succeeds; ResetMuBiao restores it for the same reason.
		/// </summary>
		private int MuBiaoID = 10;
		private UNIT_TEAM MyTeam;
		/// <summary>
		/// None keeps Update idle; GoToPos walks to the objective; GoToOver runs the combat loop
		/// near it.
		/// </summary>
		private WJ_AI10_STATE MuBiaoState = WJ_AI10_STATE.None;
		private List<Monster> MyMonster = new List<Monster>();
		private List<Monster> OtherMonster = new List<Monster>();
		private CCMsgCollectionAreaState CollectionState;
		private Vector3 CollectionPos = Vector3.zero;
		private Vector3 MuBiaoPos = Vector3.zero;
		/// <summary>
		/// Two separate accumulators: TimeControl times the target re-check and TimeControl1 times
		/// the patrol step.
		/// </summary>
		private float TimeControl;
		private float TimeControl1;
		/// <summary>
		/// Defaults only; ChangeMuBiao overwrites both with the configured values for the chosen
		/// objective id.
		/// </summary>
		private float CurMinDistance = 5f;
		private float CurMaxDistance = 30f;
		private float JianCeZhanDouTime = 5f;
		private float AIBanJing = 15f;
		private float JianCeXunLuoTime = 5f;
		private float mLastChangeTargetTime = 1f;
		private float mChangeTargetCD = 3f;
		private Vector3 mPickedDestination = Vector3.zero;
		private AiWuJiangFactroy mFactory;
		private EventReceiver eventReceiver;
		private ISkillCD mCurSkill;
		private ISkillCD mMinJiangSkill;
		private ISkillCD mNormalSkill;
		private List<ISkillCD> mDamageSkills = new List<ISkillCD>();
		private List<ISkillCD> mHealSkills = new List<ISkillCD>();
		/// <summary>
		/// Scratch list shared by AiRandomSkill and tryUseHealSkill; each clears it before
		/// collecting the skills that are off cooldown.
		/// </summary>
		private List<ISkillCD> mCDOKTempSkills = new List<ISkillCD>();
		private float mNavStopDist = 1f;
		private float mWuJiangDieTime;
		public AiWuJiang_10(AiWuJiangFactroy aiFactory)
		{
			this.mFactory = aiFactory;
		}
		public override EAiType Type()
		{
			return EAiType.EAI_10;
		}
		/// <summary>
		/// mWuJiang must be set before SkillCollection reads its skills. CollectionPos must be set
		/// before ReFreshMuBiao, because objectives 1 and 4 resolve to it. Only the first collect
		/// area in the region is used.
		/// </summary>
		public override void Init(Unit unit)
		{
			this.mWuJiang = (unit as WuJiang);
			this.MyTeam = unit.mTeam;
			this.mLastChangeTargetTime = this.mChangeTargetCD;
			this.SkillCollection();
			this.JianCeZhanDouTime = Singleton<XiaGuAIMgr>.GetSingleton().zhandoutime;
			this.JianCeXunLuoTime = Singleton<XiaGuAIMgr>.GetSingleton().xunluotime;
			this.AIBanJing = Singleton<XiaGuAIMgr>.GetSingleton().gongjibanjing;
			this.eventReceiver = new EventReceiver(new LogicEventHandler(this.OnEvent));
			this.eventReceiver.RegisterEvent(EEventName.EN_UPDATE_COLLECTIONSTATE);
			this.eventReceiver.RegisterEvent(EEventName.EN_REFRESH_XIAGUBOOS_complete);
			this.eventReceiver.RegisterEvent(EEventName.EN_MONSTER_DIED);
			this.eventReceiver.RegisterEvent(EEventName.EN_WUJIANG_REBORN_NEXT);
			this.eventReceiver.RegisterEvent(EEventName.EN_WUJIANG_DIED);
			PlayState playState = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
			this.CollectionPos = playState.Region.mCollectAreas.Values.First<CollectArea>().mPos;
			this.ReFreshMuBiao();
		}
		/// <summary>
		/// Sorts skill slots A and B by their first skill type: heal skills go to mHealSkills and
		/// everything else to mDamageSkills. Empty slots are skipped.
		/// </summary>
		private void SkillCollection()
		{
			this.mMinJiangSkill = this.mWuJiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG);
			this.mNormalSkill = this.mWuJiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL);
			ISkillCD skill = this.mWuJiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA);
			if (skill != null)
			{
				if (skill.SkillOrignal.fSkillType_1 == SKILL_TYPE.HEAL_SKILL)
				{
					this.mHealSkills.Add(skill);
				}
				else
				{
					this.mDamageSkills.Add(skill);
				}
			}
			skill = this.mWuJiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB);
			if (skill != null)
			{
				if (skill.SkillOrignal.fSkillType_1 == SKILL_TYPE.HEAL_SKILL)
				{
					this.mHealSkills.Add(skill);
				}
				else
				{
					this.mDamageSkills.Add(skill);
				}
			}
		}
		/// <summary>
		/// Read fresh on each call, so objectives 2 and 3 follow a moving monster. Objectives 1 and
		/// 4 give the fixed collection point, and any other id gives Vector3.zero.
		/// </summary>
		public Vector3 GetMuBiaoPos()
		{
			Vector3 result = Vector3.zero;
			switch (this.MuBiaoID)
			{
			case 1:
				result = this.CollectionPos;
				break;
			case 2:
				if (this.MyMonster[0] != null)
				{
					result = this.MyMonster[0].GetDynamicModel().GetGameObject().transform.position;
				}
				break;
			case 3:
				if (this.OtherMonster[0] != null)
				{
					result = this.OtherMonster[0].GetDynamicModel().GetGameObject().transform.position;
				}
				break;
			case 4:
				result = this.CollectionPos;
				break;
			}
			return result;
		}
		public override void Update(float fDeltaTime)
		{
			if (!base.Enable)
			{
				return;
			}
			// Revives the unit once the configured respawn time plus 4 seconds has passed since
			// the death time that OnEvent records. Pushing the death time 10000 seconds ahead
			// stops a second ReBorn call until the next death event sets it again.
			if (this.mWuJiang.IsDie && Time.realtimeSinceStartup - this.mWuJiangDieTime > (float)(Singleton<XiaGuXianFengCfg>.GetSingleton().fuhuoTime + 4))
			{
				this.mWuJiang.ReBorn();
				this.mWuJiangDieTime = Time.realtimeSinceStartup + 10000f;
			}
			if (this.MuBiaoState == WJ_AI10_STATE.None)
			{
				return;
			}
			if (this.MuBiaoState == WJ_AI10_STATE.GoToPos)
			{
				// Re-sends the navigation command every frame toward the current objective
				// position until the unit is within CurMinDistance; after that the combat branch
				// takes over.
				this.MuBiaoPos = this.GetMuBiaoPos();
				Vector3 offset = this.mWuJiang.GetPosition() - this.MuBiaoPos;
				if (offset.sqrMagnitude <= this.CurMinDistance * this.CurMinDistance)
				{
					this.MuBiaoState = WJ_AI10_STATE.GoToOver;
					return;
				}
				Event navEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
				navEvent.AddParam("Destination", this.MuBiaoPos);
				navEvent.AddParam("StopDist", this.CurMinDistance);
				Singleton<EventManager>.GetSingleton().PostEvent(navEvent, this.mWuJiang.eventReceiver);
			}
			else if (this.MuBiaoState == WJ_AI10_STATE.GoToOver)
			{
				// Subtracting the interval instead of zeroing it keeps the overshoot. For example,
				// with a 5-second interval and TimeControl at 5.02, the check runs and 0.02
				// carries into the next period.
				this.TimeControl += fDeltaTime;
				if (this.TimeControl >= this.JianCeZhanDouTime)
				{
					this.ZhouQiTryChangeTarget();
					this.TimeControl -= this.JianCeZhanDouTime;
				}
				this.TimeControl1 += fDeltaTime;
				if (this.TimeControl1 >= this.JianCeXunLuoTime)
				{
					this.ZhouQiTryXunLuo();
					this.TimeControl1 -= this.JianCeXunLuoTime;
				}
				// Behaviour depends on the unit's current state machine state. MingJiang falls
				// through to the re-target check after the switch, and any other state does
				// nothing this frame.
				EPlayerState playerState = (EPlayerState)this.mWuJiang.GetFSM().CurrentState().StateType();
				switch (playerState)
				{
				case EPlayerState.Idle:
					// A successful heal cast uses up this frame, so no target work follows.
					if (this.tryUseHealSkill())
					{
						return;
					}
					this.FindTarget();
					if (this.mWuJiang.Target != null && !this.mWuJiang.Target.IsDie)
					{
						this.AiRandomSkill();
						if (this.mCurSkill == null)
						{
							return;
						}
						this.mWuJiang.LastTrackPosition = this.mWuJiang.Target.GetPosition();
						// Casts only when both range checks pass for the chosen skill; otherwise
						// it walks toward the target's last position, stopping at mNavStopDist.
						if (this.mWuJiang.MeetNoSkillDistanceToHitUnit(this.mWuJiang.Target, this.mCurSkill) && this.mWuJiang.MeetDistanceToHitUnit(this.mWuJiang.Target, this.mCurSkill.Skill))
						{
							this.useSkill();
							return;
						}
						Event trackEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
						trackEvent.AddParam("Destination", this.mWuJiang.LastTrackPosition);
						trackEvent.AddParam("StopDist", this.mNavStopDist);
						Singleton<EventManager>.GetSingleton().PostEvent(trackEvent, this.mWuJiang.eventReceiver);
					}
					return;
				case EPlayerState.Navigation:
					if (this.tryUseHealSkill())
					{
						return;
					}
					this.FindTarget();
					if (this.mWuJiang.Target != null && !this.mWuJiang.Target.IsDie)
					{
						this.AiRandomSkill();
						if (this.mCurSkill != null)
						{
							this.mWuJiang.LastTrackPosition = this.mWuJiang.Target.GetPosition();
							if (this.mWuJiang.MeetNoSkillDistanceToHitUnit(this.mWuJiang.Target, this.mCurSkill) && this.mWuJiang.MeetDistanceToHitUnit(this.mWuJiang.Target, this.mCurSkill.Skill))
							{
								this.useSkill();
							}
							else
							{
								Event chaseEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
								chaseEvent.AddParam("Destination", this.mWuJiang.LastTrackPosition);
								chaseEvent.AddParam("StopDist", this.mNavStopDist);
								Singleton<EventManager>.GetSingleton().PostEvent(chaseEvent, this.mWuJiang.eventReceiver);
							}
						}
					}
					// Once the tracked target has died, an idle command stops the chase; the next
					// Idle frame then picks a new target.
					if (this.mWuJiang.Target != null && this.mWuJiang.Target.IsDie)
					{
						Event idleEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
						Singleton<EventManager>.GetSingleton().PostEvent(idleEvent, this.mWuJiang.eventReceiver);
						return;
					}
					return;
				case EPlayerState.Attack:
					if (this.tryUseHealSkill())
					{
						return;
					}
					// Retargeting during an attack happens only when the current skill allows
					// interruption and the target is still alive and active.
					if (this.mWuJiang.Target != null && !this.mWuJiang.Target.IsDie && this.mWuJiang.Target.GetActive() && this.mWuJiang.GetDynamicModel().mCurSkill != null && this.mWuJiang.GetDynamicModel().mCurSkill.enableBreak)
					{
						this.FindTarget();
						if (this.mWuJiang.Target == null)
						{
							return;
						}
						SkillPropertyCfg propertyCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(this.mWuJiang.lastEnableBreakSkillid);
						// When the last breakable skill is a normal attack with more than one
						// combo group, the unit keeps the chain going: it casts if in range and
						// otherwise navigates without breaking the current skill.
						if (propertyCfg != null && propertyCfg.listComboSkillGroup.Count > 1 && this.mWuJiang.WuJiangInfo.GetSkillType(propertyCfg) == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
						{
							this.mWuJiang.LastTrackPosition = this.mWuJiang.Target.GetPosition();
							this.AiRandomSkill();
							if (this.mCurSkill == null)
							{
								return;
							}
							if (this.mWuJiang.MeetNoSkillDistanceToHitUnit(this.mWuJiang.Target, this.mCurSkill) && this.mWuJiang.MeetDistanceToHitUnit(this.mWuJiang.Target, this.mCurSkill.Skill))
							{
								this.useSkill();
							}
							else
							{
								Event comboEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
								comboEvent.AddParam("Destination", this.mWuJiang.LastTrackPosition);
								comboEvent.AddParam("StopDist", this.mNavStopDist);
								Singleton<EventManager>.GetSingleton().PostEvent(comboEvent, this.mWuJiang.eventReceiver);
							}
						}
						else
						{
							this.AiRandomSkill();
							if (this.mCurSkill != null && this.mWuJiang.Target != null && !this.mWuJiang.Target.IsDie)
							{
								this.mWuJiang.LastTrackPosition = this.mWuJiang.Target.GetPosition();
								if (this.mWuJiang.MeetNoSkillDistanceToHitUnit(this.mWuJiang.Target, this.mCurSkill) && this.mWuJiang.MeetDistanceToHitUnit(this.mWuJiang.Target, this.mCurSkill.Skill))
								{
									this.useSkill();
								}
								else
								{
									// For any other skill, if the new pick is out of range, the
									// current skill is cut off first so the navigation command can
									// move the unit.
									this.mWuJiang.GetDynamicModel().BreakCurSkill(false);
									Event breakEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
									breakEvent.AddParam("Destination", this.mWuJiang.LastTrackPosition);
									breakEvent.AddParam("StopDist", this.mNavStopDist);
									Singleton<EventManager>.GetSingleton().PostEvent(breakEvent, this.mWuJiang.eventReceiver);
								}
							}
						}
					}
					else
					{
						// A breakable skill with no target left is ended with an idle command.
						// While the unit cannot move during a skill, target search waits.
						if (this.mWuJiang.GetDynamicModel().mCurSkill != null && this.mWuJiang.GetDynamicModel().mCurSkill.enableBreak && this.mWuJiang.Target == null)
						{
							Event stopEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
							Singleton<EventManager>.GetSingleton().PostEvent(stopEvent, this.mWuJiang.eventReceiver);
						}
						if (!this.mWuJiang.mCanMoveInSkill)
						{
							return;
						}
						this.FindTarget();
					}
					return;
				case EPlayerState.MingJiang:
					break;
				default:
					return;
				}
				if (this.mWuJiang.mCanMoveInSkill)
				{
					this.FindTarget();
				}
			}
		}
		/// <summary>
		/// Keeps the current pick while it is still ready. Otherwise it tries, in order: the
		/// MingJiang skill if the EnableMingJiang param is true; a random ready heal skill if the
		/// team is not at full HP; a random ready damage skill that passes IsCanCastByMaxRange; and
		/// the normal skill if ready.
		/// </summary>
		private void AiRandomSkill()
		{
			if (this.mCurSkill == null || !this.mCurSkill.IsReady)
			{
				this.mCurSkill = null;
				if (base.GetParam("EnableMingJiang") != null && (bool)base.GetParam("EnableMingJiang") && this.mMinJiangSkill != null && this.mMinJiangSkill.IsReady)
				{
					this.mCurSkill = this.mMinJiangSkill;
				}
				if (this.mCurSkill == null && this.mHealSkills.Count > 0 && !Singleton<TeamManager>.GetSingleton().IsTeamFullHp(this.mWuJiang))
				{
					this.mCDOKTempSkills.Clear();
					int count = this.mHealSkills.Count;
					for (int i = 0; i < count; i++)
					{
						if (this.mHealSkills[i].IsReady)
						{
							this.mCDOKTempSkills.Add(this.mHealSkills[i]);
						}
					}
					count = this.mCDOKTempSkills.Count;
					if (count > 0)
					{
						int index = UnityEngine.Random.Range(0, count);
						this.mCurSkill = this.mCDOKTempSkills[index];
					}
				}
				if (this.mCurSkill == null && this.mDamageSkills.Count > 0)
				{
					this.mCDOKTempSkills.Clear();
					int count2 = this.mDamageSkills.Count;
					for (int j = 0; j < count2; j++)
					{
						if (this.mDamageSkills[j].IsReady && this.mDamageSkills[j].IsCanCastByMaxRange)
						{
							this.mCDOKTempSkills.Add(this.mDamageSkills[j]);
						}
					}
					count2 = this.mCDOKTempSkills.Count;
					if (count2 > 0)
					{
						int index2 = UnityEngine.Random.Range(0, count2);
						this.mCurSkill = this.mCDOKTempSkills[index2];
					}
				}
				if (this.mCurSkill == null && this.mNormalSkill.IsReady)
				{
					this.mCurSkill = this.mNormalSkill;
				}
				// When the AutoCastSpell param is present and false, the normal skill replaces
				// whatever was chosen above.
				if (base.GetParam("AutoCastSpell") != null && !(bool)base.GetParam("AutoCastSpell"))
				{
					this.mCurSkill = this.mNormalSkill;
				}
			}
		}
		/// <summary>
		/// Turns the unit to face the target on the horizontal plane. The y part is zeroed before
		/// normalising, and the rotation is skipped when the target shares the unit's x/z position,
		/// because the vector is then zero.
		/// </summary>
		private void useSkill()
		{
			if (this.mCurSkill == null)
			{
				return;
			}
			Vector3 toTarget = this.mWuJiang.Target.GetPosition() - this.mWuJiang.GetPosition();
			toTarget.y = 0f;
			toTarget.Normalize();
			if (toTarget != Vector3.zero)
			{
				this.mWuJiang.SetRotation(toTarget);
			}
			this.mWuJiang.UseSkill(this.mCurSkill.SkillIndex, false);
			// Clearing the pick makes the next AiRandomSkill call choose again instead of reusing
			// a skill that just went on cooldown.
			this.mCurSkill = null;
		}
		/// <summary>
		/// Returns true only when a ready heal skill was picked and UseSkill accepted it. It
		/// returns false at once when AutoCastSpell is explicitly false, and also when the team is
		/// at full HP or no heal skill is ready.
		/// </summary>
		private bool tryUseHealSkill()
		{
			if (base.GetParam("AutoCastSpell") != null && !(bool)base.GetParam("AutoCastSpell"))
			{
				return false;
			}
			ISkillCD skillCD = null;
			if (this.mHealSkills.Count > 0 && !Singleton<TeamManager>.GetSingleton().IsTeamFullHp(this.mWuJiang))
			{
				this.mCDOKTempSkills.Clear();
				int count = this.mHealSkills.Count;
				for (int i = 0; i < count; i++)
				{
					if (this.mHealSkills[i].IsReady)
					{
						this.mCDOKTempSkills.Add(this.mHealSkills[i]);
					}
				}
				count = this.mCDOKTempSkills.Count;
				if (count > 0)
				{
					int index = UnityEngine.Random.Range(0, count);
					skillCD = this.mCDOKTempSkills[index];
				}
			}
			return skillCD != null && this.mWuJiang.UseSkill(skillCD.SkillIndex, false);
		}
		/// <summary>
		/// Patrol step that runs only without a target. It asks for a random point around the
		/// objective, passing CurMinDistance minus 2 and CurMinDistance as the distance arguments
		/// (3 and 5 when CurMinDistance is 5), and walks there with a stop distance of 1.
		/// </summary>
		private void ZhouQiTryXunLuo()
		{
			if (this.mWuJiang.Target == null)
			{
				Vector3 muBiaoPos = this.GetMuBiaoPos();
				Vector3 zero = Vector3.zero;
				CommonUtils.GetAroundRandomPos(muBiaoPos, muBiaoPos, ref zero, this.CurMinDistance - 2f, this.CurMinDistance, 0f, default(Vector3), 180f);
				Event navEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
				navEvent.AddParam("Destination", zero);
				navEvent.AddParam("StopDist", 1f);
				Singleton<EventManager>.GetSingleton().PostEvent(navEvent, this.mWuJiang.eventReceiver);
			}
		}
		/// <summary>
		/// Periodic version of FindTarget. It also drops a target that is farther than
		/// CurMaxDistance from the objective, so the unit does not drift away from its post.
		/// </summary>
		private void ZhouQiTryChangeTarget()
		{
			if (this.mWuJiang.Target != null && (this.mWuJiang.Target.IsDie || !this.mWuJiang.Target.GetActive() || this.mWuJiang.Target.mTeam == this.mWuJiang.mTeam))
			{
				this.mWuJiang.Target = null;
			}
			else if (this.mWuJiang.Target != null && ((this.GetMuBiaoPos() - this.mWuJiang.Target.GetDynamicModel().GetTransform().position).sqrMagnitude > this.CurMaxDistance * this.CurMaxDistance || (this.mWuJiang.GetDynamicModel().GetTransform().position - this.mWuJiang.Target.GetDynamicModel().GetTransform().position).sqrMagnitude > this.AIBanJing * this.AIBanJing))
			{
				this.mWuJiang.Target = null;
			}
			if (this.mWuJiang.Target != null)
			{
				Dictionary<int, Unit> aroundUnit = Singleton<UnitManager>.GetSingleton().GetAroundUnit();
				float targetOffsetX = this.mWuJiang.Target.GetDynamicModel().GetTransform().position.x - this.mWuJiang.GetDynamicModel().GetTransform().position.x;
				foreach (KeyValuePair<int, Unit> current in aroundUnit)
				{
					if (current.Value.GetType() == UnitType.UT_Monster)
					{
						MonsterPropertyCfg mMonsterProperty = (current.Value as Monster).Attribute.mMonsterProperty;
						if (current.Value.mTeam != this.mWuJiang.mTeam && mMonsterProperty.OriName == "67_C07_03")
						{
							// Drops the target when an enemy monster with this configured name
							// stands strictly between the unit and the target along x. For
							// example, with the unit at x=0 and the target at x=10, a monster at
							// x=4 clears the target.
							if (targetOffsetX > 0f && current.Value.GetDynamicModel().GetTransform().position.x > this.mWuJiang.GetDynamicModel().GetTransform().position.x && current.Value.GetDynamicModel().GetTransform().position.x < this.mWuJiang.Target.GetDynamicModel().GetTransform().position.x)
							{
								this.mWuJiang.Target = null;
								break;
							}
							if (targetOffsetX < 0f && current.Value.GetDynamicModel().GetTransform().position.x < this.mWuJiang.GetDynamicModel().GetTransform().position.x && current.Value.GetDynamicModel().GetTransform().position.x > this.mWuJiang.Target.GetDynamicModel().GetTransform().position.x)
							{
								this.mWuJiang.Target = null;
								break;
							}
						}
					}
				}
			}
			// The replacement target search takes the squared AIBanJing radius around the unit and
			// is bounded by CurMaxDistance from the objective.
			if (this.mWuJiang.Target == null)
			{
				this.mWuJiang.Target = Singleton<UnitManager>.GetSingleton().NearestCanAttackObjectInOtherpoint(this.mWuJiang, this.AIBanJing * this.AIBanJing, this.GetMuBiaoPos(), this.CurMaxDistance);
			}
		}
		/// <summary>
		/// Drops a target that is dead, inactive, on the same team or beyond AIBanJing from the
		/// unit, applies the same blocking-monster rule, and searches for a new one only if none
		/// remains.
		/// </summary>
		private void FindTarget()
		{
			if (this.mWuJiang.Target != null && (this.mWuJiang.Target.IsDie || !this.mWuJiang.Target.GetActive() || this.mWuJiang.Target.mTeam == this.mWuJiang.mTeam))
			{
				this.mWuJiang.Target = null;
			}
			else if (this.mWuJiang.Target != null && (this.mWuJiang.GetDynamicModel().GetTransform().position - this.mWuJiang.Target.GetDynamicModel().GetTransform().position).sqrMagnitude > this.AIBanJing * this.AIBanJing)
			{
				this.mWuJiang.Target = null;
			}
			if (this.mWuJiang.Target != null)
			{
				Dictionary<int, Unit> aroundUnit = Singleton<UnitManager>.GetSingleton().GetAroundUnit();
				float targetOffsetX = this.mWuJiang.Target.GetDynamicModel().GetTransform().position.x - this.mWuJiang.GetDynamicModel().GetTransform().position.x;
				foreach (KeyValuePair<int, Unit> current in aroundUnit)
				{
					if (current.Value.GetType() == UnitType.UT_Monster)
					{
						MonsterPropertyCfg mMonsterProperty = (current.Value as Monster).Attribute.mMonsterProperty;
						if (current.Value.mTeam != this.mWuJiang.mTeam && mMonsterProperty.OriName == "67_C07_03")
						{
							if (targetOffsetX > 0f && current.Value.GetDynamicModel().GetTransform().position.x > this.mWuJiang.GetDynamicModel().GetTransform().position.x && current.Value.GetDynamicModel().GetTransform().position.x < this.mWuJiang.Target.GetDynamicModel().GetTransform().position.x)
							{
								this.mWuJiang.Target = null;
								break;
							}
							if (targetOffsetX < 0f && current.Value.GetDynamicModel().GetTransform().position.x < this.mWuJiang.GetDynamicModel().GetTransform().position.x && current.Value.GetDynamicModel().GetTransform().position.x > this.mWuJiang.Target.GetDynamicModel().GetTransform().position.x)
							{
								this.mWuJiang.Target = null;
								break;
							}
						}
					}
				}
			}
			if (this.mWuJiang.Target == null)
			{
				this.mWuJiang.Target = Singleton<UnitManager>.GetSingleton().NearestCanAttackObjectInOtherpoint(this.mWuJiang, this.AIBanJing * this.AIBanJing, this.GetMuBiaoPos(), this.CurMaxDistance);
			}
		}
		/// <summary>
		/// Handles every registered event in turn and always returns true.
		/// </summary>
		public override bool OnEvent(Event evt)
		{
			if (evt.GetName() == EEventName.EN_WUJIANG_REBORN_NEXT)
			{
				MsgReBorn msgReBorn = evt.GetParam("info") as MsgReBorn;
				PlayState.GetUnit(msgReBorn.wj);
				// Only this unit's own rebirth resets the objective, so the full priority order is
				// evaluated again.
				if (msgReBorn.wj.fighter_guid == this.mWuJiang.GuidFromServer)
				{
					this.ResetMuBiao();
					this.ReFreshMuBiao();
				}
			}
			// EN_NAVIGATION_END is handled here but is not registered in
			// Init. It takes effect only if it reaches OnEvent through another route.
			if (evt.GetName() == EEventName.EN_WUJIANG_DIED && (evt.GetParam("DeathUnit") as Player).GuidFromServer == this.mWuJiang.GuidFromServer)
			{
				this.mWuJiangDieTime = Time.realtimeSinceStartup;
			}
			if (evt.GetName() == EEventName.EN_NAVIGATION_END && this.MuBiaoState == WJ_AI10_STATE.GoToPos)
			{
				if ((this.mWuJiang.GetPosition() - this.MuBiaoPos).sqrMagnitude <= this.CurMinDistance * this.CurMinDistance)
				{
					this.MuBiaoState = WJ_AI10_STATE.GoToOver;
				}
				else
				{
					Event navEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
					navEvent.AddParam("Destination", this.MuBiaoPos);
					navEvent.AddParam("StopDist", this.CurMinDistance);
					Singleton<EventManager>.GetSingleton().PostEvent(navEvent, this.mWuJiang.eventReceiver);
				}
			}
			if (evt.GetName() == EEventName.EN_UPDATE_COLLECTIONSTATE)
			{
				CCMsgCollectionAreaState cCMsgCollectionAreaState = evt.GetParam("info") as CCMsgCollectionAreaState;
				this.CollectionState = cCMsgCollectionAreaState;
				// States 1, 2, 4, 5 and 7 raise the collection area to objective 1 through
				// ReFreshMuBiao. Any other state first resets the id so a lower-priority objective
				// can replace objective 1.
				if (this.CollectionState.state == 1 || this.CollectionState.state == 4 || this.CollectionState.state == 2 || this.CollectionState.state == 5 || this.CollectionState.state == 7)
				{
					this.ReFreshMuBiao();
				}
				else
				{
					this.ResetMuBiao();
					this.ReFreshMuBiao();
				}
			}
			if (evt.GetName() == EEventName.EN_REFRESH_XIAGUBOOS_complete)
			{
				// Spawned monsters are split by team into the own and enemy lists, and the
				// objective is re-evaluated, which raises priority only.
				Monster monster = evt.GetParam("info") as Monster;
				if (monster.mTeam == this.MyTeam)
				{
					this.MyMonster.Add(monster);
					this.ReFreshMuBiao();
				}
				else
				{
					this.OtherMonster.Add(monster);
					this.ReFreshMuBiao();
				}
			}
			if (evt.GetName() == EEventName.EN_MONSTER_DIED)
			{
				Monster monster2 = evt.GetParam("DeathUnit") as Monster;
				for (int i = 0; i < this.MyMonster.Count; i++)
				{
					if (monster2.GuidFromServer == this.MyMonster[i].GuidFromServer)
					{
						this.MyMonster.RemoveAt(i);
						// Only index 0 is the monster that GetMuBiaoPos follows, so only its
						// removal forces a reset and a new choice.
						if (i == 0)
						{
							this.ResetMuBiao();
							this.ReFreshMuBiao();
							break;
						}
						break;
					}
				}
				for (int j = 0; j < this.OtherMonster.Count; j++)
				{
					if (monster2.GuidFromServer == this.OtherMonster[j].GuidFromServer)
					{
						this.OtherMonster.RemoveAt(j);
						// Enemy removal matters only when no own monster remains, because
						// otherwise objective 2 already outranks 3.
						if (this.MyMonster.Count == 0 && j == 0)
						{
							this.ResetMuBiao();
							this.ReFreshMuBiao();
							break;
						}
						break;
					}
				}
			}
			return true;
		}
		public void ResetMuBiao()
		{
			this.MuBiaoID = 10;
		}
		/// <summary>
		/// Picks the best available objective and hands it to ChangeMuBiao, which ignores it unless
		/// it ranks higher than the current one.
		/// </summary>
		public void ReFreshMuBiao()
		{
			if (this.CollectionState != null)
			{
				if (this.CollectionState.state == 1 || this.CollectionState.state == 4 || this.CollectionState.state == 2 || this.CollectionState.state == 5 || this.CollectionState.state == 7)
				{
					this.ChangeMuBiao(1);
					return;
				}
			}
			if (this.MyMonster.Count > 0)
			{
				this.ChangeMuBiao(2);
				return;
			}
			if (this.OtherMonster.Count > 0)
			{
				this.ChangeMuBiao(3);
				return;
			}
			this.ChangeMuBiao(4);
		}
		/// <summary>
		/// Accepts only a strictly lower id. For example, from objective 3 a call with 2 switches,
		/// but a call with 4 leaves objective 3 in place. On a switch it records the position,
		/// loads the configured min and max distances for that id and restarts the walk in GoToPos.
		/// </summary>
		public void ChangeMuBiao(int mubiaoid)
		{
			if (mubiaoid < this.MuBiaoID)
			{
				this.MuBiaoID = mubiaoid;
				if (this.MuBiaoID == 1)
				{
					this.MuBiaoPos = this.CollectionPos;
				}
				if (this.MuBiaoID == 2 && this.MyMonster[0] != null)
				{
					this.MuBiaoPos = this.MyMonster[0].GetDynamicModel().GetGameObject().transform.position;
				}
				if (this.MuBiaoID == 3 && this.OtherMonster[0] != null)
				{
					this.MuBiaoPos = this.OtherMonster[0].GetDynamicModel().GetGameObject().transform.position;
				}
				if (this.MuBiaoID == 4)
				{
					this.MuBiaoPos = this.CollectionPos;
				}
				this.CurMinDistance = Singleton<XiaGuAIMgr>.GetSingleton().GetCfg(this.MuBiaoID).mindistance;
				this.CurMaxDistance = Singleton<XiaGuAIMgr>.GetSingleton().GetCfg(this.MuBiaoID).maxdistance;
				this.MuBiaoState = WJ_AI10_STATE.GoToPos;
			}
		}
		/// <summary>
		/// Builds a fresh, uninitialised instance through the factory by AI type; no state of this
		/// instance is copied.
		/// </summary>
		public override AiBase Clone(Unit unit)
		{
			AiWuJiang_10 clonedAi = this.mFactory.CreateAi(this.Type()) as AiWuJiang_10;
			return clonedAi;
		}
		/// <summary>
		/// Queues the object for deferred Dispose through DisposeManager instead of releasing it at
		/// once.
		/// </summary>
		public override void Destory()
		{
			base.Destory();
			Singleton<DisposeManager>.GetSingleton().addDispose(this);
		}
		public override void Dispose()
		{
			// Unregisters the same five events that Init registered, then drops references and
			// clears the skill lists.
			this.eventReceiver.UnregisterEvent(EEventName.EN_UPDATE_COLLECTIONSTATE);
			this.eventReceiver.UnregisterEvent(EEventName.EN_REFRESH_XIAGUBOOS_complete);
			this.eventReceiver.UnregisterEvent(EEventName.EN_MONSTER_DIED);
			this.eventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_REBORN_NEXT);
			this.eventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_DIED);
			this.eventReceiver = null;
			this.mFactory = null;
			this.mWuJiang = null;
			this.mCurSkill = null;
			this.mMinJiangSkill = null;
			this.mNormalSkill = null;
			this.mDamageSkills.Clear();
			this.mHealSkills.Clear();
			this.mCDOKTempSkills.Clear();
			base.Dispose();
		}
	}
}
