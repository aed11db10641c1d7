namespace PridaTec
{
    /// <summary>
    /// The dot on the hall's bottom menu button: on while any of the buttons folded into that menu
    /// has a dot.
    /// </summary>
    public class DaTingDiAnNiuRedPoint : BaseRedPoint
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
