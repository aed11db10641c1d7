namespace PridaTec
{
    /// <summary>
    /// The dot on the hall's activity list button: on while one of the listed activities has one.
    /// </summary>
    public class YYActListRedPoint : BaseRedPoint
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
