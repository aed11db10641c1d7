// Stand-in for NGUI: RealTime, the clock that UI animations run on, which ignores the time scale.
// Customised NGUI: GetTimeHandle, when set, supplies both readings instead (cutscenes drive UI time
// with it).
using UnityEngine;

public static class RealTime
{
    public enum Type
    {
        TIME,
        DELTATIME,
    }

    public delegate float TimeHandle(Type type);

    public static TimeHandle GetTimeHandle;

    public static float time
    {
        get { return GetTimeHandle != null ? GetTimeHandle(Type.TIME) : Time.unscaledTime; }
    }

    public static float deltaTime
    {
        get { return GetTimeHandle != null ? GetTimeHandle(Type.DELTATIME) : Time.unscaledDeltaTime; }
    }
}
