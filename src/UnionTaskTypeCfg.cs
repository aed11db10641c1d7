/*
 * Collects section 3 of GameData/UnionTask.txt, the rows between the second and third "# end"
 * lines, into task type rows keyed by mTaskID. The scan works like UnionTaskStarRadioCfgMgr except
 * for the section number. A later row with the same id overwrites the earlier one.
 */
using System.Collections.Generic; using System; using UnityEngine; using System.IO;  using System.Text; namespace PridaTec{ 
// 来源于文件UnionTask.txt, 描述氏族任务类型结构
public class UnionTaskTypeCfg{ 
public int mTaskID;//任务id
public string mTaskName = "";//任务名称
public int mTaskType;//任务类型

/// <summary>
/// While playing, a "|...|" in the second-to-last token makes the last token a string id. A nonzero
/// id replaces mTaskName from StrTable, and 0 leaves the name from the file.
/// </summary>
public UnionTaskTypeCfg(string[] items)
{
 int i  = 1;
 mTaskID = int.Parse(items[i++]); 
 mTaskName = items[i++];
 mTaskType = int.Parse(items[i++]); 

		if (Application.isPlaying && items.Length - 2 > 0 && items[items.Length - 2] == "|...|")
		{
			System.UInt32 tid = System.Convert.ToUInt32(items[items.Length - 1]);
			if (tid != 0)
			{
				mTaskName = StrTable.getStr(tid, "UnionTask.txt");
			}
		}
}

}

public class UnionTaskTypeCfgMgr : Singleton<UnionTaskTypeCfgMgr>
{
public Dictionary<int, UnionTaskTypeCfg> mUnionTaskTypeCfgMgr = new Dictionary<int, UnionTaskTypeCfg>();

public UnionTaskTypeCfgMgr()
{
System.IO.Stream s = ResourceControl.ResourceManager.Open("GameData/UnionTask.txt");
StreamReader fr = new StreamReader(s, Encoding.UTF8);
string line;
char[] charArray = new char[] {' ', '\t'};

int mHeadCount = 1;
while ((line = fr.ReadLine()) != null)
{
string[] split = line.Split(charArray, StringSplitOptions.RemoveEmptyEntries );
if (0 == split.Length || "#" != split[0])
continue;
else if (split[1].Equals("end"))
{
mHeadCount++;
}
else if ("#" == split[0] && mHeadCount == 3)
{
UnionTaskTypeCfg c = new UnionTaskTypeCfg(split);
mUnionTaskTypeCfgMgr[c.mTaskID] = c;
}
}
fr.Close(); fr.Dispose();
s.Close(); s.Dispose();}
}} 
