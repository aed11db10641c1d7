/*
 * Turns clicks on this object into an EN_CHANGE_COMMANDER event posted through EventManager, then
 * runs a cooldown. While the cooldown runs, Update advances a timer and steps the CoolDown child
 * sprite through numbered frames until the time passes mChangeCommanderCD. Start must run first,
 * since it subscribes the click handler and caches the sprite.
 */
using System;
using ProtoBuf;
using UnityObject = UnityEngine.Object;
using UnityEngine;

namespace PridaTec
{
    public class ChangeCommanderButton : MonoBehaviour
    {
        public GameObject mChangeCommandButton;

        private UISprite ChangeCommander_CDSprite;
        //初始图片帧
        private int CDFrameCount = 64;

        /// <summary>
        /// True while a cooldown is running; it blocks further clicks and drives the frame updates
        /// in Update.
        /// </summary>
        private bool mDetectionTime;
        private float mChangeCommanderCD;
        private float mDetalTime;
        private bool mEnable;
        public bool Enable
        {
            set
            {
                mEnable = value;
            }
        }

        // Use this for initialization
        void Start ()
        {
            mDetectionTime = false;
            mDetalTime = 0;
            UIEventListener.Get(gameObject).onClick += ChangeCommanderOnClick;
            ChangeCommander_CDSprite = transform.FindChild("CoolDown").GetComponent<UISprite>();
        }
	
        // Update is called once per frame
        void Update ()
        {
            if(mDetectionTime)
            {
                mDetalTime += Time.deltaTime;
                if(mDetalTime > mChangeCommanderCD)
                {
                    mDetalTime = 0.0f;
                    mDetectionTime = false;
                    ChangeCommander_CDSprite.enabled = false;
                }

                // The frame is elapsed/cooldown scaled to CDFrameCount and truncated. For example,
                // 2 s into an 8 s cooldown gives 0.25 × 64 = 16, so the sprite named "16". On the
                // frame the cooldown ends, mDetalTime has just been reset, so the name becomes
                // "0".
                int frameIndex = (int)((mDetalTime / mChangeCommanderCD) * CDFrameCount);
                ChangeCommander_CDSprite.spriteName = frameIndex.ToString();
            }
        }

        public void ChangeCommanderOnClick(GameObject obj)
        {
            // mEnable starts false, so nothing is posted until Enable is set to true. A click
            // during a running cooldown is ignored.
            if(!mDetectionTime && mEnable)
            {
                ChangeCommander_CDSprite.enabled = true;
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(
                        EEventName.EN_CHANGE_COMMANDER);
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                mDetectionTime = true;
            }
        }
    }
}
