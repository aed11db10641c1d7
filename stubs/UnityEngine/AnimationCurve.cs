// Stand-in for the Unity engine (UnityEngine.Keyframe, AnimationCurve): Hermite curves through keys.
using System;

namespace UnityEngine
{
    public struct Keyframe
    {
        float mTime, mValue, mInTangent, mOutTangent;
        int mTangentMode;

        public Keyframe(float time, float value)
        {
            mTime = time;
            mValue = value;
            mInTangent = 0f;
            mOutTangent = 0f;
            mTangentMode = 0;
        }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            mTime = time;
            mValue = value;
            mInTangent = inTangent;
            mOutTangent = outTangent;
            mTangentMode = 0;
        }

        public float time { get { return mTime; } set { mTime = value; } }
        public float value { get { return mValue; } set { mValue = value; } }
        public float inTangent { get { return mInTangent; } set { mInTangent = value; } }
        public float outTangent { get { return mOutTangent; } set { mOutTangent = value; } }
        public int tangentMode { get { return mTangentMode; } set { mTangentMode = value; } }
    }

    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] mKeys;

        public AnimationCurve(params Keyframe[] keys)
        {
            mKeys = keys != null ? (Keyframe[])keys.Clone() : new Keyframe[0];
            Array.Sort(mKeys, (a, b) => a.time.CompareTo(b.time));
        }

        public AnimationCurve() : this(new Keyframe[0]) { }

        public Keyframe[] keys
        {
            get { return (Keyframe[])mKeys.Clone(); }
            set { mKeys = value != null ? (Keyframe[])value.Clone() : new Keyframe[0]; Array.Sort(mKeys, (a, b) => a.time.CompareTo(b.time)); }
        }

        public int length { get { return mKeys.Length; } }

        /// <summary>
        /// Outside the keys this stub always holds the first or last key's value. Unity does the
        /// same only under its default clamp wrap modes. There is no preWrapMode or postWrapMode
        /// here to loop or ping-pong the curve.
        /// </summary>
        public float Evaluate(float time)
        {
            if (mKeys.Length == 0) return 0f;
            if (time <= mKeys[0].time) return mKeys[0].value;
            Keyframe last = mKeys[mKeys.Length - 1];
            if (time >= last.time) return last.value;
            int i = 1;
            while (mKeys[i].time < time) i++;
            Keyframe k0 = mKeys[i - 1], k1 = mKeys[i];
            float dt = k1.time - k0.time;
            if (dt <= 0f) return k1.value;
            if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
            float t = (time - k0.time) / dt;
            float t2 = t * t, t3 = t2 * t;
            float h00 = 2f * t3 - 3f * t2 + 1f, h10 = t3 - 2f * t2 + t, h01 = -2f * t3 + 3f * t2, h11 = t3 - t2;
            return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
        }
    }
}
