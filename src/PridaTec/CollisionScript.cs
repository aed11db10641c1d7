using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// Sits on an effect or trigger object with a trigger collider and hands the physics trigger
    /// callbacks on to whoever listens (skills, buffs, stage triggers).
    /// </summary>
    public class CollisionScript : MonoBehaviour
    {
        public delegate void TriggerHandle(Collider other);

        public event TriggerHandle TriggerEnterEvent;
        public event TriggerHandle TriggerExitEvnet;

        /// <summary>
        /// The object does nothing but collide (an instant skill); Skill re-registers its collider
        /// so units it already overlaps are reported.
        /// </summary>
        public bool isPureCollsionObject = false;

        void OnTriggerEnter(Collider other)
        {
            if (enabled && null != TriggerEnterEvent)
            {
                TriggerEnterEvent(other);
            }
        }

        void OnTriggerExit(Collider other)
        {
            if (enabled && null != TriggerExitEvnet)
            {
                TriggerExitEvnet(other);
            }
        }
    }
}
