/*
 * Loads one region's level logic from an XML file and runs it during play. LoadCfg turns the file
 * into areas, each holding per-difficulty monster, chest and object waves, together with triggers,
 * dynamic walls, collect areas, rooms, traps, portals, finish conditions and script hooks. The
 * expected call order is init, which registers events, loads the file, counts monsters and runs
 * the pre-script. Then come enter, which initialises areas, rooms, traps and portals, update once
 * per frame, and finally exit and unInit. onEvent routes trigger enter and exit events to every
 * child whose trigger ID matches. mSycServer limits loading to area data and suppresses
 * client-side work.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Text;
using PublicEnum;
using ResourceControl;
using UnityEngine;
using System.Collections;
using System.Linq;

namespace PridaTec
{
    public class Region
    {
        /// <summary>
        /// Seconds accumulated with unscaled delta time since the last heartbeat in update. It is
        /// reset to 0 after each send and when the main-AI event arrives, so the next heartbeat
        /// comes at least a second later.
        /// </summary>
        private float mRealTimeTimeDelat;
        /// <summary>
        /// Set only from the is_main_ai parameter of EN_REALTIMEClientIsMainAI in onEvent.
        /// </summary>
        public bool is_main_ai;
        /// <summary>
        /// Spawn position from the BornBos element. LoadCfg leaves it at zero when mSycServer is
        /// set, because that branch is skipped.
        /// </summary>
        public Vector3 mBornBos = Vector3.zero;
        /// <summary>
        /// Parallel to mOtherBornYaw: LoadCfg adds one entry to each list per OtherBornBos child,
        /// so index i of both lists describes the same spawn point. A missing attribute gives zero.
        /// </summary>
        public List<Vector3> mOtherBornBos = new List<Vector3>();
        public List<float> mOtherBornYaw = new List<float>();
        /// <summary>
        /// Positions from BlinkPos children, in file order; cleared by unInit.
        /// </summary>
        public List<Vector3> mBlinkPos = new List<Vector3>();
        /// <summary>
        /// When true, LoadCfg reads only AreaList, without its script hooks. Area and MonsterWave
        /// also skip trigger setup and client events. It must be set before init, because init
        /// calls LoadCfg.
        /// </summary>
        public bool mSycServer;
        /// <summary>
        /// Guards init and unInit so that each runs once per pairing; calling init a second time
        /// without unInit does nothing.
        /// </summary>
        private bool mInit;
        /// <summary>
        /// Guards enter and exit in the same way; exit clears it so a later enter runs again.
        /// </summary>
        private bool mEnter;
        private UInt32 mID;
        /// <summary>
        /// Difficulty passed to init. LoadCfg filters Difficulty and TrapList elements with it and
        /// formats monster names from it. enter passes it to Area.init as the key into each area's
        /// difficulty table.
        /// </summary>
        private UInt32 mDifficultyLevel;
        /// <summary>
        /// Areas keyed by their Id attribute; a duplicate Id makes Dictionary.Add throw during
        /// LoadCfg. Methods that look for the first unfinished area use dictionary enumeration
        /// order.
        /// </summary>
        public Dictionary<int, Area> mAreas = new Dictionary<int, Area>();
        /// <summary>
        /// Triggers keyed by Id. Areas, rooms, traps and portals store only trigger IDs and are
        /// matched against incoming trigger events by those IDs.
        /// </summary>
        public Dictionary<int, RegionTrigger> mRegionTriggers = new Dictionary<int, RegionTrigger>();
        public Dictionary<int, DynamicWall> mDynamicWalls = new Dictionary<int, DynamicWall>();
        public Dictionary<int, CollectArea> mCollectAreas = new Dictionary<int, CollectArea>();
        public Dictionary<int, Room> mRoomList = new Dictionary<int, Room>();
        /// <summary>
        /// Static, so it is shared by every Region. It holds the names of controllers loaded by
        /// TriggerEnviroment, kept until ClearTriggerEnviroment unloads them.
        /// </summary>
        private static List<string> mControllerName = new List<string>();
        public Dictionary<int, Trap> mTrapList = new Dictionary<int, Trap>();
        public Dictionary<int, RegionPortal> mRegionPortalList = new Dictionary<int, RegionPortal>();
        /// <summary>
        /// Finish conditions, with winning entries at the front; see the FinishTypeList branch of
        /// LoadCfg.
        /// </summary>
        public List<FinishTypeInfo> mFinishTypeInfos = new List<FinishTypeInfo>();
        /// <summary>
        /// Every chest read from any BaoXiangExWave of any loaded difficulty, in addition to each
        /// wave's own list.
        /// </summary>
        public List<BaoXiang> mBaoXiangInfos = new List<BaoXiang>();
        public List<PreLoadWuJiang> mPreLoadWuJiangs = new List<PreLoadWuJiang>();
        public List<FlagPosition> mFlagPosition = new List<FlagPosition>(); //战旗坐标

        /// <summary>
        /// Path of a function that init calls once after loading, with mPreScriptParam split on '|'
        /// as its arguments. An empty path means no call is made.
        /// </summary>
        public string mPreScript = "";
        public string mPreScriptParam = "";
        /// <summary>
        /// These fields keep -1 or zero when the matching element is absent from the file.
        /// </summary>
        public int mPlayMethodID = -1;
        public int mKillMonsterCountProgressTotalCount = -1;
        public int mMonsterDisProgressMonsterGlobalID = -1;
        public Vector3 mMonsterDisProgressStarPos = Vector3.zero;
        public Vector3 mMonsterDisProgressEndPos = Vector3.zero;
        public int mWanFaPromptID = -1;
        /// <summary>
        /// Flat list of every RegionMonster created for this region. LoadCfg fills it, and
        /// MonsterWave extends it when infinite batches or summoned monsters are added;
        /// GetRegionMonsterByGKGlobalID searches it.
        /// </summary>
        public List<RegionMonster> mAllRegionMonster = new List<RegionMonster>();
        public Dictionary<int, int> mGlobalIDDeadCount = new Dictionary<int, int>();

        /// <summary>
        /// Set by EN_REGION_PAUSEUPDATE and cleared only by init. While it is set, update still
        /// sends heartbeats but stops weather, areas, traps and portals.
        /// </summary>
        private bool mPauseUpdate;
        public int Level { get { return (int)mDifficultyLevel; } }

        /// <summary>
        /// Name of the active weather, empty when none; EnableWeather restarts the effect only when
        /// this changes.
        /// </summary>
        private string mCurWeather = "";
        /// <summary>
        /// Seconds left before update turns the weather off; zero or less means no countdown is
        /// running.
        /// </summary>
        private float mWeatherTime = 0.0f;
        /// <summary>
        /// Created in init and set to null in unInit, so HandleEvent returns null outside that
        /// window.
        /// </summary>
        private EventReceiver mHandleEvent;

        /// <summary>
        /// Separator for script arguments in mPreScriptParam and GetScriptParam.
        /// </summary>
        private static char[] ScriptParamSeparators = new char[] { '|' };
        /// <summary>
        /// Region-level hooks read from EnterScriptList and ExitScriptList, kept sorted by their Id
        /// attribute.
        /// </summary>
        public List<CoroutineData> mEnterLuaFunName = new List<CoroutineData>();
        public List<CoroutineData> mExistLuaFunName = new List<CoroutineData>();

        #region 新增战斗统计
        /// <summary>
        /// Statistics rebuilt by refreshMonsterInfo during init: one ID per monster entry, plus
        /// separate boss and non-boss counts.
        /// </summary>
        private List<UInt32> monsterIds = new List<UInt32>();
        private int monsterCount = 0;
        private int bossCount = 0;
        public UInt32 ID { get { return mID; } }
        public List<Vector3> OtherBornPos { get { return mOtherBornBos; } }
        public List<float> OtherBornYaw { get { return mOtherBornYaw; } }
        public float mBornYaw;
        public List<UInt32> MonsterIds
        {
            get { return monsterIds; }
            set { monsterIds = value; }
        }
        public int MonsterCount
        {
            get { return monsterCount; }
            set { monsterCount = value; }
        }
        public int BossCount
        {
            get { return bossCount; }
            set { bossCount = value; }
        }
        /// <summary>
        /// Distinct formatted monster names seen by LoadCfg, kept only for monsters whose property
        /// config was found. GetValidCount counts each of these names per wave.
        /// </summary>
        private List<string> mAllMonsterType = new List<string>(); // 副本关卡中所有的怪
        #endregion
        #region 血战试练场用到的数据
        /// <summary>
        /// Static and shared across regions. Together with mSycServer it decides which side runs
        /// monster scripts, handles stop-wave events and sends heartbeats.
        /// </summary>
        public static bool IsRealTimeTeam = false;
        /// <summary>
        /// Overwritten by init from the region property config, then forced true for the region
        /// types listed there.
        /// </summary>
        public static bool UseYaoGan = false;               // 是否使用摇杆
        public static bool UseJJCCamera = false;            // 使用竞技场摆拍相机
        /// <summary>
        /// Set by EN_Battle_Finsh. Once true, update stops heartbeats and RegionDifficulty no
        /// longer advances to the next wave.
        /// </summary>
        public bool mBattleFinish = false;
        public bool mBattleWin = false;
        #endregion
        public EventReceiver HandleEvent
        {
            get { return mHandleEvent; }
        }
        /// <summary>
        /// Only the ID is stored here; nothing is loaded until init.
        /// </summary>
        public Region(UInt32 id)
        {
            mID = id;
        }

        /// <summary>
        /// Order matters here. The difficulty is stored before LoadCfg because loading filters by
        /// it, and refreshMonsterInfo needs the loaded areas. Walls are initialised once they
        /// exist, and the pre-script runs last with mHandleEvent passed to the call.
        /// </summary>
        public void init(UInt32 difficultyLevelID)
        {
            if (!mInit)
            {
                mPauseUpdate = false;

                // These static counters belong to RegionMonster and are shared, so starting a
                // region resets them for every user.
                RegionMonster.CurRegionMonsterCount = 0;
                RegionMonster.CurRegionMonsterDied = 0;

                mDifficultyLevel = difficultyLevelID;

                mHandleEvent = new EventReceiver(onEvent);
                mHandleEvent.RegisterEvent(EEventName.EN_REGIONTRIGGER_ENTER);
                mHandleEvent.RegisterEvent(EEventName.EN_REGIONTRIGGER_EXIT);
                mHandleEvent.RegisterEvent(EEventName.EN_REGION_PAUSEUPDATE);
                mHandleEvent.RegisterEvent(EEventName.EN_REALTIMEClientIsMainAI);
                mHandleEvent.RegisterEvent(EEventName.EN_Battle_Finsh);
                mHandleEvent.RegisterEvent(EEventName.EN_REGION_KILLMONSTER_STOP_WAVE);
                mHandleEvent.RegisterEvent(EEventName.EN_REGIONTRIGGER_STATE);
                mHandleEvent.RegisterEvent(EEventName.EN_REGIONTRIGGER_EFFECT_STATE);

                // Runtime load: the file name comes from mID, and monster names are formatted with
                // the stored difficulty.
                LoadCfg(true);
                refreshMonsterInfo();

                foreach (var item in mDynamicWalls)
                {
                    item.Value.init();
                }

                // Both flags read the property config of mID, while the type checks below use
                // PlayState.regionResId instead.
                UseJJCCamera = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mID).mUseJJCCamera;
                UseYaoGan = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mID).mUseYaoGan;
                // For any of these region types the joystick flag is forced on; other types keep
                // the config value.
                if ((Region.getRegionType(PlayState.regionResId) == ERegionType.ERT_MainCity)
                    || (getRegionType(PlayState.regionResId) == ERegionType.ERT_PAOKU)
                    || (getRegionType(PlayState.regionResId) == ERegionType.ETR_OUTDOOR)
                     || (Region.getRegionType(PlayState.regionResId) == ERegionType.ETR_DuoQi)
                     || (Region.getRegionType(PlayState.regionResId) == ERegionType.ETR_XIAGU)
                    || (getRegionType(PlayState.regionResId) == ERegionType.ERT_DAZHUANG)
                    || (getRegionType(PlayState.regionResId) == ERegionType.ERT_ZHAOCHA)
                    || (getRegionType(PlayState.regionResId) == ERegionType.ERT_FB)
                    || (getRegionType(PlayState.regionResId) == ERegionType.ETR_SHI_LIAN)
                    || getRegionType(PlayState.regionResId) == ERegionType.ERT_NEWUSER_FB)//判断场所是否需要MapPoint追踪摇杆
                {
                    UseYaoGan = true;
                }
                if (!string.IsNullOrEmpty(mPreScript))
                {
                    // outRet is passed by ref but is not read afterwards.
                    int outRet = 0;
                    // Empty parts are dropped, so "a||b" becomes the two arguments a and b.
                    string[] scriptArgs = mPreScriptParam.Split(ScriptParamSeparators, StringSplitOptions.RemoveEmptyEntries);
                    List<string> funParam = new List<string>();
                    for (int j = 0; j < scriptArgs.Length; j++)
                        funParam.Add(scriptArgs[j]);
                    Singleton<CoroutineScriptManager>.GetSingleton().CallDynamicFun(mPreScript, ref outRet, funParam, mHandleEvent);
                }
                mInit = true;
            }
        }

        /// <summary>
        /// Builds the path from mID at runtime or from fileName otherwise; for example, runtime
        /// with mID 1203 opens GameData/RegionLogic/1203_gk.xml. A missing file returns without
        /// loading anything. Each top-level child of the document element is matched by name to one
        /// branch, and unknown names are ignored. Repeated calls append to the same collections,
        /// and dictionary Add throws on repeated IDs.
        /// </summary>
        public void LoadCfg(bool runtime, string fileName = "")
        {
            string path = "GameData/RegionLogic/" + (runtime ? mID.ToString() : fileName) + "_gk.xml";
            if (!ResourceManager.Exist(path))
                return;
            Stream stream = ResourceManager.Open(path);
            StreamReader streamReader = new StreamReader(stream, Encoding.UTF8);
            XmlDocument document = new XmlDocument();
            XmlReaderSettings settings = new XmlReaderSettings();
            // Comment nodes are skipped so that the loops below, which cast every child with as
            // XmlElement and then read Name, do not meet them.
            settings.IgnoreComments = true;
            using (XmlReader xmlReader = XmlReader.Create(streamReader, settings))
            {
                document.Load(xmlReader);
                // Walks the children of the root element in document order.
                IEnumerator regionCfgItor = document.DocumentElement.GetEnumerator();
                while (regionCfgItor.MoveNext())
                {
                    XmlElement rootElement = regionCfgItor.Current as XmlElement;
                    // Spawn data is client-only; with mSycServer set, these branches are skipped.
                    if (!mSycServer && "BornBos" == rootElement.Name)
                    {
                        XmlElement childRootElement = rootElement;
                        GetGetAttribute(childRootElement, "Pos", ref mBornBos);
                        GetGetAttribute(childRootElement, "Yaw", ref mBornYaw);
                    }
                    else if (!mSycServer && "OtherBornBos" == rootElement.Name)
                    {
                        IEnumerator v = rootElement.GetEnumerator();
                        while (v.MoveNext())
                        {
                            XmlElement childRootElement = v.Current as XmlElement;
                            Vector3 pos = Vector3.zero;
                            float yaw = 0;
                            GetGetAttribute(childRootElement, "Pos", ref pos);
                            GetGetAttribute(childRootElement, "Yaw", ref yaw);
                            mOtherBornBos.Add(pos);
                            mOtherBornYaw.Add(yaw);
                        }
                    }
                    else if (!mSycServer && "BlinkPos" == rootElement.Name)
                    {
                        IEnumerator v = rootElement.GetEnumerator();
                        while (v.MoveNext())
                        {
                            XmlElement cur = v.Current as XmlElement;
                            Vector3 pos = Vector3.zero;
                            GetGetAttribute(cur, "Pos", ref pos);
                            mBlinkPos.Add(pos);
                        }
                    }
                    else if ("AreaList" == rootElement.Name)
                    {
                        IEnumerator v = rootElement.GetEnumerator();
                        while (v.MoveNext())
                        {
                            XmlElement childRootElement = v.Current as XmlElement;
                            Area area = new Area(this);
                            // The area ID becomes the top digits of each monster's sync ID in
                            // GenerateSycServerID, so values over 99 are logged; the area is still
                            // loaded.
                            GetGetAttribute(childRootElement, "Id", ref area.mId);
                            if (area.mId > 99)
                            {
                                Debug.LogError("AreaID 不能大于99");
                            }
                            // Matched in onEvent against the TriggerId of EN_REGIONTRIGGER_ENTER
                            // to enter this area.
                            GetGetAttribute(childRootElement, "TriggerId", ref area.mTriggerId);

                            GetGetAttribute(childRootElement, "ProgressType", ref area.mProgressType);
                            GetGetAttribute(childRootElement, "Special", ref area.mSpecial);
                            // This is a pre-scan. When the area has a Difficulty with level 2, the
                            // runtime load below keeps only the Difficulty that matches
                            // mDifficultyLevel; without one, every Difficulty is kept.
                            bool containDifficulty2 = false;
                            IEnumerator containDifficulty2Iter = childRootElement.GetEnumerator();
                            while (containDifficulty2Iter.MoveNext())
                            {
                                XmlElement difficultyElement = containDifficulty2Iter.Current as XmlElement;
                                if ("Difficulty" != difficultyElement.Name)
                                    continue;
                                // This pre-scan reads a missing "level" as 0. The later loop
                                // defaults a missing level to 1 instead.
                                int level = difficultyElement.HasAttribute("level") ? System.Convert.ToInt32(difficultyElement.GetAttribute("level")) : 0;
                                if (2 == level)
                                {
                                    containDifficulty2 = true;
                                    break;
                                }
                            }
                            // Second pass over the area's children. ScriptList children add area
                            // hooks, Difficulty children become RegionDifficulty objects, and
                            // anything else is ignored.
                            IEnumerator v2 = childRootElement.GetEnumerator();
                            while (v2.MoveNext())
                            {
                                if (!mSycServer)
                                {
                                    LoadScriptInfo(v2.Current as XmlElement, runtime, area.mEnterLuaFunName, area.mExistLuaFunName);
                                }
                                if ("Difficulty" != (v2.Current as XmlElement).Name)
                                    continue;
                                XmlElement difficultyElement = v2.Current as XmlElement;
                                // Default used when the element has no level attribute.
                                int level = 1;
                                GetGetAttribute(difficultyElement, "level", ref level);
                                // For example, runtime at difficulty 1 with levels 1 and 2 present
                                // skips level 2. With only level 1 present, nothing is skipped,
                                // even at difficulty 3.
                                if ((runtime && level != mDifficultyLevel) && containDifficulty2)
                                    continue;
                                RegionDifficulty regionDifficulty = new RegionDifficulty(area);
                                // Storing the entry under mDifficultyLevel lets Area.init find it
                                // by the region's difficulty. An area with only a level-1 element
                                // still resolves when the region runs at difficulty 3.
                                regionDifficulty.mLevel = runtime ? (int)mDifficultyLevel : level; // 运行时，应该用服务器给的难度，所以这里这么写！


                                // Children of a Difficulty are dispatched by local name to
                                // ObjectWave, BaoXiangExWave or MonsterWave; other names are
                                // ignored.
                                IEnumerator difficultyChildItor = difficultyElement.GetEnumerator();
                                while (difficultyChildItor.MoveNext())
                                {
                                    XmlElement waveElement = difficultyChildItor.Current as XmlElement;
                                    // Each Object child records a name and count, plus one
                                    // ObjectsPos per ObjectPos grandchild.
                                    if (waveElement.LocalName == "ObjectWave")
                                    {
                                        XmlElement childRootElement3 = difficultyChildItor.Current as XmlElement;
                                        var waveInfo = new ObjectWave(regionDifficulty);
                                        IEnumerator childRootElement3Itor = childRootElement3.GetEnumerator();
                                        while (childRootElement3Itor.MoveNext())
                                        {
                                            XmlElement childRootElement4 = childRootElement3Itor.Current as XmlElement;
                                            if (childRootElement4.LocalName == "Object")
                                            {
                                                var info = new Objects(waveInfo);
                                                GetGetAttribute(childRootElement4, "name", ref info.name);
                                                GetGetAttribute(childRootElement4, "num", ref info.num);
                                                waveInfo.mObjects.Add(info);
                                                IEnumerator childRootElement4Itor = childRootElement4.GetEnumerator();
                                                while (childRootElement4Itor.MoveNext())
                                                {
                                                    var childRootElement5 = childRootElement4Itor.Current as XmlElement;
                                                    if (childRootElement5.LocalName == "ObjectPos")
                                                    {
                                                        var objectpos = new ObjectsPos(info);
                                                        GetGetAttribute(childRootElement5, "Pos", ref objectpos.pos);
                                                        GetGetAttribute(childRootElement5, "Yaw", ref objectpos.yaw);
                                                        info.mObjectsPos.Add(objectpos);
                                                    }
                                                }
                                            }
                                        }
                                        regionDifficulty.mObjectWaves.Add(waveInfo);
                                    }
                                    // Chests go both into this wave and into the region-wide
                                    // mBaoXiangInfos.
                                    if (waveElement.LocalName == "BaoXiangExWave")
                                    {
                                        XmlElement childRootElement3 = difficultyChildItor.Current as XmlElement;
                                        BaoXiangWave waveInfo = new BaoXiangWave(regionDifficulty);
                                        IEnumerator childRootElement3Itor = childRootElement3.GetEnumerator();
                                        while (childRootElement3Itor.MoveNext())
                                        {
                                            XmlElement childRootElement4 = childRootElement3Itor.Current as XmlElement;
                                            if (childRootElement4.LocalName == "Object")
                                            {
                                                BaoXiang info = new BaoXiang(waveInfo);
                                                GetGetAttribute(childRootElement4, "name", ref info.name);
                                                GetGetAttribute(childRootElement4, "ID", ref info.id);
                                                mBaoXiangInfos.Add(info);
                                                waveInfo.mBaoXiangs.Add(info);
                                                IEnumerator childRootElement4Itor = childRootElement4.GetEnumerator();
                                                while (childRootElement4Itor.MoveNext())
                                                {
                                                    var childRootElement5 = childRootElement4Itor.Current as XmlElement;
                                                    if (childRootElement5.LocalName == "ObjectPos")
                                                    {
                                                        var objectpos = new BaoXiangPos(info);
                                                        GetGetAttribute(childRootElement5, "Pos", ref objectpos.pos);
                                                        GetGetAttribute(childRootElement5, "Yaw", ref objectpos.yaw);
                                                        info.mBaoXiangPos.Add(objectpos);
                                                    }
                                                }
                                            }
                                        }
                                        regionDifficulty.mBaoXiangWaves.Add(waveInfo);
                                    }
                                    if (waveElement.LocalName == "MonsterWave")
                                    {
                                        XmlElement childRootElement3 = difficultyChildItor.Current as XmlElement;
                                        MonsterWave waveInfo = new MonsterWave(regionDifficulty);
                                        // RegionDifficulty walks waves by key from 1 up to the
                                        // wave count, so wave IDs in one difficulty need to run 1,
                                        // 2, 3 without gaps.
                                        GetGetAttribute(childRootElement3, "Id", ref waveInfo.mMonsterWaveId);
                                        // The wave ID fills two digits of the sync ID, hence the
                                        // log above 99.
                                        if (waveInfo.mMonsterWaveId > 99)
                                        {
                                            Debug.LogError("WaveId 不能大于99");
                                        }
                                        GetGetAttribute(childRootElement3, "DelayTime", ref waveInfo.mDelayTime);
                                        GetGetAttribute(childRootElement3, "Infinite", ref waveInfo.mInfinite);
                                        GetGetAttribute(childRootElement3, "InfiniteTotalWaveCount", ref waveInfo.mInfiniteTotalWaveCount);
                                        GetGetAttribute(childRootElement3, "InfiniteIntervalTime", ref waveInfo.mInfiniteIntervalTime);
                                        // On a real-time team client in a server real-PVP match,
                                        // repeat spawning is turned off for the client copy, where
                                        // mSycServer is false.
                                        if (runtime && GameManager.GetSingleton().IsServerRealPVP && IsRealTimeTeam && !mSycServer)
                                        {
                                            waveInfo.mInfinite = false;
                                        }
                                        // A wave's children are ScriptList hooks and monster
                                        // elements; other children are ignored.
                                        IEnumerator cur = childRootElement3.GetEnumerator();
                                        while (cur.MoveNext())
                                        {
                                            if (!mSycServer)
                                            {
                                                LoadScriptInfo(cur.Current as XmlElement, runtime, waveInfo.mEnterLuaFunName, waveInfo.mExistLuaFunName);
                                            }
                                            if ((cur.Current as XmlElement).Name == "monster")
                                            {
                                                XmlElement childRootElement5 = cur.Current as XmlElement;
                                                // The index is the count before adding, plus one.
                                                // For example, area 3, level 2, wave 5, third
                                                // monster gives 3×10,000,000 + 2×1,000,000 +
                                                // 5×10,000 + 3 = 32,050,003. A monster whose config
                                                // is missing is not added, so the next one reuses
                                                // its index.
                                                int monsterGlobalID = GenerateSycServerID(area.mId, (int)regionDifficulty.mLevel,
                                                    (int)waveInfo.mMonsterWaveId, waveInfo.mRegionMonsters.Count + 1);
                                                RegionMonster regionMonsterInfo = new RegionMonster(waveInfo, monsterGlobalID
                                                    );
                                                // The GlobalID from the file is kept apart from the
                                                // computed sync ID; GetRegionMonsterByGKGlobalID
                                                // searches by it.
                                                GetGetAttribute(childRootElement5, "GlobalID", ref regionMonsterInfo.mGKGlobalID);
                                                GetGetAttribute(childRootElement5, "name", ref regionMonsterInfo.mOriName);
                                                // At runtime the configured name is a format string:
                                                // {0} becomes N at difficulty 1 and E otherwise, so
                                                // wolf_{0} at difficulty 2 gives wolf_E. Both
                                                // branches apply the same formatting.
                                                if (runtime && getRegionType(PlayState.regionResId) == ERegionType.ETR_XIAGU)
                                                {
                                                    regionMonsterInfo.mOriName = (runtime ? string.Format(regionMonsterInfo.mOriName, 1 == mDifficultyLevel ? "N" : "E") : regionMonsterInfo.mOriName);
                                                }
                                                else
                                                {
                                                    regionMonsterInfo.mOriName = (runtime ? string.Format(regionMonsterInfo.mOriName, 1 == mDifficultyLevel ? "N" : "E") : regionMonsterInfo.mOriName);
                                                }
                                                // Outside runtime the stored name stays unformatted,
                                                // but the lookup formats it with this Difficulty
                                                // element's level. When no config is found the
                                                // monster is dropped, which also leaves its name out
                                                // of mAllMonsterType.
                                                MonsterPropertyCfg cfg = Singleton<MonsterPropertyCfgMgr>.GetSingleton().GetMonsterProperty(runtime ? regionMonsterInfo.mOriName : string.Format(regionMonsterInfo.mOriName, 1 == level ? "N" : "E"), true);
                                                if (cfg != null)
                                                {
                                                    GetGetAttribute(childRootElement5, "Pos", ref regionMonsterInfo.mPos);
                                                    GetGetAttribute(childRootElement5, "Radius", ref regionMonsterInfo.mRadius);
                                                    GetGetAttribute(childRootElement5, "Yaw", ref regionMonsterInfo.mYaw);
                                                    GetGetAttribute(childRootElement5, "DelayTime", ref regionMonsterInfo.mDelayTime);
                                                    GetGetAttribute(childRootElement5, "CanBeKill", ref regionMonsterInfo.mCanBeKill);
                                                    GetGetAttribute(childRootElement5, "MainPlayerTeam", ref regionMonsterInfo.mMainPlayerTeam);
                                                    GetGetAttribute(childRootElement5, "NeedKillWhenFinish", ref regionMonsterInfo.mNeedKillWhenFinish);
                                                    GetGetAttribute(childRootElement5, "BeHitPromptIntervalTime", ref regionMonsterInfo.mBeHitPromptIntervalTime);
                                                    GetGetAttribute(childRootElement5, "BeHitPromptMsg", ref regionMonsterInfo.mBeHitPromptMsg);
                                                    GetGetAttribute(childRootElement5, "BeHitPromptMapTipID", ref regionMonsterInfo.mBeHitPromptMapTipID);
                                                    // The AI type comes from the monster config, not the
                                                    // XML, and it decides which ai attributes are read
                                                    // below.
                                                    regionMonsterInfo.mAiType = cfg.mAIType;
                                                    IEnumerator childRootElement5Iter = childRootElement5.GetEnumerator();
                                                    while (childRootElement5Iter.MoveNext())
                                                    {
                                                        XmlElement childRootElement6 = childRootElement5Iter.Current as XmlElement;
                                                        #region
                                                        // Monster hooks are loaded unless this is a
                                                        // real-time team client. Exit hooks go through the
                                                        // four-argument overload and Created hooks through
                                                        // the three-argument one.
                                                        if (!IsRealTimeTeam || (IsRealTimeTeam && mSycServer))
                                                        {
                                                            LoadScriptInfo(childRootElement6, runtime, null, regionMonsterInfo.mExistLuaFunName);
                                                            LoadScriptInfo(childRootElement6, runtime, regionMonsterInfo.mCreatedLuaFunName);
                                                        }
                                                        #endregion
                                                        if (childRootElement6.Name.Equals("ai"))
                                                        {
                                                            EAiType aiType = regionMonsterInfo.mAiType;
                                                            // AI types 10, 11 and 14, and any type not listed,
                                                            // get no parameter object; types 12 and 13 share one
                                                            // parameter class.
                                                            switch (aiType)
                                                            {
                                                                case EAiType.EAI_10:
                                                                case EAiType.EAI_11:
                                                                case EAiType.EAI_14:
                                                                    break;
                                                                case EAiType.EAI_1:
                                                                    MonsterAI1Param param1 = new MonsterAI1Param();
                                                                    GetGetAttribute(childRootElement6, "ExcludeMonsterGID", ref param1.mExcludeMonsterGID);
                                                                    regionMonsterInfo.mAiParam = param1;
                                                                    break;
                                                                case EAiType.EAI_5:
                                                                    MonsterAI5Param param5 = new MonsterAI5Param();
                                                                    GetGetAttribute(childRootElement6, "UseDestPos", ref param5.mUseDestPos);
                                                                    GetGetAttribute(childRootElement6, "DestPos", ref param5.mDestPos);
                                                                    regionMonsterInfo.mAiParam = param5;
                                                                    break;
                                                                case EAiType.EAI_9:
                                                                    MonsterAI9Param param9 = new MonsterAI9Param();
                                                                    GetGetAttribute(childRootElement6, "DestPos", ref param9.mDestPos);
                                                                    regionMonsterInfo.mAiParam = param9;
                                                                    break;
                                                                case EAiType.EAI_12:
                                                                case EAiType.EAI_13:
                                                                    MonsterAI12Param param12 = new MonsterAI12Param();
                                                                    GetGetAttribute(childRootElement6, "xunluo", ref param12.mXunluoDistance);
                                                                    GetGetAttribute(childRootElement6, "zhuiji", ref param12.mZhuiJiDistance);
                                                                    regionMonsterInfo.mAiParam = param12;
                                                                    break;
                                                                case EAiType.EAI_15:
                                                                    MonsterAI15Param param15 = new MonsterAI15Param();
                                                                    GetGetAttribute(childRootElement6, "UseDestPos", ref param15.mUseDestPos);
                                                                    GetGetAttribute(childRootElement6, "DestPos", ref param15.mDestPos);
                                                                    regionMonsterInfo.mAiParam = param15;
                                                                    break;
                                                                case EAiType.EAI_16:
                                                                    MonsterAI16Param param16 = new MonsterAI16Param();
                                                                    GetGetAttribute(childRootElement6, "SpecialFightMonsterGKID", ref param16.mSpecialFightMonsterGKID);
                                                                    GetGetAttribute(childRootElement6, "SpecialSkillIndex", ref param16.mSpecialSkillIndex);
                                                                    regionMonsterInfo.mAiParam = param16;
                                                                    break;
                                                            }
                                                        }
                                                    }
                                                    // 预加载副本中所有的怪
                                                    if (!mAllMonsterType.Contains(regionMonsterInfo.mOriName))
                                                    {
                                                        mAllMonsterType.Add(regionMonsterInfo.mOriName);
                                                    }
                                                    // An infinite wave keeps a Clone of each first-batch
                                                    // monster as a respawn template and registers
                                                    // another Clone with RegionServerManager under its
                                                    // sync ID. The live monster itself is what goes into
                                                    // the wave and region lists.
                                                    if (waveInfo.mInfinite)
                                                    {
                                                        waveInfo.mRegionMonsters.Add(regionMonsterInfo);
                                                        waveInfo.mTemplateRegionMonster.Add((RegionMonster)regionMonsterInfo.Clone());
                                                        Singleton<RegionServerManager>.GetSingleton().mCreateFromServerTemplateMonster.Add(regionMonsterInfo.mSycServerID, (RegionMonster)regionMonsterInfo.Clone());
                                                        // This is the same object as regionMonsterInfo, the
                                                        // entry just added.
                                                        mAllRegionMonster.Add(waveInfo.mRegionMonsters[waveInfo.mRegionMonsters.Count - 1]);

                                                    }
                                                    else
                                                    {
                                                        waveInfo.mRegionMonsters.Add(regionMonsterInfo);
                                                        mAllRegionMonster.Add(regionMonsterInfo);
                                                    }
                                                }
                                            }
                                        }
                                        // Dictionary.Add throws if two waves in one difficulty
                                        // share an Id.
                                        regionDifficulty.mMonsterWaves.Add(waveInfo.mMonsterWaveId, waveInfo);
                                    }
                                }
                                // Keyed by mLevel, which at runtime is always mDifficultyLevel.
                                area.mRegionDifficultys.Add(regionDifficulty.mLevel, regionDifficulty);
                            }
                            mAreas.Add(area.mId, area);
                        }
                    }
                    else if (!mSycServer && "TriggerList" == rootElement.Name)
                    {
                        // Triggers are client-only. Their attributes map straight to RegionTrigger
                        // fields, with TriggerType parsed from an integer.
                        IEnumerator v = rootElement.GetEnumerator();
                        while (v.MoveNext())
                        {
                            XmlElement childRootElement = v.Current as XmlElement;
                            RegionTrigger trigger = new RegionTrigger(this);
                            GetGetAttribute(childRootElement, "Id", ref trigger.mId);
                            GetGetAttribute(childRootElement, "StartState", ref trigger.mStartState);
                            GetGetAttribute(childRootElement, "Type", ref trigger.mType);
                            GetGetAttribute(childRootElement, "Pos", ref trigger.mPos);
                            GetGetAttribute(childRootElement, "Radius", ref trigger.mRadius);
                            GetGetAttribute(childRootElement, "Size", ref trigger.mSize);
                            GetGetAttribute(childRootElement, "Yaw", ref trigger.mYaw);
                            GetGetAttribute(childRootElement, "Effect", ref trigger.mEffect);
                            GetGetAttribute(childRootElement, "TargetType", ref trigger.mTargetType);
                            GetGetAttribute(childRootElement, "RealTimeWaitTime", ref trigger.mRealTimeWaitTime);
                            GetGetAttribute(childRootElement, "JustLocal", ref trigger.mJustLocal);
                            GetGetAttribute(childRootElement, "OnceTime", ref trigger.mOnceTime);
                            GetGetAttribute(childRootElement, "EffectStartState", ref trigger.mEffectStartState);
                            mRegionTriggers.Add(trigger.mId, trigger);
                        }
                    }
                    else if (!mSycServer && "DynamicWallList" == rootElement.Name)
                    {
                        // Walls are initialised later by init, after every wall has been read.
                        IEnumerator v = rootElement.GetEnumerator();
                        while (v.MoveNext())
                        {
                            XmlElement childRootElement = v.Current as XmlElement;
                            DynamicWall dynamicWall = new DynamicWall();
                            GetGetAttribute(childRootElement, "Id", ref dynamicWall.mId);
                            GetGetAttribute(childRootElement, "resourceName", ref dynamicWall.mResourceName);
                            GetGetAttribute(childRootElement, "Pos", ref dynamicWall.mPos);
                            GetGetAttribute(childRootElement, "Rot", ref dynamicWall.mRot);
                            GetGetAttribute(childRootElement, "Scal", ref dynamicWall.mScal);
                            GetGetAttribute(childRootElement, "NoCast", ref dynamicWall.mNoCast);
                            GetGetAttribute(childRootElement, "ObStacle", ref dynamicWall.mObStacle);
                            mDynamicWalls.Add(dynamicWall.mId, dynamicWall);
                        }
                    }
                    else if (!mSycServer && "CollectAreaList" == rootElement.Name)
                    {
                        // Note the upper-case ID attribute here, unlike the Id used by most other
                        // lists.
                        IEnumerator v = rootElement.GetEnumerator();
                        while (v.MoveNext())
                        {
                            XmlElement childRootElement = v.Current as XmlElement;
                            CollectArea regionTrigger = new CollectArea();
                            GetGetAttribute(childRootElement, "ID", ref regionTrigger.mId);
                            GetGetAttribute(childRootElement, "Pos", ref regionTrigger.mPos);
                            GetGetAttribute(childRootElement, "Radius", ref regionTrigger.Radius);
                            GetGetAttribute(childRootElement, "ScrambleTime", ref regionTrigger.ScrambleTime);
                            GetGetAttribute(childRootElement, "LeaveTime", ref regionTrigger.LeaveTime);
                            GetGetAttribute(childRootElement, "OverTime", ref regionTrigger.OverTime);
                            GetGetAttribute(childRootElement, "ReduceValue", ref regionTrigger.ReduceValue);
                            mCollectAreas.Add(regionTrigger.mId, regionTrigger);
                        }
                    }
                    else if (!mSycServer && "RoomList" == rootElement.Name)
                    {
                        // Rooms keep their trigger ID and ScriptList hooks; onEvent enters and
                        // exits them by that trigger.
                        IEnumerator v = rootElement.GetEnumerator();
                        while (v.MoveNext())
                        {
                            XmlElement childRootElement = v.Current as XmlElement;
                            Room room = new Room(this);
                            GetGetAttribute(childRootElement, "Id", ref room.mID);
                            if (!mSycServer)
                            {
                                GetGetAttribute(childRootElement, "TriggerId", ref room.mTriggerId);
                                IEnumerator childRootElementEnumerator = childRootElement.GetEnumerator();
                                while (childRootElementEnumerator.MoveNext())
                                {
                                    if (!mSycServer)
                                    {
                                        LoadScriptInfo(childRootElementEnumerator.Current as XmlElement, runtime, room.mEnterLuaFunName, room.mExistLuaFunName);
                                    }
                                }
                            }

                            mRoomList.Add(room.mID, room);
                        }
                    }
                    else if (!mSycServer && "TrapList" == rootElement.Name)
                    {
                        // Only one level of traps is loaded. The loop stops at the first child
                        // whose level attribute equals mDifficultyLevel, reading a missing level
                        // as 0; if none matches, no traps are loaded.
                        IEnumerator v = rootElement.GetEnumerator();
                        XmlElement targetElement = null;
                        while (v.MoveNext())
                        {
                            XmlElement DifTrap = v.Current as XmlElement;
                            int dif = 0;
                            GetGetAttribute(DifTrap, "level", ref dif);
                            if (dif == mDifficultyLevel)
                            {
                                targetElement = DifTrap;
                                break;
                            }
                        }
                        if (targetElement != null)
                        {
                            // v.Current is still the matched child because the loop broke on it,
                            // so it is the same element as targetElement.
                            IEnumerator childRootElementIter = (v.Current as XmlElement).GetEnumerator();
                            while (childRootElementIter.MoveNext())
                            {
                                XmlElement childRootElement = childRootElementIter.Current as XmlElement;
                                Trap trap = new Trap(this);
                                GetGetAttribute(childRootElement, "TrapId", ref trap.mID);
                                GetGetAttribute(childRootElement, "TriggerId", ref trap.mTriggerId);
                                GetGetAttribute(childRootElement, "Probability", ref trap.mProbability);
                                GetGetAttribute(childRootElement, "Once", ref trap.mOnce);
                                GetGetAttribute(childRootElement, "ExcuteInterval", ref trap.mExcuteInterval);

                                // Each child of a trap is one buff effect config.
                                IEnumerator childRootElementIter2 = childRootElement.GetEnumerator();
                                while (childRootElementIter2.MoveNext())
                                {
                                    XmlElement childRootElement2 = childRootElementIter2.Current as XmlElement;
                                    Trap.BuffEffectCfg cfg = new Trap.BuffEffectCfg();
                                    GetGetAttribute(childRootElement2, "EffectPrefabName", ref cfg.mEffectPrefabName);
                                    GetGetAttribute(childRootElement2, "Duration", ref cfg.mDuration);
                                    GetGetAttribute(childRootElement2, "Pos", ref cfg.mPos);
                                    GetGetAttribute(childRootElement2, "Yaw", ref cfg.mYaw);
                                    GetGetAttribute(childRootElement2, "DelOnTrigger", ref cfg.mDelOnTrigger);
                                    GetGetAttribute(childRootElement2, "Camp", ref cfg.mCamp);

                                    IEnumerator childRootElementIter3 = childRootElement2.GetEnumerator();
                                    // Each child adds one pair read from its own attributes.
                                    while (childRootElementIter3.MoveNext())
                                    {
                                        XmlElement buffElement = childRootElementIter3.Current as XmlElement;
                                        int BuffId = 0;
                                        int Level = 0;
                                        GetGetAttribute(buffElement, "BuffId", ref BuffId);
                                        GetGetAttribute(buffElement, "Level", ref Level);
                                        KeyValuePair<int, int> pair = new KeyValuePair<int, int>(BuffId, Level);
                                        cfg.mBuffs.Add(pair);
                                    }

                                    trap.mBuffEffectCfgs.Add(cfg);
                                }
                                mTrapList.Add(trap.mID, trap);
                            }
                        }
                    }
                    else if (!mSycServer && "PortalList" == rootElement.Name)
                    {
                        IEnumerator v = rootElement.GetEnumerator();
                        while (v.MoveNext())
                        {
                            XmlElement childRootElement = v.Current as XmlElement;
                            // Portals have two trigger IDs; onEvent passes whichever one fired to
                            // enter and exist.
                            RegionPortal regionPortal = new RegionPortal(this);
                            GetGetAttribute(childRootElement, "Id", ref regionPortal.mID);
                            GetGetAttribute(childRootElement, "TriggerId", ref regionPortal.mTriggerId);
                            GetGetAttribute(childRootElement, "TriggerId2", ref regionPortal.mTriggerId2);
                            GetGetAttribute(childRootElement, "EffectResourceName", ref regionPortal.mEffectResourceName);
                            GetGetAttribute(childRootElement, "BeginPos", ref regionPortal.mBeginPos);
                            GetGetAttribute(childRootElement, "BeginYaw", ref regionPortal.mBeginYaw);
                            GetGetAttribute(childRootElement, "EndPos", ref regionPortal.mEndPos);
                            GetGetAttribute(childRootElement, "EndYaw", ref regionPortal.mEndYaw);
                            mRegionPortalList.Add(regionPortal.mID, regionPortal);
                        }
                    }
                    else if (!mSycServer && "FinishTypeList" == rootElement.Name)
                    {
                        // Winning entries are inserted at index 0 and losing ones appended, so
                        // wins come first in reverse file order: W1, L1, W2 gives W2, W1, L1. A
                        // missing DescribeID falls back to the finish type's default.
                        IEnumerator v = rootElement.GetEnumerator();
                        while (v.MoveNext())
                        {
                            XmlElement childRootElement = v.Current as XmlElement;
                            FinishTypeInfo finishTypeInfo = new FinishTypeInfo();
                            GetGetAttribute(childRootElement, "Id", ref finishTypeInfo.mID);
                            if (!GetGetAttribute(childRootElement, "DescribeID", ref finishTypeInfo.mDescribeID))
                            {
                                finishTypeInfo.mDescribeID = Singleton<GuanKaTypePropertyMgr>.GetSingleton().GetFinishTypeProperty(finishTypeInfo.mID).mTypeDefaultDescribeID;
                            }
                            GetGetAttribute(childRootElement, "Win", ref finishTypeInfo.mWin);
                            GetGetAttribute(childRootElement, "Param", ref finishTypeInfo.mParam);

                            if (finishTypeInfo.mWin)
                                mFinishTypeInfos.Insert(0, finishTypeInfo);
                            else
                                mFinishTypeInfos.Add(finishTypeInfo);
                        }
                    }
                    else if (!mSycServer && "PlayMethod" == rootElement.Name)
                    {
                        GetGetAttribute(rootElement, "Id", ref mPlayMethodID);
                    }
                    else if (!mSycServer && "KillMonsterCountProgress" == rootElement.Name)
                    {
                        GetGetAttribute(rootElement, "TotalCount", ref mKillMonsterCountProgressTotalCount);
                    }
                    else if (!mSycServer && "MonsterDisProgress" == rootElement.Name)
                    {
                        GetGetAttribute(rootElement, "GlobalID", ref mMonsterDisProgressMonsterGlobalID);
                        GetGetAttribute(rootElement, "StartPos", ref mMonsterDisProgressStarPos);
                        GetGetAttribute(rootElement, "EndPos", ref mMonsterDisProgressEndPos);
                    }
                    else if (!mSycServer && "PreLoadWuJiangList" == rootElement.Name)
                    {
                        IEnumerator v = rootElement.GetEnumerator();
                        while (v.MoveNext())
                        {
                            XmlElement childRootElement = v.Current as XmlElement;
                            PreLoadWuJiang preloadWujiang = new PreLoadWuJiang();
                            GetGetAttribute(childRootElement, "name", ref preloadWujiang.mWuJiangPrefab);
                            mPreLoadWuJiangs.Add(preloadWujiang);
                        }
                    }
                    else if (!mSycServer && "PreScript" == rootElement.Name)
                    {
                        // Only read here; init runs the script after loading.
                        GetGetAttribute(rootElement, "Path", ref mPreScript);
                        GetGetAttribute(rootElement, "Param", ref mPreScriptParam);
                    }
                    else if (!mSycServer && "EnterScriptList" == rootElement.Name)
                    {
                        // The element name is passed so that LoadScriptInfo matches this element
                        // itself. Its Type attribute must still be Enter, because the exit list is
                        // null in this call and any other type adds nothing.
                        LoadScriptInfo(rootElement, runtime, mEnterLuaFunName, null, "EnterScriptList");
                    }
                    else if (!mSycServer && "ExitScriptList" == rootElement.Name)
                    {
                        // Same as above for exit hooks, which need a Type of Exit.
                        LoadScriptInfo(rootElement, runtime, null, mExistLuaFunName, "ExitScriptList");
                    }
                    else if (!mSycServer && "WanFaPrompt" == rootElement.Name)
                    {
                        GetGetAttribute(rootElement, "Id", ref mWanFaPromptID);
                    }
                    else if (!mSycServer && "DuoQiList" == rootElement.Name)
                    {
                        // Flag positions; Radius keeps 1 when the attribute is missing.
                        IEnumerator v = rootElement.GetEnumerator();
                        while (v.MoveNext())
                        {
                            XmlElement childRootElement = v.Current as XmlElement;
                            FlagPosition flag = new FlagPosition();

                            GetGetAttribute(childRootElement, "Id", ref flag.id);
                            GetGetAttribute(childRootElement, "Type", ref flag.type);
                            GetGetAttribute(childRootElement, "Pos", ref flag.pos);
                            GetGetAttribute(childRootElement, "Radius", ref flag.Radius);
                            mFlagPosition.Add(flag);
                        }
                    }
                }
                xmlReader.Close();
            }
            // The stream and its reader are closed explicitly after the XmlReader's using block
            // ends.
            streamReader.Close();
            streamReader.Dispose();
            stream.Close();
            stream.Dispose();
        }

        /// <summary>
        /// Reverses init: walls are uninitialised, loaded collections emptied and event handlers
        /// removed. Areas, rooms, traps and portals are not uninitialised here; exit does that.
        /// </summary>
        public void unInit()
        {
            if (mInit)
            {
                foreach (var item in mDynamicWalls)
                {
                    item.Value.unInit();
                }

                // The loaded lists are cleared here so a second init starts from empty lists.
                mAreas.Clear();
                mCollectAreas.Clear();
                mAllRegionMonster.Clear();
                mAllMonsterType.Clear();
                mBaoXiangInfos.Clear();
                mPreLoadWuJiangs.Clear();
                mFlagPosition.Clear();
                mOtherBornBos.Clear();
                mOtherBornYaw.Clear();
                mBlinkPos.Clear();
                mEnterLuaFunName.Clear();
                mExistLuaFunName.Clear();
                mRegionTriggers.Clear();
                mDynamicWalls.Clear();
                mRoomList.Clear();
                mTrapList.Clear();
                mRegionPortalList.Clear();
                mFinishTypeInfos.Clear();

                // Every event registered in init is unregistered here.
                mHandleEvent.UnregisterEvent(EEventName.EN_REGIONTRIGGER_ENTER);
                mHandleEvent.UnregisterEvent(EEventName.EN_REGIONTRIGGER_EXIT);
                mHandleEvent.UnregisterEvent(EEventName.EN_REGION_PAUSEUPDATE);
                mHandleEvent.UnregisterEvent(EEventName.EN_REALTIMEClientIsMainAI);
                mHandleEvent.UnregisterEvent(EEventName.EN_Battle_Finsh);
                mHandleEvent.UnregisterEvent(EEventName.EN_REGION_KILLMONSTER_STOP_WAVE);
                mHandleEvent.UnregisterEvent(EEventName.EN_REGIONTRIGGER_STATE);
                mHandleEvent.UnregisterEvent(EEventName.EN_REGIONTRIGGER_EFFECT_STATE);


                mHandleEvent = null;
                mInit = false;
            }
        }

        /// <summary>
        /// Returns false for every event.
        /// </summary>
        private bool onEvent(Event evt)
        {
            switch (evt.GetName())
            {
                case EEventName.EN_REGIONTRIGGER_ENTER:
                    // Every area, room and trap with this trigger ID is entered, not just the
                    // first. Portals react only to local triggers.
                    int triggerID = System.Convert.ToInt32(evt.GetParam("TriggerId"));
                    bool local = System.Convert.ToBoolean(evt.GetParam("local"));
                    // TriggeredUnit is optional; areas and portals get null when it is absent.
                    Unit unit = evt.HasParam("TriggeredUnit") ? evt.GetParam("TriggeredUnit") as Unit : null;
                    foreach (var element in mAreas)
                    {
                        Area item = element.Value;
                        if (triggerID == item.mTriggerId)
                        {
                            item.enter(local, unit);
                        }
                    }
                    foreach (var element in mRoomList)
                    {
                        Room room = element.Value;
                        if (triggerID == room.mTriggerId)
                        {
                            room.enter();
                        }
                    }
                    foreach (var element in mTrapList)
                    {
                        Trap trap = element.Value;
                        if (triggerID == trap.mTriggerId)
                        {
                            trap.enter();
                        }
                    }
                    // Only locally raised trigger events move through portals.
                    if (local)
                    {
                        foreach (var element in mRegionPortalList)
                        {
                            RegionPortal item = element.Value;
                            if (triggerID == item.mTriggerId || triggerID == item.mTriggerId2)
                            {
                                item.enter(triggerID, unit);
                            }
                        }
                    }
                    break;
                // Exit reaches only rooms and portals; areas and traps ignore trigger exits.
                case EEventName.EN_REGIONTRIGGER_EXIT:
                    int triggerID2 = System.Convert.ToInt32(evt.GetParam("TriggerId"));
                    foreach (var element in mRoomList)
                    {
                        Room room = element.Value;
                        if (triggerID2 == room.mTriggerId)
                        {
                            room.exist();
                        }
                    }
                    foreach (var element in mRegionPortalList)
                    {
                        RegionPortal item = element.Value;
                        if (triggerID2 == item.mTriggerId || triggerID2 == item.mTriggerId2)
                        {
                            item.exist(triggerID2);
                        }
                    }
                    break;
                // This handler has no matching resume event; init clears the flag.
                case EEventName.EN_REGION_PAUSEUPDATE:
                    mPauseUpdate = true;
                    break;
                // Resets the heartbeat timer along with the role change.
                case EEventName.EN_REALTIMEClientIsMainAI:
                    is_main_ai = System.Convert.ToBoolean(evt.GetParam("is_main_ai"));
                    mRealTimeTimeDelat = 0;
                    break;
                case EEventName.EN_Battle_Finsh:
                    mBattleFinish = true;
                    mBattleWin = System.Convert.ToBoolean(evt.GetParam("Win"));
                    break;
                // Handled unless this is a real-time team client. The param holds groups joined by
                // '_', each of the form area,wave,live. For example, "2,1,true_3,4,false" calls
                // OperateCurMonstersToFinish(true) on wave 1 of area 2 and (false) on wave 4 of
                // area 3. Malformed groups, unknown IDs and already finished waves are skipped.
                case EEventName.EN_REGION_KILLMONSTER_STOP_WAVE:
                    if (!IsRealTimeTeam || (IsRealTimeTeam && mSycServer))
                    {
                        string[] args = System.Convert.ToString(evt.GetParam("param")).Split(new char[] { '_' });
                        foreach (var arg in args)
                        {
                            string[] waveInfo = arg.Split(new char[] { ',' });
                            int areaID;
                            int waveID;
                            bool live;
                            Area area;
                            MonsterWave wave;
                            if (3 == waveInfo.Length && int.TryParse(waveInfo[0], out areaID) && int.TryParse(waveInfo[1], out waveID)
                                && bool.TryParse(waveInfo[2], out live)
                                && mAreas.TryGetValue(areaID, out area)
                                && area.mCurrentRegionDifficulty.mMonsterWaves.TryGetValue(waveID, out wave) && !wave.isFinish(true))
                            {
                                wave.OperateCurMonstersToFinish(live);
                            }
                        }
                    }
                    break;
                case EEventName.EN_REGIONTRIGGER_STATE:
                    // ID is a comma-separated list such as "4,7". Each known trigger gets the same
                    // state, and unknown IDs are ignored.
                    string[] val = System.Convert.ToString(evt.GetParam("ID")).Split(new char[] { ',' });
                    bool state = System.Convert.ToBoolean(evt.GetParam("State"));
                    for (int i = 0; i < val.Length; ++i)
                    {
                        int ID = System.Convert.ToInt32(val[i]);
                        RegionTrigger trigger = null;
                        if (mRegionTriggers.TryGetValue(ID, out trigger))
                        {
                            trigger.Valid(state);
                        }
                    }
                    break;
                case EEventName.EN_REGIONTRIGGER_EFFECT_STATE:
                    // Same list format as above, applied to the trigger effect instead.
                    string[] effectVal = System.Convert.ToString(evt.GetParam("ID")).Split(new char[] { ',' });
                    bool effectState = System.Convert.ToBoolean(evt.GetParam("State"));
                    for (int i = 0; i < effectVal.Length; ++i)
                    {
                        int ID = System.Convert.ToInt32(effectVal[i]);
                        RegionTrigger trigger = null;
                        if (mRegionTriggers.TryGetValue(ID, out trigger))
                        {
                            trigger.EffectValid(effectState);
                        }
                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// Returns null when no trigger has this ID.
        /// </summary>
        public RegionTrigger getRegionTrigger(int id)
        {
            RegionTrigger ret = null;
            if (mRegionTriggers.TryGetValue(id, out ret))
            {
                return ret;
            }
            return null;
        }

        /// <summary>
        /// Called by Area.init for the area's trigger; unknown IDs are ignored.
        /// </summary>
        public void InitRegionTrigger(int id)
        {
            RegionTrigger ret = null;
            if (mRegionTriggers.TryGetValue(id, out ret))
            {
                ret.init();
            }
        }

        /// <summary>
        /// Removes the trigger after uninitialising it, so later lookups for this ID return null
        /// until the file is loaded again.
        /// </summary>
        public void UninitRegionTrigger(int id)
        {
            RegionTrigger ret = null;
            if (mRegionTriggers.TryGetValue(id, out ret))
            {
                ret.unInit();
                mRegionTriggers.Remove(id);
            }
        }
        /// <summary>
        /// True exactly when the ID is still in mRegionTriggers, so it returns false after
        /// UninitRegionTrigger has removed it.
        /// </summary>
        public bool ContainsRegionTrigger(int id)
        {
            RegionTrigger val;
            if (mRegionTriggers.TryGetValue(id, out val))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Logs an error naming the region file and returns null when the ID is not loaded. The
        /// close and open helpers below skip such IDs.
        /// </summary>
        public DynamicWall getDynamicWall(int id)
        {
            if (!mDynamicWalls.ContainsKey(id))
            {
                Debug.LogError("you have a error xml cfg!!! and the xml is : " + this.mID + ".xml");
                return null;
            }
            return mDynamicWalls[id];
        }

        public void CloseAllDynamicWall()
        {
            foreach (var item in this.mDynamicWalls)
            {
                item.Value.close();
            }
        }

        public void CloseDynamicWallByID(int id)
        {
            if (getDynamicWall(id) != null)
            {
                getDynamicWall(id).close();
            }
        }

        public void OpenDynamicWallByID(int id)
        {
            if (getDynamicWall(id) != null)
            {
                getDynamicWall(id).open();
            }
        }

        /// <summary>
        /// Re-enables collision between the given collider and each wall's first child collider.
        /// Walls without a collider are skipped with a warning, and walls whose collider is
        /// disabled are left unchanged.
        /// </summary>
        public void ValidDynamicWall(Collider collider)
        {
            foreach (var item in this.mDynamicWalls)
            {
                Collider ObStacleCollider = item.Value.gameobject.GetComponentInChildren<Collider>();
                if (null == ObStacleCollider)
                {
                    Debug.LogWarning("找不到Collider,多半是当前动态空气墙时隐藏的,但也有可能美术资源是错误的");
                    continue;
                }

                if (ObStacleCollider.enabled)
                {
                    Physics.IgnoreCollision(collider, ObStacleCollider, false);
                }
            }
        }
        /// <summary>
        /// Counterpart of ValidDynamicWall: lets the collider pass through every enabled wall
        /// collider.
        /// </summary>
        public void InvalidDynamicWall(Collider collider)
        {
            foreach (var item in this.mDynamicWalls)
            {
                Collider ObStacleCollider = item.Value.gameobject.GetComponentInChildren<Collider>();
                if (null == ObStacleCollider)
                {
                    Debug.LogWarning("找不到Collider,多半是当前动态空气墙时隐藏的,但也有可能美术资源是错误的");
                    continue;
                }

                if (ObStacleCollider.enabled)
                {
                    Physics.IgnoreCollision(collider, ObStacleCollider, true);
                }
            }
        }
        /// <summary>
        /// 动态空气墙显示开关
        /// </summary>
        /// <param name="value">   true = show  false = hide</param>
        public void SetViewDynamicWall(bool value)
        {
            // Hiding moves walls to the NGUI_2D layer rather than deactivating them.
            if (value)
            {
                foreach (var item in this.mDynamicWalls)
                {
                    NGUITools.SetLayer(item.Value.gameobject, LayerMask.NameToLayer("Default"), false);
                }
            }
            else
            {
                foreach (var item in this.mDynamicWalls)
                {
                    NGUITools.SetLayer(item.Value.gameobject, LayerMask.NameToLayer("NGUI_2D"), false);
                }
            }
        }

        /// <summary>
        /// Opens every loaded wall; CloseAllDynamicWall is its counterpart.
        /// </summary>
        public void OpenAllDynamicWall()
        {
            foreach (var item in this.mDynamicWalls)
            {
                item.Value.open();
            }
        }

        public RegionPortal GetRegionPortal(int id)
        {
            RegionPortal regionPortal;
            // Returns null when no portal has this ID.
            if (mRegionPortalList.TryGetValue(id, out regionPortal))
                return regionPortal;
            return null;
        }

        /// <summary>
        /// Returns the position of the first trigger of the first open, unfinished portal in
        /// enumeration order. Portals whose first trigger is not loaded are passed over, and
        /// Vector3.zero is returned when none qualifies.
        /// </summary>
        public Vector3 GetLastRegionPortal()
        {
            foreach (var item in this.mRegionPortalList)
            {
                if (item.Value.IsOpen() && !item.Value.IsFinish())
                {
                    RegionTrigger trigger = null;
                    if (this.mRegionTriggers.TryGetValue(item.Value.mTriggerId, out trigger))
                        return trigger.mPos;
                }
            }

            return Vector3.zero;
        }
        /// <summary>
        /// Finds the first unfinished area whose trigger exists, has been created and has no
        /// disabled box or sphere collider, and returns that trigger's position. Otherwise it
        /// returns Vector3.zero.
        /// </summary>
        public Vector3 getLastArea()
        {
            foreach (var item in this.mAreas)
            {
                if (!item.Value.isFinish() && mRegionTriggers.ContainsKey(item.Value.mTriggerId))
                {
                    RegionTrigger regionTrigger = mRegionTriggers[item.Value.mTriggerId];
                    if (regionTrigger.mTrigger == null)
                        continue;
                    if ((regionTrigger.mTriggerBoxCollider != null && !regionTrigger.mTriggerBoxCollider.enabled)
                        || (regionTrigger.mTriggerSphereCollider != null && !regionTrigger.mTriggerSphereCollider.enabled))
                        continue;
                    return regionTrigger.mPos;
                }
            }

            return Vector3.zero;
        }

        /// <summary>
        /// Unlike getLastArea, this ignores triggers: it returns the first unfinished area, or null
        /// once all areas have finished.
        /// </summary>
        public Area getCurArea()
        {
            foreach (var item in this.mAreas)
            {
                if (!item.Value.isFinish())
                {
                    return item.Value;
                }
            }
            return null;
        }
        /// <summary>
        /// Skips areas whose trigger ID is -1, and returns -1 when no area qualifies.
        /// </summary>
        public int getLastAreaID()
        {
            foreach (var item in this.mAreas)
            {
                if (!item.Value.isFinish() && -1 != item.Value.mTriggerId)
                {
                    return item.Value.mId;
                }
            }
            return -1;
        }

        /// <summary>
        /// Uses the same area choice as getLastAreaID and returns the current wave number of that
        /// area's difficulty, or -1.
        /// </summary>
        public int getLastMonsterWaveID()
        {
            foreach (var item in this.mAreas)
            {
                if (!item.Value.isFinish() && -1 != item.Value.mTriggerId)
                {
                    return item.Value.mCurrentRegionDifficulty.GetLastMonsterWaveID();
                }
            }
            return -1;
        }

        /// <summary>
        /// Each area is initialised with the region difficulty, so every area needs a difficulty
        /// entry under that key. This runs once until exit clears mEnter.
        /// </summary>
        public void enter()
        {
            if (!this.mEnter)
            {
                foreach (var item in this.mAreas)
                {
                    item.Value.init((int)mDifficultyLevel);
                }
                foreach (var item in this.mRoomList)
                {
                    item.Value.Init();
                }
                foreach (var item in this.mTrapList)
                {
                    item.Value.Init();
                }
                foreach (var item in this.mRegionPortalList)
                {
                    item.Value.Init();
                }
                mEnter = true;
            }
        }

        /// <summary>
        /// Weather is turned off even when the region was not entered. Finish conditions are
        /// cleared on exit, so a later enter has none until LoadCfg runs again.
        /// </summary>
        public void exit()
        {
            DisableWeather();
            if (this.mEnter)
            {
                // Areas still open are forced out, without hooks, before every child is
                // uninitialised.
                if (!isFinsh() && !AreaFinish())
                {
                    ForceExistArea();
                }
                foreach (var item in this.mAreas)
                {
                    item.Value.unInit();
                }
                foreach (var item in this.mRoomList)
                {
                    item.Value.UnInit();
                }
                foreach (var item in this.mTrapList)
                {
                    item.Value.UnInit();
                }
                foreach (var item in this.mRegionPortalList)
                {
                    item.Value.UnInit();
                }
                mFinishTypeInfos.Clear();
                mEnter = false;
            }
        }

        /// <summary>
        /// Calls dispose on every child but leaves the dictionaries filled.
        /// </summary>
        public void dispose()
        {
            foreach (var item in this.mAreas)
            {
                item.Value.dispose();
            }
            foreach (var item in this.mRegionTriggers)
            {
                item.Value.dispose();
            }
            foreach (var item in this.mRoomList)
            {
                item.Value.dispose();
            }
            foreach (var item in this.mDynamicWalls)
            {
                item.Value.dispose();
            }
            foreach (var item in this.mTrapList)
            {
                item.Value.dispose();
            }
            foreach (var item in this.mRegionPortalList)
            {
                item.Value.dispose();
            }
        }

        public void update(float fDeltaTime)
        {
            // Heartbeats run before the pause check, so they continue while paused. They are sent
            // only on the sync side of a real-time team battle that has not finished.
            if ((IsRealTimeTeam) && !mBattleFinish && mSycServer)
            {
                mRealTimeTimeDelat += Time.unscaledDeltaTime;
                // 每隔一秒在联网同局的情况下发送心跳包
                if (mRealTimeTimeDelat > 1.0f)
                {
                    NetProto.MsgClientSpecialHeartHeat msgHeartHeat = new NetProto.MsgClientSpecialHeartHeat();
                    // Converting the epoch start to local time and subtracting it from local now
                    // gives roughly milliseconds since the Unix epoch. fps is sent multiplied by
                    // 1000, so 59.5 becomes 59500.
                    DateTime time = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                    msgHeartHeat.time_stamp = (long)((DateTime.Now - time).TotalSeconds * 1000);
                    msgHeartHeat.fps = (Int64)(ShowFps.fps * 1000);
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgMultiFBHeartBeat, msgHeartHeat);
                    mRealTimeTimeDelat = 0.0f;
                }
            }
            if (mPauseUpdate)
                return;

            // A positive time counts down with the frame delta. EnableWeather with a time of zero
            // leaves the weather on until exit.
            if (mWeatherTime > 0.0f)
            {
                mWeatherTime -= fDeltaTime;
                if (mWeatherTime <= 0.0f)
                {
                    DisableWeather();
                }
            }
            // Finished areas stop updating and disabled traps are skipped, while portals update on
            // every call.
            foreach (var item in this.mAreas)
            {
                if (!item.Value.isFinish())
                {
                    item.Value.update(fDeltaTime);
                }

            }
            foreach (var element in mTrapList)
            {
                Trap trap = element.Value;
                if (trap.mEnable)
                {
                    trap.update(fDeltaTime);
                }
            }
            foreach (var element in mRegionPortalList)
            {
                element.Value.Update();
            }
        }

        /// <summary>
        /// True when every area is finished or marked Special, and also when there are no areas, so
        /// Special areas never hold the region open.
        /// </summary>
        private bool AreaFinish()
        {
            foreach (var item in this.mAreas)
            {
                if (!item.Value.isFinish() && !item.Value.mSpecial)
                {
                    return false;
                }
            }

            return true;
        }

        private void ForceExistArea()
        {
            foreach (var item in this.mAreas)
            {
                item.Value.forceExist();
            }
        }

        /// <summary>
        /// Counts every RegionMonster in every loaded difficulty of every area, so IDs repeat for
        /// repeated monster types. Infinite waves count only their first batch, since that is all
        /// LoadCfg added before init calls this.
        /// </summary>
        private void refreshMonsterInfo()
        {
            int iCountMonster3 = 0;
            int iCountMonster4 = 0;
            monsterCount = iCountMonster3;
            bossCount = iCountMonster4;
            monsterIds.Clear();
            foreach (var item in this.mAreas)
            {
                Area area = item.Value;
                foreach (var item2 in area.mRegionDifficultys)
                {
                    RegionDifficulty regionDifficulty = item2.Value;
                    foreach (var item3 in regionDifficulty.mMonsterWaves)
                    {
                        MonsterWave monsterWaveInfo = item3.Value;
                        foreach (RegionMonster regionMonsterInfo in monsterWaveInfo.mRegionMonsters)
                        {
                            MonsterPropertyCfg monsterInfo = Singleton<MonsterPropertyCfgMgr>.GetSingleton().GetMonsterProperty(regionMonsterInfo.mOriName, true);
                            if (monsterInfo.IsBoss)
                                bossCount++;
                            else
                                monsterCount++;

                            monsterIds.Add(monsterInfo.ID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same result as AreaFinish.
        /// </summary>
        public bool isFinsh()
        {
            return AreaFinish();
        }

        /// <summary>
        /// Returns every monster whose GlobalID from the file equals id, which may be several, or
        /// an empty list.
        /// </summary>
        public List<RegionMonster> GetRegionMonsterByGKGlobalID(int id)
        {
           List<RegionMonster> val = new List<RegionMonster>();
            for (int i = 0; i < mAllRegionMonster.Count; i++)
            {
                if (mAllRegionMonster[i].mGKGlobalID == id)
                    val.Add(mAllRegionMonster[i]);
            }

            return val;
        }

        /// <summary>
        /// Estimates how many instances of each model to preload. For each monster name, the
        /// per-wave counts from GetValidCount are reduced to the largest sum of two neighbouring
        /// entries, or to the first count when there is only one. For example, counts 2, 5, 3 give
        /// max(2, 2+5, 5+3) = 8.
        /// </summary>
        public void GetPreCreateMonsterModelName(ref Dictionary<string, int> Monsters, ref Dictionary<string, int> NoMovieMonsters, List<string> specialSkillsPreLoad = null)
        {
            Dictionary<string, int> val = new Dictionary<string, int>();
            Dictionary<string, List<int>> counts = new Dictionary<string, List<int>>();
            GetValidCount(mAllMonsterType, out counts);
            foreach (var item in counts)
            {
                // tmp starts at the first count and takes the largest neighbouring sum. Every sum
                // is at least each of its two parts, so every count with a neighbour is covered.
                int tmp = item.Value[0];
                for (int i = 0; i < item.Value.Count - 1; ++i)
                {
                    int ii = (int)(item.Value[i] + item.Value[i + 1]);
                    if (tmp < ii)
                    {
                        tmp = ii;
                    }
                }
                val.Add(item.Key, tmp);
            }
            foreach (var element in val)
            {
                // Several monster names can share one model, so their numbers are added together.
                string monsterName = Singleton<MonsterPropertyCfgMgr>.GetSingleton().GetMonsterProperty(element.Key, true).ModelName;
                if (Monsters.ContainsKey(monsterName))
                {
                    Monsters[monsterName] += element.Value;
                }
                else
                {
                    Monsters.Add(monsterName, element.Value);
                }
            }

            // NoMovieMonsters is filled before movie and preload names are added. Dictionary.Add
            // throws if it already holds one of these keys.
            foreach (var item2 in Monsters)
            {
                NoMovieMonsters.Add(item2.Key, item2.Value);
            }

            // Movie scripts and the PreLoadWuJiang list then add their own names, with one extra
            // instance per preload entry.
            Singleton<MovieScriptManager>.GetSingleton().GetPreMonsterNames((int)mID, ref Monsters);
            for (int i = 0; i < mPreLoadWuJiangs.Count; i++)
            {
                if (Monsters.ContainsKey(mPreLoadWuJiangs[i].mWuJiangPrefab))
                {
                    Monsters[mPreLoadWuJiangs[i].mWuJiangPrefab] += 1;
                }
                else
                {
                    Monsters.Add(mPreLoadWuJiangs[i].mWuJiangPrefab, 1);
                }
            }

            MovieScriptManager.GetPreEffectForJJCJiaoXue(specialSkillsPreLoad);
        }

        /// <summary>
        /// Only the current difficulty is examined. For each wave and each known name, the number
        /// of matching monsters is appended when it is non-zero, so the list order follows area and
        /// wave enumeration.
        /// </summary>
        private void GetValidCount(List<string> names, out Dictionary<string, List<int>> counts)
        {
            counts = new Dictionary<string, List<int>>();
            foreach (var element in mAreas)
            {
                Area area = element.Value;
                foreach (var item2 in area.mRegionDifficultys[(int)mDifficultyLevel].mMonsterWaves)
                {
                    MonsterWave monsterWaveInfo = item2.Value;
                    List<RegionMonster> enumerable = monsterWaveInfo.mRegionMonsters;
                    for (int i = 0; i < names.Count; ++i)
                    {
                        List<RegionMonster> val = enumerable.FindAll(x => x.mOriName == names[i]);
                        if (val.Count != 0)
                        {
                            if (counts.ContainsKey(names[i]))
                            {
                                counts[names[i]].Add(val.Count);
                            }
                            else
                            {
                                List<int> ll = new List<int>();
                                ll.Add(val.Count);
                                counts.Add(names[i], ll);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Splits on '|' without empty parts. "fun|a" gives fun and a, "fun" gives fun and an empty
        /// param, and parts after the second are ignored.
        /// </summary>
        public static void GetScriptParam(string value, ref string funName, ref string param)
        {
            string[] ret = value.Split(ScriptParamSeparators, StringSplitOptions.RemoveEmptyEntries);
            funName = ret[0];
            param = ret.Length > 1 ? ret[1] : "";
        }

        /// <summary>
        /// Returns ERT_Unknown in the editor or before the game manager is initialised. Otherwise
        /// the region property table is checked first, then the BCT table keyed by region resource
        /// ID.
        /// </summary>
        public static ERegionType getRegionType(uint chapterID)
        {
            if (!MovieManager.mIsEditor && GameManager.GetSingleton().isInited)
            {
                RegionPropertyCfg cfg = null;
                Singleton<RegionPropertyCfgMgr>.GetSingleton().propertyCfgList.TryGetValue(chapterID, out cfg);
                if (cfg != null)
                {
                    return cfg.mType;
                }

                BCTProperty bctcfg = null;
                Singleton<BCTPropertyMgr>.GetSingleton().propertyCfgListByRegionResID.TryGetValue(chapterID, out bctcfg);
                if (bctcfg != null)
                {
                    return bctcfg.regionType;
                }
            }
            return ERegionType.ERT_Unknown;
        }

        /// <summary>
        /// Type of the region currently being played, via PlayState.regionResId.
        /// </summary>
        public static ERegionType getCurRegionType()
        {
            return getRegionType(PlayState.regionResId);
        }

        /// <summary>
        /// Same two-table lookup as getRegionType, but without the editor and init checks; returns
        /// null when the ID is in neither table.
        /// </summary>
        public static List<string> getRegionWeathers(uint chapterID)
        {
            RegionPropertyCfg cfg = null;
            Singleton<RegionPropertyCfgMgr>.GetSingleton().propertyCfgList.TryGetValue(chapterID, out cfg);
            if (cfg != null)
            {
                return cfg.mWeatherResouceNames;
            }

            BCTProperty bctcfg = null;
            Singleton<BCTPropertyMgr>.GetSingleton().propertyCfgListByRegionResID.TryGetValue(chapterID, out bctcfg);
            if (bctcfg != null)
            {
                return bctcfg.mWeatherResouceNames;
            }
            
            return null;
        }

        /// <summary>
        /// For XIAGU regions the resource name holds two comma-separated entries; the type is
        /// judged by the current region, not the argument. The first entry is used when entry 8 of
        /// the main player's EmBattles has team ID 1, the second otherwise.
        /// </summary>
        public static string getRegionResourceName(uint regionResId)
        {
            RegionPropertyCfg cfg = null;
            Singleton<RegionPropertyCfgMgr>.GetSingleton().propertyCfgList.TryGetValue(regionResId, out cfg);
            if (cfg != null)
            {
                if (getRegionType(PlayState.regionResId) == ERegionType.ETR_XIAGU)
                {
                    string[] path = cfg.mResourceName.Split(new char[] { ',' });
                    if (PlayState.mainPlayer.mCompleteMember.EmBattles[8].mTeamID == 1)
                    {
                        return path[0];
                    }
                    else
                    {
                        return path[1];
                    }
                }
                else
                {
                    return cfg.mResourceName;
                }
            }
            BCTProperty bctcfg = null;
            Singleton<BCTPropertyMgr>.GetSingleton().propertyCfgListByRegionResID.TryGetValue(regionResId, out bctcfg);
            if (bctcfg != null)
            {
                return bctcfg.regionResName;
            }

            return null;
        }

        /// <summary>
        /// The timer is reset on every call, but the effect restarts only for a new weather name,
        /// so repeating the same name just extends its time.
        /// </summary>
        public void EnableWeather(string weather, float time)
        {
            mWeatherTime = time;
            if (mCurWeather != weather)
            {
                mCurWeather = weather;
                Singleton<SceneEffectManager>.GetSingleton().WeatherEnable(false);
                Singleton<SceneEffectManager>.GetSingleton().WeatherEnable(true, mCurWeather);
            }
        }

        /// <summary>
        /// Also called from exit, so leaving a region always turns the weather off.
        /// </summary>
        private void DisableWeather()
        {
            Singleton<SceneEffectManager>.GetSingleton().WeatherEnable(false);
            mCurWeather = "";
            mWeatherTime = 0.0f;
        }

        /// <summary>
        /// Acts only when rootElement is named elementName. The element's Type picks the target
        /// list, Enter or Exit; a null list or any other type adds nothing. Each child becomes a
        /// CoroutineData built from its Id, Path and Param. At runtime Param is split on '|'
        /// keeping empty parts, so "a||b" gives a, an empty string and b.
        /// </summary>
        public static void LoadScriptInfo(XmlElement rootElement, bool runtime, List<CoroutineData> enterLuaFunName, List<CoroutineData> existLuaFunName, string elementName = "ScriptList")
        {
            if (elementName == rootElement.Name)
            {
                string type = "";
                GetGetAttribute(rootElement, "Type", ref type);
                IEnumerator eventElementVector = rootElement.GetEnumerator();
                while (eventElementVector.MoveNext())
                {
                    XmlElement eventElement = eventElementVector.Current as XmlElement;
                    List<CoroutineData> add = null;
                    if (type.Equals("Enter"))
                    {
                        add = enterLuaFunName;
                    }
                    else if (type.Equals("Exit"))
                    {
                        add = existLuaFunName;
                    }
                    if (add != null)
                    {
                        CoroutineData infoEvent = new CoroutineData();
                        GetGetAttribute(eventElement, "Id", ref infoEvent.mID);
                        GetGetAttribute(eventElement, "Path", ref infoEvent.mFunPath);
                        GetGetAttribute(eventElement, "Param", ref infoEvent.mFunParamStr);

                        if (runtime)
                        {
                            string[] scriptArgs = infoEvent.mFunParamStr.Split(new char[] { '|' });
                            for (int l = 0; l < scriptArgs.Length; l++)
                                infoEvent.funParam.Add(scriptArgs[l]);
                        }
                        add.Add(infoEvent);
                    }
                }
                if (enterLuaFunName != null)
                {
                    // Both lists are re-sorted by Id after each call, which merges hooks from
                    // several ScriptList elements. List.Sort is not stable, so hooks with equal Id
                    // may run in either order.
                    enterLuaFunName.Sort((CoroutineData a, CoroutineData b) => { return a.mID - b.mID; });
                }
                if (existLuaFunName != null)
                {
                    existLuaFunName.Sort((CoroutineData a, CoroutineData b) => { return a.mID - b.mID; });
                }
            }
        }

        /// <summary>
        /// Overload for Created hooks: only a Type of Created adds entries, and parsing and sorting
        /// match the overload above.
        /// </summary>
        public static void LoadScriptInfo(XmlElement rootElement, bool runtime, List<CoroutineData> createdLuaFunName, string elementName = "ScriptList")
        {
            if (elementName == rootElement.Name)
            {
                string type = "";
                GetGetAttribute(rootElement, "Type", ref type);
                IEnumerator eventElementVector = rootElement.GetEnumerator();
                while (eventElementVector.MoveNext())
                {
                    XmlElement eventElement = eventElementVector.Current as XmlElement;
                    List<CoroutineData> add = null;
                    if (type.Equals("Created"))
                    {
                        add = createdLuaFunName;
                    }
                    if (add != null)
                    {
                        CoroutineData infoEvent = new CoroutineData();
                        GetGetAttribute(eventElement, "Id", ref infoEvent.mID);
                        GetGetAttribute(eventElement, "Path", ref infoEvent.mFunPath);
                        GetGetAttribute(eventElement, "Param", ref infoEvent.mFunParamStr);

                        if (runtime)
                        {
                            string[] scriptArgs = infoEvent.mFunParamStr.Split(new char[] { '|' });
                            for (int l = 0; l < scriptArgs.Length; l++)
                                infoEvent.funParam.Add(scriptArgs[l]);
                        }
                        add.Add(infoEvent);
                    }
                }
                if (createdLuaFunName != null)
                {
                    createdLuaFunName.Sort((CoroutineData a, CoroutineData b) => { return a.mID - b.mID; });
                }
            }
        }

        /// <summary>
        /// Each overload returns whether the attribute exists and leaves retValue untouched when it
        /// does not, so the caller's initial value acts as the default, as with level = 1 in
        /// LoadCfg. A present but malformed value makes the Convert call throw.
        /// </summary>
        public static bool GetGetAttribute(XmlElement element, string name, ref int retValue)
        {
            if (element.HasAttribute(name))
            {
                retValue = System.Convert.ToInt32(element.GetAttribute(name));
                return true;
            }
            return false;
        }

        public static bool GetGetAttribute(XmlElement element, string name, ref float retValue)
        {
            if (element.HasAttribute(name))
            {
                retValue = System.Convert.ToSingle(element.GetAttribute(name));
                return true;
            }
            return false;
        }

        public static bool GetGetAttribute(XmlElement element, string name, ref string retValue)
        {
            if (element.HasAttribute(name))
            {
                retValue = element.GetAttribute(name);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads "x,y,z" into the existing vector, so "1.5,0,-3" gives (1.5, 0, -3); parts after
        /// the third are ignored.
        /// </summary>
        public static bool GetGetAttribute(XmlElement element, string name, ref Vector3 retValue)
        {
            if (element.HasAttribute(name))
            {
                string[] val = element.GetAttribute(name).Split(new char[] { ',' });
                retValue.x = System.Convert.ToSingle(val[0]);
                retValue.y = System.Convert.ToSingle(val[1]);
                retValue.z = System.Convert.ToSingle(val[2]);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Convert.ToBoolean accepts True or False in any letter case.
        /// </summary>
        public static bool GetGetAttribute(XmlElement element, string name, ref bool retValue)
        {
            if (element.HasAttribute(name))
            {
                retValue = System.Convert.ToBoolean(element.GetAttribute(name));
                return true;
            }
            return false;
        }

        /// <summary>
        /// The attribute holds the integer value of the enum.
        /// </summary>
        public static bool GetGetAttribute(XmlElement element, string name, ref TriggerType retValue)
        {
            if (element.HasAttribute(name))
            {
                int typeValue = System.Convert.ToInt32(element.GetAttribute(name));
                retValue = (TriggerType)typeValue;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Finds the scene object named EnviromentNode and loads the controller, adding an Animator
        /// to the node if it lacks one, then restarts the current state from the beginning. The
        /// name is recorded whenever the resource loads, even if it is not a controller, so
        /// ClearTriggerEnviroment unloads it.
        /// </summary>
        public static void TriggerEnviroment(string controllerName)
        {
            GameObject enviromentNode = GameObject.Find("EnviromentNode");
            if (enviromentNode == null)
            {
                Debug.LogError("Not have EnviromentNode!!!!");
                return;
            }
            ResourceUnit unit = ResourceManager.loadImmediate(controllerName, typeof(RuntimeAnimatorController), ResourceType.ASSET, "Resources");
            if (unit != null)
            {
                mControllerName.Add(controllerName);
                RuntimeAnimatorController animatorController = unit.Asset as RuntimeAnimatorController;
                if (null != animatorController)
                {
                    Animator animator = enviromentNode.GetComponent<Animator>();
                    if (animator == null)
                    {
                        animator = enviromentNode.AddComponent<Animator>();
                    }

                    animator.runtimeAnimatorController = animatorController;
                    animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
                    // Playing the current state's hash at normalized time 0 on layer 0 restarts
                    // the animation.
                    animator.Play(animator.GetCurrentAnimatorStateInfo(0).fullPathHash, 0, 0);
                }
            }
        }

        /// <summary>
        /// Unloads each recorded name once per time it was loaded, then forgets them all.
        /// </summary>
        public static void ClearTriggerEnviroment()
        {
            for (int i = 0; i < mControllerName.Count; ++i)
            {
                ResourceManager.unLoadImmediate(mControllerName[i], typeof(Animator), "Resources");
            }
            mControllerName.Clear();
        }


        #region 真实PVP特殊接口

        /// <summary>
        /// Packs the IDs into decimal digit slots: the index takes the last four digits, the wave
        /// the next two, the difficulty one, and the area sits above. For example, area 1,
        /// difficulty 1, wave 2, index 4 gives 11,020,004. The largest values that stay in their
        /// slots (99, 9, 99, 9999) give 999,999,999, which fits in an int.
        /// </summary>
        public static int GenerateSycServerID(int areaID, int difficult, int waveID, int monsterIndex)
        {
            return areaID * 10000000 + difficult * 1000000 + waveID * 10000 + monsterIndex;
        }
        #endregion
    }
}
