/*
 * Decides whether the bag-related red dots are lit by scanning the main player's goods list
 * against the goods property config. Two static checks do the work: IsCanOpenBaoXiang looks for
 * any held goods of the EPT_BAO_XIANG type, and IsCanHeCheng looks for any fragment goods held in
 * at least the configured HeChengNeedSum. DaTingRedSystemForBeiBao is lit when either check
 * passes, while NewBagXiaoHaoRedPoint and NewBagHeChengRedPoint each show one check alone. Both
 * checks return false when PlayState.mainPlayer is null, and both stop at the first matching goods
 * entry.
 */
using System;
using System.Collections.Generic;
namespace PridaTec
{
    public class DaTingRedSystemForBeiBao : BaseRedPoint
    {
        /// <summary>
        /// Registers the attribute-update event as well as the two events that the NewBag dots
        /// below also register.
        /// </summary>
        public DaTingRedSystemForBeiBao()
        {
            mCareEvent.Add(EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE);
            mCareEvent.Add(EEventName.EN_OPENNEWBAGBAOXIANG_RET);
            mCareEvent.Add(EEventName.EN_TUPDATE_USEGOODREBACK);
        }
        public override void ChangeState(EEventName name)
        {

            // IsCanHeCheng runs first, so IsCanOpenBaoXiang is not evaluated once a merge is
            // already possible.
            State = IsCanHeCheng() || IsCanOpenBaoXiang();
        }
        public static bool IsCanOpenBaoXiang()
        {
            if (PlayState.mainPlayer == null)
                return false;
            bool isCanOpenBaoXing = false;
            foreach (KeyValuePair<string, MainPlayerGoodsInfo> it in PlayState.mainPlayer.Attribute.mGoodsList)
            {
                // The config lookup result is null-checked here, as in IsCanHeCheng, so goods keys
                // without a config entry are skipped.
                GoodsPropertyCfg goodsPropertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(it.Key);
                // A positive count is required, so a chest entry kept in the list with count 0
                // does not light the dot.
                if (goodsPropertyCfg != null && goodsPropertyCfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_BAO_XIANG && it.Value.mCount > 0)
                {
                    isCanOpenBaoXing = true;
                    break;
                }

            }
            return isCanOpenBaoXing;
        }
        public static bool IsCanHeCheng()
        {
            if (PlayState.mainPlayer == null)
                return false;
            bool isCanHeCheng = false;
            foreach (KeyValuePair<string, MainPlayerGoodsInfo> it in PlayState.mainPlayer.Attribute.mGoodsList)
            {
                GoodsPropertyCfg goodsPropertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(it.Key);
                if (goodsPropertyCfg != null)
                {
                    // Only these two fragment types are considered; goods of any other type never
                    // qualify, whatever their count.
                    if (goodsPropertyCfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN || goodsPropertyCfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN)
                    {
                        // Reaching the need exactly is enough: with HeChengNeedSum 30, a count of
                        // 30 returns true and a count of 29 does not.
                        if (goodsPropertyCfg.HeChengNeedSum <= it.Value.mCount)
                        {
                            isCanHeCheng = true;
                            break;
                        }
                    }
                }
            }
            return isCanHeCheng;
        }
    }
    public class NewBagXiaoHaoRedPoint : BaseRedPoint
    {
        public NewBagXiaoHaoRedPoint()
        {
            mCareEvent.Add(EEventName.EN_OPENNEWBAGBAOXIANG_RET);
            mCareEvent.Add(EEventName.EN_TUPDATE_USEGOODREBACK);
        }
        public override void ChangeState(EEventName name)
        {
            State = DaTingRedSystemForBeiBao.IsCanOpenBaoXiang();
        }
    }
    public class NewBagHeChengRedPoint : BaseRedPoint
    {
        public NewBagHeChengRedPoint()
        {
            mCareEvent.Add(EEventName.EN_OPENNEWBAGBAOXIANG_RET);
            mCareEvent.Add(EEventName.EN_TUPDATE_USEGOODREBACK);
        }
        public override void ChangeState(EEventName name)
        {
            State = DaTingRedSystemForBeiBao.IsCanHeCheng();
        }
    }
}
