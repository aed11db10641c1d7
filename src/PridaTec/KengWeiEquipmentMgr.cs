/*
 * Loads every "#" line of the equipment file into KengWeiEquipment objects when the singleton is
 * created. Each row is indexed by id, kept in file order, and indexed again by a composite slot,
 * quality and type key. The finder methods either look up one of the dictionaries or scan the list
 * for the first match.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using NetProto;


namespace PridaTec
{
    public class KengWeiEquipmentMgr : Singleton<KengWeiEquipmentMgr>
    {
        public Dictionary<string, KengWeiEquipment> KengWeiEquipmentDic = new Dictionary<string, KengWeiEquipment>();
        public List<KengWeiEquipment> EquipmentList = new List<KengWeiEquipment>();

        //kengwei_index + PinZhi + EquipType  ----- keng index value
        public Dictionary<string, KengWeiEquipment> mKengWeiEquipMentChuShiShuXing = new Dictionary<string, KengWeiEquipment>();
        public KengWeiEquipmentMgr()
        {
            Stream sFile = ResourceControl.ResourceManager.Open("GameData/KengWeiEquipment.txt");
            StreamReader stRD = new StreamReader(sFile, System.Text.Encoding.UTF8);
            EquipmentList.Clear();
            string sLine;
            while ((sLine = stRD.ReadLine()) != null)
            {
                char[] sep = { '\t', ' ' };
                string[] items = sLine.Split(sep, System.StringSplitOptions.RemoveEmptyEntries);
                if ((items.Length != 0) && "#" == items[0])
                {
                    KengWeiEquipment config = new KengWeiEquipment(items);
                    KengWeiEquipmentDic[config.id] = config;
                    EquipmentList.Add(config);
                    // The quality enum is formatted through its ToString while the type is cast to
                    // int, so slot 2, PinZhi.Blue and type 3 give the key "2Blue3"; callers of
                    // GetChuShiShuXingForUnLock must build the key the same way. A later row with
                    // the same key replaces the earlier one.
                    string strkey = string.Format("{0}{1}{2}", config.kengwei_index, config.pinzhi, (int)config.type);

                    mKengWeiEquipMentChuShiShuXing[strkey] = config;
                }
            }
            stRD.Close();
            stRD.Dispose();
            sFile.Close();
            sFile.Dispose();
        }

        /// <summary>
        /// Logs an error and returns null for an unknown id.
        /// </summary>
        public KengWeiEquipment GetKengWeiEquipmentInfo(string id)
        {
            if (!KengWeiEquipmentDic.ContainsKey(id))
            {
                Debug.LogError("the key not find in KengWeiEquipment.txt");
                return null;
            }
            return KengWeiEquipmentDic[id];
        }
        //根据职业，装备种类和品质获得镇守府初始装备的id
        public string GetHsInitEquipment(int HsJob, int Pinzhi, int Eqtype)
        {
            // Returns the id of the first listed row matching slot, quality and type, or an empty
            // string when none matches.
            for (int i = 0; i < EquipmentList.Count; i++)
            {
                if (EquipmentList[i].kengwei_index == HsJob && EquipmentList[i].pinzhi == (PinZhi)Pinzhi && EquipmentList[i].type == (EEquipmentType)Eqtype)
                {
                    return EquipmentList[i].id;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns null when no row was stored under that key.
        /// </summary>
        public KengWeiEquipment GetChuShiShuXingForUnLock(string info)
        {
            if (mKengWeiEquipMentChuShiShuXing.ContainsKey(info))
            {
                return mKengWeiEquipMentChuShiShuXing[info];
            }
            return null;
        }


        /// <summary>
        /// Same match as GetHsInitEquipment, but it returns the whole row or null; the parameters
        /// come in a different order, with type before quality.
        /// </summary>
        public KengWeiEquipment GetKengWeiEquipName(int kengweiindex, int equipindex, int pinzhi)
        {
            for (int i = 0; i < EquipmentList.Count; i++)
            {
                if (EquipmentList[i].kengwei_index == kengweiindex && (int)EquipmentList[i].type == equipindex&&(int)EquipmentList[i].pinzhi==pinzhi)
                {
                    return EquipmentList[i];
                }
            }
            return null;
        }
    }
}
