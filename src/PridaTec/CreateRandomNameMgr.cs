/*
 * Builds random player names from per-language word lists in NameList.txt, which the singleton's
 * constructor loads once. The token count of each '#' row decides which lists it feeds.
 * CreateRandomName then joins an optional first word, an optional second word and a required final
 * word, dropping the second word when the name would be too long.
 */
using UnityEngine;
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using ResourceControl;

namespace PridaTec
{
    class CreateRandomNameMgr : Singleton<CreateRandomNameMgr>
    {
        List<string> listAdjective1 = new List<string>();// 名词形容词1
        List<string> listAdjective2 = new List<string>();// 名词形容词2
        List<string> listNoun = new List<string>();// 名字

        public CreateRandomNameMgr()
        {
            Clear();

            Stream stream = ResourceManager.Open(string.Format("GameData/StringTable/{0}/NameList.txt", CommonUtils.GetDefaultLanguageType()));
            StreamReader streamReader = new StreamReader(stream, Encoding.UTF8);
            string line;
            while ((line = streamReader.ReadLine()) != null)
            {
                char[] separator = new char[]
                {
        		' ',
        		'\t'
        	    };
                string[] items = line.Split(separator, StringSplitOptions.RemoveEmptyEntries);

                // Six-token rows give a first word at index 1, a second word at 3 and a final word
                // at 4. Five-token rows give a first word at 1 and a final word at 3, and
                // four-token rows only a final word at 2; rows of any other length are skipped.
                if (items.Length == 0 || items[0] != "#")
                {
                    continue;
                }
                else if (items.Length == 6)
                {
                    listAdjective1.Add(items[1]);
                    listAdjective2.Add(items[3]);
                    listNoun.Add(items[4]);
                }
                else if (items.Length == 5)
                {
                    listAdjective1.Add(items[1]);
                    listNoun.Add(items[3]);
                }
                else if (items.Length == 4)
                {
                    listNoun.Add(items[2]);
                }
            }

            streamReader.Close();
            streamReader.Dispose();
            stream.Close();
            stream.Dispose();
        }

        private void Clear()
        {
            listAdjective1.Clear();
            listAdjective2.Clear();
            listNoun.Clear();
        }

        public string CreateRandomName()
        {
            string name = "";  // 名字
            string adjective1 = "";
            string adjective2 = "";

            // Random.Range with int arguments excludes its upper bound, so values 20 to 99 give
            // the first word an 80% chance. The second word below gets 20% (values 80 to 99).
            if (UnityEngine.Random.Range(0, 100) >= 20 && listAdjective1.Count > 0)
            {
                adjective1 = listAdjective1[UnityEngine.Random.Range(0, listAdjective1.Count)];
            }

            if (UnityEngine.Random.Range(0, 100) >= 80 && listAdjective2.Count > 0)
            {
                adjective2 = listAdjective2[UnityEngine.Random.Range(0, listAdjective2.Count)];
            }

            // listNoun must not be empty: Range(0, 0) returns 0, and indexing an empty list
            // throws.
            name = listNoun[UnityEngine.Random.Range(0, listNoun.Count)];

            // A total over six characters drops only the second word. E.g. lengths 2 + 2 + 3 = 7
            // give first word plus final word, 5 characters; the result can still exceed six.
            if (name.Length + adjective1.Length + adjective2.Length > 6) // 0<= <= 6
            {
                name = adjective1 + name;
            }
            else
            {
                name = adjective1 + adjective2 + name;
            }

            return name;
        }
    }
}
