/*
 * Keeps the main commander's target and its pick marker in step. Update moves the battlefield pick
 * effect whenever the commander's Target changes to a new non-null unit. When the static
 * mIsRaySelect is on, it also turns a finished touch or mouse click into a ray through the camera
 * and takes the nearest enemy unit it hits. A building-click guide event sets the target directly
 * through OnEvent. Destroy unregisters that event and clears both pick effects.
 */
using UnityEngine;

namespace PridaTec
{
    public class SelectTargetComponet : IComponent
    {
        private BaseController mController;
        /// <summary>
        /// Static, so this one flag gates ray picking for every instance.
        /// </summary>
        public static bool mIsRaySelect = false;
        /// <summary>
        /// The unit the pick effect was last attached to, compared on each Update to detect a
        /// change of Target.
        /// </summary>
        private Unit mTarget;
        private EventReceiver mEventReceiver;

        public SelectTargetComponet(BaseController controller)
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_GUIDE_BUILDING_ONCLICK);
            mController = controller;
        }

        public void Destroy()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_GUIDE_BUILDING_ONCLICK);
            mEventReceiver = null;
            FxEffectManager.Instance().AttachPickedEffectToPos(Vector3.zero);
            FxEffectManager.Instance().BattlefieldAttachPickedEffect(null);
        }

        public void Update()
        {
            // Setting Target to null leaves the marker on the old unit, since only a new non-null
            // target moves it.
            if (mTarget != mController.myWuJiang[mController.MainCommandIndex].Target && mController.myWuJiang[mController.MainCommandIndex].Target != null)
            {
                FxEffectManager.Instance().AttachPickedEffectToPos(Vector3.zero);
                FxEffectManager.Instance().BattlefieldAttachPickedEffect(mController.myWuJiang[mController.MainCommandIndex].Target.GetDynamicModel().mGameObject);
                mTarget = mController.myWuJiang[mController.MainCommandIndex].Target;
            }

            // The target tracking above still runs when picking is off or the commander is
            // IsChaoFeng.
            if (mIsRaySelect == false || mController.myWuJiang[mController.MainCommandIndex].IsChaoFeng == true)
            {
                return;
            }

            Vector3 pickyScreenPos = new Vector3();
            // The first finger wins over the second, then the left mouse button; a frame with no
            // release returns here without picking.
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                pickyScreenPos = Input.GetTouch(0).position;
            }
            else if (Input.touchCount > 1 && Input.GetTouch(1).phase == TouchPhase.Ended)
            {
                pickyScreenPos = Input.GetTouch(1).position;
            }
            else if (Input.GetMouseButtonUp(0) && Input.mousePresent)
            {
                pickyScreenPos = Input.mousePosition;
            }
            else
            {
                return;
            }
            // The screen position is adjusted in place by ref before the ray is built from it.
            Singleton<SystemOptimizationManager>.GetSingleton().ModifyScreenPosition(ref pickyScreenPos);
            Ray ray = CameraManager.GetSingleton().Camera.ScreenPointToRay(pickyScreenPos);

            int layer = (1 << LayerMask.NameToLayer("EffectRole")) | (1 << LayerMask.NameToLayer("Role")) | 
                        (1 << LayerMask.NameToLayer("EgdeRole")) | (1 << LayerMask.NameToLayer("Pick"));

            // The ray length spans the camera's depth from the near clip plane to the far clip
            // plane.
            float range = CameraManager.GetSingleton().Camera.farClipPlane - CameraManager.GetSingleton().Camera.nearClipPlane;
            RaycastHit[] hits = Physics.RaycastAll(ray, range, layer);
            // RaycastAll returns hits in no set order; sorting by distance makes the loop take the
            // closest valid unit.
            System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));
            foreach (RaycastHit hit in hits)
            {
                // 实体选择
                GameObjectHolder holder = hit.collider.gameObject.GetComponent<GameObjectHolder>();
                // A collider may sit on a child object, so the holder is also looked for on the
                // direct parent.
                if (holder == null && hit.collider.gameObject.transform.parent != null)
                {
                    holder = hit.collider.gameObject.transform.parent.GetComponent<GameObjectHolder>();
                }

                // 可选中类型
                if (holder != null && holder.model != null && holder.model.mUnit != null &&
                    (holder.model.mUnit.GetType() == UnitType.UT_WuJiang || holder.model.mUnit.GetType() == UnitType.UT_Monster))
                {
                    Unit unit = holder.model.mUnit;

                    // 死亡 | 不可选择【玩家已经不可选中】
                    if (unit.mTeam != mController.myWuJiang[mController.MainCommandIndex].mTeam 
                        && unit.IsInDead == false && unit.mCanBeTarget == true)
                    {
                        mController.myWuJiang[mController.MainCommandIndex].Target = unit;
                        break;
                    }
                }
            }
        }

        private bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            if (name == EEventName.EN_GUIDE_BUILDING_ONCLICK)
            {
                GameObject go = evt.GetParam("Building") as GameObject;
                GameObjectHolder holder = go.GetComponent<GameObjectHolder>();
                if (holder == null && go.transform.parent != null)
                {
                    holder = go.transform.parent.GetComponent<GameObjectHolder>();
                }

                // Unlike ray picking, the clicked object's unit is taken with no team, death or
                // unit-type check.
                if (holder != null && holder.model != null && holder.model.mUnit != null)
                {
                    // 选中目标
                    mController.myWuJiang[mController.MainCommandIndex].Target = holder.model.mUnit;
                }
            }

            return true;
        }
    }
}
