/*
 * Shows a detail screen for one WuJiangInfo: Open builds a 2D UI, fills its labels, icons and stat
 * values from the hero's config, switches the camera and render settings, and builds a small 3D
 * scene far from the origin. The scene root and plane are made at once in Open, while the
 * turntable, hero model and drag binding are built later by an init queue that Init fills and Open
 * starts. All per-opening objects live in a NonPersistenLogicMember that Open creates and Close
 * destroys. Clicking a skill icon opens a detail panel with its own TopUI back handler, and the
 * job button shows a description only while held.
 */
using UnityEngine;

namespace PridaTec
{
    public class ChaKanWuJiangUI : BaseUI
    {
        /// <summary>
        /// Prefab name passed to Create2DUI in Open.
        /// </summary>
        string mUIName = "ChaKanWuJiang";

        /// <summary>
        /// Widget path that receives drag and click for the 3D model; BindModelRot gives it a
        /// collider.
        /// </summary>
        private string mModelRot = "ModelRot";

        /// <summary>
        /// The paths below are looked up relative to the 2D UI root through CommonUtils.
        /// </summary>
        string mName = "RightUp/Name";
        string mPingZhiSprite = "RightUp/PingZhi";
        string mPingZhiDes = "RightUp/PingZhi/Value";

        string mJobBtn = "RightUp/ZhiYe";
        string mJob = "RightUp/ZhiYe/Value";
        string mJobSprite = "RightUp/ZhiYe/Sprite";

        string mDingWei = "RightUp/DingWei/Value";
        /// <summary>
        /// Filled with slot numbers 1 to 5 by RefreshUI; SkillOnClick parses the icon's parent name
        /// back to that number, so those parent objects must be named with plain integers.
        /// </summary>
        string mSkillIcon = "RightUp/JiNeng/{0}/Icon";
        /// <summary>
        /// Selection marker that SkillOnClick moves under the clicked icon.
        /// </summary>
        string mSkillOnSelected = "RightUp/JiNeng/Selected";

        /// <summary>
        /// The same object carries both a UILabel and a UIProgressBar, and RefreshUI sets both.
        /// </summary>
        string mCardNumLable = "RightUp/CardNum";
        string mStarLevel = "RightUp/CardNum/StarNum";

        /// <summary>
        /// Prefab loaded for the skill detail panel.
        /// </summary>
        string mCheckSkillDetial = "ChaKanWuJiangXingXi";

        /// <summary>
        /// Shown or hidden by JobOnPress.
        /// </summary>
        string mJobDescrite = "RightUp/JobDescribe";
        string mJobDescriteName = "RightUp/JobDescribe/Name";
        string mJobDescriteDes = "RightUp/JobDescribe/Des";

        string mManLiValue = "RightUp/ManLi/Value";
        string mLingWuValue = "RightUp/LingWu/Value";
        string mJianRenValue = "RightUp/JianRen/Value";
        string mMingReValue = "RightUp/MingRe/Value";

        /// <summary>
        /// State that exists only while the screen is open; a fresh instance per Open means each
        /// opening builds its own scene objects and panel.
        /// </summary>
        class NonPersistenLogicMember
        {
            public WuJiangInfo mWuJiangInfo;

            public CameraChangeMoudle mCameraChangeMoudle;
            public RenderSettingChangeModule mRenderSettingChangeModule;

            public GameObject mSceneRoot;
            public GameObject mScene_HeroUI_plane;
            public GameObject mScene_HeroUI_zhuanpan;

            public UIRoleModelMoudle mWuJiangModel;

            public GameObject mSkillDetial;
            public GameObject mSkillSelected;

            public InfoForSkillDetals mInfoForSkillDetals;

            /// <summary>
            /// Destroying mSceneRoot also removes the plane and turntable, because both were
            /// parented under it, so those two fields are only nulled.
            /// </summary>
            public void Destory()
            {
                mSkillSelected = null;

                mCameraChangeMoudle = null;
                mRenderSettingChangeModule = null;

                mScene_HeroUI_plane = null;
                mScene_HeroUI_zhuanpan = null;
                
                if (null != mWuJiangModel)
                    mWuJiangModel.Destory();
                mWuJiangModel = null;

                GameObject.DestroyImmediate(mSceneRoot);
                mSceneRoot = null;

                // The detail panel hangs under the 2D UI rather than the scene root, so it needs
                // its own destroy.
                if (null != mSkillDetial)
                {
                    GameObject.DestroyImmediate(mSkillDetial);
                    mSkillDetial = null;
                }
            }
        }
        NonPersistenLogicMember mNonPersistenLogicMember = null;

        class PersistenLogicMember
        {
            
        }
        PersistenLogicMember mPersistenLogicMember = null;

        /// <summary>
        /// Wraps OnEvent, which handles nothing and returns false.
        /// </summary>
        EventReceiver mEventReceiver = null;

        void RegistNonPersistenEvent()
        {
            
        }

        void UnRegistNonPersistenEvent()
        {

        }

        void RegistPersistenEvent()
        {
        }

        void UnRegistPersistenEvent()
        {

        }

        /// <summary>
        /// The three queued steps run in order after StartInitQueue in Open; CreateScene2 and
        /// CreateWuJiangModel use mSceneRoot, which CreateScene1 creates before the queue starts,
        /// and BindModelRot needs mUI2DBase.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();

            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));

            RegistPersistenEvent();

            EnqueueInitQueue(InitQueueType.ChaKanWuJiangUI, CreateScene2);
            EnqueueInitQueue(InitQueueType.ChaKanWuJiangUI, CreateWuJiangModel);
            EnqueueInitQueue(InitQueueType.ChaKanWuJiangUI, BindModelRot);

            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            UnRegistPersistenEvent();

            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// A second call while already open returns at once, so the state and back handler are not
        /// set up twice.
        /// </summary>
        public void Open(WuJiangInfo wujiangInfo)
        {
            if (mState == UIModulesState.open)
                return;

            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(ExistOnClick, StrTable.getStr(100402), null);

            // Must exist before RefreshUI and the scene builders, which all read mWuJiangInfo
            // through it.
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mNonPersistenLogicMember.mWuJiangInfo = wujiangInfo;

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            // Hides every other 2D UI except this one; Close undoes this with RestoreHideAll.
            Singleton<UIManager>.GetSingleton().HideAll(new UI2DBase[] { mUI2DBase });

            // Bound with a press delegate so JobOnPress receives true on press and false on
            // release.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase.GameObject, mJobBtn), 1, null, new UIEventListener.BoolDelegate[] { JobOnPress });

            mNonPersistenLogicMember.mInfoForSkillDetals = new InfoForSkillDetals(wujiangInfo.WuJiangCfg);

            RefreshUI();

            mUI2DBase.Show("");

            // The camera sits at the scene offset plus a local offset: (-2.8, 1.3, -5.1) + (5000,
            // -5000, 7000) = (4997.2, -4998.7, 6994.9), near the root that CreateScene1 places at
            // (5000, -5000, 7000).
            mNonPersistenLogicMember.mCameraChangeMoudle = new CameraChangeMoudle(new Vector3(-2.8f, 1.3f, -5.1f) + new Vector3(5000f, -5000f, 7000f), Quaternion.Euler(new Vector3(0f, 37f, 0f)), 30, -1);
            mNonPersistenLogicMember.mCameraChangeMoudle.ChangeCamera();
            mNonPersistenLogicMember.mRenderSettingChangeModule = new RenderSettingChangeModule(RenderSettingChangeModule.UseType.WJXiangXi);
            mNonPersistenLogicMember.mRenderSettingChangeModule.ChangeRenderSetting();

            // Runs before StartInitQueue so the queued steps find mSceneRoot already created.
            CreateScene1();

            StartInitQueue(BaseUI.InitQueueType.ChaKanWuJiangUI);

            mState = UIModulesState.open;

            RegistNonPersistenEvent();
        }

        /// <summary>
        /// Does nothing unless open; the queue is stopped first so no pending step runs after
        /// mNonPersistenLogicMember is set to null.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                StopInitQueue(BaseUI.InitQueueType.ChaKanWuJiangUI);

                Singleton<UIManager>.GetSingleton().RestoreHideAll();

                // Render settings and camera are restored before Destory, while the modules are
                // still reachable.
                mNonPersistenLogicMember.mRenderSettingChangeModule.ResumeRenderSetting();
                mNonPersistenLogicMember.mCameraChangeMoudle.ResumeCamera();
                UnRegistNonPersistenEvent();

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();

                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;

                // Removes the back handler registered in Open.
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
            }
        }

        bool OnEvent(Event evt)
        {
            return false;
        }

        public override void Update(float deltaTime)
        {
            
        }

        /// <summary>
        /// Back handler registered with TopUI in Open.
        /// </summary>
        void ExistOnClick(GameObject obj)
        {
            Close();
        }

        /// <summary>
        /// Model and turntable turn by the same angle so they stay aligned: a drag of 20 pixels in
        /// x gives -10 degrees to each.
        /// </summary>
        void UI3DModelDrag(GameObject obj, Vector2 delta)
        {
            mNonPersistenLogicMember.mWuJiangModel.Rot(-delta.x * 0.5f);
            mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.Rotate(Vector3.up, -delta.x * 0.5f); 
        }

        void UI3DModelOnClick(GameObject obj)
        {
            mNonPersistenLogicMember.mWuJiangModel.PlayRandom();
        }

        /// <summary>
        /// The slot number maps into skillData: parent name "3" gives index 2, which is mSkillB[0];
        /// the order must match the array built in RefreshUI.
        /// </summary>
        void SkillOnClick(GameObject obj)
        {
            int pos = System.Convert.ToInt32(obj.transform.parent.name);

            var WuJiangCfg = mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg;
            var skillData = new uint[] { WuJiangCfg.uNormalSkillIndex, WuJiangCfg.mSkillA[0], WuJiangCfg.mSkillB[0], WuJiangCfg.mMingJiang[0], WuJiangCfg.mBeiDongs[0] };
            SkillPropertyCfg skillCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillData[pos - 1]);

            // The panel is built only on the first click and reused; later clicks only refresh its
            // content.
            if (null == mNonPersistenLogicMember.mSkillDetial)
            {
                // A second back handler so the back button closes the panel; ExistSkillDetial
                // unregisters it.
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(ExistSkillDetial, StrTable.getStr(100402), null); 

                mNonPersistenLogicMember.mSkillDetial = (GameObject)GameObject.Instantiate(ResourceControl.ResourceManager.LoadPrefabCareLocal(mCheckSkillDetial));
                mNonPersistenLogicMember.mSkillDetial.transform.parent = mUI2DBase.GameObject.transform;
                mNonPersistenLogicMember.mSkillDetial.transform.localScale = Vector3.one;

                // Left edge sits 4 pixels left of the UI root's left edge and right edge 538
                // pixels right of it, about 542 pixels wide; bottom is 3 below the root's bottom
                // and top 1 below its top, so the panel spans the full height.
                UIRect uiSprite = mNonPersistenLogicMember.mSkillDetial.GetComponent<UISprite>() as UIRect;
                uiSprite.leftAnchor.target = mUI2DBase.GameObject.transform;
                uiSprite.rightAnchor.target = mUI2DBase.GameObject.transform;
                uiSprite.topAnchor.target = mUI2DBase.GameObject.transform;
                uiSprite.bottomAnchor.target = mUI2DBase.GameObject.transform;

                uiSprite.leftAnchor.relative = 0.0f;
                uiSprite.leftAnchor.absolute = -4;
                uiSprite.rightAnchor.relative = 0.0f;
                uiSprite.rightAnchor.absolute = 538;
                uiSprite.bottomAnchor.relative = 0.0f;
                uiSprite.bottomAnchor.absolute = -3;
                uiSprite.topAnchor.relative = 1.0f;
                uiSprite.topAnchor.absolute = -1;
            }

            // Looked up once and kept; each click moves it under the clicked icon, 2.78 units
            // above the icon's local origin.
            if (null == mNonPersistenLogicMember.mSkillSelected)
            {
                mNonPersistenLogicMember.mSkillSelected = CommonUtils.GetGameObject(mUI2DBase, mSkillOnSelected);
            }
            mNonPersistenLogicMember.mSkillSelected.transform.parent = obj.transform;
            mNonPersistenLogicMember.mSkillSelected.transform.localPosition = new Vector3(0f, 2.78f, 0f);
            HeroDetailPanle.SkillDetals(mNonPersistenLogicMember.mSkillDetial, pos, mNonPersistenLogicMember.mInfoForSkillDetals);
        }

        /// <summary>
        /// Destroys the panel and removes its back handler; the marker is moved to x = 10000 rather
        /// than deactivated, and the next click puts it back.
        /// </summary>
        void ExistSkillDetial(GameObject obj)
        {
            GameObject.DestroyImmediate(mNonPersistenLogicMember.mSkillDetial);
            mNonPersistenLogicMember.mSkillDetial = null;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();

            if (null != mNonPersistenLogicMember.mSkillSelected)
            {
                mNonPersistenLogicMember.mSkillSelected.transform.localPosition = new Vector3(10000f, 0f, 0f);
            }
        }

		/// <summary>
		/// Fills every static part of the screen from the hero's config; needs mUI2DBase and
		/// mWuJiangInfo set.
		/// </summary>
		void RefreshUI()
		{
			var WuJiangCfg = mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg;

			CommonUtils.GetComponent<UILabel>(mUI2DBase, mName).text =  CommonUtils.QualityTextColor(WuJiangCfg.strName, WuJiangCfg.mPinZhi);

			// The quality and job values are used as indices into HeroDetailPanle's sprite and
			// text arrays.
			CommonUtils.GetComponent<UISprite>(mUI2DBase, mPingZhiSprite).spriteName = HeroDetailPanle.PingZhiSprite[(int)WuJiangCfg.mPinZhi];
			CommonUtils.GetComponent<UILabel>(mUI2DBase, mPingZhiDes).text = CommonUtils.QualityTextColor(HeroDetailPanle.PingZhiDes[(int)WuJiangCfg.mPinZhi],WuJiangCfg.mPinZhi);
			CommonUtils.GetComponent<UILabel>(mUI2DBase, mJob).text = WuJiangCfg.GetJobName();
			CommonUtils.GetComponent<UISprite>(mUI2DBase, mJobSprite).spriteName = HeroDetailPanle.JobSprite[(int)WuJiangCfg.mJob];
			CommonUtils.GetComponent<UILabel>(mUI2DBase, mDingWei).text = WuJiangCfg.mDingWeiDesc;
			CommonUtils.GetComponent<UILabel>(mUI2DBase, mStarLevel).text = mNonPersistenLogicMember.mWuJiangInfo.Stars.ToString();
			HeroStarUpCfg cfg = Singleton<HeroStarCfgMgr>.GetSingleton().GetHeroStarUpCfg((int)WuJiangCfg.mPinZhi, mNonPersistenLogicMember.mWuJiangInfo.Stars);
			// A positive cost shows owned/required with a bar capped at 1: 10 cards of 20 gives
			// "10/20" and 0.5, while 30 of 20 gives "30/20" and 1.0; otherwise the label reads
			// "MAX" with a full bar.
			if (cfg.hCardConsume > 0)
			{
				CommonUtils.GetComponent<UILabel>(mUI2DBase, mCardNumLable).text = mNonPersistenLogicMember.mWuJiangInfo.WuJiangCardNum + "/" + cfg.hCardConsume;
				CommonUtils.GetComponent<UIProgressBar>(mUI2DBase, mCardNumLable).value = (float)mNonPersistenLogicMember.mWuJiangInfo.WuJiangCardNum / (float)cfg.hCardConsume > 1.0f ? 1.0f : (float)mNonPersistenLogicMember.mWuJiangInfo.WuJiangCardNum / (float)cfg.hCardConsume;
			}
			else
			{
				CommonUtils.GetComponent<UILabel>(mUI2DBase, mCardNumLable).text = "MAX";
				CommonUtils.GetComponent<UIProgressBar>(mUI2DBase, mCardNumLable).value = 1.0f;
			}

			var skillData = new uint[] { WuJiangCfg.uNormalSkillIndex, WuJiangCfg.mSkillA[0], WuJiangCfg.mSkillB[0], WuJiangCfg.mMingJiang[0], WuJiangCfg.mBeiDongs[0] };
            // Covers the first four entries, the active skills; the last entry is passive and is
            // handled after the loop with a different config manager.
            for (int i = 0; i < skillData.Length - 1; i++)
            {
                SkillPropertyCfg cfg0 = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillData[i]);
                UISprite skill = CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mSkillIcon, i + 1));
				// Slot 1, the normal skill, gets no icon here and keeps what the prefab shows;
				// slots 2 to 4 load theirs through the delayed icon loader.
				if (i>0)
				{
					Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this, skill, cfg0.uIconAtlasName, cfg0.uIconSpriteName, 2, null);
				}
				Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, skill.gameObject, 0, new UIEventListener.VoidDelegate[] { SkillOnClick });
            }
			{
				// The passive skill fills the last slot, number skillData.Length, which is 5.
				SkillBeiDongPropertyCfg cfg0 = Singleton<SkillBeiDongPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillData[skillData.Length - 1]);
				UISprite skill = CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mSkillIcon, skillData.Length));
				Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this, skill, cfg0.GetIconAtlasName(), cfg0.GetIconSpriteName() , 2, null);
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, skill.gameObject, 1, new UIEventListener.VoidDelegate[] { SkillOnClick });
				CommonUtils.GetComponent<UILabel>(mUI2DBase, mJobDescriteName).text = WuJiangCfg.GetJobName();
				CommonUtils.GetComponent<UILabel>(mUI2DBase, mJobDescriteDes).text = WuJiangCfg.GetJobDes();

				// Each stat is truncated to int and shown as at least 1, so 0 or a negative value
				// displays as 1.
				int cj = (int)WuJiang.CalculateManLi(mNonPersistenLogicMember.mWuJiangInfo);
				CommonUtils.GetComponent<UILabel>(mUI2DBase, mManLiValue).text = (cj > 0 ? cj : 1).ToString(); 

                cj = (int)WuJiang.CalculateLingWu(mNonPersistenLogicMember.mWuJiangInfo);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mLingWuValue).text = (cj > 0 ? cj : 1).ToString(); 

                cj = (int)WuJiang.CalculateJianRen(mNonPersistenLogicMember.mWuJiangInfo);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mJianRenValue).text = (cj > 0 ? cj : 1).ToString(); 

                cj = (int)WuJiang.CalculateMinRui(mNonPersistenLogicMember.mWuJiangInfo);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mMingReValue).text = (cj > 0 ? cj : 1).ToString(); 
			}

		}
		

        /// <summary>
        /// Runs synchronously in Open; the far offset keeps this scene apart from the rest of the
        /// world, and the camera set in Open points at it.
        /// </summary>
        void CreateScene1()
        {
            mNonPersistenLogicMember.mSceneRoot = new GameObject("ChaKanWuJiangScene");
            mNonPersistenLogicMember.mSceneRoot.transform.localPosition = new Vector3(5000f, -5000f, 7000f);

            mNonPersistenLogicMember.mScene_HeroUI_plane = (GameObject)GameObject.Instantiate(ResourceControl.ResourceManager.LoadPrefab("Scene_HeroUI_plane"));
            mNonPersistenLogicMember.mScene_HeroUI_plane.transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
            mNonPersistenLogicMember.mScene_HeroUI_plane.transform.localPosition = new Vector3(7.14f, 1.22f, 8.09f);
            mNonPersistenLogicMember.mScene_HeroUI_plane.transform.localRotation = Quaternion.Euler(new Vector3(0f, -143f, 0f));
            mNonPersistenLogicMember.mScene_HeroUI_plane.transform.localScale = new Vector3(1f, 1f, 1f);
        }

        /// <summary>
        /// The turntable sits at the root origin; UI3DModelDrag rotates it with the model.
        /// </summary>
        void CreateScene2(object userData)
        {
            mNonPersistenLogicMember.mScene_HeroUI_zhuanpan = (GameObject)GameObject.Instantiate(ResourceControl.ResourceManager.LoadPrefab("Scene_HeroUI_zhuanpan"));
            mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
            mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.localPosition = new Vector3(0f, 0f, 0f);
            mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.localRotation = Quaternion.Euler(new Vector3(0f, 159.3f, 0f));
            mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.localScale = new Vector3(1.0f, 0.8f, 1.0f);
        }

        /// <summary>
        /// Height is 0.131 plus half the scaled Y offset: offset 0.4 and scale 1.5 give 0.131 + 0.4
        /// * 1.5 * 0.5 = 0.431; the model is turned 180 degrees and scaled uniformly.
        /// </summary>
        void CreateWuJiangModel(object userData)
        {
            mNonPersistenLogicMember.mWuJiangModel = new UIRoleModelMoudle(mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.strModel, mNonPersistenLogicMember.mSceneRoot, 
				new Vector3(0.0f, 0.131f + mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.mModelYOffset * mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.mModelScale * 0.5f, 0.0f), new Vector3(0, -180, 0), new Vector3(1, 1, 1) * mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.mModelScale);
        }

        /// <summary>
        /// Adds a collider so the widget can receive drag and click events, then routes them to the
        /// model handlers.
        /// </summary>
        void BindModelRot(object userData)
        {
            GameObject go = CommonUtils.GetGameObject(mUI2DBase, mModelRot);
            NGUITools.AddWidgetCollider(go);
            UIEventListener.Get(go).onDrag = UI3DModelDrag;
            UIEventListener.Get(go).onClick = UI3DModelOnClick;
        }

        /// <summary>
        /// Shows the job description while the button is held and hides it on release.
        /// </summary>
        void JobOnPress(GameObject obj, bool state)
        {
            CommonUtils.GetGameObject(mUI2DBase, mJobDescrite).SetActive(state);
        }
    }
}
