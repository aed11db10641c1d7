/*
 * Runs a timed exchange panel over the main player's exchangeInATimeInfo and goods list. Open
 * creates the 2D UI, hooks up the button handlers and shows a particle effect through a render
 * texture; Close hides and destroys all of these and marks the panel closed. Refresh redraws
 * everything: the one-time and ten-time costs, the goods slots with press tooltips, the balances
 * and the time left. Refresh returns at once unless the panel is open, so Open must run first. The
 * exchange buttons check whether the player can pay, then send a lottery request for 1 or 10 times
 * and put the button into its wait state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PridaTec;
using ProtoBuf;
using NetProto;

namespace PridaTec
{
	public class ExchangeInATime
	{
		/// <summary>
		/// Name of the 2D UI that Open passes to Create2DUI.
		/// </summary>
		string	mUIName = "ExchangeInATime";

		/// <summary>
		/// Open returns early when this is already open. Close and Refresh act only when it is
		/// open.
		/// </summary>
		UIModulesState	mState;
		UI2DBase		mUI2DBase = null;

		/// <summary>
		/// Each path below is looked up with FindChild under the root GameObject of mUI2DBase.
		/// </summary>
		string	mClose				= "XianShi_5_20/CloseBtn";
		string	mHelp				= "XianShi_5_20/Help";
		string	mEffectNode			= "XianShi_5_20/TextureEffect";
		string	mExchangeOne		= "XianShi_5_20/ExchangeOne";
		string	mExchangeTen		= "XianShi_5_20/ExchangeTen";
		string	mOneSpend			= "XianShi_5_20/SpendOne";
		string	mTenSpend			= "XianShi_5_20/SpendTen";
		string	mExchangeGoods		= "XianShi_5_20/ExchangeGoods";
		string 	mRankListBtn		= "XianShi_5_20/RankListBtn";
		string	mAwardBtn  			= "XianShi_5_20/AwardBtn";
		string	mGaoNengNum			= "XianShi_5_20/GoodsNum";
		string	mGaoNengName		= "XianShi_5_20/GoodsLabel";
		string  mGaoNengIcon		= "XianShi_5_20/GoodsIcon";
		string	mZuanShiIcon1		= "XianShi_5_20/SpendDiBan1/Sprite";
		string	mZuanShiIcon2		= "XianShi_5_20/SpendDiBan2/Sprite";
		string	mTokenIcon1			= "XianShi_5_20/SpendDiBan1/Icon";
		string	mTokenIcon2			= "XianShi_5_20/SpendDiBan2/Icon";

		string	mHuoDongTime		= "XianShi_5_20/HuoDongShiJian";

		string 	mZuanShi			= "XianShi_5_20/ZuanShi";
		string	mGoods				= "XianShi_5_20/Goods";

		/// <summary>
		/// Child names looked up inside each numbered goods frame under mGoods.
		/// </summary>
		string	mDiKuang			= "DiKuang";
		string	mNum				= "Num";
		string	mIcon				= "Icon";
		string 	mName				= "Name";

		UIParticle						mEffect;
		/// <summary>
		/// Maps each slot's mDiKuang object to the goods original name, which OnPressGoods passes
		/// to the tooltip. Refresh clears it before refilling because Dictionary.Add throws on a
		/// duplicate key.
		/// </summary>
		Dictionary<GameObject, string>  mAllGoods = new Dictionary<GameObject, string>();

		public void Init()
		{
			mState = UIModulesState.init;	
		}
		
		public void UnInit()
		{
			mState = UIModulesState.unInit;
		}
		
		public void Open()
		{
			if(UIModulesState.open == mState)
			{
				return;
			}
			
			// A new UI is created on every Open, and Close destroys it. So the += subscriptions
			// below are made once for each UI instance.
			mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

			UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mClose).gameObject).onClick += OnClickClose;
			UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mHelp).gameObject).onClick += OnClickHelp;
			UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mExchangeOne).gameObject).onClick += OnClickExchangeOnce;
			UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mExchangeTen).gameObject).onClick += OnClickExchangeTen;
			UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mExchangeGoods).gameObject).onClick += OnClickExchangeGoods;
			UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mRankListBtn).gameObject).onClick += OnClickRankList;
			UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mAwardBtn).gameObject).onClick += OnClickmAward;
			
			mUI2DBase.Show("");

			mState = UIModulesState.open;

			// The particle renders into its own texture, which is shown through the UITexture at
			// mEffectNode. Close hands it back with RemoveUIRender.
			mEffect = UIModelManager.GetSingleton().CreateUIParticle("eff_ui_xianshiduihuan", 512, 5, 0, 1);
			mUI2DBase.GameObject.transform.FindChild(mEffectNode).gameObject.GetComponent<UITexture>().mainTexture = mEffect.renderTexture;
		}
		
		public bool IsOpen()
		{
			return UIModulesState.open == mState;
		}
		
		/// <summary>
		/// Does nothing unless open. The map is cleared before the UI is destroyed, so no keys
		/// point to destroyed objects after Close.
		/// </summary>
		public void Close()
		{
			if(UIModulesState.open == mState)
			{
				mUI2DBase.Hide();

				mAllGoods.Clear();

				UIManager.GetSingleton().Destory2DUI(mUI2DBase);
				mUI2DBase = null;

				UIModelManager.GetSingleton().RemoveUIRender(mEffect);
				mEffect = null;

				mState = UIModulesState.close;
			}
		}
		
		public void OnClickClose(GameObject go)
		{
			Close();
		}
		
		public void OnClickHelp(GameObject go)
		{
			UIModulesManager.GetSingleton().CommonGuiZeShuoMing.ShowCommonGuiZeShuoMing("duihuanhuodong");
		}

		/// <summary>
		/// On press down, shows the tooltip at the mouse position for the name mapped to go. On
		/// release, hides it. Only mDiKuang objects that Refresh also added to mAllGoods get this
		/// handler.
		/// </summary>
		void OnPressGoods(GameObject go, bool state)
		{
			if(state)
			{
				UIModulesManager.GetSingleton().WuPingTooltip.Show(mAllGoods[go], new Vector2(Input.mousePosition.x, Input.mousePosition.y), null);
			}
			else
			{
				UIModulesManager.GetSingleton().WuPingTooltip.Hide();
			}
		}

		/// <summary>
		/// The request is blocked only when both means fall short: token count below oncetokencost
		/// and mCurRMB below onceSpend. A missing goods entry counts as 0 tokens. Example: 0 tokens
		/// with cost 1 and mCurRMB 50 with onceSpend 100 is blocked. 2 tokens with cost 1 is sent
		/// whatever mCurRMB is.
		/// </summary>
		public void OnClickExchangeOnce(GameObject go)
		{
			MainPlayerGoodsInfo goodsinfo = null;
			PlayState.mainPlayer.Attribute.mGoodsList.TryGetValue(PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.tokenOriname, out goodsinfo);
			if((goodsinfo != null ? goodsinfo.mCount : 0) < PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.oncetokencost && PlayState.mainPlayer.Attribute.mCurRMB < PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.onceSpend)
			{
				CommonUtils.RMBLackMsg(PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.onceSpend, UI2DBase.DepthLevel.Level_1900);
				return;
			}

			CCMsgLTExchangeLottery req = new CCMsgLTExchangeLottery();
			req.times = 1;

			NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestLTExchangeLottery, req, ENetSession.ENS_C2S);	
			
			// Puts the clicked button into its wait state after the request is sent. This requires
			// a UIWaitSeverButton component on the button.
			go.GetComponent<UIWaitSeverButton>().WaitSever();
		}

		/// <summary>
		/// Same check and request as OnClickExchangeOnce, but uses tentokencost, tenSpend and times
		/// = 10.
		/// </summary>
		public void OnClickExchangeTen(GameObject go)
		{
			MainPlayerGoodsInfo goodsinfo = null;
			PlayState.mainPlayer.Attribute.mGoodsList.TryGetValue(PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.tokenOriname, out goodsinfo);
			if((goodsinfo != null ? goodsinfo.mCount : 0) < PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.tentokencost && PlayState.mainPlayer.Attribute.mCurRMB < PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.tenSpend)
			{
				CommonUtils.RMBLackMsg(PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.tenSpend, UI2DBase.DepthLevel.Level_1900);
				return;
			}

			CCMsgLTExchangeLottery req = new CCMsgLTExchangeLottery();
			req.times = 10;
			
			NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestLTExchangeLottery, req, ENetSession.ENS_C2S);	
			
			go.GetComponent<UIWaitSeverButton>().WaitSever();	
		}
		
		public void OnClickExchangeGoods(GameObject go)
		{
			UIModulesManager.GetSingleton().ExchangeGoods.Open();
			UIModulesManager.GetSingleton().ExchangeGoods.Refresh();
		}

		public void OnClickRankList(GameObject go)
		{
			UIModulesManager.GetSingleton().ExchangeRankList.Open();
			// Opens the rank list panel first, then sends the rank request with no message body.
			NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestLTExchangeRank, null, ENetSession.ENS_C2S);
		}

		public void OnClickmAward(GameObject go)
		{
			UIModulesManager.GetSingleton().ExchangeRankAward.Open();
			UIModulesManager.GetSingleton().ExchangeRankAward.Refresh();
		}


		public void Refresh()
		{
			if(mState != UIModulesState.open)
			{
				return;
			}

			mAllGoods.Clear();

			MainPlayerGoodsInfo goodsinfo = null;
			PlayState.mainPlayer.Attribute.mGoodsList.TryGetValue(PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.tokenOriname, out goodsinfo);

			// A player without the token has no goods entry, so the count is treated as 0.
			int tokenCount = goodsinfo != null ? goodsinfo.mCount : 0;
			GoodsPropertyCfg tokenCfg   = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.tokenOriname);

			// Applies the same rule as the click handlers. If tokens cover the cost, the label
			// shows the token cost with the token icon. Otherwise it shows onceSpend with
			// mZuanShiIcon1. Example: tokenCount 5, oncetokencost 1, tentokencost 10 gives the
			// token cost for one exchange and tenSpend for ten.
			if(PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.oncetokencost <= tokenCount)
			{
				mUI2DBase.GameObject.transform.FindChild(mOneSpend).gameObject.GetComponent<UILabel>().text = PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.oncetokencost.ToString();
				mUI2DBase.GameObject.transform.FindChild(mZuanShiIcon1).gameObject.SetActive(false);
				mUI2DBase.GameObject.transform.FindChild(mTokenIcon1).gameObject.SetActive(true);
				UISprite icon = mUI2DBase.GameObject.transform.FindChild(mTokenIcon1).gameObject.GetComponent<UISprite>();
				if(tokenCfg != null)
				{
					CommonUtils.SetIcon(icon, tokenCfg.mIconAtlasName, tokenCfg.mIconSpriteName);
				}
			}
			else
			{
				mUI2DBase.GameObject.transform.FindChild(mOneSpend).gameObject.GetComponent<UILabel>().text = PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.onceSpend.ToString();
				mUI2DBase.GameObject.transform.FindChild(mZuanShiIcon1).gameObject.SetActive(true);
				mUI2DBase.GameObject.transform.FindChild(mTokenIcon1).gameObject.SetActive(false);
			}
			if(PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.tentokencost <= tokenCount)
			{
				mUI2DBase.GameObject.transform.FindChild(mTenSpend).gameObject.GetComponent<UILabel>().text = PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.tentokencost.ToString();
				mUI2DBase.GameObject.transform.FindChild(mZuanShiIcon2).gameObject.SetActive(false);
				mUI2DBase.GameObject.transform.FindChild(mTokenIcon2).gameObject.SetActive(true);
				UISprite icon = mUI2DBase.GameObject.transform.FindChild(mTokenIcon2).gameObject.GetComponent<UISprite>();
				if(tokenCfg != null)
				{
					CommonUtils.SetIcon(icon, tokenCfg.mIconAtlasName, tokenCfg.mIconSpriteName);
				}
			}
			else
			{
				mUI2DBase.GameObject.transform.FindChild(mTenSpend).gameObject.GetComponent<UILabel>().text = PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.tenSpend.ToString();
				mUI2DBase.GameObject.transform.FindChild(mZuanShiIcon2).gameObject.SetActive(true);
				mUI2DBase.GameObject.transform.FindChild(mTokenIcon2).gameObject.SetActive(false);
			}

			Transform goods = mUI2DBase.GameObject.transform.FindChild(mGoods);
			// Frames are named "1" to "6" under mGoods. Frame 1 shows rongyuName and frames 2 to 6
			// show xunzhangName[i - 2].
			for(int i = 1; i <= 6; ++i)
			{
				Transform goodFrame = goods.FindChild(i.ToString());
				if(i == 1)
				{
					GoodsPropertyCfg goodsCfg	= GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.rongyuName);
					if(goodsCfg != null)
					{
						MainPlayerGoodsInfo goodsInfo 		= null;
						PlayState.mainPlayer.Attribute.mGoodsList.TryGetValue(PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.rongyuName, out goodsInfo);
						UILabel lableNum = goodFrame.FindChild(mNum).gameObject.GetComponent<UILabel>();
						lableNum.text = (goodsInfo != null ? goodsInfo.mCount : 0).ToString();
						
						UISprite borderSprite = goodFrame.FindChild(mDiKuang).gameObject.GetComponent<UISprite>();
						CommonUtils.SetGoodsQualityIcon(borderSprite, goodsCfg);
						
						//设置图标
						UISprite icon = goodFrame.FindChild(mIcon).gameObject.GetComponent<UISprite>();
						CommonUtils.SetIcon(icon, goodsCfg.mIconAtlasName, goodsCfg.mIconSpriteName);


						// Uses = rather than +=, so calling Refresh again replaces the handler
						// instead of stacking it.
						UIEventListener.Get(goodFrame.FindChild(mDiKuang).gameObject).onPress = OnPressGoods;
						mAllGoods.Add(goodFrame.FindChild(mDiKuang).gameObject, goodsCfg.mOriginalName);

					}
				}
				else
				{
					// Count >= i - 1 is the same as i - 2 < Count, which keeps the index in range.
					// Example: with Count 3, frames 2 to 4 use indices 0 to 2, and frames 5 and 6
					// are skipped and left as they were. A slot is also skipped, and not added to
					// mAllGoods, when its config is missing.
					if (PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.xunzhangName.Count >= (i - 1))
					{
						GoodsPropertyCfg goodsCfg	= GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.xunzhangName[i - 2]);
						if(goodsCfg != null)
						{
							MainPlayerGoodsInfo goodsInfo 		= null;
							PlayState.mainPlayer.Attribute.mGoodsList.TryGetValue(PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.xunzhangName[i - 2], out goodsInfo);
							UILabel lableNum = goodFrame.FindChild(mNum).gameObject.GetComponent<UILabel>();
							lableNum.text = (goodsInfo != null ? goodsInfo.mCount : 0).ToString();
							
							UISprite borderSprite = goodFrame.FindChild(mDiKuang).gameObject.GetComponent<UISprite>();
							CommonUtils.SetGoodsQualityIcon(borderSprite, goodsCfg);
							
							//设置图标
							UISprite icon = goodFrame.FindChild(mIcon).gameObject.GetComponent<UISprite>();
							CommonUtils.SetIcon(icon, goodsCfg.mIconAtlasName, goodsCfg.mIconSpriteName);
							
							
							UIEventListener.Get(goodFrame.FindChild(mDiKuang).gameObject).onPress = OnPressGoods;
							mAllGoods.Add(goodFrame.FindChild(mDiKuang).gameObject, goodsCfg.mOriginalName);
							
						}
					}
				}
			}


			// Shows mCurRMB and the token count. The token icon and name are set only when the
			// token config exists.
			mUI2DBase.GameObject.transform.FindChild(mZuanShi).gameObject.GetComponent<UILabel>().text = PlayState.mainPlayer.Attribute.mCurRMB.ToString();
			mUI2DBase.GameObject.transform.FindChild(mGaoNengNum).gameObject.GetComponent<UILabel>().text = tokenCount.ToString();
			if(tokenCfg != null)
			{
				CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(mGaoNengIcon).gameObject.GetComponent<UISprite>(), tokenCfg.mIconAtlasName, tokenCfg.mIconSpriteName);
			}
			if(tokenCfg != null)
			{
				mUI2DBase.GameObject.transform.FindChild(mGaoNengName).gameObject.GetComponent<UILabel>().text = tokenCfg.mDisplayName + ": ";
			}

			// ParseExact throws a FormatException if endTime does not match this exact pattern. A
			// null provider means the current culture is used.
			DateTime eTime = DateTime.ParseExact(PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.endTime, "yyyy-MM-dd HH:mm:ss", null);
			
			// This string is used as the format for the remaining-time text. When the end time has
			// passed, 100285u replaces it and is used as is.
			string timeStr = StrTable.getStr(100284u, "Code.txt");
			DateTime nowTime = CommonUtils.TimeNow;
			if(eTime <= nowTime)
			{
				timeStr = StrTable.getStr(100285u, "Code.txt");
			}
			else
			{
				TimeSpan span = eTime - nowTime;
				// Picks the largest non-zero unit and its smaller parts. TimeSpan.Hours and
				// Minutes are components, not totals. Example: 1 day 3 hours 20 minutes uses
				// 100065u with 1, 3, 20. 0 days 0 hours 0 minutes 45 seconds uses 100068u with 45.
				if(span.Days > 0)
				{
					timeStr = string.Format(timeStr, string.Format(StrTable.getStr(100065u, "Code.txt"), span.Days, span.Hours, span.Minutes));
				}
				else if(span.Hours > 0)
				{
					timeStr = string.Format(timeStr, string.Format(StrTable.getStr(100066u, "Code.txt"), span.Hours, span.Minutes));
				}
				else if(span.Minutes > 0)
				{
					timeStr = string.Format(timeStr, string.Format(StrTable.getStr(100067u, "Code.txt"), span.Minutes));
				}
				else
				{
					timeStr = string.Format(timeStr, string.Format(StrTable.getStr(100068u, "Code.txt"), span.Seconds));
				}
			}
			
			mUI2DBase.GameObject.transform.FindChild(mHuoDongTime).GetComponent<UILabel>().text = timeStr;
		}
	}
}
