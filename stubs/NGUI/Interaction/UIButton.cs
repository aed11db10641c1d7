// Stand-in for NGUI: UIButton, a UIButtonColor that also swaps its sprite by state (normalSprite,
// pressedSprite) and runs its onClick list when clicked while enabled. A button is enabled while the
// component is and its collider (if it has one) is on.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs onClick with current set to the button while it is enabled, and swaps the target sprite by
/// state; this stub has only normal and pressed sprites, so hover and disabled show the normal one,
/// unlike NGUI, which also has hover and disabled sprites.
/// </summary>
public class UIButton : UIButtonColor
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField] string mNormalSprite;
    [SerializeField] string mPressedSprite;
    bool mEnabledNoCollider = true;

    UISprite targetSprite
    {
        get { return targetWidget as UISprite; }
    }

    public string normalSprite
    {
        get
        {
            if (mNormalSprite == null && targetSprite != null)
            {
                mNormalSprite = targetSprite.spriteName;
            }
            return mNormalSprite;
        }
        set
        {
            mNormalSprite = value;
            if (mState == State.Normal && targetSprite != null && !string.IsNullOrEmpty(value))
            {
                targetSprite.spriteName = value;
            }
        }
    }

    public string pressedSprite
    {
        get { return mPressedSprite; }
        set { mPressedSprite = value; }
    }

    public override bool isEnabled
    {
        get
        {
            if (!enabled)
            {
                return false;
            }
            Collider col = GetComponent<Collider>();
            return col != null ? col.enabled : mEnabledNoCollider;
        }
        set
        {
            Collider col = GetComponent<Collider>();
            if (col != null)
            {
                col.enabled = value;
            }
            else
            {
                mEnabledNoCollider = value;
            }
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    public override void SetState(State state, bool instant)
    {
        string normal = normalSprite;
        base.SetState(state, instant);
        UISprite sp = targetSprite;
        if (sp == null)
        {
            return;
        }
        string name = state == State.Pressed ? mPressedSprite : normal;
        if (!string.IsNullOrEmpty(name))
        {
            sp.spriteName = name;
        }
    }

    protected virtual void OnClick()
    {
        if (current != null || !isEnabled)
        {
            return;
        }
        current = this;
        EventDelegate.Execute(onClick);
        current = null;
    }
}
