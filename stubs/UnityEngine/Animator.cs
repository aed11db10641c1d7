// Stand-in for the Unity engine: Animator and its state, clip and controller types. No animation
// is sampled: the animator keeps the state the code plays, and the state's
// normalized time runs on at the animator's speed as if every clip lasted one second, so code
// that waits for a clip to end goes on.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorCullingMode
    {
        AlwaysAnimate = 0,
        CullUpdateTransforms = 1,
        CullCompletely = 2,
    }

    public enum AnimatorUpdateMode
    {
        Normal = 0,
        AnimatePhysics = 1,
        UnscaledTime = 2,
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;

        // Nothing is sampled: the object keeps its pose.
        public void SampleAnimation(GameObject go, float time)
        {
        }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    public struct AnimatorStateInfo
    {
        internal string mName;

        public int fullPathHash { get; internal set; }
        public float normalizedTime { get; internal set; }

        public bool IsName(string name)
        {
            return mName != null && (name == mName || name == "Base Layer." + mName);
        }
    }

    public class Animator : Behaviour
    {
        static Dictionary<int, string> sNames = new Dictionary<int, string>();

        string mState;
        float mTime;
        float mLastClock = -1f;

        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public bool isInitialized
        {
            get { return true; }
        }

        // A fixed name hash, so a hash read back from a state plays that state again.
        static int Hash(string name)
        {
            int hash = 17;
            foreach (char c in name)
            {
                hash = hash * 31 + c;
            }
            lock (sNames)
            {
                sNames[hash] = name;
            }
            return hash;
        }

        float Clock()
        {
            return updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledTime : Time.time;
        }

        // Brings the state's time up to now while the animator is enabled.
        void Advance()
        {
            float now = Clock();
            if (mLastClock >= 0f && isActiveAndEnabled)
            {
                mTime += (now - mLastClock) * speed;
            }
            mLastClock = now;
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            Hash(stateName);
            mState = stateName;
            mTime = normalizedTime;
            mLastClock = Clock();
        }

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f)
        {
            string name;
            lock (sNames)
            {
                sNames.TryGetValue(stateNameHash, out name);
            }
            Play(name ?? "", layer, normalizedTime);
        }

        public void CrossFade(string stateName, float transitionDuration)
        {
            Play(stateName, -1, 0f);
        }

        public void Update(float deltaTime)
        {
            Advance();
            mTime += deltaTime * speed;
        }

        // There is no state machine for parameters to drive.
        public void SetInteger(string name, int value)
        {
        }

        public void SetBool(string name, bool value)
        {
        }

        public bool IsInTransition(int layerIndex)
        {
            return false;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Advance();
            AnimatorStateInfo info = new AnimatorStateInfo();
            if (mState != null)
            {
                info.mName = mState;
                info.fullPathHash = Hash(mState);
                info.normalizedTime = mTime;
            }
            return info;
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            if (mState == null)
            {
                return new AnimatorClipInfo[0];
            }
            AnimationClip clip = new AnimationClip();
            clip.name = mState;
            AnimatorClipInfo info = new AnimatorClipInfo();
            info.clip = clip;
            return new AnimatorClipInfo[] { info };
        }
    }
}
