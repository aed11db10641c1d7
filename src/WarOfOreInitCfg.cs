/*
 * Loads the "#" rows of GameData/WarOfOreInitCfg.txt, which describe ore types, into a dictionary
 * keyed by Id, with later duplicates overwriting earlier ones. GetQuanXianByZhiWei takes an Id and
 * returns its row, or logs an error and returns null.
 */
using System.Collections.Generic; using System; using UnityEngine; using System.IO;  using System.Text; namespace PridaTec{public class WarOfOreInitCfg{ 
public int Id;//阵地上的矿石类型
public string Name;//矿石的名称
public int GaiLv;//初始刷新概率值
public int MaxCount;//最大库存
public int JiaZhiXiShu;//矿石价值系数
public int ChanChuKu;//单位时间增加的矿石量
public int MonJingHanLiang;//魔晶含量

public WarOfOreInitCfg(string[] items)
{
 int i  = 1;
 Id = int.Parse(items[i++]); 
 Name = items[i++];
 GaiLv = int.Parse(items[i++]); 
 MaxCount = int.Parse(items[i++]); 
 JiaZhiXiShu = int.Parse(items[i++]); 
 ChanChuKu = int.Parse(items[i++]); 
 MonJingHanLiang = int.Parse(items[i++]); 
// While playing, if the second-to-last token is "|...|", the last token is a string id, and a
// nonzero id replaces Name from StrTable. For example, "# 3 Ore 50 100 2 5 8 |...| 77" keeps Id 3
// and every number field and swaps Name for string 77.
if (Application.isPlaying && items.Length - 2 > 0 && items[items.Length-2] == "|...|"){
System.UInt32[] tid = new System.UInt32[7];
tid[0] = System.Convert.ToUInt32(items[items.Length - 1]);
                                if (tid[0] != 0)
                {
                    Name = StrTable.getStr(tid[0], "WarOfOreInitCfg.txt");
                }
}
}
}

public class WarOfOreInitCfgMgr : Singleton<WarOfOreInitCfgMgr>
{
public Dictionary<int, WarOfOreInitCfg> mQuanXian = new Dictionary<int, WarOfOreInitCfg>();

public WarOfOreInitCfgMgr()
{
System.IO.Stream s = ResourceControl.ResourceManager.Open("GameData/WarOfOreInitCfg.txt");
StreamReader fr = new StreamReader(s, Encoding.UTF8);
string line;
char[] charArray = new char[] {' ', '\t'};
while ((line = fr.ReadLine()) != null)
{
string[] split = line.Split(charArray, StringSplitOptions.RemoveEmptyEntries );
if (0 == split.Length) continue;
if ("#" == split[0]){
WarOfOreInitCfg c = new WarOfOreInitCfg(split);
mQuanXian[c.Id] = c;
}}
fr.Close(); fr.Dispose();
s.Close(); s.Dispose();}
public WarOfOreInitCfg GetQuanXianByZhiWei(int cishu){ 
if (!mQuanXian.ContainsKey(cishu))
{
Debug.LogError("not find the key in WarOfOreInitCfg.txt");
return null;
}
return (mQuanXian[cishu]);}}} 
