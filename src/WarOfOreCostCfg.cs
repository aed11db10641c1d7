/*
 * Loads the "#" rows of GameData/WarOfOreCostCfg.txt, each with a count, a per-draw fee and a
 * support base, into a dictionary keyed by count, with later duplicates overwriting earlier ones.
 * GetByCiShu raises any count of 1 or less to 1, then returns the row. If the row is missing it
 * logs an error and returns null, so counts beyond the table yield null.
 */
using System.Collections.Generic; using System; using UnityEngine; using System.IO;  using System.Text; namespace PridaTec{public class WarOfOreCostCfg{ 
public int CiShu;//抽取费用的次数
public int ChuTou;//单次抽取的费用
public int HuJiaoZhiYuan;//氏族支援的有人成员基础值

public WarOfOreCostCfg(string[] items)
{
 int i  = 1;
 CiShu = int.Parse(items[i++]); 
 ChuTou = int.Parse(items[i++]); 
 HuJiaoZhiYuan = int.Parse(items[i++]); 
}
}

public class WarOfOreCostCfgMgr : Singleton<WarOfOreCostCfgMgr>
{
public Dictionary<int, WarOfOreCostCfg> mQuanXian = new Dictionary<int, WarOfOreCostCfg>();

public WarOfOreCostCfgMgr()
{
System.IO.Stream s = ResourceControl.ResourceManager.Open("GameData/WarOfOreCostCfg.txt");
StreamReader fr = new StreamReader(s, Encoding.UTF8);
string line;
char[] charArray = new char[] {' ', '\t'};
while ((line = fr.ReadLine()) != null)
{
string[] split = line.Split(charArray, StringSplitOptions.RemoveEmptyEntries );
if (0 == split.Length) continue;
if ("#" == split[0]){
WarOfOreCostCfg c = new WarOfOreCostCfg(split);
mQuanXian[c.CiShu] = c;
}}
fr.Close(); fr.Dispose();
s.Close(); s.Dispose();}
public WarOfOreCostCfg GetByCiShu(int cishu){ 
// For example, cishu 0 and cishu -3 both read the row for 1.
if(cishu<= 1){
    cishu = 1;
}
if (!mQuanXian.ContainsKey(cishu))
{
Debug.LogError("not find the key in WarOfOreCostCfg.txt");
return null;
}
return (mQuanXian[cishu]);}}} 
