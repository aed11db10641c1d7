/*
 * Loads a single URL from a text resource when the singleton is built. Each line is split on
 * spaces and tabs, lines with fewer than two fields are skipped, and the second field of each kept
 * line is collected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ResourceControl;

namespace PridaTec
{
    public class XXXURLProperty : Singleton<XXXURLProperty>
    {
        /// <summary>
        /// 新号去首冲礼包获，取副本密码的URL
        /// </summary>
        public string newUserFBPassURL;

        public XXXURLProperty()
        {
            Stream sr = ResourceManager.Open("GameData/XXXURLProperty.txt");
            StreamReader read = new StreamReader(sr, System.Text.Encoding.UTF8);

            String line;
            List<String> strList = new List<String>();

            while ((line = read.ReadLine()) != null)
            {
                // Because spaces also split fields, the URL value cannot contain a space.
                string[] strArr = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);

                if (strArr.Length < 2)
                    continue;

                strList.Add(strArr[1]);
            }

            int i = 0;

            // Only the first collected value is used. A file with no line of two or more fields
            // leaves the list empty, and this index throws.
            newUserFBPassURL = strList[i++];

            read.Close();
            read.Dispose();
            sr.Close();
            sr.Dispose();
        }

    }
}
