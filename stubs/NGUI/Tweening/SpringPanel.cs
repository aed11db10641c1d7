// Stand-in for NGUI: SpringPanel, which pulls a scroll view's panel to a target position, easing in,
// and switches itself off when there. The panel's clip offset follows the move, as a scroll does.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    protected virtual void Update()
    {
        Vector3 before = transform.localPosition;
        float t = Mathf.Clamp01(strength * RealTime.deltaTime);
        Vector3 after = before + (target - before) * t;
        if ((target - after).sqrMagnitude < 0.0001f)
        {
            after = target;
            enabled = false;
        }
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            Vector3 moved = after - before;
            panel.clipOffset = new Vector2(panel.clipOffset.x - moved.x, panel.clipOffset.y - moved.y);
        }
    }
}
