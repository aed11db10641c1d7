/*
 * Pairs a category and level with an experience value, and looks up the matching goods name once,
 * at construction.
 */
using System.Collections.Generic;

namespace PridaTec
{
    public class PyxExpInfo
    {
        public int category;
        public int level;
        public string oriName;

        public long exp;

        public PyxExpInfo(int category, int level, long exp)
        {
            this.category = category;
            this.level = level;
            this.exp = exp;

            // Scans goods configs in key enumeration order and keeps the mOriginalName of the
            // first one whose mMoYinCfg matches both category and level. With no match, oriName
            // stays null.
            var strlist = new List<string>(Singleton<GoodsPropertyCfgMgr>.GetSingleton().PropertyCfgList.Keys);

            for (int i = 0; i < strlist.Count; i++)
            {
                string ori = strlist[i];
                GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().PropertyCfgList[ori];

                if (cfg.mMoYinCfg != null)
                {
                    if (cfg.mMoYinCfg.category == category
                        && cfg.mMoYinCfg.level == level)
                    {
                        oriName = cfg.mOriginalName;
                        return;
                    }
                }
            }
        }
    }
}
