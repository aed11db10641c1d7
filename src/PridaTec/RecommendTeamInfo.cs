/*
 * Parses one RecommendTeam.txt row: a type, a team description and up to count pairs of id and
 * description. When UnityEngine.Application.isPlaying is true, these texts can be replaced by
 * strings from StrTable.getStr.
 */
using System;
using System.Collections.Generic;


namespace PridaTec
{
    public class RecommendTeamInfo
    {
        static int count = 5;

        public uint type;
        public string strRecommendDesc;
        public Dictionary<uint, string> idDesc = new Dictionary<uint, string>();
        public RecommendTeamInfo(string[] items)
        {
            int i = 1;
            type = Convert.ToUInt32(items[i++]);
            strRecommendDesc = Convert.ToString(items[i++]);
            for (int j=0; j<count; j++)
            {
                uint carId = Convert.ToUInt32(items[i++]);
                // An id of 0 ends the pairs, so its description token is never read.
                if (carId == 0)
                    break;
                string str = Convert.ToString(items[i++]);
                idDesc.Add(carId, str);

                // When the token seven from the end is "|...|", the last six tokens are string
                // ids: Length-6 for the team text, then Length-5+j for pair j. With 20 tokens,
                // pair 0 reads index 15.
                if (UnityEngine.Application.isPlaying && items.Length - 7 > 0 && items[items.Length - 7] == "|...|")
                {
                    uint desc = 0;
                    desc = Convert.ToUInt32(items[items.Length - (5 - j)]);
                    if (desc != 0)
                    {
                        idDesc[carId] = StrTable.getStr(desc, "RecommendTeam.txt");
                    }
                }
            }



            if (UnityEngine.Application.isPlaying && items.Length - 7 > 0 && items[items.Length - 7] == "|...|")
            {
                uint desc = 0;
                desc = Convert.ToUInt32(items[items.Length - 6]);
                if (desc != 0)
                {
                    strRecommendDesc = StrTable.getStr(desc, "RecommendTeam.txt");
                }
            }



        }

    }
}
