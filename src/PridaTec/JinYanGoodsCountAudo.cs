/*
 * Counts a UILabel down from a start value to a stop value over a set time, using unscaled time so
 * a paused timescale does not stop it. Go sets the step interval and step size. Update applies the
 * steps. Stop jumps straight to the final value.
 */
using UnityEngine;
using PridaTec;

namespace PridaTec
{
    public class JinYanGoodsCountAudo : MonoBehaviour
    {
        private UILabel     mLabel;
        private int         mBeginCount;
        private int         mStopCount;
        private float       mTotalTime;
        private float       mRate;
        private float       mDeltaTime;

        private int         mCountRate = 1;

        public JinYanGoodsCountAudo()
        {
        }

        // Use this for initialization
        public void Go(UILabel label, int beginCount, int stopCount, float totalTime)
        {
            mCountRate = 1;
            mLabel = label;
            mBeginCount = beginCount;
            mStopCount = stopCount;
            mTotalTime = totalTime;
            // Updates are capped at one every 0.0333 s, and the step grows to keep the total time.
            // For example, 100 down to 0 in 1 s gives a rate of 0.01, so each step becomes
            // (int)(0.0333/0.01) = 3 every 0.0333 s.
            mRate = mTotalTime / (mBeginCount-mStopCount);
            if (mRate < 0.0333f)
            {
                mCountRate = (int)(mCountRate * (0.0333f / mRate));
                //一秒之内最快变化30次
                mRate = 0.0333f;
            }
            // The large starting value makes the first Update step at once.
            mDeltaTime = 99;
        }

        public void Stop()
        {
            if (null != mLabel)
            {
                mLabel.text = mStopCount.ToString();
                mLabel = null;
            }
        }

        void Update()
        {
            if (null != mLabel)
            {
                mDeltaTime += Time.unscaledDeltaTime;
                if (mDeltaTime > mRate)
                {
                    mBeginCount -= mCountRate;
                    // Clamps the value so a step larger than one cannot pass the stop value.
                    if (mBeginCount < mStopCount)
                    {
                        mBeginCount = mStopCount;
                    }
                    mLabel.text = mBeginCount.ToString();
                    if (mBeginCount == mStopCount)
                    {
                        //到达目标则退出
                        mLabel = null;
                    }
                    mDeltaTime = 0;
                }
            }
        }
    }
}
