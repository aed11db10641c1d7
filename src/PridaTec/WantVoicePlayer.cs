/*
 * Pairs a WuJiang with a RoleVoiceType as a plain data holder whose fields are set through the
 * constructor.
 */
namespace PridaTec
{
    public class WantVoicePlayer
    {
        public WuJiang mWujiang;
        public RoleVoiceType mVoiceType;

        public WantVoicePlayer(WuJiang wujiang, RoleVoiceType voiceType)
        {
            mWujiang = wujiang;
            mVoiceType = voiceType;
        }
    }
}
