/*
 * Holds chat settings as public integer fields on a singleton: levels, per-channel cooldowns,
 * costs and a limit that defaults to 10.
 */
namespace PridaTec
{
    public class ChatConfig : Singleton<ChatConfig>
    {
        public int level = 0;
        public int kuafuLevel = 0;
        public int worldCD = 0;
        public int guildCD = 0;
        public int whisperCD = 0;
        public int kuaFuCD = 0;
        public int teamCD = 0;
        public int regionCD = 0;
        public int worldChatCost = 0;
        public int kuaFuChatCost = 0;
       
        public int BiaoqingMax = 10;
    }
}
