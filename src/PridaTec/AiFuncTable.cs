/*
 * Keeps Lua functions as integer references into the Lua registry, grouped per table under a name,
 * and calls them with a unit as the single argument. AiManager is a singleton that maps unit names
 * to these tables, refuses duplicate registrations, and on UnInit releases every stored registry
 * reference. isMainAI reports whether this client drives the AI. That is true everywhere except in
 * a real-time team play state, where the region's flag decides.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UniLua;

namespace PridaTec
{
    //AI描述体
    public class AiFuncTable
    {
        public AiFuncTable(ILuaState lua)
        {
            luaState = lua;
        }

        /// <summary>
        /// func is a registry reference, since UnRefAllLuaFun releases it with L_Unref on the
        /// registry. A repeated name throws instead of replacing the old entry.
        /// </summary>
        public void AddFunction(string name, int func)
        {
            if (m_AiFunList.ContainsKey(name))
            { 
                throw new SystemException("duplicate to lua function!!!");
            }

            
            m_AiFunList[name] = func;
        }

        public void UnRefAllLuaFun()
        {
            foreach (KeyValuePair<string, int> pair in m_AiFunList)
            {
                luaState.L_Unref((int)LuaDef.LUA_REGISTRYINDEX, pair.Value);
            }
        }

        public bool CallFunc(Unit unit, string func)
        {
            bool ret = false;
            if (m_AiFunList.ContainsKey(func))
            {
                // Pushes the referenced function and then the unit as light userdata, so the Lua
                // side receives exactly one argument and returns nothing. A name not in the table
                // is ignored.
                luaState.RawGetI((int)LuaDef.LUA_REGISTRYINDEX, m_AiFunList[func]);
                luaState.PushLightUserData(unit);
                // On error the message is logged and popped.
                if (luaState.PCall(1, 0, 0) != ThreadStatus.LUA_OK)
                {
                    PridaTec.Debug.LogError(luaState.ToString(-1));
                    luaState.Pop(1);
                }
            }

            return ret;
        }

        

        /// <summary>
        /// Shaped as a Lua message handler. A string error gets a stack traceback appended, and a
        /// non-string value without a __tostring metamethod is replaced by a placeholder message.
        /// The single value on top of the stack is returned.
        /// </summary>
        private static int Traceback(ILuaState lua)
        {
            string msg = lua.ToString(1);
            if (msg != null)
            {
                lua.L_Traceback(lua, msg, 1);
            }
            else if (!lua.IsNoneOrNil(1) && !lua.L_CallMeta(1, "__tostring"))
            {
                lua.PushString("(no error message)");
            }
            return 1;
        }

        private ILuaState luaState;

        private Dictionary<string, int> m_AiFunList = new Dictionary<string, int>();

    }

    //AI管理器
    public class AiManager : Singleton<AiManager>
    {
        //注册Lua脚本到AI管理器
        public void RegisterAI(string unitname, AiFuncTable ai)
        {
            // A repeated unit name throws, so each name maps to exactly one script table for the
            // manager's lifetime.
            if (m_AiScripts.ContainsKey(unitname))
            {
                throw new SystemException("duplicate to ai scripts!!!");
            }
            
            m_AiScripts[unitname] = ai;
        }
        //构建Ai
        public void Build(string name, ILuaState lua)
        {
            if (!m_AiScripts.ContainsKey(name))
            {
            }
        }

        public void Init()
        {

        }

        //调用脚本处理ai事件
        public bool CallScript(Unit unit, string scriptFun)
        {
            return false;
        }

        public void UnInit()
        {
            // Releases the registry references held by every registered table.
            foreach (KeyValuePair<string, AiFuncTable> pair in m_AiScripts)
            {
               pair.Value.UnRefAllLuaFun();
            }
        }
        
              public bool isMainAI()
              {
            		bool isMainAI = true;
            		PlayState curState = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
			
			// Outside PlayState, or when not in a real-time team, the result stays true; only
			// inside that case does the region's flag decide.
			if (curState != null && Region.IsRealTimeTeam) 
			{
                		isMainAI = curState.Region.is_main_ai;
            		}  
            
            		return isMainAI;
        	}

		
		

        private Dictionary<string, AiFuncTable> m_AiScripts = new Dictionary<string, AiFuncTable>();
    }
}
