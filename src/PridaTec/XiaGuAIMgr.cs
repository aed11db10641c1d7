/*
 * Reads XiaGuAI.txt once, when the singleton is built, into three float settings and a table of
 * XiaGuAI entries keyed by id. The first three lines each hold a label and a value, and they are
 * parsed in fixed order. After them, only lines whose first field is "#" become entries. GetCfg
 * looks entries up by id and logs an error and returns null for an unknown id.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ResourceControl;

namespace PridaTec
{
    public class XiaGuAIMgr : Singleton<XiaGuAIMgr>
    {
        public Dictionary<int, XiaGuAI> XiaGuAIDic = new Dictionary<int, XiaGuAI>();
        public float zhandoutime;
        public float gongjibanjing;
        public float xunluotime;

        public XiaGuAIMgr()
        {
            Stream sr = ResourceManager.Open("GameData/XiaGuAI.txt");
            StreamReader read = new StreamReader(sr, System.Text.Encoding.UTF8);

            char[] ITEMSPLIT = new char[] { ' ', '\t' };

            String line;

            line = read.ReadLine();

            // The label in field 0 is ignored. A missing line or a line with fewer than two fields
            // throws here.
            string[] s1 = line.Split(ITEMSPLIT, StringSplitOptions.RemoveEmptyEntries);
            string s2 = s1[1];
            // float.Parse follows the current culture, so the decimal separator in the file must
            // match it.
            zhandoutime = float.Parse(s2);

            line = read.ReadLine();


            string[] s3 = line.Split(ITEMSPLIT, StringSplitOptions.RemoveEmptyEntries);
            string s4 = s3[1];
            gongjibanjing = float.Parse(s4);

            line = read.ReadLine();


            string[] s5 = line.Split(ITEMSPLIT, StringSplitOptions.RemoveEmptyEntries);
            string s6 = s5[1];
            xunluotime = float.Parse(s6);

            while ((line = read.ReadLine()) != null)
            {
                string[] items = line.Split(ITEMSPLIT, StringSplitOptions.RemoveEmptyEntries);

                if (items.Length == 0)
                    continue;
                // Rows without a leading "#" field, such as headers or notes, are ignored.
                if ("#" != items[0])
                    continue;

                XiaGuAI pXiaGuAI = new XiaGuAI(items);

                // This uses indexer assignment, so a later row with the same id replaces the
                // earlier one instead of throwing.
                XiaGuAIDic[pXiaGuAI.id] = pXiaGuAI;



            }

            read.Close();
            read.Dispose();
            sr.Close();
            sr.Dispose();
        }
        public XiaGuAI GetCfg(int id)
        {
            // Callers must handle a null result for an id that is not in the table.
            if (!XiaGuAIDic.ContainsKey(id))
            {
                Debug.LogError("not find the key in XiaGuAI.txt");
                return null;
            }

            return XiaGuAIDic[id];
        }
    }
}
