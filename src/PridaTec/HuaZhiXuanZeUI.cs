/*
 * Shows a screen where the player picks level 1, 2 or 3 and then confirms it. Open builds a
 * per-opening member with a suggested level from the platform and system memory, and marks that
 * level's TuiJian and Selected children. Clicking an option button moves the Selected marker.
 * Confirm reads the marker back, stores the level in the user config, applies it through
 * SetGameQuality, and calls the current RoleState's OnAccountEnterRetPost.
 */
using UnityEngine;
using ProtoBuf;

namespace PridaTec
{
    public class HuaZhiXuanZeUI : BaseUI
    {
        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;
        private string mName = "HuaZhiXuanZeUI";
        private string mDescribe = "Describe"; 
        private string mConfirmBtn = "Confirm";
        /// <summary>
        /// The option buttons are named just by their number (1 to 3), so HuaZhiOnClick can parse
        /// the clicked object's name as the level.
        /// </summary>
        private string mHuaZhi = "{0}";
        private string mHuaZhiTuiJian = "{0}/TuiJian";
        private string mHuaZhiSelected = "{0}/Selected";

        private class NonPersistenLogicMember
        {
            public void Destory()
            {
            }
            /// <summary>
            /// Default suggestion. Open overwrites it to 3 or 2, so 1 is never suggested.
            /// </summary>
            public int mHuaZhi = 3;
            public bool mHasConfirm = false;
        }

        private class PersistenLogicMember
        {
        }

        private EventReceiver mEventReceiver;
        private void RegistNonPersistenEvent()
        {
        }
        private void UnRegistNonPersistenEvent()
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
            mState = UIModulesState.init;
        }
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        public void Open()
        {               
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            // iPhone players always get 3. Elsewhere, 1024 MB or less of system memory gives 2,
            // and anything else keeps 3.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                mNonPersistenLogicMember.mHuaZhi = 3;
            }
            else if (SystemInfo.systemMemorySize <= 1024)
            {
                mNonPersistenLogicMember.mHuaZhi = 2;
            }
           
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mName, UI2DBase.DepthLevel.Level_1000);

            // The description text comes from string 100612, filled with 100613 for level 3,
            // 100614 for level 2, and 100615 otherwise.
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mDescribe).text = string.Format(StrTable.getStr(100612),
                mNonPersistenLogicMember.mHuaZhi >= 3 ? StrTable.getStr(100613) :
                mNonPersistenLogicMember.mHuaZhi == 2 ? StrTable.getStr(100614) : StrTable.getStr(100615)
                );

            // Clamping keeps the path inside the three existing options. For example, a level of 2
            // activates "2/TuiJian" and "2/Selected".
            int huaZhi = Mathf.Clamp(mNonPersistenLogicMember.mHuaZhi, 1, 3);
            CommonUtils.GetGameObject(mUI2DBase, string.Format(mHuaZhiTuiJian, huaZhi)).SetActive(true);
            CommonUtils.GetGameObject(mUI2DBase, string.Format(mHuaZhiSelected, huaZhi)).SetActive(true);

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase, mConfirmBtn), 9, new UIEventListener.VoidDelegate[] { ConfirmOnClick });
            for (int i = 1; i <= 3; i++)
            {
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase, string.Format(mHuaZhi, i)), 0, new UIEventListener.VoidDelegate[] { HuaZhiOnClick });
            }

            mUI2DBase.Show();

            // Setting the state to open makes a second Open return early, so only one UI and one
            // member exist per opening.
            mState = UIModulesState.open;
            RegistNonPersistenEvent();
            OpenPost();
        }
        public override void Close()
        {
            // Close does nothing unless the screen is open. That keeps the member and UI from
            // being released twice.
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();                
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
                ClosePost();
            }
        }
        private bool OnEvent(Event evt)
        {

            return false;
        }
        public override void Update(float deltaTime)
        {
        }

        /// <summary>
        /// mHasConfirm makes only the first click count until the screen is reopened, because Open
        /// creates a fresh member.
        /// </summary>
        private void ConfirmOnClick(GameObject obj)
        {
            if(!mNonPersistenLogicMember.mHasConfirm)
            {
                // Stays 1 if no Selected marker is active. Otherwise the first active marker,
                // scanning 1 to 3, gives the level.
                int huaZhi = 1;
                for (int i = 1; i <= 3; i++)
                {
                    if(CommonUtils.GetGameObject(mUI2DBase, string.Format(mHuaZhiSelected, i)).activeSelf)
                    {
                        if(1 == i)
                        {
                            huaZhi = 1;
                            break;
                        }
                        else if (2 == i)
                        {
                            huaZhi = 2;
                            break;
                        }
                        else if (3 == i)
                        {
                            huaZhi = 3;
                            break;
                        }
                        break;
                    }
                }

                Singleton<UserCfgManager>.GetSingleton().HuaZhi = huaZhi;
                // The chosen level is cast directly to GameQuality, so levels 1 to 3 map to those
                // enum values.
                Singleton<SystemOptimizationManager>.GetSingleton().SetGameQuality((GameQuality)huaZhi, true);

                (Singleton<GameStateManager>.GetSingleton().CurrentState as RoleState).OnAccountEnterRetPost();

                mNonPersistenLogicMember.mHasConfirm = true;
            }
        }
        
        private void HuaZhiOnClick(GameObject obj)
        {
            int huaZhi;
            // Clicks on names that aren't numbers, or on the option that is already selected, are
            // ignored. A valid click activates only the clicked option's marker and hides the
            // other two.
            if (int.TryParse(obj.name, out huaZhi) && !CommonUtils.GetGameObject(mUI2DBase, string.Format(mHuaZhiSelected, huaZhi)).activeSelf)
            {
                for (int i = 1; i <= 3; i++)
                {
                    CommonUtils.GetGameObject(mUI2DBase, string.Format(mHuaZhiSelected, i)).SetActive(huaZhi == i);
                }
            }
        }

    }
}
