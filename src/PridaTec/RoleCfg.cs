/*
 * Plain data holder pairing a resource ID and description for a left and a right choice.
 */
namespace PridaTec
{
    public class RoleCfg
    {
        public int leftResID;
        public string leftDesc;
        public int rightResID;
        public string rightDesc;
    }
}
