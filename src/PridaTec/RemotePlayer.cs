/*
 * Represents another player in the scene. Real players are driven by a receiving real-PVP sync
 * component, robots by a local AiRemote_1. Update runs the base update, then the sync component
 * only under main-city conditions, then the AI. Events go to the AI first and then to the state
 * machine. Init binds a head info entry that Destory releases before the base teardown.
 */
using UnityEngine;
using NetProto;
using PublicEnum;

namespace PridaTec
{
    public class RemotePlayer : Player
    {
		public bool mRobot;

		public AiRemote_1 mAI;

        public RemotePlayer(int id, FxDynamicModel model, uint resId, bool robot)
            : base(id, model, resId, false)
        {
            // The model is marked as not blockable by other units.
            GetDynamicModel().SetCanBeBlocked(false);
            mRobot = robot;
            // This constructor creates only one driver: the sync component for real players or the
            // AI for robots.
            if (!mRobot)
            {
                realPVPsyncComponent = new RealPVPSynchronousComponent(this, RealPVPSynchronousComponent.ESynchronousType.EST_RECEIVE, UnitType.UT_RemotePlayer);
            }
            else
            {
                this.mAI = new AiRemote_1(this);
            }
        }
        public override void Init()
        {
            Singleton<SceneHeadInfoPoolManager>.GetSingleton().Bind(this); 
        }
        public void ChangeAttribute(UnitAttribute attribute)
        {
            mAttribute = attribute;
        }

        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);
            // Sync is skipped while changing region, while inactive, and outside the main-city
            // region type.
            if (!isInChangeRegion 
                && realPVPsyncComponent != null 
                && GetActive()
                && Region.getRegionType(PlayState.regionResId) == ERegionType.ERT_MainCity)
            {
                realPVPsyncComponent.Update(fDeltaTime);
            }
            if (mAI != null)
            {
                mAI.Update();
            }
        }

        public override UnitType GetType()
        {
            return UnitType.UT_RemotePlayer;            
        }

        public override bool OnEvent(Event evt)
        {
            // Once destroyed or disposed, events are reported as handled without processing.
            // Otherwise the AI sees the event, but the return value comes from the state machine.
            if (mIsDestory || mIsDisposed)
            {
                return true;
            }
            if (mAI != null)
            {
                mAI.OnEvent(evt);
            }
            return stateMachine.HandleEvent(evt);
        }
        
        public override void Destory()
        {
            if (mAI != null)
            {
                mAI.Destory();
            }
            Singleton<SceneHeadInfoPoolManager>.GetSingleton().UnBind(this);
            base.Destory();
        }
    }
}
