/*
 * Drives one character model through a scripted movie. Create or CreateWhitActionClip builds the
 * model through FxDyanmcModelManager, hides its skinned mesh and disables its Animator, so that
 * Update advances the Animator by hand each frame. Command methods such as PlayAction,
 * PlayActionClip, MoveTo, DirectMove, ChangeSize, Rot and BeatBack only store targets and timers
 * in fields, and Update consumes them each frame using unscaled time or the movie timeline time.
 * Reset clears the navigation, pause-point and clip state these commands share, and most commands
 * call it first so a new action replaces the old one. Delete restores the saved shadow and
 * animator update mode and releases the model and its effects.
 */
using UnityEngine;
using System.Collections.Generic;
using ResourceControl;


namespace PridaTec
{
	public class MovieDynamicModel
	{
		/// <summary>
		/// One segment of an animation: mBeginTime is passed to PlayAnimationClipForMovie as the
		/// start point, and mLength is how many unscaled seconds the segment runs before the next
		/// one starts.
		/// </summary>
		class ActionClip
		{
			public float mBeginTime;
			public float mLength = 1.0f;
		}

		string mGUID = "";
		public FxDynamicModel mFxDynamicModel;
		/// <summary>
		/// The skinned mesh is hidden at creation and shown only once Update has been called twice,
		/// counted in mDelayCount; until then Update does nothing else.
		/// </summary>
		bool mDelayBorned = false;
		int mDelayCount = 0;
		
		//技能
		bool mBackToIdleAfterSkill = false;
		bool mIdeaIsSkillAfterSkill = false;
										
		/// <summary>
		/// Disabled at creation, so it only advances through the explicit mAnimator.Update call in
		/// Update.
		/// </summary>
		private Animator mAnimator;

		//动作
		bool mActionPlaing = false;
		string mActionName = "";
		bool mBackToIdleAfterAction = false;
		bool mIdeaIsSkillAfterAction = false;
		int mPausePointCount = 0;
		/// <summary>
		/// Unscaled seconds of the current action that count toward pause points; it is held still
		/// while a pause is in progress.
		/// </summary>
		float mActionRealTimeDelta = 0f;
		/// <summary>
		/// Unscaled seconds spent so far in the pause that is currently holding.
		/// </summary>
		float mActionPauseTimeDelta = 0f;
		/// <summary>
		/// Parallel lists indexed together: the time at which each pause begins, how long it holds,
		/// and whether it has already been served.
		/// </summary>
		List<float> mAllPausePointTime = new List<float>();
		List<float> mAllPausePointLength = new List<float>();
		List<bool> mAllPausePointState = new List<bool>();

		/// <summary>
		/// Speed restored after a pause and set by the play and move commands; Reset returns it to
		/// 1.
		/// </summary>
		float mActionSpeed = 1.0f;

		//播放动作片段
		List<ActionClip> mAllActionClips = new List<ActionClip>();

		//导航
		bool mNavRunIsSkill = false;
		bool mIdleIsSkillAfterNav = false;
		NavMeshPath mPath = new NavMeshPath();
		CharacterController mController;
		/// <summary>
		/// Cumulative path length at the end of each corner-to-corner segment, so the last entry is
		/// the total length; built by MoveTo.
		/// </summary>
		List<float> mAllPathLength = new List<float>();
		Vector3 mDestination = Vector3.zero;
		bool mNaving = false;
		//寻路开始的时间
		float mNavNeedTime = 0f;
		/// <summary>
		/// Movie timeline time when MoveTo started; together with mNavNeedTime it fixes how far
		/// along the path the model should be.
		/// </summary>
		float mFireOffTime = 0f;

		//特效
		private List<GameObject> mAllEffects = new List<GameObject>();

		//播放动作片段
		float mActionClipTimeDelta = 0f;
		/// <summary>
		/// Index into mAllActionClips of the clip being played; it reaching the list count ends
		/// clip playback.
		/// </summary>
		int mActionClipIndex = 0;
		bool mPlayingActionClip = false;

		/// <summary>
		/// A positive mDirectMoveTime means a straight move from mBeginDMPos to mEndDMPos is
		/// running; Update sets it to -1 when done.
		/// </summary>
		float mDirectMoveTime = 0f;
		float mDirectMoveDeltaTime = 0f;
		Vector3 mBeginDMPos = Vector3.one;
		Vector3 mEndDMPos = Vector3.one;

		/// <summary>
		/// While false, Update snaps the model onto the ground every frame.
		/// </summary>
		bool mBindGrand = false;
		/// <summary>
		/// A positive mChangeSizeTime means a scale change from mBeginSize to mEndSize is running;
		/// Update sets it to -1 when done.
		/// </summary>
		float mChangeSizeTime = 0f;
		float mChangeSizeTimeDeltaTime = 0f;
		Vector3 mBeginSize = Vector3.one;
		Vector3 mEndSize = Vector3.one;

		//影子
		bool mOrinalShadowQuadState;

		//受攻击
		private RectlinerDisplaceIntpl beatBackIntpl = new RectlinerDisplaceIntpl();

		/// <summary>
		/// Degrees of yaw still left to turn; Update moves it toward zero by mRotYawSpeed degrees
		/// per unscaled second.
		/// </summary>
		float mRotYawOffsetValue = 0f;
		float mRotYawSpeed = 0f;

		/// <summary>
		/// Animator update mode captured at creation, restored by Delete.
		/// </summary>
		AnimatorUpdateMode mOldUpdateType;
	
		public void Update(float fDeltaTime)
		{
			// The first call after creation only counts; from the second call on the mesh is shown
			// and the rest of the frame runs.
			if (!mDelayBorned)
			{
				mDelayCount++;
				if (mDelayCount > 1)
				{
					mFxDynamicModel.mPreGameObj.SkinmeshRender.enabled = true;
					mDelayBorned = true;
				}
			}

			if (mDelayBorned)
			{
				// Knockback moves through CharacterController.Move, so the controller's collisions
				// apply to it.
				if (!beatBackIntpl.isFinished)
				{
					beatBackIntpl.Interpolate(fDeltaTime);
					mController.Move(beatBackIntpl.Displace);
				}

				if (null != mAnimator)
					mAnimator.Update(fDeltaTime);
				//播放动作有暂停点
				bool pause = false;
				// The first pause point that has been passed and is not yet served holds the
				// animator; while holding, the time just added is taken back so the action clock
				// stands still. Example: a pause at 1.0 s lasting 0.5 s freezes the clock just
				// past 1.0 until 0.5 unscaled seconds have built up, then marks the point served.
				mActionRealTimeDelta += Time.unscaledDeltaTime;
				for (int i = 0; i < mAllPausePointTime.Count; i++)
				{
					if (mActionRealTimeDelta > mAllPausePointTime[i] && !mAllPausePointState[i])
					{
						pause = true;
						mActionPauseTimeDelta += Time.unscaledDeltaTime;
						if (mActionPauseTimeDelta >= mAllPausePointLength[i])
						{
							mActionPauseTimeDelta = 0f;
							mAllPausePointState[i] = true;
							pause = false;
							break;
						}
						else
						{
							mActionRealTimeDelta -= Time.unscaledDeltaTime;
							break;
						}
					}
				}
				// Speed 0 is the paused marker: pausing zeroes it, and any later frame without a
				// pause restores mActionSpeed.
				if (pause && 0f != mAnimator.speed)
				{
					mAnimator.speed = 0f;
				}
				else if (!pause && 0f == mAnimator.speed)
				{
					mAnimator.speed = mActionSpeed;
				}


				//片段播放动作
				if (mPlayingActionClip)
				{
					// A zero timer marks the first frame of a clip, so each clip is started
					// exactly once from its begin time.
					if (0f == mActionClipTimeDelta)
					{
						mFxDynamicModel.PlayAnimationClipForMovie(mActionName
							, mAllActionClips[mActionClipIndex].mBeginTime);
					}

					mActionClipTimeDelta += Time.unscaledDeltaTime;
					// When the clip's length is used up, move to the next; after the last one,
					// optionally return to idle as a skill or a plain animation, and put both
					// speeds back to 1.
					if (mActionClipTimeDelta > mAllActionClips[mActionClipIndex].mLength)
					{
						mActionClipIndex++;
						mActionClipTimeDelta = 0f;
						if (mActionClipIndex == mAllActionClips.Count)
						{
							mPlayingActionClip = false;

							if (mBackToIdleAfterAction)
							{
								if (mIdeaIsSkillAfterAction)
									FxSkillManager.Instance().PlaySkillForMovie(SKILL_ACTION_TYPE.Idle.ToString()
										, 1, SkillPhaseType.perform, mFxDynamicModel, null, 0, true);
								else
									mFxDynamicModel.PlayAnimation(SKILL_ACTION_TYPE.Idle.ToString(), 1.0f, true);
							}

							mAnimator.speed = 1.0f;
							mActionSpeed = 1.0f;
						}
					}
				}


				//寻路
				if (mNaving)
				{
					// Squared horizontal distance to the destination; 0.2 squared means arrival
					// within about 0.45 units, which ends navigation through Reset and plays idle.
					float dis = (mDestination.x - mFxDynamicModel.GetGameObject().transform.position.x) * (mDestination.x - mFxDynamicModel.GetGameObject().transform.position.x)
						+ (mDestination.z - mFxDynamicModel.GetGameObject().transform.position.z) * (mDestination.z - mFxDynamicModel.GetGameObject().transform.position.z);
					if (dis <= 0.2f)
					{
						Reset();

						if (mIdleIsSkillAfterNav)
							FxSkillManager.Instance().PlaySkillForMovie(SKILL_ACTION_TYPE.Idle.ToString()
								, 1, SkillPhaseType.perform, mFxDynamicModel, null, 0, true);
						else
							mFxDynamicModel.PlayAnimation(SKILL_ACTION_TYPE.Idle.ToString(), 1.0f, true);
					}
					else
					{
						// Position is driven by movie time, not by speed: elapsed time over
						// mNavNeedTime gives the fraction of total length, capped at the end.
						// Example: total 10, need time 5 and 2 s elapsed give curLength 4.
						float totalLength = mAllPathLength[mAllPathLength.Count - 1];
						float curLength = (Singleton<MovieTimeManager>.GetSingleton().MovieTimeLineTime - mFireOffTime) / mNavNeedTime * totalLength;
						if (curLength > totalLength)
						{
							curLength = totalLength;
						}

						// The first segment whose cumulative end reaches curLength holds the
						// point. Example: with cumulative lengths 3 and 10, curLength 4 lands on
						// segment 1 at (4 - 3) / (10 - 3) = 1/7 of the way.
						for (int i = 0; i < mAllPathLength.Count; i++)
						{
							if (curLength <= mAllPathLength[i])
							{
								float beginLength = 0.0f;
								if (i > 0)
								{
									beginLength = mAllPathLength[i - 1];
								}

								Vector3 begin = mPath.corners[i];
								Vector3 end = mPath.corners[i+1];

								Vector3 pos = Vector3.Lerp(begin, end, (curLength - beginLength) / (mAllPathLength[i] - beginLength));

								Vector3 dir = pos - mFxDynamicModel.GetGameObject().transform.position;
								// Facing uses only the horizontal direction; a zero step leaves
								// the rotation unchanged.
								dir.y = 0;
								dir.Normalize();
								if (Vector3.zero != dir)
								{
									mFxDynamicModel.SetRotation(Quaternion.LookRotation(dir));
								}
								mFxDynamicModel.SetPosition(pos);

								break;
							}
						}
					}
				}

		
				//动作
				if (mActionPlaing)
				{
					// A plain action ends once layer 0 is in the action's state and normalizedTime
					// passes 1, that is after one full play-through.
					AnimatorStateInfo stateInfo = mAnimator.GetCurrentAnimatorStateInfo(0);
					if (stateInfo.IsName(mActionName) && stateInfo.normalizedTime > 1.0f)
					{
						if (mBackToIdleAfterAction)
						{
							if (mIdeaIsSkillAfterAction)
								FxSkillManager.Instance().PlaySkillForMovie(SKILL_ACTION_TYPE.Idle.ToString()
									, 1, SkillPhaseType.perform, mFxDynamicModel, null, 0, true);
							else
								mFxDynamicModel.PlayAnimation(SKILL_ACTION_TYPE.Idle.ToString(), 1.0f, true);
						}

						mActionPlaing = false;
					}
				}

				//位置直接移动
				if (mDirectMoveTime > 0f)
				{
					// Position follows the elapsed fraction; example: a 2 s move is a quarter done
					// after 0.5 s. At the end the exact end position is set and the timer turned
					// off.
					mDirectMoveDeltaTime += Time.unscaledDeltaTime;
					Vector3 pos;
					if (mDirectMoveDeltaTime >= mDirectMoveTime)
					{
						pos = Vector3.Slerp(mBeginDMPos, mEndDMPos, 1f);
						mDirectMoveTime = -1f;
					}
					else
					{
						pos = Vector3.Lerp(mBeginDMPos, mEndDMPos, mDirectMoveDeltaTime / mDirectMoveTime);
					}

					mFxDynamicModel.SetPosition(pos);
				}

				//改变size
				if (mChangeSizeTime > 0f)
				{
					mChangeSizeTimeDeltaTime += Time.unscaledDeltaTime;
					Vector3 scale;
					if (mChangeSizeTimeDeltaTime >= mChangeSizeTime)
					{
						scale = Vector3.Slerp(mBeginSize, mEndSize, 1f);
						mChangeSizeTime = -1f;
					}
					else
					{
						// Scale is interpolated with Vector3.Slerp, which blends direction by
						// angle and length linearly, unlike the Lerp used for the straight move.
						scale = Vector3.Slerp(mBeginSize, mEndSize, mChangeSizeTimeDeltaTime / mChangeSizeTime);
					}

					mFxDynamicModel.SetScale(scale);
				}


				// The turn runs against the sign of the remaining offset. Example: offset 90 at
				// speed 45 turns yaw down 45 degrees per second, and the offset is zeroed once it
				// reaches or crosses zero.
				if (mRotYawOffsetValue != 0)
				{
					float deltaYawAngle = 0f;

					int dir = 1;
					if (mRotYawOffsetValue > 0)
						dir = -1;

					deltaYawAngle = mRotYawSpeed * dir * Time.unscaledDeltaTime;
					mRotYawOffsetValue += deltaYawAngle;
					if (mRotYawOffsetValue*dir >= 0)
						mRotYawOffsetValue = 0;
					
					Quaternion rot = mFxDynamicModel.GetGameObject().transform.localRotation;
					float yaw = rot.eulerAngles.y + deltaYawAngle;
					
					// Only yaw is kept; pitch and roll of the local rotation are set to zero.
					mFxDynamicModel.GetGameObject().transform.localRotation = Quaternion.Euler(0, yaw, 0);
				}

				RaycastHit hit;
				if (!mBindGrand)
				{
					// Casts down from 200 units above the model, up to 1000 units, against the
					// GroundColl layer only, and places the model 0.01 above the hit.
					if (Physics.Raycast(mFxDynamicModel.GetGameObject().transform.position + new Vector3(0, 200, 0), Vector3.down, out hit, 1000, LayerMask.GetMask("GroundColl")))
					{
						mFxDynamicModel.SetPosition(new Vector3(mFxDynamicModel.GetGameObject().transform.position.x, hit.point.y + 0.01f, mFxDynamicModel.GetGameObject().transform.position.z));
					}
				}
			}
		}
		
		/// <summary>
		/// Spawns the model and starts either a skill or a plain action; a plain action is then
		/// watched by Update to return to idle. The mesh stays hidden until Update has run twice,
		/// and Update steps the disabled Animator itself.
		/// </summary>
		public void Create(string GUID, string ResourceName, Vector3 Position, float Yaw, Vector3 Scale, string action, bool isSkill, bool backToIdle)
		{
			mGUID = GUID;
			mFxDynamicModel = FxDyanmcModelManager.Instance().CreateDynamicModel(UnitType.UT_None, ResourceName, Position, Quaternion.Euler(0, Yaw, 0), Scale, "");
			mFxDynamicModel.BreakCurSkillForMovie();
			if (isSkill)
			{
				mBackToIdleAfterSkill = backToIdle;
				FxSkillManager.Instance().PlaySkillForMovie(action, 1, SkillPhaseType.perform, mFxDynamicModel, null, 0, true);
			}
			else
			{
				mActionPlaing = true;
				mBackToIdleAfterAction = backToIdle;
				mActionName = action;
				mFxDynamicModel.PlayAnimation(action, 1.0f, true);
			}
			mFxDynamicModel.mPreGameObj.SkinmeshRender.enabled = false;

			mDelayBorned = false;
			mDelayCount = 0;

			mAnimator = mFxDynamicModel.GetGameObject().GetComponent<Animator>();
			//Movies中整体流程暂时接管动作播放 所以关闭掉动作状态机
			mAnimator.enabled = false;
			//CharacterController
			mController = mFxDynamicModel.GetGameObject().GetComponent<CharacterController>();
			mNaving = false;

			//影子
			Transform t = mFxDynamicModel.GetGameObject().transform.FindChild("Quad");
			if (null != t)
			{
				mOrinalShadowQuadState = t.gameObject.activeSelf;
			}

			// Saved so Delete can undo any change made by SetAnimationUpdateType.
			mOldUpdateType = mAnimator.updateMode;

			NGUITools.SetLayer(mFxDynamicModel.GetGameObject(), LayerMask.NameToLayer("UnCollideRoleAndRole"));
		}

		/// <summary>
		/// Same setup as Create but starts clip playback. Begin and end are ';'-separated
		/// normalized times, each clip lasting (end - begin) × actionLength with no speed divisor.
		/// Example: begin "0;0.5", end "0.5;1" and length 2 give two 1 s clips. End tokens are read
		/// by the begin count, so the end string needs at least as many entries.
		/// </summary>
		public void CreateWhitActionClip(string GUID, string ResourceName, Vector3 Position, float Yaw, Vector3 Scale, string actionName, bool BackToIdleAfterAction, bool IdeaIsSkillAfterAction, string allClipBeginTime, string allClipEndTime, float actionLength)
		{
			mGUID = GUID;
			mFxDynamicModel = FxDyanmcModelManager.Instance().CreateDynamicModel(UnitType.UT_None, ResourceName, Position, Quaternion.Euler(0, Yaw, 0), Scale, "");
			mFxDynamicModel.BreakCurSkillForMovie();
			mFxDynamicModel.mPreGameObj.SkinmeshRender.enabled = false;

			mDelayBorned = false;
			mDelayCount = 0;

			mAnimator = mFxDynamicModel.GetGameObject().GetComponent<Animator>();
			//Movies中整体流程暂时接管动作播放 所以关闭掉动作状态机
			mAnimator.enabled = false;
			//CharacterController
			mController = mFxDynamicModel.GetGameObject().GetComponent<CharacterController>();
			
			mNaving = false;
			
			//影子
			Transform t = mFxDynamicModel.GetGameObject().transform.FindChild("Quad");
			if (null != t)
			{
				mOrinalShadowQuadState = t.gameObject.activeSelf;
			}

			mOldUpdateType = mAnimator.updateMode;

			mPlayingActionClip = true;
			mActionName = actionName;
			mBackToIdleAfterAction = BackToIdleAfterAction;
			mIdeaIsSkillAfterAction = IdeaIsSkillAfterAction;

			char[] separatorAllClipBeginTime = { ';' };
			char[] separatorAllClipEndTime = { ';' };
			string[] beginTokens = allClipBeginTime.Split(separatorAllClipBeginTime, System.StringSplitOptions.RemoveEmptyEntries);
			string[] endTokens = allClipEndTime.Split(separatorAllClipEndTime, System.StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < beginTokens.Length; i++)
			{
				ActionClip clip = new ActionClip();
				clip.mBeginTime = System.Convert.ToSingle(beginTokens[i]);
				clip.mLength = (System.Convert.ToSingle(endTokens[i]) - clip.mBeginTime) * actionLength;
				mAllActionClips.Add(clip);
			}
			// With either list empty, clip playback is switched off, so Update never indexes an
			// empty clip list.
			if (beginTokens.Length == 0 || endTokens.Length == 0)
			{
				mPlayingActionClip = false;
			}
		}

		/// <summary>
		/// Restores ground binding, shadow quad and animator update mode, destroys the effects
		/// added by Effect, then hands the model back to FxDyanmcModelManager and stops sounds on
		/// its object.
		/// </summary>
		public void Delete(bool hasEffect)
		{
			mFxDynamicModel.mBindGround = false;
			SetShadowQuadState(mOrinalShadowQuadState);

			mAnimator.updateMode = mOldUpdateType;
			
			//删除特效
			for (int i = 0; i < mAllEffects.Count; i++)
			{
				Object.DestroyImmediate(mAllEffects[i]);
			}
			mAllEffects.Clear();
			FxDyanmcModelManager.Instance().RemoveDynamicModel(mFxDynamicModel.mID, hasEffect);

			Singleton<SoundManager>.GetSingleton().StopSound(mFxDynamicModel.GetGameObject());
		}

		/// <summary>
		/// Navigation state is cleared only while a move is running; passing false keeps the
		/// current skill or animation playing. Setting the animator speed to 1 also ends any pause.
		/// </summary>
		public void Reset(bool resetAnimator = true)
		{
			if (mNaving)
			{
				mNaving = false;
				mAllPathLength.Clear();
				mDestination = Vector3.zero;
				mNavNeedTime = 0f;
				mFireOffTime = 0f;
			}

			if (resetAnimator)
			{
				mFxDynamicModel.BreakCurSkillForMovie();
			}
			
			mPausePointCount = 0;
			mAllPausePointTime.Clear();
			mAllPausePointLength.Clear();
			mAllPausePointState.Clear();
			mActionRealTimeDelta = 0f;
			mActionPauseTimeDelta = 0f;
			mAllActionClips.Clear();
			mActionClipTimeDelta = 0f;
			mActionClipIndex = 0;
			mPlayingActionClip = false;
			mActionSpeed = 1.0f;
			mAnimator.speed = 1.0f;
		}

		//寻址
		public void MoveTo(Vector3 destination, float time, bool NavRunIsSkill, bool IdleIsSkillAfterNav, float speed)
		{
			mNavRunIsSkill = NavRunIsSkill;
			mIdleIsSkillAfterNav = IdleIsSkillAfterNav;
			// When a move is already running, Reset(false) keeps the run animation going and it is
			// not restarted below; only a fresh move breaks the skill and plays Run.
			bool reset = mNaving;
			Reset(!mNaving);
			// Area mask -1 allows all NavMesh areas; fewer than two corners means no usable path,
			// and the model stays stopped after the Reset above.
			NavMesh.CalculatePath(mFxDynamicModel.GetGameObject().transform.position, destination, -1, mPath);
			//path没找到的时候Corners的Length等于0
			if (mPath.corners.Length > 1)
			{
				mDestination = destination;
				// Faces toward the first corner after the start point.
				Vector3 dir = mPath.corners[1] - mFxDynamicModel.GetGameObject().transform.position;
				dir.Normalize();
				mFxDynamicModel.SetRotation(Quaternion.LookRotation(dir));
				if (!reset)
				{
					if (mNavRunIsSkill)
						FxSkillManager.Instance().PlaySkillForMovie(SKILL_ACTION_TYPE.Run.ToString()
							, 1, SkillPhaseType.perform, mFxDynamicModel, null, 0, true);
					else
						mFxDynamicModel.PlayAnimation(SKILL_ACTION_TYPE.Run.ToString(), 1.0f, true);
				}
				//计算每个拐点的长度
				float totalLength = 0f;
				// Example: segments of 3 and 4 units give mAllPathLength [3, 7], read back by
				// Update's segment search.
				for (int i = 0; i < mPath.corners.Length-1; i++)
				{
					totalLength += Vector3.Distance(mPath.corners[i + 1], mPath.corners[i]);
					mAllPathLength.Add(totalLength);
				}
				mNavNeedTime = time;
				mFireOffTime = Singleton<MovieTimeManager>.GetSingleton().MovieTimeLineTime;
				mNaving = true;
				mActionSpeed = speed;
				mAnimator.speed = mActionSpeed;
			}
		}

		/// <summary>
		/// Recalculates the path from the current position to the stored mDestination and refills
		/// mAllPathLength by summing squared segment lengths; the list is kept when no path is
		/// found.
		/// </summary>
		private void calutPath()
		{
			NavMesh.CalculatePath(mFxDynamicModel.GetGameObject().transform.position, mDestination, -1, mPath);
			//path没找到的时候Corners的Length等于0
			if (mPath.corners.Length > 1)
			{
				//计算每个拐点的长度
				mAllPathLength.Clear();
				float totalLength = 0f;
				for (int i = 0; i < mPath.corners.Length-1; i++)
				{
					totalLength += (mPath.corners[i+1] - mPath.corners[i]).sqrMagnitude;
					mAllPathLength.Add(totalLength);
				}
			}
		}


		/// <summary>
		/// Starts a plain action whose end Update detects from the animator state. Pause times are
		/// ';'-separated normalized values scaled by actionLength, and pause lengths are unscaled
		/// seconds. Example: actionLength 3 and times "0.5" put a pause at 1.5 s.
		/// </summary>
		public void PlayAction(string actionName, bool BackToIdleAfterAction, bool IdeaIsSkillAfterAction, float actionLength, string pausePointCount, string allPausePointTime, string allPausePointLength, float speed = 1f)
		{
			Reset();
			
			mActionName = actionName;
			mBackToIdleAfterAction = BackToIdleAfterAction;
			mIdeaIsSkillAfterAction = IdeaIsSkillAfterAction;
			mActionSpeed = speed;
			
			mFxDynamicModel.PlayAnimation(actionName, 1.0f, true);
			mActionPlaing = true;
			
			mPausePointCount = System.Convert.ToInt32(pausePointCount);
			char[] separatorAllPausePointTime = { ';' };
			char[] separatorAllPausePointLength = { ';' };
			string[] tokens = allPausePointTime.Split(separatorAllPausePointTime, System.StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < tokens.Length; i++)
			{
				mAllPausePointTime.Add(System.Convert.ToSingle(tokens[i]) * actionLength);
			}
			tokens = allPausePointLength.Split(separatorAllPausePointLength, System.StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < tokens.Length; i++)
			{
				mAllPausePointLength.Add(System.Convert.ToSingle(tokens[i]));
			}
			// Served flags follow the count of length tokens, so both strings need the same count
			// for Update's parallel indexing.
			for (int i = 0; i < tokens.Length; i++)
			{
				mAllPausePointState.Add(false);
			}

			mAnimator.speed = mActionSpeed;
		}

		/// <summary>
		/// Like CreateWhitActionClip on an existing model, but with a speed applied both to the
		/// animator and to the clip lengths.
		/// </summary>
		public void PlayActionClip(string actionName, bool BackToIdleAfterAction, bool IdeaIsSkillAfterAction, string allClipBeginTime, string allClipEndTime, float actionLength, float speed)
		{
			Reset();

			mPlayingActionClip = true;
			mActionName = actionName;
			mBackToIdleAfterAction = BackToIdleAfterAction;
			mIdeaIsSkillAfterAction = IdeaIsSkillAfterAction;
			mActionSpeed = speed;

			char[] separatorAllClipBeginTime = { ';' };
			char[] separatorAllClipEndTime = { ';' };
			string[] beginTokens = allClipBeginTime.Split(separatorAllClipBeginTime, System.StringSplitOptions.RemoveEmptyEntries);
			string[] endTokens = allClipEndTime.Split(separatorAllClipEndTime, System.StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < beginTokens.Length; i++)
			{
				ActionClip clip = new ActionClip();
				clip.mBeginTime = System.Convert.ToSingle(beginTokens[i]);
				// The clip span is divided by the speed to give its length in real seconds.
				// Example: end 1.0, begin 0.5, speed 2 and length 2 give (1.0 - 0.5) × 2 / 2 = 0.5s.
				clip.mLength = (System.Convert.ToSingle(endTokens[i]) - clip.mBeginTime) * actionLength / mActionSpeed;
				mAllActionClips.Add(clip);
			}
			if (beginTokens.Length == 0 || endTokens.Length == 0)
			{
				mPlayingActionClip = false;
			}
			mAnimator.speed = mActionSpeed;
		}

		/// <summary>
		/// Returning to idle is handled by SkillEnd, which the manager calls when a skill-end event
		/// names this model.
		/// </summary>
		public void PlaySkill(string SkillName, bool BackToIdleAfterSkill, bool IdeaIsSkillAfterSkill, bool SkillSoundEnable = true)
		{
			Reset();
			mBackToIdleAfterSkill = BackToIdleAfterSkill;
			mIdeaIsSkillAfterSkill = IdeaIsSkillAfterSkill;
			FxSkillManager.Instance().PlaySkillForMovie(SkillName, 1, SkillPhaseType.perform, mFxDynamicModel, null, 0, SkillSoundEnable);
		}

		//受攻击
		public void BeatBack(float distance, float time)
		{
			// Knockback runs opposite to the model's facing; Update feeds each frame's
			// displacement to the CharacterController.
			beatBackIntpl.Init(distance, time, -mFxDynamicModel.GetTransform().forward.normalized, true);
		}

		public void EnableYuanFen(bool enable)
		{
			mFxDynamicModel.EnableYuanFenEquipEffects(enable);
		}

		public void EnableEquipSoul(bool enable)
		{
			mFxDynamicModel.EnableEquipSoulEffects(enable);
		}

		/// <summary>
		/// Instantiates a prefab as a child, at the feet for "foot" and otherwise 0.4 above the
		/// controller height, and gives ActiveOtherGameObject the effect itself with time as its
		/// one delay entry. Effects are tracked so Delete destroys them.
		/// </summary>
		public void Effect(string resourceName, string location, float time)
		{
			GameObject effect = Object.Instantiate<GameObject>(ResourceManager.LoadPrefab(resourceName));
			float height = mFxDynamicModel.GetGameObject().GetComponent<CharacterController>().height;
			Vector3 localPos = location == "foot" ? new Vector3(0, 0, 0) : new Vector3(0, height + 0.4f, 0);
			effect.transform.parent = mFxDynamicModel.GetGameObject().transform;
			effect.transform.localPosition = localPos;

			ActiveOtherGameObject aogo = effect.AddComponent<ActiveOtherGameObject>();
			aogo.NeedActiveObjects = new GameObject[] { effect };
			aogo.mActived = new bool[1];
			aogo.DelayTime = new float[] { time };
			mAllEffects.Add(effect);
		}

		public void ChangeColor(Color col, float time)
		{
			Singleton<SceneEffectManager>.GetSingleton().ChangeTintColor(mFxDynamicModel.GetGameObject(), col, time, mFxDynamicModel.GetGameObject(), true, true);
		}

		/// <summary>
		/// Writes the transform directly rather than through CharacterController.Move; the manager
		/// uses it to reposition an existing GUID in editor mode.
		/// </summary>
		public void SetAttritube(Vector3 Position, float Yaw, Vector3 Scale)
		{
			mController.transform.position = Position;
			mController.transform.rotation = Quaternion.Euler(0, Yaw, 0);
			mController.transform.localScale = Scale;
		}

		/// <summary>
		/// Breaks the current skill, then returns to idle if PlaySkill or Create asked for it.
		/// </summary>
		public void SkillEnd(string skillName)
		{
			mFxDynamicModel.BreakCurSkillForMovie();

			if (mBackToIdleAfterSkill)
			{
				if (mIdeaIsSkillAfterSkill)
					FxSkillManager.Instance().PlaySkillForMovie(SKILL_ACTION_TYPE.Idle.ToString()
						, 1, SkillPhaseType.perform, mFxDynamicModel, null, 0, true);
				else
					mFxDynamicModel.PlayAnimation(SKILL_ACTION_TYPE.Idle.ToString(), 1.0f, true);
			}
		}

		/// <summary>
		/// Starts a straight move from the current position; a time of 0 or less never runs, since
		/// Update checks for a positive time.
		/// </summary>
		public void DirectMove(float time, Vector3 endPos)
		{
			mDirectMoveTime = time;
			mDirectMoveDeltaTime = 0f;
			mBeginDMPos = mFxDynamicModel.GetGameObject().transform.position;
			mEndDMPos = endPos;
		}

		/// <summary>
		/// Setting true stops Update's ground snap and sets the model's own mBindGround flag.
		/// </summary>
		public void BindGrand(bool value)
		{
			mBindGrand = value;
			mFxDynamicModel.mBindGround = mBindGrand;
		}

		/// <summary>
		/// Starts a scale change; a time of 0 or less never runs.
		/// </summary>
		public void ChangeSize(float time, Vector3 beginSize, Vector3 endSize)
		{
			mChangeSizeTime = time;
			mChangeSizeTimeDeltaTime = 0f;
			mBeginSize = beginSize;
			mEndSize = endSize;
		}

		public void SetShadowQuadState(bool state)
		{
			Transform t = mFxDynamicModel.GetGameObject().transform.FindChild("Quad");
			if (null != t)
			{
				t.gameObject.SetActive(state);
			}
		}

		/// <summary>
		/// The offset is a relative turn in degrees; with a positive speed, Update moves it toward
		/// zero.
		/// </summary>
		public void Rot(float yawOffsetValue, float speed)
		{
			mRotYawOffsetValue = yawOffsetValue;
			mRotYawSpeed = speed;
		}

		/// <summary>
		/// 1, 2 and 3 select Normal, UnscaledTime and AnimatePhysics; other values leave the mode
		/// unchanged.
		/// </summary>
		public void SetAnimationUpdateType(int type)
		{
			if (1 == type)
			{
				mAnimator.updateMode = AnimatorUpdateMode.Normal;
			}
			else if (2 == type)
			{
				mAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
			}
			else if (3 == type)
			{
				mAnimator.updateMode = AnimatorUpdateMode.AnimatePhysics;
			}
		}

		/// <summary>
		/// 调用后将隐藏或者显示模型
		/// 并且将隐藏特效
		/// </summary>
		/// <param name="state"></param>
		public void SetViewState(bool state)
		{
			// Does nothing before a model has been created.
			if (mFxDynamicModel != null)
			{
				mFxDynamicModel.setHiddenForMovie(!state);
			}
		}
	}
}
