/*
 * Holds an activity's end time, keyed by activity type and sub-ID, and formats the time left until
 * it. The constructor parses the end-time text once. GetEndTimeCountDown passes that stored date
 * to the static GetTimeCountDown, which compares it with CommonUtils.TimeNow and picks a
 * string-table template by the largest nonzero unit.
 */
using System;
namespace PridaTec
{
    // 记录活动有效结束时间
    public class CActivityEndTime
    {
        public static char[] dateSparator = new char[] { '_' };
        public CActivityEndTime(NetProto.ActivityType activityType, int activitySubID, string endTime)
        {
            this.type = activityType;
            this.subID = activitySubID;
            // DateTime.Parse throws on null or unparsable text, so a bad end time fails
            // construction.
            this.endDate = DateTime.Parse(endTime);
        }
        public string GetEndTimeCountDown(string flag)
        {
            return GetTimeCountDown(flag, this.endDate);
        }
        public static string GetTimeCountDown(string flag, DateTime endTime)
        {
            DateTime now = CommonUtils.TimeNow;
            // An end time at or before now returns a fixed string, never a negative countdown.
            if (endTime <= now)
                return StrTable.getStr(100064, "Code.txt");
            TimeSpan span = endTime - now;
            // For example, 1 day 3 hours 20 minutes left gives Days 1, so the day template
            // receives 1, 3 and 20; flag then wraps that text at its {0}.
            if (span.Days>0)
                return string.Format(flag,string.Format(StrTable.getStr(100065, "Code.txt"), span.Days, span.Hours, span.Minutes));
            if (span.Hours > 0)
                return string.Format(flag, string.Format(StrTable.getStr(100066, "Code.txt"), span.Hours, span.Minutes));
            if (span.Minutes > 0)
                return string.Format(flag, string.Format(StrTable.getStr(100067, "Code.txt"), span.Minutes));
            // Reached only when under one minute remains.
            return string.Format(flag, string.Format(StrTable.getStr(100068, "Code.txt"),span.Seconds));
        }

        public NetProto.ActivityType type
        {
            get;
            private set;
        }

        public int subID
        {
            get;
            private set;
        }

        public DateTime endDate
        {
            get;
            private set;
        }
    }
}
