/*
 * Gathers the numbers a skill-details view needs for one hero config, all in the constructor,
 * which runs once. It reads the four attribute values from the player's owned hero if there is
 * one, otherwise from the config. It copies the per-attribute bonus factors from the fight config,
 * then derives attack and magic from the main-commander slot. The public fields are not recomputed
 * afterwards, so later changes to the hero, slot or fight config need a new instance.
 */
using NetProto;
using UnityEngine;
namespace PridaTec
{
    /// <summary>
    /// Besides the numeric fields, it holds fixed slash-separated path strings grouped under
    /// JiNeng: active skill (ZhuDong, with Star1 and Star2 tiers), basic attack (PuGong), passive
    /// (BeiDong), plus SkillName and SkillStyle.
    /// </summary>
    public class InfoForSkillDetals
    {
        /// <summary>
        /// 攻击附加值
        /// </summary>
        public float heroattack = 0;
        /// <summary>
        /// 破甲   添加值
        /// </summary>
        public float defensePenetrate = 0;
        /// <summary>
        /// 灵武附加 技能附加值
        /// </summary>
        public float mAddMagicByLingWu = 0;
        /// <summary>
        /// 穿刺   添加值
        /// </summary>
        public float mAddMagicPenetrateByLingWu = 0;   //穿刺
        /// <summary>
        /// 兼忍   加血
        /// </summary>
        public float mAddHPByJianRen = 0;
        /// <summary>
        /// 物理魔法防御     添加值
        /// </summary>
        public float mAddDefenseOrMagicDefByJianRen = 0;
        /// <summary>
        /// 暴击伤害 
        /// </summary>
        public float mAddCritDamageByMinRui = 0;
        /// <summary>
        /// 闪避
        /// </summary>
        public float mAddDodgeRatioByMinRui = 0;

        /// <summary>
        /// cfg
        /// </summary>
        public WuJiangPropertyCfg mWuJiangProcfg;



        public string mSkillZhuDong = "JiNeng/ZhuDong";
        public string mSkillHanHua = "JiNeng/ZhuDong/HanHua";
        public string mSkillMiaosu = "JiNeng/ZhuDong/JiNengMiaoSu";
        public string mSkillCD = "JiNeng/ZhuDong/SkillCD";
        public string mSkillMp = "JiNeng/ZhuDong/SkillMp";
        public string mSkillJuLi = "JiNeng/ZhuDong/JuLi";
        public string mSkillJJCstartcd = "JiNeng/ZhuDong/JJCstartCD";

        public string mSkillStarDesc1 = "JiNeng/ZhuDong/Star1/SkillMiaoshu";
        public string mSkillStarDesc2 = "JiNeng/ZhuDong/Star2/SkillMiaoshu";
        public string mSkillStarXianShiSprite1 = "JiNeng/ZhuDong/Star1/XianShiSprite";
        public string mSkillStarXianShiSprite2 = "JiNeng/ZhuDong/Star2/XianShiSprite";

        public string mSkillStarDengJi1 = "JiNeng/ZhuDong/Star1/DengJi";
        public string mSkillStarDengJi2 = "JiNeng/ZhuDong/Star2/DengJi";

        public string mSkillStyle = "JiNeng/SkillStyle";

        public string mSkillStar1Trs = "JiNeng/ZhuDong/Star1";
        public string mSkillStar2Trs = "JiNeng/ZhuDong/Star2";

        public string mSkillPuGong = "JiNeng/PuGong";
        public string mpgGJJG = "JiNeng/PuGong/GJJG";
        public string mpgJuLi = "JiNeng/PuGong/JuLi";
        public string mpgJiNengMiaoSu = "JiNeng/PuGong/JiNengMiaoSu";
        public string mpgGongJiTexiao = "JiNeng/PuGong/GongjiTeXiao";

        public string mSkillName = "JiNeng/SkillName";

        public string mSkillBeiDong = "JiNeng/BeiDong";
        public string mbdHanHua = "JiNeng/BeiDong/HanHua";
        public string mbdSkillMiaosu = "JiNeng/BeiDong/JiNengMiaoSu";

        /// <summary>
        /// Fixed order: 0 ManLi, 1 LingWu, 2 JianRen, 3 MinRui; the constructor fills all four on
        /// either branch.
        /// </summary>
        public float[] shuxingzhi = new float[4];

        public InfoForSkillDetals(WuJiangPropertyCfg cfg)
        {
            mWuJiangProcfg = cfg;
            // The config id is cast to int for the lookup; null means the player does not own this
            // hero.
            WuJiangInfo _wujiang = PlayState.mainPlayer.GetWuJiangDataByID((int)cfg.uId);
            if (_wujiang != null)
            {
                // An owned hero's attributes come from the WuJiang calculators.
                shuxingzhi[0] = WuJiang.CalculateManLi(_wujiang);
                shuxingzhi[1] = WuJiang.CalculateLingWu(_wujiang);
                shuxingzhi[2] = WuJiang.CalculateJianRen(_wujiang);
                shuxingzhi[3] = WuJiang.CalculateMinRui(_wujiang);
            }
            else
            {
                // Fallback for a hero the player does not own: the base attribute values straight
                // from the config.
                shuxingzhi[0] = cfg.fManLi;
                shuxingzhi[1] = cfg.fLingWu;
                shuxingzhi[2] = cfg.fJianRen;
                shuxingzhi[3] = cfg.fMinRui;
            }

            //附加参数
            heroattack = Singleton<FightCfg>.GetSingleton().mAddAttackPowerByManLi;
            // Each factor is a snapshot of the FightCfg singleton at construction time.
            defensePenetrate = Singleton<FightCfg>.GetSingleton().mAddDefensePenetrateByManLi;
            mAddMagicByLingWu = Singleton<FightCfg>.GetSingleton().mAddMagicByLingWu;
            mAddMagicPenetrateByLingWu = Singleton<FightCfg>.GetSingleton().mAddMagicPenetrateByLingWu;

            mAddHPByJianRen = Singleton<FightCfg>.GetSingleton().mAddHPByJianRen;
            mAddDefenseOrMagicDefByJianRen = Singleton<FightCfg>.GetSingleton().mAddDefenseOrMagicDefByJianRen;

            mAddCritDamageByMinRui = Singleton<FightCfg>.GetSingleton().mAddCritDamageByMinRui;
            mAddDodgeRatioByMinRui = Singleton<FightCfg>.GetSingleton().mAddDodgeRatioByMinRui;


            // Attack and magic always use the main-commander slot, whichever hero this config
            // describes.
            KengWeiInfo keng = PlayState.mainPlayer.GetKengWeiInfoByJob(eFormationJob.EFJ_MainCommander);
            if (keng != null)
            {
                // The ManLi factor scales the slot's attack, then mManLiForCostAttack times ManLi
                // is added. With illustrative values ManLi 10, factor 0.02 and slot attack 500,
                // the first term is (10*0.02+1)*500 = 600.
                attack = (shuxingzhi[0] * heroattack + 1) * KengWei.CalculateAttackPower(keng, keng.mJinJieLevel, false) //坑位提供的攻击力
                        + Singleton<FightCfg>.GetSingleton().mManLiForCostAttack * shuxingzhi[0];   //扣除武将数值在坑位中的体现

                // Same shape as attack, using LingWu (index 1), the magic factor, the slot's magic
                // power and mLingWuForCostMagic.
                magic = (shuxingzhi[1] * mAddMagicByLingWu + 1) * KengWei.CalculateMagicPower(keng, keng.mJinJieLevel, false)
                        + Singleton<FightCfg>.GetSingleton().mLingWuForCostMagic * shuxingzhi[1];
            }
            else
            {
                // Without a main-commander slot both values stay zero, even for an owned hero.
                attack = 0;
                magic = 0;
            }
        }

        /// <summary>
        /// 攻击
        /// </summary>
        public float attack;
        /// <summary>
        /// 魔法
        /// </summary>
        public float magic;
    }
}
