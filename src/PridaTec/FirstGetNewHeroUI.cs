/*
 * Shows a screen for a newly obtained hero. Open looks up the hero's config by id, plays sounds
 * and builds the 2D UI. It hides the other UIs and the top bar, moves the camera, changes the
 * render settings and stages a 3D scene far from the world origin. The scene is built in stages:
 * Open calls CreatScene1 directly, and CreatScene2 runs later from the init queue and sets
 * isStart. Update then creates the hero model once 0.2 unscaled seconds have passed and binds the
 * close click after 1 second. Close undoes these steps and drops all per-open state.
 */
using System;
using ResourceControl;
using UnityEngine;

namespace PridaTec
{
    public class FirstGetNewHeroUI : BaseUI
    {

        string mUIname = "CallNewHeroUI";
        string mKillEvent = "KillEvent";

        string mWuJiangName = "WuJiangName";

        string mCheckButton = "CheckButton";

        #region 成员变量

        EventReceiver mEventReceiver;

        /// <summary>
        /// Gates model creation in Update. CreatScene2 sets it once the turntable and backdrop
        /// exist, and Update clears it after creating the model, so the model is built once.
        /// </summary>
        bool isStart = false;
        //非持久数据成员，在非开启期间为null
        private class NonPersistenLogicMember
        {
            /// <summary>
            /// Unscaled seconds since this instance was created in Open. Update jumps it to 100
            /// after binding the close click so the 1 to 5 second window never matches again.
            /// </summary>
            public float TimeContrl;

            public UIParticle particle;

            public CameraChangeMoudle mCameraChangeMoudle;
            public RenderSettingChangeModule mrendersettingChangeModule;
            public GameObject mSceneRoot;
            public GameObject mScene_HeroUI_plane;
            public GameObject mScene_HeroUI_zhuanpan;
            public GameObject mScene_ZHYX_QJ;
            //模型
            public UIRoleModelMoudle mWuJiangModel;

            public WuJiangPropertyCfg wujiangproty;

            public bool TopUIActive;
            /// <summary>
            /// This drops references and destroys the hero model and the staged scene. mWuJiangModel
            /// must be set before it is called.
            /// </summary>
            public void Destory()
            {
                mCameraChangeMoudle = null;
                mrendersettingChangeModule = null;
                mScene_HeroUI_plane = null;
                mScene_HeroUI_zhuanpan = null;
                mWuJiangModel.Destory();
                mWuJiangModel = null;
                UnityEngine.Object.Destroy(mSceneRoot);
                mSceneRoot = null;
            }
        }
        /// <summary>
        /// Created in Open and set to null in Close, so Update and the click handlers rely on
        /// running only while the UI is open.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;

        //永久数据成员
        private class PersistenLogicMember
        {

        }

        //永久数据成员
        private PersistenLogicMember mPersistenLogicMember;

        #endregion
        #region 内部方法
        #region Event
        void RegistNonPersistenEvent()
        {


        
        }

        void UnRegistNonPersistenEvent()
        {
   
        }
        #endregion
        #endregion

        #region BaseUI
        void RegistPersistenEvent()
        {
        
        }
        void UnRegistPersistenEvent()
        {
        
        }
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            // CreatScene2 is registered here once. It runs only after Open calls StartInitQueue,
            // by which time CreatScene1 has made the mSceneRoot it parents its objects under.
            EnqueueInitQueue(BaseUI.InitQueueType.GetNewHeroUI, CreatScene2, null, null, 0.08f);
            mState = UIModulesState.init;

        }
        
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }
        public void Open( int uid,UI2DBase.DepthLevel level = UI2DBase.DepthLevel.Level_1000)
        {

            // A second Open while open is ignored, so the live scene and state are not replaced.
            if (mState == UIModulesState.open)
            {
                return;
            }
            // The id is cast to uint, so in the default unchecked context a negative uid wraps to
            // a large id.
            WuJiangPropertyCfg wujiangproty = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(((uint)uid));
       
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UI_NewHero", UISoundManager.UISoundType._continue, 0.0f);
            Singleton<SoundManager>.GetSingleton().PlayMusic(wujiangproty.mWuJiangSound);
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            //创建界面
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIname, level, UI2DBase.IntractiveWhitSceneType.Default);
            // Every UI except this one is hidden; Close calls RestoreHideAll to undo this.
            Singleton<UIManager>.GetSingleton().HideAll(new UI2DBase[] { mUI2DBase });
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(null, StrTable.getStr(100526u), null);
            // The top bar's back event is registered but its root is deactivated. Close
            // unregisters the event and reactivates the bar only if its mUI2DBase still exists.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().mUI2DBase.GameObject.SetActive(false);

            mUI2DBase.Show();
            // The target works out to (9000, -4999, 6993.8): the scene root position set in
            // CreatScene1 plus (0, 1, -6.2). This puts the camera 1 unit up and 6.2 units back
            // from the staged scene.
            mNonPersistenLogicMember.mCameraChangeMoudle = new CameraChangeMoudle(new Vector3(0.0f, 1f, -6.2f) + new Vector3(9000f, -5000f, 7000f), Quaternion.Euler(new Vector3(0f, 0f, 0f)), 30f, -1f);
            mNonPersistenLogicMember.mCameraChangeMoudle.ChangeCamera();
            mNonPersistenLogicMember.mrendersettingChangeModule = new RenderSettingChangeModule(RenderSettingChangeModule.UseType.WJXiangXi);
            mNonPersistenLogicMember.mrendersettingChangeModule.ChangeRenderSetting();

            // This must come before StartInitQueue, because CreatScene2 parents its objects under
            // the mSceneRoot created here.
            CreatScene1();

            StartInitQueue(BaseUI.InitQueueType.GetNewHeroUI);
            CommonUtils.GetComponent<UILabel>(mUI2DBase,mWuJiangName).text = CommonUtils.QualityTextColor(wujiangproty.strName, wujiangproty.mPinZhi);
            mState = UIModulesState.open;
            RegistUpdate();
            mNonPersistenLogicMember.wujiangproty = wujiangproty;

            RegistNonPersistenEvent();
            // Clicking the check button runs mCeShiButtonOnCllck, which opens the hero detail
            // panel.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mCheckButton).gameObject, 9, new UIEventListener.VoidDelegate[] { mCeShiButtonOnCllck }, null, null, false);
            // The uid is recorded in a static collection on GetNewHeroUI, as a uint like the
            // config lookup.
            GetNewHeroUI.CallNewHeroID.Add((uint)uid);
            OpenPost();
        }
        void CreatScene1()
        {

            mNonPersistenLogicMember.mSceneRoot = new GameObject("NewHeroScene");
            // The scene root sits far from the world origin. Every child below is positioned in
            // local space relative to it.
            mNonPersistenLogicMember.mSceneRoot.transform.localPosition = new Vector3(9000f, -5000f, 7000f);
            mNonPersistenLogicMember.mScene_HeroUI_plane = UnityEngine.Object.Instantiate(ResourceManager.LoadPrefab("Scene_ZHYX_plane")) as GameObject;
            mNonPersistenLogicMember.mScene_HeroUI_plane.transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
            mNonPersistenLogicMember.mScene_HeroUI_plane.transform.localPosition = new Vector3(0f, 1f, 8.09f);
            mNonPersistenLogicMember.mScene_HeroUI_plane.transform.localRotation = Quaternion.Euler(new Vector3(0, -180, 0));
            mNonPersistenLogicMember.mScene_HeroUI_plane.transform.localScale =  new Vector3(0.855f, 0.855f, 1);
        }
        /// <summary>
        /// userData is not used. isStart is set last so Update waits until both objects are in
        /// place.
        /// </summary>
        void CreatScene2(System.Object userData)
        {

            mNonPersistenLogicMember.mScene_HeroUI_zhuanpan = UnityEngine.Object.Instantiate(ResourceManager.LoadPrefab("Scene_HeroUI_zhuanpan")) as GameObject;
            mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
            mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.localPosition = new Vector3(0f, -0.2f,0.2f);
            mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.localScale = new Vector3(1,0.7f, 1);


                    mNonPersistenLogicMember.mScene_ZHYX_QJ = UnityEngine.Object.Instantiate(ResourceManager.LoadPrefab("Scene_ZHYX_QJ")) as GameObject;
            mNonPersistenLogicMember.mScene_ZHYX_QJ.transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
            mNonPersistenLogicMember.mScene_ZHYX_QJ.transform.localPosition = new Vector3(0f, -0.52f, 0.17f);
            mNonPersistenLogicMember.mScene_ZHYX_QJ.transform.localRotation = Quaternion.Euler(new Vector3(0, -180, 0));
            mNonPersistenLogicMember.mScene_ZHYX_QJ.transform.localScale = new Vector3(1.02f, 1, 1);
            isStart = true;
        }
        void CreatWujiangModel()
        {
                   //创建武将模型
            mNonPersistenLogicMember.mWuJiangModel = new UIRoleModelMoudle( mNonPersistenLogicMember.wujiangproty.strModel, mNonPersistenLogicMember.mSceneRoot,new Vector3(0f, -0.098f + mNonPersistenLogicMember.wujiangproty.mModelYOffset * mNonPersistenLogicMember.wujiangproty.mModelScale * 0.5f, 0f),new Vector3(0f, -180f, 0f),Vector3.one * mNonPersistenLogicMember.wujiangproty.mModelScale);
            mNonPersistenLogicMember.mWuJiangModel.PlaySkill("Come");
            FxSkillManager.Instance().Update(0);
        }

        public override void Close()
        {

            // Close acts only in the open state, so a second call returns without effect.
            if (mState == UIModulesState.open)
            {
                // The sound, Update and the init queue are stopped first, so nothing touches the
                // per-open state after Destory releases it below.
                Singleton<SoundManager>.GetSingleton().StopSound(mNonPersistenLogicMember.wujiangproty.mWuJiangSound);
                UnRegistUpdate();
                StopInitQueue(BaseUI.InitQueueType.GetNewHeroUI);

                // The camera and render settings are restored before the scene objects are
                // destroyed.
                mNonPersistenLogicMember.mCameraChangeMoudle.ResumeCamera();
                mNonPersistenLogicMember.mrendersettingChangeModule.ResumeRenderSetting();
                UnRegistNonPersistenEvent();
                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                // The top bar is only reactivated if its 2D UI still exists.
                if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().mUI2DBase != null)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().mUI2DBase.GameObject.SetActive(true);
                }
                ClosePost();

            }
        }

       
        #endregion
        /// <summary>
        /// No event IDs are handled, so every event returns false.
        /// </summary>
        bool OnEvent( Event evt )
        {
            switch (evt.ID)
            {
        
            }
            return false;
        }
        


        public override void Update(float deltaTime)
        {

            // Unscaled time keeps the staging delays running even when the time scale is changed.
            mNonPersistenLogicMember.TimeContrl += Time.unscaledDeltaTime;
            if (isStart && mNonPersistenLogicMember.TimeContrl > 0.2f)
            {
                CreatWujiangModel();
                isStart = false;
            }
            // This fires on the first frame past 1 second. For example, at 1.03 the close click is
            // bound and the timer jumps to 100, so later frames skip this branch.
            if (mNonPersistenLogicMember.TimeContrl > 1 && mNonPersistenLogicMember.TimeContrl <5)
            {
                mNonPersistenLogicMember.TimeContrl = 100;
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UIWidget>(mUI2DBase, mKillEvent).gameObject, 0, new UIEventListener.VoidDelegate[] { MkillEventClick }, null, null, false);
            }
        }

        void MkillEventClick(GameObject go)
        {
            // Clicking the KillEvent widget closes the whole screen through Close.
            Close();
        }

 
        void mCeShiButtonOnCllck( GameObject go )
        {
            // The detail panel is opened with the config stored in Open and OperType.JiNeng.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HeroDetailPanle>().Open(mNonPersistenLogicMember.wujiangproty,HeroDetailPanle.OperType.JiNeng, true, false, false);
        }
    }
}
