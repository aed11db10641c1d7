/*
 * Plain holder for a tier position and its threshold, plus the next tier and its threshold, filled
 * by GetHongLiByNumber.
 */
namespace PridaTec{
	//魔晶等级
	public class WarOfOreHongLi
	{
		//魔晶下标
		public int Level;
		//魔晶数量
		public int MonJingShu;
		//下一下标
		public int NextLevel;
		//下一等级所需魔晶数量
		public int NextMonJingShu;

		public WarOfOreHongLi(int level,int mojingshu,int nextlevel, int nexnumber)
		{
			Level = level;
			MonJingShu = mojingshu;
			NextLevel = nextlevel;
			NextMonJingShu = nexnumber;
		}
	}
}
