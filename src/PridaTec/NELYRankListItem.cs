/*
 * Fills one leaderboard row from a MsgRankItem: the player's portrait frame, the rank number, a
 * portrait with level and name, and the hero used with its star count and quality frame. It also
 * picks a background that differs for the local player and shows the score as seconds.
 * NELYPaiHangUI creates these rows, reuses them by calling Refresh again, and calls Destory when
 * shrinking its pool.
 */
#region using

using System;
using System.Collections.Generic;
using NetProto;
using ResourceControl;
using UnityEngine;

#endregion using

namespace PridaTec
{
    #region class

    public class NELYRankListItem : SubBaseUI
    {
        #region ctor

        public NELYRankListItem(BaseUI baseUI, GameObject root)
            : base(baseUI, root)
        { }

        #endregion ctor
        #region variant


        #region logic

        /// <summary>
        /// All three widget wrappers are rebuilt on every Refresh and replace the previous
        /// instances.
        /// </summary>
        private TexRankNumberUI texNumber;//头像框 名次
        private WuJiangTouXiangUI touXiang;//玩家头像以及经验条反正只是需要个头像啦 懒得改了
        private WuJiangTouXiangUI UseHero;//武将头像，这个玩家头像可以放下面

        private string mRank = "Rank";
        private string mTouXiang = "TouXiang";
        private string mUseHero = "UseHero";
        private string mArenaStageIcon = "Arena/DuanWeiIcon";
        private string mArenaStage = "Arena/DuanWei";
        private string mArenaJiangBei = "Arena/JiangBei";
        private string mPingFenLabel = "TouXiang/HaoShi/Label";//耗时
        private string mPingFen = "TouXiang/HaoShi";
        private string mXingJi = "UseHero/XingJi/Label";
        private string mPingZhi = "UseHero/HeroPingZhi";
        private string mDiBan = "DiBan";
        

        #endregion logic

        #endregion variant

        #region override

        /// <summary>
        /// DestroyImmediate removes the row's GameObject at once rather than at frame end, so the
        /// wrap content sorted right afterwards in NELYPaiHangUI.Refresh no longer contains it.
        /// </summary>
        public override void Destory()
        {
            GameObject.DestroyImmediate(mRoot);
            base.Destory();
        }

        #endregion override

        #region function

        /// <summary>
        /// Every call rebuilds the row from scratch, so a reused row shows only the new entry's
        /// data, apart from the score labels, which an unlisted activity type leaves unchanged.
        /// </summary>
        public void Refresh(MsgRankItem info, NetProto.DailyActivityType type)
        {
            ArenaRankListItem.RefreshTouXiangKuang(mRoot, info.tou_xiang_kuang);//设置玩家的头像框
            texNumber = new TexRankNumberUI(mBaseUI, mRoot.transform.FindChild(mRank).gameObject, info.rank);//名次
            // The entry's res_id is used as the config key for the player's own portrait, and
            // WjIndex is the key for the hero below.
            WuJiangPropertyCfg pc = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().
                GetPropertyCfg((uint)info.res_id);//用玩家的res_id去获取玩家的头像
            
            Dictionary<eUIElemet, object> d = new Dictionary<eUIElemet, object>();//这个应该是对玩家的头像信息的赋值
            d.Add(eUIElemet.TouXiang, pc);
            d.Add(eUIElemet.Level, info.level);
            d.Add(eUIElemet.Name, info.name);
            touXiang = new WuJiangTouXiangUI(mBaseUI,
                mRoot.transform.FindChild(mTouXiang).gameObject,
                d);

            WuJiangPropertyCfg Wjpc = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)info.WjIndex);
            Dictionary<eUIElemet, object> WjTouXiang = new Dictionary<eUIElemet, object>();//武将头像信息赋值
            WjTouXiang.Add(eUIElemet.TouXiang, Wjpc);

            mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mXingJi).text = info.WjStar.ToString();//星级
            // The local player's row gets a different background sprite from the other rows.
            if (PlayState.mainPlayer.Attribute.mGuid == (long)info.guid)//判断是否是自己
            {
                CommonUtils.SetIcon(mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mDiBan), "JiChuTuBiao", "PHB_liebiao02");

            }
            else
            {
                CommonUtils.SetIcon(mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mDiBan), "JiChuTuBiao", "PHB_liebiao01");
            }

            // The quality frame's atlas and sprite both come from the hero config's mPinZhi.
            CommonUtils.SetIcon(mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mPingZhi), AnyItemUI.GetPinJieAltasName(Wjpc.mPinZhi), AnyItemUI.GetPinJieSpriteName(Wjpc.mPinZhi));
            UseHero = new WuJiangTouXiangUI(mBaseUI, mRoot.transform.FindChild(mUseHero).gameObject, WjTouXiang);
            // The score is divided by 1000 and shown with two decimals plus an s, e.g. 12345
            // becomes 12.35s; all three listed activities use this format.
            switch (type)
            {
                case DailyActivityType.E_DAT_PAOKU:
                    mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mPingFen).text = (info.score / 1000.0f).ToString("f2") + "s";
                    // Only the caption differs: PAOKU uses one StrTable entry, and the other two
                    // types share another.
                    mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mPingFenLabel).text = StrTable.getStr(100764);
                    break;
                case DailyActivityType.E_DAT_DAZHUANG:
                    mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mPingFen).text = (info.score / 1000.0f).ToString("f2") + "s";
                    mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mPingFenLabel).text = StrTable.getStr(100765);
                    break;
                case DailyActivityType.E_DAT_ZHAOCHA:
                    mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mPingFen).text = (info.score / 1000.0f).ToString("f2") + "s";
                    mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mPingFenLabel).text = StrTable.getStr(100765);
                    break;
                default:
                    break;
            }
        }

        #endregion function

    }

    #endregion class
}
