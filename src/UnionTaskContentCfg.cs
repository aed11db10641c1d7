/*
 * Parses the fourth section of GameData/UnionTask.txt into task content rows, and also picks the
 * refresh diamond cost out of the first section. Sections are runs of "#" rows, each closed by a
 * "# end" row. The manager constructor counts closed sections in mHeadCount, which starts at 1, so
 * rows after the third "# end" belong to section 4. The star and type loaders scan the same file
 * for sections 2 and 3.
 */
using System.Collections.Generic; using System; using UnityEngine; using System.IO;  using System.Text; namespace PridaTec{ 
// 来源于文件UnionTask.txt, 描述氏族任务内容具体配置
public class UnionTaskContentCfg{ 
public int mTaskID;//任务id
public int mSceneID;//场景id
public string mSourceID = "";//来源ID
public string mTargetID = "";//目标ID
public int mNecessaryCount;//完成任务所需人数
public int mBaseRewardID;//基础奖励ID
public int mExtraRewardID;//额外奖励ID
public string mTaskDesc = "";//任务描述
public string mTargetDesc = "";//任务目标描述

/// <summary>
/// While playing, if the second-to-last token is "|...|", the last token is a string id. A nonzero
/// id replaces mTaskDesc from StrTable, while mTargetDesc always keeps the file text.
/// </summary>
public UnionTaskContentCfg(string[] items)
{
 int i  = 1;
 mTaskID = int.Parse(items[i++]); 
 mSceneID = int.Parse(items[i++]); 
 mSourceID = items[i++];
 mTargetID = items[i++];
 mNecessaryCount = int.Parse(items[i++]); 
 mBaseRewardID = int.Parse(items[i++]); 
 mExtraRewardID = int.Parse(items[i++]); 
 mTaskDesc = items[i++];
 mTargetDesc = items[i++];

		if (Application.isPlaying && items.Length - 2 > 0 && items[items.Length - 2] == "|...|")
		{
			System.UInt32 tid = System.Convert.ToUInt32(items[items.Length - 1]);
			if (tid != 0)
			{
				mTaskDesc = StrTable.getStr(tid, "UnionTask.txt");
			}
		}
}

}


public class UnionTaskContentCfgMgr : Singleton<UnionTaskContentCfgMgr>
{
/// <summary>
/// Holds the third token of the first "#" row in section 1. It is read only once, because mCostGet
/// is set right after.
/// </summary>
public int mCurZuanShiSpend;

public Dictionary<int, UnionTaskContentCfg> mUnionTaskContentCfgMgr = new Dictionary<int, UnionTaskContentCfg>();

public UnionTaskContentCfgMgr()
{
System.IO.Stream s = ResourceControl.ResourceManager.Open("GameData/UnionTask.txt");
StreamReader fr = new StreamReader(s, Encoding.UTF8);
string line;
char[] charArray = new char[] {' ', '\t'};
	
int mHeadCount = 1;
bool mCostGet = false;

while ((line = fr.ReadLine()) != null)
{
string[] split = line.Split(charArray, StringSplitOptions.RemoveEmptyEntries );

if(0 != split.Length && "#" == split[0] && mHeadCount == 1 && !mCostGet)
{
// 获得刷新消耗钻石数
mCurZuanShiSpend = System.Convert.ToInt32(split[2]);
mCostGet = true;
}
	
if (0 != split.Length && "#" == split[0] && mHeadCount == 4 && !split[1].Equals("end"))
{
UnionTaskContentCfg c = new UnionTaskContentCfg(split);
// The key packs task and scene together: task 12 with scene 3 gives 123. Keys stay distinct only
// while mSceneID is 0 to 9, and a later row with the same key overwrites the earlier one.
mUnionTaskContentCfgMgr[c.mTaskID * 10 + c.mSceneID] = c;
}
	
// The "end" test runs after the row checks; the section 4 check skips "end" rows itself.
if (0 != split.Length && "#" == split[0] && split[1].Equals("end"))
{
mHeadCount++;
continue;
}
}
fr.Close(); fr.Dispose();
s.Close(); s.Dispose();}
}} 
