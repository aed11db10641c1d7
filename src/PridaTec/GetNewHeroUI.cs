/*
 * Presents a newly obtained hero in a 3D staging area placed far from the normal scene. Init
 * queues the turntable scene and the hero model on the GetNewHeroUI init queue. Open first changes
 * camera and render settings and hides the other UI. It then builds the scene root directly,
 * starts the queue, and records the hero id in the static lists. Update makes the dismiss area
 * clickable after about one second. Close restores the camera, render settings and hidden UI,
 * destroys the scene, posts close events and runs the finish callback once. The static
 * SetLockSkillShow fills a hero's four skill flags in a table held by StarUpSuccessfulUI.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    public class GetNewHeroUI : BaseUI
    {
        /// <summary>
        /// Both lists gain the hero id on every Open. Duplicates are kept if the same hero is
        /// opened again. IsHaveNewHero looks only at this list.
        /// </summary>
        public static List<uint> CallNewHeroID = new List<uint>();
        public static List<uint> AllGetHeroID = new List<uint>();

        public delegate void ShowFinishDelegate();
        public static bool GetSixHeroTiShi = false;

        public static bool IsHaveNewHero()
        {
            if (CallNewHeroID.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Null outside an opening; Update and Close dereference it, so they rely on Open having
        /// run.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;
        private EventReceiver mEventReceiver;

        /// <summary>
        /// Set by Open and consumed once by Close.
        /// </summary>
        private ShowFinishDelegate mShowFinishDelegate;
        //UI配置文件名称
        private String mUIname= "CallNewHeroUI";
        private string mKillEvent = "KillEvent";
        
        private String mWuJiangName="WuJiangName";
        
        private String mModelRot="ModelRot";
        
        private String mCheckButton="CheckButton";

        //非永久性逻辑数据
        private class NonPersistenLogicMember
        {
            public float TimeContrl = 0;
            public UIParticle particle = null;
            public CameraChangeMoudle mCameraChangeMoudle = null;
            public RenderSettingChangeModule mrendersettingChangeModule = null;
            public GameObject mSceneRoot = null;
            public GameObject mScene_HeroUI_plane = null;
            public GameObject mScene_HeroUI_zhuanpan = null;
            public GameObject mScene_ZHYX_QJ = null;
            public UIRoleModelMoudle mWuJiangModel = null;
            public WuJiangPropertyCfg wujiangproty;
            public bool TopUIActive = false;
            //摧毁
            public void Destory()
            {
                // Destroying the root with DestroyImmediate also removes the prefab instances that
                // CreatScene1 and CreatScene2 parented under it. That is why those fields are only
                // nulled here.
                mCameraChangeMoudle = null;
                mrendersettingChangeModule = null;
                mScene_HeroUI_plane = null;
                mScene_HeroUI_zhuanpan = null;
                mWuJiangModel.Destory();
                mWuJiangModel = null;
                GameObject.DestroyImmediate(mSceneRoot);
                mSceneRoot = null;
             
                mScene_ZHYX_QJ = null;
            }
        }

        /// <summary>
        /// 注册非永久性事件监听
        /// </summary>
        private void RegistNonPersistenEvent()
        {

        }

        /// <summary>
        /// 注销非永久性事件监听监听
        /// </summary>
        private void UnRegistNonPersistenEvent()
        {
          
        }

        private class PersistenLogicMember
        {
        }

        private void RegistPersistenEvent()
        {
        
        }
        private void UnRegistPersistenEvent()
        {
            
        }

        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();

            mEventReceiver = new EventReceiver(this.OnEvent);

            RegistPersistenEvent();
            //初始化初始化队列数据
            EnqueueInitQueue(InitQueueType.GetNewHeroUI, new VoidDelegate(CreatScene2), null, null, 0.08f);
            EnqueueInitQueue(InitQueueType.GetNewHeroUI, new VoidDelegate(CreatWujiangModel), null, null, 0.08f);
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        public void Open(WuJiangPropertyCfg wjiangcfg, UI2DBase.DepthLevel level, ShowFinishDelegate finishDelegate = null)
        {
            // Reopening while open does nothing, so the sounds, scene and id records are not
            // repeated.
            if (mState == UIModulesState.open)
                return;         
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UI_NewHero", UISoundManager.UISoundType._continue, 0f);
            Singleton<SoundManager>.GetSingleton().PlayMusic(wjiangcfg.mWuJiangSound);

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mShowFinishDelegate = finishDelegate;

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIname, level, UI2DBase.IntractiveWhitSceneType.Default);
              
            // Everything except this UI and the prize dialog is hidden; Close undoes this with
            // RestoreHideAll and by showing the prize dialog again.
            Singleton<UIManager>.GetSingleton().HideAll(mUI2DBase, Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().mUI2DBase);       
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Hide(true);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(null, StrTable.getStr(100526), null);
            // The top bar is deactivated for the whole display; Close reactivates it only if its
            // UI still exists.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().mUI2DBase.GameObject.SetActive(false);
         
            mUI2DBase.Show();
            
            //修改相机
            mNonPersistenLogicMember.mCameraChangeMoudle = new CameraChangeMoudle(new Vector3(0, 1f, -6.2f) + new Vector3(9000, -5000.0f, 7000.0f), Quaternion.Euler(new Vector3(0, 0, 0)), 30);
            mNonPersistenLogicMember.mCameraChangeMoudle.ChangeCamera();

            //修改环境
            mNonPersistenLogicMember.mrendersettingChangeModule = new RenderSettingChangeModule(RenderSettingChangeModule.UseType.WJXiangXi);
            mNonPersistenLogicMember.mrendersettingChangeModule.ChangeRenderSetting();

            //初始化data
            CreatScene1();
            // CreatScene1 runs directly before the queue starts because the queued creators attach
            // to the root it makes.
            StartInitQueue(InitQueueType.GetNewHeroUI);

            CommonUtils.GetComponent<UILabel>(mUI2DBase, mWuJiangName).text = CommonUtils.QualityTextColor(wjiangcfg.strName,wjiangcfg.mPinZhi);
            // The state becomes open only after the scene and labels are set up; Close acts only
            // from this state.
            mState = UIModulesState.open;

            // Registering the update drives the one-second delay before the dismiss area becomes
            // clickable.
            RegistUpdate();

            mNonPersistenLogicMember.wujiangproty = wjiangcfg;
            CallNewHeroID.Add(wjiangcfg.uId);
            AllGetHeroID.Add(wjiangcfg.uId);

            //重复使用
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mCheckButton).gameObject, 9, new UIEventListener.VoidDelegate[] { mCeShiButtonOnCllck }, null, null, false);
            RegistNonPersistenEvent();

            //分析统计获得新将领
            GameStatistics.GainWuJiang(wjiangcfg.uId);
            // Paired with ClosePost at the end of Close.
            OpenPost();                                                    //打开界面时,执行要做的新手指引操作
        }
 

        //设置技能动画数据
        public static void SetLockSkillShow(WuJiangPropertyCfg wjiangcfg)
        {
            int[] slotindex = new int[4];
            // Makes sure the hero has a four-slot entry, so the indexed writes below never miss
            // the key.
            if (StarUpSuccessfulUI.mLockSkilIndex.TryGetValue(wjiangcfg.uId, out slotindex) == false)
            {
                StarUpSuccessfulUI.mLockSkilIndex.Add(wjiangcfg.uId, new int[4]);
            }

            // Each skill slot gets 1 when the skill unlocks at star 1 or below for this quality,
            // and 0 otherwise. For example, a returned lock star of 3 writes 0 into slot 0.
            int skillstar1 = Singleton<HeroStarCfgMgr>.GetSingleton().GetSkillLockStar((int)wjiangcfg.mPinZhi, 1, EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA);

            if (skillstar1 > 1)
            {
                StarUpSuccessfulUI.mLockSkilIndex[wjiangcfg.uId][0] = 0;
            }
            else
            {
                StarUpSuccessfulUI.mLockSkilIndex[wjiangcfg.uId][0] = 1;
            }

            int skillstar2 = Singleton<HeroStarCfgMgr>.GetSingleton().GetSkillLockStar((int)wjiangcfg.mPinZhi, 1, EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB);

            if (skillstar2 > 1)
            {
                StarUpSuccessfulUI.mLockSkilIndex[wjiangcfg.uId][1] = 0;
            }
            else
            {
                StarUpSuccessfulUI.mLockSkilIndex[wjiangcfg.uId][1] = 1;
            }

            // Slots are not filled in index order: the MINJIANG skill maps to slot 3 and BEIDONG
            // to slot 2.
            int skillstar4 = Singleton<HeroStarCfgMgr>.GetSingleton().GetSkillLockStar((int)wjiangcfg.mPinZhi, 1, EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG);

            if (skillstar4 > 1)
            {
                StarUpSuccessfulUI.mLockSkilIndex[wjiangcfg.uId][3] = 0;
            }
            else
            {
                StarUpSuccessfulUI.mLockSkilIndex[wjiangcfg.uId][3] = 1;
            }

            int skillstar3 = Singleton<HeroStarCfgMgr>.GetSingleton().GetSkillLockStar((int)wjiangcfg.mPinZhi, 1, EUNIT_SKILL_INDEX.EUNIT_SKILL_BEIDONG);

            if (skillstar3 > 1)
            {
                StarUpSuccessfulUI.mLockSkilIndex[wjiangcfg.uId][2] = 0;
            }
            else
            {
                StarUpSuccessfulUI.mLockSkilIndex[wjiangcfg.uId][2] = 1;
            }
        }

        #region 场景
        //台子及呼吸光
        private void CreatScene1()
        {
            // The root is placed far from the normal scene, and the camera set in Open is aimed at
            // it.
            mNonPersistenLogicMember.mSceneRoot = new GameObject("NewHeroScene");
            mNonPersistenLogicMember.mSceneRoot.transform.localPosition = new Vector3(9000, -5000, 7000);

            mNonPersistenLogicMember.mScene_HeroUI_plane = GameObject.Instantiate(ResourceControl.ResourceManager.LoadPrefab("Scene_ZHYX_plane")) as GameObject;
            mNonPersistenLogicMember.mScene_HeroUI_plane.transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
            mNonPersistenLogicMember.mScene_HeroUI_plane.transform.localPosition = new Vector3(0, 1f, 8.09f);
            mNonPersistenLogicMember.mScene_HeroUI_plane.transform.localRotation = Quaternion.Euler(new Vector3(0, -180, 0));
            mNonPersistenLogicMember.mScene_HeroUI_plane.transform.localScale = new Vector3(0.855f, 0.855f, 1.0f);
        }

        /// <summary>
        /// Runs from the init queue rather than directly in Open.
        /// </summary>
        private void CreatScene2(object userData)
        {
            mNonPersistenLogicMember.mScene_HeroUI_zhuanpan = GameObject.Instantiate(ResourceControl.ResourceManager.LoadPrefab("Scene_HeroUI_zhuanpan")) as GameObject;
            mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
            mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.localPosition = new Vector3(0, -0.2f, 0.2f);
            mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.localScale = new Vector3(1.0f, 0.7f, 1.0f);

            mNonPersistenLogicMember.mScene_ZHYX_QJ = GameObject.Instantiate(ResourceControl.ResourceManager.LoadPrefab("Scene_ZHYX_QJ")) as GameObject;
            mNonPersistenLogicMember.mScene_ZHYX_QJ.transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
            mNonPersistenLogicMember.mScene_ZHYX_QJ.transform.localPosition = new Vector3(0, -0.52f, 0.17f);
            mNonPersistenLogicMember.mScene_ZHYX_QJ.transform.localRotation = Quaternion.Euler(new Vector3(0, -180, 0));
            mNonPersistenLogicMember.mScene_ZHYX_QJ.transform.localScale = new Vector3(1.02f, 1.0f, 1f);
        }

        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                // GETNEWHERO is posted first, while this module is still in the open state.
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.GETNEWHERO);
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                // Stops the hero sound that Open started with PlayMusic.
                Singleton<SoundManager>.GetSingleton().StopSound(mNonPersistenLogicMember.wujiangproty.mWuJiangSound);

                UnRegistUpdate();

                // Stopping the queue before the scene is destroyed keeps pending creators from
                // running against a released root.
                StopInitQueue(InitQueueType.GetNewHeroUI);  //删除一下所有用到的
                // Camera and render settings go back before the scene objects are destroyed.
                mNonPersistenLogicMember.mCameraChangeMoudle.ResumeCamera();
                mNonPersistenLogicMember.mrendersettingChangeModule.ResumeRenderSetting();

                UnRegistNonPersistenEvent();

                 Singleton<UIManager>.GetSingleton().RestoreHideAll();
                 Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Hide(false);

                 mNonPersistenLogicMember.Destory();
                 mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                // The state is set to close before the close event is posted and the callback
                // runs, so a reentrant Close does nothing.
                mState = UIModulesState.close;
                //通知开启关卡校验
                Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_DELEGATE_UI_CLOSE);
                evt1.AddParam("Type", DelegateOpenUIMgr.DelegateOpenUIType.ConditionPrompt);
                Singleton<EventManager>.GetSingleton().PostEvent(evt1);
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                // The top bar is reactivated only if its 2D UI still exists.
                if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().mUI2DBase!=null)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().mUI2DBase.GameObject.SetActive(true);
                }
                if (mShowFinishDelegate != null)
                {
                    ShowFinishDelegate finishDelegate = mShowFinishDelegate;
                    // The callback is cleared before it runs, so it fires only once for each
                    // opening.
                    mShowFinishDelegate = null;
                    finishDelegate.Invoke();
                }

                ClosePost("");                                             //关闭界面时,执行要做的新手指引操作
             }
        }

        private bool OnEvent(Event evt)
        {
            return false;
        }

        public override void Update(float deltaTime)
        {
            // Unscaled time is used, so the delay advances even when the time scale is zero.
            mNonPersistenLogicMember.TimeContrl += Time.unscaledDeltaTime;
            //需要延迟1秒钟
            if (mNonPersistenLogicMember.TimeContrl > 1f&& mNonPersistenLogicMember.TimeContrl < 5f)
            {
                mNonPersistenLogicMember.TimeContrl = 100;
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UIWidget>(mUI2DBase, mKillEvent).gameObject, 0, new UIEventListener.VoidDelegate[] { MkillEventClick }, null, null, false);
            }
        }

        /// <summary>
        /// Clicking the dismiss area closes the whole display.
        /// </summary>
        private void MkillEventClick(GameObject go)
        {
             Close();
        }

        private void mCeShiButtonOnCllck(GameObject go)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HeroDetailPanle>().Open(mNonPersistenLogicMember.wujiangproty,HeroDetailPanle.OperType.JiNeng,true, false, false);
        }  

        //***********************加载3D模型 =============================
        private void CreatWujiangModel(object userData)
        {
            // The model's height is -0.098 + mModelYOffset × mModelScale × 0.5, and its scale is
            // uniform. For example, an offset of 2 and a scale of 1.5 give y = 1.402 and a scale
            // of 1.5.
            mNonPersistenLogicMember.mWuJiangModel = new UIRoleModelMoudle(mNonPersistenLogicMember.wujiangproty.strModel,
                mNonPersistenLogicMember.mSceneRoot,
                new UnityEngine.Vector3(0, -0.098f + mNonPersistenLogicMember.wujiangproty.mModelYOffset * mNonPersistenLogicMember.wujiangproty.mModelScale * 0.5f, 0),
                new UnityEngine.Vector3(0, -180, 0),
                new UnityEngine.Vector3(1, 1, 1) * mNonPersistenLogicMember.wujiangproty.mModelScale);
            mNonPersistenLogicMember.mWuJiangModel.PlaySkill("Come",false);
            // Advances the effect manager by zero time right after the entrance skill starts.
            FxSkillManager.Instance().Update(0.0f);
        }
        #endregion


    }

}
