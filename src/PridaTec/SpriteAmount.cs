using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// Lets the fill of the UISprite beside it grow frame by frame. AddValue queues an amount
    /// (1 = one full fill); each frame mGrowValue of it is added. When the fill reaches full,
    /// mValueFinishHandel is called and the fill starts again from empty; when the queued amount is
    /// used up, mValueZero is called.
    /// </summary>
    public class SpriteAmount : MonoBehaviour
    {
        public delegate void VoidDelegate();

        public float mGrowValue = 0.02f;

        public VoidDelegate mValueFinishHandel;
        public VoidDelegate mValueZero;

        private UISprite mSprite;
        private float mLeftValue = 0f;

        void Awake()
        {
            mSprite = GetComponent<UISprite>();
        }

        public void AddValue(float value)
        {
            if (value > 0f)
            {
                mLeftValue += value;
            }
        }

        /// <summary>
        /// Drops what is still queued; the fill stays where it is.
        /// </summary>
        public void Reset()
        {
            mLeftValue = 0f;
        }

        void Update()
        {
            if (mLeftValue <= 0f || null == mSprite)
            {
                return;
            }
            float step = (mGrowValue <= 0f || mGrowValue > mLeftValue) ? mLeftValue : mGrowValue;
            mLeftValue -= step;

            float fill = mSprite.fillAmount + step;
            if (fill >= 1f)
            {
                mSprite.fillAmount = fill - 1f;
                if (null != mValueFinishHandel)
                {
                    mValueFinishHandel();
                }
            }
            else
            {
                mSprite.fillAmount = fill;
            }

            if (mLeftValue <= 0f)
            {
                mLeftValue = 0f;
                if (null != mValueZero)
                {
                    mValueZero();
                }
            }
        }
    }
}
