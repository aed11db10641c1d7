/*
 * Holds one Lua state taken from LuaInitHelper, registers the C# API libraries in it at
 * construction, and runs main.txt when Init is called. Lua file reads go through
 * ResourceManager.Open, wired via LuaFile.mReaderDelegate before any library or script loads.
 * UnInit releases the Lua function references held by API_HoldLuaFunctionManager. Update forwards
 * the frame to API_MainPlayer. A stack-dump helper prints the contents of any state's stack for
 * debugging.
 */
using ResourceControl;
using System;
using System.IO;
using UnityEngine;
using UniLua;

namespace PridaTec
{
    public class LuaManager : Singleton<LuaManager>
    {
        //连接C#与Lua的接口
        private ILuaState Lua;

        public LuaManager()
        {
            if (Lua == null)
            {
                // Set first, so that every later Lua file load, main.txt included, reads through
                // the resource system.
                LuaFile.mReaderDelegate = ResourceManager.Open;
                Lua = LuaInitHelper.Lua;

                // 对 Lua 环境扩展库，这样使得 Lua 中可以直接使用相应 Library以及类
                NameFuncPair[] funs = new NameFuncPair[] {
					new NameFuncPair("API_GameObject",API_GameObject.OpenLib),
					new NameFuncPair("API_ParamList",API_ParamList.OpenLib),
                    new NameFuncPair("API_HoldLuaFunctionManager",API_HoldLuaFunctionManager.OpenLib),
                    new NameFuncPair("API_Unit",API_Unit.OpenLib),
                    new NameFuncPair("API_Region",API_Region.OpenLib),
                    new NameFuncPair("API_Movie",API_Movie.OpenLib),
                    new NameFuncPair("API_InteractChat",API_InteractChat.OpenLib),
                    new NameFuncPair("API_MainPlayer",API_MainPlayer.OpenLib),
                    new NameFuncPair("API_CoroutineTool",CoroutineScriptManager.OpenLib),
                    new NameFuncPair("API_Event",API_Event.OpenLib),
                    new NameFuncPair("API_EventManager",API_EventManager.OpenLib),
                    new NameFuncPair("API_Guide",API_Guide.OpenLib),
                    new NameFuncPair("API_UIManager",UIManager.API_UIManager.OpenLib),
                    new NameFuncPair("API_GameSystem",API_GameSystem.OpenLib),
                    new NameFuncPair("API_GuideManager",GuideManager.OpenLib),
					new NameFuncPair("API_StateTrigger",API_StateTrigger.OpenLib),
					new NameFuncPair("API_Map",API_Map.OpenLib),
				};

                for (int i = 0; i < funs.Length; i++)
                {
                    // With the global flag true, each library is also stored as a global under its
                    // name. The call leaves the module table on the stack, and Pop(1) keeps the
                    // stack balanced across the loop.
                    Lua.L_RequireF(funs[i].Name, funs[i].Func, true);
                    Lua.Pop(1);
                }
            }
        }

        public void Init()
        {
            try
            {
                // On a failed load the error message sits at the top of the stack; it is logged
                // and popped so the stack stays balanced. Exceptions thrown from C# callbacks are
                // caught below and logged.
                if (Lua.L_DoFile("main.txt") != ThreadStatus.LUA_OK)
                {
                    Debug.LogError(Lua.ToString(-1));
                    Lua.Pop(1);
                    return;
                }
            }
            catch (Exception e)
            {   
                Debug.LogError(e.ToString());
            }
        }

        public void UnInit()
        {
            // Releases the Lua function references kept by API_HoldLuaFunctionManager.
            API_HoldLuaFunctionManager.UnRefAllLuaFun();
            Debug.Log("LuaManager UnInit!!!");
        }

		public void DoTestScript()
		{

            StreamReader sr = null;
            try
            {
                // Reads a script from a path under Application.dataPath and runs it as a string;
                // the reader is closed in finally whether the run succeeds, fails or throws.
                sr = File.OpenText(Application.dataPath + "/Tools/Editor/Helper/DynamicScript.txt");
                if (Lua.L_DoString(sr.ReadToEnd()) != ThreadStatus.LUA_OK)
                {
                    Debug.LogError(Lua.ToString(-1));
                    Lua.Pop(1);
                    return;
                }
                else
                {
                    Debug.Log("TestScript success");
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
            finally
            {
                if(sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                }
            }
            
        }

        public ILuaState getLuaState()
        {
            return Lua;
        }

        /// <summary>
        /// Runs API_MainPlayer's per-frame update.
        /// </summary>
        public void Update()
        {
            API_MainPlayer.Update();
        }

        /// <summary>
        /// LuaState的Lua虚拟栈调试函数
        /// 此函数用于模拟Lua中其他语言对Lua的栈操作
        /// </summary>
        /// <param name="luaState"></param>
        /// <param name="warnLevel">警告输出时的对应消息等级 1：log 2：warn 3：error</param>
        public void stackDump(ILuaState luaState = null, int warnLevel = 1)
        {
            // Uses the manager's own state when none is given.
            if(luaState == null)
            {
                luaState = Lua;
            }

            string str = "";
            var top = luaState.GetTop();// 获取栈顶
            str += "stack size : " + top + "\n";
            // Each entry is put in front of the text built so far, so the top of the stack prints
            // first and the size line last. For two entries the output reads "stack 2", then
            // "stack 1", then "stack size : 2". Numbers are cast to float before printing.
            for (int i = 1; i <= top; i++)//逐一枚举栈上每个元素
            {
                LuaType t = luaState.Type(i);//获取类型
                switch (t)
                {
                    case LuaType.LUA_TBOOLEAN
                           : str = "stack " + i + " is : a bool value is : " + luaState.ToBoolean(i) + "\n" + str; break;
                    case LuaType.LUA_TNUMBER
                           : str = "stack " + i + " is : a number value is : " + (float)luaState.ToNumber(i) + "\n" + str; break;
                    case LuaType.LUA_TSTRING
                           : str = "stack " + i + " is : a string value is : " + luaState.ToString(i) + "\n" + str; break;
                    case LuaType.LUA_TLIGHTUSERDATA// object 传入的带用
                           : str = "stack " + i + " is : a object type is : " + luaState.ToUserData(i).GetType() + "\n" + str; break;
                    case LuaType.LUA_TFUNCTION
                           : str = "stack " + i + " is : a function\n" + str; break;
                    default
                           : str = "stack " + i + " is : a " + luaState.Type(i) + "\n" + str; break;
                }
            }

            // Levels 1 to 3 map to Log, LogWarning and LogException. Any other warnLevel builds
            // the text but logs nothing.
            if (warnLevel == 1)
            {
                Debug.Log(str);
            }
            else if (warnLevel == 2)
            {
                Debug.LogWarning(str);
            }
            else if (warnLevel == 3)
            {
                Debug.LogException(new Exception(str));
            }
        }
    }
}
