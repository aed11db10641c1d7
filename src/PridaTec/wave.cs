/*
 * Shows floating text labels as pooled NGUI prefabs that scale, fade and move while facing the
 * camera. PreWaveHp creates one instance under the pool root, attaches WaveHp and reuses it:
 * setWaveHp sets the text, position, colours and scale and restarts the tweens. Retrieval moves
 * the object far away rather than deactivating it. When the fade ends, WaveHp hands its object
 * back to WaveHpPoolManager.
 */
using UnityEngine;

namespace PridaTec
{
    public class WaveHp : MonoBehaviour
    {
        GameObject obj;
        private UILabel lable;
        private TweenScale tweenScale;
        private TweenAlpha tweenAlpha;
        private TweenPosition tweenPosition;

        Color mOldColor;
        UnityEngine.Vector3 mOldFrom, mOldTo;
        public UnityEngine.Vector3 mOldToScale;
        float mOldDuration;

        /// <summary>
        /// Needs a TweenPosition, TweenScale, TweenAlpha and UILabel among the children. Close runs
        /// when the fade finishes, returning the object to the pool, and calling Update here turns
        /// the object toward the camera before its first frame.
        /// </summary>
        void Awake()
        {
            obj = gameObject;
            tweenPosition = GetComponentInChildren<TweenPosition>();
            mOldFrom = tweenPosition.from;
            mOldTo = tweenPosition.to;

            lable = GetComponentInChildren<UILabel>();
            tweenScale = GetComponentInChildren<TweenScale>();
            mOldToScale = tweenScale.to;

            tweenAlpha = GetComponentInChildren<TweenAlpha>();
            tweenAlpha.AddOnFinished(Close);
            mOldDuration = tweenAlpha.duration;

            mOldColor = lable.color;
            Update();
        }

        public void SetAlphaDruation(float druation)
        {
            tweenAlpha.duration = druation;
        }

        public void SetLable(string val)
        {
            // Assigns only when the text differs, so reusing the same value leaves the label
            // untouched.
            if (lable.text != val)
            {
                lable.text = val;
            }
        }

        public void SetTextColour(Color widgetCol, Color topCol, Color bottomCol)
        {
            lable.gradientTop = topCol;
            lable.gradientBottom = bottomCol;
            lable.color = widgetCol;
        }

        public void SetFromScale(Vector3 scale)
        {
            tweenScale.from = scale;
            tweenScale.ResetToBeginning();

        }

        public void SetToScale(Vector3 scale)
        {
            tweenScale.to = scale;
            tweenScale.ResetToBeginning();
        }

        public void SetStartPostion(Vector3 startPos)
        {
            transform.position = startPos;
        }

        public void Close()
        {
            WaveHpPoolManager.GetSingleton().RetrieveInstant(obj);
        }

        /// <summary>
        /// Copies the camera's rotation each frame so the text faces it; this step is skipped while
        /// CameraManager has no camera object.
        /// </summary>
        void Update()
        {
            if (null != CameraManager.GetSingleton().CameraGameObject)
            {
                obj.transform.rotation = CameraManager.GetSingleton().CameraTransform.rotation;
            }
        }
        /// <summary>
        /// Restores the alpha duration saved in Awake, so setWaveHpAlphaDruation must be called
        /// after setWaveHp to take effect. All three tweens then replay from the start.
        /// </summary>
        public void Restart()
        {
            tweenScale.ResetToBeginning();
            tweenAlpha.duration = mOldDuration;
            tweenAlpha.ResetToBeginning();
            tweenPosition.ResetToBeginning();

            tweenScale.PlayForward();
            tweenAlpha.PlayForward();
            tweenPosition.PlayForward();
        }

        public void RestartScale()
        {
            tweenScale.ResetToBeginning();
            tweenScale.PlayForward();
        }

        /// <summary>
        /// Continues the tweens without resetting them.
        /// </summary>
        public void Play()
        {
            tweenScale.PlayForward();
            tweenAlpha.PlayForward();
            tweenPosition.PlayForward();
        }
    }

    public class WaveHpColorAndScale
    {
        public Color TopCol, BottomCol, WidgetCol;
        public Vector3 FromScale, ToScale;

        public WaveHpColorAndScale(Color topCol, Color bottomCol, Color widgetCol, Vector3 fromScale, Vector3 toScale)
        {
            TopCol = topCol;
            BottomCol = bottomCol;
            WidgetCol = widgetCol;
            FromScale = fromScale;
            ToScale = toScale;
        }
    }
    /// <summary>
    /// One pool entry; used tells whether it is handed out.
    /// </summary>
    class PreWaveHp
    {
        private GameObject waveHpGO;
        private WaveHp waveHp;
        private UIPanel uiPanel;

        private bool used;
        private Vector3 cantSeePostion = new Vector3(3000, -3000, 3000);

        /// <summary>
        /// Seconds an entry must stay unused before unusedOverTime reports it.
        /// </summary>
        private const float realDeactiveTime = 20f;
        private float lastUnusedTime;

        public string valString = "";
        public WAVEHPTYPE mWaveHpType = WAVEHPTYPE.NORMALHIT_ENEMY;
        public GameObject WaveHp
        {
            get
            {
                return waveHpGO;
            }
            set
            {
                waveHpGO = value;
            }
        }

        public bool Used
        {
            get
            {
                return used;
            }
            set
            {
                used = value;
            }
        }

        public PreWaveHp()
        {
            GameObject wave = ResourceControl.ResourceManager.LoadPrefabCareInternational("WaveHp");
            waveHpGO = NGUITools.AddChild(WaveHpPoolManager.GetSingleton().WaveHpPoolRoot, GameObject.Instantiate(wave) as GameObject);
            waveHp = waveHpGO.AddComponent<WaveHp>();
            uiPanel = waveHpGO.GetComponentInChildren<UIPanel>();

            waveHpGO.transform.GetChild(0).GetComponent<UIWidget>().mOptimalUpdateSelf = false;
            // Turning the object on once makes Unity run WaveHp.Awake, which caches the tweens and
            // label, so the setters work while the object stays inactive.
            waveHpGO.SetActive(true);
            waveHpGO.SetActive(false);
        }


        /// <summary>
        /// small scales both ends of the scale tween by 0.75, so (2,2,2) becomes (1.5,1.5,1.5).
        /// </summary>
        public void setWaveHp(Vector3 pos, string val, Color widgetCol, Color topCol, Color bottomCol, Vector3 fromScale, Vector3 toScale, WAVEHPTYPE waveHpType, bool small = false)
        {
            waveHp.SetLable(val);
            valString = val;
            waveHp.SetStartPostion(pos);
            waveHp.SetTextColour(widgetCol, topCol, bottomCol);
            waveHp.SetFromScale(small ? fromScale * 0.75f : fromScale);
            waveHp.SetToScale(small ? toScale * 0.75f : toScale);

            waveHp.Restart();
            mWaveHpType = waveHpType;
        }

        /// <summary>
        /// Keeps the colours and scales left by the previous use.
        /// </summary>
        public void setWaveHp(Vector3 pos, string val, WAVEHPTYPE waveHpType)
        {
            waveHp.SetLable(val);
            valString = val;
            waveHp.SetStartPostion(pos);
            waveHp.Restart();
            mWaveHpType = waveHpType;
        }

        public void setWaveHpAlphaDruation(float druation)
        {
            waveHp.SetAlphaDruation(druation);
        }

        /// <summary>
        /// Changes only the text and type; no tween restarts.
        /// </summary>
        public void setText(string val, WAVEHPTYPE waveHpType)
        {
            waveHp.SetLable(val);
            valString = val;
            mWaveHpType = waveHpType;
        }

        public void retreive()
        {
            setFakeActive(false);
        }

        /// <summary>
        /// Activating only switches the object on if it is off. Releasing leaves it active, moves
        /// it to cantSeePostion and stamps the time used by unusedOverTime.
        /// </summary>
        public void setFakeActive(bool active)
        {
            if (active)
            {
                if (!waveHpGO.activeSelf)
                {
                    waveHpGO.SetActive(true);
                }
                used = true;
            }
            else
            {
                waveHpGO.transform.position = cantSeePostion;
                lastUnusedTime = Time.time;
                used = false;
            }
        }

        /// <summary>
        /// Becomes true once more than 20 seconds have passed since the last release: released at
        /// 100 s, it is true just after 120 s. An entry never released has lastUnusedTime 0, so it
        /// reports true after 20 s of game time.
        /// </summary>
        public bool unusedOverTime()
        {
            return lastUnusedTime + realDeactiveTime < Time.time;
        }

        public void setDepth(int depth)
        {
            if (uiPanel.depth != depth)
            {
                uiPanel.depth = depth;
            }
        }

        public int getDepth()
        {
            return uiPanel.depth;
        }
    }

    /// <summary>
    /// Pairs a pool entry with a stay timer that starts at 0.
    /// </summary>
    class StayWaveHp
    {
        public PreWaveHp mPreWaveHp;
        public float mCurStayTime;

        public StayWaveHp(PreWaveHp preWaveHp)
        {
            mPreWaveHp = preWaveHp;
            mCurStayTime = 0;
        }
    }

}
