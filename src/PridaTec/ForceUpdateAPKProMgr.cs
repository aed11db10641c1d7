/*
 * Parses the downloaded forced-update list into a map from SDK name to URL. Lines are split on
 * spaces and tabs. Only lines whose first token is "#" are kept: the second token is the SDK name
 * and the third is the URL. A later line with the same name replaces an earlier one. GetURL
 * returns null for an unknown name, and ForceUpdateAPKMgr shows its "no URL" message in that case.
 * The parameterless constructor leaves the map empty.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace PridaTec
{
    public class ForceUpdateAPKPro
    {
        public string mSKDName;
        public string mURL;

        public ForceUpdateAPKPro(string[] items)
        {
            int pos = 1;
            mSKDName = items[pos++];
            mURL = items[pos++];
        }
    }

    public class ForceUpdateAPKProMgr : Singleton<ForceUpdateAPKProMgr>
    {
        public Dictionary<string, ForceUpdateAPKPro> propertyCfgList = new Dictionary<string, ForceUpdateAPKPro>();

        public ForceUpdateAPKProMgr()
        {
        }

        /// <summary>
        /// The caller's stream is closed and disposed here once all of its lines have been read.
        /// </summary>
        public ForceUpdateAPKProMgr(Stream stream)
        {
            StreamReader streamReader = new StreamReader(stream, UnicodeEncoding.UTF8);
            string str = null;

            while ((str = streamReader.ReadLine()) != null)
            {
                char[] separator = { ' ', '\t' };
                string[] items = str.Split(separator, StringSplitOptions.RemoveEmptyEntries);

                if (items.Length == 0)
                    continue;

                if ("#" == items[0])
                {
                    ForceUpdateAPKPro property = new ForceUpdateAPKPro(items);
                    propertyCfgList[property.mSKDName] = property;
                }
            }
            streamReader.Close();
            streamReader.Dispose();

            stream.Close();
            stream.Dispose();
        }

        public string GetURL(string sdkName)
        {
            if (propertyCfgList.ContainsKey(sdkName))
            {
                return propertyCfgList[sdkName].mURL;
            }
            else
            {
                return null;
            }
        }
    }
}
