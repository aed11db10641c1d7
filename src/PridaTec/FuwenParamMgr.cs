/*
 * Reads section 1 of FuWen.txt, which is the rows before the first end line. From each row
 * starting with "#" it keeps only the third token, param, in file order. The second token,
 * paramDis, is parsed but not stored. GetParam hands out the stored list itself, so changes made
 * by a caller are visible to every later caller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using UnityEngine;

namespace PridaTec
{
    public class FuwenParam
    {
        public string paramDis;
        public string param;
        public FuwenParam(string[] items)
        {
            int pos = 1;
            paramDis = items[pos++];
            param = items[pos++];
        }
    }

    public class FuwenParamMgr : Singleton<FuwenParamMgr>
    {
        public List<string> FuwenParamList = new List<string>();

        public FuwenParamMgr()
        {
            Stream stream = ResourceControl.ResourceManager.Open("GameData/FuWen.txt");
            StreamReader streamReader = new StreamReader(stream, UnicodeEncoding.UTF8);
            string str = null;
            int isFind = 1;
            FuwenParamList.Clear();
            while ((str = streamReader.ReadLine()) != null)
            {
                char[] separator = { ' ', '\t' };
                string[] items = str.Split(separator, StringSplitOptions.RemoveEmptyEntries);

                if (items.Length == 0)
                    continue;

                if ("#" == items[0] && items[1].Equals("end"))
                {
                    isFind = isFind + 1;
                    continue;
                }

                if ("#" == items[0] && isFind == 1)
                {
                    FuwenParam paramInfo = new FuwenParam(items);
                    // Duplicates are kept, and list positions follow the order of the rows in the
                    // file.
                    FuwenParamList.Add(paramInfo.param);
                }
            }
            streamReader.Close();
            streamReader.Dispose();

            stream.Close();
            stream.Dispose();
        }

        public List<string> GetParam()
        {
            return FuwenParamList;
        }
    }
}
