/*
 * Loads hero comment rows from a text resource. Each row gives a hero id, a line of hero words and
 * eight discussion entries, each with an id, a text and a type value. The manager keeps rows in
 * file order, and GetHeroCommentCfg returns the first row with a matching hero id, or null. While
 * the application is playing, a nine-id localization tail at the end of a row can replace the hero
 * words and the texts of discussions 1 to 8 with StrTable strings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ResourceControl;
using UnityEngine;
namespace PridaTec
{
    public class HeroComment
    {
        public int mDiscussID;
        public string mDicussInfo;
        public int mDiBanType;
    }
    /// <summary>
    /// 配置文件中每行的结构。
    /// </summary>
    public class HeroCommentCfg
    {
        public int HeroID;
        public string HeroWords;
        /// <summary>
        /// Keyed by the discussion id read from the row, not by position; a repeated id in one row
        /// overwrites the earlier entry and leaves fewer than eight.
        /// </summary>
        public Dictionary<int, HeroComment> HeroDiscuss = new Dictionary<int, HeroComment>();
        public HeroCommentCfg(string[] items)
        {
            int index = 1;
            HeroID = System.Convert.ToInt32(items[index++]);
            HeroWords = items[index++];
            // Eight identical blocks follow, each consuming three fields. A row therefore needs at
            // least 27 fields including the marker: fields 3 to 5 form the first discussion and
            // fields 24 to 26 the last.
            HeroComment discuss = new HeroComment();
            discuss.mDiscussID = System.Convert.ToInt32(items[index++]);
            discuss.mDicussInfo = items[index++];
            discuss.mDiBanType = System.Convert.ToInt32(items[index++]);
            HeroDiscuss[discuss.mDiscussID] = discuss;
            discuss = new HeroComment();
            discuss.mDiscussID = System.Convert.ToInt32(items[index++]);
            discuss.mDicussInfo = items[index++];
            discuss.mDiBanType = System.Convert.ToInt32(items[index++]);
            HeroDiscuss[discuss.mDiscussID] = discuss;
            discuss = new HeroComment();
            discuss.mDiscussID = System.Convert.ToInt32(items[index++]);
            discuss.mDicussInfo = items[index++];
            discuss.mDiBanType = System.Convert.ToInt32(items[index++]);
            HeroDiscuss[discuss.mDiscussID] = discuss;
            discuss = new HeroComment();
            discuss.mDiscussID = System.Convert.ToInt32(items[index++]);
            discuss.mDicussInfo = items[index++];
            discuss.mDiBanType = System.Convert.ToInt32(items[index++]);
            HeroDiscuss[discuss.mDiscussID] = discuss;
            discuss = new HeroComment();
            discuss.mDiscussID = System.Convert.ToInt32(items[index++]);
            discuss.mDicussInfo = items[index++];
            discuss.mDiBanType = System.Convert.ToInt32(items[index++]);
            HeroDiscuss[discuss.mDiscussID] = discuss;
            discuss = new HeroComment();
            discuss.mDiscussID = System.Convert.ToInt32(items[index++]);
            discuss.mDicussInfo = items[index++];
            discuss.mDiBanType = System.Convert.ToInt32(items[index++]);
            HeroDiscuss[discuss.mDiscussID] = discuss;
            discuss = new HeroComment();
            discuss.mDiscussID = System.Convert.ToInt32(items[index++]);
            discuss.mDicussInfo = items[index++];
            discuss.mDiBanType = System.Convert.ToInt32(items[index++]);
            HeroDiscuss[discuss.mDiscussID] = discuss;
            discuss = new HeroComment();
            discuss.mDiscussID = System.Convert.ToInt32(items[index++]);
            discuss.mDicussInfo = items[index++];
            discuss.mDiBanType = System.Convert.ToInt32(items[index++]);
            HeroDiscuss[discuss.mDiscussID] = discuss;
            if(Application.isPlaying)
            {
                // The tail is the marker '|...|' tenth from the end, followed by nine ids.
                // Example: a row ending "|...| 500 0 0 0 0 0 0 0 0" replaces only HeroWords,
                // because zeros keep the inline text.
                if(items.Length - 10 > 0 && items[items.Length - 10] == "|...|")
                {
                    uint[] param = new uint[9];
                    param[0] = Convert.ToUInt32(items[items.Length - 9]);
                    param[1] = Convert.ToUInt32(items[items.Length - 8]);
                    param[2] = Convert.ToUInt32(items[items.Length - 7]);
                    param[3] = Convert.ToUInt32(items[items.Length - 6]);
                    param[4] = Convert.ToUInt32(items[items.Length - 5]);
                    param[5] = Convert.ToUInt32(items[items.Length - 4]);
                    param[6] = Convert.ToUInt32(items[items.Length - 3]);
                    param[7] = Convert.ToUInt32(items[items.Length - 2]);
                    param[8] = Convert.ToUInt32(items[items.Length - 1]);
                    if(param[0] != 0)
                    {
                        // param[0] applies to the hero words; param[1] to param[8] apply to the
                        // discussions.
                        HeroWords = StrTable.getStr(param[0], "HeroComment.txt");
                    }
                    if(param[1] != 0)
                    {
                        // param[k] goes to the discussion keyed k, not to the k-th block in the
                        // row; if that key is absent, the indexer throws KeyNotFoundException.
                        HeroDiscuss[1].mDicussInfo = StrTable.getStr(param[1], "HeroComment.txt");
                    }
                    if (param[2] != 0)
                    {
                        HeroDiscuss[2].mDicussInfo = StrTable.getStr(param[2], "HeroComment.txt");
                    }
                    if (param[3] != 0)
                    {
                        HeroDiscuss[3].mDicussInfo = StrTable.getStr(param[3], "HeroComment.txt");
                    }
                    if (param[4] != 0)
                    {
                        HeroDiscuss[4].mDicussInfo = StrTable.getStr(param[4], "HeroComment.txt");
                    }
                    if (param[5] != 0)
                    {
                        HeroDiscuss[5].mDicussInfo = StrTable.getStr(param[5], "HeroComment.txt");
                    }
                    if (param[6] != 0)
                    {
                        HeroDiscuss[6].mDicussInfo = StrTable.getStr(param[6], "HeroComment.txt");
                    }
                    if (param[7] != 0)
                    {
                        HeroDiscuss[7].mDicussInfo = StrTable.getStr(param[7], "HeroComment.txt");
                    }
                    if (param[8] != 0)
                    {
                        HeroDiscuss[8].mDicussInfo = StrTable.getStr(param[8], "HeroComment.txt");
                    }
                }
            }
        }
    }
    public class HeroCommentCfgMgr:Singleton<HeroCommentCfgMgr>
    {
        List<HeroCommentCfg> mHeroCommentCfg = new List<HeroCommentCfg>();
        public HeroCommentCfgMgr()
        {
            System.IO.Stream stream = ResourceManager.Open("GameData/HeroComment.txt");
            System.IO.StreamReader sr = new System.IO.StreamReader(stream, Encoding.UTF8);
            string line;
            while ((line = sr.ReadLine()) != null)
            {
                // Spaces split fields too, so hero words and discussion texts cannot contain
                // spaces without shifting every later field.
                char[] charSeparator = new char[] { ' ', '\t' };
                string[] items = line.Split(charSeparator, System.StringSplitOptions.RemoveEmptyEntries);
                if (items.Length == 0)
                    continue;
                if ("#" == items[0])
                {
                    HeroCommentCfg config = new HeroCommentCfg(items);
                    // Rows are appended without any id check, so duplicate hero ids are all kept
                    // and only the first one is ever found.
                    mHeroCommentCfg.Add(config);
                }
            }
            sr.Close();

            sr.Dispose();
            stream.Close();
            stream.Dispose();
        }
        public HeroCommentCfg GetHeroCommentCfg(int heroid)
        {
            // A linear scan in file order; the first row whose HeroID matches wins.
            for (int i = 0; i < mHeroCommentCfg.Count;i++)
            {
                if(mHeroCommentCfg[i].HeroID==heroid)
                {
                    return mHeroCommentCfg[i];
                }
            }
           
            return null;
        }     
    }

}
