namespace PridaTec
{
    /// <summary>
    /// The daily page's team-dungeon entry. The client keeps nothing about team dungeons that waits
    /// for the player, so the dot stays off.
    /// </summary>
    public class ZhuDuiRedPoint : BaseRedPoint
    {
        public override void ChangeState(EEventName name)
        {
            State = false;
        }
    }
}
