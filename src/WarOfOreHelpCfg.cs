/*
 * Loads the "#" rows of GameData/WarOfOreHelpCfg.txt into a dictionary keyed by id. Each row has a
 * member-count range, a probability value and a text-effect token, which cannot contain spaces
 * because lines are split on spaces and tabs. GetById returns the row, or logs an error and
 * returns null for an unknown id.
 */
using System.Collections.Generic; using System; using UnityEngine; using System.IO;  using System.Text; namespace PridaTec{public class WarOfOreHelpCfg{ 
public int id;
public int min;//氏族人数会矿人员数量范围区间下限
public int max;//氏族人数会矿人员数量范围区间上限
public int gailv;//会矿执行概率值
public string texiao;//会矿文字特效

public WarOfOreHelpCfg(string[] items)
{
 int i  = 1;
 id = int.Parse(items[i++]); 
 min = int.Parse(items[i++]); 
 max = int.Parse(items[i++]); 
 gailv = int.Parse(items[i++]); 
 texiao = items[i++];
}
}

public class WarOfOreHelpCfgMgr : Singleton<WarOfOreHelpCfgMgr>
{
public Dictionary<int, WarOfOreHelpCfg> mQuanXian = new Dictionary<int, WarOfOreHelpCfg>();

public WarOfOreHelpCfgMgr()
{
System.IO.Stream s = ResourceControl.ResourceManager.Open("GameData/WarOfOreHelpCfg.txt");
StreamReader fr = new StreamReader(s, Encoding.UTF8);
string line;
char[] charArray = new char[] {' ', '\t'};
while ((line = fr.ReadLine()) != null)
{
string[] split = line.Split(charArray, StringSplitOptions.RemoveEmptyEntries );
if (0 == split.Length) continue;
if ("#" == split[0]){
WarOfOreHelpCfg c = new WarOfOreHelpCfg(split);
// A repeated id overwrites the earlier row.
mQuanXian[c.id] = c;
}}
fr.Close(); fr.Dispose();
s.Close(); s.Dispose();}
public WarOfOreHelpCfg GetById(int id){ 
if (!mQuanXian.ContainsKey(id))
{
Debug.LogError("not find the key in WarOfOreHelpCfg.txt");
return null;
}
return (mQuanXian[id]);}}} 
