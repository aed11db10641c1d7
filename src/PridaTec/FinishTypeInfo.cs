/*
 * Plain record of an id, a win flag, a describe id and a parameter string.
 */
namespace PridaTec
{
    public class FinishTypeInfo
    {
        public int mID = 1;
        public bool mWin;
        public int mDescribeID = 1;
        public string mParam = "";
    }
}
