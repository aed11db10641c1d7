/*
 * Parses one level row into two integers from tokens 1 and 2, skipping the row marker at token 0.
 */
namespace PridaTec
{
    public class KengweiUpgrade
    {
        public int mLevel;// 等级 
        public int mNextExp; // 升级需求经验 

        public KengweiUpgrade(string[] items)
        {
            int index = 1;
            mLevel = System.Convert.ToInt32(items[index++]);
            mNextExp = System.Convert.ToInt32(items[index++]);
        }
    }
}
