/*
 * Singleton that reads Battlefield.txt, which is split into sections by "# end" lines. In the
 * first section, the second tab-separated token of each line is queued as a value. In the second
 * section, each "#" row becomes a BattlefieldPublicAIAttr keyed by its unit id. Once the file is
 * read, the queued values are assigned in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PridaTec
{
    class BattlefieldPublicCfg:Singleton<BattlefieldPublicCfg>
    {
        public int everyWeekCanGetCount;
        public int dailyCanGetCount;
        public int awardType;
        public string awardOriName = "";
        public int firstWinPrize;

        public string refreshRevolution = "";
        public float powerRecoverSpan;
        public float powerRecoverValue;

        public Dictionary<int, BattlefieldPublicAIAttr> dictAIAoYiLogic = new Dictionary<int, BattlefieldPublicAIAttr>();

        public int aiFightArea;

        /// <summary>
        /// Counts the "# end" lines seen so far, which is the current section index.
        /// </summary>
        int next=0;
        public BattlefieldPublicCfg()
        {
            Stream inputStream = ResourceControl.ResourceManager.Open("GameData/Battlefield.txt");
            StreamReader streamReader = new StreamReader(inputStream, System.Text.Encoding.UTF8);
            System.Collections.Generic.Queue<string> queueStr=new System.Collections.Generic.Queue<string>();
            string line;
            char[] separatorChars = new char[] { '\t' };
            // Splits on tabs only, so a value may contain spaces.
            while ((line = streamReader.ReadLine()) != null)
            {
                String[] items = line.Split(separatorChars, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length >= 1 && "#" == items[0] && items[1].Equals("end"))
                {
                    ++next;
                    continue;
                }
                // Any line in the first section with two or more tokens, headers included, adds
                // its second token to the queue.
                if (items.Length >= 2 && this.next == 0)
                {
                    queueStr.Enqueue(items[1]);
                }
                if (items.Length >= 1 && "#" == items[0] && this.next == 1)
                {
                    BattlefieldPublicAIAttr time = new BattlefieldPublicAIAttr(items);
                    // Dictionary.Add throws if two rows share a unit id.
                    dictAIAoYiLogic.Add(time.mWujiangID, time);
                }
            }
            streamReader.Close();
            streamReader.Dispose();
            inputStream.Close();
            inputStream.Dispose();

            everyWeekCanGetCount = Convert.ToInt32(queueStr.Dequeue());
            dailyCanGetCount = Convert.ToInt32(queueStr.Dequeue());
            awardType = Convert.ToInt32(queueStr.Dequeue());
            awardOriName = queueStr.Dequeue();

            firstWinPrize = Convert.ToInt32(queueStr.Dequeue());
            refreshRevolution = queueStr.Dequeue();

            powerRecoverSpan = Convert.ToSingle(queueStr.Dequeue());
            powerRecoverValue = Convert.ToSingle(queueStr.Dequeue());
            // Values 9–13 are read and discarded, which makes aiFightArea the fourteenth value.
            // Changing this count shifts every later field.
            queueStr.Dequeue();
            queueStr.Dequeue();
            queueStr.Dequeue();
            queueStr.Dequeue();
            queueStr.Dequeue();
            aiFightArea = Convert.ToInt32(queueStr.Dequeue());
        }
    }
}
