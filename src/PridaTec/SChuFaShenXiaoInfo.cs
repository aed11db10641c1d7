/*
 * Holds a buff ID list, a stack cap, and a deletion flag.
 */
namespace PridaTec
{
    using System.Collections.Generic;

    public class SChuFaShenXiaoInfo
    {
        public List<int> mBuffIDs = new List<int>();
        public int mMaxStack;
        public bool mIsDelete;
    }
}
