/*
 * Holds one rank prize row: after the leading "#" token, NanDu is parsed as an int and the six
 * following columns are kept as raw strings.
 */
using UnityEngine;

namespace PridaTec
{
    public class DailyRankPrize
    {
        public int NanDu;
        public string PoJiangLi;
        public string JiangLi60;
        public string JiangLi70;
        public string JiangLi80;
        public string JiangLi90;
        public string JiangLi100;
        public DailyRankPrize(string[] items)
        {
            int i = 1;
            NanDu = int.Parse(items[i++]);
            PoJiangLi = items[i++];
            JiangLi60 = items[i++];
            JiangLi70 = items[i++];
            JiangLi80 = items[i++];
            JiangLi90 = items[i++];
            JiangLi100 = items[i++];
        }
    }
}
