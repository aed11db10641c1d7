/*
 * Collects section 2 of GameData/UnionTask.txt, the rows between the first and second "# end"
 * lines, into a dictionary from star level to probability. Lines not starting with "#" are skipped
 * and each "# end" advances mHeadCount. Other "#" rows are kept only while the count is 2.
 */
using System.Collections.Generic; using System; using UnityEngine; using System.IO;  using System.Text; namespace PridaTec{ 
// 来源于文件UnionTask.txt, 描述任务星级与完成概率关系
public class UnionTaskStarRadioCfg{ 
public int mStar;//星级
public int mRadio;//概率

public UnionTaskStarRadioCfg(string[] items)
{
 int i  = 1;
 mStar = System.Convert.ToInt32(items[i++]); 
 mRadio = System.Convert.ToInt32(items[i++]); 
}

}

public class UnionTaskStarRadioCfgMgr : Singleton<UnionTaskStarRadioCfgMgr>
{
public Dictionary<int, UnionTaskStarRadioCfg> mUnionTaskStarDict = new Dictionary<int, UnionTaskStarRadioCfg>();

public UnionTaskStarRadioCfgMgr()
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
else if ("#" == split[0] && mHeadCount == 2)
{
UnionTaskStarRadioCfg c = new UnionTaskStarRadioCfg(split);
// A repeated star overwrites the earlier row.
mUnionTaskStarDict[c.mStar] = c;
}
}
fr.Close(); fr.Dispose();
s.Close(); s.Dispose();}
}} 
