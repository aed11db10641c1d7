/*
 * Exposes Play, PlayTwo and Stop to Lua as thin wrappers over the MovieScriptManager singleton.
 * Both play functions stop any running movie first. They then store, in mUserData, the function ID
 * that CoroutineScriptManager returns for the calling Lua state, and only then start playback.
 */
using UniLua;

namespace PridaTec
{
    public class API_Movie
    {
        public const string LIB_NAME = "API_Movie";
        public static int OpenLib(ILuaState lua)
        {
            NameFuncPair[] NameFuncs = {
                new NameFuncPair("Play", Play),
                new NameFuncPair("PlayTwo", PlayTwo),
                new NameFuncPair("Stop",Stop),
            };
            
            lua.L_NewLib(NameFuncs);
            return 1;
        }
        
        //播放单个视频
        static private int Play(ILuaState lua)
        {
            // Argument 1 is the movie name and argument 2 the resume flag; a missing flag reads as
            // false.
            string resolutionname = lua.ToString(1);
            bool resume = lua.ToBoolean(2);

            // Stopping comes first, so the old movie is halted before its stored callback ID is
            // overwritten on the next line.
            Singleton<MovieScriptManager>.GetSingleton().Stop();
            //用于记录视频播放完毕需要调用的lua方法
            Singleton<MovieScriptManager>.GetSingleton().mUserData = Singleton<CoroutineScriptManager>.GetSingleton().GetFunID(lua);
            Singleton<MovieScriptManager>.GetSingleton().Play(resolutionname, resume);

            return 0;
        }


        //播放两个视频
        static private int PlayTwo(ILuaState lua)
        {
            // Two movie names are read from arguments 1 and 2; no resume flag is taken here.
            string resolutionname = lua.ToString(1);
            string resolutionname2 = lua.ToString(2);
            
            Singleton<MovieScriptManager>.GetSingleton().Stop();
            //用于记录视频播放完毕需要调用的lua方法
            Singleton<MovieScriptManager>.GetSingleton().mUserData = Singleton<CoroutineScriptManager>.GetSingleton().GetFunID(lua);
            Singleton<MovieScriptManager>.GetSingleton().PlayTwo(resolutionname, resolutionname2);

            return 0;
        }


        /// <summary>
        /// Takes no Lua arguments and returns none; mUserData is left as it was.
        /// </summary>
        static private int Stop(ILuaState lua)
        {
            Singleton<MovieScriptManager>.GetSingleton().Stop();
            return 0;
        }

          

    }
}
