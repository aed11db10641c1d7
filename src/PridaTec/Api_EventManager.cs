/*
 * Lets Lua scripts create events by name and hand them to the EventManager singleton. CreateEvent
 * resolves the string to an EEventName, has the manager build the Event and returns it as light
 * userdata. PostEvent and SendEvent take that userdata back as argument 1 and pass it to the
 * manager call of the same name.
 */
using UniLua;

namespace PridaTec
{
    public class API_EventManager
    {
        public const string LIB_NAME = "API_EventManager";

        private static ILuaState luaState;

        public static int OpenLib(ILuaState lua)
        {
            var define = new NameFuncPair[]
            {
                new NameFuncPair("CreateEvent", CreateEvent),
                new NameFuncPair("PostEvent", PostEvent),
                new NameFuncPair("SendEvent", SendEvent),
            };

            lua.L_NewLib(define);

            luaState = lua;

            return 1;
        }

        private static int CreateEvent(ILuaState lua)
        {
            string strName = lua.ToString(1);

            EEventName name = Singleton<EventManager>.GetSingleton().GetEEventName(strName);

            Event mEvent = Singleton<EventManager>.GetSingleton().CreateEvent(name);

            lua.PushLightUserData(mEvent);

            return 1;
        }

        private static int PostEvent(ILuaState lua)
        {
            // With as, a non-Event argument becomes null instead of throwing here, and that null
            // is what reaches the manager.
            Event mEvent = lua.ToUserData(1) as Event;

            Singleton<EventManager>.GetSingleton().PostEvent(mEvent);

            return 0;
        }

        private static int SendEvent(ILuaState lua)
        {
            Event mEvent = lua.ToUserData(1) as Event;

            Singleton<EventManager>.GetSingleton().SendEvent(mEvent);

            return 0;
        }
    }
}
