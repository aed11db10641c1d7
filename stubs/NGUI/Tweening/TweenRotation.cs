// Stand-in for NGUI: TweenRotation, which turns its object from one set of Euler angles to another.
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Quaternion value
    {
        get { return transform.localRotation; }
        set { transform.localRotation = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Quaternion.Euler(from * (1f - factor) + to * factor);
    }

    public override void SetStartToCurrentValue()
    {
        from = value.eulerAngles;
    }
}
