/*
 * Plays the pre-battle versus intro, which shows both players' levels, names, arena scores and
 * lead generals, then closes itself when the VS fade ends. PVPShowInfoUI.Open builds two
 * PlayerInfoItem rows inside a private LogicMember, registers for per-frame updates and hooks the
 * finish callback of the VS TweenAlpha. Each frame, Update forwards the delta time through
 * LogicMember to both rows, which attach their side-specific particle once 0.8 s have passed. When
 * the tween finishes, EN_ShowPlayerInfo_Finish is posted and Close unregisters the update and
 * destroys the rows and the 2D UI.
 */
using UnityEngine;
using PridaTec;

namespace PridaTec
{
    /// <summary>
    /// Same row logic as PlayerInfoItemEx, plus a JiangBei score panel and a formation chosen by
    /// region type.
    /// </summary>
    public class PlayerInfoItem : SubBaseUI
    {
        private string mLevel = "Level";
        private string mName = "Name";
        private NGUIParticle mParticle = null;
        private string mEffect = "Effect";
        /// <summary>
        /// A path under the JiangBei child, so the score label is visible only while that parent is
        /// active.
        /// </summary>
        private string mScore = "JiangBei/JiangBeiNum";
        private string mJiangBei = "JiangBei";

        /// <summary>
        /// Written by the last Refresh and read by Update to pick the particle prefab; false until
        /// a Refresh runs.
        /// </summary>
        private bool isMyTeam;
        private System.Collections.Generic.List<WuJiangTouXiangUI> mTouXiang = new System.Collections.Generic.List<WuJiangTouXiangUI>();
        private float mOpenTimeLong = 0.0f;
        /// <summary>
        /// Latch that lets the particle attach once per instance.
        /// </summary>
        private bool IsPlayedEffect = false;

        public PlayerInfoItem(BaseUI baseUI, UnityEngine.GameObject root) : base(baseUI, root)
        {
            // Throws if the root lacks an Effect child carrying NGUIParticle.
            mParticle = root.transform.FindChild(mEffect).gameObject.GetComponent<NGUIParticle>();
            mOpenTimeLong = 0.0f;
            IsPlayedEffect = false;
        }

        public override void Destory()
        {
            // Returns any attached particle instance to the pool; when none is attached, this step
            // is skipped.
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
            // Driven each frame through LogicMember. The first call at or past 0.8 s of
            // accumulated time swaps in the side-specific particle, once.
            mOpenTimeLong += fDeltaTime;
            if (!IsPlayedEffect && mOpenTimeLong >= 0.8f)
            {
                IsPlayedEffect = true;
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

        public void Refresh(MainPlayer mainPlayer)
        {
            if (mainPlayer != null)
            {
                mRoot.transform.FindChild(mLevel).gameObject.GetComponent<UILabel>().text = mainPlayer.Attribute.mLevel.ToString();
                if (mainPlayer.Attribute.mHaveUnion)
                {
                    mRoot.transform.FindChild(mName).gameObject.GetComponent<UILabel>().text = string.Format("{0} [00F0C3]({1})", mainPlayer.Attribute.mName, mainPlayer.Attribute.UnionName);
                }
                else
                {
                    mRoot.transform.FindChild(mName).gameObject.GetComponent<UILabel>().text = mainPlayer.Attribute.mName;
                }

                // The region type of the current PlayState region decides both whether the score
                // panel shows and which formation is read.
                PublicEnum.ERegionType eRegionType = Region.getRegionType(PlayState.regionResId);
                // The score panel shows only in ERT_ARENA and when IsJiaoXue is false; that flag
                // is read from PlayState.mainPlayer, not from the argument.
                if (!PlayState.mainPlayer.mCompleteMember.mArenaInfo.IsJiaoXue && eRegionType == PublicEnum.ERegionType.ERT_ARENA)
                {
                    mRoot.transform.FindChild(mJiangBei).gameObject.SetActive(true);
                    mRoot.transform.FindChild(mScore).gameObject.GetComponent<UILabel>().text = mainPlayer.mCompleteMember.mArenaInfo.mJJCScore.ToString();
                }
                else
                {
                    mRoot.transform.FindChild(mJiangBei).gameObject.SetActive(false);
                }

                EmBattleInfo embattle;
                // ETR_OFFLINE_ARENA reads the offline attack formation, and every other region
                // reads FORMATION_TYPE_ARENA_1. The index is resolved on PlayState.mainPlayer and
                // applied to the argument's EmBattles.
                if(eRegionType == PublicEnum.ERegionType.ETR_OFFLINE_ARENA)
                {
                    embattle = mainPlayer.mCompleteMember.EmBattles[(int)PlayState.mainPlayer.mCompleteMember.GetFormationType(NetProto.eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)];
                }
                else
                {
                    embattle = mainPlayer.mCompleteMember.EmBattles[(int)PlayState.mainPlayer.mCompleteMember.GetFormationType(NetProto.eFormationType.FORMATION_TYPE_ARENA_1)];
                }
                
                // Finds the first occupied slot among mEmWuJiang[1..5]. If all five are zero,
                // iFirstIndex becomes 5 and no portrait child is touched.
                int iFirstIndex = 0;
                for(; iFirstIndex < 5; ++iFirstIndex)
                {
                    if(embattle.mEmWuJiang[iFirstIndex + 1] != 0)
                    {
                        break;
                    }
                }

                int iCount = 0;
                // Example: slots 1..5 = 5,0,0,0,0 give iFirstIndex 0 and i = 0,1,2, so child "0"
                // shows 5 and children "1" and "2" are hidden.
                for (int i = iFirstIndex; i < 3 + iFirstIndex && i < 5; ++i)
                {
                    if(embattle.mEmWuJiang[i + 1] != 0)
                    {
                        System.Collections.Generic.Dictionary<eUIElemet, object> dic =
                            new System.Collections.Generic.Dictionary<eUIElemet, object>();

                        WuJiangPropertyCfg cfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)embattle.mEmWuJiang[i + 1]);

                        dic.Add(eUIElemet.TouXiang, cfg);
                        dic.Add(eUIElemet.DiKuang, cfg);
                        // Stars come from the argument's WuJiangData entry whose Index equals
                        // cfg.uId.
                        dic.Add(eUIElemet.Level, mainPlayer.mCompleteMember.WuJiangData.Find(xxx => xxx.Index == cfg.uId).Stars);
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
        /// Mirrors the MainPlayer overload for the opponent; a null argument leaves the row and
        /// isMyTeam unchanged.
        /// </summary>
        public void Refresh(MatchPlayer matchPlayer)
        {
            if (matchPlayer != null)
            {
                mRoot.transform.FindChild(mLevel).gameObject.GetComponent<UILabel>().text = matchPlayer.Attribute.mLevel.ToString();

                // The same-server or unknown-server case shows the union form. The complementary
                // else-if formats string-table entry 100915 with the name and the server ID.
                if (string.IsNullOrEmpty(ServerInfo.strLastLoginServerId) || matchPlayer.Attribute.mServerId == ServerInfo.strLastLoginServerId)
                {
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
                    mRoot.transform.FindChild(mName).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100915), matchPlayer.Attribute.mName, matchPlayer.Attribute.mServerId);
                }

                PublicEnum.ERegionType eRegionType = Region.getRegionType(PlayState.regionResId);
                // The IsJiaoXue flag still comes from PlayState.mainPlayer, so both rows show or
                // hide the score panel together in a given region.
                if (!PlayState.mainPlayer.mCompleteMember.mArenaInfo.IsJiaoXue && eRegionType == PublicEnum.ERegionType.ERT_ARENA)
                {
                    mRoot.transform.FindChild(mJiangBei).gameObject.SetActive(true);
                    // The opponent's score comes from Attribute.JJSocr instead of arena info.
                    mRoot.transform.FindChild(mScore).gameObject.GetComponent<UILabel>().text = matchPlayer.Attribute.JJSocr.ToString();
                }
                else
                {
                    mRoot.transform.FindChild(mJiangBei).gameObject.SetActive(false);
                }

                // The opponent's formation is read from mEnBattle whatever the region type; the
                // same first-occupied, up-to-three packing applies.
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

    public class PVPShowInfoUI : BaseUI
    {
        private string mUIName = "PVPShowInfoUI";
        private string mMainPlayer = "MainPlayer";
        private string mMatchPlayer = "MatchPlayer";
        private string mVS = "VS";

        private LogicMember mLogicMember;

        public override void Init()
    {
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Ignored if already open; depth defaults to Level_10000. Both rows are refreshed before
        /// Show, so the first visible frame already has names and portraits.
        /// </summary>
        public void Open(MainPlayer mainPlayer, MatchPlayer matchPlayer, UI2DBase.DepthLevel depth = UI2DBase.DepthLevel.Level_10000)
        {
            if (mState == UIModulesState.open)
                return;               

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, depth);
            mLogicMember = new LogicMember();
            mLogicMember.mainPlayer = new PlayerInfoItem(this, mUI2DBase.GameObject.transform.FindChild(mMainPlayer).gameObject);
            mLogicMember.mainPlayer.Refresh(mainPlayer);
            mLogicMember.matchPlayer = new PlayerInfoItem(this, mUI2DBase.GameObject.transform.FindChild(mMatchPlayer).gameObject);
            mLogicMember.matchPlayer.Refresh(matchPlayer);
            // The finish callback of the VS TweenAlpha ends the panel: it posts
            // EN_ShowPlayerInfo_Finish, then closes. If the tween never finishes, the panel stays
            // open until Close is called.
            mUI2DBase.GameObject.transform.FindChild(mVS).gameObject.GetComponent<TweenAlpha>().SetOnFinished(()=> 
            {
                Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ShowPlayerInfo_Finish));
                Close();
            });
            mUI2DBase.Show(); //显示UI
            mState = UIModulesState.open;
            // Per-frame Update calls feed the row timers that start the particles at 0.8 s.
            RegistUpdate();

            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/arena_info_ui_in", UISoundManager.UISoundType._force, 0.2f);
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/arena_info_ui_out", UISoundManager.UISoundType._force, 2.1f);
        }

        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                // Update is unregistered first, so no frame tick reaches the rows while they are
                // being torn down.
                UnRegistUpdate();
                mLogicMember.Destory();
                mLogicMember = null;

                mUI2DBase.Hide();  //隐藏UI
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }

        /// <summary>
        /// mLogicMember is null between Close and the next Open, and this check makes a tick in
        /// that gap harmless.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (mLogicMember != null)
            {
                mLogicMember.Update(deltaTime);
            }
        }

        /// <summary>
        /// The pair of rows for one open; built in Open and dropped in Close.
        /// </summary>
        private class LogicMember
        {
            public PlayerInfoItem mainPlayer;
            public PlayerInfoItem matchPlayer;

            /// <summary>
            /// Both rows must be set; Open assigns both before mState becomes open, and Close calls
            /// this only while open.
            /// </summary>
            public void Destory()
            {
                mainPlayer.Destory();
                mainPlayer = null;
                matchPlayer.Destory();
                matchPlayer = null;
            }

            /// <summary>
            /// Null checks let a tick during partial setup or teardown skip a missing row.
            /// </summary>
            public void Update(float fDeltaTime)
            {
                if (mainPlayer != null)
                {
                    mainPlayer.Update(fDeltaTime);
                }
                if (matchPlayer != null)
                {
                    matchPlayer.Update(fDeltaTime);
                }
            }
        }
    }
}
