// Stand-in for NGUI (customised): UILabelStrTable, a component that shows string-table text on the
// label of its object. The game hands it the lookup (StrTable.getStr) and switches it on and off.
using UnityEngine;

public class UILabelStrTable : MonoBehaviour
{
    public delegate string StrHandle(uint id, string cfgName);

    public static bool mIsUILabelStrTableEnable;
    public static StrHandle getStr;

    public uint mStrId;
    public string mCfgName = "Code.txt";

    // Sent by UIRoot.BroadcastForStrTable after a language change.
    void OnStrTableLocalize()
    {
        UILabel label = GetComponent<UILabel>();
        if (mIsUILabelStrTableEnable && getStr != null && label != null)
        {
            label.text = getStr(mStrId, mCfgName);
        }
    }
}
