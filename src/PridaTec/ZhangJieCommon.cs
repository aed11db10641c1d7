/*
 * Works out chapter and stage progress for the normal and elite campaigns, and decides which stage
 * the stage-select UI opens on. Stages are coded as chapter*1000+stage, and a level ID adds a
 * difficulty digit (1 normal, 2 elite), so chapter 3 stage 2 on normal is 30021.
 * ChapterGuanKaCommonInfo derives stars, passed state and the next open stage from the main
 * player's cleared-stage records and config tables. ChapterGuanKaControl holds the shared static
 * selection per difficulty and clears it on region changes through SynSelectedValue. It fills that
 * selection in OpenGuanKa before opening NewZhangJieUI, and it answers the new-stage and
 * new-chapter checks.
 */
using System;
using NetProto;
using UnityEngine;

namespace PridaTec
{
	public class ChapterGuanKaCommonInfo
	{
		/// <summary>
		/// Star count of one level ID (stage*10+difficulty); a level with no star record counts as
		/// 0.
		/// </summary>
		public static int GetGuanKaXinJi(int guanKaID)
		{
			FBStarInfo fBStarInfo;
			if (PlayState.mainPlayer.Attribute.mFBStarList.TryGetValue(guanKaID, out fBStarInfo))
			{
				return fBStarInfo.Stars;
			}
			return 0;
		}
		
		/// <summary>
		/// Sums stars over one chapter for one difficulty; a level without a star record adds
		/// nothing, and any difficulty other than normal or elite yields 0.
		/// </summary>
		public static int GetChapterXinJi(int chapterID, EFBRegionLevel puTongOrJinYing)
		{
			int totalStars = 0;
			if (EFBRegionLevel.EFBRL_NORMAL == puTongOrJinYing)
			{
				// Normal stages are numbered 1..count, so chapter 3 stage 2 becomes level
				// (3*1000+2)*10+1 = 30021.
				for (int i = 1; i <= RegionPropertyCfgMgr.GetSingleton().GetPuTongGuanKaCount(chapterID); i++)
				{
					int levelID = (chapterID * 1000 + i) * 10 + 1;
					FBStarInfo fBStarInfo;
					if (PlayState.mainPlayer.Attribute.mFBStarList.TryGetValue(levelID, out fBStarInfo))
					{
						totalStars += fBStarInfo.Stars;
					}
				}
			}
			else if (EFBRegionLevel.EFBRL_DIFFICET == puTongOrJinYing)
			{
                // Elite stages are taken from the config list of stage IDs (chapter*1000+stage)
                // rather than counted 1..n, and each gets the elite digit 2.
                System.Collections.Generic.List<int> jinYingGuanKaID = RegionPropertyCfgMgr.GetSingleton().GetJinYingGuanKaID(chapterID);
				for (int j = 0; j < jinYingGuanKaID.Count; j++)
				{
					int levelID = jinYingGuanKaID[j] * 10 + 2;
					FBStarInfo fBStarInfo2;
					if (PlayState.mainPlayer.Attribute.mFBStarList.TryGetValue(levelID, out fBStarInfo2))
					{
						totalStars += fBStarInfo2.Stars;
					}
				}
			}
			return totalStars;
		}
		
		/// <summary>
		/// Level 0 counts as passed. Otherwise the last digit picks which cleared record to
		/// compare: 30021 gives stage 3002, which is passed when LastMainFBNormal is at least 3002.
		/// A level ending in any digit other than 1 or 2 is never passed.
		/// </summary>
		public static bool GuanKaHasPassed(int gaunKaId)
		{
			if (gaunKaId == 0)
			{
				return true;
			}
			int stageID = gaunKaId / 10;
			if (1 == gaunKaId % 10)
			{
				return stageID <= PlayState.mainPlayer.Attribute.LastMainFBNormal;
			}
			return 2 == gaunKaId % 10 && stageID <= PlayState.mainPlayer.Attribute.LastMainFBDifficult;
		}
		
		/// <summary>
		/// Returns the stage ID to play next in the normal campaign, derived from the last cleared
		/// normal stage.
		/// </summary>
		public static int GetPuTongLastOpenChapterGuanKaID()
		{
			int chapter = PlayState.mainPlayer.Attribute.LastMainFBNormal / 1000;
			int stage = PlayState.mainPlayer.Attribute.LastMainFBNormal % 1000;
			// No normal stage cleared yet, so the result is chapter 1 stage 1.
			if (chapter <= 0)
			{
				return 1001;
			}
			// If the chapter's last stage is cleared, the result moves to stage 1 of the next
			// chapter only when that chapter is within ChapterMaxOpenedID and the player meets its
			// level and arena requirements. For example, 2010 in a 10-stage chapter with 3
			// chapters opened and the requirements met gives 3001. Otherwise the result stays on
			// the cleared final stage, and OpenGuanKa detects this through GuanKaHasPassed.
			if (RegionPropertyCfgMgr.GetSingleton().GetPuTongGuanKaCount(chapter) == stage)
			{
				if (chapter < ChapterConfigManager.GetSingleton().ChapterMaxOpenedID)
				{
                    ChapterConfig chapterConfig = ChapterConfigManager.GetSingleton().GetChapterConfig(chapter + 1);
					if ((PlayState.mainPlayer.Attribute.mLevel >= chapterConfig.mOpenLevel) && (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mMaxStage + 1 >= chapterConfig.mOpenDuanWei))
					{
						chapter++;
						stage = 1;
					}
				}
			}
			else if (RegionPropertyCfgMgr.GetSingleton().GetPuTongGuanKaCount(chapter) > stage && stage > 0)
			{
				// Mid-chapter the next stage is returned, so 2005 in a 10-stage chapter gives
				// 2006; a stage of 0 or one beyond the count is left unchanged.
				stage++;
			}
			int stageID = chapter * 1000 + stage;
			// The result is clamped between 1001 and stage 10 of the highest opened chapter.
			if (stageID < 1001)
			{
				stageID = 1001;
			}
			if (stageID > ChapterConfigManager.GetSingleton().ChapterMaxOpenedID * 1000 + 10)
			{
				stageID = ChapterConfigManager.GetSingleton().ChapterMaxOpenedID * 1000 + 10;
			}
			return stageID;
		}
		
		/// <summary>
		/// Elite version of GetPuTongLastOpenChapterGuanKaID, gated by opening condition 7. It
		/// returns -1 while elite play is locked, and callers that divide by 1000 read that as
		/// chapter 0.
		/// </summary>
		public static int GetJinYingLastOpenChapterGuanKaID()
		{
			OpeningCondition openingConditionById = OpeningConditionProperty.GetSingleton().GetOpeningConditionById(7);
			if (CommonUtils.ReachCondition(openingConditionById.gKCondition, openingConditionById.levelCondition, openingConditionById.arenaStage, openingConditionById.victoryCount, true, 0))
			{
				int lastMainFBNormal = PlayState.mainPlayer.Attribute.LastMainFBNormal;
				int normalChapter = lastMainFBNormal / 1000;
				int normalStage = lastMainFBNormal % 1000;
				int eliteChapter = PlayState.mainPlayer.Attribute.LastMainFBDifficult / 1000;
				int eliteStage = PlayState.mainPlayer.Attribute.LastMainFBDifficult % 1000;
				// With no elite stage cleared, the result is the first configured elite stage of
				// chapter 1.
				if (eliteChapter >= 1)
				{
                    System.Collections.Generic.List<int> jinYingGuanKaID = RegionPropertyCfgMgr.GetSingleton().GetJinYingGuanKaID(eliteChapter);
					// Finds the position of the last cleared elite stage in its chapter's list. If
					// the stage is not listed, the index is -1 and the else branch picks the
					// list's first entry.
					int eliteIndex = jinYingGuanKaID.FindIndex((int x) => x == PlayState.mainPlayer.Attribute.LastMainFBDifficult);
					if (eliteIndex == jinYingGuanKaID.Count - 1)
					{
						bool openNextChapter = false;
						// Elite chapter N+1 opens once normal chapter N+1 is fully cleared. That
						// holds when normal progress is at least two chapters ahead, or exactly
						// one ahead with its last stage cleared. If neither holds, eliteStage
						// keeps the cleared final stage.
						if (eliteChapter < normalChapter - 1)
						{
							openNextChapter = true;
						}
						if (eliteChapter == normalChapter - 1 && RegionPropertyCfgMgr.GetSingleton().GetPuTongGuanKaCount(normalChapter) == normalStage)
						{
							openNextChapter = true;
						}
						if (openNextChapter)
						{
							eliteChapter++;
							jinYingGuanKaID = RegionPropertyCfgMgr.GetSingleton().GetJinYingGuanKaID(eliteChapter);
							// Only the stage part of the list entry is kept; the chapter part
							// comes from eliteChapter.
							eliteStage = jinYingGuanKaID[0] % 1000;
						}
					}
					else
					{
						eliteStage = jinYingGuanKaID[eliteIndex + 1] % 1000;
					}
					int stageID = eliteChapter * 1000 + eliteStage;
					// The result is never lower than chapter 1's first elite stage.
					if (stageID < RegionPropertyCfgMgr.GetSingleton().GetJinYingGuanKaID(1)[0])
					{
						stageID = RegionPropertyCfgMgr.GetSingleton().GetJinYingGuanKaID(1)[0];
					}
					return stageID;
				}
				return RegionPropertyCfgMgr.GetSingleton().GetJinYingGuanKaID(1)[0];
			}
			else
			{
				return -1;
			}
		}
		
		/// <summary>
		/// Number of open normal chapters, which is the chapter part of the next stage ID.
		/// </summary>
		public static int PuTongChapterOpenCount()
		{
            return ChapterGuanKaCommonInfo.GetPuTongLastOpenChapterGuanKaID() / 1000;
		}
		
		/// <summary>
		/// An elite result of -1 divides to 0 in integer division, so no elite chapter counts as
		/// open while elite play is locked.
		/// </summary>
		public static int JinYinChapterOpenCount()
		{
            return ChapterGuanKaCommonInfo.GetJinYingLastOpenChapterGuanKaID() / 1000;
		}
		
		public static bool PuTongChapterOpen(int chapterID)
		{
            return chapterID <= ChapterGuanKaCommonInfo.PuTongChapterOpenCount();
		}
		
		public static bool JinYingChapterOpen(int chapterID)
		{
			return chapterID <= ChapterGuanKaCommonInfo.JinYinChapterOpenCount();
		}
		
		public static bool ChapterOpen(int chapterID, int nanDu)
		{
			if (1 == nanDu)
			{
                return ChapterGuanKaCommonInfo.PuTongChapterOpen(chapterID);
			}
            return ChapterGuanKaCommonInfo.JinYingChapterOpen(chapterID);
		}
		
		/// <summary>
		/// Compares the stage part of a level ID with the next open stage of its difficulty. A
		/// locked elite campaign returns -1, so every elite level is closed; levels ending in other
		/// digits are never open.
		/// </summary>
		public static bool GuanKaOpen(int guanKaID)
		{
			int stageID = guanKaID / 10;
			if (1 == guanKaID % 10)
			{
                return stageID <= ChapterGuanKaCommonInfo.GetPuTongLastOpenChapterGuanKaID();
			}
            return 2 == guanKaID % 10 && stageID <= ChapterGuanKaCommonInfo.GetJinYingLastOpenChapterGuanKaID();
		}


    }

    public class ChapterGuanKaControl
	{
		/// <summary>
		/// Reason the stage UI is opened. OpenGuanKa uses it to decide whether the caller's chapter
		/// and stage replace the computed selection.
		/// </summary>
		public enum OpenGuanKaType
		{
			Normal,
			HuoQuWuPing,
			RenWu,

			TongGuanSelf = Normal,	// opened by the player to push on, not to fetch an item or for a task
		}
		
		public static ChapterGuanKaControl.OpenGuanKaType mOpenGuanKaType = ChapterGuanKaControl.OpenGuanKaType.Normal;
		
		/// <summary>
		/// Selected chapter per difficulty, indexed by the difficulty value: slot 1 is normal and
		/// slot 2 is elite. A value of -1 means no selection, and ClearCurSelectInfo leaves slot 0
		/// as it is.
		/// </summary>
		public static int[] mCurSelectChapterID = new int[]
		{
			0,
			-1,
			-1
		};
		
		public static int[] mCurSelectGuanKaID = new int[]
		{
			0,
			-1,
			-1
		};

        /// <summary>
        /// The mCurJianTou arrays copy the selection each time OpenGuanKa recomputes it. With
        /// HuoQuWuPing, only the requested difficulty keeps a value and the other slot becomes -1.
        /// </summary>
        public static int[] mCurJianTouChapterID = new int[]
		{
			0,
			-1,
			-1
		};
		
		public static int[] mCurJianTouGuanKaID = new int[]
		{
			0,
			-1,
			-1
		};
		
		public static EFBRegionLevel mCurSelectNanDu = EFBRegionLevel.EFBRL_NORMAL;
		
		/// <summary>
		/// Set on entering a non-main-city region. OpenGuanKa keeps an earlier selection only while
		/// this is true.
		/// </summary>
		public static bool mLastSelectGuanKaHasPassed = false;
		
		public static int GetGlobalSelectedChapterID()
		{
			return ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu];
		}
		
		/// <summary>
		/// The new-user instance and the parkour, outdoor and ZHAOCHA battles return fixed region
		/// IDs. Otherwise the result is the selected chapter*1000+stage for the current difficulty,
		/// so chapter 3 stage 2 gives 3002.
		/// </summary>
		public static int GetGlobalSelectedRegionID()
		{
            PlayState playState = GameStateManager.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
			if (playState != null && playState.Region != null && Region.getRegionType(playState.Region.ID) == PublicEnum.ERegionType.ERT_NEWUSER_FB)
			{
				return 1000;
			}
			if (playState != null && playState.BattleController != null && playState.BattleController.GetType() == BattleType.BTTYPE_PARKOUR)
			{
				return 100;
			}
			if (playState != null && playState.BattleController != null && playState.BattleController.GetType() == BattleType.BTTYPE_OUTDOOR)
			{
				return 51;
			}
			if (playState != null && playState.BattleController != null && playState.BattleController.GetType() == BattleType.BTTYPE_ZHAOCHA)
			{
				return 120;
			}
			return ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] * 1000 + ChapterGuanKaControl.mCurSelectGuanKaID[(int)ChapterGuanKaControl.mCurSelectNanDu];
		}
		
		/// <summary>
		/// Adds the difficulty digit, so 3002 on normal becomes 30021, the format GuanKaHasPassed
		/// reads.
		/// </summary>
		public static int GetGlobalSelectedRegionLevelID()
		{
			return ChapterGuanKaControl.GetGlobalSelectedRegionID() * 10 + (int)ChapterGuanKaControl.mCurSelectNanDu;
		}
		
		/// <summary>
		/// Entering a non-main-city region records whether the selected level was already passed
		/// and keeps the selection. Otherwise the selection is cleared, unless the previous region
		/// was the arena with IsJiaoXue set, BackToDatingInNormalFB false and type NONE. With no
		/// main player, everything is reset.
		/// </summary>
		public static void SynSelectedValue(uint regionResId = 0u, uint preRegionResId = 0u, PlayState.returnMainCity type = PlayState.returnMainCity.NONE)
		{
			if (PlayState.mainPlayer != null)
			{
				if (regionResId != 0u && PublicEnum.ERegionType.ERT_MainCity != Region.getRegionType(regionResId))
				{
					ChapterGuanKaControl.mLastSelectGuanKaHasPassed = ChapterGuanKaCommonInfo.GuanKaHasPassed(ChapterGuanKaControl.GetGlobalSelectedRegionLevelID());
					return;
				}
				if (Region.getRegionType(preRegionResId) != PublicEnum.ERegionType.ERT_ARENA || !PlayState.mainPlayer.mCompleteMember.mArenaInfo.IsJiaoXue || API_Region.BackToDatingInNormalFB || type != PlayState.returnMainCity.NONE)
				{
					ChapterGuanKaControl.ClearCurSelectInfo();
					return;
				}
			}
			else
			{
				ChapterGuanKaControl.mLastSelectGuanKaHasPassed = false;
				ChapterGuanKaControl.ClearCurSelectInfo();
			}
		}
		
		/// <summary>
		/// Only slots 1 and 2 are reset.
		/// </summary>
		public static void ClearCurSelectInfo()
		{
			ChapterGuanKaControl.mCurSelectChapterID[1] = (ChapterGuanKaControl.mCurSelectChapterID[2] = -1);
			ChapterGuanKaControl.mCurSelectGuanKaID[1] = (ChapterGuanKaControl.mCurSelectGuanKaID[2] = -1);
			ChapterGuanKaControl.mCurJianTouChapterID[1] = (ChapterGuanKaControl.mCurJianTouChapterID[2] = -1);
			ChapterGuanKaControl.mCurJianTouGuanKaID[1] = (ChapterGuanKaControl.mCurJianTouGuanKaID[2] = -1);
			ChapterGuanKaControl.mCurSelectNanDu = EFBRegionLevel.EFBRL_NORMAL;
			ChapterGuanKaControl.mLastSelectGuanKaHasPassed = false;
		}
		
		/// <summary>
		/// Fills the per-difficulty selection and then opens NewZhangJieUI; chapterID, guanKaID and
		/// nanDu are used only for HuoQuWuPing and RenWu.
		/// </summary>
		public static void OpenGuanKa(ChapterGuanKaControl.OpenGuanKaType openType, int chapterID = 1, int guanKaID = 1, EFBRegionLevel nanDu = EFBRegionLevel.EFBRL_NORMAL)
		{
			ChapterGuanKaControl.mOpenGuanKaType = openType;
			// This UI flag forces normal difficulty for the override below.
			if (NewUIModulesManager.GetSingleton().GetUIModules<NewZhangJieUI>().mPersistenLogicMember.mCloseSpecificFightJingYing)
			{
				nanDu = EFBRegionLevel.EFBRL_NORMAL;
			}
			// When no passed stage was being replayed, both difficulties point at their next open
			// stage. If that stage is already passed because the next chapter is not yet
			// available, normal falls back to stage 1 and elite to the chapter's first elite
			// stage.
			if (!ChapterGuanKaControl.mLastSelectGuanKaHasPassed)
			{
                int puTongLastOpenChapterGuanKaID = ChapterGuanKaCommonInfo.GetPuTongLastOpenChapterGuanKaID();
				ChapterGuanKaControl.mCurSelectChapterID[1] = puTongLastOpenChapterGuanKaID / 1000;
				ChapterGuanKaControl.mCurSelectGuanKaID[1] = puTongLastOpenChapterGuanKaID % 1000;
                if (ChapterGuanKaCommonInfo.GuanKaHasPassed(puTongLastOpenChapterGuanKaID * 10 + 1))
				{
					ChapterGuanKaControl.mCurSelectGuanKaID[1] = 1;
				}
                int jinYingLastOpenChapterGuanKaID = ChapterGuanKaCommonInfo.GetJinYingLastOpenChapterGuanKaID();
				ChapterGuanKaControl.mCurSelectChapterID[2] = jinYingLastOpenChapterGuanKaID / 1000;
				ChapterGuanKaControl.mCurSelectGuanKaID[2] = jinYingLastOpenChapterGuanKaID % 1000;
                if (ChapterGuanKaCommonInfo.GuanKaHasPassed(jinYingLastOpenChapterGuanKaID * 10 + 2))
				{
					ChapterGuanKaControl.mCurSelectGuanKaID[2] = RegionPropertyCfgMgr.GetSingleton().GetJinYingGuanKaID(ChapterGuanKaControl.mCurSelectChapterID[2])[0] % 1000;
				}
			}
			else if (EFBRegionLevel.EFBRL_NORMAL == ChapterGuanKaControl.mCurSelectNanDu)
			{
                // Replaying a passed normal stage keeps the normal selection and refreshes only
                // the elite one; the next branch does the reverse.
                int jinYingLastOpenChapterGuanKaID2 = ChapterGuanKaCommonInfo.GetJinYingLastOpenChapterGuanKaID();
				ChapterGuanKaControl.mCurSelectChapterID[2] = jinYingLastOpenChapterGuanKaID2 / 1000;
				ChapterGuanKaControl.mCurSelectGuanKaID[2] = jinYingLastOpenChapterGuanKaID2 % 1000;
			}
			else if (EFBRegionLevel.EFBRL_DIFFICET == ChapterGuanKaControl.mCurSelectNanDu)
			{
                int puTongLastOpenChapterGuanKaID2 = ChapterGuanKaCommonInfo.GetPuTongLastOpenChapterGuanKaID();
				ChapterGuanKaControl.mCurSelectChapterID[1] = puTongLastOpenChapterGuanKaID2 / 1000;
				ChapterGuanKaControl.mCurSelectGuanKaID[1] = puTongLastOpenChapterGuanKaID2 % 1000;
			}
			else
			{
				Debug.LogException(new Exception("Logic BUG"));
			}
			// mCurJianTou takes the selection of both difficulties before any override.
			ChapterGuanKaControl.mCurJianTouChapterID[1] = ChapterGuanKaControl.mCurSelectChapterID[1];
			ChapterGuanKaControl.mCurJianTouChapterID[2] = ChapterGuanKaControl.mCurSelectChapterID[2];			
			ChapterGuanKaControl.mCurJianTouGuanKaID[1] = ChapterGuanKaControl.mCurSelectGuanKaID[1];
			ChapterGuanKaControl.mCurJianTouGuanKaID[2] = ChapterGuanKaControl.mCurSelectGuanKaID[2];
			// HuoQuWuPing selects the given stage and difficulty. An elite stage number must match
			// a list entry %1000 for that chapter; otherwise the method logs and returns without
			// opening the UI, and the selection written just above stays in place.
			if (ChapterGuanKaControl.OpenGuanKaType.HuoQuWuPing == ChapterGuanKaControl.mOpenGuanKaType)
			{
				ChapterGuanKaControl.mCurSelectChapterID[(int)nanDu] = chapterID;
				ChapterGuanKaControl.mCurSelectGuanKaID[(int)nanDu] = guanKaID;
				if (nanDu == EFBRegionLevel.EFBRL_DIFFICET)
				{
					System.Collections.Generic.List<int> jinYingGuanKaID = RegionPropertyCfgMgr.GetSingleton().GetJinYingGuanKaID(chapterID);
					bool stageInChapter = false;
					for (int i = 0; i < jinYingGuanKaID.Count; i++)
					{
						if (jinYingGuanKaID[i] % 1000 == guanKaID)
						{
							stageInChapter = true;
							break;
						}
					}
					if (!stageInChapter)
					{
						Debug.LogError(string.Format("OpenGuanKa Error Param : openType : {0}   chapterID : {1}     guanKaID : {2}  nanDu : {3}", new object[]
						{
							openType,
							chapterID,
							guanKaID,
							nanDu
						}));
						return;
					}
				}
				// Both slots are set to -1 first, so only the requested difficulty keeps a
				// mCurJianTou value.
				ChapterGuanKaControl.mCurJianTouChapterID[1] = (ChapterGuanKaControl.mCurJianTouChapterID[2] = -1);
				ChapterGuanKaControl.mCurJianTouGuanKaID[1] = (ChapterGuanKaControl.mCurJianTouGuanKaID[2] = -1);
				ChapterGuanKaControl.mCurJianTouChapterID[(int)nanDu] = chapterID;
				ChapterGuanKaControl.mCurJianTouGuanKaID[(int)nanDu] = ChapterGuanKaControl.mCurSelectGuanKaID[(int)nanDu];
				ChapterGuanKaControl.mCurSelectNanDu = nanDu;
			}
			else if (ChapterGuanKaControl.OpenGuanKaType.RenWu == ChapterGuanKaControl.mOpenGuanKaType)
			{
				// RenWu makes the same selection and check but keeps the other difficulty's
				// mCurJianTou values.
				ChapterGuanKaControl.mCurSelectChapterID[(int)nanDu] = chapterID;
				ChapterGuanKaControl.mCurSelectGuanKaID[(int)nanDu] = guanKaID;
				if (nanDu == EFBRegionLevel.EFBRL_DIFFICET)
				{
					System.Collections.Generic.List<int> jinYingGuanKaID2 = RegionPropertyCfgMgr.GetSingleton().GetJinYingGuanKaID(chapterID);
					bool stageInChapter = false;
					for (int j = 0; j < jinYingGuanKaID2.Count; j++)
					{
						if (jinYingGuanKaID2[j] % 1000 == guanKaID)
						{
							stageInChapter = true;
							break;
						}
					}
					if (!stageInChapter)
					{
						Debug.LogError(string.Format("OpenGuanKa Error Param : openType : {0}   chapterID : {1}     guanKaID : {2}  nanDu : {3}", new object[]
						{
							openType,
							chapterID,
							guanKaID,
							nanDu
						}));
						return;
					}
				}
				ChapterGuanKaControl.mCurJianTouChapterID[(int)nanDu] = chapterID;
				ChapterGuanKaControl.mCurJianTouGuanKaID[(int)nanDu] = ChapterGuanKaControl.mCurSelectGuanKaID[(int)nanDu];
				ChapterGuanKaControl.mCurSelectNanDu = nanDu;
			}
			NewUIModulesManager.GetSingleton().GetUIModules<NewZhangJieUI>().Open();
		}
		
		public static bool HasNewGuanKa()
		{
			return ChapterGuanKaControl.HasNewGuanKa(HunsiEnterUI.OpenSys.NormalFB) || ChapterGuanKaControl.HasNewGuanKa(HunsiEnterUI.OpenSys.JingyingFB);
		}
		
		/// <summary>
		/// True when the difficulty's opening condition is met, its next open stage is not yet
		/// passed, and mCurTiLi covers that difficulty's cost.
		/// </summary>
		public static bool HasNewGuanKa(HunsiEnterUI.OpenSys type)
		{
			OpeningCondition openingConditionById = OpeningConditionProperty.GetSingleton().GetOpeningConditionById((int)type);
			if (CommonUtils.ReachCondition(openingConditionById.gKCondition, openingConditionById.levelCondition, openingConditionById.arenaStage, openingConditionById.victoryCount, true, 0))
			{
				int chapterGuanKaID = (HunsiEnterUI.OpenSys.NormalFB == type) ? ChapterGuanKaCommonInfo.GetPuTongLastOpenChapterGuanKaID() : ChapterGuanKaCommonInfo.GetJinYingLastOpenChapterGuanKaID();
                if (!ChapterGuanKaCommonInfo.GuanKaHasPassed(chapterGuanKaID * 10 + ((HunsiEnterUI.OpenSys.NormalFB == type) ? 1 : 2)))
				{
					long curTiLi = PlayState.mainPlayer.Attribute.mCurTiLi;
					long cost;
					if (type == HunsiEnterUI.OpenSys.NormalFB)
					{
                        cost = GlobalSetup.GetSingleton().mNormalCostEnery;
					}
					else
					{
                        cost = GlobalSetup.GetSingleton().mHardCostEnery;
					}
					if (curTiLi >= cost)
					{
						return true;
					}
				}
			}
			return false;
		}
		
		public static bool HasNewChapter()
		{
            return ChapterGuanKaControl.HasNewChapter(HunsiEnterUI.OpenSys.NormalFB) || ChapterGuanKaControl.HasNewChapter(HunsiEnterUI.OpenSys.JingyingFB);
		}
		
		/// <summary>
		/// A chapter counts as new when its first stage is unpassed and its number is above the
		/// count stored in player variable ZJHD_1 or ZJHD_2; a value that does not parse counts as
		/// 0.
		/// </summary>
		public static bool HasNewChapter(HunsiEnterUI.OpenSys type)
		{
			OpeningCondition openingConditionById = OpeningConditionProperty.GetSingleton().GetOpeningConditionById((int)type);
			if (CommonUtils.ReachCondition(openingConditionById.gKCondition, openingConditionById.levelCondition, openingConditionById.arenaStage, openingConditionById.victoryCount, true, 0))
			{
				if (HunsiEnterUI.OpenSys.NormalFB == type)
				{
                    int openCount = ChapterGuanKaCommonInfo.PuTongChapterOpenCount();
                    // (openCount*1000+1)*10+1 is stage 1 of the open chapter on normal, for
                    // example 30011 for chapter 3.
                    if (!ChapterGuanKaCommonInfo.GuanKaHasPassed((openCount * 1000 + 1) * 10 + 1))
					{
						int announcedCount;
						if (!int.TryParse(PlayState.mainPlayer.GetPlayerVaris("ZJHD_1"), out announcedCount))
						{
							announcedCount = 0;
						}
						if (openCount > announcedCount)
						{
							return true;
						}
					}
				}
				else
				{
                    int openCount = ChapterGuanKaCommonInfo.JinYinChapterOpenCount();
					System.Collections.Generic.List<int> jinYingGuanKaID = RegionPropertyCfgMgr.GetSingleton().GetJinYingGuanKaID(openCount);
                    // An empty elite list for the chapter means there is no new chapter.
                    if (jinYingGuanKaID.Count > 0 && !ChapterGuanKaCommonInfo.GuanKaHasPassed(jinYingGuanKaID[0] * 10 + 2))
					{
						int announcedCount;
						if (!int.TryParse(PlayState.mainPlayer.GetPlayerVaris("ZJHD_2"), out announcedCount))
						{
							announcedCount = 0;
						}
						if (openCount > announcedCount)
						{
							return true;
						}
					}
				}
			}
			return false;
		}
	}
}
