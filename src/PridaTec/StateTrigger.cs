/*
 * Watches battle conditions and, once one is met, sends EN_COROUTINE_RESTOR with the trigger's Lua
 * id as funID. WuJiangBloodTrigger is polled through Update and fires when a watched main-team
 * WuJiang's HP ratio falls to its threshold. BossComeTrigger is driven by monster-creation events
 * and fires on a boss. After firing, Update returns early and Destory unregisters the event
 * receiver; Release destroys only triggers that never fired.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NetProto;

namespace PridaTec
{
    public abstract class BaseStateTrigger
    {
        protected TriggerStateType mTriggerStateType;
        protected int mLuaId = -1;
        protected bool mTriggered = false;

        public BaseStateTrigger(TriggerStateType triggerStateType, int luaID)
        {
            this.mTriggerStateType = triggerStateType;
            this.mLuaId = luaID;
        }

        public abstract void Update();

        protected abstract void Triggered();

        protected abstract void Destory();

        /// <summary>
        /// Destory runs only for triggers that have not fired, because Triggered already calls it
        /// and Destory nulls mEventReceiver, so a second call would dereference null.
        /// </summary>
        public void Release()
        {
            if (!mTriggered)
            {
                Destory();
            }
        }
    }

    /// <summary>
    /// 武将血量触发，暂时只监测主角的武将
    /// </summary>
    public class WuJiangBloodTrigger : BaseStateTrigger
    {
        protected EventReceiver mEventReceiver;
        /// <summary>
        /// Fraction of max HP at or below which a watched WuJiang fires, compared against mCurHp /
        /// mMaxHp.
        /// </summary>
        private float mBloodTriggerRadio;
        private List<WuJiang> mWuJiangs = new List<WuJiang>();
        protected WuJiang mTriggerWuJiangs = null;
        /// <summary>
        /// Compared with each WuJiang's mFormationJobOnBattle cast to int to choose which units are
        /// watched.
        /// </summary>
        private List<int> mCareWuJiangIndex = new List<int>();

        public WuJiangBloodTrigger(TriggerStateType triggerStateType, int luaID, List<int> careWuJiangIndex, float bloodTriggerRadio)
            : base(triggerStateType, luaID)
        {
            // The delegate binds to the virtual OnEvent, so a subclass override such as
            // WuJiangBlood_QieHuan's receives the events.
            mEventReceiver = new EventReceiver(this.OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_QIEHUAN_SUCCESS); 

            this.mCareWuJiangIndex = careWuJiangIndex;
            this.mBloodTriggerRadio = bloodTriggerRadio;

            MatchWuJiang();
        }

        /// <summary>
        /// Rebuilds mWuJiangs from the units UnitManager reports around, keeping main-player-team
        /// WuJiang whose formation job is listed; the break stops a unit being added twice when an
        /// index is listed twice.
        /// </summary>
        private void MatchWuJiang()
        {
            mWuJiangs.Clear();

            Dictionary<int, Unit> allUnits = Singleton<UnitManager>.GetSingleton().GetAroundUnit();
            foreach( var item in allUnits)
            {
                if (item.Value.GetType() == UnitType.UT_WuJiang)
                {
                    WuJiang wuJiang = item.Value as WuJiang;
                    if(wuJiang.mTeam == UNIT_TEAM.MAINPLAYER_TEAM)
                    {
                        // 筛查阵型上的武将的索引
                        for (int i = 0; i < this.mCareWuJiangIndex.Count; i++)
                        {
                            if (this.mCareWuJiangIndex[i] == (int)wuJiang.mFormationJobOnBattle)
                            {
                                this.mWuJiangs.Add(wuJiang);
                                break;
                            }
                        }
                    }
                }
            }
        }  

        public override void Update()
        {
            if (mTriggered)
            {
                return;
            }

            WuJiang temTriggerWuJiang = null;
            // 检测是否有未触发的武将血量超过状态的武将，选取比例小的哪一个，所以需要选择最小的触发
            for (int i = 0; i < this.mWuJiangs.Count; i++)
            {
                // Worked case: with a threshold of 0.3, units at 25/100 and 10/100 both qualify
                // and the one at 0.1 is chosen. A positive mCurHp over an mMaxHp of 0 gives
                // infinity and 0/0 gives NaN, and neither passes this test.
                if(this.mWuJiangs[i] != null
                   && (float)this.mWuJiangs[i].Attribute.mCurHp / (float)this.mWuJiangs[i].Attribute.mMaxHp <= this.mBloodTriggerRadio)
                {
                    if (temTriggerWuJiang == null)
                    {
                        temTriggerWuJiang = this.mWuJiangs[i];
                    }
                    else
                    {
                        float temHpRadio = (float)this.mWuJiangs[i].Attribute.mCurHp / (float)this.mWuJiangs[i].Attribute.mMaxHp;
                        float preHpRadio = (float)temTriggerWuJiang.Attribute.mCurHp / (float)temTriggerWuJiang.Attribute.mMaxHp;

                        if (temHpRadio < preHpRadio)
                        {
                            temTriggerWuJiang = this.mWuJiangs[i];
                        }
                    }
                }
            }

            if (temTriggerWuJiang != null)
            {
                // Set before Triggered so later Update calls return at once and Release skips
                // Destory.
                this.mTriggered = true;

                this.mTriggerWuJiangs = temTriggerWuJiang;

                Triggered();
            }
        }

        protected virtual bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();

            switch (eventName)
            {
                // 切换武将之后，修正监控的武将
                case EEventName.EN_QIEHUAN_SUCCESS:
                    {
                        // Rebuilding on every switch event means units no longer reported by
                        // GetAroundUnit stop being checked.
                        MatchWuJiang();
                    }
                    break;
                default:
                    break;

            }

            return true;
        }

        protected override void Triggered()
        {
            // Example: a formation job of 1 is sent as WuJiangIndex 0; WuJiangID is the uId from
            // the unit's property config.
            Dictionary<string, object> luarParse = new Dictionary<string, object>();

            // 将武将的index(0起始)给lua，便于界面标示, top需要特殊处理
            luarParse["WuJiangIndex"] = (int)(this.mTriggerWuJiangs.mFormationJobOnBattle) - 1;
            // 将武将的ID发送到LUA层
            luarParse["WuJiangID"] = (int)this.mTriggerWuJiangs.Attribute.mWuJiangPropertyCfg.uId;

            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
            evt.AddParam("funID", mLuaId);
            evt.AddParam("funParam", luarParse);
            Singleton<EventManager>.GetSingleton().SendEvent(evt);

            // Destory releases the receiver and clears the watched list and the chosen unit, so it
            // has to come after the values above are read.
            Destory();
        }

        protected override void Destory()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_QIEHUAN_SUCCESS); 
            mEventReceiver = null;

            mTriggerWuJiangs = null;
            mWuJiangs.Clear();
        }
    }

    public class BossComeTrigger : BaseStateTrigger
    {
        protected EventReceiver mEventReceiver;

        public BossComeTrigger(TriggerStateType triggerStateType, int luaID)
            : base(triggerStateType, luaID)
        {
            mEventReceiver = new EventReceiver(this.OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_REGIONMONSTER_CREATE); 
        }

        /// <summary>
        /// Nothing to poll: this trigger fires only from OnEvent.
        /// </summary>
        public override void Update()
        {
        }

        protected override void Triggered()
        {
            // 发送事件给lua指代的协程
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
            evt.AddParam("funID", mLuaId);
            Singleton<EventManager>.GetSingleton().SendEvent(evt);

            Destory();
        }

        protected override void Destory()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_REGIONMONSTER_CREATE); 
            mEventReceiver = null;
        }

        protected virtual bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();

            switch (eventName)
            {
                case EEventName.EN_REGIONMONSTER_CREATE:
                    {
                        // Each created monster's property config is checked; the first boss sets
                        // mTriggered and fires, which unregisters the receiver so later creations
                        // are not seen.
                        Monster monster = evt.GetParam("Monster") as Monster;
                        MonsterPropertyCfg monsterProperty = monster.Attribute.mMonsterProperty;
                        if (monsterProperty.IsBoss)
                        {
                            this.mTriggered = true;
                            Triggered();
                        }
                    }
                    break;
            }
            return false;
        }
    }

    /// <summary>
    /// 武将血量触发，暂时只监测主角的武将,需要考虑是否有切换
    /// </summary>
    public class WuJiangBlood_QieHuan : WuJiangBloodTrigger
    {
        /// <summary>
        /// Set on the first switch event and never reset, so Lua learns whether any switch happened
        /// before the threshold was reached.
        /// </summary>
        private bool mHasQieHuan = false;

        public WuJiangBlood_QieHuan(TriggerStateType triggerStateType, int luaID, List<int> careWuJiangIndex, float bloodTriggerRadio)
            : base(triggerStateType, luaID, careWuJiangIndex, bloodTriggerRadio)
        {
        }

        protected override bool OnEvent(Event evt)
        {
            // Base handling runs first, so the watched list is rebuilt before the flag is set.
            base.OnEvent(evt);

            EEventName eventName = evt.GetName();

            switch (eventName)
            {
                // 切换武将之后，修正监控的武将
                case EEventName.EN_QIEHUAN_SUCCESS:
                    {
                        mHasQieHuan = true;
                    }
                    break;
                default:
                    break;

            }

            return true;
        }

        protected override void Triggered()
        {
            Dictionary<string, object> luarParse = new Dictionary<string, object>();

            // 将武将的index(0起始)给lua，便于界面标示, top需要特殊处理
            luarParse["WuJiangIndex"] = (int)(this.mTriggerWuJiangs.mFormationJobOnBattle) - 1;
            // This variant sends the switch flag instead of WuJiangID.
            luarParse["HasQieHuan"] = mHasQieHuan;

            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
            evt.AddParam("funID", mLuaId);
            evt.AddParam("funParam", luarParse);
            Singleton<EventManager>.GetSingleton().SendEvent(evt);

            Destory();
        }
    }
}
