/*
 * Shows, for one KengWei slot in one formation type, the slot's WuJiang icon and name plus six
 * Fuwen level labels and six attribute labels, and sends the slot's Fuwen attribute ids to the
 * server when they change. Init sets up the event receiver once. Open builds the 2D UI, caches the
 * labels into per-open state, binds the buttons and calls RefreshFuwen, and Close tears all of
 * that down. While the UI is open, OnEvent redraws on Fuwen events. Once an EN_UPDATE_KENGWEIFUWEN
 * event has set mNeedTongBu, it sends the current slot's layout before the slot switches or the UI
 * closes. The per-open state is null outside Open and Close, so event handling depends on Close
 * unregistering the events before it drops that state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;




namespace PridaTec
{
	class KengWeiFuwenUI : BaseUI
	{
		/// <summary>
		/// Name passed to Create2DUI when Open builds this UI's view.
		/// </summary>
		private string mUIName = "KengWeiFuwenUI";
		/// <summary>
		/// Holds state that lives only while the UI is open: Open creates it and caches the label
		/// components, Close discards it, and OnEvent and RefreshFuwen read it.
		/// </summary>
		class NonPersistenLogicMember
		{
			/// <summary>
			/// Level labels in position order; RefreshFuwen fills entry i from FuWenData key i + 1,
			/// so list position 0 pairs with data key 1.
			/// </summary>
			public List<UILabel> FuwenLevelList = new List<UILabel>();
			/// <summary>
			/// Attribute labels in FuwenAttr order, so entry 0 is the FuwenAdd_3 label, entry 2 is
			/// FuwenAdd_6 and entry 5 is FuwenAdd_1.
			/// </summary>
			public List<UILabel> AttriList = new List<UILabel>();

			public UILabel Fuwen1Lvel;
			public UILabel Fuwen2Lvel;
			public UILabel Fuwen3Lvel;
			public UILabel Fuwen4Lvel;
			public UILabel Fuwen5Lvel;
			public UILabel Fuwen6Lvel;
			public UILabel Attri1;
			public UILabel Attri2;
			public UILabel Attri3;
			public UILabel Attri4;
			public UILabel Attri5;
			public UILabel Attri6;

			/// <summary>
			/// Filled from the slot's Fuwen list just before a sync message is built; the message
			/// entries are read from this field.
			/// </summary>
			public List<int> mOldFuWen;
			/// <summary>
			/// Set by an EN_UPDATE_KENGWEIFUWEN event and cleared once the sync message is sent, so
			/// a slot switch or close sends only when a change has arrived since the last send.
			/// </summary>
			public bool mNeedTongBu;
			/// <summary>
			/// Formation type whose Fuwen lists and battle array are shown; Open replaces this
			/// default with the type it is given.
			/// </summary>
			public NetProto.eFormationType CurZhenRong = NetProto.eFormationType.FORMATION_TYPE_ARENA_1;
			public void Destory()
			{

			}
		}
		/// <summary>
		/// Created in Init and kept across openings; it holds no members.
		/// </summary>
		class PersistenLogicMember
		{

		}

		NonPersistenLogicMember mNonPersistenLogicMember = null;
		PersistenLogicMember mPersistenLogicMember = null;
		/// <summary>
		/// Created in Init with OnEvent as its callback and dropped in UnInit, so Open and Close
		/// must run between those two calls.
		/// </summary>
		EventReceiver mEventReceiver;
		/// <summary>
		/// Level label paths, indexed by Fuwen position minus one; Open caches them into
		/// FuwenLevelList in this order.
		/// </summary>
		string[] FuwenLevel = {
							  "FuwenAttri/bg/Fuwen_1/level",
		                      "FuwenAttri/bg/Fuwen_2/level",
		                      "FuwenAttri/bg/Fuwen_3/level",
		                      "FuwenAttri/bg/Fuwen_4/level",
		                      "FuwenAttri/bg/Fuwen_5/level",
		                      "FuwenAttri/bg/Fuwen_6/level"
							      };
		/// <summary>
		/// Attribute label paths in the order they are cached; the FuwenAdd numbers do not follow
		/// the index, so reordering this array moves text onto other labels.
		/// </summary>
		string[] FuwenAttr = {
							  "FuwenAttri/bg/FuwenAdd_3/Label",
		                      "FuwenAttri/bg/FuwenAdd_4/Label",
		                      "FuwenAttri/bg/FuwenAdd_6/Label",
		                      "FuwenAttri/bg/FuwenAdd_5/Label",
		                      "FuwenAttri/bg/FuwenAdd_2/Label",
		                      "FuwenAttri/bg/FuwenAdd_1/Label"
							      };
		/// <summary>
		/// Clickable Fuwen objects; FuWenClick reads the number after the underscore in the clicked
		/// object's name, so these names decide the position passed on.
		/// </summary>
		string[] FuwenBtn = {
							  "FuwenAttri/bg/Fuwen_1",
		                      "FuwenAttri/bg/Fuwen_2",
		                      "FuwenAttri/bg/Fuwen_3",
		                      "FuwenAttri/bg/Fuwen_4",
		                      "FuwenAttri/bg/Fuwen_5",
		                      "FuwenAttri/bg/Fuwen_6",
							      };
		/// <summary>
		/// Texture names indexed by the colortype of the slot's KengWeiJinJie entry; indexes 0 and
		/// 1 share a name, and Open appends "_Alpha" to get the matching alpha texture.
		/// </summary>
		string[] mTextureByPinZhi =
		{
			"PY_hunke01", "PY_hunke01", "PY_hunke02", "PY_hunke03", "PY_hunke04", "PY_hunke05", "PY_hunke06"
		};

		/// <summary>
		/// Attribute display names, indexed by the attribute id stored in each Fuwen list entry;
		/// ids 0 and 1 read the same string. As a static initializer, it fetches the strings once,
		/// when the type is first initialized.
		/// </summary>
		public static string[] attrienum = {StrTable.getStr(100510),StrTable.getStr(100510),StrTable.getStr(100511),StrTable.getStr(100512),StrTable.getStr(100513),StrTable.getStr(100514),StrTable.getStr(100531),StrTable.getStr(100532),StrTable.getStr(100533),StrTable.getStr(100534),
                                                 StrTable.getStr(100535),StrTable.getStr(100536),StrTable.getStr(100537),StrTable.getStr(100538),StrTable.getStr(100539),StrTable.getStr(100540),StrTable.getStr(100541),StrTable.getStr(100542),StrTable.getStr(100543),StrTable.getStr(100544),
                                                 StrTable.getStr(100545),StrTable.getStr(100546),StrTable.getStr(100547),StrTable.getStr(100548),StrTable.getStr(100549),StrTable.getStr(100550),StrTable.getStr(100551),StrTable.getStr(100552),StrTable.getStr(100553),StrTable.getStr(100554),                                      

                                                 StrTable.getStr(100555),StrTable.getStr(100556),StrTable.getStr(100557),StrTable.getStr(100558),StrTable.getStr(100559),
                                                 StrTable.getStr(100560),StrTable.getStr(100561),StrTable.getStr(100562),

                                                 };
		/// <summary>
		/// Paths under the header texture: the WuJiang icon, the texture that follows the slot's
		/// colortype, the WuJiang name label and the button that opens FuWenUI.
		/// </summary>
		string mIcon = "FuwenAttri/Texture/Icon";
		string mPingZhiTexture = "FuwenAttri/Texture";
		string mName = "FuwenAttri/Texture/Name";
		string mBtn = "FuwenAttri/Texture/Btn";


		#region
		/// <summary>
		/// 注册非持久事件
		/// 发布者注册
		/// </summary>
		void RegistNonPersistenEvent()
		{
			// Only these events reach OnEvent while the UI is open; EN_UPDATE_WUJIANG is received,
			// but its case does nothing.
			mEventReceiver.RegisterEvent(EEventName.EN_UPDATE_WUJIANG);
			mEventReceiver.RegisterEvent(EEventName.EN_UPDATE_KENGWEIFUWEN);
			mEventReceiver.RegisterEvent(EEventName.SwichKengWei);
			mEventReceiver.RegisterEvent(EEventName.EN_UPDATE_FUWENLEVEL);

		}
		/// <summary>
		/// Mirrors RegistNonPersistenEvent; Close calls it before dropping the per-open state, so
		/// no handler runs after that state is gone.
		/// </summary>
		void UnRegistNonPersistenEvent()
		{
			mEventReceiver.UnregisterEvent(EEventName.EN_UPDATE_WUJIANG);
			mEventReceiver.UnregisterEvent(EEventName.EN_UPDATE_KENGWEIFUWEN);
			mEventReceiver.UnregisterEvent(EEventName.SwichKengWei);
			mEventReceiver.UnregisterEvent(EEventName.EN_UPDATE_FUWENLEVEL);

		}

		/// <summary>
		/// 持久事件（全程监听的事件）
		/// 子系统订阅的事件
		/// </summary>
		void RegistPersistenEvent()
		{
		}

		void UnRegistPersistenEvent()
		{

		}
		/// <summary>
		/// 初始化单例
		/// </summary>
		public override void Init()
		{
			// Sets up only the parts that outlive each opening; no view or labels exist until
			// Open.
			mPersistenLogicMember = new PersistenLogicMember();
			mEventReceiver = new EventReceiver(OnEvent);
			RegistPersistenEvent();
			mState = UIModulesState.init;

		}
		/// <summary>
		/// Reverses Init by dropping the receiver and marking the module uninitialised; it does not
		/// touch the view, which is left to Close.
		/// </summary>
		public override void UnInit()
		{
			UnRegistUpdate();
			UnRegistPersistenEvent();
			mEventReceiver = null;
			mState = UIModulesState.unInit;
		}
		/// <summary>
		/// 关闭ui
		/// </summary>
		public override void Close()
		{
			// Only an open UI is torn down, so a second Close, or a Close before Open, does
			// nothing.
			if (mState == UIModulesState.open)
			{
				// Pending changes are sent before the per-open state is dropped, because the
				// message needs CurZhenRong and the flag from it.
				if (mNonPersistenLogicMember.mNeedTongBu)
				{
					//数据同步
					KengWeiInfo kengweiInfo = PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)KengWeiID);

					mNonPersistenLogicMember.mOldFuWen = kengweiInfo.mFuwen[mNonPersistenLogicMember.CurZhenRong]; //创建临时的符文状态。

					// The message carries the slot id, the formation type and one entry per list
					// element, with Pos set to the index plus one; a list [5, 12] gives Pos 1 with
					// attrid 5 and Pos 2 with attrid 12.
					NetProto.MsgKenWeiFuWenAttr msg = new NetProto.MsgKenWeiFuWenAttr();
					msg.kenweiid = KengWeiID;
					msg.type = mNonPersistenLogicMember.CurZhenRong;

					for (int i = 0; i < mNonPersistenLogicMember.mOldFuWen.Count; i++)
					{
						NetProto.MsgFuWenAttr msgFuWen = new NetProto.MsgFuWenAttr();
						msgFuWen.Pos = (NetProto.EFuWenPos)(i + 1);
						msgFuWen.attrid = mNonPersistenLogicMember.mOldFuWen[i];
						msg.Attr.Add(msgFuWen);
					}

					Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgrequestKenWeiFuWenAttr, msg);
					//掩盖bug
					mNonPersistenLogicMember.mNeedTongBu = false;

					// Tells other listeners which slot was just sent, under the key
					// "kengweiIndex".
					Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UPDATE_FUWEN_TONGBU);
					evt.AddParam("kengweiIndex", KengWeiID);
					Singleton<EventManager>.GetSingleton().PostEvent(evt);



				}

				// Events are unregistered before the member object is set to null, so OnEvent
				// never runs against null state.
				UnRegistNonPersistenEvent();
				mNonPersistenLogicMember.Destory();
				mNonPersistenLogicMember = null;
				// Undoes the back-button and red-point registrations made in Open.
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
				Singleton<RedPointSystem>.GetSingleton().GetRedPoint<FuWenRedPoint>().UnRegisterGameObject();
				mUI2DBase.Hide();

				// The view is hidden, destroyed and cleared, so the next Open creates a fresh one.
				Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
				mUI2DBase = null;

				mState = UIModulesState.close;
				//关闭完成的后续操作
				ClosePost("");
			}

		}
		/// <summary>
		/// Slot currently shown. Open sets it and SwichKengWei replaces it; it serves both as the
		/// index into the battle array and as the value cast to eFormationJob.
		/// </summary>
		int KengWeiID;
		/// <summary>
		/// 当前System监听的Event
		/// </summary>
		/// <param name="evt"></param>
		/// <returns></returns>
		bool OnEvent(Event evt)
		{
			switch (evt.GetName())
			{
				case EEventName.EN_UPDATE_KENGWEIFUWEN:
					{
						// Marks the slot as changed, so a later switch or close sends the new
						// layout; the view is redrawn at once.
						mNonPersistenLogicMember.mNeedTongBu = true;
						RefreshFuwen(KengWeiID);

						break;
					}
				case EEventName.EN_UPDATE_FUWENLEVEL:
					{
						RefreshFuwen(KengWeiID);
						break;
					}
				case EEventName.SwichKengWei:
					{
						// The sync must run before KengWeiID is replaced below, because the
						// message and the posted event refer to the slot being left, not the one
						// being switched to.
						if (mNonPersistenLogicMember.mNeedTongBu)
						{
							//数据同步
							KengWeiInfo kengweiInfo = PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)KengWeiID);

							 mNonPersistenLogicMember.mOldFuWen = kengweiInfo.mFuwen[mNonPersistenLogicMember.CurZhenRong]; //创建临时的符文状态。

							NetProto.MsgKenWeiFuWenAttr msg = new NetProto.MsgKenWeiFuWenAttr();
							msg.kenweiid = KengWeiID;
							msg.type = mNonPersistenLogicMember.CurZhenRong;

							for (int i = 0; i < mNonPersistenLogicMember.mOldFuWen.Count; i++)
							{
								NetProto.MsgFuWenAttr msgFuWen = new NetProto.MsgFuWenAttr();
								msgFuWen.Pos = (NetProto.EFuWenPos)(i + 1);
								msgFuWen.attrid = mNonPersistenLogicMember.mOldFuWen[i];
								msg.Attr.Add(msgFuWen);
							}

							Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgrequestKenWeiFuWenAttr, msg);
							//掩盖bug
							mNonPersistenLogicMember.mNeedTongBu = false;

							Event evts = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UPDATE_FUWEN_TONGBU);
							evts.AddParam("kengweiIndex", KengWeiID);
							Singleton<EventManager>.GetSingleton().PostEvent(evts);

						
						}

						// The new slot comes from the event's mJob parameter, unboxed to int.
						KengWeiID = (int)evt.GetParam("mJob");
						RefreshFuwen(KengWeiID);
						break;
					}
				case EEventName.EN_UPDATE_WUJIANG:
					{

						break;
					}
				case EEventName.EN_UPDATE_FUWEN:
					{
						break;
					}
			}
			// Every case, including unmatched names, returns false.
			return false;
		}
		public override void Update(float deltaTime)
		{
		}
		/// <summary>
		/// 武将渠道开启
		/// </summary>
		public void Open(int id,NetProto.eFormationType type)
		{
			// A second Open while the UI is open is ignored, so its id and type do not replace the
			// current ones.
			if (mState == UIModulesState.open)
			{
				// 已经打开
				return;
			}

			Debug.Log(type+" 符文阵容");
			mNonPersistenLogicMember = new NonPersistenLogicMember();
			// Creates the view at depth Level_1000; every label and button lookup below needs it.
			mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
			mState = UIModulesState.open;
			// Events are registered only after mNonPersistenLogicMember exists, so a handler never
			// sees it as null.
			RegistNonPersistenEvent();
			mUI2DBase.Show();

			// The top bar's back button calls CliseClick; Close removes this registration.
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(CliseClick, StrTable.getStr(100574), null);
			// The formation type must be set before RefreshFuwen runs and before the Fuwen buttons
			// pass it on.
			mNonPersistenLogicMember.CurZhenRong = type;

			mNonPersistenLogicMember.Fuwen1Lvel = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, FuwenLevel[0]).GetComponent<UILabel>();
			mNonPersistenLogicMember.Fuwen2Lvel = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, FuwenLevel[1]).GetComponent<UILabel>();
			mNonPersistenLogicMember.Fuwen3Lvel = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, FuwenLevel[2]).GetComponent<UILabel>();
			mNonPersistenLogicMember.Fuwen4Lvel = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, FuwenLevel[3]).GetComponent<UILabel>();
			mNonPersistenLogicMember.Fuwen5Lvel = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, FuwenLevel[4]).GetComponent<UILabel>();
			mNonPersistenLogicMember.Fuwen6Lvel = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, FuwenLevel[5]).GetComponent<UILabel>();
			mNonPersistenLogicMember.FuwenLevelList.Clear();
			mNonPersistenLogicMember.FuwenLevelList.Add(mNonPersistenLogicMember.Fuwen1Lvel);
			mNonPersistenLogicMember.FuwenLevelList.Add(mNonPersistenLogicMember.Fuwen2Lvel);
			mNonPersistenLogicMember.FuwenLevelList.Add(mNonPersistenLogicMember.Fuwen3Lvel);
			mNonPersistenLogicMember.FuwenLevelList.Add(mNonPersistenLogicMember.Fuwen4Lvel);
			mNonPersistenLogicMember.FuwenLevelList.Add(mNonPersistenLogicMember.Fuwen5Lvel);
			mNonPersistenLogicMember.FuwenLevelList.Add(mNonPersistenLogicMember.Fuwen6Lvel);

 
			// Attribute labels are cached in FuwenAttr order, not in FuwenAdd number order.
			mNonPersistenLogicMember.Attri1 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, FuwenAttr[0]).GetComponent<UILabel>();
			mNonPersistenLogicMember.Attri2 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, FuwenAttr[1]).GetComponent<UILabel>();
			mNonPersistenLogicMember.Attri3 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, FuwenAttr[2]).GetComponent<UILabel>();
			mNonPersistenLogicMember.Attri4 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, FuwenAttr[3]).GetComponent<UILabel>();
			mNonPersistenLogicMember.Attri5 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, FuwenAttr[4]).GetComponent<UILabel>();
			mNonPersistenLogicMember.Attri6 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, FuwenAttr[5]).GetComponent<UILabel>();
			mNonPersistenLogicMember.AttriList.Clear();
			mNonPersistenLogicMember.AttriList.Add(mNonPersistenLogicMember.Attri1);
			mNonPersistenLogicMember.AttriList.Add(mNonPersistenLogicMember.Attri2);
			mNonPersistenLogicMember.AttriList.Add(mNonPersistenLogicMember.Attri3);
			mNonPersistenLogicMember.AttriList.Add(mNonPersistenLogicMember.Attri4);
			mNonPersistenLogicMember.AttriList.Add(mNonPersistenLogicMember.Attri5);
			mNonPersistenLogicMember.AttriList.Add(mNonPersistenLogicMember.Attri6);


			if (mNonPersistenLogicMember.CurZhenRong != PlayState.mainPlayer.mCompleteMember.GetFormationType(NetProto.eFormationType.FORMATION_TYPE_ARENA_1))
			{
				mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBtn).gameObject.SetActive(true);
				Singleton<RedPointSystem>.GetSingleton().GetRedPoint<FuWenRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "FuwenAttri/Texture/Btn/HongDian"));
			}
			else
			{
				     mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBtn).gameObject.SetActive(true);
				Singleton<RedPointSystem>.GetSingleton().GetRedPoint<FuWenRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "FuwenAttri/Texture/Btn/HongDian"));
			}
			// Binds the button under mBtn to FuWenPeiYangClick; the red point registered just
			// above is removed in Close.
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBtn).gameObject, 4, new UIEventListener.VoidDelegate[] { FuWenPeiYangClick }, null, null, false);
			// Set before the lookups below, which fetch the slot by this id.
			KengWeiID = id;

			// One click binding per Fuwen button; the bound is the six cached level labels, which
			// matches the six FuwenBtn paths.
			for (int i = 0; i < mNonPersistenLogicMember.FuwenLevelList.Count; i++)
			{
				Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, FuwenBtn[i]).gameObject, (int)UIEventTriggerType.OnClick, new UIEventListener.VoidDelegate[] { FuWenClick }, null, null, false);
			}

			KengWeiInfo kengweiInfo = PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)KengWeiID);

			if(kengweiInfo != null)
			{
				// mJinJieLevel is converted to int to look up the KengWeiJinJie entry, whose
				// colortype picks the texture; with no KengWeiInfo, the texture is left unchanged.
				KengWeiJinJie kengwejinjie=	Singleton<KengWeiJinJieMrg>.GetSingleton().GetKengWeiJinJieInfo(System.Convert.ToInt32(kengweiInfo.mJinJieLevel));

				CommonUtils.SetUIMainTexture(CommonUtils.GetComponent<UITexture>(mUI2DBase, mPingZhiTexture), mTextureByPinZhi[kengwejinjie.colortype]);
				CommonUtils.SetUIAlphaTexture(CommonUtils.GetComponent<UITexture>(mUI2DBase, mPingZhiTexture), mTextureByPinZhi[kengwejinjie.colortype] + "_Alpha");


			}
		
			RefreshFuwen(KengWeiID);
			OpenPost();

		    
		}

		/// <summary>
		/// When the back button is pressed, closes the HunSiCaoZuo module before closing this one.
		/// </summary>
		void CliseClick(GameObject obj)
		{
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HunSiCaoZuo>().Close();
			Close();
		}
		//根据武将Id设置符文阵容的武将
		void RefreshFuwen(int id)
		{
		
				// The current formation's battle array gives the WuJiang id at this slot index; an
				// id of 0 shows a lock icon and an empty name.
				int wujiang = PlayState.mainPlayer.GetEmBattle(mNonPersistenLogicMember.CurZhenRong).mEmWuJiang[id];

				if (wujiang != 0)
				{	 
					// The icon name is the id padded to two digits, so id 7 gives "HK_07" and id
					// 123 gives "HK_123".
					CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mIcon), "HeadIcon2", string.Format("HK_{0:D2}", wujiang));
					CommonUtils.GetComponent<UILabel>(mUI2DBase, mName).text = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)wujiang).strName;
				}
				else
				{
					CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mIcon),"JiChuTuBiao3", "MW_suo");
					CommonUtils.GetComponent<UILabel>(mUI2DBase, mName).text = "";

				}

				KengWeiInfo kengweiInfo = PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)id);
				// Without KengWeiInfo, the icon and name are updated but the Fuwen labels keep
				// their previous text.
				if (kengweiInfo == null)
				{
					return;
				}

				// Entry i of the formation's list fills label i. The level comes from FuWenData
				// key i + 1, and the value comes from FuwenLevelAttriMgr using that level and the
				// attribute id; the list must be no longer than the six cached labels.
				for (int i = 0; i < kengweiInfo.mFuwen[mNonPersistenLogicMember.CurZhenRong].Count; i++)
				{
					mNonPersistenLogicMember.FuwenLevelList[i].text = string.Format("LV.{0}", PlayState.mainPlayer.mCompleteMember.FuWenData[i + 1].level);
					string mAttri = attrienum[kengweiInfo.mFuwen[mNonPersistenLogicMember.CurZhenRong ][i]];
					int Attrinumber = Singleton<FuwenLevelAttriMgr>.GetSingleton().GetAttriValue(PlayState.mainPlayer.mCompleteMember.FuWenData[i + 1].level,kengweiInfo.mFuwen[mNonPersistenLogicMember.CurZhenRong][i]);
                   
                    // [-] and [47E801FF] are NGUI colour tags: the name closes its colour, and the
                    // value that follows is shown in the given colour.
                    mNonPersistenLogicMember.AttriList[i].text = string.Format("{0}[-]    [47E801FF]+{1}", mAttri, AttriValue(kengweiInfo.mFuwen[mNonPersistenLogicMember.CurZhenRong][i],Attrinumber));
				}

		}
        /// <summary>
        /// Formats an attribute value: the listed types show the number as is, and every other type
        /// is read in hundredths of a percent. For example, type 6 with value 5000 gives 5000 /
        /// 10000 * 100 = 50, shown as "50%", while type 1 with 5000 gives "5000".
        /// </summary>
        public static string AttriValue(int type,float value)
        {
            switch (type)        
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 11:
                case 13:
                case 15:
                case 16:
               case 34:      
                    {
                        return value.ToString();
                    }
                default:
                    {
                        return(value / 10000f * 100f) +"%";                 
                    }
            }
        }
		//点击符文查看符文属性
		void FuWenClick(GameObject obj)
		{
			// Takes the text after the first underscore of the clicked object's name, so "Fuwen_3"
			// gives position 3, which KengWeiFwAttri receives together with the slot and the
			// formation type.
			int poxId = int.Parse((obj.name.Substring(obj.name.IndexOf("_") + 1)));
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengWeiFwAttri>().Open(KengWeiID, poxId, this.mNonPersistenLogicMember.CurZhenRong);
		}
		//符文培养
		void FuWenPeiYangClick(GameObject obj)
		{
			// Opens FuWenUI in its OnlyFuWen configuration; this UI stays open.
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FuWenUI>().Open(PyxAndFuWenConfigUI.ConfigName.OnlyFuWen);
		}

		#endregion
	}
}
