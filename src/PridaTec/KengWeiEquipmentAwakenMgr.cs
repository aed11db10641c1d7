/*
 * Loads a whitespace-separated table into KengWeiEquipmentAwaken rows keyed by pinzhi, and answers
 * lookups by pinzhi and equipment type. The constructor fills KengWeiEquipmentAwakenDic once.
 * GetGoods and GetUpgrade pick the per-type member of a row, and GetAllAttri combines GetUpgrade
 * with per-pinzhi values from KengWeiEquipmentJinJieMgr. GetInfo reports a missing key with a
 * logged error and returns null. GetGoods, GetUpgrade and GetAllAttri read the dictionary by
 * indexer, so they throw on an absent pinzhi.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace PridaTec
{
    public class KengWeiEquipmentAwakenMgr : Singleton<KengWeiEquipmentAwakenMgr>
    {
        /// <summary>
        /// Filled only by the constructor; a later row with the same pinzhi replaces an earlier
        /// one.
        /// </summary>
        public Dictionary<int, KengWeiEquipmentAwaken> KengWeiEquipmentAwakenDic = new Dictionary<int, KengWeiEquipmentAwaken>(); 
        public KengWeiEquipmentAwakenMgr()
        {
            Stream fs = ResourceControl.ResourceManager.Open("GameData/KengWeiEquipmentAwaken.txt");
            StreamReader streamReader = new StreamReader(fs, Encoding.UTF8);
            string strLine;
            while ((strLine = streamReader.ReadLine()) != null)
            {
                char[] splitArray = { ' ', '\t' };
                // Runs of spaces and tabs count as one separator, so blank lines give zero items
                // and are skipped. Only rows whose first token is exactly "#" become data, and
                // that token stays in items for the row constructor.
                string[] items = strLine.Split(splitArray, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length == 0)
                    continue;
                if ("#" == items[0])
                {
                    KengWeiEquipmentAwaken table = new KengWeiEquipmentAwaken(items);
                    KengWeiEquipmentAwakenDic[table.pinzhi] = table;
                }
            }
            streamReader.Close();
            streamReader.Dispose();
            fs.Close();
            fs.Dispose();
        }
        public KengWeiEquipmentAwaken  GetInfo(int pinzhi)
        {
            if (!KengWeiEquipmentAwakenDic.ContainsKey(pinzhi))
            {
                UnityEngine.Debug.LogError("not find the key in KengWeiEquipmentAwaken.txt");
                return null;
            }
            return KengWeiEquipmentAwakenDic[pinzhi];
        }
        public Dictionary<int, string[]> GetGoods(int kengweiIndex, int pinzhi, NetProto.EEquipmentType type)
        {
            Dictionary<int, string[]> result = new Dictionary<int, string[]>();
            // Indexer lookup: a pinzhi missing from the table throws KeyNotFoundException.
            KengWeiEquipmentAwaken tempObj = KengWeiEquipmentAwakenDic[pinzhi];
            switch (type)
            {
                case NetProto.EEquipmentType.E_ET_WEAPON:
                    // kengweiIndex is 1-based while the per-type maps are keyed from 0, so slot 1
                    // reads key 0. A failed TryGetValue sets result to null, which the return
                    // below replaces.
                    tempObj.WeaponJuexingGoods.TryGetValue(kengweiIndex - 1, out result);
                    break;
                case NetProto.EEquipmentType.E_ET_HAT:
                    tempObj.HatJuexingGoods.TryGetValue(kengweiIndex - 1, out result);
                    break;
                case NetProto.EEquipmentType.E_ET_TOPCOAT:
                    tempObj.CoatJuexingGoods.TryGetValue(kengweiIndex - 1, out result);
                    break;
                case NetProto.EEquipmentType.E_ET_SHOE:
                    tempObj.ShoseJuexingGoods.TryGetValue(kengweiIndex - 1, out result);
                    break;
                case NetProto.EEquipmentType.E_ET_RING:
                    tempObj.RingJuexingGoods.TryGetValue(kengweiIndex - 1, out result);
                    break;
                case NetProto.EEquipmentType.E_ET_ORNAMENT:
                    tempObj.AccJuexingGoods.TryGetValue(kengweiIndex - 1, out result);
                    break;
                // Unlisted types keep the empty dictionary created above.
                default:
                    break;
            }
            // Callers always get a non-null dictionary, which is empty when the slot or type has
            // no entry.
            return result ?? new Dictionary<int, string[]>();
        }
        public string[] GetUpgrade(int pinzhi, NetProto.EEquipmentType type)
        {
            // Returned unchanged for types outside the six cases: a two-element array whose
            // entries are null.
            string[] resultArray = new string[2];
            switch (type)
            {
                case NetProto.EEquipmentType.E_ET_WEAPON:
                    resultArray = KengWeiEquipmentAwakenDic[pinzhi].WeapenUpgrade;
                    break;
                case NetProto.EEquipmentType.E_ET_HAT:
                    resultArray = KengWeiEquipmentAwakenDic[pinzhi].HatUpgrade;
                    break;
                case NetProto.EEquipmentType.E_ET_TOPCOAT:
                    resultArray = KengWeiEquipmentAwakenDic[pinzhi].CoatUpgrade;
                    break;
                case NetProto.EEquipmentType.E_ET_SHOE:
                    resultArray = KengWeiEquipmentAwakenDic[pinzhi].ShoeUpgrade;
                    break;
                case NetProto.EEquipmentType.E_ET_RING:
                    resultArray = KengWeiEquipmentAwakenDic[pinzhi].RingUpgrade;
                    break;
                case NetProto.EEquipmentType.E_ET_ORNAMENT:
                    resultArray = KengWeiEquipmentAwakenDic[pinzhi].ACCUpgrade;
                    break;
                default:
                    break;
            }
            return resultArray;
        }

        public float GetAllAttri(int pinzhi,NetProto.EEquipmentType type ,int jinjie,int curpinzhi)
        {
            // The upgrade row is looked up at curpinzhi - 1. Element 1 of that row is the starting
            // value, and element 0 picks the attribute (1-5, as GetAttriAddValue indexes it).
            float result = float.Parse(GetUpgrade(curpinzhi -1, type)[1]);
            int type1 = int.Parse(GetUpgrade(curpinzhi - 1, type)[0]);
            // Only i from curpinzhi to pinzhi contribute. Each fully passed pinzhi adds its
            // per-step value times that row's jinjieNum, and the final pinzhi adds it times
            // jinjie. Example: curpinzhi 2, pinzhi 3, jinjie 2 gives base + add(2) * jinjieNum(2)
            // + add(3) * 2. If pinzhi < curpinzhi, only the base is returned.
            for (int i = 1; i <= pinzhi; i++)
            {
                if (i >= curpinzhi)
                {
                    result += Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetAttriAddValue(i, type1) * (i == pinzhi ? jinjie : Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetKengWeiEquipmentJinJieInfo(i).jinjieNum);
                }
            }
            return result;
        }
    }
}
