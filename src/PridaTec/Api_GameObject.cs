/*
 * Gives Lua scripts basic control of Unity GameObjects, which pass in and out as light userdata.
 * Functions that take an object convert it with as GameObject and, when it is not one, do nothing
 * or push nil. Instantiate loads a prefab by resource name through ResourceManager, clones it and
 * places it from six numeric arguments.
 */
using ResourceControl;
using UniLua;
using UnityEngine;

namespace PridaTec
{
    class API_GameObject
    {
        public const string LIB_NAME = "API_GameObject";

        public static int OpenLib(ILuaState lua)
        {
            var define = new NameFuncPair[]
            {
                new NameFuncPair("GetTransform",Get_Transform),
                new NameFuncPair("GetName",Get_Name),
                new NameFuncPair("SetActive",Set_Active),
                new NameFuncPair("Destroy",Destroy),
                new NameFuncPair("Instantiate",Instantiate),
                new NameFuncPair("DestroyImmediate",DestroyImmediate),
                new NameFuncPair("Find",Find)
            };

            lua.L_NewLib(define);
            return 1;
        }

        private static int Get_Transform(ILuaState lua)
        {
            // Index -1 is the top of the stack, not the first argument, so if a script passes
            // extra arguments the last one is treated as the object.
            GameObject go = lua.ToUserData(-1) as GameObject;
            if (go != null)
            {
                lua.PushLightUserData(go.transform);
            }
            else
            {
                lua.PushNil();
            }
            return 1;
        }

        private static int Get_Name(ILuaState lua)
        {
            GameObject go = lua.ToUserData(-1) as GameObject;
            if (go != null)
            {
                lua.PushString(go.name);
            }
            else
            {
                lua.PushNil();
            }
            return 1;
        }

        private static int Set_Active(ILuaState lua)
        {
            GameObject go = lua.ToUserData(1) as GameObject;
            if (go != null)
            {
                bool active = lua.ToBoolean(2);
                go.SetActive(active);
            }
            return 0;
        }

        private static int Destroy(ILuaState lua)
        {
            GameObject go = lua.ToUserData(1) as GameObject;
            if (go != null)
            {
                // Unity's Destroy removes the object at the end of the current frame;
                // DestroyImmediate below removes it at once.
                GameObject.Destroy(go);
            }
            return 0;
        }

        private static int Instantiate(ILuaState lua)
        {
            string resName = lua.ToString(1);
            // Arguments 2 to 7 are position x, y, z and Euler rotation x, y, z in degrees; a
            // missing or non-numeric argument reads as 0.
            float x = System.Convert.ToSingle(lua.ToNumber(2));
            float y = System.Convert.ToSingle(lua.ToNumber(3));
            float z = System.Convert.ToSingle(lua.ToNumber(4));
            float rx = System.Convert.ToSingle(lua.ToNumber(5));
            float ry = System.Convert.ToSingle(lua.ToNumber(6));
            float rz = System.Convert.ToSingle(lua.ToNumber(7));

            GameObject template = ResourceManager.LoadPrefab(resName);
            GameObject go = UnityEngine.Object.Instantiate(template);

            // Instantiate is given no parent, so the clone sits at the scene root and these local
            // values equal world values; scale is forced to one whatever the prefab had.
            go.transform.localPosition = new Vector3(x, y, z);
            go.transform.localRotation = Quaternion.Euler(new Vector3(rx, ry, rz));
            go.transform.localScale = Vector3.one; 

            lua.PushLightUserData(go);
            return 1;
        }

        private static int DestroyImmediate(ILuaState lua)
        {
            GameObject go = lua.ToUserData(1) as GameObject;
            if (go != null)
            {
                GameObject.DestroyImmediate(go);
            }
            return 0;
        }

        private static int Find(ILuaState lua)
        {

            string name = lua.ToString(1);
            // GameObject.Find only returns active objects, so an inactive object with this name
            // yields nil.
            GameObject go = GameObject.Find(name);
            if (null != go)
            {
                lua.PushLightUserData(go);
            }
            else
            {
                lua.PushNil();
            }
            return 1;
        }
    }
}
