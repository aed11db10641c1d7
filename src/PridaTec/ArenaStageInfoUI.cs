/*
 * Shows the player's arena season summary in a panel: the current season's date range, the win,
 * loss and draw record with a win rate, and a row of nine tier badges with a marker over the
 * player's tier. Open builds the panel, hooks its close into the TopUI back button and fills it
 * through Refresh. Refresh reads the main player's arena info and the ArenaProperty and
 * ArenaStagePropertyMgr singletons. Close undoes those steps, and OnClickClose closes and then
 * runs the callback given to Open once.
 */
namespace PridaTec
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class ArenaStageInfoUI : BaseUI
    {
        /// <summary>
        /// Set by Open and invoked once by OnClickClose; a direct call to Close neither runs nor
        /// clears it.
        /// </summary>
        private UIEventListener.VoidDelegate mCloseCallBack;
        private string mUIName = "ArenaStageInfoUI";
        private string mSeasonTime = "SeasonTime";
        private string mZhanJi = "ZhanJi";
        private string mStage = "Stage";
        private string mCur = "Cur";
        /// <summary>
        /// Indexed by role: 0 is the badge background for tiers other than the player's, 1 for the
        /// player's tier, 2 for an ordinary pip and 3 for the pip of the current sub-stage.
        /// </summary>
        private static string[] mSpriteRes = new string[] { "DWZS_landi", "DWZS_hongdi", "DWZS_jieduan", "DWZS_jieduan02" };

        public override void Init()
        {
            this.mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            this.mState = UIModulesState.unInit;
        }

        public void Open(UIEventListener.VoidDelegate closeCallBack = null)
        {
            // Reopening while already open does nothing, so Open does not register the back event
            // twice and keeps the existing callback.
            if (this.mState != UIModulesState.open)
            {
                this.mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(this.mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
                this.mCloseCallBack = closeCallBack;
                this.mUI2DBase.Show("");
                this.mState = UIModulesState.open;
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(new UIEventListener.VoidDelegate(this.OnClickClose), StrTable.getStr(0x18d35, "Code.txt"), new List<PublicEnum.MoneyType> { PublicEnum.MoneyType.MT_TILI, PublicEnum.MoneyType.MT_RedDiamond, PublicEnum.MoneyType.MT_BlueDiamond, PublicEnum.MoneyType.MT_JinBi });
                // Refresh reads and writes through mUI2DBase, so it can only run after the panel
                // has been created.
                this.Refresh();
                this.OpenPost();
            }
        }

        public override void Close()
        {
            // Undoes Open in reverse order: the back event is dropped before the panel is
            // destroyed, and mUI2DBase is nulled so a later Open builds a new one.
            if (this.mState == UIModulesState.open)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                this.mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(this.mUI2DBase);
                this.mUI2DBase = null;
                this.mState = UIModulesState.close;
                this.ClosePost("");
            }
        }

        private void OnClickClose(GameObject obj)
        {
            // Closing first means the callback runs with this panel already gone; clearing it
            // afterwards keeps it from firing on a later close.
            this.Close();
            if (this.mCloseCallBack != null)
            {
                this.mCloseCallBack(obj);
            }
            this.mCloseCallBack = null;
        }

        private void Refresh()
        {
            // Whole-number percentage, truncated: 7 wins in 9 games gives 700/9 = 77.8, shown as
            // 77. With no games played the rate is 0 instead of dividing by zero.
            int winRate = (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mTotalCount == 0) ? 0 : ((int) (((PlayState.mainPlayer.mCompleteMember.mArenaInfo.mWinCount * 100f) / ((float) PlayState.mainPlayer.mCompleteMember.mArenaInfo.mTotalCount))));
            DateTime seasonBegin = Singleton<ArenaProperty>.GetSingleton().mResonBeginTime;
            DateTime now = CommonUtils.TimeNow;
            // Snaps the base date forward to the start of the current season using whole days:
            // with a 14-day season and 30 days elapsed, 30/14 = 2, so the season began 2 * 14 = 28
            // days after the base.
            seasonBegin = seasonBegin.AddDays((double) ((((int) (now - seasonBegin).TotalDays) / ((int) Singleton<ArenaProperty>.GetSingleton().mResonLongTime.TotalDays)) * ((int) Singleton<ArenaProperty>.GetSingleton().mResonLongTime.TotalDays)));
            // The end date is inclusive, so it lies the season length minus one day after the
            // start: in the example above, day 28 + 13 = 41.
            DateTime seasonEnd = seasonBegin.AddDays((double) (((int) Singleton<ArenaProperty>.GetSingleton().mResonLongTime.TotalDays) - 1));
            this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mSeasonTime).text = string.Format(StrTable.getStr(0x187b0, "Code.txt"), new object[] { seasonBegin.Year, seasonBegin.Month, seasonBegin.Day, seasonEnd.Year, seasonEnd.Month, seasonEnd.Day });
            this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mZhanJi).text = string.Format(StrTable.getStr(0x187c1, "Code.txt"), new object[] { PlayState.mainPlayer.mCompleteMember.mArenaInfo.mWinCount, PlayState.mainPlayer.mCompleteMember.mArenaInfo.mFailCount, PlayState.mainPlayer.mCompleteMember.mArenaInfo.mPinJuCount, winRate });
            ArenaStageProperty arenaStageById = Singleton<ArenaStagePropertyMgr>.GetSingleton().GetArenaStageById(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurStage);
            int curBigTeamId = arenaStageById.mBigTeamID;
            int curSmallTeamId = arenaStageById.mSmallTeamID;
            Transform stageNode = this.mUI2DBase.GameObject.transform.FindChild(this.mStage);
            Transform curMarker = stageNode.FindChild(this.mCur);
            // Tiers run 1 to 9 and map to child nodes named 0 to 8 under the Stage node.
            for (int i = 1; i <= 9; i++)
            {
                ArenaStageProperty tierIconStage = null;
                int stageCount = 0;
                foreach (KeyValuePair<int, ArenaStageProperty> pair in Singleton<ArenaStagePropertyMgr>.GetSingleton().mArenaTeamCfg)
                {
                    if (pair.Value.mBigTeamID == i)
                    {
                        // For tiers at or above the player's, the first matching stage found
                        // supplies the icon; for lower tiers every match overwrites it, so the
                        // last one enumerated wins.
                        if ((tierIconStage == null) || (i < curBigTeamId))
                        {
                            tierIconStage = pair.Value;
                        }
                        // Counts the sub-stages of tier i; the pip layout below uses it for the
                        // player's tier.
                        stageCount++;
                    }
                }
                UITexture icon = stageNode.FindChild((i - 1).ToString()).FindChild("Icon").gameObject.GetComponent<UITexture>();
                UISprite sprite = stageNode.FindChild((i - 1).ToString()).gameObject.GetComponent<UISprite>();
                // Every tier other than the player's shows a tier-wide icon from the stage config
                // on the plain background.
                if ((i < curBigTeamId) || (i > curBigTeamId))
                {
                    CommonUtils.SetUIMainTexture(icon, tierIconStage.mTeamTex);
                    CommonUtils.SetUIAlphaTexture(icon, ArenaInfo.ArenaStageIconAlpha[i - 1]);
                    CommonUtils.SetIcon(sprite, mSpriteRes[0]);
                }
                if (i == curBigTeamId)
                {
                    CommonUtils.SetIcon(sprite, mSpriteRes[1]);
                    // Moves the marker 100 units right for each tier before the player's, from
                    // where it stands: tier 3 shifts it by 200.
                    curMarker.localPosition = new Vector3(curMarker.localPosition.x + ((i - 1) * 100f), curMarker.localPosition.y, curMarker.localPosition.z);
                    // The player's tier shows the icon of the exact current stage rather than the
                    // tier-wide one.
                    CommonUtils.SetUIMainTexture(icon, arenaStageById.mTeamTex);
                    CommonUtils.SetUIAlphaTexture(icon, ArenaInfo.ArenaStageIconAlpha[i - 1]);
                    // The marker holds 5 pip slots. With stageCount sub-stages, the first 5 - stageCount
                    // slots are hidden, so the visible pips are right-aligned.
                    for (int j = 0; j < 5; j++)
                    {
                        sprite = curMarker.FindChild(j.ToString()).gameObject.GetComponent<UISprite>();
                        if (j < (5 - stageCount))
                        {
                            sprite.gameObject.SetActive(false);
                        }
                        // Picks the pip for the current sub-stage after the right alignment: with
                        // 3 sub-stages and sub-stage 2, the offset is 5 - 3 = 2 and pip 1 + 2 = 3
                        // is highlighted.
                        if (j == ((curSmallTeamId - 1) + (5 - stageCount)))
                        {
                            CommonUtils.SetIcon(sprite, mSpriteRes[3]);
                        }
                        else
                        {
                            // Hidden pips also get the ordinary sprite; only their visibility
                            // differs.
                            CommonUtils.SetIcon(sprite, mSpriteRes[2]);
                        }
                    }
                }
            }
        }
    }
}
