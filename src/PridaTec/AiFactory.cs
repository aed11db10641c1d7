/*
 * Factories map an AI type enum to a concrete AI instance and pass themselves to each new AI's
 * constructor. The base factory supports no type and returns null. The monster factory covers
 * EAI_1 through EAI_16, and the WuJiang factory covers EAI_1 and EAI_3 through EAI_11. An
 * unsupported type is logged and yields null, so callers must check the result before using it.
 */
using UniLua;

namespace PridaTec
{
    public class AiFactory
    {
        /// <summary>
        /// Default for a factory that creates nothing; subclasses override it.
        /// </summary>
        public virtual AiBase CreateAi(EAiType type)
        {
            return null;
        }

    }

    public class AiMonsterFactroy : AiFactory
    {
        /// <summary>
        /// Each supported type gets a fresh instance on every call, so the factory never hands the
        /// same AI object to two units.
        /// </summary>
        public override AiBase CreateAi(EAiType type)
        {
            switch(type)
            {
                case EAiType.EAI_1:
                    return new AiMonster_1(this);
                case EAiType.EAI_2:
                    return new AiMonster_2(this);
                case EAiType.EAI_3:
                    return new AiMonster_3(this);
                case EAiType.EAI_4:
                    return new AiMonster_4(this);
                case EAiType.EAI_5:
                    return new AiMonster_5(this);
                case EAiType.EAI_6:
                    return new AiMonster_6(this);
                case EAiType.EAI_7:
                    return new AiMonster_7(this);
                case EAiType.EAI_8:
                    return new AiMonster_8(this);
                case EAiType.EAI_9:
                    return new AiMonster_9(this);
                case EAiType.EAI_10:
                    return new AiMonster_10(this);
                case EAiType.EAI_11:
                    return new AiMonster_11(this);
                case EAiType.EAI_12:
                    return new AiMonster_12(this);
                case EAiType.EAI_13:
                    return new AiMonster_13(this);
                case EAiType.EAI_14:
                    return new AiMonster_14(this);
                case EAiType.EAI_15:
                    return new AiMonster_15(this);
                case EAiType.EAI_16:
                    return new AiMonster_16(this);
                default:
                    {
                        // Unknown types are only logged, not thrown, so a null AI reaches the
                        // caller.
                        Debug.Log("Not support the type of AI!!!");
                        return null;
                    }
            }
        }
    }

    public class AiWuJiangFactroy : AiFactory
    {
        public override AiBase CreateAi(EAiType type)
        {
            // EAI_2 has no WuJiang implementation here and falls through to the default branch.
            switch (type)
            {
                case EAiType.EAI_1:
                    return new AiWuJiang_1(this);
                case EAiType.EAI_3:
                    return new AiWuJiang_3(this);
                case EAiType.EAI_4:
                    return new AiWuJiang_4(this);
                case EAiType.EAI_5:
                    return new AiWuJiang_5(this);
                case EAiType.EAI_6:
                    return new AiWuJiang_6(this);
                case EAiType.EAI_7:
                    return new AiWuJiang_7(this);
                case EAiType.EAI_8:
                    return new AiWuJiang_8(this);
                case EAiType.EAI_9:
                    return new AiWuJiang_9(this);
                case EAiType.EAI_10:
                    return new AiWuJiang_10(this);
                case EAiType.EAI_11:
                    return new AiWuJiang_11(this);
                default:
                    {
                        // Same fallback as the monster factory: log and return null.
                        Debug.Log("Not support the type of AI!!!");
                        return null;
                    }
            }
        }
    }

}
