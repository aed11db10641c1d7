/*
 * Lets Lua scripts read and change the main player's state, heroes, arena records and live battle
 * units through UniLua. OpenLib builds one Lua table that maps names to the private static
 * functions. Each function follows the Lua C-function convention: it reads arguments from stack
 * slots 1..n, reads or changes global game state, pushes any results and returns how many values
 * it pushed. The global state it uses is PlayState.mainPlayer, the UnitManager unit dictionary,
 * the current PlayState's BattleController and UI module singletons. The battle helpers scan every
 * unit and filter it by unit type, team, death and active flags. The only state kept here is a
 * pending monster buff: AddSpecialMonsterBuff(lua) records it and applies it once, Update
 * reapplies it on a timer, and ClearSpecialMonsterBuff turns it off.
 */
using System;
using System.Collections.Generic;
using NetProto;
using UniLua;
using UnityEngine;

namespace PridaTec {

    public class API_MainPlayer {

		/// <summary>
		/// Library name constant; OpenLib does not read it itself.
		/// </summary>
		public const string LIB_NAME = "API_MainPlayer";
		/// <summary>
		/// Library opener in the Lua convention: L_NewLib creates a fresh table holding every
		/// name/function pair below and leaves it on the stack top, and the return of 1 reports
		/// that single table to the caller. The Lua name "SetPlayerVaris" is bound to
		/// SetPlayerVarisDelay, so both names run the same code.
		/// </summary>
		public static int OpenLib(ILuaState lua)
		{
			NameFuncPair[] funcs = {
				new NameFuncPair("GetPlayerVaris", GetPlayerVaris),
				new NameFuncPair("SetPlayerVaris", SetPlayerVarisDelay),
				new NameFuncPair("SetPlayerVarisDelay", SetPlayerVarisDelay),
				new NameFuncPair("DeletePlayerVaris", DeletePlayerVaris),
				new NameFuncPair("GetGoodsCount", GetGoodsCount),
				new NameFuncPair("Valid", Valid),
				new NameFuncPair("GetOnceTaskCanGetPricedCount", GetOnceTaskCanGetPricedCount),
				new NameFuncPair("GetDailyTaskCanGetPricedCount", GetDailyTaskCanGetPricedCount),
				new NameFuncPair("GetWuJiangStar", GetWuJiangStar),
				new NameFuncPair("GetWuJiangJieDuan", GetWuJiangJieDuan),
				new NameFuncPair("WuJiangExist", WuJiangExist),
				new NameFuncPair("GetWuJiangSkillLevel", GetWuJiangSkillLevel),
				new NameFuncPair("GetPVEEmBattleInfo", GetPVEEmBattleInfo),
				new NameFuncPair("GetWNSPCount", GetWNSPCount),
				new NameFuncPair("GetCreateRole", GetCreateRole),
				new NameFuncPair("GetJinBi", GetJinBi),
				new NameFuncPair("GetMainPlayerLevel", GetMainPlayerLevel),
				new NameFuncPair("GetArenaInputMode", GetArenaInputMode),
				new NameFuncPair("GetHunShiCurJinJieLevel", GetHunShiCurJinJieLevel),
				new NameFuncPair("GetHunShiCurJinJieWeiZhi", GetHunShiCurJinJieWeiZhi),
				new NameFuncPair("GetBuZhenWuJiang", GetBuZhenWuJiang),
				new NameFuncPair("GetChapterBaoXiangState", GetChapterBaoXiangState),
				new NameFuncPair("GetHunsiGuHuaLevl", GetHunsiGuHuaLevl),
				new NameFuncPair("GetHunsiQHLvele", GetHunsiQHLvele),
				new NameFuncPair("GetWuJiangByBuffID", GetWuJiangByBuffID),
				new NameFuncPair("GetKwJinJieLevel", GetKwJinJieLevel),
				new NameFuncPair("MingJiangValid", MingJiangValid),
				new NameFuncPair("SetTemplateEmBattle", SetTemplateEmBattle),
				new NameFuncPair("FullEnergy", FullEnergy),
				new NameFuncPair("MonsterMingJiangValid", MonsterMingJiangValid),
				new NameFuncPair("SetTemplateEmBattleJustSpecialMainCommander", SetTemplateEmBattleJustSpecialMainCommander),
				new NameFuncPair("AddSpecialWuJiangBuff", AddSpecialWuJiangBuff),
				new NameFuncPair("RemoveSpecialWuJiangBuff", RemoveSpecialWuJiangBuff),
				new NameFuncPair("GetWuJiangNearestSpecialMonster", GetWuJiangNearestSpecialMonster),
				new NameFuncPair("AddSpecialMonsterBuff", AddSpecialMonsterBuff),
				new NameFuncPair("WuJiangOnBattle", WuJiangOnBattle),
				new NameFuncPair("GetWuJiang", GetWuJiang),
				new NameFuncPair("GetArenaBattleCnt", GetArenaBattleCnt),
				new NameFuncPair("GetArenaFunBattleCnt", GetArenaFunBattleCnt),
				new NameFuncPair("GetArenaCurStage", GetArenaCurStage),
				new NameFuncPair("ArenaStageAwardIsGot", ArenaStageAwardIsGot),
				new NameFuncPair("IsCanGetJFAward", IsCanGetJFAward),
				new NameFuncPair("SetRobotJiHuoOpen", SetRobotJiHuoOpen),
				new NameFuncPair("GetZhangJieBaoXiangState", GetZhangJieBaoXiangState),
				new NameFuncPair("SetRobotJiHuoOpen", SetRobotJiHuoOpen),
				new NameFuncPair("ImmediatelyRobotJiHuo", ImmediatelyRobotJiHuo),
				new NameFuncPair("GetEmWuJiang", GetEmWuJiang),
				new NameFuncPair("GetWuJiangOnBattleByPos", GetWuJiangOnBattleByPos),
				new NameFuncPair("IsCanCallCardByZHJ", IsCanCallCardByZHJ),
				new NameFuncPair("GetAutoBattleState", GetAutoBattleState),
				new NameFuncPair("KillWuJiang", KillWuJiang),
				new NameFuncPair("GetNewHeroShowUI", GetNewHeroShowUI),
				new NameFuncPair("SetAutoBattleState", SetAutoBattleState),
				new NameFuncPair("GetJiHuoIndexByWJIndex", GetJiHuoIndexByWJIndex),
				new NameFuncPair("OpenArenaDoorUI", OpenArenaDoorUI),
				new NameFuncPair("GetJiaoXueGuanKaState", GetJiaoXueGuanKaState),
				new NameFuncPair("GetFeiValue", GetFeiValue),
				new NameFuncPair("ValidQieHuan", ValidQieHuan),
				new NameFuncPair("ValidShanXian", ValidShanXian),
				new NameFuncPair("GetConditionIsReach", GetConditionIsReach),
				new NameFuncPair("OpenArenaPrePrompt", OpenArenaPrePrompt),
				new NameFuncPair("AddBuffToWuJiang", AddBuffToWuJiang),
				new NameFuncPair("IsInShanXianState", IsInShanXianState),
				new NameFuncPair("UseShanXianCount", UseShanXianCount),
				new NameFuncPair("SetAcTiveTrueForLock", SetAcTiveTrueForLock),
				new NameFuncPair("PlayParticlForUnLock", PlayParticlForUnLock),
				new NameFuncPair("GetRemindTimeOfRefreshFlag", GetRemindTimeOfRefreshFlag),
				new NameFuncPair("IsCanEquipChouJiangForFree", IsCanEquipChouJiangForFree),
				new NameFuncPair("EquipMentIsCanStarUp", EquipMentIsCanStarUp),
				new NameFuncPair("GetKengWeiEquipStar", GetKengWeiEquipStar),
				new NameFuncPair("IsCanStarUpForWuJiang", IsCanStarUpForWuJiang),
				new NameFuncPair("WuJiangPlaySkill", WuJiangPlaySkill),
				new NameFuncPair("IsFirstEnterDailyAct", IsFirstEnterDailyAct),
				new NameFuncPair("IsCanJinJie", IsCanJinJie),
				new NameFuncPair("FindKWIndexCanJinJie", FindKWIndexCanJinJie),
				new NameFuncPair("IsHaveUnion", IsHaveUnion),
				new NameFuncPair("GetCZQNum", GetCZQNum),
				new NameFuncPair("GetZhuJiangIDbyWanFa", GetZhuJiangIDbyWanFa),
				new NameFuncPair("PaoKuLuaOver", PaoKuLuaOver),
				new NameFuncPair("GetKengWeiLevel",GetKengWeiLevel),
				new NameFuncPair("IsHavePyx",IsHavePyx),
				new NameFuncPair("GetArenaBattleResult",GetArenaBattleResult),
				new NameFuncPair("IsHaveJinJieKengWei", IsHaveJinJieKengWei),
				new NameFuncPair("IsCanRoleLevelUP", IsCanRoleLevelUP),
				new NameFuncPair("IsCanEquipLevelUp", IsCanEquipLevelUp),
				new NameFuncPair("IsCanEquipJuexing", IsCanEquipJuexing),
				new NameFuncPair("IsCanFWShouHuo", IsCanFWShouHuo),
				new NameFuncPair("IsCanFWShengJi", IsCanFWShengJi),
				new NameFuncPair("PlaySceneMusic", PlaySceneMusic),
				new NameFuncPair("HideDaTingTips", HideDaTingTips),
				new NameFuncPair("StopAIJiHuo", StopAIJiHuo),
				new NameFuncPair("ForceAIJiHuo", ForceAIJiHuo),
				new NameFuncPair("StopAIChange", StopAIChange),
				new NameFuncPair("ForceAIChange", ForceAIChange),
				new NameFuncPair("StopAIMingJiang", StopAIMingJiang),
				new NameFuncPair("ForceAIMingJiang", ForceAIMingJiang),
				new NameFuncPair("GetIndexByWuJiangID",GetIndexByWuJiangID),
				new NameFuncPair("GetArenaDayFirstPrize",GetArenaDayFirstPrize),
				new NameFuncPair("GetUnionJianSheCount",GetUnionJianSheCount),
				new NameFuncPair("GetCurBuZhenUIEmWuJingIndex",GetCurBuZhenUIEmWuJingIndex),
				new NameFuncPair("CurFuCaoCanJiHuo",CurFuCaoCanJiHuo),
				new NameFuncPair("CloseKengWei",CloseKengWei),
				new NameFuncPair("GetTiLiState",GetTiLiState),
				new NameFuncPair("GetCurNelyState",GetCurNelyState),
				new NameFuncPair("GetUnionTaskState",GetUnionTaskState),
				new NameFuncPair("GetJiaoYiIsOpen",GetJiaoYiIsOpen),
				new NameFuncPair("IsEnoughForSmeltOne",IsEnoughForSmeltOne),
				new NameFuncPair("IsCanQiangHua",IsCanQiangHua),
				new NameFuncPair("TianFuGuid",TianFuGuid),
				new NameFuncPair("CreatNewWuJiang",CreatNewWuJiang),
			};
			// Leaves the new function table on the stack; the caller receives it as the one result
			// counted by the return below.
			lua.L_NewLib(funcs);
			return 1;
		}

		private static int TianFuGuid( ILuaState lua)
		{
			TiShengUI.TianFuGuid = true;
			return 1;
		}

		/// <summary>
		/// Argument 1 is the rune index passed to FuWenUI; pushes one boolean for whether that rune
		/// can level up.
		/// </summary>
		private static int IsCanFWShengJi(ILuaState lua)
		{
			int index = lua.ToInteger(1);
			lua.PushBoolean(FuWenUI.FWCanShengJi(index));
			return 1;
		}

		/// <summary>
		/// Takes no arguments and pushes the boolean from FuWenUI's harvest check.
		/// </summary>
		private static int IsCanFWShouHuo(ILuaState lua)
		{
			lua.PushBoolean(FuWenUI.FWCanShouHuo());
			return 1;
		}

		/// <summary>
		/// Argument 1 is cast to eFormationJob and argument 2 is the equipment index; pushes the
		/// result of the awakening check that ignores money.
		/// </summary>
		private static int IsCanEquipJuexing(ILuaState lua)
		{
			int job = lua.ToInteger(1);
			int index = lua.ToInteger(2);
			lua.PushBoolean(EquipmentJuexingUI.IsCanJueXingNoMoney((eFormationJob)job, index));
			return 1;
		}

		/// <summary>
		/// These red-point helpers take no arguments and each pushes one boolean from its UI
		/// class's entry check.
		/// </summary>
		private static int IsHaveJinJieKengWei(ILuaState lua)
		{
			lua.PushBoolean(JieyinUI.IsShowRedPointByEnter());
			return 1;
		}

		private static int IsCanRoleLevelUP(ILuaState lua)
		{
			lua.PushBoolean(RoleLevelupUI.IsShowRedPointByEnter());
			return 1;
		}

		private static int IsCanEquipLevelUp(ILuaState lua)
		{
			lua.PushBoolean(KengWeiEquipmentUI.IsShowRedPointByEnter());
			return 1;
		}

		/// <summary>
		/// Argument 1 is the hero index passed to mainPlayer; pushes whether that hero can raise
		/// its star.
		/// </summary>
		private static int IsCanStarUpForWuJiang(ILuaState lua)
		{
			int index = lua.ToInteger(1);
			lua.PushBoolean(PlayState.mainPlayer.IsCanStarUpForWuJiang(index));
			return 1;
		}

		/// <summary>
		/// Argument 1 is the slot index and argument 2 the equipment position; pushes that
		/// equipment's star count as an integer.
		/// </summary>
		private static int GetKengWeiEquipStar(ILuaState lua)
		{
			int index = lua.ToInteger(1);
			int pos = lua.ToInteger(2);
			lua.PushInteger(PlayState.mainPlayer.GetKengWeiEquipStar(index, pos));
			return 1;
		}

		/// <summary>
		/// Same argument pair as GetKengWeiEquipStar, but pushes whether the equipment at that
		/// position can star up.
		/// </summary>
		private static int EquipMentIsCanStarUp(ILuaState lua)
		{
			int kwIndex = lua.ToInteger(1);
			int pos = lua.ToInteger(2);
			lua.PushBoolean(PlayState.mainPlayer.EquipMentIsCanStarUp(kwIndex, pos));
			return 1;
		}

		private static int IsCanEquipChouJiangForFree(ILuaState lua)
		{
			lua.PushBoolean(PlayState.mainPlayer.IsCanEquipChouJiangForFree());
			return 1;
		}

		/// <summary>
		/// Argument 1 is the variable key; pushes the string mainPlayer stores for it, which Lua
		/// receives as a string.
		/// </summary>
		private static int GetPlayerVaris(ILuaState lua)
		{
			String key = lua.ToString(1);

			lua.PushString(PlayState.mainPlayer.GetPlayerVaris(key));
			return 1;
		}

		private static int SetPlayerVaris(ILuaState lua)
		{
			String key = lua.ToString(1);
			String value = lua.ToString(2);

			PlayState.mainPlayer.SetPlayerVaris(key, value);
			return 0;
		}

		/// <summary>
		/// Reads key and value as strings and stores them straight away through SetPlayerVaris;
		/// pushes nothing and returns 0.
		/// </summary>
		private static int SetPlayerVarisDelay(ILuaState lua)
		{
			String key = lua.ToString(1);
			String value = lua.ToString(2);
			
			PlayState.mainPlayer.SetPlayerVaris(key, value);
			return 0;
		}
		
		/// <summary>
		/// Removes the variable named by argument 1; pushes nothing.
		/// </summary>
		private static int DeletePlayerVaris(ILuaState lua)
		{
			String key = lua.ToString(1);
			PlayState.mainPlayer.DeletePlayerVaris(key);
			return 0;
		}

		/// <summary>
		/// TryGetValue leaves data null when the goods key is absent, so an unknown or never-owned
		/// item reports 0 rather than raising an error in Lua.
		/// </summary>
		private static int GetGoodsCount(ILuaState lua)
		{
			String key = lua.ToString(1);
			MainPlayerGoodsInfo data = null;
			PlayState.mainPlayer.Attribute.mGoodsList.TryGetValue(key, out data);
			if (data != null)
			{
				lua.PushInteger(data.mCount);
			}
			else
			{
				lua.PushInteger(0);
			}
			return 1;
		}

		/// <summary>
		/// Only this function checks mainPlayer for null; most others dereference it directly, so
		/// scripts can call this first.
		/// </summary>
		private static int Valid(ILuaState lua)
		{
			lua.PushBoolean(PlayState.mainPlayer != null);
			return 1;
		}

		private static int GetOnceTaskCanGetPricedCount(ILuaState lua)
		{
			int count = 0;
			lua.PushInteger(count);
			return 1;
		}

		/// <summary>
		/// Counts daily tasks whose reward is still unclaimed and whose finish count has reached
		/// the configured target mTaskArgument1. Example: finished 3 times with target 3 and
		/// mIsPrized false is counted; finished 2 times with target 3 is not.
		/// </summary>
		private static int GetDailyTaskCanGetPricedCount(ILuaState lua)
		{
			int count = 0;
			foreach (var data in PlayState.mainPlayer.mCompleteMember.mAllDailyTaskInfo)
			{
				// The config lookup must return a value for every task key the player holds,
				// because cfg is read without a null check.
				DailyTaskPropertyCfg cfg = DailyTaskPropertyCfgMgr.GetSingleton().GetPropertyCfg(data.Key);
				if (data.Value.mIsPrized == false && data.Value.mFinishTimes >= cfg.mTaskArgument1)
				{
					count++;
				}
			}
			lua.PushInteger(count);
			return 1;
		}

		/// <summary>
		/// Argument 1 is the hero ID; pushes its star count, or 0 when the player does not own that
		/// hero.
		/// </summary>
		private static int GetWuJiangStar(ILuaState lua)
		{
			int index = lua.ToInteger(1);
			WuJiangInfo data = PlayState.mainPlayer.GetWuJiangDataByID(index);
			lua.PushInteger(data != null ? data.Stars : 0);
			return 1;
		}

		private static int GetWuJiangJieDuan(ILuaState lua)
		{
			int index = lua.ToInteger(1);
			WuJiangInfo data = PlayState.mainPlayer.GetWuJiangDataByID(index);
			lua.PushInteger(-1);
			return 1;
		}

		/// <summary>
		/// Pushes true only when GetWuJiangDataByID finds the hero.
		/// </summary>
		private static int WuJiangExist(ILuaState lua)
		{
			int index = lua.ToInteger(1);
			WuJiangInfo data = PlayState.mainPlayer.GetWuJiangDataByID(index);
			lua.PushBoolean(data != null);
			return 1;
		}

		/// <summary>
		/// Argument 1 is the hero ID and argument 2 the skill index, passed on as unsigned; the
		/// player must own the hero because data is used without a check.
		/// </summary>
		private static int GetWuJiangSkillLevel(ILuaState lua)
		{
			int wuJiangID = lua.ToInteger(1);
			int skillIndex = lua.ToInteger(2);
			WuJiangInfo data = PlayState.mainPlayer.GetWuJiangDataByID(wuJiangID); 
			lua.PushInteger((int)data.GetSkillLevel((uint)skillIndex));
			return 1;
		}

		/// <summary>
		/// Argument 1 is a slot in the normal (FT_NORMAL) formation. A stored value of 0 means the
		/// slot is empty and pushes -1. Any other value is resolved through GetWuJiangDataByIndex
		/// and that hero's Index is pushed.
		/// </summary>
		private static int GetPVEEmBattleInfo(ILuaState lua)
		{
			int pos = lua.ToInteger(1);
			int index = PlayState.mainPlayer.mCompleteMember.EmBattles[(int)eFormationType.FT_NORMAL].mEmWuJiang[pos];
			if (index != 0)
			{
				lua.PushInteger(PlayState.mainPlayer.GetWuJiangDataByIndex(index).Index);
			}
			else
			{
				lua.PushInteger(-1);
			}
			return 1;
		}

		//玩家身上的万能碎片数量
		private static int GetWNSPCount(ILuaState lua)
		{
			lua.PushInteger(PlayState.mainPlayer.Attribute.mCurWanNengSuiPian);
			return 1;
		}

		/// <summary>
		/// The "CRT" player variable holds the created role's number as text. An empty string means
		/// it was never set and pushes -1; for example "3" pushes 3. A non-numeric value makes
		/// Convert.ToInt32 throw.
		/// </summary>
		private static int GetCreateRole(ILuaState lua)
		{
			string createID = PlayState.mainPlayer.GetPlayerVaris("CRT");
			int res = createID != "" ? Convert.ToInt32(createID) : -1;
			lua.PushInteger(res);
			return 1;
		}

		private static int GetJinBi(ILuaState lua)
		{
			lua.PushInteger(PlayState.mainPlayer.Attribute.mCurJinBi);
			return 1;
		}

		private static int GetMainPlayerLevel(ILuaState lua)
		{
			lua.PushInteger((int)PlayState.mainPlayer.Attribute.mLevel);
			return 1;
		}

		private static int GetArenaInputMode(ILuaState lua)
		{
			return 1;
		}

		//获取坑位进阶的等级
		private static int GetHunShiCurJinJieLevel(ILuaState lua)
		{
			int job = lua.ToInteger(1);

			KengWeiInfo data = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)job);
			List<KengWeiUnlock> mKengWeiUnlockListInfo=new List<KengWeiUnlock>();
			mKengWeiUnlockListInfo=KengWeiUnlockMrg.GetSingleton().GetKengWeiUnlockListInfo(PlayState.mainPlayer.Attribute.mLevel);
			// Holds positions 1..5 at indices 0..4; each FirstCanAcitiveFuyinPosition must lie in
			// 1..5 or the index below goes out of range.
			bool[] bIsQualified=new bool[5];
			for(int i=0;i<mKengWeiUnlockListInfo.Count;i++){
				bIsQualified[mKengWeiUnlockListInfo[i].FirstCanAcitiveFuyinPosition-1]=true;
			}
			int pos =0;
			// mFYUnlockPos must not be longer than five entries, because bIsQualified is read with
			// the same index.
			for (int i=0; i<data.mFYUnlockPos.Length;i++) {
				if(bIsQualified[i]==true){
					if(data.mFYUnlockPos[i] == false){
						pos = i+1;
						break;
					}else{
						pos=i+1;
					}
				}
			}
			// The config lookup uses the player's level together with the chosen pos; pos stays 0
			// when no position qualifies.
			int curRange=KengWeiUnlockMrg.GetSingleton().GetKengWeiUnlockDictInfo((int)PlayState.mainPlayer.Attribute.mLevel, pos).levellimit;
			lua.PushInteger(curRange);
			return 1;
		}
		//获取坑位要进阶的位置
		private static int GetHunShiCurJinJieWeiZhi(ILuaState lua)
		{
			int job = lua.ToInteger(1);
			
			KengWeiInfo data = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)job);
			// A job whose slot is not open yet logs a message and pushes nil rather than a number.
			if (null == data)
			{
				Debug.Log(string.Format("坑位:{0}还没开启。", job));
				lua.PushNil();
				return 1;
			}
			List<KengWeiUnlock> mKengWeiUnlockListInfo=new List<KengWeiUnlock>();
			mKengWeiUnlockListInfo=KengWeiUnlockMrg.GetSingleton().GetKengWeiUnlockListInfo(PlayState.mainPlayer.Attribute.mLevel);
			bool[] bIsQualified=new bool[5];
			for(int i=0;i<mKengWeiUnlockListInfo.Count;i++){
				bIsQualified[mKengWeiUnlockListInfo[i].FirstCanAcitiveFuyinPosition-1]=true;
			}
			//返回玩家该坑位要解锁的位
			int pos=0; //从零做记数
			//检测符阵坑是否都解锁完成
			for (int i=0; i<data.mFYUnlockPos.Length;i++) {
				if(bIsQualified[i]==true){
					if(data.mFYUnlockPos[i] == false){
						pos = i;
						break;
					}else{
						pos=i+1;
					}
				}
			}
			lua.PushInteger(pos);
			
			return 1;
		}
		//获取武将布阵 坑位 武将index 如果没集结 为-1
		private static int GetBuZhenWuJiang(ILuaState lua){
			int emType = lua.ToInteger(1);
			int pos = lua.ToInteger(2);
			int index = -1;
			// Enum.GetValues(...).Length is the number of enum members, so the valid ranges are
			// emType 0..count-1 and pos 1..count. Any value outside them keeps index at -1 without
			// touching mainPlayer.
			if(emType >= 0 && emType < Enum.GetValues(typeof(eFormationType)).Length
			   && pos >= 1 && pos <= Enum.GetValues(typeof(eFormationJob)).Length){
				index = PlayState.mainPlayer.GetEmWuJiang((eFormationType)emType, (eFormationJob)pos);
			}
			lua.PushInteger(index);
			return 1;
		}

		//获取符印的强化等级
		private static int GetHunsiGuHuaLevl(ILuaState lua){
			int job = lua.ToInteger(1);
			int index = lua.ToInteger(2);

			KengWeiInfo data = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)job);
			int curLevel = 0;
			if(data.Equipments.Length != 0){
				curLevel = data.Equipments[index-1].reinforce_level;
			}
			lua.PushInteger(curLevel);
			return 1;
		}

		//获取符印的强化等级
		private static int GetHunsiQHLvele(ILuaState lua){
			int job = lua.ToInteger(1);
			int index = lua.ToInteger(2);
			
			int curLevel = 0;
			
			KengWeiInfo data = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)job);
			if(data.Equipments.Length != 0){
				curLevel = data.Equipments[index-1].level;
			}
			lua.PushInteger(curLevel);
			return 1;
		}

		//获取坑位进阶的等级
		private static int GetKwJinJieLevel(ILuaState lua)
		{
			int job = lua.ToInteger(1);
			
			KengWeiInfo data = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)job);
			lua.PushInteger(data != null ? data.mJinJieLevel : 0);
			return 1;
		}

		/// <summary>
		/// Argument 1 is the chapter, argument 2 is cast to EFBRegionLevel and argument 3 is the
		/// star chest position; pushes the state enum as an integer.
		/// </summary>
		private static int GetChapterBaoXiangState(ILuaState lua)
		{
			int chapter = lua.ToInteger(1);
			int dungeonLevel = lua.ToInteger(2);
			int pos = lua.ToInteger(3);
			lua.PushInteger((int)PlayState.mainPlayer.GetChapterStarBaoXiangState(chapter, ((EFBRegionLevel)dungeonLevel), pos));
			return 1;
		}
		//获取刷新剩余时间
		private static int GetRemindTimeOfRefreshFlag(ILuaState lua)
		{
			lua.PushNumber(ZhanCalvaLinttleUI.remaindTime);
			return 1;
		}
		//获取章节宝箱的状态
		private static int GetZhangJieBaoXiangState(ILuaState lua){
			int index = lua.ToInteger(1);
			int dungeon = lua.ToInteger(2);
			lua.PushInteger(PlayState.mainPlayer.ChapterPassBaoXiangState(index,((EFBRegionLevel)dungeon)));
			return 1;
		}

		//通过buffID 找到对应的武将
		private static int GetWuJiangByBuffID(ILuaState lua)
		{
			int buffID = lua.ToInteger(1);
			
			WuJiang targetWuJiang = null;

			var unitDic = Singleton<UnitManager>.GetSingleton().GetAllUnits();
            foreach (KeyValuePair<int, Unit> kv in unitDic)
            {
                if (kv.Value.GetType() == UnitType.UT_WuJiang && kv.Value.mTeam == UNIT_TEAM.MAINPLAYER_TEAM)
                {
					for(int i = 0;i < kv.Value.Buffs.Count; i++)
					{
						if(kv.Value.Buffs[i].mResId == buffID)
						{
							targetWuJiang = kv.Value as WuJiang;
							break;
						}
					}
					if(targetWuJiang != null)
						break;
                }
            }
			
			lua.PushInteger(targetWuJiang == null ? -1 : (int)targetWuJiang.mFormationJobOnBattle);
			return 1;
		}

		/// <summary>
		/// Finds the first main-team hero that is alive, active and standing at job argument 1. It
		/// clears the cooldown of that hero's MINJIANG skill and calls ModifyEnergy with the
		/// player's maximum energy. Nothing changes when no hero matches, and nothing is pushed.
		/// </summary>
		private static int MingJiangValid(ILuaState lua)
		{
			int job = lua.ToInteger(1);
			
			var unitDic = Singleton<UnitManager>.GetSingleton().GetAllUnits();
            foreach (KeyValuePair<int, Unit> kv in unitDic)
            {
                if (kv.Value.GetType() == UnitType.UT_WuJiang && kv.Value.mTeam == UNIT_TEAM.MAINPLAYER_TEAM && !kv.Value.IsDie && kv.Value.GetActive() && (int)(kv.Value as WuJiang).mFormationJobOnBattle == job)
                {
					((kv.Value as WuJiang).GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD).ClearCD();
					PlayState.mainPlayer.ModifyEnergy(PlayState.mainPlayer.Attribute.mMaxEnergy, false);
					break;
                }
            }
			
			return 0;
		}

		private static int SetTemplateEmBattle(ILuaState lua)
		{
			return 0;
		}
		/// <summary>
		/// Calls the same ModifyEnergy(max energy) step as MingJiangValid, but with no hero check;
		/// pushes nothing.
		/// </summary>
		private static int FullEnergy(ILuaState lua)
		{
			PlayState.mainPlayer.ModifyEnergy(PlayState.mainPlayer.Attribute.mMaxEnergy, false);
			return 0;
		}
		/// <summary>
		/// Argument 1 is matched against each live, active monster's mGKGlobalID. For the first
		/// match, it adds the skill's own SkillEnergyValue to its MINJIANG skill and clears its
		/// cooldown. A matched monster without that skill ends the search without changes.
		/// </summary>
		private static int MonsterMingJiangValid(ILuaState lua)
		{
			int monsterId = lua.ToInteger(1);
			
			var unitDic = Singleton<UnitManager>.GetSingleton().GetAllUnits();
            foreach (KeyValuePair<int, Unit> kv in unitDic)
            {
                if (kv.Value.GetType() == UnitType.UT_Monster && !kv.Value.IsDie && kv.Value.GetActive() && (kv.Value as Monster).mGKGlobalID == monsterId)
                {
					ISkillCD skill = (kv.Value as Monster).GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG);
					if(skill == null)
						break;
					(skill as Monster.SkillCD).AddEnergy((skill as Monster.SkillCD).SkillEnergyValue, -1);
					(skill as Monster.SkillCD).ClearCD();
					break;
                }
            }
			return 0;
		}
		
		private static int SetTemplateEmBattleJustSpecialMainCommander(ILuaState lua)
		{
			return 0;
		}

		//只设置主将的BUFF，给天赋使用
		private static int AddSpecialWuJiangBuff(ILuaState lua)
		{
			int job = lua.ToInteger(1);
			int id = lua.ToInteger(2);
			foreach (KeyValuePair<int, Unit> kv in Singleton<UnitManager>.GetSingleton().GetAllUnits())
			{
				if (kv.Value.GetType() == UnitType.UT_WuJiang && kv.Value.mTeam == UNIT_TEAM.MAINPLAYER_TEAM &&!kv.Value.IsDie && kv.Value.GetActive()
				 && (int)(kv.Value as WuJiang).mFormationJobOnBattle == job)
				{
					WuJiang wuJiang = kv.Value as WuJiang;
					wuJiang.AddBuff((uint)id, 0, (int)wuJiang.Attribute.mLevel, wuJiang, null, 1);
					break;
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Removes buff argument 2 from the first alive, active main-team hero at job argument 1;
		/// at most one hero is affected.
		/// </summary>
		private static int RemoveSpecialWuJiangBuff(ILuaState lua)
		{
			int job = lua.ToInteger(1);
			int id = lua.ToInteger(2);
			foreach (KeyValuePair<int, Unit> kv in Singleton<UnitManager>.GetSingleton().GetAllUnits())
			{
				if (kv.Value.GetType() == UnitType.UT_WuJiang && kv.Value.mTeam == UNIT_TEAM.MAINPLAYER_TEAM &&!kv.Value.IsDie && kv.Value.GetActive()
				    && (int)(kv.Value as WuJiang).mFormationJobOnBattle == job)
				{
					(kv.Value as WuJiang).RemoveBuff(id);
					break;
				}
			}
			return 0;
		}

		//通过怪物的GKID 找到最近的武将
		private static int GetWuJiangNearestSpecialMonster(ILuaState lua)
		{
			int monsterGKID = lua.ToInteger(1);
			
			Monster targetMonster = null;
			int res = 0;

			Dictionary<int, Unit> unitDic = Singleton<UnitManager>.GetSingleton().GetAllUnits();
            foreach (KeyValuePair<int, Unit> kv in unitDic)
            {
				if (kv.Value.GetType() == UnitType.UT_Monster && !kv.Value.IsDie && kv.Value.GetActive() && (kv.Value as Monster).mGKGlobalID == monsterGKID)
				{
					targetMonster = kv.Value as Monster;
					break;
				}
			}

			float minDistance = 9999f;
			WuJiang targetWuJiang = null;
			if(targetMonster != null)
			{
				foreach (KeyValuePair<int, Unit> kv in unitDic)
				{
					if (kv.Value.GetType() == UnitType.UT_WuJiang && kv.Value.mTeam == UNIT_TEAM.MAINPLAYER_TEAM && !kv.Value.IsDie && kv.Value.GetActive())
					{
						WuJiang curWuJiang = kv.Value as WuJiang;
						
						// Squared distance orders candidates the same way as true distance and
						// avoids a square root.
						float dis = UnityEngine.Vector3.SqrMagnitude(curWuJiang.GetDynamicModel().GetTransform().position - targetMonster.GetDynamicModel().GetTransform().position);
						// The null test makes the first candidate win whatever its distance, so
						// the 9999 start value never excludes a hero.
						if(targetWuJiang == null || dis < minDistance)
						{
							targetWuJiang = curWuJiang;
							minDistance = dis;
						}
					}
				}
			}
			if(targetWuJiang != null)
			{
				res = (int)targetWuJiang.mFormationJobOnBattle - 1;
			}
			lua.PushInteger(res);
			
			return 1;
		}

		/// <summary>
		/// Pending monster buff state that Update and AddSpecialMonsterBuff share: target GKID,
		/// buff id, repeat interval and elapsed time since the last application. An interval of -1
		/// means no repeat is scheduled.
		/// </summary>
		static int mAddSpecialMonsterBuffMonsterGKID = -1;
		static int mAddSpecialMonsterBuffBuffID = -1;
		static float mAddSpecialMonsterBuffTime = -1f;
		static float mAddSpecialMonsterBuffTimeDelta = 0;

		/// <summary>
		/// When it runs every frame, this reapplies the pending monster buff on a timer. It adds
		/// unscaled frame time, so Time.timeScale changes such as pause or slow motion do not
		/// stretch the interval. Example: interval 2 with 0.5 s frames gives totals 0.5, 1.0, 1.5,
		/// 2.0 and 2.5; the buff lands on the fifth frame because the test is strictly greater, and
		/// the elapsed time resets to 0, dropping the 0.5 surplus.
		/// </summary>
		public static void Update()
		{
			// Exact float comparison works because ClearSpecialMonsterBuff and the field
			// initializer set this to exactly -1.
			if(mAddSpecialMonsterBuffTime != -1)
			{
				mAddSpecialMonsterBuffTimeDelta += Time.unscaledDeltaTime;
				if(mAddSpecialMonsterBuffTimeDelta > mAddSpecialMonsterBuffTime)
				{
					AddSpecialMonsterBuff();
					mAddSpecialMonsterBuffTimeDelta = 0;
				}
			}
		}

		/// <summary>
		/// Resets all four fields to their idle values, which stops Update from applying the buff
		/// again.
		/// </summary>
		public static void ClearSpecialMonsterBuff()
		{
			mAddSpecialMonsterBuffMonsterGKID = -1;
			mAddSpecialMonsterBuffBuffID = -1;
			mAddSpecialMonsterBuffTime = -1;
			mAddSpecialMonsterBuffTimeDelta = 0;
		}

		/// <summary>
		/// Applies the stored buff to the first live, active monster whose mGKGlobalID equals the
		/// stored GKID, at that monster's level with itself as source. If no monster matches, this
		/// tick does nothing and the timer keeps running.
		/// </summary>
		private static void AddSpecialMonsterBuff()
		{
			Dictionary<int, Unit> unitDic = Singleton<UnitManager>.GetSingleton().GetAllUnits();
			foreach (KeyValuePair<int, Unit> kv in unitDic)
			{
				if (kv.Value.GetType() == UnitType.UT_Monster && !kv.Value.IsDie && kv.Value.GetActive() && (kv.Value as Monster).mGKGlobalID == mAddSpecialMonsterBuffMonsterGKID)
				{
					Monster targetMonster = kv.Value as Monster;
					targetMonster.AddBuff((uint)mAddSpecialMonsterBuffBuffID, 0, (int)targetMonster.Attribute.mLevel, targetMonster, null, 1);
					break;
				}
			}
		}

		/// <summary>
		/// Records argument 1 as the monster GKID, argument 2 as the buff id and argument 3 as the
		/// interval, then applies the buff once at once. Resetting the elapsed time restarts the
		/// timer from this call. Passing -1 as the interval gives a single application; passing 0
		/// reapplies on every frame with a positive delta.
		/// </summary>
		private static int AddSpecialMonsterBuff(ILuaState lua)
		{
			mAddSpecialMonsterBuffMonsterGKID = lua.ToInteger(1);
			mAddSpecialMonsterBuffBuffID = lua.ToInteger(2);
			mAddSpecialMonsterBuffTime = (float)lua.ToNumber(3);
			mAddSpecialMonsterBuffTimeDelta = 0;
			
			AddSpecialMonsterBuff();
			
			return 0;
		}

		/// <summary>
		/// The current game state must be a PlayState with a BattleController, and myWuJiang must
		/// hold at least three entries; argument 1 is matched against the hero config uId.
		/// </summary>
		private static int WuJiangOnBattle(ILuaState lua)
		{
			int resId = lua.ToInteger(1);

			int index = -1;
			WuJiang[] wujiangs = (GameStateManager.GetSingleton().CurrentState as PlayState).BattleController.myWuJiang;
			// Only the first three of my battle heroes are searched, skipping empty slots. The
			// result is the zero-based slot, or -1.
			for(int i=0;i<3;i++){
				if(wujiangs[i] != null && wujiangs[i].WuJiangInfo.WuJiangCfg.uId == resId){
					index = i;
					break;
				}
			}
			lua.PushInteger(index);
			return 1;
		}

		//查找玩家或者怪物身上的武将，以及是否可用武将。
		private static int GetWuJiang(ILuaState lua)
		{
			int resId = lua.ToInteger(1);
			bool isPlayer = lua.ToBoolean(2);

			Unit findUnit = null;
			var unitDic = Singleton<UnitManager>.GetSingleton().GetAllUnits();
            foreach (KeyValuePair<int, Unit> kv in unitDic)
            {
                // The isPlayer && part is redundant inside the OR, so the test means "any team, or
                // the main team when isPlayer is true".
                if (kv.Value.GetType() == UnitType.UT_WuJiang && (!isPlayer || (isPlayer && kv.Value.mTeam == UNIT_TEAM.MAINPLAYER_TEAM)))
                {
					if(!kv.Value.IsDie)
					{
						WuJiang curWuJiang = kv.Value as WuJiang;
						if(!curWuJiang.mIsBackUp && curWuJiang.WuJiangInfo.WuJiangCfg.uId == resId)
						{
							findUnit = kv.Value;
							break;
						}
					}
                }
            }
			if(findUnit != null)
			{
				// Pushes the Unit object as light userdata; scripts pass it back to functions such
				// as KillWuJiang, ValidQieHuan or ValidShanXian, which read it with ToUserData.
				lua.PushLightUserData(findUnit);
			}
			else
			{
				lua.PushNil();
			}
			return 1;
		}

		/// <summary>
		/// Pushes the arena win count; the fun-mode variant below pushes mWinCountFun.
		/// </summary>
		private static int GetArenaBattleCnt(ILuaState lua)
		{
			lua.PushInteger(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mWinCount);
			return 1;
		}

		private static int GetArenaFunBattleCnt(ILuaState lua)
		{
			lua.PushInteger(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mWinCountFun);
			return 1;
		}

		/// <summary>
		/// mCurStage is stored zero-based; adding 1 gives Lua a 1-based stage, for example stored 0
		/// becomes 1.
		/// </summary>
		private static int GetArenaCurStage(ILuaState lua)
		{
			lua.PushInteger(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurStage + 1);
			return 1;
		}

		//积分奖励领取情况
		private static int ArenaStageAwardIsGot(ILuaState lua)
		{
			int stageIndex = lua.ToInteger(1);
			int val = 0;
			if(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mStagePrizeGetInfo.TryGetValue(stageIndex, out val))
			{
				lua.PushInteger(val);
			}
			else
			{
				lua.PushInteger(1);
			}
			return 1;
		}

		/// <summary>
		/// True only when at least one chest is held and the current score has reached the
		/// configured MaxJFForBaoXiang threshold.
		/// </summary>
		private static int IsCanGetJFAward(ILuaState lua)
		{
			lua.PushBoolean(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurBaoXiangCount >= 1 && (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurScore >= ArenaProperty.GetSingleton().MaxJFForBaoXiang));
			return 1;
		}

		/// <summary>
		/// Acts only in a PlayState whose BattleController is a PVPBaseController with a
		/// PVPBattleAI component; otherwise it does nothing. Argument 1 sets IsOpenJiHuo.
		/// </summary>
		private static int SetRobotJiHuoOpen(ILuaState lua)
		{
			PlayState playState = GameStateManager.GetSingleton().CurrentState as PlayState;
			if(playState != null)
			{
				PVPBaseController ctr = playState.BattleController as PVPBaseController;
				if(ctr != null && ctr.GetComponent<PVPBattleAI>() != null)
				{
					ctr.GetComponent<PVPBattleAI>().IsOpenJiHuo = lua.ToBoolean(1);
				}
			}
			return 0;
		}

		//pvp robotai 满足激活条件 立即激活
		private static int ImmediatelyRobotJiHuo(ILuaState lua)
		{
			PlayState playState = GameStateManager.GetSingleton().CurrentState as PlayState;
			if(playState != null)
			{
				PVPBaseController ctr = playState.BattleController as PVPBaseController;
				if(ctr != null && ctr.GetComponent<PVPBattleAI>() != null)
				{
					ctr.GetComponent<PVPBattleAI>().mJiHuoCDTime = FightCfg.GetSingleton().mJiHuoCD;
				}
			}
			return 0;
		}

		//获取布阵上的武将,没有则返回-1
		private static int GetEmWuJiang(ILuaState lua)
		{
			eFormationType type = (eFormationType)lua.ToInteger(1);
			eFormationJob job = (eFormationJob)lua.ToInteger(2);
			lua.PushInteger(PlayState.mainPlayer.GetEmWuJiang(type, job));
			return 1;
		}

		//根据坑位获得的 战斗中的武将Index
		private static int GetWuJiangOnBattleByPos(ILuaState lua){
			eFormationJob job = (eFormationJob)lua.ToInteger(1);
			bool isMainWuJiang = lua.ToBoolean(2);
			
			Unit findValue = null;
			
			var unitDic = Singleton<UnitManager>.GetSingleton().GetAllUnits();
			foreach (KeyValuePair<int, Unit> kv in unitDic)
			{
				if (kv.Value.GetType() == UnitType.UT_WuJiang && (((isMainWuJiang && kv.Value.mTeam == UNIT_TEAM.MAINPLAYER_TEAM)
				    || (!isMainWuJiang && kv.Value.mTeam != UNIT_TEAM.MAINPLAYER_TEAM))))
				{
					WuJiang wuJiang = kv.Value as WuJiang;
					if(wuJiang.mFormationJobOnBattle == job){
						findValue = kv.Value;
					}
				}
			}
			if(findValue != null)
			{
				lua.PushInteger((int)((WuJiang)findValue).ResId);
			}
			else
			{
				lua.PushInteger(0);
			}
			return 1;
		}

		/// <summary>
		/// Argument 1 is the formation position ID; pushes mainPlayer's answer on whether a card
		/// can be called there.
		/// </summary>
		private static int IsCanCallCardByZHJ(ILuaState lua){
			int zhenweiid = lua.ToInteger(1);
			lua.PushBoolean(PlayState.mainPlayer.IsCanCallCardByZHJ(zhenweiid));
			return 1;
		}

		/// <summary>
		/// Pushes the saved auto-battle flag; SetAutoBattleState writes the same field.
		/// </summary>
		private static int GetAutoBattleState(ILuaState lua)
		{
			lua.PushBoolean(PlayState.mainPlayer.mCompleteMember.AutoBattleEnable);
			return 1;
		}

		//lua外的kill武将
		private static int KillWuJiang(ILuaState lua)
		{	
			object attacker = lua.ToUserData(1);
			object target = lua.ToUserData(2);
			
			if(attacker!= null && target != null)
			{
				Event evnt = EventManager.GetSingleton().CreateEvent(EEventName.EN_KILL_WUJIANG);
				evnt.AddParam("attacker",attacker as WuJiang);
				evnt.AddParam("target",target as WuJiang);
				EventManager.GetSingleton().SendEvent(evnt);
			}

			if(target != null)
			{
				WuJiang wuJiang = target as WuJiang;
				wuJiang.Attribute.mCurHp = 0;
				
				Event evnt = EventManager.GetSingleton().CreateEvent(EEventName.EN_DEAD_CMD);
				EventManager.GetSingleton().SendEvent(evnt, wuJiang.eventReceiver);
			}
			
			return 0;
		}
		
		//全部武将列表界面新武将首次获得UI显示BOSS出现的UI
		private static int GetNewHeroShowUI(ILuaState lua){

			int heroId = lua.ToInteger(1);
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FirstGetNewHeroUI>().Open(heroId, UI2DBase.DepthLevel.Level_1000);

			return 0;
		}

		private static int GetJiHuoIndexByWJIndex(ILuaState lua)
		{
			int wjIndex = lua.ToInteger(1);

			ArenaBattleUI arenaBattleUI = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>();
			if (arenaBattleUI == null || arenaBattleUI.mState != UIModulesState.open)
			{
				lua.PushInteger(-1);
				return 1;
			}
			return 1;
		}

		/// <summary>
		/// Writes the boolean argument 1 into the auto-battle flag that GetAutoBattleState reads.
		/// </summary>
		private static int SetAutoBattleState(ILuaState lua)
		{
			PlayState.mainPlayer.mCompleteMember.AutoBattleEnable = lua.ToBoolean(1);
			return 0;
		}

		//打开竞技场门口
		private static int OpenArenaDoorUI(ILuaState lua){
			float delayTime = (float)(lua.ToNumber(1));

			//动画加载
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CloseOpenDoor>().DelayOpen(delayTime);
			return 0;
		}

		/// <summary>
		/// A missing entry for argument 1 counts as claimable (1) in the same way as a stored 1;
		/// any other stored value gives 2.
		/// </summary>
		private static int GetJiaoXueGuanKaState(ILuaState lua)
		{
			int scoreInfo = lua.ToInteger(1) ;
			int jiaoXueState = 0;
			if(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJXPrizeInfo.ContainsKey(scoreInfo))
			{
				if(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJXPrizeInfo[scoreInfo] == 1)
				{
					jiaoXueState = 1; //可以领取//绿色
				}
				else
				{
					jiaoXueState = 2;//领取过//灰色
				}
			}else
			{
				jiaoXueState = 1; //可以领取//绿色
			}
			lua.PushInteger(jiaoXueState);

			return 1;
		}

		/// <summary>
		/// Pushes the main player's current energy as a Lua number.
		/// </summary>
		private static int GetFeiValue(ILuaState lua)
		{
			lua.PushNumber(PlayState.mainPlayer.Attribute.mCurEnergy);
			return 1;
		}

		/// <summary>
		/// Argument 1 must be a Unit passed as userdata, or the cast throws. The code removes all
		/// its buffs, then tops the player's energy up to the hero-switch cost when it is below it.
		/// Example: cost 30 and energy 12 add 18, leaving exactly 30; energy at or above the cost
		/// is left alone.
		/// </summary>
		private static int ValidQieHuan(ILuaState lua)
		{			
			Unit chongjiFx = (Unit)lua.ToUserData(1);
			chongjiFx.RemoveAllBuff();
			
			if(PlayState.mainPlayer.Attribute.mCurEnergy < (int)PlayState.mainPlayer.ChangeWJEnergyConsume(null, null))
			{		
				PlayState.mainPlayer.ModifyEnergy((int)PlayState.mainPlayer.ChangeWJEnergyConsume(null, null) - PlayState.mainPlayer.Attribute.mCurEnergy, false);
			}
			
			return 0;
		}

		/// <summary>
		/// Same pattern as ValidQieHuan, with BlinkEnergyConsume as the energy floor.
		/// </summary>
		private static int ValidShanXian(ILuaState lua)
		{			
			Unit shanxianFx = (Unit)lua.ToUserData(1);
			shanxianFx.RemoveAllBuff();
			
			if(PlayState.mainPlayer.Attribute.mCurEnergy < (int)PlayState.mainPlayer.BlinkEnergyConsume)
			{		
				PlayState.mainPlayer.ModifyEnergy((int)PlayState.mainPlayer.BlinkEnergyConsume - PlayState.mainPlayer.Attribute.mCurEnergy, false);
			}
			
			return 0;
		}

		/// <summary>
		/// An unknown condition id pushes false; otherwise pushes CommonUtils.ReachCondition's
		/// result with its second argument set to true.
		/// </summary>
		private static int GetConditionIsReach(ILuaState lua)
		{
			int conditionID = lua.ToInteger(1);
			
			OpeningCondition data = OpeningConditionProperty.GetSingleton().GetOpeningConditionById(conditionID);
			
			if(data != null)
			{
				lua.PushBoolean(CommonUtils.ReachCondition(data, true));
			}
			else
			{
				lua.PushBoolean(false);
			}
			
			return 1;
		}

		//竞技场匹配界面打开错误提示
		private static int OpenArenaPrePrompt(ILuaState lua)
		{
			ArenaMainUI temUI = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaMainUI>();
			ArenaLeisureMode leisureMode = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaLeisureMode>();
			if(temUI.mState == UIModulesState.open)
			{
				temUI.OpenSysPrePrompt(lua.ToInteger(1));
			}else if(leisureMode.mState == UIModulesState.open)
			{
				leisureMode.OpenSysPrePrompt(lua.ToInteger(1));
			}
			return 0;
		}

		//主角是否是闪现状态
		private static int IsInShanXianState(ILuaState lua)
		{
			if(BlinkModule.mBlinkWuJiang != null)
			{
				lua.PushBoolean(true);
			}
			else
			{
				lua.PushBoolean(false);
			}
			return 1;
		}

		//使用闪现的次数
		private static int UseShanXianCount(ILuaState lua)
		{
			
			lua.PushInteger(PlayState.mainPlayer.mUseBlinkCount);
			
			return 1;
		}

		//添加buff
		private static int AddBuffToWuJiang(ILuaState lua)
		{
			if(GameManager.GetSingleton().IsServerRealPVP)
				return 0;
			
			int type = lua.ToInteger(1);//自己的为0  对方的1
			int wuJiang = lua.ToInteger(2);//武将的职业index 战斗坑位
			int buff = lua.ToInteger(3);//buffid
			
			PlayState state = GameStateManager.GetSingleton().CurrentState as PlayState;
			if(state == null || state.BattleController == null)
				return 0;
			
			if(type == 0)
			{
				for (int i = 0; i < state.BattleController.myWuJiang.Length; i++)
				{
					if(state.BattleController.myWuJiang[i] != null && !state.BattleController.myWuJiang[i].IsDie && state.BattleController.myWuJiang[i].WuJiangInfo.Index == wuJiang)
					{
						state.BattleController.myWuJiang[i].AddBuff((uint)buff, 0, (int)state.BattleController.myWuJiang[i].Attribute.mLevel, state.BattleController.myWuJiang[i], null, 1);
					}
				}
			}
			else if(type == 1)
			{			
				// Side 1 needs a PVP battle controller; in other battle types the call ends here.
				PVPBaseController ctr = state.BattleController as PVPBaseController;
				if(ctr == null)
					return 0;
				for (int i = 0; i < ctr.matchWuJiang.Length; i++)
				{
					if(ctr.matchWuJiang[i] != null && !ctr.matchWuJiang[i].IsDie && ctr.matchWuJiang[i].WuJiangInfo.Index == wuJiang)
					{
						ctr.matchWuJiang[i].AddBuff((uint)buff, 0, (int)ctr.matchWuJiang[i].Attribute.mLevel, ctr.matchWuJiang[i], null, 1);
					}
				}
			}
			return 0;
		}
		//设置主界面紫色系统按钮解锁时状态
		private static int SetAcTiveTrueForLock(ILuaState lua)
		{
			int SysId=lua.ToInteger(1);
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewDaTingMainUISystem>().SetAcTiveTrueForLock(SysId);
			return 0;
		}
		//紫色系统按钮解锁特效
		private static int PlayParticlForUnLock(ILuaState lua)
		{
			int SysId=lua.ToInteger(1);
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewDaTingMainUISystem>().PlayParticlForUnLock(SysId);
			return 0;
		}

		//武将释放战斗中动作
		private static int WuJiangPlaySkill(ILuaState lua)
		{
			if(GameManager.GetSingleton().IsServerRealPVP)
				return 0;
			
			int type = lua.ToInteger(1);//自己的为0  对方的1
			int wuJiang = lua.ToInteger(2);//武将的职业index 战斗坑位
			int skillpos = lua.ToInteger(3);
			bool isIgnoreMJ = lua.ToBoolean(4);
			
			PlayState state = GameStateManager.GetSingleton().CurrentState as PlayState;
			if(state == null || state.BattleController == null)
				return 0;
			
			WuJiang targetWuJiang = null;

			if(type == 0)
			{
				for (int i = 0; i < state.BattleController.myWuJiang.Length; i++)
				{
					if(state.BattleController.myWuJiang[i] != null && !state.BattleController.myWuJiang[i].IsDie && state.BattleController.myWuJiang[i].WuJiangInfo.Index == wuJiang)
					{
						targetWuJiang = state.BattleController.myWuJiang[i];
						break;
					}
				}
			}
			else if(type == 1)
			{			
				PVPBaseController ctr = state.BattleController as PVPBaseController;
				if(ctr == null)
					return 0;
				for (int i = 0; i < ctr.matchWuJiang.Length; i++)
				{
					if(ctr.matchWuJiang[i] != null && !ctr.matchWuJiang[i].IsDie && ctr.matchWuJiang[i].WuJiangInfo.Index == wuJiang)
					{
						targetWuJiang = ctr.matchWuJiang[i];
						break;
					}
				}
			}
			
			if(targetWuJiang != null)
			{
				//加个停止当前行为状态
				targetWuJiang.ResetToIdle();
				//停止奔跑动画状态
				targetWuJiang.GetDynamicModel().BreakCurSkill(false);
				
				if(isIgnoreMJ)
				{
					// The chosen skill must be a Player.SkillCD; otherwise cd is null and ClearCD
					// throws.
					Player.SkillCD cd = targetWuJiang.GetSkill((EUNIT_SKILL_INDEX)skillpos) as Player.SkillCD;
					cd.ClearCD();
					if(type == 0)
					{							
						//检查武将是否够怒气
						if(cd.SkillEnergyValue > PlayState.mainPlayer.Attribute.mCurEnergy)
						{
							PlayState.mainPlayer.ModifyEnergy(cd.SkillEnergyValue - PlayState.mainPlayer.Attribute.mCurEnergy, false);
						}
					}
					else if(type == 1)
					{							
						//检查武将是否够怒气
						if(cd.SkillEnergyValue > Singleton<MatchPlayerManager>.GetSingleton().mPlayers[0].Attribute.mCurEnergy)
						{
							Singleton<MatchPlayerManager>.GetSingleton().mPlayers[0].ModifyEnergy(cd.SkillEnergyValue - Singleton<MatchPlayerManager>.GetSingleton().mPlayers[0].Attribute.mCurEnergy, false);
						}
					}
					targetWuJiang.RemoveAllBuff();
				}
				// Runs with or without the flag; without it, the normal cooldown and energy rules
				// of UseSkill decide the outcome.
				targetWuJiang.UseSkill((EUNIT_SKILL_INDEX)skillpos);
			}
			
			return 0;
		}

		/// <summary>
		/// Pushes the entry count as an integer rather than a boolean; scripts compare it
		/// themselves.
		/// </summary>
		private static int IsFirstEnterDailyAct(ILuaState lua)
		{
			lua.PushInteger(PlayState.mainPlayer.Attribute.EnterDailyActCount); 
			return 1;
		}
		//是否有武将的坑可以突破和进阶
		private static int IsCanJinJie(ILuaState lua)
		{
			// Argument 1 is cast to eFormationJob and passed to JieyinUI's red-point check.
			int job = lua.ToInteger(1);
			
			lua.PushBoolean(JieyinUI.IsShowRedPointByHs((eFormationJob)job));
			return 1;
		}
		//获取当前可以进阶的坑
		private static int FindKWIndexCanJinJie(ILuaState lua)
		{
			lua.PushInteger(PlayState.mainPlayer.GetKengWeiJinJieIndex());
			return 1;
		}

		//是否拥有联盟
		private static int IsHaveUnion(ILuaState lua)
		{
			lua.PushBoolean(PlayState.mainPlayer.Attribute.mHaveUnion);
			
			return 1;
		}
		//获取魂力
		private static int GetCZQNum(ILuaState lua)
		{
			// Pushes the count of goods id "CJQ1" through CommonUtils.GetGoodsCount.
			lua.PushInteger(CommonUtils.GetGoodsCount("CJQ1"));
			return 1;
		}

		/// <summary>
		/// Argument 1 indexes EmBattles directly, the same array GetPVEEmBattleInfo indexes with
		/// FT_NORMAL; pushes that formation's first hero index.
		/// </summary>
		private static int GetZhuJiangIDbyWanFa(ILuaState lua)
		{
			int index = lua.ToInteger(1);
			int zhujiangID = PlayState.mainPlayer.mCompleteMember.EmBattles[index].GetEmBattleFirstWuJingIndex();
			lua.PushInteger(zhujiangID);
			
			return 1;
		}

		/// <summary>
		/// Looks up the play state by its GameStateType instead of CurrentState, and triggers
		/// LuaFight only when the battle controller reports BTTYPE_PARKOUR.
		/// </summary>
		private static int PaoKuLuaOver(ILuaState lua)
		{
			PlayState state = null;
			state = GameStateManager.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
			if(state != null && state.BattleController != null && state.BattleController.GetType() == BattleType.BTTYPE_PARKOUR)
			{
				(state.BattleController as ParkourController).LuaFight();
			}
			return 1;
		}

		//获取坑位的等级
		private static int GetKengWeiLevel(ILuaState lua)
		{
			int job = lua.ToInteger(1);
			
			KengWeiInfo data = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)job);
			lua.PushInteger(data.mLevel);
			return 1;
		}
		//是否有该魔印
		private static int IsHavePyx(ILuaState lua)
		{
			String goodID = lua.ToString(1);
			bool isHave = false;
			foreach (var data in PlayState.mainPlayer.Attribute.mGoodsList)
			{
				GoodsPropertyCfg _goodCfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(data.Key);
				if (_goodCfg.mMoYinCfg != null)
				{
					if (!string.IsNullOrEmpty(goodID))
					{
						if(goodID == data.Key)
						{
							isHave = true;
							break;
						}
					}
					else
					{
						isHave = true;
						break;
					}
				}
			}
			lua.PushBoolean(isHave);
			return 1;
		}

		//获取最新竞技场战斗结果
		private static int GetArenaBattleResult(ILuaState lua)
		{
			if(!PlayState.mainPlayer.mCompleteMember.mArenaInfo.IsJiaoXue && Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PVPResult>().mState == UIModulesState.open)
			{
				lua.PushInteger((int)(Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PVPResult>().mNonPersistenLogicMember.mResult));
			}
			else
			{
				lua.PushInteger(0);
			}
			return 1;
		}

		/// <summary>
		/// Argument 1 is the music name passed to RegionBackGroundMusic together with the fixed
		/// arguments 1 and -1.
		/// </summary>
		private static int PlaySceneMusic(ILuaState lua)
		{
			//播放声音
			string musicName=lua.ToString(1);
			Singleton<RegionBackGroundMusic>.GetSingleton().PlaySceneMusic(musicName, 1, -1);
			return 0;
		}

		/// <summary>
		/// Calls PiaoChuangTiShi(true) on the main hall UI; argument values are not read.
		/// </summary>
		private static int HideDaTingTips(ILuaState lua)
		{
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewDaTingMainUISystem>().PiaoChuangTiShi(true);
			return 1;
		}

		//停止AI
		private static int StopAIMingJiang(ILuaState lua)
		{
			PlayState playState = GameStateManager.GetSingleton().CurrentState as PlayState;
			bool isStop = lua.ToBoolean(1);
			if(playState != null)
			{
				PVPBaseController ctr = playState.BattleController as PVPBaseController;
				if(ctr != null && ctr.GetComponent<PVPBattleAI>() != null)
				{
					ctr.GetComponent<PVPBattleAI>().StopAIMingJiang = isStop;
				}
				else
				{
					Debug.Log("该玩法不支持");
				}
			}
			
			return 0;
		}
		//强制AI
		private static int ForceAIMingJiang(ILuaState lua)
		{
			int job = lua.ToInteger(1);
			PlayState playState = GameStateManager.GetSingleton().CurrentState as PlayState;
			if(playState != null)
			{
				PVPBaseController ctr = playState.BattleController as PVPBaseController;
				if(ctr != null && ctr.GetComponent<PVPBattleAI>() != null)
				{
					ctr.GetComponent<PVPBattleAI>().ForceAIMingJiang(job);
				}
				else
				{
					Debug.Log("该玩法不支持");
				}
			}
			
			return 0;
		}

		//停止AI
		private static int StopAIJiHuo(ILuaState lua)
		{
			PlayState playState = GameStateManager.GetSingleton().CurrentState as PlayState;
			bool isStop = lua.ToBoolean(1);
			if(playState != null)
			{
				PVPBaseController ctr = playState.BattleController as PVPBaseController;
				if(ctr != null && ctr.GetComponent<PVPBattleAI>() != null)
				{
					ctr.GetComponent<PVPBattleAI>().StopAIJiHuo = isStop;
				}
				else
				{
					Debug.Log("该玩法不支持");
				}
			}
			
			return 0;
		}
		//强制AI
		private static int ForceAIJiHuo(ILuaState lua)
		{
			int job = lua.ToInteger(1);
			PlayState playState = GameStateManager.GetSingleton().CurrentState as PlayState;
			if(playState != null)
			{
				PVPBaseController ctr = playState.BattleController as PVPBaseController;
				if(ctr != null && ctr.GetComponent<PVPBattleAI>() != null)
				{
					ctr.GetComponent<PVPBattleAI>().ForceAIJiHUo(job);
				}
				else
				{
					Debug.Log("该玩法不支持");
				}
			}
			
			return 0;
		}

		//停止AI
		private static int StopAIChange(ILuaState lua)
		{
			PlayState playState = GameStateManager.GetSingleton().CurrentState as PlayState;
			bool isStop = lua.ToBoolean(1);
			if(playState != null)
			{
				PVPBaseController ctr = playState.BattleController as PVPBaseController;
				if(ctr != null && ctr.GetComponent<PVPBattleAI>() != null)
				{
					ctr.GetComponent<PVPBattleAI>().StopAIChange = isStop;
				}
				else
				{
					Debug.Log("该玩法不支持");
				}
			}
			
			return 0;
		}
		//强制AI
		private static int ForceAIChange(ILuaState lua)
		{
			int zhenwei = lua.ToInteger(1);
			PlayState playState = GameStateManager.GetSingleton().CurrentState as PlayState;
			if(playState != null)
			{
				PVPBaseController ctr = playState.BattleController as PVPBaseController;
				if(ctr != null && ctr.GetComponent<PVPBattleAI>() != null)
				{
					ctr.GetComponent<PVPBattleAI>().ForceAIChangeWJ(zhenwei);
				}
				else
				{
					Debug.Log("该玩法不支持");
				}
			}
			
			return 0;
		}

		//根据武将inex 获取位置
		private static int GetIndexByWuJiangID(ILuaState lua)
		{
			int type = lua.ToInteger(1);////自己的为0  对方的1
			int wuJiangID = lua.ToInteger(2);//武将的ID
			bool isFind = false;
			PlayState state = GameStateManager.GetSingleton().CurrentState as PlayState;
			if(type == 0 && state != null && state.BattleController != null && state.BattleController.myWuJiang != null)
			{
				for (int i = 0; i < 3; i++)
				{
					if(state.BattleController.myWuJiang[i] != null && state.BattleController.myWuJiang[i].WuJiangInfo.WuJiangCfg.uId == wuJiangID)
					{
						lua.PushInteger(i);
						isFind = true;
						break;
					}
				}
			}
			else if(type == 1 && state != null && state.BattleController != null)
			{
				PVPBaseController ctr = state.BattleController as PVPBaseController;
				if(ctr != null)
				{
					for (int i = 0; i < 3; i++)
					{
						if(ctr.matchWuJiang[i] != null && ctr.matchWuJiang[i].WuJiangInfo.WuJiangCfg.uId == wuJiangID)
						{
							lua.PushInteger(i);
							isFind = true;
							break;
						}
					}
				}
			}
			if(!isFind)
			{
				lua.PushInteger(-1);
			}
			return 1;
		}

		//有可领取返回1，全部领取返回2，没钱返回3
		private static int GetArenaDayFirstPrize(ILuaState lua)
		{
			int nextDay = Int32.MaxValue;
			int nearDay = Int32.MaxValue;
			foreach (var data  in ArenaProperty.GetSingleton().mDayPrizes)
			{
				if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mDayPrizeInfo.ContainsKey(data.Key))
				{
					if(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mDayPrizeInfo[data.Key] == 2
					   && PlayState.mainPlayer.mCompleteMember.mArenaInfo.mDayPrizeInfo[data.Key] <= nextDay)
					{
						nextDay = data.Key;
					}
				}
				else if(data.Key <= nearDay)
				{
					nearDay = data.Key;
				}
			}
			if(nextDay == Int32.MaxValue && nearDay == Int32.MaxValue)
			{
				lua.PushInteger(3);
			}
			else if(nextDay < Int32.MaxValue)
			{
				lua.PushInteger(2);
			}else
			{
				lua.PushInteger(1);
			}
			return 1;
		}

		/// <summary>
		/// Finds the player's own union member entry by Guid and pushes the remaining donations:
		/// the VIP level's mUnionDonationMaxCount minus JuanXian_Today. Example: cap 5 and 2
		/// donated today push 3. Pushes -1 when the player is not in the member list.
		/// </summary>
		private static int GetUnionJianSheCount(ILuaState lua)
		{
			int res = -1;
			for(int i = 0;i<PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo.Count;i++)
			{
				
				if(PlayState.mainPlayer.Attribute.mGuid == PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].Guid)
				{							
					res = (int)VipManager.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount - (int)PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].JuanXian_Today;
				}
			}
			
			lua.PushInteger(res);
			return 1;
		}
		//如果不是打开状态就是什么都不返回
		private static int GetCurBuZhenUIEmWuJingIndex(ILuaState lua)
		{
			BuZhenUI buZhenUI = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuZhenUI>();
			if(buZhenUI.mState == UIModulesState.open)
			{
				int kengwei = lua.ToInteger(1);
				lua.PushInteger(buZhenUI.mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang[kengwei]);
			}
			else
			{
				lua.PushNil();
			}
			return 1;
		}
		//新手引导通过服务器获取武将,使用符草灿生成武将
		private static int CurFuCaoCanJiHuo(ILuaState lua){
			int job = lua.ToInteger(1);
			int id = lua.ToInteger(2);
			lua.PushInteger(JieyinUI.CurFuCaoCanJiHuo(job,id));
			return 1;
		} 
		
		/// <summary>
		/// Argument 1 is the slot and argument 2 the close flag, passed to HunSiCaoZuo; pushes
		/// nothing.
		/// </summary>
		public static int CloseKengWei(ILuaState lua)
		{
			int kengwei = lua.ToInteger(1);
			bool close = lua.ToBoolean(2);
			HunSiCaoZuo.CloseKengWei(kengwei,close);
			return 0;
		}
		
		// 是否有体力领取
		public static int GetTiLiState(ILuaState lua)
		{
			bool state = false;
			if(PlayState.mainPlayer.Attribute.mGetTiLiID.Count != 0)
			{
				state = true;
			}
			else
			{
				state = false;
			}
			
			lua.PushBoolean(state);
			
			return 1;
		}
		
		/// <summary>
		/// Pushes UnionTaskUI's answer on whether a union task reward can be collected.
		/// </summary>
		public static int GetUnionTaskState(ILuaState lua)
		{
			bool state = false;
			
			state = UnionTaskUI.IsUnionTaskCanGet();
			
			lua.PushBoolean(state);
			
			return 1;
		}
		
		
		// 是否开启了日常活动
		public static int GetCurNelyState(ILuaState lua)
		{
			bool state = false;
			if(PlayState.mainPlayer.Attribute.CurDailyActType != DailyActivityType.E_DAT_NONE)
			{
				state = true;
			}
			else
			{
				state = false;
			}
			
			lua.PushBoolean(state);
			
			return 1;
		}
		
		/// <summary>
		/// Pushes the main hall UI's JiaoYiIsOpen result as a boolean.
		/// </summary>
		public static int GetJiaoYiIsOpen(ILuaState lua)
		{
			bool state = false;
			
			if(Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewDaTingMainUISystem>().JiaoYiIsOpen())
			{
				state = true;
			}
			else
			{
				state = false;
			}
			
			lua.PushBoolean(state);
			
			return 1;
		}
		//是否足够魔力进粹提炼一次
		public static int IsEnoughForSmeltOne(ILuaState lua)
		{
			lua.PushBoolean(PlayState.mainPlayer.Attribute.mMoLiJinCui >= KengWeiPyxPropertyMgr.GetSingleton().mPyxSmeltCostJinCui);
			
			return 1;
		}
		//在坑位界面的强化，是否可强化
		public static int IsCanQiangHua(ILuaState lua)
		{
			int index = lua.ToInteger(1);
			int pos = lua.ToInteger(2);
			lua.PushBoolean(KengWeiEquipmentQiangHua.IsCanJiaGuByEquipment((eFormationJob)index, pos));
			return 1;
		}
		/// <summary>
		/// Reads the position ID (argument 2), the rotation value (argument 3) and x, y, z
		/// (arguments 4 to 6). All of them go through ToInteger, so the coordinates are whole
		/// numbers. They are posted as one EN_NEWUSERFB_CHANGEWUJIANGSTATE event with the keys
		/// "zhenweiid", "quaterniony" and "pos", and nothing is pushed back to Lua.
		/// </summary>
		public static int CreatNewWuJiang(ILuaState lua)
		{
			//武将的ID
			lua.ToInteger(1);
			//武将的站位
			int zhanweiID = lua.ToInteger(2);
			//旋转角度
			int Quaterniony = lua.ToInteger(3);
			//位置坐标
			UnityEngine.Vector3 pos = new UnityEngine.Vector3(lua.ToInteger(4),lua.ToInteger(5),lua.ToInteger(6));
			Event evnt = EventManager.GetSingleton().CreateEvent(EEventName.EN_NEWUSERFB_CHANGEWUJIANGSTATE);
			evnt.AddParam("zhenweiid",zhanweiID);
			evnt.AddParam("quaterniony",Quaterniony);
			evnt.AddParam("pos",pos);
			EventManager.GetSingleton().PostEvent(evnt);
			return 0;
		}
	}
}
