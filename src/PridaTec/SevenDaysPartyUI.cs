/*
 * Shows a seven-day activity panel: one tab per day listing that day's reward tasks, plus a
 * final-reward panel with a large icon, a progress bar and a countdown. Open reads the activity
 * configuration and buckets the task items by open_time into seven day lists. It sets the
 * draw-card and cumulative-login items aside as final targets, then builds the tab highlight, the
 * recycled task list, the final-reward panel, the countdown deadline and the tab red points.
 * Per-open state lives in a NonPersistenLogicMember that Open creates and Close discards, so
 * Update and the handlers rely on the panel being open. Claim clicks only send requests; the
 * SevenDaysActGetReward event and UpdateOnFinish then redraw the list, the target panel and the
 * red points.
 */
using PublicEnum;
using UnityEngine;
using ResourceControl;
using msg_php;
using System.Collections.Generic;
using NetProto;
using System;
using static PridaTec.RewardLibrary;

namespace PridaTec
{
	/// <summary>
	/// Init must run before Open, because Open registers events on the receiver that Init creates.
	/// </summary>
	public class SevenDaysPartyUI : BaseUI
	{
		/// <summary>
		/// Resource name passed to Create2DUI; the strings that follow are node paths, looked up
		/// either under the created UI or under a list row.
		/// </summary>
		private string mUIName = "SevenDaysParty";
		private string mCloseBtn = "CloseBtn";
		private string mChaKanBtn = "ChakanBtn";
		private string mIcon = "Icon";
		private string mName = "Name";
		private string mJinDuDi = "JinDuDi";
		private string mJinDuTiao = "JinDuTiao";
		private string mJinDuValue = "JinDuValue";
		private string mDaoJiShiValue = "DaoJiShiValue";
		private string mLingQuBtn = "LingQuBtn";
		private string mHuoDongLabel = "HuoDongLabel";

		private string mXuanZhong = "XuanZhong";

		/// <summary>
		/// Tab node paths, indexed by day 0 to 6. Each tab's last path segment is also its
		/// GameObject name, and TabsOnClick parses that name back into the day number, so tab nodes
		/// must stay named 0 to 6.
		/// </summary>
		private string[] mTypes = 
		{
			"Types/0",
			"Types/1",
			"Types/2",
			"Types/3",
			"Types/4",
			"Types/5",
			"Types/6"
		};
		/// <summary>
		/// Label under each tab, indexed the same way as mTypes; RefreshSelect recolours these.
		/// </summary>
		private string[] mTypesLabel = 
		{
			"Types/0/Label",
			"Types/1/Label",
			"Types/2/Label",
			"Types/3/Label",
			"Types/4/Label",
			"Types/5/Label",
			"Types/6/Label"
		};
		private string mScrollView = "SevenDaysScroll";
		private string mSevenDaysItem = "SevenDaysItem";
		/// <summary>
		/// Award slot name inside a row; RefreshItem formats it with 1 to 4.
		/// </summary>
		private string mGoodsInfo = "{0}";
		/// <summary>
		/// Red-point node of tab {0}; RefershRedPoint fills in 0 to 6.
		/// </summary>
		private string mRedPoint = "Types/{0}/TiShi";
		/// <summary>
		/// Row-level state nodes: claim button, claimed mark and unfinished mark. RefreshTargetInfo
		/// also looks up mHadGet on the whole panel for the final reward.
		/// </summary>
		string mBtn = "Btn";
		string mHadGet = "HadGet";
		string mUnFinish = "UnFinish";
		private string mTypeLabel = "TypeLabel";
		private string mTypeFinishLabel = "TypeFinishLabel";		
		/// <summary>
		/// State that lives only while the panel is open. Open creates a fresh instance, Close
		/// calls Destory and drops it, so nothing carries over between openings.
		/// </summary>
		private class NonPersistenLogicMember
		{
			/// <summary>
			/// Selected day tab, 0 to 6; it also picks the list in msg that WrapCallBack,
			/// RefreshItem and the claim handlers read.
			/// </summary>
			public int mDays;
			/// <summary>
			/// Single selection marker that RefreshSelect reparents under the chosen tab.
			/// </summary>
			public GameObject mXuanZhongObj;
			public GameObject mUIScrollView = null;
			public GameObject mWrap;
			public int ItemCountEveryLine;
			public UIWrapContent wrap;
			/// <summary>
			/// Maps day index 0 to 6 to that day's task items, with draw-card and cumulative-login
			/// targets left out. Open fills it once and RefreshActivtyInfo re-sorts each list in
			/// place.
			/// </summary>
			public Dictionary<int, List<MsgYYActCondCfgItem>> msg = new Dictionary<int, List<MsgYYActCondCfgItem>>();
			/// <summary>
			/// Maps each visible row GameObject to the index in msg[mDays] of the item it currently
			/// shows. Rows are recycled, so each wrap callback overwrites the value.
			/// </summary>
			public Dictionary<GameObject, int> mAllGoodsRealIndex = new Dictionary<GameObject, int>();
			/// <summary>
			/// Player progress. finish_data_list holds an entry per reached task, with is_get set
			/// once that task is claimed. UpdateOnFinish replaces the whole object.
			/// </summary>
			public NetProto.MsgYYActCondPlayerData m7DaysData;
			/// <summary>
			/// Account creation time read in Open; GetTimes derives the deadline from it.
			/// </summary>
			public System.DateTime  mTimespan;
			/// <summary>
			/// Midnight that ends the activity window; Update counts down toward it.
			/// </summary>
			public System.DateTime mTimesOut;
			public UILabel mDaoJiShiMianBan;
			public MsgYYActCfg7Days YYAct7DasysMsg;  //单一活动配置
			public MsgYYActCondCfgItem mFinalReward;//最终目标奖励
			/// <summary>
			/// Every draw-card and cumulative-login item; mFinalReward is the one among them with
			/// the largest target_param.
			/// </summary>
			public List<MsgYYActCondCfgItem> mMsgTargetRewrad = new List<MsgYYActCondCfgItem>();
			public int mHeroID;
			public int ShowTime;  //活动持续时间，
			public int OutTimes;  //过期时间
			public int ExPersistenceTime; //活动实际时间长度
			public int ActID;        //活动id
			/// <summary>
			/// Clears the day lists and destroys the current scroll view, so the next Open does not
			/// start with a leftover list object.
			/// </summary>
			public void Destory()
			{
				msg.Clear();
				if (mUIScrollView != null)
				{
					GameObject.DestroyImmediate(mUIScrollView);
					mUIScrollView = null;
				}
			}
		}
		private class PersistenLogicMember
		{

		}

		/// <summary>
		/// Null whenever the panel is not open.
		/// </summary>
		private NonPersistenLogicMember mNonPersistenLogicMember;
		private PersistenLogicMember mPersistenLogicMember;
		
		private EventReceiver mEventReceiver;

		/// <summary>
		/// Recomputed on every Update; only TotalhoursForSeven feeds the display.
		/// </summary>
		private double totalhours;
		System.TimeSpan spantime;
		System.TimeSpan TotalhoursForSeven;
		/// <summary>
		/// Subscribes only while open. Close unsubscribes before it discards the per-open state.
		/// </summary>
		private void RegistNonPersistenEvent()
        {
			mEventReceiver.RegisterEvent(EEventName.SevenDaysActGetReward);
        }
        private void UnRegistNonPersistenEvent()
        {
			mEventReceiver.UnregisterEvent(EEventName.SevenDaysActGetReward);
		}
		private void RegistPersistenEvent()
		{
		}

		private void UnRegistPersistenEvent()
		{
		}

		/// <summary>
		/// Creates the receiver that routes events to OnEvent.
		/// </summary>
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
		/// A second call while already open is ignored. Every other call rebuilds all per-open
		/// state from the activity manager.
		/// </summary>
		public void Open()
		{
			if (UIModulesState.open == mState)
			{
				return;
			}

			mNonPersistenLogicMember = new NonPersistenLogicMember();
			
			// The UI must exist before any lookup below, because every node path resolves against
			// mUI2DBase.
			mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
			mUI2DBase.Show("");
			mState = UIModulesState.open;

			mNonPersistenLogicMember.mXuanZhongObj = CommonUtils.GetGameObject(mUI2DBase,mXuanZhong);
			//绑定事件
			for (int i = 0; i < mTypes.Length; i++)
			{
				// Every tab shares TabsOnClick, which reads the day from the clicked object's
				// name.
				UIButtonDelayMgr.GetSingleton().Bind(this,mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTypes[i]).gameObject, ButtonClickEvent.ButtonClickEvent0, new UIEventListener.VoidDelegate[] { TabsOnClick });
			}
			UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mCloseBtn).gameObject, ButtonClickEvent.ButtonClickEvent9, new UIEventListener.VoidDelegate[] { CloseOnClick });
			// The reads that follow need a seven-day activity object of this type to be present in
			// the activity manager.
			mNonPersistenLogicMember.YYAct7DasysMsg = (Singleton<ActivityManager>.GetSingleton().GetYYActObjectByType(YYActivityType.YYACT_7_DAYS) as MsgYYActCfg7Days);
			mNonPersistenLogicMember.ActID = mNonPersistenLogicMember.YYAct7DasysMsg.ActCfg.actid;
			mNonPersistenLogicMember.ShowTime = mNonPersistenLogicMember.YYAct7DasysMsg.ActCfg.show_time;
			mNonPersistenLogicMember.OutTimes = mNonPersistenLogicMember.YYAct7DasysMsg.ActCfg.TimeParam;
			mNonPersistenLogicMember.ExPersistenceTime = mNonPersistenLogicMember.YYAct7DasysMsg.ActCfg.ExPersistenceTime;
			NetProto.MsgYYActCondCfg sevenDaysCfg = mNonPersistenLogicMember.YYAct7DasysMsg.ActCfg.yy_act_7_days_cfg.cfg;
			mNonPersistenLogicMember.msg.Clear();
			List<MsgYYActCondCfgItem> day0Items = new List<MsgYYActCondCfgItem>();
			List<MsgYYActCondCfgItem> day1Items = new List<MsgYYActCondCfgItem>();
			List<MsgYYActCondCfgItem> day2Items = new List<MsgYYActCondCfgItem>();
			List<MsgYYActCondCfgItem> day3Items = new List<MsgYYActCondCfgItem>();
			List<MsgYYActCondCfgItem> day4Items = new List<MsgYYActCondCfgItem>();
			List<MsgYYActCondCfgItem> day5Items = new List<MsgYYActCondCfgItem>();
			List<MsgYYActCondCfgItem> day6Items = new List<MsgYYActCondCfgItem>();
			// Buckets each item by open_time 0 to 6. Draw-card and cumulative-login items go into
			// no day list, and items with any other open_time are dropped. For example, an item
			// with open_time 2 and a level target lands in day2Items.
			for (int i = 0; i < sevenDaysCfg.cfg_item_list.Count; i++)
			{
				if (sevenDaysCfg.cfg_item_list[i].open_time == 0
					&& sevenDaysCfg.cfg_item_list[i].target_type != ((int)msg_php.E_YYAct_TargetType.E_YY_TT_DRAW_CARD)
					&& sevenDaysCfg.cfg_item_list[i].target_type != ((int)msg_php.E_YYAct_TargetType.E_YY_TT_LOGIN_ADD_UP))
				{
					day0Items.Add(sevenDaysCfg.cfg_item_list[i]);

				}
				else if (sevenDaysCfg.cfg_item_list[i].open_time == 1
					&& sevenDaysCfg.cfg_item_list[i].target_type != ((int)msg_php.E_YYAct_TargetType.E_YY_TT_DRAW_CARD)
					&& sevenDaysCfg.cfg_item_list[i].target_type != ((int)msg_php.E_YYAct_TargetType.E_YY_TT_LOGIN_ADD_UP))
				{
					day1Items.Add(sevenDaysCfg.cfg_item_list[i]);

				}
				else if (sevenDaysCfg.cfg_item_list[i].open_time == 2
					&& sevenDaysCfg.cfg_item_list[i].target_type != ((int)msg_php.E_YYAct_TargetType.E_YY_TT_DRAW_CARD)
					&& sevenDaysCfg.cfg_item_list[i].target_type != ((int)msg_php.E_YYAct_TargetType.E_YY_TT_LOGIN_ADD_UP))
				{
					day2Items.Add(sevenDaysCfg.cfg_item_list[i]);

				}
				else if (sevenDaysCfg.cfg_item_list[i].open_time == 3
					&& sevenDaysCfg.cfg_item_list[i].target_type != ((int)msg_php.E_YYAct_TargetType.E_YY_TT_DRAW_CARD)
					&& sevenDaysCfg.cfg_item_list[i].target_type != ((int)msg_php.E_YYAct_TargetType.E_YY_TT_LOGIN_ADD_UP))
				{
					day3Items.Add(sevenDaysCfg.cfg_item_list[i]);

				}
				else if (sevenDaysCfg.cfg_item_list[i].open_time == 4
					&& sevenDaysCfg.cfg_item_list[i].target_type != ((int)msg_php.E_YYAct_TargetType.E_YY_TT_DRAW_CARD)
					&& sevenDaysCfg.cfg_item_list[i].target_type != ((int)msg_php.E_YYAct_TargetType.E_YY_TT_LOGIN_ADD_UP))
				{
					day4Items.Add(sevenDaysCfg.cfg_item_list[i]);

				}
				else if (sevenDaysCfg.cfg_item_list[i].open_time == 5
					&& sevenDaysCfg.cfg_item_list[i].target_type != ((int)msg_php.E_YYAct_TargetType.E_YY_TT_DRAW_CARD)
					&& sevenDaysCfg.cfg_item_list[i].target_type != ((int)msg_php.E_YYAct_TargetType.E_YY_TT_LOGIN_ADD_UP))
				{
					day5Items.Add(sevenDaysCfg.cfg_item_list[i]);

				}
				else if (sevenDaysCfg.cfg_item_list[i].open_time == 6
					&& sevenDaysCfg.cfg_item_list[i].target_type != ((int)msg_php.E_YYAct_TargetType.E_YY_TT_DRAW_CARD)
					&& sevenDaysCfg.cfg_item_list[i].target_type != ((int)msg_php.E_YYAct_TargetType.E_YY_TT_LOGIN_ADD_UP))
				{
					day6Items.Add(sevenDaysCfg.cfg_item_list[i]);

				}
			}

			// Every key 0 to 6 is added even when its list is empty, so msg[days] works for any
			// tab. msg was cleared above, so these Adds cannot hit a duplicate key.
			mNonPersistenLogicMember.msg.Add(0, day0Items);
			mNonPersistenLogicMember.msg.Add(1, day1Items);
			mNonPersistenLogicMember.msg.Add(2, day2Items);
			mNonPersistenLogicMember.msg.Add(3, day3Items);
			mNonPersistenLogicMember.msg.Add(4, day4Items);
			mNonPersistenLogicMember.msg.Add(5, day5Items);
			mNonPersistenLogicMember.msg.Add(6, day6Items);
  
			//最终目标
			for (int i=0;i< sevenDaysCfg.cfg_item_list.Count; i++)
            {
				// Collects the items excluded from the day lists; they drive the final-reward
				// panel instead of a tab.
				if(sevenDaysCfg.cfg_item_list[i].target_type == ((int)msg_php.E_YYAct_TargetType.E_YY_TT_DRAW_CARD) 
					|| sevenDaysCfg.cfg_item_list[i].target_type == ((int)msg_php.E_YYAct_TargetType.E_YY_TT_LOGIN_ADD_UP))
                {
					mNonPersistenLogicMember.mMsgTargetRewrad.Add(sevenDaysCfg.cfg_item_list[i]);
				}
            }
			mNonPersistenLogicMember.m7DaysData = mNonPersistenLogicMember.YYAct7DasysMsg.mMsgPlayerOneYYActData;
			// Seeds the search with the first target item, so the configuration needs at least
			// one. The loop keeps only a strictly larger target_param, so ties stay with the
			// earliest item. Example: params 3, 7, 7 pick the first 7.
			mNonPersistenLogicMember.mFinalReward = mNonPersistenLogicMember.mMsgTargetRewrad[0];
			for(int i=0;i< mNonPersistenLogicMember.mMsgTargetRewrad.Count; i++)
            {
				if(mNonPersistenLogicMember.mMsgTargetRewrad[i].target_param > mNonPersistenLogicMember.mFinalReward.target_param)
                {
					mNonPersistenLogicMember.mFinalReward = mNonPersistenLogicMember.mMsgTargetRewrad[i];
				}
            }
			// Opens on the current day, clamped to the last tab: cur_day 9 shows tab 6.
			mNonPersistenLogicMember.mDays = mNonPersistenLogicMember.m7DaysData.cur_day > 6 ? 6 : mNonPersistenLogicMember.m7DaysData.cur_day;
			// These three calls need msg, m7DaysData and mFinalReward to be set above.
			RefreshSelect(mNonPersistenLogicMember.mDays);
			RefreshActivtyInfo(mNonPersistenLogicMember.mDays);//奖励任务列表
			RefreshTexture();//右下角内容刷新
			
			
			mNonPersistenLogicMember.mDaoJiShiMianBan = CommonUtils.GetComponent<UILabel>(mUI2DBase, mDaoJiShiValue);
			// The countdown is anchored to the player's account creation time.
			mNonPersistenLogicMember.mTimespan = PlayState.mainPlayer.Attribute.mAccountCreateTime ;
			GetTimes();
			// Update starts running from here. It reads mTimesOut and mDaoJiShiMianBan, so both
			// must be set before RegistUpdate.
			RegistUpdate();

			RefreshTargetInfo();//目标进度(倒计时)

			RefershRedPoint();


			RegistNonPersistenEvent();
		}
		#region 主界面目标表现刷新
		void GetTargetTypeInfo()
        {

        }
		/// <summary>
		/// Adds ShowTime whole days to the account creation time and then drops the time of day.
		/// Example: creation at 15:40 on day D with ShowTime 7 gives 00:00 of day D+7, so the final
		/// partial day is cut off.
		/// </summary>
		void GetTimes()
		{
				TimeSpan kaifuOut = new TimeSpan(0, 0, 0);
				System.DateTime kaifuTimes = mNonPersistenLogicMember.mTimespan.Add(-kaifuOut);
				TimeSpan KeepTime = new TimeSpan(mNonPersistenLogicMember.ShowTime, 0, 0, 0);
				System.DateTime MaxlastTime = kaifuTimes.Add(KeepTime);
				System.DateTime timeout = new System.DateTime(MaxlastTime.Year, MaxlastTime.Month, MaxlastTime.Day, 0, 0, 0);

				mNonPersistenLogicMember.mTimesOut = timeout;
		}
		#endregion
		#region 各种事件
		void CloseOnClick(GameObject go)
		{
			Close();
		}

		/// <summary>
		/// Tab names must be plain numbers 0 to 6 for the parse. Rebuilds the selection and the
		/// list for that day, but leaves the final-reward panel as it is.
		/// </summary>
		private void  TabsOnClick(GameObject go)
		{
			int days = int.Parse(go.name);
			mNonPersistenLogicMember.mDays = days;
			RefreshSelect(mNonPersistenLogicMember.mDays);
			RefreshActivtyInfo(mNonPersistenLogicMember.mDays);

		}
		
		/// <summary>
		/// Sorts the day's items, destroys the old scroll view and creates a new one with up to
		/// five recycled rows. Row contents are filled later by WrapCallBack.
		/// </summary>
		void RefreshActivtyInfo(int days)
		{
			//奖励排序逻辑
			 mNonPersistenLogicMember.msg[days].Sort((a, b) =>
			{
				// Ranks each item by its finish entry: 3 when reached but unclaimed, 1 when
				// claimed, 2 when no entry matches. Higher ranks sort first, equal ranks by
				// ascending id. Example: ids 5 (claimed), 8 (claimable) and 2 (no entry) sort as
				// 8, 2, 5. With an empty finish_data_list every rank stays 0, so only id decides.
				int a2 = 0, b2 = 0;
				for(int i=0;i< mNonPersistenLogicMember.m7DaysData.finish_data_list.Count;i++)
                {
					if (a.id == mNonPersistenLogicMember.m7DaysData.finish_data_list[i].id &&  mNonPersistenLogicMember.m7DaysData.finish_data_list[i].is_get ==false)
                    {
						a2 = 3;
						break;
                    }
					else if (a.id == mNonPersistenLogicMember.m7DaysData.finish_data_list[i].id && mNonPersistenLogicMember.m7DaysData.finish_data_list[i].is_get == true)
					{
						a2 = 1;
						break;
					}
					else
                    {
						a2 = 2;
					}
				}
				for (int i = 0; i < mNonPersistenLogicMember.m7DaysData.finish_data_list.Count; i++)
				{
					if (b.id == mNonPersistenLogicMember.m7DaysData.finish_data_list[i].id && mNonPersistenLogicMember.m7DaysData.finish_data_list[i].is_get == false)
					{
						b2 = 3;
						break;
					}
					else if (b.id == mNonPersistenLogicMember.m7DaysData.finish_data_list[i].id && mNonPersistenLogicMember.m7DaysData.finish_data_list[i].is_get == true)
					{
						b2 = 1;
						break;
					}
					else
					{
						b2 = 2;
					}
				}
				if (a2 > b2)
				{
					return -1;
				}
				else if (a2 < b2)
				{
					return 1;
				}
				return a.id - b.id;
			});
			// One item per row, so the row count equals the item count.
			mNonPersistenLogicMember.ItemCountEveryLine = 1;
			
			int totalGoodsCount = 0;
			GameObject goToAddTo = null;
			GameObject SevenDaysItem_GameObject = null;
			int initCount = 0;

			// Each call adds a new scroll-view sub-module, so the previous one is destroyed first.
			if (mNonPersistenLogicMember.mUIScrollView != null)
			{
				GameObject.DestroyImmediate(mNonPersistenLogicMember.mUIScrollView);
			}

			// Entries here belong to the destroyed rows; the wrap callbacks rebuild them.
			mNonPersistenLogicMember.mAllGoodsRealIndex.Clear();
			mNonPersistenLogicMember.mUIScrollView = mUI2DBase.AddSubModule(mScrollView, mScrollView);
			mNonPersistenLogicMember.mUIScrollView.transform.localPosition = new UnityEngine.Vector3(169f, -58f, 0.0f);
			mNonPersistenLogicMember.mWrap = CommonUtils.GetComponent<UIWrapContent>(mNonPersistenLogicMember.mUIScrollView, "Wrap").gameObject;
			// Rounds up to whole rows. 8 items at 1 per row give (8-1)/1+1 = 8. 0 items give
			// -1/1+1 = 0, because C# integer division truncates toward zero.
			totalGoodsCount = (mNonPersistenLogicMember.msg[days].Count - 1) / mNonPersistenLogicMember.ItemCountEveryLine + 1;

			goToAddTo = mNonPersistenLogicMember.mWrap;
			mNonPersistenLogicMember.wrap = mNonPersistenLogicMember.mWrap.GetComponent<UIWrapContent>();
			// Rows use negative real indexes. For 8 rows, minIndex is -7 and maxIndex is 0, so
			// realIndex 0 down to -7 covers every item; WrapCallBack negates it back.
			mNonPersistenLogicMember.wrap.minIndex = totalGoodsCount <= 1 ? 1 : -totalGoodsCount + 1;
			mNonPersistenLogicMember.wrap.maxIndex = 0;
			mNonPersistenLogicMember.wrap.onInitializeItem = this.WrapCallBack;

			SevenDaysItem_GameObject = ResourceManager.LoadPrefabCareLocal(mSevenDaysItem);

			// At most five row objects are created, and the wrap content reuses them as the list
			// scrolls.
			initCount = totalGoodsCount > 5 ? 5 : totalGoodsCount;//显示5个
			for (int i = 0; i<initCount; i++)
			{
				GameObject row = GameObject.Instantiate(SevenDaysItem_GameObject);
				CommonUtils.AddChild(goToAddTo, row);
				
			}
		}

		/// <summary>
		/// Fills a recycled row for realIndex. Since index = -realIndex, realIndex -3 shows item 3.
		/// Rows past the last item are hidden. The row-to-index map is updated so that claim clicks
		/// find the right item.
		/// </summary>
		void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
		{
			// When the panel is not open, mNonPersistenLogicMember is null, so the callback does
			// nothing.
			if (mState != UIModulesState.open)
				return;
			
			int index = -realIndex;

			if (index < mNonPersistenLogicMember.msg[mNonPersistenLogicMember.mDays].Count)
			{
				go.SetActive(true);
				RefreshItem(go, index);
				int responseIndex;
				if (mNonPersistenLogicMember.mAllGoodsRealIndex.TryGetValue(go, out responseIndex))
				{
					mNonPersistenLogicMember.mAllGoodsRealIndex[go] = index;
				}
				else
				{
					mNonPersistenLogicMember.mAllGoodsRealIndex.Add(go, index);
				}
			}
			else
			{
				go.SetActive(false);
			}
		}

		//刷新每一个活动的表现
		void RefreshItem(GameObject go, int index)
		{
			// Draws one row from msg[mDays][index]: up to four award slots, the claim state, the
			// target text and a progress fraction.
			NetProto.MsgYYActCondCfgItem msg_item = mNonPersistenLogicMember.msg[mNonPersistenLogicMember.mDays][index];
			//设置item上的奖励信息
			
			for (int i=0; i< 4; i++)
            {
				// Slots are named 1 to 4. Awards beyond the fourth are not shown, and unused slots
				// are hidden.
				GameObject awardSlot = CommonUtils.GetGameObject(go,string.Format(mGoodsInfo,(i+1)));
				if (i < msg_item.award_list.Count)
				{
					awardSlot.SetActive(true);
					NetProto.MsgActGoodsCfg msg_goodinfo_award = msg_item.award_list[i];
					AnyItemInfo info = AnyItemInfoManager.GetSingleton().CreateAnyItemInfo();
					// Award type 1 is a hero, 2 a goods item, and any other value a currency. The
					// IsSuiPian mark is shown only for the two fragment goods attributes.
					if (msg_item.award_list[i].type == 1)
					{
						//武将
						CommonUtils.GetGameObject(awardSlot, "IsSuiPian").SetActive(false);
						info.FillData(AnyItemType.WuJiang, msg_goodinfo_award.name, msg_goodinfo_award.count);
					}
					else if (msg_item.award_list[i].type == 2)
					{
						//物品
						GoodsPropertyCfg goodcfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(msg_goodinfo_award.name);
						if(goodcfg.mAttribute == EGoodsPropertyType.EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN
							|| goodcfg.mAttribute == EGoodsPropertyType.EPT_WUJIANG_SUIPIAN)
                        {
							CommonUtils.GetGameObject(awardSlot, "IsSuiPian").SetActive(true);
						}
						else
                        {
							CommonUtils.GetGameObject(awardSlot, "IsSuiPian").SetActive(false);
						}
						info.FillData(AnyItemType.Goods, msg_goodinfo_award.name, msg_goodinfo_award.count);
					}
					else
					{
						//货币
						CommonUtils.GetGameObject(awardSlot, "IsSuiPian").SetActive(false);
						info.FillData(AnyItemType.DaiBi, msg_goodinfo_award.name, msg_goodinfo_award.count);
					}
					info.mDefaultOnPressEnable = true;
					new AnyItemUI(this,awardSlot, info);
				}
				else
				{
					awardSlot.SetActive(false);
				}
			}
			

			bool claimed = false;
			bool finished = false;
			// finished means a finish entry exists for this item, i.e. the target was reached;
			// claimed is whether it has been claimed.
			for (int i = 0; i < mNonPersistenLogicMember.m7DaysData.finish_data_list.Count; i++)
			{
				if(mNonPersistenLogicMember.m7DaysData.finish_data_list[i].id == msg_item.id)
                {
					claimed = mNonPersistenLogicMember.m7DaysData.finish_data_list[i].is_get;
					finished = true;
					break;
				}
			}
			// Three exclusive states: claimed shows HadGet, reached but unclaimed shows the claim
			// button, and no finish entry shows UnFinish.
			if (finished)
            {
				if (claimed)
				{
					CommonUtils.GetGameObject(go, mBtn).SetActive(false);
					CommonUtils.GetGameObject(go, mHadGet).SetActive(true);
					CommonUtils.GetGameObject(go, mUnFinish).SetActive(false);
				}
				else
				{
					CommonUtils.GetGameObject(go, mBtn).SetActive(true);
					CommonUtils.GetGameObject(go, mHadGet).SetActive(false);
					CommonUtils.GetGameObject(go, mUnFinish).SetActive(false);

					// The claim handler is bound only in the claimable state. GetButtonOkClick
					// relies on the button being a direct child of the row.
					UIButtonDelayMgr.GetSingleton().Bind(this,CommonUtils.GetComponent<UISprite>(go, mBtn).gameObject,ButtonClickEvent.ButtonClickEvent9, new UIEventListener.VoidDelegate[] { GetButtonOkClick });

				}
			}
            else
            {
				CommonUtils.GetGameObject(go, mBtn).SetActive(false);
				CommonUtils.GetGameObject(go, mHadGet).SetActive(false);
				CommonUtils.GetGameObject(go, mUnFinish).SetActive(true);
			}

			// Default title; the stage-clear case overwrites it with the stage name formatted in.
			CommonUtils.GetComponent<UILabel>(go, mTypeLabel).text = CommonUtils.ColorText(msg_item.target_name, CommonUtils.Color.golden);
			int prizedTaskCount = 0;
			foreach (var item in PlayState.mainPlayer.mCompleteMember.mAllDailyTaskInfo)
			{
				if (true == item.Value.mIsPrized)
				{
					prizedTaskCount++;
				}
			}
			// Current counter for this target type, shared by every item of that type, with the
			// item's target_param as the goal. Example: a counter of 3 against target_param 5
			// shows ( 3/5 ).
			int celiValue = mNonPersistenLogicMember.YYAct7DasysMsg.mMsgYYActCondCnt[msg_item.target_type];
			string celiFinish = "";
			//对msg_item.target_type进行分支,
			switch ((msg_php.E_YYAct_TargetType)msg_item.target_type)
			{
				case msg_php.E_YYAct_TargetType.E_YY_TT_NONE:
					celiFinish = "";
					break;
				case msg_php.E_YYAct_TargetType.E_YY_TT_LOGIN:
					// Login targets show 1/1 once a finish entry exists, and 0/1 before that.
					celiFinish = string.Format("( {0}/{1} )", (finished?1:0), 1);
					break;
				case msg_php.E_YYAct_TargetType.E_YY_TT_PLAYER_LEVEL:
					celiFinish = string.Format("( {0}/{1} )", celiValue, msg_item.target_param);
					break;
				case msg_php.E_YYAct_TargetType.E_YY_TT_JJC_WIN:
					celiFinish = string.Format("( {0}/{1} )", celiValue, msg_item.target_param);
					break;
				case msg_php.E_YYAct_TargetType.E_YY_TT_JJC_XUN_ZHANG:
					celiFinish = string.Format("( {0}/{1} )", celiValue, msg_item.target_param);
					break;
				case msg_php.E_YYAct_TargetType.E_YY_TT_FB_SUCCESS:
					{
						// target_param packs the stage. The last digit is the difficulty and the
						// rest is the stage id, whose thousands and remainder give chapter and
						// index. Example: 1020051 gives difficulty 1, stage 102005, chapter 102,
						// index 5. Difficulty 1 picks one table string and any other value picks
						// the other.
						int fb_diff = msg_item.target_param % 10;
						int fb_type = msg_item.target_param / 10;
						int fb_id_chapter = fb_type / 1000;
						int fb_id_index = fb_type % 1000;
						RegionPropertyCfg regionCfg = RegionPropertyCfgMgr.GetSingleton().GetPropertyCfg((uint)fb_type);
						string stageName = string.Format(StrTable.getStr(100795u, "Code.txt"), ((fb_diff == 1) ? StrTable.getStr(100083u, "Code.txt") : StrTable.getStr(100102u, "Code.txt")), fb_id_chapter, fb_id_index, regionCfg.mName);
						CommonUtils.GetComponent<UILabel>(go, mTypeLabel).text = CommonUtils.ColorText(string.Format(msg_item.target_name, stageName), CommonUtils.Color.golden);
						// Shown as done if a finish entry exists or ChapterGuanKaCommonInfo
						// reports the packed stage as passed.
						if(finished || ChapterGuanKaCommonInfo.GuanKaHasPassed(msg_item.target_param))
                        {
							celiFinish = string.Format("( {0}/{1} )", 1, 1);
						}
                        else
                        {
							celiFinish = string.Format("( {0}/{1} )", 0, 1);
						}
					}
					break;
				case msg_php.E_YYAct_TargetType.E_YY_TT_DRAW_CARD:
					celiFinish = string.Format("( {0}/{1} )", celiValue, msg_item.target_param);
					break;
				case msg_php.E_YYAct_TargetType.E_YY_TT_DAILY_TASK:
					celiFinish = string.Format("( {0}/{1} )", celiValue, msg_item.target_param);
					break;
				case msg_php.E_YYAct_TargetType.E_YY_TT_BUY_JIN_BI_CNT:
					celiFinish = string.Format("( {0}/{1} )", celiValue, msg_item.target_param);
					break;
				case msg_php.E_YYAct_TargetType.E_YY_TT_BUY_TILI_CNT:
					celiFinish = string.Format("( {0}/{1} )", celiValue, msg_item.target_param);
					break;
				case msg_php.E_YYAct_TargetType.E_YY_TT_CHARGE_TODAY:
					celiFinish = string.Format("( {0}/{1} )", celiValue, msg_item.target_param);
					break;
				case msg_php.E_YYAct_TargetType.E_YY_TT_EQUIP_JINLIAN_LEVEL_CNT:
					celiFinish= string.Format("( {0}/{1} )", celiValue, msg_item.target_param);
					break;
				case msg_php.E_YYAct_TargetType.E_YY_TT_EQUIP_LEVEL_UP_CNT:
					celiFinish = string.Format("( {0}/{1} )", celiValue, msg_item.target_param);
					break;
				case msg_php.E_YYAct_TargetType.E_YY_TT_EQUIP_PINZHI_CNT:
					celiFinish = string.Format("( {0}/{1} )", celiValue, msg_item.target_param);
					break;
				case msg_php.E_YYAct_TargetType.E_YY_TT_EQUIP_STAR_CNT:
					celiFinish = string.Format("( {0}/{1} )", celiValue, msg_item.target_param);
					break;
				case msg_php.E_YYAct_TargetType.E_YY_TT_FIGHT_POWER:
					celiFinish = string.Format("( {0}/{1} )", celiValue, msg_item.target_param);
					break;
				case msg_php.E_YYAct_TargetType.E_YY_TT_FINISH_JINYING_FB_CNT:
					celiFinish = string.Format("( {0}/{1} )", celiValue, msg_item.target_param);
					break;
				case msg_php.E_YYAct_TargetType.E_YY_TT_FINISH_NORMAL_FB_CNT:
					celiFinish = string.Format("( {0}/{1} )", celiValue, msg_item.target_param);
					break;
				case msg_php.E_YYAct_TargetType.E_YY_TT_GET_HERO:
					// Shows 1/1 as soon as the player owns the hero whose id is target_param,
					// whatever the finish entry says.
					var wujiangdata = PlayState.mainPlayer.GetWuJiangDataByID(msg_item.target_param);
					celiFinish = string.Format("( {0}/{1} )",wujiangdata == null ? 0:1, 1);
					break;
				case msg_php.E_YYAct_TargetType.E_YY_TT_HERO_LEVEL_UP_CNT:
					celiFinish = string.Format("( {0}/{1} )", celiValue, msg_item.target_param);
					break;
				case msg_php.E_YYAct_TargetType.E_YY_TT_HERO_PINZHI_CNT:
					celiFinish = string.Format("( {0}/{1} )", celiValue, msg_item.target_param);
					break;
				case msg_php.E_YYAct_TargetType.E_YY_TT_HERO_STAR_CNT:
					celiFinish = string.Format("( {0}/{1} )", celiValue, msg_item.target_param);
					break;
				case msg_php.E_YYAct_TargetType.E_YY_TT_LOGIN_ADD_UP:
					celiFinish = string.Format("( {0}/{1} )", celiValue, msg_item.target_param);
					break;
				case msg_php.E_YYAct_TargetType.E_YY_TT_MAKE_DIAMOND_VALUE:
					celiFinish = string.Format("( {0}/{1} )", celiValue, msg_item.target_param);
					break;
				case msg_php.E_YYAct_TargetType.E_YY_TT_MAX_ARENA_RANKING:
					celiFinish = string.Format("( {0}/{1} )", celiValue, msg_item.target_param);
					break;
				case msg_php.E_YYAct_TargetType.E_YY_TT_TOTAL_COST_DIAMOND:
					celiFinish = string.Format("( {0}/{1} )", celiValue, msg_item.target_param);
					break;
				case msg_php.E_YYAct_TargetType.E_YY_TT_TOTAL_MAKE_DIAMOND:
					celiFinish = string.Format("( {0}/{1} )", celiValue, msg_item.target_param);
					break;
				// Types not listed leave the progress label empty.
				default:
					break;
			}
			CommonUtils.GetComponent<UILabel>(go, mTypeFinishLabel).text = celiFinish;
			// The colour follows the finish entry, not the displayed numbers.
			if(finished)
            {
				CommonUtils.GetComponent<UILabel>(go, mTypeFinishLabel).color = Color.white;
			}
            else
            {
				CommonUtils.GetComponent<UILabel>(go, mTypeFinishLabel).color = Color.red;
			}

		}
		//领取按钮
		void GetButtonOkClick(GameObject go)
		{
			// The clicked button's parent is the row, which mAllGoodsRealIndex maps to the item it
			// currently shows. The request carries that item's id and the activity id; nothing in
			// the UI changes here.
			GameObject row = go.transform.parent.gameObject;
			int index = mNonPersistenLogicMember.mAllGoodsRealIndex[row];

			NetProto.MsgYYActProto msgYY = new NetProto.MsgYYActProto();
			int itemId = mNonPersistenLogicMember.msg[mNonPersistenLogicMember.mDays][index].id;
			msgYY.yy_act_7_days = new NetProto.MsgYYCondActOnProto();
			msgYY.yy_act_7_days.id = itemId;
			msgYY.id = mNonPersistenLogicMember.ActID;
			NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMSG_YY_ACT, msgYY, ENetSession.ENS_C2S);
		}


		/// <summary>
		/// Binds the view and claim buttons and shows the final reward. The icon textures come from
		/// big_res_name and its _Alpha variant, and the name and colour from the first award entry.
		/// </summary>
		void RefreshTexture()//拼UI界面表现
        {
			//查看按钮，
			UIButtonDelayMgr.GetSingleton().Bind(this,CommonUtils.GetComponent<UISprite>(mUI2DBase, mChaKanBtn).gameObject,ButtonClickEvent.ButtonClickEvent9, new UIEventListener.VoidDelegate[] { mChaKanBtnOnClick });
			//头像信息
			CommonUtils.SetUIMainTexture(
				CommonUtils.GetComponent<UITexture>(
					mUI2DBase, mIcon), 
					mNonPersistenLogicMember.mFinalReward.big_res_name);
			CommonUtils.SetUIAlphaTexture(
				CommonUtils.GetComponent<UITexture>(
					mUI2DBase, mIcon), 
					mNonPersistenLogicMember.mFinalReward.big_res_name+"_Alpha");
			//领取按钮
			UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mLingQuBtn).gameObject, ButtonClickEvent.ButtonClickEvent9, new UIEventListener.VoidDelegate[] { mLingQuBtnOnClick });
			//文本信息
			string rewardName = "";
			PinZhi pinzhi;
			// A hero award stores its numeric config id in name, which is parsed and kept in
			// mHeroID. Other awards are looked up as goods by name.
			if(mNonPersistenLogicMember.mFinalReward.award_list[0].type == 1)
            {
				mNonPersistenLogicMember.mHeroID = int.Parse(mNonPersistenLogicMember.mFinalReward.award_list[0].name);
				rewardName = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg((uint)mNonPersistenLogicMember.mHeroID).strName;
				pinzhi = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg((uint)mNonPersistenLogicMember.mHeroID).mPinZhi;
			}
            else
            {
				rewardName = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mFinalReward.award_list[0].name).mDisplayName;
				pinzhi = (NetProto.PinZhi)GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mFinalReward.award_list[0].name).mQuality;			
			}
			UILabel nameLabel = CommonUtils.GetComponent<UILabel>(mUI2DBase, mName);
			// Purple quality gets one gradient; every other quality shares the second one.
			if(pinzhi == PinZhi.Purple)
            {
				nameLabel.gradientTop = new Color(0.8941f, 0.59607f, 0.9843f);
				nameLabel.gradientBottom = new Color(0.75294f, 0.17254f, 0.9843f);
				nameLabel.effectColor = new Color(0.18421f, 0.01568f, 0.32941f);
			}
            else
            {
				nameLabel.gradientTop = new Color(0.93725f, 0.65745f, 0.0f);
				nameLabel.gradientBottom = new Color(0.99215f, 0.41176f, 0.0f);
				nameLabel.effectColor = new Color(0.18421f, 0.01568f, 0.32941f);
			}
			nameLabel.text = rewardName;
        }
		void RefreshTargetInfo()
        {
			// Progress counts every finish entry, of any item, against the final reward's
			// target_param, capped at 1. Example: 12 entries against 30 give a slider value of 0.4
			// and the label 12/30.
			float maxCount = mNonPersistenLogicMember.mFinalReward.target_param;
			int sum = mNonPersistenLogicMember.m7DaysData.finish_data_list.Count;
			CommonUtils.GetComponent<UISlider>(mUI2DBase, mJinDuDi).value = ((sum / maxCount) > 1 ? 1 : sum / maxCount);
			CommonUtils.GetComponent<UILabel>(mUI2DBase, mJinDuValue).text = string.Format("{0}/{1}", sum, maxCount);
            
            bool targetReached = false;
            bool targetClaimed = false;
            // Looks only for the first finish entry that matches any final-target item. targetReached
            // means the final target is reached, and targetClaimed that it is already claimed.
            for (int i=0;i< mNonPersistenLogicMember.m7DaysData.finish_data_list.Count;i++)
            {
                for (int j=0;j< mNonPersistenLogicMember.mMsgTargetRewrad.Count;j++)
                {
                    if(mNonPersistenLogicMember.m7DaysData.finish_data_list[i].id == mNonPersistenLogicMember.mMsgTargetRewrad[j].id)
                    {
                        targetReached = true;
                        if(mNonPersistenLogicMember.m7DaysData.finish_data_list[i].is_get)
                        {
                            targetClaimed = true;
                            break;
                        }
                        targetClaimed = false;
                        break;
                    }
                }
                if(targetReached)
                {
                    break;
                }
            }

            // Once the target is reached, the progress widgets and countdown are hidden, and the
            // claim button shows until the claim, when HadGet replaces it. Otherwise only the
            // progress and countdown show.
            if(targetReached)//玩家可进行达成显示
            {
                if(targetClaimed)//玩家已达成显示
                {
					CommonUtils.GetGameObject(mUI2DBase, mHadGet).SetActive(true);
					CommonUtils.GetGameObject(mUI2DBase, mLingQuBtn).SetActive(false);
					CommonUtils.GetGameObject(mUI2DBase, mHuoDongLabel).SetActive(false);
					CommonUtils.GetGameObject(mUI2DBase, mJinDuDi).SetActive(false);
					CommonUtils.GetGameObject(mUI2DBase, mJinDuTiao).SetActive(false);
					CommonUtils.GetGameObject(mUI2DBase, mJinDuValue).SetActive(false);
					CommonUtils.GetGameObject(mUI2DBase, mDaoJiShiValue).SetActive(false);
				}
                else
                {
					CommonUtils.GetGameObject(mUI2DBase, mHadGet).SetActive(false);
					CommonUtils.GetGameObject(mUI2DBase, mLingQuBtn).SetActive(true);
					CommonUtils.GetGameObject(mUI2DBase, mHuoDongLabel).SetActive(false);
					CommonUtils.GetGameObject(mUI2DBase, mJinDuDi).SetActive(false);
					CommonUtils.GetGameObject(mUI2DBase, mJinDuTiao).SetActive(false);
					CommonUtils.GetGameObject(mUI2DBase, mJinDuValue).SetActive(false);
					CommonUtils.GetGameObject(mUI2DBase, mDaoJiShiValue).SetActive(false);
				}
			}
            else//玩家不可达成，显示进度条
            {
				CommonUtils.GetGameObject(mUI2DBase, mHadGet).SetActive(false);
				CommonUtils.GetGameObject(mUI2DBase, mLingQuBtn).SetActive(false);
				CommonUtils.GetGameObject(mUI2DBase, mHuoDongLabel).SetActive(true);
				CommonUtils.GetGameObject(mUI2DBase, mJinDuDi).SetActive(true);
				CommonUtils.GetGameObject(mUI2DBase, mJinDuTiao).SetActive(true);
				CommonUtils.GetGameObject(mUI2DBase, mJinDuValue).SetActive(true);
				CommonUtils.GetGameObject(mUI2DBase, mDaoJiShiValue).SetActive(true);
			}                
        }
		void mChaKanBtnOnClick(GameObject go)
		{
		}

		void mLingQuBtnOnClick(GameObject go)
		{
			int finishCount = mNonPersistenLogicMember.m7DaysData.finish_data_list.Count;
			// Picks the first final-target item, in configuration order, that has any finish
			// entry, claimed or not. If none has one, the request is sent with id -1.
			int targetId = -1;
			for (int i=0; i < mNonPersistenLogicMember.mMsgTargetRewrad.Count; i++)
			{
				for (int j = 0; j < mNonPersistenLogicMember.m7DaysData.finish_data_list.Count; j++)
				{
					if (mNonPersistenLogicMember.m7DaysData.finish_data_list[j].id ==mNonPersistenLogicMember.mMsgTargetRewrad[i].id)
					{
						targetId = mNonPersistenLogicMember.mMsgTargetRewrad[i].id;
						break;
					}
				}
				if(targetId !=-1)
                {
					break;
                }
			}
			NetProto.MsgYYActProto msgYY = new NetProto.MsgYYActProto();
			msgYY.id = mNonPersistenLogicMember.ActID;
			msgYY.yy_act_7_days = new NetProto.MsgYYCondActOnProto();
			msgYY.yy_act_7_days.id = targetId;
			NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMSG_YY_ACT, msgYY, ENetSession.ENS_C2S);
		}

		void RefreshSelect(int days)
		{
			// Gives the selected tab's label a white gradient and moves the single selection
			// marker under that tab; every other tab gets the unselected gradient. Because the
			// marker is reparented, only one tab shows it at a time.
			for (int i = 0; i < mTypes.Length; i++)
			{
				if (i == days)
				{
					UILabel tabLabel = CommonUtils.GetComponent<UILabel>(mUI2DBase, mTypesLabel[i]);
					tabLabel.gradientTop = new Color(1f,1f,1f);
					tabLabel.gradientBottom = new Color(1f, 1f, 1f);
					CommonUtils.AddChild(CommonUtils.GetGameObject(mUI2DBase, mTypes[i]), mNonPersistenLogicMember.mXuanZhongObj);
					mNonPersistenLogicMember.mXuanZhongObj.transform.localPosition = new Vector3(0,-9f,0f);
				}
                else
                {
					UILabel tabLabel = CommonUtils.GetComponent<UILabel>(mUI2DBase, mTypesLabel[i]);
					tabLabel.gradientTop = new Color(0.00784f, 0.3647f,0.5411f);
					tabLabel.gradientBottom = new Color(0f, 0.7294f, 0.9725f);
				}

			}
		}

		/// <summary>
		/// Marks the first finish entry with this id as claimed, then switches the first row
		/// showing that item, if any, to the claimed state. The target panel and the red points are
		/// not redrawn here.
		/// </summary>
		public void RefreshItemOnSever(int id)
		{
			for (int i=0; i< mNonPersistenLogicMember.m7DaysData.finish_data_list.Count; i++)
			{
				if(mNonPersistenLogicMember.m7DaysData.finish_data_list[i].id==id)
                {
					mNonPersistenLogicMember.m7DaysData.finish_data_list[i].is_get = true;
					break;
				}

			}

			foreach (var item in mNonPersistenLogicMember.mAllGoodsRealIndex)
			{
				if (mNonPersistenLogicMember.msg[mNonPersistenLogicMember.mDays][item.Value].id == id)
				{
					CommonUtils.GetGameObject(item.Key, mBtn).SetActive(false);
					CommonUtils.GetGameObject(item.Key, mHadGet).SetActive(true);
					CommonUtils.GetGameObject(item.Key, mUnFinish).SetActive(false);
					break;
				}
			}
		}

		//如果收到数据更新就刷新修改公用的数据
		public void UpdateOnFinish(NetProto.MsgYYActCondPlayerData msg)
		{
			// Ignored when closed, since the per-open state is gone. Only the target panel is
			// redrawn; task rows keep their old state until RefreshActivtyInfo runs on a tab click
			// or reward event.
			if (mState == UIModulesState.open)
			{
				mNonPersistenLogicMember.m7DaysData = msg;
                RefreshTargetInfo();//目标进度条
            }
		}
		#endregion

		public override void Close()
		{
			if (!(UIModulesState.open == mState))
			{
				return;
			}
				
			// Update and the event handler are detached before the per-open state is destroyed and
			// nulled. In the other order, Update could run against a null member.
			UnRegistUpdate();

			UnRegistNonPersistenEvent();
			
			mNonPersistenLogicMember.Destory();

			mNonPersistenLogicMember = null;

			mUI2DBase.Hide();
			UIManager.GetSingleton().Destory2DUI(mUI2DBase);
			
			mUI2DBase = null;
			
			mState = UIModulesState.close;
		}

		/// <summary>
		/// While open, handles the reward event: finds the config item with the event's id, shows
		/// its awards in the prize dialog with the same type mapping as RefreshItem, then rebuilds
		/// the list and the target panel. Red points are refreshed even when no item matches. The
		/// handler always returns false.
		/// </summary>
		bool OnEvent(Event evt)
		{
			if (mState == UIModulesState.open)
			{
				EEventName evtName = evt.GetName();
				if(evtName == EEventName.SevenDaysActGetReward)
                {
					int evtId = (int)evt.GetParam("id");
					for (int i = 0; i < mNonPersistenLogicMember.YYAct7DasysMsg.ActCfg.yy_act_7_days_cfg.cfg.cfg_item_list.Count; i++)
					{
						if (mNonPersistenLogicMember.YYAct7DasysMsg.ActCfg.yy_act_7_days_cfg.cfg.cfg_item_list[i].id == evtId)
						{
							List< PrizeDialog.PrizeItemInfo > prizeItems = new List<PrizeDialog.PrizeItemInfo>();
							for (int j = 0; j < mNonPersistenLogicMember.YYAct7DasysMsg.ActCfg.yy_act_7_days_cfg.cfg.cfg_item_list[i].award_list.Count; j++)
							{
								NetProto.MsgActGoodsCfg msg_good_award = mNonPersistenLogicMember.YYAct7DasysMsg.ActCfg.yy_act_7_days_cfg.cfg.cfg_item_list[i].award_list[j];
								PrizeDialog.PrizeItemInfo prizerewardinfo = new PrizeDialog.PrizeItemInfo();
								if (msg_good_award.type == 1)
								{
									prizerewardinfo.mType = AnyItemType.WuJiang;
								}
								else if (msg_good_award.type == 2)
								{
									prizerewardinfo.mType = AnyItemType.Goods;
								}
								else
								{
									prizerewardinfo.mType = AnyItemType.DaiBi;
								}
								prizerewardinfo.mNum = msg_good_award.count;
								prizerewardinfo.mID = msg_good_award.name;
								prizeItems.Add(prizerewardinfo);
							}
							NewUIModulesManager.GetSingleton().GetUIModules<PrizeDialog>().Open(prizeItems, null);
							// Rebuilding re-sorts the list, so the newly claimed item moves below
							// the claimable and unfinished ones.
							RefreshActivtyInfo(mNonPersistenLogicMember.mDays);
							RefreshTargetInfo();
							break;

						}
					}
					RefershRedPoint();

				}

			}
			return false;
		}

		public override void Update(float deltaTime)
		{
			// Remaining time is the deadline minus now, shortened by ShowTime - ExPersistenceTime
			// days. Example: ShowTime 9 and ExPersistenceTime 7 make the countdown end two days
			// before mTimesOut.
			spantime = mNonPersistenLogicMember.mTimesOut - CommonUtils.TimeNow;
			totalhours = spantime.TotalHours;
			TotalhoursForSeven = spantime.Add(-new System.TimeSpan(mNonPersistenLogicMember.ShowTime - mNonPersistenLogicMember.ExPersistenceTime, 0, 0, 0));
			// At or below zero a fixed table string replaces the countdown. Above 24 hours the
			// table format gets days, hours, minutes and seconds; otherwise it shows plain
			// hh:mm:ss.
			if (TotalhoursForSeven.TotalHours <= 0)
			{
				mNonPersistenLogicMember.mDaoJiShiMianBan.text = StrTable.getStr(100693u, "Code.txt");
			}
			else
			{
				if (TotalhoursForSeven.TotalHours > 24.0)
				{
					mNonPersistenLogicMember.mDaoJiShiMianBan.text = string.Format(StrTable.getStr(100692u, "Code.txt"), TotalhoursForSeven.Days, TotalhoursForSeven.Hours, TotalhoursForSeven.Minutes, TotalhoursForSeven.Seconds);
				}
				else
				{
					mNonPersistenLogicMember.mDaoJiShiMianBan.text = string.Format("{0:D2}:{1:D2}:{2:D2}", TotalhoursForSeven.Hours, TotalhoursForSeven.Minutes, TotalhoursForSeven.Seconds);
				}

			}
		}
		
		private void RefershRedPoint()//红点显示
        {
			// Checks each of the seven tabs separately through SevenDaysPointForDays, which
			// rereads the activity manager instead of this panel's copy.
			for (int i = 0; i < 7; i++)
			{
				GameObject redPoint = CommonUtils.GetGameObject(mUI2DBase, string.Format(mRedPoint, i));
				if (SevenDaysPointForDays(i))
				{
					redPoint.SetActive(true);
				}
				else
                {
					redPoint.SetActive(false);
				}
			}
		}
        /// <summary>
        /// Static, so it can run while the panel is closed. It uses the first seven-day activity
        /// found in AllYYActCfg and returns false if there is none. It returns true if any item of
        /// that day, filtered the same way as Open's day lists, has a finish entry that is not yet
        /// claimed.
        /// </summary>
        public static bool SevenDaysPointForDays(int day)
        {
            MsgYYActCfg7Days sevenDaysCfg = null;
            foreach (KeyValuePair<int, YYActBase> cfg in Singleton<ActivityManager>.GetSingleton().AllYYActCfg)
            {
                MsgYYActCfg7Days cfg7days = cfg.Value as MsgYYActCfg7Days;
                if (cfg7days == null)
                {
                    continue;
                }
                else
                {
                    sevenDaysCfg = cfg7days;
                    break;
                }
            }
            if (sevenDaysCfg == null)
            {
                return false;
            }
            NetProto.MsgYYActCondPlayerData playerData = sevenDaysCfg.mMsgPlayerOneYYActData;
            List<NetProto.MsgYYActCondCfgItem> cfgItems = sevenDaysCfg.ActCfg.yy_act_7_days_cfg.cfg.cfg_item_list;
            for (int i = 0; i < cfgItems.Count; i++)
            {
                if (cfgItems[i].open_time == day && cfgItems[i].target_type != ((int)msg_php.E_YYAct_TargetType.E_YY_TT_DRAW_CARD)
                    && cfgItems[i].target_type != ((int)msg_php.E_YYAct_TargetType.E_YY_TT_LOGIN_ADD_UP))
                {
                    for (int j = 0; j < playerData.finish_data_list.Count; j++)
                    {
                        if (cfgItems[i].id == playerData.finish_data_list[j].id && playerData.finish_data_list[j].is_get == false)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }
}
