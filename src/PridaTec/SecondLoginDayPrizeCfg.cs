/*
 * Takes the second tab-separated field of each line of GameData/SecondLoginDayPrize.txt, in order,
 * and keeps the first two as ISOpen and HeroID. Later lines are read but not used.
 */
using System ;
using System.Text ;
using System.Collections ;
using System.Collections.Generic ;
using System.IO ;

using ResourceControl ;

namespace PridaTec
{
    public class SecondLoginDayPrizeCfg : Singleton<SecondLoginDayPrizeCfg>
    {
        public int ISOpen ;
        public int HeroID ;

        public SecondLoginDayPrizeCfg()
        {
        	Stream stream = ResourceManager.Open("GameData/SecondLoginDayPrize.txt");
			StreamReader reader = new StreamReader(stream,Encoding.UTF8);
            Queue<string> propertyStrs = new Queue<string> () ;
            string line = null ;
            char[] delimiterChars = {'\t'} ;
            while((line = reader.ReadLine()) != null)
            {
				// Only tabs separate fields here, so every line, blank ones included, needs at
				// least two tab-separated fields or items[1] throws.
				string[] items = line.Split(delimiterChars,StringSplitOptions.RemoveEmptyEntries);
                propertyStrs.Enqueue(items[1]);
            }
            reader.Close();
            reader.Dispose();
            stream.Close();
            stream.Dispose();
            ISOpen = Convert.ToInt32(propertyStrs.Dequeue( )) ;
            HeroID = Convert.ToInt32(propertyStrs.Dequeue( )) ;
        }
    }
}
