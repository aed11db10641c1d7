/*
 * Loads the rows of GameData/NierDifficulty.txt into lists grouped by Type and answers lookups on
 * them by NetProto.DailyActivityType and DailyActivityLevel. The manager's constructor fills
 * DailyDifficultyDic once. GetCfg reads a single row, and GetNanDu picks the highest NanDu that a
 * given level has reached. GetTiShi turns a list of prize states and the main player's level into
 * one or two prompt strings from StrTable. GetNanDu sorts the stored list for a type by OpenLevel
 * in place, so later calls to GetCfg or GetTiShi for that type walk the rows in that order instead
 * of file order.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PridaTec
{
    /// <summary>
    /// One table row; the columns after the leading "#" token map in order to Type, NanDu,
    /// OpenLevel, ChangJingID and BaoDiFenShu.
    /// </summary>
    public class DailyDifficulty
    {
        public int Type;
        public int NanDu;
        public int OpenLevel;
        public int ChangJingID;
        public int BaoDiFenShu;
        public DailyDifficulty(string[] items)
        {
            // items[0] is the "#" row marker, so parsing starts at index 1. A row with fewer than
            // six tokens, or with a non-numeric column, throws from the indexer or from int.Parse.
            int i = 1;
            Type = int.Parse(items[i++]);
            NanDu = int.Parse(items[i++]);
            OpenLevel = int.Parse(items[i++]);
            ChangJingID = int.Parse(items[i++]);
            BaoDiFenShu = int.Parse(items[i++]);
        }
    }

    public class DailyDifficultyMgr : Singleton<DailyDifficultyMgr>
    {
        /// <summary>
        /// Maps each Type to its rows, kept in file order until GetNanDu sorts that list.
        /// </summary>
        public Dictionary<int, List<DailyDifficulty>> DailyDifficultyDic = new Dictionary<int, List<DailyDifficulty>>();

        public DailyDifficultyMgr()
        {
            System.IO.Stream sr = ResourceControl.ResourceManager.Open("GameData/NierDifficulty.txt");
            System.IO.StreamReader path = new System.IO.StreamReader(sr, System.Text.Encoding.UTF8);
            string strLine;
            while ((strLine = path.ReadLine()) != null)
            {
                // Tokens are split on spaces and tabs with empty entries dropped, so a run of
                // whitespace counts as one separator. Only lines whose first token is exactly "#"
                // become rows, and blank lines are skipped.
                char[] splitChars = { ' ', '\t' };
                string[] items = strLine.Split(splitChars, System.StringSplitOptions.RemoveEmptyEntries);
                if (items.Length != 0 && "#" == items[0])
                {
                    DailyDifficulty di = new DailyDifficulty(items);
                    // Rows sharing a Type are appended to one list, so every row of a repeated
                    // Type/NanDu pair is kept.
                    if (!DailyDifficultyDic.ContainsKey(di.Type))
                    {
                        DailyDifficultyDic.Add(di.Type, new List<DailyDifficulty>());
                    }
                    DailyDifficultyDic[di.Type].Add(di);
                }
            }
            path.Close();
            path.Dispose();
            sr.Close();
            sr.Dispose();
        }

        /// <summary>
        /// Scans the map for the key equal to type, then returns the first row in that list whose
        /// NanDu equals level. Returns null when either the type or the level is missing.
        /// </summary>
        public DailyDifficulty GetCfg(NetProto.DailyActivityType type, NetProto.DailyActivityLevel level)
        {
            foreach (KeyValuePair<int, List<DailyDifficulty>> kv in DailyDifficultyDic)
            {
                if (kv.Key == (int)type)
                {
                    for (int i = 0; i < kv.Value.Count; ++i)
                    {
                        if (kv.Value[i].NanDu == (int)level)
                        {
                            return kv.Value[i];
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the NanDu of the last row, in OpenLevel order, whose OpenLevel is at or below
        /// Level. Returns 0 when no row qualifies or the type is absent, in which case an error is
        /// also logged.
        /// </summary>
        public NetProto.DailyActivityLevel GetNanDu(NetProto.DailyActivityType type, int Level)
        {
            int aa = 0;
            if (!DailyDifficultyDic.ContainsKey((int)type))
            {
                Debug.LogError("not find the key in NierDifficulty.txt");
                return (NetProto.DailyActivityLevel)aa;
            }
            List<DailyDifficulty> b = new List<DailyDifficulty>();
            b = DailyDifficultyDic[(int)type];
            // b is the stored list itself, not a copy, so this sorts the dictionary's list
            // ascending by OpenLevel. The comparer gives -1, 0 or 1 as a is below, equal to or
            // above d.
            b.Sort((a, d) =>
            {
                return a.OpenLevel <= d.OpenLevel ? a.OpenLevel >= d.OpenLevel ? 0 : -1 : 1;
            });

            // Because the rows ascend, each qualifying row overwrites aa and the highest one
            // reached wins. Example: rows (OpenLevel 10, NanDu 1), (30, 2), (50, 3) with Level 35
            // give 2, and Level 5 gives 0.
            for (int i = 0; i < b.Count; i++)
            {
                if (Level >= b[i].OpenLevel)
                {
                    aa = b[i].NanDu;
                }
            }
            return (NetProto.DailyActivityLevel)aa;
        }

        //获得父界面的提示语
        public List<string> GetTiShi(List<NetProto.MsgDailyActPrzieState> prize)
        {
            // Holds the current-level prompt and, only when the chosen type exists in the table, a
            // second prompt about the next level.
            List<string> ActTiShi = new List<string>();

            // Starts from an E_DAT_PAOKU / E_DAL_NOMRAL placeholder. An empty prize list, or one
            // whose entries are all at normal level, therefore uses the PAOKU rows.
            NetProto.MsgDailyActPrzieState OneMsgDaily = new NetProto.MsgDailyActPrzieState();
            OneMsgDaily.ActType = NetProto.DailyActivityType.E_DAT_PAOKU;
            OneMsgDaily.Level = NetProto.DailyActivityLevel.E_DAL_NOMRAL;

            // Keeps the entry with the strictly highest Level, so among ties the earliest one
            // wins.
            for (int i = 0; i < prize.Count; i++)
            {
                if ((int)prize[i].Level > (int)OneMsgDaily.Level)
                {
                    OneMsgDaily = prize[i];
                }
            }
            // Stays empty when the type has no rows, and the loops below then change nothing.
            List<DailyDifficulty> DailyDifficultyList = new List<DailyDifficulty>();
            if (DailyDifficultyDic.ContainsKey((int)OneMsgDaily.ActType))
            {
                DailyDifficultyList = DailyDifficultyDic[(int)OneMsgDaily.ActType];
            }

            // At most one block below runs, the one for the current level. It moves the prompt one
            // step ahead when the player's mLevel reaches the OpenLevel of the next level's row:
            // NOMRAL to DIFFICULTY, DIFFICULTY to NIGHTMARE, NIGHTMARE to FOUR, FOUR to FIVE. Any
            // other level keeps string 100743.
            string TiShiYu = StrTable.getStr(100743);
            if (OneMsgDaily.Level == NetProto.DailyActivityLevel.E_DAL_NOMRAL)
            {
                TiShiYu = StrTable.getStr(100743);
                for (int i = 0; i < DailyDifficultyList.Count; i++)
                {
                    if (DailyDifficultyList[i].NanDu == (int)NetProto.DailyActivityLevel.E_DAL_DIFFICULTY
                        && PlayState.mainPlayer.Attribute.mLevel >= DailyDifficultyList[i].OpenLevel)
                    {
                        TiShiYu = StrTable.getStr(100744);
                    }
                }
            }

            if (OneMsgDaily.Level == NetProto.DailyActivityLevel.E_DAL_DIFFICULTY)
            {
                TiShiYu = StrTable.getStr(100744);
                for (int i = 0; i < DailyDifficultyList.Count; i++)
                {
                    if (DailyDifficultyList[i].NanDu == (int)NetProto.DailyActivityLevel.E_DAL_NIGHTMARE
                        && PlayState.mainPlayer.Attribute.mLevel >= DailyDifficultyList[i].OpenLevel)
                    {
                        TiShiYu = StrTable.getStr(100785);
                    }
                }
            }

            if (OneMsgDaily.Level == NetProto.DailyActivityLevel.E_DAL_NIGHTMARE)
            {
                TiShiYu = StrTable.getStr(100785);
                for (int i = 0; i < DailyDifficultyList.Count; i++)
                {
                    if (DailyDifficultyList[i].NanDu == (int)NetProto.DailyActivityLevel.E_DAL_FOUR
                        && PlayState.mainPlayer.Attribute.mLevel >= DailyDifficultyList[i].OpenLevel)
                    {
                        TiShiYu = StrTable.getStr(100786);
                    }
                }
            }

            if (OneMsgDaily.Level == NetProto.DailyActivityLevel.E_DAL_FOUR)
            {
                TiShiYu = StrTable.getStr(100786);
                for (int i = 0; i < DailyDifficultyList.Count; i++)
                {
                    if (DailyDifficultyList[i].NanDu == (int)NetProto.DailyActivityLevel.E_DAL_FIVE
                        && PlayState.mainPlayer.Attribute.mLevel >= DailyDifficultyList[i].OpenLevel)
                    {
                        TiShiYu = StrTable.getStr(101423);
                    }
                }
            }

            ActTiShi.Add(TiShiYu);

            string TiShiYu2 = StrTable.getStr(100745);

            if (!DailyDifficultyDic.ContainsKey(((int)OneMsgDaily.ActType)))
            {
                Debug.LogError("not find the key in NierDifficulty.txt");
            }
            else
            {
                // Finds the row for the current level and formats the following row's OpenLevel
                // into the string chosen by that following row's NanDu. This relies on the list
                // order putting the next level right after the current one. Example: a DIFFICULTY
                // row followed by a NIGHTMARE row with OpenLevel 40 gives string 101424 formatted
                // with 40.
                for (int i = 0; i < DailyDifficultyList.Count - 1; i++)
                {
                    if (OneMsgDaily.Level == (NetProto.DailyActivityLevel)DailyDifficultyList[i].NanDu)
                    {
                        if (DailyDifficultyList[i + 1].NanDu == (int)NetProto.DailyActivityLevel.E_DAL_DIFFICULTY)
                        {
                            TiShiYu2 = string.Format(StrTable.getStr(100746), DailyDifficultyList[i + 1].OpenLevel);
                        }

                        if (DailyDifficultyList[i + 1].NanDu == (int)NetProto.DailyActivityLevel.E_DAL_NIGHTMARE)
                        {
                            TiShiYu2 = string.Format(StrTable.getStr(101424), DailyDifficultyList[i + 1].OpenLevel);
                        }
                        if (DailyDifficultyList[i + 1].NanDu == (int)NetProto.DailyActivityLevel.E_DAL_FOUR)
                        {
                            TiShiYu2 = string.Format(StrTable.getStr(101425), DailyDifficultyList[i + 1].OpenLevel);
                        }
                        if (DailyDifficultyList[i + 1].NanDu == (int)NetProto.DailyActivityLevel.E_DAL_FIVE)
                        {
                            TiShiYu2 = string.Format(StrTable.getStr(101426), DailyDifficultyList[i + 1].OpenLevel);
                        }
                    }
                }
                // When the current level is the last row, there is no next level, so the default
                // string is restored.
                if (OneMsgDaily.Level == (NetProto.DailyActivityLevel)DailyDifficultyList[DailyDifficultyList.Count - 1].NanDu)
                {
                    TiShiYu2 = StrTable.getStr(100745);
                }

                // Also falls back to the default when the first prompt is string 100786. The
                // strings are compared by content.
                if (TiShiYu == StrTable.getStr(100786))
                {
                    TiShiYu2 = StrTable.getStr(100745);
                }

                ActTiShi.Add(TiShiYu2);
            }

            return ActTiShi;
        }
    }
}
