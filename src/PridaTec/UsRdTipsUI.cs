/*
 * Shows a two-button prompt that fills two numbers into its messages and has a toggle whose tick
 * starts from the caller's flag. The right button and each toggle click call delegates passed to
 * Open, and both delegates receive the panel's UI2DBase. The left button and the close button only
 * close the panel. The toggle state lives in per-open data, which Close discards.
 */
using UnityEngine;
using NetProto;
using ResourceControl;

namespace PridaTec
{
    public class UsRdTipsUI : BaseUI
    {
        #region Member

        private NonPersistenLogicMember mNonPersistenLogicMember;
      
        private PersistenLogicMember mPersistenLogicMember;

        private EventReceiver mEventReceiver;
        private string mUIName = "UsRdTipsUI";
        private string mCancleBtn = "Button1";
        private string mChekBtn = "Button2";
        private string mGuanBiBtn ="GuanBi";
        private string mMsg1 = "Msg1";
        private string mMsg2 = "Msg2";
        #endregion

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
        /// <summary>
        /// The child Sprite1/Sprite1 is the tick inside the toggle Sprite1, and ischeck sets
        /// whether it starts visible. When ischeck is true, Open also clears CurUsRDTips on the
        /// main player. All wiring happens before Show.
        /// </summary>
        public void Open(int buledam,int rddam, MsgBox.VoidDelegate RightButtonDelegate,MsgBox.VoidDelegate isbaocunDelegate,bool ischeck)
        {          
            if (mState == UIModulesState.open)
                return;
           
            mNonPersistenLogicMember = new NonPersistenLogicMember();          
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_5000, UI2DBase.IntractiveWhitSceneType.Default);

            mNonPersistenLogicMember.mIsCheck = ischeck;
            if (ischeck)
            {
                mUI2DBase.GameObject.transform.FindChild("Sprite1/Sprite1").gameObject.SetActive(true);
            }
            else
            {
                mUI2DBase.GameObject.transform.FindChild("Sprite1/Sprite1").gameObject.SetActive(false);
            }
            GameObject cancle = mUI2DBase.GameObject.transform.FindChild(this.mCancleBtn).gameObject;
            GameObject chek = mUI2DBase.GameObject.transform.FindChild(this.mChekBtn).gameObject;
            mUI2DBase.GameObject.transform.FindChild("Sprite1").gameObject.SetActive(true);

            // Only the left and close buttons close the panel here; the right button hands the UI
            // to RightButtonDelegate and does not close it itself.
            UIEventListener.Get(cancle.transform.FindChild("Background").gameObject).onClick = LeftClose;

            UIEventListener.Get(chek.transform.FindChild("Background").gameObject).onClick = delegate(GameObject go)
            {
                RightButtonDelegate(this.mUI2DBase);
              
            };
            // The toggle gets two handlers: OnClickBaoCun flips the tick first, then
            // isbaocunDelegate receives the UI, so the delegate runs after the tick has changed.
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild("Sprite1").gameObject).onClick+=this.OnClickBaoCun;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild("Sprite1").gameObject).onClick += delegate(GameObject go)
            {
                isbaocunDelegate(this.mUI2DBase);
            };

            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mGuanBiBtn).gameObject).onClick =LeftClose;
          

            // The label's prefab text is used as the format string, so its placeholder receives
            // the number.
            UILabel luedue = CommonUtils.GetComponent<UILabel>(mUI2DBase, mMsg1);
            luedue.text = string.Format(luedue.text, buledam);
            UILabel rudue = CommonUtils.GetComponent<UILabel>(mUI2DBase, mMsg2);
            rudue.text = string.Format(rudue.text, rddam);
            if (ischeck)
            {
                PlayState.mainPlayer.mCompleteMember.CurUsRDTips = false;
            }
         

            mUI2DBase.Show();
            mState = UIModulesState.open;

            RegistNonPersistenEvent();
        }


        /// <summary>
        /// Flips the tick's visibility together with mIsCheck so the two stay in step.
        /// </summary>
        private void OnClickBaoCun(GameObject go)
        {
            if (mNonPersistenLogicMember.mIsCheck)
            {
                mUI2DBase.GameObject.transform.FindChild("Sprite1/Sprite1").gameObject.SetActive(false);
                mNonPersistenLogicMember.mIsCheck = false;
            }
            else
            {
                mUI2DBase.GameObject.transform.FindChild("Sprite1/Sprite1").gameObject.SetActive(true);
                mNonPersistenLogicMember.mIsCheck = true;
            }
        }

        private void LeftClose(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// Does nothing unless open, so the left button and the close button can both route here.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;


                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;


                mState = UIModulesState.close;
            }
        }	

        bool OnEvent(Event evt)
        {
            return false;
        }
        public override void Update(float deltaTime)
        {
           
           
            
          
        }

        private class NonPersistenLogicMember
        {
            /// <summary>
            /// Starts true, but Open overwrites it with ischeck.
            /// </summary>
            public bool mIsCheck = true;
            public void Destory()
            {
               
            }
        }

        private class PersistenLogicMember
        {
        }
    }
}
