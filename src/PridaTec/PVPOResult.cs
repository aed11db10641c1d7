/*
 * Shows the result panel after a PvP battle and leads the player from it to the battle statistics
 * screen. PVPOResult.Open builds the panel and picks title art, title effect and music from the
 * BattleResult. It fills two PlayerInfoItemEx rows: the own side from PlayState.mainPlayer and the
 * opponent from the first MatchPlayerManager entry. It then starts the AnimationStep coroutine,
 * which reveals the title, the mJiangBei change line and the Continue button in timed stages.
 * Objects created per open live in NonPersistenLogicMember, which Close tears down before it
 * destroys the 2D UI, and pressing Continue opens the statistics view and, on victory,
 * JJCPaiMingFanPaiUI.
 */
using System.Collections;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// Fills one player's row under a root GameObject: a level label, a name label, up to three
    /// general portraits in children named "0" to "2", and a particle on the "Effect" child whose
    /// prefab depends on whether the row is the own side or the opponent.
    /// </summary>
    public class PlayerInfoItemEx : SubBaseUI
    {
        private string mLevel = "Level";
        private string mName = "Name";
        private NGUIParticle mParticle = null;
        private string mEffect = "Effect";
        /// <summary>
        /// Written by whichever Refresh overload ran last: true for MainPlayer, false for
        /// MatchPlayer. Update reads it to choose the particle prefab, and it stays false until a
        /// Refresh runs.
        /// </summary>
        private bool isMyTeam;
        private System.Collections.Generic.List<WuJiangTouXiangUI> mTouXiang = new System.Collections.Generic.List<WuJiangTouXiangUI>();
        /// <summary>
        /// Seconds accumulated by Update; the effect is attached once this reaches 0.8.
        /// </summary>
        private float mOpenTimeLong = 0.0f;
        /// <summary>
        /// Latch that lets the effect attach once per instance; only the constructor sets it back
        /// to false.
        /// </summary>
        private bool IsPlayedEffect = false;

        public PlayerInfoItemEx(BaseUI baseUI, UnityEngine.GameObject root) : base(baseUI, root)
        {
            // Throws if the root has no Effect child or that child lacks NGUIParticle, so every
            // root passed in must carry one.
            mParticle = root.transform.FindChild(mEffect).gameObject.GetComponent<NGUIParticle>();
            mOpenTimeLong = 0.0f;
            IsPlayedEffect = false;
        }

        public override void Destory()
        {
            // Hands any attached particle instance back to the pool before the references are
            // dropped; when no instance is attached, this step is skipped.
            if (mParticle.mInstance != null)
            {
                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mParticle.mInstance, false);
                mParticle.UnHandleMatche();
            }
            mParticle = null;
            mTouXiang.Clear();
            base.Destory();
        }

        public void Update(float fDeltaTime)
        {
            mOpenTimeLong += fDeltaTime;
            // Example: with frames of about 0.0167 s, the sum crosses 0.8 around the 48th call,
            // and later calls only keep adding time because the latch is set.
            if (!IsPlayedEffect && mOpenTimeLong >= 0.8f)
            {
                IsPlayedEffect = true;
                // Any previous instance goes back to the pool first, so a new effect does not
                // stack on top of an old one on the same NGUIParticle.
                if (mParticle.mInstance != null)
                {
                    Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mParticle.mInstance, false);
                    mParticle.UnHandleMatche();
                }
                if (isMyTeam)
                {
                    mParticle.HandleMatche(Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_vs_lansefang", false, 0, false).ParticleGO);
                }
                else
                {
                    mParticle.HandleMatche(Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_vs_hongsefang", false, 0, false).ParticleGO);
                }
            }
        }

        /// <summary>
        /// A null player leaves the row untouched, and isMyTeam keeps its previous value.
        /// </summary>
        public void Refresh(MainPlayer mainPlayer)
        {
            if (mainPlayer != null)
            {
                mRoot.transform.FindChild(mLevel).gameObject.GetComponent<UILabel>().text = mainPlayer.Attribute.mLevel.ToString();
                if (mainPlayer.Attribute.mHaveUnion)
                {
                    // With a union, the label reads like "Name [00F0C3](Union)", where the NGUI
                    // colour tag tints the union part.
                    mRoot.transform.FindChild(mName).gameObject.GetComponent<UILabel>().text = string.Format("{0} [00F0C3]({1})", mainPlayer.Attribute.mName, mainPlayer.Attribute.UnionName);
                }
                else
                {
                    mRoot.transform.FindChild(mName).gameObject.GetComponent<UILabel>().text = mainPlayer.Attribute.mName;
                }

                // The formation slot index is resolved on PlayState.mainPlayer but applied to the
                // passed player's EmBattles, always for the arena offline attack formation.
                EmBattleInfo embattle = mainPlayer.mCompleteMember.EmBattles[(int)PlayState.mainPlayer.mCompleteMember.GetFormationType(NetProto.eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)];
                // Finds the first occupied slot among mEmWuJiang[1..5]; element 0 is never read.
                // If all five slots are zero, iFirstIndex ends at 5, the next loop does not run,
                // and the portrait children keep their current visibility.
                int iFirstIndex = 0;
                for (; iFirstIndex < 5; ++iFirstIndex)
                {
                    if (embattle.mEmWuJiang[iFirstIndex + 1] != 0)
                    {
                        break;
                    }
                }

                int iCount = 0;
                // Takes up to three consecutive slots starting at the first occupied one, never
                // going past slot 5. Example: slots 1..5 = 0,0,12,0,7 give iFirstIndex 2 and i =
                // 2,3,4, so child "0" shows 12, child "1" is hidden and child "2" shows 7. With
                // iFirstIndex 3, only children "0" and "1" are visited.
                for (int i = iFirstIndex; i < 3 + iFirstIndex && i < 5; ++i)
                {
                    if (embattle.mEmWuJiang[i + 1] != 0)
                    {
                        System.Collections.Generic.Dictionary<eUIElemet, object> dic =
                            new System.Collections.Generic.Dictionary<eUIElemet, object>();

                        WuJiangPropertyCfg cfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)embattle.mEmWuJiang[i + 1]);

                        dic.Add(eUIElemet.TouXiang, cfg);
                        dic.Add(eUIElemet.DiKuang, cfg);
                        // The star count comes from the player's own WuJiangData entry whose Index
                        // matches cfg.uId.
                        dic.Add(eUIElemet.Level, mainPlayer.mCompleteMember.WuJiangData.Find(xxx => xxx.Index == cfg.uId).Stars);
                        // The child name comes from iCount, not i, so portraits pack from child
                        // "0" wherever the first occupied slot lies.
                        WuJiangTouXiangUI ui = new WuJiangTouXiangUI(mBaseUI, mRoot.transform.FindChild(iCount.ToString()).gameObject, dic);
                        mTouXiang.Add(ui);
                        CommonUtils.VisableByRot(mRoot.transform.FindChild(iCount.ToString()).gameObject, true);
                    }
                    else
                    {
                        CommonUtils.VisableByRot(mRoot.transform.FindChild(iCount.ToString()).gameObject, false);
                    }
                    ++iCount;
                }

                isMyTeam = true;
            }
        }

        /// <summary>
        /// Same layout as the MainPlayer overload, but the formation comes from
        /// matchPlayer.mEnBattle and the name format depends on the opponent's server.
        /// </summary>
        public void Refresh(MatchPlayer matchPlayer)
        {
            if (matchPlayer != null)
            {
                mRoot.transform.FindChild(mLevel).gameObject.GetComponent<UILabel>().text = matchPlayer.Attribute.mLevel.ToString();

                // If no last-login server ID is known, or the opponent is on the same server, the
                // name uses the union form. The else-if below is the exact complement, so exactly
                // one branch runs.
                if (string.IsNullOrEmpty(ServerInfo.strLastLoginServerId) || matchPlayer.Attribute.mServerId == ServerInfo.strLastLoginServerId)
                {
                    // Null and empty union names both fall back to the bare name.
                    if (matchPlayer.Attribute.mUnionName != null && matchPlayer.Attribute.mUnionName != "")
                    {
                        mRoot.transform.FindChild(mName).gameObject.GetComponent<UILabel>().text = string.Format("{0} [00F0C3]({1})", matchPlayer.Attribute.mName, matchPlayer.Attribute.mUnionName);
                    }
                    else
                    {
                        mRoot.transform.FindChild(mName).gameObject.GetComponent<UILabel>().text = matchPlayer.Attribute.mName;
                    }
                }
                else if (!string.IsNullOrEmpty(ServerInfo.strLastLoginServerId) && matchPlayer.Attribute.mServerId != ServerInfo.strLastLoginServerId)
                {
                    // Cross-server opponents get string-table entry 100915 used as a format, with
                    // the name as {0} and the server ID as {1}; the union is not shown.
                    mRoot.transform.FindChild(mName).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100915), matchPlayer.Attribute.mName, matchPlayer.Attribute.mServerId);
                }

                int iFirstIndex = 0;
                for (; iFirstIndex < 5; ++iFirstIndex)
                {
                    if (matchPlayer.mEnBattle.mEmWuJiang[iFirstIndex + 1] != 0)
                    {
                        break;
                    }
                }

                int iCount = 0;
                for (int i = iFirstIndex; i < 3 + iFirstIndex && i < 5; ++i)
                {
                    if (matchPlayer.mEnBattle.mEmWuJiang[i + 1] != 0)
                    {
                        System.Collections.Generic.Dictionary<eUIElemet, object> dic =
                            new System.Collections.Generic.Dictionary<eUIElemet, object>();

                        WuJiangPropertyCfg cfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)matchPlayer.mEnBattle.mEmWuJiang[i + 1]);

                        dic.Add(eUIElemet.TouXiang, cfg);
                        dic.Add(eUIElemet.DiKuang, cfg);
                        dic.Add(eUIElemet.Level, matchPlayer.WuJiangData.Find(xxx => xxx.Index == cfg.uId).Stars);
                        WuJiangTouXiangUI ui = new WuJiangTouXiangUI(mBaseUI, mRoot.transform.FindChild(iCount.ToString()).gameObject, dic);
                        CommonUtils.VisableByRot(mRoot.transform.FindChild(iCount.ToString()).gameObject, true);
                        mTouXiang.Add(ui);
                    }
                    else
                    {
                        CommonUtils.VisableByRot(mRoot.transform.FindChild(iCount.ToString()).gameObject, false);
                    }
                    ++iCount;
                }

                isMyTeam = false;
            }
        }
    }

    public class PVPOResult : BaseUI
    {
        /// <summary>
        /// Holds everything created for one open of the panel; Open replaces it each time and Close
        /// drops it.
        /// </summary>
        public class NonPersistenLogicMember
        {
            public int mJiangBei;
            public BattleResult mResult;
            public PlayerInfoItemEx mainPlayer;
            public PlayerInfoItemEx matchPlayer;

            /// <summary>
            /// Both rows must be non-null. Open assigns them before mState becomes open, and Close
            /// calls this only while open.
            /// </summary>
            public void Destory()
            {
                mainPlayer.Destory();
                mainPlayer = null;
                matchPlayer.Destory();
                matchPlayer = null;

                mJiangBei = 0;
                mResult = BattleResult.BTRST_NONE;
            }
        }

        public NonPersistenLogicMember mNonPersistenLogicMember;

        private string mUIName = "PVPOResult";
        private string mContinue = "Continue";
        private string mJiFen = "1/JiFen";
        private string mTitleEffect = "TitleEffect";
        private string mMainPlayer = "MainPlayer";
        private string mMatchPlayer = "MatchPlayer";

        public override void Init()
        {
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Opening while already open is ignored, so the first panel's result and rows stay in
        /// place.
        /// </summary>
        public void Open(BattleResult result, int nJiangBei)
        {
            if (mState == UIModulesState.open)
                return;

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000);
            // The Continue handler is bound here, before the panel shows; AnimationStep activates
            // the button itself later.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mContinue).gameObject, 1, ContinueOnClick);

            // Only failure, draw and victory set a title texture; any other result leaves the
            // Title texture as the prefab has it.
            if (result == BattleResult.BTRST_FAIL)
            {
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, mUI2DBase.GameObject.transform.FindChild("Title").gameObject.GetComponent<UITexture>(), "shibaitu", null, 2, null);
            }
            else if (result == BattleResult.BTRST_DOGFALL)
            {
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, mUI2DBase.GameObject.transform.FindChild("Title").gameObject.GetComponent<UITexture>(), "pingju", null, 2, null);
            }
            else if (result == BattleResult.BTRST_VICTORY)
            {
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, mUI2DBase.GameObject.transform.FindChild("Title").gameObject.GetComponent<UITexture>(), "shenglitu", null, 2, null);
            }

            mUI2DBase.Show(); //显示UI
            mNonPersistenLogicMember.mResult = result;
            mNonPersistenLogicMember.mJiangBei = nJiangBei;
            mNonPersistenLogicMember.mainPlayer = new PlayerInfoItemEx(this, mUI2DBase.GameObject.transform.FindChild(mMainPlayer).gameObject);
            mNonPersistenLogicMember.mainPlayer.Refresh(PlayState.mainPlayer);
            mNonPersistenLogicMember.matchPlayer = new PlayerInfoItemEx(this, mUI2DBase.GameObject.transform.FindChild(mMatchPlayer).gameObject);
            // The opponent is the first MatchPlayerManager entry, so that list must be non-empty
            // here.
            mNonPersistenLogicMember.matchPlayer.Refresh(Singleton<MatchPlayerManager>.GetSingleton().mPlayers[0]);

            Singleton<RegionBackGroundMusic>.GetSingleton().StopSceneMusic();
            // Victory gets its own title effect and music; a draw and every other result share the
            // failure ones.
            if (result == BattleResult.BTRST_VICTORY)
            {
                mUI2DBase.GameObject.transform.FindChild(mTitleEffect).GetComponent<NGUIParticle>().PrefabName = "eff_ui_hx_win_tongyong";
                Singleton<SoundManager>.GetSingleton().PlayMusic("SceneMusic/Victory_01");
            }
            else
            {
                mUI2DBase.GameObject.transform.FindChild(mTitleEffect).GetComponent<NGUIParticle>().PrefabName = "eff_ui_hx_fail_shibai";
                Singleton<SoundManager>.GetSingleton().PlayMusic("SceneMusic/Fail_01");
            }
            Refresh();
            // mState must be open before the coroutine starts, because AnimationStep skips each
            // stage unless the panel is open.
            mState = UIModulesState.open;
            // The coroutine runs on GameManager and is not stopped by Close. Its per-stage state
            // checks are what keep it from touching mUI2DBase after Close nulls it.
            GameManager.GetSingleton().StartCoroutine(AnimationStep());
            OpenPost();
        }

        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                // The rows are destroyed first, so their pooled particles are handed back before
                // the UI hierarchy holding them is destroyed.
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();  //隐藏UI
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
                // A companion ArenaBiaoqingUI is closed together with the result panel if it is
                // open.
                if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBiaoqingUI>().mState == UIModulesState.open)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBiaoqingUI>().Close();
                }
                ClosePost("");
            }
        }

        private void Refresh()
        {

        }

        /// <summary>
        /// Timeline from Open: title and title effect at once, the score line at 0.5 s, and the
        /// Continue button at 0.8 s. WaitForSecondsRealtime uses unscaled time, so a paused or
        /// slowed timeScale does not delay the stages. Each stage rechecks mState because Close may
        /// run during a wait.
        /// </summary>
        IEnumerator AnimationStep()
        {
            if (mState == UIModulesState.open)
            {
                mUI2DBase.GameObject.transform.FindChild("Title").gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mTitleEffect).GetComponent<NGUIParticle>().HandleCreate();

                yield return new WaitForSecondsRealtime(0.5f);
            }

            if (mState == UIModulesState.open)
            {
                mUI2DBase.FindChild("1").gameObject.SetActive(true);
                Transform trans = mUI2DBase.FindChild(mJiFen);
                trans.gameObject.SetActive(true);
                UISprite sprite = trans.FindChild("BG").gameObject.GetComponent<UISprite>();

                // Example: mJiangBei 15 gives "[38FF00]+15" on the TY_zidi01 background, and -8
                // gives "[FF3800]-8" through Mathf.Abs on TY_zidi02. A value of 0 gives
                // "[FF3800]+0" and leaves the background sprite as it was.
                if(mNonPersistenLogicMember.mJiangBei > 0)
                {
                    CommonUtils.SetIcon(sprite, "TY_zidi01");
                    trans.gameObject.GetComponent<UILabel>().text = string.Format("[38FF00]+{0}", mNonPersistenLogicMember.mJiangBei);
                }
                else if(mNonPersistenLogicMember.mJiangBei < 0)
                {
                    CommonUtils.SetIcon(sprite, "TY_zidi02");
                    trans.gameObject.GetComponent<UILabel>().text = string.Format("[FF3800]-{0}", Mathf.Abs(mNonPersistenLogicMember.mJiangBei));
                }
                else
                    trans.gameObject.GetComponent<UILabel>().text = "[FF3800]+0";

                yield return new WaitForSecondsRealtime(0.3f);
            }

            if (mState == UIModulesState.open)
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mContinue).gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Does nothing unless the current game state is a PlayState with a BattleController. For
        /// server-run real PvP it only sends a statistics request; otherwise it opens
        /// ZhanDouTongJiUI locally with BaseController.listBattleTongJi and ExitPVP as its
        /// callback.
        /// </summary>
        private void OpenZhanBaoUI()
        {
            PlayState ps = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
            if (ps != null && ps.BattleController != null)
            {
                if (GameManager.GetSingleton().IsServerRealPVP)
                {
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CSMsgRequestCombatStatisticsInfo);
                }
                else
                {
                    // A draw is shown with the fail variant, since only victory maps to win.
                    if (mNonPersistenLogicMember.mResult == BattleResult.BTRST_VICTORY)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanDouTongJiUI>().Open(ZhanDouTongJiUI.WinFailType.win, BaseController.listBattleTongJi, ExitPVP);
                    }
                    else
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanDouTongJiUI>().Open(ZhanDouTongJiUI.WinFailType.fail, BaseController.listBattleTongJi, ExitPVP);
                    }
                }
            }
        }

        /// <summary>
        /// Ignores go and asks the server to return to the main city.
        /// </summary>
        private void ExitPVP(GameObject go)
        {
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity);
        }

        /// <summary>
        /// Hides the clicked button and the score group; the result panel itself is not closed
        /// here.
        /// </summary>
        private void ContinueOnClick(GameObject go)
        {
            go.SetActive(false);
            mUI2DBase.FindChild("1").gameObject.SetActive(false);
            OpenZhanBaoUI();
            if (mNonPersistenLogicMember.mResult == BattleResult.BTRST_VICTORY)
            {
                // Victory also opens JJCPaiMingFanPaiUI next to the statistics view.
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JJCPaiMingFanPaiUI>().Open();
            }
        }
    }
}
