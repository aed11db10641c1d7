/*
 * Animates localScale from `from` to `to` over lastTime seconds, shaped by animationCurve, then
 * stops and calls onFinished once. Until Restart is called, finished stays true and Update leaves
 * the scale alone.
 */
using System.Linq;
using UnityEngine;

namespace PridaTec
{
    class TweenScaleScript:MonoBehaviour
    {
        public delegate void OnFinished();

        public Vector3 from = new Vector3();
        public Vector3 to = new Vector3();
        /// <summary>
        /// Its initial value is never shown, because the first running Update overwrites it before
        /// writing to the transform.
        /// </summary>
        Vector3 curScale = Vector3.one;
        public float lastTime = 1.0f;
        public AnimationCurve animationCurve;
        float curTime = 0.0f;
        bool finished = false;
        public OnFinished onFinished = null;
        // Use this for initialization
        void Start()
        {

        }

        public void Restart()
        {
            finished = false;
            curScale = from;
            curTime = 0.0f;

        }

        // Update is called once per frame
        void Update()
        {
            if (!finished)
            {
                curTime += Time.deltaTime;
                if (curTime < lastTime)
                {

                    // With a 2 s tween at 0.5 s, the curve is read at 0.25. Vector3.Lerp clamps
                    // that output to 0..1 before blending.
                    curScale = Vector3.Lerp(from, to, animationCurve.Evaluate(curTime / lastTime));
                }
                else
                {
                    // The final frame uses the curve value at 1, so the scale ends on the curve's
                    // end value even if the frame overshoots.
                    curScale = Vector3.Lerp(from,
                            to,
                            animationCurve.Evaluate(1.0f));

                    finished = true;
                    if (null != onFinished)
                        onFinished();
                }
                // Written every frame while running, so any other change to this object's
                // localScale is overwritten until the tween finishes.
                this.gameObject.transform.localScale = curScale;
            }
        }
    }
}
