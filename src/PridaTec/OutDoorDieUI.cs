/*
 * Shows a death panel for an outdoor scene, offering a paid revive against a countdown. Open
 * builds the 2D UI, shows both currency balances and the revive cost, binds the revive button to
 * FuHuo and registers for per-frame updates. Update counts the timer down and, when it runs out,
 * clears scene goods, asks the server to return to the main city and closes. Killer info set
 * before Open is shown once and then cleared. Per-opening state lives in NonPersistenLogicMember,
 * which exists only between Open and Close, while PersistenLogicMember lasts across openings.
 */
using NetProto;
using System;
using UnityEngine;

namespace PridaTec
{
	public class OutDoorDieUI : BaseUI
	{
		private string mUIName = "YWDie";

		private string mHongLabel = "CenTer/Hong/Label";

		private string mLanLabel = "CenTer/Lan/Label";

		private string mNeedLabel = "CenTer/Need/Label";

		private string mCount = "CenTer/beMaster/Count";

		private string mFuHuoBtn = "CenTer/FuHuo";

		private string mKillName = "CenTer/TiShi/Name";

		/// <summary>
		/// Null whenever the panel is not open; Update dereferences it, which is why Close
		/// unregisters the update before clearing it.
		/// </summary>
		private OutDoorDieUI.NonPersistenLogicMember mNonPersistenLogicMember;

		public OutDoorDieUI.PersistenLogicMember mPersistenLogicMember;

		private EventReceiver mEventReceiver;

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
			// Init must run before Open or RefreshKillName, since both use mPersistenLogicMember.
			this.mPersistenLogicMember = new OutDoorDieUI.PersistenLogicMember();
			this.mEventReceiver = new EventReceiver(new LogicEventHandler(this.OnEvent));
			this.RegistPersistenEvent();
			this.mState = UIModulesState.init;
		}

		public override void UnInit()
		{
			this.UnRegistPersistenEvent();
			this.mEventReceiver = null;
			this.mState = UIModulesState.unInit;
		}

		/// <summary>
		/// Only stores the info; it is shown on the next Open, so a call made while the panel is
		/// already open has no visible effect until it reopens.
		/// </summary>
		public void RefreshKillName(CCMsgKIllerInfo info)
		{
			this.mPersistenLogicMember.mKillInfo = info;
		}

		public void Open(WuJiang wj)
		{
			// A second Open while open is ignored, including its wj argument.
			if (this.mState == UIModulesState.open)
			{
				return;
			}
			// Constructing this reads the countdown and cost from YWChangJingMgr, so every opening
			// restarts the timer from the configured value.
			this.mNonPersistenLogicMember = new OutDoorDieUI.NonPersistenLogicMember();
			this.mNonPersistenLogicMember.wjs = wj;
			this.mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(this.mUIName, UI2DBase.DepthLevel.Level_1500, UI2DBase.IntractiveWhitSceneType.Default);
			this.mUI2DBase.Show("");
			this.mState = UIModulesState.open;
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mFuHuoBtn).gameObject, 4, new UIEventListener.VoidDelegate[]
			{
				new UIEventListener.VoidDelegate(this.FuHuo)
			}, null, null, false);
			// Update reads Count, which is assigned a few lines below, so these label lookups must
			// finish before the first update tick.
			this.RegistUpdate();
			this.mNonPersistenLogicMember.Need = this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mNeedLabel);
			this.mNonPersistenLogicMember.Count = this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mCount);
			this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mLanLabel).text = PlayState.mainPlayer.Attribute.mCurRMB.ToString();
			this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mHongLabel).text = PlayState.mainPlayer.Attribute.mCurRealRMB.ToString();
			this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mNeedLabel).text = this.mNonPersistenLogicMember.needlan.ToString();
			if (this.mPersistenLogicMember.mKillInfo != null)
			{
				this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mKillName).parent.gameObject.SetActive(true);
				// Type 1 uses a format that includes the union name when there is one; any other
				// type uses a name-only format.
				if (this.mPersistenLogicMember.mKillInfo.type == 1)
				{
					if (this.mPersistenLogicMember.mKillInfo.unionname != "")
					{
						this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mKillName).text = string.Format(StrTable.getStr(100887u, "Code.txt"), this.mPersistenLogicMember.mKillInfo.name, this.mPersistenLogicMember.mKillInfo.unionname);
					}
					else
					{
						this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mKillName).text = string.Format(StrTable.getStr(100888u, "Code.txt"), this.mPersistenLogicMember.mKillInfo.name);
					}
				}
				else
				{
					this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mKillName).text = string.Format(StrTable.getStr(100889u, "Code.txt"), this.mPersistenLogicMember.mKillInfo.name);
				}
				// Cleared so a later death without fresh killer info hides the line instead of
				// repeating the old killer.
				this.mPersistenLogicMember.mKillInfo = null;
				return;
			}
			this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mKillName).parent.gameObject.SetActive(false);
		}

		private void FuHuo(GameObject go)
		{
			// The two balances are summed, e.g. 30 + 20 = 50 covers a cost of 50 and revives;
			// nothing is deducted here.
			if (PlayState.mainPlayer.Attribute.mCurRMB + PlayState.mainPlayer.Attribute.mCurRealRMB >= this.mNonPersistenLogicMember.needlan)
			{
				this.mNonPersistenLogicMember.wjs.ReBorn();
				this.Close();
				return;
			}
			// When funds fall short, a short prompt is posted and the panel stays open with the
			// countdown running.
			Event event_ = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
			event_.AddParam("MSG", StrTable.getStr(100317u, "Code.txt"));
			Singleton<EventManager>.GetSingleton().PostEvent(event_);
		}

		private void OnClickClose(GameObject go)
		{
			this.Close();
		}

		public override void Close()
		{
			// Does nothing unless open, so repeated Close calls are harmless.
			if (this.mState == UIModulesState.open)
			{
				this.UnRegistUpdate();
				this.UnRegistNonPersistenEvent();
				this.mNonPersistenLogicMember.Destory();
				this.mNonPersistenLogicMember = null;
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
				this.mUI2DBase.Hide();
				Singleton<UIManager>.GetSingleton().Destory2DUI(this.mUI2DBase);
				this.mUI2DBase = null;
				this.mState = UIModulesState.close;
			}
		}

		private bool OnEvent(Event evt)
		{
			return false;
		}

		public override void Update(float deltaTime)
		{
			// Unscaled time keeps the countdown running when Time.timeScale is zero; the "0"
			// format rounds, so 4.6 displays as 5.
			this.mNonPersistenLogicMember.daojishi -= Time.unscaledDeltaTime;
			this.mNonPersistenLogicMember.Count.text = this.mNonPersistenLogicMember.daojishi.ToString("0");
			// Expiry needs the value to fall strictly below zero.
			if (this.mNonPersistenLogicMember.daojishi < 0f)
			{
				// Destroys each entry's model and gather object before the list is cleared below.
				for (int i = 0; i < Singleton<SceneGoodsManager>.GetSingleton().allGoods.Count; i++)
				{
					if (Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mModel != null)
					{
						UnityEngine.Object.DestroyImmediate(Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mModel.mGameObject);
					}
					if (Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mCaiJi != null)
					{
						UnityEngine.Object.DestroyImmediate(Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mCaiJi);
					}
				}
				Event event_ = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_STOP_MAINAIHEART);
				Singleton<EventManager>.GetSingleton().PostEvent(event_);
				Singleton<SceneGoodsManager>.GetSingleton().allGoods.Clear();
				Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null, ENetSession.ENS_C2S);
				this.Close();
			}
		}

		private class NonPersistenLogicMember
		{
			public UILabel Need;

			public UILabel Count;

			public WuJiang wjs;

			/// <summary>
			/// xinxi[2] holds the countdown seconds and xinxi[4] the revive cost; Parse throws if
			/// either entry is not numeric.
			/// </summary>
			public float daojishi = float.Parse(Singleton<YWChangJingMgr>.GetSingleton().xinxi[2]);

			public int needlan = int.Parse(Singleton<YWChangJingMgr>.GetSingleton().xinxi[4]);

			public void Destory()
			{
				this.wjs = null;
			}
		}

		public class PersistenLogicMember
		{
			public CCMsgKIllerInfo mKillInfo;
		}
	}
}
