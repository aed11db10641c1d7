// Stand-in for NGUI: UIButtonColor, which tints a target widget by the button's state: pressed while
// held, normal when let go, disabled when switched off. Colours change at once (no fade).
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    public GameObject tweenTarget;
    public Color hover = Color.white;
    public Color pressed = new Color(0.7f, 0.7f, 0.7f);
    public Color disabledColor = Color.grey;
    public float duration = 0.2f;

    protected State mState = State.Normal;
    Color mDefaultColor;
    bool mHaveDefault;

    // The target widget's colour when the button first needed it, unless set.
    public Color defaultColor
    {
        get
        {
            if (!mHaveDefault)
            {
                UIWidget w = targetWidget;
                mDefaultColor = w != null ? w.color : Color.white;
                mHaveDefault = true;
            }
            return mDefaultColor;
        }
        set
        {
            mDefaultColor = value;
            mHaveDefault = true;
        }
    }

    public State state
    {
        get { return mState; }
        set { SetState(value, false); }
    }

    protected UIWidget targetWidget
    {
        get
        {
            GameObject go = tweenTarget != null ? tweenTarget : gameObject;
            return go.GetComponent<UIWidget>();
        }
    }

    public virtual bool isEnabled
    {
        get { return enabled; }
        set { enabled = value; }
    }

    public virtual void SetState(State state, bool instant)
    {
        Color c = defaultColor;
        mState = state;
        switch (state)
        {
            case State.Hover: c = hover; break;
            case State.Pressed: c = pressed; break;
            case State.Disabled: c = disabledColor; break;
        }
        UIWidget w = targetWidget;
        if (w != null)
        {
            w.color = c;
        }
    }

    protected virtual void OnPress(bool isPressed)
    {
        if (isEnabled)
        {
            SetState(isPressed ? State.Pressed : State.Normal, false);
        }
    }
}
