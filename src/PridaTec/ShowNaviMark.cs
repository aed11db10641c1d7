/*
 * Keeps a direction marker at a WuJiang's position, pointing along the nav-mesh path toward the
 * region's last portal or, if there is none, its last area. The constructor registers five events,
 * and OnEvent uses region-area and portal enter and exit to switch the marker off and on; battle
 * pause hides it and resume brings it back. Update, driven by the owner, recomputes the path on
 * every call. It creates the effect once, then moves and turns it. Destory unregisters the same
 * five events and clears the references, so Update must not run after it.
 */
using UnityEngine;
namespace PridaTec
{
    public class ShowNaviMark
    {
        public ShowNaviMark(WuJiang wujiang)
        {
            mWuJiang = wujiang;
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_REGIONAREA_ENTER);
            mEventReceiver.RegisterEvent(EEventName.EN_REGIONAREA_EXIT);
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_Pause);
            mEventReceiver.RegisterEvent(EEventName.EN_PORTAL_ENTER);
            mEventReceiver.RegisterEvent(EEventName.EN_PORTAL_EXIT);
        }
        /// <summary>
        /// Unregisters exactly the events registered in the constructor; after this mWuJiang and
        /// navMeshPath are null.
        /// </summary>
        public void Destory()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_REGIONAREA_ENTER);
            mEventReceiver.UnregisterEvent(EEventName.EN_REGIONAREA_EXIT);
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_Pause);
            mEventReceiver.UnregisterEvent(EEventName.EN_PORTAL_ENTER);
            mEventReceiver.UnregisterEvent(EEventName.EN_PORTAL_EXIT);
            mEventReceiver = null;
            mWuJiang = null;
            navMeshPath = null;
        }
        /// <summary>
        /// Only the tracked unit changes; the next Update computes the path and places the marker
        /// from the new unit's position.
        /// </summary>
        public void ChangeWujiang(WuJiang wujiang)
        {
            mWuJiang = wujiang;
        }
        public void Update()
        {
            if (bShowNaviMark)
            {
                Vector3 target = Vector3.zero;
                // The current game state is assumed to be a PlayState; any other state makes the
                // cast yield null and the Region access throw.
                target = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).Region.GetLastRegionPortal();
                // Vector3.zero stands for "no portal", so a portal placed exactly at the origin
                // would be skipped in favour of the last area.
                if (target.Equals(Vector3.zero))
                {
                    target = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).Region.getLastArea();
                }
              
                // When neither a portal nor an area gives a target, the branch below hides the
                // marker.
                if (!target.Equals(Vector3.zero) )
                {
                    // An area mask of -1 accepts every nav-mesh area; the result is written into
                    // the one reused path object.
                    NavMesh.CalculatePath(mWuJiang.GetPosition(), target, -1, navMeshPath);
                    // A partial or invalid path changes nothing, so the marker keeps its last
                    // position and visibility.
                    if (navMeshPath.status == NavMeshPathStatus.PathComplete)
                    {
                        // corners[0] is the start point and corners[1] is the first turn; with
                        // fewer than two corners there is no direction to show, so the marker is
                        // hidden.
                        if (navMeshPath.corners.Length >= 2)
                        {
                            Vector3 dir = navMeshPath.corners[1] - mWuJiang.GetPosition();
                            // Zeroing y keeps the marker turning only about the vertical axis:
                            // unit (0,0,0) and corner (3,2,4) give dir (3,0,4).
                            dir.y = 0.0f;

                            // The effect is created lazily on the first usable path, then moved
                            // and rotated in place on later frames.
                            if (pathEffect == null)
                            {
                                pathEffect = FxEffectManager.Instance().CreateEffectToScene(
                                                    "eff_tubiao01", null, mWuJiang.GetPosition(), Quaternion.LookRotation(dir), Vector3.one, false, null, true);
                            }
                            else
                            {
                                pathEffect.GetEffectObj().transform.position = mWuJiang.GetPosition();
                                pathEffect.GetEffectObj().transform.rotation = Quaternion.LookRotation(dir);
                            }
                            pathEffect.GetEffectObj().SetActive(true);
                        }
                        else
                        {
                            if (pathEffect != null)
                            {
                                pathEffect.GetEffectObj().SetActive(false);
                            }
                        }
                    }
                }
                else
                {
                    if (pathEffect != null)
                    {
                        pathEffect.GetEffectObj().SetActive(false);
                    }
                }
            }else
            {
                // While the flag is off, the marker is hidden again on every Update.
                if (pathEffect != null)
                {
                    pathEffect.GetEffectObj().SetActive(false);
                }
            }
        }

        /// <summary>
        /// Returns true for every event, including ones it ignores.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                case EEventName.EN_REGIONAREA_ENTER:
                    bShowNaviMark = false;
                    break;
                case EEventName.EN_REGIONAREA_EXIT:
                    bShowNaviMark = true;
                    break;
                // Portal entry hides the marker at once instead of waiting for the next Update.
                case EEventName.EN_PORTAL_ENTER:
                    bShowNaviMark = false;
                    if (pathEffect != null)
                    {
                        pathEffect.GetEffectObj().SetActive(false);
                    }
                    break;
                case EEventName.EN_PORTAL_EXIT:
                    // Portal exit shows the marker immediately at its last pose; the next Update
                    // moves it to the current path.
                    bShowNaviMark = true;
                    if (pathEffect != null)
                    {
                        pathEffect.GetEffectObj().SetActive(true);
                    }
                    break;
                case EEventName.EN_Battle_Pause:
                    // On pause, the handler records whether the marker was visible and hides it;
                    // on resume, it shows the marker again only if it was visible before.
                    if (System.Convert.ToBoolean(evt.GetParam("Pause")))
                    {
                        if (pathEffect != null)
                        {
                            mNavEffectEnableBeforePause = (pathEffect.GetEffectObj().activeSelf);
                            if (mNavEffectEnableBeforePause)
                            {
                                pathEffect.GetEffectObj().SetActive(false);
                            }
                        }
                    }
                    else
                    {
                        if (pathEffect != null && mNavEffectEnableBeforePause)
                        {
                            pathEffect.GetEffectObj().SetActive(true);
                        }
                    }
                    break;
                default:
                    break;
            }
            return true;
        }
        private WuJiang mWuJiang;
        private EventReceiver mEventReceiver;
        private FxEffect pathEffect;
        /// <summary>
        /// Starts true, so the marker shows from the first Update until an enter event arrives.
        /// </summary>
        private bool bShowNaviMark = true;
        /// <summary>
        /// One path object is reused by every CalculatePath call instead of being allocated each
        /// frame.
        /// </summary>
        private NavMeshPath navMeshPath = new NavMeshPath();
        private bool mNavEffectEnableBeforePause;
    }

}
