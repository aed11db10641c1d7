/*
 * Parses one row of equipment upgrade config into a grade, a gold cost, a level limit and six
 * five-float attribute-bonus arrays, one per equipment slot. Token 0 is the "#" marker and tokens
 * 1 and 2 are grade and gold. Tokens 3 to 8 are the slot bonus columns and token 9 is the level
 * limit, so a row needs ten tokens.
 */
using UnityEngine;
using System;


namespace PridaTec
{
    public class EquipmentUpgradeCfg
    {
        public uint EquipmentGrade;

        public uint ConsumeGold;
        public int LevelLimit;

        public float Attack;

        public float SpellPower;

        public float Armor;

        public float SpellResistance;
        public float Hp;


        public float[] mWeapenUpgrade = new float[5];      //武器的属性加成,位置分别是武器的Attack, SpellPower, Armor, SpellResistance, Hp


        /// <summary>
        /// Filled the same way as mWeapenUpgrade, from the hat column. The following arrays take
        /// the coat, shoe, ring and accessory columns.
        /// </summary>
        public float[] mHatUpgrade = new float[5];

        public float[] mCoatUpgrade = new float[5];

        public float[] mShoeUpgrade = new float[5];

        public float[] mRingUpgrade = new float[5];
        public float[] mACCUpgrade = new float[5];


        public EquipmentUpgradeCfg(string[] items)
        {

            int i = 1;
            EquipmentGrade = Convert.ToUInt32(items[i++]);
            // Convert.ToUInt32 throws OverflowException on a negative grade or gold value.
            ConsumeGold = Convert.ToUInt32(items[i++]);

            String strWeaponUpgrade = items[i++];
            String strHatUpgrade = items[i++];
            String strCoatUpgrade = items[i++];
            String strShoeUpgrade = items[i++];
            String strRingUpgrade = items[i++];
            String strACCUpgrade = items[i++];
            LevelLimit = Convert.ToInt32(items[i++]);

           
            //武器的升级属性加成
            if (strWeaponUpgrade != "0")
            {
                String[] strWeaponNeedList = strWeaponUpgrade.Split('_');
                for (int i1 = 0; i1 < strWeaponNeedList.Length; i1++)
                {
                    mWeapenUpgrade[i1] = float.Parse(strWeaponNeedList[i1]);
                }

            }
            //头盔的升级属性加成

            if (strHatUpgrade != "0")
            {
                String[] strHatNeedList = strHatUpgrade.Split('_');

                for (int i1 = 0; i1 < strHatNeedList.Length; i1++)
                {
                    mHatUpgrade[i1] = float.Parse(strHatNeedList[i1]);
                }
            }
            //衣服的升级属性加成

            if (strCoatUpgrade != "0")
            {
                String[] strCoatNeedList = strCoatUpgrade.Split('_');

                for (int i1 = 0; i1 < strCoatNeedList.Length; i1++)
                {
                    mCoatUpgrade[i1] = float.Parse(strCoatNeedList[i1]);
                }
            }
            //鞋子的升级属性加成

            if (strShoeUpgrade != "0")
            {
                String[] strShoeNeedList = strShoeUpgrade.Split('_');

                for (int i1 = 0; i1 < strShoeNeedList.Length; i1++)
                {
                    mShoeUpgrade[i1] = float.Parse(strShoeNeedList[i1]);
                }
            }

            //首饰的升级属性加成
            if (strRingUpgrade != "0")
            {
                String[] strRingNeedList = strRingUpgrade.Split('_');

                for (int i1 = 0; i1 < strRingNeedList.Length; i1++)
                {
                    mRingUpgrade[i1] = float.Parse(strRingNeedList[i1]);
                }
            }

            // The accessory column, handled the same way as the slots above.
            if (strACCUpgrade != "0")
            {
                String[] strAccNeedList = strACCUpgrade.Split('_');

                for (int i1 = 0; i1 < strAccNeedList.Length; i1++)
                {
                    mACCUpgrade[i1] = float.Parse(strAccNeedList[i1]);
                }
            }

            

        }


       
    }

   



}
