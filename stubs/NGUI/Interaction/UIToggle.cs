// Stand-in for NGUI: UIToggle, a checkbox or, with a group number, one of a set of tabs of which one is
// on. A click flips it; turning one of a group on turns the others of the group off, and one of a
// group is not turned off by a click unless optionCanBeNone. Every change runs onChange with current
// set to the toggle. At Start the toggle takes startsActive and reports it.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public delegate bool Validate(bool choice, GameObject go);

    static List<UIToggle> mList = new List<UIToggle>();

    public static UIToggle current;

    public int group;
    public bool startsActive;
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    // Customised NGUI: asked before a change, with the toggle's object; false refuses it.
    public Validate validator;

    bool mIsActive = true;
    bool mStarted;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted)
            {
                startsActive = value;
            }
            else if (group == 0 || value || optionCanBeNone)
            {
                Set(value);
            }
        }
    }

    public static UIToggle GetActiveToggle(int group)
    {
        for (int i = 0; i < mList.Count; ++i)
        {
            UIToggle t = mList[i];
            if (t != null && t.group == group && t.value)
            {
                return t;
            }
        }
        return null;
    }

    protected virtual void OnEnable()
    {
        mList.Add(this);
    }

    protected virtual void OnDisable()
    {
        mList.Remove(this);
    }

    protected virtual void Start()
    {
        if (mStarted)
        {
            return;
        }
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive);
    }

    protected virtual void OnClick()
    {
        if (enabled)
        {
            value = !value;
        }
    }

    public void Set(bool state)
    {
        if (validator != null && !validator(state, gameObject))
        {
            return;
        }
        if (!mStarted)
        {
            mIsActive = state;
            startsActive = state;
            return;
        }
        if (mIsActive == state)
        {
            return;
        }
        if (group != 0 && state)
        {
            UIToggle[] all = mList.ToArray();
            for (int i = 0; i < all.Length; ++i)
            {
                if (all[i] != this && all[i] != null && all[i].group == group)
                {
                    all[i].Set(false);
                }
            }
        }
        mIsActive = state;

        UIToggle before = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = before;
    }
}
