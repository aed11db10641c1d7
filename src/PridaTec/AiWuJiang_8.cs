/*
 * A minimal WuJiang AI that makes no decisions: Update does nothing beyond the Enable check.
 * OnEvent only removes the unit through UnitManager when its Dead skill ends, consuming that
 * event. Clone asks the factory for a fresh instance, and Destory queues this one with
 * DisposeManager.
 */
using UnityEngine;



namespace PridaTec
{
    public class AiWuJiang_8 : WuJiangAiBase
    {
        private AiWuJiangFactroy mFactory = null;

        public AiWuJiang_8(AiWuJiangFactroy aiFactory)
        {
            mFactory = aiFactory;
        }

        public override EAiType Type()
        {
            return EAiType.EAI_8;
        }

        public override void Init(Unit unit)
        {
            mWuJiang = unit as WuJiang;
        }

        public override void Update(float fDeltaTime)
        {
            if (!Enable)
                return;


        }

        public override bool OnEvent(Event evt)
        {
            if (evt.GetName() == EEventName.EN_SkillEND_CMD)
            {
                string name = evt.GetParam("SkillName") as string;

                if (name.StartsWith("Dead"))
                {
                    Singleton<UnitManager>.GetSingleton().DestoryUnit(mWuJiang.Id);
                    return false;
                }
            }
            return true;
        }

        public override AiBase Clone(Unit unit)
        {
            return mFactory.CreateAi(Type()) as AiWuJiang_8;
        }

        public override void Destory()
        {
            base.Destory();
            Singleton<DisposeManager>.GetSingleton().addDispose(this);
        }

        /// <summary>
        /// Unlike AiWuJiang_6 and AiWuJiang_7, this leaves the WuJiang's skill slots alone, since
        /// this AI never collects or reads them.
        /// </summary>
        public override void Dispose()
        {
            mFactory = null;

            mWuJiang = null;

            base.Dispose();
        }


    }
}
