/*
 * Shows a general failure screen with a text and music that depend on a type string. Open
 * registers for the skill-end movie event, stops the scene music and plays either the fail or the
 * timeout track, chosen by comparing the type with string 101300. Refresh then writes the type
 * into the description label. Close unregisters, releases the per-open model and destroys the UI.
 * A matching skill-end event also closes the screen.
 */
using System;
using System.Linq;
using UnityEngine;
using ResourceControl;
using NetProto;
using PridaTec;

namespace PridaTec
{
    public class Fail
    {
        private string mFBAccountUIName = "TongYongShiBai";
        private string mTexture = "XianShi_5_20/Texture";
        private string mDescribt = "XianShi_5_20/MiaoShu";

        private UIModulesState mState;
        private UI2DBase mUI2DBase;
        private EventReceiver mEventReceiver;
        private NonPersistenLogicMember mNonPersistenLogicMember;

        #region 成员模块
        /// <summary>
        /// Holds the state of one opening; Open creates a new instance and Close releases it.
        /// </summary>
        class NonPersistenLogicMember
        {
            public UIModel mModelTarget = null;
            public string mType = "";
            public string mSkillName = "";
            /// <summary>
            /// Removes the model render if one was set and clears the reference, so a second call
            /// does nothing.
            /// </summary>
            public void Destory()
            {
                if (mModelTarget != null)
                {
                    UIModelManager.GetSingleton().RemoveUIRender(mModelTarget);
                    mModelTarget = null;
                }
            }
        };
        #endregion
        #region 外部接口
        public void Init()
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mState = UIModulesState.init;
        }

        /// <summary>
        /// Drops the receiver, then closes the screen if it is open.
        /// </summary>
        public void UnInit()
        {
            mEventReceiver = null;
            Close();
            mState = UIModulesState.unInit;
        }

        public void Update(float fDeltaTime)
        {
        }

        /// <summary>
        /// Ignored when already open. mState becomes open only at the end, so the Close reached
        /// through Refresh and Finish here does nothing.
        /// </summary>
        public void Open(string type)
        {
            if (UIModulesState.open == mState)
            {
                return;
            }
            Singleton<EventManager>.GetSingleton().RegisterEvent(mEventReceiver, EEventName.EN_MOVIE_SkillEND_CMD);
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mNonPersistenLogicMember.mType = type;
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mFBAccountUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            RegionBackGroundMusic.GetSingleton().StopSceneMusic();
            // Types equal to string 101300 play the fail track; every other type plays the timeout
            // track.
            SoundManager.GetSingleton().PlayMusic(mNonPersistenLogicMember.mType == StrTable.getStr(101300) ? "SceneMusic/Fail_01" : "SceneMusic/TimeOut", 1.0f, false, 1.0f);
            Refresh();
            mUI2DBase.Show("");
            mState = UIModulesState.open;
        }

        public void Close()
        {
            if (UIModulesState.open == mState)
            {
                Singleton<EventManager>.GetSingleton().UnregisterEvent(mEventReceiver, EEventName.EN_MOVIE_SkillEND_CMD);
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }
        private void Refresh()
        {
            mUI2DBase.GameObject.transform.FindChild(mDescribt).gameObject.GetComponentInChildren<UILabel>().text = mNonPersistenLogicMember.mType;
            Finish();
        }

        private void Finish()
        {
            Close();
        }

        /// <summary>
        /// Reacts only while open. On a skill-end event whose skill name matches mSkillName, it
        /// closes the screen if the effect object's name contains "Failure" or "Timeout", picked by
        /// the same type test as the music. It always returns true.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            if (UIModulesState.open == mState)
            {
                EEventName eventName = evt.GetName(); 
                switch (eventName)
                {
                    case EEventName.EN_MOVIE_SkillEND_CMD:
                        {
                            string skillName = Convert.ToString(evt.GetParam("SkillName"));
                            FxDynamicModel dynamicModel = evt.GetParam("dynamicModel") as FxDynamicModel;
                            if (mNonPersistenLogicMember.mSkillName == skillName)
                            {
                                if (dynamicModel.GetGameObject().name.Contains(mNonPersistenLogicMember.mType == StrTable.getStr(101300) ? "Failure" : "Timeout"))
                                {
                                    Finish();
                                }
                            }
                        }
                        break;
                }
            }
            return true;
        }


        #endregion
    }
}
