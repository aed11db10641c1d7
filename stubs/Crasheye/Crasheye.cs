// Stands in for Crasheye, the crash-report service: nothing is sent, each call is logged.
using UnityEngine;

public static class Crasheye
{
    public static void StartInitCrasheye(string appKey)
    {
        Debug.Log("Crasheye: started (nothing is reported on this platform)");
    }

    public static void SendScriptException(string errorTitle, string stackTrace, string language)
    {
        Debug.Log("Crasheye: script exception '" + errorTitle + "' not sent");
    }

    public static void AddExtraData(string key, string value)
    {
        Debug.Log("Crasheye: extra data " + key + " = " + value);
    }
}
