/*
 * Computes an equipment item's five stats (attack, spell, armor, spell resistance, hp) from its
 * config row and from the level, reinforce, star, quality and jin_jie values held in public
 * fields. The constructor only looks up the config row. Callers set the level fields and then call
 * UpdateAttri, which runs the five calculations and caches the results behind read-only
 * properties. Each calculation uses the same formula with its own column index (0-4) and awaken
 * stat type (1-5).
 */
using ProtoBuf;
using ProtoBuf.Meta;
namespace PridaTec
{
    public class Equipment
    {
        public string id;

        public NetProto.EEquipmentType type;

        public NetProto.PinZhi pinzhi;

        public int jin_jie_level;

        public int level;

        public int reinforce_level;

        public int star_level;

        /// <summary>
        /// Looked up from id in the constructor; each calculation reads its init stat from it.
        /// </summary>
        public KengWeiEquipment Cfg;

        /// <summary>
        /// Cached results, which stay 0 until UpdateAttri runs.
        /// </summary>
        private float attack;

        private float spell;

        private float armor;

        private float spellres;

        private float hp;

        public Equipment(string _id)
        {
            id = _id;
            Cfg = Singleton<KengWeiEquipmentMgr>.GetSingleton().GetKengWeiEquipmentInfo(id);
        }

        /// <summary>
        /// Must be called again after any of type, level, reinforce_level, star_level, pinzhi or
        /// jin_jie_level changes, or the properties keep the old values.
        /// </summary>
        public void UpdateAttri()
        {
            attack = CalculateAttack();
            spell = CalculateSpell();
            armor = CalculateArmor();
            spellres = CalculateSpellRes();
            hp = CalculateHp();
        }
        //======================================固定值的计算=========================================
        private float CalculateAttack()
        {
            float kengweiJiaCheng = Singleton<EquipmentUpgradeCfgMgr>.GetSingleton().GetAllShuXingJiacheng((uint)level, type)[0];
            float reinforceJiaCheng = Singleton<EquipmentReinforceCfgMgr>.GetSingleton().GetEquipmentReinforceAllShuXingByLevel((uint)reinforce_level, type)[0];
            float starJiaCheng = Singleton<EquipMentStarUpCfgMgr>.GetSingleton().GetEquipMentStarupJiaCheng(star_level);
            // Example: initAtt 100, level bonus 20, reinforce bonus 10 and star bonus 0.5 give
            // (100+20+10)*(0.5+1) = 195.
            float baseAttack = (Cfg.initAtt + kengweiJiaCheng + reinforceJiaCheng) * (starJiaCheng + 1f);
            float additionAttack = 0;
            // Each quality i from 2 up to pinzhi checks awaken row i-1, so a pinzhi below 2 adds
            // nothing. The row's first entry is a stat type and its second a flat value, and only
            // type 1 counts toward attack. int.Parse and float.Parse throw on a malformed entry.
            for (int i = 2; i <= (int)pinzhi; i++)
            {
                int shuxingType = int.Parse(Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetUpgrade(i - 1, type)[0]);
                if (shuxingType == 1)
                {
                    additionAttack += float.Parse(Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetUpgrade(i - 1, type)[1]);
                    // For a matching quality i, each quality j from i to pinzhi-1 adds its
                    // per-step value times its jinjieNum, and then the current quality adds its
                    // per-step value times jin_jie_level. Example: pinzhi 3 with only row 1 of
                    // type 1 gives the row value + add(2)*jinjieNum(2) + add(3)*jin_jie_level.
                    // When several rows match, the jin_jie_level term is added once per match.
                    for (int j = i; j < (int)pinzhi; j++)
                    {
                        additionAttack += Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetAttriAddValue((int)j, shuxingType) * Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetKengWeiEquipmentJinJieInfo((int)j).jinjieNum;
                    }
                    additionAttack += Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetAttriAddValue((int)pinzhi, shuxingType) * jin_jie_level;
                }
            }
            return additionAttack + baseAttack;
        }
        private float CalculateSpell()
        {
            // Same formula as attack, using column 1 and awaken stat type 2.
            float kengweiJiaCheng = Singleton<EquipmentUpgradeCfgMgr>.GetSingleton().GetAllShuXingJiacheng((uint)level, type)[1];
            float reinforceJiaCheng = Singleton<EquipmentReinforceCfgMgr>.GetSingleton().GetEquipmentReinforceAllShuXingByLevel((uint)reinforce_level, type)[1];
            float starJiaCheng = Singleton<EquipMentStarUpCfgMgr>.GetSingleton().GetEquipMentStarupJiaCheng(star_level);
            float baseSpell = (Cfg.initSpell + kengweiJiaCheng + reinforceJiaCheng) * (starJiaCheng + 1f);
            float additionSpell = 0;
            for (int i = 2; i <= (int)pinzhi; i++)
            {
                int shuxingType = int.Parse(Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetUpgrade(i - 1, type)[0]);
                if (shuxingType == 2)
                {
                    additionSpell += float.Parse(Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetUpgrade(i - 1, type)[1]);
                    for (int j = i; j < (int)pinzhi; j++)
                    {
                        additionSpell += Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetAttriAddValue((int)j, shuxingType) * Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetKengWeiEquipmentJinJieInfo((int)j).jinjieNum;
                    }
                    additionSpell += Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetAttriAddValue((int)pinzhi, shuxingType) * jin_jie_level;
                }
            }
            return baseSpell + additionSpell;
        }
        private float CalculateArmor()
        {
            // Same formula, using column 2 and awaken stat type 3.
            float kengweiJiaCheng = Singleton<EquipmentUpgradeCfgMgr>.GetSingleton().GetAllShuXingJiacheng((uint)level, type)[2];
            float reinforceJiaCheng = Singleton<EquipmentReinforceCfgMgr>.GetSingleton().GetEquipmentReinforceAllShuXingByLevel((uint)reinforce_level, type)[2];
            float starJiaCheng = Singleton<EquipMentStarUpCfgMgr>.GetSingleton().GetEquipMentStarupJiaCheng(star_level);
            float baseArmor = (Cfg.initArmor + kengweiJiaCheng + reinforceJiaCheng) * (starJiaCheng + 1f);
            float additionArmor = 0;
            for (int i = 2; i <= (int)pinzhi; i++)
            {
                int shuxingType = int.Parse(Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetUpgrade(i - 1, type)[0]);
                if (shuxingType == 3)
                {
                    additionArmor += float.Parse(Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetUpgrade(i - 1, type)[1]);
                    for (int j = i; j < (int)pinzhi; j++)
                    {
                        additionArmor += Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetAttriAddValue((int)j, shuxingType) * Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetKengWeiEquipmentJinJieInfo((int)j).jinjieNum;
                    }
                    additionArmor += Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetAttriAddValue((int)pinzhi, shuxingType) * jin_jie_level;
                }
            }
            return baseArmor + additionArmor;
        }
        private float CalculateSpellRes()
        {
            // Same formula, using column 3 and awaken stat type 4.
            float kengweiJiaCheng = Singleton<EquipmentUpgradeCfgMgr>.GetSingleton().GetAllShuXingJiacheng((uint)level, type)[3];
            float reinforceJiaCheng = Singleton<EquipmentReinforceCfgMgr>.GetSingleton().GetEquipmentReinforceAllShuXingByLevel((uint)reinforce_level, type)[3];
            float starJiaCheng = Singleton<EquipMentStarUpCfgMgr>.GetSingleton().GetEquipMentStarupJiaCheng(star_level);
            float baseSpellRes = (Cfg.initSpellres + kengweiJiaCheng + reinforceJiaCheng) * (starJiaCheng + 1f);
            float additionSpellRes = 0;
            for (int i = 2; i <= (int)pinzhi; i++)
            {
                int shuxingType = int.Parse(Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetUpgrade(i - 1, type)[0]);
                if (shuxingType == 4)
                {
                    additionSpellRes += float.Parse(Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetUpgrade(i - 1, type)[1]);
                    for (int j = i; j < (int)pinzhi; j++)
                    {
                        additionSpellRes += Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetAttriAddValue((int)j, shuxingType) * Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetKengWeiEquipmentJinJieInfo((int)j).jinjieNum;
                    }
                    additionSpellRes += Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetAttriAddValue((int)pinzhi, shuxingType) * jin_jie_level;
                }
            }
            return baseSpellRes + additionSpellRes;
        }
        private float CalculateHp()
        {
            // Same formula, using column 4 and awaken stat type 5.
            float kengweiJiaCheng = Singleton<EquipmentUpgradeCfgMgr>.GetSingleton().GetAllShuXingJiacheng((uint)level, type)[4];
            float reinforceJiaCheng = Singleton<EquipmentReinforceCfgMgr>.GetSingleton().GetEquipmentReinforceAllShuXingByLevel((uint)reinforce_level, type)[4];
            float starJiaCheng = Singleton<EquipMentStarUpCfgMgr>.GetSingleton().GetEquipMentStarupJiaCheng(star_level);
            float baseHp = (Cfg.initHp + kengweiJiaCheng + reinforceJiaCheng) * (starJiaCheng + 1f);
            float additionHp = 0;
            for (int i = 2; i <= (int)pinzhi; i++)
            {
                int shuxingType = int.Parse(Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetUpgrade(i - 1, type)[0]);
                if (shuxingType == 5)
                {
                    additionHp += float.Parse(Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetUpgrade(i - 1, type)[1]);
                    for (int j = i; j < (int)pinzhi; j++)
                    {
                        additionHp += Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetAttriAddValue((int)j, shuxingType) * Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetKengWeiEquipmentJinJieInfo((int)j).jinjieNum;
                    }
                    additionHp += Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetAttriAddValue((int)pinzhi, shuxingType) * jin_jie_level;
                }
            }
            return baseHp + additionHp;
        }

        public float Attack { get { return attack; } }
        public float Spell { get { return spell; } }
        public float Armor { get { return armor; } }
        public float SpellRes { get { return spellres; } }
        public float Hp { get { return hp; } }
    }
}
