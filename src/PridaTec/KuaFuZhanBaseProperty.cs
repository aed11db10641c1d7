/*
 * Reads the KuaFuZhan base settings from GameData/KuaFuZhanBase.txt into public fields when the
 * singleton is built. Each line contributes only its second token. The fields are then filled
 * strictly by line position: the first twelve are converted to numbers and the last twelve stay as
 * raw text for the begin and end times of each stage.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using ResourceControl;

namespace PridaTec
{
    public class KuaFuZhanBaseProperty : Singleton<KuaFuZhanBaseProperty>
    {
        public uint kfzOpenLevel;
        public uint winBaseScore;
        public uint loseBaseScore;
        public float fightScoreA;
        public float fightScoreB;
        public float maxFightScore;
        public float scoreModifier;
        public uint starMatchValue;
        public uint minPiPeiModifier;
        public uint maxPiPeiModifier;
        public uint serverOpenDayReq;
        public uint maxBattleRecordCnt;
        public string _64to32BeginTime;
        public string _64to32EndTime;
        public string _32to16BeginTime;
        public string _32to16EndTime;
        public string _16to8BeginTime;
        public string _16to8EndTime;
        public string quarterFinalBeginTime;
        public string quarterFinalEndTime;
        public string semiFinalBeginTime;
        public string semiFinalEndTime;
        public string finalBeginTime;
        public string finalEndTime;       

        public KuaFuZhanBaseProperty()
        {
            Stream stream = ResourceManager.Open("GameData/KuaFuZhanBase.txt");
            StreamReader reader = new StreamReader(stream, Encoding.UTF8);       
            char[] delimiterChars = { ' ', '\t' };
            List<string> items = new List<string>();
            string str;

            // Every line is used, with no '#' or blank-line filter. An empty line, or one with a
            // single token, throws IndexOutOfRangeException at index 1.
            while ((str = reader.ReadLine()) != null)
            {
                items.Add(str.Split(delimiterChars, System.StringSplitOptions.RemoveEmptyEntries)[1]);


            }

            // The file's nth line feeds the nth assignment below, so inserting or removing a line
            // shifts every later field. A file with fewer than 24 lines throws
            // ArgumentOutOfRangeException from the list indexer, and extra lines are ignored.
            int itemIndex = 0;
            kfzOpenLevel = System.Convert.ToUInt32(items[itemIndex++]);
            winBaseScore = System.Convert.ToUInt32(items[itemIndex++]);
            loseBaseScore = System.Convert.ToUInt32(items[itemIndex++]);
            // ToSingle is used for these four values so they may hold fractions; the unsigned
            // fields throw on a negative or fractional token.
            fightScoreA = System.Convert.ToSingle(items[itemIndex++]);
            fightScoreB = System.Convert.ToSingle(items[itemIndex++]);
            maxFightScore = System.Convert.ToSingle(items[itemIndex++]);
            scoreModifier = System.Convert.ToSingle(items[itemIndex++]);
            starMatchValue = System.Convert.ToUInt32(items[itemIndex++]);
            minPiPeiModifier = System.Convert.ToUInt32(items[itemIndex++]);
            maxPiPeiModifier = System.Convert.ToUInt32(items[itemIndex++]);
            serverOpenDayReq = System.Convert.ToUInt32(items[itemIndex++]);
            maxBattleRecordCnt = System.Convert.ToUInt32(items[itemIndex++]);
            // Times are kept as the raw token text, with no parsing here. Because lines are split
            // on spaces and tabs, a time value cannot itself contain one.
            _64to32BeginTime=items[itemIndex++];
            _64to32EndTime=items[itemIndex++];
            _32to16BeginTime=items[itemIndex++];
            _32to16EndTime=items[itemIndex++];
            _16to8BeginTime=items[itemIndex++];
            _16to8EndTime=items[itemIndex++];
            quarterFinalBeginTime=items[itemIndex++];
            quarterFinalEndTime=items[itemIndex++];
            semiFinalBeginTime=items[itemIndex++];
            semiFinalEndTime=items[itemIndex++];
            finalBeginTime=items[itemIndex++];
            finalEndTime=items[itemIndex++];
 

            reader.Close();
            reader.Dispose();
            stream.Close();
            stream.Dispose();
        }
    }
}
