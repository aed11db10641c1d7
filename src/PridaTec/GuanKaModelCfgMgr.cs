/*
 * Loads every chapter scene configuration once, when the singleton is built, from a tab-separated
 * text resource into a map keyed by chapter id. The first line is a header whose third to fifth
 * non-empty fields give the UI position, Euler rotation and scale. Each later line starting with
 * '#' becomes one GuanKaModelCfg.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using UnityEngine;

namespace PridaTec
{
    public class GuanKaModelCfgMgr : Singleton<GuanKaModelCfgMgr>
    {
        public Vector3 mGuanKaUIPos;
        public Quaternion mGuanKaUIRot;
        public Vector3 mGuanKaUIScale;
        public Dictionary<int, GuanKaModelCfg> mGuanKaModelCfg = new Dictionary<int, GuanKaModelCfg>();

        public GuanKaModelCfgMgr()
        {
            char[] charSeparator = new char[] { '\t' };
            Stream stream = ResourceControl.ResourceManager.Open("GameData/GuanKaModel.txt");
            StreamReader sr = new StreamReader(stream, Encoding.UTF8);
            string lineData = sr.ReadLine();
            string[] items = lineData.Split(charSeparator, StringSplitOptions.RemoveEmptyEntries);
            mGuanKaUIPos = ConvertToVector3(items[2]);
            mGuanKaUIRot = Quaternion.Euler(GuanKaModelCfgMgr.ConvertToVector3(items[3]));
            mGuanKaUIScale = ConvertToVector3(items[4]);
            while ((lineData = sr.ReadLine()) != null)
            {
                //行首“#” 表示一个有效行
                if (lineData.IndexOf("#") == 0)
                {
                    items = lineData.Split(charSeparator, StringSplitOptions.RemoveEmptyEntries);
                    GuanKaModelCfg config = new GuanKaModelCfg(items);
                    // Dictionary.Add throws on a repeated chapter id, which stops the whole load.
                    mGuanKaModelCfg.Add(config.mChapterID, config);
                }
            }
            sr.Close();
            stream.Close();

        }

        public static Vector3 ConvertToVector3(string text)
        {
            // Drops the first and last characters, the brackets, and splits the rest on commas:
            // "(1,2.5,3)" gives (1, 2.5, 3). Text with fewer than three numbers throws.
            string[] convertText = text.Substring(1, text.Length - 2).Split(',');
            Vector3 temp = new Vector3(Convert.ToSingle(convertText[0]), Convert.ToSingle(convertText[1]), Convert.ToSingle(convertText[2]));
            return temp;
        }
    }
}
