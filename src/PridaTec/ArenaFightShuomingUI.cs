/*
 * Shows the arena fight explanation screen, which can be opened directly or through the
 * EN_OPEN_ArenaFightShuomingUI event. Init registers that event for the module's whole lifetime,
 * and UnInit removes it. Open builds the UI and binds its button to Close. Close destroys the UI
 * and, if a caller stored a function id in mUserData, sends EN_COROUTINE_RESTOR with that id and
 * an empty parameter dictionary. ShowInfo builds a stacked column of title, text labels and a
 * texture.
 */
using System.Collections.Generic;

using NetProto;

namespace PridaTec
{
    public class ArenaFightShuomingUI : BaseUI
    {
        private string mUIName = "ArenaFightShuoming";
        /// <summary>
        /// Function id that Close sends back in EN_COROUTINE_RESTOR; -1 means no caller is waiting,
        /// and Close clears it again after sending.
        /// </summary>
        public int mUserData = -1;

        //不持久事件成员放入非持久类中
        private NonPersistenLogicMember mNonPersistenLogicMember = null;

        //持久事件成员
        private PersistenLogicMember mPersistenLogicMember = null;
        private EventReceiver mEventReceiver;
        //注册不持久UI事件
        private void RegistNonPersistenEvent()
        {
        }
        //反注册不持久UI事件
        private void UnRegistNonPersistenEvent()
        {
        }
        //注册持久UI事件
        private void RegistPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_OPEN_ArenaFightShuomingUI);
        }
        //反注册持久UI事件
        private void UnRegistPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_OPEN_ArenaFightShuomingUI);
        }
        //初始化
        public override void Init()
        {
            // The event is registered here rather than in Open, so the screen can be opened by
            // event whenever the module has been initialised.
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }
        //反初始化
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }
        //开启此UI
        public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_10000, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");
            mState = UIModulesState.open;

            RegistNonPersistenEvent();
            //主界面返回按钮
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, "Btn").gameObject,
                 9, new UIEventListener.VoidDelegate[] { CloseOnClick });

            OpenPost();
        }
        /// <summary>
        /// 显示信息
        /// </summary>
        void ShowInfo()
        {
            var Title =  ResourceControl.ResourceManager.LoadPrefabCareLocal("BaoDianTitle");
          var  Info = ResourceControl.ResourceManager.LoadPrefabCareLocal("ShowWenZi");
          var Texture = ResourceControl.ResourceManager.LoadPrefabCareLocal("BaoDianTexture");
            UnityEngine.GameObject mTitle =   UnityEngine.GameObject.Instantiate(Title) as UnityEngine.GameObject;
            UnityEngine.GameObject mPoint =  UnityEngine.GameObject.Instantiate(Info) as UnityEngine.GameObject;
            UnityEngine.GameObject mHurt =  UnityEngine.GameObject.Instantiate(Info) as UnityEngine.GameObject;
            CommonUtils.AddChild(mUI2DBase.GameObject, mTitle);
            mTitle.transform.localPosition = new UnityEngine.Vector3(-372, 195);

            CommonUtils.AddChild(mUI2DBase.GameObject, mPoint);
            mPoint.transform.localPosition = new UnityEngine.Vector3(mTitle.transform.localPosition.x, 0);
            // The first text label anchors to the title; the second anchors to the first, which
            // builds the vertical stack.
            mPoint.GetComponent<UILabel>().topAnchor.target = mTitle.transform;
            mPoint.GetComponent<UILabel>().leftAnchor.target = mTitle.transform;
            mPoint.GetComponent<UILabel>().topAnchor.absolute = -30;
            mPoint.GetComponent<UILabel>().leftAnchor.absolute = 0;

            CommonUtils.AddChild(mUI2DBase.GameObject, mHurt);
            mHurt.transform.localPosition = new UnityEngine.Vector3(mTitle.transform.localPosition.x, 0);
            mHurt.GetComponent<UILabel>().topAnchor.target = mPoint.transform;
            mHurt.GetComponent<UILabel>().leftAnchor.target = mPoint.transform;
            mHurt.GetComponent<UILabel>().topAnchor.absolute = -30;
            mHurt.GetComponent<UILabel>().leftAnchor.absolute = 0;
            UnityEngine.GameObject mBaoDianTexture =  UnityEngine.Object.Instantiate(Texture) as UnityEngine.GameObject;
            CommonUtils.AddChild(mUI2DBase.GameObject, mBaoDianTexture);
            mBaoDianTexture.transform.localPosition = new UnityEngine.Vector3(mTitle.transform.localPosition.x, 0);
            
            // The texture "shibaitu" is assigned through the delayed asset command manager, and
            // once it is set, its size is adjusted to the loaded resource.
            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this,mBaoDianTexture.GetComponent<UITexture>(), "shibaitu", null,
                2, (UITexture a) =>
                {
                    CommonUtils.AdjustSizeByResoruce(mBaoDianTexture.GetComponent<UITexture>());
                });
            UnityEngine.GameObject mSkill =  UnityEngine.Object.Instantiate(Info) as UnityEngine.GameObject;
            CommonUtils.AddChild(mUI2DBase.GameObject, mSkill);
            mSkill.transform.localPosition = new UnityEngine.Vector3(mTitle.transform.localPosition.x, 0);
            mSkill.GetComponent<UILabel>().topAnchor.target = mBaoDianTexture.transform;
            mSkill.GetComponent<UILabel>().leftAnchor.target = mBaoDianTexture.transform;
            Debug.Log("Hight:" + mBaoDianTexture.GetComponent<UITexture>().height);
            // The skill label anchors to the texture, so its offset adds the texture's current
            // height to the usual 30-unit gap.
            mSkill.GetComponent<UILabel>().topAnchor.absolute = -30- mBaoDianTexture.GetComponent<UITexture>().height;
            mSkill.GetComponent<UILabel>().leftAnchor.absolute = 0;
        }

        //关闭
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
     
                
                mState = UIModulesState.close;

                // The restore event is sent only when mUserData was set by a caller; the id is
                // cleared before SendEvent, so a later Close does not send it again.
                if (mUserData != -1)
                {
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
                    evt.AddParam("funID", mUserData);
                    Dictionary<string, object> para = new Dictionary<string, object>();
                    evt.AddParam("funParam", para);
                    mUserData = -1;
                    Singleton<EventManager>.GetSingleton().SendEvent(evt);
                }

                ClosePost("");
            }
        }

        //消息分发
        private bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            if (name == EEventName.EN_OPEN_ArenaFightShuomingUI)
            {
                // Open returns at once if the screen is already open, so repeated events are
                // harmless.
                Open();
            }
            return false;
        }

        //帧更新
        public override void Update(float deltaTime) { }

        private void CloseOnClick(UnityEngine.GameObject obj)
        {
            Close();
        }

        /************************************************************************/
        /*      以下类成员函数，根据UI分析表来确定哪些数据属于该模块            */
        /************************************************************************/
        //所有UI模块都具备的，非持久逻辑类，对于整个场景而言是非持久的，针对整个场景而言是临时的逻辑
        //数据在切换场景的时候，被销毁，重新创建
        //换句话说，针对整个场景临时的存放控制逻辑的成员
        private class NonPersistenLogicMember
        {
            public void Destory()
            {
            }
        }
        //所有UI模块都具备的，持久逻辑类，对于整个场景而言是持久的，针对整个场景而言是拥有的
        private class PersistenLogicMember
        {
            //初始化的成员无需初始化为NULL
            public PersistenLogicMember()
            {
            }
        }

    }
}
