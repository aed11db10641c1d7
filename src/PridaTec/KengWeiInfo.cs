/*
 * Holds one slot's player data as the server sends it: level, experience, job, equipment, unlocked
 * positions and, for each formation type, which item name sits at each inlay position.
 * RefreshKengWeiInfo builds everything from a full MsgKengWeiInfo. The Update methods then apply
 * single-field messages, recompute attributes on the Equipment and KengWei objects, and post
 * EventManager events so listeners can react. The passive skill list is derived from the inlay map
 * of the current formation (PlayState.CurZhenRong) and rebuilt lazily. Adding or removing an inlay
 * resets mPyxBeiDongFormationType, so the next read of ListBeidDongSkill rebuilds the list. The
 * counting helpers read the same inlay map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetProto;
namespace PridaTec
{
    /// <summary>
    /// 坑位信息（在玩家身上的数据）
    /// </summary>
    public class KengWeiInfo
    {
        public string Name;      //坑位能源石名称
        public string Pos;
        public KengWeiPropertyCfg mCfg;

        public int mLevel;

        public int mCurExp;

        /// <summary>
        /// One unlock flag per position. Server positions are 1-based, so position p is stored at
        /// index p - 1 and must be 1 to 5.
        /// </summary>
        public bool[] mFYUnlockPos = new bool[5];

        /// <summary>
        /// Rebuilt as a new array on each full refresh. Single updates index it with the server's
        /// 1-based equipment_index minus one.
        /// </summary>
        public Equipment[] Equipments;

        /// <summary>
        /// Replaced by a six-slot count array on each UpdateSuitAttri call.
        /// </summary>
        public int[] Suit = new int[] { 6 };


        /// <summary>
        /// Maps formation type to a map of inlay position to item name.
        /// </summary>
        public Dictionary<eFormationType, Dictionary<int, string>> mPyxInlay = new Dictionary<eFormationType, Dictionary<int, string>> { };
        //此坑位当前的阵容形态（为了处理被动）
        public eFormationType mPyxBeiDongFormationType = eFormationType.FORMATION_TYPE_NONE;

        /// <summary>
        /// Backing list for ListBeidDongSkill. It is cleared and refilled in place, so anyone
        /// holding the returned reference sees each rebuild.
        /// </summary>
        private List<int> mListBeiDongSkill = new List<int>();

        public eFormationType FuwenType;
        /// <summary>
        /// Rebuilds the list only when the current formation differs from the one it was last built
        /// for; the add and remove methods reset that marker to force a rebuild. Example: after
        /// AddOrUpdatePyx the marker is NONE, so the next read rebuilds while CurZhenRong is any
        /// other value.
        /// </summary>
        public List<int> ListBeidDongSkill
        {
            get
            {
                if(PlayState.CurZhenRong != mPyxBeiDongFormationType)
                {
                    mPyxBeiDongFormationType = PlayState.CurZhenRong;
                    UpdatePyxBeiDongSkill();
                }

                return mListBeiDongSkill;
            }
        }
        /// <summary>
        /// Returns the live map for the current formation, or a new empty map that is not stored.
        /// Entries added to that empty map are lost; AddOrUpdatePyx creates stored maps.
        /// </summary>
        public Dictionary<int, string> mCurPyxInlay
        {
            get
            {
                if (mPyxInlay.ContainsKey(PlayState.CurZhenRong))
                {
                    return mPyxInlay[PlayState.CurZhenRong];
                }

                return new Dictionary<int, string> { };
            }
        }

        /// <summary>
        /// Maps formation type to a list of ids, replaced per type on each full refresh.
        /// </summary>
        public Dictionary<eFormationType, List<int>> mFuwen = new Dictionary<eFormationType, List<int>> { };

        //坑位所属种族类型
        public eFormationJob mJob;
        //此坑位所属 根据ID 创建的ui / 战斗模型
        public KengWei mKengWei;

        public int mJinJieLevel;

        /// <summary>
        /// Default slot: level 1, main commander job, and the config looked up for that job.
        /// </summary>
        public KengWeiInfo()
        {
            mLevel = 1;
            mJob = eFormationJob.EFJ_MainCommander;
            mCfg = KengWeiPropertyCfgMgr.GetSingleton().GetPropertyCfg(mJob);
        }

        public KengWeiInfo(eFormationJob job, int level)
        {
            mLevel = level;
            mJob = job;
            mCfg = KengWeiPropertyCfgMgr.GetSingleton().GetPropertyCfg(mJob);
        }

        /// <summary>
        /// All fields come from the message through RefreshKengWeiInfo.
        /// </summary>
        public KengWeiInfo(MsgKengWeiInfo info)
        {


            RefreshKengWeiInfo(info);
        }

        /// <summary>
        /// 更新坑位信息
        /// </summary>
        /// <param name="info"></param>
        public void RefreshKengWeiInfo(MsgKengWeiInfo info)
        {
            // Name and Pos are read from the config for the message's job, so that config lookup
            // must succeed.
            mLevel = info.kw_level;
             mJob = info.kw_type;
            mCurExp = info.kw_exp;
            mCfg = KengWeiPropertyCfgMgr.GetSingleton().GetPropertyCfg(info.kw_type);

            Name = mCfg.mName;
            Pos = mCfg.Pos;
            mJinJieLevel = info.kw_jin_jie_level;

            // This only sets flags and never clears them, so positions unlocked earlier stay
            // unlocked after a refresh. Each position must be 1 to 5.
            for (int i = 0; i < info.kw_unlock_pos.Count; i++)
            {
                mFYUnlockPos[info.kw_unlock_pos[i] - 1] = true;
            }

            Equipments = new Equipment[info.kw_equipment_list.Count];

            // Each entry copies all server fields first and calls UpdateAttri last, so its
            // attributes are computed from the copied values.
            for (int i = 0; i < info.kw_equipment_list.Count; i++)
            {
                Equipments[i] = new Equipment(info.kw_equipment_list[i].ori_name);
                Equipments[i].id = info.kw_equipment_list[i].ori_name;
                Equipments[i].level = info.kw_equipment_list[i].level;
                Equipments[i].pinzhi = info.kw_equipment_list[i].pin_zhi;
                Equipments[i].jin_jie_level = info.kw_equipment_list[i].jin_jie_level;
                Equipments[i].star_level = info.kw_equipment_list[i].star_level;
                Equipments[i].type = info.kw_equipment_list[i].equipment_type;
                Equipments[i].reinforce_level = info.kw_equipment_list[i].reinforce_level;
                Equipments[i].UpdateAttri();
            }


            // Rebuilds the passive skills for whatever formation type was last stored in
            // mPyxBeiDongFormationType, without reading the current one.
            UpdatePyxBeiDongSkill();
            // Later entries of the same type overwrite earlier ones.
            for (int i = 0; i < info.fuwenattr.Count; i++)
            {
                mFuwen[info.fuwenattr[i].type] = info.fuwenattr[i].fuwenattrid;
            }

            mCfg = KengWeiPropertyCfgMgr.GetSingleton().GetPropertyCfg(mJob);
        }

        /// <summary>
        /// Counts equipment per quality slot into a fresh six-slot array. An item adds one to the
        /// slot at its own quality value and, by case, to 0 to 4 slots just below it. For example,
        /// an epic item with quality value p adds to Suit[p], Suit[p - 1] and Suit[p - 2].
        /// Qualities outside the five cases add nothing, and every index used must fall in 0 to 5.
        /// </summary>
        public void UpdateSuitAttri()
        {
            Suit = new int[6];
            if (Equipments != null)
            {
                for (int i = 0; i < Equipments.Length; i++)
                {
                    switch ((int)Equipments[i].pinzhi)
                    {
                        case (int)PinZhi.E_NORMAL:
                            Suit[(int)Equipments[i].pinzhi] += 1;
                            break;
                        case (int)PinZhi.E_RARE:
                            Suit[(int)Equipments[i].pinzhi - 1]++;
                            Suit[(int)Equipments[i].pinzhi] += 1;
                            break;
                        case (int)PinZhi.E_EPIC:
                            Suit[(int)Equipments[i].pinzhi]++;
                            Suit[(int)Equipments[i].pinzhi - 1]++;
                            Suit[(int)Equipments[i].pinzhi - 2]++;
                            break;
                        case (int)PinZhi.E_ELITE:
                            Suit[(int)Equipments[i].pinzhi]++;
                            Suit[(int)Equipments[i].pinzhi - 1]++;
                            Suit[(int)Equipments[i].pinzhi - 2]++;
                            Suit[(int)Equipments[i].pinzhi - 3]++;
                            break;
                        case (int)PinZhi.E_LEGEND:
                            Suit[(int)Equipments[i].pinzhi]++;
                            Suit[(int)Equipments[i].pinzhi - 1]++;
                            Suit[(int)Equipments[i].pinzhi - 2]++;
                            Suit[(int)Equipments[i].pinzhi - 3]++;
                            Suit[(int)Equipments[i].pinzhi - 4]++;
                            break;
                    }

                }
            }
        }

        /// <summary>
        /// 更新坑位属性信息
        /// </summary>
        /// <param name="attriUpdate"></param>
        public void UpdateAttribute(MsgKengWeiAttriUpdate attriUpdate)
        {
            // Types not listed here are ignored.
            switch (attriUpdate.type)
            {
                //改变坑位战斗经验
                case EKengWeiAttriType.E_KWAT_CUR_EXP:
                    {
                        // The event carries the job and both values so listeners can show the
                        // change.
                        int oldValue = mCurExp;
                        mCurExp = attriUpdate.i_value;
                        Event ev = EventManager.GetSingleton().CreateEvent(EEventName.EN_KengWei_AttriUpdate_Exp);
                        ev.AddParam("KWJob", mJob);
                        ev.AddParam("oldValue", oldValue);
                        ev.AddParam("newValue", attriUpdate.i_value);
                        EventManager.GetSingleton().PostEvent(ev);
                    }
                    break;
                //改变坑位等级
                case EKengWeiAttriType.E_KWAT_LEVEL:
                    {
                        int oldValue = mLevel;
                        mLevel = attriUpdate.i_value;
                        // The bound slot object, if any, refreshes its stats before the event, so
                        // listeners read the new level's values.
                        if (mKengWei != null)
                        {
                            mKengWei.UpdateAttribute();
                        }

                        Event ev = EventManager.GetSingleton().CreateEvent(EEventName.EN_KengWei_AttriUpdate_Level);
                        ev.AddParam("KWJob", mJob);
                        ev.AddParam("oldValue", oldValue);
                        ev.AddParam("newValue", attriUpdate.i_value);
                        EventManager.GetSingleton().PostEvent(ev);
                    }
                    break;
                //坑位解锁
                case EKengWeiAttriType.E_KWAT_LOCK_POS_RESET:
                    {
                        // Clears all five unlock flags; UpdateKengweiUnlock or a full refresh sets
                        // them again.
                        for (int i = 0; i < mFYUnlockPos.Length; i++)
                        {
                            mFYUnlockPos[i] = false;
                        }
                    }
                    break;
                // Stored without an event or attribute refresh.
                case EKengWeiAttriType.E_KWAT_JIN_JIE_LEVEL:
                    mJinJieLevel = attriUpdate.i_value;
                    break;
            }
        }

        /// <summary>
        /// Creates the formation's map when missing, then inserts or overwrites the item at pos.
        /// Resetting the passive marker makes the next ListBeidDongSkill read rebuild the list.
        /// </summary>
        public void AddOrUpdatePyx(eFormationType fType, int pos ,string name)
        {
            if (!mPyxInlay.ContainsKey(fType))
            {
                mPyxInlay.Add(fType, new Dictionary<int, string>());
            }

            if (!mPyxInlay[fType].ContainsKey(pos))
            {
                mPyxInlay[fType].Add(pos, name);
            }
            else
            {
                mPyxInlay[fType][pos] = name;
            }

            mPyxBeiDongFormationType = eFormationType.FORMATION_TYPE_NONE;
        }

        /// <summary>
        /// When the formation or position is absent, this does nothing, not even invalidation.
        /// </summary>
        public void RemovePyx(eFormationType fType, int pos)
        {
            if (!mPyxInlay.ContainsKey(fType))
            {
                return;
            }
            if (!mPyxInlay[fType].ContainsKey(pos))
            {
                return;
            }
            mPyxInlay[fType].Remove(pos);
            mPyxBeiDongFormationType = eFormationType.FORMATION_TYPE_NONE;

        }

        public void UpdateKengweiUnlock(MsgKengWeiUnlock unlock)
        {
            // Any result other than E_SUCCESS leaves the flags untouched and posts nothing.
            if ((EResultType)unlock.error_type != EResultType.E_SUCCESS)
            {
                return;
            }
            mFYUnlockPos[unlock.unlock_pos - 1] = true;
            Event ev = EventManager.GetSingleton().CreateEvent(EEventName.EN_KengWei_AttriUpdate_FYUnlock);
            ev.AddParam("KWJob", mJob);
            // The event carries the 0-based index, not the server's 1-based position.
            ev.AddParam("Pos", unlock.unlock_pos - 1);
            EventManager.GetSingleton().PostEvent(ev);
        }

        /// <summary>
        /// Clears and refills the list in place from the inlay map for the type that
        /// GetFormationType returns for mPyxBeiDongFormationType. Items without a config or without
        /// mMoYinCfg add nothing. An item inlaid at two positions adds its skills twice.
        /// </summary>
        public void UpdatePyxBeiDongSkill()
        {
            mListBeiDongSkill.Clear();

            eFormationType fType = PlayState.mainPlayer.mCompleteMember.GetFormationType(mPyxBeiDongFormationType);

            if (mPyxInlay.ContainsKey(fType))
            {
                foreach (KeyValuePair<int, string> kvp in mPyxInlay[fType])
                {
                    GoodsPropertyCfg cfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(kvp.Value);
                    if (cfg != null && cfg.mMoYinCfg != null)
                    {
                        for (int i = 0; i < cfg.mMoYinCfg.mBeiDong.Count; i++)
                        {
                            mListBeiDongSkill.Add(cfg.mMoYinCfg.mBeiDong[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 更新装备信息（属性+星级等级+精炼等级）
        /// </summary>
        /// <param name="info"></param>
        public void UpdateKengweiEquipment(MsgEquipmentUpdateAttr info)
        {
            // The slot is looked up on the main player by the message's job, so the update applies
            // to that slot and not necessarily to this instance; both lookups must find it.
            // equipment_index is 1-based throughout.
            KengWei kengwei = PlayState.mainPlayer.GetKengWeiByJob(info.kw_index);
            KengWeiInfo kengWeiInfo = PlayState.mainPlayer.GetKengWeiInfoByJob(info.kw_index);
            switch (info.attr_type)
            {
                case EEquipmentAttrType.E_EAT_ORI_NAME:
                    // The replaced item's id is recorded only for the main commander slot, and it
                    // must be read before the overwrite below.
                    if (info.kw_index == eFormationJob.EFJ_MainCommander)
                    {
                        //记录旧装备的信息
                        JuexingSucceedUI.BeforeID = kengWeiInfo.Equipments[(int)info.equipment_index - 1].id;
                    }
                    kengWeiInfo.Equipments[(int)info.equipment_index - 1].id = info.string_value;
                    kengWeiInfo.Equipments[(int)info.equipment_index - 1].Cfg = KengWeiEquipmentMgr.GetSingleton().GetKengWeiEquipmentInfo(info.string_value);
                    kengWeiInfo.Equipments[(int)info.equipment_index - 1].pinzhi = KengWeiEquipmentMgr.GetSingleton().GetKengWeiEquipmentInfo(info.string_value).pinzhi;
                    // A new item starts with jin_jie_level 0. Then equipment, suit and slot
                    // attributes are recomputed in that order, each using the one before.
                    kengWeiInfo.Equipments[(int)info.equipment_index - 1].jin_jie_level = 0;
                    kengWeiInfo.Equipments[(int)info.equipment_index - 1].UpdateAttri();
                    kengWeiInfo.UpdateSuitAttri();
                    kengwei.UpdateAttribute();
                    //更改品质
                    Event ev_pinzhi = EventManager.GetSingleton().CreateEvent(EEventName.EN_EAT_PIN_ZHI);
                    ev_pinzhi.AddParam("kengweiIndex", (int)info.kw_index);
                    ev_pinzhi.AddParam("equipmentIndex", (int)info.equipment_index);
                    EventManager.GetSingleton().PostEvent(ev_pinzhi);

                    //激活套装
                    Event ev_suit = EventManager.GetSingleton().CreateEvent(EEventName.EN_EAT_SUIT);
                    ev_suit.AddParam("kengweiIndex", (int)info.kw_index);
                    ev_suit.AddParam("equipmentIndex", (int)info.equipment_index);
                    EventManager.GetSingleton().PostEvent(ev_suit);
                    break;
                // Each level-type case sets one field, recomputes the equipment and then the slot,
                // and posts an event with the slot and the 1-based equipment index.
                case EEquipmentAttrType.E_EAT_LEVEL:
                    kengWeiInfo.Equipments[(int)info.equipment_index - 1].level = info.int_value;
                    kengWeiInfo.Equipments[(int)info.equipment_index - 1].UpdateAttri();
                    kengwei.UpdateAttribute();
                    //更改强化等级
                    Event ev_level = EventManager.GetSingleton().CreateEvent(EEventName.EN_EAT_LEVEL);
                    ev_level.AddParam("kengweiIndex", (int)info.kw_index);
                    ev_level.AddParam("equipmentIndex", (int)info.equipment_index);
                    EventManager.GetSingleton().PostEvent(ev_level);
                    break;
                case EEquipmentAttrType.E_EAT_STAR_LEVEL:
                    kengWeiInfo.Equipments[(int)info.equipment_index - 1].star_level = info.int_value;
                    kengWeiInfo.Equipments[(int)info.equipment_index - 1].UpdateAttri();
                    kengwei.UpdateAttribute();
                    //更改星级等级
                    Event ev_star = EventManager.GetSingleton().CreateEvent(EEventName.EN_EAT_STAR_LEVEL);
                    ev_star.AddParam("kengweiIndex", (int)info.kw_index);
                    ev_star.AddParam("equipmentIndex", (int)info.equipment_index);
                    EventManager.GetSingleton().PostEvent(ev_star);
                    break;
                case EEquipmentAttrType.E_EAT_REINFORCE_LEVEL:
                    kengWeiInfo.Equipments[(int)info.equipment_index - 1].reinforce_level = info.int_value;
                    kengWeiInfo.Equipments[(int)info.equipment_index - 1].UpdateAttri();
                    kengwei.UpdateAttribute();

                    //更改精炼等级
                    Event ev_Reinforce = EventManager.GetSingleton().CreateEvent(EEventName.EN_EAT_REINFORCE_LEVEL);
                    ev_Reinforce.AddParam("kengweiIndex", (int)info.kw_index);
                    ev_Reinforce.AddParam("equipmentIndex", (int)info.equipment_index);
                    EventManager.GetSingleton().PostEvent(ev_Reinforce);
                    break;
                case EEquipmentAttrType.E_EAT_JIN_JIE_LEVEL:
                    kengWeiInfo.Equipments[(int)info.equipment_index - 1].jin_jie_level = info.int_value;
                    kengWeiInfo.Equipments[(int)info.equipment_index - 1].UpdateAttri();
                    kengwei.UpdateAttribute();
                    //进阶
                    Event ev_jinjie = EventManager.GetSingleton().CreateEvent(EEventName.EN_EAT_JIN_JIE_LEVEL);
                    ev_jinjie.AddParam("kengweiIndex", (int)info.kw_index);
                    ev_jinjie.AddParam("equipmentIndex", (int)info.equipment_index);
                    EventManager.GetSingleton().PostEvent(ev_jinjie);
                    break;
                // Quality changes recompute only the equipment: there is no suit or slot refresh
                // and no event.
                case EEquipmentAttrType.E_EAT_PIN_ZHI:
                    kengWeiInfo.Equipments[(int)info.equipment_index - 1].pinzhi = (PinZhi)info.int_value;
                    kengWeiInfo.Equipments[(int)info.equipment_index - 1].UpdateAttri();
                    break;
            }
        }

        /// <summary>
        /// Every entry is applied to the slot named by the first entry, so the list must be
        /// non-empty and hold one slot's items. The slot's attributes are recomputed after each
        /// item.
        /// </summary>
        public void RefershAllQiangHua(MsgEquipmentUpgradeAll info)
        {
            KengWei kengwei = PlayState.mainPlayer.GetKengWeiByJob(info.equipment_list[0].index.kw_index);
            KengWeiInfo kengWeiInfo = PlayState.mainPlayer.GetKengWeiInfoByJob(info.equipment_list[0].index.kw_index);

            for (int i = 0; i < info.equipment_list.Count; i++)
            {
                kengWeiInfo.Equipments[(int)info.equipment_list[i].index.equipment_index - 1].level = info.equipment_list[i].new_upgrade_level;
                kengWeiInfo.Equipments[(int)info.equipment_list[i].index.equipment_index - 1].reinforce_level = info.equipment_list[i].new_reinforce_level;
                kengWeiInfo.Equipments[(int)info.equipment_list[i].index.equipment_index - 1].UpdateAttri();
                kengwei.UpdateAttribute();

            }
        }

        /// <summary>
        /// NONE means the current formation. Counts positions whose item name equals oriName
        /// exactly, and returns 0 when the formation has no map.
        /// </summary>
        public int GetPyxInlayNum(string oriName, eFormationType fType = eFormationType.FORMATION_TYPE_NONE)
        {
            if (fType == eFormationType.FORMATION_TYPE_NONE)
            {
                fType = PlayState.CurZhenRong;
            }

            if (!mPyxInlay.ContainsKey(fType))
            {
                return 0;
            }
            int count = 0;
            foreach (KeyValuePair<int, string> kvp in mPyxInlay[fType])
            {
                if (kvp.Value.Equals(oriName))
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// Counts positions whose item config has the given mMoYinCfg category; names without a
        /// config are skipped.
        /// </summary>
        public int GetPyxInlayNumByType(int type, eFormationType fType = eFormationType.FORMATION_TYPE_NONE)
        {
            if (fType == eFormationType.FORMATION_TYPE_NONE)
            {
                fType = PlayState.CurZhenRong;
            }
            if (!mPyxInlay.ContainsKey(fType))
            {
                return 0;
            }
            int count = 0;
            foreach (KeyValuePair<int, string> kvp in mPyxInlay[fType])
            {
                GoodsPropertyCfg cfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(kvp.Value);
                if (cfg != null && cfg.mMoYinCfg.category == type)
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// Same count as GetPyxInlayNumByType but leaving out position pos. With items of that
        /// category at positions 1 and 3, passing pos 3 gives 1.
        /// </summary>
        public int GetPyxInlayNumExceptPos(int type, int pos, eFormationType fType = eFormationType.FORMATION_TYPE_NONE)
        {
            if (fType == eFormationType.FORMATION_TYPE_NONE)
            {
                fType = PlayState.CurZhenRong;
            }
            if (!mPyxInlay.ContainsKey(fType))
            {
                return 0;
            }
            int count = 0;
            foreach (KeyValuePair<int, string> kvp in mPyxInlay[fType])
            {
                if (kvp.Key != pos)
                {
                    GoodsPropertyCfg cfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(kvp.Value);
                    if (cfg != null && cfg.mMoYinCfg.category == type)
                    {
                        count++;
                    }
                }
            }
            return count;
        }
    }
}
