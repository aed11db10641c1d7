/*
 * Defines red-dot classes for the hall, soul-master slot, rune, arena, task, union and shop
 * screens. Each class fills mCareEvent with event names in its constructor and, in ChangeState,
 * sets the inherited State from static checks on UI classes, config singletons or
 * PlayState.mainPlayer. ChangeState never reads its event argument, so the result is the same
 * whichever event led to the call. Some checks are shared: HeiShiUiRedPoint.DrawFree feeds three
 * classes, and each ZhangJie class reads the same check as its Hunsi counterpart under a different
 * event list.
 */
using System;
using UnityEngine;
using NetProto;
using System.Collections.Generic;

namespace PridaTec
{
#region 魂兽

    /// <summary>
    /// This dot shows when RoleLevelupUI reports that a level-up is available, and it subscribes to
    /// level-up events.
    /// </summary>
    public class HunsiLvelUpRedPoint : BaseRedPoint
    {
        public HunsiLvelUpRedPoint()
        {
            mCareEvent.Add(EEventName.EN_LEVELUPREDPOINT);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_SET_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_LEVELUP);
            mCareEvent.Add(EEventName.EN_RefreshKWRedPoint);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
        }

        public override void ChangeState(EEventName name)
        {
            // Reads RoleLevelupUI's screen-wide result; the per-slot KengWei classes below use
            // RoleLevelupUI.IsShowRedPointByHs with a formation job instead.
            State = RoleLevelupUI.IsShowRedPointByEnter();
        }
    }

    /// <summary>
    /// Lit from JieyinUI.IsShowRedPointByEnter; the per-slot form JieyinUI.IsShowRedPointByHs is
    /// ORed with the level-up check in the KengWei classes.
    /// </summary>
    public class HunsiJinjieRedPoint : BaseRedPoint
    {
        public HunsiJinjieRedPoint()
        {
            mCareEvent.Add(EEventName.EN_JIEYINREDPOINT);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_SET_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
        }

        public override void ChangeState(EEventName name)
        {
             State = JieyinUI.IsShowRedPointByEnter();
        }
    }

    public class HunsiEqRedPoint : BaseRedPoint
    {
        public HunsiEqRedPoint()
        {
            mCareEvent.Add(EEventName.EN_JIEYINREDPOINT);
            mCareEvent.Add(EEventName.EN_LEVELUPREDPOINT);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_SET_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
        }

        public override void ChangeState(EEventName name)
        {
            // The state comes from KengWeiEquipmentUI.IsShowRedPointByEnter alone; it is not
            // combined with the level-up or advance checks, even though their refresh events are
            // registered here.
            State = KengWeiEquipmentUI.IsShowRedPointByEnter();
        }
    }
    /// <summary>
    /// One of five per-slot dots. KengWeiNRedPoint pairs index N of HunSiCaoZuo.mCloseKengWeiIndex
    /// with one formation job: 1 EFJ_MainCommander, 2 EFJ_PioneerCommander_1, 3
    /// EFJ_PioneerCommander_2, 4 EFJ_BackUp_1, 5 EFJ_BackUp_2. Index and job must be kept in step
    /// when either changes.
    /// </summary>
    public class KengWei1RedPoint : BaseRedPoint
    {
        public KengWei1RedPoint()
        {
            mCareEvent.Add(EEventName.EN_JIEYINREDPOINT);
            mCareEvent.Add(EEventName.EN_LEVELUPREDPOINT);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_SET_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_LEVELUP);
            mCareEvent.Add(EEventName.EN_RefreshKWRedPoint);
        }

        public override void ChangeState(EEventName name)
        {
            // There are three outcomes. No slot info for the job gives false. A true flag at
            // mCloseKengWeiIndex[1] forces false even if an upgrade is possible. Otherwise the dot
            // is lit when the level-up or the advance check for this job is true, and the advance
            // check is skipped once the level-up check returns true.
            if (PlayState.mainPlayer.GetKengWeiInfoByJob(eFormationJob.EFJ_MainCommander) != null)
            {
                if (HunSiCaoZuo.mCloseKengWeiIndex[1])
                {
                    this.State = false;
                }
                else
                {
                    this.State = RoleLevelupUI.IsShowRedPointByHs(eFormationJob.EFJ_MainCommander)
                    || JieyinUI.IsShowRedPointByHs(eFormationJob.EFJ_MainCommander);
                }
            }
            else
            {
                this.State = false;
            }
        }
    }
    public class KengWei2RedPoint : BaseRedPoint
    {
        public KengWei2RedPoint()
        {
            mCareEvent.Add(EEventName.EN_JIEYINREDPOINT);
            mCareEvent.Add(EEventName.EN_LEVELUPREDPOINT);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_SET_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_LEVELUP);
            mCareEvent.Add(EEventName.EN_RefreshKWRedPoint);
        }

        public override void ChangeState(EEventName name)
        {
            // Same three-way rule as KengWei1RedPoint, here for EFJ_PioneerCommander_1 with close
            // flag index 2.
            if (PlayState.mainPlayer.GetKengWeiInfoByJob(eFormationJob.EFJ_PioneerCommander_1) != null)
            {
                if (HunSiCaoZuo.mCloseKengWeiIndex[2])
                {
                    this.State = false;
                }
                else
                {
                    this.State = RoleLevelupUI.IsShowRedPointByHs(eFormationJob.EFJ_PioneerCommander_1)
                    || JieyinUI.IsShowRedPointByHs(eFormationJob.EFJ_PioneerCommander_1);
                }
            }
            else
            {
                this.State = false;
            }
        }
    }
    public class KengWei3RedPoint : BaseRedPoint
    {
        public KengWei3RedPoint()
        {
            mCareEvent.Add(EEventName.EN_JIEYINREDPOINT);
            mCareEvent.Add(EEventName.EN_LEVELUPREDPOINT);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_SET_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_LEVELUP);
            mCareEvent.Add(EEventName.EN_RefreshKWRedPoint);
        }
        public override void ChangeState(EEventName name)
        {
            // Same three-way rule as KengWei1RedPoint, here for EFJ_PioneerCommander_2 with close
            // flag index 3.
            if (PlayState.mainPlayer.GetKengWeiInfoByJob(eFormationJob.EFJ_PioneerCommander_2) != null)
            {
                if (HunSiCaoZuo.mCloseKengWeiIndex[3])
                {
                    this.State = false;
                }
                else
                {
                    this.State = RoleLevelupUI.IsShowRedPointByHs(eFormationJob.EFJ_PioneerCommander_2)
                    || JieyinUI.IsShowRedPointByHs(eFormationJob.EFJ_PioneerCommander_2);
                }
            }
            else
            {
                this.State = false;
            }
        }
    }
    public class KengWei4RedPoint : BaseRedPoint
    {
        public KengWei4RedPoint()
        {
            mCareEvent.Add(EEventName.EN_JIEYINREDPOINT);
            mCareEvent.Add(EEventName.EN_LEVELUPREDPOINT);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_SET_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_LEVELUP);
            mCareEvent.Add(EEventName.EN_RefreshKWRedPoint);
        }

        public override void ChangeState(EEventName name)
        {
            // Same three-way rule as KengWei1RedPoint, here for EFJ_BackUp_1 with close flag index
            // 4.
            if (PlayState.mainPlayer.GetKengWeiInfoByJob(eFormationJob.EFJ_BackUp_1) != null)
            {
                if (HunSiCaoZuo.mCloseKengWeiIndex[4])
                {
                    this.State = false;
                }
                else
                {
                    this.State = RoleLevelupUI.IsShowRedPointByHs(eFormationJob.EFJ_BackUp_1)
                    || JieyinUI.IsShowRedPointByHs(eFormationJob.EFJ_BackUp_1);
                }
            }
            else
            {
                this.State = false;
            }
        }
    }
    public class KengWei5RedPoint : BaseRedPoint
    {
        public KengWei5RedPoint()
        {
            mCareEvent.Add(EEventName.EN_JIEYINREDPOINT);
            mCareEvent.Add(EEventName.EN_LEVELUPREDPOINT);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_SET_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_LEVELUP);
            mCareEvent.Add(EEventName.EN_RefreshKWRedPoint);
        }

        public override void ChangeState(EEventName name)
        {
            // Same three-way rule as KengWei1RedPoint, here for EFJ_BackUp_2 with close flag index
            // 5.
            if (PlayState.mainPlayer.GetKengWeiInfoByJob(eFormationJob.EFJ_BackUp_2) != null)
            {
                if (HunSiCaoZuo.mCloseKengWeiIndex[5])
                {
                    this.State = false;
                }
                else
                {
                    this.State = RoleLevelupUI.IsShowRedPointByHs(eFormationJob.EFJ_BackUp_2)
                    || JieyinUI.IsShowRedPointByHs(eFormationJob.EFJ_BackUp_2);
                }

            }
            else
            {
                this.State = false;
            }
        }
    }
    /// <summary>
    /// 魂师大殿观察的红点
    /// </summary>
    public class HunsiEnterRedPoint : BaseRedPoint
    {
        /// <summary>
        /// Registers EN_FORMATION_UPDATE and EN_RefreshKWRedPoint. ZhangJieHunsiEnterRedPoint reads
        /// the same HunsiEnterUI check but registers EN_UPDATEKENGWEI in place of these two.
        /// </summary>
        public HunsiEnterRedPoint()
        {
            mCareEvent.Add(EEventName.EN_JIEYINREDPOINT);
            mCareEvent.Add(EEventName.EN_LEVELUPREDPOINT);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_SET_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            mCareEvent.Add(EEventName.EN_FORMATION_UPDATE);
            mCareEvent.Add(EEventName.EN_RefreshKWRedPoint);

        }

        public override void ChangeState(EEventName name)
        {
            State = HunsiEnterUI.IsShowRedPointByDajiaotang();
        }
    }
    #endregion
    /// <summary>
    /// 大厅商场只抽军械
    /// </summary>
    public class DaTingShiChangRedPoint : BaseRedPoint
    {
        public DaTingShiChangRedPoint()
        {
            mCareEvent.Add(EEventName.EN_CHOUBAOXIANG_UPDATE);//抽宝箱刷新红点  
            mCareEvent.Add(EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE);
        }

        public override void ChangeState(EEventName name)
        {
          
            // Lit when DrawFree is true or TipsNewShop.CheckNowTimeToShopOldTime returns true;
            // when DrawFree is already true the shop time check is not called.
            State = HeiShiUiRedPoint.DrawFree() || TipsNewShop.CheckNowTimeToShopOldTime();
        }
    }
    /// <summary>
    /// 大厅主界面 。左边菜单上检查红点，检查邮件
    /// </summary>
    public class DaTingLeftJiantouRedPoint : BaseRedPoint
    {
        public DaTingLeftJiantouRedPoint()
        {
            mCareEvent.Add(EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE);//背包更新红点服务器，主角属性更新客户端
            mCareEvent.Add(EEventName.EN_OPENNEWBAGBAOXIANG_RET);//开始箱子所有物品回调
            mCareEvent.Add(EEventName.EN_TUPDATE_USEGOODREBACK);//使用一个物品回调
            mCareEvent.Add(EEventName.EN_FRIEND_MSG_UPDATE);

        }

        public override void ChangeState(EEventName name)
        {
            // Lit by any of three sources: an unhandled-mail count above zero, a new friend
            // message, or a new friend request. Evaluation stops at the first true, so with
            // mNotHandlerNum at 1 neither friend check is called.
            State = MailSystem.mNotHandlerNum > 0 || FriendMsgRedPoint.CheckNewFriendMsg() || FriendRequsetRedPoint.CheckNewFriendRequset();
        }
    }
    /// <summary>
    /// 黑市Ui 的红点检查
    /// </summary>
    public class HeiShiUiRedPoint : BaseRedPoint
    {
        public HeiShiUiRedPoint()
        {
            mCareEvent.Add(EEventName.EN_CHOUBAOXIANG_UPDATE);
        }

        public override void ChangeState(EEventName name)
        {
            State = DrawFree();
        }
        /// <summary>
        /// Needs opening condition 17 to be reached and drawRewardinfo.ZSFreeDrawCount to be above
        /// zero. For example, a count of 1 with the condition met gives true, while a count of 0
        /// gives false whatever the condition. HeiShiUiRedPoint, DaTingHeiShiEnterRedPoint and
        /// DaTingShiChangRedPoint all read this result.
        /// </summary>
        public static bool DrawFree()
        {
            if (true == CommonUtils.ReachCondition(Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(17)) && PlayState.mainPlayer.mCompleteMember.drawRewardinfo.ZSFreeDrawCount > 0)
            {
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// 大餐厅黑市ui进入按钮的红点
    /// </summary>
    public class DaTingHeiShiEnterRedPoint : BaseRedPoint
    {
        public DaTingHeiShiEnterRedPoint()
        {
            mCareEvent.Add(EEventName.EN_CHOUBAOXIANG_UPDATE);//抽宝箱刷新红点
        }

        public override void ChangeState(EEventName name)
        {
            // Gives the same result as HeiShiUiRedPoint and is registered on the same single
            // draw-refresh event.
            State = HeiShiUiRedPoint.DrawFree();
        }
    }
    /// <summary>
    /// 大厅天赋Ui进入按钮的红点
    /// </summary>
    public class TiShengRedPoint : BaseRedPoint
    {
        public TiShengRedPoint()
        {
            mCareEvent.Add(EEventName.EN_FUWENREDPOINT);
            mCareEvent.Add(EEventName.EN_UPDATE_FUWEN);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_JINGHUA_UPDATE);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_LEVELUP);
        }

        public override void ChangeState(EEventName name)
        {
            // Only the rune check is read here. The three rune dots below also OR in
            // UnionHuZhu.IsShowRedPointFWHZ, so this dot can stay off while those are lit.
            State = FuWenUI.IsShowRedPointByFuwen();
        }
    }
    public class TiShengFuWenRedPoint : BaseRedPoint
    {
        public TiShengFuWenRedPoint()
        {
            mCareEvent.Add(EEventName.EN_FUWENREDPOINT);
            mCareEvent.Add(EEventName.EN_UPDATE_FUWEN);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_JINGHUA_UPDATE);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_LEVELUP);
        }

        public override void ChangeState(EEventName name)
        {
            // Same formula and events as FuWenYeQianRedPoint and FuWenRedPoint; a change to the
            // rule has to be repeated in all three to keep them in agreement.
            State = FuWenUI.IsShowRedPointByFuwen() || UnionHuZhu.IsShowRedPointFWHZ();
        }
    }
    /// <summary>
    /// 大厅天赋Ui进入按钮的红点
    /// </summary>
    public class TiShengPyxRedPoint : BaseRedPoint
    {
        public TiShengPyxRedPoint()
        {
            mCareEvent.Add(EEventName.EN_MAINPLAYER_JINCUI_UPDATE);

        }

        /// <summary>
        /// Needs opening condition 9, checked with the second ReachCondition argument set to true,
        /// and mMoLiJinCui of at least the smelt cost. The negated less-than is a greater-or-equal
        /// test: with a cost of 50, a balance of 50 lights the dot and a balance of 49 does not.
        /// When the condition fails, the cost singleton is not read.
        /// </summary>
        public override void ChangeState(EEventName name)
        {

            //有碎片熔炉
            State = CommonUtils.ReachCondition(9, true)  //熔炉开启

                && !(PlayState.mainPlayer.Attribute.mMoLiJinCui < Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxSmeltCostJinCui);    //可以进行熔炼

        }
    }
    /// <summary>
    /// 大厅天赋Ui进入按钮的红点
    /// </summary>
    public class FuWenYeQianRedPoint : BaseRedPoint
    {
        public FuWenYeQianRedPoint()
        {
            mCareEvent.Add(EEventName.EN_FUWENREDPOINT);
            mCareEvent.Add(EEventName.EN_UPDATE_FUWEN);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_JINGHUA_UPDATE);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_LEVELUP);
        }

        public override void ChangeState(EEventName name)
        {
            State = FuWenUI.IsShowRedPointByFuwen() || UnionHuZhu.IsShowRedPointFWHZ();
        }
    }
    public class FuWenRedPoint : BaseRedPoint
    {
        public FuWenRedPoint()
        {
            mCareEvent.Add(EEventName.EN_FUWENREDPOINT);
            mCareEvent.Add(EEventName.EN_UPDATE_FUWEN);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_JINGHUA_UPDATE);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_LEVELUP);
        }

        public override void ChangeState(EEventName name)
        {
            State = FuWenUI.IsShowRedPointByFuwen() || UnionHuZhu.IsShowRedPointFWHZ();
        }
    }
    public class FuWenHuZhuPoint : BaseRedPoint
    {
        public FuWenHuZhuPoint()
        {
            mCareEvent.Add(EEventName.UNION_FWHUZHBIEREN);
        }

        public override void ChangeState(EEventName name)
        {
            // Shows only the assistance half of the rune dots and is refreshed by a single union
            // event. The rune-based dots above register the rune and level events instead.
            State = UnionHuZhu.IsShowRedPointFWHZ();
        }
    }

    /// <summary>
    /// 竞技场大厅编织阵容Ui进入按钮的红点 编织阵容的的红点
    /// </summary>
    public class JJCZhenRongRedPoint : BaseRedPoint
    {
        public JJCZhenRongRedPoint()
        {
            mCareEvent.Add(EEventName.EN_JIEYINREDPOINT);
            mCareEvent.Add(EEventName.EN_LEVELUPREDPOINT);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_SET_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            mCareEvent.Add(EEventName.EN_FORMATION_UPDATE);
            mCareEvent.Add(EEventName.GetSIXHEROTISHI);
        }

        /// <summary>
        /// Lit when RedPointCommon.GetBuZhenTiShi returns true for the FORMATION_TYPE_ARENA_1
        /// formation or when GetNewHeroUI.GetSixHeroTiShi is true. The formation is fetched from
        /// mCompleteMember on every call, so the result follows the current arena lineup.
        /// </summary>
        public override void ChangeState(EEventName name)
        {
            //编织阵容和过关斩将合并了
            State = RedPointCommon.GetBuZhenTiShi(PlayState.mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)) || GetNewHeroUI.GetSixHeroTiShi;
        }
    }

    /// <summary>
    /// Uses the same check as HunsiLvelUpRedPoint, but registers EN_UPDATEKENGWEI and no
    /// coin-update event.
    /// </summary>
    public class ZhangJieHunsiLvelUpRedPoint : BaseRedPoint
    {
        public ZhangJieHunsiLvelUpRedPoint()
        {
            mCareEvent.Add(EEventName.EN_LEVELUPREDPOINT);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_SET_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            mCareEvent.Add(EEventName.EN_UPDATEKENGWEI);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_LEVELUP);
            mCareEvent.Add(EEventName.EN_RefreshKWRedPoint);
        }

        public override void ChangeState(EEventName name)
        {
            this.State = RoleLevelupUI.IsShowRedPointByEnter();
        }
    }

    /// <summary>
    /// Uses the same check as HunsiJinjieRedPoint, and is additionally registered on
    /// JinJieSuccessForShowShuXing, EN_UPDATEKENGWEI and EN_RefreshKWRedPoint.
    /// </summary>
    public class ZhangJieHunsiJinjieRedPoint : BaseRedPoint
    {
        public ZhangJieHunsiJinjieRedPoint()
        {
            mCareEvent.Add(EEventName.EN_JIEYINREDPOINT);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_SET_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            mCareEvent.Add(EEventName.JinJieSuccessForShowShuXing);
            mCareEvent.Add(EEventName.EN_UPDATEKENGWEI);
            mCareEvent.Add(EEventName.EN_RefreshKWRedPoint);
        }

        public override void ChangeState(EEventName name)
        {
            this.State = JieyinUI.IsShowRedPointByEnter();

        }
    }

    /// <summary>
    /// Uses the same check as HunsiEqRedPoint, and is additionally registered on EN_UPDATEKENGWEI
    /// and EN_RefreshKWRedPoint.
    /// </summary>
    public class ZhangJieHunsiEqRedPoint : BaseRedPoint
    {
        public ZhangJieHunsiEqRedPoint()
        {
            mCareEvent.Add(EEventName.EN_JIEYINREDPOINT);
            mCareEvent.Add(EEventName.EN_LEVELUPREDPOINT);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_SET_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            mCareEvent.Add(EEventName.EN_UPDATEKENGWEI);
            mCareEvent.Add(EEventName.EN_RefreshKWRedPoint);
        }

        public override void ChangeState(EEventName name)
        {
            this.State = KengWeiEquipmentUI.IsShowRedPointByEnter(); 
        }
    }

    /// <summary>
    /// Uses the same check as HunsiEnterRedPoint with EN_UPDATEKENGWEI in place of
    /// EN_FORMATION_UPDATE and EN_RefreshKWRedPoint.
    /// </summary>
    public class ZhangJieHunsiEnterRedPoint : BaseRedPoint
    {
        public ZhangJieHunsiEnterRedPoint()
        {
            mCareEvent.Add(EEventName.EN_JIEYINREDPOINT);
            mCareEvent.Add(EEventName.EN_LEVELUPREDPOINT);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_SET_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            mCareEvent.Add(EEventName.EN_UPDATEKENGWEI);

        }

        public override void ChangeState(EEventName name)
        {
            this.State = HunsiEnterUI.IsShowRedPointByDajiaotang();
        }
    }

    public class JJCShopRedPoint : BaseRedPoint
    {
        public JJCShopRedPoint()
        {
            mCareEvent.Add(EEventName.EN_UI_NEWDATING_OPEN);
            mCareEvent.Add(EEventName.EN_SHOP_REFRESH_REDPOINT);
        }

        public override void ChangeState(EEventName name)
        {
            // Both flags start false. open becomes true only when opening condition 18 is reached,
            // and redPoint changes only if the shop module holds an EST_ARENA entry; TryGetValue
            // writes false to its out argument when the key is missing.
            bool open = false;
            bool redPoint = false;


            OpeningCondition cond_cf = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(18);   

            if (CommonUtils.ReachCondition(cond_cf.gKCondition, cond_cf.levelCondition, cond_cf.arenaStage, cond_cf.victoryCount, true) == true)
            {
                open = true;
            }

            if (open)
            {
                // The value is not computed here: it is the per-shop flag stored in the
                // CommonShopUI module's mPersistenLogicMember. The dot therefore shows whatever
                // that module last recorded for the arena shop.
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CommonShopUI>().mPersistenLogicMember
                    .mRedPointOfShop.TryGetValue(EShopType.EST_ARENA, out redPoint);
            }

            State = redPoint;
        }
    }
#region  任务红点
    public class TaskRedPoint : BaseRedPoint
    {
        public TaskRedPoint()
        {
            mCareEvent.Add(EEventName.EN_UI_NEWDATING_OPEN);
            mCareEvent.Add(EEventName.EN_REFRESH_DAILYTASK);
            mCareEvent.Add(EEventName.EN_REFRESH_HUOYUE_BAOXIANG);
        }

        public override void ChangeState(EEventName name)
        {
            State = DailyTaskIsDisplay();
        }

        /// <summary>
        /// Returns on the first reason found, in this order. Opening condition 6 must be reached;
        /// then any HuoYue threshold that has been reached but not yet claimed gives true; then any
        /// daily task that is done but not yet rewarded gives true. If none applies, the result is
        /// false.
        /// </summary>
        public static bool DailyTaskIsDisplay()
        {
            const int openingConditionID = 6;
            OpeningCondition openingCondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(openingConditionID);

            if (CommonUtils.ReachCondition(openingCondition.gKCondition, openingCondition.levelCondition, openingCondition.arenaStage, openingCondition.victoryCount) == false)
            {
                return false;
            }

            // A threshold qualifies when HuoYueValue has reached it and its value is not in
            // GetHuoYuePrize. For example, with thresholds 30, 60 and 90, a value of 70 and a
            // prize list of {30}, the 60 tier returns true.
            for (int iTasty = 0; iTasty < Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().listHuoYueProperty.Count; iTasty++)
            {
                if (PlayState.mainPlayer.Attribute.HuoYueValue >= Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().listHuoYueProperty[iTasty].iHuoyue
                    && !PlayState.mainPlayer.Attribute.GetHuoYuePrize.Contains(Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().listHuoYueProperty[iTasty].iHuoyue))
                {
                    return true;
                }
            }

            if (PlayState.mainPlayer == null)
            {
                return false;
            }

            // Each entry is looked up again by key, which gives the same object as it.Value. A
            // configured entry counts only when mFinishTimes reaches mTaskArgument1, the level,
            // LastMainFBNormal and VIP level each meet the config's limits, and mIsPrized is
            // false.
            foreach (KeyValuePair<uint, DailyTaskInfo> it in PlayState.mainPlayer.mCompleteMember.mAllDailyTaskInfo)
            {
                DailyTaskInfo info = PlayState.mainPlayer.mCompleteMember.mAllDailyTaskInfo[it.Key];
                DailyTaskPropertyCfg taskPropertyCfg = Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().GetPropertyCfg(it.Key);

                // A task id with no config is logged and skipped, so the remaining tasks are still
                // checked.
                if (taskPropertyCfg == null)
                {
                    Debug.LogError("客户端服务器配置不同步 ，先检查服务器是否更新  Task id :   " + it.Key);
                } 
                else if (info.mFinishTimes >= taskPropertyCfg.mTaskArgument1 &&
                    PlayState.mainPlayer.Attribute.mLevel >= taskPropertyCfg.mLevelLimit &&
                    PlayState.mainPlayer.Attribute.LastMainFBNormal >= taskPropertyCfg.mGuanKaLimit &&
                    PlayState.mainPlayer.Attribute.mVIPLevel >= taskPropertyCfg.mVipLevelLimit &&
                    !info.mIsPrized)
                {
                    return true;
                }
            }
            return false;
        }
    }
#endregion
    public class OnceTaskRedPoint : BaseRedPoint
     {
         public OnceTaskRedPoint()
         {
             mCareEvent.Add(EEventName.EN_FIRSTUPDATE_ONCETASK);
             mCareEvent.Add(EEventName.EN_REFRESH_ONCETASK);
         }
 
         public override void ChangeState(EEventName name)
         {
             State = TaskIsDisplay();
         }
 
         /// <summary>
         /// Only forwards to OnceTaskIsDisplay.
         /// </summary>
         public static bool TaskIsDisplay()
         {
             return OnceTaskIsDisplay();
         }
 
         /// <summary>
         /// Gated by the same opening condition id 6 as TaskRedPoint.DailyTaskIsDisplay. It then
         /// returns true as soon as NewTaskSystem.OnceRenWuState returns 2 for any key in
         /// mAllOnceTaskInfo, and false when the map is empty or no key returns 2.
         /// </summary>
         public static bool OnceTaskIsDisplay()
         {
             const int openingConditionID = 6;
             OpeningCondition openingCondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(openingConditionID);
 
             if (CommonUtils.ReachCondition(openingCondition.gKCondition, openingCondition.levelCondition, openingCondition.arenaStage, openingCondition.victoryCount) == false)
             {
                 return false;
             }

             foreach (KeyValuePair<uint, OnceTaskInfo> it in PlayState.mainPlayer.mCompleteMember.mAllOnceTaskInfo)
             {
                 if (2 == NewTaskSystem.OnceRenWuState(it.Key))
                 { 
                     return true;
                 }
 
             }

             return false;
        }
     }
    /// <summary>
    /// 大厅工会内界面,控件红点
    /// </summary>
    public class DaTingGongHuiRedPoint : BaseRedPoint
    {
        public DaTingGongHuiRedPoint()
        {
            mCareEvent.Add(EEventName.EN_UNION_REQUESTERJOININUNIONRET);//请求列表
            mCareEvent.Add(EEventName.UNION_BENDIJUJUE);//更新大厅本地拒绝
            mCareEvent.Add(EEventName.EN_UNION_DETAILINFO);//红点变色
        }

        public override void ChangeState(EEventName name)
        {
            // Combines the join-request check with UnionDaTing.IsNeedShowRedPoint and registers
            // EN_UNION_DETAILINFO. The next three GongHui dots use the join-request check alone,
            // and GongHuiDaTingQingQiuCardPoint uses the UnionDaTing check alone.
            State = UnionShenHeUI.IsNeedShowRedPoint() || UnionDaTing.IsNeedShowRedPoint();
        }
    }

    public class GongHuiChangJingDaTingRedPoint : BaseRedPoint
    {
        public GongHuiChangJingDaTingRedPoint()
        {
            mCareEvent.Add(EEventName.EN_UNION_REQUESTERJOININUNIONRET);//请求列表
            mCareEvent.Add(EEventName.UNION_BENDIJUJUE);//更新大厅本地拒绝
        }

        public override void ChangeState(EEventName name)
        {
            // Same check and events as GongHuiDaTingJiBenXinXiRedPoint and
            // GongHuiDaTingShengHeRedPoint.
            State = UnionShenHeUI.IsNeedShowRedPoint();
        }
    }

    public class GongHuiDaTingJiBenXinXiRedPoint : BaseRedPoint
    {
        public GongHuiDaTingJiBenXinXiRedPoint()
        {
            mCareEvent.Add(EEventName.EN_UNION_REQUESTERJOININUNIONRET);//请求列表
            mCareEvent.Add(EEventName.UNION_BENDIJUJUE);//更新大厅本地拒绝
        }

        public override void ChangeState(EEventName name)
        {
            State = UnionShenHeUI.IsNeedShowRedPoint();
        }
    }

    public class GongHuiDaTingShengHeRedPoint : BaseRedPoint
    {
        public GongHuiDaTingShengHeRedPoint()
        {
            mCareEvent.Add(EEventName.EN_UNION_REQUESTERJOININUNIONRET);//请求列表
            mCareEvent.Add(EEventName.UNION_BENDIJUJUE);//更新大厅本地拒绝
        }

        public override void ChangeState(EEventName name)
        {
            State = UnionShenHeUI.IsNeedShowRedPoint();
        }
    }

    public class GongHuiDaTingQingQiuCardPoint : BaseRedPoint
    {
        public GongHuiDaTingQingQiuCardPoint()
        {
            mCareEvent.Add(EEventName.EN_REDPOINT_SECOND_UPDATE);
            mCareEvent.Add(EEventName.EN_UNION_DETAILINFO);
        }

        public override void ChangeState(EEventName name)
        {
            // Shares UnionDaTing.IsNeedShowRedPoint with DaTingGongHuiRedPoint, but is also
            // re-evaluated on EN_REDPOINT_SECOND_UPDATE.
            State = UnionDaTing.IsNeedShowRedPoint();
        }
    }

    public class GongHuiDaTingTaskRedPoint : BaseRedPoint
    {
        public GongHuiDaTingTaskRedPoint()
        {
            mCareEvent.Add(EEventName.EN_UPDATE_UNIONTASK);
            mCareEvent.Add(EEventName.UNION_TASK_STATE);
            mCareEvent.Add(EEventName.EN_UI_NEWDATING_OPEN);         
        }

        public override void ChangeState(EEventName name)
        {
            // Re-evaluated on union task updates, union task state changes and the hall-open
            // event; the rule itself is in UnionTaskUI.IsUnionTaskRedPoint.
            State = UnionTaskUI.IsUnionTaskRedPoint();
        }
    }

    public class GongHuiDaTingShangDianRedPoint : BaseRedPoint
    {
        public GongHuiDaTingShangDianRedPoint()
        {
            mCareEvent.Add(EEventName.EN_SHOP_REFRESH_REDPOINT);
        }

        public override void ChangeState(EEventName name)
        {
            // Follows the JJCShopRedPoint pattern with opening condition 26 and EST_UNION. When
            // the condition is unmet, redPoint is set to false explicitly; when it is met, a
            // missing EST_UNION key still gives false through TryGetValue. Unlike the arena shop
            // dot, only the shop refresh event is registered.
            bool redPoint = false;

            OpeningCondition cond_cf = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(26);

            if (CommonUtils.ReachCondition(cond_cf.gKCondition, cond_cf.levelCondition, cond_cf.arenaStage, cond_cf.victoryCount, true) == false)
            {
                redPoint = false;
            }
            else
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CommonShopUI>().mPersistenLogicMember
                .mRedPointOfShop.TryGetValue(EShopType.EST_UNION, out redPoint);
            }


            State = redPoint;
        }
    }


    public class RiChangRedPoint : BaseRedPoint
    {
        public RiChangRedPoint()
        {
            mCareEvent.Add(EEventName.EN_NIER_UPDATERUKOU);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_LEVELUP);
            mCareEvent.Add(EEventName.EN_REDPOINT_SECOND_UPDATE);
        }

        public override void ChangeState(EEventName name)
        {
            // Lit when NELYSystemUI or BattlefieldEnterUI reports a dot, with the second check
            // skipped once the first is true. EN_REDPOINT_SECOND_UPDATE is registered here too, as
            // it is for GongHuiDaTingQingQiuCardPoint.
            State = NELYSystemUI.IsNeedShowRedPoint() || BattlefieldEnterUI.IsNeedShowRedPoint();
        }
    }

}
