using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// Lets a progress bar grow by steps instead of jumping. AddValue queues an amount in bar units
    /// (1 = one full bar, so 2.5 runs the bar round twice and stops at half); every mGrowTime
    /// seconds mGrowValue of it is added. Each time the bar reaches the top mValueFinishHandel is
    /// called and the bar starts again from empty; when the queued amount is used up mFinsh is
    /// called. The bar is mUISlider, else mUISprite's fill, else the UISlider or UISprite beside
    /// this component.
    /// </summary>
    public class AutoGrowSlider : MonoBehaviour
    {
        public delegate void PlayFinsh();

        public float mGrowValue = 0.02f;
        public float mGrowTime = 0.02f;

        /// <summary>
        /// When the last step ends exactly at the top: true starts the bar again from empty, false
        /// leaves it full.
        /// </summary>
        public bool mLastZeroValueInTopNeedReset = true;

        public UISlider mUISlider;
        public UISprite mUISprite;

        public PlayFinsh mFinsh;
        public PlayFinsh mValueFinishHandel;

        private float mLeftValue = 0f;
        private float mTime = 0f;

        void Awake()
        {
            if (null == mUISlider && null == mUISprite)
            {
                mUISlider = GetComponent<UISlider>();
                if (null == mUISlider)
                {
                    mUISprite = GetComponent<UISprite>();
                }
            }
        }

        public void AddValue(float value)
        {
            if (value > 0f)
            {
                mLeftValue += value;
            }
        }

        /// <summary>
        /// Drops what is still queued; the bar keeps its value.
        /// </summary>
        public void Reset()
        {
            mLeftValue = 0f;
            mTime = 0f;
        }

        public bool isOver()
        {
            return mLeftValue <= 0f;
        }

        void Update()
        {
            if (mLeftValue <= 0f)
            {
                return;
            }
            mTime += Time.unscaledDeltaTime;
            // A step every mGrowTime; without a step time, one step a frame.
            while (mLeftValue > 0f && (mGrowTime <= 0f || mTime >= mGrowTime))
            {
                mTime = mGrowTime <= 0f ? 0f : mTime - mGrowTime;
                float step = (mGrowValue <= 0f || mGrowValue > mLeftValue) ? mLeftValue : mGrowValue;
                mLeftValue -= step;
                bool last = mLeftValue <= 0f;

                float value = GetValue() + step;
                if (value >= 1f)
                {
                    value -= 1f;
                    if (last && value <= 0f && !mLastZeroValueInTopNeedReset)
                    {
                        value = 1f;
                    }
                    SetValue(value);
                    if (null != mValueFinishHandel)
                    {
                        mValueFinishHandel();
                    }
                }
                else
                {
                    SetValue(value);
                }

                if (last)
                {
                    mLeftValue = 0f;
                    if (null != mFinsh)
                    {
                        mFinsh();
                    }
                }
                if (mGrowTime <= 0f)
                {
                    break;
                }
            }
        }

        private float GetValue()
        {
            if (null != mUISlider)
            {
                return mUISlider.value;
            }
            return null != mUISprite ? mUISprite.fillAmount : 0f;
        }

        private void SetValue(float value)
        {
            if (null != mUISlider)
            {
                mUISlider.value = value;
            }
            else if (null != mUISprite)
            {
                mUISprite.fillAmount = value;
            }
        }
    }
}
