/*
 * Handles server messages for the play state: reward draws, system announcements, the second-day
 * login prize, dungeon play counts, VIP level awards and, above all, fight synchronisation during
 * server-driven PVP. Each bool handler takes the message as an object, casts it to the NetProto
 * type it expects, writes the data into mainPlayer or a resolved Unit, and then usually raises an
 * event through EventManager; every one of them returns true. Units are found through GetUnit,
 * which tries a guid lookup first and then a fallback lookup. Key messages pass through
 * CheckKeyMsg, which acknowledges each guid to the server and ignores repeats among the last 100
 * guids seen. Most numeric fight data arrives as integers in hundredths and is divided by 100
 * before use.
 */
namespace PridaTec
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public partial class PlayState : IGameState
    {
        /// <summary>
        /// Replaces the main player's lottery state with the server's ticket list, ticket count,
        /// pool total and free draw count, then posts EN_CHOUBAOXIANG_UPDATE so listeners can
        /// redraw from drawRewardinfo.
        /// </summary>
        public bool OnPlayerDrawBaoXiangUpdate(object inputStream)
        {
            // With no main player there is nowhere to store the data, so the message is only
            // logged and still reported as handled.
            if (PlayState.mainPlayer == null)
            {
                Debug.LogWarning("OnPlayerDrawBaoXiangUpdate mainplayer = null!");
                return true;
            }
            NetProto.CCPlayerDrawBaoXiangUpdate msg = inputStream as NetProto.CCPlayerDrawBaoXiangUpdate;
            PlayState.mainPlayer.mCompleteMember.drawRewardinfo.LotteryTickets = msg.TicketList;
            PlayState.mainPlayer.mCompleteMember.drawRewardinfo.LotteryTicketsNum = msg.TicketNumber;
            PlayState.mainPlayer.mCompleteMember.drawRewardinfo.RewardsPoolTotalZuanShi = msg.totalZuanShi;
            PlayState.mainPlayer.mCompleteMember.drawRewardinfo.ZSFreeDrawCount = msg.ZSFreeDrawCount;
            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CHOUBAOXIANG_UPDATE));
            return true;
        }

        /// <summary>
        /// Stores the whole draw result on drawRewardinfo and posts EN_OPENBAOXIANG_RET with the
        /// same message under the "Info" key.
        /// </summary>
        public bool OnRequestDrawBaoXiangRet(object inputStream)
        {
            NetProto.CCMsgOpenBaoXiangToClint msg = inputStream as NetProto.CCMsgOpenBaoXiangToClint;
            Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPENBAOXIANG_RET);
            PlayState.mainPlayer.mCompleteMember.drawRewardinfo.AllAwardsNew = msg;
            // The once-draw counter and the first-draw flag are taken only when the result holds
            // exactly one prize. A result with, for example, ten prizes leaves both values as they
            // were.
            if (msg.prize.Count == 1)
            {
                PlayState.mainPlayer.mCompleteMember.drawRewardinfo.DrawnZuanShiOnceCnt = msg.DrawnZuanShiOnceCnt;
                PlayState.mainPlayer.mCompleteMember.drawRewardinfo.ZSFirstDraw = msg.zsfirstdraw;
            }
            e.AddParam("Info", msg);
            Singleton<EventManager>.GetSingleton().PostEvent(e);
            return true;
        }

        /// <summary>
        /// Turns a server announcement into an EN_ADD_SYSTEM_ANNOUNCEMENT event that carries the
        /// raw message under "content".
        /// </summary>
        public bool OnNewSysAnnouncement(object inputStream)
        {
            // While GameManager reports isIOSFake, announcements are dropped without raising any
            // event.
            if (GameManager.GetSingleton().isIOSFake == true)
            {
                return true;
            }
            NetProto.CCMsg_SysAnnouncement msg = inputStream as NetProto.CCMsg_SysAnnouncement;
            Event NewSysAnnouncement = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ADD_SYSTEM_ANNOUNCEMENT);
            NewSysAnnouncement.AddParam("content", msg);
            Singleton<EventManager>.GetSingleton().PostEvent(NewSysAnnouncement);
            return true;
        }

        /// <summary>
        /// Ignores the message body. It marks the next-login reward as taken, posts the success
        /// event and opens PrizeDialog with a single entry.
        /// </summary>
        public bool OnSecondLoginDayGetPrizeRet(object inputStream)
        {
            PlayState.mainPlayer.mCompleteMember.mNextLoginReward.IsGet = true;

            Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GETSECONDREWARDSUCCESS);
            Singleton<EventManager>.GetSingleton().PostEvent(e);

            List<PrizeDialog.PrizeItemInfo> tempList = new List<PrizeDialog.PrizeItemInfo>();

            // The prize shown is one general (WuJiang), and its id comes from the HeroID in
            // SecondLoginDayPrizeCfg, converted to a string because PrizeItemInfo.mID holds text.
            PrizeDialog.PrizeItemInfo tempPrize = new PrizeDialog.PrizeItemInfo();
            tempPrize.mType = RewardLibrary.AnyItemType.WuJiang;
            tempPrize.mID = Singleton<SecondLoginDayPrizeCfg>.GetSingleton().HeroID.ToString();
            tempPrize.mNum = 1;
            tempList.Add(tempPrize);

            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(tempList, null);

            return true;
        }

        /// <summary>
        /// Classifies the current regionResId. It is true only when that region's type is
        /// ERT_MainCity.
        /// </summary>
        public static bool IsInMainCity()
        {
            return Region.getRegionType(regionResId) == PublicEnum.ERegionType.ERT_MainCity;
        }

        /// <summary>
        /// Applies play-time data for one or more dungeons to mainPlayer.Attribute.mFBStarList,
        /// then sends EN_FB_PLAY_TIMES_UPDATE with an "IsReset" flag.
        /// </summary>
        public bool OnFBPlayTimeUpdate(object inputStream)
        {
            bool isReset = false;
            NetProto.CCMsgFBPlayTimeInfoMultiple msg = inputStream as NetProto.CCMsgFBPlayTimeInfoMultiple;
            for (int i = 0; i < msg.infos.Count; ++i)
            {
                //更新该关卡购买次数前 若为空 则新建一个List
                if (!PlayState.mainPlayer.Attribute.mFBStarList.ContainsKey(msg.infos[i].fbID))
                {
                    // The placeholder entry is created with 0 as its second constructor argument.
                    // It exists so that the indexer writes below always find an entry.
                    FBStarInfo starinfo = new FBStarInfo(msg.infos[i].fbID, 0);
                    PlayState.mainPlayer.Attribute.mFBStarList[msg.infos[i].fbID] = starinfo;
                }

                //更新可以挑战的次数
                PlayState.mainPlayer.Attribute.mFBStarList[msg.infos[i].fbID].mFBPlayTimeLeft = msg.infos[i].playTimeLeft;
                //更新当前关卡已经购买的次数
                PlayState.mainPlayer.Attribute.mFBStarList[msg.infos[i].fbID].mBuyFBPlayTime = msg.infos[i].curDayBuyTime;

                // A reset is reported only for a single-entry message whose remaining plays equal
                // MaxPlayTime. For example, one entry with playTimeLeft 5 and MaxPlayTime 5 sets
                // IsReset, while a three-entry batch never does, whatever the counts are.
                if (msg.infos[i].playTimeLeft == PlayState.mainPlayer.Attribute.mFBStarList[msg.infos[i].fbID].MaxPlayTime && msg.infos.Count == 1)
                {
                    isReset = true;
                }
            }


            Event FBPlayTimeUpdate = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_FB_PLAY_TIMES_UPDATE);
            FBPlayTimeUpdate.AddParam("IsReset", isReset);
            Singleton<EventManager>.GetSingleton().SendEvent(FBPlayTimeUpdate);
            return true;
        }

        /// <summary>
        /// Shows one short prompt per awarded item, then replaces the stored VIP award state and
        /// refreshes the VIP privilege UI and the hall's VIP hint.
        /// </summary>
        public bool OnPriceVIPLevelAward_Ret(object inputStream)
        {
            NetProto.CCMsgPriceVIPLevelAwardRet msg = inputStream as NetProto.CCMsgPriceVIPLevelAwardRet;
            List<NetProto.CCMsgVIPLevelAwardItem> list = msg.items;
            for (int i = 0; i < list.Count; ++i)
            {
                Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                // Each prompt is the item's original name and count, colour-formatted by
                // CommonUtils.GetGoodsOrEquipColorText. One EN_SHORTPROMPT_SHOW_MSG event is
                // posted per list entry.
                e.AddParam("MSG", CommonUtils.GetGoodsOrEquipColorText(list[i].oriName, list[i].count));
                Singleton<EventManager>.GetSingleton().PostEvent(e);
            }

            // The whole vipAwardGetInfo from the server overwrites the local copy; it is not
            // merged with it.
            PlayState.mainPlayer.Attribute.mVIPHavedRewardGoods = msg.vipAwardGetInfo;
            Event refreshUI = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REFRESH_VIP_TEQUAN_UI);
            Singleton<EventManager>.GetSingleton().PostEvent(refreshUI);
            Singleton<UIModulesManager>.GetSingleton().DaTingMainUISystem.SetVipTiShi();
            return true;
        }

        /// <summary>
        /// Applies a server-chosen target to a unit. This happens only for messages that are not
        /// repeats and only in server real-time PVP.
        /// </summary>
        public bool OnFight_SetTargetRet(object inputStream)
        {
            NetProto.MsgSetTarget msg = inputStream as NetProto.MsgSetTarget;
            if (msg == null)
            {
                return true;
            }

            // CheckKeyMsg runs before the PVP check, so the acknowledgement is sent and the guid
            // is recorded even when the mode check then drops the message.
            if (!CheckKeyMsg((ulong)msg.guid))
            {
                return true;
            }

            if (!GameManager.GetSingleton().IsServerRealPVP)
            {
                return true;
            }

            Unit src = GetUnit(msg.src);
            if (src == null)
            {
                return true;
            }

            // The target is not checked. If it cannot be resolved, null goes to ServerSetTarget as
            // it is.
            Unit target = GetUnit(msg.target);

            src.ServerSetTarget(target);

            return true;
        }

        /// <summary>
        /// Rebuilds BaseController.listBattleTongJi from the server's combat statistics and then
        /// posts BASECONTROLLEREVENT so the statistics view can read the fresh list.
        /// </summary>
        public bool OnFight_RequestCombatStatisticsInfo_Ret(object inputStream)
        {
            NetProto.MsgCombatStatisticsList msg = inputStream as NetProto.MsgCombatStatisticsList;
            if (msg == null)
            {
                return true;
            }

            // The list is cleared before any entry is read, so an empty statistics message leaves
            // an empty list.
            BaseController.listBattleTongJi.Clear();

            // The first pass finds the main player's team from the first general entry whose
            // player_guid matches the main player's guid. If no entry matches, runTeam stays 0 and
            // team-0 units are treated as the player's side.
            int runTeam = 0;
            for (int i = 0; i < msg.list.Count; ++i)
            {
                NetProto.MsgCombatStatisticsInfo itemInfo = msg.list[i];

                if (itemInfo.is_wj == true)
                {
                    if (itemInfo.player_guid == (ulong)PlayState.mainPlayer.Attribute.mGuid)
                    {
                        runTeam = itemInfo.team;
                        break;
                    }
                }
            }

            for (int i = 0; i < msg.list.Count; ++i)
            {
                NetProto.MsgCombatStatisticsInfo itemInfo = msg.list[i];

                BattleUnitStatItem item = new BattleUnitStatItem();
                item.UnitId = itemInfo.wj_index;
                item.Type = UnitType.UT_None;

                // Generals read their name, head icon, quality and job from WuJiangPropertyCfgMgr.
                // Every other entry is treated as a monster and read from MonsterPropertyCfgMgr,
                // with star level 0.
                if (itemInfo.is_wj == true)
                {
                    item.mWuJiangCfg = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg((uint)item.UnitId);
                    item.UnitTeam = (itemInfo.team == runTeam) ? UNIT_TEAM.MAINPLAYER_TEAM : UNIT_TEAM.ENEMY_TEAM;
                    item.Name = item.mWuJiangCfg.strName;
                    item.UnitStarLevel = itemInfo.wj_star;
                    item.strUnitHeadAtlas = item.mWuJiangCfg.uBigHeadAtalsName;
                    item.strUnitHeadSprite = item.mWuJiangCfg.uBigHeadSpriteName;

                    item.mPinZhi = item.mWuJiangCfg.mPinZhi;
                    item.mHeroJob = (int)item.mWuJiangCfg.mJob;

                    // Owner names are filled in only for the team-dungeon, battle and XiaGu battle
                    // formations. In other modes mPlayerName stays at its default.
                    if (CurZhenRong == NetProto.eFormationType.FORMATION_TYPE_TEAM_FB
                        || CurZhenRong == NetProto.eFormationType.FORMATION_TYPE_BATTLE
                        || CurZhenRong == NetProto.eFormationType.FORMATION_TYPE_BATTLE_XIAGU)
                    {
                        item.mPlayerName = itemInfo.player_name;
                    }
                }
                else
                {
                    item.mMonsterCfg = MonsterPropertyCfgMgr.GetSingleton().GetMonsterProperty((uint)item.UnitId);
                    item.UnitTeam = (itemInfo.team == runTeam) ? UNIT_TEAM.MAINPLAYER_TEAM : UNIT_TEAM.ENEMY_TEAM;
                    item.Name = item.mMonsterCfg.ShowName;
                    item.UnitStarLevel = 0;
                    item.strUnitHeadAtlas = item.mMonsterCfg.HeadIconAtlasName;
                    item.strUnitHeadSprite = item.mMonsterCfg.HeadIconSpriteNmae;
                }

                // Totals arrive in hundredths. For example, all_phy_damage 12345, all_mag_damage
                // 1020 and all_real_damage 50 give 123.45, 10.2 and 0.5. Their sum, 134.15, is
                // truncated to 134 for UnitAttackDamage.
                item.mAllPhyDamage = (float)itemInfo.all_phy_damage / 100;
                item.mAllMagDamage = (float)itemInfo.all_mag_damage / 100;
                item.mAllRealDamage = (float)itemInfo.all_real_damage / 100;
                item.UnitAttackDamage = (int)(item.mAllPhyDamage + item.mAllMagDamage + item.mAllRealDamage);
                item.mAllCureValue = (float)itemInfo.all_cure_value / 100;
                item.mAllBeAttackDamage = (float)itemInfo.all_be_attack_damage / 100;

                // Damage and cure for the same skill index share one AllSkillDamageOrCure record,
                // created by whichever list reaches that index first. A repeated index within one
                // list overwrites the value and does not add to it.
                for (int j = 0; j < itemInfo.all_skill_damage.Count; ++j)
                {
                    NetProto.MsgCombatStatisticsInfo.SkillEffectInfo skillStatItem = itemInfo.all_skill_damage[j];
                    UnitAttribute.AllSkillDamageOrCure skillDamageOrCure = null;
                    if (item.mAllSkillDamageOrCure.TryGetValue((EUNIT_SKILL_INDEX)skillStatItem.skill_index, out skillDamageOrCure) == false)
                    {
                        skillDamageOrCure = new UnitAttribute.AllSkillDamageOrCure();
                        item.mAllSkillDamageOrCure.Add((EUNIT_SKILL_INDEX)skillStatItem.skill_index, skillDamageOrCure);
                    }

                    skillDamageOrCure.mAllSkillDamage = (float)skillStatItem.value / 100;
                }

                for (int j = 0; j < itemInfo.all_skill_cure.Count; ++j)
                {
                    NetProto.MsgCombatStatisticsInfo.SkillEffectInfo skillStatItem = itemInfo.all_skill_cure[j];
                    UnitAttribute.AllSkillDamageOrCure skillDamageOrCure = null;
                    if (item.mAllSkillDamageOrCure.TryGetValue((EUNIT_SKILL_INDEX)skillStatItem.skill_index, out skillDamageOrCure) == false)
                    {
                        skillDamageOrCure = new UnitAttribute.AllSkillDamageOrCure();
                        item.mAllSkillDamageOrCure.Add((EUNIT_SKILL_INDEX)skillStatItem.skill_index, skillDamageOrCure);
                    }

                    skillDamageOrCure.mAllSkillCure = (float)skillStatItem.value / 100;
                }

                // In the XiaGu region only general entries reach the list, and monster entries are
                // discarded. In every other region all entries are kept.
                if (Region.getCurRegionType() == PublicEnum.ERegionType.ETR_XIAGU)
                {
                    if (itemInfo.is_wj)
                    {
                        BaseController.listBattleTongJi.Add(item);
                    }
                }
                else
                {
                    BaseController.listBattleTongJi.Add(item);
                }
            }
            Event BattleControllerEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.BASECONTROLLEREVENT);
            Singleton<EventManager>.GetSingleton().PostEvent(BattleControllerEvent);


            return true;
        }

        /// <summary>
        /// Passes a PVP position update to the unit's RealPVPSynchronousComponent, which receives
        /// position, yaw and time converted from hundredths.
        /// </summary>
        public bool OnFight_RealTimePVPEntityPhyUpdate_Ret(object inputStream)
        {
            NetProto.CCMsgRealPVPEntityPhyInfo msg = inputStream as NetProto.CCMsgRealPVPEntityPhyInfo;

            if (msg == null)
            {
                return true;
            }

            Unit unit = GetUnit(msg.wj);
            if (unit == null)
            {
                Debug.Log("null == unit");
                return true;
            }

            RealPVPSynchronousComponent syncComponent = null;

            // GetType here is the unit's own UnitType value. Players and generals are cast to
            // Player and monsters to Monster. Any other type, or a failed cast, leaves
            // syncComponent null, and the update is dropped.
            switch (unit.GetType())
            {
                case UnitType.UT_RemotePlayer:
                case UnitType.UT_MainPlayer:
                case UnitType.UT_WuJiang:
                    {
                        Player player = unit as Player;
                        if (player != null)
                        {
                            syncComponent = player.RealPVPsyncComponent;
                        }
                    }
                    break;
                case UnitType.UT_Monster:
                    {
                        Monster monster = unit as Monster;
                        if (monster != null)
                        {
                            syncComponent = monster.RealPVPsyncComponent;
                        }
                    }
                    break;
                default:
                    break;
            }

            if (syncComponent != null)
            {
                Vector3 pos = new Vector3(msg.pos.x / 100f, msg.pos.y / 100f, msg.pos.z / 100f);
                float yaw = (float)msg.yaw / 100;
                float time = (float)msg.time / 100;
                // SyncImmdiately is passed as the stop argument and the message's stop flag as the
                // force-stop argument.
                bool isStop = msg.SyncImmdiately;
                bool isForceStop = msg.stop;

                syncComponent.OnHandleSync(pos, yaw, time, isStop, isForceStop);
            }

            return true;
        }



        /// <summary>
        /// Unpacks a batch of fight sync items, in list order, into the per-kind handlers. The
        /// whole batch is ignored outside server real-time PVP.
        /// </summary>
        public bool OnFight_S2C_Sync_Pack(object inputStream)
        {
            if (GameManager.GetSingleton().IsServerRealPVP == false)
            {
                Debug.LogWarning("GameManager.GetSingleton().IsServerRealPVP = false");

                return true;
            }

            NetProto.CCMsgFightS2CSyncPack msg = inputStream as NetProto.CCMsgFightS2CSyncPack;
            for (int i = 0; i < msg.syncItems.Count; ++i)
            {
                NetProto.CCMsgFightS2CSyncItem syncItem = msg.syncItems[i];
                // Only the first non-null field in this fixed order is handled for each item. An
                // item that carried, say, both an HP sync and a colour change would apply only the
                // HP sync.
                if (syncItem.absorbHpSync != null)
                {
                    OnFight_Absorb_Sync(syncItem.absorbHpSync);
                }
                else if (syncItem.wjHpSync != null)
                {
                    OnFight_HP_Sync(syncItem.wjHpSync);
                }
                else if (syncItem.skill_energy != null)
                {
                    OnFight_SkillEnergy_Sync(syncItem.skill_energy);
                }
                else if (syncItem.display_word != null)
                {
                    OnFight_DisplayWord_Sync(syncItem.display_word);
                }
                else if (syncItem.change_state != null)
                {
                    OnFightChangeState(syncItem.change_state);
                }
                else if (syncItem.change_color != null)
                {
                    OnFight_ChangeColor_Sync(syncItem.change_color);
                }
                else if (syncItem.buff_effect != null)
                {
                    // Buff effects and both run-speed handlers get true as a second argument,
                    // which marks the call as coming from this batch path.
                    OnFight_BuffEffect_Sync(syncItem.buff_effect, true);
                }
                else if (syncItem.line_render_effect != null)
                {
                    OnFight_LineRenderEffect_Sync(syncItem.line_render_effect);
                }
                else if (syncItem.move_particle_effect != null)
                {
                    OnFight_MoveParticleEffect_Sync(syncItem.move_particle_effect);
                }
                else if (syncItem.time_control != null)
                {
                    OnFight_TimeControl_Sync(syncItem.time_control);
                }
                else if (syncItem.enable_gray != null)
                {
                    OnFight_EnableGray_Sync(syncItem.enable_gray);
                }
                else if (syncItem.sync_some_action != null)
                {
                    OnFight_SyncSomeAction_Sync(syncItem.sync_some_action);
                }
                else if (syncItem.summon_wj_info != null)
                {
                    OnFight_SummonWuJiang(syncItem.summon_wj_info);
                }
                else if (syncItem.sync_fighter_flag != null)
                {
                    OnFight_SyncFighterFlag(syncItem.sync_fighter_flag);
                }
                else if (syncItem.run_speed != null)
                {
                    OnFight_Sync_RunSpeed(syncItem.run_speed, true);
                }
                else if (syncItem.run_speed_inc != null)
                {
                    OnFight_Sync_RunSpeedInc(syncItem.run_speed_inc, true);
                }
                else if (syncItem.skill_speed != null)
                {
                    OnFight_Sync_SkillSpeed(syncItem.skill_speed);
                }
                else if (syncItem.player_move_inputinfo != null)
                {
                    OnFight_SyncPvpPlayerInputInfo(syncItem.player_move_inputinfo);
                }
                else if (syncItem.sync_Fighter_flag_per_second != null)
                {
                    OnFight_SyncFighterFlagPerSecond(syncItem.sync_Fighter_flag_per_second);
                }
                else if (syncItem.sync_change_skill != null)
                {
                    OnFight_SyncChangeSkill(syncItem.sync_change_skill);
                }
                else if (syncItem.sync_change_action != null)
                {
                    OnFight_SyncChangeAction(syncItem.sync_change_action);
                }
                else if (syncItem.sync_skill_cd != null)
                {
                    OnFight_SyncSkillCD(syncItem.sync_skill_cd);
                }
                else if (syncItem.region_trigger != null)
                {
                    OnFight_SyncRegionTrigger(syncItem.region_trigger);
                }
                else if (syncItem.change_wujiang != null)
                {
                    OnFight_SyncChangeWuJiang(syncItem.change_wujiang);
                }
                else if (syncItem.just_play_skill != null)
                {
                    OnFight_PlayBeHitEffect(syncItem.just_play_skill);
                }
                else if (syncItem.play_followup_skill != null)
                {
                    OnPlayFollowUpSkill(syncItem.play_followup_skill);
                }
                else if (syncItem.mingjiang_energy_modify != null)
                {
                    OnFight_ChangeMingJiangEnergy_Sync(syncItem.mingjiang_energy_modify);
                }
                else if (syncItem.change_wujiang_new != null)
                {
                    OnFight_SyncChangeWuJiangNew(syncItem.change_wujiang_new);
                }
                else if (syncItem.xu_hua_color != null)
                {
                    OnFight_XuHua_Sync(syncItem.xu_hua_color);
                }
                else if (syncItem.material_change != null)
                {
                    OnFight_Material_Change(syncItem.material_change);
                }
                else if (syncItem.add_chao_feng_target != null)
                {
                    OnFight_ChaoFeng(syncItem.add_chao_feng_target);
                }
                else if (syncItem.can_not_be_target != null)
                {
                    OnFight_CanNotBeTarget(syncItem.can_not_be_target);
                }
                else if (syncItem.can_blink_or_can_change_wj != null)
                {
                    OnFight_CanBlinkOrCanChangeWJ(syncItem.can_blink_or_can_change_wj);
                }
                else if (syncItem.kill_info != null)
                {
                    OnFight_KillInfo(syncItem.kill_info);
                }
                else if (syncItem.pos != null)
                {
                    OnFight_SetPos(syncItem.pos);
                }
                else if (syncItem.change_wj_use_energy != null)
                {
                    OnFight_ChangeWJUseEnergy(syncItem.change_wj_use_energy);
                }
            }

            return true;
        }

        /// <summary>
        /// Forwards a JiHuo message to the current battle controller once per guid. Repeats are
        /// acknowledged through CheckKeyMsg but not applied again.
        /// </summary>
        public bool OnMsgJiHuo(object inputStream)
        {
            NetProto.MsgJiHuo readData = inputStream as NetProto.MsgJiHuo;

            if (!CheckKeyMsg(readData.guid))
            {
                return true;
            }

            if (this.BattleController != null)
            {
                this.BattleController.DoJiHuo(readData);
            }
            return true;
        }


        public bool OnMsgFollow(object inputStream)
        {
            return true;
        }

        /// <summary>
        /// Replays another player's blink through the blink module of the current controller. The
        /// main player's own blinks are skipped.
        /// </summary>
        public bool OnMsgBlink(object inputStream)
        {
            NetProto.MsgBlink readData = inputStream as NetProto.MsgBlink;

            if (readData.pl_guid == (ulong)PlayState.mainPlayer.Attribute.mGuid)
            {
                return true;
            }

            if (this.battleController != null)
            {
                // The controller is tested against ArenaController, then QieCuoController, then
                // BattleController, and only the first match performs the blink.
                if (this.BattleController as ArenaController != null)
                {
                    (this.BattleController as ArenaController).mBlinkModule.DoBlink(readData);
                }
                else if (this.BattleController as QieCuoController != null)
                {
                    (this.BattleController as QieCuoController).mBlinkModule.DoBlink(readData);
                }
                else if (this.BattleController as BattleController != null)
                {
                    (this.BattleController as BattleController).mBlinkModule.DoBlink(readData);
                }
            }

            return true;
        }

        /// <summary>
        /// On a successful rebirth of a general, restores it on the client side. Failed rebirths
        /// and monsters produce no effect.
        /// </summary>
        public bool OnNET_CCMSGReBornRet(object inputStream)
        {
            NetProto.MsgReBorn input = inputStream as NetProto.MsgReBorn;

            if (input.is_success == true)
            {
                Unit unit = GetUnit(input.wj);
                if (unit != null)
                {
                    switch (unit.GetType())
                    {
                        case UnitType.UT_WuJiang:
                            // In the XiaGu and DuoQi team regions, only the local player's first
                            // general, myWuJiang[0], gets the reborn event and the cooldown reset.
                            // Other players' generals skip that block.
                            bool isTeamRegion = Region.getCurRegionType() == PublicEnum.ERegionType.ETR_XIAGU
                                || Region.getCurRegionType() == PublicEnum.ERegionType.ETR_DuoQi;

                            if (!isTeamRegion || input.wj.fighter_guid == this.battleController.myWuJiang[0].GuidFromServer)
                            {
                                WuJiang wuJiang = unit as WuJiang;

                                Event reBornEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_WUJIANG_REBORN);
                                Singleton<EventManager>.GetSingleton().PostEvent(reBornEvent, wuJiang.eventReceiver);
                                wuJiang.ClearAllSkillCD();

                                // A rebirth that was not free also posts EN_SPEND_RMB_FUHUO.
                                if (input.free == false)
                                {
                                    Event spendRMD = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SPEND_RMB_FUHUO);
                                    Singleton<EventManager>.GetSingleton().PostEvent(spendRMD);
                                }
                            }

                            // EN_WUJIANG_REBORN_NEXT is sent for every successful general rebirth,
                            // including those skipped above, with the full message under "info".
                            Event clientReBorn = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_WUJIANG_REBORN_NEXT);
                            clientReBorn.AddParam("info", input);
                            Singleton<EventManager>.GetSingleton().SendEvent(clientReBorn);

                            break;
                        case UnitType.UT_Monster:
                            break;
                        default:
                            break;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Moves a unit for a flash step. Unlike most fight messages here, the position and
        /// direction components are used without dividing by 100.
        /// </summary>
        public bool OnMsgShanXian(object inputStream)
        {
            NetProto.MsgShanXian readData = inputStream as NetProto.MsgShanXian;
            Unit unit = GetUnit(readData.wj);
            if (unit != null)
            {
                unit.SetPosition(new Vector3(readData.pos.x, readData.pos.y, readData.pos.z));
                Vector3 lookDir = new Vector3(readData.dir.x, readData.dir.y, readData.dir.z);
                // A zero direction keeps the current rotation. Otherwise the unit is turned to
                // face the opposite of the sent direction.
                if (lookDir != Vector3.zero)
                {
                    unit.SetRotation(Quaternion.LookRotation(-lookDir));
                }
            }

            return true;
        }

        /// <summary>
        /// Resolves a fight unit descriptor. A null descriptor gives null; otherwise fighter_guid
        /// is looked up first by GetUnitByGuid and then by UnitManager.GetUnit.
        /// </summary>
        public static Unit GetUnit(NetProto.CCMsgFightWJ wjInfo)
        {
            if (wjInfo == null)
            {
                return null;
            }

            Unit unit = UnitManager.GetSingleton().GetUnitByGuid(wjInfo.fighter_guid);

            if (unit == null)
            {
                unit = UnitManager.GetSingleton().GetUnit(wjInfo.fighter_guid);
            }

            return unit;
        }

        /// <summary>
        /// Same two-step lookup as the descriptor overload, taking the id directly.
        /// </summary>
        public static Unit GetUnit(int guid)
        {
            Unit unit = UnitManager.GetSingleton().GetUnitByGuid(guid);

            if (unit == null)
            {
                unit = UnitManager.GetSingleton().GetUnit(guid);
            }

            return unit;
        }

        /// <summary>
        /// Applies a server HP snapshot to a unit. When the unit that caused the change is known,
        /// it also raises outdoor source/target, damage-wheel and hit-prompt events.
        /// </summary>
        public void OnFight_HP_Sync(NetProto.CCMsgFight_HP_Wj hpWj)
        {
            //失败个都是扯淡 用guid 啊 不然例如 雪地游戏 距离很近的2个敌人 怎么会知道是谁打的
            Unit unit = GetUnit(hpWj.syncWJ);

            Unit eftWj = null;
            if (hpWj.effectByWJ != null)
            {
                eftWj = GetUnit(hpWj.effectByWJ);
            }

            if (unit != null)
            {
                if (eftWj != null)
                {
                    if (Region.getRegionType(regionResId) == PublicEnum.ERegionType.ETR_OUTDOOR)
                    {
                        Event source2target = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GET_TARGEANDSOURCE);
                        source2target.AddParam("target", unit);
                        source2target.AddParam("source", eftWj);
                        Singleton<EventManager>.GetSingleton().PostEvent(source2target);
                    }

                    // The difference is taken before the HP field is overwritten, because it needs
                    // the old value. For example, 500 going to 420 gives diffHp 80. A heal gives a
                    // negative diff, and no damage events are raised.
                    int diffHp = unit.Attribute.mCurHp - hpWj.curHP;

                    if (diffHp > 0)
                    {
                        //大转盘怪物伤害
                        if (unit.GetType() == UnitType.UT_Monster)
                        {
                            Event UNITALLATTACKDAMAGE_UPDATE_TO_DAZHUAN = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UNIT_ALLATTACKDAMAGE_UPDATE_TO_DAZHUANG);
                            UNITALLATTACKDAMAGE_UPDATE_TO_DAZHUAN.AddParam("hurt", diffHp);
                            Singleton<EventManager>.GetSingleton().SendEvent(UNITALLATTACKDAMAGE_UPDATE_TO_DAZHUAN);
                        }

                        if (unit.mBeHitPrompt)
                        {
                            Event event_Unit_BeHit_Prompt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UNIT_BEHIT_PROMPT);
                            Singleton<EventManager>.GetSingleton().PostEvent(event_Unit_BeHit_Prompt);
                        }
                    }
                }

                // HP and max HP are always overwritten when the unit exists, even without a known
                // source. HPModifyProcess then gets the source, which may be null.
                unit.Attribute.mCurHp = hpWj.curHP;
                unit.Attribute.mMaxHp = hpWj.maxHP;
                unit.HPModifyProcess(eftWj);
            }
        }

        /// <summary>
        /// Writes absorb-shield values onto the owner's attributes. Type 1 goes to physical, type 2
        /// to magic and type 3 to all-attack absorb, each by element index. Other types are
        /// ignored.
        /// </summary>
        public void OnFight_Absorb_Sync(NetProto.CCMsgAbsorbHPData absorbData)
        {

            Unit destUnit = GetUnit(absorbData.owner);
            if (destUnit == null)
            {
                return;
            }


            for (int i = 0; i < absorbData.elements.Count; ++i)
            {

                NetProto.CCMsgAbsorbElement element = absorbData.elements[i];

                switch (element.type)
                {

                    case 1:
                        destUnit.Attribute.SetPhysicsAttackAbsorbElm(element.index, element.curHP);
                        break;
                    case 2:
                        destUnit.Attribute.SetMagicAttackAbsorbElm(element.index, element.curHP);
                        break;
                    case 3:
                        destUnit.Attribute.SetAllAttackAbsorbElm(element.index, element.curHP);
                        break;

                }

            }

        }

        /// <summary>
        /// Updates energy in two independent steps: first on the target unit, then on the player
        /// record named by player_guid. In each step, a present energy_inc_ratio means only the
        /// ratio changes; otherwise current and limit energy are replaced.
        /// </summary>
        public void OnFight_SkillEnergy_Sync(NetProto.CCMsgSkillEnergy data)
        {
            if (data.target != null)
            {
                Unit unit = GetUnit(data.target);
                if (unit != null)
                {
                    if (data.energy_inc_ratio != null)
                    {
                        unit.UpdateEnergyIncRatio((float)data.energy_inc_ratio.val / 100);
                    }
                    else
                    {
                        unit.UpdataEnergyBySever((float)data.energy / 100, (float)data.energy_limit / 100);
                    }
                }
            }

            // The main player gets the same data through its own setters. When a fighter is named,
            // the main player also gets a consumption prompt with diff_energy in hundredths and
            // that fighter's guid.
            if (data.player_guid == PlayState.mainPlayer.Attribute.mGuid)
            {
                if (data.energy_inc_ratio != null)
                {
                    PlayState.mainPlayer.UpdateEnergyIncRatio((float)data.energy_inc_ratio.val / 100);
                }
                else
                {
                    PlayState.mainPlayer.SetEnergyBySever((float)data.energy / 100, (float)data.energy_limit / 100);

                    if (data.fighter != null)
                    {
                        Event Energy = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Show_Energy_Consume_MSG);
                        Energy.AddParam("Count", (float)data.diff_energy / 100);
                        Energy.AddParam("WJGuid", data.fighter.fighter_guid);
                        Singleton<EventManager>.GetSingleton().PostEvent(Energy);
                    }
                }
            }
            else
            {
                // For other players, every MatchPlayer whose TargetGuid matches is updated, so
                // duplicates in mPlayers are all written.
                for (int i = 0; i < MatchPlayerManager.GetSingleton().mPlayers.Count; i++)
                {
                    MatchPlayer player = MatchPlayerManager.GetSingleton().mPlayers[i];

                    if (player.TargetGuid == data.player_guid)
                    {
                        if (data.energy_inc_ratio != null)
                        {
                            player.Attribute.mEnergyIncRatio = (float)data.energy_inc_ratio.val / 100;
                            // The original ratio is captured only while it is still 0. For
                            // example, receiving 150 and then 200 leaves mEnergyIncRatio at 2.0
                            // and mOriEnergyIncRatio at 1.5.
                            if ((float)0 == player.Attribute.mOriEnergyIncRatio)
                            {
                                player.Attribute.mOriEnergyIncRatio = player.Attribute.mEnergyIncRatio;
                            }
                        }
                        else
                        {
                            player.Attribute.mCurEnergy = (float)data.energy / 100;
                            player.Attribute.mMaxEnergy = (float)data.energy_limit / 100;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Shows floating text over a unit. A non-empty s_val is used as the text as it is;
        /// otherwise the value in hundredths is formatted, and pre_str is always prefixed.
        /// </summary>
        public void OnFight_DisplayWord_Sync(NetProto.CCMsgDisplayWord data)
        {
            Unit unit = GetUnit(data.target);
            if (unit != null)
            {
                string templateText = "";
                string realText = "";
                WAVEHPTYPE type = (WAVEHPTYPE)data.color;
                float hp = (float)data.f_value / 100f;

                if (data.s_val != "")
                {
                    realText = data.s_val;
                }
                else if (hp != 0)
                {
                    if (hp < 0.000001f || hp > 0.000001f)
                    {
                        // Index 100023 keeps one decimal and all other indexes round to a whole
                        // number. For example, f_value 12340 shows "123.4" for that index and
                        // "123" otherwise.
                        if (100023 == data.index)
                        {
                            realText = hp.ToString("F1");
                        }
                        else
                        {
                            realText = hp.ToString("F0");
                        }
                    }
                }
                realText = data.pre_str + realText;

                // The index range selects the string table. Integer division by 2800000 equals 1
                // for indexes from 2800000 to 5599999. Indexes that also pass the 2900000 test are
                // left to that branch, so those indexes read NewSkillBeiDong.txt.
                if (data.index != 0)
                {
                    if (data.index / 2800000 == 1 && data.index / 2900000 != 1)
                    {
                        templateText = StrTable.getStr((uint)data.index, "NewBuffProperty.txt");
                    }
                    else if (data.index / 2900000 == 1)
                    {
                        templateText = StrTable.getStr((uint)data.index, "NewSkillBeiDong.txt");
                    }
                    else
                    {
                        templateText = StrTable.getStr((uint)data.index, "Code.txt");
                    }
                }
                else
                {
                    // With no string-table index, an enemy-hit colour is recoloured to the
                    // main-team hit colour when the unit is on the main player's team.
                    if (type == WAVEHPTYPE.NORMALHIT_ENEMY)
                    {
                        if (unit.mTeam == UNIT_TEAM.MAINPLAYER_TEAM)
                        {
                            type = WAVEHPTYPE.NORMALHIT_MAIN;
                        }
                        else
                        {
                            type = WAVEHPTYPE.NORMALHIT_ENEMY;
                        }
                    }
                }

                // Buff text gets a time scale of 1.2 and all other text 0.8. The scale is passed
                // to CreateWaveHp as its last argument.
                float timeScale = data.is_buff ? 1.2f : 0.8f;

                unit.CreateWaveHp(realText, type, templateText, data.random_yb, data.top, data.small_, false, false, true, timeScale);
            }
        }

        /// <summary>
        /// Passes a server-driven action to the unit, with position, distance and time converted
        /// from hundredths.
        /// </summary>
        public void OnFight_SyncSomeAction_Sync(NetProto.CCMsgSyncSomeAction data)
        {
            Unit unit = GetUnit(data.target);
            if (unit != null)
            {
                Vector3 pos = new Vector3((float)data.pos.x / 100, (float)data.pos.y / 100, (float)data.pos.z / 100);

                unit.SyncSomeAction(data.action_type, (float)data.distance / 100, pos, (float)data.time / 100);
            }
        }


        /// <summary>
        /// Acknowledges a key message and reports whether it is new. The guid is sent back to the
        /// server on every call, and the method returns false only for a guid already remembered.
        /// Guid 0 is logged and treated as new without being sent or remembered.
        /// </summary>
        public static bool CheckKeyMsg(ulong guid)
        {
            if (guid == 0)
            {
                Debug.LogError("CheckKeyMsg 0 == guid");

                return true;
            }

            NetProto.CCMsgSyncDataRet ret = new NetProto.CCMsgSyncDataRet();
            ret.guid = guid;
            NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgSyncDataRet, ret, ENetSession.ENS_C2S);

            ulong value = 0;

            // New guids go into both the lookup table and the FIFO queue. Once the queue passes
            // 100 entries, the oldest guid is removed from both, so a guid that old would be
            // accepted as new again.
            if (keyMsgGuidList.TryGetValue(guid, out value) != true)
            {
                keyMsgGuidList.Add(guid, 0);
                keyMsgQueue.Enqueue(guid);

                if (keyMsgQueue.Count > 100)
                {
                    ulong evictedGuid = keyMsgQueue.Dequeue();
                    keyMsgGuidList.Remove(evictedGuid);
                }

                return true;
            }

            return false;


        }

        //状态机（用于表现）
        public void OnFightChangeState(NetProto.CCMsgChangeState data)
        {
            // Deduplication applies only to state changes that carry a guid. With guid 0,
            // CheckKeyMsg is never called, so no acknowledgement is sent.
            if (data.guid != 0)
            {
                if (CheckKeyMsg((ulong)data.guid) == false)
                {
                    return;
                }
            }

            Unit unit = GetUnit(data.wj);
            if (unit == null)
            {
                return;
            }

            unit.ChangeStateFromServer(data);
        }

        /// <summary>
        /// Tints a unit for a while. The channels and duration arrive in hundredths, so r 100
        /// becomes 1.0. This PlayState is passed as the third argument.
        /// </summary>
        public void OnFight_ChangeColor_Sync(NetProto.CCMsgChangeColor data)
        {
            Unit unit = GetUnit(data.wj);
            if (unit != null)
            {
                float r = (float)data.color.r / 100;
                float g = (float)data.color.g / 100;
                float b = (float)data.color.b / 100;

                unit.ChangeTintColor(new Color(r, g, b), (float)data.durtion_time / 100, this);
            }
        }

        /// <summary>
        /// Repeats are skipped through CheckKeyMsg. A fresh message either enables the XuHua effect
        /// with an RGBA colour from hundredths or disables it.
        /// </summary>
        public void OnFight_XuHua_Sync(NetProto.CCMsgXuHuaColor data)
        {
            if (CheckKeyMsg(data.guid) == false)
            {
                return;
            }

            Unit unit = GetUnit(data.wj);
            if (unit != null)
            {
                if (data.enable == true)
                {
                    float r = (float)data.color.r / 100;
                    float g = (float)data.color.g / 100;
                    float b = (float)data.color.b / 100;
                    float a = (float)data.color.a / 100;

                    unit.EnableXuHua(new Color(r, g, b, a));
                }
                else
                {
                    unit.DisableXuHua();
                }
            }
        }

        /// <summary>
        /// Repeats are skipped through CheckKeyMsg. A fresh message switches the unit to its
        /// changed material or restores it.
        /// </summary>
        public void OnFight_Material_Change(NetProto.CCMsgMaterialChange data)
        {
            if (CheckKeyMsg(data.guid) == false)
            {
                return;
            }
            Unit unit = GetUnit(data.wj);
            if (unit != null)
            {
                if (data.enable == true)
                {
                    unit.ChangeMaterial();
                }
                else
                {
                    unit.RestoreChangeMaterial();
                }
            }
        }

        /// <summary>
        /// Enters or leaves a taunted (ChaoFeng) state by forcing the unit's target to the source,
        /// or clearing it on exit.
        /// </summary>
        public void OnFight_ChaoFeng(NetProto.CCMsgAddChaoFengTarget data)
        {
            Unit unit = GetUnit(data.target);
            if (unit == null)
            {
                return;
            }

            // The flag is set before the source is resolved. On entry with an unresolved source,
            // the unit is marked taunted but its target is left unchanged.
            unit.IsChaoFeng = data.is_enter;

            if (data.is_enter)
            {
                Unit source = GetUnit(data.source);

                if (source == null)
                {
                    return;
                }

                unit.ServerSetTarget(source);
            }
            else
            {
                unit.ServerSetTarget(null);
            }
        }

        /// <summary>
        /// Repeats are skipped through CheckKeyMsg. mCanBeTarget is stored as the inverse of the
        /// server's can_not_be_target.
        /// </summary>
        public void OnFight_CanNotBeTarget(NetProto.CCMsgCanNotBeTarget data)
        {

            if (CheckKeyMsg(data.guid) == false)
            {
                return;
            }

            Unit unit = GetUnit(data.wj);
            if (unit != null)
            {
                unit.mCanBeTarget = !data.can_not_be_target;
            }
        }

        /// <summary>
        /// Copies the blink and general-switch permissions onto the unit as they are. These
        /// messages are not deduplicated.
        /// </summary>
        public void OnFight_CanBlinkOrCanChangeWJ(NetProto.MsgSyncCanBlinkOrCanChangeWJ data)
        {

            Unit unit = GetUnit(data.target);
            if (unit != null)
            {
                unit.mCanBlink = data.can_blink;
                unit.mCanChangeWJ = data.can_change_wj;
            }
        }

    }
}
