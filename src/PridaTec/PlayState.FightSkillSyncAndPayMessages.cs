/*
 * Applies battle-sync and account messages for the play state. Most fight handlers first pass the
 * message guid to CheckKeyMsg and stop when it returns false. They then resolve units through
 * GetUnit and apply the change to those units or to the effect managers, or they post events
 * through the EventManager singleton. The summon handler creates units, registers them with
 * UnitManager and TeamManager, and attaches AI. Skill-cooldown messages also share
 * mSyncSkillCDGuidList as a second duplicate filter. Pay and reward handlers cast the incoming
 * object to its message type, update the main player's attributes and raise prompts or UI events;
 * every boolean handler returns true on all paths, including skipped messages.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using NetProto;
using UnityEngine;
namespace PridaTec
{
    public partial class PlayState : IGameState
    {
        /// <summary>
        /// Sends a kill notice to the controller that matches the current battle type. Both units
        /// are cast with "as WuJiang", so a unit that is missing or is not a WuJiang reaches
        /// ShowKillInfo as null. Battle types not listed here are ignored.
        /// </summary>
        public void OnFight_KillInfo(MsgSyncKillInfo data)
        {
            WuJiang src = GetUnit(data.src) as WuJiang;
            WuJiang target = GetUnit(data.target) as WuJiang;
            // GetType here is the controller's own method that returns a BattleType, not
            // object.GetType. The three arena-style types all share the PVPBaseController
            // implementation.
            if (battleController.GetType() == BattleType.BTTYPE_ARENA
                || battleController.GetType() == BattleType.BTTYPE_ARENA_L
                || battleController.GetType() == BattleType.BTTYPE_REALTIMEPVPQIECUO
                )
            {
                (battleController as PVPBaseController).ShowKillInfo(src, target);
            }
            else if (battleController.GetType() == BattleType.BTTYPE_DUOQI)
            {
                (battleController as BattlefieldController).ShowKillInfo(src, target);
            }
            else if (battleController.GetType() == BattleType.BTTYPE_XIAGU)
            {
                (battleController as XiaGuXianFengController).ShowKillInfo(src, target);
            }
        }

        /// <summary>
        /// Does not move anything itself. It only passes the whole message on in an
        /// EN_MONSTER_REBORN event under the "info" key, so the event's listeners do the actual
        /// work.
        /// </summary>
        public void OnFight_SetPos(CCMsgSyncPos data)
        {
            // When CheckKeyMsg rejects the guid, the message is dropped and no event is posted.
            if (!CheckKeyMsg((ulong)data.guid))
            {
                return;
            }

            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MONSTER_REBORN);
            evt.AddParam("info", data);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }

        public void OnFight_ChangeWJUseEnergy(MsgSyncChangeWJUseEnergy data)
        {
            if (!CheckKeyMsg((ulong)data.guid))
            {
                return;
            }
            Unit target = GetUnit(data.target);
            if (null != target)
            {
                // The server sends these values scaled by 100, so a down_use of 25 is stored as
                // 0.25. The down and up values are written as a pair.
                target.Attribute.BuffsModifyChangeWJDownUseEnergyValue = data.down_use / 100.0f;
                target.Attribute.BuffsModifyChangeWJUpUseEnergyValue = data.up_use / 100.0f;
            }
        }

        public void OnFight_ChangeMingJiangEnergy_Sync(CCMsgMingJiangEnergyModify data)
        {
            // A rejected guid leaves the skill energy unchanged.
            if (!CheckKeyMsg(data.guid))
                return;

            Unit wj = GetUnit(data.wj);

            if (wj != null)
            {
                // Adds data.energy_modify as a change to the energy of the unit's ming-jiang skill
                // slot; it does not replace the value.
                wj.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG).ModifySkillEnergy(data.energy_modify);
            }
        }

        //同步特效
        public void OnFight_BuffEffect_Sync(CCMsgBuffEffect data, bool isKeyMsg = true)
        {
            // Callers that pass isKeyMsg as false skip the CheckKeyMsg gate and apply the message
            // directly.
            if (isKeyMsg)
            {
                if (!CheckKeyMsg(data.guid))
                {
                    return;
                }
            }
            Unit wj = GetUnit(data.wj);
            if (wj != null)
            {
                // When the owning unit resolves, a remove message removes the effect by its id. An
                // add message creates the effect only if BuffEffectManager has none under that id,
                // so a repeated add does not stack a second copy.
                if (data.is_remove)
                {

                    wj.RemoveBuffEffect(data.effect_id);
                }
                else
                {
                    if (Singleton<BuffEffectManager>.GetSingleton().GetBuffEffect(data.effect_id) == null)
                    {
                        FxEffect eff = wj.CreateBuffEffect(data.prefb_name, data.ti_huan, data.on_foot, data.ignore_time_control);
                        if (null != eff)
                        {

                            // Tags the new effect with the server's effect_id. That is the same id
                            // used by the existence check above and by the remove calls.
                            eff.mRemoteID = data.effect_id;
                        }
                    }
                }
            }
            else
            {
                // The owner no longer resolves. Only removal is handled, through the remote id, so
                // the effect is still cleared; add messages for a missing unit are dropped.
                if (data.is_remove)
                {

                    Singleton<BuffEffectManager>.GetSingleton().RemoveEffectByRemote(data.effect_id);
                }
               
            }
        }

        //同步line render特效
        public void OnFight_LineRenderEffect_Sync(CCMsgLineRenderEffect data)
        {
            if (!CheckKeyMsg(data.guid))
            {
                return;
            }

            // Removal is handled before any unit lookup. This lets it work even after the endpoint
            // units are gone.
            if (data.is_remove)
            {
                Singleton<BuffEffectManager>.GetSingleton().RemoveLineRenderEffect(data.line_render_id);
                return;
            }

            Unit src = GetUnit(data.wj_src);
            Unit target = GetUnit(data.wj_target);
            // If either endpoint fails to resolve, nothing is created.
            if (null != src && null != target)
            {
                // 如果被攻击者或者攻击者已经死掉了,先不播放line render特效
                if (src.IsDie || target.IsDie)
                {
                    return;
                }

                // 判断是否替身引起的line render
                Unit src_last = GetUnit(data.wj_last_src);

                // When wj_last_src resolves to a unit, that unit becomes the start point instead
                // of src; otherwise src is used.
                Singleton<BuffEffectManager>.GetSingleton().CreateLineRenderEffect(data.line_render_id, null != src_last ? src_last : src, target, data.prefab_name, data.bone_name);
                return;
            }
        }

        // 同步移动particle特效
        public void OnFight_MoveParticleEffect_Sync(CCMsgMoveParticleEffect data)
        {
            if (!CheckKeyMsg(data.guid))
            {
                return;
            }

            // As with line renders, removal runs before the units are resolved.
            if (data.is_remove)
            {
                //移除移动particle effect
                Singleton<BuffEffectManager>.GetSingleton().RemoveMoveParticleEffect(data.move_particle_id);
                return;
            }

            Unit src = GetUnit(data.wj_src);
            Unit target = GetUnit(data.wj_target);
            // Both endpoints must resolve and be alive before the moving particle is created.
            if (null != src && null != target)
            {
                // 如果被攻击者或者攻击者已经死掉了,先不播放particle特效
                if (src.IsDie || target.IsDie)
                {
                    return;
                }

                // 判断是否替身引起的particle
                Unit src_last = GetUnit(data.wj_last_src);

                // Uses the same start-point substitution as the line-render handler, and passes
                // the message's speed, acc, deltaTriggerTime, moveParticleLimitCount and rightDir
                // through unchanged.
                Singleton<BuffEffectManager>.GetSingleton().CreateMoveParticleEffect(data.move_particle_id, null != src_last ? src_last : src, target, data.prefab_name, data.bone_name, data.speed, data.acc, data.deltaTriggerTime, data.moveParticleLimitCount, data.rightDir);
                return;
            }
        }

        //同步时间控制
        public void OnFight_TimeControl_Sync(CCMsgTimeControl data)
        {
            // This handler has no CheckKeyMsg gate, so every message is applied.
            Unit wj = GetUnit(data.wj);

            if (null != wj)
            {
                // Entering passes data.time as the duration. Leaving calls TimeControl without a
                // duration argument.
                if (data.is_enter)
                {
                    Singleton<SceneEffectManager>.GetSingleton().TimeControl(true, wj.GetDynamicModel().GetGameObject(), data.time);
                }
                else
                {
                    Singleton<SceneEffectManager>.GetSingleton().TimeControl(false, wj.GetDynamicModel().GetGameObject());
                }
            }
        }

        //同步屏幕变灰
        public void OnFight_EnableGray_Sync(CCMsgEnableGray data)
        {
            // Has no guid gate. Toggles the gray screen effect using the unit's game object, and
            // is ignored when the unit does not resolve.
            Unit wj = GetUnit(data.wj);
            if (null != wj)
            {
                Singleton<SceneEffectManager>.GetSingleton().EnableGrayEffect(data.is_enable, wj.GetDynamicModel().GetGameObject());
            }
        }


        /// <summary>
        /// Creates one summoned unit per wj_list entry at that entry's position, facing the
        /// source's rotation and taking the source's level. is_wj selects WuJiang summons for a
        /// Player source; otherwise monster summons are created for a Monster source. Any failed
        /// lookup ends the whole message without creating anything.
        /// </summary>
        public void OnFight_SummonWuJiang(CCMsgSummonWJ data)
        {
            if (!CheckKeyMsg(data.guid))
            {
                return;
            }

            Unit source = GetUnit(data.source);
            if (null != source)
            {
                // This runs before either branch, so the source's flag is cleared even if a later
                // check returns early.
                source.GetDynamicModel().mHasDiedEffect = false;
            }

            if (data.is_wj)
            {
                Player player = source as Player;
                if (null == player)
                {
                    return;
                }
                // The summoned WuJiang's type and AI come from the skill's property config, not
                // from the message.
                uint skill_id = (uint)data.skill.skill_id;
                SkillPropertyCfg cfg_skill = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skill_id);
                if (null == cfg_skill)
                {
                    return;
                }

                int count = data.wj_list.Count;
                for (int i = 0; i < count; ++i)
                {
                    MsgSummonWJInfo info = data.wj_list[i];

                    Vector3 summon_pos = new Vector3(info.pos.x, info.pos.y, info.pos.z);
                    // When iSummonWujiangID is 0, every entry is skipped and no WuJiang is
                    // created.
                    if (0 != cfg_skill.iSummonWujiangID)
                    {
                        // The unit gets a locally generated id from CreateAWuJiangID. The server's
                        // fighter_guid is stored separately in mGuidFromServer.
                        WuJiang wj = Singleton<UnitManager>.GetSingleton().CreateUnit(UnitManager.CreateAWuJiangID(),
                             UnitType.UT_WuJiang, (uint)cfg_skill.iSummonWujiangID, summon_pos, player.GetDynamicModel().GetTransform().rotation, 0, eFormationJob.EFJ_NONE, true, player.Attribute.mLevel) as WuJiang;

                        wj.mIsSummon = true;
                        wj.SetHeadbarScale(0.5f);
                        wj.AlwalysShowHeadPanel = false;
                        wj.GetDynamicModel().mHasDiedEffect = false;
                        wj.mGuidFromServer = info.fighter_guid;
                        wj.mIsSpecialSummon = cfg_skill.mIsSpecialSummon;
                        // Called only after mGuidFromServer has been set. The summon then joins
                        // the summoner's team.
                        Singleton<UnitManager>.GetSingleton().AddUnitByGuid(wj);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(player.mTeam, wj, false);
                        AiBase wjai = null;
                        // If the message's main_player_guid is the local main player, this
                        // client's copy runs the configured AI and is set to send sync state.
                        // Copies on other clients run EAI_8 and are set to receive sync state.
                        if (data.main_player_guid == mainPlayer.Attribute.mGuid)
                        {
                            wjai = wj.ChangeAI((EAiType)cfg_skill.iSummonWujiangAI);
                            wj.SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_SEND);
                        }
                        else
                        {
                            wjai = wj.ChangeAI(EAiType.EAI_8);
                            wj.SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_RECEIVE);
                        }
                        if (null != wjai)
                        {
                            // Gives the AI the skill config, the summoner, and mAttackPowerInc_1
                            // from the same config.
                            wjai.Build(cfg_skill, player, cfg_skill.mAttackPowerInc_1);
                        }
                        {
                            // Parent links are copied only when the summoner is itself a WuJiang.
                            // ParentPlayerGUID and mIsRobotWuJiang are inherited from it.
                            WuJiang wj_parent = player as WuJiang;
                            if (wj_parent != null)
                            {

                                wj.mSummonParent = wj_parent;
                                wj.ParentPlayerGUID = wj_parent.ParentPlayerGUID;
                                wj.mIsRobotWuJiang = wj_parent.mIsRobotWuJiang;   
                            }
                        }
                        // In JJC-like modes, each skill with a positive fEnterJJCStarCD starts
                        // already on cooldown. For example, a value of 5 calls StartCD(5); skills
                        // with 0 start ready.
                        if(GameManager.GetSingleton().IsJJCLike())
                        {
                            foreach(Player.SkillCD cd in wj.AllSkills)
                            {
                                if(cd!=null&&cd.Skill.fEnterJJCStarCD>0)
                                { 
                                    cd.StartCD(cd.Skill.fEnterJJCStarCD);
                                }
                            }
                        }
                    }

                }
            }
            else
            {
                Monster owner = source as Monster;
                if (null != owner && data.wj_list.Count > 0)
                {
                    // Builds a temporary message carrying only the first entry's fighter_guid,
                    // just to probe GetUnit. If that unit already exists, the whole summon message
                    // is treated as already applied and ignored.
                    CCMsgFightWJ msg_wj = new CCMsgFightWJ();
                    msg_wj.fighter_guid = data.wj_list[0].fighter_guid;
                    if (null != GetUnit(msg_wj))
                    {
                        return;
                    }

                    // Resolves the source again and requires it to be of type UT_Monster before
                    // using it as the summon parent.
                    Unit unit_source = GetUnit(data.source);
                    if (null == unit_source || UnitType.UT_Monster != unit_source.GetType())
                    {
                        return;
                    }
                    Monster monster_source = unit_source as Monster;
                    
                    // If the source belongs to a region monster whose wave reports isFinish(), no
                    // summons are created.
                    if (null != monster_source.mParentRegionMonster && monster_source.mParentRegionMonster.mParentMonsterWave.isFinish())
                    {
                        return;
                    }

                    uint skill_id = (uint)data.skill.skill_id;
                    SkillPropertyCfg cfg_skill = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skill_id);
                    if (null == cfg_skill)
                    {
                        return;
                    }

                    // The monster config is found from the skill's sSummonMonsterID. Without it,
                    // nothing is created.
                    MonsterPropertyCfg monster_cfg = Singleton<MonsterPropertyCfgMgr>.GetSingleton().GetMonsterProperty(cfg_skill.sSummonMonsterID, true);
                    if (null == monster_cfg)
                    {
                        return;
                    }

                    int count = data.wj_list.Count;
                    for (int i = 0; i < count; ++i)
                    {
                        MsgSummonWJInfo info = data.wj_list[i];
                        Vector3 summon_pos = new Vector3(info.pos.x, info.pos.y, info.pos.z);
                        // Here the summon id is a string, so the "no summon" check compares it
                        // against "0".
                        if ("0" != cfg_skill.sSummonMonsterID)
                        {
                            Monster summoned_monster = Singleton<UnitManager>.GetSingleton().CreateUnit(UnitManager.CreateAWuJiangID(),
                             UnitType.UT_Monster, monster_cfg.ID, summon_pos, owner.GetDynamicModel().GetTransform().rotation, 0, eFormationJob.EFJ_NONE, true, owner.Attribute.mLevel) as Monster;

                            summoned_monster.mIsSummon = true;
                            summoned_monster.SetHeadbarScale(0.5f);
                            summoned_monster.mGuidFromServer = info.fighter_guid;
                            summoned_monster.mSummonParent = monster_source;
                            summoned_monster.mIsSpecialSummon = cfg_skill.mIsSpecialSummon;

                            Singleton<UnitManager>.GetSingleton().AddUnitByGuid(summoned_monster);

                            Singleton<TeamManager>.GetSingleton().AddToTeam(owner.mTeam, summoned_monster, false);

                            // Unlike the WuJiang branch, this keeps the AI the monster was created
                            // with and only builds it with the skill config.
                            AiBase wjai = summoned_monster.GetAI();
                            if (null != wjai)
                            {
                                wjai.Build(cfg_skill, owner as Monster, cfg_skill.mAttackPowerInc_1);
                            }

                            // Registers the summon with its source's monster wave, so the wave
                            // also tracks it.
                            if (null != monster_source.mParentRegionMonster)
                            {
                                monster_source.mParentRegionMonster.mParentMonsterWave.AddSummonMonster(summoned_monster);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies a batch of fighter flags. flag_data_type chooses which value field is read: 1 is
        /// bool, 2 is float and 3 is int. Any other type, and any item whose unit does not resolve,
        /// is skipped without affecting the other items.
        /// </summary>
        public bool OnFight_SyncFighterFlag(CCMsgSyncFighterFlag data)
        {
            if (!CheckKeyMsg(data.msg_guid))
            {
                return true;
            }

            foreach (CCMsgSyncFighterFlagItem flag in data.fighter_flag)
            {
                Unit wj = GetUnit(flag.wj);
                if (wj != null)
                {
                    switch (flag.flag_data_type)
                    {
                        case 1:
                            wj.SetFighterFlag(flag.flag_type, flag.flag_bool_value);
                            break;
                        case 2:
                            wj.SetFighterFlag(flag.flag_type, flag.flag_float_value);
                            break;
                        case 3:
                            wj.SetFighterFlag(flag.flag_type, flag.flag_int_value);
                            break;
                    }
                }
            }

            return true;
        }

        //同步UnitFlag(每秒一次)
        public bool OnFight_SyncFighterFlagPerSecond(CCMsgSyncFighterFlagPerSecond data)
        {
            // Has no guid gate. The unit reads the whole message in SyncFighterFlagPerSecond.
            Unit wj = GetUnit(data.sync_wj);
            if (wj != null)
            {
                wj.SyncFighterFlagPerSecond(data);
            }
            return true;
        }

        public bool OnFight_SyncChangeSkill(CCMsgChangeSkill data)
        {
            if (!CheckKeyMsg(data.guid))
            {
                return true;
            }

            Unit wj = GetUnit(data.wj);
            if (wj != null)
            {
                // Replaces or reverts the normal, A, B and ming-jiang skills together, using the
                // message's ids.
                wj.ChangeSkill(data.is_revert
                    , data.new_skill_normal
                    , data.new_skill_a
                    , data.new_skill_b
                    , data.new_skill_mj
                    );
            }

            return true;
        }

        public bool OnFight_SyncChangeAction(CCMsgChangeAction data)
        {
            // Has no guid gate. Changes the normal, idle and run actions together, or reverts them
            // when is_revert is set.
            Unit wj = GetUnit(data.wj);
            if (wj != null)
            {
                wj.ChangeAction(data.is_revert
                    , data.new_action_normal
                    , data.new_action_idle
                    , data.new_action_run
                    );
            }

            return true;
        }

        public bool OnFight_SyncSkillCD(CCMsgSyncSkillCD data)
        {

            if (!CheckKeyMsg(data.guid))
            {
                return true;
            }
            // A second duplicate filter on top of CheckKeyMsg. The queue keeps the most recent
            // guids, and a guid still in it is ignored.
            if (mSyncSkillCDGuidList.Contains(data.guid))
            {
                return true;
            }
            mSyncSkillCDGuidList.Enqueue(data.guid);

            // Limits the queue to 50 entries. When the 51st guid is enqueued the oldest is
            // dropped, so that oldest guid would be accepted again.
            if (mSyncSkillCDGuidList.Count > 50)
            {
                mSyncSkillCDGuidList.Dequeue();
            }

            Unit wj = GetUnit(data.wj);
            if (wj != null)
            {
                // skill_type is cast to EUNIT_SKILL_INDEX. Only slots that hold a Player.SkillCD
                // get their cooldown changed.
                Player.SkillCD skill = wj.GetSkill((EUNIT_SKILL_INDEX)data.skill_type) as Player.SkillCD;
                if (null != skill)
                {
                    skill.ModifySkillCD(data.skill_cd);
                }
            }

            return true;
        }

        public bool OnFight_Sync_RunSpeed(CCMsgRunSpeed data, bool isKeyMsg = true)
        {
            // Passing isKeyMsg as false skips the guid gate.
            if (isKeyMsg)
            {
                if (!CheckKeyMsg(data.msg_guid))
                {
                    return true;
                }
            }

            Unit wj = GetUnit(data.wj);
            if (wj != null)
            {
                // Stores the speed exactly as received, with no scaling, unlike the speed-increase
                // handler below.
                wj.mRemoteSynSpeed = data.run_speed;
            }

            return true;
        }

        public bool OnFight_Sync_RunSpeedInc(CCMsgRunSpeedInc data, bool isKeyMsg = true)
        {
            if (isKeyMsg)
            {
                if (!CheckKeyMsg(data.msg_guid))
                {
                    return true;
                }
            }

            Unit wj = GetUnit(data.wj);
            if (wj != null)
            {
                // Scales the received increase by 10000, so 0.15 is stored as 1500.
                wj.mRemoteSyncRunSpeedInc = data.run_speed_inc * 10000.0f;
            }

            return true;
        }

        public bool OnFight_Sync_SkillSpeed(CCMsgSkillSpeed data)
        {
            if (!CheckKeyMsg((ulong)data.msg_guid))
            {
                return true;
            }

            Unit wj = GetUnit(data.wj);
            if (wj != null)
            {
                // skill_type chooses which remote speed field is written. Any value outside these
                // four slots is ignored.
                switch ((EUNIT_SKILL_INDEX)data.skill_type)
                {
                    case EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL:
                        {
                            wj.mRemoteSynSkillSpeed = data.skill_speed;
                        }
                        break;
                    case EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA:
                        {
                            wj.mRemoteSyncSkillASpeed = data.skill_speed;
                        }
                        break;
                    case EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB:
                        {
                            wj.mRemoteSyncSkillBSpeed = data.skill_speed;
                        }
                        break;
                    case EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG:
                        {
                            wj.mRemoteSyncSkillMingJiangSpeed = data.skill_speed;
                        }
                        break;
                }             
            }

            return true;
        }

        /// <summary>
        /// Applies a remote player's movement input to the unit it controls. The unit is chosen by
        /// SummonID when that is nonzero, and by WJID otherwise. Zero input on both axes becomes a
        /// stop command.
        /// </summary>
        public void OnFight_SyncPvpPlayerInputInfo(CCMsgRealPVPPlayerMoveInputInfo inputInfo)
        {
            int summonId = inputInfo.SummonID;

            Unit u = null;


            if (summonId != 0)
            {

                // On a server real-PVP match, input from a different server id or player guid
                // looks in the remote summon table. The local player's own input uses the ordinary
                // unit lookup.
                if (GameManager.GetSingleton().IsServerRealPVP)
                {
                    if (inputInfo.playerServerID != mainPlayer.Attribute.mParentServerid ||
                        inputInfo.playerGUID != mainPlayer.Attribute.mGuid)
                    {
                        u = Singleton<UnitManager>.GetSingleton().GetSummonedRemoteUnit(summonId);
                    }
                    else
                    {
                        u = Singleton<UnitManager>.GetSingleton().GetUnit(summonId);
                    }
                }
                else
                {
                   u= Singleton<UnitManager>.GetSingleton().GetUnit(summonId);
                }               
            }
            else
            {
                
                // The first argument is true only when the guid is the main player's and the
                // server id is either 0 or the main player's parent server id. For example, a
                // matching guid with server id 0 gives true, while a matching guid with a
                // different nonzero server id gives false.
                u = BattleController.GetWuJiangByIndex((inputInfo.playerGUID == mainPlayer.Attribute.mGuid && (inputInfo.playerServerID == 0 || (inputInfo.playerServerID != 0 && inputInfo.playerServerID == mainPlayer.Attribute.mParentServerid))) ? true : false, inputInfo.WJID, inputInfo.playerGUID);
            }

            Player p = u as Player;

            // The stop test uses exact equality on both axes. Any nonzero h or v is sent as a
            // move.
            if (inputInfo.h == 0.0f && inputInfo.v == 0.0f)
            {
                Event stopMoveEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_STOP_MOVE_CMD);
                Singleton<EventManager>.GetSingleton().SendEvent(stopMoveEvt, p.eventReceiver);
                return;
            }

            // h is sent as rightMove and v as forwardMove. The event is delivered straight to that
            // unit's receiver with SendEvent.
            Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MOVE_CMD);
            e.AddParam("rightMove", inputInfo.h);
            e.AddParam("forwardMove", inputInfo.v);

            Singleton<EventManager>.GetSingleton().SendEvent(e, p.eventReceiver);
        }

        public void OnFight_SyncRegionTrigger(CCMsgRegionTrigger data)
        {
            if (!CheckKeyMsg(data.guid))
            {
                return;
            }
            // The trigger id is copied into a local so both delegates below capture it.
            int trigger_id = data.trigger_id;

            // Registers a request with two delegates. The first sends a request carrying only
            // trigger_id; the second accepts an EN_NET_CCMsgRequestMonsterInfoByTriggerID_Ret
            // event only when its TriggerId param equals this trigger.
            int msg = Singleton<DelegateSendNetMsgManager>.GetSingleton().Register(delegate()
            {
                CCMsgRegionTrigger info = new CCMsgRegionTrigger();
                info.trigger_id = trigger_id;

                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestMonsterInfoByTriggerID, info);
            }, delegate(Event _evt)
            {
                return Convert.ToInt32(_evt.GetParam("TriggerId")) == trigger_id;
            }, EEventName.EN_NET_CCMsgRequestMonsterInfoByTriggerID_Ret);

            // The registration id returned by Register is stored in
            // RegionServerManager.mRegisterMsgID.
            Singleton<RegionServerManager>.GetSingleton().mRegisterMsgID.Add(msg);
            return;
        }

        public void OnFight_SyncChangeWuJiang(CCMsgChangeWJ data)
        {
            // This handler passes the guid to CheckKeyMsg and changes nothing else.
            if (!CheckKeyMsg(data.msg_guid))
            {
                return;
            }
        }

        public void OnFight_SyncChangeWuJiangNew(MsgChangeWJNew data)
        {
            if (!CheckKeyMsg(data.guid))
            {
                return;
            }
            // Uses ChangeWuJiangComponent when the battle controller has one. Otherwise it falls
            // back to the controller's DoChangePioneer.
            if (BattleController != null)
            {
                ChangeWuJiangComponent changeComp = BattleController.GetComponent<ChangeWuJiangComponent>();
                if (changeComp != null)
                {
               changeComp.DoChangeWuJiang(data);
                }
                else
                    BattleController.DoChangePioneer(data);
            }
        }

        /// <summary>
        /// Plays only the hit phase of the skill's effect on the target, with the source model when
        /// the source resolves. follow_up_damage selects the follow-damage phase instead of the
        /// normal damage phase.
        /// </summary>
        public void OnFight_PlayBeHitEffect(CCMsgJustPlaySkill data)
        {
            Unit target = GetUnit(data.target);
            if (target != null)
            {

                SkillPropertyCfg cfg_skill = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)data.skill_id);

                if (null == cfg_skill)
                {
                    return;
                }
                Unit src = GetUnit(data.src);
                FxSkill fxSkill = FxSkillManager.Instance().PlaySkill(cfg_skill.strSkillResName, 1, data.follow_up_damage ? SkillPhaseType.PHASE_FOLLOWDAMAGE : SkillPhaseType.PHASE_DAMAGE, target.GetDynamicModel(), null != src ? src.GetDynamicModel() : null);
                if (fxSkill != null)
                {
                    // Quaternion components arrive scaled by 100. For example, a w of 71 becomes
                    // 0.71.
                    if (data.skill_hit_Quaternion != null)
                    {
                        fxSkill.mHitEffectQuaternion.x = data.skill_hit_Quaternion.x / 100.0f;
                        fxSkill.mHitEffectQuaternion.y = data.skill_hit_Quaternion.y / 100.0f;
                        fxSkill.mHitEffectQuaternion.z = data.skill_hit_Quaternion.z / 100.0f;
                        fxSkill.mHitEffectQuaternion.w = data.skill_hit_Quaternion.w / 100.0f;
                    }
                    else
                    {
                        // With no rotation in the message, all four components are zeroed.
                        fxSkill.mHitEffectQuaternion.x = 0;
                        fxSkill.mHitEffectQuaternion.y = 0;
                        fxSkill.mHitEffectQuaternion.z = 0;
                        fxSkill.mHitEffectQuaternion.w = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Has no guid gate. Both units must resolve before the follow-up skill plays from the
        /// source onto the target.
        /// </summary>
        public void OnPlayFollowUpSkill(CCMsgPlayFollowUpSkillData data)
        {
            Unit src = GetUnit(data.source);
            Unit target = GetUnit(data.target);
            if (null != src && null != target)
            {
                src.PlayFollowUpSkill(target, 0, data.skill_FollowId, data.skill_guid, true);
            }
        }

        /// <summary>
        /// Ignores the stream and signals listeners that the formation update reply arrived.
        /// </summary>
        public bool OnUpdateOnePointDefFormationRet(object inputStream)
        {
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UpdateOnePointDefFormation_Ret);
            Singleton<EventManager>.GetSingleton().SendEvent(evt);
            return true;
        }

        public bool OnNET_CCMSG_S2C_DEBUG_OPEN(object inputStream)
        {
            // The instance is renamed to "DebugTool" so later messages find it. The prefab is then
            // instantiated only once, and a different prompt is shown when it already exists.
            if (null == GameObject.Find("DebugTool"))
            {
                GameObject debug = Resources.Load("DebugTool") as GameObject;
                GameObject debugTool = GameObject.Instantiate(debug) as GameObject;
                debugTool.name = "DebugTool";

                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100147u));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
            else
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100148u));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
            return true;
        }

        public bool OnSdkPayIdAskRet(object inputStream)
        {
            // Starts an SDK payment from the server's order reply. Every exit clears
            // VIPUISystem.mWaitChongZhiServerBack. Failures show a prompt instead of starting an
            // order.
            CCMsgSdkPayIdAsk_Ret ret = inputStream as CCMsgSdkPayIdAsk_Ret;

            if (ret.orderID.Length == 0)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100182u));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);

                VIPUISystem.mWaitChongZhiServerBack = false;
                return true;
            }

            UserPayCfg Cfg = UserPayCfg.GetPayCfg((uint)ret.orderType);

            if (Cfg == null)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100183u));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);

                VIPUISystem.mWaitChongZhiServerBack = false;
                return true;
            }

            // Looks for a pay record with this goods id. Whether one exists chooses which part of
            // the config description is used.
            UserPayInfoItem startflagitem = mainPlayer.Attribute.UserPayInfo.Find(m => m.GoodsID == Cfg.ID);

            string description;
            if (startflagitem == null)
            {
                // desc holds two texts separated by '|'. For "A|B", a player with no record for
                // this goods id gets "A", and one with a record gets "B".
                description = Cfg.desc.Split('|')[0];
            }
            else
            {
                description = Cfg.desc.Split('|')[1];
            }

            // Sends the order id, the chosen description, the config's rmbCount, the server's
            // exParm and the goods id as a string to the Android SDK connector.
            GameManager.GetSingleton().GetComponent<AndroidSdkConnector>().PayStartOrder(ret.orderID, description, Cfg.rmbCount, ret.exParm, System.Convert.ToString(Cfg.ID));


            VIPUISystem.mWaitChongZhiServerBack = false;
            return true;
        }

        public bool OnSdkPayResultCheckRet(object inputStream)
        {
            // Takes no action on the result-check reply beyond returning true.
            return true;
        }

        public bool OnUnionDonateRet(object inputStream)
        {
            // Ignores the stream and only shows a short prompt.
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            evt.AddParam("MSG", StrTable.getStr(100184u));
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
            return true;
        }

        public bool OnNotifyUnionTips(object inputStream)
        {
            // Sets the join-request flag before posting the event, so listeners read the new
            // value.
            mainPlayer.Attribute.mUnionJoinRequest = true;

            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UNION_JOINREQUEST);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
            return true;
        }

        public bool OnPlayerPayInfoUpdate(object inputStream)
        {
            // The UI sound plays before the message is read.
            Singleton<UISoundManager>.GetSingleton().PlayUISound(@"UISounds/UIS_35", UISoundManager.UISoundType._force);

            CCMsgUserPayInfo info = inputStream as CCMsgUserPayInfo;
            if (mainPlayer != null)
            {
                //就当成新数据来用吧
                mainPlayer.Attribute.UserPayInfo.Clear();

                for (int i = 0; i < info.items.Count; ++i)
                {
                    mainPlayer.Attribute.UserPayInfo.Add(new UserPayInfoItem((uint)info.items[i].GoodsID, (uint)info.items[i].buyCount));
                }
            }

            // Recomputes the first-recharge flag from the rebuilt records before the update event
            // goes out.
            mainPlayer.Update1stChongZhiFlag();

            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UPDATE_USER_PAY_INFO));
            return true;
        }

        public bool OnBuyRMBGoodsPaySuc(object inputStream)
        {
            CCMsgBuyRMBGoodsPaySuc info = inputStream as CCMsgBuyRMBGoodsPaySuc;

            // Shows the reward dialog for a completed purchase. A goods id without a config ends
            // the handler.
            UserPayCfg cfg = UserPayCfg.GetPayCfg((uint)info.GoodsID);

            if (cfg == null)
            {
                return true;
            }

            uint zsCount = 0;
            uint awardCount = 0;
            zsCount = cfg.ZuanShiCount;
            // The bonus is ZuanShiExtAward while GetExtAwardTimeLeft() is positive, and
            // ZuanShiAward otherwise.
            awardCount = cfg.GetExtAwardTimeLeft() > 0 ? cfg.ZuanShiExtAward : cfg.ZuanShiAward;

            // If the goods grant no ZuanShiCount, no dialog is shown, even when a bonus is
            // configured.
            if (zsCount == 0)
                return true;

            if (mainPlayer != null)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_GETREWARD_UI);
                evt.AddParam("TitleName", StrTable.getStr(100185u));
                List<PrizeDialog.PrizeItemInfo> prizelist = new List<PrizeDialog.PrizeItemInfo>();
                // The first entry carries zsCount. The bonus entry is added only when awardCount
                // is positive, so a zero bonus shows a single entry.
                prizelist.Add(new PrizeDialog.PrizeItemInfo() { mType = RewardLibrary.AnyItemType.DaiBi, mID = 3.ToString(), mNum = (int)(zsCount) });

                if (awardCount > 0)
                {
                    prizelist.Add(new PrizeDialog.PrizeItemInfo() { mType = RewardLibrary.AnyItemType.DaiBi, mID = 2.ToString(), mNum = (int)(awardCount) });
                }

                evt.AddParam("Prices", prizelist);

                // Confirming the dialog posts the event that closes it.
                GetTaskRewardSystemInfo.ConfirmDelegate fun = delegate()
                {
                    Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CLOSE_GETREWARD_UI));
                };

                evt.AddParam("ConfirmHandle", fun);


                Singleton<EventManager>.GetSingleton().PostEvent(evt);

                // Refreshes the lobby activity hint after the dialog event is posted.
                Singleton<UIModulesManager>.GetSingleton().DaTingMainUISystem.SetActivityTiShi(mainPlayer.mCompleteMember.activityStatusInfo.IsCanGainActivity());
            }



            return true;
        }

        public bool OnGet1stAwardSuc(object inputStream)
        {
            // Marks the first-recharge award as claimed, then prompts and refreshes before
            // announcing what was given.
            mainPlayer.Attribute.mHasGet1stChongZhiAward = true;

            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            evt.AddParam("MSG", StrTable.getStr(100186u));
            Singleton<EventManager>.GetSingleton().PostEvent(evt);

            Event zuanShiUpdateEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_BUYZUANSHI_UPDATE);
            Singleton<EventManager>.GetSingleton().PostEvent(zuanShiUpdateEvt);

            Singleton<UIModulesManager>.GetSingleton().DaTingMainUISystem.SetActivityTiShi(mainPlayer.mCompleteMember.activityStatusInfo.IsCanGainActivity());
            int i = 0;
            // Picks the first award tier whose mJE is at least the current first-recharge amount.
            // With tiers of 6, 30 and 98, an amount of 40 gives index 2 and an amount of 6 gives
            // index 0.
            for (; i < Singleton<ActivityPropertyMgr>.GetSingleton().m1stChongZhiAward.Length; ++i)
            {
                if (UserPayCfg.GetCur1stChongZhiRMB() <= Singleton<ActivityPropertyMgr>.GetSingleton().m1stChongZhiAward[i].mJE)
                    break;
            }

            // If no tier is high enough, the loop ends at Length, which is clamped to the last
            // tier. So an amount of 200 with the tiers above still gets index 2.
            i = i > Singleton<ActivityPropertyMgr>.GetSingleton().m1stChongZhiAward.Length - 1 ? Singleton<ActivityPropertyMgr>.GetSingleton().m1stChongZhiAward.Length - 1 : i;

            C1stChongZhiAward Award = Singleton<ActivityPropertyMgr>.GetSingleton().m1stChongZhiAward[i];

            // A prompt is posted for each named item with a positive count. Names equal to "0" are
            // skipped.
            for (int j = 0; j < Award.oriName.Length; ++j)
            {
                if ("0" != Award.oriName[j] && Award.count[j] > 0)
                {
                    Event awardPromptEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    awardPromptEvt.AddParam("MSG", CommonUtils.GetGoodsOrEquipColorText(Award.oriName[j], Award.count[j]));
                    Singleton<EventManager>.GetSingleton().PostEvent(awardPromptEvt);
                }
            }

            // Separate prompts follow for nonzero mRmb and mJinBi amounts, after the item prompts.
            if (Award.mRmb != 0)
            {
                Event awardPromptEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                awardPromptEvt.AddParam("MSG", CommonUtils.GetRMBColorText(Award.mRmb));
                Singleton<EventManager>.GetSingleton().PostEvent(awardPromptEvt);
            }

            if (Award.mJinBi != 0)
            {
                Event awardPromptEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                awardPromptEvt.AddParam("MSG", CommonUtils.GetJinBiColorText(Award.mJinBi));
                Singleton<EventManager>.GetSingleton().PostEvent(awardPromptEvt);
            }

            return true;
        }

        public bool OnNotifyMailUpdate(object inputStream)
        {
            // Marks new mail and clears MailSystem.hasQueryedLastMail before the lobby UI
            // refreshes its mail display.
            mainPlayer.Attribute.mNewMail = true;
            MailSystem.hasQueryedLastMail = false;
            Singleton<UIModulesManager>.GetSingleton().DaTingMainUISystem.UpdateMail();
            return true;
        }

        public bool OnGet3DayAwardsSuc(object inputStream)
        {

            // Refreshes the activity hint, then shows a short prompt.
            Singleton<UIModulesManager>.GetSingleton().DaTingMainUISystem.SetActivityTiShi(mainPlayer.mCompleteMember.activityStatusInfo.IsCanGainActivity());
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            evt.AddParam("MSG", StrTable.getStr(100187u));
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
            return true;
        }

        public bool OnRequestQuanFuXianGouLiBaoInfo_Ret(object inputStream)
        {
            // Passes the decoded reply on unchanged under "Info" in an EN_REFRESH_QFLB event.
            CCMsgRequestQuanFuXianGouLiBaoInfo_Ret ret = inputStream as CCMsgRequestQuanFuXianGouLiBaoInfo_Ret;

            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REFRESH_QFLB);
            evt.AddParam("Info", ret);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
            return true;
        }

    }
}
