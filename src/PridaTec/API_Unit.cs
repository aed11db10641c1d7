/*
 * Exposes game units to Lua scripts as a library of C# functions that OpenLib registers into one
 * table. Each function follows the Lua C-function convention: it reads arguments by stack index,
 * with the unit userdata at index 1, pushes its results, and returns how many results it pushed.
 * Getters read stats, position, HP or names from a Unit. Effect functions create prefab instances
 * under the unit's model. The remaining functions change skill cooldowns, buffs, AI, visibility
 * and camera tracking, and several of them share the private ValidSkill helper.
 */
using System;
using UnityEngine;
using UniLua;

namespace PridaTec
{
    /// <summary>
    /// Static bridge class; the only state it keeps is the library name constant, and every
    /// function works on the unit passed in from Lua.
    /// </summary>
    public class API_Unit
    {  
      public const string LIB_NAME = "API_Unit";

      /// <summary>
      /// Builds the Lua table of functions; L_NewLib leaves that table on the stack, so returning 1
      /// hands it back as the module value.
      /// </summary>
      public static int OpenLib(ILuaState lua)
      {
        	NameFuncPair[] funcs = new NameFuncPair[]
        	{
          new NameFuncPair("GetTypeName", new CSharpFunctionDelegate(GetTypeName)),
		      new NameFuncPair("GetResId",new CSharpFunctionDelegate( GetResId)), 
          new NameFuncPair("GetName", new CSharpFunctionDelegate(GetName)), 
          new NameFuncPair("GetUnitID", new CSharpFunctionDelegate(GetUnitID)), 
          new NameFuncPair("GetCritRatio", new CSharpFunctionDelegate(GetCritRatio)), 
          new NameFuncPair("GetCritDamage", new CSharpFunctionDelegate(GetCritDamage)), 
          new NameFuncPair("GetPhyAkt", new CSharpFunctionDelegate(GetPhyAkt)), 
          new NameFuncPair("GetPhyDef", new CSharpFunctionDelegate(GetPhyDef)), 
          new NameFuncPair("GetMagicAtk", new CSharpFunctionDelegate(GetMagicAtk)), 
          new NameFuncPair("GetMagicDef", new CSharpFunctionDelegate(GetMagicDef)), 
          new NameFuncPair("GetPhyDamagePlusValue", new CSharpFunctionDelegate(GetPhyDamagePlusValue)), 
          new NameFuncPair("GetPhyDamageReduceValue", new CSharpFunctionDelegate(GetPhyDamageReduceValue)), 
          new NameFuncPair("GetPhyDamagePlusRatio", new CSharpFunctionDelegate(GetPhyDamagePlusRatio)), 
          new NameFuncPair("GetPhyDamageReduceRatio", new CSharpFunctionDelegate(GetPhyDamageReduceRatio)), 
          new NameFuncPair("GetMagicDamagePlusValue", new CSharpFunctionDelegate(GetMagicDamagePlusValue)), 
          new NameFuncPair("GetMagicDamageReduceValue", new CSharpFunctionDelegate(GetMagicDamageReduceValue)), 
          new NameFuncPair("GetMagicDamagePlusRatio", new CSharpFunctionDelegate(GetMagicDamagePlusRatio)), 
          new NameFuncPair("GetMagicDamageReduceRatio", new CSharpFunctionDelegate(GetMagicDamageReduceRatio)), 
          new NameFuncPair("GetPhysicsAttackAbsorb", new CSharpFunctionDelegate(GetPhysicsAttackAbsorb)), 
          new NameFuncPair("GetMagicAttackAbsorb", new CSharpFunctionDelegate(GetMagicAttackAbsorb)), 
          new NameFuncPair("SetPhysicsAttackAbsorb", new CSharpFunctionDelegate(SetPhysicsAttackAbsorb)), 
          new NameFuncPair("SetMagicAttackAbsorb", new CSharpFunctionDelegate(SetMagicAttackAbsorb)), 
          new NameFuncPair("GetPhysicsAttackAbsorbRatio", new CSharpFunctionDelegate(GetPhysicsAttackAbsorbRatio)), 
          new NameFuncPair("GetMagicAttackAbsorbRatio", new CSharpFunctionDelegate(GetMagicAttackAbsorbRatio)), 
          new NameFuncPair("Rand", new CSharpFunctionDelegate(Rand)), 
          new NameFuncPair("BindEffect", new CSharpFunctionDelegate(BindEffect)), 
          new NameFuncPair("UnBindEffect", new CSharpFunctionDelegate(UnBindEffect)), 
          new NameFuncPair("BindEffectAutoDestory", new CSharpFunctionDelegate(BindEffectAutoDestory)), 
          new NameFuncPair("GetGameObject", new CSharpFunctionDelegate(GetGameObject)), 
          new NameFuncPair("MaxWuJiangEnergy", new CSharpFunctionDelegate(MaxWuJiangEnergy)), 
          new NameFuncPair("GetWuJiangIndex", new CSharpFunctionDelegate(GetWuJiangIndex)), 
          new NameFuncPair("ClearSkillACD", new CSharpFunctionDelegate(ClearSkillACD)), 
          new NameFuncPair("Invincible", new CSharpFunctionDelegate(Invincible)), 
          new NameFuncPair("GetPosX", new CSharpFunctionDelegate(GetPosX)), 
          new NameFuncPair("GetPosY", new CSharpFunctionDelegate(GetPosY)), 
          new NameFuncPair("GetPosZ", new CSharpFunctionDelegate(GetPosZ)), 
          new NameFuncPair("GetKengWeiIndex", new CSharpFunctionDelegate(GetKengWeiIndex)), 
          new NameFuncPair("GetGameObjectName", new CSharpFunctionDelegate(GetGameObjectName)), 
          new NameFuncPair("GetHP", new CSharpFunctionDelegate(GetHP)), 
          new NameFuncPair("GetMaxHP", new CSharpFunctionDelegate(GetMaxHP)),
          new NameFuncPair("ValidSkill", new CSharpFunctionDelegate(ValidSkill)), 
          new NameFuncPair("IsRunSkill", new CSharpFunctionDelegate(IsRunSkill)), 
		    new NameFuncPair("SetScale", new CSharpFunctionDelegate(SetScale)),
			new NameFuncPair("Hide", new CSharpFunctionDelegate(Hide)),
          new NameFuncPair("Show", new CSharpFunctionDelegate(Show)),
          new NameFuncPair("PlaySkill", new CSharpFunctionDelegate(PlaySkill)), 
          new NameFuncPair("ChangeAI", new CSharpFunctionDelegate(ChangeAI)), 
          new NameFuncPair("AddBuff", new CSharpFunctionDelegate(AddBuff)),
          new NameFuncPair("GetGameObjectPath", new CSharpFunctionDelegate(GetGameObjectPath)),
          new NameFuncPair("Track", new CSharpFunctionDelegate(Track))
	};
	((ILuaAuxLib)lua).L_NewLib(funcs);
	return 1;
}

/// <summary>
/// Maps the unit's UnitType to a label, so a script sees "Player" for a remote player and
/// "MainPlayer" for the local one.
/// </summary>
static int GetTypeName(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
	switch (u.GetType())
	{
		case UnitType.UT_None:
			{
				((ILuaAPI)lua).PushString("none");
				break;
			}
		case UnitType.UT_RemotePlayer:
			{
				((ILuaAPI)lua).PushString("Player");
				break;
			}
		case UnitType.UT_MainPlayer:
			{
				((ILuaAPI)lua).PushString("MainPlayer");
				break;
			}
		case UnitType.UT_Monster:
			{
				((ILuaAPI)lua).PushString("Monster");
				break;
			}
		case UnitType.UT_Npc:
			{
				((ILuaAPI)lua).PushString("Npc");
				break;
			}
		case UnitType.UT_WuJiang:
			{
				((ILuaAPI)lua).PushString("WuJiang");
				break;
			}
	}
   return 1;
}

static int GetResId(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
	((ILuaAPI)lua).PushUnsigned(u.ResId);
	return 1;
}

/// <summary>
/// Only monsters and WuJiang have a real display name here: monsters use OriName from their
/// property data and WuJiang use strName from their config, while every other type gets the literal
/// "none".
/// </summary>
static int GetName(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
	UnitType type = u.GetType();
	switch (type)
	{
	case UnitType.UT_None:
		{
			((ILuaAPI)lua).PushString("none");
			break;
		}
	case UnitType.UT_RemotePlayer:
		{
			((ILuaAPI)lua).PushString("none");
			break;
		}
	case UnitType.UT_MainPlayer:
		{
			((ILuaAPI)lua).PushString("none");
			break;
		}
	case UnitType.UT_Monster:
		{
				// This cast depends on the UnitType check, because a unit that reports UT_Monster
				// is assumed to be a Monster instance.
				Monster monster = (Monster)u;
				((ILuaAPI)lua).PushString(monster.Attribute.mMonsterProperty.OriName);
			break;
		}
	case UnitType.UT_Npc:
		{
			((ILuaAPI)lua).PushString("none");
			break;
		}
	case UnitType.UT_WuJiang:
		{
				WuJiang wujiang = (WuJiang)u;
				((ILuaAPI)lua).PushString(wujiang.Attribute.mWuJiangPropertyCfg.strName);
			break;
		}
	}
   return 1;
}

/// <summary>
/// The id is cast to int before it is pushed, so the script receives a Lua integer.
/// </summary>
static int GetUnitID(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
	((ILuaAPI)lua).PushInteger((int)u.Id);
   return 1;
}

static int GetCritRatio(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
	((ILuaAPI)lua).PushNumber(u.GetCritRatio());
   return 1;
}

static int GetCritDamage(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
	((ILuaAPI)lua).PushNumber(u.GetCritDamage());
   return 1;
}

/// <summary>
/// Despite the Akt spelling in the Lua name, this returns GetAttackPower, the physical attack
/// value.
/// </summary>
static int GetPhyAkt(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
	((ILuaAPI)lua).PushNumber(u.GetAttackPower());
   return 1;
}

static int GetPhyDef(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
	((ILuaAPI)lua).PushNumber(u.GetDefense());
   return 1;
}

static int GetMagicAtk(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
	((ILuaAPI)lua).PushNumber(u.GetMagicPower());
   return 1;
}

static int GetMagicDef(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
	((ILuaAPI)lua).PushNumber(u.GetMagicDefense());
   return 1;
}

static int GetPhyDamagePlusValue(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
   return 1;
}

static int GetPhyDamageReduceValue(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
   return 1;
}

static int GetPhyDamagePlusRatio(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
   return 1;
}

static int GetPhyDamageReduceRatio(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
   return 1;
}

static int GetMagicDamagePlusValue(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
   return 1;
}

static int GetMagicDamageReduceValue(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
   return 1;
}

static int GetMagicDamagePlusRatio(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
   return 1;
}

static int GetMagicDamageReduceRatio(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
   return 1;
}

static int GetPhysicsAttackAbsorb(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
	((ILuaAPI)lua).PushNumber(u.GetPhysicsAttackAbsorb());
   return 1;
}

static int GetMagicAttackAbsorb(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
	((ILuaAPI)lua).PushNumber(u.GetMagicAttackAbsorb());
   return 1;
}

static int SetPhysicsAttackAbsorb(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
	// Lua numbers are doubles and are narrowed to float here, because Unit stores the absorb value
	// as a float.
	float absorb = (float)((ILuaAPI)lua).ToNumber(2);
	u.SetPhysicsAttackAbsorb(absorb);
	return 1;
}

static int SetMagicAttackAbsorb(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
	float absorb = (float)((ILuaAPI)lua).ToNumber(2);
	u.SetMagicAttackAbsorb(absorb);
	return 1;
}

static int GetPhysicsAttackAbsorbRatio(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
   return 1;
}

static int GetMagicAttackAbsorbRatio(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
   return 1;
}

/// <summary>
/// Returns a random integer between the two arguments with both ends included, because Random.Next
/// excludes its upper bound and the code adds 1 to it; for example, Rand(1, 6) can yield 1 through
/// 6.
/// </summary>
static int Rand(ILuaState lua)
{
	int a=(int)((ILuaAPI)lua).ToInteger(1);
    int b = (int)((ILuaAPI)lua).ToInteger(2);
    // A new Random is created on every call and seeded from the clock, so no generator state is
    // kept between Lua calls.
    System.Random r = new System.Random();
    ((ILuaAPI)lua).PushNumber((double)r.Next(a,b+1));
    return 1;
}

/// <summary>
/// Arguments are the unit, the prefab name and a gray flag, and the result is the effect GameObject
/// as light userdata that a script later passes to UnBindEffect.
/// </summary>
static int BindEffect(ILuaState lua)
{
	Unit unit = (Unit)((ILuaAPI)lua).ToUserData(1);           
    string name = ((ILuaAPI)lua).ToString(2);
    bool gray=((ILuaAPI)lua).ToBoolean(3);
    GameObject effect = GameObject.Instantiate(ResourceControl.ResourceManager.LoadPrefab(name)) as GameObject;
	// The effect is parented to the unit's model object, so it follows the unit as it moves.
	effect.transform.parent = unit.GetDynamicModel().GetGameObject().gameObject.transform;
	// Setting the parent keeps the effect's world pose, so the local position, scale and rotation
	// are reset afterward to put it at the model's origin with no offset.
	effect.transform.localPosition = new Vector3(0, 0, 0);
	effect.transform.localScale = new Vector3(1, 1, 1);
	effect.transform.localRotation = Quaternion.identity;
    if (gray)
    {
        // Gray mode is applied after parenting and goes through the shared SceneEffectManager.
        Singleton<SceneEffectManager>.GetSingleton().EnableGrayEffect(true, effect);
    }
    ((ILuaAPI)lua).PushLightUserData(effect);
    return 1;
}

/// <summary>
/// The second argument should match the gray flag used when binding, so the gray effect is switched
/// off before the object is destroyed.
/// </summary>
static int UnBindEffect(ILuaState lua)
{
	GameObject effect = ((ILuaAPI)lua).ToObject(1) as GameObject;
    if (((ILuaAPI)lua).ToBoolean(2))
    {
        Singleton<SceneEffectManager>.GetSingleton().EnableGrayEffect(false, effect);
    }
	// DestroyImmediate removes the object at once instead of at the end of the frame.
	UnityEngine.Object.DestroyImmediate(effect);
    return 1;
}

/// <summary>
/// Works like BindEffect but the effect removes itself: DelayDestorySelf gets the lifetime in
/// seconds and the gray flag, and the function returns 0, so Lua gets no handle and cannot unbind
/// it early.
/// </summary>
static int BindEffectAutoDestory(ILuaState lua)
{
	Unit unit = (Unit)((ILuaAPI)lua).ToUserData(1);
    string name = ((ILuaAPI)lua).ToString(2);
    float time =Convert.ToSingle(((ILuaAPI)lua).ToNumber(3));
	bool gray = ((ILuaAPI)lua).ToBoolean(4);
    GameObject effect = GameObject.Instantiate(ResourceControl.ResourceManager.LoadPrefab(name)) as GameObject;
	DelayDestorySelf selfDestroy = effect.AddComponent<DelayDestorySelf>();
	selfDestroy.mDelayTime = time;
	selfDestroy.mLight = gray;
	effect.transform.parent = unit.GetDynamicModel().GetGameObject().gameObject.transform;
	effect.transform.localPosition = new Vector3(0, 0, 0);
	effect.transform.localScale = new Vector3(1, 1, 1);
	effect.transform.localRotation = Quaternion.identity;
	if (gray)
	{
		Singleton<SceneEffectManager>.GetSingleton().EnableGrayEffect(true, effect);
	}
    return 0;
}

static int GetGameObject(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
	((ILuaAPI)lua).PushLightUserData(u.GetDynamicModel().GetGameObject());
   return 1;
}

/// <summary>
/// Expects a WuJiang, because the unit is cast with 'as' and MaxEnergy is called straight on the
/// result.
/// </summary>
static int MaxWuJiangEnergy(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
   ((u as WuJiang)).MaxEnergy();
   return 0;
}

static int GetWuJiangIndex(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
	((ILuaAPI)lua).PushInteger((int)(u as WuJiang).WuJiangInfo.WuJiangCfg.uId);
   return 1;
}

static int ClearSkillACD(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
	((u as WuJiang).GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA) as Player.SkillCD).ClearCD();
	return 0;
}

static int Invincible(ILuaState lua)
{
	Unit unit = (Unit)((ILuaAPI)lua).ToUserData(1);
   (unit as WuJiang).AddBuff(65u, 0u, (int)unit.Attribute.mLevel, unit, null, 1, null);
   return 0;
}

static int GetPosX(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
	((ILuaAPI)lua).PushNumber(u.GetPosition().x);
   return 1;
}

static int GetPosY(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
	((ILuaAPI)lua).PushNumber(u.GetPosition().y);
   return 1;
}

static int GetPosZ(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
	((ILuaAPI)lua).PushNumber(u.GetPosition().z);
   return 1;
}

/// <summary>
/// WuJiang slots are shifted down by one, so slot 3 gives 2, and every other unit type gives 0.
/// </summary>
static int GetKengWeiIndex(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
	if(u is WuJiang)
	{
		((ILuaAPI)lua).PushInteger((int)(u as WuJiang).KengWeiIndex - 1);
	}
	else
	{
		((ILuaAPI)lua).PushInteger((int)0);
	}
   return 1;
}

static int GetGameObjectName(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
	((ILuaAPI)lua).PushString(u.GetDynamicModel().GetGameObject().name);
   return 1;
}

static int GetHP(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
	((ILuaAPI)lua).PushInteger(u.Attribute.mCurHp);
   return 1;
}

static int GetMaxHP(ILuaState lua)
{
	Unit u = (Unit)((ILuaAPI)lua).ToUserData(1);
	((ILuaAPI)lua).PushInteger(u.Attribute.mMaxHp);
   return 1;
}

/// <summary>
/// Gets a skill ready to cast: it can strip all buffs first, then clears the skill's cooldown if
/// the unit has that skill slot, and for the MINJIANG skill on a WuJiang it also tops up the main
/// player's energy to the skill's cost.
/// </summary>
private static void ValidSkill(Unit unit, EUNIT_SKILL_INDEX skillID, bool needRemoveAllbuff)
{
    if (needRemoveAllbuff)
    {
        unit.RemoveAllBuff();
    }
    // A null result means the unit has no skill at that index, and then nothing beyond the
    // optional buff removal happens.
    ISkillCD skillCD = unit.GetSkill(skillID);
    if (skillCD != null)
    {
        float lackValue = 0f;
        if (unit.GetType() == UnitType.UT_WuJiang)
        {
            Player.SkillCD skill = skillCD as Player.SkillCD;
            skill.ClearCD();
            // The shortfall is measured against the main player's current energy, not this unit's;
            // for example, a cost of 100 with 40 energy gives a lackValue of 60.
            if (skillID == EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG)
                lackValue = skill.SkillEnergyValue - PlayState.mainPlayer.Attribute.mCurEnergy;
        }
        else if (unit.GetType() == UnitType.UT_Monster)
        {
            Monster.SkillCD skill = skillCD as Monster.SkillCD;
            skill.ClearCD();
        }

        // A cost already covered leaves lackValue at zero or below, so energy is only ever raised,
        // never lowered.
        if (lackValue > 0)
        {
            PlayState.mainPlayer.ModifyEnergy(lackValue, false, false);
        }
    }
}

/// <summary>
/// Lua entry point with the same name as the private helper; the delegate in OpenLib binds this
/// ILuaState overload. Arguments are the unit, the skill index and a remove-all-buffs flag.
/// </summary>
static int ValidSkill(ILuaState lua)
{
	Unit unit = (Unit)((ILuaAPI)lua).ToUserData(1);
	EUNIT_SKILL_INDEX skillID = (EUNIT_SKILL_INDEX)((ILuaAPI)lua).ToInteger(2);
	bool remove = ((ILuaAPI)lua).ToBoolean(3);
    ValidSkill(unit, skillID, remove);
    return 0;
}

static int IsRunSkill(ILuaState lua)
{
	Unit unit = (Unit)((ILuaAPI)lua).ToUserData(1);
	// The index is passed straight to Unit.IsRunSkill with no conversion to EUNIT_SKILL_INDEX.
	int index = ((ILuaAPI)lua).ToInteger(2);
	((ILuaAPI)lua).PushBoolean(unit.IsRunSkill(index));
   return 1;
}

static int SetScale(ILuaState lua)
{
	Unit unit = (Unit)((ILuaAPI)lua).ToUserData(1);
	float scale = (float)((ILuaAPI)lua).ToNumber(2);
	// One float scales all three axes equally, and the scale replaces the model's local scale
	// outright.
	unit.GetDynamicModel().GetGameObject().transform.localScale = new Vector3(scale, scale, scale);
	return 0;
}

/// <summary>
/// Resets the unit to idle before turning off its AI and deactivating it, so it is not hidden in
/// the middle of an action; Show repeats the same steps with both switches turned back on.
/// </summary>
static int Hide(ILuaState lua)
{
	Unit unit = (Unit)((ILuaAPI)lua).ToUserData(1);
	if (null != unit && null != unit.GetDynamicModel().GetGameObject())
	{
		unit.ResetToIdle();
		unit.GetAI().Enable = false;
		unit.SetActive(false);
	}
	return 0;
}

static int Show(ILuaState lua)
{
	Unit unit = (Unit)((ILuaAPI)lua).ToUserData(1);
	if (null != unit && null != unit.GetDynamicModel().GetGameObject())
	{
		unit.ResetToIdle();
		unit.GetAI().Enable = true;
		unit.SetActive(true);
	}
	return 0;
}

/// <summary>
/// Any unit type gets its skill prepared through ValidSkill, but only monsters are then made to
/// cast, by choosing the skill from mSkillCDs at the same index and calling UseSkill.
/// </summary>
static int PlaySkill(ILuaState lua)
{
	Unit unit = (Unit)((ILuaAPI)lua).ToUserData(1);
	if (null != unit && null != unit.GetDynamicModel().GetGameObject())
	{
        EUNIT_SKILL_INDEX skillIdx = (EUNIT_SKILL_INDEX)((ILuaAPI)lua).ToInteger(2);
		bool remove= ((ILuaAPI)lua).ToBoolean(3);
        ValidSkill(unit, skillIdx, remove);
        if (unit.GetType() == UnitType.UT_Monster)
        {
			(unit as Monster).mCurSkill = (unit as Monster).mSkillCDs[(int)skillIdx];
			(unit as Monster).UseSkill();
		}
	}
	return 0;
}

static int ChangeAI(ILuaState lua)
{
	Unit unit = (Unit)((ILuaAPI)lua).ToUserData(1);
	if (null != unit && null != unit.GetDynamicModel().GetGameObject())
	{
		// The integer is cast straight to EAiType, and only monsters react to the change.
		int ai = (int)((ILuaAPI)lua).ToInteger(2);
		if (unit.GetType() == UnitType.UT_Monster)
			(unit as Monster).ChangeAI((EAiType)ai);
	}
	return 0;
}

static int AddBuff(ILuaState lua)
{
	// In server real PVP mode the call does nothing, so scripts cannot add buffs there.
	if (GameManager.GetSingleton().IsServerRealPVP)
	{
		return 0;
	}

	Unit unit = (Unit)((ILuaAPI)lua).ToUserData(1);
	int id = (int)((ILuaAPI)lua).ToInteger(2);
	if (null != unit && null != unit.GetDynamicModel().GetGameObject())
	{
        // The buff uses the unit's own level and the unit as its source, as Invincible does.
        unit.AddBuff((uint)id, 0u, (int)unit.Attribute.mLevel, unit, null, 1, null);
    }
	return 0;
}

static int GetGameObjectPath(ILuaState lua)
{
	Unit unit = (Unit)((ILuaAPI)lua).ToUserData(1);
	// Builds the path under the GameModelNode root from the model object's name, so a model named
	// Hero01 gives "GameModelNode/Hero01".
	if (null != unit && null != unit.GetDynamicModel().GetGameObject())
	{
        ((ILuaAPI)lua).PushString(string.Format("GameModelNode/{0}", unit.GetDynamicModel().GetGameObject().name));
    }
	else
        ((ILuaAPI)lua).PushNil();
    
    // Returns 1, so the path string or nil that was pushed is returned to the Lua caller.
    return 1;
}

/// <summary>
/// Makes the smooth-track camera follow the unit's model. The second argument is the tracking time;
/// a missing time reads as 0 in Lua, which selects the Init overload without a duration.
/// </summary>
static int Track(ILuaState lua)
{
	Unit unit = (Unit)((ILuaAPI)lua).ToUserData(1);
	float time = (float)((ILuaAPI)lua).ToNumber(2);
	if (null != unit && null != unit.GetDynamicModel().GetGameObject())
	{
		// ActiveCtrl switches the camera manager to the smooth-track controller and returns it; a
		// null result leaves the camera unchanged.
		CameraController cameraCtrl = Singleton<CameraManager>.GetSingleton().ActiveCtrl(ECameraControlType.ECCT_SMOOTHTRACK);
		if(null != cameraCtrl)
		{
			if(time > 0)
				(cameraCtrl as CameraSmoothTrackCtrl).Init(Singleton<CameraManager>.GetSingleton(),unit.GetDynamicModel().GetGameObject().transform, time);
			else
				(cameraCtrl as CameraSmoothTrackCtrl).Init(Singleton<CameraManager>.GetSingleton(),unit.GetDynamicModel().GetGameObject().transform);
        }
    }
    return 0;
}
}
}
