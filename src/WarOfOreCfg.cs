/*
 * Holds the ore war event settings read from GameData/WarOfOreCfg.txt and turns three of its
 * '|'-separated list settings into lookups. The constructor takes the second token of every line
 * with two or more tokens and queues the tokens in file order. It then assigns them to the fields
 * in the order of the assignments, so the line order in the file is the field order.
 * GetHongLiByNumber maps a crystal count onto the GongHuiHongLi thresholds, GetGeRenJiangLiByRank
 * maps a rank onto the PaiHangJiangLi brackets, and GetHJZYbyCiShu indexes HJZYXiaoHao by count.
 */
using System.Collections.Generic; using System; using UnityEngine; using System.IO;  using System.Text; namespace PridaTec{
public class WarOfOreCfg : 
Singleton<WarOfOreCfg>{
	
	//铁匣矿石每5分钟增加数量
	public int TXKuangShiNumber;
	//铁匣矿石每5分钟增加矿石数量
	public int TXKuangShiMeiZuNumber;
	//地震概率万分比
	public int CKdizhengWanFenLv;
	//围栏气数值
	public int CKweizhiQi;
	//围栏智数值
	public int CKweizhiZhi;
	//初始阵营气数值
	public int CKfirstweizhiQi;
	//初始阵营智数值
	public int CKfirstweizhiZhi;
	//阵营刷新概率
	public int CKgailvReset;
	//每次进入阵地随机次数
	public int CKsuijiCiShu;
	//指定阵营获得几次以上不进入随机
	public int CKnoneedCount;
	//刷新概率值
	public string ShouWeigailv;
	//单次唤醒雕像需要成员数量
	public int HuJiaoCount;
	//首次血量恢复倒计时（秒）
	public int FirstDaoJiShi;
	//非首次倒计时（秒）
	public int NotFirstDaoJiShi;
	//前X次唤醒雕像免费
	public int MianFeiChuTou;
	//获得均分的守卫神雕像唤醒次数
	public int PingJunShouWeiHuJiaoCiShu;
	//恢复金钻初值
	public int HuiLuJiChuZhi;
	//回路的计费上限
	public int HuiLuMaxCout;
	//主矿 血量
	public int ZhuKuangHP;
	//采集活动开始时间
	public string TuXiStartTime;
	//采集活动结束时间
	public string TuXiEndTime;
	//采集结算时间
	public string TuXiJiangLiTime;
	//新加入的成员在进入时间段 X 秒以后再算战力
	public int NotJiSuanZhanLiTime;
	//战力显示系数（战力/采集量）
	public float ZhanLiToCaiJiXiaoLv;
	//可占领的城池额外回复比
	public float KZewaiHuiFuBi;
	//年后的总采集量（前X城占领）
	public int ZKWJTuXiCount;
	//结晶C被X采集(地震)
	public int ZKbeiTXcount;
	//年后的总采集量（前X城占领）
	public int NotZKWJTuXiCount;
	//被X采集量结晶(地震)
	public int NotZKbeiTXcount;
	//达到一定大道VIP等级
	public int DaDaoVipLevel;
	//VIP大道等级提升的次数
	public int DaDaoVipLevelAddCount;
	//采集活动排行的最大次数前X名
	public int TuXiPaiHangMaxCount;
	//采集排行现实个数（X名）
	public int TuXiPHkejianCount;
	//总排行外的每额行动量
	public int TuXiOtherMeiYeCount;
	//活动开启时间
	public string ZDZstartTime;
	//活动结束时间
	public string ZDZendTime;
	//挑战倒计时(秒)
	public int TiaoZhanDaoJiShi;
	//冲锋CD(秒)
	public int ChongJinCD;
	//挑战时长(秒)
	public int TiaoZhanShiChang;
	//复活魔能回复值
	public int MoNengHuiFuZhi;
	//可占初始魔能
	public int KZChuShiMoNeng;
	//单次费用基础值
	public int FuHuoXiaoHaoJiChuZhi;
	//复活消耗的系数
	public int FuHuoXiaoHaoXiShu;
	//挑战某个城区时间
	public int ChangQuYuCD;
	//能量恢复基础值
	public int FuWenNengLiangJiChuZhi;
	//能量恢复系数值（损失能量X系数）
	public float FuWenNengLiangXiShu;
	//精华恢复基础值
	public int FuWenJingHuaJiChuZhi;
	//精华恢复系数值（损失精华X系数）
	public float FuWenJingHuaXiShu;
	//当天日志保留最大条数
	public int RiZhiMaxCount;
	//魔晶数量分阶
	public string GongHuiHongLi;
	//个人奖励按排名
	public string PaiHangJiangLi;
	//挖矿消耗钻石
	public int WKXiaoHao;
	//会矿直接消耗钻石
	public string HJZYXiaoHao;
	//守卫神雕像血量系数下限
	public int ShouWeiXiShuMin;
	//守卫神雕像血量系数上限
	public int ShouWeiXiShuMax;
	//守卫神雕像数量
	public string ShouWeiShuLiang;
	//守卫神雕像的初投概率
	public string HuoDeChuTouGaiLv;		

	public WarOfOreCfg()
	{
		System.IO.Stream stream = ResourceControl.ResourceManager.Open("GameData/WarOfOreCfg.txt");
		StreamReader fr = new StreamReader(stream, Encoding.UTF8);
		string line;
		string[] split = null;
		Queue<string> valueInfo = new Queue<string>();
		char[] charArray = new char[] { ' ', '\t' };
		while ((line = fr.ReadLine()) != null)
		{
			split = line.Split(charArray, StringSplitOptions.RemoveEmptyEntries);
			// Any line with at least two tokens counts, headers and notes included, so one extra
			// such line shifts every later value onto the wrong field.
			if (split.Length >= 2)
			{
				valueInfo.Enqueue(split[1]);
			}
		}
		fr.Close();
		fr.Dispose();
		stream.Close();
		stream.Dispose();		
		
		// Dequeue throws InvalidOperationException if the file gave fewer values than there are
		// assignments here, and extra values are ignored. Convert.ToInt32 throws FormatException
		// on a token that is not an integer.
		TXKuangShiNumber = Convert.ToInt32(valueInfo.Dequeue());
		TXKuangShiMeiZuNumber = Convert.ToInt32(valueInfo.Dequeue());
		CKdizhengWanFenLv = Convert.ToInt32(valueInfo.Dequeue());
		CKweizhiQi = Convert.ToInt32(valueInfo.Dequeue());
		CKweizhiZhi = Convert.ToInt32(valueInfo.Dequeue());
		CKfirstweizhiQi = Convert.ToInt32(valueInfo.Dequeue());
		CKfirstweizhiZhi = Convert.ToInt32(valueInfo.Dequeue());
		CKgailvReset = Convert.ToInt32(valueInfo.Dequeue());
		CKsuijiCiShu = Convert.ToInt32(valueInfo.Dequeue());
		CKnoneedCount = Convert.ToInt32(valueInfo.Dequeue());
		ShouWeigailv = Convert.ToString(valueInfo.Dequeue());
		HuJiaoCount = Convert.ToInt32(valueInfo.Dequeue());
		FirstDaoJiShi = Convert.ToInt32(valueInfo.Dequeue());
		NotFirstDaoJiShi = Convert.ToInt32(valueInfo.Dequeue());
		MianFeiChuTou = Convert.ToInt32(valueInfo.Dequeue());
		PingJunShouWeiHuJiaoCiShu = Convert.ToInt32(valueInfo.Dequeue());
		HuiLuJiChuZhi = Convert.ToInt32(valueInfo.Dequeue());
		HuiLuMaxCout = Convert.ToInt32(valueInfo.Dequeue());
		ZhuKuangHP = Convert.ToInt32(valueInfo.Dequeue());
		// The time settings are kept as raw strings, with no parsing here.
		TuXiStartTime = valueInfo.Dequeue();
		TuXiEndTime = valueInfo.Dequeue();
		TuXiJiangLiTime = valueInfo.Dequeue();
		NotJiSuanZhanLiTime = Convert.ToInt32(valueInfo.Dequeue());
		// float.Parse uses the current culture, which GameManager sets to the invariant culture
		// at start, so a decimal point parses on any device locale.
		ZhanLiToCaiJiXiaoLv = float.Parse(valueInfo.Dequeue());
		KZewaiHuiFuBi = float.Parse(valueInfo.Dequeue());
		ZKWJTuXiCount = Convert.ToInt32(valueInfo.Dequeue());
		ZKbeiTXcount = Convert.ToInt32(valueInfo.Dequeue());
		NotZKWJTuXiCount = Convert.ToInt32(valueInfo.Dequeue());
		NotZKbeiTXcount = Convert.ToInt32(valueInfo.Dequeue());
		DaDaoVipLevel = Convert.ToInt32(valueInfo.Dequeue());
		DaDaoVipLevelAddCount = Convert.ToInt32(valueInfo.Dequeue());
		TuXiPaiHangMaxCount = Convert.ToInt32(valueInfo.Dequeue());
		TuXiPHkejianCount = Convert.ToInt32(valueInfo.Dequeue());
		TuXiOtherMeiYeCount = Convert.ToInt32(valueInfo.Dequeue());
		ZDZstartTime = valueInfo.Dequeue();
		ZDZendTime = valueInfo.Dequeue();
		TiaoZhanDaoJiShi = Convert.ToInt32(valueInfo.Dequeue());
		ChongJinCD = Convert.ToInt32(valueInfo.Dequeue());
		TiaoZhanShiChang = Convert.ToInt32(valueInfo.Dequeue());
		MoNengHuiFuZhi = Convert.ToInt32(valueInfo.Dequeue());
		KZChuShiMoNeng = Convert.ToInt32(valueInfo.Dequeue());
		FuHuoXiaoHaoJiChuZhi = Convert.ToInt32(valueInfo.Dequeue());
		FuHuoXiaoHaoXiShu = Convert.ToInt32(valueInfo.Dequeue());
		ChangQuYuCD = Convert.ToInt32(valueInfo.Dequeue());
		FuWenNengLiangJiChuZhi = Convert.ToInt32(valueInfo.Dequeue());
		FuWenNengLiangXiShu = float.Parse(valueInfo.Dequeue());
		FuWenJingHuaJiChuZhi = Convert.ToInt32(valueInfo.Dequeue());
		FuWenJingHuaXiShu = float.Parse(valueInfo.Dequeue());
		RiZhiMaxCount = Convert.ToInt32(valueInfo.Dequeue());
		// GongHuiHongLi, PaiHangJiangLi and HJZYXiaoHao stay as '|'-joined strings and are split
		// again on each call of the methods below.
		GongHuiHongLi = valueInfo.Dequeue();
		PaiHangJiangLi = valueInfo.Dequeue();
		WKXiaoHao = Convert.ToInt32(valueInfo.Dequeue());
		HJZYXiaoHao = valueInfo.Dequeue();
		ShouWeiXiShuMin = Convert.ToInt32(valueInfo.Dequeue());
		ShouWeiXiShuMax = Convert.ToInt32(valueInfo.Dequeue());
		ShouWeiShuLiang = valueInfo.Dequeue();
		HuoDeChuTouGaiLv = valueInfo.Dequeue();

	}
    //根据魔晶的数量得到下标数（得到公会排行奖励下标）
    public WarOfOreHongLi GetHongLiByNumber(int number,int max)
    {
		// Walks the GongHuiHongLi thresholds in order and stops at the first one not below number.
		// Level becomes that 1-based position, MonJingShu the previous threshold (0 for the
		// first), NextLevel becomes Level + 1, and NextMonJingShu the matched threshold. For
		// example, "100|500|2000" with number 300 stops at 500, giving Level 2, MonJingShu 100,
		// NextLevel 3 and NextMonJingShu 500.
		string[] numbers = GongHuiHongLi.Split('|');
		var size = numbers.Length-1;
		// Preset result for a number above every threshold: Level is the last index, MonJingShu
		// the last threshold, NextLevel the threshold count and NextMonJingShu int.MaxValue.
		WarOfOreHongLi hongLi = new WarOfOreHongLi(size,int.Parse(numbers[size]),numbers.Length,int.MaxValue);
		for (int i = 0; i < numbers.Length; i++)
		{
			int threshold = int.Parse(numbers[i]);
			if(number<=threshold)
			{
				hongLi.Level = i+1;

				if (i==0)
				{
					hongLi.MonJingShu = 0;
				}
				else
				{
					hongLi.MonJingShu = int.Parse(numbers[i - 1]);
				}

				hongLi.NextLevel = hongLi.Level + 1;
				if (i + 1 > numbers.Length)
				{
					hongLi.NextMonJingShu = 100000;
				}
				else
				{
					hongLi.NextMonJingShu = int.Parse(numbers[i]);
				}

				// Clamps to max. With "100|500|2000|8000", number 1500 and max 3, Level 3 becomes
				// 2, NextLevel becomes 3, MonJingShu 500 and NextMonJingShu 2000. max must lie
				// between 2 and the threshold count, or the indexing throws.
				if (hongLi.Level>= max)
				{
					hongLi.Level = max - 1;
					hongLi.NextLevel = max;
					hongLi.MonJingShu = int.Parse(numbers[max-1-1]);
					hongLi.NextMonJingShu = int.Parse(numbers[max-1]);
				}

				return hongLi;
			}
		}

		// Applies the same clamp to the preset result when no threshold matched.
		if (hongLi.Level >= max)
		{
			hongLi.Level = max - 1;
			hongLi.NextLevel = max;
			hongLi.MonJingShu = int.Parse(numbers[max-1 - 1]);
			hongLi.NextMonJingShu = int.Parse(numbers[max-1]);
		}
		return hongLi;
    }
	//根据个人魔晶的排名得到下标数（获得个人排行奖励下标）
	public int GetGeRenJiangLiByRank(int rank)
	{
		// Entries are "rank_value" pairs in ascending rank order. The value of the last entry is
		// the default for ranks past every entry.
		string[] numbers = PaiHangJiangLi.Split('|');
		var juli = int.Parse(numbers[numbers.Length - 1].Split('_')[1]);
		// Returns the value of the entry before the first entry whose rank exceeds the given rank.
		// With "1_10|4_20|11_30", rank 5 stops at 11 and returns 20, and rank 50 returns 30. The
		// rank is expected to be at least the first entry's rank, since a stop at i = 0 reads
		// entry i - 1.
		for (int i = 0; i < numbers.Length; i++)
		{
			var entryRank = int.Parse(numbers[i].Split('_')[0]);
			if(rank< entryRank)
			{
				juli = int.Parse(numbers[i-1].Split('_')[1]);
				return juli;
			}
		}
		return juli;
	}
	//获得会矿直接后的消耗钻石
	public int GetHJZYbyCiShu(int cishu)
	{
		// Counts at or past the last index use the last entry: "0|10|20|50" gives 10 for 1 and 50
		// for 7. A negative count throws.
		var hjzy = HJZYXiaoHao.Split('|');
		if(cishu>= hjzy.Length-1)
		{
			cishu = hjzy.Length - 1;
		}
		return int.Parse(hjzy[cishu]);
	}
} 
} 
