/*
 * Registers a large Lua library of queries and controls for the current region. Most functions
 * fetch the PlayState from the GameStateManager singleton, some through CurrentState and others
 * through getState(GS_Play). They then forward to its Region or BattleController, or push values
 * from the main player's attributes and from ChapterGuanKaCommonInfo and ChapterGuanKaControl.
 * Units go to Lua as light userdata, or as nil when absent. Several wall and portal functions
 * accept a comma-separated list of IDs.
 */
using UnityEngine;
using System;
using UniLua;
using NetProto;

namespace PridaTec
{
	public class API_Region
	{
        public const string LIB_NAME = "API_Region";
        
        /// <summary>
        /// Set to true by the Lua BackToDaTing call; this class itself never sets it back to false.
        /// </summary>
        public static bool BackToDatingInNormalFB = false;

        public static int OpenLib(ILuaState lua)
        {
            NameFuncPair[] NameFuncs ={
				new NameFuncPair("GetCurRegionID", GetCurRegionID),
                new NameFuncPair("GetPuTongChapterOpenCount", GetPuTongChapterOpenCount),
                new NameFuncPair("GetJinYingChapterOpenCount", GetJinYingChapterOpenCount),
                new NameFuncPair( "GetCurPuTongLastRegionID", GetCurPuTongLastRegionID ),
                new NameFuncPair( "GetJinYingLastRegionID", GetJinYingLastRegionID ),
                new NameFuncPair( "GetCurPuTongHasPassedLastRegionID", GetCurPuTongHasPassedLastRegionID ),
                new NameFuncPair( "GetJinYingHasPassedLastRegionID", GetJinYingHasPassedLastRegionID ),
				new NameFuncPair("GetCurRegionLevel", GetCurRegionLevel),
				new NameFuncPair("GetCurRegionStar", GetCurRegionStar),
				new NameFuncPair("GetCurRegionAreaID", GetCurRegionAreaID),
				new NameFuncPair("GetCurRegionAreaWaveID", GetCurRegionAreaWaveID),

                new NameFuncPair("BackToDaTing", BackToDaTing),

                new NameFuncPair("GetRegionStar", GetRegionStar),
                new NameFuncPair("GetTotalChapter_Level_StarCount",GetTotalChapter_Level_StarCount),

                //英雄
                new NameFuncPair("GetCurMainCommander", GetCurMainCommander),
                new NameFuncPair("GetCurPioneer1", GetCurPioneer1),
                new NameFuncPair("GetCurPioneer2", GetCurPioneer2),
                new NameFuncPair("GetCurBackUp1", GetCurBackUp1),
                new NameFuncPair("GetCurBackUp2", GetCurBackUp2),

                new NameFuncPair("GetSpecialMonsterList", GetSpecialMonsterList),
                new NameFuncPair("CloseAllDynamicWall",CloseAllDynamicWall),
                new NameFuncPair("OpenAllDynamicWall",OpenAllDynamicWall),
                new NameFuncPair("OpenDynamicWallByID",OpenDynamicWallByID),
                new NameFuncPair("CloseDynamicWallByID",CloseDynamicWallByID),
                new NameFuncPair("OpenRegionPortal",OpenRegionPortal),
                new NameFuncPair("CloseRegionPortal",CloseRegionPortal),

                new NameFuncPair("OpenWarning",OpenWarning),

                new NameFuncPair("GetBattleFinishState",GetBattleFinishState),
                new NameFuncPair("AreaState",AreaState),
                new NameFuncPair("AreaTriggeredUnit",AreaTriggeredUnit),
                new NameFuncPair("IsJJCIsJiaoXue",IsJJCIsJiaoXue),
                new NameFuncPair("JJCJiaoXueGuanKaId",JJCJiaoXueGuanKaId),
                new NameFuncPair("JJCPassMaxGuanKaId",JJCPassMaxGuanKaId),


                new NameFuncPair("GetCurRegionType",GetCurRegionType),
                new NameFuncPair("GetPreRegionType",GetPreRegionType),
                new NameFuncPair("TriggerEnviroment",TriggerEnviroment),

                new NameFuncPair("GetGlobalIDDeadCount",GetGlobalIDDeadCount),
                new NameFuncPair("GetMonsterByGID",GetMonsterByGID),
                new NameFuncPair("GlobalRemoveBuff",GlobalRemoveBuff),
                
            };

            lua.L_NewLib(NameFuncs);
            // Returning 1 hands the library table built by L_NewLib back to the Lua caller.
            return 1;
        }

        static private int CloseAllDynamicWall(ILuaState lua)
        {
            // CurrentState is cast with as, so calling this outside the play state gives a null
            // PlayState and the next line throws.
            PlayState playState = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
            playState.Region.CloseAllDynamicWall();          

            return 0;
        }

        static private int OpenAllDynamicWall(ILuaState lua)
        {
            PlayState playState = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
            playState.Region.OpenAllDynamicWall();

            return 0;
        }

        static private int OpenDynamicWallByID(ILuaState lua)
        {
            // Takes a single integer ID, unlike CloseDynamicWallByID, which takes a
            // comma-separated list.
            int id = lua.ToInteger(1);
            PlayState playState = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;

            playState.Region.OpenDynamicWallByID(id);

            return 0;
        }
        
        static private int CloseDynamicWallByID(ILuaState lua)
        {
            string tmp = lua.ToString( 1 );
            PlayState playState = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
            // Argument 1 is split on commas and each piece parsed on its own; for example, "3,
            // 5,x,7" closes walls 3, 5 and 7, because int.TryParse accepts surrounding spaces and
            // skips the piece "x".
            string[] ids = tmp.Split( new char[] { ',' } );
            foreach (var item in ids)
            {
                int id = 0;
                if ( !int.TryParse( item, out id ) )
                {
                    continue;
                }
                playState.Region.CloseDynamicWallByID(id);
            }

            return 0;
        }

        static int OpenRegionPortal( ILuaState lua )
        {
            string tmp = lua.ToString(1);
            PlayState playState = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
            // Uses the same comma-list parsing as CloseDynamicWallByID; pieces that fail to parse
            // are skipped.
            string[] ids = tmp.Split(new char[] { ',' });
            foreach (var item in ids)
            {
                int id = 0;
                if ( !int.TryParse( item, out id ) )
                {
                    continue;
                }
                RegionPortal p = playState.Region.GetRegionPortal( id );
                // IDs with no portal in this region are skipped silently.
                if (p!=null)
                {
                    p.Open();
                }
            }
            return 0;
        }

        static int CloseRegionPortal( ILuaState lua )
        {
            string tmp = lua.ToString( 1 );
            PlayState playState = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
            string[] ids = tmp.Split( new char[] { ',' } );
            foreach (var item in ids)
            {
                int id = 0;
                if ( !int.TryParse( item, out id ) )
                {
                    continue;
                }
                // Mirrors OpenRegionPortal, calling Close instead of Open on each portal found.
                RegionPortal p = playState.Region.GetRegionPortal( id );
                if (p!=null)
                {
                    p.Close();
                }
            }
            return 0;
        }

        static int GetCurRegionID( ILuaState lua )
        {
            // Reads the globally selected region ID, not the Region object of the play state.
            lua.PushInteger( ChapterGuanKaControl.GetGlobalSelectedRegionID() );
            return 1;
        }

        static int GetPuTongChapterOpenCount( ILuaState lua )
        {
            lua.PushInteger(ChapterGuanKaCommonInfo.PuTongChapterOpenCount());
            return 1;
        }

        static int GetJinYingChapterOpenCount( ILuaState lua )
        {
            lua.PushInteger(ChapterGuanKaCommonInfo.JinYinChapterOpenCount());
            return 1;
        }

        static int GetCurPuTongLastRegionID( ILuaState lua )
        {
            lua.PushInteger(ChapterGuanKaCommonInfo.GetPuTongLastOpenChapterGuanKaID());
            return 1;
        }

        static int GetJinYingLastRegionID( ILuaState lua )
        {
            lua.PushInteger(ChapterGuanKaCommonInfo.GetJinYingLastOpenChapterGuanKaID());
            return 1;
        }

        static int GetCurPuTongHasPassedLastRegionID( ILuaState lua )
        {
            // A stored value of 1000 is pushed to Lua as 0; any other value is pushed unchanged.
            lua.PushInteger(PlayState.mainPlayer.Attribute.LastMainFBNormal == 1000 ? 0 : PlayState.mainPlayer.Attribute.LastMainFBNormal);
            return 1;
        }

        static int GetJinYingHasPassedLastRegionID( ILuaState lua )
        {
            // Same rule as the normal variant, applied to LastMainFBDifficult.
            lua.PushInteger(PlayState.mainPlayer.Attribute.LastMainFBDifficult == 1000 ? 0 : PlayState.mainPlayer.Attribute.LastMainFBDifficult);
            return 1;
        }

		static private int GetCurRegionLevel(ILuaState lua)
		{
            // Looks the play state up by type instead of taking CurrentState.
            PlayState playState = Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
            Region region = playState.Region;

            lua.PushInteger(region.Level);

			return 1;
		}

		static private int GetCurRegionStar(ILuaState lua)
		{
            // Stars come from the player's mFBStarList for the selected level ID; a level with no
            // entry reports 0.
            int regionLevelId = ChapterGuanKaControl.GetGlobalSelectedRegionLevelID();

            int stars = 0;

            if (PlayState.mainPlayer.Attribute.mFBStarList.ContainsKey(regionLevelId))
            {
                stars = PlayState.mainPlayer.Attribute.mFBStarList[regionLevelId].Stars;
            }

            lua.PushInteger(stars);

            return 1;
		}

		static private int GetCurRegionAreaID(ILuaState lua)
		{
			PlayState playState = Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
			Region region = playState.Region;

			lua.PushInteger(region.getLastAreaID());

			return 1;
		}

		static private int GetCurRegionAreaWaveID(ILuaState lua)
		{
			PlayState playState = Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
			Region region = playState.Region;

			lua.PushInteger(region.getLastMonsterWaveID());

			return 1;
		}

		static private int GetRegionStar(ILuaState lua)
		{
            int regionLevelId = lua.ToInteger(1);
            // The level ID divided by 10 (integer division) is compared with the last open normal
            // chapter level ID. For example, ID 125 gives 12, and if that ID is 11 the function
            // pushes -1 instead of a star count.
            if ( regionLevelId / 10 > ChapterGuanKaCommonInfo.GetPuTongLastOpenChapterGuanKaID() )
            {
                lua.PushInteger(-1);
                return 1;
            }

            int stars = 0;

            // Past the check, a level missing from mFBStarList reports 0 stars.
            if (PlayState.mainPlayer.Attribute.mFBStarList.ContainsKey(regionLevelId))
            {
                stars = PlayState.mainPlayer.Attribute.mFBStarList[regionLevelId].Stars;
            }

            lua.PushInteger(stars);

            return 1;
		}

        static int BackToDaTing( ILuaState lua )
        {
            // Only sets the static flag; nothing is pushed and no state change happens here.
            BackToDatingInNormalFB = true;
            return 0;
        }

        static int GetTotalChapter_Level_StarCount( ILuaState lua )
        {
            int chapter = lua.ToInteger( 1 );
            int level = lua.ToInteger( 2 );

            // The level integer is cast to EFBRegionLevel without a range check.
            lua.PushInteger(ChapterGuanKaCommonInfo.GetChapterXinJi(chapter, (EFBRegionLevel)level));
            return 1;
        }


         //当前位置选中的主将
        static private int GetCurMainCommander(ILuaState lua)
        {
            PlayState playState = Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
            // Unit in the main-commander formation slot of the battle controller, or nil when the
            // slot is empty.
            Unit unit = playState.BattleController.GetMyWuJiang(eFormationJob.EFJ_MainCommander);

            if (unit != null)
            {
                lua.PushLightUserData(unit);
            }
            else
            {
                lua.PushNil();
            }

            return 1;
        }

        static private int GetCurPioneer1(ILuaState lua)
        {
            PlayState playState = Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
            BaseController ctrler = playState.BattleController;

            // Same pattern for the first pioneer slot; GetMyWuJiang is called once to test and
            // again to fetch.
            if (ctrler.GetMyWuJiang(eFormationJob.EFJ_PioneerCommander_1) != null)
            {
                Unit unit = ctrler.GetMyWuJiang(eFormationJob.EFJ_PioneerCommander_1);

                lua.PushLightUserData(unit);
            }
            else
            {
                lua.PushNil();
            }
            return 1;
        }

        static private int GetCurPioneer2(ILuaState lua)
        {
            PlayState playState = Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
            BaseController ctrler = playState.BattleController;

            if (ctrler.GetMyWuJiang(eFormationJob.EFJ_PioneerCommander_2) != null)
            {
                Unit unit = ctrler.GetMyWuJiang(eFormationJob.EFJ_PioneerCommander_2);

                lua.PushLightUserData(unit);
            }
            else
            {
                lua.PushNil();
            }
            return 1;
        }

        static private int GetCurBackUp1(ILuaState lua)
        {
            PlayState playState = Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
            // Backup slots follow the main-commander pattern: a unit or nil.
            Unit unit = playState.BattleController.GetMyWuJiang(eFormationJob.EFJ_BackUp_1);

            if (unit != null)
            {
                lua.PushLightUserData(unit);
            }
            else
            {
                lua.PushNil();
            }

            return 1;
        }

        static private int GetCurBackUp2(ILuaState lua)
        {
            PlayState playState = Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
            Unit unit = playState.BattleController.GetMyWuJiang(eFormationJob.EFJ_BackUp_2);

            if (unit != null)
            {
                lua.PushLightUserData(unit);
            }
            else
            {
                lua.PushNil();
            }

            return 1;
        }

        static private int GetSpecialMonsterList(ILuaState lua)
        {
            string monName = lua.ToString(1);
            System.Collections.Generic.List<int> unitIdList = new System.Collections.Generic.List<int>();
            
            // Scans the nearby units and collects the Id of each monster whose OriName equals
            // argument 1.
            var aroundUnitDic = UnitManager.GetSingleton().GetAroundUnit();
            foreach (var item in aroundUnitDic)
            {
                
                // The as-cast to Monster follows the UT_Monster check, so it is only reached for
                // monster units.
                if ((UnitType.UT_Monster == item.Value.GetType()) && (monName == (item.Value as Monster).Attribute.mMonsterProperty.OriName))
                {
                    unitIdList.Add(item.Value.Id);
                }
            }

            // Lua receives the C# List<int> itself as light userdata, not a Lua table; when
            // nothing matches, the list is empty.
            lua.PushLightUserData(unitIdList);

            return 1;
        }

        static private int OpenWarning(ILuaState lua)
        {
            NewUIModulesManager.GetSingleton().GetUIModules<WarningUI>().Open();
            return 0;
        }

        static private int GetBattleFinishState(ILuaState lua)
        {
            // The real win flag is reported only in the play state, in a PVE battle, with a
            // current finish module; every other case pushes true.
            if (GameStateType.GS_Play == Singleton<GameStateManager>.GetSingleton().CurrentState.GetStateType() &&
                BattleType.BTTYPE_PVE ==
                (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController.GetType())
            {
                // The PVE check above comes before this cast to the concrete BattleController
                // class.
                BattleController bc = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController as BattleController;

                if (null != bc.mBattleFinish.mCurFinishModule)
                {
                    lua.PushBoolean(bc.mBattleFinish.mCurFinishModule.mWin);
                    return 1;
                }                
            }

            lua.PushBoolean(true);
            return 1;
        }

        static int AreaState( ILuaState lua )
        {
            int areaid = lua.ToInteger( 1 );
            int state = 0;
            Area a;
            // The && short-circuits, so the PlayState cast only happens in the play state; an
            // unknown area ID or any other state pushes 0.
            if ( GameStateType.GS_Play == Singleton<GameStateManager>.GetSingleton().CurrentState.GetStateType() &&
                (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).Region.mAreas.TryGetValue( areaid, out a ) )
            {
                // The area's State enum is pushed as its integer value.
                state = (int)( a.State );

            }
            lua.PushInteger(state);
            return 1;
        }

        static int AreaTriggeredUnit( ILuaState lua )
        {
            int areaid = lua.ToInteger( 1 );
            Unit u = null;
            Area a;
            if ( GameStateType.GS_Play == Singleton<GameStateManager>.GetSingleton().CurrentState.GetStateType() &&
                (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).Region.mAreas.TryGetValue( areaid, out a ) )
            {

                // The unit recorded as having triggered the area; it may still be null, in which
                // case nil is pushed.
                u = a.mTriggeredUnit;

            }
            if (u!=null)
            {
                lua.PushLightUserData( u );
            }
            else
            {
                lua.PushNil();
            }
            return 1;
        }

        static int IsJJCIsJiaoXue( ILuaState lua )
        {
           // The arena flag and IDs come straight from the main player's mArenaInfo, with no
           // play-state check.
           lua.PushBoolean(PlayState.mainPlayer.mCompleteMember.mArenaInfo.IsJiaoXue);

            return 1;
        }

        static int JJCJiaoXueGuanKaId( ILuaState lua )
        {
            lua.PushInteger(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJiaoXueGuanKaId);
            return 1;
        }

        static int JJCPassMaxGuanKaId( ILuaState lua )
        {
            lua.PushInteger( PlayState.mainPlayer.mCompleteMember.mArenaInfo.JiaoXuePass);

            return 1;
        }

        static int GetCurRegionType( ILuaState lua )
        {
            // Region type is derived from the static regionResId; GetPreRegionType uses
            // preRegionResId instead.
            PublicEnum.ERegionType tp = Region.getRegionType( PlayState.regionResId );
            lua.PushInteger( ( int )( tp ) );

            return 1;
        }

        static int GetPreRegionType( ILuaState lua )
        {
            PublicEnum.ERegionType tp = Region.getRegionType( PlayState.preRegionResId );
            lua.PushInteger( ( int )( tp ) );

            return 1;
        }




        static int TriggerEnviroment( ILuaState lua )
        {
            string resPath = lua.ToString( 1 );

            // The resource path from argument 1 is passed to Region.TriggerEnviroment unchanged.
            Region.TriggerEnviroment( resPath );

            return 0;
        }

        static int GetGlobalIDDeadCount( ILuaState lua )
        {
            int globalid = lua.ToInteger( 1 );

            int count = 0;

            // Deaths counted per global ID in the current region; an ID never recorded reports 0.
            // CurrentState is not checked, so this throws outside the play state.
            if ( ( Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState ).Region.mGlobalIDDeadCount.TryGetValue( globalid, out count ) )
            {
                lua.PushInteger( count );
            }
            else
            {
                lua.PushInteger( 0 );
            }

            return 1;
        }

        static int GetMonsterByGID( ILuaState lua )
        {
            int globalid = lua.ToInteger( 1 );

            // Returns the first monster with the global ID found in GetAllUnits; unlike
            // MonsterTip, the added units are not searched.
            foreach ( var item in UnitManager.GetSingleton().GetAllUnits() )
            {
                if ( item.Value.GetType() == UnitType.UT_Monster )
                {
                    Monster mon = item.Value as Monster;

                    if ( mon.mGKGlobalID == globalid )
                    {
                        lua.PushLightUserData( mon );

                        return 1;
                    }
                }
            }

            lua.PushNil();

            return 1;
        }

        static int GlobalRemoveBuff( ILuaState lua )
        {
            int id = lua.ToInteger( 1 );

            // Removes the buff with the given ID from every non-null unit of any type, not just
            // monsters.
            foreach ( var item in UnitManager.GetSingleton().GetAllUnits() )
            {
                if ( item.Value != null )
                {
                    item.Value.RemoveBuff( id );
                }
            }

            return 0;
        }  

         
	}
}
