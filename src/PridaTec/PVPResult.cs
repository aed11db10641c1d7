/*
 * Shows the result screen at the end of a PVP battle and reveals its parts one step at a time.
 * Open stores the outcome in a new NonPersistenLogicMember, builds the 2D UI, binds its buttons,
 * and sets the title texture, particle and music. It then registers two events and either opens
 * the battle-statistics step at once (in IsJiaoXue mode) or starts the AnimationStep coroutine on
 * GameManager. AnimationStep checks mState after every wait, so a Close during the sequence stops
 * any further UI work. Continue, the event handlers and the ZBQH and HSJJ buttons all lead on to
 * ZhanDouTongJiUI, JJCPaiMingFanPaiUI or a back-to-main-city request, and Close tears the screen
 * down and drops the per-open data.
 */
using System;
using System.Collections;
using PridaTec;
using NetProto;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// UI module whose lifecycle is driven by mState: Init, then Open and Close any number of
    /// times, then UnInit. Open does nothing while the screen is already open, and Close does
    /// nothing while it is not.
    /// </summary>
    public class PVPResult : BaseUI
    {
        /// <summary>
        /// Data for the current opening only. Open replaces it with a new instance, and Close
        /// resets it and sets it to null, so it is null whenever the screen is closed.
        /// </summary>
        public PVPResult.NonPersistenLogicMember mNonPersistenLogicMember;

        /// <summary>
        /// Prefab name passed to Create2DUI. The path fields below are looked up relative to the
        /// created UI's root with FindChild or GetTransform.
        /// </summary>
        private string mUIName = "PVPResult";

        private string mContinue = "Continue";

        /// <summary>
        /// Paths starting with "1/" sit under the child group "1". AnimationStep activates that
        /// group, and ContinueOnClick hides it again.
        /// </summary>
        private string mJiangBei = "1/JiangBei";

        private string mJiFen = "1/JiFen";

        private string mJiangBeiLabel = "1/JiangBei/JiangBeiLabel";

        private string mJiangBeiParticle = "1/JiangBeiParticle";

        private string mExp = "1/Exp";

        private string mExpLimit = "Limit";

        private string mJinDu = "JinDu";

        private string mLianSheng = "1/VictoryStreak";

        private string mLianShenBG = "1/VictoryStreakBG";

        private string mBiFen = "1/BiFen";

        private string mMyKill = "1/BiFen/My";

        private string mVS = "1/BiFen/VS";

        private string mMatchKill = "1/BiFen/Match";

        private string mFailTiShi = "1/FailTiShi";

        private string mTitleEffect = "TitleEffect";

        private string mAwardDaiBi = "1/AwardDaiBi";

        /// <summary>
        /// The ZBQH and HSJJ icons become buttons only when their opening condition is reached;
        /// otherwise Open greys them out. The HongDian children under them are shown or hidden from
        /// the red-point checks.
        /// </summary>
        private string mZBQH = "1/FailTiShi/ZBQH/Icon";

        private string mHSJJ = "1/FailTiShi/HSJJ/Icon";

        private string mZBQHtishi = "1/FailTiShi/ZBQH/HongDian";

        private string mHSJJtishi = "1/FailTiShi/HSJJ/HongDian";

        /// <summary>
        /// Created in Init and dropped in UnInit. RegistNonPersistenEvent and
        /// UnRegistNonPersistenEvent both use it, so Open and Close must run between those two
        /// calls.
        /// </summary>
        private EventReceiver mEventReceiver;

        public override void Init()
        {
            base.mState = UIModulesState.init;
            this.mEventReceiver = new EventReceiver(new LogicEventHandler(this.OnEvent));
        }

        public override void UnInit()
        {
            base.mState = UIModulesState.unInit;
            this.mEventReceiver = null;
        }

        /// <summary>
        /// Events are listened for only while the screen is open. Open registers them after it sets
        /// mState to open, and Close unregisters them before destroying the UI.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            this.mEventReceiver.RegisterEvent(EEventName.BASECONTROLLEREVENT);
            this.mEventReceiver.RegisterEvent(EEventName.OPENZHANBAO);
        }

        private void UnRegistNonPersistenEvent()
        {
            this.mEventReceiver.UnregisterEvent(EEventName.BASECONTROLLEREVENT);
            this.mEventReceiver.UnregisterEvent(EEventName.OPENZHANBAO);
        }

        /// <summary>
        /// The two name checks are independent ifs. BASECONTROLLEREVENT opens the statistics screen
        /// in the variant that matches the stored result, and a BTRST_NONE result opens nothing.
        /// OPENZHANBAO goes through OpenZhanBaoUI. Every path returns false. Both branches read
        /// mNonPersistenLogicMember, which exists only while the screen is open.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            if (evt.GetName() == EEventName.BASECONTROLLEREVENT)
            {
                if (this.mNonPersistenLogicMember.mResult == BattleResult.BTRST_VICTORY)
                {
                    // ExitPVP is passed as the callback in each variant, so leaving the statistics
                    // screen sends the back-to-main-city request.
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanDouTongJiUI>().Open(ZhanDouTongJiUI.WinFailType.win, BaseController.listBattleTongJi, new UIEventListener.VoidDelegate(this.ExitPVP), UI2DBase.DepthLevel.Level_1000, null, null);
                }
                else if (this.mNonPersistenLogicMember.mResult == BattleResult.BTRST_FAIL)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanDouTongJiUI>().Open(ZhanDouTongJiUI.WinFailType.fail, BaseController.listBattleTongJi, new UIEventListener.VoidDelegate(this.ExitPVP), UI2DBase.DepthLevel.Level_1000, null, null);
                }
                else if (this.mNonPersistenLogicMember.mResult == BattleResult.BTRST_DOGFALL)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanDouTongJiUI>().Open(ZhanDouTongJiUI.WinFailType.dogfall, BaseController.listBattleTongJi, new UIEventListener.VoidDelegate(this.ExitPVP), UI2DBase.DepthLevel.Level_1000, null, null);
                }
            }
            if (evt.GetName() == EEventName.OPENZHANBAO)
            {
                this.OpenZhanBaoUI();
            }
            return false;
        }

        /// <summary>
        /// kill is stored as myKillCount and die as matchKillCount. Their values set how many score
        /// children AnimationStep activates. The stage default, int.MaxValue, is the same as the
        /// field's own default.
        /// </summary>
        public void Open(BattleResult result, WuJiang[] wujiang, WuJiang[] matchWuJiang, int nJiangBei, int nExp, int nDayWinCount, int kill, int die, int lianVictory = 1, BattleType battleType = BattleType.BTTYPE_ARENA, int stage = 2147483647)
        {
            if (base.mState == UIModulesState.open)
            {
                return;
            }
            // A fresh instance on every open, so no value from an earlier battle carries over.
            this.mNonPersistenLogicMember = new PVPResult.NonPersistenLogicMember();
            base.mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(this.mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mContinue).gameObject, 1, new UIEventListener.VoidDelegate[]
			{
				new UIEventListener.VoidDelegate(this.ContinueOnClick)
			}, null, null, false);
            // Opening condition 3 controls the ZBQH icon. When it is reached, ZBQHonClick is bound
            // to the icon. When it is not, the sprite is greyed and no click handler is attached.
            OpeningCondition gearCondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(3);
            if (CommonUtils.ReachCondition(gearCondition.gKCondition, gearCondition.levelCondition, gearCondition.arenaStage, gearCondition.victoryCount, true, 0))
            {
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mZBQH).gameObject, 1, new UIEventListener.VoidDelegate[]
				{
					new UIEventListener.VoidDelegate(this.ZBQHonClick)
				}, null, null, false);
            }
            else
            {
                CommonUtils.NewGreyIcon(this.mUI2DBase.GetComponent<UISprite>(this.mUI2DBase.GameObject.transform, this.mZBQH));
            }
            // Opening condition 1 controls the HSJJ icon in the same way, with HSJJonClick as the
            // handler.
            OpeningCondition skillCondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(1);
            if (CommonUtils.ReachCondition(skillCondition.gKCondition, skillCondition.levelCondition, skillCondition.arenaStage, skillCondition.victoryCount, true, 0))
            {
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mHSJJ).gameObject, 1, new UIEventListener.VoidDelegate[]
				{
					new UIEventListener.VoidDelegate(this.HSJJonClick)
				}, null, null, false);
            }
            else
            {
                CommonUtils.NewGreyIcon(this.mUI2DBase.GetComponent<UISprite>(this.mUI2DBase.GameObject.transform, this.mHSJJ));
            }
            // Both red-dot children are set on or off explicitly, so whatever state the prefab
            // starts with is always overwritten.
            if (KengWeiEquipmentUI.IsShowRedPointByEnter())
            {
                this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mZBQHtishi).gameObject.SetActive(true);
            }
            if (!KengWeiEquipmentUI.IsShowRedPointByEnter())
            {
                this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mZBQHtishi).gameObject.SetActive(false);
            }
            if (JieyinUI.IsShowRedPointByEnter())
            {
                this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mHSJJtishi).gameObject.SetActive(true);
            }
            if (!JieyinUI.IsShowRedPointByEnter())
            {
                this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mHSJJtishi).gameObject.SetActive(false);
            }
            // The title texture follows the result. BTRST_NONE matches none of the branches, so
            // the title keeps the texture the prefab already has.
            if (result == BattleResult.BTRST_FAIL)
            {
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, this.mUI2DBase.GameObject.transform.FindChild("Title").gameObject.GetComponent<UITexture>(), "shibaitu", null, 2, null);
            }
            else if (result == BattleResult.BTRST_DOGFALL)
            {
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, this.mUI2DBase.GameObject.transform.FindChild("Title").gameObject.GetComponent<UITexture>(), "pingju", null, 2, null);
            }
            else if (result == BattleResult.BTRST_VICTORY)
            {
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, this.mUI2DBase.GameObject.transform.FindChild("Title").gameObject.GetComponent<UITexture>(), "shenglitu", null, 2, null);
            }
            this.mUI2DBase.Show("");
            // These fields are filled in after Show but before the coroutine starts, so
            // AnimationStep always reads the values from this call.
            this.mNonPersistenLogicMember.mResult = result;
            this.mNonPersistenLogicMember.myWuJiang = wujiang;
            this.mNonPersistenLogicMember.matchWuJiang = matchWuJiang;
            this.mNonPersistenLogicMember.mDayWinCount = nDayWinCount;
            this.mNonPersistenLogicMember.mJiangBei = nJiangBei;
            this.mNonPersistenLogicMember.mExp = nExp;
            this.mNonPersistenLogicMember.lianVictory = lianVictory;
            this.mNonPersistenLogicMember.myKillCount = kill;
            this.mNonPersistenLogicMember.matchKillCount = die;
            this.mNonPersistenLogicMember.mBattleType = battleType;
            this.mNonPersistenLogicMember.stage = stage;
            // In IsJiaoXue mode, a victory on a level id that has no entry yet in mJXPrizeInfo
            // replaces the passed-in exp with the expAward of the ArenaGuideProperty whose
            // guankaId matches mJiaoXueGuanKaId.
            if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.IsJiaoXue && this.mNonPersistenLogicMember.mResult == BattleResult.BTRST_VICTORY && !PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJXPrizeInfo.ContainsKey(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJiaoXueGuanKaId))
            {
                ArenaGuideProperty arenaGuideProperty = Singleton<ArenaGuidePropertyMgr>.GetSingleton().mListArenaGuide.Find((ArenaGuideProperty guide) => guide.guankaId == PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJiaoXueGuanKaId);
                this.mNonPersistenLogicMember.mExp = arenaGuideProperty.expAward;
            }
            // mState must be open before AnimationStep runs, because every step of the coroutine
            // checks it.
            base.mState = UIModulesState.open;
            Singleton<RegionBackGroundMusic>.GetSingleton().StopSceneMusic();
            // Only BTRST_VICTORY gets the win particle and victory music. Fail, dogfall and none
            // all get the fail particle and music.
            if (result == BattleResult.BTRST_VICTORY)
            {
                this.mUI2DBase.GameObject.transform.FindChild(this.mTitleEffect).GetComponent<NGUIParticle>().PrefabName = "eff_ui_hx_win_tongyong";
                Singleton<SoundManager>.GetSingleton().PlayMusic("SceneMusic/Victory_01", 1f, false, 1f, true, null);
            }
            else
            {
                this.mUI2DBase.GameObject.transform.FindChild(this.mTitleEffect).GetComponent<NGUIParticle>().PrefabName = "eff_ui_hx_fail_shibai";
                Singleton<SoundManager>.GetSingleton().PlayMusic("SceneMusic/Fail_01", 1f, false, 1f, true, null);
            }
            // ArenaBiaoqingUI is opened only outside IsJiaoXue mode. Close closes it again if it
            // is still open.
            if (!PlayState.mainPlayer.mCompleteMember.mArenaInfo.IsJiaoXue)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBiaoqingUI>().Open();
            }
            this.RegistNonPersistenEvent();
            base.OpenPost();
            // In IsJiaoXue mode the reveal sequence is skipped entirely and the statistics step
            // follows at once.
            if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.IsJiaoXue)
            {
                this.OpenZhanBaoUI();
                return;
            }
            // The coroutine is started on GameManager. It therefore keeps running after Close and
            // relies on its mState checks to stop touching the destroyed UI.
            GameManager.GetSingleton().StartCoroutine(this.AnimationStep());
        }

        /// <summary>
        /// Teardown order: the data is reset, events are unregistered, and the UI is hidden and
        /// destroyed before mState becomes close. Any event or coroutine step after this point sees
        /// that the screen is not open.
        /// </summary>
        public override void Close()
        {
            if (base.mState == UIModulesState.open)
            {
                this.mNonPersistenLogicMember.Destory();
                this.mNonPersistenLogicMember = null;
                NGUIParticle titleEffect = this.mUI2DBase.GameObject.transform.FindChild(this.mTitleEffect).GetComponent<NGUIParticle>();
                this.UnRegistNonPersistenEvent();
                this.mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(this.mUI2DBase);
                this.mUI2DBase = null;
                base.mState = UIModulesState.close;
                if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBiaoqingUI>().mState == UIModulesState.open)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBiaoqingUI>().Close();
                }
                base.ClosePost("");
            }
        }

        /// <summary>
        /// Ends the guide step tied to the clicked object, then checks condition 3 again. Only if
        /// it is still reached does it record ZBQH in PlayState.mReturnMainCity before sending the
        /// back-to-main-city request.
        /// </summary>
        private void ZBQHonClick(GameObject obj)
        {
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            OpeningCondition openingConditionById = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(3);
            if (!CommonUtils.ReachCondition(openingConditionById.gKCondition, openingConditionById.levelCondition, openingConditionById.arenaStage, openingConditionById.victoryCount, false, 0))
            {
                return;
            }
            PlayState.mReturnMainCity = PlayState.returnMainCity.ZBQH;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null, ENetSession.ENS_C2S);
        }

        /// <summary>
        /// Same flow as ZBQHonClick, but uses opening condition 1 and records HSJJ as the return
        /// target.
        /// </summary>
        private void HSJJonClick(GameObject obj)
        {
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            OpeningCondition openingConditionById = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(1);
            if (!CommonUtils.ReachCondition(openingConditionById.gKCondition, openingConditionById.levelCondition, openingConditionById.arenaStage, openingConditionById.victoryCount, false, 0))
            {
                return;
            }
            PlayState.mReturnMainCity = PlayState.returnMainCity.HSJJ;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null, ENetSession.ENS_C2S);
        }

        /// <summary>
        /// Callback given to ZhanDouTongJiUI. It only sends the back-to-main-city request and
        /// leaves this screen open.
        /// </summary>
        private void ExitPVP(GameObject go)
        {
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null, ENetSession.ENS_C2S);
        }

        /// <summary>
        /// Acts only when the current game state is a PlayState that has a BattleController. With
        /// IsServerRealPVP it asks the server for combat statistics instead of opening a screen
        /// locally. Otherwise a victory opens the win variant, and any other result, dogfall
        /// included, opens the fail variant.
        /// </summary>
        private void OpenZhanBaoUI()
        {
            PlayState playState = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
            if (playState != null && playState.BattleController != null)
            {
                if (GameManager.GetSingleton().IsServerRealPVP)
                {
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CSMsgRequestCombatStatisticsInfo, null, ENetSession.ENS_C2S);
                }
                else if (this.mNonPersistenLogicMember.mResult == BattleResult.BTRST_VICTORY)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanDouTongJiUI>().Open(ZhanDouTongJiUI.WinFailType.win, BaseController.listBattleTongJi, new UIEventListener.VoidDelegate(this.ExitPVP), UI2DBase.DepthLevel.Level_1000, null, null);
                }
                else
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanDouTongJiUI>().Open(ZhanDouTongJiUI.WinFailType.fail, BaseController.listBattleTongJi, new UIEventListener.VoidDelegate(this.ExitPVP), UI2DBase.DepthLevel.Level_1000, null, null);
                }
            }
        }

        /// <summary>
        /// Hides the Continue button and the "1" group first, so neither can be used again.
        /// BTTYPE_ARENA_O then goes to JJCPaiMingFanPaiUI, and every other battle type goes through
        /// OpenZhanBaoUI.
        /// </summary>
        private void ContinueOnClick(GameObject go)
        {
            go.SetActive(false);
            this.mUI2DBase.FindChild("1").gameObject.SetActive(false);
            if (this.mNonPersistenLogicMember.mBattleType == BattleType.BTTYPE_ARENA_O)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JJCPaiMingFanPaiUI>().Open();
            }
            else
            {
                this.OpenZhanBaoUI();
            }
        }

        /// <summary>
        /// Fills a player panel under root: level, name with the union name in a colour tag when
        /// mHaveUnion is set, and five hero slots named "0" to "4". A slot is filled only if its
        /// index is within wujiang and the entry is non-null; every other slot is hidden. For
        /// example, with three heroes, slots 0 to 2 are filled and slots 3 and 4 are hidden. A null
        /// mainPlayer leaves the panel untouched.
        /// </summary>
        public void Refresh(Transform root, MainPlayer mainPlayer, WuJiang[] wujiang)
        {
            if (mainPlayer != null)
            {
                root.FindChild("Level").gameObject.GetComponent<UILabel>().text = mainPlayer.Attribute.mLevel.ToString();
                if (mainPlayer.Attribute.mHaveUnion)
                {
                    root.FindChild("Name").gameObject.GetComponent<UILabel>().text = string.Format("{0} [00F0C3]({1})", mainPlayer.Attribute.mName, mainPlayer.Attribute.UnionName);
                }
                else
                {
                    root.FindChild("Name").gameObject.GetComponent<UILabel>().text = mainPlayer.Attribute.mName;
                }
                for (int i = 0; i < 5; i++)
                {
                    if (i < wujiang.Length && wujiang[i] != null)
                    {
                        Transform slot = root.FindChild(i.ToString());
                        CommonUtils.SetIcon(slot.FindChild("DiKuang").gameObject.GetComponent<UISprite>(), AnyItemUI.GetPinJieAltasName(wujiang[i].WuJiangInfo.WuJiangCfg.mPinZhi), AnyItemUI.GetPinJieSpriteName(wujiang[i].WuJiangInfo.WuJiangCfg.mPinZhi));
                        CommonUtils.SetIcon(slot.FindChild("Icon").gameObject.GetComponent<UISprite>(), wujiang[i].WuJiangInfo.WuJiangCfg.uBigHeadAtalsName, wujiang[i].WuJiangInfo.WuJiangCfg.uBigHeadSpriteName);
                        // The slot's Level label shows the hero's Stars value.
                        slot.FindChild("Level").gameObject.GetComponent<UILabel>().text = wujiang[i].WuJiangInfo.Stars.ToString();
                    }
                    else
                    {
                        CommonUtils.VisableByRot(root.FindChild(i.ToString()).gameObject, false);
                    }
                }
            }
        }

        /// <summary>
        /// Same panel fill for the opponent, except that the name format depends on which server
        /// the opponent belongs to.
        /// </summary>
        public void Refresh(Transform root, MatchPlayer matchPlayer, WuJiang[] wujiang)
        {
            if (matchPlayer != null)
            {
                root.FindChild("Level").gameObject.GetComponent<UILabel>().text = matchPlayer.Attribute.mLevel.ToString();
                // The first branch covers a null CurChoiceServerInfo or a matching server id, and
                // the else-if covers exactly the opposite. Only the same-server case shows the
                // union name, and only when it is non-empty. A player from another server gets
                // string 100915, formatted with the name and the server id.
                if (ServerInfo.CurChoiceServerInfo == null || matchPlayer.Attribute.mServerId == ServerInfo.CurChoiceServerInfo.strServerId)
                {
                    if (matchPlayer.Attribute.mUnionName != null && matchPlayer.Attribute.mUnionName != "")
                    {
                        root.FindChild("Name").gameObject.GetComponent<UILabel>().text = string.Format("{0} [00F0C3]({1})", matchPlayer.Attribute.mName, matchPlayer.Attribute.mUnionName);
                    }
                    else
                    {
                        root.transform.FindChild("Name").gameObject.GetComponent<UILabel>().text = matchPlayer.Attribute.mName;
                    }
                }
                else if (ServerInfo.CurChoiceServerInfo != null && matchPlayer.Attribute.mServerId != ServerInfo.CurChoiceServerInfo.strServerId)
                {
                    root.FindChild("Name").gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100915u, "Code.txt"), matchPlayer.Attribute.mName, matchPlayer.Attribute.mServerId);
                }
                for (int i = 0; i < 5; i++)
                {
                    if (i < wujiang.Length && wujiang[i] != null)
                    {
                        Transform slot = root.FindChild(i.ToString());
                        CommonUtils.SetIcon(slot.FindChild("DiKuang").gameObject.GetComponent<UISprite>(), AnyItemUI.GetPinJieAltasName(wujiang[i].WuJiangInfo.WuJiangCfg.mPinZhi), AnyItemUI.GetPinJieSpriteName(wujiang[i].WuJiangInfo.WuJiangCfg.mPinZhi));
                        CommonUtils.SetIcon(slot.FindChild("Icon").gameObject.GetComponent<UISprite>(), wujiang[i].WuJiangInfo.WuJiangCfg.uBigHeadAtalsName, wujiang[i].WuJiangInfo.WuJiangCfg.uBigHeadSpriteName);
                        slot.FindChild("Level").gameObject.GetComponent<UILabel>().text = wujiang[i].WuJiangInfo.Stars.ToString();
                    }
                    else
                    {
                        CommonUtils.VisableByRot(root.FindChild(i.ToString()).gameObject, false);
                    }
                }
            }
        }

        /// <summary>
        /// Reveal sequence. Each step runs only while mState is open and usually ends with a
        /// WaitForSecondsRealtime, so the timing does not depend on Time.timeScale. Order: title
        /// and particle, the "1" group, the opponent's kills then the player's kills, JiangBei or
        /// JiFen, fail hints, the win-streak label, and finally the Continue button.
        /// </summary>
        private IEnumerator AnimationStep()
        {
            if (base.mState == UIModulesState.open)
            {
                this.mUI2DBase.GameObject.transform.FindChild("Title").gameObject.SetActive(true);
                this.mUI2DBase.GameObject.transform.FindChild(this.mTitleEffect).GetComponent<NGUIParticle>().HandleCreate(null);
                yield return new WaitForSecondsRealtime(0.5f);
            }
            if (base.mState == UIModulesState.open)
            {
                this.mUI2DBase.FindChild("1").gameObject.SetActive(true);
            }
            if (base.mState == UIModulesState.open)
            {
                Transform trans = this.mUI2DBase.FindChild(this.mBiFen);
                this.mUI2DBase.FindChild(this.mVS).gameObject.SetActive(true);
                trans = this.mUI2DBase.FindChild(this.mMatchKill);
                trans.gameObject.SetActive(true);
                // Activates the first matchKillCount children named "0", "1" and so on, then
                // enables the TweenPosition on "0d", "1d" and so on. The wait is 0.2 s per kill:
                // three kills activate children 0 to 2 and wait 0.6 s, while zero kills activate
                // nothing and do not wait.
                for (int i = 0; i < this.mNonPersistenLogicMember.matchKillCount; i++)
                {
                    trans.FindChild(Convert.ToString(i)).gameObject.SetActive(true);
                }
                for (int i = 0; i < this.mNonPersistenLogicMember.matchKillCount; i++)
                {
                    trans.FindChild(string.Format("{0}d", i)).gameObject.GetComponent<TweenPosition>().enabled = true;
                }
                float delay = 0.2f * this.mNonPersistenLogicMember.matchKillCount;
                yield return new WaitForSecondsRealtime(delay);
                if (base.mState == UIModulesState.open)
                {
                    trans.gameObject.SetActive(true);
                    // The player's kills follow the same pattern under mMyKill, with 0.2 s per
                    // kill from myKillCount.
                    trans = this.mUI2DBase.FindChild(this.mMyKill);
                    trans.gameObject.SetActive(true);
                    for (int i = 0; i < this.mNonPersistenLogicMember.myKillCount; i++)
                    {
                        trans.FindChild(Convert.ToString(i)).gameObject.SetActive(true);
                    }
                    for (int i = 0; i < this.mNonPersistenLogicMember.myKillCount; i++)
                    {
                        trans.FindChild(string.Format("{0}d", i)).gameObject.GetComponent<TweenPosition>().enabled = true;
                    }
                    delay = 0.2f * this.mNonPersistenLogicMember.myKillCount;
                    yield return new WaitForSecondsRealtime(delay);
                }
            }
            // The JiangBei count-up is skipped in IsJiaoXue mode and for ARENA_L,
            // REALTIMEPVPQIECUO and ARENA_O. ARENA_O takes the JiFen branch below instead.
            if (base.mState == UIModulesState.open && !PlayState.mainPlayer.mCompleteMember.mArenaInfo.IsJiaoXue && this.mNonPersistenLogicMember.mBattleType != BattleType.BTTYPE_ARENA_L && this.mNonPersistenLogicMember.mBattleType != BattleType.BTTYPE_REALTIMEPVPQIECUO && this.mNonPersistenLogicMember.mBattleType != BattleType.BTTYPE_ARENA_O)
            {
                this.mUI2DBase.FindChild(this.mJiangBei).gameObject.SetActive(true);
                Transform trans = this.mUI2DBase.FindChild(this.mJiangBeiLabel);
                yield return new WaitForSecondsRealtime(0.3f);
                NumberTextGrowScript jiangBeiGrow = null;
                if (base.mState == UIModulesState.open)
                {
                    // A new NumberTextGrowScript is added to the label on each open. The sign goes
                    // into prefixStr and the magnitude into value: mJiangBei -12 gives prefix "-"
                    // and value 12, while 0 gives prefix "+" and value 0.
                    jiangBeiGrow = trans.gameObject.AddComponent<NumberTextGrowScript>();
                    jiangBeiGrow.Reset();
                    jiangBeiGrow.deltaValue = 1;
                    if (this.mNonPersistenLogicMember.mJiangBei >= 0)
                    {
                        jiangBeiGrow.prefixStr = "+";
                    }
                    else
                    {
                        jiangBeiGrow.prefixStr = "-";
                    }
                    jiangBeiGrow.value = Mathf.Abs(this.mNonPersistenLogicMember.mJiangBei);
                }
                // The wait before the scale tween is 0.1 s times CommonUtils.Getdigit of
                // mJiangBei.
                float delay = CommonUtils.Getdigit(this.mNonPersistenLogicMember.mJiangBei) * 0.1f;
                yield return new WaitForSecondsRealtime(delay);
                // jiangBeiGrow is only set when the state was open before the previous
                // wait. The open check here also covers that case.
                if (base.mState == UIModulesState.open)
                {
                    jiangBeiGrow.gameObject.GetComponent<TweenScale>().enabled = true;
                }
                if (base.mState == UIModulesState.open)
                {
                    // The JiangBei particle is created only after the scale tween has been
                    // enabled.
                    CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mJiangBeiParticle).HandleCreate(null);
                }
            }
            else if (base.mState == UIModulesState.open && this.mNonPersistenLogicMember.mBattleType == BattleType.BTTYPE_ARENA_O)
            {
                Transform trans = this.mUI2DBase.FindChild(this.mJiFen);
                trans.gameObject.SetActive(true);
                UISprite bgSprite = trans.FindChild("BG").gameObject.GetComponent<UISprite>();
                // JiFen is shown without animation. A positive value gets the TY_zidi01 background
                // and green "+n". A negative value gets TY_zidi02 and red "-n"; for example, -5
                // shows "[FF3800]-5". Zero keeps the prefab background and shows red "+0".
                if (this.mNonPersistenLogicMember.mJiangBei > 0)
                {
                    CommonUtils.SetIcon(bgSprite, "TY_zidi01");
                    trans.gameObject.GetComponent<UILabel>().text = string.Format("[38FF00]+{0}", this.mNonPersistenLogicMember.mJiangBei);
                }
                else if (this.mNonPersistenLogicMember.mJiangBei < 0)
                {
                    CommonUtils.SetIcon(bgSprite, "TY_zidi02");
                    trans.gameObject.GetComponent<UILabel>().text = string.Format("[FF3800]-{0}", Mathf.Abs(this.mNonPersistenLogicMember.mJiangBei));
                }
                else
                {
                    trans.gameObject.GetComponent<UILabel>().text = "[FF3800]+0";
                }
            }
            // The fail hints appear only for BTRST_FAIL outside IsJiaoXue mode, and only for
            // ARENA, ARENA_L or ARENA_O. Showing them also fires the PVPFailTiShi guide trigger
            // with this UI's LogicUIName.
            if (base.mState == UIModulesState.open && this.mNonPersistenLogicMember.mResult == BattleResult.BTRST_FAIL && !PlayState.mainPlayer.mCompleteMember.mArenaInfo.IsJiaoXue)
            {
                if (this.mNonPersistenLogicMember.mBattleType == BattleType.BTTYPE_ARENA || this.mNonPersistenLogicMember.mBattleType == BattleType.BTTYPE_ARENA_L || this.mNonPersistenLogicMember.mBattleType == BattleType.BTTYPE_ARENA_O)
                {
                    this.mUI2DBase.GameObject.transform.FindChild(this.mFailTiShi).gameObject.SetActive(true);
                    Singleton<GuideLineManager>.GetSingleton().GuideLineTrigger(TriggerType.PVPFailTiShi, this.mUI2DBase.LogicUIName, "");
                    yield return new WaitForSecondsRealtime(0.3f);
                }
            }
            // The streak label needs a victory with lianVictory of at least 2, so a caller that
            // keeps the default of 1 never shows it. The text is string 100918, formatted with the
            // streak count.
            if (base.mState == UIModulesState.open && this.mNonPersistenLogicMember.mResult == BattleResult.BTRST_VICTORY && this.mNonPersistenLogicMember.lianVictory >= 2 && !PlayState.mainPlayer.mCompleteMember.mArenaInfo.IsJiaoXue)
            {
                this.mUI2DBase.GameObject.transform.FindChild(this.mLianShenBG).gameObject.SetActive(true);
                UILabel lianShengLabel = this.mUI2DBase.GameObject.transform.FindChild(this.mLianSheng).gameObject.GetComponent<UILabel>();
                lianShengLabel.gameObject.SetActive(true);
                lianShengLabel.text = string.Format(StrTable.getStr(100918u, "Code.txt"), this.mNonPersistenLogicMember.lianVictory);
                yield return new WaitForSecondsRealtime(0.3f);
            }
            // Continue is activated here at the very end of the sequence. When mTestModeBegin is
            // set, the back-to-main-city request is sent at once, without waiting for a click.
            if (base.mState == UIModulesState.open)
            {
                this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mContinue).gameObject.SetActive(true);
                if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mTestModeBegin)
                {
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null, ENetSession.ENS_C2S);
                }
            }
            yield break;
        }

        public PVPResult()
        {
        }

        /// <summary>
        /// Per-open battle data. Destory clears the hero arrays, mDayWinCount, mJiangBei,
        /// isOpenPrizeUI and mResult but leaves the other fields unchanged. Close then drops the
        /// instance, and the next Open creates a new one.
        /// </summary>
        public class NonPersistenLogicMember
        {
            public int mDayWinCount;

            public int mJiangBei;

            public int mExp;

            public int lianVictory;

            public int myKillCount;

            public int matchKillCount;

            /// <summary>
            /// Defaults to int.MaxValue, the same default as Open's stage parameter.
            /// </summary>
            public int stage = 2147483647;

            public bool isOpenPrizeUI;

            public WuJiang[] myWuJiang;

            public WuJiang[] matchWuJiang;

            public BattleResult mResult;

            /// <summary>
            /// Defaults to BTTYPE_ARENA, the same default as Open's battleType parameter.
            /// </summary>
            public BattleType mBattleType = BattleType.BTTYPE_ARENA;

            public void Destory()
            {
                this.myWuJiang = null;
                this.matchWuJiang = null;
                this.mDayWinCount = 0;
                this.mJiangBei = 0;
                this.isOpenPrizeUI = false;
                this.mResult = BattleResult.BTRST_NONE;
            }
        }
    }
}
