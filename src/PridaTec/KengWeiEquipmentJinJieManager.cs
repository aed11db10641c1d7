/*
 * Loads the KengWeiEquipmentJinJie table keyed by pinzhi, and derives counts from it together with
 * the main player's formation slots read through PlayState.mainPlayer. Each row carries a per-step
 * attribute bonus list and a jinjieNum. GetAttriAddValue exposes one bonus, and the counting
 * methods combine jinjieNum sums with a fixed five per pinzhi. GetCanJinJieTimes bases its figure
 * on the player's level against each row's LevelLimit. GetCURinJieTimes bases its figure on the
 * pinzhi and jin_jie_level of equipment in slots 1 to 5.
 */
using System.Collections.Generic;
using UnityEngine;
namespace PridaTec
{
    public class KengWeiEquipmentJinJie
    {
        public int pinzhi;
        public int pinzhixianzhi;
        public int jinjieNum;
        public int needMoney;
        public string goodsID;
        public int needNum;
        public float addAttack;
        public float addSpell;
        public float addArmor;
        public float addSpellres;
        public float addHp;
        public int LevelLimit;
        public List<float> AttriAddValue = new List<float>(); 
        /// <summary>
        /// Tokens are read from index 1 because index 0 is the "#" marker; a row needs at least 13
        /// tokens or the indexer throws.
        /// </summary>
        public KengWeiEquipmentJinJie(string[] items)
        {
            int index = 1;
            {
                pinzhi = int.Parse(items[index++]);
                pinzhixianzhi = int.Parse(items[index++]);
                jinjieNum = int.Parse(items[index++]);
                needMoney = int.Parse(items[index++]);
                goodsID = items[index++];
                needNum = int.Parse(items[index++]);
                addAttack = float.Parse(items[index++]);
                addSpell = float.Parse(items[index++]);
                addArmor = float.Parse(items[index++]);
                addSpellres = float.Parse(items[index++]);
                addHp = float.Parse(items[index++]);
                LevelLimit = System.Convert.ToInt32(items[index++]);
                // Order matters: GetAttriAddValue maps type 1 to addAttack, 2 to addSpell, 3 to
                // addArmor, 4 to addSpellres and 5 to addHp.
                AttriAddValue.Add(addAttack);
                AttriAddValue.Add(addSpell);
                AttriAddValue.Add(addArmor);
                AttriAddValue.Add(addSpellres);
                AttriAddValue.Add(addHp);
                
            }
        }
    }
    public class KengWeiEquipmentJinJieMgr : Singleton<KengWeiEquipmentJinJieMgr>
    {
        public Dictionary<int, KengWeiEquipmentJinJie> KengWeiEquipmentJinJieDic = new Dictionary<int, KengWeiEquipmentJinJie>();
        public KengWeiEquipmentJinJieMgr()
        {
            System.IO.Stream fs = ResourceControl.ResourceManager.Open("GameData/KengWeiEquipmentJinJie.txt");
            System.IO.StreamReader streamReader = new System.IO.StreamReader(fs, System.Text.Encoding.UTF8);
            string strLine;
            while ((strLine = streamReader.ReadLine()) != null)
            {
                char[] splitArray = { ' ', '\t' };
                string[] items = strLine.Split(splitArray, System.StringSplitOptions.RemoveEmptyEntries);
                if (items.Length == 0)
                    continue;
                if ("#" == items[0])
                {
                    KengWeiEquipmentJinJie table = new KengWeiEquipmentJinJie(items);
                    // Keyed by the pinzhi column; a later duplicate replaces the earlier row.
                    KengWeiEquipmentJinJieDic[table.pinzhi] = table;
                }
            }
            streamReader.Close();
            streamReader.Dispose();
            fs.Close();
            fs.Dispose();
        }

        /// <summary>
        /// Returns one more than the largest pinzhi and is never less than 2: keys 1 to 5 give 6,
        /// and an empty table gives 2.
        /// </summary>
        public int GetMaxPinZhi()
        {
            int maxpinzhi = 1;
            foreach (KeyValuePair<int, KengWeiEquipmentJinJie> kengWei in KengWeiEquipmentJinJieDic)
            {
                if (kengWei.Value.pinzhi > maxpinzhi)
                {
                    maxpinzhi = kengWei.Value.pinzhi;
                }
            }
            return maxpinzhi+1;
        }
        public KengWeiEquipmentJinJie GetKengWeiEquipmentJinJieInfo(int pinzhi)
        {
            if (!KengWeiEquipmentJinJieDic.ContainsKey(pinzhi))
            {
                UnityEngine.Debug.LogError("not find the key in KengWeiEquipmentJinJie.txt");
                return null;
            }
            return KengWeiEquipmentJinJieDic[pinzhi];
        }
        //pinzhi ramk  type  1-5
        public float GetAttriAddValue(int pinzhi,int type)
        {
            if (!KengWeiEquipmentJinJieDic.ContainsKey(pinzhi))
            {
                return 0;
            }
            // A type outside 1-5 throws ArgumentOutOfRangeException from the list indexer; an
            // unknown pinzhi yields 0 instead.
            return KengWeiEquipmentJinJieDic[pinzhi].AttriAddValue[type - 1];
        }

        /// <summary>
        /// True only when the main commander slot exists, holds at least one equipment, and every
        /// equipment's pinzhi is at least pinzhilimit.
        /// </summary>
        public bool IsJinJieByPinZhiLimit(int pinzhilimit)
        {
            KengWeiInfo tempInfo = null;
            tempInfo = PlayState.mainPlayer.GetKengWeiInfoByJob(NetProto.eFormationJob.EFJ_MainCommander);
            if (tempInfo == null)
            {
                return false;
            }
            if (tempInfo.Equipments.Length == 0)
            {
                return false;
            }
            for (int i = 0; i < tempInfo.Equipments.Length; i++)
            {
                if ((int)tempInfo.Equipments[i].pinzhi < pinzhilimit)
                {
                    return false;
                }
            }
            return true;
        }

        public int GetCanJinJieTimes()
        {
            int pinzhi = 1;
            // Rows 1 to 5 must all exist or the indexer throws. Each row whose LevelLimit the
            // player meets moves pinzhi to the next row's pinzhi, capped at row 5, and the last
            // met row wins. With no row met, pinzhi stays 1.
            for (int i = 1; i < 6; i++)
            {
                if (PlayState.mainPlayer.Attribute.mLevel >= KengWeiEquipmentJinJieDic[i].LevelLimit)
                {
                    pinzhi = KengWeiEquipmentJinJieDic[i + 1 > 5 ? 5 : i + 1].pinzhi;
                }
            }
            int temptimes = 0;
            for (int i = 1; i <= pinzhi; i++)
            {
                temptimes +=  KengWeiEquipmentJinJieDic[i].jinjieNum;
            }
            // Example: rows 1 and 2 are met, so pinzhi is 3; with each jinjieNum 4 the sum is 12,
            // giving (3 * 5 + 12) * 30 = 810.
            return (pinzhi * (5)+temptimes) * 30;
        }

        /// <summary>
        /// Counts the steps below the given pinzhi: five per lower pinzhi plus their jinjieNum.
        /// Example: pinzhi 3 with jinjieNum 4 each gives 2 * 5 + 8 = 18; pinzhi 1 gives 0.
        /// </summary>
        private int GetjinjietimesByPinZhi(int pinzhi)
        {
            int temptimes = 0;
            for (int i = 1; i <= pinzhi - 1; i++)
            {
                temptimes += KengWeiEquipmentJinJieDic[i].jinjieNum;
            }
            return (pinzhi - 1) * (5) + temptimes;
        }
        public int GetCURinJieTimes()
        {
            int result = 0;
            for (int i = 1; i <= 5; i++)
            {
                // Jobs are taken by casting 1 to 5 to eFormationJob; empty slots return null and
                // are skipped.
                KengWeiInfo kengWeiInfo = PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)i);
                if (kengWeiInfo != null)
                {
                    for (int j = 0; j < kengWeiInfo.Equipments.Length; j++)
                    {
                        int pinzhi = (int)kengWeiInfo.Equipments[j].pinzhi;
                        // Each equipment adds the steps of its lower pinzhi plus its jin_jie_level
                        // within the current one.
                        result += (GetjinjietimesByPinZhi(pinzhi) + kengWeiInfo.Equipments[j].jin_jie_level);
                    }
                }
            }
            return result;
        }
    }
}
