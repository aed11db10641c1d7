/*
 * Shows a hero's detail screen: a 2D panel with name, quality, job, role text and four skill icons
 * over a small 3D scene built far from the main world and seen through a temporarily moved camera.
 * Open creates the panel, hides other UI, moves the camera, builds the scene root and floor plane
 * at once and fills the labels. It then starts the init queue that Init filled with the turntable,
 * the hero model and the drag binding. Dragging turns model and turntable together, and clicking a
 * skill icon opens a reusable detail panel. Close stops the queue, restores UI and camera, and
 * destroys what Open made.
 */
using UnityEngine;
using ResourceControl;

namespace PridaTec
{
    /// <summary>
    /// 武将信息详情。
    /// </summary>
    public class WuJiangMainPlan : BaseUI
    {
        string mUIName = "HeroXiangXi";
        string mModelRot = "ModelRot";
        string mName = "RightUp/Name";
        string mPingZhiSprite = "RightUp/PingZhi";
        string mPingZhiDes = "RightUp/PingZhi/Value";
        string mJob = "RightUp/ZhiYe/Value";
        string mJobSprite = "RightUp/ZhiYe/Sprite";
        string mDingWei = "RightUp/DingWei/Value";
        /// <summary>
        /// RebuildUI fills {0} with 1 to 4, and SkillOnClick reads that number back from the icon's
        /// parent name.
        /// </summary>
        string mSkillIcon = "RightUp/JiNeng/{0}/Icon";
        string mCheckSkillDetial = "ChaKanWuJiangXingXi";
        string mSkillDetialName = "Name";
        string mSkillDetialCD = "CD";
        string mSkillDetialXiaoHao = "XiaoHao/Label";
        string mSkillDetialDes = "MiaoShu";
        /// <summary>
        /// Indexed by the hero's quality value; entry 0 is null, so qualities 1 to 5 have sprites.
        /// </summary>
        static string[] PingZhiSprite = new string[]
        {
            null,
            "TY_biaotikuang01",
            "TY_biaotikuang01",
            "TY_biaotikuang02",
            "TY_biaotikuang03",
            "TY_biaotikuang04",
        };

        /// <summary>
        /// Indexed by quality like PingZhiSprite, with entry 0 null.
        /// </summary>
        static string[] PingZhiDes = new string[]
        {
            null,
            StrTable.getStr(100083, "Code.txt"),
            StrTable.getStr(100086, "Code.txt"),
            StrTable.getStr(100086, "Code.txt"),
            StrTable.getStr(100086, "Code.txt"),
            StrTable.getStr(100087, "Code.txt"),
        };

        /// <summary>
        /// Indexed by the hero's job value; entry 0 is null, so jobs 1 to 4 have sprites.
        /// </summary>
        static string[] JobSprite = new string[]
        {
            null,
            "TY_zhiyetubiao04",
            "TY_zhiyetubiao03",
            "TY_zhiyetubiao01",
            "TY_zhiyetubiao02",
        };
		
        /// <summary>
        /// Per-open objects; destroying the scene root in Destory also removes the plane, turntable
        /// and model parented under it, while the skill panel lives under the UI and is destroyed
        /// on its own.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public WuJiangInfo mWuJiangInfo;

            public CameraChangeMoudle mCameraChangeMoudle;
            public GameObject mSceneRoot;
            public GameObject mScene_HeroUI_plane;
            public GameObject mScene_HeroUI_zhuanpan;
            public GameObject mWuJiangModel;
            public GameObject mSkillDetial;

            public void Destory()
            {
                mCameraChangeMoudle = null;
                mScene_HeroUI_plane = null;
                mScene_HeroUI_zhuanpan = null;
                mWuJiangModel = null;
                Object.DestroyImmediate(mSceneRoot);
                mSceneRoot = null;

                if (null != mSkillDetial)
                {
                    Object.DestroyImmediate(mSkillDetial);
                    mSkillDetial = null;
                }
            }
        }

        private class PersistenLogicMember
        {

        }

        NonPersistenLogicMember mNonPersistenLogicMember;
        PersistenLogicMember mPersistenLogicMember;
        EventReceiver mEventReceiver;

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
        /// Queues the build steps once, in order: turntable, model, drag binding, each with 0.08f;
        /// they run only after Open starts the queue, and all rely on mSceneRoot or mUI2DBase,
        /// which Open creates first.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();

            EnqueueInitQueue(InitQueueType.ChaKanWuJiangUI, CreateScene2, null, null, 0.08f);
            EnqueueInitQueue(InitQueueType.ChaKanWuJiangUI, CreateWuJiangModel, null, null, 0.08f);
            EnqueueInitQueue(InitQueueType.ChaKanWuJiangUI, BindModelRot, null, null, 0.08f);

            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Returns at once if already open; a single WuJiangInfo drives every label, skill and
        /// model shown.
        /// </summary>
        public void Open(WuJiangInfo wujiangInfo)
        {
            if(mState == UIModulesState.open)
            {
                return;
            }
            // The top bar's back button closes this screen; Close unregisters it again.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(ExistOnClick, StrTable.getStr(100402, "Code.txt"));//临时功能返回按钮


            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mNonPersistenLogicMember.mWuJiangInfo = wujiangInfo;
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            // HideAll is given this panel, and Close undoes the hiding with RestoreHideAll.
            Singleton<UIManager>.GetSingleton().HideAll(mUI2DBase);
            mUI2DBase.Show();
            // The camera target is the scene-root offset (5000, -5000, 7000) plus a local offset,
            // giving (4997.2, -4998.7, 6994.9), with a yaw of 37 degrees; ResumeCamera in Close
            // restores the camera.
            mNonPersistenLogicMember.mCameraChangeMoudle = new CameraChangeMoudle(
                new Vector3(-2.8f, 1.3f, -5.1f) + new Vector3(5000f, -5000f, 7000f), 
                Quaternion.Euler(new Vector3(0, 37, 0)), 
                30, -1);
            mNonPersistenLogicMember.mCameraChangeMoudle.ChangeCamera();
            // CreateScene1 has to run before the queue starts, because the queued steps parent
            // their objects under mSceneRoot.
            CreateScene1();
            RefreshUI();
            StartInitQueue(InitQueueType.ChaKanWuJiangUI);

            mState = UIModulesState.open;
            RegistNonPersistenEvent();
        }

        public override void Close()
        {
            if(mState != UIModulesState.open)
            {
                return;
            }

            // Stopping the queue first keeps pending build steps from running after
            // mNonPersistenLogicMember is set to null below.
            StopInitQueue(InitQueueType.ChaKanWuJiangUI);
            Singleton<UIManager>.GetSingleton().RestoreHideAll();
            mNonPersistenLogicMember.mCameraChangeMoudle.ResumeCamera();

            UnRegistNonPersistenEvent();

            mNonPersistenLogicMember.Destory();
            mNonPersistenLogicMember = null;

            mUI2DBase.Hide();
            Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
            mUI2DBase = null;

            mState = UIModulesState.close;

            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();//临时功能返回按钮
        }

        bool OnEvent(Event evt)
        {
            return false;
        }

        public override void Update(float deltaTime)
        {

        }

        void ExistOnClick(GameObject obj)
        {
            Close();
        }

        /// <summary>
        /// Turns model and turntable by the same angle so they stay lined up; a 20-pixel drag to
        /// the right turns both by -10 degrees about their up axis.
        /// </summary>
        void UI3DModelDrag(GameObject obj, Vector2 delta)
        {
            mNonPersistenLogicMember.mWuJiangModel.transform.Rotate(Vector3.up, -delta.x * 0.5f);
            mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.Rotate(Vector3.up, -delta.x * 0.5f);
        }

        /// <summary>
        /// The icon's parent is named 1 to 4, which maps back to the same skill list RefreshUI
        /// uses; parent 3 selects the first entry of mSkillB. If no skill config is found, nothing
        /// changes.
        /// </summary>
        void SkillOnClick(GameObject obj)
        {
            int skillIndex = System.Convert.ToInt32(obj.transform.parent.name);
            WuJiangPropertyCfg cfg = mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg;
            uint[] SkillIndexs = new uint[] {cfg.uNormalSkillIndex, cfg.mSkillA[0], cfg.mSkillB[0], cfg.mMingJiang[0]};
            SkillPropertyCfg cfg1 = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(SkillIndexs[skillIndex - 1]);
            if(null != cfg1)
            {
                // The panel is built only on the first click; later clicks reuse it and only
                // rewrite its labels, and its back event closes just the panel.
                if(null == mNonPersistenLogicMember.mSkillDetial)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(ExistSkillDetial, StrTable.getStr(100402, "Code.txt"));//临时功能返回按钮
                    mNonPersistenLogicMember.mSkillDetial = GameObject.Instantiate(ResourceManager.LoadPrefabCareLocal(mCheckSkillDetial)) as GameObject;
                    mNonPersistenLogicMember.mSkillDetial.transform.parent = mUI2DBase.GameObject.transform;
                    mNonPersistenLogicMember.mSkillDetial.transform.localScale = Vector3.one;
                    // Anchors to the UI root: left edge 4 units left of its left side, right edge
                    // 538 units right of it, bottom 3 below its bottom, top 1 below its top, so
                    // the panel is 542 units wide and slightly taller than the screen.
                    var uiRect = mNonPersistenLogicMember.mSkillDetial.GetComponent<UISprite>() as UIRect;
                    uiRect.leftAnchor.target = mUI2DBase.GameObject.transform;
                    uiRect.rightAnchor.target = mUI2DBase.GameObject.transform;
                    uiRect.topAnchor.target = mUI2DBase.GameObject.transform;
                    uiRect.bottomAnchor.target = mUI2DBase.GameObject.transform;
                    uiRect.leftAnchor.relative = 0;
                    uiRect.leftAnchor.absolute = -4;
                    uiRect.rightAnchor.relative = 0;
                    uiRect.rightAnchor.absolute = 538;
                    uiRect.bottomAnchor.relative = 0;
                    uiRect.bottomAnchor.absolute = -3;
                    uiRect.topAnchor.relative = 1;
                    uiRect.topAnchor.absolute = -1;
                }
                CommonUtils.GetComponent<UILabel>(mNonPersistenLogicMember.mSkillDetial, mSkillDetialName).text = cfg1.strSkillName;
                // The cooldown is put into the format string from text entry 101171.
                CommonUtils.GetComponent<UILabel>(mNonPersistenLogicMember.mSkillDetial, mSkillDetialCD).text = string.Format(StrTable.getStr(101171, "Code.txt"), cfg1.fCoolDown);
                CommonUtils.GetComponent<UILabel>(mNonPersistenLogicMember.mSkillDetial, mSkillDetialXiaoHao).text = cfg1.uEnergyValue.ToString();
                CommonUtils.GetComponent<UILabel>(mNonPersistenLogicMember.mSkillDetial, mSkillDetialDes).text = cfg1.strSkillDesc;
            }
        }

        /// <summary>
        /// Removes only the skill panel and its back event, leaving the hero screen open.
        /// </summary>
        void ExistSkillDetial(GameObject obj)
        {
            Object.DestroyImmediate(mNonPersistenLogicMember.mSkillDetial);
            mNonPersistenLogicMember.mSkillDetial = null;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();//临时功能返回按钮
        }

        /// <summary>
        /// Fills the header from the hero config; quality and job pick from the static arrays
        /// above, so their values must fall inside those ranges.
        /// </summary>
        void RefreshUI()
        {
            WuJiangPropertyCfg cfg = mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg;
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mName).text = CommonUtils.QualityTextColor(cfg.strName, cfg.mPinZhi);
            CommonUtils.GetComponent<UISprite>(mUI2DBase, mPingZhiSprite).spriteName = PingZhiSprite[(int)cfg.mPinZhi];
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mPingZhiDes).text = CommonUtils.QualityTextColor(PingZhiDes[(int)cfg.mPinZhi], cfg.mPinZhi);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mJob).text = cfg.GetJobName();
            CommonUtils.GetComponent<UISprite>(mUI2DBase, mJobSprite).spriteName = JobSprite[(int)cfg.mJob];
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mDingWei).text = cfg.mDingWeiDesc;

            uint[] SkillIndexs = new uint[] {cfg.uNormalSkillIndex, cfg.mSkillA[0], cfg.mSkillB[0], cfg.mMingJiang[0]};
            for (int i = 0; i < SkillIndexs.Length; ++i)
            {
                SkillPropertyCfg cfg1 = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(SkillIndexs[i]);
                // Icon paths use i + 1, so slot numbers on screen run 1 to 4 while the array runs
                // 0 to 3.
                UISprite icon = CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mSkillIcon, i + 1));
                // Icons load through a delayed icon setter, and each is bound to SkillOnClick.
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this, icon, cfg1.uIconAtlasName, cfg1.uIconSpriteName);
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, icon.gameObject, 1, new UIEventListener.VoidDelegate[] { SkillOnClick });
            }
        }

        /// <summary>
        /// Places the scene root at the same offset the camera position adds, then the floor plane
        /// at a fixed local pose under it.
        /// </summary>
        void CreateScene1()
        {
            mNonPersistenLogicMember.mSceneRoot = new GameObject("ChaKanWuJiangScene");
            mNonPersistenLogicMember.mSceneRoot.transform.localPosition = new Vector3(5000f, -5000f, 7000f);

            mNonPersistenLogicMember.mScene_HeroUI_plane = GameObject.Instantiate(ResourceManager.LoadPrefab("Scene_HeroUI_plane")) as GameObject;
            mNonPersistenLogicMember.mScene_HeroUI_plane.transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
            mNonPersistenLogicMember.mScene_HeroUI_plane.transform.localPosition = new Vector3(7.14f, 1.22f, 8.09f);
            mNonPersistenLogicMember.mScene_HeroUI_plane.transform.localRotation = Quaternion.Euler(new Vector3(0f, -143f, 0f));
            mNonPersistenLogicMember.mScene_HeroUI_plane.transform.localScale = new Vector3(1, 1, 1);
        }

        /// <summary>
        /// The turntable sits at the root's origin, flattened to 0.8 height, and is turned with the
        /// model by UI3DModelDrag.
        /// </summary>
        void CreateScene2(object userData)
        {
            mNonPersistenLogicMember.mScene_HeroUI_zhuanpan = GameObject.Instantiate(ResourceManager.LoadPrefab("Scene_HeroUI_zhuanpan")) as GameObject;
            mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
            mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.localPosition = new Vector3(0, 0, 0);
            mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.localRotation = Quaternion.Euler(new Vector3(0, 159.3f, 0));
            mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.localScale = new Vector3(1, 0.8f, 1);
        }

        void CreateWuJiangModel(object userData)
        {
            mNonPersistenLogicMember.mWuJiangModel = GameObject.Instantiate(ResourceManager.LoadPrefab(mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.strModel)) as GameObject;
            mNonPersistenLogicMember.mWuJiangModel.transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
            // Height is 0.131 plus the config's Y offset times its scale, so offset 0.5 with scale
            // 2 gives 1.131.
            mNonPersistenLogicMember.mWuJiangModel.transform.localPosition = new Vector3(0, 0.131f + mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.mModelYOffset * mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.mModelScale, 0);
            mNonPersistenLogicMember.mWuJiangModel.transform.localRotation = Quaternion.Euler(new Vector3(0f, -180f, 0f));
            // The config scale is applied evenly to all three axes.
            mNonPersistenLogicMember.mWuJiangModel.transform.localScale = new Vector3(1, 1, 1) * mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.mModelScale;
        }

        /// <summary>
        /// A collider is added to the ModelRot widget so NGUI sends it drag events, and those
        /// events are passed to UI3DModelDrag.
        /// </summary>
        void BindModelRot(object userData)
        {
            GameObject null_object = CommonUtils.GetGameObject(mUI2DBase, mModelRot);
            NGUITools.AddWidgetCollider(null_object);
            UIEventListener.Get(null_object).onDrag = UI3DModelDrag;
        }
    }
}
