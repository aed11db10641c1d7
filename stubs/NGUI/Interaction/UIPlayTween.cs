// Stand-in for NGUI: UIPlayTween, which plays the tweens of a target (its own object unless set, and
// the objects below it with includeChildren) when clicked while enabled, forward and back on
// alternate clicks, and runs onFinished once they have all ended.
using System.Collections.Generic;
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public bool includeChildren;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool mForward = true;
    int mPlaying;

    protected virtual void OnClick()
    {
        if (!enabled)
        {
            return;
        }
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>(true) : go.GetComponents<UITweener>();
        mPlaying = tweens.Length;
        for (int i = 0; i < tweens.Length; ++i)
        {
            EventDelegate done = new EventDelegate(OnTweenFinished);
            done.oneShot = true;
            EventDelegate.Add(tweens[i].onFinished, done);
            tweens[i].Play(mForward);
        }
        mForward = !mForward;
        if (tweens.Length == 0)
        {
            EventDelegate.Execute(onFinished);
        }
    }

    void OnTweenFinished()
    {
        if (--mPlaying == 0)
        {
            EventDelegate.Execute(onFinished);
        }
    }
}
