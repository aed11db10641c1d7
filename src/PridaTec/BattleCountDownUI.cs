/*
 * Drives a battle screen's match-time label from a countdown created in CountDownManager, and
 * keeps the countdown's pause flag in step with battle events and the State property. The
 * constructor creates the countdown with Finish as its callback. Destory must run to unregister
 * the five events and delete the countdown from the manager. The owner calls Update every frame to
 * recolour the label from the remaining seconds and to post EN_SHOW_DUOQI_END_TIME at most once
 * per threshold. Finish pauses the countdown and posts EN_NORMAL_FB_MAINUI_TIMEOUT.
 */
using System;
using NetProto;
using UnityEngine;
namespace PridaTec
{
	/// <summary>
	/// The match timer label. It flashes when 15 seconds or less remain, and on the ZhanCalvaLinttle
	/// screen it posts warnings at 60 and 10 seconds.
	/// </summary>
	public class BattleCountDownUI : SubBaseUI
        {
                public enum CountDownState
                {
                        Normal,
                        Pause
                }

                EventReceiver mEventReceiver = null;

                static string mTimeValue = "Value";

                UILabel mTimeLabel = null;

                CountDownState mCountDownState = CountDownState.Normal;

                int mTime = 0;

                public CountDownManager.CountDownWithLabel mCountDown = null;

                /// <summary>
                /// Setting State also writes the countdown's mPause flag, so it needs mCountDown to
                /// be non-null; once Destory has cleared mCountDown, a set throws
                /// NullReferenceException.
                /// </summary>
                public CountDownState State
                {
                        get { return mCountDownState; }
                        set
                        {
                                mCountDownState = value;
                                mCountDown.mCountDown.mPause= (mCountDownState == CountDownState.Pause);
                        }
                }

                public BattleCountDownUI(BaseUI baseUI, GameObject root, CountDownState state, int time, bool control = false)
                        : base(baseUI, root)
                {
                        mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
                        mEventReceiver.RegisterEvent(EEventName.EN_Battle_Pause);
                        mEventReceiver.RegisterEvent(EEventName.EN_Battle_Finsh);
						mEventReceiver.RegisterEvent(EEventName.EN_ADD_COUNTDOWN);
						mEventReceiver.RegisterEvent(EEventName.EN_PAUSE_NORMALBATTLE_TIME);
						mEventReceiver.RegisterEvent(EEventName.EN_RESUME_NORMALBATTLE_TIME);
                        mTimeLabel = root.transform.FindChild(mTimeValue).GetComponent<UILabel>();
                        mCountDownState = state;
                        mTime = time;
                        // The manager owns the countdown and writes into mTimeLabel through the
                        // "{0}" format; Finish is handed over as its callback.
                        mCountDown = Singleton<CountDownManager>.GetSingleton().CreateCountDownLabel(mTime, mTimeLabel, null, new CountDownManager.VoidDelegate(Finish), "{0}",2,control);
                        // The field was assigned directly above, bypassing the State setter, so
                        // the pause flag has to be applied here by hand.
                        if (state == CountDownState.Pause)
                        {
                                mCountDown.mCountDown.mPause = true;
                        }
                }

                public override void Destory()
                {
                        mEventReceiver.UnregisterEvent(EEventName.EN_Battle_Pause);
                        mEventReceiver.UnregisterEvent(EEventName.EN_Battle_Finsh);
						mEventReceiver.UnregisterEvent(EEventName.EN_ADD_COUNTDOWN);
						mEventReceiver.UnregisterEvent(EEventName.EN_PAUSE_NORMALBATTLE_TIME);
						mEventReceiver.UnregisterEvent(EEventName.EN_RESUME_NORMALBATTLE_TIME);
                        mEventReceiver = null;
                        if (mCountDown != null)
                        {
                                Singleton<CountDownManager>.GetSingleton().Delete(mCountDown);
                                mCountDown = null;
                        }
                        mTimeLabel = null;
                        base.Destory();
                }

                /// <summary>
                /// Seconds accumulated in the current red/black flash cycle; it is not reset when
                /// time climbs back above 15, so a later flash resumes mid-cycle.
                /// </summary>
                float ReadColorTime = 0f;

		/// <summary>
		/// Latch that stops the end-time warning from being posted on every frame while the
		/// remaining whole second stays at 60 or 10.
		/// </summary>
		bool isCountDown = false;
                public void Update(bool useUnscaleDeltaTime = true)
                {
                        // While paused, flashing stops and the label keeps whatever colour it had
                        // last.
                        if ((this.State == CountDownState.Normal))
                        {
                                if(mCountDown.mCountDown.mRestTotalSecond <= 15)
                                {
                                        // One flash cycle is roughly 0.6 s: with 0.1 s frames the
                                        // accumulator reads 0.1 and 0.2 (red), 0.3 to 0.5 (black),
                                        // about 0.6 (no change, as neither test passes), then 0.7,
                                        // which resets it. Unscaled time keeps it flashing when
                                        // Time.timeScale changes.
                                        ReadColorTime += useUnscaleDeltaTime ? Time.unscaledDeltaTime : Time.deltaTime;
                                        if(ReadColorTime < 0.3 )
                                        {
                                                mTimeLabel.color = Color.red;
                                        }
                                        else if(ReadColorTime < 0.6)
                                        {
                                                mTimeLabel.color = Color.black;
                                        }
                                        if(ReadColorTime > 0.6)
                                        {
                                                 ReadColorTime = 0f;
                                        }
						
                                }
                        }
                        // Checked regardless of State, so a paused label above 15 seconds is still
                        // forced back to white.
                        if (mCountDown.mCountDown.mRestTotalSecond > 15)
                        {
                                mTimeLabel.color = Color.white;
                        }

		
			// Any remaining time strictly between 10 and 60 clears the latch, which lets the
			// 10-second warning follow the 60-second one; both checks need the ZhanCalvaLinttleUI
			// module open.
			if(mCountDown.mCountDown.mRestTotalSecond < 60 && mCountDown.mCountDown.mRestTotalSecond > 10 && Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanCalvaLinttleUI>().mState == UIModulesState.open)
			{
				isCountDown = false;
			}
			
			if(!isCountDown && Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanCalvaLinttleUI>().mState == UIModulesState.open)
			{
				// Counting down from 90: the first frame at 60 posts and latches, frames at 59 to
				// 11 clear the latch, and the first frame at 10 posts again. The latch then stays
				// set unless EN_ADD_COUNTDOWN lifts the time back into 11..59.
				if(mCountDown.mCountDown.mRestTotalSecond == 60 || mCountDown.mCountDown.mRestTotalSecond == 10)
				{
					Event showExitEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHOW_DUOQI_END_TIME);
					showExitEvent.AddParam("time",mCountDown.mCountDown.mRestTotalSecond);
					Singleton<EventManager>.GetSingleton().PostEvent(showExitEvent);
					isCountDown = true;
				}
			}
        }

                bool OnEvent(Event evt)
                {
                        EEventName eventName = evt.GetName();
                        switch (eventName)
                        {
                                case EEventName.EN_Battle_Pause:
                                        // Convert.ToBoolean accepts any convertible "Pause" value;
                                        // true pauses and false resumes.
                                        this.State = Convert.ToBoolean(evt.GetParam("Pause")) ? CountDownState.Pause : CountDownState.Normal;
                                        break;
                                case EEventName.EN_Battle_Finsh:
                                        this.State = CountDownState.Pause;
                                        break;
				case EEventName.EN_ADD_COUNTDOWN:
					// Both parameters are unboxed with a direct int cast, so the poster must add
					// them as boxed ints or an InvalidCastException is thrown.
					int addtime = (int) evt.GetParam("addtime");
					int maxtime = (int) evt.GetParam("maxtime");
					mCountDown.mCountDown.AddTime(addtime,maxtime);
					break;
				case EEventName.EN_PAUSE_NORMALBATTLE_TIME:
					this.State = CountDownState.Pause;
					break;
				case EEventName.EN_RESUME_NORMALBATTLE_TIME:
					this.State = CountDownState.Normal;
					break;
                        }
                        return true;
                }

                void Finish()
                {
                        State = CountDownState.Pause;
                        Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NORMAL_FB_MAINUI_TIMEOUT));
                }
        }
}
