/*
 * Holds an activity type and sub ID; Reset returns them to ACT_NONE and 0.
 */
namespace PridaTec  {
public class ActivityWithSubID { 
    public NetProto.ActivityType type;  // 活动类型
	public int subID;					// 副本活动的子ID

	public ActivityWithSubID () {
		Reset ();
    }
    public void Reset ()
    {
        type = NetProto.ActivityType.ACT_NONE;
        subID = 0;
    }

}

} // namespace PridaTec
