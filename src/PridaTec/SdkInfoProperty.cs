/*
 * Reads GameData/SdkInfo.txt rows of the form "# name number" into a map from name to number that
 * GetSDKId looks up.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;


using ResourceControl;

namespace PridaTec
{
    public class SdkInfoProperty : Singleton<SdkInfoProperty>
    {
        //根据sdk的名称 获取sdk的标签
        private Dictionary<string, int> mSdkInfo = new Dictionary<string, int>();

        public SdkInfoProperty()
        {

            Stream stream = ResourceManager.Open("GameData/SdkInfo.txt");
            StreamReader reader = new StreamReader(stream, Encoding.UTF8);
            string line = null;
            while ((line = reader.ReadLine()) != null)
            {
                string[] items = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length == 0)
                {
                    continue;
                }
                if (items[0] == "#")
                {
                    // Add throws ArgumentException when a name appears twice, and the constructor
                    // then fails.
                    mSdkInfo.Add(items[1], Convert.ToInt32(items[2]));
                }
            }
            reader.Close();
            reader.Dispose();
            stream.Close();
            stream.Dispose();
        }

        /// <summary>
        /// The lookup is exact and case-sensitive. An unknown name returns 0, the same result as a
        /// name configured with 0.
        /// </summary>
        public int GetSDKId(string name)
        {
            int v;
            if (mSdkInfo.TryGetValue(name, out v))
            {
                return v;
            }
            return 0;
        }

    }
}
