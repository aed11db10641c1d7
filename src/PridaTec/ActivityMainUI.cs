/*
 * Drives an activity screen: Init subscribes one EventReceiver to a fixed set of events and routes
 * them to OnEvent, Open builds the 2D UI and asks the server for activity status, and Close
 * destroys the UI and resets every per-session collection and counter. OnEvent does nothing unless
 * mState is open, so events that arrive before Open or after Close are ignored rather than
 * touching destroyed widgets. Many handlers respond by re-sending a query to the server or by
 * posting short prompt events through the shared EventManager instead of drawing text themselves.
 * Init must run before Open, and UnInit must run after Init because it uses the receiver Init
 * creates.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using NetProto;
using UnityEngine;
namespace PridaTec
{
	public partial class ActivityMainUI
	{
		/// <summary>
		/// Adds only this screen's prefab name to the caller's list, so the prefab can be loaded
		/// before Open calls Create2DUI with the same mUIName.
		/// </summary>
		public void GetPreLoadPrefab(ref List<string> allPrefabsName)
		{
			allPrefabsName.Add(mUIName);
		}
		
		/// <summary>
		/// Only creates the receiver and subscribes, building no widgets; the event names
		/// registered here must be kept identical to the list UnInit unregisters.
		/// </summary>
		public void Init()
		{
			mState = UIModulesState.init;
			// Every subscribed event is routed to OnEvent, which filters on mState, so the
			// subscriptions can stay in place while the UI is closed.
			eventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
			
			eventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_BUYZUANSHI_UPDATE);
			eventReceiver.RegisterEvent(EEventName.EN_REFRESH_QFLB);
			eventReceiver.RegisterEvent(EEventName.EN_REFRESH_QFLB_BUY_SUCCESS);
			eventReceiver.RegisterEvent(EEventName.EN_REFRESH_XSDH);
			eventReceiver.RegisterEvent(EEventName.EN_REFRESH_XSDH_DH_SUCCESS);
			eventReceiver.RegisterEvent(EEventName.EN_REFRESH_MRLC);
			eventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_RMB_UPDATE);
			eventReceiver.RegisterEvent(EEventName.EN_REFRESH_MRLC_LQ_SUCCESS);
			eventReceiver.RegisterEvent(EEventName.EN_REFRESH_XHFL);
			eventReceiver.RegisterEvent(EEventName.EN_REFRESH_XHFL_LQ_SUCCESS);
			eventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_TODAY_CHONG_ZHI_RMB_UPDATE);
			eventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_TODAY_COST_ZUAN_SHI_UPDATE);
			eventReceiver.RegisterEvent(EEventName.EN_REFRESH_ACTIVITY_UI);
			eventReceiver.RegisterEvent(EEventName.EN_REFRESH_DCFL);
			eventReceiver.RegisterEvent(EEventName.EN_REFRESH_MDLJCZ);
			eventReceiver.RegisterEvent(EEventName.EN_REFRESH_JTFL);
			eventReceiver.RegisterEvent(EEventName.EN_ACT_REFRESH_RANK_PAY_CHARGE);
			eventReceiver.RegisterEvent(EEventName.EN_ACT_REFRESH_CALLWUJIANG_GETAWRAD);
			eventReceiver.RegisterEvent(EEventName.EN_ACT_REFRESH_CALLWUJIANG_GETAWRAD_STATE);
			eventReceiver.RegisterEvent(EEventName.EN_ACT_REFRESH_VIP_AWARD);
			eventReceiver.RegisterEvent(EEventName.EN_ACT_REFRESH_SINGLECHARGE_SELECTARAWD);
			eventReceiver.RegisterEvent(EEventName.EN_ACT_REFRESH_BUYAPPOINTGOODS);
			eventReceiver.RegisterEvent(EEventName.EN_REFRESH_MDLJXF);
			eventReceiver.RegisterEvent(EEventName.EN_REFRESH_MAGICBOX);
			eventReceiver.RegisterEvent(EEventName.EN_REFRESH_PRIZE);
			eventReceiver.RegisterEvent(EEventName.EN_REFRESH_WASHCARD);
		}
		
		public void UnInit()
		{
			// Sets the state first so that OnEvent ignores any event delivered while
			// unsubscribing; it does not call Close, so any widgets still open are left as they
			// are.
			mState = UIModulesState.unInit;
			eventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_BUYZUANSHI_UPDATE);
			eventReceiver.UnregisterEvent(EEventName.EN_REFRESH_QFLB);
			eventReceiver.UnregisterEvent(EEventName.EN_REFRESH_QFLB_BUY_SUCCESS);
			eventReceiver.UnregisterEvent(EEventName.EN_REFRESH_XSDH);
			eventReceiver.UnregisterEvent(EEventName.EN_REFRESH_XSDH_DH_SUCCESS);
			eventReceiver.UnregisterEvent(EEventName.EN_REFRESH_MRLC);
			eventReceiver.UnregisterEvent(EEventName.EN_REFRESH_MRLC_LQ_SUCCESS);
			eventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_RMB_UPDATE);
			eventReceiver.UnregisterEvent(EEventName.EN_REFRESH_XHFL);
			eventReceiver.UnregisterEvent(EEventName.EN_REFRESH_XHFL_LQ_SUCCESS);
			eventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_TODAY_CHONG_ZHI_RMB_UPDATE);
			eventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_TODAY_COST_ZUAN_SHI_UPDATE);
			eventReceiver.UnregisterEvent(EEventName.EN_REFRESH_ACTIVITY_UI);
			eventReceiver.UnregisterEvent(EEventName.EN_REFRESH_DCFL);
			eventReceiver.UnregisterEvent(EEventName.EN_REFRESH_MDLJCZ);
			eventReceiver.UnregisterEvent(EEventName.EN_REFRESH_JTFL);
			eventReceiver.UnregisterEvent(EEventName.EN_ACT_REFRESH_RANK_PAY_CHARGE);
			eventReceiver.UnregisterEvent(EEventName.EN_ACT_REFRESH_CALLWUJIANG_GETAWRAD);
			eventReceiver.UnregisterEvent(EEventName.EN_ACT_REFRESH_CALLWUJIANG_GETAWRAD_STATE);
			eventReceiver.UnregisterEvent(EEventName.EN_ACT_REFRESH_VIP_AWARD);
			eventReceiver.UnregisterEvent(EEventName.EN_ACT_REFRESH_SINGLECHARGE_SELECTARAWD);
			eventReceiver.UnregisterEvent(EEventName.EN_ACT_REFRESH_BUYAPPOINTGOODS);
			eventReceiver.UnregisterEvent(EEventName.EN_REFRESH_MDLJXF);
			eventReceiver.UnregisterEvent(EEventName.EN_REFRESH_MAGICBOX);
			eventReceiver.UnregisterEvent(EEventName.EN_REFRESH_PRIZE);
			eventReceiver.UnregisterEvent(EEventName.EN_REFRESH_WASHCARD);
		}
		
		/// <summary>
		/// Dispatches on the event name and reads its payload with GetParam; it returns true in
		/// every case, including when the screen is not open and nothing is done.
		/// </summary>
		private bool OnEvent(Event evt)
		{
			if(mState == UIModulesState.open)
			{
				EEventName eName = evt.GetName();
				switch(eName)
				{
                    case EEventName.EN_MAINPLAYER_REALRMB_UPDATE:
					{
						break;
					}
				    case EEventName.EN_MAINPLAYER_BUYZUANSHI_UPDATE:
					{
						// Chooses by the tab currently selected: if it is first-charge the whole
						// page is rebuilt, otherwise only the first-charge tip is updated; in both
						// cases the three-day recharge view is refreshed afterwards.
						ActivityType type = mCurSelType.type;
						switch(type)
						{
						case ActivityType.ACT_1ST_CHONGZHI:
						{
							Refresh();
							break;
						}
						default:
						{
							Update1stTip();
						    break;
						}
						}	
						Refresh3DayChongZhi();
						break;
					}
					case EEventName.EN_REFRESH_QFLB:
					{
						CCMsgRequestQuanFuXianGouLiBaoInfo_Ret msg = evt.GetParam("Info") as CCMsgRequestQuanFuXianGouLiBaoInfo_Ret;
						RefreshQFLB(msg);
						break;
					}
					case EEventName.EN_REFRESH_QFLB_BUY_SUCCESS:
					{
						// Convert.ToInt32 accepts any boxed numeric or numeric string payload,
						// unlike a direct cast.
						int ID = Convert.ToInt32(evt.GetParam("ID"));
						int subID = Convert.ToInt32(evt.GetParam("subID"));
						// A null result means no gift items are built for this subID, so the
						// handler posts nothing.
						Dictionary<GameObject, QFLB_Item> temp = GetQFLB_Buy(subID);
						if (temp == null)
						{
							break;
						}
						foreach(var item in temp)
						{
							// Only the first item whose mID matches gets a prompt, which shows the
							// item's name with a count of 1.
							if (item.Value.mID == ID)
							{
								
								Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
								evt1.AddParam("MSG", CommonUtils.GetGoodsOrEquipColorText(item.Value.mOriName, 1));
								Singleton<EventManager>.GetSingleton().PostEvent(evt1);
								break;
							}	
						}
						break;
					}
					case EEventName.EN_REFRESH_XSDH:
					{
						CCMsgRequestXianShiDuiHuanInfo_Ret msg = evt.GetParam("Info") as CCMsgRequestXianShiDuiHuanInfo_Ret;
						RefreshXSDH(msg);
						break;
					}
					case EEventName.EN_REFRESH_XSDH_DH_SUCCESS:
					{
						int ID = Convert.ToInt32(evt.GetParam("ID"));
						int subID = Convert.ToInt32(evt.GetParam("subID"));
						Dictionary<GameObject, XSDH_Item> temp = GetXSDH_DuiHuan(subID);
						if (temp == null)
						{
							break;
						}
						foreach(var item in temp)
						{
							if (item.Value.mID == ID)
							{
								// The remaining count is lowered locally and written to the label
								// as the string-table prefix followed by the new number, so the UI
								// changes without waiting for a server refresh.
								item.Value.mRestCount--;
								item.Value.mItem.transform.FindChild(mXSDH_WuPing_RestCount).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100109) + item.Value.mRestCount.ToString();
								// Items whose mCount is zero or less keep the updated label but
								// post no prompts.
								if (item.Value.mCount <= 0)
								{
									break;
								}
								// Two prompts are queued in order: a fixed string-table message,
								// then the item's name shown with mCount.
								Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
								evt1.AddParam("MSG",StrTable.getStr(100116));
								Singleton<EventManager>.GetSingleton().PostEvent(evt1);
								
								evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
								evt1.AddParam("MSG", CommonUtils.GetGoodsOrEquipColorText(item.Value.mOriName, item.Value.mCount));
								Singleton<EventManager>.GetSingleton().PostEvent(evt1);
								break;
							}	
						}
						break;
					}
					case EEventName.EN_MAINPLAYER_TODAY_CHONG_ZHI_RMB_UPDATE:
					{
						// Rather than changing anything locally, asks the server again for daily
						// recharge award info; the request has a null payload.
						Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgQueryDailyChongZhiAwardInfo, null, ENetSession.ENS_C2S);
						break;
					}
					case EEventName.EN_REFRESH_MRLC:
					{
						CCMsgQueryDailyChongZhiAwardInfo_Ret msg = evt.GetParam("Info") as CCMsgQueryDailyChongZhiAwardInfo_Ret;
						RefreshMRLC(msg);
						break;
					}
					case EEventName.EN_REFRESH_MRLC_LQ_SUCCESS:
					{
						CCMsgAwardDailyChongZhiAward msg = evt.GetParam("Info") as CCMsgAwardDailyChongZhiAward;
						// The claim reply is matched to an award row by comparing the row mID with
						// msg.rmbChongZhiReq; only the first matching row is handled.
						foreach(var item in mMRLC_LingQuID)
						{
							if (item.Value.mID == msg.rmbChongZhiReq)
							{
								// Re-queries award info so claim states come from the server, then
								// posts a general prompt followed by one prompt per reward.
								Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgQueryDailyChongZhiAwardInfo, null, ENetSession.ENS_C2S);
								Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
								evt1.AddParam("MSG", StrTable.getStr(100117));
								Singleton<EventManager>.GetSingleton().PostEvent(evt1);
								foreach(var rewardItem in item.Value.mWuPings)
								{
									// Rewards with a count of zero or less produce no prompt.
									if(rewardItem.Value.mCount > 0)
									{
										// The reward's mOriName is compared with string-table
										// entries 100076 and 100048 to choose the RMB or JinBi
										// formatter; any other name uses the goods formatter with
										// name and count.
										if(StrTable.getStr(100076) == rewardItem.Value.mOriName)
										{
											Event evt2 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
											evt2.AddParam("MSG", CommonUtils.GetRMBColorText(rewardItem.Value.mCount));
											Singleton<EventManager>.GetSingleton().PostEvent(evt2);										
										}
										else if(StrTable.getStr(100048) == rewardItem.Value.mOriName)
										{
											Event evt2 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
											evt2.AddParam("MSG", CommonUtils.GetJinBiColorText(rewardItem.Value.mCount));
											Singleton<EventManager>.GetSingleton().PostEvent(evt2);												
										}
										else
										{
										    Event evt2 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
											evt2.AddParam("MSG", CommonUtils.GetGoodsOrEquipColorText(rewardItem.Value.mOriName, rewardItem.Value.mCount));
											Singleton<EventManager>.GetSingleton().PostEvent(evt2);												
										}
									}
								}
								break;
							}	
						}
						break;
					}
					case EEventName.EN_REFRESH_XHFL:
					{
						CCMsgQueryDailyUseZuanShiAwardInfo_Ret msg = evt.GetParam("Info") as CCMsgQueryDailyUseZuanShiAwardInfo_Ret;
						RefreshXHFL(msg);
						break;
					}
					case EEventName.EN_REFRESH_XHFL_LQ_SUCCESS:
					{
						CCMsgAwardDailyUseZuanShiAward msg = evt.GetParam("Info") as CCMsgAwardDailyUseZuanShiAward;
						foreach(var item in mXHFL_LingQuID)
						{
							// Same flow as the recharge claim above, but the row is matched on
							// msg.rmbCost and the daily ZuanShi-use award info is queried again.
							if (item.Value.mID == msg.rmbCost)
							{
								Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgQueryDailyUseZuanShiAwardInfo, null, ENetSession.ENS_C2S);
								Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
								evt1.AddParam("MSG", StrTable.getStr(100117));
								Singleton<EventManager>.GetSingleton().PostEvent(evt1);
								foreach(var rewardItem in item.Value.mWuPings)
								{
								
									if(rewardItem.Value.mCount > 0)
									{
										if(StrTable.getStr(100076) == rewardItem.Value.mOriName)
										{
											Event evt2 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
											evt2.AddParam("MSG", CommonUtils.GetRMBColorText(rewardItem.Value.mCount));
											Singleton<EventManager>.GetSingleton().PostEvent(evt2);										
										}
										else if(StrTable.getStr(100048) == rewardItem.Value.mOriName)
										{
											Event evt2 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
											evt2.AddParam("MSG", CommonUtils.GetJinBiColorText(rewardItem.Value.mCount));
											Singleton<EventManager>.GetSingleton().PostEvent(evt2);												
										}
										else
										{
										    Event evt2 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
											evt2.AddParam("MSG", CommonUtils.GetGoodsOrEquipColorText(rewardItem.Value.mOriName, rewardItem.Value.mCount));
											Singleton<EventManager>.GetSingleton().PostEvent(evt2);												
										}
									}
								}
								break;
							}	
						}
						break;
					}
					case EEventName.EN_MAINPLAYER_TODAY_COST_ZUAN_SHI_UPDATE:
					{
						// A change in today's ZuanShi spending only triggers a fresh server query
						// for the matching award info.
						Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgQueryDailyUseZuanShiAwardInfo, null, ENetSession.ENS_C2S);
						break;
					}
					case EEventName.EN_MAINPLAYER_RMB_UPDATE:
					{
						RefreshVipCanBuyItem();
						break;
					}
					case EEventName.EN_REFRESH_ACTIVITY_UI:
					{
						// Rebuilds the activity panels as a whole rather than a single tab.
						ReInitPanels();
						break;
					}
					case EEventName.EN_REFRESH_DCFL:
					{
						CCMsgQuerySingleChognZhiInfo_Ret msg = evt.GetParam("Info") as CCMsgQuerySingleChognZhiInfo_Ret;
						RefreshDCFL(msg);
						break;
					}
					case EEventName.EN_REFRESH_MDLJCZ:
					{
						// After the claimed subID's view is refreshed, the lobby activity hint is
						// set from IsCanGainActivity, and then the tip of every key in the award
						// dictionary is updated, not only the tip for this subID.
						int subID = Convert.ToInt32(evt.GetParam("SubID"));
						RefreshMulitDayChongZhiGetAward(subID);   
						Singleton<UIModulesManager>.GetSingleton().DaTingMainUISystem.SetActivityTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsCanGainActivity());
						foreach (var item in Singleton<ActivityPropertyMgr>.GetSingleton().mMulitDayChongZhiLimitAward)
					    {
				    		UpdateMulityDayTip(item.Key);
					    }
						break;
					}
					case EEventName.EN_REFRESH_JTFL:
					{
						int subID = Convert.ToInt32(evt.GetParam("SubID"));
						RefreshJiTianFanLiGetAward(subID); 
						Singleton<UIModulesManager>.GetSingleton().DaTingMainUISystem.SetActivityTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsCanGainActivity());
						foreach (var item in Singleton<ActivityPropertyMgr>.GetSingleton().mJiTianFanLiLimitAward)
					    {
				    		UpdateJiTianFanLiTip(item.Key);
					    }
						break;
					}
					case EEventName.EN_ACT_REFRESH_RANK_PAY_CHARGE:
					{
						// The Type payload is unboxed with a direct cast, so it must be stored as
						// a boxed ActivityType; SubID goes through Convert.ToInt32.
						RefreshPayOrChargeRank((ActivityType)evt.GetParam("Type"), Convert.ToInt32(evt.GetParam("SubID")));
					    break;
					}
					case EEventName.EN_ACT_REFRESH_CALLWUJIANG_GETAWRAD:
					{
						int subID = Convert.ToInt32(evt.GetParam("SubID"));
						RefreshCallWuJiangGetAward(subID); 
						Singleton<UIModulesManager>.GetSingleton().DaTingMainUISystem.SetActivityTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsCanGainActivity());
						break;
					}
					case EEventName.EN_ACT_REFRESH_CALLWUJIANG_GETAWRAD_STATE:
					{
						int subID = Convert.ToInt32(evt.GetParam("SubID"));
						// The panel is refreshed only if one was built for this subID, but the tip
						// and the lobby hint are updated in either case.
						if (mCallWuJiangPlane.ContainsKey(subID))
						{
							mCallWuJiangPlane[subID].RefreshLingQuStatus();
						}
						UpdateCallWuJiangGetAwardTip(subID);
						Singleton<UIModulesManager>.GetSingleton().DaTingMainUISystem.SetActivityTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsCanGainActivity());
						break;
					}
					case EEventName.EN_ACT_REFRESH_VIP_AWARD:
					{
						int subID = Convert.ToInt32(evt.GetParam("SubID"));
						RefreshVIPAward(subID); 
						Singleton<UIModulesManager>.GetSingleton().DaTingMainUISystem.SetActivityTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsCanGainActivity());
						// The same refresh-then-update-all-tips pattern as the multi-day recharge
						// case, here over the VIP award dictionary.
						foreach (var item in Singleton<ActivityPropertyMgr>.GetSingleton().mVIPAwardInfo)
					    {
				    		UpdateVIPAwardTip(item.Key);
					    }
						break;
					}
					case EEventName.EN_ACT_REFRESH_SINGLECHARGE_SELECTARAWD:
					{
						int subID = Convert.ToInt32(evt.GetParam("SubID"));
						RefreshSingleChargeSelectAward(subID); 
						Singleton<UIModulesManager>.GetSingleton().DaTingMainUISystem.SetActivityTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsCanGainActivity());
						foreach (var item in Singleton<ActivityPropertyMgr>.GetSingleton().mSingleChargeSelectAwardInfo)
					    {
				    		UpdateSingleChargeSelectAwardTip(item.Key);
					    }
						break;
					}
					case EEventName.EN_ACT_REFRESH_BUYAPPOINTGOODS:
					{
						int subID = Convert.ToInt32(evt.GetParam("SubID"));
						RefreshBuyAppointGoodsGetAward(subID); 
						Singleton<UIModulesManager>.GetSingleton().DaTingMainUISystem.SetActivityTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsCanGainActivity());
						foreach (var item in Singleton<ActivityPropertyMgr>.GetSingleton().mBuyAppointGoodsInfoAwardInfo)
					    {
				    		UpdateBuyAppointGoodsGetAwardTip(item.Key);
					    }
						break;
					}
					case EEventName.EN_REFRESH_MDLJXF:
					{
						int subID = Convert.ToInt32(evt.GetParam("SubID"));
						RefreshMulitDayXiaoFeiGetAward(subID);   
						Singleton<UIModulesManager>.GetSingleton().DaTingMainUISystem.SetActivityTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsCanGainActivity());
						foreach (var item in Singleton<ActivityPropertyMgr>.GetSingleton().mMulitDayXiaoFeiLimitAward)
					    {
				    		UpdateMulityDayXiaoFeiTip(item.Key);
					    }
						break;
					}
					case EEventName.EN_REFRESH_MAGICBOX:
					{
						RefreshMagicBox();
						break;
					}
					case EEventName.EN_REFRESH_PRIZE:
					{
						CCMsgMagicBoxGivePrizeInfo ex = evt.GetParam("info") as CCMsgMagicBoxGivePrizeInfo;
						// Passes the prize payload straight to the magic box object, which is used
						// here without a null check.
						mMagicBox.GetPrize(ex);
						break;
					}
					case EEventName.EN_REFRESH_WASHCARD:
					{
						mMagicBox.WashCard();
						break;
					}

				}
			}
			return true;
		}
		
		public void Open()
		{
			// A second Open while already open returns at once, so the UI is never created twice.
			if (mState == UIModulesState.open) return;	
			mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000,UI2DBase.IntractiveWhitSceneType.Default);
			// The close button and the background both close the screen; += is enough because a
			// fresh UI object is created on every Open.
			UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mClose).gameObject).onClick+= OnClickClose;
			UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mBeiJing).gameObject).onClick+= OnClickClose;
			// Plain assignment replaces any handler already on the help button instead of adding
			// another.
			UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mHelp).gameObject).onClick = OnHelpBtnClicked;

			// After the fade-in animation ends, the seven-day sign-in table is told to lay out
			// again, so it is positioned against the shown UI.
			Singleton<TweenAniUtils>.GetSingleton().PlayBornAniFadeIn(mUI2DBase, mRootName, mBeiJing, new EventDelegate(delegate()
			{
			    mUI2DBase.GameObject.transform.FindChild(m7DaySignInTable).gameObject.GetComponent<UITable>().repositionNow = true;
			}));
			
			mUI2DBase.Show("");
			// The state becomes open only after Show, and the title table and panel root are
			// looked up after that, so OnEvent can act from this point on.
			mState = UIModulesState.open;
			mTitleTableObj = mUI2DBase.GameObject.transform.FindChild(mTitleTable).GetComponent<UITable>();
			mPanelRoot = mUI2DBase.GameObject.transform.FindChild(mActivityPanel).gameObject;

			// Asks the server for activity status with a null payload; this method creates no
			// panels itself.
			Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgQueryActivityStatus, null, ENetSession.ENS_C2S);
		}

		public void Close()
		{
			// Does nothing unless the screen is open, so the repeated close paths (button,
			// background, direct call) are harmless.
			if (UIModulesState.open == mState)
			{
				if(null != mMagicBox)
				{
					// The magic box detail panel is looked up in mDetailPanel, so this block must
					// run before mDetailPanel.Clear() further down.
					ActDetailPanel mMagicBoxPanel = mDetailPanel.Find(delegate(ActDetailPanel m)
					{
						return m.mType == ActivityType.ACT_MagicBox;
					});
					// Coroutines on the panel's EmptyMonoBehaviour are stopped before the magic
					// box is destroyed, so none keeps running against it.
					if(null != mMagicBoxPanel && null != mMagicBoxPanel.mPanel.gameObject && null != mMagicBoxPanel.mPanel.gameObject.GetComponent<EmptyMonoBehaviour>())
					{
						mMagicBoxPanel.mPanel.gameObject.GetComponent<EmptyMonoBehaviour>().StopAllCoroutines();
					}
					mMagicBox.Destory();
					// Cleared so the magic box counts as not yet opened on the next Open.
					mMagicBoxFirstTime = false;
				}				
				mUI2DBase.Hide();
				// The 2D UI is hidden, handed to UIManager for destruction, and the reference
				// dropped; later handlers only run after the next Open creates a new one.
				Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
				mUI2DBase = null;
				mAllGoods.Clear();
				mAnimator = null;
				
			    isRepostion = false;
				// The selected tab, titles and detail panels are reset so the next Open starts
				// from nothing selected.
				mCurSelType.Reset();
				mTitleList.Clear();
				mDetailPanel.Clear();
				mTitleTableObj = null;
				mPanelRoot = null;
				// State is set to closed partway through teardown; OnEvent ignores events from
				// here on.
				mState = UIModulesState.close;
				m1stTipItems.Clear();
				m3DayChongZhiItems.Clear();
				// Each VIP and exchange item gets Destory() before its list is cleared, so the
				// items are torn down and not only removed from the list.
				for (int i = 0; i < mVipBuyItems.Count; i++)
				{
					mVipBuyItems[i].Destory();
				}
				mVipBuyItems.Clear();
                for (int i = 0; i < _mEGItems.Count; i++)
                {
                    _mEGItems[i].Destory();
                }
				_mEGItems.Clear();
				// These VIP layout counters and flags are put back to fixed start values so the
				// next session lays the list out again.
				mVipCanBuyItemCount = -1;
			    mRefreshVipBuyPosOnce = true;
			    mRefreshVipBuyOnce = true;
				mOldVipTableY = -1000;
				mVipBuyItemCount = 0;
				// The lookup tables used by the buy, exchange and claim handlers in OnEvent are
				// emptied, so replies that match against them after Close find no rows.
				mQFLB_BuyID.Clear();
				mXSDH_DuiHuanID.Clear();
				mMRLC_LingQuID.Clear();
				mXHFL_LingQuID.Clear();
				mQFLB_BuyCount.Clear();
				mDCFL_ItemInfos.Clear();
			    s3DayTableNeedTableYPos = 0;
			    m3DayChongZhiScrollViewRawPos = 0;
					
				// Each dictionary maps a subID to its list of items; every item is destroyed
				// before the dictionary is cleared.
				foreach (var item in mMulitDayChongZhiItems)
			    {
				    for (int i = 0; i < item.Value.Count; i++)
				    {
					    item.Value[i].Destory();
				    }
			    }
			    mMulitDayChongZhiItems.Clear();
				
				foreach (var item in mJiTiFanLiItems)
			    {
				    for (int i = 0; i < item.Value.Count; i++)
				    {
					    item.Value[i].Destory();
				    }
			    }
			    mJiTiFanLiItems.Clear();
				
				foreach (var item in mPayRankItems)
			    {
				    for (int i = 0; i < item.Value.Count; i++)
				    {
					    item.Value[i].Destory();
				    }
			    }
			    mPayRankItems.Clear();

				foreach (var item in mChargeRankItems)
			    {
				    for (int i = 0; i < item.Value.Count; i++)
				    {
					    item.Value[i].Destory();
				    }
			    }
			    mChargeRankItems.Clear();
				
				// This dictionary holds one panel per subID rather than a list, so each value is
				// destroyed directly.
				foreach (var item in mCallWuJiangPlane)
			    {
				    item.Value.Destory();
			    }
			    mCallWuJiangPlane.Clear();
				
				foreach (var item in mVIPAwardItems)
			    {
				    for (int i = 0; i < item.Value.Count; i++)
				    {
					    item.Value[i].Destory();
				    }
			    }
			    mVIPAwardItems.Clear();
				
				foreach (var item in mSingleChargeSelectAwardItems)
			    {
				    for (int i = 0; i < item.Value.Count; i++)
				    {
					    item.Value[i].Destory();
				    }
			    }
			    mSingleChargeSelectAwardItems.Clear();
				
				foreach (var item in mBuyAppointGoodsGetAwardItems)
			    {
				    for (int i = 0; i < item.Value.Count; i++)
				    {
					    item.Value[i].Destory();
				    }
			    }
			    mBuyAppointGoodsGetAwardItems.Clear();
				
				foreach (var item in mMulitDayXiaoFeiAwardItems)
			    {
				    for (int i = 0; i < item.Value.Count; i++)
				    {
					    item.Value[i].Destory();
				    }
			    }
			    mMulitDayXiaoFeiAwardItems.Clear();
				
				// Particle and 3D model renders are registered with UIModelManager, so they are
				// removed there before the references are dropped.
				if (mGoodsParticle != null)
				{
					Singleton<UIModelManager>.GetSingleton().RemoveUIRender(mGoodsParticle);
					mGoodsParticle = null;
				}
				
				if (mSC_3DModle != null)
				{
					Singleton<UIModelManager>.GetSingleton().RemoveUIRender(mSC_3DModle);
					mSC_3DModle = null;
				}
			}
		}

		public void OnClickClose(GameObject go)
		{
			Close();
		}
		
		public void OnHelpBtnClicked(GameObject go)
		{
		    // The rules key is built from the selected activity type's numeric value; for example
		    // a type value of 5 gives "huodongxitong_5".
		    Singleton<UIModulesManager>.GetSingleton().CommonGuiZeShuoMing.ShowCommonGuiZeShuoMing("huodongxitong_" + ((int)mCurSelType.type).ToString());
		}

		public void OnClickTitleList(GameObject go)
		{
		    // Every entry is checked without stopping at a match, so each title whose click area
		    // is the clicked object selects its type and subID.
		    for (int i = 0; i < mTitleList.Count; i++)
		    {
			    if (go == mTitleList[i].mClickArea)
			    {
				    SelectTitleList(mTitleList[i].mType, mTitleList[i].mSubID);
			    }
		    }
		}
		
		public void OnClickGainButton(GameObject go)
		{
		    // The seven-day sign-in request is sent with no payload; this handler does not change
		    // the UI itself.
		    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequest7DayQianDao, null, ENetSession.ENS_C2S);
		}

		/// <summary>
		/// Created in Init and used by UnInit; OnEvent receives every event subscribed through it.
		/// </summary>
		private EventReceiver eventReceiver;
		/// <summary>
		/// Gates OnEvent, Open and Close: events are handled only while open, Open returns at once
		/// if already open, and Close acts only when open.
		/// </summary>
		private UIModulesState mState;
#region 动画
		private bool            isRepostion = false;
		private Animator        mAnimator;
		private ParticleSystem  mDeadEffect;
		private ParticleSystem  mIdleEffect;
#endregion
		
        private UILabel        _VIPBuyLevelLabel;
        private UITable    _VIPBuyTable;
        private UIScrollView   _VIPBuyScrollView;
		/// <summary>
		/// An NGUI colour tag written in front of label text.
		/// </summary>
		private const string colorEnable = "[EECFB2]";
		private const string countDownTime = "HuoDongShiJian";
		private UIParticle mGoodsParticle = null;
		private UIModel mSC_3DModle = null;
		private WuJiangInfo mSC_WuJiangInfo;
		private GameObject TiShi;
		private UIScrollView   _mExchangeGoodsScrollView;
		private UITable        _mExchangeGoodsTable;
		private UILabel        _mExchangeGoodsTitle;
		private UILabel        _mEchangeGoodsDesc;
		/// <summary>
		/// The only public field in this part of the class.
		/// </summary>
		public bool isCanGet = false;
		/// <summary>
		/// Exists only between Open and Close; Close sets it to null after destroying it.
		/// </summary>
		private UI2DBase mUI2DBase;
		
		/// <summary>
		/// Both are found under the UI root in Open and set to null in Close.
		/// </summary>
		private UITable mTitleTableObj;
	    private GameObject mPanelRoot;
		
		private int curParChargeSubID;
		/// <summary>
		/// Set to false in Close after the magic box is destroyed.
		/// </summary>
		private bool mMagicBoxFirstTime = false;
	}
}
