// Stands in for UniLua (the game's modified copy): the state interfaces the game calls.
namespace UniLua
{
    public interface ILuaAPI
    {
        ThreadStatus Status { get; }

        int GetTop();
        void SetTop(int index);
        void Pop(int n);
        void PushValue(int index);
        LuaType Type(int index);
        bool IsTable(int index);
        bool IsFunction(int index);
        bool IsNoneOrNil(int index);

        bool ToBoolean(int index);
        int ToInteger(int index);
        uint ToUnsigned(int index);
        double ToNumber(int index);
        string ToString(int index);
        object ToUserData(int index);
        object ToObject(int index);
        ILuaState ToThread(int index);

        void PushNil();
        void PushBoolean(bool b);
        void PushInteger(int n);
        void PushUnsigned(uint n);
        void PushNumber(double n);
        void PushString(string s);
        // Any C# object; Lua holds it as an opaque value that ToUserData gives back.
        void PushLightUserData(object o);

        void GetField(int index, string key);
        void RawGetI(int index, int n);
        bool Next(int index);

        ThreadStatus PCall(int numArgs, int numResults, int errFunc);
        ThreadStatus Resume(ILuaState from, int numArgs);
        // Only as the last act of a C# function that Lua called inside a coroutine.
        int Yield(int numResults);
    }

    public interface ILuaAuxLib
    {
        ThreadStatus L_DoFile(string filename);
        ThreadStatus L_DoString(string s);
        void L_NewLib(NameFuncPair[] define);
        void L_RequireF(string moduleName, CSharpFunctionDelegate openFunc, bool global);
        int L_Ref(int t);
        void L_Unref(int t, int reference);
        void L_Traceback(ILuaState otherLua, string msg, int level);
        bool L_CallMeta(int obj, string e);
    }

    public interface ILuaState : ILuaAPI, ILuaAuxLib
    {
    }

    public static class LuaAPI
    {
        // A new state with Lua's standard libraries open.
        public static ILuaState NewState()
        {
            return LuaState.Create();
        }
    }
}
