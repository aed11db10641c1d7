/*
 * Pairs a unit with a collide flag and exchanges passive buffs between two units in both
 * directions.
 */
using System;
using UnityEngine;
using Object=UnityEngine.Object;

namespace PridaTec
{
class TeamMember
{
	public Unit mUnit;
	public Boolean mCollide = true;
	public TeamMember( Unit unit , Boolean collide ) 
	{
		mUnit = unit;
		mCollide = collide;	
	}
    /// <summary>
    /// Each entry in one unit's mAllCreateOnecBeiDongBuffIds is added to the other unit with the
    /// source unit as caster, skipped while the receiver is dead; the roles are then swapped.
    /// </summary>
    internal void buildRelationShip( Unit unit )
    { 		
		int selfSize = mUnit.mAllCreateOnecBeiDongBuffIds.Count;
		for (int i = 0; i < selfSize; i++)
		{
            if(unit.IsDie)
            {
                continue;
            }
			// parent 有这个buff && ( child激活无效 || child被激活 ) 
			if ( !mUnit.mAllCreateOnecBeiDongBuffIds[i].mIncludeInactive && unit.GetActive() || mUnit.mAllCreateOnecBeiDongBuffIds[i].mIncludeInactive )
			{
                unit.AddBuff(mUnit.mAllCreateOnecBeiDongBuffIds[i].mBuffId, mUnit.mAllCreateOnecBeiDongBuffIds[i].mSkillId,
                    mUnit.mAllCreateOnecBeiDongBuffIds[i].mLevel, mUnit, null, 1, null );
			}
		}
		
		int otherSize = unit.mAllCreateOnecBeiDongBuffIds.Count;
		for (int i = 0; i < otherSize; i++)
		{
            if (mUnit.IsDie)
            {
                continue;
            }
			// parent 有这个buff && ( child激活无效 || child被激活 )  
			if ( !unit.mAllCreateOnecBeiDongBuffIds[i].mIncludeInactive && mUnit.GetActive() || unit.mAllCreateOnecBeiDongBuffIds[i].mIncludeInactive )
			{
                mUnit.AddBuff(unit.mAllCreateOnecBeiDongBuffIds[i].mBuffId, unit.mAllCreateOnecBeiDongBuffIds[i].mSkillId,
                    unit.mAllCreateOnecBeiDongBuffIds[i].mLevel, unit, null, 1, null);
			}
		}
	}
}
}
