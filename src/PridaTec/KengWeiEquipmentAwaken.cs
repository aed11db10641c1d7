/*
 * Holds one awakening row: quality, level limit, cost, and for each of six equipment slots a
 * nested goods table and an upgrade pair, all decoded from text fields. Each goods field splits on
 * ';' into numbered groups, each group splits on '|' into numbered entries, and each entry splits
 * on '_' into raw string parts that stay unparsed. The text "0" in any of these fields means
 * nothing is set for that slot.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PridaTec {
    public class KengWeiEquipmentAwaken
    {
        public int pinzhi;
        public int levelLimit;
        public int needMoney;

        /// <summary>
        /// The outer key is the group's position in the ';' list and the inner key is the entry's
        /// position in the '|' list, both counting from 0; a slot set to "0" leaves its table
        /// empty.
        /// </summary>
        public Dictionary<int, Dictionary<int, string[]>> WeaponJuexingGoods = new Dictionary<int, Dictionary<int, string[]>>();
        public Dictionary<int, Dictionary<int, string[]>> HatJuexingGoods = new Dictionary<int, Dictionary<int, string[]>>();
        public Dictionary<int, Dictionary<int, string[]>> CoatJuexingGoods = new Dictionary<int, Dictionary<int, string[]>>();
        public Dictionary<int, Dictionary<int, string[]>> ShoseJuexingGoods = new Dictionary<int, Dictionary<int, string[]>>();
        public Dictionary<int, Dictionary<int, string[]>> RingJuexingGoods = new Dictionary<int, Dictionary<int, string[]>>();
        public Dictionary<int, Dictionary<int, string[]>> AccJuexingGoods = new Dictionary<int, Dictionary<int, string[]>>();

        /// <summary>
        /// Starts as a two-element array of nulls and stays that way when the field is "0";
        /// otherwise it becomes whatever the '_' split yields, of any length.
        /// </summary>
        public string[] WeapenUpgrade = new string[2];
        public string[] HatUpgrade = new string[2];
        public string[] CoatUpgrade = new string[2];
        public string[] ShoeUpgrade = new string[2];
        public string[] RingUpgrade = new string[2];
        public string[] ACCUpgrade = new string[2];


        /// <summary>
        /// Reads fifteen tokens after the "#" marker in a fixed order: three integers, then six
        /// goods fields and six upgrade fields, each six in the order weapon, hat, coat, shoe,
        /// ring, accessory, matching the fields they fill.
        /// </summary>
        public KengWeiEquipmentAwaken(string[] items)
        {
            int index = 1;
            pinzhi = int.Parse(items[index++]);
            levelLimit = int.Parse(items[index++]);
            needMoney = int.Parse(items[index++]);
            string WJuexingGoods = items[index++];
            string hJuexingGoods = items[index++];
            string c = items[index++];
            string s = items[index++];
            string r = items[index++];
            string a = items[index++];
            string WUpgrade = items[index++];
            string hUpgrade = items[index++];
            string cUpgrade = items[index++];
            string sUpgrade = items[index++];
            string rUpgrade = items[index++];
            string aUpgrade = items[index++];
            // Example: "1_101_5|2_3_10;1_102_8" gives group 0 with entries ["1","101","5"] and
            // ["2","3","10"], and group 1 with the single entry ["1","102","8"].
            if (WJuexingGoods != "0")
            {
                string[] wgoods1 = WJuexingGoods.Split(';');
                for (int count1 = 0; count1 < wgoods1.Length; count1++)
                {
                    string[] wgoods2 = wgoods1[count1].Split('|');
                    Dictionary<int, string[]> goods = new Dictionary<int, string[]>();
                    for (int count2 = 0; count2 < wgoods2.Length; count2++)
                    {
                        // Split keeps empty parts, so "1__5" yields three parts with an empty
                        // middle, and an empty group between two ';' becomes one entry holding a
                        // single empty string.
                        goods[count2] = wgoods2[count2].Split('_');
                    }
                    WeaponJuexingGoods[count1] = goods;
                }
            }

            // Decoded the same way as the weapon field, into the hat table.
            if (hJuexingGoods != "0")
            {
                string[] hgoods1 = hJuexingGoods.Split(';');
                for (int count1 = 0; count1 < hgoods1.Length; count1++)
                {
                    string[] hgoods2 = hgoods1[count1].Split('|');
                    Dictionary<int, string[]> goods = new Dictionary<int, string[]>();
                    for (int count2 = 0; count2 < hgoods2.Length; count2++)
                    {
                        goods[count2] = hgoods2[count2].Split('_');
                    }
                    HatJuexingGoods[count1] = goods;
                }
            }

            // c feeds the coat table, s the shoe table, r the ring table and a the accessory
            // table, each decoded the same way as the weapon field.
            if (c != "0")
            {
                string[] cgoods1 = c.Split(';');
                for (int count1 = 0; count1 < cgoods1.Length; count1++)
                {
                    string[] cgoods2 = cgoods1[count1].Split('|');
                    Dictionary<int, string[]> goods = new Dictionary<int, string[]>();
                    for (int count2 = 0; count2 < cgoods2.Length; count2++)
                    {
                        goods[count2] = cgoods2[count2].Split('_');
                    }
                    CoatJuexingGoods[count1] = goods;
                }
            }

            if (s != "0")
            {
                string[] sgoods1 = s.Split(';');
                for (int count1 = 0; count1 < sgoods1.Length; count1++)
                {
                    string[] sgoods2 = sgoods1[count1].Split('|');
                    Dictionary<int, string[]> goods = new Dictionary<int, string[]>();
                    for (int count2 = 0; count2 < sgoods2.Length; count2++)
                    {
                        goods[count2] = sgoods2[count2].Split('_');
                    }
                    ShoseJuexingGoods[count1] = goods;
                }
            }

            if (r != "0")
            {
                string[] rgoods1 = r.Split(';');
                for (int count1 = 0; count1 < rgoods1.Length; count1++)
                {
                    string[] rgoods2 = rgoods1[count1].Split('|');
                    Dictionary<int, string[]> goods = new Dictionary<int, string[]>();
                    for (int count2 = 0; count2 < rgoods2.Length; count2++)
                    {
                        goods[count2] = rgoods2[count2].Split('_');
                    }
                    RingJuexingGoods[count1] = goods;
                }
            }

            if (a != "0")
            {
                string[] agoods1 = a.Split(';');
                for (int count1 = 0; count1 < agoods1.Length; count1++)
                {
                    string[] agoods2 = agoods1[count1].Split('|');
                    Dictionary<int, string[]> goods = new Dictionary<int, string[]>();
                    for (int count2 = 0; count2 < agoods2.Length; count2++)
                    {
                        goods[count2] = agoods2[count2].Split('_');
                    }
                    AccJuexingGoods[count1] = goods;
                }
            }

            // Example: "3_200" becomes ["3", "200"]; the text "0" leaves the default null pair.
            if (WUpgrade != "0")
            {
                WeapenUpgrade = WUpgrade.Split('_');
            }

            if (hUpgrade != "0")
            {
                HatUpgrade = hUpgrade.Split('_');
            }

            if (cUpgrade != "0")
            {
                CoatUpgrade = cUpgrade.Split('_');
            }

            if (sUpgrade != "0")
            {
                ShoeUpgrade = sUpgrade.Split('_');
            }

            if (rUpgrade != "0")
            {
                RingUpgrade = rUpgrade.Split('_');
            }

            if (aUpgrade != "0")
            {
                ACCUpgrade = aUpgrade.Split('_');
            }
        } 
    }
}
