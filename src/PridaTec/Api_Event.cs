/*
 * Exposes an Event's name and parameters to Lua, with the event passed as light userdata in
 * argument 1 of every function. OpenLib registers the five functions. Each function reads its
 * other arguments by stack position, calls the matching Event method and pushes at most one
 * result. Values are typed as they cross over: AddParam stores Lua booleans, numbers as float,
 * strings and light userdata, and GetParam maps them back.
 */
using System.Collections.Generic;
using UniLua;

namespace PridaTec
{
    public class API_Event
    {
        public const string LIB_NAME = "API_Event";

        public static int OpenLib(ILuaState lua)
        {
            var define = new NameFuncPair[]
            {
                new NameFuncPair("GetName", GetName),
                new NameFuncPair("AddParam", AddParam),
                new NameFuncPair("GetParam", GetParam),
                new NameFuncPair("GetParamCount", GetParamCount),
                new NameFuncPair("GetParamList", GetParamList),
            };

            // L_NewLib creates a table holding these functions and leaves it on the Lua stack, so
            // returning 1 makes that table the library's value.
            lua.L_NewLib(define);

            return 1;
        }

        private static int GetName(ILuaState lua)
        {
            // Argument 1 must be an Event passed as userdata; the direct cast accepts no other
            // object type.
            Event mEvent = (Event)lua.ToUserData(1);

            string name = mEvent.GetName().ToString();

            lua.PushString(name);

            return 1;
        }

        private static int AddParam(ILuaState lua)
        {
            Event mEvent = (Event)lua.ToUserData(1);

            string strName = lua.ToString(2);
            // param stays null for Lua types the switch does not handle, such as nil, tables and
            // functions, and that null is still stored under the name.
            object param = null;

            //记录当前参数类型
            switch (lua.Type(3))
            {
                case LuaType.LUA_TBOOLEAN:
                    param = lua.ToBoolean(3);
                    break;
                case LuaType.LUA_TNUMBER:
                    // Lua numbers are doubles and are narrowed to float here, so 0.1 is stored as
                    // 0.1f and 16777217 becomes 16777216.
                    param = (float)lua.ToNumber(3);
                    break;
                case LuaType.LUA_TSTRING:
                    param = lua.ToString(3);
                    break;
                case LuaType.LUA_TLIGHTUSERDATA:
                    param = lua.ToUserData(3);
                    break;
            }

            //添加参数
            mEvent.AddParam(strName, param);

            return 0;
        }

        private static int GetParam(ILuaState lua)
        {
            Event mEvent = (Event)lua.ToUserData(1);

            string strName = lua.ToString(2);

            object param = mEvent.GetParam(strName);

            // Booleans, floats (the numbers AddParam stores) and strings go back as plain Lua
            // values; anything else goes back as light userdata.
            if (param is bool)
                lua.PushBoolean((bool)param);
            else if (param is float)
                lua.PushNumber((float)param);
            else if (param is string)
                lua.PushString((string)param);
            else
                lua.PushLightUserData(param);

            return 1;
        }

        private static int GetParamCount(ILuaState lua)
        {
            Event mEvent = (Event)lua.ToUserData(1);

            int count = mEvent.GetParamCount();

            lua.PushNumber(count);

            return 1;
        }

        private static int GetParamList(ILuaState lua)
        {
            Event mEvent = (Event)lua.ToUserData(1);

            // The whole int-keyed dictionary goes to Lua as one userdata value rather than being
            // converted into a Lua table.
            Dictionary<int, object> tempDictionary = mEvent.GetParamList();

            lua.PushLightUserData(tempDictionary);

            return 1;
        }
    }
}
