/*
 * Base class for one effect inside a Buff. It holds the owning Buff, its type, level and base
 * value, and a state that runs from RUNING to EXIT. The lifecycle is Enter, then an optional
 * per-frame Update, then Exit. ReStart chains Exit, SetLevel and Enter, so a subclass that
 * overrides those three gets re-application with no extra code. The event hooks here return true,
 * and Clone returns null, so each concrete element overrides only what it needs.
 */
using System.Collections.Generic;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    /// <summary>
    /// Buff元素
    /// </summary>
    public class BuffElement
    {
        public Buff mParent;
        public Buff_Enum mBuffType;            // Buff元素的类型
        protected int mLevel;
        protected bool mIsSucess;
        public float mBaseValue;               // 基础值
        /// <summary>
        /// Compared with &gt;= EXIT, so EXIT and any later enum value both count as finished.
        /// </summary>
        public BuffElementState mCurState;     //BUFF状态
        protected List<Buff> mCreatedBuffs = new List<Buff>();

        public BuffElement(Buff parent, Buff_Enum buffType, float baseValue = 0)
        {
            mParent = parent;
            mBuffType = buffType;
            mBaseValue = baseValue;
        }

        /// <summary>
        /// 获取BUFF描述数值个数
        /// </summary>
        /// <returns></returns>
        public virtual int getDescribeValueCount()
        {
            // Subclasses that expose more values override this together with getDescribeValue,
            // which here ignores level and index.
            return 1;
        }

        /// <summary>
        /// 获取BUFF描述数值
        /// </summary>
        /// <param name="level">等级</param>
        /// <param name="index">索引</param>
        /// <param name="wuJiangInfo"></param>
        /// <returns></returns>
        public virtual object getDescribeValue(int level, int index = 0, WuJiangInfo wuJiangInfo = null)
        {
            // The cast truncates toward zero, so 12.7 is described as 12 and -0.5 as 0.
            return (int)(this.mBaseValue);
        }

        /// <summary>
        /// 设置BUFF等级
        /// </summary>
        /// <param name="level">等级</param>
        public virtual void SetLevel(int level)
        {
            mLevel = level;
        }

        /// <summary>
        /// 设置参数
        /// </summary>
        /// <param name="paramValues">参数数组</param>
        public virtual void SetParams(params string[] paramValues)
        {
        }
        /// <summary>
        /// 获取BUFF等级
        /// </summary>
        /// <returns></returns>
        public int GetLevel()
        {
            return mLevel;
        }
        //OnPostEvent中调用，在Buff层数集中检测
        public virtual void CheckCurrentStack()
        {

        }
        //唯读触发器，在Buff的OnTigger中调用，按原顺序进行触发
        public virtual void OnTrigger(Buff triggerBuff)
        {

        }

        /// <summary>
        /// 进入BUFF元素
        /// </summary>
        /// <returns></returns>
        public virtual bool Enter()
        {
            mCurState = BuffElementState.RUNING;
            return true;
        }
        /// <summary>
        /// 重新开始BUFF元素
        /// </summary>
        /// <param name="level">BUFF等级</param>
        /// <returns></returns>
        public virtual bool ReStart(int level)
        {
            // Exit first removes the old effect, SetLevel then recomputes, and Enter applies the
            // effect again. If the element has already exited, Exit's state guard skips its undo
            // step.
            Exit();
            SetLevel(level);
            return Enter();
        }

        /// <summary>
        /// 更新BUFF元素数据
        /// </summary>
        /// <param name="deltaTime"></param>
        public virtual void Update(float deltaTime)
        {
        }

        /// <summary>
        /// 退出BUFF元素
        /// </summary>
        public virtual void Exit()
        {
            // This guard makes Exit do its work only once. Subclasses repeat the same check before
            // undoing what Enter applied.
            if (mCurState >= BuffElementState.EXIT)
                return;
            mCurState = BuffElementState.EXIT;
        }

    

        /// <summary>
        /// 克隆一份
        /// </summary>
        /// <returns></returns>
        public virtual BuffElement Clone()
        {
            // Cloning a plain BuffElement yields null.
            return null;
        }


        public virtual bool OnAllEvent(Event evt, Unit CurrentUnit)
        {
            return true;
        }

        //次级触发之前调用
        public virtual bool OnPreEvent(Event evt)
        {
            return true;
        }


        //次级触发之后调用
        public virtual bool OnPostEvent(Event evt)
        {
            return true;
        }

        
        //技能命中
        public virtual bool BuffSkillCollisionTargetPostEvent(Event evt)
        {
            return true;
        }
    }
}
