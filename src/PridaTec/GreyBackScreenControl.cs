using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 全屏弹窗的灰色背景。
/// Sits on the root of a screen that covers the game with a backdrop. While the component is
/// enabled the screen counts as needing the backdrop; the scene code turns the blurred (or grey)
/// background on while any such screen is up. The view sets the flags.
/// </summary>
public class GreyBackScreenControl : MonoBehaviour
{
    public delegate void VoidDelegate(bool openAudio, bool closeAudio);

    /// <summary>
    /// Called with this screen's audio flags whenever a backdrop comes up or goes away.
    /// </summary>
    public static VoidDelegate mOnEnableHandle;
    public static VoidDelegate mOnDisableHandle;

    private static List<GreyBackScreenControl> sEnabled = new List<GreyBackScreenControl>();

    /// <summary>
    /// Play the open / close sound of UI windows when the screen shows / hides.
    /// </summary>
    public bool mOpenAudio = true;
    public bool mCloseAudio = true;

    /// <summary>
    /// The backdrop is the blurred scene.
    /// </summary>
    public bool mUseBackBlurEffect = false;

    /// <summary>
    /// The blurred backdrop is drawn grey.
    /// </summary>
    public bool mGray = false;

    /// <summary>
    /// The full-screen collider that swallows clicks outside the window; null when clicks beside
    /// the window reach the screens below.
    /// </summary>
    public GameObject mFullScreenKillEvent;

    /// <summary>
    /// True while an enabled backdrop asks for grey.
    /// </summary>
    public static bool GrayEffect
    {
        get
        {
            for (int i = 0; i < sEnabled.Count; i++)
            {
                if (sEnabled[i].mGray)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public static int AllNeedActiveCount()
    {
        return sEnabled.Count;
    }

    public static int AllNeedActiveUsedBackBlurCount()
    {
        int count = 0;
        for (int i = 0; i < sEnabled.Count; i++)
        {
            if (sEnabled[i].mUseBackBlurEffect)
            {
                count++;
            }
        }
        return count;
    }

    void OnEnable()
    {
        if (!sEnabled.Contains(this))
        {
            sEnabled.Add(this);
        }
        if (null != mOnEnableHandle)
        {
            mOnEnableHandle(mOpenAudio, mCloseAudio);
        }
    }

    void OnDisable()
    {
        sEnabled.Remove(this);
        if (null != mOnDisableHandle)
        {
            mOnDisableHandle(mOpenAudio, mCloseAudio);
        }
    }
}
