/*
 * Registers the Lua library of game-wide controls: time control, gray effects, touch input, UI
 * elements, scene trigger buffs, text lookup, unit distance and camera reset. Each function reads
 * its arguments by stack position and calls a manager singleton such as SceneEffectManager,
 * CameraManager, InputManager or NewUIModulesManager. Time and gray-effect switches come in
 * Open/Close pairs that call the same manager method with opposite flags. The variants aimed at
 * myWuJiang or the EFJ_MainCommander unit act only when the play state's battle is PVE, and the
 * time ones also set or clear CameraManager's mIngoreTimeScale.
 */
using UnityEngine;
using UniLua;
using System;
using System.Collections.Generic;

namespace PridaTec
{
    public class API_GameSystem
    {
        public const string LIB_NAME = "API_GameSystem";
        public static int OpenLib(ILuaState lua)
        {
            var define = new NameFuncPair[]
            { 
                new NameFuncPair("OpenBulletTime",OpenBulletTime),
                new NameFuncPair("CloseBulletTime",CloseBulletTime),
                new NameFuncPair("OpenBulletTimeWithOutTeam",OpenBulletTimeWithOutTeam),
                new NameFuncPair("CloseBulletTimeWithOutTeam",CloseBulletTimeWithOutTeam),
                new NameFuncPair("OpenBulletTimeWithOutMainCommand",OpenBulletTimeWithOutMainCommand),
                new NameFuncPair("CloseBulletTimeWithOutMainCommand",CloseBulletTimeWithOutMainCommand),
                new NameFuncPair("OpenForbidTimeWithOutTeam",OpenForbidTimeWithOutTeam),
                new NameFuncPair("CloseForbidTimeWithOutTeam",CloseForbidTimeWithOutTeam),
                new NameFuncPair("OpenForbidTimeWithOutMainCommand",OpenForbidTimeWithOutMainCommand),
                new NameFuncPair("CloseForbidTimeWithOutMainCommand",CloseForbidTimeWithOutMainCommand),
                new NameFuncPair("OpenForbidTime",OpenForbidTime),
                new NameFuncPair("CloseForbidTime",CloseForbidTime),
                new NameFuncPair("OpenLightOutTeam",OpenLightOutTeam),
                new NameFuncPair("CloseLightOutTeam",CloseLightOutTeam),
                new NameFuncPair("OpenLightSpecialGameObject",OpenLightSpecialGameObject),
                new NameFuncPair("CloseLightSpecialGameObject",CloseLightSpecialGameObject),
                new NameFuncPair("OpenLightSpecialMonsterList",OpenLightSpecialMonsterList),
                new NameFuncPair("CloseLightSpecialMonsterList",CloseLightSpecialMonsterList),
                new NameFuncPair("SetEasyTouchState",SetEasyTouchState),
                new NameFuncPair("CloseEasyTouchExpNGUI",CloseEasyTouchExpNGUI),
                new NameFuncPair("EnableEasyTouchExpNGUI",EnableEasyTouchExpNGUI),
                new NameFuncPair("SetSpecifiedGameObjectActive",SetSpecifiedGameObjectActive),
                new NameFuncPair("SetSpecifiedSpriteAlpha",SetSpecifiedSpriteAlpha),
                new NameFuncPair("Warning",Warning),
                new NameFuncPair("CreateSceneTriggerBuff",CreateSceneTriggerBuff),
                new NameFuncPair("GetStr",GetStr),
                new NameFuncPair("IsAutoFight",IsAutoFight),
                new NameFuncPair("UnitDistance",UnitDistance),
                new NameFuncPair("ButtonValid",ButtonValid),
                new NameFuncPair("KillAllEventCountFrame",KillAllEventCountFrame),
                new NameFuncPair("KillAllEventCountTime",KillAllEventCountTime),
                new NameFuncPair("CloseKillAllEventCountTime",CloseKillAllEventCountTime),
                new NameFuncPair("ResetCameraSetup",ResetCameraSetup),
            };

            lua.L_NewLib(define);
            return 1;
        }


        /// <summary>
        /// TimeControl patterns across this file: scene-wide variants pass a null target with the
        /// fourth flag set, Bullet variants pass 0.1 with the fifth flag clear, Forbid variants
        /// pass 0.0 with the fifth flag set, and every Close passes false, 1.0 and both flags
        /// clear.
        /// </summary>
        private static int OpenBulletTime(ILuaState lua)
        {
            Singleton<SceneEffectManager>.GetSingleton().TimeControl(true, null, 0.1f, true, false);
            return 0;
        }

        private static int CloseBulletTime(ILuaState lua)
        {
            Singleton<SceneEffectManager>.GetSingleton().TimeControl(false, null, 1.0f, false, false);
            return 0;
        }

        private static int OpenBulletTimeWithOutTeam(ILuaState lua)
        {
            // getState is converted with as, so a PlayState must be registered for GS_Play.
            // BattleController.GetType() here is the controller's own method returning a
            // BattleType, not object.GetType(); for any type other than BTTYPE_PVE the call does
            // nothing.
            PlayState tempState = Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
            if(tempState.BattleController.GetType() == BattleType.BTTYPE_PVE)
            {
                BattleController tempController = tempState.BattleController as BattleController;
                // One TimeControl call is made per entry in myWuJiang, each targeting that unit's
                // game object; an empty array makes no calls but the camera flag below is still
                // set.
                for (int i = 0; i < tempController.myWuJiang.Length; ++i )
                    Singleton<SceneEffectManager>.GetSingleton().TimeControl(true, tempController.myWuJiang[i].GetDynamicModel().GetGameObject(), 0.1f, false, false);
                // The camera flag changes only inside the PVE branch, so outside PVE neither the
                // units nor the camera are touched.
                Singleton<CameraManager>.GetSingleton().mIngoreTimeScale = true;
            }
            return 0;
        }

        private static int CloseBulletTimeWithOutTeam(ILuaState lua)
        {
            PlayState tempState = Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
            if (tempState.BattleController.GetType() == BattleType.BTTYPE_PVE)
            {
                BattleController tempController = tempState.BattleController as BattleController;
                for (int i = 0; i < tempController.myWuJiang.Length; ++i)
                    Singleton<SceneEffectManager>.GetSingleton().TimeControl(false, tempController.myWuJiang[i].GetDynamicModel().GetGameObject(), 1.0f, false, false);
                Singleton<CameraManager>.GetSingleton().mIngoreTimeScale = false;
            }
            return 0;
        }

        /// <summary>
        /// Same loop as OpenBulletTimeWithOutTeam, but with 0.0 instead of 0.1 and the fifth
        /// TimeControl flag set.
        /// </summary>
        private static int OpenForbidTimeWithOutTeam(ILuaState lua)
        {
            PlayState tempState = Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
            if (tempState.BattleController.GetType() == BattleType.BTTYPE_PVE)
            {
                BattleController tempController = tempState.BattleController as BattleController;
                for (int i = 0; i < tempController.myWuJiang.Length; ++i)
                    Singleton<SceneEffectManager>.GetSingleton().TimeControl(true, tempController.myWuJiang[i].GetDynamicModel().GetGameObject(), 0.0f, false, true);
                Singleton<CameraManager>.GetSingleton().mIngoreTimeScale = true;
            }
            return 0;
        }

        private static int CloseForbidTimeWithOutTeam(ILuaState lua)
        {
            PlayState tempState = Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
            if (tempState.BattleController.GetType() == BattleType.BTTYPE_PVE)
            {
                BattleController tempController = tempState.BattleController as BattleController;
                for (int i = 0; i < tempController.myWuJiang.Length; ++i)
                    Singleton<SceneEffectManager>.GetSingleton().TimeControl(false, tempController.myWuJiang[i].GetDynamicModel().GetGameObject(), 1.0f, false, false);
                Singleton<CameraManager>.GetSingleton().mIngoreTimeScale = false;
            }

            return 0;
        }

        private static int OpenForbidTimeWithOutMainCommand(ILuaState lua)
        {
            PlayState tempState = Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
            if (tempState.BattleController.GetType() == BattleType.BTTYPE_PVE)
            {
                BattleController tempController = tempState.BattleController as BattleController;
                // Only the single unit GetMyWuJiang returns for EFJ_MainCommander is targeted,
                // rather than every entry of myWuJiang.
                Singleton<SceneEffectManager>.GetSingleton().TimeControl(true,
                    tempController.GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).GetDynamicModel().GetGameObject(), 0.0f, false, true);
                Singleton<CameraManager>.GetSingleton().mIngoreTimeScale = true;
            }
            return 0;
        }

        private static int CloseForbidTimeWithOutMainCommand(ILuaState lua)
        {
            PlayState tempState = Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
            if (tempState.BattleController.GetType() == BattleType.BTTYPE_PVE)
            {
                BattleController tempController = tempState.BattleController as BattleController;
                Singleton<SceneEffectManager>.GetSingleton().TimeControl(false,
                    tempController.GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).GetDynamicModel().GetGameObject(), 1.0f, false, false);
                // Clearing mIngoreTimeScale here undoes what the matching Open function set.
                Singleton<CameraManager>.GetSingleton().mIngoreTimeScale = false;
            }
            return 0;
        }

        private static int OpenForbidTime(ILuaState lua)
        {
            // Null target with 0.0 and both flags set: the scene-wide form of the Forbid calls,
            // undone by CloseForbidTime.
            Singleton<SceneEffectManager>.GetSingleton().TimeControl(true, null, 0.0f, true, true);
            return 0;
        }

        private static int CloseForbidTime(ILuaState lua)
        {
            Singleton<SceneEffectManager>.GetSingleton().TimeControl(false, null, 1.0f, false, false);
            return 0;
        }

        ///子弹时间功能_只有主角
        private static int OpenBulletTimeWithOutMainCommand(ILuaState lua)
        {
            PlayState tempState = Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
            if (tempState.BattleController.GetType() == BattleType.BTTYPE_PVE)
            {
                BattleController tempController = tempState.BattleController as BattleController;
                // Same target as OpenForbidTimeWithOutMainCommand, but with 0.1 and the fifth flag
                // clear.
                Singleton<SceneEffectManager>.GetSingleton().TimeControl(true,
                    tempController.GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).GetDynamicModel().GetGameObject(), 0.1f, false, false);
                Singleton<CameraManager>.GetSingleton().mIngoreTimeScale = true;
            }
            return 0;
        }

        private static int CloseBulletTimeWithOutMainCommand(ILuaState lua)
        {
            PlayState tempState = Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
            if (tempState.BattleController.GetType() == BattleType.BTTYPE_PVE)
            {
                BattleController tempController = tempState.BattleController as BattleController;
                Singleton<SceneEffectManager>.GetSingleton().TimeControl(false, 
                    tempController.GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).GetDynamicModel().GetGameObject(), 1.0f, false, false);
                Singleton<CameraManager>.GetSingleton().mIngoreTimeScale = false;
            }
            return 0;
        }

        /// <summary>
        /// Calls EnableGrayEffect(true) on each myWuJiang object under the same PVE check as the
        /// time functions, but leaves the camera flag alone.
        /// </summary>
        private static int OpenLightOutTeam(ILuaState lua)
        {
            PlayState tempState = Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
            if (tempState.BattleController.GetType() == BattleType.BTTYPE_PVE)
            {
                BattleController tempController = tempState.BattleController as BattleController;
                for (int i = 0; i < tempController.myWuJiang.Length; ++i)
                    Singleton<SceneEffectManager>.GetSingleton().EnableGrayEffect(true, tempController.myWuJiang[i].GetDynamicModel().GetGameObject());
            }
            return 0;
        }

        private static int CloseLightOutTeam(ILuaState lua)
        {
            PlayState tempState = Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
            if (tempState.BattleController.GetType() == BattleType.BTTYPE_PVE)
            {
                BattleController tempController = tempState.BattleController as BattleController;
                for (int i = 0; i < tempController.myWuJiang.Length; ++i)
                    Singleton<SceneEffectManager>.GetSingleton().EnableGrayEffect(false, tempController.myWuJiang[i].GetDynamicModel().GetGameObject());
            }
            return 0;
        }

        private static int OpenLightSpecialGameObject(ILuaState lua)
        {
            // With as, anything other than a GameObject reaches EnableGrayEffect as null.
            GameObject target = lua.ToUserData(1) as GameObject;
            Singleton<SceneEffectManager>.GetSingleton().EnableGrayEffect(true, target);
            return 0;
        }

        private static int CloseLightSpecialGameObject(ILuaState lua)
        {
            GameObject target = lua.ToUserData(1) as GameObject;
            Singleton<SceneEffectManager>.GetSingleton().EnableGrayEffect(false, target);
            return 0;
        }

        private static int OpenLightSpecialMonsterList(ILuaState lua)
        {
            // Argument 1 must be a C# List<int> of unit ids passed as userdata; ids that
            // UnitManager cannot resolve are skipped and the rest are handled in list order.
            List<int> monsterList = lua.ToUserData(1) as List<int>;
            for (int i = 0; i < monsterList.Count; ++i )
            {
                Unit tempUnit = Singleton<UnitManager>.GetSingleton().GetUnit(monsterList[i]);
                if (tempUnit != null)
                {
                    Singleton<SceneEffectManager>.GetSingleton().EnableGrayEffect(true, tempUnit.GetDynamicModel().GetGameObject());
                }   
            }
            return 0;
        }

        private static int CloseLightSpecialMonsterList(ILuaState lua)
        {
            List<int> monsterList = lua.ToUserData(1) as List<int>;
            for (int i = 0; i < monsterList.Count; ++i)
            {
                Unit tempUnit = Singleton<UnitManager>.GetSingleton().GetUnit(monsterList[i]);
                if (tempUnit != null)
                {
                    Singleton<SceneEffectManager>.GetSingleton().EnableGrayEffect(false, tempUnit.GetDynamicModel().GetGameObject());
                }
            }
            return 0;
        }

        private static int SetEasyTouchState(ILuaState lua)
        {
            // The flag is both stored in mEasyTouchEnable and applied through SetEasyTouchEnable,
            // so the two stay in step.
            bool state = lua.ToBoolean(1);
            Singleton<InputManager>.GetSingleton().mEasyTouchEnable = state;
            Singleton<InputManager>.GetSingleton().SetEasyTouchEnable(state);
            return 0;
        }

        private static int CloseEasyTouchExpNGUI(ILuaState lua)
        {
            bool expNGUI = lua.ToBoolean(1);
            // Whatever is passed in, nGUILayers becomes the mask of the single layer NGUI_3D, and
            // EnableEasyTouchExpNGUI sets NGUI_2D instead; LayerMask.GetMask yields 0 if no layer
            // has that name.
            Singleton<InputManager>.GetSingleton().mEasyTouch.GetComponent<EasyTouch>().nGUILayers = LayerMask.GetMask("NGUI_3D");
            return 0;
        }
        private static int EnableEasyTouchExpNGUI(ILuaState lua)
        {
            bool expNGUI = lua.ToBoolean(1);
            Singleton<InputManager>.GetSingleton().mEasyTouch.GetComponent<EasyTouch>().nGUILayers = LayerMask.GetMask("NGUI_2D");
            return 0;
        }


        //激活相应的物体
        private static int SetSpecifiedGameObjectActive(ILuaState lua)
        {
            string path = lua.ToString(1);
            bool active = lua.ToBoolean(2);
            // Inactive objects are located through their nearest active ancestor; a missing path
            // throws.
            FindIncludingInactive(path).gameObject.SetActive(active);
            return 0;
        }

        /// <summary>
        /// Returns the object at a slash-separated hierarchy path even if it is inactive.
        /// GameObject.Find sees only active objects, but Transform.Find searches inactive children
        /// too. When the direct lookup fails, the method moves the split point left one slash at a
        /// time until some prefix resolves to an active object. It then searches for the remaining
        /// suffix beneath that object.
        /// </summary>
        private static GameObject FindIncludingInactive(string path)
        {
            GameObject found = GameObject.Find(path);
            int cut = path.Length;
            // Example "UI/Panel/Button" with Button inactive: cut becomes 8 and "UI/Panel" is
            // searched for "Button". If Panel is also inactive, cut becomes 2 and "UI" is searched
            // for "Panel/Button". With no slash, or a slash only at index 0, the loop never runs
            // and null is returned.
            while (found == null && cut > 0 && (cut = path.LastIndexOf('/', cut - 1)) > 0)
            {
                GameObject parent = GameObject.Find(path.Substring(0, cut));
                if (parent != null)
                {
                    Transform child = parent.transform.Find(path.Substring(cut + 1));
                    // The first active ancestor decides the result; if the suffix is missing
                    // beneath it, null is returned without trying shorter prefixes.
                    return child != null ? child.gameObject : null;
                }
            }
            return found;
        }

        private static int SetSpecifiedSpriteAlpha(ILuaState lua)
        {
            string path = lua.ToString(1);
            float alpha = System.Convert.ToSingle(lua.ToNumber(2));
            // This uses plain GameObject.Find, so unlike SetSpecifiedGameObjectActive the target
            // must be active and must carry a UISprite.
            GameObject.Find(path).gameObject.GetComponent<UISprite>().alpha = alpha;
            return 0;
        }

        private static int Warning(ILuaState lua)
        {
            string warning = lua.ToString(1);
            Debug.LogWarning(warning);
            return 0;
        }
        //创建地图触发buf
        private static int CreateSceneTriggerBuff(ILuaState lua)
        {
            string prefabName = lua.ToString(1);
            int id = lua.ToInteger(2);
            
            float x = System.Convert.ToSingle(lua.ToNumber(3));
            float y = System.Convert.ToSingle(lua.ToNumber(4));
            float z = System.Convert.ToSingle(lua.ToNumber(5));
            Vector3 vec = new Vector3(x, y, z);

            float scale = System.Convert.ToSingle(lua.ToNumber(6));
            // Lua passes a single buff id, which is wrapped in a one-element list because the
            // manager call takes a list.
            uint buffid = lua.ToUnsigned(7);
            // Argument 8 is cast directly, so it must be a Unit passed as userdata.
            Unit target = (Unit)lua.ToUserData(8);

            List<uint> buffIdList = new List<uint>();
            buffIdList.Add(buffid);

            Singleton<BuffEffectManager>.GetSingleton().CreateSceneTriggerBuff(prefabName, id, vec, scale, buffIdList, true, target);

            return 0;
        }

        //获取表中的字符串
        private static int GetStr(ILuaState lua)
        {

            uint iId = lua.ToUnsigned(1);

            // The id is looked up in the Lua.txt string table, and the text that comes back is
            // pushed to Lua.
            string source = StrTable.getStr(iId, "Lua.txt");

            lua.PushString(source);


            return 1;
        }

        //获取当前是否是全自动战斗状态
        private static int IsAutoFight(ILuaState lua)
        {
            // No arguments are read; the answer comes from the static PlayState.mainPlayer's
            // member data.
            lua.PushBoolean(PlayState.mainPlayer.mCompleteMember.AutoBattleEnable);
            return 1;
        }

        //获取两个unit的距离
        private static int UnitDistance(ILuaState lua)
        {
            Unit firstUnit = lua.ToUserData(1) as Unit;
            Unit secondUnit = lua.ToUserData(2) as Unit;
            // World positions of the two units' game objects are compared; for example (0,0,0) and
            // (3,4,0) give 5.
            float distance = Vector3.Distance(firstUnit.GetDynamicModel().GetGameObject().transform.position,
                                              secondUnit.GetDynamicModel().GetGameObject().transform.position);
            
            lua.PushNumber(distance);
            return 1;
        }

        private static int ButtonValid(ILuaState lua)
        {
            // The CommonUtils.ButtonValid result is reported only as a Yes or No warning in the
            // log; nothing is pushed back to Lua.
            if (CommonUtils.ButtonValid(lua.ToString(1)))
            {
                Debug.LogWarning("Yes");
            }
            else
            {
                Debug.LogWarning("No");
            }

            return 0;
        }

        private static int KillAllEventCountFrame(ILuaState lua)
        {
            int iTime = lua.ToInteger(1);
            // Closing first restarts the UI with the new integer value even when it is already
            // open.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KillAllEventCountFrameUI>().Close();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KillAllEventCountFrameUI>().Open(iTime);
            return 0;

        }

        private static int KillAllEventCountTime(ILuaState lua)
        {
            // Unlike the frame variant, the time stays fractional as a float.
            float fTime = (float)lua.ToNumber(1);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KillAllEventCountTimeUI>().Close();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KillAllEventCountTimeUI>().Open(fTime);
            return 0;

        }

        private static int CloseKillAllEventCountTime(ILuaState lua)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KillAllEventCountTimeUI>().Close();
            return 0;
        }

        private static int ResetCameraSetup(ILuaState lua)
        {
            // Arguments 1 to 9 are field of view, near, far, orthographic size, the FOV rate,
            // position x, y, z and the X Euler angle. They are handed to PreResetCameraSetup
            // before ResetCameraSetup is called, which takes no arguments.
            float fieldOfView = (float)lua.ToNumber(1);
            float near = (float)lua.ToNumber(2);
            float far = (float)lua.ToNumber(3);
            float orthographicSize = (float)lua.ToNumber(4);
            float mFOVRate = (float)lua.ToNumber(5);
            float x = (float)lua.ToNumber(6);
            float y = (float)lua.ToNumber(7);
            float z = (float)lua.ToNumber(8);
            Vector3 pos = new Vector3(x, y , z);

            float eulerAngleX = (float)lua.ToNumber(9);
            Singleton<CameraManager>.GetSingleton().PreResetCameraSetup(fieldOfView, near, far, orthographicSize, mFOVRate, pos, eulerAngleX);
            Singleton<CameraManager>.GetSingleton().ResetCameraSetup();
            return 0;
        }
    }
}
