/*
 * Keeps the game's units in id-keyed tables and drives them each frame. CreateUnit builds a model
 * and unit for the requested kind, drops it onto the ground and parks it in a pending table.
 * Update then moves pending units into the live table, ticks them, and keeps ticking destroyed
 * units in a delay list until they report IsDelete; after that it creates at most one queued
 * DelayCreateUnit. The query methods scan only the live table for allies, enemies or an attack
 * target, and the Nearest… searches pass per-job candidates to FindNear for a job-based final
 * pick. The fake-shadow and hide-remote-player settings apply to live units at once and to every
 * unit created later.
 */
using System;
using System.Collections.Generic;
using NetProto;
using PublicEnum;
using UnityEngine;
using System.Linq;
namespace PridaTec
{
    public class UnitManager : Singleton<UnitManager>
    {
        /// <summary>
        /// Counters for locally made ids. Each is static, starts at its own negative base, counts
        /// downward and is never reset by the shown code. The first WuJiang id is -5000001.
        /// </summary>
        private static int mCurrentGlobalWuJiangID = -5000000;
        public static int CreateAWuJiangID()
        {
            // Pre-decrement returns the new value, so calls yield -5000001, -5000002 and so on.
            return --mCurrentGlobalWuJiangID;
        }

        /// <summary>
        /// The first monster id is -100002. Monster ids would reach the WuJiang start value
        /// -5000001 only after 4,900,000 calls.
        /// </summary>
        private static int mCurrentGlobalMonsterID = -100001;
        public static int CreateAMonsterID()
        {
            return --mCurrentGlobalMonsterID;
        }

        /// <summary>
        /// The first NPC id is -2. NPC ids would meet the first monster id, -100002, only after
        /// 100,001 calls.
        /// </summary>
        private static int mCurrentNpcID = -1;
        public static int CreateANpcID()
        {
            return --mCurrentNpcID;
        }

        /// <summary>
        /// Squared radius within which a candidate may enter a per-job bucket in the Nearest…
        /// searches. Keeping it squared lets it be compared with sqrMagnitude without a square
        /// root. The 15*15 start value is overwritten in the constructor.
        /// </summary>
        public float mJobFindSqrDistance = 15 * 15;
        /// <summary>
        /// Units tested by CloseToNavMeshObstacleUnit. Only the three NavMeshObstacle methods
        /// change this list; DestoryAll leaves it alone.
        /// </summary>
        private List<Unit> navMeshObstacleUnitList = new List<Unit>();
        /// <summary>
        /// Reads the FightCfg singleton, so that config must be usable when this singleton is first
        /// built. Example: aiPursueAttackMaxDistance 12 gives a job radius of 144.
        /// </summary>
        public UnitManager()
        {
            unitList = new Dictionary<int, Unit>();
            addedUnitList = new Dictionary<int, Unit>();
            summonedRemoteList = new Dictionary<int, Unit>();
            delayList = new List<Unit>();
            delayCreateUnits = new List<DelayCreateUnit>();
            unitListByFighterGuid = new Dictionary<int, Unit>();
            mJobFindSqrDistance = Singleton<FightCfg>.GetSingleton().aiPursueAttackMaxDistance * Singleton<FightCfg>.GetSingleton().aiPursueAttackMaxDistance;
        }

        /// <summary>
        /// Live units keyed by local id. Only these are ticked, searched, and reached by the
        /// region, shadow, AI and hide broadcasts. The field is public and is also returned as-is
        /// by GetAroundUnit and GetAllUnits, so outside code can change it directly.
        /// </summary>
        public Dictionary<int, Unit> unitList = null;
        /// <summary>
        /// Units created since the last Update. GetUnit already finds them, but the search methods
        /// do not see them until Update merges them into unitList. CreateUnit writes only here, so
        /// a unit created while unitList is being enumerated does not change unitList during that
        /// loop.
        /// </summary>
        private Dictionary<int, Unit> addedUnitList = null;
        /// <summary>
        /// Summoned remote units keyed by a caller-chosen id. They are only looked up here and are
        /// never ticked by this class.
        /// </summary>
        private Dictionary<int, Unit> summonedRemoteList = null;
        /// <summary>
        /// Units taken out of the tables by DestoryUnit. Update keeps ticking them until IsDelete
        /// is set, then removes their model and destroys them.
        /// </summary>
        private List<Unit> delayList = null;
        private EventReceiver eventReceiver;
        /// <summary>
        /// Maps the server's fighter guid to a unit. It is filled by AddUnitByGuid and, in real
        /// PVP, by DelayCreateUpdate.
        /// </summary>
        public Dictionary<int, Unit> unitListByFighterGuid = null;
        /// <summary>
        /// Creation requests, consumed from the front by DelayCreateUpdate.
        /// </summary>
        private List<DelayCreateUnit> delayCreateUnits = null;
        /// <summary>
        /// The highest number of queued creations handled per Update.
        /// </summary>
        private const int delayCreateCount = 1;
        private bool mHiddenRemotePlayer = false;
        public bool thisCreateUnitIsSummon = false;

        /// <summary>
        /// PlayState cached on first use by GetMainCommander.
        /// </summary>
        private PlayState mPlayState;
        /// <summary>
        /// The current fake-shadow setting. CreateUnit also applies it to each new unit.
        /// </summary>
        private bool mEnableAllFakeShadow;

        public bool HiddenRemotePlayer
        {
            get { return mHiddenRemotePlayer; }
        }

        /// <summary>
        /// Subscribes OnEvent to EN_FAKE_SHADOW. Until Init runs, that event does not reach this
        /// manager.
        /// </summary>
        public void Init()
        {
            eventReceiver = new EventReceiver(OnEvent);
            eventReceiver.RegisterEvent(EEventName.EN_FAKE_SHADOW);
        }

        /// <summary>
        /// Builds the model and unit for the given kind, grounds it, applies the shadow setting,
        /// initialises it, and stores it in addedUnitList. The returned unit can be found through
        /// GetUnit at once, but it is only ticked and searched after the next Update.
        /// Dictionary.Add throws if another pending unit already uses the same id.
        /// </summary>
        public Unit CreateUnit(int id, UnitType type, uint resId, Vector3 pos, Quaternion rot, int parentPlayerGUID = 0, NetProto.eFormationJob kengwei = eFormationJob.EFJ_NONE, bool local = false, uint level = 1, bool playCome = true, int parentServerID = 0, bool createFromPvPServer = false, int sycServerID = -1, WuJiangInfo specifiedWuJiangInfo = null, bool assetWuJiang = false, bool isSummon = false, MapUnitType mapUnitType = MapUnitType.none, bool robot = false)
        {
            Unit unit = null;
            switch (type)
            {
                case UnitType.UT_Monster:
                    {
                        // If the configured name ends in "_lod", the suffix is cut off to get the
                        // base model and the configured name is kept as the LOD name. Otherwise
                        // LodModelManager supplies the LOD name. Example: "boss_lod" gives base
                        // "boss" and LOD "boss_lod". Remove cuts from the last "_lod" to the end.
                        MonsterPropertyCfg propCfg = Singleton<MonsterPropertyCfgMgr>.GetSingleton().GetMonsterProperty(resId);
                        string modelName = propCfg.ModelName;
                        string originalModelName = modelName;
                        if (modelName.EndsWith("_lod"))
                        {
                            modelName = modelName.Remove(modelName.LastIndexOf("_lod"));
                        }
                        else
                        {
                            originalModelName = Singleton<LodModelManager>.GetSingleton().getLodName(modelName);
                        }
                        // Monsters use the uniform scale ModelScale from their config on all three
                        // axes. Other kinds use Vector3.one.
                        FxDynamicModel model = FxDyanmcModelManager.Instance().CreateDynamicModel(type, modelName, pos, rot, new Vector3(propCfg.ModelScale, propCfg.ModelScale, propCfg.ModelScale), originalModelName);
                        unit = new Monster(id, model, resId, sycServerID);
                        unit.GetDynamicModel().EnableRevceiveShadow(true);
                        model.ChangeToBossRimShader(propCfg.RimEffect);

                        // A marker is derived only when the caller passed none. mBeShowInMap 2
                        // picks a Boss marker and 1 picks a xiaoguai marker; blue is used if the
                        // unit is on MAINPLAYER_TEAM and red otherwise. Any other value leaves
                        // none.
                        if (mapUnitType == MapUnitType.none)
                        {
                            mapUnitType = MapUnitType.none;
                            if (propCfg.mBeShowInMap == 2)
                            {
                                if (unit.mTeam == UNIT_TEAM.MAINPLAYER_TEAM)
                                {
                                    mapUnitType = MapUnitType.Boss_blue;
                                }
                                else
                                {
                                    mapUnitType = MapUnitType.Boos_red;
                                }
                            }
                            else if (propCfg.mBeShowInMap == 1)
                            {
                                if (unit.mTeam == UNIT_TEAM.MAINPLAYER_TEAM)
                                {
                                    mapUnitType = MapUnitType.xiaoguai_bule;
                                }
                                else
                                {
                                    mapUnitType = MapUnitType.xiaoguai_red;
                                }
                            }
                        }

                        // In ETR_XIAGU regions any earlier marker is replaced. The marker starts
                        // as nil, which blocks registration below, and changes only if a region
                        // monster with the same sycServerID has mGKGlobalID 10, 100, 20 or 200.
                        PublicEnum.ERegionType RegionType = Region.getRegionType(PlayState.regionResId);
                        if (RegionType == PublicEnum.ERegionType.ETR_XIAGU)
                        {
                            mapUnitType = MapUnitType.nil;
                            // The side is read from the main player's EmBattles entry at index 8.
                            // Team 1 maps 10 and 100 to the blue men and ta markers and maps 20
                            // and 200 to red. Any other team gets the mirrored colours.
                            int myteam = PlayState.mainPlayer.mCompleteMember.EmBattles[8].mTeamID;                            
                            RegionMonster regionMonster = null;
                            // The loop does not break, so if several region monsters share the
                            // sycServerID, the last one wins.
                            for (int i = 0; i < Singleton<RegionServerManager>.GetSingleton().mRegion.mAllRegionMonster.Count; i++)
                            {
                                if (Singleton<RegionServerManager>.GetSingleton().mRegion.mAllRegionMonster[i].mSycServerID == sycServerID)
                                { regionMonster = Singleton<RegionServerManager>.GetSingleton().mRegion.mAllRegionMonster[i]; }
                                
                            }
                            if (regionMonster != null)
                            {
                                if (myteam == 1)
                                {
                                    if (regionMonster.mGKGlobalID == 10)
                                    {
                                        mapUnitType = MapUnitType.men_bule;
                                    }
                                    if (regionMonster.mGKGlobalID == 100)
                                    {
                                        mapUnitType = MapUnitType.ta_bule;
                                    }
                                    if (regionMonster.mGKGlobalID == 20)
                                    {
                                        mapUnitType = MapUnitType.men_red;
                                    }
                                    if (regionMonster.mGKGlobalID == 200)
                                    {
                                        mapUnitType = MapUnitType.ta_red;
                                    }
                                }
                                else
                                {
                                    if (regionMonster.mGKGlobalID == 10)
                                    {
                                        mapUnitType = MapUnitType.men_red;
                                    }
                                    if (regionMonster.mGKGlobalID == 100)
                                    {
                                        mapUnitType = MapUnitType.ta_red;
                                    }
                                    if (regionMonster.mGKGlobalID == 20)
                                    {
                                        mapUnitType = MapUnitType.men_bule;
                                    }
                                    if (regionMonster.mGKGlobalID == 200)
                                    {
                                        mapUnitType = MapUnitType.ta_bule;
                                    }
                                }
                                
                            }
                            
                        }
                        // Registration needs a marker other than nil and a nonzero mBeShowInMap. A
                        // marker passed in by the caller therefore still depends on the config
                        // flag. A value of none is not filtered out here.
                        if ((mapUnitType != MapUnitType.nil) && (propCfg.mBeShowInMap != 0))
                        {
                            MapUI.GetInstance().Register(unit.GetDynamicModel().GetGameObject(), mapUnitType);
                        }
                    }
                    break;
                case UnitType.UT_MainPlayer:
                    {
                        String modelName = Player.GetModelName(resId);
                        string originalModelName = Singleton<LodModelManager>.GetSingleton().getLodName(modelName);
                        // Main player and NPC models get an LOD name from LodModelManager and unit
                        // scale.
                        FxDynamicModel model = FxDyanmcModelManager.Instance().CreateDynamicModel(type, modelName, pos, rot, Vector3.one, originalModelName);
                        unit = new MainPlayer(id, model, resId);
                    }
                    break;
                case UnitType.UT_WuJiang:
                    {
                        // WuJiang models come from strModel in the property config.
                        // AlwalysShowHeadPanel is set before the data source is chosen.
                        WuJiangPropertyCfg propCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(resId);
                        string originalModelName = Singleton<LodModelManager>.GetSingleton().getLodName(propCfg.strModel);
                        FxDynamicModel model = FxDyanmcModelManager.Instance().CreateDynamicModel(type, propCfg.strModel, pos, rot, Vector3.one, originalModelName);
                        WuJiang wuJiang = new WuJiang(id, model, resId, createFromPvPServer);
                        wuJiang.AlwalysShowHeadPanel = true;
                        unit = wuJiang;
                        // 生成武将数据
                        if (local)
                        {
                            wuJiang.CreateWuJiangInfoFromLevel(level);
                        }
                        else if (specifiedWuJiangInfo != null)
                        {
                            wuJiang.WuJiangInfo = specifiedWuJiangInfo;
                        }
                        else
                        {
                            wuJiang.WuJiangInfo = PlayState.mainPlayer.GetWuJiangDataByIndex((int)resId, parentPlayerGUID);
                        }

                        // Summoned WuJiang get the maximum star count for their config's mPinZhi.
                        // This is written into whichever WuJiangInfo was just assigned.
                        if (isSummon)
                        {
                            wuJiang.WuJiangInfo.Stars = Singleton<HeroStarCfgMgr>.GetSingleton().GetMaxStarByPinZhi((int)propCfg.mPinZhi);
                        }

                        wuJiang.ParentPlayerGUID = parentPlayerGUID;
                        wuJiang.KengWeiIndex = kengwei;
                        // setFormationJobOnBattle receives the integer value of the kengwei enum
                        // minus one.
                        wuJiang.setFormationJobOnBattle((int)kengwei - 1);
                        wuJiang.ParentServerID = parentServerID;
                        wuJiang.mIsAssetWuJiang = assetWuJiang;
                        wuJiang.GetDynamicModel().EnableRevceiveShadow(true);

                        // The robot flag is set only when the owner is not the main player and
                        // MatchPlayerManager returns a robot player for that guid.
                        if (parentPlayerGUID != PlayState.mainPlayer.Attribute.mGuid)
                        {
                            MatchPlayer player = Singleton<MatchPlayerManager>.GetSingleton().GetMatchPlayerByGuid(parentPlayerGUID);
                            if (player != null && player.mIsRobotPlayer == true)
                            {
                                wuJiang.mIsRobotWuJiang = true;
                            }
                        }
                    }
                    break;
                case UnitType.UT_RemotePlayer:
                    {
                        String modelName = Player.GetModelName(resId);
                        // Remote players get an empty LOD name. If hiding is on, the model's child
                        // objects are switched off at creation, matching what
                        // SetHiddenRemotePlayer does for live units.
                        FxDynamicModel model = FxDyanmcModelManager.Instance().CreateDynamicModel(type, modelName, pos, rot, Vector3.one, "");
                        unit = new RemotePlayer(id, model, resId, robot);
                        if (mHiddenRemotePlayer)
                        {
                            model.mPreGameObj.SetChildActive(!mHiddenRemotePlayer);
                        }
                    }
                    break;
                case UnitType.UT_Npc:
                    {
                        string modelName = Singleton<NpcPropertyCfgMgr>.GetSingleton().GetPropertyCfg(resId).strModel;
                        string originalModelName = Singleton<LodModelManager>.GetSingleton().getLodName(modelName);
                        FxDynamicModel model = FxDyanmcModelManager.Instance().CreateDynamicModel(type, modelName, pos, rot, Vector3.one, originalModelName);
                        unit = new Npc(id, model, resId);
                    }
                    break;
            }

            // 检查落点，对于不在地面上的unit，直接安排到地面上，以免卡到地下（体现在界面上的效果就是有个下落缓冲过程，不丝滑）
            RaycastHit hitinfo;
            // The ray starts 100 units above the unit and travels 200 units down, only against the
            // GroundColl layer, so ground up to 100 units above or below is found. Example: a unit
            // at y 3 over ground at y 1.2 is moved to y 1.25. With no hit, the position stays as
            // created.
            if (Physics.Raycast(unit.GetPosition() + new Vector3(0,100,0), Vector3.down, out hitinfo, 200, LayerMask.GetMask(new string[] { "GroundColl" })))
            {                
                Vector3 unitPos = unit.GetPosition();
                unitPos.y = hitinfo.point.y + 0.05f;
                unit.SetPosition(unitPos);
            }

            // The shadow setting is applied before Init, and mPlayCome is set before InitAttribute
            // and Init run.
            unit.EnableFakeShadow(mEnableAllFakeShadow);

            unit.mPlayCome = playCome;
            unit.InitAttribute();
            unit.Init();
            // Equipment effects are refreshed only for WuJiang, after Init has run.
            if (type == UnitType.UT_WuJiang)
            {
                (unit as Player).RefreshEquipEffect();
            }
            addedUnitList.Add(id, unit);
            return unit;
        }

        /// <summary>
        /// Detaches a unit without destroying it. Its map marker is unregistered; it is moved from
        /// unitList or addedUnitList into delayList, where Update keeps ticking it until IsDelete;
        /// and its summoned-remote entry, first queued creation and guid entry are dropped. Remote
        /// players also leave the DaTingController lists. For an unknown id, only the queue and
        /// guid cleanup run.
        /// </summary>
        public void DestoryUnit(int id)
        {
            Unit unit = GetUnit(id);
            if (unit != null)
            {
                // The map registry is keyed by the GameObject's instance id.
                MapUI.GetInstance().UnRegister(unit.GetDynamicModel().GetGameObject().GetInstanceID());
            }
            if (unitList.ContainsKey(id))
            {
                delayList.Add(unitList[id]);
                unitList.Remove(id);
            }
            if (addedUnitList.ContainsKey(id))
            {
                delayList.Add(addedUnitList[id]);
                addedUnitList.Remove(id);
            }
            if (summonedRemoteList.ContainsKey(id))
            {
                summonedRemoteList.Remove(id);
            }
            int count = delayCreateUnits.Count;
            // Only the first queued request with this id is removed.
            for (int i = 0; i < count; i++)
            {
                if (delayCreateUnits[i].id == id)
                {
                    delayCreateUnits.RemoveAt(i);
                    break;
                }
            }

            // The guid entry is found by scanning for the unit id and removed under the unit's
            // mGuidFromServer. The loop breaks right after Remove because continuing to enumerate
            // a Dictionary after changing it throws.
            foreach (var pair in unitListByFighterGuid)
            {
                if (pair.Value.Id == id)
                {
                    unitListByFighterGuid.Remove(pair.Value.mGuidFromServer);
                    break;
                }
            }

            if (unit != null)
            {
                // unit.GetType() here is the unit's own UnitType method, not object.GetType. For
                // robots, the remote player data manager is also told to drop the id.
                if (unit.GetType() == UnitType.UT_RemotePlayer)
                {
                    DaTingController.allRemotePlayers.Remove(id);
                    if ((unit as RemotePlayer).mRobot)
                    {
                        Singleton<RemotePlayerDataMgr>.GetSingleton().UnRandomRemotePlayer(id);
                    }

                    DaTingController.allRobotPlayers.Remove(id);
                }
            }
        }

        /// <summary>
        /// Requests are created in FIFO order, one per Update at most.
        /// </summary>
        public void CreateDelayUnit(DelayCreateUnit delayCreateUnit)
        {
            delayCreateUnits.Add(delayCreateUnit);
        }

        public void RemoveDelayUnits()
        {
            delayCreateUnits.Clear();
        }

        /// <summary>
        /// Returns the queue itself, so changes made by the caller change what DelayCreateUpdate
        /// will create.
        /// </summary>
        public List<DelayCreateUnit> GetDelayUnit()
        {
            return delayCreateUnits;
        }

        public void ResetAllToIdle(Unit except)
        {
            // Iterating a snapshot lets unitList change while units are being reset without
            // breaking the loop. Pending and delayed units are not reset.
            var unitsCopy = new List<Unit>(unitList.Values);
            foreach (var unit in unitsCopy)
            {
                if (unit != except)
                {
                    unit.ResetToIdle();
                }
            }

            FxSkillManager.Instance().Update(0); // 立即对FxNode进行Delete操作
            FxSkillManager.Instance().HandleDelete();
        }

        /// <summary>
        /// Destroys every tracked unit except the given one. Each unit's model is removed with the
        /// flag true and then destroyed; the tables, queue and guid map are cleared, and finally
        /// the kept unit is put back into unitList. Units in delayList are destroyed even if one of
        /// them is the excepted unit. The navmesh obstacle list is left as it is.
        /// </summary>
        public void DestoryAll(Unit except)
        {
            foreach (var unit in unitList)
            {
                if (unit.Value != except)
                {
                    int id = unit.Value.GetDynamicModel().mID;
                    FxDyanmcModelManager.Instance().RemoveDynamicModel(id, true);
                    unit.Value.Destory();
                }
            }
            unitList.Clear();

            foreach (var unit in addedUnitList)
            {
                if (unit.Value != except)
                {
                    int id = unit.Value.GetDynamicModel().mID;
                    FxDyanmcModelManager.Instance().RemoveDynamicModel(id, true);
                    unit.Value.Destory();
                }
            }
            addedUnitList.Clear();

            summonedRemoteList.Clear();

            // The loop runs backwards so that RemoveAt does not shift entries that have not been
            // visited yet.
            for (int i = delayList.Count - 1; i >= 0; i--)
            {
                int id = delayList[i].GetDynamicModel().mID;
                FxDyanmcModelManager.Instance().RemoveDynamicModel(id, true);
                delayList[i].Destory();
                delayList.RemoveAt(i);
            }

            // The kept unit always goes back into the live table, even if it had been pending. Its
            // guid mapping is not restored.
            if (except != null)
            {
                unitList.Add(except.Id, except);
            }

            delayCreateUnits.Clear();
            unitListByFighterGuid.Clear();
        }

        /// <summary>
        /// Returns null when the guid is not mapped.
        /// </summary>
        public Unit GetUnitByGuid(int fighterGuidFromServer)
        {
            Unit unit = null;
            unitListByFighterGuid.TryGetValue(fighterGuidFromServer, out unit);
            return unit;
        }

        /// <summary>
        /// The first unit registered for a guid is kept; later units with the same guid are
        /// ignored.
        /// </summary>
        public void AddUnitByGuid(Unit unit)
        {
            Unit tmpUnit = null;
            if (unitListByFighterGuid.TryGetValue(unit.mGuidFromServer, out tmpUnit) == false)
            {
                unitListByFighterGuid.Add(unit.mGuidFromServer, unit);
            }
        }

        /// <summary>
        /// 根据ID获得unit(支持查找已添加到场景中的unit和还未添加到场景中的unit)
        /// </summary>
        /// <param name="id"></param>
        /// <returns>找到返回对应的Unit，否则返回null</returns>
        public Unit GetUnit(int id)
        {
            // Checks live units first, then pending ones. Summoned remote and delayed units are
            // not found here.
            Unit unit;
            if (unitList.TryGetValue(id, out unit))
            {
                return unit;
            }

            if (addedUnitList.TryGetValue(id, out unit))
            {
                return unit;
            }

            return null;
        }

        /// <summary>
        /// A duplicate id logs an error and keeps the unit that was stored first.
        /// </summary>
        public void AddSummonedRemoteUnit(int id, Unit unit)
        {
            if (summonedRemoteList.ContainsKey(id))
            {
                Debug.LogError("id same!!!");
                return;
            }

            summonedRemoteList.Add(id, unit);
        }

        public Unit GetSummonedRemoteUnit(int id)
        {
            Unit unit;
            if (summonedRemoteList.TryGetValue(id, out unit))
            {
                return unit;
            }

            return null;
        }

        /// <summary>
        /// Linear scan that returns the first WuJiang whose owner guid and property config uId both
        /// match. Entries that are not WuJiang are skipped.
        /// </summary>
        public WuJiang GetSummonedRemoteUnitBy(int parentID, int wujiangProID)
        {
            foreach (var pair in summonedRemoteList)
            {
                WuJiang wuJiang = pair.Value as WuJiang;
                if (wuJiang != null)
                {
                    if (wuJiang.ParentPlayerGUID == parentID && wuJiang.Attribute.mWuJiangPropertyCfg.uId == wujiangProID)
                    {
                        return wuJiang;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Searches live units only, so a monster created this frame is found only after the next
        /// Update. Returns the first match.
        /// </summary>
        public Monster GetMonsterBySycServerID(int sycServerID)
        {
            foreach (var pair in unitList)
            {
                if (pair.Value.GetType() == UnitType.UT_Monster)
                {
                    Monster monster = pair.Value as Monster;
                    if (monster.mSycServerID == sycServerID)
                    {
                        return monster;
                    }
                }
            }

            return null;
        }

        public Dictionary<int, Unit> GetAroundUnit()
        {
            return unitList;
        }

        public Dictionary<int, Unit> GetAddedUnit()
        {
            return addedUnitList;
        }

        /// <summary>
        /// Returns live units on the same team as the given unit. MainPlayer units, dead units and
        /// special summons are left out, and inactive units too unless needActive is false. A range
        /// of 0 means no limit; otherwise the test is strict, so range 5 keeps a unit at distance 4
        /// (16 &lt; 25) but not one at distance exactly 5.
        /// </summary>
        public List<Unit> GetAroundSameTeamUnits(Unit unit, float range = 0, bool needActive = true, bool exceptSelf = false)
        {
            List<Unit> units = new List<Unit>();
            foreach (var pair in unitList)
            {
                if (pair.Value.GetType() != UnitType.UT_MainPlayer &&
                    pair.Value.IsDie == false)
                {
                    // && binds tighter than ||, so activity is checked only when needActive is
                    // true.
                    if ((needActive && pair.Value.GetActive() || needActive == false) &&
                    unit.mTeam == pair.Value.mTeam)
                    {
                        // 判断距离范围
                        if (range == 0 || (unit.GetPosition() - pair.Value.GetPosition()).sqrMagnitude < range * range)
                        {
                            // 判断是不是自己
                            if (!exceptSelf || pair.Value != unit)
                            {
                                if (!pair.Value.mIsSpecialSummon)
                                {
                                    units.Add(pair.Value);
                                }
                            }
                        }
                    }
                }
            }
            return units;
        }

        /// <summary>
        /// Filters on the given teamType rather than PosUnit's team. PosUnit only supplies the
        /// centre of the range check. The other rules match GetAroundSameTeamUnits, with no self
        /// exclusion.
        /// </summary>
        public List<Unit> GetAroundByOtherTeamType(Unit PosUnit, UNIT_TEAM teamType, float range = 0, bool needActive = true)
        {
            List<Unit> units = new List<Unit>();
            foreach (var pair in unitList)
            {
                if (pair.Value.GetType() != UnitType.UT_MainPlayer &&
                    pair.Value.IsDie == false)
                {
                    if ((needActive && pair.Value.GetActive() || needActive == false) &&
                    teamType != pair.Value.mTeam)
                    {
                        // 判断距离范围
                        if ((range == 0 || (PosUnit.GetPosition() - pair.Value.GetPosition()).sqrMagnitude < range * range) && !pair.Value.mIsSpecialSummon)
                        {
                            units.Add(pair.Value);
                        }
                    }
                }
            }
            return units;
        }
		
        /// <summary>
        /// Same filtering as GetAroundByOtherTeamType, with the reference unit's own team as the
        /// one to exclude.
        /// </summary>
        public List<Unit> GetAroundEnemies(Unit unit, float range = 0, bool needActive = true)
        {
            List<Unit> units = new List<Unit>();
            foreach (var pair in unitList)
            {
                if (pair.Value.GetType() != UnitType.UT_MainPlayer &&
                    pair.Value.IsDie == false)
                {
                    if ((needActive && pair.Value.GetActive() || needActive == false) &&
                    unit.mTeam != pair.Value.mTeam)
                    {
                        // 判断距离范围
                        if ((range == 0 || (unit.GetPosition() - pair.Value.GetPosition()).sqrMagnitude < range * range) && !pair.Value.mIsSpecialSummon)
                        {
                            units.Add(pair.Value);
                        }
                    }
                }
            }
            return units;
        }

        public Dictionary<int, Unit> GetAllUnits()
        {
            return unitList;
        }

        /// <summary>
        /// Ignores team entirely. Unlike the team-based queries, it also keeps special summons.
        /// </summary>
        public List<Unit> GetAroundAll(Unit unit, float range = 0, bool needActive = true, bool exceptSelf = false)
        {
            List<Unit> units = new List<Unit>();
            foreach (var pair in unitList)
            {
                if (pair.Value.GetType() != UnitType.UT_MainPlayer &&
                    pair.Value.IsDie == false)
                {
                    if ((needActive && pair.Value.GetActive() || needActive == false))
                    {
                        // 判断距离范围
                        if (range == 0 || (unit.GetPosition() - pair.Value.GetPosition()).sqrMagnitude < range * range)
                        {
                            // 判断是不是自己
                            if (!exceptSelf || pair.Value != unit)
                            {
                                units.Add(pair.Value);
                            }
                        }
                    }
                }
            }
            return units;
        }


        /// <summary>
        /// Only Monster units not on teamType are returned, and special summons are kept.
        /// </summary>
        public List<Unit> GetAroundAllMonster(Unit PosUnit, UNIT_TEAM teamType, float range = 0, bool needActive = true)
        {
            List<Unit> units = new List<Unit>();
            foreach (var pair in unitList)
            {
                if (pair.Value.GetType() == UnitType.UT_Monster &&
                    pair.Value.IsDie == false)
                {
                    if ((needActive && pair.Value.GetActive() || needActive == false) &&
                    teamType != pair.Value.mTeam)
                    {
                        // 判断距离范围
                        if (range == 0 || (PosUnit.GetPosition() - pair.Value.GetPosition()).sqrMagnitude < range * range)
                        {
                            units.Add(pair.Value);
                        }
                    }
                }
            }
            return units;
        }

        /// <summary>
        /// 检测右没有范围内有敌人队伍
        /// </summary>
        /// <param name="unit">当前单位</param>
        /// <param name="range">范围内</param>
        /// <returns></returns>
        public bool HasAroundEnemyTeam(Unit unit, float range)
        {
            foreach (var pair in unitList)
            {
                if (pair.Value.GetType() != UnitType.UT_MainPlayer &&
                    pair.Value.GetActive())
                {
                    if (unit.mTeam != pair.Value.mTeam)
                    {
                        if ((unit.GetPosition() - pair.Value.GetPosition()).sqrMagnitude < range * range)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 检测范围内有没有同队伍单位
        /// </summary>
        /// <param name="unit">当前单位</param>
        /// <param name="range">范围内</param>
        /// <returns></returns>
        public bool HasAroundSameTeam(Unit unit, float range)
        {
            foreach (var pair in unitList)
            {
                if (pair.Value.GetType() != UnitType.UT_MainPlayer &&
                    pair.Value != unit && pair.Value.GetActive())
                {
                    if (unit.mTeam == pair.Value.mTeam)
                    {
                        if ((unit.GetPosition() - pair.Value.GetPosition()).sqrMagnitude < range * range)
                        {
                            return true;
                        }
                    }
                }

            }
            return false;
        }
        //切换场景 准备 开始
        public void OnStartChangeRegion()
        {
            foreach (var pair in unitList)
            {
                pair.Value.OnStartChangeRegion();
            }
        }
        //切换场景 准备 结束
        public void OnEndChangeRegion()
        {
            foreach (var pair in unitList)
            {
                pair.Value.OnEndChangeRegion();
            }
        }

        /// <summary>
        /// Each frame runs in this order: pending units are merged into unitList, live units are
        /// ticked (not in outdoor regions), delayed units are ticked and retired, delete flags are
        /// forced if many remain, then at most one queued unit is created. That new unit waits in
        /// the pending table until the next frame.
        /// </summary>
        public void Update(float fDeltaTime)
        {
            float deltaTime = fDeltaTime;
            foreach (var pair in addedUnitList)
            {
                // A duplicate key only logs a warning. The pending unit is then dropped by the
                // Clear below and stays referenced by neither table.
                if (!unitList.ContainsKey(pair.Key))
                {
                    unitList.Add(pair.Key, pair.Value);
                }
                else
                {
                    Debug.LogWarning("key 重复！！");
                }
            }
            addedUnitList.Clear();

            BattleController battleController = (Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState).BattleController as BattleController;
            // In ETR_OUTDOOR regions live units are not ticked here at all. Delayed units are
            // still ticked.
            if (Region.getCurRegionType() != PublicEnum.ERegionType.ETR_OUTDOOR)
            {
                foreach (var pair in unitList)
                {
                    // Each unit gets its own delta from SceneEffectManager, based on its
                    // GameObject.
                    deltaTime = Singleton<SceneEffectManager>.GetSingleton().adjustedDeltaTime(fDeltaTime, pair.Value.GetDynamicModel().GetGameObject());
                    pair.Value.Update(deltaTime);
                }
            }
			
            for (int i = delayList.Count - 1; i >= 0; i--)
            {
                deltaTime = Singleton<SceneEffectManager>.GetSingleton().adjustedDeltaTime(fDeltaTime, delayList[i].GetDynamicModel().GetGameObject());
                // Delayed monsters only run their FSM; other units get a full Update.
                if (delayList[i].GetType() == UnitType.UT_Monster)
                {
                    (delayList[i] as Monster).GetFSM().Update(deltaTime);
                }
                else
                {
                    delayList[i].Update(deltaTime);
                }

                
                // A unit that has finished has its model removed using its mUseDeadEffect flag, is
                // destroyed and is dropped from the list.
                if (delayList[i].IsDelete == true)
                {
                    int id = delayList[i].GetDynamicModel().mID;
                    FxDyanmcModelManager.Instance().RemoveDynamicModel(id, delayList[i].mUseDeadEffect);
                    delayList[i].Destory();
                    delayList.RemoveAt(i);
                }
            }

            // 如果删除队列中有很多个对象，则强制删除，避免残留的特效导致fxcamera引用对象失效
            if (delayList.Count > 6)
            {
                // New entries are appended, so index 0 is the oldest. Example: 9 entries flag
                // indices 0 to 2, which are then removed on the next Update's pass.
                int count = delayList.Count - 6;
                for (int i = 0; i < count; ++i)
                {
                    delayList[i].IsDelete = true;
                }
            }

            DelayCreateUpdate();
        }

        public void LateUpdate(float fDeltaTime)
        {
            // Live units get a LateUpdate with the raw delta, including in outdoor regions, where
            // Update skips them.
            float deltaTime = fDeltaTime;
            foreach (var pair in unitList)
            {
                pair.Value.LateUpdate(deltaTime);
            }
        }

        /// <summary>
        /// Can replace tarUnit, the nearest unit found, with a pick based on the player's job.
        /// interest is the current target, kept only if targetable, alive and active. Fang and Gong
        /// prefer interest if it is a Fang, then the nearest Fang, then interest if the normal
        /// skill can reach it. Sang does the same with FU. FU takes interest only when it is in
        /// reach. Otherwise, including for any other job, tarUnit is left unchanged.
        /// </summary>
        private void FindNear(Unit player, ref Unit tarUnit, Unit nearFang, Unit nearFu, Unit nearGong, Unit nearSang)
        {
            Unit interest = null;
            if (player.Target != null && player.Target.mCanBeTarget && !player.Target.IsDie && player.Target.GetActive())
            {
                interest = player.Target;
            }

            switch (player.GetJobType())
            {
                default:
                    return;
                case PublicEnum.HeroJob.HJ_Fang:
                    {
                        if (interest != null && interest.GetJobType() == PublicEnum.HeroJob.HJ_Fang)
                        {
                            tarUnit = interest;
                        }
                        else if (nearFang != null)
                        {
                            tarUnit = nearFang;
                        }
                        else if (interest != null)
                        {
                            ISkillCD skillCD = player.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL);
                            if (player.MeetDistanceToHitUnit(interest, skillCD.Skill))
                            {
                                tarUnit = interest;
                            }
                        }

						return;
                    }
                case PublicEnum.HeroJob.HJ_FU:
                    {
                        // When FU has an interest that is out of reach, tarUnit stays as given,
                        // the same result as having no interest.
                        if (interest != null)
                        {
                            ISkillCD skillCD = player.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL);
                            if (player.MeetDistanceToHitUnit(interest, skillCD.Skill))
                            {
                                tarUnit = interest;
                            }

							return;
                        }
                    }
                    break;
                case PublicEnum.HeroJob.HJ_Gong:
                    {
                        if (interest != null && interest.GetJobType() == PublicEnum.HeroJob.HJ_Fang)
                        {
                            tarUnit = interest;
                        }
                        else if (nearFang != null)
                        {
                            tarUnit = nearFang;
                        }
                        else if (interest != null)
                        {
                            ISkillCD skillCD = player.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL);
                            if (player.MeetDistanceToHitUnit(interest, skillCD.Skill))
                            {
                                tarUnit = interest;
                            }
                        }

						return;
                    }
                case PublicEnum.HeroJob.HJ_Sang:
                    {
                        if (interest != null && interest.GetJobType() == PublicEnum.HeroJob.HJ_FU)
                        {
                            tarUnit = interest;
                        }
                        else if (nearFu != null)
                        {
                            tarUnit = nearFu;
                        }
                        else if (interest != null)
                        {
                            ISkillCD skillCD = player.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL);
                            if (player.MeetDistanceToHitUnit(interest, skillCD.Skill))
                            {
                                tarUnit = interest;
                            }
                        }
                    }
                    break;
            }

        }

        /// <summary>
        /// Finds the nearest enemy in front of the player, then lets FindNear apply job rules. A
        /// candidate must be non-neutral, on another team, alive, active and targetable, with an
        /// angle to forward below findAngle (Vector3.Angle gives 0 to 180 degrees, so 90 is the
        /// front half) and a squared distance below the shrinking bound.
        /// </summary>
        public Unit NearestCanAttackObjectInAngle(Unit player,
            float findAngle = 90, float findSqrDistance = 100, bool userAction = false)
        {
            Transform locale_transform = player.GetDynamicModel().GetTransform();
            var localeTransformForward = locale_transform.forward;

            float angle = 0;
            float sqrDistance = 0;
            Unit nearUnit = null, nearFang = null, nearFu = null, nearGong = null, nearSang = null;
            // These start values are above the default bound of 100, so with the defaults any unit
            // that reaches the switch can fill its bucket.
            float nearFangSqrDistance = 1000, nearFuSqrDistance = 1000, nearGongSqrDistance = 1000, nearSangSqrDistance = 1000;
            Vector3 direction;
            foreach (var pair in unitList)
            {
                // 判断是不是一个队的人
                if (pair.Value.mTeam != UNIT_TEAM.NEUTRAL_TEAM && 
                    pair.Value.mTeam != player.mTeam &&
                    pair.Value.IsDie == false &&
                    pair.Value.GetActive() &&
                    pair.Value.mCanBeTarget == true)
                {
                    direction = pair.Value.GetDynamicModel().GetTransform().position - locale_transform.position;
                    angle = Vector3.Angle(localeTransformForward, direction);
                    sqrDistance = direction.sqrMagnitude;

                    // The bound shrinks to each new best, so later units must be strictly closer.
                    // Example: sqr 64 is taken and the bound becomes 64, sqr 81 is then rejected,
                    // and sqr 36 is taken. Only units that are nearest at their turn, inside the
                    // job radius and not userAction, reach the job buckets.
                    if (sqrDistance < findSqrDistance && angle < findAngle)
                    {
                        findSqrDistance = sqrDistance;
                        nearUnit = pair.Value;
                        if (findSqrDistance <= mJobFindSqrDistance && !userAction)
                        {
                            switch (pair.Value.GetJobType())
                            {
                                case PublicEnum.HeroJob.HJ_Fang:
                                    if (sqrDistance <= nearFangSqrDistance)
                                    {
                                        nearFang = pair.Value;
                                        nearFangSqrDistance = sqrDistance;
                                    }
                                    break;
                                case PublicEnum.HeroJob.HJ_FU:
                                    if (sqrDistance <= nearFuSqrDistance)
                                    {
                                        // findSqrDistance was just set to sqrDistance, so this
                                        // equality holds whenever the line is reached. Any later
                                        // FU therefore goes through ScreenShangJingNearTarget once
                                        // a FU is already held.
                                        if (sqrDistance == findSqrDistance && nearFu != null)
                                        {
                                            ScreenShangJingNearTarget(pair.Value, ref nearFu);
                                        }
                                        else
                                        {
                                            nearFu = pair.Value;
                                        }
                                        nearFuSqrDistance = sqrDistance;
                                    }
                                    break;
                                case PublicEnum.HeroJob.HJ_Gong:
                                    if (sqrDistance <= nearGongSqrDistance)
                                    {
                                        nearGong = pair.Value;
                                        nearGongSqrDistance = sqrDistance;
                                    }
                                    break;
                                case PublicEnum.HeroJob.HJ_Sang:
                                    if (sqrDistance <= nearSangSqrDistance)
                                    {
                                        nearSang = pair.Value;
                                        nearSangSqrDistance = sqrDistance;
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }

            var curPlay = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
            // In outdoor, DUOQI and XIAGU battles, if the first WuJiang in myWuJiang has attack
            // range HAR_JinChen, the job rules are skipped and the plain nearest unit is returned.
            if (curPlay.BattleController.GetType() == BattleType.BTTYPE_OUTDOOR || curPlay.BattleController.GetType() == BattleType.BTTYPE_DUOQI || curPlay.BattleController.GetType() == BattleType.BTTYPE_XIAGU)
            {
                if(Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfgMine(curPlay.BattleController.myWuJiang[0].ResId).mAttackRange == PublicEnum.HeroAttackRange.HAR_JinChen)
                {
                    return nearUnit;
                }
            }

            FindNear(player, ref nearUnit, nearFang, nearFu, nearGong, nearSang);

            return nearUnit;
        }

        /// <summary>
        /// Same search from an explicit origin and direction, with the team given by the caller.
        /// There is no userAction or battle-type shortcut, and bucket updates use strict &lt; where
        /// the other overload uses &lt;=.
        /// </summary>
        public Unit NearestCanAttackObjectInAngle(UNIT_TEAM type, Unit player, Vector3 pos, Vector3 dir,
            float findAngle = 90, float findSqrDistance = 100)
        {
            float angle = 0;
            float sqrDistance = 0;
            Unit nearUnit = null, nearFang = null, nearFu = null, nearGong = null, nearSang = null;
            float nearFangSqrDistance = 1000, nearFuSqrDistance = 1000, nearGongSqrDistance = 1000, nearSangSqrDistance = 1000;
            Vector3 direction;
            foreach (var pair in unitList)
            {
                // 判断是不是一个队的人
                if (pair.Value.mTeam != UNIT_TEAM.NEUTRAL_TEAM &&
                    pair.Value.mTeam != type &&
                    pair.Value.IsDie == false &&
                    pair.Value.GetActive() &&
                    pair.Value.mCanBeTarget == true)
                {
                    direction = pair.Value.GetDynamicModel().GetTransform().position - pos;
                    angle = Vector3.Angle(dir, direction);
                    sqrDistance = direction.sqrMagnitude;

                    if (sqrDistance < findSqrDistance && angle < findAngle)
                    {
                        findSqrDistance = sqrDistance;
                        nearUnit = pair.Value;
                        if (findSqrDistance <= mJobFindSqrDistance)
                        {
                            switch (pair.Value.GetJobType())
                            {
                                case PublicEnum.HeroJob.HJ_Fang:
                                    if (sqrDistance < nearFangSqrDistance)
                                    {
                                        nearFang = pair.Value;
                                        nearFangSqrDistance = sqrDistance;
                                    }
                                    break;
                                case PublicEnum.HeroJob.HJ_FU:
                                    if (sqrDistance < nearFuSqrDistance)
                                    {
                                        if (sqrDistance == findSqrDistance && nearFu != null)
                                        {
                                            ScreenShangJingNearTarget(pair.Value, ref nearFu);
                                        }
                                        else
                                        {
                                            nearFu = pair.Value;
                                        }
                                        nearFuSqrDistance = sqrDistance;
                                    }
                                    break;
                                case PublicEnum.HeroJob.HJ_Gong:
                                    if (sqrDistance < nearGongSqrDistance)
                                    {
                                        nearGong = pair.Value;
                                        nearGongSqrDistance = sqrDistance;
                                    }
                                    break;
                                case PublicEnum.HeroJob.HJ_Sang:
                                    if (sqrDistance < nearSangSqrDistance)
                                    {
                                        nearSang = pair.Value;
                                        nearSangSqrDistance = sqrDistance;
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }

            FindNear(player, ref nearUnit, nearFang, nearFu, nearGong, nearSang);

            return nearUnit;
        }

        /// <summary>
        /// Has no angle limit, and uses &lt;= so that a later unit at an equal distance replaces an
        /// earlier one. The default bound of 10000 allows a distance of 100. The nearest monster
        /// whose ResId is in player.mFirstAttack overrides every other choice, including the job
        /// rules.
        /// </summary>
        public Unit NearestCanAttackObject(Unit player, float findSqrDistance = 10000)
        {
            Transform locale_transform = player.GetDynamicModel().GetTransform();
            Transform target_transform = null;
            float sqrDistance = 0;
            Unit nearUnit = null, nearFang = null, nearFu = null, nearGong = null, nearSang = null;
            // Start values of 100000 are above the default bound, so no candidate is lost to them
            // with the defaults.
            float nearFangSqrDistance = 100000, nearFuSqrDistance = 100000, nearGongSqrDistance = 100000, nearSangSqrDistance = 100000, nearMstSqrDistance = 100000;
            Unit nearMonster = null;
            foreach (var pair in unitList)
            {
                // 判断是不是一个队的人
                if (pair.Value.mTeam != UNIT_TEAM.NEUTRAL_TEAM &&
                    pair.Value.mTeam != player.mTeam &&
                    pair.Value.IsDie == false &&
                    pair.Value.GetActive() &&
                    pair.Value.mCanBeTarget == true)
                {
                    target_transform = pair.Value.GetDynamicModel().GetTransform();
                    sqrDistance = (locale_transform.position - target_transform.position).sqrMagnitude;
                    if (sqrDistance <= findSqrDistance)
                    {
                        findSqrDistance = sqrDistance;
                        nearUnit = pair.Value;
                    }
                    if (pair.Value.GetType() == UnitType.UT_Monster && player.mFirstAttack.Contains(pair.Value.ResId))
                    {
                        if (sqrDistance <= nearMstSqrDistance)
                        {
                            nearMonster = pair.Value;
                            nearMstSqrDistance = sqrDistance;
                        }
                    }

                    // This compares this unit's own distance, so only units inside the job
                    // radius can fill job buckets.
                    if (sqrDistance <= mJobFindSqrDistance)
                    {
                        switch (pair.Value.GetJobType())
                        {
                            case PublicEnum.HeroJob.HJ_Fang:
                                if (sqrDistance <= nearFangSqrDistance)
                                {
                                    nearFang = pair.Value;
                                    nearFangSqrDistance = sqrDistance;
                                }
                                break;
                            case PublicEnum.HeroJob.HJ_FU:
                                if (sqrDistance <= nearFuSqrDistance)
                                {
                                    // findSqrDistance changes only when a unit becomes the overall
                                    // nearest, so this equality holds exactly when this FU just
                                    // became the overall nearest.
                                    if (sqrDistance == findSqrDistance && nearFu != null)
                                    {
                                        ScreenShangJingNearTarget(pair.Value, ref nearFu);
                                    }
                                    else
                                    {
                                        nearFu = pair.Value;
                                    }

                                    nearFuSqrDistance = sqrDistance;
                                }
                                break;
                            case PublicEnum.HeroJob.HJ_Gong:
                                if (sqrDistance <= nearGongSqrDistance)
                                {
                                    nearGong = pair.Value;
                                    nearGongSqrDistance = sqrDistance;
                                }
                                break;
                            case PublicEnum.HeroJob.HJ_Sang:
                                if (sqrDistance <= nearSangSqrDistance)
                                {
                                    nearSang = pair.Value;
                                    nearSangSqrDistance = sqrDistance;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            if (nearMonster != null)
            {
                return nearMonster;
            }

            FindNear(player, ref nearUnit, nearFang, nearFu, nearGong, nearSang);
            return nearUnit;
        }
        
        /// <summary>
        /// Returns the enemy nearest the player within findSqrDistance whose position also lies
        /// within maxdistance of point. Monsters whose config OriName matches either of the two
        /// listed names are never chosen.
        /// </summary>
        public Unit  NearestCanAttackObjectInOtherpoint(Unit player, float findSqrDistance,Vector3 point,float maxdistance)
        {
            Transform locale_transform = player.GetDynamicModel().GetTransform();
            Transform target_transform = null;
            float sqrDistance = 0;
            Unit nearUnit = null;


            foreach (var pair in unitList)
            {
                if (pair.Value.mTeam != UNIT_TEAM.NEUTRAL_TEAM &&
                    pair.Value.mTeam != player.mTeam &&
                    pair.Value.IsDie == false &&
                    pair.Value.GetActive() &&
                    pair.Value.mCanBeTarget == true)
                {
                    if (pair.Value.GetType() == UnitType.UT_Monster)
                    {
                        MonsterPropertyCfg propCfg = (pair.Value as Monster).Attribute.mMonsterProperty;
                        if (propCfg.OriName == "67_C04_01" || propCfg.OriName == "67_C07_03")
                        {
                            continue;
                        }
                    }
                    bool IsLook = true;
                    // A target is hidden when an enemy monster with the second listed OriName lies
                    // strictly between the player and the target on the x axis alone. Example:
                    // player x 0, target x 10, such a monster at x 4 hides it. The blocker's alive
                    // and active state is not checked.
                    float dir_x = pair.Value.GetDynamicModel().GetTransform().position.x - player.GetDynamicModel().GetTransform().position.x;
                    foreach (var srcpair in unitList)
                    {
                        if (srcpair.Value.GetType() == UnitType.UT_Monster )
                        {
                            MonsterPropertyCfg propCfg = (srcpair.Value as Monster).Attribute.mMonsterProperty;
                            if (srcpair.Value.mTeam != player.mTeam && propCfg.OriName == "67_C07_03")
                            {
                                if (dir_x > 0 && srcpair.Value.GetDynamicModel().GetTransform().position.x > player.GetDynamicModel().GetTransform().position.x && srcpair.Value.GetDynamicModel().GetTransform().position.x < pair.Value.GetDynamicModel().GetTransform().position.x)
                                {
                                    IsLook = false;
                                }
                                if (dir_x < 0 && srcpair.Value.GetDynamicModel().GetTransform().position.x < player.GetDynamicModel().GetTransform().position.x && srcpair.Value.GetDynamicModel().GetTransform().position.x > pair.Value.GetDynamicModel().GetTransform().position.x)
                                {
                                    IsLook = false;
                                }
                            }
                        }
                    }


                    if (IsLook)
                    {
                        target_transform = pair.Value.GetDynamicModel().GetTransform();
                        sqrDistance = (locale_transform.position - target_transform.position).sqrMagnitude;
                        // Both limits are inclusive. maxdistance is squared here, while
                        // findSqrDistance is already squared and shrinks to each accepted unit.
                        if (sqrDistance <= findSqrDistance)
                        {
                            if ((target_transform.position - point).sqrMagnitude <= maxdistance * maxdistance)
                            {
                                findSqrDistance = sqrDistance;
                                nearUnit = pair.Value;
                            }
                        }
                    }
                }
            }


            return nearUnit;
        }


        /// <summary>
        /// Same search as NearestCanAttackObjectInOtherpoint without the OriName filters or the
        /// x-axis blocking.
        /// </summary>
        public Unit NearestCanAttackObjectWithPlayer(Unit player, float findSqrDistance, Vector3 point, float maxdistance)
        {
            Transform locale_transform = player.GetDynamicModel().GetTransform();
            Transform target_transform = null;
            float sqrDistance = 0;
            Unit nearUnit = null;


            foreach (var pair in unitList)
            {
                // 判断是不是一个队的人
                if (pair.Value.mTeam != UNIT_TEAM.NEUTRAL_TEAM &&
                    pair.Value.mTeam != player.mTeam &&
                    pair.Value.IsDie == false &&
                    pair.Value.GetActive() &&
                    pair.Value.mCanBeTarget == true)
                {

                    target_transform = pair.Value.GetDynamicModel().GetTransform();
                    sqrDistance = (locale_transform.position - target_transform.position).sqrMagnitude;
                    if (sqrDistance <= findSqrDistance)
                    {
                        if ((target_transform.position - point).sqrMagnitude <= maxdistance * maxdistance)
                        {
                            findSqrDistance = sqrDistance;
                            nearUnit = pair.Value;
                        }
                    }
                }
            }


            return nearUnit;
        }

        /// <summary>
        /// Like NearestCanAttackObject without job buckets or FindNear. A nearest mFirstAttack
        /// monster still overrides the plain nearest unit.
        /// </summary>
        public Unit NearestCanAttackObjectIgnoreJob(WuJiang player, float findSqrDistance = 10000)
        {
            Transform locale_transform = player.GetDynamicModel().GetTransform();
            Transform target_transform = null;
            float sqrDistance = 0;
            Unit nearUnit = null;
			
            float nearMstSqrDistance = 100000;
            Unit nearMonster = null;
            foreach (var pair in unitList)
            {
                // 判断是不是一个队的人
                if (pair.Value.mTeam != UNIT_TEAM.NEUTRAL_TEAM &&
                    pair.Value.mTeam != player.mTeam &&
                    pair.Value.IsDie == false &&
                    pair.Value.GetActive() &&
                    pair.Value.mCanBeTarget == true)
                {
                    target_transform = pair.Value.GetDynamicModel().GetTransform();
                    sqrDistance = (locale_transform.position - target_transform.position).sqrMagnitude;
                    if (sqrDistance <= findSqrDistance)
                    {
                        findSqrDistance = sqrDistance;
                        nearUnit = pair.Value;
                    }
                    if (pair.Value.GetType() == UnitType.UT_Monster && player.mFirstAttack.Contains(pair.Value.ResId))
                    {
                        if (sqrDistance <= nearMstSqrDistance)
                        {
                            nearMonster = pair.Value;
                            nearMstSqrDistance = sqrDistance;
                        }
                    }
                }
            }

            if (nearMonster != null)
            {
                return nearMonster;
            }

            return nearUnit;
        }

        /// <summary>
        /// Breaks a tie between two FU candidates using world z, and only under the
        /// ECCT_MULTISMOOTHTRACK camera. With OffSetYaw exactly 180 the one with larger z wins;
        /// otherwise smaller z wins. Example: yaw 0, held z 5 against new z 3 picks the new one.
        /// Under any other camera the held unit is kept.
        /// </summary>
        private void ScreenShangJingNearTarget(Unit target, ref Unit nearTarget)
        {
            if (Singleton<CameraManager>.GetSingleton().CurController.GetCtrlType() == ECameraControlType.ECCT_MULTISMOOTHTRACK)
            {
                if ((Singleton<CameraManager>.GetSingleton().CurController as CameraMultiSmoothTrackCtrl).OffSetYaw == 180)
                {
                    if (nearTarget.GetPosition().z < target.GetPosition().z)
                    {
                        nearTarget = target;
                    }
                }
                else
                {
                    if (nearTarget.GetPosition().z > target.GetPosition().z)
                    {
                        nearTarget = target;
                    }
                }
            }
        }

        private void DelayCreateUpdate()
        {
            // count is the smaller of the cap and the queue length, so 0 or 1 here.
            int count = delayCreateCount < delayCreateUnits.Count ? delayCreateCount : delayCreateUnits.Count;
            for (int i = 0; i < count; i++)
            {
                // Queued units are created with parent GUID 0, local false and level 1. The name
                // and server guid are set after CreateUnit, which means after Init has already
                // run.
                Unit unit = CreateUnit(delayCreateUnits[i].id, delayCreateUnits[i].type, delayCreateUnits[i].resid,
                    new Vector3(delayCreateUnits[i].x, delayCreateUnits[i].y, delayCreateUnits[i].z),
                    Quaternion.Euler(0, delayCreateUnits[i].yaw, 0), 0, delayCreateUnits[i].kengwei, false, 1,
                    delayCreateUnits[i].playCome,sycServerID: delayCreateUnits[i].sycServerID,mapUnitType:delayCreateUnits[i].mMapUnitType, robot : delayCreateUnits[i].mRobot);
                unit.Attribute.mName = delayCreateUnits[i].Name;
                unit.mGuidFromServer = delayCreateUnits[i].fighterGuid;
                if (GameManager.GetSingleton().IsServerRealPVP)
                {
                    // Unlike AddUnitByGuid, Dictionary.Add throws if this guid is already mapped.
                    Singleton<UnitManager>.GetSingleton().unitListByFighterGuid.Add(unit.mGuidFromServer, unit);
                }
            }
            // Processed requests are removed from the front only after all creations, which keeps
            // FIFO order.
            for (int i = 0; i < count; i++)
            {
                delayCreateUnits.RemoveAt(0);
            }
        }

        /// <summary>
        /// The PlayState is looked up once and then reused. Returns null if there is no play state
        /// or no battle controller.
        /// </summary>
        public Unit GetMainCommander()
        {
            if (mPlayState == null)
            {
                mPlayState = Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
            }

            if (mPlayState != null && mPlayState.BattleController != null)
            {
                return mPlayState.BattleController.GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander);
            }

            return null;
        }

        public void SetHiddenRemotePlayer(bool enable)
        {
            // Only a change of value does anything. Live remote players switch their child
            // objects, and later ones are handled in CreateUnit. Units still pending are not
            // touched.
            if (mHiddenRemotePlayer != enable)
            {
                mHiddenRemotePlayer = enable;

                foreach (var pair in unitList)
                {
                    if (pair.Value.GetType() == UnitType.UT_RemotePlayer)
                    {
                        pair.Value.GetDynamicModel().mPreGameObj.SetChildActive(!mHiddenRemotePlayer);
                    }
                }
            }
        }

        /// <summary>
        /// Passive skills are initialised only for live units.
        /// </summary>
        public void InitSkillBeiDong()
        {
            foreach (var pair in unitList)
            {
                pair.Value.InitSkillBeiDong();
            }
        }

        public void AddNavMeshObstacleUnit(Unit unit)
        {
            navMeshObstacleUnitList.Add(unit);
        }

        public void RemoveNavMeshObstacleUnit(Unit unit)
        {
            navMeshObstacleUnitList.Remove(unit);
        }

        public void ClearNavMeshObstacleUnit()
        {
            navMeshObstacleUnitList.Clear();
        }

        /// <summary>
        /// Entries with radius 0 are skipped. Returns true at the first unit strictly inside its
        /// own squared radius.
        /// </summary>
        public bool CloseToNavMeshObstacleUnit(Vector3 pos)
        {
            foreach (var unit in navMeshObstacleUnitList)
            {
                if (unit.mNavMeshObstacleRadiusSqr != 0)
                {
                    float distSqr = (unit.GetPosition() - pos).sqrMagnitude;
                    if (distSqr < unit.mNavMeshObstacleRadiusSqr)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Disables AI on every live unit that has one. This class has no call that turns it back
        /// on.
        /// </summary>
        public void StopAllAI(){
            foreach(var unit in unitList){
                if (unit.Value.GetAI() != null) {
                    unit.Value.GetAI().Enable = false;
                }
            }
        }

        /// <summary>
        /// Unchanged values return at once. The stored value reaches units created later through
        /// CreateUnit.
        /// </summary>
        public void EnableAllFakeShadow(bool enable)
        {
            if (mEnableAllFakeShadow == enable)
            {
                return;
            }

            mEnableAllFakeShadow = enable;

            foreach (var pair in unitList)
            {
                pair.Value.EnableFakeShadow(enable);
            }
        }

        public bool OnEvent(Event evt)
        {
            if (evt.GetName() == EEventName.EN_FAKE_SHADOW)
            {
                // The event's enable value is inverted: true turns fake shadows off. The handler
                // always returns false.
                bool enable = (bool)evt.GetParam("enable");
                EnableAllFakeShadow(!enable);
            }

            return false;
        }
    }
}
