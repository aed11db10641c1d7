/*
 * Reads the refresh diamond cost from GameData/UnionTask.txt. The cost is the third token of the
 * first line that has at least three tab-separated tokens, whether or not that line starts with
 * "#", and reading stops there.
 */
using System.Collections.Generic; using System; using UnityEngine; using System.IO;  using System.Text; namespace PridaTec{
// 来源于文件UnionTask.txt, 描述氏族任务刷新消耗表
public class UnionTaskRefreshCostCfg : Singleton<UnionTaskRefreshCostCfg>{ 
	// 刷新消耗钻石数
	public int spendCost;
 
public UnionTaskRefreshCostCfg()
{
	System.IO.Stream s = ResourceControl.ResourceManager.Open("GameData/UnionTask.txt");
	StreamReader fr = new StreamReader(s, Encoding.UTF8);
	string line;
	string[] split = null;
	Queue<string> valueInfo = new Queue<string>();
	char[] charArray = new char[] { '\t' };
	while ((line = fr.ReadLine()) != null)
	{
		split = line.Split(charArray, StringSplitOptions.RemoveEmptyEntries);
		if (split.Length >= 3)
		{
			valueInfo.Enqueue(split[2]);
			break;
		}
	}
	fr.Close();
	fr.Dispose();
	s.Close();
	s.Dispose();		
		
	// If no such line exists, the queue is empty and Dequeue throws InvalidOperationException.
	spendCost = Convert.ToInt32(valueInfo.Dequeue());
}
} 
} 
