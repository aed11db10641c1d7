// Stands in for UniLua (the game's modified copy): the state behind ILuaState, handed on to
// KeraLua, which runs real Lua 5.4.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using K = KeraLua;

namespace UniLua
{
    /// <summary>
    /// One wrapper per native lua_State: the main state, and each coroutine that C# meets, so the
    /// game can compare the ILuaState a C# function receives with one it stored.
    /// </summary>
    sealed class LuaState : ILuaState
    {
        const int NoRef = -2;
        const int MultRet = -1;
        const string ObjectMeta = "UniLua.Object";

        // lua_error and lua_yield would long-jump over the managed frames of a C# function, so a
        // C# function hands one of these marks to a small Lua wrapper, which yields or raises.
        static readonly IntPtr sYieldMark = (IntPtr)1;
        static readonly IntPtr sErrorMark = (IntPtr)2;
        const string WrapperSource =
            "local Y, E = ...\n" +
            "local yield, error, select = coroutine.yield, error, select\n" +
            "local function check(...)\n" +
            "  local s = ...\n" +
            "  if s == Y then return yield(select(2, ...)) end\n" +
            "  if s == E then error((select(2, ...)), 2) end\n" +
            "  return ...\n" +
            "end\n" +
            "return function(f) return function(...) return check(f(...)) end end\n";

        // Held statically so the native side never calls a collected delegate.
        static readonly K.LuaFunction sDispatch = Dispatch;
        static readonly K.LuaFunction sCollect = Collect;
        static readonly Dictionary<IntPtr, Host> sHosts = new Dictionary<IntPtr, Host>();

        /// <summary>
        /// What the main state and its coroutines share: the C# functions Lua can call, and the C#
        /// objects Lua holds. Lua holds an object as a userdata carrying its id; one object has
        /// one userdata while Lua keeps it, and the object is let go when that is collected.
        /// </summary>
        sealed class Host
        {
            public K.Lua mMain;
            public int mWrapperRef;
            public int mCacheRef;
            public List<CSharpFunctionDelegate> mFuncs = new List<CSharpFunctionDelegate>();
            public Dictionary<CSharpFunctionDelegate, int> mFuncIds = new Dictionary<CSharpFunctionDelegate, int>();
            public Dictionary<object, int> mObjectIds = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
            public Dictionary<int, Held> mObjects = new Dictionary<int, Held>();
            public int mLastObjectId;
            public Dictionary<IntPtr, WeakReference<LuaState>> mStates = new Dictionary<IntPtr, WeakReference<LuaState>>();
            // Registry refs of coroutines whose wrapper was finalized, released on the Lua side later.
            public ConcurrentQueue<int> mDeadPins = new ConcurrentQueue<int>();
        }

        sealed class Held
        {
            public object mObject;
            public int mUserdata;
        }

        readonly K.Lua L;
        readonly Host mHost;
        // Keeps a coroutine alive while C# holds its wrapper.
        int mPin = NoRef;
        // The number of results a C# function asked to yield, or -1.
        int mYield = -1;

        LuaState(K.Lua l, Host host)
        {
            L = l;
            mHost = host;
        }

        ~LuaState()
        {
            if (mPin != NoRef)
            {
                mHost.mDeadPins.Enqueue(mPin);
            }
        }

        internal static LuaState Create()
        {
            K.Lua l = new K.Lua(true);
            l.Encoding = Encoding.UTF8;
            Host host = new Host();
            host.mMain = l;
            sHosts[l.Handle] = host;

            l.NewMetaTable(ObjectMeta);
            l.PushCFunction(sCollect);
            l.SetField(-2, "__gc");
            l.Pop(1);

            l.NewTable();
            l.NewTable();
            l.PushString("v");
            l.SetField(-2, "__mode");
            l.SetMetaTable(-2);
            host.mCacheRef = l.Ref(K.LuaRegistry.Index);

            l.LoadString(WrapperSource, "=UniLua");
            l.PushLightUserData(sYieldMark);
            l.PushLightUserData(sErrorMark);
            l.Call(2, 1);
            host.mWrapperRef = l.Ref(K.LuaRegistry.Index);

            return For(l, null, 0);
        }

        /// <summary>
        /// The wrapper of a native state; a coroutine's new wrapper is pinned through the value
        /// at index of via, or through the running coroutine itself when via is null.
        /// </summary>
        static LuaState For(K.Lua l, K.Lua via, int index)
        {
            Host host = sHosts[l.MainThread.Handle];
            int dead;
            while (host.mDeadPins.TryDequeue(out dead))
            {
                l.Unref(K.LuaRegistry.Index, dead);
            }

            WeakReference<LuaState> weak;
            LuaState state;
            if (host.mStates.TryGetValue(l.Handle, out weak) && weak.TryGetTarget(out state))
            {
                return state;
            }
            state = new LuaState(l, host);
            if (l.Handle == host.mMain.Handle)
            {
                GC.SuppressFinalize(state);
            }
            else
            {
                if (via == null)
                {
                    l.PushThread();
                    via = l;
                }
                else
                {
                    via.PushCopy(index);
                }
                state.mPin = via.Ref(K.LuaRegistry.Index);
            }
            host.mStates[l.Handle] = new WeakReference<LuaState>(state);
            return state;
        }

        /// <summary>
        /// The one native entry of every C# function: upvalue 1 is its index in mFuncs.
        /// </summary>
        static int Dispatch(IntPtr ptr)
        {
            K.Lua l = K.Lua.FromIntPtr(ptr);
            LuaState state = null;
            try
            {
                state = For(l, null, 0);
                state.mYield = -1;
                int n = state.mHost.mFuncs[(int)l.ToInteger(K.Lua.UpValueIndex(1))](state);
                if (state.mYield < 0)
                {
                    return n;
                }
                n = state.mYield;
                state.mYield = -1;
                l.CheckStack(1);
                l.PushLightUserData(sYieldMark);
                l.Insert(-n - 1);
                return n + 1;
            }
            catch (Exception e)
            {
                if (state != null)
                {
                    state.mYield = -1;
                }
                l.CheckStack(2);
                l.PushLightUserData(sErrorMark);
                l.PushString(e.ToString());
                return 2;
            }
        }

        /// <summary>
        /// __gc of an object's userdata.
        /// </summary>
        static int Collect(IntPtr ptr)
        {
            try
            {
                K.Lua l = K.Lua.FromIntPtr(ptr);
                Host host = sHosts[l.MainThread.Handle];
                int id = Marshal.ReadInt32(l.ToUserData(1));
                Held held = host.mObjects[id];
                if (--held.mUserdata == 0)
                {
                    host.mObjects.Remove(id);
                    host.mObjectIds.Remove(held.mObject);
                }
            }
            catch (Exception)
            {
            }
            return 0;
        }

        void PushFunction(CSharpFunctionDelegate func)
        {
            int id;
            if (!mHost.mFuncIds.TryGetValue(func, out id))
            {
                id = mHost.mFuncs.Count;
                mHost.mFuncs.Add(func);
                mHost.mFuncIds[func] = id;
            }
            L.RawGetInteger(LuaDef.LUA_REGISTRYINDEX, mHost.mWrapperRef);
            L.PushInteger(id);
            L.PushCClosure(sDispatch, 1);
            L.Call(1, 1);
        }

        void PushObject(object o)
        {
            if (o == null)
            {
                L.PushNil();
                return;
            }
            int id;
            if (!mHost.mObjectIds.TryGetValue(o, out id))
            {
                id = ++mHost.mLastObjectId;
                mHost.mObjectIds[o] = id;
                mHost.mObjects[id] = new Held { mObject = o };
            }
            Held held = mHost.mObjects[id];
            // Counted before Lua allocates, since a collection may finalize an older userdata of
            // the same object meanwhile.
            held.mUserdata++;

            L.RawGetInteger(LuaDef.LUA_REGISTRYINDEX, mHost.mCacheRef);
            if (L.RawGetInteger(-1, id) == K.LuaType.UserData)
            {
                held.mUserdata--;
                L.Remove(-2);
                return;
            }
            L.Pop(1);
            Marshal.WriteInt32(L.NewIndexedUserData(sizeof(int), 0), id);
            L.GetMetaTable(ObjectMeta);
            L.SetMetaTable(-2);
            L.PushCopy(-1);
            L.RawSetInteger(-3, id);
            L.Remove(-2);
        }

        ThreadStatus DoChunk(byte[] chunk, string name)
        {
            K.LuaStatus status = L.LoadBuffer(chunk, name);
            if (status != K.LuaStatus.OK)
            {
                return (ThreadStatus)status;
            }
            return PCall(0, MultRet, 0);
        }

        public ThreadStatus Status
        {
            get { return (ThreadStatus)L.Status; }
        }

        public int GetTop()
        {
            return L.GetTop();
        }

        public void SetTop(int index)
        {
            L.SetTop(index);
        }

        public void Pop(int n)
        {
            L.Pop(n);
        }

        public void PushValue(int index)
        {
            L.PushCopy(index);
        }

        // An object pushed from C# reads as light userdata, as it did in UniLua.
        public LuaType Type(int index)
        {
            K.LuaType type = L.Type(index);
            if (type == K.LuaType.UserData && L.TestUserData(index, ObjectMeta) != IntPtr.Zero)
            {
                return LuaType.LUA_TLIGHTUSERDATA;
            }
            return (LuaType)type;
        }

        public bool IsTable(int index)
        {
            return L.IsTable(index);
        }

        public bool IsFunction(int index)
        {
            return L.IsFunction(index);
        }

        public bool IsNoneOrNil(int index)
        {
            return L.IsNoneOrNil(index);
        }

        public bool ToBoolean(int index)
        {
            return L.ToBoolean(index);
        }

        // Truncates a fraction, as UniLua did; Lua 5.4's own conversion gives 0 for one.
        public int ToInteger(int index)
        {
            return (int)L.ToNumber(index);
        }

        public uint ToUnsigned(int index)
        {
            return (uint)(long)L.ToNumber(index);
        }

        public double ToNumber(int index)
        {
            return L.ToNumber(index);
        }

        public string ToString(int index)
        {
            // A number is converted on a copy: converting it in place would spoil a key that the
            // game reads while walking a table with Next.
            if (L.Type(index) != K.LuaType.Number)
            {
                return L.ToString(index, false);
            }
            L.PushCopy(index);
            string s = L.ToString(-1, false);
            L.Pop(1);
            return s;
        }

        public object ToUserData(int index)
        {
            IntPtr p = L.TestUserData(index, ObjectMeta);
            return p == IntPtr.Zero ? null : mHost.mObjects[Marshal.ReadInt32(p)].mObject;
        }

        public object ToObject(int index)
        {
            switch (Type(index))
            {
                case LuaType.LUA_TBOOLEAN: return ToBoolean(index);
                case LuaType.LUA_TNUMBER: return ToNumber(index);
                case LuaType.LUA_TSTRING: return ToString(index);
                case LuaType.LUA_TLIGHTUSERDATA: return ToUserData(index);
                case LuaType.LUA_TTHREAD: return ToThread(index);
                default: return null;
            }
        }

        public ILuaState ToThread(int index)
        {
            K.Lua thread = L.ToThread(index);
            return thread == null ? null : For(thread, L, index);
        }

        public void PushNil()
        {
            L.PushNil();
        }

        public void PushBoolean(bool b)
        {
            L.PushBoolean(b);
        }

        public void PushInteger(int n)
        {
            L.PushInteger(n);
        }

        public void PushUnsigned(uint n)
        {
            L.PushInteger(n);
        }

        // A whole number goes in as a Lua integer, so it prints "3" as in UniLua, not "3.0".
        public void PushNumber(double n)
        {
            if (n == Math.Floor(n) && Math.Abs(n) < 9007199254740992.0)
            {
                L.PushInteger((long)n);
            }
            else
            {
                L.PushNumber(n);
            }
        }

        public void PushString(string s)
        {
            L.PushString(s);
        }

        public void PushLightUserData(object o)
        {
            PushObject(o);
        }

        public void GetField(int index, string key)
        {
            // Indexing anything but a table raises a Lua error, which must not long-jump from here.
            if (L.Type(index) != K.LuaType.Table)
            {
                throw new InvalidOperationException("attempt to index a " + L.TypeName(index) + " value (field '" + key + "')");
            }
            L.GetField(index, key);
        }

        public void RawGetI(int index, int n)
        {
            L.RawGetInteger(index, n);
        }

        public bool Next(int index)
        {
            return L.Next(index);
        }

        public ThreadStatus PCall(int numArgs, int numResults, int errFunc)
        {
            return (ThreadStatus)L.PCall(numArgs, numResults, errFunc);
        }

        public ThreadStatus Resume(ILuaState from, int numArgs)
        {
            return (ThreadStatus)L.Resume(from == null ? null : ((LuaState)from).L, numArgs);
        }

        public int Yield(int numResults)
        {
            mYield = numResults;
            return numResults;
        }

        public ThreadStatus L_DoFile(string filename)
        {
            byte[] chunk;
            try
            {
                Func<string, Stream> reader = LuaFile.mReaderDelegate;
                using (Stream stream = reader != null ? reader(filename) : File.OpenRead(filename))
                using (MemoryStream memory = new MemoryStream())
                {
                    stream.CopyTo(memory);
                    chunk = memory.ToArray();
                }
            }
            catch (Exception e)
            {
                L.PushString("cannot open " + filename + ": " + e.Message);
                return ThreadStatus.LUA_ERRFILE;
            }
            // A UTF-8 byte order mark is skipped, as Lua's own file loader does.
            if (chunk.Length >= 3 && chunk[0] == 0xEF && chunk[1] == 0xBB && chunk[2] == 0xBF)
            {
                chunk = chunk[3..];
            }
            return DoChunk(chunk, "@" + filename);
        }

        public ThreadStatus L_DoString(string s)
        {
            return DoChunk(L.Encoding.GetBytes(s), s);
        }

        public void L_NewLib(NameFuncPair[] define)
        {
            L.CreateTable(0, define.Length);
            for (int i = 0; i < define.Length; i++)
            {
                PushFunction(define[i].Func);
                L.SetField(-2, define[i].Name);
            }
        }

        /// <summary>
        /// Runs openFunc(moduleName) unless package.loaded has the module, stores the result there
        /// (and as a global if asked) and leaves it on the stack. A Lua error in openFunc throws.
        /// </summary>
        public void L_RequireF(string moduleName, CSharpFunctionDelegate openFunc, bool global)
        {
            L.GetSubTable(LuaDef.LUA_REGISTRYINDEX, "_LOADED");
            L.GetField(-1, moduleName);
            if (!L.ToBoolean(-1))
            {
                L.Pop(1);
                PushFunction(openFunc);
                L.PushString(moduleName);
                if (L.PCall(1, 1, 0) != K.LuaStatus.OK)
                {
                    string msg = L.ToString(-1, false);
                    L.Pop(2);
                    throw new InvalidOperationException(msg);
                }
                L.PushCopy(-1);
                L.SetField(-3, moduleName);
            }
            L.Remove(-2);
            if (global)
            {
                L.PushCopy(-1);
                L.SetGlobal(moduleName);
            }
        }

        public int L_Ref(int t)
        {
            return L.Ref((K.LuaRegistry)t);
        }

        public void L_Unref(int t, int reference)
        {
            L.Unref((K.LuaRegistry)t, reference);
        }

        public void L_Traceback(ILuaState otherLua, string msg, int level)
        {
            L.Traceback(((LuaState)otherLua).L, msg, level);
        }

        /// <summary>
        /// Calls the metamethod e of the value at obj with it, leaving the result; false if there
        /// is none. A Lua error in the metamethod throws.
        /// </summary>
        public bool L_CallMeta(int obj, string e)
        {
            obj = L.AbsIndex(obj);
            if (L.GetMetaField(obj, e) == K.LuaType.Nil)
            {
                return false;
            }
            L.PushCopy(obj);
            if (L.PCall(1, 1, 0) != K.LuaStatus.OK)
            {
                string msg = L.ToString(-1, false);
                L.Pop(1);
                throw new InvalidOperationException(msg);
            }
            return true;
        }
    }
}
