// Stand-in for NGUI: UICamera, which turns touches into events sent to the object touched: OnPress
// (true, then false), OnClick, OnDragStart, OnDrag (the move), OnDragEnd, OnSubmit. An event is a
// message (SendMessage) to every component on that object, so UIEventListener, UIButton, UIToggle,
// UIInput and the game's own scripts each take what they handle. There is no screen to touch:
// the host names the object with Click, Drag or Submit. Raycasts hit nothing.
// Customised NGUI: KillNotify holds back every event and KillDrag the drag events while set;
// mGuideEmptyAreaPressed hears every event sent (object and message name); mRayHitObject is the
// object the last Raycast of a point hit.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;
        public GameObject pressed;
        public GameObject current;
    }

    public delegate void NotifyHandle(GameObject go, string funcName);

    public static event NotifyHandle mGuideEmptyAreaPressed;

    public static bool KillNotify;
    public static bool KillDrag;
    public static GameObject mRayHitObject;

    public static Camera currentCamera;
    public static MouseOrTouch currentTouch;
    public static RaycastHit lastHit;
    public static List<MouseOrTouch> activeTouches = new List<MouseOrTouch>();

    static List<UICamera> mCameras = new List<UICamera>();
    static GameObject mHovered;

    public static GameObject hoveredObject
    {
        get { return mHovered; }
    }

    public static bool isOverUI
    {
        get { return mHovered != null || activeTouches.Count > 0; }
    }

    protected virtual void Awake()
    {
        mCameras.Add(this);
        if (currentCamera == null)
        {
            currentCamera = GetComponent<Camera>();
        }
    }

    protected virtual void OnDestroy()
    {
        mCameras.Remove(this);
    }

    // No geometry: nothing lies under a point.
    public static bool Raycast(Vector3 inPos)
    {
        mRayHitObject = null;
        return false;
    }

    // No geometry: a touch stays over the object it was put on.
    public static void Raycast(MouseOrTouch touch)
    {
    }

    // Sends funcName (with obj as its argument) to every component of go.
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (KillNotify || go == null || !go.activeInHierarchy)
        {
            return;
        }
        if (mGuideEmptyAreaPressed != null)
        {
            mGuideEmptyAreaPressed(go, funcName);
        }
        // A listener of the hook may have hidden or destroyed go.
        if (go != null && go.activeInHierarchy)
        {
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        }
    }

    // Whether go can be touched now: it is shown, its collider (if it has one) is on, and the
    // UICamera of its UI (if there is one) is on.
    static bool CanTouch(GameObject go)
    {
        if (go == null || !go.activeInHierarchy || KillNotify)
        {
            return false;
        }
        Collider col = go.GetComponent<Collider>();
        if (col != null && !col.enabled)
        {
            return false;
        }
        Transform root = go.transform.root;
        for (int i = 0; i < mCameras.Count; ++i)
        {
            UICamera cam = mCameras[i];
            if (cam != null && cam.transform.root == root)
            {
                if (!cam.enabled || !cam.gameObject.activeInHierarchy)
                {
                    return false;
                }
                currentCamera = cam.GetComponent<Camera>();
                break;
            }
        }
        return true;
    }

    static MouseOrTouch Press(GameObject go)
    {
        MouseOrTouch touch = new MouseOrTouch();
        touch.pressed = go;
        touch.current = go;
        if (currentCamera != null)
        {
            Vector3 p = currentCamera.WorldToScreenPoint(go.transform.position);
            touch.pos = new Vector2(p.x, p.y);
        }
        currentTouch = touch;
        mHovered = go;
        activeTouches.Add(touch);
        Notify(go, "OnPress", true);
        return touch;
    }

    static void Release(MouseOrTouch touch)
    {
        currentTouch = touch;
        Notify(touch.pressed, "OnPress", false);
        activeTouches.Remove(touch);
    }

    // Touches go and lifts the finger again: OnPress(true), OnPress(false), OnClick; the engine's
    // Input sees the tap too. Returns false when go cannot be touched.
    public static bool Click(GameObject go)
    {
        if (!CanTouch(go))
        {
            return false;
        }
        Input.Tap(0);
        MouseOrTouch touch = Press(go);
        Release(touch);
        Notify(go, "OnClick", null);
        currentTouch = null;
        return true;
    }

    // Types text into the input on go (its value, as a player's typing sets it) and submits it with
    // OnSubmit, as the Enter key does.
    public static bool Submit(GameObject go, string text)
    {
        if (!CanTouch(go))
        {
            return false;
        }
        UIInput input = go.GetComponent<UIInput>();
        if (input != null)
        {
            input.value = text;
        }
        Notify(go, "OnSubmit", null);
        return true;
    }
}
