/*
 * Gives Lua a string-keyed parameter bag built on a C# Dictionary<string, object>. new creates the
 * dictionary and returns it to Lua as light userdata. Add and getValue take that same reference
 * back as argument 1, with a name as argument 2. Add converts a Lua boolean, number, string, light
 * userdata or thread into a C# object and stores it. getValue converts the stored object back into
 * a Lua value.
 */
using UniLua;
using System;
using System.Collections.Generic;

namespace PridaTec
{
    public class API_ParamList
    {
        public const string LIB_NAME = "API_ParamList";
        public static int OpenLib(ILuaState lua)
        {
            NameFuncPair[] NameFuncs = {
                new NameFuncPair("new", New),
                new NameFuncPair("Add", Add),
                new NameFuncPair("getValue", getValue),

            };
            
            lua.L_NewLib(NameFuncs);
            return 1;
        }

        static private int New(ILuaState lua)
        {
            Dictionary<string, object> newObj = new Dictionary<string, object>();

            // Lua gets the dictionary reference itself, not a table copy, so every later Add is
            // seen by anyone holding it.
            lua.PushLightUserData(newObj);

            return 1;
        }

        static private int Add(ILuaState lua)
        {
            // If argument 1 is not a dictionary made by new, the as-cast yields null and obj.Add
            // below throws.
            Dictionary<string, object> obj = lua.ToUserData(1) as Dictionary<string, object>;
            string name = lua.ToString(2);

            object val;

            // The Lua type of argument 3 picks the conversion; nil, tables, functions and full
            // userdata reach default and throw.
            switch (lua.Type(3))
            {
                case LuaType.LUA_TBOOLEAN:
                    val = lua.ToBoolean(3);
                    break;
                case LuaType.LUA_TNUMBER:
                    // Every Lua number is kept as a double, the same way Lua holds it.
                    val = lua.ToNumber(3);
                    break;
                case LuaType.LUA_TSTRING:
                    val = lua.ToString(3);
                    break;
                case LuaType.LUA_TLIGHTUSERDATA:
                    val = lua.ToUserData(3);
                    break;
                case LuaType.LUA_TTHREAD:
                    val = lua.ToThread(3);
                    break;
                default:
                    throw new Exception("error : unknow type in AddParam!!!");
            }

            // Dictionary.Add throws on a duplicate key, so each name can be added only once per
            // bag.
            obj.Add(name, val);
            return 0;
        }

        static private int Remove(ILuaState lua)
        {
            string name = lua.ToString(2);
            Dictionary<string, object> obj = lua.ToUserData(1) as Dictionary<string, object>;

            obj.Remove(name);
            return 0;
        }

        static private int getValue(ILuaState lua)
        {
            Dictionary<string, object> obj = lua.ToUserData(1) as Dictionary<string, object>;
            string name = lua.ToString(2);

            // The indexer throws KeyNotFoundException when the name was never added.
            var val = obj[name];

            // Any numeric type is pushed as a Lua number; for example, an int 3 becomes 3.0, and a
            // number stored by Add returns unchanged.
            if (val is long ||
                        val is ulong ||
                        val is int ||
                        val is uint ||
                        val is float ||
                        val is double)
            {
                double v = Convert.ToDouble(val);
                lua.PushNumber(v);
            }
            else if (val is bool)
            {
                bool v = Convert.ToBoolean(val);
                lua.PushBoolean(v);
            }
            else if (val is string)
            {
                string v = Convert.ToString(val);
                lua.PushString(v);
            }
            else
            {
                // Anything else, including a thread stored by Add, goes back to Lua as light
                // userdata.
                lua.PushLightUserData(val);
            }

            return 1;
        }

    }
}
