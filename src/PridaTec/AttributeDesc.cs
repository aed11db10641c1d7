/*
 * Loads attribute description lines from GameData/AttributeDesc.txt and writes them into a UI
 * label, one per line. Init must run before ShowText, since the static list is only created there.
 * Calling Init again clears the list and reloads it from scratch.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ResourceControl;

namespace PridaTec
{
    public class AttributeDesc
    {
        static private List<string> sAllAttrDesc;

        public static void Init()
        {
            if (sAllAttrDesc == null)
            {
                sAllAttrDesc = new List<string>();
            }

            sAllAttrDesc.Clear();

			using(Stream s = ResourceManager.Open("GameData/AttributeDesc.txt"))
            {
            	using (StreamReader reader = new StreamReader(s, Encoding.UTF8))
            	{
                	string line = null;
                	// Reading stops at the first empty line, so anything after a blank line is
                	// ignored.
                	while ((line = reader.ReadLine()) != null && !line.Equals(""))
                	{
                    	// Splits on spaces as well as tabs, so text containing a space breaks into
                    	// several fields, and only the first two are kept.
                    	string[] splits = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);

						// 国际化
						if (Application.isPlaying && splits.Length - 3 > 0 && splits[splits.Length - 3] == "|...|")
						{
							// When the third-from-last field is the marker field, the last two
							// fields are string-table ids for the name and the description; a zero
							// id keeps the file's text.
							uint[] id = new uint[2];

							id[0] = Convert.ToUInt32(splits[splits.Length - 2]);
							id[1] = Convert.ToUInt32(splits[splits.Length - 1]);

							if (id[0] != 0)
							{
								splits[0] = StrTable.getStr(id[0], "AttributeDesc.txt");
							}
							if (id[1] != 0)
							{
								splits[1] = StrTable.getStr(id[1], "AttributeDesc.txt");
							}
						}

                    	sAllAttrDesc.Add(splits[0] + "\t" + splits[1]);
                	}
				}
            }
        }

        public static void ShowText(UILabel label)
        {
            if (label == null)
            {
                return;
            }

            label.text = "";
            for(int i=0;i<sAllAttrDesc.Count;++i)
            {
                // A newline is added only between entries, so none follows the last one.
                if (label.text.Length > 0)
                {
                    label.text += "\n";
                }
                label.text += sAllAttrDesc[i];
            }
        }

    }
}
