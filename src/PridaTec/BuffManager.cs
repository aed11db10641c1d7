/*
 * Loads buff templates once from a whitespace-separated table plus eight built-in equipment buffs,
 * keyed by resource id, and clones them into live buffs on request. New buffs are entered and put
 * in a running list. Each Update ticks them and moves any whose state has passed RUNNING into an
 * exiting list. Exiting buffs keep ticking until they reach DESTORY, when they are destroyed and
 * dropped. The templates also answer name, prefab and description queries without creating a buff.
 */
namespace PridaTec
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using UnityEngine;

    public class BuffManager : Singleton<BuffManager>
    {
        public const string BuffCfgName = "GameData/NewBuffProperty.txt";
        private bool inited;
        /// <summary>
        /// Templates keyed by mResId; live buffs are clones, so a template itself is never entered
        /// or updated.
        /// </summary>
        private Dictionary<uint, Buff> mBuffTemplates = new Dictionary<uint, Buff>();
        /// <summary>
        /// Scratch buffer reused by GetBuffDescriptionFromTempLates and cleared at the start of
        /// each call.
        /// </summary>
        private List<System.Object> mTempObjects = new List<System.Object>();
        private List<Buff> mRuningBuff = new List<Buff>();
        /// <summary>
        /// Buffs that have left the running list but have not yet reached DESTORY; they still
        /// receive Update ticks.
        /// </summary>
        private List<Buff> mExitingBuff = new List<Buff>();
        private List<Buff> mDeadBuff = new List<Buff>();
        /// <summary>
        /// Scratch list shared by Update and Clear; each empties it before returning.
        /// </summary>
        private List<Buff> mTempBuff = new List<Buff>();

        public void Init()
        {
            // Later calls return at once, so the table is read only on the first call.
            if (inited)
            {
                return;
            }
            inited = true;
            Stream st = ResourceControl.ResourceManager.Open(BuffCfgName);
            StreamReader buffTableSr = new StreamReader(st, Encoding.UTF8);
            string readLine;
            while ((readLine = buffTableSr.ReadLine()) != null)
            {
                char[] separator = new char[] { ' ', '\t' };
                string[] paramValues = readLine.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                // Only lines whose first space- or tab-separated token is exactly "#" become
                // templates; blank lines and any other lines are skipped.
                if (paramValues.Length == 0 || "#" != paramValues[0])
                {
                    continue;
                }
                Buff buff = new Buff(paramValues);
                // Dictionary.Add throws on a repeated id, so two table rows with the same mResId,
                // or a clash with an equipment buff, stop loading.
                mBuffTemplates.Add(buff.mResId, buff);
            }
            // The equipment buffs are built in code rather than read from the table and share the
            // same id space.
            var buffTemp = new Buff(EquipBuffType.XI_SHOU);
            mBuffTemplates.Add(buffTemp.mResId, buffTemp);
            buffTemp = new Buff(EquipBuffType.FAN_JI);
            mBuffTemplates.Add(buffTemp.mResId, buffTemp);
            buffTemp = new Buff(EquipBuffType.GE_DANG);
            mBuffTemplates.Add(buffTemp.mResId, buffTemp);
            buffTemp = new Buff(EquipBuffType.NENG_LIANG_ZHUAN_HUAN);
            mBuffTemplates.Add(buffTemp.mResId, buffTemp);
            buffTemp = new Buff(EquipBuffType.LIAN_ZHAN);
            mBuffTemplates.Add(buffTemp.mResId, buffTemp);
            buffTemp = new Buff(EquipBuffType.JU_LI);
            mBuffTemplates.Add(buffTemp.mResId, buffTemp);
            buffTemp = new Buff(EquipBuffType.BAO_TOU);
            mBuffTemplates.Add(buffTemp.mResId, buffTemp);
            buffTemp = new Buff(EquipBuffType.ZHI_SHANG);
            mBuffTemplates.Add(buffTemp.mResId, buffTemp);
            buffTableSr.Close();
            buffTableSr.Dispose();
            st.Close();
            st.Dispose();
        }

        /// <summary>
        /// Returns null when no template exists for buffId; otherwise the clone has already run
        /// Enter and is in the running list.
        /// </summary>
        public Buff CreateBuff(uint buffId, Unit desUnit, Unit srcUnit, int level, uint skillID, int stack = 1, Unit lastSrcUnit = null)
        {
            Buff buff = null;
            mBuffTemplates.TryGetValue(buffId, out buff);
            if (buff == null)
            {
                return null;
            }
            Buff newBuff = mBuffTemplates[buffId].Clone();
            newBuff.mUnit = desUnit;
            newBuff.mSrcUnit = srcUnit;
            newBuff.mLevel = level;
            newBuff.mSkillID = skillID;
            newBuff.mLastSrcUnit = lastSrcUnit;
            if (srcUnit != null)
            {
                // mSkillIndex is set only when a source unit is given; with a null srcUnit it
                // keeps the template's value.
                newBuff.mSkillIndex = srcUnit.GetSkillType(skillID);
            }
            // mCurAddStack keeps the requested count while mCurrentStack is capped: stack 5 with
            // mStackLimit 3 gives mCurAddStack 5 and mCurrentStack 3.
            newBuff.mCurAddStack = stack;
            if (stack > newBuff.mStackLimit)
            {
                stack = newBuff.mStackLimit;
            }
            newBuff.mCurrentStack = stack;
            // BuildRelation runs before Enter, and both run before the buff joins mRuningBuff.
            newBuff.BuildRelation();
            newBuff.Enter();
            mRuningBuff.Add(newBuff);
            return newBuff;
        }

        /// <summary>
        /// Equipment buffs are their own source, start at level 1, and take their values from
        /// paramValues instead of a skill.
        /// </summary>
        public Buff CreateBuff(EquipBuffType equipBuffType, Unit unit, params string[] paramValues)
        {
            Buff buff = null;
            // The enum value cast to uint is the template key, matching the mResId registered in
            // Init.
            mBuffTemplates.TryGetValue((uint)equipBuffType, out buff);
            if (buff == null)
            {
                Debug.LogError("Can't find EquipBUff " + equipBuffType.ToString());
                return null;
            }
            Buff newBuff = mBuffTemplates[(uint)equipBuffType].Clone();
            newBuff.mUnit = unit;
            newBuff.mSrcUnit = unit;
            newBuff.mLevel = 1;
            newBuff.SetParams(paramValues);
            newBuff.BuildRelation();
            newBuff.Enter();
            mRuningBuff.Add(newBuff);
            return newBuff;
        }

        public string GetBuffNameFromTempLates(uint buffId)
        {
            Buff buffTemp = null;
            mBuffTemplates.TryGetValue(buffId, out buffTemp);
            if (buffTemp != null)
            {
                return buffTemp.mBuffName;
            }
            return null;
        }

        public void GetBuffPrefabNameFromTempLates(uint buffId, ref List<string> prefabNames)
        {
            Buff buffTemp = null;
            mBuffTemplates.TryGetValue(buffId, out buffTemp);
            if (buffTemp != null)
            {
                // A name of "0" means no prefab; names already in the list are not added again.
                if (buffTemp.mEffectPrefabName != "0" && !prefabNames.Contains(buffTemp.mEffectPrefabName))
                {
                    prefabNames.Add(buffTemp.mEffectPrefabName);
                }
                if (buffTemp.mLineRenderEffectPrefabName != "0" && !prefabNames.Contains(buffTemp.mLineRenderEffectPrefabName))
                {
                    prefabNames.Add(buffTemp.mLineRenderEffectPrefabName);
                }
                if (buffTemp.mMoveParticleEffectPrefabName != "0" && !prefabNames.Contains(buffTemp.mMoveParticleEffectPrefabName))
                {
                    prefabNames.Add(buffTemp.mMoveParticleEffectPrefabName);
                }
                // Recurses into each buff this template can create, so the list collects prefabs
                // for the whole chain.
                foreach (uint willCreateBuffId in buffTemp.mWillCreateBuffID)
                {
                    Singleton<BuffManager>.GetSingleton().GetBuffPrefabNameFromTempLates(willCreateBuffId, ref prefabNames);
                }
            }
        }

        public string GetBuffDescriptionFromTempLates(uint buffId, int level, WuJiangInfo wuJiangInfo = null)
        {
            Buff buffTemp = null;
            mBuffTemplates.TryGetValue(buffId, out buffTemp);
            if (buffTemp != null)
            {
                mTempObjects.Clear();
                // Describe values are gathered element by element, in order, to fill the {0},
                // {1}... slots of mBuffDesc.
                for (int i = 0; i < buffTemp.mBuffElements.Count; i++)
                {
                    for (int j = 0; j < buffTemp.mBuffElements[i].getDescribeValueCount(); j++)
                    {
                        mTempObjects.Add(buffTemp.mBuffElements[i].getDescribeValue(level, j, wuJiangInfo));
                    }
                }
                object[] tempObjList = new object[mTempObjects.Count];
                for (int i = 0; i < tempObjList.Length; i++)
                {
                    tempObjList[i] = mTempObjects[i];
                }
                string result = string.Format(buffTemp.mBuffDesc, tempObjList);
                //去掉0配置
                if (result == StrTable.getStr(100016u, "Code.txt"))
                {
                    result = "";
                }

                return result;
            }
            return null;
        }

        /// <summary>
        /// Returns the shared template itself, not a clone, so changing it changes every buff
        /// cloned from it later.
        /// </summary>
        public Buff GetBuffTemplate(uint buffId)
        {
            Buff buffTemp = null;
            mBuffTemplates.TryGetValue(buffId, out buffTemp);
            if (buffTemp == null)
            {
                Debug.LogError("Can't find buff " + buffId.ToString());
                return null;
            }
            return buffTemp;
        }

        /// <summary>
        /// Only calls Exit; the buff stays in mRuningBuff until the next Update sees its state past
        /// RUNNING and moves it.
        /// </summary>
        public void RemoveBuff(Buff buf)
        {
            if (buf != null)
            {
                buf.Exit();
            }
        }

        /// <summary>
        /// Calls Exit again and moves the buff from the running list to the exiting list.
        /// </summary>
        private void RealRemoveBuff(Buff buf)
        {
            if (buf != null)
            {
                buf.Exit();
                mExitingBuff.Add(buf);
                mRuningBuff.Remove(buf);
            }
        }

        /// <summary>
        /// Returns true as soon as any running buff's OnAllEvent returns false; buffs after it are
        /// not asked. Buffs added during the loop are not visited because count is read first.
        /// </summary>
        public bool BuffAllEvent(Event evt, Unit CurrentUnit)
        {
            int count = mRuningBuff.Count;
            for (int i = 0; i < count; i++)
            {  
                if (!mRuningBuff[i].OnAllEvent(evt, CurrentUnit))
                {
                    return true;
                }
            }
            return false;
        }

        public void Update(float deltaTime)
        {
            // Any nonzero deltaTime is replaced by the unscaled frame time; a zero delta stays
            // zero.
            if (deltaTime != 0f)
            {
                deltaTime = Time.unscaledDeltaTime;
            }
            // A positive energy pause time freezes all buff and effect ticks for this frame.
            if (BaseController.mPauseEnergyDeltaTime > 0f)
            {
                deltaTime = 0f;
            }
            int count = mRuningBuff.Count;
            for (int i = 0; i < count; i++)
            {
                // A buff that leaves RUNNING during its own Update is caught by the next check in
                // the same frame.
                if (mRuningBuff[i].mCurState <= BuffState.RUNNING)
                {
                    mRuningBuff[i].Update(deltaTime);
                }

                if (mRuningBuff[i].mCurState > BuffState.RUNNING)
                {
                    // Leaving buffs are collected here and moved after the loop, so mRuningBuff is
                    // not changed while it is indexed.
                    mTempBuff.Add(mRuningBuff[i]);
                }
            }
            count = mTempBuff.Count;
            for (int i = 0; i < count; i++)
            {
                Singleton<BuffManager>.GetSingleton().RealRemoveBuff(mTempBuff[i]);
            }
            mTempBuff.Clear();
            count = mExitingBuff.Count;
            for (int i = 0; i < count; i++)
            {
                // An exiting buff is destroyed in the frame after it reaches DESTORY, in the pass
                // below rather than during this loop.
                if (mExitingBuff[i].mCurState == BuffState.DESTORY)
                {
                    mDeadBuff.Add(mExitingBuff[i]);
                }
                else
                {
                    mExitingBuff[i].Update(deltaTime);
                }
            }
            count = mDeadBuff.Count;
            for (int i = 0; i < count; i++)
            {
                mDeadBuff[i].Destory();
                mExitingBuff.Remove(mDeadBuff[i]);
            }
            mDeadBuff.Clear();
            // The effect manager is ticked last with the same adjusted delta, including zero while
            // paused.
            Singleton<BuffEffectManager>.GetSingleton().Update(deltaTime);
        }

        /// <summary>
        /// Exits and destroys every running and exiting buff without checking state, then empties
        /// both lists; templates and the inited flag are left as they are.
        /// </summary>
        public void Clear()
        {
            mTempBuff.AddRange(mRuningBuff);
            mTempBuff.AddRange(mExitingBuff);
            foreach (var buff in mTempBuff)
            {
                buff.Exit();
                buff.Destory();
            }
            mTempBuff.Clear();
            mRuningBuff.Clear();
            mExitingBuff.Clear();
        }
    }
}
