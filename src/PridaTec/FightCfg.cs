/*
 * Loads combat tuning values from GameData/FightCfg.txt when a FightCfg is constructed. Every
 * non-blank line of the file gives up its second tab-separated column to a queue. The constructor
 * then assigns the fields by dequeuing those values in one fixed sequence, converting each to
 * float or int. A few values get extra handling: the voice-interval range is split into a minimum
 * and a maximum, two vectors are parsed from space-separated triples, a ratio is derived from two
 * read values, and negative switch counts are turned into int.MaxValue. Text that does not convert
 * throws, and so does a file with too few lines.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// The field initializers hold values only until the constructor overwrites the field with the
    /// value read from the file.
    /// </summary>
    public class FightCfg : Singleton<FightCfg>
    {
        //Buff的一些全局参数
        public float globalBeatBackTime = 0.2f; //击退时间
        public float globalBeatBackAngle = 15f; //击退角度

        //战斗的一些全局参数
        public float wuJiangBeatBackCD = 2f; //武将被击退CD

        public float aiPursueAttackMaxDistance = 15f; //AI异常情况下追踪攻击的最大距离
        public float xianFengAttackInterval;//先锋攻击间隔
        public float commanderPauseTime;//暂停全局时间过小会影响必杀技的效果所以加了这个参数
        public float mSlashMinDistance;
        public float mSlashMaxDistance;

        public int ChangePionerrConsume = 1; //换人时新先锋消耗的灵气基数
        public int ChangeConsumeGrow = 1;    //每次换人或瞬移用完回复时消耗灵气递增
        public int ChangeConsumeMax = 3;     //每次换人或瞬移用完回复时消耗灵气递增的上限
        public int ChangeConsume_JuJing = 2; //据点时换人时新先锋消耗的灵气基数

        public float BackUpEnergyAddRatio;           //武将替补时新先锋增加灵气的倍数

        public float ChangePioneerHPRestoreLimitRatio; //换先锋时回血范围

        public float ChangePioneerBeatBackRadius = 3f; //换先锋击退范围
        public float ChangePioneerBeatBackDistance = 4f; //换先锋击退距离
        public float ChangePioneerBeatBackTime = 0.2f; //换先锋击退持续时间

        public int mJiHuoNum; //瞬间技能可以激活的队友数量
        public int mJiHuoNum_JuJing; //据点时瞬间技能可以激活的队友数量
        public float mJiHuoInitCD = 5f; //在关卡开始时 技能默认的CD时间
        public float mJiHuoCD; //瞬间技能CD
        public int mJiHuoLastTime; //瞬间技能持续时间
        public int mJiHuoSelectTime; //瞬间技能选择自适应最近目标时间
        public int mJiHuoBuffId; //瞬间技能激活时先锋需要添加的BUFFID
        public int mJiHuoTargetBuffID; //瞬间技能激活时目标需要添加的Buff
        public int mJiHuoNoLimitTime; //激活瞬间时 无敌的时间

        public float mJiHuoCD_JuJing; //据点瞬间技能CD

        public int mFBJiHuoBuffId; //副本瞬间技能激活时先锋需要添加的BUFFID
        public int mFBJiHuoTargetBuffID; //副本瞬间技能激活时目标需要添加的Buff

        public int mBlinkConsume = 1; //瞬移消耗的灵气基数
        public int mBlinkConsumeGrow = 1; //瞬移消耗每次瞬移递增的灵气基数的基数
        public int mBlinkConsumeMax = 3; //瞬移消耗最大灵气基数
        public int mFlashInitNum; //每个关卡初始化时 每个武将的初始闪现次数

        public int mLostNoLimitBuff; //血 小于40%时 会给自己添加这个BUFF 这个BUFF 表示免疫一滴血 走免疫buff的逻辑
        /// <summary>
        /// These three default to float.MaxValue. The min and max keep that value when the voice
        /// entry in the file is empty; the delay is always read from the file.
        /// </summary>
        public float mFightVoiceCDRandomMin = float.MaxValue; //随机播放战斗语音的最小时间
        public float mFightVoiceCDRandomMax = float.MaxValue; //随机播放战斗语音的最大时间
        public float mFightVoiceDelayTime = float.MaxValue; //首次战斗随机播放战斗语音的延迟时间
        public float mBeatBackDist; //武将受击 默认的击退距离
        public float uProbBeHit; //被击 击退的概率
        public int fCoolDownBeHit; //被击 击退的CD时间

        /// <summary>
        /// The constructor fills these vectors one component at a time from triples separated by
        /// spaces.
        /// </summary>
        public Vector3 mQieCuoPosition = Vector3.zero; //如果空间缩小，需要切磋的position
        public Vector3 mQieCuoRotation = Vector3.zero; //如果空间缩小, 需要切磋的rotation

        public float mEnergyRecoverTime; //错后每点灵气恢复的秒数
        public float mEnergyRecoverVal; //玩家城满点灵气时，恢复的灵气点
        public float mEnergyIncRatio; //灵气加速度
        public float mEnergyMax; //玩家灵气最大值

        public int mMultiFBOverTimeAIServer; //由于网络原因，副本超过mMultiFBOverTimeAIServer时间 客户端胜利，AI战败

        //BuffID=501 增加玩家武将伤害
        public float mAddAttackPowerByManLi; //玩家武将的物理攻击增加的倍数 （mAddAttackPowerByManLi * ManLiVal）
        public float mAddDefensePenetrateByManLi; //玩家武将的物理穿透增加的倍数（mAddDefensePenetrateByManLi * ManLiVal）

        //BuffID=502 增加玩家武将法术伤害
        public float mAddMagicByLingWu; //玩家武将法术伤害增加的倍数 （mAddMagicByLingWu * LingWuVal）
        public float mAddMagicPenetrateByLingWu; //玩家武将法术穿透增加的倍数（mAddMagicPenetrateByLingWu * LingWuVal）

        //BuffID=503 增加玩家生命      
        public float mAddHPByJianRen; //玩家武将生命增加的倍数 （mAddHPByJianRen * JianRenVal）

        //BuffID=504 增加玩家防御 
        public float mAddDefenseOrMagicDefByJianRen; //玩家武将防御和法术攻击增加的倍数 （mAddDefenseOrMagicDefByJianRen * MinRuiVal）

        //BuffID=505 增加玩家暴击 
        public float mAddCritDamageByMinRui; //玩家武将暴击伤害增加的倍数 （mAddCritDamageByMinRui * MinRuiVal）

        //BuffID=506 增加闪避
        public float mAddDodgeRatioByMinRui; //玩家武将闪避增加的倍数 （mAddDodgeRatioByMinRui * MinRuiVal）

        public int mAddEnergyAfterWJDie; //武将死亡之后增加灵气

        public float mMultTimeDelta; //支持多人副本 多人副本失败由于服务器延迟时 支持的时间
        public float mBattleEffectiveness; //初始化武将时 战斗力计算的控制参数

        public float mManLiForCostAttack; //玩家武将人力值增加费用
        public float mLingWuForCostMagic; //玩家武将的灵悟值增加费用
        public float mJianRenForCostHp; //玩家武将的坚忍值增加费用
        public float mMinRuiForCostDefense; //玩家武将的敏锐值增加费用
        public float mMinRuiForCostMagDefense; //玩家武将的敏锐值增加费用

        public float mFollowCostFei; //玩家使用追踪的功能 消耗的灵气
        public float mFollowTimeLong; //玩家使用追踪的功能 持续的秒数
        public int mFollowBuffId; //玩家使用追踪的功能激活时 自信添加的BUFFID

        public int mMaxSwitchMainCommanderNum; //玩家武将可以切换的最大指挥者数量
        public int mInitSwitchMainCommanderNum; //玩家武将可以切换指挥者的初始值
        public int mChangeWJToSwitchNum; //替补中点击武将时 先锋能支持的切换的数量

        public FightCfg()
        {
            // The stream is read to the end and closed before any field is assigned, so parsing
            // works only on the queued strings.
            Stream stream = ResourceControl.ResourceManager.Open("GameData/FightCfg.txt");
            StreamReader streamReader = new StreamReader(stream, UnicodeEncoding.UTF8);
            string str = null;
            // Holds one value per non-blank line, in file order. Each Dequeue below takes the next
            // one.
            Queue<string> items = new Queue<string>();
            // Only tabs separate columns, so a value column can contain spaces. The vector entries
            // depend on this.
            char[] separator = { '\t' };
            // Each line holds a key and a tab-separated value, and only the value is kept.
            // Values are then consumed strictly in file order, so adding, removing or reordering a
            // line shifts every field after it.
            while ((str = streamReader.ReadLine()) != null)
            {
                // Blank lines are skipped. A key whose value column is empty gives "", which the
                // later empty checks see.
                string[] vals = str.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                if (vals.Length == 0) continue;
                // Only the second column is kept; further columns are ignored. For example,
                // "key\t0.2\tnote" enqueues "0.2", and a line with a key alone enqueues "".
                items.Enqueue(vals.Length > 1 ? vals[1] : "");
            }

            // The reader and the stream are both closed here, once reading is finished.
            streamReader.Close();
            streamReader.Dispose();

            stream.Close();
            stream.Dispose();

            //Buff的一些全局参数
            globalBeatBackTime = Convert.ToSingle(items.Dequeue());
            globalBeatBackAngle = Convert.ToSingle(items.Dequeue());

            //战斗的一些全局参数 
            wuJiangBeatBackCD = Convert.ToSingle(items.Dequeue());

            aiPursueAttackMaxDistance = Convert.ToSingle(items.Dequeue());
            xianFengAttackInterval = Convert.ToSingle(items.Dequeue());
            commanderPauseTime = Convert.ToSingle(items.Dequeue());
            mSlashMinDistance = Convert.ToSingle(items.Dequeue());
            mSlashMaxDistance = Convert.ToSingle(items.Dequeue());

            // The read order follows the file, not the order of the field declarations. For
            // example, mJiHuoInitCD is read before mJiHuoNum, and mLostNoLimitBuff is read before
            // the blink values.
            ChangePionerrConsume = Convert.ToInt32(items.Dequeue());
            ChangeConsumeGrow = Convert.ToInt32(items.Dequeue());
            ChangeConsumeMax = Convert.ToInt32(items.Dequeue());
            ChangeConsume_JuJing = Convert.ToInt32(items.Dequeue());
            ChangePioneerHPRestoreLimitRatio = Convert.ToSingle(items.Dequeue());
            ChangePioneerBeatBackRadius = Convert.ToSingle(items.Dequeue());
            ChangePioneerBeatBackDistance = Convert.ToSingle(items.Dequeue());
            ChangePioneerBeatBackTime = Convert.ToSingle(items.Dequeue());
            mJiHuoInitCD = Convert.ToSingle(items.Dequeue());

            mJiHuoNum = Convert.ToInt32(items.Dequeue());
            mJiHuoNum_JuJing = Convert.ToInt32(items.Dequeue());
            mJiHuoCD = Convert.ToSingle(items.Dequeue());
            mJiHuoLastTime = Convert.ToInt32(items.Dequeue());
            mJiHuoSelectTime = Convert.ToInt32(items.Dequeue());
            mJiHuoBuffId = Convert.ToInt32(items.Dequeue());
            mJiHuoTargetBuffID = Convert.ToInt32(items.Dequeue());
            mJiHuoNoLimitTime = Convert.ToInt32(items.Dequeue());
            mJiHuoCD_JuJing = Convert.ToSingle(items.Dequeue());
            mFBJiHuoBuffId = Convert.ToInt32(items.Dequeue());
            mFBJiHuoTargetBuffID = Convert.ToInt32(items.Dequeue());
            mLostNoLimitBuff = Convert.ToInt32(items.Dequeue());

            mBlinkConsume = Convert.ToInt32(items.Dequeue());
            mBlinkConsumeGrow = Convert.ToInt32(items.Dequeue());
            mBlinkConsumeMax = Convert.ToInt32(items.Dequeue());

            // The entry has the form "min-max". For example, "8-15" gives a minimum of 8 and a
            // maximum of 15. An empty entry leaves both at float.MaxValue. A value without a dash
            // has no rand[1], and the index throws.
            string fightVoice = items.Dequeue();
            if (fightVoice != "")
            {
                string[] rand = fightVoice.Split('-');
                mFightVoiceCDRandomMin = Convert.ToSingle(rand[0]);
                mFightVoiceCDRandomMax = Convert.ToSingle(rand[1]);
            }

            mFightVoiceDelayTime = Convert.ToSingle(items.Dequeue());

            mBeatBackDist = Convert.ToSingle(items.Dequeue());
            uProbBeHit = Convert.ToSingle(items.Dequeue());
            fCoolDownBeHit = Convert.ToInt32(items.Dequeue());

            // The entry must be three numbers separated by single spaces. For example, "1.5 0 -3"
            // gives (1.5, 0, -3). A doubled space produces an empty piece, and the conversion of
            // that piece throws.
            string[] vals2 = items.Dequeue().Split(' ');
            mQieCuoPosition.x = Convert.ToSingle(vals2[0]);
            mQieCuoPosition.y = Convert.ToSingle(vals2[1]);
            mQieCuoPosition.z = Convert.ToSingle(vals2[2]);

            vals2 = items.Dequeue().Split(' ');
            mQieCuoRotation.x = Convert.ToSingle(vals2[0]);
            mQieCuoRotation.y = Convert.ToSingle(vals2[1]);
            mQieCuoRotation.z = Convert.ToSingle(vals2[2]);

            mEnergyRecoverTime = Convert.ToSingle(items.Dequeue());
            mEnergyRecoverVal = Convert.ToSingle(items.Dequeue());
            // The ratio is the recovered amount divided by the recovery time. For example, a value
            // of 1 over a time of 2 gives 0.5. A time of zero gives Infinity, or NaN when both are
            // zero, because float division does not throw.
            mEnergyIncRatio = mEnergyRecoverVal / mEnergyRecoverTime;
            mEnergyMax = Convert.ToSingle(items.Dequeue());
            mMultiFBOverTimeAIServer = Convert.ToInt32(items.Dequeue());

            mAddAttackPowerByManLi = Convert.ToSingle(items.Dequeue());
            mAddDefensePenetrateByManLi = Convert.ToSingle(items.Dequeue());
            mAddMagicByLingWu = Convert.ToSingle(items.Dequeue());
            mAddMagicPenetrateByLingWu = Convert.ToSingle(items.Dequeue());
            mAddHPByJianRen = Convert.ToSingle(items.Dequeue());
            mAddDefenseOrMagicDefByJianRen = Convert.ToSingle(items.Dequeue());
            mAddCritDamageByMinRui = Convert.ToSingle(items.Dequeue());
            mAddDodgeRatioByMinRui = Convert.ToSingle(items.Dequeue());
            // Three values are discarded without being stored, so that each later field still
            // lines up with its own line in the file.
            items.Dequeue();
            items.Dequeue();
            items.Dequeue();
            mAddEnergyAfterWJDie = Convert.ToInt32(items.Dequeue());
            mMultTimeDelta = Convert.ToSingle(items.Dequeue());
            mBattleEffectiveness = Convert.ToSingle(items.Dequeue());
            // Two more values are skipped so the following fields stay aligned with the file.
            items.Dequeue();
            items.Dequeue();
            mManLiForCostAttack = Convert.ToSingle(items.Dequeue());
            mLingWuForCostMagic = Convert.ToSingle(items.Dequeue());
            mJianRenForCostHp = Convert.ToSingle(items.Dequeue());
            mMinRuiForCostDefense = Convert.ToSingle(items.Dequeue());
            mMinRuiForCostMagDefense = Convert.ToSingle(items.Dequeue());
            // Three values are skipped so the remaining fields stay aligned with the file.
            items.Dequeue();
            items.Dequeue();
            items.Dequeue();
            mFollowCostFei = Convert.ToSingle(items.Dequeue());
            mFollowTimeLong = Convert.ToSingle(items.Dequeue());
            mFollowBuffId = Convert.ToInt32(items.Dequeue());

            mMaxSwitchMainCommanderNum = Convert.ToInt32(items.Dequeue());
            // A negative value in the file means no effective cap. For example, -1 becomes
            // int.MaxValue.
            if (mMaxSwitchMainCommanderNum < 0) mMaxSwitchMainCommanderNum = int.MaxValue;

            mInitSwitchMainCommanderNum = Convert.ToInt32(items.Dequeue());
            // Negative values are treated the same way here: -1 becomes int.MaxValue.
            if (mInitSwitchMainCommanderNum < 0) mInitSwitchMainCommanderNum = int.MaxValue;

            mChangeWJToSwitchNum = Convert.ToInt32(items.Dequeue());

            // Extra lines are only logged, and every field read so far keeps its value. Too few
            // lines never get this far, because Dequeue throws first.
            if (items.Count > 0)
            {
                Debug.LogError("Error FightCfg.txt");
            }
        }
    }
}
