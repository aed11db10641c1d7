/*
 * Loads thirteen settings from the tab-separated GameData/AHCfg.txt when the singleton is built.
 * The constructor queues the second column of each row that has at least two non-empty fields,
 * then assigns the fields strictly in queue order, so row order, not any key text, decides which
 * value lands in which field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ResourceControl;

namespace PridaTec
{
    public class AHCfg : Singleton<AHCfg>
    {
        public int NumByPage;
        public int JiajiaXishu;
        public int YikoujiaXishu;
        public int Shouxufei;
        public int PaimaiUnitNum;
        public int MaxPaimaiUnit;

        public int PaimaiSave;
        public string PaimaiType;
        public string PaimaiUnitPrice;

        public int ChakanCD;
        public int MaxTime;
        public int LongTime;
        public int ShortTime;

        public AHCfg()
        {
            Stream fileStream = ResourceManager.Open("GameData/AHCfg.txt");
            StreamReader str = new StreamReader(fileStream, Encoding.UTF8);
            Queue<string> allItems = new Queue<string>();

            string content;
            char[] split = { '\t' };
            while ((content = str.ReadLine()) != null)
            {
                // RemoveEmptyEntries collapses repeated tabs, so "NumByPage\t\t20" still gives
                // "20" at index 1. A row that starts with a tab shifts everything left: "\t20\tx"
                // yields "x".
                string[] tempItems = content.Split(split, StringSplitOptions.RemoveEmptyEntries);
                if (tempItems.Length < 2)
                {
                    continue;
                }
                allItems.Enqueue(tempItems[1]);
            }

            str.Close();
            str.Dispose();
            fileStream.Close();
            fileStream.Dispose();

            // Dequeue order must match row order. Fewer than thirteen usable rows makes Dequeue
            // throw InvalidOperationException, and a non-numeric int value makes Convert.ToInt32
            // throw FormatException. Rows after the thirteenth are ignored.
            NumByPage = Convert.ToInt32(allItems.Dequeue());
            JiajiaXishu = Convert.ToInt32(allItems.Dequeue());
            YikoujiaXishu = Convert.ToInt32(allItems.Dequeue());
            Shouxufei = Convert.ToInt32(allItems.Dequeue());
            PaimaiUnitNum = Convert.ToInt32(allItems.Dequeue());
            MaxPaimaiUnit = Convert.ToInt32(allItems.Dequeue());
            PaimaiSave = Convert.ToInt32(allItems.Dequeue());
            PaimaiType = allItems.Dequeue();
            PaimaiUnitPrice = allItems.Dequeue();
            ChakanCD = Convert.ToInt32(allItems.Dequeue());
            MaxTime = Convert.ToInt32(allItems.Dequeue());
            LongTime = Convert.ToInt32(allItems.Dequeue());
            ShortTime = Convert.ToInt32(allItems.Dequeue());
        }
    }
}
