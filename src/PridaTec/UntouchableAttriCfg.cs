/*
 * Loads GameData/FBLevelDataUntouchable.txt into a dictionary of id and unlock-level rows and
 * answers lookups by id. The manager constructor reads the file line by line and splits each line
 * on spaces and tabs. Only lines whose first token is "#" are data rows, and each one goes to the
 * row constructor.
 */
using System.Collections.Generic; using System; using UnityEngine; using System.IO;  using System.Text;

namespace PridaTec{

public class UntouchableAttriCfg{ 
public int id;
public int unlockLevel;

/// <summary>
/// items[0] is the "#" marker, so fields start at index 1. A row that is too short, or that has a
/// non-numeric field, throws.
/// </summary>
public UntouchableAttriCfg(string[] items)
{
 int i  = 1;
 id = Convert.ToInt32(items[i++]);
 unlockLevel = Convert.ToInt32(items[i++]);
}
}

public class UntouchableAttriCfgMgr : Singleton<UntouchableAttriCfgMgr>
{
public Dictionary<int, UntouchableAttriCfg> AttriCfgList
{
    get { return attriCfgList;  }
}

private Dictionary<int, UntouchableAttriCfg> attriCfgList = new Dictionary<int, UntouchableAttriCfg>();

public UntouchableAttriCfgMgr()
{
System.IO.Stream s = ResourceControl.ResourceManager.Open("GameData/FBLevelDataUntouchable.txt");
StreamReader fr = new StreamReader(s, Encoding.UTF8);
string line;
char[] charArray = new char[] {' ', '\t'};
while ((line = fr.ReadLine()) != null)
{
    string[] split = line.Split(charArray, StringSplitOptions.RemoveEmptyEntries );
    if (0 == split.Length) continue;
    if ("#" == split[0])
        {
        UntouchableAttriCfg c = new UntouchableAttriCfg(split);
        // A repeated id overwrites the earlier row, so the last one in the file wins.
        attriCfgList[c.id] = c;
        }
    }
fr.Close(); fr.Dispose();
s.Close(); s.Dispose();
}

/// <summary>
/// Returns null when the id has no row.
/// </summary>
public UntouchableAttriCfg GetCfg(int id)
{
    UntouchableAttriCfg cfg = null;
    if (attriCfgList.TryGetValue(id,out cfg))
    {
        return cfg;
    }

    return null;
}
}
}
