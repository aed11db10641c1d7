/*
 * Counts elapsed battle time in a label with three decimals, advancing only while the state is
 * Normal. Battle events toggle the state between Pause and Normal. On the finish event, the time
 * is also reported to the server once. Events are registered in the constructor and must be
 * released by calling Destory.
 */
using System;
using UnityEngine;

namespace PridaTec
{
	public class BattleTimeRecodeUI : SubBaseUI
	{
		private static string mTimeValue = "Value";//显示已用时间
		private static string mCountDownSprite = "Sprite";//倒计时显示

		private EventReceiver mEventReceiver;
		private UILabel mTimeLabel;
		/// <summary>
		/// Only Normal makes Update advance the clock; every other state freezes it.
		/// </summary>
		private BattleCountDownUI.CountDownState mCountDownState;
		private float mTime = 0;

		public BattleCountDownUI.CountDownState State
		{ 
			get { return mCountDownState; }
			set { mCountDownState = value; }
		}

		public BattleTimeRecodeUI(BaseUI baseUI, GameObject root, BattleCountDownUI.CountDownState state)
			: base(baseUI, root)
		{
			mEventReceiver = new EventReceiver(OnEvent);
			mEventReceiver.RegisterEvent(EEventName.EN_Battle_Pause);
			mEventReceiver.RegisterEvent(EEventName.EN_Battle_Finsh);
            mEventReceiver.RegisterEvent(EEventName.EN_PAUSE_NORMALBATTLE_TIME);
            mEventReceiver.RegisterEvent(EEventName.EN_RESUME_NORMALBATTLE_TIME);

			mTimeLabel = root.transform.FindChild(mTimeValue).GetComponent<UILabel>();
			mCountDownState = state;
			mTimeLabel.text = mTime.ToString("F3");
		}

		public override void Destory()
		{
			mEventReceiver.UnregisterEvent(EEventName.EN_Battle_Pause);
			mEventReceiver.UnregisterEvent(EEventName.EN_Battle_Finsh);
            mEventReceiver.UnregisterEvent(EEventName.EN_PAUSE_NORMALBATTLE_TIME);
            mEventReceiver.UnregisterEvent(EEventName.EN_RESUME_NORMALBATTLE_TIME);
			
			mEventReceiver = null;
			mTimeLabel = null;

			base.Destory();
		}

		/// <summary>
		/// The clock uses unscaled delta time, so changes to Time.timeScale, including 0, do not
		/// slow or stop it; only the state does.
		/// </summary>
		public void Update(bool useUnscaleDeltaTime = true)
		{
			if(State == BattleCountDownUI.CountDownState.Normal)
			{
				mTime += Time.unscaledDeltaTime;
				mTimeLabel.text = mTime.ToString("F3");
			}
		}

		private bool OnEvent(Event evt)
		{
			switch (evt.GetName())
			{
				case EEventName.EN_Battle_Pause:
					{
						// The event's "Pause" parameter is converted to a bool: true selects Pause
						// and false resumes Normal.
						State = Convert.ToBoolean(evt.GetParam("Pause")) ? BattleCountDownUI.CountDownState.Pause : BattleCountDownUI.CountDownState.Normal;
					}
					break;
				case EEventName.EN_Battle_Finsh:
					{
						// The clock is frozen first, so the time sent below is the final value and
						// does not keep growing afterwards.
						State = BattleCountDownUI.CountDownState.Pause;

						if (!mSendTimeCal)
						{
							NetProto.MsgActProtos msg = new NetProto.MsgActProtos();
							msg.act_type = NetProto.eActType.AT_SHI_LIAN;
							msg.shi_lian = new NetProto.MsgShiLianClientProto();
							msg.shi_lian.level_id = 1;
							msg.shi_lian.shi_lian_cal_time = new NetProto.MsgShiLianCalTime();
							// pass_time is the accumulated unscaled time in seconds, the same
							// value the label shows.
							msg.shi_lian.shi_lian_cal_time.pass_time = mTime;
							NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgActProto, msg);

							mSendTimeCal = true;
						}
					}
					break;

                case EEventName.EN_PAUSE_NORMALBATTLE_TIME:
                    {
                        State = BattleCountDownUI.CountDownState.Pause;
                    }
                    break;

                case EEventName.EN_RESUME_NORMALBATTLE_TIME:
                    {
                        State = BattleCountDownUI.CountDownState.Normal;
                    }
                    break;
			}

			// Every event reports true, whatever its name.
			return true;
		}
		/// <summary>
		/// Set once the finish report has been sent, so a repeated finish event does not send it
		/// again.
		/// </summary>
		private bool mSendTimeCal;
	}
}
