using System.Collections.Generic;

namespace PridaTec
{
    /// <summary>
    /// A dot that follows an operating activity: each activity object works out whether it has
    /// something to claim and records it in ActivityManager.mYYActRedPointState by activity id.
    /// </summary>
    public abstract class YYActRedPoint : BaseRedPoint
    {
        /// <summary>
        /// True when a running activity of the type has its dot on.
        /// </summary>
        protected static bool ActHasRedPoint(msg_php.YYActivityType type)
        {
            ActivityManager manager = Singleton<ActivityManager>.GetSingleton();
            foreach (KeyValuePair<int, YYActBase> act in manager.AllYYActCfg)
            {
                bool state;
                if (null != act.Value && act.Value.GetYYActType() == type
                    && manager.mYYActRedPointState.TryGetValue(act.Key, out state) && state)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
