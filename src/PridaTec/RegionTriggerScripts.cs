namespace PridaTec
{
    /// <summary>
    /// The CollisionScript of a stage's region trigger (RegionTrigger), which names its exit event
    /// TriggerExitEvent.
    /// </summary>
    public class RegionTriggerScripts : CollisionScript
    {
        public event TriggerHandle TriggerExitEvent
        {
            add { TriggerExitEvnet += value; }
            remove { TriggerExitEvnet -= value; }
        }
    }
}
