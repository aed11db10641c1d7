// Stand-in for the Unity engine (UnityEngine.Time). The clock advances by EngineLoop.FrameTime each
// frame, so runs are deterministic. The engine was customised so that a cutscene can take over the
// frame delta: while ControlTimeType has DELTATIME and GetTimeHandle is set, deltaTime is answered
// by the handle. unscaledDeltaTime stays the engine's own: the cutscene's handle works out its
// delta from it (MovieTimeManager.Update), so answering it by the handle would freeze the clock.
using System;

namespace UnityEngine
{
    public static class Time
    {
        [Flags]
        public enum Type
        {
            DELTATIME = 1,
            UNSCALEDDELTATIME = 2,
        }

        public static uint ControlTimeType;
        public static Func<Type, float> GetTimeHandle;

        // Sums are kept in double so that whole steps land on exact times.
        internal static double sTime, sUnscaledTime, sFixedTime;
        internal static float sDeltaTime, sUnscaledDeltaTime;
        internal static bool sInFixedStep;
        internal const double Epsilon = 1E-6;
        static int sFrameCount;
        static float sTimeScale = 1f;
        static float sFixedDeltaTime = 0.02f;

        internal static void BeginFrame(double unscaledDelta)
        {
            sFrameCount++;
            sUnscaledDeltaTime = (float)unscaledDelta;
            sDeltaTime = (float)(unscaledDelta * sTimeScale);
            sUnscaledTime += unscaledDelta;
            sTime += unscaledDelta * sTimeScale;
        }

        static float Handled(Type type, float own)
        {
            Func<Type, float> handle = GetTimeHandle;
            if (handle != null && (ControlTimeType & (uint)type) != 0) return handle(type);
            return own;
        }

        public static float deltaTime
        {
            get { return sInFixedStep ? sFixedDeltaTime : Handled(Type.DELTATIME, sDeltaTime); }
        }

        public static float unscaledDeltaTime { get { return sUnscaledDeltaTime; } }

        public static float time { get { return (float)(sInFixedStep ? sFixedTime : sTime); } }

        public static float unscaledTime { get { return (float)sUnscaledTime; } }

        public static float realtimeSinceStartup { get { return (float)sUnscaledTime; } }

        public static float fixedTime { get { return (float)sFixedTime; } }

        public static float fixedDeltaTime
        {
            get { return sFixedDeltaTime; }
            set { sFixedDeltaTime = value > 0.0001f ? value : 0.0001f; }
        }

        public static float timeScale
        {
            get { return sTimeScale; }
            set { sTimeScale = value < 0f ? 0f : value; }
        }

        public static int frameCount { get { return sFrameCount; } }
    }
}
