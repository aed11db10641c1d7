/*
 * Parses GameData/SecondLoginDayPrize.txt, split on spaces and tabs, into one flat token stream:
 * every token after the first on each line, in file order. Token 0 sets bEnable, and the twenty
 * tokens from index 2 go to PrizeInfo. PrizeInfo reads them by position into a resource id, a star
 * value, and role and skill texts. It swaps a text for a StrTable string whenever the paired
 * string id is nonzero.
 */
using System ;
using System.Text ;
using System.IO ;


using ResourceControl ;
namespace PridaTec
{
    public class PrizeInfo
    {
        public uint uResId = 0xFFFFFFFF ;
        public uint uStar = 0 ;
        public string strRoleDesc  = "";//角色描述
        /// <summary>
        /// Indexed by skill slot. PrizeInfo fills only slots 3, 4, 7 and 9, and the rest stay
        /// empty.
        /// </summary>
        public string[] strSkillsDesc = new string[] {"" ,"" ,"" ,"" ,"" ,"" ,"" ,"" ,"" ,""};
        public string[] strSkillsMovie = new string[] {"" ,"" ,"" ,"" ,"" ,"" ,"" ,"" ,"" ,""};

        /// <summary>
        /// Token layout: 0 is the resource id and 2 the star, and 4–5 hold the role text and its
        /// string id. Slots 7, 3 and 4 each take a group of text, string id and movie, followed by
        /// a skipped token. Slot 9 ends the list with its text and string id and no movie. The bare
        /// i++ steps skip tokens 1, 3, 9, 13 and 17.
        /// </summary>
        public PrizeInfo(string[] items)
        {
            int i = 0;
            uResId = Convert.ToUInt32(items [i++]);
            i++;
            uStar = Convert.ToUInt32(items [i++]);
            i++;

            strRoleDesc = Convert.ToString(items[i++]);
            uint uRoleDescResID = Convert.ToUInt32(items [i++]);
            if(uRoleDescResID != 0)//有多语言
            {
                strRoleDesc =  StrTable.getStr(uRoleDescResID, "SecondLoginDayPrize.txt") ;
            }

            //ultimate 终极技能
            strSkillsDesc[7] = items[i++];
            uint uSkillDescResID1 = Convert.ToUInt32(items [i++]);
            if(uSkillDescResID1 != 0)//有多语言
            {
                strSkillsDesc[7] =  StrTable.getStr(uSkillDescResID1, "SecondLoginDayPrize.txt") ;

            }
            strSkillsMovie[7] = items[i++];
            i++;
            //passive 被动技能
            strSkillsDesc[3] = items[i++];
            uint uSkillDescResID2 = Convert.ToUInt32(items [i++]);
            if(uSkillDescResID2 != 0)//有多语言
            {
                strSkillsDesc[3] =  StrTable.getStr(uSkillDescResID2, "SecondLoginDayPrize.txt") ;

            }
            strSkillsMovie[3] = items[i++];
            i++;
            //active1  技能1
            strSkillsDesc[4] = items[i++];
            uint uSkillDescResID3 = Convert.ToUInt32(items [i++]);
            if(uSkillDescResID3 != 0)//有多语言
            {
                strSkillsDesc[4] =  StrTable.getStr(uSkillDescResID3, "SecondLoginDayPrize.txt") ;

            }
            strSkillsMovie[4] = items[i++];
            i++;
            //explost 隐藏技能
            strSkillsDesc[9] = items[i++];
            uint uSkillDescResID4 = Convert.ToUInt32(items [i++]) ;
            if(uSkillDescResID4 != 0)//有多语言
            {
                strSkillsDesc[9] =  StrTable.getStr(uSkillDescResID4, "SecondLoginDayPrize.txt") ;

            }
        }
    }


    public class SecondLoginDaySetup : Singleton<SecondLoginDaySetup>
    {
        public bool bEnable ;
        public PrizeInfo PrizeInfoItems  ;
        private static int mCount = 42;
        public SecondLoginDaySetup()
        {


            Stream stream = ResourceManager.Open("GameData/SecondLoginDayPrize.txt");
			StreamReader reader = new StreamReader(stream,Encoding.UTF8);
            string[] itemStrs = new string[mCount] ;
            int strPos = 0;
            string line = null ;
            while((line = reader.ReadLine()) != null && strPos < mCount)
            {
				// Spaces split tokens too, so a description that contains a space spreads over
				// several tokens and shifts every later position.
				string[] items = line.Split(new char[]{' ', '\t'},StringSplitOptions.RemoveEmptyEntries);
                for(int i = 1; i < items.Length; i++)
                {
                    if(items[i] != "")
                    {
                        itemStrs[strPos] = items[i] ;
                        strPos++;

                    }
                }
            }
            reader.Close();
            reader.Dispose();
            stream.Close();
            stream.Dispose();
            strPos = 0;
            bEnable = Convert.ToInt32(itemStrs[strPos]) == 0 ? false : true  ;
            string[] prizeItemStrs = new string[10 * 2];
            // Index 1 is skipped; the prize data starts at token 2.
            strPos = 2;
            Array.Copy(itemStrs, strPos , prizeItemStrs, 0, 10 * 2);

            PrizeInfoItems = new PrizeInfo(prizeItemStrs) ;
        }
    }

}
