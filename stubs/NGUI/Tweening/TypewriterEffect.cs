// Stand-in for NGUI: TypewriterEffect, which reveals its label's text a few characters at a time
// (markup symbols count as none) and runs onFinished once all of it shows. The label's text is
// taken afresh on ResetToBeginning.
using System.Collections.Generic;
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    UILabel mLabel;
    string mFullText;
    int mOffset;
    float mNextChar;
    bool mReset = true;
    bool mActive;

    public bool isActive
    {
        get { return mActive; }
    }

    public void ResetToBeginning()
    {
        mReset = true;
        mActive = true;
    }

    protected virtual void OnEnable()
    {
        mReset = true;
        mActive = true;
    }

    protected virtual void Update()
    {
        if (mReset)
        {
            mReset = false;
            mLabel = GetComponent<UILabel>();
            mFullText = mLabel != null ? mLabel.text : "";
            mOffset = 0;
            mNextChar = 0f;
            mActive = true;
        }
        if (!mActive || mLabel == null)
        {
            return;
        }

        mNextChar += RealTime.deltaTime * Mathf.Max(1, charsPerSecond);
        while (mNextChar >= 1f && mOffset < mFullText.Length)
        {
            mNextChar -= 1f;
            int symbol;
            while ((symbol = NGUIText.SymbolLength(mFullText, mOffset)) > 0)
            {
                mOffset += symbol;
            }
            if (mOffset < mFullText.Length)
            {
                ++mOffset;
            }
        }
        mLabel.text = mFullText.Substring(0, mOffset);

        if (mOffset >= mFullText.Length)
        {
            mActive = false;
            EventDelegate.Execute(onFinished);
        }
    }
}
