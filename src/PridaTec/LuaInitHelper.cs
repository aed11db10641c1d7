using UniLua;

namespace PridaTec
{
    /// <summary>
    /// Holds the game's one Lua state, which LuaManager extends with the API_ libraries.
    /// </summary>
    public static class LuaInitHelper
    {
        private static ILuaState mLua;

        /// <summary>
        /// Made on first use, with Lua's standard libraries open.
        /// </summary>
        public static ILuaState Lua
        {
            get
            {
                if (null == mLua)
                {
                    mLua = LuaAPI.NewState();
                }
                return mLua;
            }
        }
    }
}
