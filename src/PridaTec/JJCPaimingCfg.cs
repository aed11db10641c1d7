/*
 * Loads arena settings and rank-reward rows from one text file when the singleton is created.
 * Three-token "#" lines are queued and then handed out, strictly in file order, to the named
 * string settings. Five-token lines whose type token is "1" or "2" become reward rows in the daily
 * or the season dictionary and list. GetMeiRiCfgByPaiMing picks the daily reward band for a rank.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace PridaTec
{
    public class JJCPaiMingCfg
    {
        public int leixing;
        public int paiming;
        public List<RewardLibrary.RewardInfo> jiangli;
        public string miaosu;
        /// <summary>
        /// Token 3 is a reward id that is resolved right away through the RewardLibrary singleton,
        /// so the stored list is fetched at load time rather than on use.
        /// </summary>
        public JJCPaiMingCfg(string[] items)
        {
            int index = 1;
            leixing = Convert.ToInt32(items[index++]);
            paiming = Convert.ToInt32(items[index++]);
            string id = items[index++];

            jiangli = Singleton<RewardLibrary>.GetSingleton().GetAllRewardInfo(int.Parse(id));
            miaosu = items[index++];
        }
    }

    public class JJCPaiMingCfgMgr : Singleton<JJCPaiMingCfgMgr>
    {
        //镇守府初始积分
        public string ChuShiJiFen = "";
        //每日奖励和赛季奖励之间达到以下保护分时避免掉落至每日奖励，并且只从赛季第一名重新成长
        public string BaoHuFen = "";
        //门票id
        public string MenPaiaoDaoJu = "";

        public string MeiRiTime = "";
        public string SaiJiTime = "";

        //赛季结算奖励虚的战报数量
        public string ZhanBaoShuLiang = "";
        //赛季结算奖励参考斩获方，k值为确定发几封
        public string JieSuanK = "";

        public string MianFeiCiShu = "";
        public string MenPiaoJiaGe = "";
        public string MenPiaoGouMai = "";

        public string JiFenFanWei = "";
        //镇守府排行榜对手显示人数 我的镇守府排名排名计数人
        public string XianShiRenShu = "";
        public string TongJiRenShu = "";
        //排行榜刷新次数
        public string PaiHangShuaXin = "";
        //镇守府挑战冷却时间 剩余CD自动结算 结算不计算本次时间 3还没过cd且没打
        public string ChaoShi = "";

        public string SuiJiKu = "";
        public string SuiJiKu1 = "";

        public Dictionary<int, JJCPaiMingCfg> MeiRiJiangLiDic = new Dictionary<int, JJCPaiMingCfg>();
        public Dictionary<int, JJCPaiMingCfg> SaiJiJiangLiDic = new Dictionary<int, JJCPaiMingCfg>();

        public List<JJCPaiMingCfg> MeiRiJiangLiList = new List<JJCPaiMingCfg>();
        public List<JJCPaiMingCfg> SaiJiJiangLiList = new List<JJCPaiMingCfg>();

        public JJCPaiMingCfgMgr()
        {
            //打开文件
            Stream sFile = ResourceControl.ResourceManager.Open("GameData/ArenaOffline.txt");
            StreamReader stRD = new StreamReader(sFile, System.Text.Encoding.UTF8);
            //读取文件
            string sLine;
            // Holds the third token of each three-token line; the order of those lines in the file
            // decides which setting receives which value.
            Queue<string> items = new Queue<string> ();
            while ((sLine = stRD.ReadLine()) != null)
            {
                char[] sep = { '\t', ' ' };
                string[] sline = sLine.Split(sep, System.StringSplitOptions.RemoveEmptyEntries);
                if ((sline.Length == 3) && "#" == sline[0])
                {
                    items.Enqueue (sline[2]);
                }
                if ((sline.Length == 5) && "#" == sline[0] && sline[1] == "1")
                {
                    JJCPaiMingCfg config = new JJCPaiMingCfg(sline);
                    // Keyed by rank, so a repeated rank replaces the dictionary entry while the
                    // list keeps both rows.
                    MeiRiJiangLiDic[config.paiming] = config;
                    MeiRiJiangLiList.Add(config);
                }
                if ((sline.Length == 5) && "#" == sline[0] && sline[1] == "2")
                {
                    JJCPaiMingCfg config = new JJCPaiMingCfg(sline);
                    SaiJiJiangLiDic[config.paiming] = config;
                    SaiJiJiangLiList.Add(config);
                }

            }
            stRD.Close();
            stRD.Dispose();

            sFile.Close();
            sFile.Dispose();


            // Needs at least eighteen three-token lines: each Dequeue takes the next one, the
            // eighteenth is read and dropped, and fewer lines throw InvalidOperationException.
            ChuShiJiFen = items.Dequeue();
            BaoHuFen = items.Dequeue();
            MenPaiaoDaoJu = items.Dequeue();
            MeiRiTime = items.Dequeue();
            SaiJiTime = items.Dequeue();

            ZhanBaoShuLiang = items.Dequeue();
            JieSuanK = items.Dequeue();

            MianFeiCiShu = items.Dequeue();
            MenPiaoJiaGe = items.Dequeue();
            MenPiaoGouMai = items.Dequeue();
            JiFenFanWei = items.Dequeue();
            XianShiRenShu = items.Dequeue();
            TongJiRenShu = items.Dequeue();
            PaiHangShuaXin = items.Dequeue();
            ChaoShi = items.Dequeue();
            SuiJiKu = items.Dequeue();
            SuiJiKu1 = items.Dequeue();
            items.Dequeue();
        }

        /// <summary>
        /// Ranks -1 and 0 return null. Otherwise it returns the first entry whose rank is at least
        /// the given one, so each row closes a band: with rows yielded as 1, 3 and 10, rank 2 gets
        /// row 3, rank 10 gets row 10 and rank 11 gets null. The band picked depends on the order
        /// in which the dictionary yields its entries.
        /// </summary>
        public JJCPaiMingCfg GetMeiRiCfgByPaiMing(int paiming)
        {
            JJCPaiMingCfg Res = null;
            if (paiming == -1 || paiming == 0)
            {
                return Res;
            }
            foreach (KeyValuePair<int, JJCPaiMingCfg> item in MeiRiJiangLiDic)
            {
                if (paiming <= item.Value.paiming)
                {
                    Res = item.Value;
                    return Res;
                }
            }
            return Res;
        }
    }
}
