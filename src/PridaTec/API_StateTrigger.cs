/*
 * Exposes a Lua library whose functions each register a state trigger from a script. OpenLib
 * builds the library table. Each entry reads its arguments from the Lua stack by position and gets
 * a function id for the calling Lua state from CoroutineScriptManager. It then builds the trigger
 * class of the same name with a TriggerStateType value and passes it to the StateTriggerMgr
 * singleton's Register. Comma-separated id lists and byte-packed names are converted to C# values
 * before the trigger is built, and no entry returns a value to Lua.
 */
using System;
using System.Collections.Generic;
using UniLua;
using UnityEngine;

namespace PridaTec
{
    public class API_StateTrigger
    {
        /// <summary>
        /// Library name string; OpenLib itself does not read it.
        /// </summary>
        public const string LIB_NAME = "API_StateTrigger";
        /// <summary>
        /// UniLua library opener: L_NewLib pushes a new table holding every name/function pair
        /// below, and returning 1 tells Lua that this one table is the result.
        /// </summary>
        public static int OpenLib(ILuaState lua)
        {
            // Each string is the key scripts call, independent of the C# method name, so renaming
            // a method keeps the Lua name but editing a string breaks scripts using the old one.
            NameFuncPair[] funcs ={  
                        new NameFuncPair("WuJiangBloodTrigger", WuJiangBloodTrigger),    
                        new NameFuncPair("BossComeTrigger", BossComeTrigger),  
                        new NameFuncPair("WuJiangBlood_QieHuanTrigger", WuJiangBlood_QieHuanTrigger),  
                        new NameFuncPair("WuJiangAoYiValidTrigger", WuJiangAoYiValidTrigger),  
                        new NameFuncPair("BossCome_AoYiTrigger", BossCome_AoYiTrigger),  
                        new NameFuncPair("SelectWuJiangJiHuoTrigger", SelectWuJiangJiHuoTrigger), 
                        new NameFuncPair("SpecialMonsterUseSpecialSkillTrigger", SpecialMonsterUseSpecialSkillTrigger), 
                        new NameFuncPair("SelectMonsterJiHuoTrigger", SelectMonsterJiHuoTrigger), 
                        new NameFuncPair("WuJiangBuffedTrigger", WuJiangBuffedTrigger), 
                        new NameFuncPair("MonsterBuffedTrigger", MonsterBuffedTrigger), 
                        new NameFuncPair("SpecialWuJiangUseSpecialSkillTrigger", SpecialWuJiangUseSpecialSkillTrigger),   
                        new NameFuncPair("SelectSpecialWuJiangJiHuoTrigger", SelectSpecialWuJiangJiHuoTrigger), 
                        new NameFuncPair("TargetJiHuoTrigger", TargetJiHuoTrigger), 
                        new NameFuncPair("CanFightTrigger", CanFightTrigger), 
                        new NameFuncPair("AllBeginFightFinishTrigger", AllBeginFightFinishTrigger), 
                        new NameFuncPair("UnitDistanceTrigger",UnitDistanceTrigger), 
                        new NameFuncPair("WuJiangSkillValidTrigger",WuJiangSkillValidTrigger),   
                        new NameFuncPair("BattleFinishTrigger", BattleFinishTrigger),   
                        new NameFuncPair("MapLoadFinishTrigger", MapLoadFinishTrigger),   
                        new NameFuncPair("CanChangWuJiangTrigger",CanChangWuJiangTrigger),
                        new NameFuncPair("UnitDistanceAndSkillValidTrigger", UnitDistanceAndSkillValidTrigger),
                        new NameFuncPair("MonsterBeHitTrigger", MonsterBeHitTrigger),
                        new NameFuncPair("NoTouchTrigger", NoTouchTrigger),
                        new NameFuncPair("SelectMonsterBloodTrigger", SelectMonsterBloodTrigger),
                        new NameFuncPair("FenShengBOSSBloodTrigger", FenShengBOSSBloodTrigger),
                        new NameFuncPair("AreaFinishTrigger", AreaFinishTrigger),  
                    };
            lua.L_NewLib(funcs);   
            return 1; 
        }

        /// <summary>
        /// Lua arguments are (idList, rate): argument 1 is a comma-separated string of integer ids,
        /// argument 2 a number kept as float; returning 0 gives the Lua caller no results.
        /// </summary>
        private static int WuJiangBloodTrigger(ILuaState lua)
        {
            int id = CoroutineScriptManager.GetSingleton().GetFunID(lua);

            string str = Convert.ToString(lua.ToString(1));
            List<int> lst = new List<int>();
            // Example: "101,205,7" splits into three parts and becomes [101, 205, 7]; an empty
            // string or a trailing comma produces an empty part, Convert.ToInt32 throws
            // FormatException on it, and nothing is registered.
            string[] strArray = str.Split(',');
            for (int i = 0; i < strArray.Length; i++)
            { 
                lst.Add(Convert.ToInt32(strArray[i]));
            }

            // Lua numbers are doubles, so narrowing to float keeps only about seven significant
            // digits.
            float rate = (float)(lua.ToNumber(2));
        
            WuJiangBloodTrigger ct = new WuJiangBloodTrigger(TriggerStateType.WuJiangBlood, id, lst, (float)rate);
            StateTriggerMgr.GetSingleton().Register(ct);

            return 0;
        }

        /// <summary>
        /// Takes no script arguments; the trigger is built from the type value and the function id
        /// alone.
        /// </summary>
        private static int BossComeTrigger(ILuaState lua)
        {
            int id = CoroutineScriptManager.GetSingleton().GetFunID(lua);

            BossComeTrigger ct = new BossComeTrigger(TriggerStateType.BossCome, id);
            StateTriggerMgr.GetSingleton().Register(ct);

            return 0;
        }

        /// <summary>
        /// Same argument layout and list parsing as WuJiangBloodTrigger; only the trigger class and
        /// TriggerStateType value differ.
        /// </summary>
        private static int WuJiangBlood_QieHuanTrigger(ILuaState lua)
        {
            int id = CoroutineScriptManager.GetSingleton().GetFunID(lua);

            string str = Convert.ToString(lua.ToString(1));
            List<int> lst = new List<int>();
            string[] strArray = str.Split(',');
            for (int i = 0; i < strArray.Length; i++)
            {
                lst.Add(Convert.ToInt32(strArray[i]));
            }

            float rate = (float)(lua.ToNumber(2));

            WuJiangBlood_QieHuan ct = new WuJiangBlood_QieHuan(TriggerStateType.WuJiangBlood_QieHuan, id, lst, (float)rate);
            StateTriggerMgr.GetSingleton().Register(ct);

            return 0;
        }

        /// <summary>
        /// No script arguments, like BossComeTrigger.
        /// </summary>
        private static int WuJiangAoYiValidTrigger(ILuaState lua)
        {
            int id = CoroutineScriptManager.GetSingleton().GetFunID(lua);

            WuJiangAoYiValidTrigger ct = new WuJiangAoYiValidTrigger(TriggerStateType.WuJiangAoYiValid, id);
            StateTriggerMgr.GetSingleton().Register(ct);

            return 0;
        }

        private static int BossCome_AoYiTrigger(ILuaState lua)
        {
            int id = CoroutineScriptManager.GetSingleton().GetFunID(lua);

            BossCome_AoYiTrigger ct = new BossCome_AoYiTrigger(TriggerStateType.BossCome_AoYi, id);
            StateTriggerMgr.GetSingleton().Register(ct);

            return 0;
        }

        /// <summary>
        /// One argument, a name string that is repacked through UTF-8 before use.
        /// </summary>
        private static int SelectWuJiangJiHuoTrigger(ILuaState lua)
        {
            string name = lua.ToString(1);
            // Each char is cut to its low 8 bits and the resulting bytes are decoded as UTF-8,
            // which rebuilds text whose UTF-8 bytes arrived one per char; a plain ASCII name such
            // as "abc" comes out unchanged because ASCII bytes are valid UTF-8.
            byte[] bytes = new byte[name.Length];
            for (int i = 0; i < name.Length; i++)
            {
                bytes[i] = (byte)name[i];
            }
            name = System.Text.Encoding.UTF8.GetString(bytes);

            int id = CoroutineScriptManager.GetSingleton().GetFunID(lua);

            SelectWuJiangJiHuoTrigger ct = new SelectWuJiangJiHuoTrigger(TriggerStateType.SelectWuJiangJiHuo, id, name);
            StateTriggerMgr.GetSingleton().Register(ct);

            return 0;
        }

        /// <summary>
        /// Argument 1 is an integer id, argument 2 a comma-separated list parsed into monsterId;
        /// parsing runs before GetFunID, so a FormatException from a bad list stops the call before
        /// the function id is fetched.
        /// </summary>
        private static int SpecialMonsterUseSpecialSkillTrigger(ILuaState lua)
        {
            int id = lua.ToInteger(1);

            var monsterId = new List<int>();

            string str = lua.ToString(2);

            string[] strArray = str.Split(',');
            for (int i = 0; i < strArray.Length; i++)
            {
                monsterId.Add(Convert.ToInt32(strArray[i]));
            }

            int funID = CoroutineScriptManager.GetSingleton().GetFunID(lua);

            SpecialMonsterUseSpecialSkillTrigger ct = new SpecialMonsterUseSpecialSkillTrigger(TriggerStateType.SpecialMonsterUseSpecialSkill, funID, id, monsterId);
            StateTriggerMgr.GetSingleton().Register(ct);

            return 0;
        }

        /// <summary>
        /// Argument 1 is an integer id, argument 2 a byte-packed name rebuilt the same way as in
        /// SelectWuJiangJiHuoTrigger.
        /// </summary>
        private static int SelectMonsterJiHuoTrigger(ILuaState lua)
        {
            int id = lua.ToInteger(1);

            string name = lua.ToString(2);
            byte[] bytes = new byte[name.Length];
            for (int i = 0; i < name.Length; i++)
            {
                bytes[i] = (byte)name[i];
            }
            name = System.Text.Encoding.UTF8.GetString(bytes);

            int funID = CoroutineScriptManager.GetSingleton().GetFunID(lua);

            SelectMonsterJiHuoTrigger ct = new SelectMonsterJiHuoTrigger(TriggerStateType.SelectMonsterJiHuo, funID, id, name);
            StateTriggerMgr.GetSingleton().Register(ct);

            return 0; 
        }     

        /// <summary>
        /// One integer argument, stored with the function id.
        /// </summary>
        private static int WuJiangBuffedTrigger(ILuaState lua)
        {
            int id = lua.ToInteger(1);
             
            int funID = CoroutineScriptManager.GetSingleton().GetFunID(lua);

            WuJiangBuffedTrigger ct = new WuJiangBuffedTrigger(TriggerStateType.WuJiangBuffed, funID, id);
            StateTriggerMgr.GetSingleton().Register(ct);

            return 0;
        }

        /// <summary>
        /// Two integer arguments, id then buffId, passed to the constructor in that order.
        /// </summary>
        private static int MonsterBuffedTrigger(ILuaState lua)
        {
            int id = lua.ToInteger(1);

            int buffId = lua.ToInteger(2);

            int funID = CoroutineScriptManager.GetSingleton().GetFunID(lua);

            MonsterBuffedTrigger ct = new MonsterBuffedTrigger(TriggerStateType.MonsterBuffed, funID, id, buffId);
            StateTriggerMgr.GetSingleton().Register(ct);

            return 0;
        }

        /// <summary>
        /// Three arguments: an integer id, a comma-separated list parsed into wuJiangId, and a
        /// boolean.
        /// </summary>
        private static int SpecialWuJiangUseSpecialSkillTrigger(ILuaState lua)
        {
            int id = lua.ToInteger(1);

            List<int> wuJiangId = new List<int>();

            string str = lua.ToString(2);

            string[] strArray = str.Split(',');
            for (int i = 0; i < strArray.Length; i++)
            {
                wuJiangId.Add(Convert.ToInt32(strArray[i]));
            }

            // ToBoolean follows Lua truthiness: only nil and false give false, so a script passing
            // 0 gets true.
            bool need = lua.ToBoolean(3);

            int funID = CoroutineScriptManager.GetSingleton().GetFunID(lua);

            SpecialWuJiangUseSpecialSkillTrigger ct = new SpecialWuJiangUseSpecialSkillTrigger(TriggerStateType.SpecialWuJiangUseSpecialSkill, funID, id, wuJiangId, need);
            StateTriggerMgr.GetSingleton().Register(ct);

            return 0;
        }

        /// <summary>
        /// Argument 1 is a byte-packed name, argument 2 a userdata object.
        /// </summary>
        private static int SelectSpecialWuJiangJiHuoTrigger(ILuaState lua)
        {
            string name = lua.ToString(1);
            byte[] bytes = new byte[name.Length];
            for (int i = 0; i < name.Length; i++)
            {
                bytes[i] = (byte)name[i];
            }
            name = System.Text.Encoding.UTF8.GetString(bytes);

            // The as cast gives null when the userdata is not a WuJiang, and the trigger is still
            // registered with that null.
            WuJiang wuJiang = (lua.ToUserData(2) as WuJiang);

            int id = CoroutineScriptManager.GetSingleton().GetFunID(lua);

            SelectSpecialWuJiangJiHuoTrigger ct = new SelectSpecialWuJiangJiHuoTrigger(TriggerStateType.SelectSpecialWuJiangJiHuo, id, name, wuJiang);
            StateTriggerMgr.GetSingleton().Register(ct);

            return 0;
        }

        /// <summary>
        /// No script arguments.
        /// </summary>
        private static int TargetJiHuoTrigger(ILuaState lua)
        {
            int id = CoroutineScriptManager.GetSingleton().GetFunID(lua);

            TargetJiHuoTrigger ct = new TargetJiHuoTrigger(TriggerStateType.TargetJiHuo, id);
            StateTriggerMgr.GetSingleton().Register(ct);

            return 0;
        }

        private static int CanFightTrigger(ILuaState lua)
        {
            int id = CoroutineScriptManager.GetSingleton().GetFunID(lua);

            CanFightTrigger ct = new CanFightTrigger(TriggerStateType.CanFight, id);
            StateTriggerMgr.GetSingleton().Register(ct);

            return 0;
        }

        private static int AllBeginFightFinishTrigger(ILuaState lua)
        {
            int id = CoroutineScriptManager.GetSingleton().GetFunID(lua);

            AllBeginFightFinishTrigger ct = new AllBeginFightFinishTrigger(TriggerStateType.AllBeginFightFinish, id);
            StateTriggerMgr.GetSingleton().Register(ct);

            return 0;
        }

        /// <summary>
        /// Arguments are two integers, v and v2, and a distance read as float, passed in that
        /// order.
        /// </summary>
        private static int UnitDistanceTrigger(ILuaState lua)
        {
            int v = lua.ToInteger(1);

            int v2 = lua.ToInteger(2);

            var dis = (float)(lua.ToNumber(3));

            int funID = CoroutineScriptManager.GetSingleton().GetFunID(lua);

            UnitDistanceTrigger ct = new UnitDistanceTrigger(TriggerStateType.UnitDistance, funID, v, v2, dis);
            StateTriggerMgr.GetSingleton().Register(ct);

            return 0;
        }

        /// <summary>
        /// Two integer arguments, id and pos.
        /// </summary>
        private static int WuJiangSkillValidTrigger(ILuaState lua)
        {
            int id = lua.ToInteger(1);

            int pos = lua.ToInteger(2);

            int funID = CoroutineScriptManager.GetSingleton().GetFunID(lua);

            WuJiangSkillValidTrigger ct = new WuJiangSkillValidTrigger(TriggerStateType.WuJiangSkillValid, funID, id, pos);
            StateTriggerMgr.GetSingleton().Register(ct);

            return 0;
        }

        /// <summary>
        /// No script arguments; the same holds for MapLoadFinishTrigger and CanChangWuJiangTrigger
        /// below.
        /// </summary>
        private static int BattleFinishTrigger(ILuaState lua)
        {
            int id = CoroutineScriptManager.GetSingleton().GetFunID(lua);

            BattleFinishTrigger ct = new BattleFinishTrigger(TriggerStateType.BattleFinish, id);
            StateTriggerMgr.GetSingleton().Register(ct);

            return 0;
        }

        private static int MapLoadFinishTrigger(ILuaState lua)
        {
            int id = CoroutineScriptManager.GetSingleton().GetFunID(lua);

            MapLoadFinishTrigger ct = new MapLoadFinishTrigger(TriggerStateType.MapLoadFinish, id);
            StateTriggerMgr.GetSingleton().Register(ct);

            return 0;
        }

        private static int CanChangWuJiangTrigger(ILuaState lua)
        {
            int id = CoroutineScriptManager.GetSingleton().GetFunID(lua);

            CanChangWuJiangTrigger ct = new CanChangWuJiangTrigger(TriggerStateType.CanChangWuJiang, id);
            StateTriggerMgr.GetSingleton().Register(ct);

            return 0;
        }

        /// <summary>
        /// Same first three arguments as UnitDistanceTrigger, plus an integer pos in argument 4.
        /// </summary>
        private static int UnitDistanceAndSkillValidTrigger(ILuaState lua)
        {
            int v = lua.ToInteger(1);

            int v2 = lua.ToInteger(2);

            var dis = (float)(lua.ToNumber(3));

            int pos = lua.ToInteger(4);

            int funID = CoroutineScriptManager.GetSingleton().GetFunID(lua);

            UnitDistanceAndSkillValidTrigger ct = new UnitDistanceAndSkillValidTrigger(TriggerStateType.UnitDistanceAndSkillValid, funID, v, v2, dis, pos);
            StateTriggerMgr.GetSingleton().Register(ct);

            return 0;
        }

        /// <summary>
        /// One integer argument, mId.
        /// </summary>
        private static int MonsterBeHitTrigger(ILuaState lua)
        {
            var mId = lua.ToInteger(1);

            int funID = CoroutineScriptManager.GetSingleton().GetFunID(lua);

            MonsterBeHitTrigger ct = new MonsterBeHitTrigger(TriggerStateType.MonsterBeHit, funID, mId);
            StateTriggerMgr.GetSingleton().Register(ct);

            return 0;
        }

        private static int NoTouchTrigger(ILuaState lua)
        {         
            int funID = CoroutineScriptManager.GetSingleton().GetFunID(lua);

            NoTouchTrigger ct = new NoTouchTrigger(TriggerStateType.MonsterBeHit, funID);
            StateTriggerMgr.GetSingleton().Register(ct);

            return 0;
        }

        /// <summary>
        /// GetFunID runs before the arguments are read here; argument 1 is an integer and argument
        /// 2 a number narrowed to float.
        /// </summary>
        private static int SelectMonsterBloodTrigger(ILuaState lua)
        {
            int id = CoroutineScriptManager.GetSingleton().GetFunID(lua);

            int v = lua.ToInteger(1);

            var rate = (float)(lua.ToNumber(2));

            SelectMonsterBloodTrigger ct = new SelectMonsterBloodTrigger(TriggerStateType.SelectMonsterBlood, id, v, rate);
            StateTriggerMgr.GetSingleton().Register(ct);

            return 0;
        }

        /// <summary>
        /// Variable-length call: arguments 1 and 2 are integers c and level, argument 3 is a count
        /// p, and the next p arguments are numbers collected into plist.
        /// </summary>
        private static int FenShengBOSSBloodTrigger(ILuaState lua)
        {
            int funID = CoroutineScriptManager.GetSingleton().GetFunID(lua);

            var c = lua.ToInteger(1);
            var level = lua.ToInteger(2);
            var p = lua.ToInteger(3);
            var plist = new List<float>();
            // Example: a call (c, level, 3, 0.75, 0.5, 0.25) reads stack slots 4, 5 and 6, giving
            // plist = [0.75, 0.5, 0.25]; a count of 0 or less skips the loop and leaves plist
            // empty.
            for( var i = 1; i <= p; ++i )
            {
                plist.Add((float)(lua.ToNumber(3+i)));
            }

            FenShengBOSSBloodTrigger ct = new FenShengBOSSBloodTrigger(TriggerStateType.FenShengBOSSBlood, funID, c, level, plist);
            StateTriggerMgr.GetSingleton().Register(ct);

            return 0;
        }

        /// <summary>
        /// One integer argument, pos, read after the function id.
        /// </summary>
        private static int AreaFinishTrigger(ILuaState lua)
        {
            int funID = CoroutineScriptManager.GetSingleton().GetFunID(lua);

            int pos = lua.ToInteger(1);

            AreaFinishTrigger ct = new AreaFinishTrigger(TriggerStateType.AreaFinish, funID, pos);
            StateTriggerMgr.GetSingleton().Register(ct);

            return 0;
        }
    }
}
