namespace PridaTec
{
    /// <summary>
    /// Groups the bag and task dots under one node; it has no button of its own.
    /// </summary>
    public class JJCRebackRedPoint : BaseRedPoint
    {
        /// <summary>
        /// It has no state of its own: it shows while any of its children shows.
        /// </summary>
        public override void ChangeState(EEventName name)
        {
            State = false;
        }
    }
}
