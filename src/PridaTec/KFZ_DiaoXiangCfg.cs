/*
 * Loads the statue layout table from GameData/KFZ_DiaoXiang.txt once, when the singleton is built,
 * into four public lookups: positions per rank, pedestals per rank, UI boards per rank, and
 * animation settings per prefab name. Blank lines split the file into sections. A counter advances
 * on each blank line and picks which of four row formats the following '#' rows are parsed as.
 * Rows are stored by key, so a repeated rank or prefab keeps the last row read. Callers read the
 * dictionaries directly after construction.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using ResourceControl;

namespace PridaTec
{
    /// <summary>
    /// 跨服站雕像资表
    /// </summary>
    public class KFZ_DiaoXiangCfg : Singleton<KFZ_DiaoXiangCfg>
    {
        /// <summary>
        /// One row of the first section: a rank with a position, a single yaw angle and a uniform
        /// scale.
        /// </summary>
        public class MingCiInfo
        {
            public int mMingCi;
            public float x;
            public float y;
            public float z;
            public float yaw;
            public float scale;
        }

        /// <summary>
        /// One row of the second section: a rank, a resource name, then a position, three rotation
        /// angles and a scale. The resource name starts empty and is replaced by the row's second
        /// column.
        /// </summary>
        public class DiZuoInfo
        {
            public int mMingCi;
            public string mResourceName = "";
            public float x;
            public float y;
            public float z;
            public float rx;
            public float ry;
            public float rz;
            public float scale;
        }

        /// <summary>
        /// One row of the third section, laid out like a pedestal row but without a resource name.
        /// </summary>
        public class UIBoard
        {
            public int mMingCi;
            public float x;
            public float y;
            public float z;
            public float rx;
            public float ry;
            public float rz;
            public float scale;
        }

        /// <summary>
        /// One row of the fourth section, giving an animation name and time for a prefab name.
        /// </summary>
        public class ModelInfo
        {
            public string mPrefabName;
            public string mAnimation;
            public float mAniTime;
        }

        /// <summary>
        /// Keyed by rank and filled from the section where the counter is 1.
        /// </summary>
        public Dictionary<int, DiZuoInfo> mAllDiZuoInfos = new Dictionary<int, DiZuoInfo>();
        public Dictionary<int, MingCiInfo> mAllMingCiInfos = new Dictionary<int, MingCiInfo>();
        public Dictionary<int, UIBoard> mAllUIBoardInfos = new Dictionary<int, UIBoard>();
        public Dictionary<string, ModelInfo>  mAllModelInfo = new Dictionary<string, ModelInfo>();
        public KFZ_DiaoXiangCfg()
        {
            Stream stream = ResourceManager.Open("GameData/KFZ_DiaoXiang.txt");
            StreamReader reader = new StreamReader(stream, Encoding.UTF8);//直接读资料时需要使用utf8编码来转换  

            string str;      
            char[] delimiterChars = { ' ', '\t' };

            // Section counter. It starts at 0 and goes up by one for each empty or whitespace-only
            // line, so two blank lines in a row skip a section index. Rows read once it passes 3
            // fall to default and are dropped.
            int no = 0;
            
            while ((str = reader.ReadLine()) != null)
            {          
                if (str.Trim().Equals(""))
                {
                    no++;
                    continue;
                }
                

                // Only lines whose very first character is '#' are data. A '#' after leading
                // spaces makes IndexOf return more than 0, so that line is skipped.
                if (str.IndexOf("#") != 0)
                {
                    continue;
                }


                switch (no)
                {
                    case 0:
                        {
                            // A row with fewer tokens than the fields read throws
                            // IndexOutOfRangeException, and a non-numeric token throws
                            // FormatException; either one ends construction.
                            string[] items = str.Split(delimiterChars, System.StringSplitOptions.RemoveEmptyEntries);
                            // The index starts at 1 to step over the leading '#' token. For the
                            // row '# 3 1.5 0 2 90 1', rank 3 gets x=1.5, y=0, z=2, yaw=90 and
                            // scale=1.
                            int index = 1;

                            MingCiInfo info = new MingCiInfo();
                            info.mMingCi = System.Convert.ToInt32(items[index++]);
                            info.x = System.Convert.ToSingle(items[index++]);
                            info.y = System.Convert.ToSingle(items[index++]);
                            info.z = System.Convert.ToSingle(items[index++]);
                            info.yaw = System.Convert.ToSingle(items[index++]);
                            info.scale = System.Convert.ToSingle(items[index++]);                     

                            // Indexer assignment rather than Add, so a duplicate rank overwrites
                            // the earlier row instead of throwing.
                            mAllMingCiInfos[info.mMingCi] = info;
                        }
                        break;
                    case 1:
                        {
                            string[] items = str.Split(delimiterChars, System.StringSplitOptions.RemoveEmptyEntries);
                            int index = 1;

                            DiZuoInfo info = new DiZuoInfo();
                            info.mMingCi = System.Convert.ToInt32(items[index++]);
                            // The resource name is taken as the raw token, so it cannot contain
                            // spaces or tabs.
                            info.mResourceName = items[index++];
                            info.x = System.Convert.ToSingle(items[index++]);
                            info.y = System.Convert.ToSingle(items[index++]);
                            info.z = System.Convert.ToSingle(items[index++]);
                            info.rx = System.Convert.ToSingle(items[index++]);
                            info.ry = System.Convert.ToSingle(items[index++]);
                            info.rz = System.Convert.ToSingle(items[index++]);
                            info.scale = System.Convert.ToSingle(items[index++]);

                            mAllDiZuoInfos[info.mMingCi] = info;
                        }
                        break;
                    case 2:
                        {
                            string[] items = str.Split(delimiterChars, System.StringSplitOptions.RemoveEmptyEntries);
                            int index = 1;

                            UIBoard info = new UIBoard();
                            info.mMingCi = System.Convert.ToInt32(items[index++]);
                            info.x = System.Convert.ToSingle(items[index++]);
                            info.y = System.Convert.ToSingle(items[index++]);
                            info.z = System.Convert.ToSingle(items[index++]);
                            info.rx = System.Convert.ToSingle(items[index++]);
                            info.ry = System.Convert.ToSingle(items[index++]);
                            info.rz = System.Convert.ToSingle(items[index++]);
                            info.scale = System.Convert.ToSingle(items[index++]);

                            mAllUIBoardInfos[info.mMingCi] = info;
                        }
                        break;
                    case 3:
                        {
                            string[] items = str.Split(delimiterChars, System.StringSplitOptions.RemoveEmptyEntries);
                            int index = 1;

                            ModelInfo info = new ModelInfo();
                            info.mPrefabName = items[index++];
                            info.mAnimation = items[index++];
                            info.mAniTime = System.Convert.ToSingle(items[index++]);                   

                            // Keyed by prefab name; a repeated name replaces the earlier row.
                            mAllModelInfo[info.mPrefabName] = info;
                        }
                        break;
                    default:
                        
                        break;
                }            
            }
        }
    }
}
