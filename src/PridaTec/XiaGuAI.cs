/*
 * Holds one row's id and its minimum and maximum distance, parsed as integers from cells 1 to 3
 * with cell 0 skipped.
 */
namespace PridaTec
{
    public class XiaGuAI
    {
        public int id;
        public int mindistance;
        public int maxdistance;
        public XiaGuAI(string[] items)
        {
            int index = 1;

            id = int.Parse(items[index++]);
            mindistance = int.Parse(items[index++]);
            maxdistance = int.Parse(items[index++]);
        }
    }
}
