/*
 * Drives a companion hero unit each frame. Update reads the unit's FSM state (Idle, Navigation or
 * Attack). In each state it tries a heal skill first, then refreshes the target, keeps the unit
 * within range of a chief unit given through Build or changeChief, and picks and casts skills.
 * Movement and state changes are never applied directly: they are posted as navigation or idle
 * command events to the unit's own event receiver. OnEvent handles dispose, navigation-end,
 * warning and skill-end events, and a count of open warnings selects which global range settings
 * SetupProperty loads. Init must run before Update, because it caches the transform and loads
 * those settings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
	public class AiWuJiang_9 : WuJiangAiBase
	{
		private AiWuJiangFactroy mFactory;
		private Transform mWuJiangTrans;
		private WuJiang mChief;
		private Transform mChiefTrans;
		private PioneerProperties mProperties;
		/// <summary>
		/// Number of EN_WARN_SKILLSTART events not yet matched by an EN_WARN_SKILLEND; it is kept
		/// at zero or above, and any value above zero selects the alert property set.
		/// </summary>
		private int alertCount;
		/// <summary>
		/// Offset from the chief, picked once by navigationToChief and then reused; zero means no
		/// offset has been picked yet. Attack state resets it, so the next return to the chief
		/// draws a new one.
		/// </summary>
		private Vector3 mTurnbackDisplace = Vector3.zero;
		/// <summary>
		/// Last predicted standing point near the chief; Navigation state measures the unit's
		/// distance to it to decide whether to re-issue the move or snap the unit there.
		/// </summary>
		private Vector3 mDestination = Vector3.zero;
		/// <summary>
		/// Skill chosen by AiRandomSkill; it is kept across frames while still ready and cleared by
		/// useSkill after a cast.
		/// </summary>
		private ISkillCD mCurSkill;
		/// <summary>
		/// Real time of the last accepted cast; the throttled casts need xianFengAttackInterval
		/// seconds to pass after it.
		/// </summary>
		private float mCurSkillIntervalTime;
		private STAND_TYPE mStandType = STAND_TYPE.BACK;
		/// <summary>
		/// Position recorded on the last Navigation frame in which the unit moved at least 0.02
		/// units.
		/// </summary>
		private Vector3 mLastPos;
		private float noMoveTimeInNavigation;
		private float noMoveTimeInNavigationChief;
		private WJ_AI_STATE mState;
		/// <summary>
		/// Scratch list refilled by each skill selection, so its contents are valid only right
		/// after filling.
		/// </summary>
		private List<ISkillCD> mCDOKTempSkills = new List<ISkillCD>();
		private Vector3 mPickedDestination = Vector3.zero;
		/// <summary>
		/// A live target may be swapped for a nearer one only once every mChangeTargetCD seconds of
		/// real time, counted from this stamp.
		/// </summary>
		private float mLastChangeTargetTime = 1f;
		private float mChangeTargetCD = 1f;
		public AiWuJiang_9 (AiWuJiangFactroy aiFactory)
		{
			mFactory = aiFactory;
		}
		
		public override EAiType Type ()
		{
			return EAiType.EAI_9;
		}
		
		/// <summary>
		/// The unit must be a WuJiang, since the cast result is dereferenced at once. Properties
		/// are loaded here before the first Update reads mProperties.
		/// </summary>
		public override void Init (Unit unit)
		{
			mWuJiang = unit as WuJiang;
			mStandType = mWuJiang.WuJiangInfo.WuJiangCfg.mStandType;
			mWuJiangTrans = mWuJiang.GetDynamicModel ().GetGameObject ().transform;
			mWuJiang.SkillCollection ();
			this.SetupProperty ();
			PlayState playState = Singleton<GameStateManager>.GetSingleton ().CurrentState as PlayState;
			if (playState != null) {
				// Only when the current game state is a PlayState is the unit's collider passed to
				// the region's InvalidDynamicWall.
				playState.Region.InvalidDynamicWall (mWuJiang.GetDynamicModel ().GetGameObject ().GetComponent<Collider> ());
			}
		}
		
		/// <summary>
		/// Ranged units (HAR_YuanChen) use the far guard range. FindTarget squares the result to
		/// compare it with squared distances.
		/// </summary>
		private float GetGuardRange ()
		{
			if (mWuJiang.AttackRange == PublicEnum.HeroAttackRange.HAR_YuanChen) {
				return mProperties.GuardRange_Far;
			} else {
				return mProperties.GuardRange;
			}
		}
		
		/// <summary>
		/// The parent becomes the chief; a parent that is not a WuJiang leaves the unit with no
		/// chief.
		/// </summary>
		public override void Build (SkillPropertyCfg skillCfg, Unit parent, float fSkillShangHaiShuaiJian)
		{
			base.Build (skillCfg, parent, fSkillShangHaiShuaiJian);
			WuJiang chief = parent as WuJiang;
			this.changeChief (chief);
		}

		public override void Update (float fDeltaTime)
		{
			if (!this.Enable) {
				return;
			}
			// Lifetime countdown, skipped in server real PVP. For example, with mLastTime 0.05 and
			// a delta of 0.1 it clamps to 0, and the unit deals its own current HP to itself and
			// stops this frame.
			if (!GameManager.GetSingleton ().IsServerRealPVP && mLastTime > 0) {
				mLastTime -= fDeltaTime;
				if (mLastTime <= 0) {
					mLastTime = 0;
					mWuJiang.Hurt (mWuJiang.Attribute.mCurHp, mWuJiang, EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE, WAVEHPTYPE.NORMALHIT_MAIN, "", false);
					return;
				}
			}
			EPlayerState eState = (EPlayerState)mWuJiang.GetFSM ().CurrentState ().StateType ();
			switch (eState) {
			// Idle order: heal, refresh target, leash to chief, choose a skill, then cast or
			// approach. The leash adds a 0.1 margin, so FarthestDist 10 compares the squared
			// distance with 102.01.
			case EPlayerState.Idle: {
					if (this.tryUseHealSkill ()) {
						return;
					}
					this.FindTarget ();
					if (this.hasChief ()) {
						float distance = (mChiefTrans.position - mWuJiangTrans.position).sqrMagnitude;
						if (distance > (mProperties.FarthestDist + 0.1f) * (mProperties.FarthestDist + 0.1f)) {
							this.navigationToChief ();
							break;
						}
					}
					this.AiRandomSkill ();			
					if (mWuJiang.Target != null && !mWuJiang.Target.IsDie && this.mCurSkill != null) {
						if (mWuJiang.MeetNoSkillDistanceToHitUnit (mWuJiang.Target, mCurSkill) && mWuJiang.MeetDistanceToHitUnit (mWuJiang.Target, mCurSkill.Skill)) {
							// Casts from Idle are throttled; when the interval has not passed, the
							// unit simply waits in Idle.
							if (this.mCurSkillIntervalTime + Singleton<FightCfg>.GetSingleton ().xianFengAttackInterval < Time.realtimeSinceStartup) {
								this.mCurSkillIntervalTime = Time.realtimeSinceStartup;
								this.useSkill ();
							}
						} else {
							// Out of reach of the chosen skill, so the unit walks to a point near
							// the target.
							this.navigation (mWuJiang.Target, 0f);
						}
					} else if (this.hasChief () && (mChiefTrans.position - mWuJiangTrans.position).sqrMagnitude > (mProperties.StandbyDist + 0.5f) * (mProperties.StandbyDist + 0.5f)) {
						this.navigationToChief ();
					}
					break;
				}
			case EPlayerState.Navigation: {
					if (this.tryUseHealSkill ()) {
						return;
					}
					this.FindTarget ();
					bool targetIsTouch = false;
					if (mWuJiang.Target != null && mWuJiang.Target.GetActive()) {
						// The target counts as engaged when there is no chief, or when the chief
						// is closer than FollowMaxDist; otherwise returning to the chief takes
						// priority.
						if (!hasChief () || hasChief () && (mChiefTrans.position - mWuJiangTrans.position).sqrMagnitude < mProperties.FollowMaxDist * mProperties.FollowMaxDist) {
							targetIsTouch = true;
						}
					}
					// Stuck detection: under 0.02 units of movement per frame accumulates time,
					// and once 1.5 seconds pass each further stuck frame posts an idle command.
					if ((mWuJiang.GetPosition () - mLastPos).magnitude < 0.02f) {
						this.noMoveTimeInNavigation += fDeltaTime;
						if (this.noMoveTimeInNavigation >= 1.5f) {
							Event evt = Singleton<EventManager>.GetSingleton ().CreateEvent (EEventName.EN_IDLE_CMD);
							Singleton<EventManager>.GetSingleton ().PostEvent (evt, mWuJiang.eventReceiver);
						}
						if (!targetIsTouch && hasChief ()) {
							// While heading back to the chief and still more than about 0.71 units
							// (squared 0.5) from mDestination, 3 seconds without moving snap the
							// unit onto that point.
							if (this.mTurnbackDisplace != Vector3.zero && (mDestination - mWuJiangTrans.position).sqrMagnitude > 0.5f) {
								this.noMoveTimeInNavigationChief += fDeltaTime;
								if (this.noMoveTimeInNavigationChief >= 3f) {
									mWuJiangTrans.position = mDestination;
									this.noMoveTimeInNavigationChief = 0f;
								}
							}
						}
					} else {
						// Any real movement resets both stuck timers.
						this.noMoveTimeInNavigationChief = 0f;
						this.noMoveTimeInNavigation = 0f;
						mLastPos = mWuJiang.GetPosition ();
						if (!targetIsTouch && hasChief ()) {
							if (this.mTurnbackDisplace != Vector3.zero && (mDestination - mWuJiangTrans.position).sqrMagnitude > 0.5f) {
								// Re-issued every moving frame so the destination follows the
								// chief's current position while keeping the same offset.
								this.navigationToChief ();
								break;
							}
						}
						if (mWuJiang.Target != null) {
							if (mWuJiang.Target.IsDie || !mWuJiang.Target.GetActive ()) {
								Event evt = Singleton<EventManager>.GetSingleton ().CreateEvent (EEventName.EN_IDLE_CMD);
								Singleton<EventManager>.GetSingleton ().PostEvent (evt, mWuJiang.eventReceiver);
							} else {
								this.AiRandomSkill ();
								// In range and off throttle, the unit casts. In range but still
								// throttled, an idle command stops it in place instead of walking
								// further.
								if (this.mCurSkill != null && mWuJiang.MeetNoSkillDistanceToHitUnit (mWuJiang.Target, mCurSkill) && mWuJiang.MeetDistanceToHitUnit (mWuJiang.Target, mCurSkill.Skill)) {
									if (this.mCurSkillIntervalTime + Singleton<FightCfg>.GetSingleton ().xianFengAttackInterval < Time.realtimeSinceStartup) {
										this.mCurSkillIntervalTime = Time.realtimeSinceStartup;
										this.useSkill ();
									} else {
										Event evt = Singleton<EventManager>.GetSingleton ().CreateEvent (EEventName.EN_IDLE_CMD);
										Singleton<EventManager>.GetSingleton ().PostEvent (evt, mWuJiang.eventReceiver);
									}
								}
							}
						}
					}
					break;
				}
			// Attack state: heal first, then forget the chief offset so the next return picks a
			// fresh spot. The leash here has no 0.1 margin.
			case EPlayerState.Attack: {
					if (this.tryUseHealSkill ()) {
						return;
					}
					mTurnbackDisplace = Vector3.zero;
					this.noMoveTimeInNavigation = 0f;
					if (hasChief ()) {
						float distance = (mChiefTrans.position - mWuJiangTrans.position).sqrMagnitude;
						if (distance > mProperties.FarthestDist * mProperties.FarthestDist) {
							this.navigationToChief ();
							break;
						}
					}
					// Acts only while the skill on the dynamic model can be broken; with a live
					// target and an unbreakable skill the frame does nothing.
					if (mWuJiang.Target != null && !mWuJiang.Target.IsDie && mWuJiang.Target.GetActive () && mWuJiang.GetDynamicModel ().mCurSkill != null && mWuJiang.GetDynamicModel ().mCurSkill.enableBreak) {
						SkillPropertyCfg lastSkillCfg = SkillPropertyCfgMgr.GetSingleton ().GetPropertyCfg (mWuJiang.lastEnableBreakSkillid);
						// Normal-attack combos with more than one entry run as a chain: reaching
						// the last id in the group ends the combo, stamps the interval and goes
						// idle.
						if (lastSkillCfg != null && lastSkillCfg.listComboSkillGroup.Count > 1 && mWuJiang.WuJiangInfo.GetSkillType (lastSkillCfg) == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL) {
							if (lastSkillCfg.uId == lastSkillCfg.listComboSkillGroup [lastSkillCfg.listComboSkillGroup.Count - 1]) {
								this.mCurSkillIntervalTime = Time.realtimeSinceStartup;
								Event evt = Singleton<EventManager>.GetSingleton ().CreateEvent (EEventName.EN_IDLE_CMD);
								Singleton<EventManager>.GetSingleton ().PostEvent (evt, mWuJiang.eventReceiver);
							} else {
								// Mid-combo the next cast ignores the throttle so the chain
								// continues; the target position is recorded in LastTrackPosition
								// first.
								mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition ();
								this.AiRandomSkill ();
								if (this.mCurSkill != null) {
									if (mWuJiang.MeetNoSkillDistanceToHitUnit (mWuJiang.Target, mCurSkill) && mWuJiang.MeetDistanceToHitUnit (mWuJiang.Target, mCurSkill.Skill)) {
										this.useSkill ();
									} else {
										this.navigation (mWuJiang.Target, 0f);
									}
								}
							}
						} else {
							// Other breakable skills are followed by a throttled cast, and only
							// when in range.
							this.AiRandomSkill ();
							if (this.mCurSkill != null) {
								if (mWuJiang.MeetNoSkillDistanceToHitUnit (mWuJiang.Target, mCurSkill) && mWuJiang.MeetDistanceToHitUnit (mWuJiang.Target, mCurSkill.Skill)) {
									if (this.mCurSkillIntervalTime + Singleton<FightCfg>.GetSingleton ().xianFengAttackInterval < Time.realtimeSinceStartup) {
										this.mCurSkillIntervalTime = Time.realtimeSinceStartup;
										this.useSkill ();
									}
								}
							}
						}
					} else if ((mWuJiang.Target != null && mWuJiang.Target.IsDie) || mWuJiang.Target == null) {
						Event evt = Singleton<EventManager>.GetSingleton ().CreateEvent (EEventName.EN_IDLE_CMD);
						Singleton<EventManager>.GetSingleton ().PostEvent (evt, mWuJiang.eventReceiver);
					}
					break;
				}
			}
		}

		/// <summary>
		/// A null chief clears both references, so hasChief becomes false.
		/// </summary>
		public void changeChief (WuJiang chief)
		{
			if (chief == null) {
				mChief = null;
				mChiefTrans = null;
			} else {
				this.mChief = chief;
				this.mChiefTrans = chief.GetDynamicModel ().GetGameObject ().transform;
			}
		}
		
		private bool hasChief ()
		{
			// A chief counts only while set, not mIsBackUp and alive; otherwise all leash and
			// follow logic is skipped.
			return mChief != null && !mChief.mIsBackUp && !mChief.IsDie;
		}
		
		private void AiRandomSkill ()
		{
			// A still-ready choice is kept. Otherwise selection runs in priority order: MingJiang
			// skill (when the EnableMingJiang param is true), a random ready heal skill unless the
			// team is at full HP, a random ready damage skill that passes IsCanCastByMaxRange,
			// then the normal skill.
			if (mCurSkill == null || !mCurSkill.IsReady) {
				mCurSkill = null;
				if (GetParam ("EnableMingJiang") != null && ((bool)GetParam ("EnableMingJiang"))) {
					if (mWuJiang.mMinJiangSkill != null && mWuJiang.mMinJiangSkill.IsReady) {
						mCurSkill = mWuJiang.mMinJiangSkill;
					}
				}
				if (mCurSkill == null && mWuJiang.mHealSkills.Count > 0 &&
					!TeamManager.GetSingleton ().IsTeamFullHp (mWuJiang)) {
					mCDOKTempSkills.Clear ();
					int min = mWuJiang.mHealSkills.Count;
					for (int i = 0; i < min; i++) {
						if (mWuJiang.mHealSkills [i].IsReady) {
							mCDOKTempSkills.Add (mWuJiang.mHealSkills [i]);
						}
					}
					min = mCDOKTempSkills.Count;
					if (min > 0) {
						// Integer Range excludes the upper bound, so with 3 ready skills the index
						// is 0, 1 or 2.
						int index = (int)UnityEngine.Random.Range (0, min);
						mCurSkill = mCDOKTempSkills [index];
					}

				}
				if (mCurSkill == null && mWuJiang.mDamageSkills.Count > 0) {
					mCDOKTempSkills.Clear ();
					int min = mWuJiang.mDamageSkills.Count;
					for (int i = 0; i < min; i++) {
						if (mWuJiang.mDamageSkills [i].IsReady && mWuJiang.mDamageSkills [i].IsCanCastByMaxRange) {
							mCDOKTempSkills.Add (mWuJiang.mDamageSkills [i]);
						}
					}
					min = mCDOKTempSkills.Count;
					if (min > 0) {
						int index = (int)UnityEngine.Random.Range (0, min);
						mCurSkill = mCDOKTempSkills [index];
					}
				}
				if (mCurSkill == null && mWuJiang.mNormalSkill.IsReady) {
					mCurSkill = mWuJiang.mNormalSkill;
				}
				// An AutoCastSpell param of false overrides any earlier pick with the normal
				// skill, whether or not it is ready.
				if (GetParam ("AutoCastSpell") != null && (!((bool)GetParam ("AutoCastSpell")))) {
					mCurSkill = mWuJiang.mNormalSkill;
				}
			}
		}
		
		/// <summary>
		/// The caller must ensure a target exists. The facing is flattened to the horizontal plane,
		/// and a zero direction (target straight above or below) leaves the rotation unchanged.
		/// </summary>
		private void useSkill ()
		{
			if (mCurSkill == null) {
				return;
			}
			Vector3 forward = mWuJiang.Target.GetPosition () - mWuJiangTrans.position;
			forward.y = 0;
			forward.Normalize ();
			if (forward != Vector3.zero) {
				mWuJiangTrans.rotation = Quaternion.LookRotation (forward);
			}
			mWuJiang.UseSkill (mCurSkill.SkillIndex, false);
			// Cleared so the next selection draws again instead of reusing the cast skill.
			mCurSkill = null;
		}
		
		/// <summary>
		/// Same heal pick as AiRandomSkill, but cast at once. Success stamps the throttle time, and
		/// a true result makes Update skip the rest of the frame.
		/// </summary>
		private bool tryUseHealSkill ()
		{
			ISkillCD skillByMaxRange = null;
			if (mWuJiang.mHealSkills.Count > 0 && !TeamManager.GetSingleton ().IsTeamFullHp(mWuJiang)) {
				mCDOKTempSkills.Clear ();
				int min = mWuJiang.mHealSkills.Count;
				for (int i = 0; i < min; i++) {
					if (mWuJiang.mHealSkills [i].IsReady) {
						mCDOKTempSkills.Add (mWuJiang.mHealSkills [i]);
					}
				}
				min = mCDOKTempSkills.Count;
				if (min > 0) {
					int index = (int)UnityEngine.Random.Range (0, min);
					skillByMaxRange = mCDOKTempSkills [index];
				}
			}
			
			if (skillByMaxRange != null) {
				bool b = mWuJiang.UseSkill (skillByMaxRange.SkillIndex, false);
				if (b) {
					this.mCurSkillIntervalTime = Time.realtimeSinceStartup;
				}
				return b;
			}
			return false;
		}
		
		/// <summary>
		/// Aims at a point 2 units from the target in a random horizontal direction, which spreads
		/// approaching units around it.
		/// </summary>
		protected bool navigation (Unit target, float stopDist)
		{
			Vector3 destination = target.GetDynamicModel ().GetTransform ().position;
			Vector2 rv = UnityEngine.Random.insideUnitCircle;
			rv.Normalize ();
			rv *= 2f;
			destination.x += rv.x;
			destination.z += rv.y;
			return this.navigation (destination, stopDist);
		}

		/// <summary>
		/// Only posts the move command; the actual movement happens later, so the result is always
		/// true.
		/// </summary>
		protected bool navigation (Vector3 destination, float stopDist)
		{
			Event evt = Singleton<EventManager>.GetSingleton ().CreateEvent (EEventName.EN_NAVIGATION_CMD);
			evt.AddParam ("Destination", destination);
			evt.AddParam ("StopDist", stopDist);
			Singleton<EventManager>.GetSingleton ().PostEvent (evt, mWuJiang.eventReceiver);
			return true;
		}
		
		/// <summary>
		/// Up to 6 random directions are sampled to find one within 50 degrees of the chief's
		/// facing (FRONT) or at least 130 degrees away (BACK); NONE takes the first. If none match,
		/// the last sample is used anyway.
		/// </summary>
		private bool navigationToChief ()
		{
			if (this.mTurnbackDisplace == Vector3.zero) {
				Vector2 rv = Vector2.zero;
				Vector3 dir = Vector3.zero;
				float result;
				bool find = false;
				int index = 0;
				int times = 6;
				while (!find) {
					if (index >= times) {
						break;
					}
					rv = UnityEngine.Random.insideUnitCircle;
					dir.x = rv.x;
					dir.z = rv.y;
					result = Vector3.Dot (dir, mChief.GetDynamicModel ().GetTransform ().forward);
					switch (mStandType) {
					case STAND_TYPE.NONE:
						find = true;
						break;
					case STAND_TYPE.FRONT:
						if (result > 0 && Vector3.Angle (dir, mChief.GetDynamicModel ().GetTransform ().forward) <= 50) {
							find = true;
						}
						break;
					case STAND_TYPE.BACK:
						if (result < 0 && Vector3.Angle (dir, mChief.GetDynamicModel ().GetTransform ().forward) >= 130) {
							find = true;
						}
						break;
					}
					index++;
				}

				rv.Normalize ();
				mTurnbackDisplace.Set (rv.x, 0, rv.y);
				// Length is random between FollowMinDist and FollowMaxDist; a direction (0.6, 0.8)
				// scaled by 3 gives the offset (1.8, 0, 2.4).
				mTurnbackDisplace *= UnityEngine.Random.Range (mProperties.FollowMinDist, mProperties.FollowMaxDist);

			}
			HeroCharacterController controller = (mWuJiang.Controller as HeroCharacterController);
			// The controller is moved onto the chief only for the forecast, so the destination is
			// predicted from the chief's spot. It must be restored before navigating or the unit
			// would teleport.
			Vector3 oldPosition = controller.Controller.transform.position;
			controller.Controller.transform.position = mChiefTrans.position;
			this.mDestination = controller.MoveForecast (this.mTurnbackDisplace);
			controller.Controller.transform.position = oldPosition;
			return navigation (this.mDestination, 0f);
		}
		
		private void FindTarget ()
		{
			// Drops a target that is dead, inactive, on the same team, or beyond UnitManager's
			// squared job-find distance.
			if (mWuJiang.Target != null && (mWuJiang.Target.IsDie || !mWuJiang.Target.GetActive () || mWuJiang.Target.mTeam == mWuJiang.mTeam)) {
				mWuJiang.Target = null;
			}
			if (mWuJiang.Target != null) {
				if((mWuJiang.GetDynamicModel ().GetTransform ().position - mWuJiang.Target.GetDynamicModel ().GetTransform ().position).sqrMagnitude > UnitManager.GetSingleton().mJobFindSqrDistance) {
					mWuJiang.Target=null;
				}
			}
			// Re-queries the nearest attackable unit when there is no target, or when the cooldown
			// has passed and the unit is neither IsChaoFeng nor IsJiHuo.
			if ((mLastChangeTargetTime + mChangeTargetCD <= Time.realtimeSinceStartup && mWuJiang.Target != null && !mWuJiang.IsChaoFeng && !TeamManager.GetSingleton().IsJiHuo(mWuJiang)) || mWuJiang.Target == null) {
				mWuJiang.Target = UnitManager.GetSingleton ().NearestCanAttackObject (mWuJiang, this.GetGuardRange () * this.GetGuardRange ());
			}
			// The stamp advances whenever the cooldown has passed, even if the swap was blocked.
			// Starting from 1, the first timed swap comes at real time 2.
			if (mLastChangeTargetTime + mChangeTargetCD <= Time.realtimeSinceStartup) {
				mLastChangeTargetTime = Time.realtimeSinceStartup;
			} 
		}

		public override bool OnEvent (Event evt)
		{
			if (evt.GetName () == EEventName.EN_UNIT_DISPOSE) {
				if (evt.GetParam ("unit") == mWuJiang.Target) {
					mWuJiang.Target = null;
				}
			} else if (evt.GetName () == EEventName.EN_NAVIGATION_END) {
				if (mState == WJ_AI_STATE.NaviToPickedPos) {
					mState = WJ_AI_STATE.NONE;
				} else if (mState == WJ_AI_STATE.AttackToPickedPos) {
					mState = WJ_AI_STATE.NONE;
				}
			} else if (evt.GetName () == EEventName.EN_WARN_SKILLSTART) {
				// Each warning reloads the property set so ranges switch right away.
				this.alertCount++;
				this.SetupProperty ();
			} else if (evt.GetName () == EEventName.EN_WARN_SKILLEND) {
				if (this.alertCount > 0) {
					this.alertCount--;
				}
				this.SetupProperty ();
			} else if (evt.GetName () == EEventName.EN_SkillEND_CMD) {
				string name = evt.GetParam ("SkillName") as string;
				// Born or Come endings send the unit to idle, and a Dead ending destroys the unit;
				// these two branches return false, and every other case returns true.
				if (name.StartsWith ("Born") || name.StartsWith ("Come")) {
					Event idleEvt = Singleton<EventManager>.GetSingleton ().CreateEvent (EEventName.EN_IDLE_CMD);
					Singleton<EventManager>.GetSingleton ().PostEvent (idleEvt, mWuJiang.eventReceiver);
					return false;
				} else if (name.StartsWith ("Dead")) {
					Singleton<UnitManager>.GetSingleton ().DestoryUnit (mWuJiang.Id);
					return false;
				}
			}
			return true;
		}

		public override AiBase Clone (Unit unit)
		{
			// Builds a fresh instance from the factory by type, copying no state and ignoring the
			// unit argument.
			return mFactory.CreateAi (Type ()) as AiWuJiang_9;
		}
		
		private void SetupProperty ()
		{
			if (alertCount > 0) {
				mProperties = Singleton<GlobalSetup>.GetSingleton ().pioneerAlertSetup;
			} else {
				mProperties = Singleton<GlobalSetup>.GetSingleton ().pioneerSetup;
			}
		}

		public override void Destory ()
		{
			base.Destory ();
			// Disposal is deferred by queuing this object with DisposeManager.
			Singleton<DisposeManager>.GetSingleton ().addDispose (this);
		}
		
		public override void Dispose ()
		{
			// Also drops the unit's skill references and empties its skill lists, so the unit has
			// no skills once this AI is disposed.
			mFactory = null;
			if (mWuJiang != null) {
				mWuJiang.mMinJiangSkill = null;
				mWuJiang.mNormalSkill = null;
				mWuJiang.mDamageSkills.Clear ();
				mWuJiang.mHealSkills.Clear ();
			}
			mWuJiang = null;
			mWuJiangTrans = null;
			mChief = null;
			mChiefTrans = null;
			mProperties = null;
			this.mCurSkill = null;
			this.mCDOKTempSkills.Clear ();
			base.Dispose ();
		}
	}
}
