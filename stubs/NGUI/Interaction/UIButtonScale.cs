// Stand-in for NGUI: UIButtonScale, which scales a target while the button is held and puts it back
// when let go. The scale changes at once (no animation).
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
    public Transform tweenTarget;
    public Vector3 hover = Vector3.one;
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
    public float duration = 0.2f;

    Vector3 mScale;
    bool mHaveScale;

    protected virtual void OnPress(bool isPressed)
    {
        if (!enabled)
        {
            return;
        }
        Transform t = tweenTarget != null ? tweenTarget : transform;
        if (!mHaveScale)
        {
            mScale = t.localScale;
            mHaveScale = true;
        }
        t.localScale = isPressed ? new Vector3(mScale.x * pressed.x, mScale.y * pressed.y, mScale.z * pressed.z) : mScale;
    }
}
