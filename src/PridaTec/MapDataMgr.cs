/*
 * Loads GameData/Map.txt into three lookups: map layout per region, text by id, and
 * effect-and-audio tips by id. Rows whose first two tokens are '#' and 'end' separate the
 * sections. The counter starts at 1, so the first section is map data, the second id-to-text pairs
 * and the third tips, and anything after that is ignored. Within each section only '#' rows are
 * parsed. The getters return null or an empty string for a missing id instead of throwing.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using ResourceControl;
using UnityEngine;
using System;

namespace PridaTec
{
    public class MapData
    {
        public int mRegionID;
        public string mTextureName;
        public Vector2 mTextureSize = Vector2.zero;
        public Vector3 mMapLeftButtom = Vector3.zero;
        public Vector3 mMapRightTop = Vector3.zero;
        public float[] mRootAnchors = new float[8];
        public Vector3 mRootPos = Vector3.zero;
        public Vector2 mBackSize = Vector2.zero;
        public Vector3 mMapTexturePos = Vector3.zero;
        public string mTiaoJian = "0";
        public List<int> mDuanYuID = new List<int>();

        /// <summary>
        /// Tokens are read from items[1]: region id, texture name, then vectors written as one
        /// token with commas or apostrophes between numbers, such as '100,50' for a Vector2 (100,
        /// 50).
        /// </summary>
        public MapData(string[] items)
        {
            int itemIndex = 1;
            char[] delimiterChars = { ',', '\'' };

            mRegionID = System.Convert.ToInt32(items[itemIndex++]);
            mTextureName = items[itemIndex++];
            mTextureSize = StringToVector2(items[itemIndex++], delimiterChars);
            mMapLeftButtom = StringToVector3(items[itemIndex++], delimiterChars);
            mMapRightTop = StringToVector3(items[itemIndex++], delimiterChars);

            // Takes the first eight numbers; fewer throws IndexOutOfRangeException, and any extra
            // ones are ignored.
            string[] root = items[itemIndex++].Split(delimiterChars, System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < 8; i++)
            {
                mRootAnchors[i] = float.Parse(root[i]);
            }
            mRootPos = StringToVector3(items[itemIndex++], delimiterChars);
            mBackSize = StringToVector2(items[itemIndex++], delimiterChars);

            mMapTexturePos = StringToVector3(items[itemIndex++], delimiterChars);
            //condition
            mTiaoJian = items[itemIndex++];

            //duanyu
            string duanyu = items[itemIndex++];
            // The literal "0" means no ids; otherwise the token is a list such as '3,5', giving
            // ids 3 and 5.
            if (!duanyu.Equals("0"))
            {
                string[] duanyuIDs = duanyu.Split(delimiterChars, System.StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < duanyuIDs.Length; i++)
                {
                    mDuanYuID.Add(System.Convert.ToInt32(duanyuIDs[i]));
                }
            }
            //如果是翻译表  读配置的最后一列翻译表配置
            if (Application.isPlaying)
            {
                // In play mode, a trailing '|...| n' pair with a non-zero n replaces mTiaoJian
                // with string n from Map.txt's string table. The earlier columns are still read by
                // position.
                if (items.Length - 2 > 0 && items[items.Length - 2] == "|...|")
                {
                    uint[] strTransIndex = new uint[1];
                    strTransIndex[0] = Convert.ToUInt32(items[items.Length - 1]);
                    if (strTransIndex[0] != 0)
                    {
                       
                        mTiaoJian = StrTable.getStr(strTransIndex[0], "Map.txt");
                    }

                }
            }
        }

        /// <summary>
        /// Needs at least three numbers separated by commas or apostrophes, so '1,2,3' gives (1, 2,
        /// 3); extra numbers are ignored.
        /// </summary>
        public static Vector3 StringToVector3(string str, char[] charSeparators)
        {
            string[] items = str.Split(charSeparators, System.StringSplitOptions.RemoveEmptyEntries);
            float x = float.Parse(items[0]);
            float y = float.Parse(items[1]);
            float z = float.Parse(items[2]);

            return new Vector3(x, y, z);
        }

        public static Vector2 StringToVector2(string str, char[] charSeparators)
        {
            string[] items = str.Split(charSeparators, System.StringSplitOptions.RemoveEmptyEntries);

            float x = float.Parse(items[0]);
            float y = float.Parse(items[1]);

            return new Vector2(x, y);
        }
    }

    public class MapTips
    {
        public int mID;
        public string mEffectName;
        public float mTime;
        public string mAudioName;
        public bool mFollow;

        public MapTips(string[] items)
        {
            int itemIndex = 1;
            mID = System.Convert.ToInt32(items[itemIndex++]);
            mEffectName = items[itemIndex++];
            mTime = System.Convert.ToSingle(items[itemIndex++]);
            mAudioName = items[itemIndex++];
            // mFollow is true only for 1; any other number gives false.
            mFollow = System.Convert.ToInt32(items[itemIndex++]) == 1;
        }
    }

    public class MapDataMgr : Singleton<MapDataMgr>
    {
        private Dictionary<int, MapData> mAllMapDatas = new Dictionary<int, MapData>();
        private Dictionary<int, string> mAllDuanYus = new Dictionary<int, string>();
        private Dictionary<int, MapTips> mAllMapYips = new Dictionary<int, MapTips>();

        public MapDataMgr()
        {
            Stream stream = ResourceManager.Open("GameData/Map.txt");
            StreamReader reader = new StreamReader(stream, Encoding.UTF8);//直接读资料时需要使用utf8编码来转换

            string str;
            // Starts at 1 to match case 1, and each '# end' row moves on to the next section.
            int no = 1;
            while ((str = reader.ReadLine()) != null)
            {
                char[] delimiterChars = { ' ', '\t' };
                string[] items = str.Split(delimiterChars, System.StringSplitOptions.RemoveEmptyEntries);
                // Checked before the section switch, so the end row itself is never parsed as
                // data.
                if (items.Length > 1 && "#" == items[0] && "end" == items[1])
                {
                    no++;
                    continue;
                }

                switch (no)
                {
                    case 1:
                        {
                            if (items.Length == 0 || "#" != items[0])
                            {
                                continue;
                            }

                            MapData data = new MapData(items);
                            // Add throws ArgumentException on a repeated region id, which ends
                            // loading.
                            mAllMapDatas.Add(data.mRegionID, data);
                        }
                        break;
                    case 2:

                        {
                            if (items.Length == 0 || "#" != items[0])
                            {
                                continue;
                            }
                            if (Application.isPlaying)
                            {
                                // Same translation rule as MapData, except items[2] is overwritten
                                // before the pair is stored.
                                if (items.Length - 2 > 0 && items[items.Length - 2] == "|...|")
                                {
                                    uint[] strTransIndex = new uint[1];
                                    strTransIndex[0] = Convert.ToUInt32(items[items.Length - 1]);
                                    if (strTransIndex[0] != 0)
                                    {
                                        items[2] = StrTable.getStr(strTransIndex[0], "Map.txt");
                                    }

                                }
                            }
                            // The key is the second token and the text the third. Text from the
                            // file keeps only its first word, since spaces split tokens.
                            mAllDuanYus.Add(System.Convert.ToInt32(items[1]), items[2]);
                        }
                        break;
                    case 3:
                        {
                            if (items.Length == 0 || "#" != items[0])
                            {
                                continue;
                            }

                            MapTips tip = new MapTips(items);
                            // A repeated tip id throws ArgumentException from Add.
                            mAllMapYips.Add(tip.mID, tip);
                        }
                        break;
                    default:
                        break;
                }
            }

            reader.Close();
            reader.Dispose();
            stream.Close();
            stream.Dispose();
        }

        public MapData GetMapData(int regionID)
        {
            MapData ret;
            if (mAllMapDatas.TryGetValue(regionID, out ret))
            {
                return ret;
            }

            return null;
        }

        public string GetDuanYu(int id)
        {
            string ret;
            if (mAllDuanYus.TryGetValue(id, out ret))
            {
                return ret;
            }

            // Returns an empty string, not null, for an unknown id.
            return "";
        }

        public MapTips GetMapTip(int id)
        {
            MapTips ret;
            if (mAllMapYips.TryGetValue(id, out ret))
            {
                return ret;
            }

            return null;
        }
    }
}
