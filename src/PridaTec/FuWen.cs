/*
 * Holds an id and level and fetches the matching FuwenAttri entry from FuwenAttriMgr once, at
 * construction.
 */
using NetProto;
using UnityEngine;
namespace PridaTec
{
    public class FuWen
    {
        public int id;
        public int level;
        public FuwenAttri Cfg;
        public FuWen(int _id, int _level)
        {
            id = _id;
            level = _level;
            Cfg = FuwenAttriMgr.GetSingleton().GetFuwenAttriDicInfo(id);
        }
    }
}
