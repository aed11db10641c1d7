/*
 * Holds the hundred-tower configuration. BCTCommonProperty reads two-token lines from
 * HundredTowerCommon.txt and assigns their values by position. It can also format its reset
 * weekdays into a display string through StrTable. BCTProperty parses one floor row of
 * HundredTowerList.txt. At play time it may replace its name and description with string-table
 * text. BCTPropertyMgr builds every floor once and indexes the same objects both by mLayer and by
 * regionResID.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace PridaTec
{
    public class BCTCommonProperty:Singleton<BCTCommonProperty>
    {
        public int enableLevel;

        public int oneLayer_FreeChallengeTimesEveryDay;
		/// <summary>
		/// Day numbers as written in the file; GetResetDayOfWeekStr maps 0 to 7 before display.
		/// </summary>
		public List<int> resetDayOfWeek = new List<int>();

        public int resetLayerDecreaseSaoDang;
        public int resetoneLayer_FreeChallengeTimesCostRmb;
        
        public int oneLayer_SaoDang_NeedRmb;

        //双人挑战的难度降低比例
        public float doublePlayer_DifficultDecreaseRatio;

        //下一层的难度影响层级
        public int nextLayer_DifficultDecrease_FloorDiff;

        //每个Boss层掉落的次数限制
        public int bossDropCnt;

		public BCTCommonProperty()
		{
			Stream inputStream = ResourceControl.ResourceManager.Open("GameData/HundredTowerCommon.txt");
			StreamReader streamReader = new StreamReader(inputStream, System.Text.Encoding.UTF8);
			char[] separatorChars = new char[] { ' ', '\t' };
            List<string> queueStr = new List<string>();
            string line = streamReader.ReadLine();
			// Reading stops at the first line that does not split into exactly two tokens. Values
			// after a blank line, or after any line with more or fewer tokens, are never read, and
			// values cannot contain spaces.
			while (line != null)
			{
                String[] items_temp = line.Split(separatorChars, StringSplitOptions.RemoveEmptyEntries);
                if (items_temp.Length != 2)
                    break;

                queueStr.Add(items_temp[1]);
                line = streamReader.ReadLine();
			}
			streamReader.Close();
			streamReader.Dispose();
			inputStream.Close();
			inputStream.Dispose();

            // Nine values are consumed in this fixed order. If reading stopped earlier, indexing
            // throws ArgumentOutOfRangeException.
            int index = 0;
            enableLevel = Convert.ToInt32(queueStr[index++]);

            oneLayer_FreeChallengeTimesEveryDay = Convert.ToInt32(queueStr[index++]);
            char[] spilts = new char[] { '_' };
            // "1_3_0" gives [1, 3, 0]. RemoveEmptyEntries makes "1__3" give [1, 3].
            string[] strdayList = queueStr[index++].Split(spilts,StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < strdayList.Length; ++i)
            {
                resetDayOfWeek.Add(Convert.ToInt32(strdayList[i]));
			}
            resetLayerDecreaseSaoDang = Convert.ToInt32(queueStr[index++]);
            resetoneLayer_FreeChallengeTimesCostRmb = Convert.ToInt32(queueStr[index++]);
            oneLayer_SaoDang_NeedRmb = Convert.ToInt32(queueStr[index++]);
            doublePlayer_DifficultDecreaseRatio = Convert.ToSingle(queueStr[index++]);
            nextLayer_DifficultDecrease_FloorDiff = Convert.ToInt32(queueStr[index++]);
            bossDropCnt = Convert.ToInt32(queueStr[index++]);
        }

        public string GetResetDayOfWeekStr()
        {
            // Works on a copy so resetDayOfWeek keeps its original values and order.
            List<int> mResetDayOfWeek = new List<int>();
            for(int i = 0; i < resetDayOfWeek.Count; i++)
            {
                // 0 becomes 7 so that it sorts after 6. For example, [0, 3, 1] becomes [7, 3, 1].
                mResetDayOfWeek.Add((resetDayOfWeek[i] == 0 ? 7 : resetDayOfWeek[i]));
               
            }

            // Ascending sort: [7, 3, 1] becomes [1, 3, 7].
            mResetDayOfWeek.Sort((int a, int b) => { return a - b; });

            string strDayOfWeek = "";
            for (int i = 0; i < mResetDayOfWeek.Count; ++i)
            {
                // Each value 1–7 appends its own string-table entry. A value outside 1–7 appends
                // no name but still gets a separator.
                if (1 == mResetDayOfWeek[i])
                {
                    strDayOfWeek += StrTable.getStr((uint)100037, "Code.txt");
                }
                else if (2 == mResetDayOfWeek[i])
                {
                    strDayOfWeek += StrTable.getStr((uint)100038, "Code.txt");
                }
                else if (3 == mResetDayOfWeek[i])
                {
                    strDayOfWeek += StrTable.getStr((uint)100039, "Code.txt");
                }
                else if (4 == mResetDayOfWeek[i])
                {
                    strDayOfWeek += StrTable.getStr((uint)100040, "Code.txt");
                }
                else if (5 == mResetDayOfWeek[i])
                {
                    strDayOfWeek += StrTable.getStr((uint)100041, "Code.txt");
                }
                else if (6 == mResetDayOfWeek[i])
                {
                    strDayOfWeek += StrTable.getStr((uint)100042, "Code.txt");
                }
                else if (7 == mResetDayOfWeek[i])
                {
                    strDayOfWeek += StrTable.getStr((uint)100043, "Code.txt");
                }

                // The separator entry goes between names and not after the last. [1, 3, 7] yields
                // name1, sep, name3, sep, name7; an empty list yields "".
                if(i != mResetDayOfWeek.Count -1)
                {
                    strDayOfWeek += StrTable.getStr((uint)100044, "Code.txt");
                }
            }
            return strDayOfWeek;
        }
    }

    /// <summary>
    /// One floor row from HundredTowerList.txt.
    /// </summary>
    public class BCTProperty
    {
        //实际的楼层描述。一般是层数*10
        public uint mLayer;

        #region 任务属性
        public uint regionResID;            //地形ID
		public string regionName;			//地形名
        public PublicEnum.ERegionType regionType;     //地形类型：传送点、障碍物、阻力块
        public int playerLevelLimit;         //玩家等级要求，0为没等级限制
		public string regionResName;		//资源名
		public string regionMusic;			//背景音乐
		public float regionMusicSoundVolume;//背景音乐的音量
		public string regionDesc;			//地形描述
		public List<string> mWeatherResouceNames = new List<string>();
        #endregion

        #region Tag属性
        public int mTime;                  //倒计时
        public bool mSycServerFight;        //是否与服务端同步战斗

		public int jinBi;			//获得坎币
		#endregion

        #region 掉落相关
        public int globalDropTypeID;
        public int globalDropRatio;

        /// <summary>
        /// Ten drop slots, filled only by the constructor.
        /// </summary>
        private SRandGoodsDropConfig[] RandGoodsDropConfig = new SRandGoodsDropConfig[10];
        private class SRandGoodsDropConfig
        {
            public string GoodsOriName;
            public int GoodsCount;
            public int GoodsProbability;
        }
        #endregion

        /// <summary>
        /// items[0] is the "#" marker; columns are read left to right by position.
        /// </summary>
        public BCTProperty(string[] items)
        {
            int index = 1;
            mLayer = Convert.ToUInt32(items[index++]);
			regionResID = Convert.ToUInt32(items[index++]);
            regionName = items[index++];
            regionType = (PublicEnum.ERegionType)Convert.ToInt32(items[index++]);
            playerLevelLimit = Convert.ToInt32(items[index++]);
            regionResName = items[index++];
            regionMusic = items[index++];
            regionMusicSoundVolume = Convert.ToSingle(items[index++]);
            regionDesc = items[index++];
            // A value other than "0" here is followed by a column of '|'-separated weather names.
            // Rows with weather therefore carry one more column than rows with "0", and every
            // later column shifts by one.
            if (items[index++]!="0")
            {
                string[] weatherStrList=items[index++].Split('|');
                mWeatherResouceNames.AddRange(weatherStrList);
            }
			mTime = Convert.ToInt32(items[index++]);
            // Only the exact value 1 turns server sync on.
            mSycServerFight = Convert.ToInt32(items[index++]) == 1 ? true : false;

			jinBi = Convert.ToInt32(items[index++]);
            globalDropTypeID = Convert.ToInt32(items[index++]);
            globalDropRatio = Convert.ToInt32(items[index++]);

            // Thirty columns follow: name, count and probability for each of 10 slots.
            for(int i = 0; i < 10; ++i)
            {
                RandGoodsDropConfig[i] = new SRandGoodsDropConfig();
                RandGoodsDropConfig[i].GoodsOriName = items[index++];
                RandGoodsDropConfig[i].GoodsCount = Convert.ToInt32(items[index++]);
                RandGoodsDropConfig[i].GoodsProbability = Convert.ToInt32(items[index++]);
            }

            if (UnityEngine.Application.isPlaying)
            {
                // When the third-to-last token is the "|...|" marker, the last two tokens are
                // string-table ids for the name and the description. An id of 0 keeps the text
                // from the row. This happens only while the application is playing.
                if (items.Length - 3 > 0 && items[items.Length - 3] == "|...|")
                {
                    uint[] ids = new uint[2];
                    ids[0] = System.Convert.ToUInt32(items[items.Length - 2]);
                    ids[1] = System.Convert.ToUInt32(items[items.Length - 1]);

                    if (ids[0] != 0)
                    {
                        regionName = StrTable.getStr(ids[0], "HundredTowerList.txt");
                    }
                    if (ids[1] != 0)
                    {
                        regionDesc = StrTable.getStr(ids[1], "HundredTowerList.txt");   
                    }
                }
            }
        }

    }

    public class BCTPropertyMgr : Singleton<BCTPropertyMgr>
    {
        /// <summary>
        /// Both dictionaries hold the same BCTProperty objects. A repeated mLayer or regionResID
        /// lets the later row win in that index only.
        /// </summary>
        public Dictionary<uint, BCTProperty> propertyCfgList = new Dictionary<uint, BCTProperty>();
		public Dictionary<uint, BCTProperty> propertyCfgListByRegionResID = new Dictionary<uint, BCTProperty>();
		public BCTPropertyMgr()
        {
            Stream inputStream = ResourceControl.ResourceManager.Open("GameData/HundredTowerList.txt");
            StreamReader streamReader = new StreamReader(inputStream, System.Text.Encoding.UTF8);
            string line=null;
            while ((line = streamReader.ReadLine()) != null)
            {
                char[] separatorChars = new char[] { ' ', '\t' };
                String[] items = line.Split(separatorChars, StringSplitOptions.RemoveEmptyEntries);
                // Only rows starting with the "#" token are floors.
                if (items.Length >= 1 && "#" == items[0])
                {
                    BCTProperty fightInfo = new BCTProperty(items);
                    propertyCfgList[fightInfo.mLayer] = fightInfo;
					propertyCfgListByRegionResID[fightInfo.regionResID] = fightInfo;
				}
            }
            streamReader.Close();
            streamReader.Dispose();
            inputStream.Close();
            inputStream.Dispose();
        }

        public void Init()
        {

        }

        /// <summary>
        /// Returns null for an unknown layer.
        /// </summary>
        public BCTProperty GetPropertyCfg(uint index)
        {
            BCTProperty it;
            if (propertyCfgList.TryGetValue(index, out it))
            {
                return it;
            }
            return null;
        }

		/// <summary>
		/// Returns null for an unknown region resource id.
		/// </summary>
		public BCTProperty GetPropertyCfgByRegionResID(uint index)
		{
			BCTProperty it;
			if (propertyCfgListByRegionResID.TryGetValue(index, out it))
			{
				return it;
			}
			return null;
		}
	}

}
