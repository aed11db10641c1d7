/*
 * Runs the arena prize panel, which shows the current season's date range, running totals of past
 * rewards, the current stage icon and a box for stage prizes. Open builds fresh per-open state,
 * wires the season box, close and stage box buttons, registers for EN_Battle_ActProto and calls
 * Refresh, which works out curShowStage and mNextProperty for the stage box click. That click
 * either opens ArenaPrizeDialog for the next stage or sends a TEAM_PRIZE request. An arena player
 * data update carrying team_prize entries then opens PrizeDialog and refreshes the panel. Close
 * undoes Open: it releases the effect, unregisters the event and destroys the UI.
 */
using System;

using UnityEngine;
using NetProto;

namespace PridaTec
{
    public class ArenaPrizeUI : BaseUI
    {
        string mUIName = "ArenaPrizeUI";

        string mSeasonTime = "SeasonTime";
        string mPrize = "Prize";
        string mTotalPrize = "TotalGain";
        string mIcon = "StageIcon";
        string mSeason = "BaoXiangD";

        /// <summary>
        /// Holds state that lives only from Open to Close; Open creates it, and Close destroys it
        /// and drops the reference.
        /// </summary>
        NonPersistenLogicMember mNonPersistenLogicMember = null;

        class NonPersistenLogicMember
        {
            public ArenaStageProperty mProperty = null;
            public ArenaStageProperty mNextProperty = null;
            /// <summary>
            /// The stage the box refers to; it is int.MaxValue until Refresh assigns it, and stays
            /// there if the player's current stage is below 1.
            /// </summary>
            public int curShowStage = int.MaxValue;
            public NGUIParticle mEffect = null;

            /// <summary>
            /// 注销
            /// </summary>
            public void Destroy()
            {
                // The instance goes back to the particle pool only when one is attached, and
                // mEffect is cleared only in that case.
                if (mEffect != null)
                {
                    if (mEffect.mInstance != null)
                    {
                        ParticlePoolManager.GetSingleton().RetrieveInstant(mEffect.mInstance);
                        mEffect.UnHandleMatche();
                        mEffect = null;
                    }
                }
            }
        }

        EventReceiver mEventReceiver = null;

        public override void Init()
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        public void Open()
        {
            if (mState == UIModulesState.open)
                return;

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show(string.Empty);
            mState = UIModulesState.open;

            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.FindChild(mSeason).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickGetSeasonPrize });
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.FindChild("Close").gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickClose });
            UIEventListener.Get(mUI2DBase.FindChild("BaoXiang").gameObject).onClick = OnClickGetStagePrize;
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_ActProto);

            // The effect must be found before Refresh, which dereferences mEffect in both of its
            // box branches.
            mNonPersistenLogicMember.mEffect = mUI2DBase.FindChild("BaoXiang").FindChild("Effect").gameObject.GetComponent<NGUIParticle>();

            Refresh();

            OpenPost();
        }

        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();


                mNonPersistenLogicMember.Destroy();
                mNonPersistenLogicMember = null;

                mEventReceiver.UnregisterEvent(EEventName.EN_Battle_ActProto);
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;

                ClosePost(string.Empty);
            }
        }

        private void OnClickClose(GameObject obj)
        {
            Close();
        }

        private void OnClickGetSeasonPrize(GameObject go)
        {
            // The dialog is opened first and then filled with the current stage's config; if that
            // stage has no config entry, the dialog stays open without rewards.
            NewUIModulesManager.GetSingleton().GetUIModules<ArenaPrizeDialog>().Open(ArenaPrizeDialog.PrizeType.Season);
            ArenaStageProperty p = null;

            if (ArenaStagePropertyMgr.GetSingleton().mArenaTeamCfg.TryGetValue(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurStage, out p))
                NewUIModulesManager.GetSingleton().GetUIModules<ArenaPrizeDialog>().Refresh(p);
        }

        private void OnClickGetStagePrize(GameObject go)
        {
            // Refresh sets mNextProperty only when it finds a later stage to preview; in that case
            // the click just previews that stage's level-up rewards.
            if (mNonPersistenLogicMember.mNextProperty != null)
            {
                NewUIModulesManager.GetSingleton().GetUIModules<ArenaPrizeDialog>().Open(ArenaPrizeDialog.PrizeType.Stage);
                NewUIModulesManager.GetSingleton().GetUIModules<ArenaPrizeDialog>().Refresh(null, mNonPersistenLogicMember.mNextProperty);
                return;
            }

            // Otherwise the box belongs to curShowStage, and its team id is sent as a TEAM_PRIZE
            // request; OnEvent handles the arena player data update that carries team_prize
            // entries.
            ArenaStageProperty p = ArenaStagePropertyMgr.GetSingleton().GetArenaStageById(mNonPersistenLogicMember.curShowStage);
            MsgActProtos value = new MsgActProtos();
            value.act_type = eActType.AT_ARENA;
            value.arena = new MsgArenaProto();
            value.arena.sub_proto = MsgArenaProto.eSubProtoID.TEAM_PRIZE;
            value.arena.team_prize_req = p.mTeamID;
            NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, value);
        }

        private bool OnEvent(Event evt)
        {
            if (evt.GetName() == EEventName.EN_Battle_ActProto)
            {
                MsgActProtos info = evt.GetParam("info") as MsgActProtos;
                if (info != null)
                {
                    if (info.act_type == eActType.AT_ARENA)
                    {
                        if (info.arena.sub_proto == MsgArenaProto.eSubProtoID.ARENA_PLAYER_DATA_UPDATE)
                        {
                            // Only an update with at least one team_prize entry shows rewards;
                            // other arena updates are ignored.
                            if (info.arena.pl_act_data != null && info.arena.pl_act_data.team_prize != null && info.arena.pl_act_data.team_prize.Count > 0)
                            {
                                GuideUI.Instance().GuideEnd(mUI2DBase.FindChild("BaoXiang").gameObject.GetInstanceID());
                                // curShowStage is read before Refresh recomputes it, so
                                // PrizeDialog lists the level-up rewards of the stage the box
                                // pointed at.
                                ArenaStageProperty property = ArenaStagePropertyMgr.GetSingleton().GetArenaStageById(mNonPersistenLogicMember.curShowStage);
                                NewUIModulesManager.GetSingleton().GetUIModules<PrizeDialog>().Open(RewardLibrary.GetSingleton().GetAllRewardInfo(property.mLevelUpPrizesId));
                                Refresh();
                            }
                        }
                    }
                }
            }

            // Returns true for every event, whether or not it was handled.
            return true;
        }

        public void Refresh()
        {
            DateTime time = ArenaProperty.GetSingleton().mResonBeginTime;
            DateTime now = CommonUtils.TimeNow;
            // The season start is the begin time moved forward by whole seasons. With a 30-day
            // season and 65 days elapsed, 65 / 30 = 2, so the start is begin plus 60 days and the
            // end is start plus 29 days. Both day counts are truncated to int, and a season length
            // under one day makes the integer division throw.
            time = time.AddDays((int)((now - time).TotalDays / (int)ArenaProperty.GetSingleton().mResonLongTime.TotalDays) * (int)ArenaProperty.GetSingleton().mResonLongTime.TotalDays);
            DateTime end = time.AddDays((int)ArenaProperty.GetSingleton().mResonLongTime.TotalDays - 1);
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mSeasonTime).text = string.Format(StrTable.getStr(100272u), time.Year, time.Month, time.Day, end.Year, end.Month, end.Day);

            Transform totalPrize = mUI2DBase.FindChild(mTotalPrize);

            for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mArenaInfo.mHistroyTotalReward.Count; i++)
            {
                // Each entry is read as an id, a numeric type and a count text; int.Parse throws
                // if the type is not numeric.
                string[] item = PlayState.mainPlayer.mCompleteMember.mArenaInfo.mHistroyTotalReward[i];

                // Materials named CJQ1 and CJQ3 fill labels 0 and 2, and heroes fill label 1. A
                // later entry of the same kind overwrites an earlier one, and other entries are
                // skipped.
                if (int.Parse(item[1]) == (int)GoodsPropertyCfg.EType.Material)
                {
                    GoodsPropertyCfg cfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(item[0]);

                    if (cfg.mOriginalName == "CJQ1")
                    {
                        totalPrize.FindChild("0").gameObject.GetComponent<UILabel>().text = item[2];
                    }
                    else if (cfg.mOriginalName == "CJQ3")
                    {
                        totalPrize.FindChild("2").gameObject.GetComponent<UILabel>().text = item[2];
                    }
                }
                else if (int.Parse(item[1]) == (int)GoodsPropertyCfg.EType.Hero)
                {
                    totalPrize.FindChild("1").gameObject.GetComponent<UILabel>().text = item[2];
                }
            }

            Transform prize = mUI2DBase.FindChild(mPrize);

            // Walks stages 1 up to the current stage and stops at the first one whose prize entry
            // equals 2; if none does, it ends on the current stage. Example: current stage 4 with
            // entries {1: 1, 3: 2} gives 3; with only {1: 1} it gives 4.
            for (int i = 1; i <= PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurStage; i++)
            {
                mNonPersistenLogicMember.curShowStage = i;

                if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mStagePrizeGetInfo.ContainsKey(i))
                {
                    if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mStagePrizeGetInfo[i] == 2)
                        break;
                }
            }

            Transform box =mUI2DBase.FindChild("BaoXiang");

            // When curShowStage has entry 2, mNextProperty is cleared so a box click sends the
            // prize request, and the box gets the second icon with its effect restarted from the
            // pool.
            if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mStagePrizeGetInfo.ContainsKey(mNonPersistenLogicMember.curShowStage) && PlayState.mainPlayer.mCompleteMember.mArenaInfo.mStagePrizeGetInfo[mNonPersistenLogicMember.curShowStage] == 2)
            {
                mUI2DBase.FindChild("Label").gameObject.GetComponent<UILabel>().text = StrTable.getStr(100273u);
                mNonPersistenLogicMember.mNextProperty = null;
                CommonUtils.SetIcon(box.gameObject.GetComponent<UISprite>(), "JiChuTuBiao3", "JJC_baoxiang2");

                if (mNonPersistenLogicMember.mEffect.mInstance != null)
                {
                    ParticlePoolManager.GetSingleton().RetrieveInstant(mNonPersistenLogicMember.mEffect.mInstance);
                    mNonPersistenLogicMember.mEffect.UnHandleMatche();
                }

                mNonPersistenLogicMember.mEffect.HandleMatche(ParticlePoolManager.GetSingleton().getParticleGameModelInstant("eff_ui_hx_guanka_baoxiang").ParticleGO);
            }
            else
            {
                // At the top stage with nothing to claim, there is no stage to search for, so the
                // box is hidden and its label and effect are cleared.
                int nextStageId = ArenaStagePropertyMgr.GetSingleton().mMaxStageId + 1;
                // The scan starts at stage 2 and takes the first stage that has no prize entry at
                // all. Example: with highest stage 10, curShowStage 4 and entries for stages 1 to
                // 5, it gives stage 6. If every stage up to 10 has an entry, nextStageId ends at
                // 11 and the box is hidden.
                if (mNonPersistenLogicMember.curShowStage < ArenaStagePropertyMgr.GetSingleton().mMaxStageId)
                {
                    for (nextStageId = 2; nextStageId <= ArenaStagePropertyMgr.GetSingleton().mMaxStageId; nextStageId++)
                    {
                        if (!PlayState.mainPlayer.mCompleteMember.mArenaInfo.mStagePrizeGetInfo.ContainsKey(nextStageId))
                            break;
                    }
                }

                if (nextStageId <= ArenaStagePropertyMgr.GetSingleton().mMaxStageId)
                {
                    // The found stage becomes mNextProperty, so a box click previews its rewards
                    // instead of sending a request.
                    mNonPersistenLogicMember.mNextProperty = ArenaStagePropertyMgr.GetSingleton().GetArenaStageById(nextStageId);
                    mUI2DBase.FindChild("Label").gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100274u), mNonPersistenLogicMember.mNextProperty.mName);
                    CommonUtils.SetIcon(box.gameObject.GetComponent<UISprite>(), "JiChuTuBiao3", "JJC_baoxiang1");
                }
                else
                {
                    box.gameObject.SetActive(false);
                    mUI2DBase.FindChild("Label").gameObject.GetComponent<UILabel>().text = string.Empty;
                }
                // The effect is removed in both cases, so only the branch with entry 2 shows it.
                if (mNonPersistenLogicMember.mEffect.mInstance != null)
                {
                    ParticlePoolManager.GetSingleton().RetrieveInstant(mNonPersistenLogicMember.mEffect.mInstance);
                    mNonPersistenLogicMember.mEffect.UnHandleMatche();
                }
            }

            // The stage icon always shows the current stage's texture, independent of
            // curShowStage.
            ArenaStageProperty property = ArenaStagePropertyMgr.GetSingleton().GetArenaStageById(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurStage);

            UIAssetDelayCommandMgr.GetSingleton().SetDelayTexture(this, mUI2DBase.FindChild(mIcon).gameObject.GetComponent<UITexture>(), property.mTeamTex,null);

        }
    }
}
