/*
 * Drives one row of the arena battle list. Refresh fills the row from a record: the result marker,
 * how long ago the battle was, the opponent's portrait, the score change and both kill counts. It
 * also keeps the record for the statistics button. OnClickTongJi turns that record's per-unit
 * combat data into stat items and opens the statistics panel. The two Set methods rearrange the
 * row for alternate record kinds and are applied once after creation.
 */
using UnityEngine;
using NetProto;
using System;
using System.Collections.Generic;

namespace PridaTec
{
    public class ArenaBattleReportItem : SubBaseUI
    {
        /// <summary>
        /// Child paths relative to the row root.
        /// </summary>
        private static string mVictory = "Victory";
        private static string mFail = "Fail";
        private static string mPin = "Pin";
        private static string mLostTime = "Time";
        private static string mTouXiang = "TouXiang";
        private static string mJiangBei = "JiangBei";
        private static string mJiangBeiIcon = "JiangBei/Sprite";
        private static string mTongJiBtn = "TongJiBtn";

        private static string mMyKill = "BiFen/MyKill";
        private static string mMatchKill = "BiFen/MatchKill";

        private static string mBiFen = "BiFen";
        private static string mJiangBeiDi = "JiangBei/JiangBeiIcon";
        private static string mJiFen = "JiangBei/JiFen";

        /// <summary>
        /// The statistics button is bound once here; because rows are reused, a click reads
        /// whichever record Refresh stored last.
        /// </summary>
        public ArenaBattleReportItem( BaseUI baseUI,GameObject root)
            :
            base(baseUI,  root)
        {
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(baseUI, (baseUI.mUI2DBase.GetTransform(root.transform, mTongJiBtn)).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickTongJi });
        }

        public override void Destory()
        {
            mWJTouXiang = null;
            base.Destory();
        }

        /// <summary>
        /// Lifts the statistics button to y 0 while keeping x and z, moves the kill score to a
        /// fixed spot, and hides the whole JiangBei group, including its label and icons.
        /// </summary>
        public void SetLeisureRecord()
        {
            Transform trans = mRoot.transform.FindChild(mTongJiBtn);                     
            trans.localPosition = new Vector3(trans.localPosition.x, 0, trans.localPosition.z);

            
            mRoot.transform.FindChild(mBiFen).transform.localPosition = new Vector3(59, -4.76f, 0);
            mRoot.transform.FindChild("JiangBei").gameObject.SetActive(false);
        }

        /// <summary>
        /// Moves the button the same way, but hides the kill score and, inside JiangBei, swaps the
        /// icon for the JiFen node.
        /// </summary>
        public void SetLiXianRecord()
        {
            Transform trans = mRoot.transform.FindChild(mTongJiBtn);           
            trans.localPosition = new Vector3(trans.localPosition.x, 0, trans.localPosition.z);  
            mRoot.transform.FindChild(mBiFen).gameObject.SetActive(false);
            mRoot.transform.FindChild(mJiangBeiDi).gameObject.SetActive(false);
            mRoot.transform.FindChild(mJiFen).gameObject.SetActive(true);
        }

        /// <summary>
        /// A null record leaves the row unchanged, including the record the statistics button uses.
        /// </summary>
        public void Refresh(MsgArenaRecord  info)
        {
            if (info != null)
            {
                mMsgRecord = info;
                // Exactly one of the three markers is visible for WIN, LOSE or DRAW; any other
                // result hides all three.
                CommonUtils.VisableByRot(mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mVictory).gameObject, info.result == MsgArenaRecord.eFightRet.WIN);
                CommonUtils.VisableByRot(mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mFail).gameObject, info.result == MsgArenaRecord.eFightRet.LOSE);
                CommonUtils.VisableByRot(mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mPin).gameObject, info.result == MsgArenaRecord.eFightRet.DRAW);
                // info.time is taken as seconds since the Unix epoch and compared with the current
                // UTC time.
                DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, 0);  
                start = start.AddSeconds(info.time);
                TimeSpan ltime = DateTime.UtcNow - start;
                // Shows the largest unit that reaches one, truncated: 90 minutes gives TotalHours
                // 1.5, so the hours string table entry gets 1 as its format argument. Under a
                // minute, a fixed entry is used with no number.
                if (ltime.TotalDays >= 1)
                {
                    mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mLostTime).text = string.Format(StrTable.getStr(100248), (int)ltime.TotalDays);
                }
                else if (ltime.TotalHours >= 1)
                {
                    mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mLostTime).text = string.Format(StrTable.getStr(100249), (int)ltime.TotalHours);
                }
                else if (ltime.TotalMinutes >= 1)
                {
                    mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mLostTime).text = string.Format(StrTable.getStr(100250), (int)ltime.TotalMinutes);
                }
                else
                {
                    mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mLostTime).text = StrTable.getStr(100251);
                }

                // Opponent data is passed to WuJiangTouXiangUI by element key; the portrait config
                // is looked up from target_res.
                Dictionary<eUIElemet, object> be = new Dictionary<eUIElemet, object>();
                be.Add(eUIElemet.Level, info.target_level);
                be.Add(eUIElemet.Name, info.target_name);
                be.Add(eUIElemet.TouXiang, Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((UInt32)info.target_res));
                be.Add(eUIElemet.FightValue, info.target_fight_value);
                mWJTouXiang = new WuJiangTouXiangUI(mBaseUI, mRoot.transform.FindChild(mTouXiang).gameObject, be);

                // Zero and gains show with a plus sign and the icon. Losses keep their own minus
                // sign, get the NGUI colour tag [FF0000], and hide the icon; a change of -15 shows
                // as red -15, while 0 shows as +0.
                if (info.score_change >= 0)
                {
                    mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mJiangBei).text = string.Format("+{0}", info.score_change);
                    CommonUtils.VisableByRot(mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mJiangBeiIcon).gameObject, true);
                }
                else
                {
                    mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mJiangBei).text = string.Format("[FF0000]{0}", info.score_change);
                    CommonUtils.VisableByRot(mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mJiangBeiIcon).gameObject, false);
                }

                mRoot.transform.FindChild(mMyKill).gameObject.GetComponent<UILabel>().text = info.self_kill.ToString();
                mRoot.transform.FindChild(mMatchKill).gameObject.GetComponent<UILabel>().text = info.target_kill.ToString();

            }
        }

        /// <summary>
        /// Does nothing until a non-null record has been passed to Refresh.
        /// </summary>
        private void OnClickTongJi(GameObject go)
        {
            if (mMsgRecord != null)
            {
                string mySelfName = null;
                string enemeyName = null;
                int myTeam = 0;

                // The first pass finds the main player's team by guid; if the player is absent,
                // myTeam stays 0 and units on team 0 count as the player's own.
                for (int i = 0; i < mMsgRecord.fighter_damage.list.Count; ++i)
                {
                    MsgCombatStatisticsInfo info = mMsgRecord.fighter_damage.list[i];
                    if ((long)info.player_guid == PlayState.mainPlayer.Attribute.mGuid)
                    {
                        myTeam = info.team;
                        break;
                    }
                }

                List<BattleUnitStatItem> battleUnitStatItemList = new List<BattleUnitStatItem>();
                for (int i = 0; i < mMsgRecord.fighter_damage.list.Count; ++i)
                {
                    MsgCombatStatisticsInfo info = mMsgRecord.fighter_damage.list[i];
                    BattleUnitStatItem item = new BattleUnitStatItem();
                    item.UnitId = info.wj_index;
                    item.Type = UnitType.UT_WuJiang;
                    item.mWuJiangCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((UInt32)item.UnitId);
                    // The player's own team maps to UT_TEAM1 and every other team to UT_TEAM2.
                    item.UnitTeam = (info.team == myTeam) ? UNIT_TEAM.UT_TEAM1 : UNIT_TEAM.UT_TEAM2;
                    item.Name = item.mWuJiangCfg.strName;
                    item.UnitStarLevel = info.wj_star;
                    item.strUnitHeadAtlas = item.mWuJiangCfg.uBigHeadAtalsName;
                    item.strUnitHeadSprite = item.mWuJiangCfg.uBigHeadSpriteName;
                    item.mPinZhi = item.mWuJiangCfg.mPinZhi;
                    // Values arrive scaled by 100, so 12345 becomes 123.45.
                    item.mAllPhyDamage = info.all_phy_damage / 100.0f;
                    item.mAllMagDamage = info.all_mag_damage / 100.0f;
                    item.mAllRealDamage = info.all_real_damage / 100.0f;
                    // The total is truncated toward zero: 123.45 + 10.5 + 0.2 = 134.15 gives 134.
                    item.UnitAttackDamage = (int)(item.mAllPhyDamage + item.mAllMagDamage + item.mAllRealDamage);
                    item.mAllCureValue = info.all_cure_value / 100.0f;
                    item.mAllBeAttackDamage = info.all_be_attack_damage / 100.0f;


                    // Each name is taken from the first entry that matches: the first own-guid
                    // entry and the first other-guid entry.
                    if (mySelfName == null && (long)info.player_guid == PlayState.mainPlayer.Attribute.mGuid)
                        mySelfName = info.player_name;
                    if (enemeyName == null && (long)info.player_guid != PlayState.mainPlayer.Attribute.mGuid)
                        enemeyName = info.player_name;

                    // Damage and cure lists merge into one entry per skill index. An index in both
                    // lists gets one object with both fields set, while a repeated index within
                    // the same list overwrites the earlier value.
                    for (int j = 0; j < info.all_skill_damage.Count; ++j)
                    {
                        MsgCombatStatisticsInfo.SkillEffectInfo skillInfo = info.all_skill_damage[j];
                        UnitAttribute.AllSkillDamageOrCure ad = null;
                        if (!item.mAllSkillDamageOrCure.TryGetValue((EUNIT_SKILL_INDEX)skillInfo.skill_index, out ad))
                        {
                            ad = new UnitAttribute.AllSkillDamageOrCure();
                            item.mAllSkillDamageOrCure.Add((EUNIT_SKILL_INDEX)skillInfo.skill_index, ad);
                        }
                        ad.mAllSkillDamage = skillInfo.value / 100.0f;
                    }

                    for (int j = 0; j < info.all_skill_cure.Count; ++j)
                    {
                        MsgCombatStatisticsInfo.SkillEffectInfo skillInfo = info.all_skill_cure[j];
                        UnitAttribute.AllSkillDamageOrCure ad = null;
                        if (!item.mAllSkillDamageOrCure.TryGetValue((EUNIT_SKILL_INDEX)skillInfo.skill_index, out ad))
                        {
                            ad = new UnitAttribute.AllSkillDamageOrCure();
                            item.mAllSkillDamageOrCure.Add((EUNIT_SKILL_INDEX)skillInfo.skill_index, ad);
                        }
                        ad.mAllSkillCure = skillInfo.value / 100.0f;
                    }

                    battleUnitStatItemList.Add(item);
                }

                // Only WIN opens as a win; LOSE and DRAW both open as a fail. The statistics panel
                // uses the same depth level as the report list.
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanDouTongJiUI>().Open((mMsgRecord.result == MsgArenaRecord.eFightRet.WIN) ? ZhanDouTongJiUI.WinFailType.Win : ZhanDouTongJiUI.WinFailType.Fail, battleUnitStatItemList, null, UI2DBase.DepthLevel.Level_2000, mySelfName, enemeyName);
            }
        }

        MsgArenaRecord mMsgRecord = null;
        WuJiangTouXiangUI mWJTouXiang = null;
    }
}
