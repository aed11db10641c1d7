/*
 * Plays the card-draw animation in a separate 3D scene placed far from the origin at (3000, -5000,
 * 7000). Open hides the other 2D views and TopUI, moves the camera, changes the render settings,
 * and builds a scene with a backdrop plane and a model picked from the server reply's opttype. It
 * then plays the model's "Come" skill and a matching sound. When the "Come" skill ends, OnEvent
 * opens CallSuccessUI with the reply's info, restores the hidden UI in DesToryModle, and then
 * Close undoes the camera and render changes and destroys the scene and view. State for one
 * showing lives in NonPersistenLogicMember, created in Open and dropped in Close; Init must run
 * first because it creates the event receiver.
 */
using System;
using ProtoBuf;
using NetProto;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// 抽卡动画界面
    /// </summary>
    public class CallCardMovieUI : BaseUI
    {
        /// <summary>
        /// Static draw counter shared by every instance; SendMessege raises it only for types 1 and
        /// 2, so ten-draw types 110 and 210 and type 3 leave it unchanged.
        /// </summary>
        public static int CallCardTimes = 0;
        private string mUIname = "CallCardMovieUI";

        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;
        private EventReceiver mEventReceiver;

        //临时事件
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_SkillEND_CMD);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_SkillEND_CMD);
        }

        //永久事件
        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }

        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        public void Open(CCMsgOpenCardBaoXiang_Ret info)
        {
            // A second Open while already open is ignored, so no second scene, camera change or
            // event registration is stacked on top.
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIname, UI2DBase.DepthLevel.Level_1920, UI2DBase.IntractiveWhitSceneType.Default);


            // Hides the other 2D views, passing this view in the array; RestoreHideAll in
            // DesToryModle reverses this once the model is removed.
            Singleton<UIManager>.GetSingleton().HideAll(new UI2DBase[1] { mUI2DBase });

            // Records whether TopUI was visible before hiding it, so DesToryModle can put it back
            // exactly as it was.
            mNonPersistenLogicMember.TopUIActive = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().mUI2DBase.GameObject.activeSelf;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().mUI2DBase.GameObject.SetActive(false);

            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<SystemAnnouncement>().Close();

            mUI2DBase.Show("");


            // The camera sits at the scene root's offset plus (0, 0, -3.64), which is (3000,
            // -5000, 6996.36). From there it looks down +z at the model 5.38 units and the plane
            // 13.17 units into the scene.
            mNonPersistenLogicMember.mCameraChangeMoudle = new CameraChangeMoudle(new Vector3(0, 0, -3.64f) + new Vector3(3000f, -5000f, 7000f), Quaternion.Euler(new Vector3(0, 0, 0)), 30);
            //修改相机
            mNonPersistenLogicMember.mCameraChangeMoudle.ChangeCamera();

            //修改渲染设置
            mNonPersistenLogicMember.mRenderSettingChangeModule = new RenderSettingChangeModule(RenderSettingChangeModule.UseType.CallCard);
            // The camera and render changes are undone only in Close, so every path out of this
            // view must go through Close.
            mNonPersistenLogicMember.mRenderSettingChangeModule.ChangeRenderSetting();

            // State becomes open before the scene and event registration, because OnEvent ignores
            // everything unless the state is open.
            mState = UIModulesState.open;

            mNonPersistenLogicMember.CallCardType = info.opttype;
            mNonPersistenLogicMember.CardsInfo = info;

            // Type 1 uses CBX_02 and type 2 uses CBX_01. Any other value, including 3, 110 and
            // 210, falls to CBX_03.
            if (mNonPersistenLogicMember.CallCardType == 1)
            {
                mNonPersistenLogicMember.ModelName = "CBX_02";
            }
            else if (mNonPersistenLogicMember.CallCardType == 2)
            {
                mNonPersistenLogicMember.ModelName = "CBX_01";
            }
            else
            {
                mNonPersistenLogicMember.ModelName = "CBX_03";
            }
            

            // The scene is built before the skill-end event is registered, so the listener exists
            // only after the "Come" skill has started.
            CreatScene();

            RegistNonPersistenEvent();
            OpenPost();
        }


        private void Refresh()
        {
        }



        private void CreatScene()
        {
            //创建场景根节点
            mNonPersistenLogicMember.mSceneRoot = new GameObject("CallCardScene");
            // The root is parked at the same offset used for the camera, keeping this scene apart
            // from whatever sits near the world origin.
            mNonPersistenLogicMember.mSceneRoot.transform.localPosition = new Vector3(3000f, -5000f, 7000f);

            //创建平面
            mNonPersistenLogicMember.mScene_HeroUI_plane = GameObject.Instantiate(ResourceControl.ResourceManager.LoadPrefab("Scene_CallCardUI_plane")) as GameObject;
            mNonPersistenLogicMember.mScene_HeroUI_plane.transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
            mNonPersistenLogicMember.mScene_HeroUI_plane.transform.localPosition = new Vector3(0, 0, 13.17f);
            // The plane and the model are both turned 180 degrees on y so that they face the
            // camera, which looks along +z.
            mNonPersistenLogicMember.mScene_HeroUI_plane.transform.localRotation = Quaternion.Euler(new Vector3(0f, 180, 0f));
            mNonPersistenLogicMember.mScene_HeroUI_plane.transform.localScale = new Vector3(1.005f, 1.005f, 1.005f);

            //创建武将模型
            mNonPersistenLogicMember.mWuJiangModel = new UIRoleModelMoudle(mNonPersistenLogicMember.ModelName, mNonPersistenLogicMember.mSceneRoot,
                new Vector3(0, -1f, 5.38f), new Vector3(0, 180, 0), new Vector3(1f, 1f, 1f));
            // Plays the model's "Come" skill; OnEvent waits for a skill-end event carrying this
            // same name before moving on to the result view.
            mNonPersistenLogicMember.mWuJiangModel.PlaySkill("Come", false);

            // The sound follows the same type split as the model, so types 3, 110 and 210 all play
            // the third sound.
            if(mNonPersistenLogicMember.CallCardType == 1)
            {
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_023", UISoundManager.UISoundType._force);
            }
            else if (mNonPersistenLogicMember.CallCardType == 2)
            {
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_024", UISoundManager.UISoundType._force);
            }
            else
            {
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_064", UISoundManager.UISoundType._force);
            }
            mNonPersistenLogicMember.mWuJiangModel.ForceSetInSkillingFalse();
        }

        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                // Unregisters first so a late skill-end event cannot reach OnEvent after the
                // per-showing state has been nulled.
                UnRegistNonPersistenEvent();

                //关闭
                //还原相机
                mNonPersistenLogicMember.mCameraChangeMoudle.ResumeCamera();

                //还原渲染设置
                mNonPersistenLogicMember.mRenderSettingChangeModule.ResumeRenderSetting();
   
                // Destroying the root also removes the plane parented under it; the camera and
                // render modules were restored above, before their references are dropped.
                mNonPersistenLogicMember.Destory();

                mNonPersistenLogicMember = null;

                //隐藏
                mUI2DBase.Hide();

                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
                ClosePost("");
            }
        }

        /// <summary>
        /// Always returns false, whatever the event.
        /// </summary>
        private bool OnEvent(Event evt)
        {


            if (mState == UIModulesState.open)
            {
                EEventName name = evt.GetName();


                switch (name)
                {
                        case EEventName.EN_SkillEND_CMD:
                            {
                                String skillname = evt.GetParam("SkillName") as String;
                                // Skill ends other than "Come" are ignored, so the view stays open
                                // until the entrance skill finishes.
                                if (skillname == "Come")
                                {
                                    // DesToryModle must run before Close, because it reads
                                    // TopUIActive and the model from mNonPersistenLogicMember,
                                    // which Close sets to null.
                                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CallSuccessUI>().Open(mNonPersistenLogicMember.CardsInfo.info);
                                    //进入明细界面
                                    DesToryModle();
                                    Close();
                                    
                                }

                             }
                            break;
                }
            }
            return false;
        }

        /// <summary>
        /// 发请求
        /// </summary>
        private void SendMessege()
        {
            // Builds one open request from the stored type. Types 1 and 2 are single draws that
            // pass HeroId as qiyuanid; type 3 is a single draw without it. Types 110 and 210 are
            // sent as types 1 and 2 with lianchou set.
            if(mNonPersistenLogicMember.CallCardType == 1)
            {
                CCMsgOpenCardBaoXiang msg = new CCMsgOpenCardBaoXiang();

                msg.type = 1;
                msg.lianchou = false;
                msg.qiyuanid = mNonPersistenLogicMember.HeroId;

                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestOpenCardBaoXiang, msg, ENetSession.ENS_C2S);


                CallCardTimes++;
            }
            else if (mNonPersistenLogicMember.CallCardType == 3)
            {
                CCMsgOpenCardBaoXiang msg = new CCMsgOpenCardBaoXiang();

                msg.type = 3;
                msg.lianchou = false;

                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestOpenCardBaoXiang, msg, ENetSession.ENS_C2S);
            }
            else if (mNonPersistenLogicMember.CallCardType == 2)
            {
                CCMsgOpenCardBaoXiang msg = new CCMsgOpenCardBaoXiang();

                msg.type = 2;
                msg.lianchou = false;
                msg.qiyuanid = mNonPersistenLogicMember.HeroId;

                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestOpenCardBaoXiang, msg, ENetSession.ENS_C2S);


                //RDBeforeVIP
                if (mNonPersistenLogicMember.HeroId != 0)
                {
                    // For a type 2 draw with a nonzero HeroId, a purple-quality hero's id is added
                    // to the main player's mRDBeforeVipQiYuanID list.
                    WuJiangPropertyCfg item = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)mNonPersistenLogicMember.HeroId);
                    if (item.mPinZhi == PinZhi.Purple)
                    {
                        PlayState.mainPlayer.Attribute.mRDBeforeVipQiYuanID.Add((int)item.uId);
                    }
                }

                CallCardTimes++;
            }
            else if (mNonPersistenLogicMember.CallCardType == 110)
            {
                // Neither of the two lianchou requests sets qiyuanid, and neither adds to
                // CallCardTimes.
                CCMsgOpenCardBaoXiang msg = new CCMsgOpenCardBaoXiang();

                msg.type = 1;
                msg.lianchou = true;


                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestOpenCardBaoXiang, msg, ENetSession.ENS_C2S);


            }
            else if (mNonPersistenLogicMember.CallCardType == 210)
            {
                CCMsgOpenCardBaoXiang msg = new CCMsgOpenCardBaoXiang();

                msg.type = 2;
                msg.lianchou = true;


                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestOpenCardBaoXiang, msg, ENetSession.ENS_C2S);
            }
        }

        /// <summary>
        /// TopUI is always restored. RestoreHideAll runs only while the model still exists, so a
        /// second call does not restore the hidden views twice.
        /// </summary>
        private void DesToryModle()
        {
            //消除模型

            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().mUI2DBase.GameObject.SetActive(mNonPersistenLogicMember.TopUIActive);

            if (mNonPersistenLogicMember.mWuJiangModel != null)
            {
                mNonPersistenLogicMember.mWuJiangModel.Destory();
                mNonPersistenLogicMember.mWuJiangModel = null;
                Singleton<UIManager>.GetSingleton().RestoreHideAll();
            }
        }


        public override void Update(float deltaTime)
        {

        }


        /// <summary>
        /// Holds everything for one showing; a new instance is made on each Open and it is set to
        /// null in Close.
        /// </summary>
        class NonPersistenLogicMember
        {


            public NGUIParticle Particles;

            public int CallCardType;
            public int JJCjf;
            public int HeroId;
            public string ModelName;
            
            public CameraChangeMoudle mCameraChangeMoudle;
            public RenderSettingChangeModule mRenderSettingChangeModule;

            public GameObject mSceneRoot;
            public GameObject mScene_HeroUI_plane;
            public UIRoleModelMoudle mWuJiangModel;

            /// <summary>
            /// Visibility of TopUI captured in Open and reapplied in DesToryModle.
            /// </summary>
            public bool TopUIActive;
            /// <summary>
            /// The server reply, kept so OnEvent can pass its info on to CallSuccessUI.
            /// </summary>
            public CCMsgOpenCardBaoXiang_Ret CardsInfo;

            /// <summary>
            /// Destroys the scene root at once with DestroyImmediate rather than at the end of the
            /// frame, and clears the module references. It does not restore the camera or render
            /// settings; Close does that before calling this.
            /// </summary>
            public void Destory()
            {
                Particles = null;
                mCameraChangeMoudle = null;
                mRenderSettingChangeModule = null;
                GameObject.DestroyImmediate(mSceneRoot);
                mSceneRoot = null;
            }


        }


        class PersistenLogicMember
        {

        }
    }
}
