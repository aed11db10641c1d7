/*
 * Drives a unit that has a spawn animation and a death animation. Init sends a born command to the
 * unit. OnEvent turns the end of the spawn skill into an idle command and the end of the death
 * skill into removal of the unit. Update only runs the preview death countdown. Every order
 * reaches the unit through its event receiver, and the AI keeps no targeting or skill state of its
 * own.
 */
using System;
using UnityEngine;


namespace PridaTec
{
    /// <summary>
    /// 武将类型单位使用的AI(土地动画类型。生成时有生成动画，死亡有死亡动画)
    /// </summary>
    public class AiWuJiang_4 : WuJiangAiBase
    {
        AiWuJiangFactroy mFactory;

        public AiWuJiang_4(AiWuJiangFactroy aiFactory)
        {
            mFactory = aiFactory;
        }

        public override EAiType Type()
        {
            return EAiType.EAI_4;
        }

        public override void Init(Unit unit)
        {
            // Every later member reads mWuJiang, so Init has to run before Update or OnEvent are
            // used.
            mWuJiang = unit as WuJiang;

            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_BORN_CMD);
                Singleton<EventManager>.GetSingleton().SendEvent(evt, mWuJiang.eventReceiver);

                mWuJiang.setInMianYiShouKong(2, true);
            }
        }

        public override void Update(float fDeltaTime)
        {
            // 联网,在真实战斗中.只用服务器消息驱动.本地空转
            if (GameManager.GetSingleton().IsServerRealPVP)
            {
                return;
            }
            
            // 武将预览时用到的死亡倒数逻辑
            if (mLastTime > 0f)
            {
                // The countdown falls by the frame time. When it reaches zero, the unit deals
                // damage equal to its own current HP to itself. For example, 0.05 left and a 0.1
                // step give -0.05; that is clamped to 0, so the kill fires only once.
                mLastTime -= fDeltaTime;

                if (mLastTime <= 0f)
                {
                    mLastTime = 0f;

                    mWuJiang.Hurt(mWuJiang.Attribute.mCurHp, mWuJiang, EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE);
                }
            }
        }

        public override bool OnEvent(Event evt)
        {
            if ( evt.GetName() == EEventName.EN_SkillEND_CMD )
            {
                string strSkillName = evt.GetParam("SkillName") as string;

                // Returning false here reports the skill-end event as not consumed. The Dead
                // branch and the list below report true, and skill-end events with any other name
                // fall through and also return true.
                if (strSkillName.StartsWith("Born") || strSkillName.StartsWith("Come"))
                {
                    Event evtIdle = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                    Singleton<EventManager>.GetSingleton().PostEvent(evtIdle, mWuJiang.eventReceiver);
                    return false;
                }
                else
                {
                    if (strSkillName.StartsWith("Dead"))
                    {
                        Singleton<UnitManager>.GetSingleton().DestoryUnit(mWuJiang.Id);
                        return true;
                    }
                }
            }

            if ( evt.GetName() == EEventName.EN_DEAD_CMD
                 || evt.GetName() == EEventName.EN_SkillEND_CMD
                 || evt.GetName() == EEventName.EN_SkillCollisionTarget
                 || evt.GetName() == EEventName.EN_BORN_CMD || evt.GetName() == EEventName.EN_IDLE_CMD || evt.GetName() == EEventName.EN_BEHIT)
            {
                return true;
            }

            return false;
        }

        public override AiBase Clone(Unit unit)
        {
            // The unit argument is ignored. The factory supplies a fresh instance of the same
            // type, which has not been through Init.
            AiWuJiang_4 ai =  mFactory.CreateAi(Type()) as AiWuJiang_4;
            return ai;
        }

        public override void Destory()
        {
            base.Destory();
            // The object registers itself with DisposeManager instead of clearing its references
            // here; Dispose below is where the factory and unit are dropped.
            Singleton<DisposeManager>.GetSingleton().addDispose(this);
        }

        public override void Dispose()
        {
            mFactory = null;

            mWuJiang = null;

            base.Dispose();
        }
    }
}
