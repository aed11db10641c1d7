using System;
using System.Collections.Generic;
using System.IO;

namespace PridaTec
{
    public class BattleRobotAIPropery:Singleton<BattleRobotAIPropery>
    {
        //机会机器人的位置
        public float mJiHuoRobotX = 0;
        public float mJiHuoRobotY = 0;

        //机器人切换英雄的概率
        public float mRobotChangeOut;
        //机器人切换回来英雄的概率
        public float mRobotChangeCome;
        //机器人必须切换的概率
        public float mRobotChangeComeMust;

        //机器人闪现CD
        public float mRobotBlinkCD;

        //机器人响应的概率
        public int mRobotAnswerRate;
        public int mRobotTalkRate;
        public float mRobotTalkTime;
        //攻击时闪现概率
        public int mRobotAttackBlinkRate;

        public BattleRobotAIPropery()
        {
            Stream inputStream = ResourceControl.ResourceManager.Open("GameData/BattleRobotAI.txt");
            StreamReader streamReader = new StreamReader(inputStream, System.Text.Encoding.UTF8);
            System.Collections.Generic.Queue<string> queueStr = new System.Collections.Generic.Queue<string>();
            string line;
            char[] separatorChars = new char[] { '\t' };
            while ((line = streamReader.ReadLine()) != null)
            {
                String[] items = line.Split(separatorChars, StringSplitOptions.None);
                // Every line, including blank ones, must have a second column or items[1] throws.
                // StringSplitOptions.None keeps empty fields, so "a\t\tb" yields an empty value
                // here.
                queueStr.Enqueue(items[1]);
            }

            string strPosition = queueStr.Dequeue();
            // An empty first value leaves both coordinates at 0.
            if (strPosition != "")
            {
                // "12.5-3" gives X = 12.5 and Y = 3. The text must hold two parts split by '-'.
                string[] positions = strPosition.Split('-');
                mJiHuoRobotX = Convert.ToSingle(positions[0]);
                mJiHuoRobotY = Convert.ToSingle(positions[1]);
            }
            // These three are percentages scaled to fractions: a value of 30 becomes 0.3.
            mRobotChangeOut = Convert.ToSingle(queueStr.Dequeue())/100;
            mRobotChangeCome = Convert.ToSingle(queueStr.Dequeue()) / 100;
            mRobotChangeComeMust = Convert.ToSingle(queueStr.Dequeue()) / 100;

            // The remaining values are stored unscaled. Fewer than nine lines in the file makes a
            // Dequeue throw InvalidOperationException.
            mRobotBlinkCD = Convert.ToSingle(queueStr.Dequeue());
            mRobotAnswerRate = Convert.ToInt32(queueStr.Dequeue());
            mRobotTalkRate = Convert.ToInt32(queueStr.Dequeue());
            mRobotTalkTime = Convert.ToSingle(queueStr.Dequeue());
            mRobotAttackBlinkRate = Convert.ToInt32(queueStr.Dequeue());
            
            streamReader.Close();
            streamReader.Dispose();
            inputStream.Close();
            inputStream.Dispose();
        }
    }
}
