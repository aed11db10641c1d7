namespace PridaTec
{
    /// <summary>
    /// The player a whisper goes to.
    /// </summary>
    public class FriendChatPorp
    {
        public uint guid = 0;
    }
}
