/*
 * Loads the outdoor scene table (OutDoorRoom.txt) and the region object table
 * (RegionObjectProperty.txt) into dictionaries, and drives the list entries that count down to
 * each scene's daily time windows. Only rows starting with the '#' token are parsed, by column
 * position after splitting on spaces and tabs; a trailing '|...|' marker and string id can replace
 * the display name in play mode. YWChangJingMgr turns a scene's UpdateTime into parallel start and
 * end 'HH:MM' lists. The list items turn those into seconds of the day, interleave them, find the
 * next boundary after now and count down to it, and YWCJListItem also carries the countdown over
 * to later days listed in UpdateDay.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using ProtoBuf;
using NetProto;

namespace PridaTec
{
    public class jiegouti
    {
        public string leixing;
        public DateTime now;
        public string name;
    }
    public class YWFangJian
    {
        public int id; //场景中房间的ＩＤ
        public int playercount;//房间内玩家数量  
    }


    public class YWChangJing
    {
        //YWChangJing的所有成员对应OutDoorRoom.txt中的每一列
        public int typeID;
        public string name;//场景名称
        public string LimitDengji;
        public string RegionID;
        /// <summary>
        /// 场景刷新天数
        /// 形如 1_2_3_4_5_6_7；0代表每天都刷新
        /// </summary>
        public string UpdateDay;
        /// <summary>
        /// 场景刷新时间（24小时制）
        /// 形如 13_50:14_59|18_00:22_59
        /// 表示当天13：50至14：59，18：00至22：59
        /// </summary>
        public string UpdateTime;
        public string Icon;

        /// <summary>
        /// Not filled by the constructor; YWCJListItem.Refresh switches on it to choose the type
        /// tag.
        /// </summary>
        public YWCJType type;
        /// <summary>
        /// items[0] is the '#' row marker, so columns are read from index 1 in a fixed order; a
        /// short row or a non-numeric typeID throws.
        /// </summary>
        public YWChangJing(string[] items)
        {
            int i = 1;
            typeID = int.Parse(items[i++]);
            name = items[i++];
            LimitDengji = items[i++];
            RegionID = items[i++];
            UpdateDay = items[i++];
            UpdateTime = items[i++];
            Icon = items[i++];
            // Only in play mode, and only when the row ends with '|...|' and a number: a nonzero
            // number replaces name with the string-table entry for OutDoorRoom.txt, and zero keeps
            // the file's name.
            if (Application.isPlaying && items.Length - 2 > 0 && items[items.Length - 2] == "|...|")
            {

                string file2 = "OutDoorRoom.txt";
                uint multilingual = 0;
                multilingual = Convert.ToUInt32(items[items.Length - 1]);
                if (multilingual != 0)
                {
                    name = StrTable.getStr(multilingual, file2);
                }
            }
        }
    }

    /// <summary>
    /// Reads the whole scene table in its constructor; the query methods below only read the
    /// resulting dictionary.
    /// </summary>
    public class YWChangJingMgr : Singleton<YWChangJingMgr>
    {
        //key中存放typeID value中存放YWChangJing对象，用于从OutDoorRoomMgr中找到对应的OutDoorRoom类，OutDoorRoom.txt中每一类还有一个对应的typeID,具体可在txt文档中查看；
        public Dictionary<int, YWChangJing> YWChangJingDic = new Dictionary<int, YWChangJing>();
        //记录外部场景中的所有时间字符串
        public List<string> xinxi = new List<string>();
        /// <summary>
        /// Lines with two or fewer tokens are skipped, and of the rest only '#' lines count. A '#'
        /// line with exactly three tokens stores its third token in xinxi, and any longer '#' line
        /// becomes a scene; a repeated typeID overwrites the earlier row.
        /// </summary>
        public YWChangJingMgr()
        {
            Stream stream = ResourceControl.ResourceManager.Open("GameData/OutDoorRoom.txt");
            StreamReader streamReader = new StreamReader(stream, System.Text.Encoding.UTF8);// 使用utf-8编码
            string line;
            while ((line = streamReader.ReadLine()) != null)
            {
                // 按空格和table进行分割
                char[] _spliters = { ' ', '\t' };
                string[] items = line.Split(_spliters, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length <= 2)
                {
                    continue;
                }
                if ("#" == items[0])
                {
                    if (items.Length == 3)
                    {
                        xinxi.Add(items[2]);
                    }
                    else
                    {
                        YWChangJing info = new YWChangJing(items);
                        YWChangJingDic[info.typeID] = info;
                    }
                }
            }
            streamReader.Close();
            streamReader.Dispose();
            stream.Close();
            stream.Dispose();
        }
        /// <summary>
        /// Logs an error and returns null for an unknown typeID, so callers must check for null.
        /// </summary>
        public YWChangJing GetByID(int typeID)
        {
            if (!YWChangJingDic.ContainsKey(typeID))
            {
                Debug.LogError("not find the key in OutDoorRoom.txt");
                return null;
            }
            return YWChangJingDic[typeID];
        }
        //通过ID找到一个外部房间
        public YWChangJing GetByGKID(int ID)
        {
            // Linear scan that parses every RegionID on each call and returns the first match in
            // dictionary order; a non-numeric RegionID throws.
            foreach (var v in YWChangJingDic.Values)
            {
                if (ID == int.Parse(v.RegionID))
                    return v;
            }
            return null;
        }
        /// <summary>
        /// 选出所有符合等级的刷新点并存入dic返回
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, YWChangJing> GetXianShi()
        {
            // Only the upper bound of LimitDengji ('low_high') is checked: with '10_50', a level 5
            // player keeps the scene and a level 51 player does not.
            Dictionary<int, YWChangJing> dic = new Dictionary<int, YWChangJing>();
            int PlayerLv = (int)PlayState.mainPlayer.Attribute.mLevel;
            foreach (var v in YWChangJingDic.Values)
            {
                string[] DengjiLimit = v.LimitDengji.Split('_');
                if (PlayerLv <= int.Parse(DengjiLimit[1]))
                {
                    dic[v.typeID] = v;
                }
            }
            return dic;
        }
        /// <summary>
        /// 选出所有符合时间的刷新点并存入dic返回
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, YWChangJing> GetToDay()
        {
            // Keeps scenes whose level range holds the player, inclusive at both ends, and whose
            // UpdateDay lists today or '0'.
            Dictionary<int, YWChangJing> dic = new Dictionary<int, YWChangJing>();
            int PlayerLv = (int)PlayState.mainPlayer.Attribute.mLevel;
            foreach (var v in YWChangJingDic.Values)
            {
                // Turns DayOfWeek (Sunday 0) into Monday 1 through Sunday 7 to match UpdateDay:
                // Sunday gives (0+6)%7+1 = 7 and Monday gives (1+6)%7+1 = 1.
                int now = ((int)CommonUtils.TimeNow.DayOfWeek + 6) % 7 + 1;
                string[] update = v.UpdateDay.Split('_');
                string[] DengjiLimit = v.LimitDengji.Split('_');
                // The level check repeats for each listed day, but assigning by typeID stores a
                // scene that matches on several days only once.
                for (int i = 0; i < update.Length; i++)
                {
                    int Start = int.Parse(DengjiLimit[0]);
                    int End = int.Parse(DengjiLimit[1]);
                    if (PlayerLv >= Start && PlayerLv <= End)
                    {
                        if (now.ToString() == update[i] || update[i] == "0")
                        {
                            dic[v.typeID] = v;
                        }
                    }
                }
            }
            return dic;
        }
        public List<string> GetStarTimeByID(int id)
        {
            List<string> mList = new List<string>();
            return mList;
        }
        public List<string> GetEndTimeByID(int id)
        {
            List<string> mList = new List<string>();
            return mList;
        }
        /// <summary>
        /// Splits UpdateTime on '|' into windows of the form 'start:end', with '_' between hour and
        /// minute; what == 1 returns the starts and any other value the ends. For example
        /// '13_50:14_59|18_00:22_59' gives starts ['13:50','18:00'] and ends ['14:59','22:59']. An
        /// unknown typeID throws KeyNotFoundException from the dictionary indexer.
        /// </summary>
        public List<string> GetTimeByID(int typeID, int what)
        {
            List<string> mListStart = new List<string>();
            List<string> mListEnd = new List<string>();
            List<string> mlist = new List<string>();
            string[] temp = YWChangJingDic[typeID].UpdateTime.Split('|');
            foreach (var i in temp)
            {
                string[] tempInside = i.Split(':');
                string[] time = tempInside[0].Split('_');
                string starttime = time[0] + ":" + time[1];
                string[] time2 = tempInside[1].Split('_');
                string endtime = time2[0] + ":" + time2[1];
                mListStart.Add(starttime);
                mListEnd.Add(endtime);

            }
            if (what == 1)
                return mListStart;
            else
                return mListEnd;
        }
    }



    /// <summary>
    /// One '#' row of RegionObjectProperty.txt, parsed the same way as YWChangJing.
    /// </summary>
    public class YWRegionObject
    {
        //YWRegionObject的所有成员对应RegionObjectProperty.txt中的每一列
        public int ID;
        public string origename;//原始名称
        public string name;//显示名称
        public string model;//模型

        public int type;//1采集；2打怪；3宝箱；4传送门
        public int pingzhitype;// 1蓝2紫3彩
        public int caijitime;//时长（秒）
        public string jiesuoxiaohao;//Goods_道具名称_9
        public int chanchuID;
        public int refreshtime;//采集物刷新间隔
        public int cunzaitime;  //采集物存在时间
        public int caijiouttime;//采集物预备采集时间
        public float modelscale;
        public int isxianshiname;//是否需要显示名称
        public int mapshowwhat;//0不显示；1雷达；2地图；3一起显示
        /// <summary>
        /// Reads fifteen columns from index 1, after the '#' marker; any numeric column that fails
        /// to parse throws. name is replaced from the string table for RegionObjectProperty.txt
        /// under the same '|...|' rule as scenes.
        /// </summary>
        public YWRegionObject(string[] items)
        {
            int i = 1;
            ID = int.Parse(items[i++]);
            origename = items[i++];
            name = items[i++];
            model = items[i++];
            type = int.Parse(items[i++]);
            pingzhitype = int.Parse(items[i++]);
            caijitime = int.Parse(items[i++]);
            jiesuoxiaohao = items[i++];
            chanchuID = int.Parse(items[i++]);
            refreshtime = int.Parse(items[i++]);
            cunzaitime = int.Parse(items[i++]);
            caijiouttime = int.Parse(items[i++]);
            modelscale = float.Parse(items[i++]);
            isxianshiname = int.Parse(items[i++]);
            mapshowwhat = int.Parse(items[i++]);

            if (Application.isPlaying && items.Length - 2 > 0 && items[items.Length - 2] == "|...|")
            {

                string file2 = "RegionObjectProperty.txt";
                uint multilingual = 0;
                multilingual = Convert.ToUInt32(items[items.Length - 1]);
                if (multilingual != 0)
                {
                    name = StrTable.getStr(multilingual, file2);
                }
            }
        }
    }

    /// <summary>
    /// Region object table keyed by ID, filled once in the constructor.
    /// </summary>
    public class YWRegionObjectMgr : Singleton<YWRegionObjectMgr>
    {
        public Dictionary<int, YWRegionObject> YWRegionObjectDic = new Dictionary<int, YWRegionObject>();

        /// <summary>
        /// Unlike the scene table, only empty lines are skipped, so every '#' line is parsed as an
        /// object row however short it is; a repeated ID overwrites the earlier row.
        /// </summary>
        public YWRegionObjectMgr()
        {
            Stream stream = ResourceControl.ResourceManager.Open("GameData/RegionObjectProperty.txt");
            StreamReader streamReader = new StreamReader(stream, System.Text.Encoding.UTF8);// 使用utf-8编码
            string line;
            while ((line = streamReader.ReadLine()) != null)
            {
                // 按空格和table进行分割
                char[] _spliters = { ' ', '\t' };
                string[] items = line.Split(_spliters, StringSplitOptions.RemoveEmptyEntries);
                if (0 == items.Length)
                {
                    continue;
                }
                if ("#" == items[0])
                {
                    YWRegionObject info = new YWRegionObject(items);
                    YWRegionObjectDic[info.ID] = info;
                }
            }
            streamReader.Close();
            streamReader.Dispose();
            stream.Close();
            stream.Dispose();
        }

        /// <summary>
        /// Logs an error and returns null for an unknown ID.
        /// </summary>
        public YWRegionObject GetByID(int ID)
        {
            if (!YWRegionObjectDic.ContainsKey(ID))
            {
                Debug.LogError("not find the key in OutDoorRoom.txt");
                return null;
            }
            return YWRegionObjectDic[ID];
        }
        /// <summary>
        /// Matches origename, not the display name, and returns the first match in dictionary order
        /// or null.
        /// </summary>
        public YWRegionObject GetByName(string name)
        {
            foreach(var v in YWRegionObjectDic.Values)
            {
                if (name == v.origename)
                    return v;
            }
            return null;
        }

        /// <summary>
        /// With isCaiji true, collects the origename of type 1 objects; with false, collects those
        /// of every other type.
        /// </summary>
        public string[] GetString(bool isCaiji)
        {
            List<string> mList = new List<string>();
            foreach (var regionObject in YWRegionObjectDic.Values)
            {
                if (isCaiji && regionObject.type == 1)
                {
                    mList.Add(regionObject.origename);
                }
                if (!isCaiji && regionObject.type != 1)
                {
                    mList.Add(regionObject.origename);
                }
            }
            string[] t = null;
            t = new string[mList.Count];
            for (int i = 0; i < mList.Count; i++)
            {
                t[i] = mList[i];
            }
            return t;
        }

        /// <summary>
        /// Applies the same filter as GetString but returns positions 0..n-1 instead of data: three
        /// matches give {0,1,2}, an index array as long as GetString's result for the same flag.
        /// </summary>
        public int[] GetInt(bool isCaiji)
        {
            List<string> mList = new List<string>();
            foreach (var regionObject in YWRegionObjectDic.Values)
            {
                if (isCaiji && regionObject.type == 1)
                {
                    mList.Add(regionObject.origename);
                }
                if (!isCaiji && regionObject.type != 1)
                {
                    mList.Add(regionObject.origename);
                }
            }
            int[] t = null;
            t = new int[mList.Count];
            for (int i = 0; i < mList.Count; i++)
            {
                t[i] = i;
            }
            return t;
        }


    }



    #region 外部房间场景
    /// <summary>
    /// List entry that counts down to the next window start or end for a scene, or to
    /// tomorrow's first start when today's are over.
    /// </summary>
    public class YWFJListItem : SubBaseUI
    {
        private string mDiBan = "DiBan";
        private string mName = "Name";
        private string mBOSS = "BOSS";
        private string mTime = "Time";


        private string mLeiXingLabel = "LeiXing/Label";
        private string mLeiXingIcon = "LeiXing";

        /// <summary>
        /// Adds up unscaled frame time; once it passes one second, update steps the countdown once.
        /// </summary>
        private float control = 0f;//计时器 
        private int leftSeconds = 1;//秒值计数器
        private bool isShuaXin = false;//弹窗时是否刷新

        public YWFJListItem(BaseUI baseUI, UnityEngine.GameObject root)
            : base(baseUI, root)
        {

        }

        public override void Destory()
        {
            GameObject.DestroyImmediate(mRoot);
            base.Destory();
        }





        /// <summary>
        /// Shows the name and counts to the next boundary of today's windows from UpdateTime;
        /// UpdateDay is not read here.
        /// </summary>
        public void Refresh(YWChangJing info)
        {
            mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mName).text = info.name;
            List<string> ls1 = Singleton<YWChangJingMgr>.GetSingleton().GetTimeByID(info.typeID, 1);
            List<string> ls2 = Singleton<YWChangJingMgr>.GetSingleton().GetTimeByID(info.typeID, 2);
            List<int> zongshu = new List<int>(); //定义 ls1 所有秒数的和
            // Each 'HH:MM' becomes seconds of the day, e.g. '13:50' gives 13*3600 + 50*60 = 49800.
            for (int i = 0; i < ls1.Count; i++)
            {
                for (int j = 0; j < ls1[i].Split(':').Length; j++)
                {
                    int seconds = int.Parse(ls1[i].Split(':')[0]) * 3600 + int.Parse(ls1[i].Split(':')[1]) * 60;
                    zongshu.Add(seconds);
                }
            }
            List<int> zongshu2 = new List<int>();//定义 ls2 所有秒数的和
            for (int i = 0; i < ls2.Count; i++)
            {
                for (int j = 0; j < ls2[i].Split(':').Length; j++)
                {
                    int seconds = int.Parse(ls2[i].Split(':')[0]) * 3600 + int.Parse(ls2[i].Split(':')[1]) * 60;
                    zongshu2.Add(seconds);
                }
            }
            // Filled by index over zongshu2, so starts and ends alternate: an even position is a
            // start and an odd one an end.
            List<int> zongshu3 = new List<int>(); //将 2 个 ls 按照先后次序合并
            for (int i = 0; i < zongshu2.Count; i++)
            {
                zongshu3.Add(zongshu[i]);
                zongshu3.Add(zongshu2[i]);
            }

            // With windows 13:50-14:59 and 18:00-22:59 the boundaries are 49800, 53940, 64800 and
            // 82740. At 15:00 (54000) the first later one is 64800 at an even index, so the entry
            // counts down to refresh for 10800 s.
            int now = CommonUtils.TimeNow.Hour * 3600 + CommonUtils.TimeNow.Minute * 60 + CommonUtils.TimeNow.Second; //查询当前时间(秒值口径)
            int boundaryIndex = 0;
            int nextBoundary = zongshu3[0] + 24 * 3600;
            // Finds the first boundary later than now. If none is left today, boundaryIndex stays 0 and
            // the countdown runs to tomorrow's first start.
            for (int i = 0; i < zongshu3.Count; i++)
            {
                if (now < zongshu3[i])
                {
                    nextBoundary = zongshu3[i];
                    boundaryIndex = i;
                    break;
                }
            }

            // When no boundary is left today, e.g. at 23:00 (82800), the fallback gives 49800 +
            // 86400 - 82800 = 53400 s until tomorrow's first start.
            int zongshu4 = nextBoundary - now;//距离下一个开始或结束的差值           

            // An even index is a start, so the entry counts down to refresh and the timer is drawn
            // green.
            if (boundaryIndex % 2 == 0)
            {
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mBOSS).text = StrTable.getStr(100878); //显示【倒计时至刷新】
                isShuaXin = true;
            }
            else
            {
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mBOSS).text = StrTable.getStr(100879); //显示【倒计时至消失】
                isShuaXin = false;
            }           

            leftSeconds = zongshu4;
        }

        /// <summary>
        /// Splits leftSeconds into hours, minutes and seconds, steps them down one second and
        /// decrements leftSeconds, so 3600 shows 00:59:59 and becomes 3599. control is set back to
        /// zero, dropping any time over one second. The time label is written only when a second
        /// has passed, so after Refresh it keeps its previous text for up to a second.
        /// </summary>
        public void update()
        {
            int temph = leftSeconds / 3600;
            int tempm = (leftSeconds - temph * 3600) / 60;
            int ss = leftSeconds - temph * 3600 - tempm * 60;
            control += Time.unscaledDeltaTime;
            if (control > 1)
            {
                if (ss == 0)
                {
                    if (tempm == 0)
                    {
                        temph--;
                        tempm = 59;
                        ss = 59;
                    }
                    else
                    {
                        tempm--;
                        ss = 59;
                    }
                }
                else
                {
                    ss -= 1;
                }




                leftSeconds--;
                control = 0f;
                string timeOut = temph.ToString("D2") + ":" + tempm.ToString("D2") + ":" + ss.ToString("D2");

                if (isShuaXin)
                {
                    mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mTime).text = "[09E519FF]" + timeOut; //刷新倒计时显示绿色
                }
                else
                {
                    mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mTime).text = "[FD0002FF]" + timeOut; //消失倒计时显示红色 
                }

            }

        }
    }

    /// <summary>
    /// Scene list entry: shows name, level floor, icon and type tag, greys out and disables clicks
    /// below the level floor, and counts down to the next window boundary, reaching into later
    /// listed days when none is left today.
    /// </summary>
    public class YWCJListItem : SubBaseUI
    {
        private string mDiBan = "DiBan";
        private string mName = "Name";
        private string mBOSS = "BOSS";
        private string mLimit = "Limit";
        private string mTime = "Time";


        private string mLeiXingLabel = "LeiXing/Label";
        private string mLeiXingIcon = "LeiXing";

        private float control = 0f;//计时器 
        private int leftSeconds = 1;//秒值计数器
        private bool isShuaXin = false;//剩余时间倒计时是否处于刷新时段 计时器 和 秒值计数器 是为实现时间的显示效果服务

        /// <summary>
        /// Kept so update can run Refresh again when the countdown reaches zero.
        /// </summary>
        private YWChangJing mInfo;

        public YWCJListItem(BaseUI baseUI, UnityEngine.GameObject root)
            : base(baseUI, root)
        {

        }

        public override void Destory()
        {
            GameObject.DestroyImmediate(mRoot);
            base.Destory();
        }
        //info即OutDoorRoom.txt对应的YWChangJing类；
        public void Refresh(YWChangJing info)
        {
            mInfo = info;
            mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mName).text = info.name;
            // LimitDengji has the form 'low_high'; both this label and the gate below use the low
            // value.
            mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mLimit).text = "Lv." + info.LimitDengji.Split('_')[0];
            // Icon has the form 'atlas,sprite'; fewer than two comma-separated parts throws.
            CommonUtils.SetIcon(mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mDiBan), info.Icon.Split(',')[0], info.Icon.Split(',')[1]);
            #region 等级限制和变灰
            if ((int)PlayState.mainPlayer.Attribute.mLevel < int.Parse(info.LimitDengji.Split('_')[0]))   //使用显示的等级控制按钮可否使用而非使用info.LimitDengji.Split('_')[1]句中所限制的等级
            {
                mRoot.GetComponent<BoxCollider>().enabled = false;
                CommonUtils.BrightGreyIcon(mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mDiBan), false);
            }
            else
            {
                mRoot.GetComponent<BoxCollider>().enabled = true;
                CommonUtils.BrightGreyIcon(mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mDiBan), true);
            }
            #endregion
            YWCJType type = info.type;
            // NONE hides the tag; RENWU shows it only when the player has a union and otherwise
            // leaves the tag as it was; HUODONG always shows it.
            switch (type)
            {
                case YWCJType.NONE:
                    mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mLeiXingIcon).gameObject.SetActive(false);
                    break;
                case YWCJType.RENWU:
                    if (PlayState.mainPlayer.Attribute.mHaveUnion)
                    {
                        CommonUtils.SetIcon(mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mLeiXingIcon), "JiChuTuBiao3", "YW_jb02");
                        mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mLeiXingLabel).text = StrTable.getStr(100835);
                        mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mLeiXingIcon).gameObject.SetActive(true);
                    }
                    break;
                case YWCJType.HUODONG:
                    CommonUtils.SetIcon(mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mLeiXingIcon), "JiChuTuBiao3", "YW_jb01");
                    mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mLeiXingLabel).text = StrTable.getStr(100787);
                    mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mLeiXingIcon).gameObject.SetActive(true);
                    break;
            }



            #region 计算处理时间
            List<string> ls1 = Singleton<YWChangJingMgr>.GetSingleton().GetTimeByID(info.typeID, 1);
            List<string> ls2 = Singleton<YWChangJingMgr>.GetSingleton().GetTimeByID(info.typeID, 2);
            // UpdateDay is a '_' list of days, Monday 1 to Sunday 7, or '0' for every day; it
            // matters only when no boundary is left today.
            string[] WeekdayCode = Singleton<YWChangJingMgr>.GetSingleton().GetByID(info.typeID).UpdateDay.Split('_'); //刷新周天数  1-2-3-4-5-6-7
            int add = 0; //如果当天不刷新则新增的时间倒计时秒数


            List<int> zongshu = new List<int>(); //定义 ls1 所有秒数的和
            for (int i = 0; i < ls1.Count; i++)
            {
                for (int j = 0; j < ls1[i].Split(':').Length; j++)
                {
                    int seconds = int.Parse(ls1[i].Split(':')[0]) * 3600 + int.Parse(ls1[i].Split(':')[1]) * 60;
                    zongshu.Add(seconds);
                }
            }
            List<int> zongshu2 = new List<int>();//定义 ls2 所有秒数的和
            for (int i = 0; i < ls2.Count; i++)
            {
                for (int j = 0; j < ls2[i].Split(':').Length; j++)
                {
                    int seconds = int.Parse(ls2[i].Split(':')[0]) * 3600 + int.Parse(ls2[i].Split(':')[1]) * 60;
                    zongshu2.Add(seconds);
                }
            }
            List<int> zongshu3 = new List<int>(); //将 2 个 ls 按照先后次序合并
            for (int i = 0; i < zongshu2.Count; i++)
            {
                zongshu3.Add(zongshu[i]);
                zongshu3.Add(zongshu2[i]);
            }

            int now = CommonUtils.TimeNow.Hour * 3600 + CommonUtils.TimeNow.Minute * 60 + CommonUtils.TimeNow.Second; //查询当前时间(秒值口径)
            // 1000 marks 'nothing found today' and is tested after the loop; nextBoundary is set
            // again in that case.
            int boundaryIndex = 1000;
            int nextBoundary = 0;
            for (int i = 0; i < zongshu3.Count; i++)
            {
                if (now < zongshu3[i])
                {
                    nextBoundary = zongshu3[i];
                    boundaryIndex = i;
                    break;
                }
            }

            //如果遍历后没有找大比当前时间更大的元素时，nextBoundary 赋值为今天最早一个开始刷新时间；若还是没找到，则处理今天要过几天才会出现刷新点，也算出随天增加的秒值

            if (boundaryIndex == 1000)
            {
                // The target becomes the first start time of the day, and add covers the whole
                // days until that day.
                nextBoundary = zongshu3[0];
                if (int.Parse(WeekdayCode[0]) == 0)
                {
                    add = 1 * 24 * 3600;
                }
                else
                {
                    // todayindex is the first listed day after today; if there is none, the first
                    // listed day of the next week is used.
                    int todayindex = -1;
                    // todayindex picks the first listed day whose number is greater than today's:
                    // UpdateDay '2_5' on Wednesday (3) gives 5 and add = 2*86400 = 172800. On
                    // Saturday (6) no listed day is greater, so add = (2 + 7 - 6)*86400 = 259200.
                    int today = ((int)CommonUtils.TimeNow.DayOfWeek + 6) % 7 + 1;
                    for (int i = 0; i < WeekdayCode.Length; i++)
                    {
                        if (todayindex == -1 && today < int.Parse(WeekdayCode[i]))
                        {
                            todayindex = i;
                        }
                    }
                    if (todayindex == -1) {
                        add = (int.Parse(WeekdayCode[0]) + 7 - today) * 24 * 3600;
                    }
                    else
                        add = (int.Parse(WeekdayCode[todayindex]) - today)*24*3600;
                }                
            }



            // add is nonzero only when no boundary was left today; otherwise today's boundary is
            // used even when today is not in UpdateDay. Example: now 23:00 (82800), first start
            // 13:50 (49800) and add 172800 give 49800 - 82800 + 172800 = 139800 s.
            int zongshu4 = nextBoundary - now + add;//距离下一个开始或结束的差值


            // With boundaryIndex 1000 (even) the label is the refresh countdown, which matches rolling over
            // to the first start.
            if (boundaryIndex % 2 == 0)
            {
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mBOSS).text = StrTable.getStr(100878); //显示【倒计时至刷新】
                isShuaXin = true;
            }
            else
            {
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mBOSS).text = StrTable.getStr(100879); //显示【倒计时至消失】
                isShuaXin = false;
            }
            #endregion
            leftSeconds = zongshu4;
        }

        /// <summary>
        /// Same one-second step as YWFJListItem.update, but control keeps the time over one second,
        /// and at 00:00:00 Refresh(mInfo) works out the next boundary instead of stepping below
        /// zero.
        /// </summary>
        public void update()
        {
            int temph = leftSeconds / 3600;
            int tempm = (leftSeconds - temph * 3600) / 60;
            int ss = leftSeconds - temph * 3600 - tempm * 60;            
            control += Time.unscaledDeltaTime;
            if (control > 1)
            {
                control -= 1;
                if (ss == 0 && tempm == 0 && temph == 0)
                {
                    Refresh(mInfo);
                    return;
                }
                if (ss == 0)
                {
                    if (tempm == 0)
                    {
                        temph--;
                        tempm = 59;
                        ss = 59;
                    }
                    else
                    {
                        tempm--;
                        ss = 59;
                    }
                }
                else
                {
                    ss -= 1;
                }
                leftSeconds--;
                // The label shows the value after the step: leftSeconds 61 shows 00:01:00 and
                // becomes 60.
                string timeOut = temph.ToString("D2") + ":" + tempm.ToString("D2") + ":" + ss.ToString("D2");

                if (isShuaXin)
                {
                    mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mTime).text = "[09E519FF]" + timeOut; //刷新倒计时显示绿色
                }
                else
                {
                    mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mTime).text = "[FD0002FF]" + timeOut; //消失倒计时显示红色 
                }
            }

        }
    }
    #endregion
}
