/*
 * Shows a looping animation while open. Open collects every TweenPosition under the created UI and
 * plays the first one forward. Each forward finish plays the same tween in reverse, and each
 * reverse finish moves to the next tween, wrapping back to the first, so the tweens bounce one
 * after another until Close. The tween list and current index are rebuilt on each Open and dropped
 * on Close, and Init must run first to create the event receiver.
 */
using System.Collections.Generic;
using UnityEngine;
using ResourceControl;

namespace PridaTec
{
    public class AutoNaviUI : BaseUI
    {
        private class NonPersistenLogicMember
        {
           
            /// <summary>
            /// Index of the tween now playing; it wraps to 0 after the last one.
            /// </summary>
            public int mCurIndex = 0;


            public List<TweenPosition> mTweenPosList = new List<TweenPosition>();

            public void Destory()
            { 
            }
        }

        private class PersistenLogicMember
        {
        }

        //非持久化逻辑数据
        private NonPersistenLogicMember mNonPersistenLogicMember;
 
        //持久化逻辑数据
        private PersistenLogicMember mPersistenLogicMember;

        //事件接受对象
        private EventReceiver mEventReceiver;

        private string mUIName = "AutoNaviUI";

        private void RegistNonPersistenEvent()
        {
        }

        private void UnRegistNonPersistenEvent()
        {          
        }

        private void RegistPersistenEvent()
        { 
        
        }

        private void UnRegistPersistenEvent()
        { 
        
        }
        

          public override void Init()
          {
              mPersistenLogicMember = new PersistenLogicMember();
              mEventReceiver = new EventReceiver(OnEvent);
              RegistPersistenEvent();
              mState = UIModulesState.init;
          }
          
          public override void UnInit()
          {
              UnRegistPersistenEvent();
              mEventReceiver = null;
              mState = UIModulesState.unInit;
          }

          /// <summary>
          /// Assumes the UI has at least one TweenPosition child, since element 0 is used directly.
          /// </summary>
          public void Open()
          {

              if (mState == UIModulesState.open)
              {
                  return;
              }
              mNonPersistenLogicMember = new NonPersistenLogicMember();
              mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.InValid);
              mUI2DBase.Show("");

              TweenPosition[] tweenPosition = mUI2DBase.GameObject.GetComponentsInChildren<TweenPosition>();
              mNonPersistenLogicMember.mTweenPosList.AddRange(tweenPosition);

              mNonPersistenLogicMember.mTweenPosList[mNonPersistenLogicMember.mCurIndex].enabled = true;
              EventDelegate del = new EventDelegate(OnIncFinish);
              // oneShot makes the delegate fire once; each finish handler installs the next one,
              // alternating between OnIncFinish and OnDecFinish.
              del.oneShot = true;
              mNonPersistenLogicMember.mTweenPosList[mNonPersistenLogicMember.mCurIndex].SetOnFinished(del);
              mNonPersistenLogicMember.mTweenPosList[mNonPersistenLogicMember.mCurIndex].PlayForward();

              mState = UIModulesState.open;
              RegistNonPersistenEvent();
              OpenPost();
          }

          /// <summary>
          /// Only acts from the open state; ClosePost runs after the UI has been destroyed.
          /// </summary>
          public override void Close()
          {
              if (mState == UIModulesState.open)
              {
                  UnRegistNonPersistenEvent();
                  mNonPersistenLogicMember.Destory();
                  mNonPersistenLogicMember = null; 
                  mUI2DBase.Hide();
                  Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                  mUI2DBase = null;
                  mState = UIModulesState.close;
                  ClosePost("");
              }
          }

          private bool OnEvent(Event evt)
          {
              return false;
          }

          public override void Update(float deltaTime)
          {
          }

          void OnIncFinish()
          {
              EventDelegate del = new EventDelegate(OnDecFinish);
              del.oneShot = true;
              mNonPersistenLogicMember.mTweenPosList[mNonPersistenLogicMember.mCurIndex].SetOnFinished(del);
              mNonPersistenLogicMember.mTweenPosList[mNonPersistenLogicMember.mCurIndex].PlayReverse();
          }

          /// <summary>
          /// With three tweens, the index runs 0, 1, 2, 0, and so on.
          /// </summary>
          void OnDecFinish()
          {
              mNonPersistenLogicMember.mCurIndex++;
              if (mNonPersistenLogicMember.mCurIndex >= mNonPersistenLogicMember.mTweenPosList.Count)
              {
                  mNonPersistenLogicMember.mCurIndex = 0;
              }

              mNonPersistenLogicMember.mTweenPosList[mNonPersistenLogicMember.mCurIndex].enabled = true;
              EventDelegate del = new EventDelegate(OnIncFinish);
              del.oneShot = true;
              mNonPersistenLogicMember.mTweenPosList[mNonPersistenLogicMember.mCurIndex].SetOnFinished(del);
              mNonPersistenLogicMember.mTweenPosList[mNonPersistenLogicMember.mCurIndex].PlayForward();
          }
    }
}
