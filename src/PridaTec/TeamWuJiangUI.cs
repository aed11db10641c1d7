/*
 * Shows one team member's portrait, HP bar and name. RefreshWJ binds a unit and a player and
 * redraws the static parts, hiding the root when either is null. Update is polled each frame to
 * set the HP fill and grey the portrait on death.
 */
using System;
using UnityEngine;

namespace PridaTec
{
    public class TeamWuJiangUI : SubBaseUI
    {
        static string mHeadIcon = "TouXiang";
        static string mHP = "HP";
        static string mName = "Name";
        WuJiang mWuJiang;
        
        public MatchPlayer mPlayer;

        /// <summary>
        /// This flag makes the death greying happen only once per binding. RefreshWJ clears it, so
        /// an already-dead unit is greyed again on the next Update.
        /// </summary>
        bool mDeadFlag;
        bool mFinish;
        public TeamWuJiangUI(BaseUI baseUI, GameObject root, WuJiang wujiang, MatchPlayer player)
            : base(baseUI,root)
        {
            mWuJiang = wujiang;
            mPlayer = player;
            RefreshWJ(mWuJiang,mPlayer);
        }

        public void Update()
        {
            if (mFinish)
                return;

            if (mWuJiang == null || mPlayer == null)
                return;

            // The fill is current over max HP; for example, 250 / 1000 gives 0.25.
            float fFillAmount = (float)mWuJiang.Attribute.mCurHp / (float)mWuJiang.Attribute.mMaxHp;
            mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mHP).fillAmount = fFillAmount;
			
            if (mWuJiang.IsDie && !mDeadFlag)
            {
                CommonUtils.BrightGreyIcon(mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mHeadIcon), false);
                mDeadFlag = true;
            }
        }

        public override void Destory()
        {
            mRoot.SetActive( false );
            mWuJiang = null;
            mPlayer = null;
            base.Destory();
        }

        public void RefreshWJ(WuJiang wujiang, MatchPlayer player)
        {
            mWuJiang = wujiang;
            mPlayer = player;
            mDeadFlag = false;
            // Both the unit and the player are needed, because the portrait comes from the unit's
            // config and the name from the player.
            if (mWuJiang != null && mPlayer != null)
            {
                
                CommonUtils.VisableIconByAlpha(mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, null), true);
                UISprite head = mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mHeadIcon);
                if (mWuJiang.IsDie)
                {
                    CommonUtils.NewGreyIcon(head);
                }
                else
                {
                    CommonUtils.NewBrightIcon(head);
                }
                // The config is looked up by the unit's WuJiangInfo.Index, and its big-head atlas
                // and sprite are loaded through the delayed icon manager.
                WuJiangPropertyCfg cfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)mWuJiang.WuJiangInfo.Index);
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(
                    mBaseUI, 
                    head, 
                    cfg.uBigHeadAtalsName,
                    cfg.uBigHeadSpriteName,
                    7);

                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mName).text = mPlayer.Attribute.mName;
                mRoot.SetActive(true);
            }
            else
            {
                mRoot.SetActive(false);
            }
        }
    }
}
