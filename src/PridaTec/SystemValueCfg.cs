/*
 * Loads game data tables from GameData text files into singleton managers, each parsing its file
 * once in its constructor. Rows are lines whose first token, or first character, is '#'. Each row
 * object reads its fields by position from index 1, so the marker is skipped. Several row types
 * swap a display string for a localized one from StrTable when the row ends with a '|...|' marker
 * and a nonzero id. The privilege card manager also pairs its card list with the main player's
 * server-sent card list to total the bonuses of cards still in force, while the Union singleton
 * reads one value per line in a fixed order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using UnityEngine;
using ResourceControl;

namespace PridaTec
{
    /************************************************************************/
    /* 体力赠送                                                             */
    /************************************************************************/
    public class StagePrizeCfg
    {
        /// <summary>
        /// Key under which StagePrizeCfgMgr stores the row; a later row with the same value
        /// replaces an earlier one.
        /// </summary>
        public int mID;              
        public int mType;               // 类型(1等级奖励，2每日登陆)		
        public int mParam;              // 参数	
        public int mRewardID;           // 奖励ID
        public string mDescribe;        // 描述
        public int mLevelLimit;
        public int mGKLimit;
        public int mDWLimit;
        public int mJJCWinLimit;
        public int mLeiJi;

        /// <summary>
        /// Reads fields by position from a row already split on spaces and tabs. Index 0 is the '#'
        /// marker, so the ten values occupy items[1] to items[10]. A non-numeric token where an int
        /// is expected makes Convert.ToInt32 throw, and the exception leaves the manager's
        /// constructor.
        /// </summary>
        public StagePrizeCfg(string[] itmes)
        {
            System.Diagnostics.Debug.Assert(null != itmes);
            int i = 1;

            mID = Convert.ToInt32(itmes[i++]);
            mType = Convert.ToInt32(itmes[i++]);
            mParam = Convert.ToInt32(itmes[i++]);
            mRewardID = Convert.ToInt32(itmes[i++]);
            // Because the row was split on spaces, a description must be a single token or every
            // later field shifts.
            mDescribe = itmes[i++];
            mLevelLimit = Convert.ToInt32(itmes[i++]);
            mGKLimit = Convert.ToInt32(itmes[i++]);
            mDWLimit = Convert.ToInt32(itmes[i++]);
            mJJCWinLimit = Convert.ToInt32(itmes[i++]);
            mLeiJi = Convert.ToInt32(itmes[i++]);

            // Localized text is only looked up while the application is playing; outside play mode
            // the raw file text is kept.
            if (Application.isPlaying)
            {
                // A row may end with the '|...|' marker followed by a string id, and the Length -
                // 2 > 0 check keeps both indices in range. With an id of 0 the description from
                // the file stays; otherwise it is replaced by the entry for that id from
                // StrTable's StagePrize.txt table.
                if (itmes.Length - 2 > 0 && itmes[itmes.Length - 2] == "|...|")
                {
                    uint nameId = 0;
                    nameId = Convert.ToUInt32(itmes[itmes.Length - 1]);
                    if (nameId != 0)
                    {
                        mDescribe = StrTable.getStr(nameId, "StagePrize.txt");
                    }
                }
            }
        }
    }

    /// <summary>
    /// 体力赠送配置管理
    /// </summary>
    public class StagePrizeCfgMgr : Singleton<StagePrizeCfgMgr>
    {
        /// <summary>
        /// Rows keyed by mID, filled once by the constructor and read by GetStagePrizeCfg.
        /// </summary>
        private Dictionary<int, StagePrizeCfg> mStagePrizeCfgList = new Dictionary<int, StagePrizeCfg>();
        /// <summary>
        /// Parses GameData/StagePrize.txt line by line. Blank lines are skipped, and so is any line
        /// whose first token is not exactly '#', so other leading text marks a comment or header.
        /// Rows are stored with the indexer, so a duplicate mID overwrites the earlier row instead
        /// of throwing.
        /// </summary>
        public StagePrizeCfgMgr()
        {
            Stream stream = ResourceManager.Open("GameData/StagePrize.txt");
            StreamReader sr = new StreamReader(stream, Encoding.UTF8);
            string line;
            while ((line = sr.ReadLine()) != null)
            {
                char[] separator = { ' ', '\t' };
                string[] items = line.Split(separator, System.StringSplitOptions.RemoveEmptyEntries);

                if (items.Length == 0) continue;
                if ("#" != items[0]) continue;

                StagePrizeCfg itemPropertyCfg = new StagePrizeCfg(items);
                mStagePrizeCfgList[itemPropertyCfg.mID] = itemPropertyCfg;
            }
            sr.Close();
            sr.Dispose();
            stream.Close();
            stream.Dispose();
        }

        /// <summary>
        /// Returns the row for id, or null when no row has that id, so callers must check for null.
        /// </summary>
        public StagePrizeCfg GetStagePrizeCfg(int id)
        {
            StagePrizeCfg cfg = null;
            if (mStagePrizeCfgList.TryGetValue(id, out cfg))
            {
                return cfg;
            }
            return null;
        }
    }

    /// <summary>
    /// One privilege card row from the first section of TeQuanKa.txt. The order in which these are
    /// added to AllTeQuanKa matters to the bonus methods of TeQuanKaPropertyMgr.
    /// </summary>
    public class TeQuanKaProperty
    {
        public int ID;
        public string name;
        public int jiage;
        public int chixuday;
        public int jiangliID;
        public int yicijiangliID;
        public int JYFBjiacheng;
        public int QYZengjia;
        public int GKjinbi;
        public int NELYjifen;
        public int NELYjinhuo;
        public int NELYShangPin;
        public int ChouKaZeKouCiShu;
        public int ChouKaZeKouLv;
        public string TextureName;
        public int PaiXu;

        /// <summary>
        /// Parses sixteen values from items[1] to items[16]. name and TextureName must be single
        /// tokens because the row was split on spaces. When playing, a trailing '|...|' marker with
        /// a nonzero id replaces name with the text for that id from StrTable's TeQuanKa.txt table.
        /// </summary>
        public TeQuanKaProperty(string[] items)
        {
            System.Diagnostics.Debug.Assert(null != items);
            int i = 1;

            ID = Convert.ToInt32(items[i++]);
            name = items[i++];
            jiage = Convert.ToInt32(items[i++]);
            chixuday = Convert.ToInt32(items[i++]);
            jiangliID = Convert.ToInt32(items[i++]);
            yicijiangliID = Convert.ToInt32(items[i++]);
            JYFBjiacheng = Convert.ToInt32(items[i++]);
            QYZengjia = Convert.ToInt32(items[i++]);
            GKjinbi = Convert.ToInt32(items[i++]);
            NELYjifen = Convert.ToInt32(items[i++]);
            NELYjinhuo = Convert.ToInt32(items[i++]);
            NELYShangPin = Convert.ToInt32(items[i++]);
            ChouKaZeKouCiShu = Convert.ToInt32(items[i++]);
            ChouKaZeKouLv = Convert.ToInt32(items[i++]);
            TextureName = items[i++];
            PaiXu = Convert.ToInt32(items[i++]);


            if (Application.isPlaying)
            {
                if (items.Length - 2 > 0 && items[items.Length - 2] == "|...|")
                {
                    uint nameId = 0;
                    nameId = Convert.ToUInt32(items[items.Length - 1]);
                    if (nameId != 0)
                    {
                        name = StrTable.getStr(nameId, "TeQuanKa.txt");
                    }
                }
            }
        }

    }

    /// <summary>
    /// A row from the second section of TeQuanKa.txt, pairing a VipLevel with a Count.
    /// </summary>
    public class TQKZengSong
    {
        public int VipLevel;
        public int Count;

        /// <summary>
        /// Reads VipLevel from items[1] and Count from items[2]; any extra tokens are ignored.
        /// </summary>
        public TQKZengSong(string[] items)
        {
            System.Diagnostics.Debug.Assert(null != items);
            int i = 1;

            VipLevel = Convert.ToInt32(items[i++]);
            Count = Convert.ToInt32(items[i++]);
        }
    }
    /// <summary>
    /// TeQuanKa加载
    /// </summary>
    public class TeQuanKaPropertyMgr : Singleton<TeQuanKaPropertyMgr>
    {
        /// <summary>
        /// Cards keyed by ID. A duplicate ID replaces the dictionary entry, but both rows still
        /// appear in AllTeQuanKa.
        /// </summary>
        public Dictionary<int, TeQuanKaProperty> TeQuanKaDic = new Dictionary<int, TeQuanKaProperty>();
        /// <summary>
        /// Cards in file order. The bonus methods check card i here against entry i + 1 of the
        /// player's server card list, so reordering rows in the file changes which server entry
        /// each card is compared with.
        /// </summary>
        public List<TeQuanKaProperty> AllTeQuanKa = new List<TeQuanKaProperty>();

        /// <summary>
        /// Gift rows keyed by VipLevel. A later row with the same level replaces the earlier one
        /// here, while AllTQKZengSong keeps both.
        /// </summary>
        public Dictionary<int, TQKZengSong> TQKZengSongDic = new Dictionary<int, TQKZengSong>();
        public List<TQKZengSong> AllTQKZengSong = new List<TQKZengSong>();
        /// <summary>
        /// Reads TeQuanKa.txt as sections divided by END rows. index starts at 1 for cards and
        /// becomes 2 after the first END for VIP gift rows. Rows after a second END are parsed into
        /// no structure. Only lines whose first token is exactly '#' count, so the END marker must
        /// be written as '#', whitespace, then END.
        /// </summary>
        public TeQuanKaPropertyMgr()
        {
            Stream stream = ResourceManager.Open("GameData/TeQuanKa.txt");
            StreamReader sr = new StreamReader(stream, Encoding.UTF8);
            string line;
            int index = 1;
            while ((line = sr.ReadLine()) != null)
            {
                char[] separator = { ' ', '\t' };
                string[] items = line.Split(separator, System.StringSplitOptions.RemoveEmptyEntries);

                if (items.Length == 0) continue;
                if ("#" != items[0]) continue;

                // Equals is case-sensitive, so a lowercase end would be treated as a data row.
                if (items[1].Equals("END"))
                {
                    index++;
                    continue;
                }

                if (index == 1)
                {
                    TeQuanKaProperty aa = new TeQuanKaProperty(items);
                    TeQuanKaDic[aa.ID] = aa;
                    AllTeQuanKa.Add(aa);
                }
                if (index == 2)
                {
                    TQKZengSong aa = new TQKZengSong(items);
                    TQKZengSongDic[aa.VipLevel] = aa;
                    AllTQKZengSong.Add(aa);
                }
            }
            sr.Close();
            sr.Dispose();
            stream.Close();
            stream.Dispose();
        }

        /// <summary>
        /// Returns the card with this ID, logging an error and returning null when it is absent.
        /// </summary>
        public TeQuanKaProperty GetTeQuanKaInfo(int id)
        {
            if (!TeQuanKaDic.ContainsKey(id))
            {
                UnityEngine.Debug.LogError("the key not find in TeQuanKa.txt");
                return null;
            }
            return TeQuanKaDic[id];
        }

        /// <summary>
        /// Linear search over AllTeQuanKa by PaiXu rather than by ID. The loop does not stop at a
        /// match, so when several cards share a PaiXu the last one in file order is returned; null
        /// when none matches.
        /// </summary>
        public TeQuanKaProperty GetTeQuanKaInfoByPaiXu(int id)
        {
            TeQuanKaProperty info = null;
            for (int i = 0; i < AllTeQuanKa.Count; i++)
            {
                if (id == AllTeQuanKa[i].PaiXu)
                {
                    info = AllTeQuanKa[i];
                }
            }
            return info;
        }

        /// <summary>
        /// Returns the gift row for a VIP level, or null without logging when it is absent.
        /// </summary>
        public TQKZengSong GetTQKZengSongInfo(int viplevel)
        {
            if (!TQKZengSongDic.ContainsKey(viplevel))
            {
                return null;
            }
            return TQKZengSongDic[viplevel];
        }

        //主角色特权卡产生的起元活动加成
        public int GetQiYuanCount()
        {
            // Sums QYZengjia over cards still in force. The card list comes from the server; if it
            // has not arrived, an error is logged and 0 is returned. Card i counts while the
            // current time is earlier than the EndTime of server entry i + 1, parsed with
            // Convert.ToDateTime. Example: values 5, 0 and 3 with the first and third active give
            // 8, and the zero-valued card's date is never parsed because && short-circuits.
            List<NetProto.CMsgTeQuanKa> QqTQK = PlayState.mainPlayer.Attribute.mTeQuanKa;
            if(QqTQK == null)
            {
                Debug.LogError("服务器没有发送消息下来，找阿强哟");
                return 0;
            }
            // TimeNow is read once, so every card is compared against the same instant.
            DateTime dttime = CommonUtils.TimeNow;
            int count = 0;
            for(int i = 0 ; i < AllTeQuanKa.Count ; ++i){
                if( AllTeQuanKa[i].QYZengjia != 0 && dttime < Convert.ToDateTime( QqTQK[i + 1].EndTime )){
                    count += AllTeQuanKa[i].QYZengjia;
                }
            }
            return count;
        }

        //主角色特权卡产生的精英副本加成
        public int GetJinagYingFBCount()
        {
            // Same pattern as GetQiYuanCount, summing JYFBjiacheng of the cards still in force; 0
            // when the server list is missing or no card qualifies.
            List<NetProto.CMsgTeQuanKa> QqTQK = PlayState.mainPlayer.Attribute.mTeQuanKa;
            if (QqTQK == null)
            {
                Debug.LogError("服务器没有发送消息下来，找阿强哟");
                return 0;
            }
            DateTime dttime = CommonUtils.TimeNow;
            int count = 0;
            for (int i = 0; i < AllTeQuanKa.Count; ++i)
            {
                if (AllTeQuanKa[i].JYFBjiacheng != 0 && dttime < Convert.ToDateTime(QqTQK[i + 1].EndTime))
                {
                    count += AllTeQuanKa[i].JYFBjiacheng;
                }
            }
            return count;
        }

        //拥有词缀特权卡会奖励诺亚之眼的1-3个随机的商品
        public bool GetNELYShangPin()
        {
            // Returns true when the summed NELYShangPin of cards still in force is positive.
            // Returns false when the server list is missing or no active card has a nonzero value.
            // The total itself is not returned.
            List<NetProto.CMsgTeQuanKa> QqTQK = PlayState.mainPlayer.Attribute.mTeQuanKa;
            if (QqTQK == null)
            {
                Debug.LogError("服务器没有发送消息下来，找阿强哟");
                return false;
            }
            DateTime dttime = CommonUtils.TimeNow;
            int count = 0;
            for (int i = 0; i < AllTeQuanKa.Count; ++i)
            {
                if (AllTeQuanKa[i].NELYShangPin != 0 && dttime < Convert.ToDateTime(QqTQK[i + 1].EndTime))
                {
                    count += AllTeQuanKa[i].NELYShangPin;
                }
            }
            if (count > 0)
            { return true; }
            return false;
        }

        /// <summary>
        /// Returns the summed ChouKaZeKouLv of active cards and writes a separate total to cisu.
        /// cisu adds ChouKaZeKouCiShu over every card with both values nonzero, without checking
        /// the server list or expiry. It is filled before the null check, so it is set even when
        /// the method returns 0. Example: an active card with CiShu 5 and Lv 10 plus an expired
        /// card with CiShu 3 and Lv 20 give cisu 8 and a return of 10.
        /// </summary>
        public int GetChouKaZeKou(ref int cisu)
        {
            cisu = 0;
            List<NetProto.CMsgTeQuanKa> QqTQK = PlayState.mainPlayer.Attribute.mTeQuanKa;
            for (int i = 0; i < AllTeQuanKa.Count; ++i)
            {
                if (AllTeQuanKa[i].ChouKaZeKouCiShu != 0 && AllTeQuanKa[i].ChouKaZeKouLv != 0)
                {
                    cisu += AllTeQuanKa[i].ChouKaZeKouCiShu;
                }
            }
            if (QqTQK == null)
            {
                Debug.LogError("服务器没有发送消息下来，找阿强哟");
                return 0;
            }
            DateTime dttime = CommonUtils.TimeNow;
            int count = 0;
            for (int i = 0; i < AllTeQuanKa.Count; ++i)
            {
                // Unlike the cisu loop, this loop needs only a nonzero rate and applies the
                // EndTime check against server entry i + 1.
                if ( AllTeQuanKa[i].ChouKaZeKouLv != 0 && dttime < Convert.ToDateTime(QqTQK[i + 1].EndTime))
                {
                    count += AllTeQuanKa[i].ChouKaZeKouLv;
                }
            }
            return count;
        }

        
        //主角色特权卡产生的积分加成
        public int GetNELYJiFenJiaCheng()
        {
            // Sums NELYjifen over cards still in force, with the same server-list pairing and null
            // handling as GetQiYuanCount.
            List<NetProto.CMsgTeQuanKa> QqTQK = PlayState.mainPlayer.Attribute.mTeQuanKa;
            if (QqTQK == null)
            {
                Debug.LogError("服务器没有发送消息下来，找阿强哟");
                return 0;
            }
            DateTime dttime = CommonUtils.TimeNow;
            int count = 0;
            for (int i = 0; i < AllTeQuanKa.Count; ++i)
            {
                if (AllTeQuanKa[i].NELYjifen != 0 && dttime < Convert.ToDateTime(QqTQK[i + 1].EndTime))
                {
                    count += AllTeQuanKa[i].NELYjifen;
                }
            }
            return count;
        }

    }


    /// <summary>
    /// One node row from InBornStars.txt, parsed from tab-separated fields items[1] to items[5].
    /// </summary>
    public class InBornStarsCfg
    {
        /// <summary>
        /// 星座编号
        /// </summary>
        public int zodiacID;
        /// <summary>
        /// 星座节点编号
        /// </summary>
        public int starID;
        /// <summary>
        /// 属性类型
        /// </summary>
        public int propertyType;
        /// <summary>
        /// 消耗星尘
        /// </summary>
        public int xingchenExpendCount;
        /// <summary>
        /// 奖励属性点
        /// </summary>
        public int xingchenRewardCount;
        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="items"></param>
        public InBornStarsCfg(string[] items)
        {
            // items[0] is the field that begins with '#', so the values start at index 1.
            int i = 1;
            zodiacID = Convert.ToInt32(items[i++]);
            starID = Convert.ToInt32(items[i++]);
            propertyType = Convert.ToInt32(items[i++]);
            xingchenExpendCount = Convert.ToInt32(items[i++]);
            xingchenRewardCount = Convert.ToInt32(items[i++]);
        }
    }

    /// <summary>
    /// Holds every star node keyed by zodiacID * 10 + starID.
    /// </summary>
    public class InBornStarsCfgMgr : Singleton<InBornStarsCfgMgr>
    {
        /// <summary>
        /// 天赋节点列表
        /// </summary>
        public Dictionary<int, InBornStarsCfg> mInBornStarsCfg = new Dictionary<int, InBornStarsCfg>();

        #region 构造函数+载入
        /// <summary>
        /// Skips the first line of InBornStars.txt, then keeps lines whose first character is '#'.
        /// Fields are split on tabs only, so text in a field may contain spaces. The key turns
        /// zodiac 3 star 5 into 35, and it stays unique only while starID is within 0 to 9.
        /// Dictionary.Add throws on a repeated key, which ends the load.
        /// </summary>
        public InBornStarsCfgMgr()
        {
            char[] separator = { '\t' };
            Stream stream = ResourceManager.Open("GameData/InBornStars.txt");
            StreamReader sr = new StreamReader(stream, Encoding.UTF8);
            // This read discards the header line, so the loop starts at the second line.
            string line = sr.ReadLine();
            while ((line = sr.ReadLine()) != null)
            {
                // IndexOf returns 0 only when the line begins with '#'; a line with leading
                // whitespace is skipped.
                if (line.IndexOf("#") == 0)
                {
                    InBornStarsCfg itemPropertyCfg = new InBornStarsCfg(line.Split(separator, System.StringSplitOptions.RemoveEmptyEntries));
                    mInBornStarsCfg.Add(itemPropertyCfg.zodiacID * 10 + itemPropertyCfg.starID, itemPropertyCfg);
                }
            }
            sr.Close();
            stream.Close();
        }
        #endregion
    }

    #region 属性升级
    /// <summary>
    /// A quality bonus row from InBornPinZhiUpCfg.txt: a property type, a quality level and a float
    /// gain ratio.
    /// </summary>
    public class InBornPinZhiUpCfg
    {
        /// <summary>
        /// 属性类型
        /// </summary>
        public int type;
        /// <summary>
        /// 属性品质
        /// </summary>
        public int pinzhi;
        /// <summary>
        /// 增益的比例
        /// </summary>
        public float value;
        
        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="items"></param>
        public InBornPinZhiUpCfg(string[] items)
        {
            int i = 1;
            type = Convert.ToInt32(items[i++]);
            pinzhi = Convert.ToInt32(items[i++]);
            // Convert.ToSingle parses with the current culture, so the decimal separator in the
            // file has to match it.
            value = Convert.ToSingle(items[i++]);
        }
    }

    /// <summary>
    /// Rows keyed by type * 10 + pinzhi; for example, type 2 with quality 4 gives key 24.
    /// </summary>
    public class InBornPinZhiUpCfgMgr : Singleton<InBornPinZhiUpCfgMgr>
    {
        /// <summary>
        /// 属性升级列表
        /// </summary>
        public Dictionary<int, InBornPinZhiUpCfg> mInBornPinZhiUpCfg = new Dictionary<int, InBornPinZhiUpCfg>();

        #region 构造函数+载入
        /// <summary>
        /// Same loading scheme as InBornStarsCfgMgr: the header line is skipped, fields are split
        /// on tabs, only lines beginning with '#' are kept, and Add throws on a duplicate key. Keys
        /// stay distinct only while pinzhi is within 0 to 9.
        /// </summary>
        public InBornPinZhiUpCfgMgr()
        {
            char[] separator = { '\t' };
            Stream stream = ResourceManager.Open("GameData/InBornPinZhiUpCfg.txt");
            StreamReader sr = new StreamReader(stream, Encoding.UTF8);
            string line = sr.ReadLine();
            while ((line = sr.ReadLine()) != null)
            {
                if (line.IndexOf("#") == 0)
                {
                    InBornPinZhiUpCfg itemPropertyCfg = new InBornPinZhiUpCfg(line.Split(separator, System.StringSplitOptions.RemoveEmptyEntries));
                    mInBornPinZhiUpCfg.Add(itemPropertyCfg.type * 10 + itemPropertyCfg.pinzhi, itemPropertyCfg);
                }
            }
            sr.Close();
            stream.Close();
        }
        #endregion
    }
    #endregion

    #region 洗练消耗银两数量
    /// <summary>
    /// Loads refinement silver costs as plain int pairs, with no row class.
    /// </summary>
    public class InBornXiLianCostCfg : Singleton<InBornXiLianCostCfg>
    {
        /// <summary>
        /// 洗练消耗银两数量
        /// </summary>
        public Dictionary<int, int> mBornXiLianCost = new Dictionary<int, int>();
        /// <summary>
        /// Skips the header line, then maps the integer in the second field of each line beginning
        /// with '#' to the cost in its third field. A repeated key makes Add throw and stops the
        /// load.
        /// </summary>
        public InBornXiLianCostCfg()
        {
            char[] separator = { '\t' };
            Stream stream = ResourceManager.Open("GameData/InBornXiLianCost.txt");
            StreamReader sr = new StreamReader(stream, Encoding.UTF8);
            string line = sr.ReadLine();
            while ((line = sr.ReadLine()) != null)
            {
                if (line.IndexOf("#") == 0)
                {
                    string[] items = line.Split(separator, System.StringSplitOptions.RemoveEmptyEntries);
                    mBornXiLianCost.Add(Convert.ToInt32(items[1]), Convert.ToInt32(items[2]));
                }
            }
            sr.Close();
            stream.Close();
        }
    }
    #endregion

    #region 天赋Hint
    /// <summary>
    /// Hint row from InBornTips.txt holding display texts and the atlas and sprite names for an
    /// icon.
    /// </summary>
    public class InBornTipsCfg
    {
        /// <summary>
        /// ID
        /// </summary>
        public int ID;
        /// <summary>
        /// 属性名称
        /// </summary>
        public string disName = "";
        /// <summary>
        /// 属性描述
        /// </summary>
        public string descText = "";
        /// <summary>
        /// 贴图和图片的名称
        /// </summary>
        public string atlasName = "";
        /// <summary>
        /// 贴图和图片的名称
        /// </summary>
        public string spriteName = "";
        /// <summary>
        /// 属性获取来源
        /// </summary>
        public string huoquLocal = "";
        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="item"></param>
        public InBornTipsCfg(string[] item)
        {
            // Reads six fields starting at items[1]; because only tabs separate fields, the texts
            // may contain spaces.
            int i = 1;
            ID = Convert.ToInt32(item[i++]);
            disName = item[i++];
            descText = item[i++];
            atlasName = item[i++];
            spriteName = item[i++];
            huoquLocal = item[i++];

            // When playing, a row ending in '|...|' followed by three ids gets up to three
            // localized texts. The first id replaces disName, the second descText and the third
            // huoquLocal, each only when nonzero. atlasName and spriteName are never localized,
            // and the Length - 4 > 0 check keeps all four trailing indices in range.
            if (Application.isPlaying)
            {
                if (item.Length - 4 > 0 && item[item.Length - 4] == "|...|")
                {
                    uint[] nameId = new uint[3];
                    nameId[0] = Convert.ToUInt32(item[item.Length - 3]);
                    nameId[1] = Convert.ToUInt32(item[item.Length - 2]);
                    nameId[2] = Convert.ToUInt32(item[item.Length - 1]);
                    if (nameId[0] != 0)
                    {
                        disName = StrTable.getStr(nameId[0], "InBornTips.txt");
                    }
                    if (nameId[1] != 0)
                    {
                        descText = StrTable.getStr(nameId[1], "InBornTips.txt");
                    }
                    if (nameId[2] != 0)
                    {
                        huoquLocal = StrTable.getStr(nameId[2], "InBornTips.txt");
                    }
                }
            } 
        }
    }

    /// <summary>
    /// Hint rows keyed by ID.
    /// </summary>
    public class InBornTipsCfgMgr : Singleton<InBornTipsCfgMgr>
    {
        /// <summary>
        /// 天赋Hint列表
        /// </summary>
        public Dictionary<int, InBornTipsCfg> mInBornTipsCfg = new Dictionary<int, InBornTipsCfg>();

        #region 构造函数+载入
        /// <summary>
        /// Skips the header line, keeps lines beginning with '#' split on tabs, and adds each row
        /// by ID; a duplicate ID makes Add throw.
        /// </summary>
        public InBornTipsCfgMgr()
        {
            char[] separator = { '\t' };
            Stream stream = ResourceManager.Open("GameData/InBornTips.txt");
            StreamReader sr = new StreamReader(stream, Encoding.UTF8);
            string line = sr.ReadLine();
            while ((line = sr.ReadLine()) != null)
            {
                if (line.IndexOf("#") == 0)
                {
                    InBornTipsCfg itemPropertyCfg = new InBornTipsCfg(line.Split(separator, System.StringSplitOptions.RemoveEmptyEntries));
                    mInBornTipsCfg.Add(itemPropertyCfg.ID, itemPropertyCfg);
                }
            }
            sr.Close();
            stream.Close();
        }
        #endregion
    }
    #endregion

    #region 天赋配置
    /// <summary>
    /// Zodiac row from InBorn.txt. Unlock conditions, counts and full-set property fields are kept
    /// as raw strings from the file and are not parsed here.
    /// </summary>
    public class InBornCfg
    {
        /// <summary>
        /// 星座编号
        /// </summary>
        public int zodiacID;
        /// <summary>
        /// 星座名称
        /// </summary>
        public string zodiacName = "";
        /// <summary>
        /// 解锁之前必须点亮的节点编号
        /// </summary>
        public string openNeccessaryBorn = "";
        /// <summary>
        /// 解锁之前必须满足的条件
        /// </summary>
        public string openNeccessaryRes = "";
        /// <summary>
        /// 该星座星阵中总的节点个数
        /// </summary>
        public string xingyangCount = "";
        /// <summary>
        /// 该星座星阵中可以增加的属性个数
        /// </summary>
        public string propertyCount = "";
        /// <summary>
        /// 点亮所有节点的总的属性
        /// </summary>
        public string allsBlue = "";
        /// <summary>
        /// 点亮所有节点的总的属性
        /// </summary>
        public string allIsPurple = "";
        /// <summary>
        /// 点亮所有节点的总的属性
        /// </summary>
        public string allIsGold = "";
        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="items"></param>
        public InBornCfg(string[] items)
        {
            // Reads nine fields starting at items[1]; only zodiacID is converted to a number.
            int i = 1;
            zodiacID = Convert.ToInt32(items[i++]);
            zodiacName = items[i++];
            openNeccessaryBorn = items[i++];
            openNeccessaryRes = items[i++];
            xingyangCount = items[i++];
            propertyCount = items[i++];
            allsBlue = items[i++];
            allIsPurple = items[i++];
            allIsGold = items[i++];

            // When playing, a trailing '|...|' marker with a nonzero id replaces zodiacName with
            // the text for that id from StrTable's InBorn.txt table.
            if (Application.isPlaying)
            {
                if (items.Length - 2 > 0 && items[items.Length - 2] == "|...|")
                {
                    uint nameId = 0;
                    nameId = Convert.ToUInt32(items[items.Length - 1]);
                    if (nameId != 0)
                    {
                        zodiacName = StrTable.getStr(nameId, "InBorn.txt");
                    }
                }
            } 
        }
    }

    /// <summary>
    /// Zodiac rows keyed by zodiacID.
    /// </summary>
    public class InBornCfgMgr : Singleton<InBornCfgMgr>
    {
        /// <summary>
        /// 天赋配置列表
        /// </summary>
        public Dictionary<int, InBornCfg> mInBornCfgCfg = new Dictionary<int, InBornCfg>();
        #region 构造函数+载入
        /// <summary>
        /// Same loading scheme as the other InBorn managers: the first line is skipped, fields are
        /// split on tabs, lines beginning with '#' are kept, and Add throws on a repeated zodiacID.
        /// </summary>
        public InBornCfgMgr()
        {
            char[] separator = { '\t' };
            Stream stream = ResourceManager.Open("GameData/InBorn.txt");
            StreamReader sr = new StreamReader(stream, Encoding.UTF8);
            string line = sr.ReadLine();
            while ((line = sr.ReadLine()) != null)
            {
                if (line.IndexOf("#") == 0)
                {
                    InBornCfg itemPropertyCfg = new InBornCfg(line.Split(separator, System.StringSplitOptions.RemoveEmptyEntries));
                    mInBornCfgCfg.Add(itemPropertyCfg.zodiacID, itemPropertyCfg);
                }
            }
            sr.Close();
            stream.Close();
        }
        #endregion
    }
    #endregion


    /// <summary>
    /// UISound基础属性
    /// </summary>
    public class UISoundProperty
    {
        public string mAtlasSprites = "";      //资源名字
        public int mType = 1;        //音效的类型
        /// <summary>
        /// Reads the resource name from items[1] and the sound type from items[2]; Convert.ToString
        /// returns the token unchanged.
        /// </summary>
        public UISoundProperty(string[] items)
        {
            int i = 1;
            mAtlasSprites = Convert.ToString(items[i++]);
            mType = Convert.ToInt32(items[i++]);
        }
    }

    /// <summary>
    /// 用于管理加载UISound.txt配置表
    /// </summary>
    public class UISoundPropertyMgr : Singleton<UISoundPropertyMgr>
    {
        /// <summary>
        /// Rows keyed by resource name; a later line with the same name overwrites the earlier one.
        /// </summary>
        public Dictionary<string, UISoundProperty> propertyCfgList = new Dictionary<string, UISoundProperty>();
        /// <summary>
        /// Parses UISound.txt split on spaces and tabs, keeping only lines whose first token is
        /// exactly '#'.
        /// </summary>
        public UISoundPropertyMgr()
        {
            Stream stream = ResourceManager.Open("GameData/UISound.txt");
            StreamReader sr = new StreamReader(stream, Encoding.UTF8);
            string line;
            while ((line = sr.ReadLine()) != null)
            {
                char[] separator = { ' ', '\t' };
                string[] items = line.Split(separator, System.StringSplitOptions.RemoveEmptyEntries);

                if (items.Length == 0) continue;

                if ("#" != items[0]) continue;

                UISoundProperty itemSoundPropertyCfg = new UISoundProperty(items);
                propertyCfgList[itemSoundPropertyCfg.mAtlasSprites] = itemSoundPropertyCfg;
            }

            sr.Close();
            sr.Dispose();
            stream.Close();
            stream.Dispose();
        }

        /// <summary>
        /// 返回一个音效的类型
        /// </summary>
        /// <param name="atlasSprite">资源名</param>
        /// <returns></returns>
        public int GetSoundType(string atlasSprite)
        {
            // int.MaxValue is returned for a name not in the table, so callers can tell an
            // unlisted name from a configured type by comparing with it.
            if (propertyCfgList.ContainsKey(atlasSprite))
                return propertyCfgList[atlasSprite].mType;
            return int.MaxValue;
        }
    }



    /// <summary>
    /// UISoundType属性
    /// </summary>
    public class UISoundTypeProperty
    {
        public int mPriority;      //播放优先级
        public int mType = 1;        //音效的类型
        public string mAudioResourceName = "";    //资源名称
        /// <summary>
        /// The file's column order is type, resource name, then priority, which differs from the
        /// field order above.
        /// </summary>
        public UISoundTypeProperty(string[] items)
        {
            int i = 1;
            mType = Convert.ToInt32(items[i++]);
            mAudioResourceName = Convert.ToString(items[i++]);
            mPriority = Convert.ToInt32(items[i++]);
        }
    }

    //用于管理加载UISoundType.txt配置表
    public class UISoundTypePropertyMgr : Singleton<UISoundTypePropertyMgr>
    {
        /// <summary>
        /// Rows keyed by mType; a repeated type overwrites the earlier row.
        /// </summary>
        public Dictionary<int, UISoundTypeProperty> propertyCfgList = new Dictionary<int, UISoundTypeProperty>();

        /// <summary>
        /// Parses UISoundType.txt the same way UISoundPropertyMgr parses UISound.txt.
        /// </summary>
        public UISoundTypePropertyMgr()
        {
            Stream stream = ResourceManager.Open("GameData/UISoundType.txt");
            StreamReader sr = new StreamReader(stream, Encoding.UTF8);
            string line;
            while ((line = sr.ReadLine()) != null)
            {
                char[] separator = { ' ', '\t' };
                string[] items = line.Split(separator, System.StringSplitOptions.RemoveEmptyEntries);

                if (items.Length == 0) continue;

                if ("#" != items[0]) continue;

                UISoundTypeProperty itemSoundTypePropertyCfg = new UISoundTypeProperty(items);
                propertyCfgList[itemSoundTypePropertyCfg.mType] = itemSoundTypePropertyCfg;
            }

            sr.Close();
            sr.Dispose();
            stream.Close();
            stream.Dispose();
        }
    }

    /// <summary>
    /// Holds the single set of guild settings. Each line of Union.txt supplies one value, taken
    /// from its second whitespace-separated token, and the values are assigned in line order.
    /// </summary>
    public class Union : Singleton<Union>
    {
        public int OpenLevlLimit;
        public int CreatUnionLimit;
        public int CreatUnionRMB;
        public int changenameRMB;
        public int changeiconRMB;
        public int UnionRenShuLimit;
        public int ShenQingRenShuLimit;
        public int GongGaoWenZiLimit;
        public int YouJianWenZiLimit;
        public int WJXXCount;
        public int YouJianSendCount;
        public int QingQiuPinZhi1;
        public int QingQiuCount1;
        public int ZhiYuan1Count;
        public int ZhiYuan1GetGongHuiBi;
        public int ZhiYuan1GetLanZuan;
        public int ZhiYuan1GetGongXian;
        public string ZhiYuan1GetGoods;
        public int QingQiuPinZhi2;
        public int QingQiuCount2;
        public int ZhiYuan2Count;
        public int ZhiYuan2GetGongHuiBi;
        public int ZhiYuan2GetLanZuan;
        public int ZhiYuan2GetGongXian;
        public string ZhiYuan2GetGoods;
        public int QingQiuCD;
        public int RequestDonateInitCD;
        public int ZhiYuanCountLimit;
        public int JSJZxiaohao;
        public int JSJZjieshengTime;
        public int JBTZAddJingyan;
        public int JBTZAddGongHuiBi;
        public int JBTZXiaoHaoJB;
        public int JBTZGetGongXian;
        public int ZSTZAddJingyan;
        public int ZSTZAddGongHuiBi;
        public int ZSTZXiaoHaoZS;
        public int ZSTZGetGongXian;
        public int TZLimit;
        public string ZhaoMuWenZi;
        public int ZhaoMuCD;
        public int HZZhuanRangTime;
        public int JSGHShiJian;
        public int FuHuiZhangCount;
        public int ZhangLaoCount;
        public int ZhanLiRankRefresh;
        public int TiChuJoionCD;
        public int JoionCD;
        public int UnionLogMaxCount;
        public string Atlas;
        public List<string> icon;
        public int UnionListShowCntPerPage;

        /// <summary>
        /// Every line is queued first, with no '#' filter, so each line of the file, including any
        /// header, counts as one value. The dequeue order below fixes the meaning of each line: the
        /// first feeds CreatUnionLimit and the seventeenth ZhiYuan1GetGoods. Adding or removing a
        /// line shifts every later field, and a file with fewer lines than dequeues makes Dequeue
        /// throw.
        /// </summary>
        public Union()
        {
            Stream stream = ResourceManager.Open("GameData/Union.txt");
            StreamReader sr = new StreamReader(stream, Encoding.UTF8);
            Queue<string> queue = new Queue<string>();
            string line;
            while ((line = sr.ReadLine()) != null)
            {
                char[] separator = { ' ', '\t' };
                string[] items = line.Split(separator, System.StringSplitOptions.RemoveEmptyEntries);
                // The first token is treated as a label and dropped. Every line needs at least two
                // tokens, or this index throws.
                queue.Enqueue(items[1]);
            }
            sr.Close();
            sr.Dispose();
            stream.Close();
            stream.Dispose();

            CreatUnionLimit = Convert.ToInt32(queue.Dequeue());
            CreatUnionRMB = Convert.ToInt32(queue.Dequeue());
            changenameRMB = Convert.ToInt32(queue.Dequeue());
            changeiconRMB = Convert.ToInt32(queue.Dequeue());
            UnionRenShuLimit = Convert.ToInt32(queue.Dequeue());
            ShenQingRenShuLimit = Convert.ToInt32(queue.Dequeue());
            GongGaoWenZiLimit = Convert.ToInt32(queue.Dequeue());
            YouJianWenZiLimit = Convert.ToInt32(queue.Dequeue());
            WJXXCount = Convert.ToInt32(queue.Dequeue());
            YouJianSendCount = Convert.ToInt32(queue.Dequeue());
            QingQiuPinZhi1 = Convert.ToInt32(queue.Dequeue());
            QingQiuCount1 = Convert.ToInt32(queue.Dequeue());
            ZhiYuan1Count = Convert.ToInt32(queue.Dequeue());
            ZhiYuan1GetGongHuiBi = Convert.ToInt32(queue.Dequeue());
            ZhiYuan1GetLanZuan = Convert.ToInt32(queue.Dequeue());
            ZhiYuan1GetGongXian = Convert.ToInt32(queue.Dequeue());
            // String values such as this one must be single tokens, since the line was split on
            // spaces.
            ZhiYuan1GetGoods = queue.Dequeue();
            QingQiuPinZhi2 = Convert.ToInt32(queue.Dequeue());
            QingQiuCount2 = Convert.ToInt32(queue.Dequeue());
            ZhiYuan2Count = Convert.ToInt32(queue.Dequeue());
            ZhiYuan2GetGongHuiBi = Convert.ToInt32(queue.Dequeue());
            ZhiYuan2GetLanZuan = Convert.ToInt32(queue.Dequeue());
            ZhiYuan2GetGongXian = Convert.ToInt32(queue.Dequeue());
            ZhiYuan2GetGoods = queue.Dequeue();
            QingQiuCD = Convert.ToInt32(queue.Dequeue());
            RequestDonateInitCD = Convert.ToInt32(queue.Dequeue());
            ZhiYuanCountLimit = Convert.ToInt32(queue.Dequeue());
            JSJZxiaohao = Convert.ToInt32(queue.Dequeue());
            JSJZjieshengTime = Convert.ToInt32(queue.Dequeue());
            JBTZAddJingyan = Convert.ToInt32(queue.Dequeue());
            JBTZAddGongHuiBi = Convert.ToInt32(queue.Dequeue());
            JBTZXiaoHaoJB = Convert.ToInt32(queue.Dequeue());
            JBTZGetGongXian = Convert.ToInt32(queue.Dequeue());
            ZSTZAddJingyan = Convert.ToInt32(queue.Dequeue());
            ZSTZAddGongHuiBi = Convert.ToInt32(queue.Dequeue());
            ZSTZXiaoHaoZS = Convert.ToInt32(queue.Dequeue());
            ZSTZGetGongXian = Convert.ToInt32(queue.Dequeue());
            TZLimit = Convert.ToInt32(queue.Dequeue());
            ZhaoMuWenZi = queue.Dequeue();
            ZhaoMuCD = Convert.ToInt32(queue.Dequeue());
            HZZhuanRangTime = Convert.ToInt32(queue.Dequeue());
            JSGHShiJian = Convert.ToInt32(queue.Dequeue());
            FuHuiZhangCount = Convert.ToInt32(queue.Dequeue());
            ZhangLaoCount = Convert.ToInt32(queue.Dequeue());
            ZhanLiRankRefresh = Convert.ToInt32(queue.Dequeue());
            TiChuJoionCD = Convert.ToInt32(queue.Dequeue());
            JoionCD = Convert.ToInt32(queue.Dequeue());
            UnionLogMaxCount = Convert.ToInt32(queue.Dequeue());
            // Atlas is the 49th value. icon is then filled by CommonUtils.GetTheAtlasAllSprite
            // from that atlas name before the last value is read.
            Atlas = queue.Dequeue();
            icon = CommonUtils.GetTheAtlasAllSprite(Atlas);
            // The 50th and last value read; any lines after it are queued but never used.
            UnionListShowCntPerPage = Convert.ToInt32(queue.Dequeue());
        }
    }

    /// <summary>
    /// Permission row for one guild position; each field after ZhiWei is an integer read from the
    /// file as is.
    /// </summary>
    public class UnionQuanXian
    {
        public int ZhiWei;
        public int XiuGaiHuiZhangName;
        public int FaSongYouJian;
        public int XiuGaiGongGao;
        public int GengGaiZhiWei;
        public int JiaRuXianZhi;
        public int TiRen;
        public int ZhaoMuXinXi;
        public int ShenHe;
        public int TouZiJianZhu;
        public int LiaoTian;

        /// <summary>
        /// Reads eleven integers starting at items[1] with int.Parse, which throws on non-numeric
        /// text and stops the manager's load.
        /// </summary>
        public UnionQuanXian(string[] items)
        {
            int i = 1;
            ZhiWei = int.Parse(items[i++]);
            XiuGaiHuiZhangName = int.Parse(items[i++]);
            FaSongYouJian = int.Parse(items[i++]);
            XiuGaiGongGao = int.Parse(items[i++]);
            GengGaiZhiWei = int.Parse(items[i++]);
            JiaRuXianZhi = int.Parse(items[i++]);
            TiRen = int.Parse(items[i++]);
            ZhaoMuXinXi = int.Parse(items[i++]);
            ShenHe = int.Parse(items[i++]);
            TouZiJianZhu = int.Parse(items[i++]);
            LiaoTian = int.Parse(items[i++]);
        }
    }

    /// <summary>
    /// 公会权限
    /// </summary>
    public class UnionQuanXianMgr : Singleton<UnionQuanXianMgr>
    {
        /// <summary>
        /// Permission rows keyed by ZhiWei; a repeated position overwrites the earlier row.
        /// </summary>
        public Dictionary<int, UnionQuanXian> mQuanXian = new Dictionary<int, UnionQuanXian>();
        /// <summary>
        /// Parses UnionQuanXian.txt split on spaces and tabs, keeping only lines whose first token
        /// is exactly '#'.
        /// </summary>
        public UnionQuanXianMgr()
        {
            Stream stream = ResourceManager.Open("GameData/UnionQuanXian.txt");
            StreamReader sr = new StreamReader(stream, Encoding.UTF8);
            string line;
            while ((line = sr.ReadLine()) != null)
            {
                char[] separator = { ' ', '\t' };
                string[] items = line.Split(separator, System.StringSplitOptions.RemoveEmptyEntries);

                if (items.Length == 0) continue;
                if ("#" != items[0]) continue;

                UnionQuanXian cfg = new UnionQuanXian(items);
                mQuanXian[cfg.ZhiWei] = cfg;
            }
            sr.Close();
            sr.Dispose();
            stream.Close();
            stream.Dispose();
        }

        /// <summary>
        /// Returns the permission row for a position, logging an error and returning null when the
        /// position is not in the table.
        /// </summary>
        public UnionQuanXian GetQuanXianByZhiWei(int zhiwei)
        {
            if (!mQuanXian.ContainsKey(zhiwei))
            {
                UnityEngine.Debug.LogError("not find the key in UnionQuanXian.txt");
                return null;
            }
            return mQuanXian[zhiwei];
        }
    }
}
