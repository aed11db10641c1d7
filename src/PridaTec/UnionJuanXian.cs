/*
 * Runs a panel for donating to one union building. Open finds the building's record in the list
 * held by UnionChangJingUI, then stores that record and its level config in the static
 * mNonPersistenLogicMember. It fills the labels from those values and from the Union and
 * VipManager singletons. The two donation buttons send a MsgUnionBuildingInvest and raise the
 * player's local daily count at once. The building's experience and level on screen change only
 * when OnEvent receives UNION_JUANXIANEXP or UNION_JIANZHULEVEUP. Init must run before Open so the
 * event receiver exists, and Close undoes Open's steps before destroying the UI.
 */
using System;
using NetProto;
using UnityEngine;

namespace PridaTec
{
	/// <summary>
	/// Moves through the inherited mState values init, open, close and unInit. Open and Close use
	/// mState to decide whether to act, so calling either of them twice in a row does nothing the
	/// second time.
	/// </summary>
	public class UnionJuanXian : BaseUI
	{
		/// <summary>
		/// These two events are registered only while the panel is open, because OnEvent
		/// dereferences mNonPersistenLogicMember and mUI2DBase, which exist only between Open and
		/// Close.
		/// </summary>
		private void RegistNonPersistenEvent()
		{
			this.mEventReceiver.RegisterEvent(EEventName.UNION_JUANXIANEXP);
			this.mEventReceiver.RegisterEvent(EEventName.UNION_JIANZHULEVEUP);
		}

		/// <summary>
		/// Mirrors RegistNonPersistenEvent. Close calls it before clearing the static member, so no
		/// building event reaches OnEvent after that member is nulled.
		/// </summary>
		private void UnRegistNonPersistenEvent()
		{
			this.mEventReceiver.UnregisterEvent(EEventName.UNION_JUANXIANEXP);
			this.mEventReceiver.UnregisterEvent(EEventName.UNION_JIANZHULEVEUP);
		}

		/// <summary>
		/// Builds the receiver with OnEvent as its handler. No event is delivered yet, because
		/// registration only happens in Open.
		/// </summary>
		public override void Init()
		{
			this.mEventReceiver = new EventReceiver(new LogicEventHandler(this.OnEvent));
			this.mState = UIModulesState.init;
		}

		/// <summary>
		/// Drops the receiver, so a later Open needs a fresh Init first, or RegistNonPersistenEvent
		/// would dereference null.
		/// </summary>
		public override void UnInit()
		{
			this.UnRegistUpdate();
			this.mEventReceiver = null;
			this.mState = UIModulesState.unInit;
		}

		/// <summary>
		/// Only acts when the panel is open, so a second Close, or a Close before any Open, falls
		/// through with nothing to tear down.
		/// </summary>
		public override void Close()
		{
			if (this.mState == UIModulesState.open)
			{
				this.UnRegistUpdate();
				// Unregistering comes before nulling the static member, so no building event can
				// reach OnEvent while the member is gone.
				this.UnRegistNonPersistenEvent();
				UnionJuanXian.mNonPersistenLogicMember.Destory();
				// The next Open creates a new member, so nothing from this building carries over
				// to another one.
				UnionJuanXian.mNonPersistenLogicMember = null;
				this.mUI2DBase.Hide();
				// Hands the UI back to the UIManager. mUI2DBase is nulled so the next Open builds
				// a new instance through Create2DUI.
				Singleton<UIManager>.GetSingleton().Destory2DUI(this.mUI2DBase);
				this.mUI2DBase = null;
				this.mState = UIModulesState.close;
			}
		}

		/// <summary>
		/// Both events carry their payload in the "info" parameter. A message is applied only when
		/// its building_index equals the type of the open building, so updates for other buildings
		/// are ignored. Every path returns false.
		/// </summary>
		private bool OnEvent(Event evt)
		{
			if (evt.GetName() != EEventName.UNION_JUANXIANEXP)
			{
				if (evt.GetName() == EEventName.UNION_JIANZHULEVEUP)
				{
					// Level-up path. It stores the new level, reloads mCfg for that level, redraws
					// the name and next-level labels for the building's type, and then redraws the
					// experience bar.
					MsgUnionBuildingLevelUp msgUnionBuildingLevelUp = evt.GetParam("info") as MsgUnionBuildingLevelUp;
					if (msgUnionBuildingLevelUp.building_index == UnionJuanXian.mNonPersistenLogicMember.mInfo.type)
					{
						UnionJuanXian.mNonPersistenLogicMember.mInfo.level = msgUnionBuildingLevelUp.cur_level;
						// Config key is the type's integer value times ten plus the level. For
						// example, a type value of 2 at level 3 gives key 23. Each type therefore
						// gets its own block of ten keys only while levels stay within 0 to 9.
						UnionJuanXian.mNonPersistenLogicMember.mCfg = Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)UnionJuanXian.mNonPersistenLogicMember.mInfo.type * 10 + UnionJuanXian.mNonPersistenLogicMember.mInfo.level);
						Debug.Log(UnionJuanXian.mNonPersistenLogicMember.mInfo.level + " level");
						// For each type, the name label is formatted with the new level. A
						// non-zero mJingYan in the current level's config means a next level
						// exists. In that case mNext1 shows mParm from the config at key plus one;
						// otherwise it shows "MAX". Only the hall case also writes or hides
						// mNext2.
						switch (UnionJuanXian.mNonPersistenLogicMember.mInfo.type)
						{
						case EUnionBuildingType.E_UBT_HALL:
							this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mNameAndLevel).text = string.Format(StrTable.getStr(100417u, "Code.txt"), UnionJuanXian.mNonPersistenLogicMember.mInfo.level);
							if (Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)UnionJuanXian.mNonPersistenLogicMember.mInfo.type * 10 + UnionJuanXian.mNonPersistenLogicMember.mInfo.level).mJingYan != 0)
							{
								this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mNext1).text = string.Format(StrTable.getStr(100418u, "Code.txt"), Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)UnionJuanXian.mNonPersistenLogicMember.mInfo.type * 10 + UnionJuanXian.mNonPersistenLogicMember.mInfo.level + 1).mParm);
								this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mNext2).text = string.Format(StrTable.getStr(100419u, "Code.txt"), UnionJuanXian.mNonPersistenLogicMember.mInfo.level + 1);
							}
							else
							{
								this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mNext1).text = "MAX";
								this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mNext2).gameObject.SetActive(false);
							}
							break;
						case EUnionBuildingType.E_UBT_MINE:
							this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mNameAndLevel).text = string.Format(StrTable.getStr(100420u, "Code.txt"), UnionJuanXian.mNonPersistenLogicMember.mInfo.level);
							if (Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)UnionJuanXian.mNonPersistenLogicMember.mInfo.type * 10 + UnionJuanXian.mNonPersistenLogicMember.mInfo.level).mJingYan != 0)
							{
								this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mNext1).text = string.Format(StrTable.getStr(100421u, "Code.txt"), Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)UnionJuanXian.mNonPersistenLogicMember.mInfo.type * 10 + UnionJuanXian.mNonPersistenLogicMember.mInfo.level + 1).mParm);
							}
							else
							{
								this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mNext1).text = "MAX";
							}
							break;
						case EUnionBuildingType.E_UBT_TASK:
							this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mNameAndLevel).text = string.Format(StrTable.getStr(100422u, "Code.txt"), UnionJuanXian.mNonPersistenLogicMember.mInfo.level);
							if (Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)UnionJuanXian.mNonPersistenLogicMember.mInfo.type * 10 + UnionJuanXian.mNonPersistenLogicMember.mInfo.level).mJingYan != 0)
							{
								this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mNext1).text = string.Format(StrTable.getStr(100423u, "Code.txt"), Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)UnionJuanXian.mNonPersistenLogicMember.mInfo.type * 10 + UnionJuanXian.mNonPersistenLogicMember.mInfo.level + 1).mParm);
							}
							else
							{
								this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mNext1).text = "MAX";
							}
							break;
						}
						// A zero requirement is treated as the top level. The bar shows the
						// previous level's requirement on both sides, so a previous requirement of
						// 500 shows "500/500", and the slider is set full.
						if (UnionJuanXian.mNonPersistenLogicMember.mCfg.mJingYan == 0)
						{
							int prevLevelExp = Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)UnionJuanXian.mNonPersistenLogicMember.mInfo.type * 10 + UnionJuanXian.mNonPersistenLogicMember.mInfo.level - 1).mJingYan;
							this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mCurJingYan).text = prevLevelExp + "/" + prevLevelExp;
							this.mUI2DBase.GetComponent<UISlider>(this.mUI2DBase.GameObject.transform, this.mJinDuDi).value = 1f;
						}
						else
						{
							// The slider returns to 0 here. The next UNION_JUANXIANEXP recomputes
							// its fill from curExp.
							this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mCurJingYan).text = UnionJuanXian.mNonPersistenLogicMember.mInfo.curExp + "/" + UnionJuanXian.mNonPersistenLogicMember.mCfg.mJingYan;
							this.mUI2DBase.GetComponent<UISlider>(this.mUI2DBase.GameObject.transform, this.mJinDuDi).value = 0f;
						}
					}
				}
			}
			else
			{
				// Experience path. Only curExp is updated; level and mCfg keep the values from the
				// last level-up or from Open, so the requirement compared against is the current
				// level's.
				MsgUnionBuildingInvest msgUnionBuildingInvest = evt.GetParam("info") as MsgUnionBuildingInvest;
				if (msgUnionBuildingInvest.building_index == UnionJuanXian.mNonPersistenLogicMember.mInfo.type)
				{
					UnionJuanXian.mNonPersistenLogicMember.mInfo.curExp = msgUnionBuildingInvest.building_cur_exp;
					// Same zero-requirement rule as in Open and the level-up path: the previous
					// level's requirement is shown as full, with the slider at 1.
					if (UnionJuanXian.mNonPersistenLogicMember.mCfg.mJingYan == 0)
					{
						int prevLevelExp = Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)UnionJuanXian.mNonPersistenLogicMember.mInfo.type * 10 + UnionJuanXian.mNonPersistenLogicMember.mInfo.level - 1).mJingYan;
						this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mCurJingYan).text = prevLevelExp + "/" + prevLevelExp;
						this.mUI2DBase.GetComponent<UISlider>(this.mUI2DBase.GameObject.transform, this.mJinDuDi).value = 1f;
					}
					else
					{
						this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mCurJingYan).text = UnionJuanXian.mNonPersistenLogicMember.mInfo.curExp + "/" + UnionJuanXian.mNonPersistenLogicMember.mCfg.mJingYan;
						// Fill is curExp divided by the requirement, capped at 1. For example, 40
						// of 100 gives 0.4, and 150 of 100 gives 1.5, which is capped to 1. The
						// divisor is non-zero here because the zero case took the branch above.
						this.mUI2DBase.GetComponent<UISlider>(this.mUI2DBase.GameObject.transform, this.mJinDuDi).value = ((float)UnionJuanXian.mNonPersistenLogicMember.mInfo.curExp / (float)UnionJuanXian.mNonPersistenLogicMember.mCfg.mJingYan <= 1f) ? ((float)UnionJuanXian.mNonPersistenLogicMember.mInfo.curExp / (float)UnionJuanXian.mNonPersistenLogicMember.mCfg.mJingYan) : 1f;
					}
				}
			}
			return false;
		}

		public override void Update(float deltaTime)
		{
		}

		/// <summary>
		/// Returns at once if already open, so a repeated Open neither creates a second UI nor
		/// replaces the static member. The order of the steps below matters: the member and UI
		/// exist before events are registered, mInfo is chosen before mCfg is looked up, and mCfg
		/// is set before any label reads it.
		/// </summary>
		public void Open(EUnionBuildingType info)
		{
			if (this.mState == UIModulesState.open)
			{
				return;
			}
			// A fresh member whose mInfo starts as a default MsgUnionBuildingInfo. That default
			// record is what remains if the lookup below finds no match.
			UnionJuanXian.mNonPersistenLogicMember = new UnionJuanXian.NonPersistenLogicMember();
			this.mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(this.mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
			this.mState = UIModulesState.open;
			// Registered only after the member and the UI exist, so an event arriving right away
			// finds both.
			this.RegistNonPersistenEvent();
			this.mUI2DBase.Show("");
			// Reads the building list from UnionChangJingUI's persistent member, so that list must
			// already be filled. The loop does not stop early, so if several entries share the
			// requested type, the last one wins.
			MsgUnionBuildingList mBuildList = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionChangJingUI>().mPersistenLogicMember.mBuildList;
			for (int i = 0; i < mBuildList.building_list.Count; i++)
			{
				if (mBuildList.building_list[i].type == info)
				{
					UnionJuanXian.mNonPersistenLogicMember.mInfo = mBuildList.building_list[i];
				}
			}
			// The KillEvent object and the Close button both route to back, which closes the
			// panel. The donation buttons below pass 4 instead of 0 as Bind's third argument.
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mKillEvent).gameObject, 0, new UIEventListener.VoidDelegate[]
			{
				new UIEventListener.VoidDelegate(this.back)
			}, null, null, false);
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mClose).gameObject, 0, new UIEventListener.VoidDelegate[]
			{
				new UIEventListener.VoidDelegate(this.back)
			}, null, null, false);
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mJinBiJuanXian).gameObject, 4, new UIEventListener.VoidDelegate[]
			{
				new UIEventListener.VoidDelegate(this.JinBiClick)
			}, null, null, false);
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mBaoShiJuanXian).gameObject, 4, new UIEventListener.VoidDelegate[]
			{
				new UIEventListener.VoidDelegate(this.BaoShiClick)
			}, null, null, false);
			// Looked up only after mInfo is chosen, because the key depends on both the building
			// type and its level.
			UnionJuanXian.mNonPersistenLogicMember.mCfg = Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)UnionJuanXian.mNonPersistenLogicMember.mInfo.type * 10 + UnionJuanXian.mNonPersistenLogicMember.mInfo.level);
			if (UnionJuanXian.mNonPersistenLogicMember.mCfg.mJingYan == 0)
			{
				int prevLevelExp = Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)UnionJuanXian.mNonPersistenLogicMember.mInfo.type * 10 + UnionJuanXian.mNonPersistenLogicMember.mInfo.level - 1).mJingYan;
				this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mCurJingYan).text = prevLevelExp + "/" + prevLevelExp;
				this.mUI2DBase.GetComponent<UISlider>(this.mUI2DBase.GameObject.transform, this.mJinDuDi).value = 1f;
			}
			else
			{
				this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mCurJingYan).text = UnionJuanXian.mNonPersistenLogicMember.mInfo.curExp + "/" + UnionJuanXian.mNonPersistenLogicMember.mCfg.mJingYan;
				this.mUI2DBase.GetComponent<UISlider>(this.mUI2DBase.GameObject.transform, this.mJinDuDi).value = ((float)UnionJuanXian.mNonPersistenLogicMember.mInfo.curExp / (float)UnionJuanXian.mNonPersistenLogicMember.mCfg.mJingYan <= 1f) ? ((float)UnionJuanXian.mNonPersistenLogicMember.mInfo.curExp / (float)UnionJuanXian.mNonPersistenLogicMember.mCfg.mJingYan) : 1f;
			}
			// The icon and the six reward and cost labels come from union-wide values, so they are
			// the same for every building type.
			CommonUtils.SetIcon(this.mUI2DBase.GetComponent<UISprite>(this.mUI2DBase.GameObject.transform, this.mIcon), Singleton<Union>.GetSingleton().Atlas, PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.Icon);
			this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mJinBiGetJingYan).text = "+" + Singleton<Union>.GetSingleton().JBTZAddJingyan;
			this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mJinBiGetJGongHuiBi).text = "+" + Singleton<Union>.GetSingleton().JBTZAddGongHuiBi;
			this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mJinBiHuaFei).text = Singleton<Union>.GetSingleton().JBTZXiaoHaoJB.ToString();
			this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mBaoShiGetJingYan).text = "+" + Singleton<Union>.GetSingleton().ZSTZAddJingyan;
			this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mBaoShiGetJGongHuiBi).text = "+" + Singleton<Union>.GetSingleton().ZSTZAddGongHuiBi;
			this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mBaoShiHuaFei).text = Singleton<Union>.GetSingleton().ZSTZXiaoHaoZS.ToString();
			// Finds the player's member entry by Guid and shows the remaining donations as max
			// minus today's count. For example, with a max of 5, 5 used shows "0/5" wrapped in the
			// NGUI red colour tag, and 3 used shows "2/5" in green. If no entry matches, the label
			// keeps its prefab text.
			for (int j = 0; j < PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo.Count; j++)
			{
				if (PlayState.mainPlayer.Attribute.mGuid == PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[j].Guid)
				{
					if (Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount <= PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[j].JuanXian_Today)
					{
						this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mJuanXianCount).text = string.Concat(new object[]
						{
							"[FF0000FF]",
							Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount - PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[j].JuanXian_Today,
							"/",
							Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount
						});
					}
					else
					{
						this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mJuanXianCount).text = string.Concat(new object[]
						{
							"[00FF00FF]",
							Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount - PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[j].JuanXian_Today,
							"/",
							Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount
						});
					}
				}
			}
			// The title is set only here, because OnEvent's level-up path redraws only the name
			// and next-level labels. String IDs differ per type, and the mNext1 rule is the same
			// as in OnEvent.
			switch (UnionJuanXian.mNonPersistenLogicMember.mInfo.type)
			{
			case EUnionBuildingType.E_UBT_HALL:
				this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mTitle).text = StrTable.getStr(100424u, "Code.txt");
				this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mNameAndLevel).text = string.Format(StrTable.getStr(100417u, "Code.txt"), UnionJuanXian.mNonPersistenLogicMember.mInfo.level);
				if (Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)UnionJuanXian.mNonPersistenLogicMember.mInfo.type * 10 + UnionJuanXian.mNonPersistenLogicMember.mInfo.level).mJingYan != 0)
				{
					this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mNext1).text = string.Format(StrTable.getStr(100418u, "Code.txt"), Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)UnionJuanXian.mNonPersistenLogicMember.mInfo.type * 10 + UnionJuanXian.mNonPersistenLogicMember.mInfo.level + 1).mParm);
					this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mNext2).text = string.Format(StrTable.getStr(100419u, "Code.txt"), UnionJuanXian.mNonPersistenLogicMember.mInfo.level + 1);
				}
				else
				{
					this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mNext1).text = "MAX";
				}
				break;
			case EUnionBuildingType.E_UBT_MINE:
				this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mTitle).text = StrTable.getStr(100425u, "Code.txt");
				this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mNameAndLevel).text = string.Format(StrTable.getStr(100426u, "Code.txt"), UnionJuanXian.mNonPersistenLogicMember.mInfo.level);
				if (Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)UnionJuanXian.mNonPersistenLogicMember.mInfo.type * 10 + UnionJuanXian.mNonPersistenLogicMember.mInfo.level).mJingYan != 0)
				{
					this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mNext1).text = string.Format(StrTable.getStr(100421u, "Code.txt"), Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)UnionJuanXian.mNonPersistenLogicMember.mInfo.type * 10 + UnionJuanXian.mNonPersistenLogicMember.mInfo.level + 1).mParm);
				}
				else
				{
					this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mNext1).text = "MAX";
				}
				break;
			case EUnionBuildingType.E_UBT_TASK:
				this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mTitle).text = StrTable.getStr(100427u, "Code.txt");
				this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mNameAndLevel).text = string.Format(StrTable.getStr(100428u, "Code.txt"), UnionJuanXian.mNonPersistenLogicMember.mInfo.level);
				if (Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)UnionJuanXian.mNonPersistenLogicMember.mInfo.type * 10 + UnionJuanXian.mNonPersistenLogicMember.mInfo.level).mJingYan != 0)
				{
					this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mNext1).text = string.Format(StrTable.getStr(100423u, "Code.txt"), Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel((int)UnionJuanXian.mNonPersistenLogicMember.mInfo.type * 10 + UnionJuanXian.mNonPersistenLogicMember.mInfo.level + 1).mParm);
				}
				else
				{
					this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mNext1).text = "MAX";
				}
				break;
			}
		}

		public void refreshJingYan()
		{
		}

		/// <summary>
		/// Counts today's donations from the player's member entry, defaulting to 0 when none
		/// matches. It then checks the VIP daily limit before the cost, so a player at the limit
		/// sees the limit prompt even without enough funds.
		/// </summary>
		public void JinBiClick(GameObject obj)
		{
			int donatedToday = 0;
			for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo.Count; i++)
			{
				if (PlayState.mainPlayer.Attribute.mGuid == PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].Guid)
				{
					donatedToday = PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].JuanXian_Today;
				}
			}
			if (donatedToday < Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount)
			{
				// Compares mCurJinBi with the union's JBTZXiaoHaoJB cost. Only when the player has
				// enough is a donation sent.
				if (PlayState.mainPlayer.Attribute.mCurJinBi >= Singleton<Union>.GetSingleton().JBTZXiaoHaoJB)
				{
					MsgUnionBuildingInvest msgUnionBuildingInvest = new MsgUnionBuildingInvest();
					msgUnionBuildingInvest.building_index = UnionJuanXian.mNonPersistenLogicMember.mInfo.type;
					msgUnionBuildingInvest.is_jinbi = true;
					// The message carries only the building type and is_jinbi true. The server's
					// answer arrives later as the experience and level-up events handled in
					// OnEvent.
					Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CSMsgUnionBuildingInvest, msgUnionBuildingInvest, ENetSession.ENS_C2S);
					for (int j = 0; j < PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo.Count; j++)
					{
						if (PlayState.mainPlayer.Attribute.mGuid == PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[j].Guid)
						{
							// Raises the local count without waiting for the server, so a fast
							// second click is checked against the updated count. The label is
							// redrawn with the same colour rule as in Open.
							PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[j].JuanXian_Today++;
							if (Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount <= PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[j].JuanXian_Today)
							{
								this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mJuanXianCount).text = string.Concat(new object[]
								{
									"[FF0000FF]",
									Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount - PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[j].JuanXian_Today,
									"/",
									Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount
								});
							}
							else
							{
								this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mJuanXianCount).text = string.Concat(new object[]
								{
									"[00FF00FF]",
									Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount - PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[j].JuanXian_Today,
									"/",
									Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount
								});
							}
							// Posted so other listeners can refresh their own view of the daily
							// count.
							Event countEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.UNION_JUANXIANCOUNT);
							Singleton<EventManager>.GetSingleton().PostEvent(countEvent);
						}
					}
					// Plays the particle effect on the progress bar after a donation is sent.
					CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticle).HandleCreate(null);
					// These prompts use the level and curExp held before the server's reply. The
					// first fires when the level is at or above the type's maximum.
					if (UnionJuanXian.mNonPersistenLogicMember.mInfo.level >= Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetMaxLevelByType((int)UnionJuanXian.mNonPersistenLogicMember.mInfo.type))
					{
						string buildingName = "";
						// The name is picked by separate checks per type. A type outside these
						// three leaves it as the initial value.
						if (UnionJuanXian.mNonPersistenLogicMember.mInfo.type == EUnionBuildingType.E_UBT_HALL)
						{
							buildingName = StrTable.getStr(100429u, "Code.txt");
						}
						if (UnionJuanXian.mNonPersistenLogicMember.mInfo.type == EUnionBuildingType.E_UBT_MINE)
						{
							buildingName = StrTable.getStr(100430u, "Code.txt");
						}
						if (UnionJuanXian.mNonPersistenLogicMember.mInfo.type == EUnionBuildingType.E_UBT_TASK)
						{
							buildingName = StrTable.getStr(100431u, "Code.txt");
						}
						Event maxLevelEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
						maxLevelEvent.AddParam("MSG", string.Format(StrTable.getStr(100432u, "Code.txt"), buildingName));
						Singleton<EventManager>.GetSingleton().PostEvent(maxLevelEvent);
					}
					else if (UnionJuanXian.mNonPersistenLogicMember.mInfo.type != EUnionBuildingType.E_UBT_HALL && UnionJuanXian.mNonPersistenLogicMember.mInfo.level >= PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.Level && UnionJuanXian.mNonPersistenLogicMember.mInfo.curExp >= UnionJuanXian.mNonPersistenLogicMember.mCfg.mJingYan)
					{
						string buildingName = "";
						if (UnionJuanXian.mNonPersistenLogicMember.mInfo.type == EUnionBuildingType.E_UBT_HALL)
						{
							buildingName = StrTable.getStr(100429u, "Code.txt");
						}
						if (UnionJuanXian.mNonPersistenLogicMember.mInfo.type == EUnionBuildingType.E_UBT_MINE)
						{
							buildingName = StrTable.getStr(100430u, "Code.txt");
						}
						if (UnionJuanXian.mNonPersistenLogicMember.mInfo.type == EUnionBuildingType.E_UBT_TASK)
						{
							buildingName = StrTable.getStr(100431u, "Code.txt");
						}
						Event overHallLevelEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
						overHallLevelEvent.AddParam("MSG", string.Format(StrTable.getStr(100433u, "Code.txt"), buildingName));
						Singleton<EventManager>.GetSingleton().PostEvent(overHallLevelEvent);
					}
				}
				else
				{
					// Shows the shortfall message with the required cost, at depth Level_1920 so
					// it sits above this panel's Level_1910.
					CommonUtils.JinBiLackMsg(Singleton<Union>.GetSingleton().JBTZXiaoHaoJB, UI2DBase.DepthLevel.Level_1920);
				}
			}
			else
			{
				// Daily limit reached: only a short prompt is posted, and no message is sent.
				Event limitEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
				limitEvent.AddParam("MSG", StrTable.getStr(100434u, "Code.txt"));
				Singleton<EventManager>.GetSingleton().PostEvent(limitEvent);
			}
		}

		/// <summary>
		/// Same daily-limit check as JinBiClick. The balance check uses GetAllRMB against
		/// ZSTZXiaoHaoZS, and then one of three paths follows: a confirm box, a direct send, or an
		/// offer to open the VIP pay UI.
		/// </summary>
		public void BaoShiClick(GameObject obj)
		{
			int donatedToday = 0;
			for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo.Count; i++)
			{
				if (PlayState.mainPlayer.Attribute.mGuid == PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].Guid)
				{
					donatedToday = PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].JuanXian_Today;
				}
			}
			if (donatedToday < Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount)
			{
				if (PlayState.mainPlayer.Attribute.GetAllRMB() >= Singleton<Union>.GetSingleton().ZSTZXiaoHaoZS)
				{
					// Confirm box path. mCurRMB alone is below the cost, the GetAllRMB total
					// covers it, and CurUsRDTips is set. When CurUsRDTips is off, the same case
					// skips the box and sends directly.
					if (PlayState.mainPlayer.Attribute.mCurRMB < Singleton<Union>.GetSingleton().ZSTZXiaoHaoZS && PlayState.mainPlayer.Attribute.GetAllRMB() >= Singleton<Union>.GetSingleton().ZSTZXiaoHaoZS && PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
					{
						// The third argument is the cost and the fourth is the part not covered by
						// mCurRMB. For example, a cost of 50 with mCurRMB 30 passes 20. The box is
						// shown at Level_5000.
						Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(StrTable.getStr(100026u, "Code.txt"), Singleton<Union>.GetSingleton().ZSTZXiaoHaoZS, Singleton<Union>.GetSingleton().ZSTZXiaoHaoZS - PlayState.mainPlayer.Attribute.mCurRMB, StrTable.getStr(100096u, "Code.txt"), StrTable.getStr(100176u, "Code.txt"), delegate(UI2DBase self)
						{
							Singleton<MsgBox>.GetSingleton().Hide(self);
						}, delegate(UI2DBase self)
						{
							// Confirm delegate. It runs only when the player accepts, and then
							// repeats the direct-send steps below before hiding the box.
							MsgUnionBuildingInvest msgUnionBuildingInvest = new MsgUnionBuildingInvest();
							msgUnionBuildingInvest.building_index = UnionJuanXian.mNonPersistenLogicMember.mInfo.type;
							msgUnionBuildingInvest.is_jinbi = false;
							Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CSMsgUnionBuildingInvest, msgUnionBuildingInvest, ENetSession.ENS_C2S);
							for (int j = 0; j < PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo.Count; j++)
							{
								if (PlayState.mainPlayer.Attribute.mGuid == PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[j].Guid)
								{
									PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[j].JuanXian_Today++;
									if (Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount <= PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[j].JuanXian_Today)
									{
										this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mJuanXianCount).text = string.Concat(new object[]
										{
											"[FF0000FF]",
											Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount - PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[j].JuanXian_Today,
											"/",
											Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount
										});
									}
									else
									{
										this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mJuanXianCount).text = string.Concat(new object[]
										{
											"[00FF00FF]",
											Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount - PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[j].JuanXian_Today,
											"/",
											Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount
										});
									}
									Event countEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.UNION_JUANXIANCOUNT);
									Singleton<EventManager>.GetSingleton().PostEvent(countEvent);
								}
							}
							if (UnionJuanXian.mNonPersistenLogicMember.mInfo.level >= Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetMaxLevelByType((int)UnionJuanXian.mNonPersistenLogicMember.mInfo.type))
							{
								string buildingName = "";
								if (UnionJuanXian.mNonPersistenLogicMember.mInfo.type == EUnionBuildingType.E_UBT_HALL)
								{
									buildingName = StrTable.getStr(100429u, "Code.txt");
								}
								if (UnionJuanXian.mNonPersistenLogicMember.mInfo.type == EUnionBuildingType.E_UBT_MINE)
								{
									buildingName = StrTable.getStr(100430u, "Code.txt");
								}
								if (UnionJuanXian.mNonPersistenLogicMember.mInfo.type == EUnionBuildingType.E_UBT_TASK)
								{
									buildingName = StrTable.getStr(100431u, "Code.txt");
								}
								Event maxLevelEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
								maxLevelEvent.AddParam("MSG", string.Format(StrTable.getStr(100432u, "Code.txt"), buildingName));
								Singleton<EventManager>.GetSingleton().PostEvent(maxLevelEvent);
							}
							else if (UnionJuanXian.mNonPersistenLogicMember.mInfo.type != EUnionBuildingType.E_UBT_HALL && UnionJuanXian.mNonPersistenLogicMember.mInfo.level >= PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.Level && UnionJuanXian.mNonPersistenLogicMember.mInfo.curExp >= UnionJuanXian.mNonPersistenLogicMember.mCfg.mJingYan)
							{
								string buildingName = "";
								if (UnionJuanXian.mNonPersistenLogicMember.mInfo.type == EUnionBuildingType.E_UBT_HALL)
								{
									buildingName = StrTable.getStr(100429u, "Code.txt");
								}
								if (UnionJuanXian.mNonPersistenLogicMember.mInfo.type == EUnionBuildingType.E_UBT_MINE)
								{
									buildingName = StrTable.getStr(100430u, "Code.txt");
								}
								if (UnionJuanXian.mNonPersistenLogicMember.mInfo.type == EUnionBuildingType.E_UBT_TASK)
								{
									buildingName = StrTable.getStr(100431u, "Code.txt");
								}
								Event overHallLevelEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
								overHallLevelEvent.AddParam("MSG", string.Format(StrTable.getStr(100433u, "Code.txt"), buildingName));
								Singleton<EventManager>.GetSingleton().PostEvent(overHallLevelEvent);
							}
							// Hides the box after the donation is sent and the prompts are posted.
							Singleton<MsgBox>.GetSingleton().Hide(self);
						}, delegate(UI2DBase self)
						{
							Singleton<MsgBox>.GetSingleton().Hide(self);
						}, delegate(UI2DBase self)
						{
							// The fourth delegate flips CurUsRDTips, which decides whether later
							// clicks in this case show the box again.
							PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
						}, true, null, true, UI2DBase.DepthLevel.Level_5000);
					}
					else
					{
						// Direct path. It repeats JinBiClick's send, count update, count event and
						// two prompts, with is_jinbi false.
						MsgUnionBuildingInvest msgUnionBuildingInvest = new MsgUnionBuildingInvest();
						msgUnionBuildingInvest.building_index = UnionJuanXian.mNonPersistenLogicMember.mInfo.type;
						msgUnionBuildingInvest.is_jinbi = false;
						Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CSMsgUnionBuildingInvest, msgUnionBuildingInvest, ENetSession.ENS_C2S);
						for (int j = 0; j < PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo.Count; j++)
						{
							if (PlayState.mainPlayer.Attribute.mGuid == PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[j].Guid)
							{
								PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[j].JuanXian_Today++;
								// Same colour rule as Open. The label turns red once the raised
								// count reaches the VIP max.
								if (Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount <= PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[j].JuanXian_Today)
								{
									this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mJuanXianCount).text = string.Concat(new object[]
									{
										"[FF0000FF]",
										Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount - PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[j].JuanXian_Today,
										"/",
										Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount
									});
								}
								else
								{
									this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mJuanXianCount).text = string.Concat(new object[]
									{
										"[00FF00FF]",
										Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount - PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[j].JuanXian_Today,
										"/",
										Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mUnionDonationMaxCount
									});
								}
								Event countEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.UNION_JUANXIANCOUNT);
								Singleton<EventManager>.GetSingleton().PostEvent(countEvent);
							}
						}
						// Same prompt order as JinBiClick: the maximum-level prompt first, then
						// the non-hall prompt that compares against the union's level.
						if (UnionJuanXian.mNonPersistenLogicMember.mInfo.level >= Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetMaxLevelByType((int)UnionJuanXian.mNonPersistenLogicMember.mInfo.type))
						{
							string buildingName = "";
							if (UnionJuanXian.mNonPersistenLogicMember.mInfo.type == EUnionBuildingType.E_UBT_HALL)
							{
								buildingName = StrTable.getStr(100429u, "Code.txt");
							}
							if (UnionJuanXian.mNonPersistenLogicMember.mInfo.type == EUnionBuildingType.E_UBT_MINE)
							{
								buildingName = StrTable.getStr(100430u, "Code.txt");
							}
							if (UnionJuanXian.mNonPersistenLogicMember.mInfo.type == EUnionBuildingType.E_UBT_TASK)
							{
								buildingName = StrTable.getStr(100431u, "Code.txt");
							}
							Event maxLevelEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
							maxLevelEvent.AddParam("MSG", string.Format(StrTable.getStr(100432u, "Code.txt"), buildingName));
							Singleton<EventManager>.GetSingleton().PostEvent(maxLevelEvent);
						}
						else if (UnionJuanXian.mNonPersistenLogicMember.mInfo.type != EUnionBuildingType.E_UBT_HALL && UnionJuanXian.mNonPersistenLogicMember.mInfo.level >= PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.Level && UnionJuanXian.mNonPersistenLogicMember.mInfo.curExp >= UnionJuanXian.mNonPersistenLogicMember.mCfg.mJingYan)
						{
							string buildingName = "";
							if (UnionJuanXian.mNonPersistenLogicMember.mInfo.type == EUnionBuildingType.E_UBT_HALL)
							{
								buildingName = StrTable.getStr(100429u, "Code.txt");
							}
							if (UnionJuanXian.mNonPersistenLogicMember.mInfo.type == EUnionBuildingType.E_UBT_MINE)
							{
								buildingName = StrTable.getStr(100430u, "Code.txt");
							}
							if (UnionJuanXian.mNonPersistenLogicMember.mInfo.type == EUnionBuildingType.E_UBT_TASK)
							{
								buildingName = StrTable.getStr(100431u, "Code.txt");
							}
							Event overHallLevelEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
							overHallLevelEvent.AddParam("MSG", string.Format(StrTable.getStr(100433u, "Code.txt"), buildingName));
							Singleton<EventManager>.GetSingleton().PostEvent(overHallLevelEvent);
						}
					}
				}
				else
				{
					// GetAllRMB is below the cost. The box shows the cost formatted into a message
					// and offers to open the VIP UI.
					Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026u, "Code.txt"), string.Format(StrTable.getStr(100435u, "Code.txt"), Singleton<Union>.GetSingleton().ZSTZXiaoHaoZS), "", StrTable.getStr(100096u, "Code.txt"), StrTable.getStr(100099u, "Code.txt"), delegate(UI2DBase self)
					{
						Singleton<MsgBox>.GetSingleton().Hide(self);
					}, delegate(UI2DBase self)
					{
						// Accepting hides the box and posts EN_OPEN_VIP_UI with VIPUIType.PAY. It
						// then closes this panel, which unregisters its events and clears the
						// static member.
						Singleton<MsgBox>.GetSingleton().Hide(self);
						Event vipEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
						vipEvent.AddParam("type", VIPUIType.PAY);
						Singleton<EventManager>.GetSingleton().PostEvent(vipEvent);
						Singleton<MsgBox>.GetSingleton().Hide(self);
						this.Close();
					}, delegate(UI2DBase self)
					{
						Singleton<MsgBox>.GetSingleton().Hide(self);
					}, null, false, UI2DBase.DepthLevel.Level_5000, NGUIText.Alignment.Left, "");
				}
			}
			else
			{
				Event limitEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
				limitEvent.AddParam("MSG", StrTable.getStr(100434u, "Code.txt"));
				Singleton<EventManager>.GetSingleton().PostEvent(limitEvent);
			}
		}

		/// <summary>
		/// Shared handler for the KillEvent object and the Close button.
		/// </summary>
		private void back(GameObject obj)
		{
			this.Close();
		}

		/// <summary>
		/// Prefab name passed to Create2DUI in Open.
		/// </summary>
		private string mUIName = "GongHuiJianSheJuanXian";

		/// <summary>
		/// The path fields below are child paths under the panel's root transform, passed to
		/// GetTransform and GetComponent. Renaming a child in the prefab means updating the
		/// matching path here.
		/// </summary>
		private string mKillEvent = "KillEvent";

		private string mClose = "Back/Close";

		private string mTitle = "Back/Title";

		private string mNext1 = "Back/UP/Next1";

		private string mNext2 = "Back/UP/Next2";

		private string mNameAndLevel = "Back/UP/NameAndLevel";

		private string mJuanXianCount = "Back/UP/JuanXianCount";

		/// <summary>
		/// The UISlider whose value shows experience progress, from 0 to 1.
		/// </summary>
		private string mJinDuDi = "Back/UP/JinDuDi";

		/// <summary>
		/// Label under the slider that shows curExp over the requirement, or the previous
		/// requirement twice at the top level.
		/// </summary>
		private string mCurJingYan = "Back/UP/JinDuDi/Num";

		private string mIcon = "Back/UP/Icon";

		private string mJinBiGetJingYan = "Back/Down/JinBiJuanXian/ExpNumber";

		private string mJinBiGetJGongHuiBi = "Back/Down/JinBiJuanXian/GongHuiBiNumber";

		private string mJinBiHuaFei = "Back/Down/JinBiJuanXian/XiaoHaoNumber";

		/// <summary>
		/// Clickable object bound to JinBiClick in Open.
		/// </summary>
		private string mJinBiJuanXian = "Back/Down/JinBiJuanXian/JuanXian";

		private string mBaoShiGetJingYan = "Back/Down/BaoShiJuanXian/ExpNumber";

		private string mBaoShiGetJGongHuiBi = "Back/Down/BaoShiJuanXian/GongHuiBiNumber";

		private string mBaoShiHuaFei = "Back/Down/BaoShiJuanXian/XiaoHaoNumber";

		/// <summary>
		/// Clickable object bound to BaoShiClick in Open.
		/// </summary>
		private string mBaoShiJuanXian = "Back/Down/BaoShiJuanXian/JuanXian";

		/// <summary>
		/// Particle object played by JinBiClick after a donation is sent.
		/// </summary>
		private string mParticle = "Back/UP/JinDuDi/Particle";

		/// <summary>
		/// Static, so all instances share it. It is set in Open and nulled in Close, and OnEvent,
		/// the click handlers and the BaoShiClick confirm delegate all read it.
		/// </summary>
		public static UnionJuanXian.NonPersistenLogicMember mNonPersistenLogicMember;

		/// <summary>
		/// Created in Init and nulled in UnInit. The two building events are registered on it only
		/// while the panel is open.
		/// </summary>
		private EventReceiver mEventReceiver;

		/// <summary>
		/// Per-open state for the building being shown. Open creates it and Close discards it.
		/// </summary>
		public class NonPersistenLogicMember
		{
			public void Destory()
			{
			}

			/// <summary>
			/// Config for mInfo's current level, looked up by type times ten plus level. A zero
			/// mJingYan is read as the top level throughout.
			/// </summary>
			public GongHuiBuildCfg mCfg;

			public UILabel LeiRong;

			/// <summary>
			/// Starts as a default record, so Open still has a value when no list entry matches the
			/// requested type.
			/// </summary>
			public MsgUnionBuildingInfo mInfo = new MsgUnionBuildingInfo();
		}
	}
}
