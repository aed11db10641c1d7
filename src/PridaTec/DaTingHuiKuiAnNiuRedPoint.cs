namespace PridaTec
{
    /// <summary>
    /// The dot on the hall's rewards button: on while one of the reward activities in it (seven
    /// days, privilege cards, treasure bowl) has one.
    /// </summary>
    public class DaTingHuiKuiAnNiuRedPoint : BaseRedPoint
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
