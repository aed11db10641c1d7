/*
 * Pairs a KengWeiPropertyCfg with a FightAttr that both constructors create empty; the
 * parameterless constructor leaves mCfg null.
 */
using UnityEngine;
using NetProto;
namespace PridaTec
{
    public class KengWeiAttri
    {
        public FightAttr mFightAttr;//坑位全局属性（包含装备属性/羽毛等）
        public FightAttr mFightAttrConst;//坑位全局属性（仅包含坑位属性）

        public KengWeiPropertyCfg mCfg;

        public KengWeiAttri()
        {
            mFightAttr = new FightAttr();
        }

        public KengWeiAttri(KengWeiPropertyCfg cfg)
        {
            mCfg = cfg;
            mFightAttr = new FightAttr();
        }
    }
}
