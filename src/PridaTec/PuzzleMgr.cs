/*
 * Loads Puzzle.txt into Puzzle rows keyed by level and, while loading, extracts numbers from the
 * names of pieces 1 to 5. Each '#' line becomes a Puzzle whose constructor consumes the tokens by
 * position. The manager then splits each piece name at '_' and stores its first and second numbers
 * in SuipianName and SuipianRot. Those two lists are cleared for every row, so after loading they
 * hold only the last '#' row's values, and the 1-based getters read from them. GetRotPos always
 * reads the level 1 row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ResourceControl;

namespace PridaTec
{
    public class Puzzle
    {
        public int Level;
 
        public string Sp1Name;
        public string Sp1Pos;
        public float Sp1TagX;
        public float Sp1TagY;
        public int Is1Put;

        public string Sp2Name;
        public string Sp2Pos;
        public float Sp2TagX;
        public float Sp2TagY;
        public int Is2Put;

        public string Sp3Name;
        public string Sp3Pos;
        public float Sp3TagX;
        public float Sp3TagY;
        public int Is3Put;

        public string Sp4Name;
        public string Sp4Pos;
        public float Sp4TagX;
        public float Sp4TagY;
        public int Is4Put;

        public string Sp5Name;
        public string Sp5Pos;
        public float Sp5TagX;
        public float Sp5TagY;
        public int Is5Put;

        public string Sp6Name;
        public string Sp6Pos;
        public float Sp6TagX;
        public float Sp6TagY;
        public int Is6Put;

        /// <summary>
        /// items[0] is the '#' marker, so parsing starts at index 1: the level, then six groups of
        /// name, position, two float coordinates and an int flag. A row needs at least 32 tokens,
        /// otherwise IndexOutOfRangeException is thrown; non-numeric fields throw FormatException.
        /// </summary>
        public Puzzle(string[] items)
        {
            int i=1;
            Level = int.Parse(items[i++]);
            Sp1Name = items[i++];
            Sp1Pos = items[i++];
            // float.Parse follows the current culture, which GameManager sets to the invariant
            // culture at start, so the file must use '.' as the decimal separator.
            Sp1TagX = float.Parse(items[i++]);
            Sp1TagY = float.Parse(items[i++]);
            Is1Put = int.Parse(items[i++]);

            Sp2Name = items[i++];
            Sp2Pos = items[i++];
            Sp2TagX = float.Parse(items[i++]);
            Sp2TagY = float.Parse(items[i++]);
            Is2Put = int.Parse(items[i++]);

            Sp3Name = items[i++];
            Sp3Pos = items[i++];
            Sp3TagX = float.Parse(items[i++]);
            Sp3TagY = float.Parse(items[i++]);
            Is3Put = int.Parse(items[i++]);

            Sp4Name = items[i++];
            Sp4Pos = items[i++];
            Sp4TagX = float.Parse(items[i++]);
            Sp4TagY = float.Parse(items[i++]);
            Is4Put = int.Parse(items[i++]);

            Sp5Name = items[i++];
            Sp5Pos = items[i++];
            Sp5TagX = float.Parse(items[i++]);
            Sp5TagY = float.Parse(items[i++]);
            Is5Put = int.Parse(items[i++]);

            Sp6Name = items[i++];
            Sp6Pos = items[i++];
            Sp6TagX = float.Parse(items[i++]);
            Sp6TagY = float.Parse(items[i++]);
            Is6Put = int.Parse(items[i++]);
        }

    }

    public class PuzzleMgr: Singleton<PuzzleMgr>
    {
        public Dictionary<int, Puzzle> PuzzleDic = new Dictionary<int, Puzzle>();

        public List<int> SuipianName= new List<int>(); 
        public List<int> SuipianRot = new List<int>(); 
        public PuzzleMgr()
        {
            Stream s = ResourceManager.Open("GameData/Puzzle.txt");
            StreamReader sr = new StreamReader(s, System.Text.Encoding.UTF8);

            string line;
            char[] deli = { ' ', '\t' };

            while ((line = sr.ReadLine()) != null)
            {
                string[] items = line.Split(deli, StringSplitOptions.RemoveEmptyEntries);

                if (items.Length != 0 && "#" == items[0])
                {
                    Puzzle temp = new Puzzle(items);
                    // This is an indexer assignment, so a later row with the same level replaces
                    // the earlier one instead of throwing.
                    PuzzleDic[temp.Level] = temp;

                    SuipianName.Clear();
                    // Each name for pieces 1 to 5 must have the form number_number; for example
                    // "3_90" adds 3 here and 90 to SuipianRot. A name without '_' throws
                    // IndexOutOfRangeException below. The sixth piece is not read into these
                    // lists.
                    SuipianName.Add(int.Parse(temp.Sp1Name.Split('_')[0]));
                    SuipianName.Add(int.Parse(temp.Sp2Name.Split('_')[0]));
                    SuipianName.Add(int.Parse(temp.Sp3Name.Split('_')[0]));
                    SuipianName.Add(int.Parse(temp.Sp4Name.Split('_')[0]));
                    SuipianName.Add(int.Parse(temp.Sp5Name.Split('_')[0]));

                    SuipianRot.Clear();
                    SuipianRot.Add(int.Parse(temp.Sp1Name.Split('_')[1]));
                    SuipianRot.Add(int.Parse(temp.Sp2Name.Split('_')[1]));
                    SuipianRot.Add(int.Parse(temp.Sp3Name.Split('_')[1]));
                    SuipianRot.Add(int.Parse(temp.Sp4Name.Split('_')[1]));
                    SuipianRot.Add(int.Parse(temp.Sp5Name.Split('_')[1]));
                }
            }

            sr.Close();
            sr.Dispose();

            s.Close();
            s.Dispose();
        }

        /// <summary>
        /// Returns null and logs an error when no row has the level; otherwise returns the stored
        /// Puzzle itself.
        /// </summary>
        public Puzzle GetPuzzleInfo(int mlevel)
        {
            if (!PuzzleDic.ContainsKey(mlevel))
            {
                UnityEngine.Debug.LogError("the key not find in KengWeiEquipment.txt");
                return null;
            }

            return PuzzleDic[mlevel];
        }

        /// <summary>
        /// index is 1-based: 1 reads element 0 and 5 the last; anything outside 1 to 5 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public int GetSPName(int index)
        {
            return SuipianName[index - 1];
        }

        public int GetSpRot(int index)
        {
            return SuipianRot[index - 1];
        }

        /// <summary>
        /// Returns the position strings of pieces 1 to 5 from the level 1 row, in piece order; it
        /// throws KeyNotFoundException if no row has level 1.
        /// </summary>
        public List<string> GetRotPos()
        {
            List<string> Temp = new List<string>();
            Puzzle puz = PuzzleDic[1];
            Temp.Add(puz.Sp1Pos);
            Temp.Add(puz.Sp2Pos);
            Temp.Add(puz.Sp3Pos);
            Temp.Add(puz.Sp4Pos);
            Temp.Add(puz.Sp5Pos);
            return Temp;
        }


    }
}
