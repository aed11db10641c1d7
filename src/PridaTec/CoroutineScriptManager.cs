/*
 * Runs Lua functions as coroutines and schedules their resumption. CallFun and CallDynamicFun
 * create a coroutine, give it a new ID, store it with an optional holder receiver and resume it at
 * once. Lua code calls the library registered by OpenLib to Sleep or PauseFrame, which records a
 * wait and yields. Update resumes coroutines whose wait has ended and sends EN_COROUTINE_FINISH
 * for those no longer yielded. Scene loads drop all coroutines and waits, and EN_COROUTINE_RESTOR
 * resumes a waiting coroutine with an optional parameter. Init must run before any call can start
 * a coroutine.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PridaTec
{
    public class CoroutineScriptManager : Singleton<CoroutineScriptManager>
    {    
        enum State
        {
            Init,
            UnInit
        }

        /// <summary>
        /// Created in Init and used for scene-load and restore events.
        /// </summary>
        private EventReceiver mEventReceiver;
        

        #region 全局_协程接口

        //////////////
        //the lua lib
        public const string LIB_NAME = "API_CoroutineTool";

        #endregion

        //////////////
        //逻辑数据

        //当前协程的ID
        int mFunID = 1;

        //协程包含所有正在执行的协程的函数
        Dictionary<int, UniLua.ILuaState> mAllFun = new Dictionary<int, UniLua.ILuaState>();
        //持有协程的事件接收者
        Dictionary<int, EventReceiver> mAllFunHoldReceiver = new Dictionary<int, EventReceiver>();
        //将要杀死的协程
        Dictionary<int, UniLua.ILuaState> mAllNeedKillFun = new Dictionary<int, UniLua.ILuaState>();

        //暂时中转
        List<int> mHelperFunID = new List<int>();

        //因休眠被暂停的协程
        class SleepHepler
        {
            /// <summary>
            /// Seconds to wait; mTimeDelta accumulates elapsed time until it exceeds this.
            /// </summary>
            public float                mSleepTime;
            public float                mTimeDelta;
            public bool                 mCareTimeScale;         //是否关注Time.timeScale
            public SleepHepler(float sleepTime, bool careTimeScale)
            {
                mSleepTime = sleepTime; mCareTimeScale = careTimeScale;
            }
        }
        Dictionary<int, SleepHepler> mSleepFun = new Dictionary<int, SleepHepler>();

        //因暂停帧被暂停的协程
        class PauseFrameHepler
        {
            /// <summary>
            /// Number of Update calls to wait; mPauseDelta counts them.
            /// </summary>
            public int                  mPauseCount;
            public float                mPauseDelta;
            public PauseFrameHepler(int pauseCount)
            {
                mPauseCount = pauseCount;
            }
        }
        Dictionary<int, PauseFrameHepler> mPauseFrameFun = new Dictionary<int, PauseFrameHepler>();

        //当前CoroutineScriptManager的状态
        State                       mState = State.UnInit;
        #region 生命周期

        public void Init()
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_COROUTINE_RESTOR);
			mEventReceiver.RegisterEvent(EEventName.EN_UNITY_SCENE_LOAD_BEGIN);
            mState = State.Init;
        }

        public void UnInit()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_COROUTINE_RESTOR);
			mEventReceiver.UnregisterEvent(EEventName.EN_UNITY_SCENE_LOAD_BEGIN);
            mEventReceiver = null;
            mState = State.UnInit;
        }

        #endregion

        #region 函数API
        /// <summary>
        /// Pre-increments from 1, so the first ID issued is 2 and IDs never repeat in a session.
        /// </summary>
        int CreateFunID()
        {
            return ++mFunID;
        }

        /// <summary>
        /// Linear search for the ID of a Lua state; returns -1 when the state is not tracked.
        /// </summary>
        public int GetFunID(UniLua.ILuaState state)
        {
            foreach (KeyValuePair<int, UniLua.ILuaState> kv in mAllFun)
            {
                if (kv.Value == state)
                {
                    return kv.Key;
                }
            }

            return -1;
        }

        public UniLua.ILuaState GetLuaState(int funID)
        {
            UniLua.ILuaState state;
            if (mAllFun.TryGetValue(funID, out state))
            {
                return state;
            }

            return null;
        }

        /// <summary>
        /// The path's first two '/'-separated parts name the Lua file and function, e.g.
        /// "Battle/Intro" gives fileName "Battle" and funName "Intro"; RemoveEmptyEntries skips
        /// doubled slashes. A path with fewer than two parts throws, is logged, and leaves funID
        /// unchanged.
        /// </summary>
        public void CallFun(string path, ref int funID, Dictionary<string, object> funParam = null, EventReceiver holderReceiver = null)
        {
            if (mState != State.Init)
                return;

            try
            {
                char[] split = new char[] { '/' };
                string[] funlib = path.Split(split, System.StringSplitOptions.RemoveEmptyEntries);

                Dictionary<string, object> arg = new Dictionary<string, object> ();
                arg["fileName"] = funlib [0];
                arg["funName"] = funlib [1];
                Dictionary<string, object> ret = API_HoldLuaFunctionManager.Call("coroutineCreate", arg);

                funID = CreateFunID();

                UniLua.ILuaState corfun = ret["corfun"] as UniLua.ILuaState;
                mAllFun.Add(funID, corfun);
                mAllFunHoldReceiver.Add(funID, holderReceiver);

                if (funParam != null)
                {
                    corfun.PushLightUserData(funParam);
                }
                // The first run happens inside this call; a body that returns without yielding is
                // detected by the next Update and reported as finished.
                corfun.Resume(null, funParam != null ? 1 : 0);
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }

        /// <summary>
        /// Same as the dictionary overload, except that each string is pushed as a separate Lua
        /// argument in list order.
        /// </summary>
        public void CallFun(string path, ref int funID, List<string> funParam, EventReceiver holderReceiver)
        {
            if (mState != State.Init)
                return;

            try
            {
                char[] split = new char[] { '/' };
                string[] funlib = path.Split(split, System.StringSplitOptions.RemoveEmptyEntries);

                Dictionary<string, object> arg = new Dictionary<string, object> ();
                arg["fileName"] = funlib [0];
                arg["funName"] = funlib [1];
                Dictionary<string, object> ret = API_HoldLuaFunctionManager.Call("coroutineCreate", arg);

                funID = CreateFunID();

                UniLua.ILuaState corfun = ret["corfun"] as UniLua.ILuaState;
                mAllFun.Add(funID, corfun);
                mAllFunHoldReceiver.Add(funID, holderReceiver);

                for (int i = 0; i < funParam.Count; i++)
                {
                    corfun.PushString(funParam[i]);
                }

                corfun.Resume(null, funParam.Count);
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }

        /// <summary>
        /// Resolves the path to a static reference with GetFunStaticRef and creates the coroutine
        /// through DynamicCoroutineCreate, unlike the file-and-function lookup of CallFun.
        /// </summary>
        public void CallDynamicFun(string path, ref int funID, List<string> funParam, EventReceiver holderReceiver)
        {
            if (mState != State.Init)
                return;

            try
            {
                int funStaticRef = API_HoldLuaFunctionManager.GetFunStaticRef(path);
                Dictionary<string, object> ret = API_HoldLuaFunctionManager.Call("DynamicCoroutineCreate", funStaticRef);

                funID = CreateFunID();

                UniLua.ILuaState corfun = ret["corfun"] as UniLua.ILuaState;
                mAllFun.Add(funID, corfun);
                mAllFunHoldReceiver.Add(funID, holderReceiver);

                for (int i = 0; i < funParam.Count; i++)
                {
                    corfun.PushString(funParam[i]);
                }

                corfun.Resume(null, funParam.Count);
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }

        /// <summary>
        /// Unknown IDs are ignored; a Lua error thrown during the resume is logged.
        /// </summary>
        public void Resume(int funID)
        {
            try
            {
                if (mAllFun.ContainsKey(funID))
                {
                    mAllFun[funID].Resume(null, 0);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }


        #endregion

        #region Update_Run

        /// <summary>
        /// Any status other than OK or YIELD is an error; the traceback and stack dump are best
        /// effort, and their own failures are swallowed.
        /// </summary>
        void CheckLuaState(UniLua.ILuaState lua)
        {
            if (lua.Status != UniLua.ThreadStatus.LUA_OK && UniLua.ThreadStatus.LUA_YIELD != lua.Status)
            {
                Debug.LogWarning(new System.Exception("one of coroutine error, it's stackDump:"));

                try
                {
                    lua.L_Traceback(lua, "", 1);
                    Singleton<LuaManager>.GetSingleton().stackDump(lua, 3);
                }
                catch (System.Exception)
                {
                    
                }
            }
        }

        /// <summary>
        /// Three passes per call: collect and report finished coroutines, then wake sleepers whose
        /// time is up, then wake frame-paused ones. A coroutine resumed in the later passes that
        /// ends is reported only on the next Update.
        /// </summary>
        public void Update()
        {
            mHelperFunID.Clear();
            foreach (KeyValuePair<int, UniLua.ILuaState> kv in mAllFun)
            {
                CheckLuaState(kv.Value);
                // LUA_OK after a Resume means the coroutine body has returned; coroutines that
                // errored are finished as well and leave mAllFun.
                if (kv.Value.Status != UniLua.ThreadStatus.LUA_YIELD)
                {
                    mHelperFunID.Add(kv.Key);
                }
            }
            for (int i = 0; i < mHelperFunID.Count; i++)
            {
                mAllFun.Remove(mHelperFunID[i]);
            }
            for (int i = 0; i < mHelperFunID.Count; i++)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_FINISH);
                evt.AddParam("funID", mHelperFunID[i]);

                // Finish events go only to the holder receiver when one was given; otherwise they
                // are sent without a target receiver.
                EventReceiver holderReceiver = mAllFunHoldReceiver[mHelperFunID[i]];
                mAllFunHoldReceiver.Remove(mHelperFunID[i]);

                if (holderReceiver != null)
                {
                    Singleton<EventManager>.GetSingleton().SendEvent(evt, holderReceiver);
                }
                else
                {
                    Singleton<EventManager>.GetSingleton().SendEvent(evt);
                }
            }
            mHelperFunID.Clear();

            foreach (KeyValuePair<int, SleepHepler> kv in mSleepFun)
            {
                // Scaled time when mCareTimeScale is set, real time otherwise. With a 0.1 s sleep
                // and 0.05 s frames the total reaches 0.05, then 0.10 (not greater), then 0.15, so
                // it wakes on the third Update.
                kv.Value.mTimeDelta += kv.Value.mCareTimeScale ? Time.deltaTime : Time.unscaledDeltaTime;
                if (kv.Value.mTimeDelta > kv.Value.mSleepTime)
                {
                    mHelperFunID.Add(kv.Key);
                }
            }
            for (int i = 0; i < mHelperFunID.Count; i++)
            {
                mSleepFun.Remove(mHelperFunID[i]);
            }
            for (int i = 0; i < mHelperFunID.Count; i++)
            {
                try
                {
                    // If the ID is no longer in mAllFun, the lookup throws and the exception is
                    // caught and logged.
                    mAllFun[mHelperFunID[i]].Resume(null, 0);
                }
                catch (System.Exception e)
                {
                    Debug.LogError(e.ToString());
                }
            }
            mHelperFunID.Clear();

            foreach (KeyValuePair<int, PauseFrameHepler> kv in mPauseFrameFun)
            {
                // The count rises before the test, so PauseFrame(1), and even PauseFrame(0), wakes
                // on the very next Update.
                kv.Value.mPauseDelta += 1;
                if (kv.Value.mPauseDelta >= kv.Value.mPauseCount)
                {
                    mHelperFunID.Add(kv.Key);
                }
            }
            for (int i = 0; i < mHelperFunID.Count; i++)
            {
                mPauseFrameFun.Remove(mHelperFunID[i]);
            }
            for (int i = 0; i < mHelperFunID.Count; i++)
            {
                try
                {
                    mAllFun[mHelperFunID[i]].Resume(null, 0);
                }
                catch (System.Exception e)
                {
                    Debug.LogError(e.ToString());
                }
                
            }
        }

        #endregion


        #region 休眠
        /// <summary>
        /// A duplicate ID is logged and Dictionary.Add then throws, so a coroutine can hold only
        /// one sleep at a time.
        /// </summary>
        public void SleepFun(int id, float time, bool careTimeScale)
        {
            if (mSleepFun.ContainsKey(id))
            {
                Debug.LogError("why will add repeat!!!");
            }
            mSleepFun.Add(id, new SleepHepler(time, careTimeScale));
        }
        #endregion

        #region 暂停帧
        public void PauseFrameFun(int id, int pauseCount)
        {
            if (mPauseFrameFun.ContainsKey(id))
            {
                Debug.LogError("why will add repeat!!!");
            }
            mPauseFrameFun.Add(id, new PauseFrameHepler(pauseCount));
        }
        #endregion

        /// <summary>
        /// Always returns true.
        /// </summary>
        bool OnEvent(Event evt)
        {
			EEventName name = evt.GetName();
			switch (name)
			{
			case EEventName.EN_UNITY_SCENE_LOAD_BEGIN:
				{
	                // mAllNeedKillFun is cleared after each scene load, so IDs from an earlier
	                // scene load are not present here.
	                foreach (KeyValuePair<int, UniLua.ILuaState> kv in mAllFun)
	                {
	                    mAllNeedKillFun.Add(kv.Key, kv.Value);
	                }
	                foreach (KeyValuePair<int, UniLua.ILuaState> kv in mAllNeedKillFun)
	                {
	                    mAllFun.Remove(kv.Key);
	                    // Holder receivers are removed together with the coroutine.
	                    mAllFunHoldReceiver.Remove(kv.Key);
	                    mSleepFun.Remove(kv.Key);
	                    mPauseFrameFun.Remove(kv.Key);
	                }	
	                mAllNeedKillFun.Clear();
				}
				break;

			case EEventName.EN_COROUTINE_RESTOR:
				{
					int funID = System.Convert.ToInt32(evt.GetParam("funID"));
					// Resumes only a live coroutine that is not sleeping or frame-paused, so a
					// restore cannot cut a timed wait short.
					if (mAllFun.ContainsKey(funID) && !mSleepFun.ContainsKey(funID) && !mPauseFrameFun.ContainsKey(funID))
					{
						try
						{
							Dictionary<string, object> funParam = evt.GetParam("funParam") as Dictionary<string, object>;
							// A parameter dictionary is passed as one light-userdata argument;
							// otherwise the coroutine resumes with no arguments.
							if (funParam != null)
							{
								mAllFun[funID].PushLightUserData(funParam);
								mAllFun[funID].Resume(null, 1);
							}
							else
							{
								mAllFun[funID].Resume(null, 0);
							}
						}
						catch (System.Exception e)
						{
							Debug.LogError(e.ToString());
						}
					}
				}
				break;
			}

            return true;
        }

        #region luaFun

        //////////////
        //the API
        public static int OpenLib(UniLua.ILuaState lua)
        {
            UniLua.NameFuncPair[] funcs = new UniLua.NameFuncPair[]{
                new UniLua.NameFuncPair("Sleep", Sleep),
                new UniLua.NameFuncPair("PauseFrame", PauseFrame),
                new UniLua.NameFuncPair("CreateCoroutine", CreateCoroutine),
                new UniLua.NameFuncPair("GetCoroutineID", GetCoroutineID),
                new UniLua.NameFuncPair("WarningCoroutine", WarningCoroutine)
            };
            lua.L_NewLib(funcs);
            return 1;
        }

        /// <summary>
        /// Arg 1 is seconds and arg 2 chooses scaled time; the wait is recorded under the caller's
        /// own coroutine ID before yielding, so Update can find and resume it.
        /// </summary>
        static int Sleep(UniLua.ILuaState lua)
        {
            float sleepTime = (float)lua.ToNumber(1);
            bool careTimeScale = lua.ToBoolean(2);

            Singleton<CoroutineScriptManager>.GetSingleton().SleepFun(
                    Singleton<CoroutineScriptManager>.GetSingleton().GetFunID(lua),
                    sleepTime, careTimeScale
                    );      
            
            lua.Yield(0);
            return 0;
        }

        static int PauseFrame(UniLua.ILuaState lua)
        {
            // A fractional frame count is truncated toward zero by the int cast.
            int frameCount = (int)lua.ToNumber(1);

            Singleton<CoroutineScriptManager>.GetSingleton().PauseFrameFun(
                    Singleton<CoroutineScriptManager>.GetSingleton().GetFunID(lua), frameCount);

            lua.Yield(0);
            return 0;
        }

        /// <summary>
        /// Lua arg 1 is the function path and arg 2 an optional dictionary userdata; no holder is
        /// passed, so the finish event is sent without a target receiver.
        /// </summary>
        static int CreateCoroutine(UniLua.ILuaState lua)
        {
            string funPath = lua.ToString(1);

            Dictionary<string, object> funParam = lua.ToUserData(2) as Dictionary<string, object>;

            int funID = -1;
            Singleton<CoroutineScriptManager>.GetSingleton().CallFun(funPath, ref funID, funParam);

            return 0;
        }

        static int GetCoroutineID(UniLua.ILuaState lua)
        {
            int id = Singleton<CoroutineScriptManager>.GetSingleton().GetFunID(lua);
            // The ID is returned as a string; WarningCoroutine parses it back with
            // Convert.ToInt32.
            lua.PushString(id.ToString());

            return 1;
        }

        /// <summary>
        /// Dumps the traceback and stack of the coroutine with the given ID; unknown IDs do
        /// nothing.
        /// </summary>
        static int WarningCoroutine(UniLua.ILuaState lua)
        {
            int id = System.Convert.ToInt32(lua.ToString(1));
            UniLua.ILuaState luaState = Singleton<CoroutineScriptManager>.GetSingleton().GetLuaState(id);
            if (luaState != null)
            {
                luaState.L_Traceback(luaState, "", 1);
                Singleton<LuaManager>.GetSingleton().stackDump(luaState, 2);
            }

            return 0;
        }
        #endregion

    }
}
