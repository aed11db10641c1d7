// Stands in for Unity's Standard Assets image effects: the base of a camera post-effect. Nothing
// is rendered here; the component keeps its flags.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
    // Cleared by an effect that finds something it needs missing.
    protected bool isSupported = true;

    protected void ReportAutoDisable()
    {
        Debug.LogWarning("The image effect " + ToString() + " has been disabled as it's not supported on the current platform.");
        enabled = false;
    }

    protected virtual void OnDisable()
    {
    }
}
