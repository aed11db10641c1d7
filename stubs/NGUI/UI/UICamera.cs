// Stand-in for NGUI: UICamera, which turns touches into events sent to the object touched: OnPress
// (true when the finger goes down, false when it lifts), OnClick (lifted where it went down, without
// a drag), OnDragStart (the first move, to the pressed object), OnDrag (each move, with its delta, to
// the dragged object: the pressed one unless OnDragStart's handler hands the drag on), OnDragOver and
// OnDragOut (to the objects the finger moves onto and off, with the dragged object), OnDragEnd (to the
// dragged object when the finger lifts), OnDrop (then to the object under the finger, with the
// dragged object), OnSubmit. hoveredObject is the object under the finger. An event is a message (SendMessage) to every component on that object, so
// UIEventListener, UIButton, UIToggle, UIInput and the game's own scripts each take what they handle.
// There is no screen to touch: the host names the objects (Click and Submit, at once; Press, DragTo
// and Release for a finger that stays down across frames, each taken in the next frame's Update),
// and the engine's Input sees the mouse button held while the finger is down. Raycasts hit nothing.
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
        // The object that takes the drag's events once the finger has moved: the pressed one, unless
        // a handler of OnDragStart hands the drag on to another.
        public GameObject dragged;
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

    static Vector2 ScreenPos(GameObject go)
    {
        if (currentCamera == null)
        {
            return Vector2.zero;
        }
        Vector3 p = currentCamera.WorldToScreenPoint(go.transform.position);
        return new Vector2(p.x, p.y);
    }

    static MouseOrTouch TouchDown(GameObject go)
    {
        MouseOrTouch touch = new MouseOrTouch();
        touch.pressed = go;
        touch.current = go;
        touch.pos = ScreenPos(go);
        Input.mousePosition = new Vector3(touch.pos.x, touch.pos.y, 0f);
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
        MouseOrTouch touch = TouchDown(go);
        Release(touch);
        Notify(go, "OnClick", null);
        currentTouch = null;
        return true;
    }

    // The finger that Press put down and Release lifts, and its next step, which the next frame's
    // Update takes (NGUI reads touches in UICamera's Update, so what a step destroys is gone by the
    // frame after).
    static MouseOrTouch mHeld;
    static GameObject mStepOn;
    static int mStep;
    const int kNone = 0, kPress = 1, kMove = 2, kLift = 3;

    // Whether the last step of the finger was taken: false while it waits for a frame, and when
    // what it was to touch was gone by then.
    public static bool stepTaken
    {
        get { return mStep == kNone && mStepTaken; }
    }

    static bool mStepTaken;

    // Puts a finger down on go in the next frame and keeps it there while frames run:
    // OnPress(true); Input sees the mouse button held from then on. Returns false when go cannot
    // be touched or a finger is already down.
    public static bool Press(GameObject go)
    {
        if (mHeld != null || !CanTouch(go))
        {
            return false;
        }
        mStep = kPress;
        mStepOn = go;
        mStepTaken = false;
        return true;
    }

    // Moves the finger that is down onto go in the next frame. Returns false when no finger is
    // down or go is not shown.
    public static bool DragTo(GameObject go)
    {
        if (mHeld == null || go == null || !go.activeInHierarchy)
        {
            return false;
        }
        mStep = kMove;
        mStepOn = go;
        mStepTaken = false;
        return true;
    }

    // Lifts the finger that is down in the next frame. Returns false when no finger is down.
    public static bool Release()
    {
        if (mHeld == null)
        {
            return false;
        }
        mStep = kLift;
        mStepTaken = false;
        return true;
    }

    protected virtual void Update()
    {
        int step = mStep;
        GameObject go = mStepOn;
        mStep = kNone;
        mStepOn = null;
        if (step == kNone)
        {
            return;
        }
        mStepTaken = step == kLift || go != null && go.activeInHierarchy;
        if (!mStepTaken)
        {
            return;
        }
        if (step == kPress)
        {
            mHeld = TouchDown(go);
            Input.SetMouseButton(0, true);
            currentTouch = null;
        }
        else if (step == kMove)
        {
            Move(go);
        }
        else
        {
            Lift();
        }
    }

    // The first move starts a drag of the pressed object (OnDragStart); leaving an object sends it
    // OnDragOut, the object moved onto gets OnDragOver, and the dragged object OnDrag with the move.
    static void Move(GameObject go)
    {
        currentTouch = mHeld;
        if (mHeld.dragged == null)
        {
            mHeld.dragged = mHeld.pressed;
            NotifyDrag(mHeld.dragged, "OnDragStart", null);
        }
        Vector2 pos = ScreenPos(go);
        Vector2 delta = pos - mHeld.pos;
        mHeld.pos = pos;
        Input.mousePosition = new Vector3(pos.x, pos.y, 0f);
        if (mHeld.current != go)
        {
            NotifyDrag(mHeld.current, "OnDragOut", mHeld.dragged);
            mHeld.current = go;
            mHovered = go;
            NotifyDrag(go, "OnDragOver", mHeld.dragged);
        }
        NotifyDrag(mHeld.dragged, "OnDrag", delta);
        currentTouch = null;
    }

    // After a drag: OnDragEnd to the dragged object, OnPress(false) to the pressed one and OnDrop to
    // the object under the finger; without one: OnPress(false) and OnClick.
    static void Lift()
    {
        MouseOrTouch touch = mHeld;
        mHeld = null;
        Input.SetMouseButton(0, false);
        currentTouch = touch;
        GameObject dragged = touch.dragged;
        if (dragged != null)
        {
            NotifyDrag(dragged, "OnDragEnd", null);
        }
        Release(touch);
        if (dragged == null)
        {
            Notify(touch.pressed, "OnClick", null);
        }
        else if (touch.current != touch.pressed)
        {
            NotifyDrag(touch.current, "OnDrop", dragged);
        }
        currentTouch = null;
    }

    // A drag's event, held back while KillDrag is set.
    static void NotifyDrag(GameObject go, string funcName, object obj)
    {
        if (!KillDrag)
        {
            Notify(go, funcName, obj);
        }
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
