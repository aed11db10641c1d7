/*
 * Handles a unit's death. Enter either plays a configured death skill or, if there is none, marks
 * the unit dead at once, plays the Dead action, strips its buffs and posts the death events. With
 * a death skill, that bookkeeping waits until OnEvent sees the skill's end event, matched by the
 * resource name stored in mDeadSkillCfg. Execute only drives timed presentation: the
 * parkour-region death-over notice and the delayed vanish effect in JJC-like modes. Exit undoes
 * the death flags and restores blocking, the character controller and visibility, and a reborn
 * event restores full HP and switches to Idle.
 */
using System;
using UnityEngine;

namespace PridaTec
{
    public class PlayerDeadState : State<Player>
    {
        /// <summary>
        /// Latch set by Execute after it posts EN_DEATH_OVER, so that event goes out at most once
        /// while the latch stays true.
        /// </summary>
        private bool postDeathOver = false;

        /// <summary>
        /// Seconds spent in this state, summed from frame deltas in Execute and zeroed in Exit; the
        /// JJC-like vanish waits until it passes 1.
        /// </summary>
        private float inDeathTime = 0;

        /// <summary>
        /// True once the JJC-like vanish effect has been spawned for the current death; Exit clears
        /// it so the next death can show it again.
        /// </summary>
        private bool JJCDeathEffect = false;

        /// <summary>
        /// Config of the unit's death skill, captured in Enter; OnEvent compares skill-end events
        /// against its strSkillResName to tell when the death skill has finished.
        /// </summary>
        private SkillPropertyCfg mDeadSkillCfg = null;

        public override int StateType()
        {
            return (int)UnitStateType.PlayerDead;
        }
        public override void Enter(Player player, Event evt, bool local = true)
        {
			// Entering while already dead does nothing here, so a second dead command cannot
			// replay the death skill or repost the events.
			if (player.IsInDead)
				return;
			// The body stops acting as an obstacle and cannot be targeted; mCanBeTarget is
			// restored only in Exit.
			player.CloseObstacleAndAgent();
            player.mCanBeTarget = false;
            Player.SkillCD deadSkillCd = player.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_DEADSKILL) as Player.SkillCD;
			// IsInDead is set before the skill check so both branches see the unit as dying; IsDie
			// is set now only when there is no death skill, otherwise after the skill ends.
			player.IsInDead = true;
            if (deadSkillCd != null)
            {
                mDeadSkillCfg = deadSkillCd.Skill;

                // In server real PVP each death skill gets a fresh guid from the counter shared
                // with PlayerAttackState, so the sent message and the local playback carry the
                // same value.
                if (GameManager.GetSingleton().IsServerRealPVP)
                {
                    int guid = ++PlayerAttackState.skillGuid;
                    BattleController controller = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController as BattleController;
                    // The caller's local flag is overridden: a unit that is not a WuJiang counts
                    // as local, while a WuJiang is local only if the main player owns it, or it is
                    // a robot WuJiang and this client runs the main AI.
                    local = true;
                    WuJiang wj = player as WuJiang;
                    if (wj != null)
                    {
                        local = wj.ParentPlayerGUID == PlayState.mainPlayer.Attribute.mGuid || (wj.mIsRobotWuJiang && Singleton<AiManager>.GetSingleton().isMainAI());
                    }

                    // Only the client that counts as local sends the sync message; other clients
                    // only play the skill.
                    if (local)
                    {
                        NetProto.CCMsgSyncEvent syncEvent = new NetProto.CCMsgSyncEvent();
                        syncEvent.sync_wj = Skill.FillMessageData(player);
                        syncEvent.event_type = 10;
                        syncEvent.skill_info = new NetProto.CCMsgSkillInfo();
                        syncEvent.skill_info.skill_id = (int)mDeadSkillCfg.uId;

                        syncEvent.skill_info.skill_guid = guid;
                        // The Unix epoch is converted to local time and subtracted from the local
                        // current time, giving the current time in milliseconds since the epoch.
                        DateTime now_time = new DateTime(1970, 1, 1);
                        DateTime local_now_time = TimeZone.CurrentTimeZone.ToLocalTime(now_time);
                        syncEvent.skill_info.server_time = (Int64)(new TimeSpan(DateTime.Now.Ticks - local_now_time.Ticks).TotalMilliseconds);

                        Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgSyncEvent, syncEvent);
                        if(player.RealPVPsyncComponent != null)
                            player.RealPVPsyncComponent.SyncImmdiately();
                    }

                    // The skill is played with the negated local flag and the same guid as the
                    // message.
                    player.PlaySkill(mDeadSkillCfg.strSkillResName, 1, SkillPhaseType.perform, mDeadSkillCfg.uId, deadSkillCd, false, !local, guid);
                }
                else
                {
                    // Outside real PVP both flags are false and the guid is 0.
                    player.PlaySkill(mDeadSkillCfg.strSkillResName, 1, SkillPhaseType.perform, mDeadSkillCfg.uId, deadSkillCd, false, false,0);
                }
            }
            else
            {
                // No death skill: the unit is dead at once, so the bookkeeping OnEvent would do
                // after a death skill happens right here, plus the energy reward, which only this
                // path grants.
                player.IsDie = true;

                // In JJC-like modes, the end event of this Dead action is what OnEvent uses to
                // remove the body from navigation and deactivate its model.
                player.PlayAction(SKILL_ACTION_TYPE.Dead, 1, !GameManager.GetSingleton().IsJJCLike());
                // 死亡清空所有buff
                player.RemoveAllBuff();

                if (UnitType.UT_WuJiang == player.GetType())
                {
                    Event deadEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_WUJIANG_DIED);
                    // 选择死掉的武将
                    deadEvent.AddParam("DeathUnit", player);
                    // 发送事件
                    Singleton<EventManager>.GetSingleton().PostEvent(deadEvent);
                    
                    if (!GameManager.GetSingleton().IsServerRealPVP)
                    {
                        WuJiang wj = player as WuJiang;
                        // A non-summoned WuJiang of the main player gives mAddEnergyAfterWJDie
                        // energy back to the main player; when ModifyEnergy returns 0, no message
                        // event is posted.
                        if (!wj.mIsSummon && wj.ParentPlayerGUID == PlayState.mainPlayer.Attribute.mGuid)//主玩家。
                        {
                            float addEnergyCount = PlayState.mainPlayer.ModifyEnergy(Singleton<FightCfg>.GetSingleton().mAddEnergyAfterWJDie);
                            if (addEnergyCount != 0)
                            {
                                Event Evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Show_Energy_Consume_MSG);
                                Evt.AddParam("Count", addEnergyCount);
                                Evt.AddParam("WJGuid", wj.GuidFromServer);
                                Singleton<EventManager>.GetSingleton().PostEvent(Evt);
                            }
                        }
                        else if (!wj.mIsSummon)
                        {
                            // Any other non-summoned WuJiang gives the energy to its owning match
                            // player, unless that owner is not found, or the region is an arena
                            // while the main player's arena stage equals the minimum stage id;
                            // summoned units give nothing.
                            MatchPlayer player_check = Singleton<MatchPlayerManager>.GetSingleton().GetMatchPlayerByGuid(wj.ParentPlayerGUID);
                            RegionPropertyCfg region_cfg = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(PlayState.regionResId);
                            if (player_check != null && !((region_cfg.mType == PublicEnum.ERegionType.ERT_ARENA && PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurStage == Singleton<ArenaStagePropertyMgr>.GetSingleton().mMinStageId)))
                            {
                                player_check.ModifyEnergy(Singleton<FightCfg>.GetSingleton().mAddEnergyAfterWJDie);
                            }
                        }
                    }
                }

                // If the dead unit is this client's main commander according to the play state's
                // BattleController, EN_CHANGE_COMMANDER is posted; the getState lookup is repeated
                // for each part of the check.
                if ((Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState).BattleController != null
                    && (Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState).BattleController.GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander) == player)
                {
                    Event commanderEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CHANGE_COMMANDER);

                    Singleton<EventManager>.GetSingleton().PostEvent(commanderEvent);
                }
                if (player.GetDynamicModel().mPreGameObj != null)
                {
                    player.GetDynamicModel().mPreGameObj.disableChiBangAnimation();
                }
            }
            // Blocking is turned off in both branches; Exit turns it back on.
            player.GetDynamicModel().SetCanBeBlocked(false);
            // Marking EnterOver lets OnEvent start handling events; before this, OnEvent swallows
            // everything.
            mCurEPState = EPState.EnterOver;
        }

        public override void Execute(Player player, float fDeltaTime)
        {
            inDeathTime += fDeltaTime;

			// Only in the parkour region: once base layer 0 is in Dead or Dead_1 and
			// normalizedTime has reached 1, meaning the clip has played through at least once,
			// EN_DEATH_OVER is posted with the player.
			if (!postDeathOver && Region.getCurRegionType() == PublicEnum.ERegionType.ERT_PAOKU)
			{
				AnimatorStateInfo animatorStateInfo = player.GetDynamicModel().mAnimator.GetCurrentAnimatorStateInfo(0);
				if (animatorStateInfo.IsName("Dead") || animatorStateInfo.IsName("Dead_1"))
				{
					if (animatorStateInfo.normalizedTime >= 1f)
					{
						Event Evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_DEATH_OVER);
						Evt.AddParam("Player", player);
						Singleton<EventManager>.GetSingleton().PostEvent(Evt);

						postDeathOver = true;
					}
				}
			}

            // 精英演武死时效果
            if (!JJCDeathEffect && player.IsDie && inDeathTime > 1f && GameManager.GetSingleton().IsJJCLike())
            {
                // Runs once per death, after IsDie is set and more than 1 s has passed; with a
                // death skill, IsDie is set only by OnEvent, so the delay can start well after
                // Enter. The effect spawns at the model's position and the model stays hidden
                // until Exit.
                FxEffectManager.Instance().CreateEffectToScene("eff_hx_guaiwu_siwang_tongyong", null, player.GetDynamicModel().GetGameObject().transform.position, Quaternion.identity, UnityEngine.Vector3.one, true);
                player.GetDynamicModel().setHidden(true);
                JJCDeathEffect = true;
            }
        }
        public override void Exit(Player player)
        {
            // Exit reverses Enter: the death flags are cleared, the unit is targetable again, and
            // the effect latch and timer are reset so the next death starts fresh.
            player.IsInDead = false;
            player.IsDie = false;
            player.mCanBeTarget = true;
            JJCDeathEffect = false;
            inDeathTime = 0;
            player.GetDynamicModel().SetCanBeBlocked(true);
            if (player.GetDynamicModel().mPreGameObj != null && player.GetDynamicModel().mPreGameObj.CharacterController != null)
            {
                player.GetDynamicModel().mPreGameObj.CharacterController.enabled = true;
            }

            Event deathExit = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_DEATH_EXIT);
            deathExit.AddParam("Player", player);
            Singleton<EventManager>.GetSingleton().SendEvent(deathExit);

            // Unhides a body that the JJC-like effect in Execute hid.
            player.GetDynamicModel().setHidden(false);
            // Back to EnterBegin, so OnEvent swallows events until the next Enter.
            mCurEPState = EPState.EnterBegin;
        }

        public override bool OnEvent(Player player, Event evt)
        {
            // Until Enter completes, or after Exit, every event is reported as handled, so none
            // reaches the global state.
            if (mCurEPState == EPState.EnterBegin)
                return true;
            // With a death skill, every skill-end event is consumed here; only the death skill's
            // own end, matched by resource name, finishes the death.
            if (mDeadSkillCfg != null && evt.GetName() == EEventName.EN_SkillEND_CMD)
            {
                if ((string)evt.GetParam("SkillName") == mDeadSkillCfg.strSkillResName)
                {
                    // 如果是召唤的武将，直接消失
                    if (player.mIsSummon)
                    {
                        // A summoned unit is marked dead, stripped of buffs and destroyed outright
                        // through UnitManager, without the died or commander events.
                        player.IsInDead = true;
                        player.IsDie = true;
                        player.RemoveAllBuff();
                        Singleton<UnitManager>.GetSingleton().DestoryUnit(player.Id);
                    }
                    else
                    {
                        // Other units get the same bookkeeping as Enter's no-skill path, but
                        // without the energy reward.
                        player.IsInDead = true;
                        player.IsDie = true;
                        player.RemoveAllBuff();
                        if (UnitType.UT_WuJiang == player.GetType())
                        {
                            Event deadEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_WUJIANG_DIED);
                            // 选择死掉的武将
                            deadEvent.AddParam("DeathUnit", player);
                            // 发送事件
                            Singleton<EventManager>.GetSingleton().PostEvent(deadEvent);
                        }

                        if ((Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState).BattleController != null
                            && (Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState).BattleController.GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander) == player)
                        {
                            Event commanderEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CHANGE_COMMANDER);

                            Singleton<EventManager>.GetSingleton().PostEvent(commanderEvent);
                        }
                        if (player.GetDynamicModel().mPreGameObj != null)
                        {
                            player.GetDynamicModel().mPreGameObj.disableChiBangAnimation();
                        }
                    }
                }
                return true;
            }
            if (evt.GetName() == EEventName.EN_SkillEND_CMD)
            {
                if (mDeadSkillCfg != null)
                {
                    // 如果是死亡技能播放完成，进行死亡相应处理
                    if ((string)evt.GetParam("SkillName") == mDeadSkillCfg.strSkillResName)
                    {
                        // 如果是召唤的武将，直接消失
                        if (player.mIsSummon)
                        {
                            player.IsInDead = true;
                            player.IsDie = true;
                            player.RemoveAllBuff();
                            Singleton<UnitManager>.GetSingleton().DestoryUnit(player.Id);
                        }
                        else
                        {
                            player.IsInDead = true;
                            player.IsDie = true;
                            player.RemoveAllBuff();
                            if (UnitType.UT_WuJiang == player.GetType())
                            {
                                Event deadEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_WUJIANG_DIED);
                                // 选择死掉的武将
                                deadEvent.AddParam("DeathUnit", player);
                                // 发送事件
                                Singleton<EventManager>.GetSingleton().PostEvent(deadEvent);
                            }

                            if ((Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState).BattleController != null
                                && (Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState).BattleController.GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander) == player)
                            {
                                Event commanderEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CHANGE_COMMANDER);

                                Singleton<EventManager>.GetSingleton().PostEvent(commanderEvent);
                            }
                            if (player.GetDynamicModel().mPreGameObj != null)
                            {
                                player.GetDynamicModel().mPreGameObj.disableChiBangAnimation();
                            }
                        }
                    }
                }
                else if ((evt.GetParam("SkillName") as string).StartsWith(SKILL_ACTION_TYPE.Dead.ToString()) && GameManager.GetSingleton().IsJJCLike())//精英演武
                {
                    player.SetNavMeshObstacle(false);
                    player.GetDynamicModel().SetActive(false);
                }
            }
            else if (evt.GetName() == EEventName.EN_WUJIANG_REBORN)
            {
                // Reborn restores HP to the maximum and switches to Idle; Exit, not this handler,
                // clears the death flags and unhides the model.
                player.Attribute.mCurHp = player.Attribute.mMaxHp;
                player.ChangeState((int)UnitStateType.Idle, evt);
                return true;
            }

            return false;
        }
    }
}
