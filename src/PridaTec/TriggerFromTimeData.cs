/*
 * Plain data holder with no logic; mIndex defaults to 1 and mTargetTeam to -1.
 */
using ResourceControl;

namespace PridaTec
{
    public class TriggerFromTimeData
    {
        public bool mIsLess;
        public int mTargetCnt;
        public float mTargetRange;

        public int mIndex = 1;
        public int mTargetTeam = -1;
        public TriggerFromTimeData()
        {
        }
    }
}
