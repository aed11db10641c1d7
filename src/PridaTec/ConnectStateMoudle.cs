/*
 * Shows a disconnect indicator on a UI it is given and escalates to a one-button message box if
 * the indicator stays up. WaitConnect starts a timer: after 4 s Update shows the DuanWangZhong
 * object, and after 6 s more it opens the box. Both of the box's callbacks enter the default game
 * state. Update must be called every frame and uses unscaled time, so a changed Time.timeScale
 * does not slow the timers.
 */
using ProtoBuf;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    public class ConnectStateMoudle
    {
        UI2DBase mUI2DBase;
        float mDianTime = 0.0f;

        public void Init(UI2DBase uI2DBase)
        {
            mUI2DBase = uI2DBase;
        }

        public void UnInit()
        {
            Hide();
        }

        public void Show()
        {
            mUI2DBase.GameObject.transform.FindChild("DuanWangZhong").gameObject.SetActive(true);
            mShow = true;
        }

        /// <summary>
        /// Clears every timer and flag and hides any open box, returning the module to its initial
        /// values; UnInit does the same.
        /// </summary>
        public void Hide()
        {
            mUI2DBase.GameObject.transform.FindChild("DuanWangZhong").gameObject.SetActive(false);
            mShow = false;
            mDianTime = 0.0f;
            mWaitTime = 0.0f;
            if (mMsgBox != null)
            {
                Singleton<MsgBox>.GetSingleton().Hide(mMsgBox);
                mMsgBox = null;
            }
            mWaitUserExit = false;
            mWaitConnect = false;
            mWaitConnectTime = 0.0f;
        }

        bool mShow = false;

        UI2DBase mMsgBox;
        float mWaitTime = 0.0f;
        /// <summary>
        /// Set once the box is up; while it is set, Update stops the indicator timers, so no second
        /// box is opened.
        /// </summary>
        bool mWaitUserExit = false;

        bool mWaitConnect = false;
        float mWaitConnectTime = 0.0f;
        public void Update()
        {
            if (mShow && !mWaitUserExit)
            {
                float deltaTime = Time.unscaledDeltaTime;
                mDianTime += deltaTime;
                if (mDianTime > 1.0f)
                {
                    mDianTime = 0.0f;
                }

                mWaitTime += deltaTime;
                // Example: the indicator appears 4 s after WaitConnect, and the box follows once
                // mWaitTime passes 6 s, about 10 s after the request if nothing resets it first.
                if (mWaitTime > 6.0f)
                {
                    mMsgBox = Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026, "Code.txt"), StrTable.getStr(100477, "Code.txt"), "", StrTable.getStr(100176, "Code.txt"), delegate(UI2DBase self)
                    {
                        Singleton<GameStateManager>.GetSingleton().EnterDefaultState();
                    },
                        delegate(UI2DBase self)
                    {
                        Singleton<GameStateManager>.GetSingleton().EnterDefaultState();
                    });

                    mWaitUserExit = true;
                }
            }

            if (mWaitConnect)
            {
                mWaitConnectTime += Time.unscaledDeltaTime;
                // More than 4 s of unscaled time must pass; the flag is then cleared, so Show runs
                // once per WaitConnect.
                if (mWaitConnectTime > 4.0f)
                {
                    Show();
                    mWaitConnect = false;
                }
            }
        }

        public void WaitConnect()
        {
            mWaitConnect = true;
        }

        /// <summary>
        /// Stops a pending wait and restarts the box countdown, but leaves the indicator and any
        /// open box as they are; Hide is what removes those.
        /// </summary>
        public void Reset()
        {
            mWaitConnect = false;
            mWaitConnectTime = 0.0f;
            mWaitUserExit = false;
            mWaitTime = 0.0f;
        }
    }

}
