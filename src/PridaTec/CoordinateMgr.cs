/*
 * Loads position sets from GameData/CoordinateCfg.txt, one set per '#' row, and returns the set
 * for a given position count. Each CoordinateCfg splits its row into two lists of integer pairs in
 * column order: three pairs go into mLongDisPos and five into mShortDisPos.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ResourceControl;

namespace PridaTec
{
    public class CoordinateCfg
    {
        /// <summary>
        /// int 坐标身位数
        /// </summary>
        public int PosNum;
        public List<int[]> mLongDisPos = new List<int[]>();
        public List<int[]> mShortDisPos = new List<int[]>();

        /// <summary>
        /// A row is "#", then PosNum, then eight "x_y" tokens: the first three go to mLongDisPos
        /// and the other five to mShortDisPos.
        /// </summary>
        public CoordinateCfg(string[] items)
        {
            int index = 1;
            PosNum = System.Convert.ToInt32(items[index++]);
            // Each token fills a two-element array, e.g. "120_-40" becomes [120, -40]. A token
            // without '_' leaves the second value 0, and one with more than two parts throws
            // IndexOutOfRangeException.
            string[] vectorValue = items[index++].Split('_');
            int[] centerPos = new int[2];
            for (int i = 0; i < vectorValue.Length; i++)
            {
                centerPos[i] = int.Parse(vectorValue[i]);
            }
            mLongDisPos.Add(centerPos);
            vectorValue = items[index++].Split('_');
            int[] upRightPos = new int[2];
            for (int i = 0; i < vectorValue.Length; i++)
            {
                upRightPos[i] = int.Parse(vectorValue[i]);
            }
            mLongDisPos.Add(upRightPos);
            vectorValue = items[index++].Split('_');
            int[] upLeftPos = new int[2];
            for (int i = 0; i < vectorValue.Length; i++)
            {
                upLeftPos[i] = int.Parse(vectorValue[i]);
            }
            mLongDisPos.Add(upLeftPos);

            // From here on, the pairs go to the short-distance list.
            vectorValue = items[index++].Split('_');
            int[] leftPos = new int[2];
            for (int i = 0; i < vectorValue.Length; i++)
            {
                leftPos[i] = int.Parse(vectorValue[i]);
            }
            mShortDisPos.Add(leftPos);
            vectorValue = items[index++].Split('_');
            int[] upleft2Pos = new int[2];
            for (int i = 0; i < vectorValue.Length; i++)
            {
                upleft2Pos[i] = int.Parse(vectorValue[i]);
            }
            mShortDisPos.Add(upleft2Pos);
            vectorValue = items[index++].Split('_');
            int[] upright2Pos = new int[2];
            for (int i = 0; i < vectorValue.Length; i++)
            {
                upright2Pos[i] = int.Parse(vectorValue[i]);
            }
            mShortDisPos.Add(upright2Pos);
            vectorValue = items[index++].Split('_');
            int[] rightPos = new int[2];
            for (int i = 0; i < vectorValue.Length; i++)
            {
                rightPos[i] = int.Parse(vectorValue[i]);
            }
            mShortDisPos.Add(rightPos);
            vectorValue = items[index++].Split('_');
            int[] downright2Pos = new int[2];
            for (int i = 0; i < vectorValue.Length; i++)
            {
                downright2Pos[i] = int.Parse(vectorValue[i]);
            }
            mShortDisPos.Add(downright2Pos);
        }
    }

    public class CoordinateMgr : Singleton<CoordinateMgr>
    {
        private List<CoordinateCfg> mCoordinateCfg = new List<CoordinateCfg>();
        public CoordinateMgr()
        {

            Stream stream = ResourceManager.Open("GameData/CoordinateCfg.txt");
            StreamReader streamReader = new StreamReader(stream, Encoding.UTF8);
            string line;
            while ((line = streamReader.ReadLine()) != null)
            {
                char[] separator = new char[]
                {
        		' ',
        		'\t'
        	    };
                // Splits on spaces and tabs, so coordinate tokens must not contain spaces.
                string[] items = line.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length != 0 && "#" == items[0])
                {
                    CoordinateCfg cfg = new CoordinateCfg(items);
                    mCoordinateCfg.Add(cfg);
                }
            }

            streamReader.Close();
            streamReader.Dispose();
            stream.Close();
            stream.Dispose();
        }

        /// <summary>
        /// 根据人数返回坐标数据
        /// </summary>
        /// <param name="num">位置数</param>
        public CoordinateCfg GetCoordinateCfg(int num)
        {
            // Returns the first row whose PosNum matches, or null if none does; a later row with
            // the same PosNum is never returned.
            for (int i = 0; i < mCoordinateCfg.Count; i++)
            {
                if (num == mCoordinateCfg[i].PosNum)
                {
                    return mCoordinateCfg[i];
                }
            }

            return null;
        }
    }
}
