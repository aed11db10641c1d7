/*
 * Shows a full-screen near-death overlay for the currently tracked unit. Update is polled each
 * frame and shows the overlay below 30% HP, creating it on first need. It hides the overlay above
 * that threshold, on death, or when no unit is tracked. Camera unit changes swap the tracked unit,
 * and battle end clears it. Destory unregisters the events and destroys the overlay.
 */
using System;
using UnityEngine;
using ResourceControl;

namespace PridaTec
{
    // 濒死提示
    public class WillDeadPrompt : SubBaseUI
    {
        static string mUIName = "WillDeadPrompt";

        EventReceiver mEventReceiver;

        WuJiang mWuJiang;

        /// <summary>
        /// The overlay is created once, on first need, and reused until Destory destroys it.
        /// </summary>
        GameObject mInstance;

        public WillDeadPrompt(BaseUI baseUI, GameObject root, WuJiang wujiang)
            : base(baseUI, root)
        {
            mWuJiang = wujiang;

            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
            mEventReceiver.RegisterEvent(EEventName.EN_CAMERA_CHANGEWUJIANG);
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_Finsh);
        }

        public void Update()
        {
            // With no tracked unit, as after battle end, the overlay is hidden and HP is not read.
            if (null == mWuJiang)
            {
                if (null != mInstance && mInstance.activeSelf)
                {
                    mInstance.SetActive(false);
                }
                return;
            }

            float fFillAmount = (float)mWuJiang.Attribute.mCurHp / (float)mWuJiang.Attribute.mMaxHp;
            // For example, 290 / 1000 = 0.29 shows the overlay. A ratio of exactly 0.3 matches
            // neither branch, so the overlay keeps its current state.
            if ( fFillAmount < 0.3f )
            {
                if( null == mInstance )
                {
                    mInstance = (GameObject)GameObject.Instantiate(ResourceManager.LoadPrefabCareLocal(mUIName));
                    CommonUtils.AddChild( mBaseUI.mUI2DBase.GameObject, mInstance );

                    UISprite sprite = mInstance.GetComponent<UISprite>();
                    // All four anchors target the 2D UI root, so the overlay stretches with it at
                    // the given small pixel offsets.
                    sprite.leftAnchor.target = mBaseUI.mUI2DBase.GameObject.transform;
                    sprite.rightAnchor.target = mBaseUI.mUI2DBase.GameObject.transform;
                    sprite.bottomAnchor.target = mBaseUI.mUI2DBase.GameObject.transform;
                    sprite.topAnchor.target = mBaseUI.mUI2DBase.GameObject.transform;
                    sprite.leftAnchor.absolute = -1;
                    sprite.rightAnchor.absolute = 2;
                    sprite.bottomAnchor.absolute = -1;
                    sprite.topAnchor.absolute = 1;
                }

                if( !mInstance.activeSelf )
                {
                    mInstance.SetActive(true);
                }
			}
            else if (fFillAmount > 0.3f && null != mInstance && mInstance.activeSelf)
            {
				mInstance.SetActive( false );
			}

            // Death hides the overlay even when the HP ratio would keep it shown.
            if (mWuJiang.IsDie)
            {
                mInstance.SetActive(false);
            }
        }

        /// <summary>
        /// 切换武将
        /// </summary>
        public void ChangeWuJiang(WuJiang wujiang)
        {
            mWuJiang = wujiang;
        }

        public override void Destory()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_Finsh);
            mEventReceiver.UnregisterEvent(EEventName.EN_CAMERA_CHANGEWUJIANG);
            mEventReceiver = null;
            mWuJiang = null;
            // The overlay is destroyed immediately rather than at the end of the frame.
            GameObject.DestroyImmediate(mInstance);
            base.Destory();
        }

        private bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                case EEventName.EN_CAMERA_CHANGEWUJIANG:
                    {
                        WuJiang wujiang = evt.GetParam("WuJiang") as WuJiang;
                        ChangeWuJiang(wujiang);
                        break;
                    }
                case EEventName.EN_Battle_Finsh:
                    {
                        // Clearing the unit makes the next Update hide the overlay.
                        ChangeWuJiang(null);
                        break;
                    }
            }
            return true;
        }
    }
}
