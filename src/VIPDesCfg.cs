/*
 * Loads GameData/VipDesp.txt into per-VIP-level description lists. Each "#" row gives a level and
 * one description token, which may be replaced by localized text while playing. That token is then
 * cut on '|' into separate lines. VIPDesMgr keys the rows by level and returns null for unknown
 * levels.
 */
using System.Collections.Generic; using System; using UnityEngine; using System.IO;  using System.Text; namespace PridaTec{

//来源于文件
//VipDesp.txt
//VIP描述
public class VIPDesCfg
{
    //等级
    public int mVIPLevel;

    //本等级的描述列表
    public List<string> mVIPDes = new List<string>();

    public VIPDesCfg(string[] items)
    {
        int i = 1;
        mVIPLevel = Convert.ToInt32(items[i++]);

        //描述
        mVIPDes.Clear();
        string desStr = items[i++];
        // The StrTable lookup happens before the split, so the '|' characters in the localized
        // string also separate entries.
        if (Application.isPlaying && items.Length - 2 > 0 && items[items.Length - 2] == "|...|")
        {
            System.UInt32 tid = 0;
            tid = Convert.ToUInt32(items[items.Length - 1]);
            if (tid != 0)
            {
                desStr = StrTable.getStr(tid, "VipDesp.txt");
            }
        }

        // Empty pieces are kept: "a||b" gives three entries, with an empty one in the middle.
        string[] descriptions = desStr.Split(new char[] { '|' });
        for (int j = 0; j < descriptions.Length; j++)
        {
            mVIPDes.Add(descriptions[j]);
        }

    }
}

public class VIPDesMgr : Singleton<VIPDesMgr>
{
    Dictionary<int, VIPDesCfg> mVIPDesCfg = new Dictionary<int, VIPDesCfg>();

    public VIPDesMgr()
    {
        System.IO.Stream s = ResourceControl.ResourceManager.Open("GameData/VipDesp.txt");
        StreamReader fr = new StreamReader(s, Encoding.UTF8);
        string line;
        char[] charArray = new char[] { ' ', '\t' };
        while ((line = fr.ReadLine()) != null)
        {
            string[] split = line.Split(charArray, StringSplitOptions.RemoveEmptyEntries);
            if (split.Length == 0) continue;
            if ("#" == split[0])
            {
                VIPDesCfg c = new VIPDesCfg(split);
                // A repeated level overwrites the earlier row.
                mVIPDesCfg[c.mVIPLevel] = c;
            }
        }
        fr.Close(); fr.Dispose();
        s.Close(); s.Dispose();
    }

    public VIPDesCfg GetVIPDesCfg(int viplevel)
    {
        VIPDesCfg abc = null;
        // On a miss, TryGetValue leaves abc null.
        mVIPDesCfg.TryGetValue(viplevel, out abc);
        return abc;
    }
}
}
