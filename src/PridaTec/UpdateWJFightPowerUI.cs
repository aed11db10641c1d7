using UnityEngine;
using NetProto;
using ResourceControl;

namespace PridaTec
{
    /// <summary>
    /// Pop-up that counts a combat-power gain up from 0 to now-before, then closes itself one
    /// second after the count stops.
    /// </summary>
    public class UpdateWJFightPowerUI : BaseUI
    {
        #region Member

        private NonPersistenLogicMember mNonPersistenLogicMember;
      
        private PersistenLogicMember mPersistenLogicMember;

        private EventReceiver mEventReceiver;
        private float TimeDteal=0;
        private string mUIName = "UpdateWJFightPowerUI";
        private string mSpr = "ZhanLiSpr";
        private string mValue = "PowValue";
        private string mTiShi = "TiShi";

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
        public void Open( int before, int now,bool IsAll=true)
        {          
            if (mState == UIModulesState.open)
                return;
           
            mNonPersistenLogicMember = new NonPersistenLogicMember();          
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_10000000, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show();
            mState = UIModulesState.open;

            ///Update
            this.RegistUpdate();
            mNonPersistenLogicMember.mSpr = CommonUtils.GetComponent<UISprite>(mUI2DBase, mSpr);
            mNonPersistenLogicMember.mTiShi = CommonUtils.GetComponent<UISprite>(mUI2DBase, mTiShi);

            mNonPersistenLogicMember.mValue = CommonUtils.GetComponent<UILabel>(mUI2DBase, mValue);
            this.mNonPersistenLogicMember.mBeforPow = before;
            
            RefreshTween(before,now,IsAll);

            RegistNonPersistenEvent();
        }

        /// <summary>
        /// Resets the count. The value counted is the gain, not the total: before 100, now 160
        /// counts up to 60.
        /// </summary>
        public void RefreshTween(int before,int now,bool isAll)
        {
            if (!isAll)
            {
                mNonPersistenLogicMember.mSpr.spriteName = "ZL1";
            }
            else
            {
                mNonPersistenLogicMember.mSpr.spriteName = "ZL2";
            }
          
            CommonUtils.AdjustSizeByResoruce(mNonPersistenLogicMember.mSpr, 0, 0);

            this.TimeDteal = 0.0f;
            this.mNonPersistenLogicMember.mBeforPow = before;
            this.mNonPersistenLogicMember.mBeforeValue = 0;
            this.mNonPersistenLogicMember.mALLValue = now - before;
            this.mNonPersistenLogicMember.mNowPow = now;
            this.mNonPersistenLogicMember.mGrowthNumBase = 1;
        }
        
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();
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
        /// <summary>
        /// Each frame adds the step, and the step itself grows with the size of the gain. For a
        /// gain of 60 the step goes 1, 2, 3 and so on, so the count passes 60 in about 11 frames.
        /// </summary>
        public override void Update(float deltaTime)
        {
           
            if (mNonPersistenLogicMember.mBeforeValue < this.mNonPersistenLogicMember.mALLValue)
            {
               
                mNonPersistenLogicMember.mBeforeValue += this.mNonPersistenLogicMember.mGrowthNumBase;
               
                if (mNonPersistenLogicMember.mALLValue < 30)
                {
                    mNonPersistenLogicMember.mGrowthNumBase = 1;
                }
                else if (mNonPersistenLogicMember.mALLValue >= 30 && mNonPersistenLogicMember.mALLValue < 100)
                {
                    mNonPersistenLogicMember.mGrowthNumBase++;
                }
                else if (mNonPersistenLogicMember.mALLValue >= 100 && mNonPersistenLogicMember.mALLValue < 500)
                {
                    mNonPersistenLogicMember.mGrowthNumBase += 4;
                }
                else if (mNonPersistenLogicMember.mALLValue >= 500 && mNonPersistenLogicMember.mALLValue < 1000)
                {
                    mNonPersistenLogicMember.mGrowthNumBase += 6;
                }
                else
                {
                    mNonPersistenLogicMember.mGrowthNumBase += 10;
                }
                // The displayed value is clamped because the last step can overshoot the target.
                mNonPersistenLogicMember.mValue.text = (this.mNonPersistenLogicMember.mBeforeValue< this.mNonPersistenLogicMember.mALLValue? this.mNonPersistenLogicMember.mBeforeValue:this.mNonPersistenLogicMember.mALLValue).ToString();
                // The timer restarts on every counting frame, so the one-second close delay starts
                // only after counting ends. A zero or negative gain skips counting and closes
                // after one second.
                this.TimeDteal = 0.0f;
            }
             
            // Unscaled time is used so the close delay still runs when the game time scale is
            // changed or paused.
            this.TimeDteal += Time.unscaledDeltaTime;

            if (this.TimeDteal > 1.0f)
            {
                Close();      
            }
            
        }

        private class NonPersistenLogicMember
        {
            public NumberTextGrowScript mNumberTextGrowScript;
            public UISprite mSpr;
            public UILabel mValue;
            public UISprite mTiShi;
         
            public int mBeforPow;
            public int mNowPow;
            public int mGrowthNumBase = 1;
            public int mALLValue;
            public int mBeforeValue ;
            public void Destory()
            {
                this.mNumberTextGrowScript = null;
            }
        }

        private class PersistenLogicMember
        {
        }
    }
}
