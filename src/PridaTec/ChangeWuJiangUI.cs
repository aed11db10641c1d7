/*
 * Drives a Unity/NGUI screen that shows one hero in a formation slot: a 3D model with quality,
 * role, star and name labels, plus two tab panels. The PeiZhi panel shows rune levels and
 * attributes and three inlay slots; the TotalAtr panel shows slot position, battle power,
 * equipment and computed stats. Init must run first because it creates the persistent tab memory
 * and the event receiver. Open then builds per-open state in NonPersistenLogicMember, creates the
 * 2D UI, renders the model, opens a tab panel and registers events. Close saves the tab,
 * unregisters events, destroys the model and panels, and tears down the UI. Tab panels are
 * instantiated from prefabs the first time they are selected, and after that they are only shown
 * or hidden.
 */
using System;
using UnityEngine;
using ResourceControl;
using NetProto;

namespace PridaTec
{
    public class ChangeWuJiangUI : BaseUI
    {
        //stable data variables which can not be resumed
        private class NonPersistenLogicMember
        {
            /// <summary>
            /// Formation type passed to Open; it picks which rune list of mKengWeiInfo is read and
            /// is handed on to the screens opened from here.
            /// </summary>
            public eFormationType mType;
            /// <summary>
            /// Job that identifies the slot; the Pyx, stats and detail views look up the player's
            /// slot info through it.
            /// </summary>
            public eFormationJob mJob;
            public WuJiangInfo mWuJiangInfo;
            /// <summary>
            /// Optional; stays null unless Open receives one, and only the rune attribute lines
            /// read it.
            /// </summary>
            public KengWeiInfo mKengWeiInfo;
            /// <summary>
            /// Tab recorded for this open; Close copies it into the persistent member so a later
            /// Open with TabType.none can reuse it.
            /// </summary>
            public TabType mTabType = TabType.PeiZhi;
            /// <summary>
            /// Indexed by the integer value of TabType, so index 0 (none) is never filled; entries
            /// stay null until CheckTablePanleInstance instantiates them.
            /// </summary>
            public GameObject[] mTabPanelObj = new GameObject[(int)TabType.End];
            /// <summary>
            /// Model created by RefreshModelInfo and removed in Destory.
            /// </summary>
            public FxDynamicModel m3DFxDynamicModel;

            /// <summary>
            /// The model is detached from the NGUI particle parent and its transform unparented
            /// before the manager removes it by id, so the UI hierarchy no longer holds it. Panels
            /// are destroyed only where they were created, so tabs never opened are skipped.
            /// </summary>
            public void Destory()
            {
                if (m3DFxDynamicModel != null)
                {
                    m3DFxDynamicModel.mNGUIParticleParent = null;
                    m3DFxDynamicModel.mGameObject.transform.parent = null;
                    FxDyanmcModelManager.Instance().RemoveDynamicModel(m3DFxDynamicModel.mID);
                    m3DFxDynamicModel = null;
                }

                for (int i = 0; i < mTabPanelObj.Length; ++i)
                {
                    if (null != mTabPanelObj[i])
                    {
                        UnityEngine.GameObject.DestroyImmediate(mTabPanelObj[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Created once in Init and kept across Open/Close cycles, unlike NonPersistenLogicMember
        /// which is rebuilt on every Open.
        /// </summary>
        public class PersistenLogicMember
        {
            public TabType mLastTabType = TabType.PeiZhi;
        }

        public delegate void HandleChangeWuJiang();

        /// <summary>
        /// Values are none=0, PeiZhi=1, TotalAtr=2, End=3; none means "reuse the last tab" in Open,
        /// and End sizes the panel array at three slots.
        /// </summary>
        public enum TabType
        {
            none,
            PeiZhi,
            TotalAtr,
            End,
        }

        /// <summary>
        /// Name of the 2D UI that Open creates; the paths below are looked up relative to its root
        /// object.
        /// </summary>
        private string mUIName = "BuZhenWJZhanShi";
        private string mKillEvent = "KillEvent";
        private string mCloseUI = "Right/Close";

        private NonPersistenLogicMember mNonPersistenLogicMember;
        public PersistenLogicMember mPersistenLogicMember;
        /// <summary>
        /// Indexed by the same TabType values as mTabPanelObj, so the empty entry at 0 lines up
        /// with none and is never loaded.
        /// </summary>
        private static string[] TablePlanePrefabName = new string[]
		{
			"",
			"BuZhenWJZhanShi_PeiZhi",
            "BuZhenWJZhanShi_ZongAtr",
		};

        #region Model
        /// <summary>
        /// Child paths under the 2D UI root that RefreshModelInfo fills.
        /// </summary>
        private string mModelPinZhi = "WuJiang/View/PingZhi";
        private string mModelDingWei = "WuJiang/View/DingWei";
        private string mModelName = "WuJiang/View/Name";
        private string mModelStar = "WuJiang/View/Star/Label";
        private string mModelView = "WuJiang/Model";
        #endregion

        #region FuWen
        /// <summary>
        /// Child names inside the PeiZhi panel's rune group, used by ShowFuwen; mlevel is also
        /// reused for equipment level labels in ShowAttri.
        /// </summary>
        private string mfuwen = "FuWen";
        private string micon = "Icon";
        private string mlevel = "Level";
        private string mattri = "Atr";
        private string mdis = "Dis";
        private string mxgbtn = "XiuGai";
        private string mnofuwen = "NoFuwen";
        #endregion

        #region PyX
        /// <summary>
        /// Child names inside the PeiZhi panel's inlay group, used by ShowPyx; mxgbtn above is also
        /// the name of its replace button.
        /// </summary>
        private string mPyxName = "Pyx";
        private string mNoPyxName = "NoPyx";
        private string mAttriName = "Atr";
        private string mAttriEnable = "Select/Enable";
        private string mDes = "Des";
        #endregion

        #region Attri
        //魂兽属性
        private string mhunsattri = "JCHSAtr";

        //魂兽装备
        private string mhunsizb = "JCZB";
        //武将位置
        private string mpos = "ZhenWei";
        //战力
        private string mZhanLi = "ZhanLi";
        //详细属性按钮
        private string mxiangxibtn = "XiangXiAtr";
        /// <summary>
        /// Group of numbered lock overlays in the TotalAtr panel; ShowAttri hides the overlay for
        /// each equipped slot.
        /// </summary>
        private string mlockzb = "NotLockZB";
        #endregion

        //event
        private EventReceiver mEventReceiver;
        /// <summary>
        /// Registered at the end of Open and removed in Close before mNonPersistenLogicMember is
        /// nulled, so OnEvent only runs while that member exists.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.CHANEGEWUJIANGFUWEN);
            mEventReceiver.RegisterEvent(EEventName.EN_UPDATE_KENGWEIFUWEN);
        }
        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.CHANEGEWUJIANGFUWEN);
            mEventReceiver.UnregisterEvent(EEventName.EN_UPDATE_KENGWEIFUWEN);
        }
        /// <summary>
        /// The persistent hooks hold no events yet; they are called from Init and UnInit.
        /// </summary>
        private void RegistPersistenEvent()
        {
        }
        private void UnRegistPersistenEvent()
        {
        }

        /// <summary>
        /// Sets up what Open and Close rely on: mPersistenLogicMember is read by both, and
        /// mEventReceiver is used to register events.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        /// <summary>
        /// Drops the receiver after removing persistent events; Open must not be called again until
        /// Init runs.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// A second Open while already open returns without effect. A tab of TabType.none resolves
        /// to the tab saved by the last Close, and that choice is what the next Close stores back;
        /// the panel shown at open time is the TotalAtr one.
        /// </summary>
        public void Open(eFormationType type, eFormationJob job, WuJiangInfo wuJiangInfo, 
            TabType mTabType = TabType.none, KengWeiInfo mKengweiInfo = null)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            // A fresh member on every Open means no panel or model from a previous open is reused.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mNonPersistenLogicMember.mType = type;
            mNonPersistenLogicMember.mJob = job;
            mNonPersistenLogicMember.mWuJiangInfo = wuJiangInfo;
            mNonPersistenLogicMember.mKengWeiInfo = mKengweiInfo;
            mNonPersistenLogicMember.mTabType = mTabType == TabType.none ? mPersistenLogicMember.mLastTabType : mTabType;

            // The UI must exist before the close buttons are bound and before RefreshModelInfo,
            // because both look up children of its GameObject.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName,
                UI2DBase.DepthLevel.Level_1900, UI2DBase.IntractiveWhitSceneType.Default);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase.GameObject, mKillEvent),
                0, new UIEventListener.VoidDelegate[] { CloseOnClick });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase.GameObject, mCloseUI),
                1, new UIEventListener.VoidDelegate[] { CloseOnClick });

            RefreshModelInfo();

            mUI2DBase.Show("");

            OpenSelectOper(TabType.TotalAtr);

            // State becomes open before events are registered, so the close guard in CloseOnClick
            // already passes when the first event arrives.
            mState = UIModulesState.open;
            RegistNonPersistenEvent();
            OpenPost();
        }
        /// <summary>
        /// Does nothing unless open, so repeated close clicks are harmless.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                // Saved before the non-persistent member is destroyed and nulled, because that
                // member holds the value.
                mPersistenLogicMember.mLastTabType = mNonPersistenLogicMember.mTabType;

                UnRegistNonPersistenEvent();

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                // The particle's match is released and deleted before the 2D UI is destroyed,
                // since the particle component is looked up inside that UI.
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mModelView).UnHandleMatche();
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mModelView).HandleDelete();

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;

                ClosePost("");
            }
        }

        /// <summary>
        /// Returns false in every case; CHANEGEWUJIANGFUWEN is registered but takes no action here.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                case EEventName.EN_UPDATE_KENGWEIFUWEN:
                    // A rune update redraws only the rune part of the PeiZhi panel. It is skipped
                    // while that panel does not exist yet, because ShowFuwen indexes mTabPanelObj
                    // without a null check.
                    if (null != mNonPersistenLogicMember.mTabPanelObj[(int)TabType.PeiZhi])
                    {
                        ShowFuwen(TabType.PeiZhi);
                    }
                    break;
                case EEventName.CHANEGEWUJIANGFUWEN:
                    break;
            }
            return false;
        }

        public override void Update(float deltaTime)
        {
            
        }

        /// <summary>
        /// Maps a tab button's object name to a tab, falling back to PeiZhi for any other name, and
        /// records it before switching.
        /// </summary>
        private void TabsOnClick(GameObject obj)
        {
            TabType t = TabType.PeiZhi;
            if (obj.name.Equals("PeiZhi"))
            {
                t = TabType.PeiZhi;
            }
            else if (obj.name.Equals("ZongShuXing"))
            {
                t = TabType.TotalAtr;
            }

            mNonPersistenLogicMember.mTabType = t;
            OpenSelectOper(t);
        }

        /// <summary>
        /// Enum.GetValues yields none, PeiZhi, TotalAtr, End; the loop runs i from 1 to Length-2,
        /// so it visits only PeiZhi and TotalAtr. For example, selecting TotalAtr hides PeiZhi if
        /// it was already created, and panels not yet created are skipped.
        /// </summary>
        private void OpenSelectOper(TabType type)
        {
            System.Array t = Enum.GetValues(typeof(TabType));
            for (int i = 1; i < t.LongLength - 1; ++i)
            {
                TabType mT = (TabType)t.GetValue(i);
                if (mT != type && null != mNonPersistenLogicMember.mTabPanelObj[(int)mT])
                {
                    CommonUtils.VisableByRot(mNonPersistenLogicMember.mTabPanelObj[(int)mT], false);
                }
            }

            // The panel must be instantiated or re-shown before the refresh, because the Show
            // methods index mTabPanelObj without null checks.
            CheckTablePanleInstance(type);
            RefreshTablePanle(type);
        }

        /// <summary>
        /// On first use the prefab named for the tab is instantiated and parented under the UI
        /// root; later calls only make the existing panel visible again.
        /// </summary>
        private void CheckTablePanleInstance(TabType type)
        {
            if (null == mNonPersistenLogicMember.mTabPanelObj[(int)type])
            {
                mNonPersistenLogicMember.mTabPanelObj[(int)type] =
                    UnityEngine.Object.Instantiate(ResourceManager.LoadPrefabCareLocal(TablePlanePrefabName[(int)type])) as GameObject;

                CommonUtils.AddChild(mUI2DBase.GameObject, mNonPersistenLogicMember.mTabPanelObj[(int)type]);
            }
            else
            {
                CommonUtils.VisableByRot(mNonPersistenLogicMember.mTabPanelObj[(int)type], true);
            }
        }

        //刷新页签界面
        private void RefreshTablePanle(TabType type)
        {
            // Each selection fully redraws the chosen panel, so switching back to a tab shows
            // current data.
            switch (type)
            {
                case TabType.PeiZhi:
                    ShowFuwen(type);
                    ShowPyx(type);
                    break;
                case TabType.TotalAtr:
                    ShowAttri(type);
                    break;
            }
        }
        /// <summary>
        /// Bound to both close buttons in Open.
        /// </summary>
        private void CloseOnClick(GameObject obj)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            Close();
        }
        //刷新模型
        private void RefreshModelInfo()
        {
            // Quality text is the description at index mPinZhi, colored by the same quality value
            // as the name label.
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mModelPinZhi).text = CommonUtils.QualityTextColor( HeroDetailPanle.PingZhiDes[(int)mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.mPinZhi], mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.mPinZhi);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mModelDingWei).text =  mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.NewGetHeroDingWei();
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mModelStar).text = mNonPersistenLogicMember.mWuJiangInfo.Stars.ToString();
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mModelName).text = CommonUtils.QualityTextColor(mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.strName, mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.mPinZhi);
            // Scale is the base 162.4982 times the hero's mModelScale, and the Y offset is scaled
            // too: with mModelScale 2 and mModelYOffset 0.5, scale is 324.9964 on each axis and
            // pos.y becomes -193.3 + 0.5 * 324.9964 = -30.8018.
            Vector3 scale = new Vector3(162.4982f, 162.4982f, 162.4982f) *
                mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.mModelScale;
            Vector3 pos = new Vector3(-13.5f, -193.3f, 1000f);
            pos.y += mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.mModelYOffset * scale.y;
            NGUIParticle particle = CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mModelView);
            // The model is created at origin with unit scale; its on-screen placement comes from
            // the match position, rotation and scale set on it below.
            mNonPersistenLogicMember.m3DFxDynamicModel = FxDyanmcModelManager.Instance().CreateDynamicModel(UnitType.UT_WuJiang,
                mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.strModel, Vector3.zero, Quaternion.identity, Vector3.one, "");
            mNonPersistenLogicMember.m3DFxDynamicModel.mIsUIDynamicModel = true;
            mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleParent = particle;
            mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleMatchPos = pos;
            mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleMatchRot = Quaternion.Euler(0.0f, -180.0f, 0.0f);
            mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleMatchScale = scale;
            // After matching, the same position, 180-degree Y rotation and scale are also written
            // directly onto the particle instance transform.
            particle.HandleMatche(mNonPersistenLogicMember.m3DFxDynamicModel.mGameObject, false);
            particle.mInstance.transform.localPosition = pos;
            particle.mInstance.transform.localRotation = Quaternion.Euler(0.0f, -180.0f, 0.0f);
            particle.mInstance.transform.localScale = scale;
           

            // Starts the "Idle" animation on the new model.
            FxSkillManager.Instance().PlaySkillForMovie("Idle", 1, SkillPhaseType.perform,
                mNonPersistenLogicMember.m3DFxDynamicModel, null, 0, true);
        }
        //刷新魂印信息
        private void ShowPyx(TabType type)
        {
            // Opening condition 9 gates the whole inlay group; when it is not met, only the NoPyx
            // placeholder is shown and nothing else is filled.
            if(false == CommonUtils.ReachCondition(Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(9), true))
            {
                mNonPersistenLogicMember.mTabPanelObj[(int)type].transform.FindChild(mPyxName).gameObject.SetActive(false);
                mNonPersistenLogicMember.mTabPanelObj[(int)type].transform.FindChild(mNoPyxName).gameObject.SetActive(true);
                return;
            }

            mNonPersistenLogicMember.mTabPanelObj[(int)type].transform.FindChild(mPyxName).gameObject.SetActive(true);
            mNonPersistenLogicMember.mTabPanelObj[(int)type].transform.FindChild(mNoPyxName).gameObject.SetActive(false);
        

            // The replace button is bound on every call of this method.
            Transform t = mNonPersistenLogicMember.mTabPanelObj[(int)type].transform.FindChild(mPyxName);
            t.gameObject.SetActive(true);
              //刻印替换按钮绑定

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, t.FindChild(mxgbtn).gameObject, 4,
                 new UIEventListener.VoidDelegate[] { OnClickPyxBtn });

            // Uses the player's slot for this job, not the mKengWeiInfo given to Open; with no
            // slot found, the three entries are left as they were.
            KengWeiInfo kengWeiInfo = PlayState.mainPlayer.GetKengWeiInfoByJob(mNonPersistenLogicMember.mJob);
            if (kengWeiInfo != null)
            {
                Transform PyxModelT = t.FindChild("Icon");
                Transform PyXAttriT =t.FindChild(mAttriName);

                // Slots are numbered 1 to 3 and match both the child names and the keys of
                // mCurPyxInlay.
                for (int i = 1; i <= 3; ++i)
                {
                    //图标显示
                    KWPyxOpenPropery kwPyxProperty = Singleton<KengWeiPyxPropertyMgr>.GetSingleton().GetKWFuMoOpen((int)mNonPersistenLogicMember.mJob, i);

                    // A slot counts as locked while the player's level is below its kwBigJinJie;
                    // it shows the lock, the empty-slot icon on the slot sprite, and a cleared
                    // inner icon.
                    if ((long)PlayState.mainPlayer.Attribute.mLevel < kwPyxProperty.kwBigJinJie)
                    {
                        //未开启
                        PyxModelT.FindChild(string.Format("{0}/{1}", i, "Lock")).gameObject.SetActive(true);//加锁的图标
                        CommonUtils.SetIcon(PyxModelT.FindChild(string.Format("{0}", i)).gameObject.GetComponent<UISprite>(),
                            Singleton<PublicIconPropertyCfg>.GetSingleton().mPyxEmptyIcon[0], Singleton<PublicIconPropertyCfg>.GetSingleton().mPyxEmptyIcon[1]);
                        PyxModelT.FindChild(string.Format("{0}/{1}", i, "Icon")).gameObject.GetComponent<UISprite>().atlas = null;
                    }
                    else
                    {
                        // An inlay counts as present only when its key exists and its value is not
                        // an empty string; otherwise the inner icon atlas is cleared.
                        if (kengWeiInfo.mCurPyxInlay.ContainsKey(i) && kengWeiInfo.mCurPyxInlay[i] != "")
                        {
                            GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(kengWeiInfo.mCurPyxInlay[i]);
                            PyxModelT.FindChild(string.Format("{0}/{1}", i, "Lock")).gameObject.SetActive(false);
                            CommonUtils.SetIcon(PyxModelT.FindChild(string.Format("{0}/{1}", i, "Icon")).gameObject.GetComponent<UISprite>(),
                                cfg.mIconAtlasName, cfg.mIconSpriteName);
                        }
                        else
                        {
                            PyxModelT.FindChild(string.Format("{0}/{1}", i, "Lock")).gameObject.SetActive(false);
                            PyxModelT.FindChild(string.Format("{0}/{1}", i, "Icon")).gameObject.GetComponent<UISprite>().atlas = null;
                        }
                    }
                    
                    //属性显示
                    if (kengWeiInfo.mCurPyxInlay.ContainsKey(i) && kengWeiInfo.mCurPyxInlay[i] != "")
                    {
                        GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(kengWeiInfo.mCurPyxInlay[i]);
                        // The inlay's mCustomParam1 is parsed as the id of the passive skill whose
                        // description is shown.
                        SkillBeiDongPropertyCfg scfg = Singleton<SkillBeiDongPropertyCfgMgr>.GetSingleton().GetPropertyCfg(Convert.ToUInt32(cfg.mCustomParam1));
                        
                        PyXAttriT.FindChild(string.Format("{0}/{1}", i, mAttriEnable)).gameObject.SetActive(true);
                        // When the inlay type has a nonzero limit, the text also shows how many
                        // inlays with the same original name sit in all slots of the current
                        // lineup, against that limit.
                        if (cfg.mMoYinCfg.limit != 0)
                        {
                            int CurPyXLimit = 0;

                            //计算所有魂印类型对应的魂印数量
                            //遍历所有魂印
                            foreach (var map_item in PlayState.mainPlayer.mCompleteMember.KengWeiData)
                            {
                                CurPyXLimit += map_item.Value.KengWeiInfo.GetPyxInlayNum(cfg.mOriginalName, PlayState.CurZhenRong);
                            }
                            PyXAttriT.FindChild(string.Format("{0}/{1}", i, mDes)).gameObject.GetComponent<UILabel>().text =
                                string.Format(StrTable.getStr(100440u, "Code.txt"), scfg.GetSkillDesc(), CurPyXLimit, cfg.mMoYinCfg.limit);
                        }
                        else
                        {
                            PyXAttriT.FindChild(string.Format("{0}/{1}", i, mDes)).gameObject.GetComponent<UILabel>().text =
                                scfg.GetSkillDesc();
                        }
                        
                    }
                    else
                    {
                        //没有魂印装备
                        PyXAttriT.FindChild(string.Format("{0}/{1}", i, mAttriEnable)).gameObject.SetActive(false);
                        // Slots without an inlay show string 100441 with the enabled marker off.
                        PyXAttriT.FindChild(string.Format("{0}/{1}", i, mDes)).gameObject.GetComponent<UILabel>().text =
                            StrTable.getStr(100441u, "Code.txt");
                        
                    }
                }
                 
            }
        }

        /// <summary>
        /// Rechecks condition 9, then opens the inlay operation screen in ShengQi mode for this job
        /// and formation type and closes this screen.
        /// </summary>
        private void OnClickPyxBtn(GameObject go)
        {
            if (true == CommonUtils.ReachCondition(Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(9), true))
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HunSiCaoZuo>().Open(HunSiCaoZuo.OpenTypeForHunSi.ShengQi, mNonPersistenLogicMember.mJob, mNonPersistenLogicMember.mType);
                Close();
            }
        }
        //刷新符文信息
        private void ShowFuwen(TabType type)
        {
            OpeningCondition cfg = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(10);
            if (!CommonUtils.ReachCondition(cfg.gKCondition, cfg.levelCondition, cfg.arenaStage, cfg.victoryCount, true))
            {
                mNonPersistenLogicMember.mTabPanelObj[(int)type].transform.FindChild(mnofuwen).gameObject.SetActive(true);
                mNonPersistenLogicMember.mTabPanelObj[(int)type].transform.FindChild(mfuwen).gameObject.SetActive(false);
                return;
            }

            mNonPersistenLogicMember.mTabPanelObj[(int)type].transform.FindChild(mnofuwen).gameObject.SetActive(false);
            mNonPersistenLogicMember.mTabPanelObj[(int)type].transform.FindChild(mfuwen).gameObject.SetActive(true);


            Transform t = mNonPersistenLogicMember.mTabPanelObj[(int)type].transform.FindChild(mfuwen);

            // FuWenData is read with keys 1 to Count, which also name the icon children; each
            // label shows "Lv." plus that rune's level.
            for (int i = 1; i <= PlayState.mainPlayer.mCompleteMember.FuWenData.Count; ++i)
            {
                t.FindChild(micon).FindChild(i.ToString()).FindChild(mlevel).GetComponent<UILabel>().text = string.Format("Lv.{0}",
                    PlayState.mainPlayer.mCompleteMember.FuWenData[i].level);
            }

            // Rune i reads entry i-1 of the formation type's list in mKengWeiInfo, so that list is
            // zero-based while FuWenData is keyed from 1.
            for (int i = 1; mNonPersistenLogicMember.mKengWeiInfo != null && i <= PlayState.mainPlayer.mCompleteMember.FuWenData.Count; ++i)
            {
                // This reads mKengWeiInfo, which is only set when the caller passed one to Open.
                // It stays null otherwise, and then these lines are skipped.
                string name = KengWeiFuwenUI.attrienum[mNonPersistenLogicMember.mKengWeiInfo.mFuwen[mNonPersistenLogicMember.mType][i-1]];
                // The attribute value comes from the rune's level and the attribute id stored in
                // the list, and is formatted by KengWeiFuwenUI.AttriValue.
                int value = Singleton<FuwenLevelAttriMgr>.GetSingleton().GetAttriValue(PlayState.mainPlayer.mCompleteMember.FuWenData[i].level,
                    mNonPersistenLogicMember.mKengWeiInfo.mFuwen[mNonPersistenLogicMember.mType][i - 1]);
                // The name is wrapped in an NGUI color tag, closed by "[-]", before the "+value"
                // text.
                t.FindChild(mattri).FindChild(i.ToString()).FindChild(mdis).GetComponent<UILabel>().text = "[1eb5fc]" + name + "[-]" + "  +" + 
                    KengWeiFuwenUI.AttriValue(mNonPersistenLogicMember.mKengWeiInfo.mFuwen[mNonPersistenLogicMember.mType][i - 1],value);
            }

            // Binding is skipped when the button already has a UIEventListener, so redraws from
            // events or tab switches do not bind it again.
            if(t.FindChild(mxgbtn).GetComponent<UIEventListener>() == null)
            {
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, t.FindChild(mxgbtn).gameObject, 4,
                    new UIEventListener.VoidDelegate[] { ChangeFuwenBtn });
            }
        }
        /// <summary>
        /// Rechecks condition 10 without the trailing flag ShowFuwen passes; this screen stays
        /// open.
        /// </summary>
        private void ChangeFuwenBtn(GameObject obj)
        {
            OpeningCondition cfg = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(10);
            if (!CommonUtils.ReachCondition(cfg.gKCondition, cfg.levelCondition, cfg.arenaStage, cfg.victoryCount))
            {
                return;
            }

            // The formation type passed on is the player's normal formation type, not the mType
            // given to Open.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HunSiCaoZuo>().Open(HunSiCaoZuo.OpenTypeForHunSi.FuWen,
                mNonPersistenLogicMember.mJob, PlayState.mainPlayer.mCompleteMember.GetFormationType(NetProto.eFormationType.FORMATION_TYPE_NORMAL));
        }
        //刷新属性信息
        private void ShowAttri(TabType type)
        {
            // The stats come from the slot of the job this screen was opened for.
            KengWeiInfo info = PlayState.mainPlayer.GetKengWeiInfoByJob(mNonPersistenLogicMember.mJob);
            // The advancement level is converted to int before looking up its advancement entry.
            int jinjielv = Convert.ToInt32(info.mJinJieLevel);

            KengWeiJinJie kwjjinfo = Singleton<KengWeiJinJieMrg>.GetSingleton().GetKengWeiJinJieInfo(jinjielv);

            Transform t = mNonPersistenLogicMember.mTabPanelObj[(int)type].transform;
            // Shows the slot position and the battle power computed from the formation type and
            // job.
            t.FindChild(mpos).GetComponent<UILabel>().text = info.Pos.ToString();
            //计算战力
            t.FindChild(mZhanLi).GetComponent<UILabel>().text = CommonUtils.GetBattleEfftByTypeAndKengWei(
                mNonPersistenLogicMember.mType, mNonPersistenLogicMember.mJob).ToString();

            // All six equipment children are hidden first, so slots left from an earlier refresh
            // do not linger; the loop below shows only the equipped ones.
            t.FindChild(mhunsizb).gameObject.SetActive(true);
            for (int i = 1; i <= 6; ++i)
            {
                t.FindChild(mhunsizb).FindChild(i.ToString()).gameObject.SetActive(false);
            }

            GameObject go = t.FindChild(mlockzb).gameObject;
            go.SetActive(true);

            // Equipment i fills child i and clears lock overlay i, so a slot with three items
            // shows children 1 to 3 and hides locks 1 to 3.
            for (int i = 1; i <= info.Equipments.Length; ++i)
            {
                KengWeiEquipment kwezinfo = Singleton<KengWeiEquipmentMgr>.GetSingleton().GetKengWeiEquipmentInfo(info.Equipments[i-1].id);
                
                GameObject go1 = t.FindChild(mhunsizb).FindChild(i.ToString()).gameObject;
                go1.SetActive(true);

                // The frame shows the item's quality; the icon is set through the delayed asset
                // manager.
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(go1.transform), AnyItemUI.GetPinJieAltasName(kwezinfo.pinzhi), AnyItemUI.GetPinJieSpriteName(kwezinfo.pinzhi));
                var icon = go1.transform.FindChild("Icon").GetComponent<UISprite>();
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this, icon, kwezinfo.tuji,
                    kwezinfo.tubiao, 2);

                go1.transform.FindChild(mlevel).GetComponent<UILabel>().text = string.Format("Lv.{0}", info.Equipments[i-1].reinforce_level);
                // Star child j is shown when star_level exceeds j: a star level of 3 over five
                // children shows children 0, 1 and 2.
                for (int j = 0; j < go1.transform.FindChild("Star").childCount; ++j)
                {
                    if ( info.Equipments[i-1].star_level > j)
                    {
                        go1.transform.FindChild("Star").GetChild(j).gameObject.SetActive(true);
                    }
                    else
                    {
                        go1.transform.FindChild("Star").GetChild(j).gameObject.SetActive(false);
                    }

                }

                go.transform.FindChild(i.ToString()).gameObject.SetActive(false);
            }


            Transform ChToAtt = t.FindChild(mhunsattri);
            //物理攻击力
            ChToAtt.FindChild("1").FindChild("Value").GetComponent<UILabel>().text = (WuJiang.CalculateAttackPower(false,
                mNonPersistenLogicMember.mWuJiangInfo, info, info.mJinJieLevel) * (1 + WuJiang.CalculateAttackIncRatio(
                mNonPersistenLogicMember.mWuJiangInfo, info) / 10000.0f) + WuJiang.CalculateAttackPower(true, 
                mNonPersistenLogicMember.mWuJiangInfo, info, info.mJinJieLevel)).ToString("F0");
          
            //法术攻击力
            ChToAtt.FindChild("4").FindChild("Value").GetComponent<UILabel>().text = (WuJiang.CalculateMagicPower(false, 
                mNonPersistenLogicMember.mWuJiangInfo, info, info.mJinJieLevel) * (1 + WuJiang.CalculateMagicIncRatio(
                mNonPersistenLogicMember.mWuJiangInfo, info) / 10000.0f) + WuJiang.CalculateMagicPower(true, mNonPersistenLogicMember.mWuJiangInfo, 
                info, info.mJinJieLevel)).ToString("F0");
           
            //物理防御力
            ChToAtt.FindChild("2").FindChild("Value").GetComponent<UILabel>().text = (WuJiang.CalculateDefense(false, 
                mNonPersistenLogicMember.mWuJiangInfo, info, info.mJinJieLevel) * (1 + WuJiang.CalculateDefenseIncRatio(
                mNonPersistenLogicMember.mWuJiangInfo, info) / 10000.0f) + WuJiang.CalculateDefense(true, mNonPersistenLogicMember.mWuJiangInfo,
                info, info.mJinJieLevel)).ToString("F0");

            //法术防御力
            ChToAtt.FindChild("5").FindChild("Value").GetComponent<UILabel>().text = (WuJiang.CalculateMagicDefense(false, 
                mNonPersistenLogicMember.mWuJiangInfo, info, info.mJinJieLevel) * (1 + WuJiang.CalculateMagicDefIncRatio(
                mNonPersistenLogicMember.mWuJiangInfo, info) / 10000.0f) + WuJiang.CalculateMagicDefense(true, mNonPersistenLogicMember.mWuJiangInfo,
                info, info.mJinJieLevel)).ToString("F0");
           
            //生命值
            ChToAtt.FindChild("3").FindChild("Value").GetComponent<UILabel>().text =( WuJiang.CalculateHP(mNonPersistenLogicMember.mWuJiangInfo,
                false, info, info.mJinJieLevel) * (1 + WuJiang.CalculateHPIncRatio(mNonPersistenLogicMember.mWuJiangInfo, info) / 10000.0f) +
                 WuJiang.CalculateHP(mNonPersistenLogicMember.mWuJiangInfo, true, info, info.mJinJieLevel)).ToString("F0");
            
            //暴击率
            ChToAtt.FindChild("6").FindChild("Value").GetComponent<UILabel>().text = (WuJiang.CalculateCritRatio(
                mNonPersistenLogicMember.mWuJiangInfo, info, false) / 100.0f).ToString("F0") + "%";
            
            //免爆率
            ChToAtt.FindChild("7").FindChild("Value").GetComponent<UILabel>().text = (WuJiang.CalculateDeCritRatio(mNonPersistenLogicMember.mWuJiangInfo,
                info, false) / 100.0f).ToString("F0") + "%";

            //法术穿透
            ChToAtt.FindChild("8").FindChild("Value").GetComponent<UILabel>().text = (WuJiang.CalculateMagicPenetrate(false, 
                mNonPersistenLogicMember.mWuJiangInfo, info) * (1 + WuJiang.CalculateMagicPenetrateIncRatio(mNonPersistenLogicMember.mWuJiangInfo,
                info, false)) + WuJiang.CalculateMagicPenetrate(true, mNonPersistenLogicMember.mWuJiangInfo, info)).ToString("F0");

            //防御穿透
            ChToAtt.FindChild("9").FindChild("Value").GetComponent<UILabel>().text = (WuJiang.CalculateDefensePenetrate(false, mNonPersistenLogicMember.mWuJiangInfo,
                info) * (1 + WuJiang.CalculateDefensePenetrateIncRatio(mNonPersistenLogicMember.mWuJiangInfo, info, false)) +
                WuJiang.CalculateDefensePenetrate(true, mNonPersistenLogicMember.mWuJiangInfo, info)).ToString("F0");

            // As with the rune button, binding is skipped when a UIEventListener is already
            // present.
            if(ChToAtt.FindChild(mxiangxibtn).GetComponent<UIEventListener>() == null)
            {
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, ChToAtt.FindChild(mxiangxibtn).gameObject, 4,
                    new UIEventListener.VoidDelegate[] { XiangxiArrBtn });
            }
        }

        /// <summary>
        /// Opens the detailed stats screen with the slot info and this screen's hero; this screen
        /// stays open.
        /// </summary>
        private void XiangxiArrBtn(GameObject obj)
        {
            // The detail screen reads the slot by this screen's job, as the totals above do.
            KengWeiInfo KWinfo = PlayState.mainPlayer.GetKengWeiInfoByJob(mNonPersistenLogicMember.mJob);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HunsiWujiangAtt>().Open(KWinfo, mNonPersistenLogicMember.mWuJiangInfo);
        }
    }
}
