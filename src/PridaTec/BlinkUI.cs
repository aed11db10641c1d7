/*
 * Shows the blink button with the main player's BlinkEnergyConsume in its Num label, refreshing
 * that label on En_Blink_Energy_Change. Its visibility starts from CommonUtils.ReachCondition(102,
 * true) and afterwards follows EN_SHOW_Blink and EN_HIDE_Blink. Clicking the root pops a
 * two-second tooltip at the mouse position.
 */
using UnityEngine;
using System;
namespace PridaTec
{
	public class BlinkUI : SubBaseUI
	{

		EventReceiver mEventReceiver = null;

		public BlinkUI(BaseUI baseUI, GameObject root) : base(baseUI, root)
		{
			mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
			mEventReceiver.RegisterEvent(EEventName.EN_HIDE_Blink);
			mEventReceiver.RegisterEvent(EEventName.EN_SHOW_Blink);
			mEventReceiver.RegisterEvent(EEventName.En_Blink_Energy_Change);

			UIEventListener.Get(mRoot).onClick = delegate (GameObject go)
			{
				Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(StrTable.getStr(101255), new Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y), 2f);
			};

			root.transform.FindChild("Num").gameObject.GetComponent<UILabel>().text = Convert.ToString(PlayState.mainPlayer.BlinkEnergyConsume);

			if (CommonUtils.ReachCondition(102, true))
			{
				mRoot.SetActive(true);
			}
			else
			{
				mRoot.SetActive(false);
			}
		}

		public override void Destory()
		{
			mEventReceiver.UnregisterEvent(EEventName.EN_HIDE_Blink);
			mEventReceiver.UnregisterEvent(EEventName.EN_SHOW_Blink);
			mEventReceiver.UnregisterEvent(EEventName.En_Blink_Energy_Change);
			mEventReceiver = null;
			base.Destory();
		}

		bool OnEvent(Event evt)
		{
			switch (evt.GetName())
			{
				case EEventName.EN_HIDE_Blink:
					mRoot.SetActive(false);
					break;
				case EEventName.EN_SHOW_Blink:
					mRoot.SetActive(true);
					break;
				case EEventName.En_Blink_Energy_Change:
					// The cost is read again from the main player rather than from the event, so
					// the event needs no parameters.
					mRoot.transform.FindChild("Num").gameObject.GetComponent<UILabel>().text = Convert.ToString(PlayState.mainPlayer.BlinkEnergyConsume);
                    break;

			}
			return false;
		}
	}
}
