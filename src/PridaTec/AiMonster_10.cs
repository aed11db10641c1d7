/*
 * A monster AI with no per-frame behaviour; it only reacts to events. When a skill whose name
 * starts with "Dead" ends, it asks the UnitManager singleton to destroy the owning monster. Clone
 * builds a new instance through the stored factory. Destory queues the object with DisposeManager,
 * and Dispose clears the factory and monster references before the base class releases its own.
 */
using System;
using UnityEngine;

namespace PridaTec
{
    public class AiMonster_10 : MonsterAiBase
    {
        private AiMonsterFactroy mFactory;

        public override EAiType Type()
        {
            return EAiType.EAI_10;
        }

        /// <summary>
        /// 构造该AI对象
        /// </summary>
        public AiMonster_10(AiMonsterFactroy aiFactory)
        {
            mFactory = aiFactory;
        }

        /// <summary>
        /// 初始化AI
        /// </summary>
        public override void Init(Unit unit)
        {
            mMonster = unit as Monster;
        }

        /// <summary>
        /// AI更新
        /// </summary>
        public override void Update(float fDeltaTime)
        {
        }

        /// <summary>
        /// 事件响应
        /// </summary>
        public override bool OnEvent(Event evt)
        {
            // Only the end-of-skill event is checked. Every event reports true, whether it was
            // handled or not.
            if (evt.GetName() == EEventName.EN_SkillEND_CMD &&
                (evt.GetParam("SkillName") as string).StartsWith("Dead"))
            {
                Singleton<UnitManager>.GetSingleton().DestoryUnit(mMonster.Id);
            }

            return true;
        }

        public override AiBase Clone(Unit unit)
        {
            return mFactory.CreateAi(Type()) as AiMonster_10;
        }

        public override void Destory()
        {
            base.Destory();
            Singleton<DisposeManager>.GetSingleton().addDispose(this);
        }

        public override void Dispose()
        {
            mFactory = null;
            mMonster = null;

            base.Dispose();
        }
    }
}
