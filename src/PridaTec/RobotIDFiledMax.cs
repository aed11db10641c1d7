/*
 * Holds the bounds MinID 0 and MaxID 1000000 as compile-time constants.
 */
namespace PridaTec
{
    public class RobotIDFiledMax
    {
        public const int MaxID = 1000000;
        public const int MinID = 0;
    }
}
