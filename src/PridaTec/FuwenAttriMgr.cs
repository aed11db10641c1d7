/*
 * FuWen.txt is a single file divided into sections by lines whose first two tokens are "#" and
 * "end". A counter starts at 1 and goes up by one at each end line, and each loader reads only the
 * section it needs. FuwenAttriMgr keeps section 3 as attribute rows keyed by pos, and section 5 as
 * icon rows keyed by id. The other Fuwen loaders read sections 1, 2 and 4 of the same file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using UnityEngine;

namespace PridaTec
{
    public class FuwenTuBiao
    {
        public int id;
        public string[] AtlasAprite;
        public FuwenTuBiao(string[] items)
        {
            int pos = 1;
            id = Convert.ToInt32(items[pos++]);
            string atlaAprite = items[pos++];
            AtlasAprite = atlaAprite.Split('|');
        }
    }

    public class FuwenAttri
    {
        public int pos;
        public string name;
        public string[] attri;
        public int defaultAttri;
        public string[] AtlasAprite;

        public FuwenAttri(string[] items)
        {
            // The local pos is the column cursor and hides the field, so the field is set through
            // this.pos.
            int pos = 1;
            this.pos = Convert.ToInt32(items[pos++]);
            name = items[pos++];
            string attri = items[pos++];
            // The value "0" means the row has no attributes, and attri then stays null. Any other
            // value is split on '_'.
            if (attri != "0")
            {
                this.attri = attri.Split('_');
            }
            defaultAttri = Convert.ToInt32(items[pos++]);
            string atlaAprite = items[pos++];
            AtlasAprite = atlaAprite.Split('|');
            #region 翻译的字符
            if (Application.isPlaying)
            {
                // A row may end with the token "|...|" followed by a string ID. In play mode a
                // non-zero ID replaces name with the text for that ID from the FuWen.txt string
                // table. An ID of 0, or running outside play mode, keeps the raw name.
                if (items.Length - 2 > 0 && items[items.Length - 2] == "|...|")
                {
                    uint strID = 0;
                    strID = System.Convert.ToUInt32(items[items.Length - 1]);
                    if (strID != 0)
                    {
                        name = StrTable.getStr(strID, "FuWen.txt");
                    }
                }
            }

            #endregion
        }
    }

    public class FuwenAttriMgr : Singleton<FuwenAttriMgr>
    {
        public Dictionary<int, FuwenAttri> FuwenAttriDic = new Dictionary<int, FuwenAttri>();
        public Dictionary<int, FuwenTuBiao> FuwenTuBiaoDic = new Dictionary<int, FuwenTuBiao>();

        public FuwenAttriMgr()
        {
            Stream stream = ResourceControl.ResourceManager.Open("GameData/FuWen.txt");
            StreamReader streamReader = new StreamReader(stream, UnicodeEncoding.UTF8);
            string str = null;
            int isFind = 1;
            while ((str = streamReader.ReadLine()) != null)
            {
                char[] separator = { ' ', '\t' };
                string[] items = str.Split(separator, StringSplitOptions.RemoveEmptyEntries);

                if (items.Length == 0)
                    continue;

                // Every line whose first token is "#" needs a second token, because items[1] is
                // read here before the section test.
                if ("#" == items[0] && items[1].Equals("end"))
                {
                    isFind = isFind + 1;
                    continue;
                }

                if ("#" == items[0] && isFind == 3)
                {
                    FuwenAttri attriInfo = new FuwenAttri(items);
                    FuwenAttriDic[attriInfo.pos] = attriInfo;
                }

                if ("#" == items[0] && isFind == 5)
                {
                    FuwenTuBiao attriTuBiao = new FuwenTuBiao(items);
                    FuwenTuBiaoDic[attriTuBiao.id] = attriTuBiao;
                }
            }
            streamReader.Close();
            streamReader.Dispose();

            stream.Close();
            stream.Dispose();
        }

        public FuwenAttri GetFuwenAttriDicInfo(int pos)
        {
            if (!FuwenAttriDic.ContainsKey(pos))
            {
                Debug.LogError("the key not find in Fuwen.txt");
                return null;
            }
            return FuwenAttriDic[pos];
        }

        public FuwenTuBiao GetFuwenTuBiao(int pos)
        {
            // A fallback with id 0 is built on every call and returned, after logging, when pos
            // has no icon row.
            FuwenTuBiao defaultFuwenTuBiao = new FuwenTuBiao(new string[] { "#", "0", "JiChuTuBiao2|FW_peizhi1" });
            if (!FuwenTuBiaoDic.ContainsKey(pos))
            {
                Debug.LogError("没有找到这个属性" + pos + "对应的图标 in Fuwen.txt 用默認的");
                return defaultFuwenTuBiao;
            }
            return FuwenTuBiaoDic[pos];
        }
    }
}
