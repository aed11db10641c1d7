/*
 * Loads per-star equipment rows from KengWeiEquipmentStarUp.txt into a singleton dictionary keyed
 * by Star. Lookups return a row or just its attribute bonus. A star cap for a player level is
 * derived from each row's ZuZhiDengji. A separate check compares the star levels of the main
 * commander slot's equipment with a target.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using NetProto;



namespace PridaTec
{
    public class EquipMentStarUpCfg
    {
        public uint Star;
        public uint StarLevelLimt;
        public uint ZuZhiDengji;
        public uint ConsumeGold;
        public string GoodsId;
        public uint GoodsNum;
        public float ShuXingjiacheng;

        /// <summary>
        /// Token 0 is the "#" marker, and the next seven tokens fill the fields in declaration
        /// order. A negative number makes Convert.ToUInt32 throw OverflowException.
        /// </summary>
        public EquipMentStarUpCfg(string[] items)
        {
            int i = 1;
            Star = Convert.ToUInt32(items[i++]);
            StarLevelLimt = Convert.ToUInt32(items[i++]);
            ZuZhiDengji = Convert.ToUInt32(items[i++]);
            ConsumeGold = Convert.ToUInt32(items[i++]);
            GoodsId = Convert.ToString(items[i++]);
            GoodsNum = Convert.ToUInt32(items[i++]);
            ShuXingjiacheng = Convert.ToSingle(items[i++]);
        }

       

       
    }


    public class EquipMentStarUpCfgMgr : Singleton<EquipMentStarUpCfgMgr>
    {
        public Dictionary<uint, EquipMentStarUpCfg> StarUpcfgList
        {
            get { return EquipMentStarUpCfglist; }
        }
        private Dictionary<uint, EquipMentStarUpCfg> EquipMentStarUpCfglist = new Dictionary<uint, EquipMentStarUpCfg>();
        public EquipMentStarUpCfgMgr()
        {
            Stream fileStream = ResourceControl.ResourceManager.Open("GameData/KengWeiEquipmentStarUp.txt");
            StreamReader reader = new StreamReader(fileStream, System.Text.Encoding.UTF8);
            string strLine;
            while ((strLine = reader.ReadLine()) != null)
            {
                char[] splitter = { ' ', '\t' };
                string[] items = strLine.Split(splitter, StringSplitOptions.RemoveEmptyEntries);

                if (items.Length != 0 && "#" == items[0])
                {
                    EquipMentStarUpCfg item = new EquipMentStarUpCfg(items);
                    EquipMentStarUpCfglist[item.Star] = item;
                }
            }

            reader.Close();
            reader.Dispose();

            fileStream.Close();
            fileStream.Dispose();
        }

        /// <summary>
        /// A missing star gives null. A negative star wraps when cast to uint, e.g. -1 becomes
        /// 4294967295, and so also gives null.
        /// </summary>
        public EquipMentStarUpCfg GetEquipMentStarUpCfgByStar(int Star)
        {
            EquipMentStarUpCfg temEquipMentStarUpCfg = null;

            EquipMentStarUpCfglist.TryGetValue((uint)Star, out temEquipMentStarUpCfg);

            return temEquipMentStarUpCfg;
        }

        /// <summary>
        /// Star 0 returns 0 without a lookup. Any other star must be loaded, because the lookup
        /// result is dereferenced directly.
        /// </summary>
        public float GetEquipMentStarupJiaCheng(int star)
        {
            if (star == 0)
            {
                return 0;
            }

            EquipMentStarUpCfg temEquipMentStarUpCfg = null;

            EquipMentStarUpCfglist.TryGetValue((uint)star, out temEquipMentStarUpCfg);

            return temEquipMentStarUpCfg.ShuXingjiacheng;
        }

        /// <summary>
        /// Returns true only when the main commander slot exists, holds at least one piece of
        /// equipment, and every piece has star_level of at least star. For star 3 and levels 3, 4,
        /// 2, the third piece makes the result false.
        /// </summary>
        public bool IsCanStarUpByStarLimt(uint star)
        {
            KengWeiInfo temKengWeiInfo = null;
            temKengWeiInfo = PlayState.mainPlayer.GetKengWeiInfoByJob(eFormationJob.EFJ_MainCommander);

            if (temKengWeiInfo == null)
            {
                return false;
            }

            if (temKengWeiInfo.Equipments.Length == 0)
            {
                return false;
            }

            for (int i = 0; i < temKengWeiInfo.Equipments.Length; i++)
            {
                if (temKengWeiInfo.Equipments[i].star_level < star)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Takes the largest Star whose ZuZhiDengji is at most playerlevel and multiplies it by 30.
        /// Take rows (1, level 10), (2, level 20), (3, level 30) and playerlevel 25: curStep is 2
        /// and the result is 60. If no row qualifies, the result is 0.
        /// </summary>
        public int GetCurLevelMaxStars(uint playerlevel)
        {
            int curStep = 0;

            foreach (var item in this.EquipMentStarUpCfglist)
            {
                if (item.Value.ZuZhiDengji <= playerlevel)
                {
                    if (curStep < item.Key)
                    {
                        curStep = (int)item.Key;
                    }
                }
            }

            return curStep * 30;
        }

    }

}
