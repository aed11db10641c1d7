/*
 * Registers a Lua library with one function, MonsterTip, which takes a global ID and a tip ID from
 * the Lua stack. It sends an EN_MAP_TIP event for every monster carrying that global ID whose
 * dynamic model has a game object. The event carries the tip ID and, as the map key, that game
 * object's instance ID. Monsters are looked up in two collections in turn: all units, then added
 * units.
 */
using UniLua;
namespace PridaTec
{
    public class API_Map
    {
        public const string LIB_NAME = "API_Map";
        public static int OpenLib(ILuaState lua)
        {
            NameFuncPair[] NameFuncs = {
                new NameFuncPair("MonsterTip", MonsterTip),
            };
            
            lua.L_NewLib(NameFuncs);
            // L_NewLib leaves the new function table on the stack, so returning 1 hands that table
            // back to Lua.
            return 1;
        }
        
        /// <summary>
        /// Lua argument 1 is the monster global ID and argument 2 the tip ID; nothing is returned
        /// to Lua.
        /// </summary>
        static private int MonsterTip(ILuaState lua)
        {
            int resID = lua.ToInteger(1);
            int tipID = lua.ToInteger(2);
            
            MonsterTip(resID, tipID);

            return 0;
        }

        public static void MonsterTip(int globalID, int tipID)
        {
            foreach (var item in UnitManager.GetSingleton().GetAllUnits())
            {
                if (item.Value.GetType() == UnitType.UT_Monster)
                {
                    Monster mon = item.Value as Monster;

                    // Both the model and its game object must exist, because the event key is read
                    // from the game object.
                    if (mon.mGKGlobalID == globalID && mon.GetDynamicModel() != null &&
                        null != mon.GetDynamicModel().GetGameObject())
                    {
                        Event tip = EventManager.GetSingleton().CreateEvent(EEventName.EN_MAP_TIP);
                        tip.AddParam("ID", tipID);
                        tip.AddParam("MapUnitKey", mon.GetDynamicModel().GetGameObject().GetInstanceID());

                        EventManager.GetSingleton().SendEvent(tip);
                    }

                }
            }

            // The same search is repeated over the added units, so a monster present in both
            // collections gets two events.
            foreach (var item in UnitManager.GetSingleton().GetAddedUnit())
            {
                if (item.Value.GetType() == UnitType.UT_Monster)
                {
                    Monster mon = item.Value as Monster;

                    if (mon.mGKGlobalID == globalID && mon.GetDynamicModel() != null &&
                        null != mon.GetDynamicModel().GetGameObject())
                    {
                        Event tip = EventManager.GetSingleton().CreateEvent(EEventName.EN_MAP_TIP);
                        tip.AddParam("ID", tipID);
                        tip.AddParam("MapUnitKey", mon.GetDynamicModel().GetGameObject().GetInstanceID());

                        EventManager.GetSingleton().SendEvent(tip);
                    }

                }
            }
        }
    }
}
