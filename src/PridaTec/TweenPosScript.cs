/*
 * Moves this object's world position from `from` to `to` over lastTime seconds, shaped by
 * animationCurve, then calls onFinished once. Restart rewinds the timer and position so Update
 * plays it again.
 */
using System.Linq;
using UnityEngine;

namespace PridaTec
{
    public class TweenPosScript:MonoBehaviour
    {
        public delegate void OnFinished();

        public Vector3 from = new Vector3();
        public Vector3 to = new Vector3();
        Vector3 curPos = new Vector3();
        public float lastTime = 1.0f;
        public AnimationCurve animationCurve;
        float curTime = 0.0f;
        bool finished = false;
        public OnFinished onFinished = null;
        public void Restart()
        {
            finished = false;
            curPos = from;
            curTime = 0.0f;
        }
        GameObject gameObj;

        void Start()
        {
            curPos = from;
            gameObj = this.gameObject;
        }

        void Update()
        {
            if (!finished)
            {
                curTime += Time.deltaTime;
                // With lastTime at 0 or below, the first Update goes straight to the end branch.
                if (curTime < lastTime)
                {
                    // The curve is sampled at normalised time: 0.25 s into a 1 s tween evaluates
                    // it at 0.25. Vector3.Lerp clamps the curve output to 0..1.
                    curPos = Vector3.Lerp(from, to, animationCurve.Evaluate(curTime / lastTime));
                }
                else
                {
                    // Sampling at exactly 1 lands on the end pose even when deltaTime overshoots
                    // lastTime.
                    curPos = Vector3.Lerp(from,
                        to, animationCurve.Evaluate(1.0f));
                    finished = true;
                    if (null != onFinished)
                        onFinished();
                }
                gameObj.transform.position = curPos;
            }
        }
    }
}
