/*
 * Holds a single prefab name string and has no behaviour.
 */
namespace PridaTec
{
    public class PreLoadWuJiang
    {
        public string mWuJiangPrefab;
    }
}
