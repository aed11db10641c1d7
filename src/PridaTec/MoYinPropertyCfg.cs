/*
 * Builds one record from two underscore-separated strings. param supplies category, level, next
 * name, limit and make cost in that fixed order and needs at least five parts. beidong becomes a
 * list of integers with empty and "0" parts skipped, e.g. "0_12__7" yields [12, 7].
 */
using System;
using System.Collections.Generic;

namespace PridaTec
{
    public class MoYinPropertyCfg
    {
        public int category;
        public int level;
        public string nextOriName;
        public int limit;
        public int makeCost;
        public List<int> mBeiDong = new List<int>();
  
		public MoYinPropertyCfg( string param, string beidong )
		{
            string[] order = param.Split( new char[]{ '_'} );
            category = Convert.ToInt32(order[0]);
            level = Convert.ToInt32(order[1]);
            nextOriName = order[2];
            limit = Convert.ToInt32(order[3]);
            makeCost = Convert.ToInt32(order[4]);

            string[] beidongorder = beidong.Split( new char[]{ '_'} );
            for( int i = 0;i < beidongorder.Length;i++)
            {
                if (string.IsNullOrEmpty(beidongorder[i]) || beidongorder[i].Equals("0"))
                    continue;
                mBeiDong.Add( Convert.ToInt32(beidongorder[i]));      
            }
		}
    }
}
