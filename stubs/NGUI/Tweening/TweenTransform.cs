// Stand-in for NGUI: TweenTransform, which moves, turns and scales its object from where one transform
// is to where another is.
using UnityEngine;

public class TweenTransform : UITweener
{
    public Transform from;
    public Transform to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (from == null || to == null)
        {
            return;
        }
        transform.position = from.position * (1f - factor) + to.position * factor;
        transform.rotation = Quaternion.Slerp(from.rotation, to.rotation, factor);
        transform.localScale = from.localScale * (1f - factor) + to.localScale * factor;
    }

    public static TweenTransform Begin(GameObject go, float duration, Transform from, Transform to)
    {
        TweenTransform comp = Begin<TweenTransform>(go, duration);
        comp.from = from;
        comp.to = to;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
