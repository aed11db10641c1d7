/*
 * Loads the "#" rows of GameData/WarOfOreLevelCfg.txt, which hold per-level stats, into a
 * dictionary keyed by Level, with a later row for the same level replacing an earlier one.
 * GetByLevel treats any level of 0 or below as 1, then returns the row. If the row is missing it
 * logs an error and returns null, so levels past the end of the table give null.
 */
using System.Collections.Generic; using System; using UnityEngine; using System.IO;  using System.Text; namespace PridaTec{public class WarOfOreLevelCfg{ 
public int Level;//等级
public int MaxNengLiang;//最大能量
public int MoNengPaoShangHai;//魔能炮伤害数值
public int ZKmeiciHuiFuHP;//自矿血量减值
public int JinRuZhanLi;//战力至低
public int JiChuChanChu;//基础产出——魔能
public int MaxJiangLiLevel;//可获得的奖励等级（5级时为当前等级）

/// <summary>
/// Seven integer fields follow the "#" marker in a fixed order. A shorter row throws
/// IndexOutOfRangeException, and a non-numeric field throws FormatException.
/// </summary>
public WarOfOreLevelCfg(string[] items)
{
 int i  = 1;
 Level = int.Parse(items[i++]); 
 MaxNengLiang = int.Parse(items[i++]); 
 MoNengPaoShangHai = int.Parse(items[i++]); 
 ZKmeiciHuiFuHP = int.Parse(items[i++]); 
 JinRuZhanLi = int.Parse(items[i++]); 
 JiChuChanChu = int.Parse(items[i++]); 
 MaxJiangLiLevel = int.Parse(items[i++]); 
}
}

public class WarOfOreLevelCfgMgr : Singleton<WarOfOreLevelCfgMgr>
{
public Dictionary<int, WarOfOreLevelCfg> mQuanXian = new Dictionary<int, WarOfOreLevelCfg>();

public WarOfOreLevelCfgMgr()
{
System.IO.Stream s = ResourceControl.ResourceManager.Open("GameData/WarOfOreLevelCfg.txt");
StreamReader fr = new StreamReader(s, Encoding.UTF8);
string line;
char[] charArray = new char[] {' ', '\t'};
while ((line = fr.ReadLine()) != null)
{
string[] split = line.Split(charArray, StringSplitOptions.RemoveEmptyEntries );
if (0 == split.Length) continue;
if ("#" == split[0]){
WarOfOreLevelCfg c = new WarOfOreLevelCfg(split);
mQuanXian[c.Level] = c;
}}
fr.Close(); fr.Dispose();
s.Close(); s.Dispose();}
public WarOfOreLevelCfg GetByLevel(int dengji){ 
if(dengji<= 0){
    dengji =1;
}
if (!mQuanXian.ContainsKey(dengji))
{
Debug.LogError("not find the key in WarOfOreLevelCfg.txt");
return null;
}
return (mQuanXian[dengji]);}}} 
