/*
 * Loads arena guide stages from GameData/ArenaGuide.txt into an ordered list held by a singleton.
 * Each line whose first column is # is parsed by position into an ArenaGuideProperty, with an
 * optional localised name and info text. The list keeps file order, which GetPrePropertyByGuanKaId
 * relies on to find the stage listed before a given one. Both lookups scan linearly and return the
 * first match or null.
 */
using System;
using UnityEngine;
using System.IO;
using System.Text;
using System.Collections.Generic;
using NetProto;
using ResourceControl;


namespace PridaTec
{
    public class ArenaGuideProperty
    {
        public int guankaId;
        public string guankaName = "";
        public int stage;
        public int openLevel;
        public int openFB;
        public int awardId;
        public int expAward;
        public int openGongNen;
        public bool isUseYaoGan;
        public int embattleId;
        public Dictionary<int, int> myEmBattle = new Dictionary<int, int>();
        public bool isUseSelfAttri;
        public NetProto.eFormationType UseEmBattle;
        public string backgroundTex = "";
        public string[] info = new string[2];
        public string[] icon = new string[2];

        public float mEnergyRecoverTime;
        public float mEnergyRecoverVal;

        public float mEnergyIncRatio;
        public bool mIsShowForArenaGuide;

        public ArenaGuideProperty(string[] items)
        {
            // items[0] is the # marker. Columns are read in a fixed order from index 1, and a
            // short row throws IndexOutOfRangeException.
            int index = 1;
            guankaId = Convert.ToInt32(items[index++]);
            guankaName = items[index++];
            stage = Convert.ToInt32(items[index++]);

            openLevel = Convert.ToInt32(items[index++]);
            openFB = Convert.ToInt32(items[index++]);
            awardId = Convert.ToInt32(items[index++]);
            expAward = Convert.ToInt32(items[index++]);
            openGongNen = Convert.ToInt32(items[index++]);
            // Any nonzero value enables this; isUseSelfAttri follows the same rule.
            isUseYaoGan = Convert.ToInt32(items[index++]) == 0 ? false : true;
            embattleId = Convert.ToInt32(items[index++]);
            // Formation entries are key_value pairs joined by '|'. Incomplete pairs are skipped,
            // and a repeated key makes Add throw.
            string[] items2 = items[index++].Split('|');
            foreach (var it in items2)
            {
                string[] splits = it.Split('_');
                if (splits.Length >= 2)
                {
                    myEmBattle.Add(Convert.ToInt32(splits[0]), Convert.ToInt32(splits[1]));
                }
            }

            isUseSelfAttri = (Convert.ToInt32(items[index++]) != 0);
            int iFormation = Convert.ToInt32(items[index++]);
            // Negative values map to no formation. Other values are cast to the enum without a
            // range check, so an unknown number passes through as an undefined enum value.
            if (iFormation < 0)
            {
                UseEmBattle = NetProto.eFormationType.FORMATION_TYPE_NONE;
            }
            else
                UseEmBattle = (eFormationType)iFormation;


            backgroundTex = items[index++];

            // Info and icon each take the first two '|' parts; fewer than two parts leave both
            // slots as empty strings rather than null.
            string[] sSpriteName = items[index++].Split('|');
            if (sSpriteName.Length >= 2)
            {
                info[0] = sSpriteName[0];
                info[1] = sSpriteName[1];
            }
            else
            {
                info[0] = "";
                info[1] = "";
            }

            sSpriteName = items[index++].Split('|');
            if (sSpriteName.Length >= 2)
            {
                icon[0] = sSpriteName[0];
                icon[1] = sSpriteName[1];
            }
            else
            {
                icon[0] = "";
                icon[1] = "";
            }

            mEnergyRecoverTime = Convert.ToSingle(items[index++]);
            mEnergyRecoverVal = Convert.ToSingle(items[index++]);

            // Same per-time ratio as arena stages: recover value over recover time. Float division
            // on a zero time gives infinity or NaN.
            mEnergyIncRatio = mEnergyRecoverVal / mEnergyRecoverTime;
		    // Only exactly 1 shows the stage; any other number hides it.
		    mIsShowForArenaGuide = Convert.ToInt32(items[index++]) == 1;

            // Only applies while the game runs and the third-from-last column is the marker field.
            // The last two columns are then string-table ids for the name and the info text, and
            // the localised info text is split on '|' like the file column.
            if (Application.isPlaying && items.Length - 3 > 0 && items[items.Length - 3] == "|...|")
            {
                uint[] id = new uint[2];

                id[0] = Convert.ToUInt32(items[items.Length - 2]);
                id[1] = Convert.ToUInt32(items[items.Length - 1]);

                if (id[0] != 0)
                {
                    guankaName = StrTable.getStr(id[0], "ArenaGuide.txt");
                }
                if (id[1] != 0)
                {
                    string[] tmpinfo = StrTable.getStr(id[1], "ArenaGuide.txt").Split('|');
                    if (tmpinfo.Length >= 2)
                    {
                        info[0] = tmpinfo[0];
                        info[1] = tmpinfo[1];
                    }
                    else
                    {
                        info[0] = "";
                        info[1] = "";
                    }

                }
            }
        }
    }

    public class ArenaGuidePropertyMgr : Singleton<ArenaGuidePropertyMgr>
    {

        public List<ArenaGuideProperty> mListArenaGuide = new List<ArenaGuideProperty>();

        public ArenaGuidePropertyMgr()
        {
            mListArenaGuide.Clear();
            using (Stream s = ResourceManager.Open("GameData/ArenaGuide.txt"))
            {
                using (StreamReader reader = new StreamReader(s, Encoding.UTF8))
                {
                    string line;

                    while ((line = reader.ReadLine()) != null)
                    {
                        if (string.IsNullOrEmpty(line))
                        {
                            continue;
                        }
                        // TrimEnd drops trailing tabs, and StringSplitOptions.None keeps empty
                        // middle columns, so column positions match the file even with blank
                        // cells.
                        string[] splits = line.TrimEnd('\t').Split(new char[] { '\t' }, StringSplitOptions.None);
                        if (splits.Length <= 1)
                        {
                            continue;
                        }

                        if (splits[0].Equals("#"))
                        {
                            ArenaGuideProperty g = new ArenaGuideProperty(splits);
                            mListArenaGuide.Add(g);
                        }
                    }
                }
            }
        }

        public ArenaGuideProperty GetPrePropertyByGuanKaId(int guankaId)
        {
            for (int i = 0; i < mListArenaGuide.Count; i++)
            {
                if (mListArenaGuide[i].guankaId == guankaId)
                {
                    // The first stage in file order has no predecessor.
                    if (i == 0)
                        return null;
                    // Returns the previous entry in file order, which is not necessarily the stage
                    // with the next lower id.
                    return mListArenaGuide[i - 1];
                }
            }
            return null;
        }

        public ArenaGuideProperty GetPropertyByGuanKaId(int guankaId)
        {
            for (int i = 0; i < mListArenaGuide.Count; i++)
            {
                if (mListArenaGuide[i].guankaId == guankaId)
                {
                    // If ids repeat, the first match in file order wins.
                    return mListArenaGuide[i];
                }
            }
            return null;
        }
    }



}
