/*
 * Models one timed effect on a unit. A constructor turns one delimited config row into settings
 * plus a list of BuffElement objects; another builds a single equipment element. The lifecycle
 * methods then drive those elements. Enter sets the state to RUNING and spawns visuals only if
 * some element starts; otherwise it exits at once. Update advances the clock and ends the buff on
 * timeout, range loss, or when no element is still running; after Exit it reaches Destory, which
 * removes the visuals and nulls the references. Event hooks forward to the elements only while
 * RUNING, and two static counters issue effect IDs shared by every instance.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using NetProto;
using UnityEngine;



namespace PridaTec
{
    /// <summary>
    /// One instance holds both config-derived settings and per-instance runtime state (clock,
    /// state, effect IDs, units). A template filled from config is copied with Clone, and the copy
    /// starts with its runtime fields at their defaults.
    /// </summary>
    public class Buff
    {
        /// <summary>
        /// Shared by all instances and post-incremented on each line-effect creation, so issued IDs
        /// start at 1. That is why an mLineRenderID of 0 can mean no line effect exists, which
        /// ReStart and Destory both test.
        /// </summary>
        static int lineRenderGlobleID = 1;
        /// <summary>
        /// Same scheme as the line counter, for moving particle effects; 0 in mMoveParticleID means
        /// none is alive.
        /// </summary>
        static int moveParticleGlobleID = 1;

        /// <summary>
        /// Unit carrying the buff. Update reads its flags without a null check, so it must be set
        /// before the first Update, and Destory clears it at the end.
        /// </summary>
        public Unit mUnit;
        /// <summary>
        /// Read by the range check in Update and by CalculateHPAddRatio mode 0. It is also the
        /// start point of line and particle effects when mLastSrcUnit is null.
        /// </summary>
        public Unit mSrcUnit;
        /// <summary>
        /// When set, Enter uses it instead of mSrcUnit as the effect start point, and ReStart
        /// treats its presence as a reason to create missing line or particle effects.
        /// </summary>
        public Unit mLastSrcUnit;
        public uint mResId;
        public string mBuffName;
        /// <summary>
        /// Seconds. Update exits once mCurTime is strictly greater than this value, and a negative
        /// config value is replaced by float.MaxValue.
        /// </summary>
        public float mDurationTime;
        /// <summary>
        /// Stored squared so Update can compare it with sqrMagnitude without a square root; a value
        /// of 0 or below turns the range check off.
        /// </summary>
        public float mMaxRangeSqr;
        /// <summary>
        /// Enter applies mColor as a tint for mDurationTime, ReStart reapplies it, and Destory
        /// resets it with a duration of 0.
        /// </summary>
        public bool mChangeColor;
        public bool mXuHua;
        /// <summary>
        /// Enter calls ChangeMaterial on the unit and Destory calls RestoreChangeMaterial, so the
        /// two stay paired through one lifecycle.
        /// </summary>
        public bool mMaterialChange;
        public bool mTiHuan;
        public bool mOnFoot;
        public string mLineRenderBoneName;
        public string mMoveParticleBoneName;
        /// <summary>
        /// These moving-particle settings are filled only from a seven-part effect column and are
        /// passed unchanged to BuffEffectManager.CreateMoveParticleEffect.
        /// </summary>
        public float mMoveParticleSpeed;
        public float mMoveParticleAcc;
        public float mMoveParticleDeltaTriggerTime;
        public uint mMoveParticleLimitCount;
        public bool mMoveRightDir;
        public string mBuffDesc;
        public string mSceneStr;
        public WAVEHPTYPE mSceneStrType;
        /// <summary>
        /// Head-bar display mode. A value of 0 makes Exit hide the buff slider, and any other value
        /// is sent to the head HP display on every running Update.
        /// </summary>
        public int BuffShowType;
        public int mCurAddStack;
        public bool mCareSrc;
        /// <summary>
        /// Main visual, created by Enter or by ReStart when null, and released and cleared in
        /// Destory.
        /// </summary>
        private FxEffect mBuffEffect;
        /// <summary>
        /// When non-null, Exit sets its "state" integer to 1 and the EXIT branch of Update waits
        /// for its "dead" clip to finish. When null, destruction happens on the first Update after
        /// Exit.
        /// </summary>
        private Animator mAnimator;
        /// <summary>
        /// Passed to CreateBuffEffect by Enter; ReStart passes false instead when it recreates the
        /// main effect.
        /// </summary>
        public bool mIgnoreTimeControl;
        public uint mSkillID;
        public EUNIT_SKILL_INDEX mSkillIndex;
        /// <summary>
        /// Holds an ID from the static counter; 0 means no effect of this kind is alive. Destory
        /// removes the effect by this ID and resets it to 0, and mMoveParticleID below follows the
        /// same rule.
        /// </summary>
        private int mLineRenderID;
        private int mMoveParticleID;
        /// <summary>
        /// Seconds since Enter, or since the last successful ReStart or ReSetDurationTime; Exit
        /// sets it back to 0.
        /// </summary>
        private float mCurTime;
        /// <summary>
        /// Exit and Destory compare this value with &gt;= and &lt;, so they depend on EXIT coming
        /// before DESTORY in BuffState's numeric order. Both guards turn repeated calls into
        /// no-ops.
        /// </summary>
        public BuffState mCurState;
        public float attackxishu;
        public float magicxishu;
        public float hpxishou;
        /// <summary>
        /// Scale used by CalculateHPAddRatio, read together with HPAddRatioEffectBy from a single
        /// "mode_ratio" column.
        /// </summary>
        private float HPAddRatio;
        public int mForceEffectInBaukup;
        /// <summary>
        /// The string "0" marks "no prefab". Every effect-name check in Enter and ReStart compares
        /// against it, as do the two effect names below.
        /// </summary>
        public string mEffectPrefabName = "0";
        /// <summary>
        /// IDs of buffs this one may spawn, gathered while parsing the transfer, create-new,
        /// random-in-range and trigger columns. Duplicates are kept.
        /// </summary>
        public List<uint> mWillCreateBuffID = new List<uint>();
        public Color mColor = Color.black;
        public Color mXuHuaColor = Color.black;
        public string mLineRenderEffectPrefabName = "0";
        public string mMoveParticleEffectPrefabName = "0";
        /// <summary>
        /// ReStart clamps mCurrentStack to this limit. A limit other than 1 also makes Update show
        /// stack counts instead of time on the head bar.
        /// </summary>
        public int mStackLimit = 1;
        public int mCurrentStack = 1;
        public int mLevel = 1;
        /// <summary>
        /// Destory sets this to null, so no method that loops over elements may run on an instance
        /// after it has been destroyed.
        /// </summary>
        public List<BuffElement> mBuffElements = new List<BuffElement>();
        /// <summary>
        /// The default of -1, like any value other than 0 and 1, makes CalculateHPAddRatio return
        /// 1.
        /// </summary>
        private int HPAddRatioEffectBy = -1;

        internal Buff()
        {
        }

        /// <summary>
        /// Columns are consumed strictly in order through index, one per setting, so adding or
        /// moving a column in the table needs the matching read here. Most columns use "0", or a
        /// zero number, to mean absent, and no element is then created for them. A non-numeric
        /// value where a number is read makes Convert throw, and the buff is not built.
        /// </summary>
        internal Buff(string[] items)
        {
            int index = 1;//跳过ResetId
            mResId = Convert.ToUInt32(items[index++]);
            mBuffName = items[index++];
            mDurationTime = Convert.ToSingle(items[index++]);
            // A negative duration turns off expiry by time, since mCurTime in Update does not in
            // practice exceed float.MaxValue.
            if (mDurationTime < 0)
            {
                mDurationTime = float.MaxValue;
            }
            mMaxRangeSqr = Convert.ToSingle(items[index++]);
            // Example: a range of 5 is stored as 25, and Update exits when the two units are more
            // than 5 apart.
            mMaxRangeSqr = mMaxRangeSqr * mMaxRangeSqr;
            mEffectPrefabName = items[index++];

            string str = items[index++];
            // Format is R_G_B, each part 0 to 255. For example, "255_128_0" gives r 1, g about
            // 0.502 and b 0. Alpha keeps Color.black's 1 because only three parts are read.
            if (str == "0")
            {
                mChangeColor = false;
            }
            else
            {
                mChangeColor = true;
                string[] vals = str.Split(Splitters.Underscore);
                mColor.r = (float)Convert.ToUInt32(vals[0]) / 255;
                mColor.g = (float)Convert.ToUInt32(vals[1]) / 255;
                mColor.b = (float)Convert.ToUInt32(vals[2]) / 255;
            }

            // Same layout as the tint colour but with a fourth alpha part, so this column needs
            // four values, for example "255_255_255_128".
            str = items[index++];
            if (str == "0")
            {
                mXuHua = false;
            }
            else
            {
                mXuHua = true;
                string[] vals = str.Split(Splitters.Underscore);
                mXuHuaColor.r = (float)Convert.ToUInt32(vals[0]) / 255;
                mXuHuaColor.g = (float)Convert.ToUInt32(vals[1]) / 255;
                mXuHuaColor.b = (float)Convert.ToUInt32(vals[2]) / 255;
                mXuHuaColor.a = (float)Convert.ToUInt32(vals[3]) / 255;
            }


            // These flags are stored as integers, and any nonzero value becomes true.
            mMaterialChange = Convert.ToBoolean(Convert.ToUInt32(items[index++]));
            mTiHuan = Convert.ToBoolean(Convert.ToUInt32(items[index++]));
            mOnFoot = Convert.ToBoolean(Convert.ToUInt32(items[index++]));

            // This column holds either a line effect as "prefab|bone" (two parts) or a moving
            // particle as seven parts. Any other count leaves both names at "0", so neither effect
            // is created. A '+' in a name is turned into a space.
            string[] splitStr = items[index++].Split(Splitters.Vertical);
            if (splitStr.Length == 2)
            {
                mLineRenderEffectPrefabName = splitStr[0].Replace('+', ' ');
                mLineRenderBoneName = splitStr[1].Replace('+', ' ');
            }
            else if (splitStr.Length == 7)
            {
                mMoveParticleEffectPrefabName = splitStr[0].Replace('+', ' ');
                mMoveParticleBoneName = splitStr[1].Replace('+', ' ');
                mMoveParticleSpeed = Convert.ToSingle(splitStr[2]);
                mMoveParticleAcc = Convert.ToSingle(splitStr[3]);
                mMoveParticleDeltaTriggerTime = Convert.ToSingle(splitStr[4]);
                mMoveParticleLimitCount = Convert.ToUInt32(splitStr[5]);
                // The stored flag is inverted: a 0 in the column makes mMoveRightDir true.
                mMoveRightDir = !Convert.ToBoolean(Convert.ToUInt32(splitStr[6]));
            }

            mBuffDesc = items[index++];
            mSceneStr = items[index++];
            mSceneStrType = (WAVEHPTYPE)Convert.ToUInt32(items[index++]);
            // A scene string combined with type NONE is only logged as an error; parsing continues
            // with the next column.
            if (mSceneStr != "0" && mSceneStrType == WAVEHPTYPE.NONE)
            {
                Debug.LogError("mSceneStr != 0 && mSceneStrType == WAVEHPTYPE.NONE !");
            }
            mStackLimit = Convert.ToInt32(items[index++]);
            // A limit of 0 is only logged. ReStart would then clamp any positive stack down to 0.
            if (mStackLimit == 0)
            {
                Debug.LogError("buff mStackLimit == 0");
            }
            mCareSrc = Convert.ToBoolean(Convert.ToUInt32(items[index++]));

            // One probability, read once here and passed to many of the elements built below.
            float probability = Convert.ToSingle(items[index++]);

            // Two parts, "mode_ratio", enable CalculateHPAddRatio. Any other part count leaves the
            // mode at -1 and the ratio at 0.
            splitStr = items[index++].Split(Splitters.Underscore);
            if (splitStr.Length == 2)
            {
                HPAddRatioEffectBy = Convert.ToInt32(splitStr[0]);
                HPAddRatio = Convert.ToSingle(splitStr[1]);
            }

            // Attack, magic and HP coefficients, passed to several elements below and also kept in
            // attackxishu, magicxishu and hpxishou.
            float att = Convert.ToSingle(items[index++]);
            float dhg = Convert.ToSingle(items[index++]);
            float hp = Convert.ToSingle(items[index++]);
            mForceEffectInBaukup = Convert.ToInt32(items[index++]);
            attackxishu = att;
            magicxishu = dhg;
            hpxishou = hp;
            // Format is "skillType_amount"; only a two-part value creates the HP-modify element.
            splitStr = items[index++].Split(Splitters.Underscore);
            if (2 == splitStr.Length)
            {
                SKILL_TYPE skill_type = (SKILL_TYPE)Convert.ToUInt32(splitStr[0]);
                float amt = Convert.ToSingle(splitStr[1]);
                HPModifyBuffElement bufElement = new HPModifyBuffElement(this, Buff_Enum.HPModify, att, dhg, hp, amt, skill_type, probability);
                mBuffElements.Add(bufElement);
            }

            var type = SKILL_TYPE.SKILL_NONE;
            float parameter_diffang = 0;
            // A single part is parsed as a float and truncated, so "3" and "3.0" both give type 3.
            // Two parts use ToInt32 and add a second parameter. The element is created only for a
            // type other than SKILL_NONE.
            var types_arr = items[index++].Split(Splitters.Underscore);
            if (types_arr.Length > 1)
            {
                type = (SKILL_TYPE)Convert.ToInt32(types_arr[0]);
                parameter_diffang = Convert.ToSingle(types_arr[1]);
            }
            else
            {
                type = (SKILL_TYPE)(int)Convert.ToSingle(types_arr[0]);
            }
            if (type != SKILL_TYPE.SKILL_NONE)
            {
                DiFangQuanTiShouDaoShangHaiBuffElement bufElement = new DiFangQuanTiShouDaoShangHaiBuffElement(this, Buff_Enum.DiFangQuanTiShouDaoShangHai, att, dhg, hp, type, parameter_diffang, probability);
                mBuffElements.Add(bufElement);
            }

            // From here on, most numeric columns follow the same rule: 0 means the effect is
            // absent and no element is added.
            float hpAdd = Convert.ToSingle(items[index++]);
            if (hpAdd != 0)
            {
                HPModifyRatioBuffElement bufElement = new HPModifyRatioBuffElement(this, Buff_Enum.HPModifyRatio, hpAdd, probability);
                mBuffElements.Add(bufElement);
            }

            float hpModifyByRatio = Convert.ToSingle(items[index++]);
            if (hpModifyByRatio != 0)
            {
                HPModifyByMaxHpRatioBuffElement bufElement = new HPModifyByMaxHpRatioBuffElement(this, Buff_Enum.HPModifyByMaxHpRatio, hpModifyByRatio, probability);
                mBuffElements.Add(bufElement);
            }

            // Needs exactly two parts, absorb values in order; a non-"0" value with another part
            // count adds nothing.
            str = items[index++];
            if (str != "0")
            {
                string[] alls = str.Split(Splitters.Underscore);
                if (2 == alls.Length)
                {
                    AllAttackAbsorbBuffElement bufElement = new AllAttackAbsorbBuffElement(this, Buff_Enum.AllAttackAbsorb, att, dhg, hp, Convert.ToSingle(alls[0]), Convert.ToSingle(alls[1]));
                    mBuffElements.Add(bufElement);
                }
            }

            float physicsDef = Convert.ToSingle(items[index++]);
            if (physicsDef != 0)
            {
                PhysicsAttackAbsorbBuffElement bufElement = new PhysicsAttackAbsorbBuffElement(this, Buff_Enum.PhysicsAttackAbsorb, att, dhg, hp, physicsDef);
                mBuffElements.Add(bufElement);
            }

            float magicDef = Convert.ToSingle(items[index++]);
            if (magicDef != 0)
            {
                MagicAttackAbsorbBuffElement bufElement = new MagicAttackAbsorbBuffElement(this, Buff_Enum.MagicAttackAbsorb, att, dhg, hp, magicDef);
                mBuffElements.Add(bufElement);
            }

            float shangHaiZhuanYiRatio = Convert.ToSingle(items[index++]);
            if (shangHaiZhuanYiRatio != 0)
            {
                ShangHaiZhuanYiBuffElement bufElement = new ShangHaiZhuanYiBuffElement(this, Buff_Enum.ShangHaiZhuanYi, shangHaiZhuanYiRatio);
                mBuffElements.Add(bufElement);
            }

            int immuneType = Convert.ToInt32(items[index++]);
            if (immuneType != 0)
            {
                MianSiValueBuffElement bufElement = new MianSiValueBuffElement(this, Buff_Enum.MianSiValue, immuneType);
                mBuffElements.Add(bufElement);
            }

            float immuneHPRatio = Convert.ToSingle(items[index++]);
            if (immuneHPRatio != 0)
            {
                MianSiRatioBuffElement bufElement = new MianSiRatioBuffElement(this, Buff_Enum.MianSiRatio, immuneHPRatio);
                mBuffElements.Add(bufElement);
            }

            // Several "attr_value" pairs joined by '|', each becoming its own element. For
            // example, "3_0.1|5_20" adds two elements; malformed pairs are skipped.
            str = items[index++];
            if ("0" != str)
            {
                var fightAttrGroup = str.Split(Splitters.Vertical);

                foreach (var strtmp in fightAttrGroup)
                {
                    string[] vals = strtmp.Split(Splitters.Underscore);
                    if (vals.Length == 2)
                    {
                        FightAttBuffElement attBufElement = new FightAttBuffElement(this, Buff_Enum.ModifyFightAttr, (E_FIGHT_ATTR)Convert.ToInt32(vals[0]), (float)Convert.ToDouble(vals[1]));
                        mBuffElements.Add(attBufElement);
                    }
                }


            }

            // Format is "side_value". A side of 0 gives front = true, and any other integer gives
            // false.
            str = items[index++];
            if ("0" != str)
            {
                string[] vals = str.Split(Splitters.Underscore);
                if (vals.Length == 2)
                {
                    bool front = Convert.ToInt32(vals[0]) == 0 ? true : false;
                    float value = Convert.ToSingle(vals[1]);
                    FrontBackDamageDecModifyBuffElement bufElement = new FrontBackDamageDecModifyBuffElement(this, Buff_Enum.FrontBackDamageDecModify, front, value);
                    mBuffElements.Add(bufElement);
                }
            }

            float maxHpModify = Convert.ToSingle(items[index++]);
            if (maxHpModify != 0)
            {
                MaxHpBuffElement bufElement = new MaxHpBuffElement(this, Buff_Enum.MaxHp, att, dhg, hp, maxHpModify);
                mBuffElements.Add(bufElement);
            }

            float maxHpModifyRatio = Convert.ToSingle(items[index++]);
            if (maxHpModifyRatio != 0)
            {
                MaxHpRatioBuffElement bufElement = new MaxHpRatioBuffElement(this, Buff_Enum.MaxHpRatio, maxHpModifyRatio);
                mBuffElements.Add(bufElement);
            }

            float beCureIncValue = Convert.ToSingle(items[index++]);
            if (beCureIncValue != 0)
            {
                BeCureIncValueBuffElement bufElement = new BeCureIncValueBuffElement(this, Buff_Enum.HealedValue, beCureIncValue);
                mBuffElements.Add(bufElement);
            }

            float phyAbsorbRatio = Convert.ToSingle(items[index++]);
            if (phyAbsorbRatio != 0)
            {
                PhysicsAttackAbsorbRatioBuffElement bufElement = new PhysicsAttackAbsorbRatioBuffElement(this, Buff_Enum.PhysicsAttackAbsorbRatio, phyAbsorbRatio);
                mBuffElements.Add(bufElement);
            }

            float magAbsorbRatio = Convert.ToSingle(items[index++]);
            if (magAbsorbRatio != 0)
            {
                MagicAttackAbsorbRatioBuffElement bufElement = new MagicAttackAbsorbRatioBuffElement(this, Buff_Enum.MagicAttackAbsorbRatio, magAbsorbRatio);
                mBuffElements.Add(bufElement);
            }

            float equipLianZhanPercentValue = Convert.ToSingle(items[index++]);
            if (0f != equipLianZhanPercentValue)
            {
                EquipLianZhanBuffElement bufElement = new EquipLianZhanBuffElement(this, Buff_Enum.EquipLianZhan, equipLianZhanPercentValue);
                mBuffElements.Add(bufElement);
            }

            float equipGeDangPercentValue = Convert.ToSingle(items[index++]);
            if (0f != equipGeDangPercentValue)
            {
                EquipGeDangBuffElement bufElement = new EquipGeDangBuffElement(this, Buff_Enum.EquipGeDang, equipGeDangPercentValue);
                mBuffElements.Add(bufElement);
            }

            float luoKongValue = Convert.ToSingle(items[index++]);
            if (0f != luoKongValue)
            {
                LuoKongBuffElement bufElement = new LuoKongBuffElement(this, Buff_Enum.LuoKong, luoKongValue);
                mBuffElements.Add(bufElement);
            }

            // Format is "a_b_value". The first flag is inverted (0 gives frontSrc true) while the
            // second is used as is, and a zero value adds nothing. The next column uses the same
            // layout for the ratio-based element.
            str = items[index++];
            if (str != "0")
            {
                string[] val = str.Split(Splitters.Underscore);
                if (val.Length == 3)
                {
                    bool frontSrc = !Convert.ToBoolean(Convert.ToInt32(val[0]));
                    bool backSrc = Convert.ToBoolean(Convert.ToInt32(val[1]));
                    float value = Convert.ToSingle(val[2]);
                    if (value != 0)
                    {
                        EnergyModifyBuffElement bufElement = new EnergyModifyBuffElement(this, Buff_Enum.EnergyModify, value, probability, backSrc, frontSrc);
                        mBuffElements.Add(bufElement);
                    }
                }
            }

            str = items[index++];
            if (str != "0")
            {
                string[] val = str.Split(Splitters.Underscore);
                if (val.Length == 3)
                {
                    bool frontSrc = !Convert.ToBoolean(Convert.ToInt32(val[0]));
                    bool backSrc = Convert.ToBoolean(Convert.ToInt32(val[1]));
                    float value = Convert.ToSingle(val[2]);
                    if (value != 0)
                    {
                        EnergyRatioModifyBuffElement bufElement = new EnergyRatioModifyBuffElement(this, Buff_Enum.EnergyRatioModify, value, probability, backSrc, frontSrc);
                        mBuffElements.Add(bufElement);
                    }
                }
            }

            int energyMaxModifyValue = Convert.ToInt32(items[index++]);
            if (0 != energyMaxModifyValue)
            {
                EnergyMaxModifyBuffElement bufElement = new EnergyMaxModifyBuffElement(this, Buff_Enum.EnergyMaxModify, energyMaxModifyValue);
                mBuffElements.Add(bufElement);
            }

            float mingjiangEnergyModifyValue = Convert.ToSingle(items[index++]);
            if (0 != mingjiangEnergyModifyValue)
            {
                MingJiangEnergyModifyBuffElement bufElement = new MingJiangEnergyModifyBuffElement(this, Buff_Enum.MingJiangEnergyModify, mingjiangEnergyModifyValue);
                mBuffElements.Add(bufElement);
            }

            float energyAddRatioModifyValue = Convert.ToSingle(items[index++]);
            if (0f != energyAddRatioModifyValue)
            {
                EnergyAddRatioModifyBuffElement bufElement = new EnergyAddRatioModifyBuffElement(this, Buff_Enum.EnergyAddRatioModify, energyAddRatioModifyValue);
                mBuffElements.Add(bufElement);
            }

            // The whole string is passed to the element unparsed, and the next column is handled
            // the same way.
            str = items[index++];
            if (str != "0")
            {
                JiNengTiHuanBuffElement bufElement = new JiNengTiHuanBuffElement(this, Buff_Enum.JiNengTiHuan, str);
                mBuffElements.Add(bufElement);
            }

            str = items[index++];
            if (str != "0")
            {
                JiNengQuanTaoTiHuanBuffElement bufElement = new JiNengQuanTaoTiHuanBuffElement(this, Buff_Enum.JiNengQuanTaoTiHuan, str);
                mBuffElements.Add(bufElement);
            }


            // Format is "type_value", passed with the shared probability; other part counts add
            // nothing.
            str = items[index++];
            if (str != "0")
            {
                string[] type_cdValues = str.Split(Splitters.Underscore);
                if (type_cdValues.Length == 2)
                {
                    int type2 = Convert.ToInt32(type_cdValues[0]);
                    float value = Convert.ToSingle(type_cdValues[1]);
                    SkillCDModifyBuffElement bufElement = new SkillCDModifyBuffElement(this, Buff_Enum.SkillCDModify, value, type2, probability);
                    mBuffElements.Add(bufElement);
                }
            }

            str = items[index++];
            if (str != "0")
            {
                string[] val = str.Split(Splitters.Underscore);
                if (val.Length == 2)
                {
                    int scope = Convert.ToInt32(val[0]);
                    float cdSpeedModifyValue = Convert.ToSingle(val[1]);
                    SkillCDSpeedModifyBuffElement bufElement = new SkillCDSpeedModifyBuffElement(this, Buff_Enum.SkillCDSpeedModify,
                        scope, cdSpeedModifyValue);
                    mBuffElements.Add(bufElement);
                }
            }

            // Four parts, in order: normal, skill A, skill B, and a last value applied to both
            // MINJIANG and WUSHUANG. Zero parts are left out of the map, so "0_0.2_0_0.5" maps
            // SKILLA to 0.2 and MINJIANG and WUSHUANG to 0.5. Fewer than four parts throws on the
            // index, and the element is added even when every part is 0.
            str = items[index++];
            if (str != "0")
            {
                var damageRatios = new Dictionary<EUNIT_SKILL_INDEX, float>();
                string[] vals = str.Split(Splitters.Underscore);
                float mixVal = Convert.ToSingle(vals[0]);
                if (mixVal != 0)
                {
                    damageRatios.Add(EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL, mixVal);
                }

                mixVal = Convert.ToSingle(vals[1]);
                if (mixVal != 0)
                {
                    damageRatios.Add(EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA, mixVal);
                }

                mixVal = Convert.ToSingle(vals[2]);
                if (mixVal != 0)
                {
                    damageRatios.Add(EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB, mixVal);
                }

                mixVal = Convert.ToSingle(vals[3]);
                if (mixVal != 0)
                {
                    damageRatios.Add(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG, mixVal);
                    damageRatios.Add(EUNIT_SKILL_INDEX.EUNIT_SKILL_WUSHUANG, mixVal);
                }

                DamageRatioBySkillTypeBuffElement bufElement = new DamageRatioBySkillTypeBuffElement(this, Buff_Enum.DamageRatioBySkillType, damageRatios);
                mBuffElements.Add(bufElement);
            }

            // Same four-part layout as the previous column, passed together with the three
            // coefficients.
            str = items[index++];
            if (str != "0")
            {
                var damageRatios = new Dictionary<EUNIT_SKILL_INDEX, float>();
                string[] vals = str.Split(Splitters.Underscore);
                float mixVal = Convert.ToSingle(vals[0]);
                if (mixVal != 0)
                {
                    damageRatios.Add(EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL, mixVal);
                }

                mixVal = Convert.ToSingle(vals[1]);
                if (mixVal != 0)
                {
                    damageRatios.Add(EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA, mixVal);
                }

                mixVal = Convert.ToSingle(vals[2]);
                if (mixVal != 0)
                {
                    damageRatios.Add(EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB, mixVal);
                }

                mixVal = Convert.ToSingle(vals[3]);
                if (mixVal != 0)
                {
                    damageRatios.Add(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG, mixVal);
                    damageRatios.Add(EUNIT_SKILL_INDEX.EUNIT_SKILL_WUSHUANG, mixVal);
                }

                CureIncValueBuffElement bufElement = new CureIncValueBuffElement(this, Buff_Enum.DamageRatioBySkillType, damageRatios,att, dhg, hp);
                mBuffElements.Add(bufElement);
            }

            // Same four-part layout again, this time for the element keyed on the skill type of
            // the source.
            str = items[index++];
            if (str != "0")
            {
                var damageRatios = new Dictionary<EUNIT_SKILL_INDEX, float>();
                string[] vals = str.Split(Splitters.Underscore);
                float mixVal = Convert.ToSingle(vals[0]);
                if (mixVal != 0)
                {
                    damageRatios.Add(EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL, mixVal);
                }

                mixVal = Convert.ToSingle(vals[1]);
                if (mixVal != 0)
                {
                    damageRatios.Add(EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA, mixVal);
                }

                mixVal = Convert.ToSingle(vals[2]);
                if (mixVal != 0)
                {
                    damageRatios.Add(EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB, mixVal);
                }

                mixVal = Convert.ToSingle(vals[3]);
                if (mixVal != 0)
                {
                    damageRatios.Add(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG, mixVal);
                    damageRatios.Add(EUNIT_SKILL_INDEX.EUNIT_SKILL_WUSHUANG, mixVal);
                }

                DamageRatioBySourceSkillTypeBuffElement bufElement = new DamageRatioBySourceSkillTypeBuffElement(this, Buff_Enum.DamageRatioBySourceSkillType, damageRatios);
                mBuffElements.Add(bufElement);
            }

            // A nonzero buff ID creates the element together with the shared probability.
            uint buffID = Convert.ToUInt32(items[index++]);
            if (buffID != 0)
            {
                DiFangQuanTiTianJiaBuffElement bufElement = new DiFangQuanTiTianJiaBuffElement(this, Buff_Enum.DiFangQuanTiTianJia, buffID,probability);
                mBuffElements.Add(bufElement);
            }

            // Underscore-separated list of buff IDs. Every part must parse as an unsigned number
            // or the constructor throws.
            str = items[index++];
            if (str != "0")
            {
                List<uint> tempList = new List<uint>();
                string[] buffIDs = str.Split(Splitters.Underscore);
                foreach (var val in buffIDs)
                {
                    tempList.Add(Convert.ToUInt32(val));
                }
                AddBeiDongBuffElement bufElement = new AddBeiDongBuffElement(this, Buff_Enum.AddBeiDong, tempList);
                mBuffElements.Add(bufElement);
            }

            // Exactly five parts, three integers followed by two floats; any other count adds
            // nothing.
            splitStr = items[index++].Split(Splitters.Underscore);
            if (splitStr.Length == 5)
            {
                BuffAttModifyBuffElement bufElement = new BuffAttModifyBuffElement(this, Buff_Enum.BuffAttModify,
                    Convert.ToInt32(splitStr[0]), Convert.ToInt32(splitStr[1]), Convert.ToInt32(splitStr[2]),
                    Convert.ToSingle(splitStr[3]), Convert.ToSingle(splitStr[4]), probability);
                mBuffElements.Add(bufElement);
            }

            // Format is "ids|exitProbability|relationType", with an optional fourth flag; fewer
            // than three parts adds nothing. The IDs are also recorded in mWillCreateBuffID.
            string[] fstr = items[index++].Split(Splitters.Vertical);
            if (fstr.Length >= 3)
            {
                var strs = fstr[0].Split(Splitters.Underscore);
                List<uint> tempList = new List<uint>();
                foreach (var val in strs)
                {
                    tempList.Add(Convert.ToUInt32(val));
                }
                mWillCreateBuffID.AddRange(tempList);
                float exitProbability = Convert.ToSingle(fstr[1]);
                int transferRelationType = Convert.ToInt32(fstr[2]);
                bool useDamageRatio = true;
                if (fstr.Length == 4)
                {
                    // The flag is inverted: a 0 keeps useDamageRatio true, and it is also true
                    // when the fourth part is absent.
                    useDamageRatio = !Convert.ToBoolean(Convert.ToInt32(fstr[3]));
                }
                TransferBuffBuffElement bufElement = new TransferBuffBuffElement(this, Buff_Enum.TransferBuff, tempList, exitProbability, transferRelationType, useDamageRatio, probability);
                mBuffElements.Add(bufElement);
            }

            str = items[index++];
            if (str != "0")
            {
                var tempList = new List<uint>();
                var strs = str.Split(Splitters.Underscore);
                for (int i = 0; i < strs.Length; ++i)
                {
                    tempList.Add(Convert.ToUInt32(strs[i]));
                }
                mWillCreateBuffID.AddRange(tempList);
                BuffCreateNewBuffBuffElement bufElement = new BuffCreateNewBuffBuffElement(this, Buff_Enum.Buff_None, tempList, probability);
                mBuffElements.Add(bufElement);
            }

            // Both columns are consumed even when no element is created. The element needs a value
            // other than "0" and a nonzero probability.
            string bufRandom = items[index++];
            float idumpProbability = Convert.ToSingle(items[index++]);
            if (bufRandom != "0" && idumpProbability != 0)
            {
                RandomBuffElement bufElement = new RandomBuffElement(this, Buff_Enum.Random, bufRandom, idumpProbability, probability);
                mBuffElements.Add(bufElement);
            }

            // Pairs of "buffId_weight" joined by '|' are turned into running ranges. For example,
            // "101_3000|102_7000" gives 101 low 0 high 3000, and 102 low 3000 high 10000.
            str = items[index++];
            if ("0" != str)
            {
                int totalRatio = 0;

                List<RandomBuffInRangeBuffElement.BuffRatio> buffRatio = new List<RandomBuffInRangeBuffElement.BuffRatio>();
                var strGroup = str.Split(Splitters.Vertical);
                foreach (var strTemp in strGroup)
                {
                    string[] strs = strTemp.Split(Splitters.Underscore);
                    if (2 == strs.Length)
                    {
                        int ratio = Convert.ToInt32(strs[1]);

                        RandomBuffInRangeBuffElement.BuffRatio tmpBuffRatio = new RandomBuffInRangeBuffElement.BuffRatio();
                        tmpBuffRatio.low = totalRatio;
                        tmpBuffRatio.high = totalRatio + ratio;
                        totalRatio += ratio;

                        tmpBuffRatio.buffID = Convert.ToInt32(strs[0]);
                        mWillCreateBuffID.Add((uint)tmpBuffRatio.buffID);

                        buffRatio.Add(tmpBuffRatio);
                    }
                }

                // The element is added only when the weights sum to exactly 10000, but the IDs
                // above are put in mWillCreateBuffID either way.
                if (10000 == totalRatio)
                {
                    RandomBuffInRangeBuffElement bufElement = new RandomBuffInRangeBuffElement(this, Buff_Enum.RandomBuffInRange, buffRatio);
                    mBuffElements.Add(bufElement);
                }

            }

            // Pairs of "buffId_src" joined by '|'. Malformed pairs are skipped, and the element is
            // added even if no pair parses.
            str = items[index++];
            if (str != "0")
            {
                var strVec = str.Split(Splitters.Vertical);
                List<ClearBuffElement.sBuffIDInfo> buffIDInfoList = new List<ClearBuffElement.sBuffIDInfo>();

                for (int i = 0; i < strVec.Length; ++i)
                {
                    string[] buffStr = strVec[i].Split(Splitters.Underscore);
                    if (2 == buffStr.Length)
                    {
                        ClearBuffElement.sBuffIDInfo buffInfo = new ClearBuffElement.sBuffIDInfo();
                        buffInfo.mBuffID = Convert.ToInt32(buffStr[0]);
                        buffInfo.mBuffSrc = Convert.ToInt32(buffStr[1]);
                        buffIDInfoList.Add(buffInfo);
                    }
                }

                ClearBuffElement bufElement = new ClearBuffElement(this, Buff_Enum.ClearBuff, buffIDInfoList, probability);
                mBuffElements.Add(bufElement);
            }

            // Format is "ids|flag". A different part count only logs a warning and adds nothing.
            str = items[index++];
            if (str != "0")
            {
                var buffIds = new List<int>();
                bool effectOnFoot = true;
                var strVec = str.Split(Splitters.Vertical);
                if(strVec.Length != 2)
                {
                    Debug.LogWarning(mBuffName+ "buff id " + mResId  + " 最大层数生成buff，参数错误!");
                }
                else
                {
                    var buffIdStrs = strVec[0].Split(Splitters.Underscore);
                    foreach (var buffIdStr in buffIdStrs)
                    {
                        buffIds.Add(Convert.ToInt32(buffIdStr));
                    }

                    // Any nonzero flag sets effectOnFoot.
                    effectOnFoot = Convert.ToBoolean(Convert.ToInt32(strVec[1]));

                    MaxStackCreateBuffElement bufElement = new MaxStackCreateBuffElement(this, Buff_Enum.ClearBuff, buffIds, 
                        effectOnFoot);
                    mBuffElements.Add(bufElement);
                }
            }

            // Format is "value_flag"; other part counts add nothing.
            str = items[index++];
            if (str != "0")
            {
                string[] strs = str.Split(Splitters.Underscore);
                if(2 == strs.Length)
                {
                    DingShenBuffElement bufElement = new DingShenBuffElement(this, Buff_Enum.DingShen, Convert.ToInt32(strs[0]), Convert.ToBoolean(Convert.ToInt32(strs[1])));
                    mBuffElements.Add(bufElement);
                }
            }
            // Each of these integer columns adds its element only when it is nonzero.
            int yunxuan = Convert.ToInt32(items[index++]);
            if (0 != yunxuan)
            {
                YunXuanBuffElement bufElement = new YunXuanBuffElement(this, Buff_Enum.YunXuan, yunxuan);
                mBuffElements.Add(bufElement);
            }

            int bingdong = Convert.ToInt32(items[index++]);
            if (0 != bingdong)
            {
                BingDongBuffElement bufElement = new BingDongBuffElement(this, Buff_Enum.BingDong, bingdong);
                mBuffElements.Add(bufElement);
            }

            int fear = Convert.ToInt32(items[index++]);
            if (0 != fear)
            {
                FearBuffElement bufElement = new FearBuffElement(this, Buff_Enum.Fear, fear);
                mBuffElements.Add(bufElement);
            }

            int chenmo = Convert.ToInt32(items[index++]);
            if (0 != chenmo)
            {
                ChenMoBuffElement bufElement = new ChenMoBuffElement(this, Buff_Enum.ChenMo, chenmo);
                mBuffElements.Add(bufElement);
            }

            int chaofeng = Convert.ToInt32(items[index++]);
            if (0 != chaofeng)
            {
                ChaoFengBuffElement bufElement = new ChaoFengBuffElement(this, Buff_Enum.ChaoFeng, chaofeng);
                mBuffElements.Add(bufElement);
            }
            int jiaoxie = Convert.ToInt32(items[index++]);

            if (0 != jiaoxie)
            {
                JiaoXieBuffElement bufElement = new JiaoXieBuffElement(this, Buff_Enum.JiaoXie, jiaoxie);
                mBuffElements.Add(bufElement);
            }

            //组队效果
            str = items[index++];
            if (str != "0")
            {
                string[] vals = str.Split(Splitters.Underscore);
                if (vals.Length == 2)
                {
                    int id = Convert.ToInt32(vals[0]);
                    bool disableBlink = Convert.ToBoolean(Convert.ToInt32(vals[1]));
                    TeamChangeEffectBuffElement bufElement = new TeamChangeEffectBuffElement(this, Buff_Enum.TeamChangeEffect, id, disableBlink);
                    mBuffElements.Add(bufElement);
                }
            }

            float modifyScaleValue = Convert.ToSingle(items[index++]);
            if (0 != modifyScaleValue)
            {
                ModifyScaleBuffElement bufElement = new ModifyScaleBuffElement(this, Buff_Enum.ModifyScale, modifyScaleValue);
                mBuffElements.Add(bufElement);
            }
            // The immunity columns that follow are integers, each adding its element only when
            // nonzero, in a fixed order that must match the table.
            int buffJianSu = Convert.ToInt32(items[index++]);
            if (0 != buffJianSu)
            {
                MianYiJianSuBuffElement bufElement = new MianYiJianSuBuffElement(this, Buff_Enum.MianYiJianSu, buffJianSu);
                mBuffElements.Add(bufElement);
            }
            int buffDingShen = Convert.ToInt32(items[index++]);
            if (0 != buffDingShen)
            {
                MianYiDingShenBuffElement bufElement = new MianYiDingShenBuffElement(this, Buff_Enum.MianYiDingShen, buffDingShen);
                mBuffElements.Add(bufElement);
            }
            int buffYunXuan = Convert.ToInt32(items[index++]);
            if (0 != buffYunXuan)
            {
                MianYiYunXuanBuffElement bufElement = new MianYiYunXuanBuffElement(this, Buff_Enum.MianYiYunXuan, buffYunXuan);
                mBuffElements.Add(bufElement);
            }
            int buffJiDao = Convert.ToInt32(items[index++]);
            if (0 != buffJiDao)
            {
                MianYiJiDaoBuffElement bufElement = new MianYiJiDaoBuffElement(this, Buff_Enum.MianYiJiDao, buffJiDao);
                mBuffElements.Add(bufElement);
            }
            int buffJiFei = Convert.ToInt32(items[index++]);
            if (0 != buffJiFei)
            {
                MianYiJiFeiBuffElement bufElement = new MianYiJiFeiBuffElement(this, Buff_Enum.MianYiJiFei, buffJiFei);
                mBuffElements.Add(bufElement);
            }
            int buffJiTui = Convert.ToInt32(items[index++]);
            if (0 != buffJiTui)
            {
                MianYiJiTuiBuffElement bufElement = new MianYiJiTuiBuffElement(this, Buff_Enum.MianYiJiTui, buffJiTui);
                mBuffElements.Add(bufElement);
            }
            int buffYingZhi = Convert.ToInt32(items[index++]);
            if (0 != buffYingZhi)
            {
                MianYiYingZhiBuffElement bufElement = new MianYiYingZhiBuffElement(this, Buff_Enum.MianYiYingZhi, buffYingZhi);
                mBuffElements.Add(bufElement);
            }
            int buffBingDong = Convert.ToInt32(items[index++]);
            if (0 != buffBingDong)
            {
                MianYiBinDongBuffElement bufElement = new MianYiBinDongBuffElement(this, Buff_Enum.MianYiBinDong, buffBingDong);
                mBuffElements.Add(bufElement);
            }
            int buffKongJu = Convert.ToInt32(items[index++]);
            if (0 != buffKongJu)
            {
                MianYiFearBuffElement bufElement = new MianYiFearBuffElement(this, Buff_Enum.MianYiFear, buffKongJu);
                mBuffElements.Add(bufElement);
            }
            int buffChenMo = Convert.ToInt32(items[index++]);
            if (0 != buffChenMo)
            {
                MianYiChenMoBuffElement bufElement = new MianYiChenMoBuffElement(this, Buff_Enum.MianYiChenMo, buffChenMo);
                mBuffElements.Add(bufElement);
            }
			int buffMaxHpRatio  = Convert.ToInt32(items[index++]);
			if (0 != buffMaxHpRatio)
			{
				MianYiMaxHpRatioBuffElement bufElement = new MianYiMaxHpRatioBuffElement(this, Buff_Enum.MianYiMaxHpRatio, buffMaxHpRatio);
				mBuffElements.Add(bufElement);
			}

            float fearControlValue = Convert.ToSingle(items[index++]);
            if (0f != fearControlValue)
            {
                TimeControlBuffElement bufElement = new TimeControlBuffElement(this, Buff_Enum.TimeControl, fearControlValue);
                mBuffElements.Add(bufElement);
            }

            // These three columns are integer flags. A nonzero value adds an element that takes no
            // further parameters.
            if (Convert.ToBoolean(Convert.ToInt32(items[index++])))
            {
                EnableGrayEffectBuffElement bufElement = new EnableGrayEffectBuffElement(this, Buff_Enum.EnableGrayEffect);
                mBuffElements.Add(bufElement);
            }

            if (Convert.ToBoolean(Convert.ToInt32(items[index++])))
            {
                CanNotBeTargetEffectBuffElement bufElement = new CanNotBeTargetEffectBuffElement(this, Buff_Enum.CanNotBeTarget);
                mBuffElements.Add(bufElement);
            }

            if (Convert.ToBoolean(Convert.ToInt32(items[index++])))
            {
                MianYiCanNotBeTargetBuffElement bufElement = new MianYiCanNotBeTargetBuffElement(this, Buff_Enum.IsMianYiCanBeTarget);
                mBuffElements.Add(bufElement);
            }

            // The integer is cast directly to HeroAttackRange without a range check.
            int attackRangeChange = Convert.ToInt32(items[index++]);
            if (attackRangeChange != 0)
            {
                AttackRangeChangeBuffElement bufElement = new AttackRangeChangeBuffElement(this,Buff_Enum.AttackRangeChange, (PublicEnum.HeroAttackRange)attackRangeChange);
                mBuffElements.Add(bufElement);
            }

            // A nonzero buff ID is handed to the element along with the shared probability.
            var addBuffToSrc = Convert.ToUInt32(items[index++]);
            if (addBuffToSrc != 0)
            {
                AddBuffToSrcBuffElement bufElement = new AddBuffToSrcBuffElement(this, Buff_Enum.AddBuffToSrc, addBuffToSrc, probability);
                mBuffElements.Add(bufElement);
            }


            // This column is not an element: it sets the head-bar display mode read by Update and
            // Exit.
            BuffShowType = Convert.ToInt32(items[index++]);

            // Both flags are inverted, so a 0 in a part turns that forbid flag on. Exactly two
            // parts are needed.
            str = items[index++];
            if (str != "0")
            {
                string[] vals = str.Split(Splitters.Underscore);
                if (vals.Length == 2)
                {
                    bool forbidBlink = !Convert.ToBoolean(Convert.ToUInt32(vals[0]));
                    bool forbidWJChange = !Convert.ToBoolean(Convert.ToUInt32(vals[1]));
                    ForbidBlinkOrChangeWJBuffElement bufElement = new ForbidBlinkOrChangeWJBuffElement(this, Buff_Enum.ForbidBlinkOrChangeWJ, forbidBlink, forbidWJChange);
                    mBuffElements.Add(bufElement);
                }
            }

            // Format is "baseAttr_addAttr_ratio", with exactly three parts.
            str = items[index++];
            if("0" != str)
            {
                var vals = str.Split(Splitters.Underscore);
                if(3 == vals.Length)
                {
                    E_FIGHT_ATTR baseAttr = (E_FIGHT_ATTR)Convert.ToInt32(vals[0]);
                    E_FIGHT_ATTR addAttr = (E_FIGHT_ATTR)Convert.ToInt32(vals[1]);
                    float ratio = Convert.ToSingle(vals[2]);
                    ChangeToOtherFightAttrByRatioBuffElement bufElement = new ChangeToOtherFightAttrByRatioBuffElement(this, Buff_Enum.ChangeToOtherFightAttrByRatio, baseAttr, addAttr, ratio);
                    mBuffElements.Add(bufElement);
                }
            }

            // Format is "flag_value", where any nonzero flag becomes true.
            str = items[index++];
            if (str != "0")
            {
                string[] vals = str.Split(Splitters.Underscore);
                if (2 == vals.Length)
                {
                    ChangeWJUseEnergyModifyBuffElement bufElement = new ChangeWJUseEnergyModifyBuffElement(this, Buff_Enum.ChangeWJUseEnergyModify, Convert.ToBoolean(Convert.ToInt32(vals[0])), Convert.ToSingle(vals[1]));
                    mBuffElements.Add(bufElement);
                }
            }

            // Format is "maxStack_deleteFlag|id_id...". A malformed value returns from the
            // constructor at once, which skips the next column, the string-table trailer and the
            // column-count check.
            str = items[index++];
            if (str != "0")
            {
                var vals = str.Split(Splitters.Vertical);
                if(2 != vals.Length)
                {
                    return;
                }
                var levelFactor = vals[0].Split(Splitters.Underscore);
                if(2 != levelFactor.Length)
                {
                    return;
                }
                SChuFaShenXiaoInfo sChuFaShenXiaoInfo = new SChuFaShenXiaoInfo();
                sChuFaShenXiaoInfo.mMaxStack = Convert.ToInt32(levelFactor[0]);
                sChuFaShenXiaoInfo.mIsDelete = Convert.ToBoolean(Convert.ToInt32(levelFactor[1]));

                // Each ID goes both into the element's info and into mWillCreateBuffID.
                foreach(var buffIDStr in vals[1].Split(Splitters.Underscore))
                {
                    int shenXiaoBuffID = Convert.ToInt32(buffIDStr);
                    sChuFaShenXiaoInfo.mBuffIDs.Add(shenXiaoBuffID);
                    mWillCreateBuffID.Add((uint)shenXiaoBuffID);
                }

                ChuFaShenXiaoBuffElement bufElement = new ChuFaShenXiaoBuffElement(this, Buff_Enum.ChuFaShenXiao, sChuFaShenXiaoInfo);
                mBuffElements.Add(bufElement);
            }

            // Integer pairs "key_value" joined by '|'. A repeated key makes Dictionary.Add throw,
            // and malformed pairs are skipped.
            str = items[index++];
            if ("0" != str)
            {
                Dictionary<int, int> factorList = new Dictionary<int, int>();

                var strList = str.Split(Splitters.Vertical);
                foreach (var strTem in strList)
                {
                    string[] vals = strTem.Split(Splitters.Underscore);
                    if (2 == vals.Length)
                    {
                        factorList.Add(Convert.ToInt32(vals[0]), Convert.ToInt32(vals[1]));
                    }
                }

                ChuFaShenXiaoTriggerBuffElement bufElement = new ChuFaShenXiaoTriggerBuffElement(this, Buff_Enum.ChuFaShenXiao, factorList, probability);
                mBuffElements.Add(bufElement);
            }

            // Optional trailer, read only while the game is running: a "|...|" marker four columns
            // from the end, followed by three string-table IDs. Each nonzero ID replaces the name,
            // description or scene text with the entry from NewBuffProperty.txt.
            if (Application.isPlaying && items.Length - 4 > 0 && items[items.Length - 4] == "|...|")
            {
                uint[] strIds = new uint[3];
                strIds[0] = Convert.ToUInt32(items[items.Length - 3]);
                strIds[1] = Convert.ToUInt32(items[items.Length - 2]);
                strIds[2] = Convert.ToUInt32(items[items.Length - 1]);
                if (strIds[0] != 0)
                {
                    mBuffName = StrTable.getStr(strIds[0], "NewBuffProperty.txt");
                }
                if (strIds[1] != 0)
                {
                    mBuffDesc = StrTable.getStr(strIds[1], "NewBuffProperty.txt");
                }
                if (strIds[2] != 0)
                {
                    mSceneStr = StrTable.getStr(strIds[2], "NewBuffProperty.txt");
                }

                // With the trailer present, parsing must have stopped exactly at the marker;
                // otherwise the column count does not match and an error is logged.
                if (items.Length - 4 != index)
                {
                    Debug.LogError("请检测配置SkillPropetyCfg,列数和代码不匹配！");
                    return;
                }

            }
            else if (items.Length != index)
            {
                // Outside the trailer branch, the only accepted extra is a single "|...|" column
                // right after the last parsed one. Any other count mismatch is logged.
                if (items.Length != index + 1 || items[index] != "|...|")
                {
                    Debug.LogError("请检测配置SkillPropetyCfg,列数和代码不匹配！");
                }

            }
        }

        //装备BUFF
        internal Buff(EquipBuffType equipBuffType)
        {
            // The resource ID is the enum value itself, and the duration is fixed at 36000
            // seconds. One element with zero parameters is added for each listed type. An unlisted
            // type leaves mBuffElements empty, so Enter would find nothing ready and exit at once.
            this.mResId = (uint)equipBuffType;
            this.mBuffName = "";
            this.mDurationTime = 36000.0f;
            this.mChangeColor = false;
            BuffElement element = null;

            switch(equipBuffType)
            {
                case EquipBuffType.XI_SHOU:
                    
                    element = (BuffElement)new EquipXiShouBuffElement(this,Buff_Enum.EquipXiShou, 0f, 0f);
                    break;
			    case EquipBuffType.FAN_JI:
				    
				    element = (BuffElement)new EquipFanJiBuffElement(this,Buff_Enum.EquipFanJi, 0f);
				    break;
			    case EquipBuffType.GE_DANG:
				    
				    element = (BuffElement)new EquipGeDangBuffElement(this,Buff_Enum.EquipGeDang, 0f);
				    break;
			    case EquipBuffType.NENG_LIANG_ZHUAN_HUAN:
				    
				    element = (BuffElement)new EquipNengLiangZhuanHuanBuffElement(this,Buff_Enum.EquipNengLiangZhuanHuan, 0f,0f);
				    break;
                case EquipBuffType.LIAN_ZHAN:

                    element = (BuffElement)new EquipLianZhanBuffElement(this, Buff_Enum.EquipLianZhan, 0f);
                    break;

                case EquipBuffType.JU_LI:

                    element = (BuffElement)new EquipJuLiBuffElement(this, Buff_Enum.EquipJuLi, 0f);
                    break;

                case EquipBuffType.BAO_TOU:

                    element = (BuffElement)new EquipBaoTouBuffElement(this, Buff_Enum.EquipBaoTou, 0f);
                    break;

                case EquipBuffType.ZHI_SHANG:

                    element = (BuffElement)new EquipZhiShangBuffElement(this, Buff_Enum.EquipZhiShang, 0f);
                    break;

            }
            if(null != element)
            {
                this.mBuffElements.Add(element);
            }

        }

        /// <summary>
        /// Copies the config settings and clones each element in list order. Units, clock, state,
        /// effect IDs, mLevel and mCurrentStack are not carried over, so the copy starts with its
        /// level and stack at 1. BuildRelation sets each element's mParent to the copy and passes
        /// it the level.
        /// </summary>
        public Buff Clone()
        {
            var cloneObj = new Buff();
            cloneObj.mResId = mResId;
            cloneObj.mBuffName = mBuffName;
            cloneObj.mSceneStr = mSceneStr;
            cloneObj.mSceneStrType = mSceneStrType;
            cloneObj.mStackLimit = mStackLimit;
            cloneObj.mDurationTime = mDurationTime;
            cloneObj.mMaxRangeSqr = mMaxRangeSqr;
            cloneObj.mEffectPrefabName = mEffectPrefabName;
            cloneObj.mChangeColor = mChangeColor;
            cloneObj.mColor = mColor;
            cloneObj.mXuHua = mXuHua;
            cloneObj.mXuHuaColor = mXuHuaColor;
            cloneObj.mMaterialChange = mMaterialChange;
            cloneObj.mTiHuan = mTiHuan;
            cloneObj.mOnFoot = mOnFoot;
            cloneObj.mLineRenderEffectPrefabName = mLineRenderEffectPrefabName;
            cloneObj.mLineRenderBoneName = mLineRenderBoneName;
            cloneObj.BuffShowType = BuffShowType;
            cloneObj.mMoveParticleEffectPrefabName = mMoveParticleEffectPrefabName;
            cloneObj.mMoveParticleBoneName = mMoveParticleBoneName;
            cloneObj.mMoveParticleSpeed = mMoveParticleSpeed;
            cloneObj.mMoveParticleAcc = mMoveParticleAcc;
            cloneObj.mMoveParticleDeltaTriggerTime = mMoveParticleDeltaTriggerTime;
            cloneObj.mMoveParticleLimitCount = mMoveParticleLimitCount;
            cloneObj.mMoveRightDir = mMoveRightDir;

            cloneObj.mForceEffectInBaukup = mForceEffectInBaukup;

           
			cloneObj.hpxishou = hpxishou;
			
			cloneObj.HPAddRatioEffectBy = HPAddRatioEffectBy ;
			cloneObj.HPAddRatio = HPAddRatio ;
            cloneObj.mForceEffectInBaukup = mForceEffectInBaukup;
            

            int length = mBuffElements.Count;
            for (int i = 0; i < length; ++i)
            {
                var src = mBuffElements[i];
                BuffElement buffElement = src.Clone();
                cloneObj.mBuffElements.Add(buffElement);
            }

            return cloneObj;
        }

        /// <summary>
        /// Scales by missing HP: 1 + ratio × (1 − cur/max), read from mSrcUnit in mode 0 and from
        /// mUnit in mode 1. For example, a ratio of 0.5 with 300 of 1000 HP gives 1 + 0.5 × 0.7 =
        /// 1.35, and full HP gives 1. Any other mode, or a null unit for the chosen mode, returns
        /// 1.
        /// </summary>
        public float CalculateHPAddRatio()
        {
            switch(HPAddRatioEffectBy)
            {
                case 0://施法者当前血量系数
                    {
                        if (mSrcUnit != null)
                        {
                            return 1 + HPAddRatio * (1 - (float)mSrcUnit.Attribute.mCurHp / (float)mSrcUnit.Attribute.mMaxHp);
                        }
                    }
                    break;

                case 1://增益状态目标的当前血量系数
                    {
                        if (mUnit != null)
                        {
                            return 1 + HPAddRatio * (1 - (float)mUnit.Attribute.mCurHp / (float)mUnit.Attribute.mMaxHp);
                        }
                    }
                    break;
            }
            return 1.0f;
        }

        /// <summary>
        /// Sets every element's mParent to this buff and passes mLevel to SetLevel, in list order.
        /// </summary>
        public void BuildRelation()
        {
            int length = mBuffElements.Count;
            for (int i = 0; i < length; ++i)
            {
                var src = mBuffElements[i];
                src.mParent = this;
                src.SetLevel(mLevel);
            }
        }

        /// <summary>
        /// Every element receives the same array of parameters.
        /// </summary>
        public void SetParams(params string[] paramValues)
        {
            int length = mBuffElements.Count;
            for (int i = 0; i < length; ++i)
            {
                var src = mBuffElements[i];
                src.SetParams(paramValues);
            }
        }

        internal void CheckCurrentStack()
        {
            int length = mBuffElements.Count;
            for (int i = 0; i < length; ++i)
            {
                var src = mBuffElements[i];
                src.CheckCurrentStack();
            }
        }

        /// <summary>
        /// Forwarded to every element in list order; the buff itself keeps no trigger state.
        /// </summary>
        internal void OnTrigger(Buff triggerBuff)
        {
            int length = mBuffElements.Count;
            for (int i = 0; i < length; ++i)
            {
                var src = mBuffElements[i];
                src.OnTrigger(triggerBuff);
            }
        }

        /// <summary>
        /// The state is set to RUNING before the elements run. Every element's Enter is called,
        /// even after one succeeds. Visuals are created only if at least one element reports that
        /// it is ready; otherwise the buff exits at once.
        /// </summary>
        internal void Enter()
        {
            mCurState = BuffState.RUNING;
            bool bufElementReadyRun = false;
            int length = mBuffElements.Count;
            for (int i = 0; i < length; ++i)
            {
                var src = mBuffElements[i];
                if (src.Enter())
                {
                    bufElementReadyRun = true;
                }
            }

            if (bufElementReadyRun)
            {
                if (mEffectPrefabName != "0")
                {
                    // Visual creation dereferences mUnit, so mUnit must be set before Enter. The
                    // main effect passes mIgnoreTimeControl.
                    mBuffEffect = mUnit.CreateBuffEffect(mEffectPrefabName, mTiHuan, mOnFoot,
                        mIgnoreTimeControl, true);
                }
                if (mChangeColor)
                {
                    mUnit.ChangeTintColor(mColor, mDurationTime, this, true);
                }
                if (mXuHua)
                {
                    mUnit.EnableXuHua(mXuHuaColor);
                }
                if (mMaterialChange)
                {
                    mUnit.ChangeMaterial();
                }
                // Line and particle effects need both units. They start at mLastSrcUnit when set,
                // otherwise at mSrcUnit, and take a fresh ID from the shared counter that Destory
                // later uses to remove them.
                if (mLineRenderEffectPrefabName != "0" && mSrcUnit != null && mUnit != null)
                {
                    mLineRenderID = lineRenderGlobleID++;
                    Singleton<BuffEffectManager>.GetSingleton().CreateLineRenderEffect(mLineRenderID, 
                                    mLastSrcUnit != null ? mLastSrcUnit : mSrcUnit, mUnit,
                                    mLineRenderEffectPrefabName, mLineRenderBoneName);
                }
                if (mMoveParticleEffectPrefabName != "0" && mSrcUnit != null && mUnit != null)
                {
                    mMoveParticleID = moveParticleGlobleID++;
                    Singleton<BuffEffectManager>.GetSingleton().CreateMoveParticleEffect(mMoveParticleID,
                                    mLastSrcUnit != null ? mLastSrcUnit : mSrcUnit, mUnit,
                                    mMoveParticleEffectPrefabName, mMoveParticleBoneName,
                                    mMoveParticleSpeed, mMoveParticleAcc, mMoveParticleDeltaTriggerTime,
                                    mMoveParticleLimitCount, mMoveRightDir);
                }
            }
            else
            {
                this.Exit();
            }
        }

        /// <summary>
        /// Refreshes a buff. A positive stack replaces mCurrentStack and is clamped to mStackLimit,
        /// so a stack of 5 with a limit of 3 gives 3; a stack of 0 keeps the current value. Every
        /// element's ReStart is called, and if none is ready the buff exits.
        /// </summary>
        public void ReStart(int level,int stack = 0)
        {
            if (stack > 0)
            {
                mCurrentStack = stack;
                if (mCurrentStack > mStackLimit)
                {
                    mCurrentStack = mStackLimit;
                }
            }

            bool bufElementReadyRun = false;
            int length = mBuffElements.Count;
            for (int i = 0; i < length; ++i)
            {
                var src = mBuffElements[i];
                if (src.ReStart(level))
                {
                    bufElementReadyRun = true;
                }
            }

            //buff效果生效，不需要退出了
            if (bufElementReadyRun)
            {
                // Level and clock change only when some element accepts the restart, and the tint
                // timer starts again with the full duration.
                mLevel = level;
                mCurTime = 0;
                if (mChangeColor)
                {
                    mUnit.ChangeTintColor(mColor, mDurationTime, this, true);
                }
                // An exited buff with an animator replays its "born" clip and resets the "state"
                // integer that Exit had set to 1.
                if (mCurState == BuffState.EXIT)
                {
                    if (mAnimator != null)
                    {
                        mAnimator.Play("born", 0);
                        mAnimator.SetInteger("state", 0);
                    }
                }
                else
                {
                    // Effects are recreated only when no effect exists (ID 0), so repeated
                    // restarts do not stack duplicate line or particle effects.
                    if (mLineRenderEffectPrefabName != "0" && (mCurState == BuffState.DESTORY || mLastSrcUnit != null))
                    {
                        if (mLineRenderID == 0)
                        {
                            mLineRenderID = lineRenderGlobleID++;
                            Singleton<BuffEffectManager>.GetSingleton().CreateLineRenderEffect(mLineRenderID, 
                                    mLastSrcUnit != null ? mLastSrcUnit : mSrcUnit, mUnit,
                                    mLineRenderEffectPrefabName, mLineRenderBoneName);
                        }
                    }
                    if (mMoveParticleEffectPrefabName != "0" && (mCurState == BuffState.DESTORY || mLastSrcUnit != null))
                    {
                        if (mMoveParticleID == 0)
                        {
                            mMoveParticleID = moveParticleGlobleID++;
                            Singleton<BuffEffectManager>.GetSingleton().CreateMoveParticleEffect(mMoveParticleID,
                                    mSrcUnit, mUnit,
                                    mMoveParticleEffectPrefabName, mMoveParticleBoneName,
                                    mMoveParticleSpeed, mMoveParticleAcc, mMoveParticleDeltaTriggerTime,
                                    mMoveParticleLimitCount, mMoveRightDir);
                        }
                    }
                }

                // Recreates the main visual if it was never made or has been released.
                if (mEffectPrefabName != "0" && mBuffEffect == null)
                {
                    mBuffEffect = mUnit.CreateBuffEffect(mEffectPrefabName, mTiHuan, mOnFoot, false, true);
                }
                // Setting RUNING here moves an exited buff back into the running branch of Update
                // before Destory can run.
                mCurState = BuffState.RUNING;
            }
            else
            {
                this.Exit();
            }
        }

        /// <summary>
        /// The guard makes repeated calls no-ops and ignores a destroyed buff. Exit stops the
        /// elements and detaches the buff from mUnit.Buffs but leaves the tint, visuals and effect
        /// IDs in place; Destory removes those.
        /// </summary>
        internal void Exit()
        {
            if (mCurState >= BuffState.EXIT)
            {
                return;
            }

            // A nonzero display mode sends display type 0 to the head bar along with the elapsed
            // time and the full duration. Mode 0 hides the slider object instead.
            if (BuffShowType != 0)
            {
                mUnit._headHp.AddBuffState(0,mCurTime, mDurationTime, mDurationTime);
            }
            else
            {
                mUnit._headHp._BuffSlider.transform.gameObject.SetActive(false);
            }
            // The state changes before the elements exit, so any call back into Exit during
            // element teardown hits the guard.
            mCurState = BuffState.EXIT;
            mLevel = 0;
            mCurTime = 0;

            int length = mBuffElements.Count;
            for (int i = 0; i < length; ++i)
            {
                var src = mBuffElements[i];
                src.Exit();
            }

            if (mAnimator != null)
            {
                mAnimator.SetInteger("state", 1);
            }

            if (mUnit != null)
            {
                mUnit.Buffs.Remove(this);
            }
        }

        /// <summary>
        /// Runs once, thanks to the state guard. It undoes what Enter applied: releases the main
        /// effect, resets the tint with duration 0 unless the unit is disposed, turns XuHua off,
        /// restores the material, and removes line and particle effects by ID. All references,
        /// including mBuffElements, are then nulled, so the instance must not be used again.
        /// </summary>
        internal void Destory()
        {
            if (mCurState < BuffState.DESTORY)
            {
                mCurState = BuffState.DESTORY;
                if (mBuffEffect != null)
                {
                    mUnit.RemoveBuffEffect(mBuffEffect.mID, true);
                    mBuffEffect = null;
                }

                if (mChangeColor)
                {
                    if (!mUnit.mIsDisposed)
                    {
                        mUnit.ChangeTintColor(mColor, 0, this, true);
                    }
                }

                if (mXuHua)
                {
                    mUnit.DisableXuHua();
                    mXuHua = false;
                }

                if (mMaterialChange)
                {
                    mUnit.RestoreChangeMaterial();
                }

                if (mLineRenderID != 0)
                {
                    Singleton<BuffEffectManager>.GetSingleton().RemoveLineRenderEffect(mLineRenderID);
                    mLineRenderID = 0;
                }
                if (mMoveParticleID != 0)
                {
                    Singleton<BuffEffectManager>.GetSingleton().RemoveMoveParticleEffect(mMoveParticleID);
                    mMoveParticleID = 0;
                }

                if (mUnit != null)
                {
                    mUnit.Buffs.Remove(this);
                }

                mUnit = null;
                mSrcUnit = null;
                mBuffEffect = null;
                mAnimator = null;
                mBuffElements = null;
            }
        }

        /// <summary>
        /// Restarts the clock with a new duration; the elements and the stack count are left
        /// untouched.
        /// </summary>
        public void ReSetDurationTime(float time)
        {
            mCurTime = 0;
            mDurationTime = time;
        }

        /// <summary>
        /// Reads mUnit without a null check, so Update must not be called after Destory has cleared
        /// it. A destroyed or disposed unit tears the buff down at once.
        /// </summary>
        internal void Update(float deltaTime)
        {
            if (mUnit.mIsDestory || mUnit.mIsDisposed)
            {
                this.Destory();
                return;
            }

            int length = 0;

            BuffState flag;
            switch (mCurState)
            {
                case BuffState.RUNING:
                    mCurTime += deltaTime;

                    bool exit = false;
                    // Head-bar display: a stackable buff (limit other than 1) shows its current
                    // stack over the limit. Otherwise it shows elapsed time, the current duration
                    // and the template duration from BuffManager, so a template for mResId must
                    // exist.
                    if (BuffShowType != 0)
                    {
                        if (mStackLimit != 1)
                        {
                            mUnit._headHp.AddBuffState(BuffShowType, 
                                mCurrentStack, mStackLimit, 
                                mDurationTime);
                        }
                        else
                        {
                            mUnit._headHp.AddBuffState(BuffShowType,
                                mCurTime, mDurationTime, 
                                Singleton<BuffManager>.GetSingleton().GetBuffTemplate(mResId).mDurationTime);
                        }
                    }
                    // Timeout is checked first, and the range check runs only when a range was
                    // configured. For example, a range of 5 (stored as 25) with the units 6 apart
                    // gives 36 > 25, and the buff exits. A missing or dead unit on either side
                    // also ends a ranged buff.
                    if (mCurTime > mDurationTime)
                    {
                        exit = true;
                    }
                    else if (mMaxRangeSqr > 0)
                    {
                        if (mSrcUnit != null && !mSrcUnit.IsDie && mUnit != null && !mUnit.IsDie)
                        {
                            if ((mSrcUnit.GetPosition() - mUnit.GetPosition()).sqrMagnitude > mMaxRangeSqr)
                            {
                                exit = true;
                            }
                        }
                        else
                        {
                            exit = true;
                        }
                    }

                    if (exit)
                    {
                        // Exit only changes the state here; destruction waits for a later Update
                        // in the EXIT branch.
                        Exit();
                        break;
                    }

                    // Only elements that are still RUNING are updated. If none is running, the
                    // buff has nothing left to do and exits.
                    flag = BuffState.EXIT;
                    length = mBuffElements.Count;
                    for (int i = 0; i < length; ++i)
                    {
                        BuffElement src = mBuffElements[i];
                        if (src.mCurState == BuffElementState.RUNING)
                        {
                            src.Update(deltaTime);
                            flag = BuffState.RUNING;
                        }
                    }

                    if (flag == BuffState.EXIT)
                    {
                        Exit();
                        break;
                    }

                    break;

                // With an animator, destruction waits until the "dead" clip has played past its
                // end (normalizedTime above 1). Without one, it happens on the first Update after
                // Exit.
                case BuffState.EXIT:
                    {
                        if (mAnimator != null)
                        {
                            AnimatorStateInfo stateInfo = mAnimator.GetCurrentAnimatorStateInfo(0);
                            if (stateInfo.IsName("dead") && stateInfo.normalizedTime > 1)
                            {
                                Destory();
                            }
                        }
                        else
                        {
                            Destory();
                        }
                    }
                    break;
            }

        }


        /// <summary>
        /// A buff that is not running never blocks the event. Elements are asked in order, and the
        /// first false stops the loop, so later elements are not called for that event.
        /// </summary>
        public bool OnAllEvent(Event evt, Unit CurrentUnit)
        {
            if (mCurState != BuffState.RUNING)
            {
                return true;
            }

            int length = mBuffElements.Count;
            for (int i = 0; i < length; ++i)
            {
                var src = mBuffElements[i];
                if (!src.OnAllEvent(evt, CurrentUnit))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Unlike the other hooks, every element is asked even after one refuses. The result is
        /// false if any element returned false.
        /// </summary>
        public bool OnPreEvent(Event evt)
        {
            if (mCurState != BuffState.RUNING)
            {
                return true;
            }

            bool process = true;
            int length = mBuffElements.Count;
            for (int i = 0; i < length; ++i)
            {
                var src = mBuffElements[i];
                if (!src.OnPreEvent(evt))
                {
                    process = false;
                }
            }

            return process;
        }

        /// <summary>
        /// Same short-circuit rule as OnAllEvent: the first false stops the loop and is returned.
        /// </summary>
        public bool OnPostEvent(Event evt)
        {
            if (mCurState != BuffState.RUNING)
            {
                return true;
            }

            int length = mBuffElements.Count;
            for (int i = 0; i < length; ++i)
            {
                var src = mBuffElements[i];
                if (!src.OnPostEvent(evt))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Same short-circuit rule, applied to the skill-collision event: the first element
        /// returning false stops the loop.
        /// </summary>
        public bool BuffSkillCollisionTargetPostEvent(Event evt)
        {
            if (mCurState != BuffState.RUNING)
            {
                return true;
            }

            int length = mBuffElements.Count;
            for (int i = 0; i < length; ++i)
            {
                var src = mBuffElements[i];
                if (!src.BuffSkillCollisionTargetPostEvent(evt))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
