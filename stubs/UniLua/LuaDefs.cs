// Stands in for UniLua (the game's modified copy): the small types its API uses.
using System;
using System.IO;

namespace UniLua
{
    public delegate int CSharpFunctionDelegate(ILuaState lua);

    public struct NameFuncPair
    {
        public string Name;
        public CSharpFunctionDelegate Func;

        public NameFuncPair(string name, CSharpFunctionDelegate func)
        {
            Name = name;
            Func = func;
        }
    }

    // The values are Lua 5.4's, which KeraLua returns.
    public enum ThreadStatus
    {
        LUA_OK = 0,
        LUA_YIELD = 1,
        LUA_ERRRUN = 2,
        LUA_ERRSYNTAX = 3,
        LUA_ERRMEM = 4,
        LUA_ERRERR = 5,
        LUA_ERRFILE = 6,
    }

    public enum LuaType
    {
        LUA_TNONE = -1,
        LUA_TNIL = 0,
        LUA_TBOOLEAN = 1,
        LUA_TLIGHTUSERDATA = 2,
        LUA_TNUMBER = 3,
        LUA_TSTRING = 4,
        LUA_TTABLE = 5,
        LUA_TFUNCTION = 6,
        LUA_TUSERDATA = 7,
        LUA_TTHREAD = 8,
    }

    public static class LuaDef
    {
        // Lua 5.4's pseudo-index of the registry.
        public const int LUA_REGISTRYINDEX = -1001000;
    }

    public static class LuaRegistry
    {
        public const int Index = LuaDef.LUA_REGISTRYINDEX;
    }

    public static class LuaFile
    {
        // The game's hook for reading script files; L_DoFile opens the named file through it,
        // or from disk while it is unset.
        public static Func<string, Stream> mReaderDelegate;
    }
}
