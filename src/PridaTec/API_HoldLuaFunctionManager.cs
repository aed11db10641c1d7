/*
 * Lets Lua scripts hand functions to C# and lets C# call them back, keeping each function alive
 * through a Lua registry reference. Lua calls ExportFunction to store a function under a name in
 * the static table; C# code then runs it through either Call overload, which reads a Dictionary
 * back from the returned table's "__this" field. GetFunDynamicRef instead runs a script file and
 * caches a reference to one function found in its returned table, keyed by the full path. OpenLib
 * must run first, since Call and both cleanup methods use the Lua state it stores.
 */
using UnityEngine;
using UniLua;
using System;
using System.Collections.Generic;

namespace PridaTec
{
    public class API_HoldLuaFunctionManager
    {
        public const string LIB_NAME = "API_HoldLuaFunctionManager";
        static ILuaState luaState;

        /// <summary>
        /// Maps an exported name to its registry reference; a second export under the same name
        /// replaces the stored reference.
        /// </summary>
        public static Dictionary<string, int> luaFunctionStaticRef = new Dictionary<string, int>();
        static Dictionary<string, int> luaFunctionDynamicRef = new Dictionary<string, int>();

        /// <summary>
        /// Builds a library table holding only ExportFunction and keeps the state for later calls
        /// from C#; returning 1 leaves that table as the library value.
        /// </summary>
        public static int OpenLib(ILuaState lua)
        {
            NameFuncPair[] funcs = new NameFuncPair[]
			{
                new NameFuncPair("ExportFunction", ExportFunction)
			};

            lua.L_NewLib(funcs);
            luaState = lua;
            return 1;
        }


        /// <summary>
        /// 打开并获取lua方法定义的名字
        /// </summary>		
        static int ExportFunction(ILuaState lua)
        {
            string funName = lua.ToString(1);
            //保证有函数
            if (lua.IsFunction(2) )
            {
                // L_Ref pops the value on top of the stack, which is the function when Lua passes
                // exactly a name and a function.
                int f_r = lua.L_Ref(LuaRegistry.Index);
                luaFunctionStaticRef[funName] = f_r;
            }

            // Returns no values to Lua; a non-function second argument is ignored without an
            // error.
            return 0;
        }

        /// <summary>
        /// 调用lua文件里exportFunction创建的table里的指定方法
        /// </summary>
        /// <param name="funName">架设函数名在lua文件里叫aaa，curTable = {“aaa”：func1， “bbb”:func2} 函数名就是aaa</param>
        /// <param name="paramList"></param>
        /// <returns></returns>
        public static Dictionary<string, object> Call(string funName, Dictionary<string, object> paramList)
        {
            if (luaFunctionStaticRef.ContainsKey(funName))
            {
                // Stays null when the call throws, so callers must handle a null result.
                Dictionary<string, object> paramListRet = null;
                try
                {
                    // 压入函数
                    luaState.RawGetI(LuaRegistry.Index, luaFunctionStaticRef[funName]);

                    // 压入参数
                    if (paramList != null)
                    {
                        // The dictionary is passed as light userdata, so the Lua side gets a
                        // handle to it rather than a table copy.
                        luaState.PushLightUserData(paramList);
                    }

                    // 调用函数
                    if (luaState.PCall(paramList == null ? 0 : 1, 1, 0) != ThreadStatus.LUA_OK)
                    {
                        UnityEngine.Debug.LogError(luaState.ToString(-1));
                        // On a Lua error the message is logged and the whole stack is emptied, not
                        // just restored to its earlier height.
                        luaState.SetTop(0);
                    }
                    //如果不是table
                    if (!luaState.IsTable(-1))
                    {
                       UnityEngine.Debug.LogError("the " + funName + " lua function return a error value that is not a paramList!!!");
                    }
                    luaState.GetField(-1, "__this");
                    // The cast yields null when "__this" does not hold a Dictionary<string,
                    // object>.
                    paramListRet = luaState.ToUserData(-1) as Dictionary<string, object>;
                    // Removes the returned table and its "__this" value.
                    luaState.Pop(2);
                }
                catch (Exception e)
                {
                    Debug.LogError(e.ToString());
                }
                return paramListRet;
            }
            else
            {
                UnityEngine.Debug.LogException(new Exception("HoldLuaFunction Call not found fun,and the name is : " + funName));
                return null;
            }

        }


        /// <summary>
        /// 参数上传为方法 调用lua文件里exportFunction创建的table里的指定方法
        /// </summary>
        /// <param name="funName">架设函数名在lua文件里叫aaa，curTable = {“aaa”：func1， “bbb”:func2} 函数名就是aaa</param>
        /// <param name="paramFunRef"></param>
        /// <returns></returns>
        public static Dictionary<string, object> Call(string funName, int paramFunRef)
        {
            if (luaFunctionStaticRef.ContainsKey(funName))
            {
                Dictionary<string, object> paramListRet = null;
                try
                {
                    // Saved so a failed call can put the stack back to this height.
                    int oldTop = luaState.GetTop();
                    // 压入函数
                    luaState.RawGetI(LuaRegistry.Index, paramFunRef);
                    // The argument function is pushed first, then the target function
                    // above it.
                    luaState.RawGetI(LuaRegistry.Index, luaFunctionStaticRef[funName]);

                    // Copies the argument function, just below the target function, as the single
                    // call argument.
                    luaState.PushValue(-2);
                    // 调用函数
                    if (luaState.PCall(1, 1, 0) != ThreadStatus.LUA_OK)
                    {
                        UnityEngine.Debug.LogError(luaState.ToString(-1));
                        luaState.SetTop(oldTop);
                        return paramListRet;
                    }
                    //如果不是table
                    if (!luaState.IsTable(-1))
                    {
                        UnityEngine.Debug.LogError("the " + funName + " lua function return a error value that is not a paramList!!!");
                    }
                    luaState.GetField(-1, "__this");
                    paramListRet = luaState.ToUserData(-1) as Dictionary<string, object>;
                    // Pops the returned table, the "__this" field and the argument function still
                    // below them.
                    luaState.Pop(3);
                }
                catch (Exception e)
                {
                    Debug.LogError(e.ToString());
                }
                return paramListRet;
            }
            else
            {
                UnityEngine.Debug.LogException(new Exception("HoldLuaFunction Call not found fun,and the name is : " + funName));
                return null;
            }

        }

        /// <summary>
        /// Releases every exported reference and forgets all names; Call then finds nothing until
        /// scripts export again.
        /// </summary>
        public static void UnRefAllLuaFun()
        {
            foreach(KeyValuePair<string, int> kv in luaFunctionStaticRef)
                luaState.L_Unref(LuaRegistry.Index, kv.Value);

            luaFunctionStaticRef.Clear();
        }


        /// <summary>
        /// 根据调用链调用函数
        /// </summary>
        /// <param name="funPath"></param>
        /// <returns></returns>
        public static int GetFunDynamicRef(string funPath)
        {
            // Stays -1 when the file fails to load or has no matching function, which is also what
            // the caller receives.
            int luaFunRef = -1;

            //XXX/XXX/XXX.XXX XXX.XXX
            int index = funPath.LastIndexOf("/");
            // Splits at the last "/": "Scripts/Shop/OnBuy" gives file "Scripts/Shop.txt" and
            // function "OnBuy". A path without "/" makes index -1, and Substring then throws.
            string path = funPath.Substring(0, index) + ".txt";
            string funName = funPath.Substring(index + 1, funPath.Length - index - 1);

            // The cache is keyed by the full function path, so the same name in two files resolves
            // to each file's own function.
            if (luaFunctionDynamicRef.ContainsKey(funPath))
            {
                luaFunRef = luaFunctionDynamicRef[funPath];
            }
            else
            {
                ILuaState lua = Singleton<LuaManager>.GetSingleton().getLuaState();
                int topIndex = lua.GetTop();
                // 这里会运行文件中的一些方法
                if (lua.L_DoFile(path) == ThreadStatus.LUA_OK)
                {
                    // 压入nil作为遍历的起始key
                    lua.PushNil();
                    // Walks the table the file returned, which L_DoFile leaves just under the nil
                    // key.
                    while (lua.Next(-2))
                    {
                        string key = lua.ToString(-2);
                        if (lua.IsFunction(-1) && ((key.Equals(funName))))
                        {
                            // L_Ref pops the function, leaving the key on the stack; the cleanup
                            // below removes it.
                            luaFunRef = lua.L_Ref(LuaRegistry.Index);
                            luaFunctionDynamicRef[funPath] = luaFunRef;
                            //退出 pair
                            break;
                        }

                        // 弹出 value，保持 key 在栈顶用于下次循环遍历
                        lua.Pop(1);
                    }
                }
                int curIndex = lua.GetTop();
                // Drops everything the file load and walk left behind, whether or not the function
                // was found.
                lua.Pop(curIndex - topIndex);
            }

            if (-1 == luaFunRef)
            {
                UnityEngine.Debug.LogError("RegisterFunDynamicRef 错误 参数为: "+ funPath);
            }
            return luaFunRef;
        }
        /// <summary>
        /// Looks only in the exported-name table and returns -1 for an unknown name; it never loads
        /// a file.
        /// </summary>
        public static int GetFunStaticRef(string funPath)
        {
            int luaFunRef;

            if (luaFunctionStaticRef.TryGetValue(funPath, out luaFunRef))
                return luaFunRef;

            return -1;
        }

        /// <summary>
        /// 清理动态函数
        /// </summary>
        public static void CleanFunDynamicRef()
        {
            // Releases every cached file-function reference, so a later GetFunDynamicRef reloads
            // the file.
            foreach (KeyValuePair<string, int> kv in luaFunctionDynamicRef)
                luaState.L_Unref(LuaRegistry.Index, kv.Value);

            luaFunctionDynamicRef.Clear();
        }

    }

}
