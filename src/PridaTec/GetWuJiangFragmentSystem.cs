/*
 * Shows a popup for one goods item, chosen by the OriName parameter of an open event: its quality
 * frame, its icon or hero head, its name, the owned count and, for hero fragments, the count
 * needed for the next star. The request lives in the static CurrentInfo: OnEvent fills it, then
 * Open or Refresh reads it, and Close resets it. Init must run first, because it registers the
 * four events that OnEvent handles. Open builds the UI, binds both close buttons, fills the UI and
 * then applies the stored plane x, screen-close and grey-back settings. While the UI is open, the
 * other events slide the panel between anchor points or switch the close layer or grey back on and
 * off.
 */
using System;
using System.Collections.Generic;

namespace PridaTec
{
	/// <summary>
	/// Request data for the popup. OnEvent sets the name, callback and type; Open reads mPlanePosX
	/// and the two enable flags; Clear restores every field.
	/// </summary>
	public class GetWuJiangFragmentInfo
	{
		/// <summary>
		/// Goods config key. Refresh looks it up both in GoodsPropertyCfgMgr and in the player's
		/// goods list.
		/// </summary>
		public string mOriName = "";
		/// <summary>
		/// Fires at most once per request, because GuanKaInfoItemOnClick calls it and then nulls
		/// it.
		/// </summary>
		public VoidDelegate FinishHandle = null;
		public string mType = "";
		/// <summary>
		/// Open assigns this as the view panel's local x and keeps the panel's y and z.
		/// </summary>
		public float mPlanePosX = 0f;
		public bool mEnableScreenClose = true;
		public bool mEnableScreenBack = true;

		/// <summary>
		/// Restores the field initializers. Close calls this on the static CurrentInfo, so a later
		/// open that sets no new values gets x 0 and both screen flags on.
		/// </summary>
		public void Clear()
		{
			mOriName = "";
			FinishHandle = null;
			mType = "";
			mPlanePosX = 0;
			mEnableScreenClose = true;
			mEnableScreenBack = true;
		}

		public delegate void VoidDelegate();
	}

	public class GetWuJiangFragmentSystem
	{
		/// <summary>
		/// Where the view panel sits after the last move tween. Open resets it to CENTRE.
		/// </summary>
		private enum PosState
		{
			CENTRE,
			LEFT,
			RIGHT,
		}

		/// <summary>
		/// Owns game objects created for one showing. Refresh calls Clear first and Close calls
		/// Destory, so tracked objects never outlive a refresh or an open.
		/// </summary>
		public class NonPersistenLogicMember
		{

			public List<UnityEngine.GameObject> mAllGuanKaInfoItemObj = new List<UnityEngine.GameObject>();			

			public void Clear()
			{
				for (int i = 0; i < mAllGuanKaInfoItemObj.Count; i++ )
				{
					UnityEngine.Object.DestroyImmediate(mAllGuanKaInfoItemObj[i]);
					mAllGuanKaInfoItemObj[i] = null;
				}
				mAllGuanKaInfoItemObj.Clear();
			}

			public void Destory()
			{
				Clear();
			}
		}

		/// <summary>
		/// Static, so every instance shares one request. OnEvent writes it before Open or Refresh
		/// reads it.
		/// </summary>
		public static GetWuJiangFragmentInfo CurrentInfo = new GetWuJiangFragmentInfo();

		//property
		public UIModulesState mState = UIModulesState.null_state;

		//private member
		EventReceiver mEventReceiver = null;
		private PosState curPositionState;
		UI2DBase mUI2DBase = null;
		NonPersistenLogicMember mNonPersistenLogicMember = null;

		/// <summary>
		/// Prefab name and child paths under the UI root. Every FindChild call uses these, so they
		/// must match the prefab hierarchy.
		/// </summary>
		private string mUIName = "WuJiangSuiPianTuJing";
		private string mWuJiangPinjie = "XianShi_5_20/PingJieKuang";
		private string mSuiPianMark = "XianShi_5_20/SuiPian";
		private string mWuJiangHead = "XianShi_5_20/TouXiang";
		private string mIcon = "XianShi_5_20/TuBiao";
		private string mWuJiangNameLable = "XianShi_5_20/MingZhi";
		private string mSuiPianCountRatioLable = "XianShi_5_20/ShuLiang";
		private string mSuiPianLocationJJCShop = "XianShi_5_20/JinJiShangDianTuJing";
		private string mSuiPianLocationSMShop = "XianShi_5_20/ShengMiShangDianTuJing";
		private string mSuiPianLocationGHShop = "XianShi_5_20/GongHuiShangDianTuJing";
		private string mSuiPianLocationHuoDong = "XianShi_5_20/HuoDongTuJing";
		private string mSuiPianLocationFB = "XianShi_5_20/FuBengTuJing";
		private string mSuiPianLocationFBGrid = "XianShi_5_20/FuBengTuJing/Grid";
		private string mCommonWay = "XianShi_5_20/TongYongTuJing";
		private string mGuanKaInfoItem = "WuJiangSuiPianTuJing_GuanKaItem";
		private string mGuanKaInfoItemChapter = "ZhangJieMingZhi";
		private string mGuanKaInfoJingYingIcon = "JingYingBiaoJi";
		private string mGuanKaInfoItemName = "GuanKaMingZhi";
		private string mGuanKaInfoNoOpen = "WeiKaiQi";
		private string mGuanKaInfoGo = "QianWang";
		private string mGuanKaInfoStar = "XinJi";
		private string mCloseBuntton = "XianShi_5_20/GuanBi";
		private string mFullScreenCloseButton = "QuanPingZhuDang";
		private string mViewPlane = "XianShi_5_20";
		/// <summary>
		/// Anchor transforms that serve only as start and end points for the move tweens.
		/// </summary>
		private string mLocationLeft = "DingWei/Zuo";
		private string mLocationRight = "DingWei/You";
		private string mLocationCenter = "DingWei/Zhong";

		public GetWuJiangFragmentSystem()
		{
		}

		/// <summary>
		/// Registers the four events that OnEvent dispatches. This must happen before any open
		/// event is posted; UnInit unregisters them and drops the receiver.
		/// </summary>
		public void Init()
		{
			mState = UIModulesState.init;
			mEventReceiver = new EventReceiver(OnEvent);
			mEventReceiver.RegisterEvent(EEventName.EN_OPEN_GETWUJIANGFRAGMENT_UI);
			mEventReceiver.RegisterEvent(EEventName.EN_GETWUJIANGFRAGMENT_MOVE);
			mEventReceiver.RegisterEvent(EEventName.EN_GETWUJIANGFRAGMENT_ENABLE_SCREENCLOSE);
			mEventReceiver.RegisterEvent(EEventName.EN_GETWUJIANGFRAGMENT_ENABLE_SCREENBLACK);
		}

		public void UnInit()
		{
			mState = UIModulesState.unInit;
			mEventReceiver.UnregisterEvent(EEventName.EN_OPEN_GETWUJIANGFRAGMENT_UI);
			mEventReceiver.UnregisterEvent(EEventName.EN_GETWUJIANGFRAGMENT_MOVE);
			mEventReceiver.UnregisterEvent(EEventName.EN_GETWUJIANGFRAGMENT_ENABLE_SCREENCLOSE);
			mEventReceiver.UnregisterEvent(EEventName.EN_GETWUJIANGFRAGMENT_ENABLE_SCREENBLACK);
			mEventReceiver = null;
		}

		public void Update()
		{
		}

		/// <summary>
		/// Returns early when already open, so a repeated open never creates a second 2D UI.
		/// </summary>
		public void Open()
		{
			if (UIModulesState.open == mState)
			{
				return;
			}

			// Must exist before Refresh runs, because Refresh calls Clear on it.
			mNonPersistenLogicMember = new NonPersistenLogicMember();
			//新建2dui
			mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
       
			// Binding and refreshing both look up children of mUI2DBase, so both must follow
			// Create2DUI.
			BindEvent();
   
			Refresh();
      
			mUI2DBase.Show("");
			mState = UIModulesState.open;

			//重置界面类型
			curPositionState = PosState.CENTRE;

			// Moves the panel to the requested x and keeps its current y and z. After a Clear this
			// is x 0.
			mUI2DBase.GameObject.transform.FindChild(mViewPlane).localPosition = new UnityEngine.Vector3(CurrentInfo.mPlanePosX, mUI2DBase.GameObject.transform.FindChild(mViewPlane).localPosition.y, mUI2DBase.GameObject.transform.FindChild(mViewPlane).localPosition.z);

			// Applies the stored flags. The grey back uses the first GreyBackScreenControl found
			// under the UI root, so the prefab needs at least one.
			mUI2DBase.GameObject.transform.FindChild(mFullScreenCloseButton).gameObject.SetActive(CurrentInfo.mEnableScreenClose);
			((UnityEngine.Behaviour)mUI2DBase.GameObject.GetComponentsInChildren<GreyBackScreenControl>()[0]).enabled = (CurrentInfo.mEnableScreenBack);
		}

		/// <summary>
		/// Does nothing unless open. It destroys the tracked objects, then hides and destroys the
		/// UI, resets the shared request and finally posts two events.
		/// </summary>
		public void Close()
		{
			if (UIModulesState.open == mState)
			{
				mNonPersistenLogicMember.Destory();
				mNonPersistenLogicMember = null;

				mUI2DBase.Hide();
				Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
				mUI2DBase = null;

				// Without this reset, the flags and plane x set for this showing would carry into
				// the next open.
				CurrentInfo.Clear();

				mState = UIModulesState.close;

				//关闭任何显示武将、星石、装备详细信息的UI
				Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GETWUJIANG_OR_EQUIP_OR_BAOSHI_CLOSED));
				Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CLOSE_HEROINTRO_UI));
			}
		}

		/// <summary>
		/// The close button and the full-screen layer both lead to Close.
		/// </summary>
		private void BindEvent()
		{
			UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mCloseBuntton).gameObject).onClick += CloseOnClick;
			UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mFullScreenCloseButton).gameObject).onClick += FullScreenCloseOnClick;
		}

		/// <summary>
		/// Fills the UI from CurrentInfo.mOriName. The locals start as quality 1, empty name and
		/// count 0, so a name with no config still shows the quality-1 frame and count 0.
		/// </summary>
		public void Refresh()
		{
			mNonPersistenLogicMember.Clear();
		
			// Hides the shop and event route markers first. The switch below turns at most one
			// marker back on.
			mUI2DBase.GameObject.transform.FindChild(mSuiPianLocationJJCShop).gameObject.SetActive(false);
			mUI2DBase.GameObject.transform.FindChild(mSuiPianLocationSMShop).gameObject.SetActive(false);
			mUI2DBase.GameObject.transform.FindChild(mSuiPianLocationGHShop).gameObject.SetActive(false);
			mUI2DBase.GameObject.transform.FindChild(mSuiPianLocationHuoDong).gameObject.SetActive(false);

			//填充信息
			string icoAltasName = "";
			string icoSpriteName = "";
			uint quality = 1;
			string name = "";
			int count = 0;
			UInt32 location = 0;
			bool fagment = false;

			uint preCountNeed = 0;//前进等级需要碎片数
			GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(CurrentInfo.mOriName);
			if (cfg != null)
			{
				icoAltasName = cfg.mIconAtlasName;
				icoSpriteName = cfg.mIconSpriteName;
				quality = cfg.mQuality;
				name = cfg.mDisplayName;

				MainPlayerGoodsInfo goodInfo = null;
				// If the player does not hold the item, count stays 0.
				PlayState.mainPlayer.Attribute.mGoodsList.TryGetValue(CurrentInfo.mOriName, out goodInfo);
				if (goodInfo != null)
				{
					count = goodInfo.mCount;
				}

				if (cfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN)//武将碎片
				{
					fagment = true;
					// For hero fragments the shard id parsed from the first custom parameter is the
					// hero ID.
					int wujiangID = Convert.ToInt32(cfg.SuiPianID);

					// If the player does not own the hero, the head comes from the hero config and
					// preCountNeed stays 0, so the label reads count/0.
					WuJiangInfo wuJiangInfo = PlayState.mainPlayer.GetWuJiangDataByID(wujiangID);
					if (wuJiangInfo == null)
					{
						WuJiangPropertyCfg wuJiangCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((UInt32)wujiangID);
						icoAltasName = wuJiangCfg.uBigHeadAtalsName;
						icoSpriteName = wuJiangCfg.uBigHeadSpriteName;
					}
					else
					{
						icoAltasName = wuJiangInfo.WuJiangCfg.uBigHeadAtalsName;
						icoSpriteName = wuJiangInfo.WuJiangCfg.uBigHeadSpriteName;
						// Indexed by the next star level: a hero at 2 stars reads entry 3.
						preCountNeed = Singleton<WuJiangUpStarProperty>.GetSingleton().mUpStarNeedSuiPianCount[wuJiangInfo.Stars+1];
					}
				}
			}

			//show data
			var pingJieIcoName = Singleton<PublicIconPropertyCfg>.GetSingleton().GetPingJieIconName(quality);
			// The quality selects the frame. Element 0 is used as the atlas and element 1 as the
			// sprite name.
			CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(mWuJiangPinjie).gameObject.GetComponent<UISprite>(),
				pingJieIcoName[0], pingJieIcoName[1]);

			// Only one of the two icon objects is activated here; Refresh deactivates the
			// other.
			if (fagment)
			{
				mUI2DBase.GameObject.transform.FindChild(mIcon).gameObject.SetActive(false);
				mUI2DBase.GameObject.transform.FindChild(mWuJiangHead).gameObject.SetActive(true);
				CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(mWuJiangHead).gameObject.GetComponent<UISprite>(),
					icoAltasName, icoSpriteName);
				mUI2DBase.GameObject.transform.FindChild(mSuiPianMark).gameObject.SetActive(true);
			}
			else
			{
				mUI2DBase.GameObject.transform.FindChild(mWuJiangHead).gameObject.SetActive(false);
				mUI2DBase.GameObject.transform.FindChild(mSuiPianMark).gameObject.SetActive(false);
				mUI2DBase.GameObject.transform.FindChild(mIcon).gameObject.SetActive(true);
				CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(mIcon).gameObject.GetComponent<UISprite>(),
					icoAltasName, icoSpriteName);
			}
			// Sets the name label and its shadow, passing the quality as the last argument.
			CommonUtils.SetLabelWithShadow(mUI2DBase.GameObject, mWuJiangNameLable, "Shadow", name, (int)quality);

			//碎片数
			if(fagment)
			{
				// With count 3 and preCountNeed 10 this shows (3/10) inside the colour tags. Items
				// that are not fragments show only (3).
				mUI2DBase.GameObject.transform.FindChild(mSuiPianCountRatioLable).gameObject.GetComponent<UILabel>().text = "[6E1004]([-][FF0000]" + count.ToString() + "[-][6E1004]/" + preCountNeed.ToString() + ")[-]";
			}
			else
			{
				mUI2DBase.GameObject.transform.FindChild(mSuiPianCountRatioLable).gameObject.GetComponent<UILabel>().text = "[6E1004]([-][FF0000]" + count.ToString() + "[-][6E1004])[-]";
			}

			int maxOpenGuanKaID;
			int maxOpenChapter;

			//pu tong sign
			maxOpenGuanKaID = ChapterGuanKaCommonInfo.GetPuTongLastOpenChapterGuanKaID();

			// Chapter is the ID divided by 1000, so ID 3012 gives chapter 3.
			maxOpenChapter = maxOpenGuanKaID / 1000;

			//jin ying sign
			maxOpenGuanKaID = ChapterGuanKaCommonInfo.GetJinYingLastOpenChapterGuanKaID();

			maxOpenChapter = maxOpenGuanKaID / 1000;

			//show tip
			switch (location)
			{
				// location picks which route marker to show. The cases compare against enum values
				// cast to byte, and a value with no matching case shows no marker.
				case (byte)EEquipGetType.EEGT_INSTANCE:
					mUI2DBase.GameObject.transform.FindChild(mSuiPianLocationFB).gameObject.SetActive(true);
					break;
				case (byte)EEquipGetType.EEGT_SHOP_JJC:
					mUI2DBase.GameObject.transform.FindChild(mSuiPianLocationJJCShop).gameObject.SetActive(true);
					break;
				case (byte)EEquipGetType.EEGT_SHOP_SM:
					mUI2DBase.GameObject.transform.FindChild(mSuiPianLocationSMShop).gameObject.SetActive(true);
					break;
				case (byte)EEquipGetType.EEGT_SHOP_GH:
					mUI2DBase.GameObject.transform.FindChild(mSuiPianLocationGHShop).gameObject.SetActive(true);
					break;
				case (byte)EEquipGetType.EEGT_PROMOTION:
					mUI2DBase.GameObject.transform.FindChild(mSuiPianLocationHuoDong).gameObject.SetActive(true);
					break;
				case (byte)EEquipGetType.EEGT_RESOLVE:
					mUI2DBase.GameObject.transform.FindChild(mCommonWay).gameObject.SetActive(true);
					// The common-route label takes its text from string table key 101301.
					CommonUtils.GetComponent<UILabel>(mUI2DBase, mCommonWay + "/Label").text = StrTable.getStr(101301);
					break;
				default:
					break;
			}
		}

		private void CloseOnClick(UnityEngine.GameObject obj)
		{
			Close();
		}

		private void FullScreenCloseOnClick(UnityEngine.GameObject obj)
		{
			Close();
		}

		/// <summary>
		/// Runs and clears the finish callback before closing, so the callback fires once per
		/// request.
		/// </summary>
		private void GuanKaInfoItemOnClick(UnityEngine.GameObject obj)
		{
			if(CurrentInfo.FinishHandle != null)
			{
				CurrentInfo.FinishHandle();
				CurrentInfo.FinishHandle = null;
			}

			// The object name packs a map ID and a final sub-map digit. Name 10235 gives mapID
			// 1023 and sub-map 5, then chapter 1 and stage 23.
			int mapID = Convert.ToInt32(obj.name) / 10;
			int subMapId = Convert.ToInt32(obj.name) % 10;

			int chapterId = mapID / 1000;
			int guanId = mapID % 1000;

			Close();
		}

		/// <summary>
		/// Dispatches the registered events and returns true for each of them.
		/// </summary>
		bool OnEvent(Event evt)
		{
			switch (evt.GetName())
			{
				case EEventName.EN_OPEN_GETWUJIANGFRAGMENT_UI:
				{
					// Reads the parameters first, because Open and Refresh both read CurrentInfo.
					CurrentInfo.mOriName = Convert.ToString(evt.GetParam("OriName"));
					CurrentInfo.FinishHandle = evt.GetParam("FinishHandle") as GetWuJiangFragmentInfo.VoidDelegate;
					CurrentInfo.mType = Convert.ToString(evt.GetParam("Type"));

					// When already open, the UI is refilled in place, so the plane x and the
					// screen flags are not applied again.
					if (mState == UIModulesState.open)
					{
						Refresh();
					}
					else
					{
						Open();
					}
				}
					break;
				case EEventName.EN_GETWUJIANGFRAGMENT_MOVE:
				{
					if (UIModulesState.open == mState)
					{
						UnityEngine.GameObject viewPlane = mUI2DBase.GameObject.transform.FindChild(mViewPlane).gameObject;

						// Dir 1 and 3 return to the centre from the left and from the right; 2
						// moves from centre to right and 4 from centre to left. Each tween lasts
						// 0.3 seconds and is skipped when the panel is already in the target
						// state. Any other value starts no tween.
						int moveDir = Convert.ToInt32(evt.GetParam("Dir"));
						switch (moveDir)
						{
							case 1:
								if (curPositionState != PosState.CENTRE)
								{
									TweenTransform.Begin(viewPlane, 0.3f, mUI2DBase.GameObject.transform.FindChild(mLocationLeft).gameObject.transform, mUI2DBase.GameObject.transform.FindChild(mLocationCenter).gameObject.transform);
									curPositionState = PosState.CENTRE;
								}
								break;
							case 2:
								if (curPositionState !=PosState.RIGHT)
								{
									TweenTransform.Begin(viewPlane, 0.3f, mUI2DBase.GameObject.transform.FindChild(mLocationCenter).gameObject.transform, mUI2DBase.GameObject.transform.FindChild(mLocationRight).gameObject.transform);
									curPositionState = PosState.RIGHT;
								}
								break;
							case 3:
								if (curPositionState != PosState.CENTRE)
								{
									TweenTransform.Begin(viewPlane, 0.3f, mUI2DBase.GameObject.transform.FindChild(mLocationRight).gameObject.transform, mUI2DBase.GameObject.transform.FindChild(mLocationCenter).gameObject.transform);
									curPositionState = PosState.CENTRE;
								}
								break;
							case 4:
								if (curPositionState != PosState.LEFT)
								{
									TweenTransform.Begin(viewPlane, 0.3f, mUI2DBase.GameObject.transform.FindChild(mLocationCenter).gameObject.transform, mUI2DBase.GameObject.transform.FindChild(mLocationLeft).gameObject.transform);
									curPositionState = PosState.LEFT;
								}
								break;
						}

						// Set on every move event. When the panel's tween finishes, the grid under
						// the instance route is flagged to reposition.
						viewPlane.GetComponent<UITweener>().SetOnFinished(delegate()
						{
							mUI2DBase.GameObject.transform.FindChild(mSuiPianLocationFBGrid).GetComponent<UIGrid>().repositionNow = true;
						});
					}
				}
					break;
				case EEventName.EN_GETWUJIANGFRAGMENT_ENABLE_SCREENCLOSE:
				{
					if (UIModulesState.open == mState)
					{
						// Reads the Enable parameter with Convert.ToBoolean. The event is ignored
						// while the UI is closed.
						mUI2DBase.GameObject.transform.FindChild(mFullScreenCloseButton).gameObject.SetActive(Convert.ToBoolean(evt.GetParam("Enable")));
					}
				}
					break;
				
				case EEventName.EN_GETWUJIANGFRAGMENT_ENABLE_SCREENBLACK:
				{
					if (UIModulesState.open == mState)
					{
						((UnityEngine.Behaviour)mUI2DBase.GameObject.GetComponentsInChildren<GreyBackScreenControl>()[0]).enabled = (Convert.ToBoolean(evt.GetParam("Enable")));
					}
				}
					break;
			}
			
			return true;
		}

		/// <summary>
		/// Returns the panel's live x, which can differ from mPlanePosX after moves. Returns 0 when
		/// the UI is not open.
		/// </summary>
		public float GetPlanePosX()
		{
			if (UIModulesState.open == mState)
			{
				return mUI2DBase.GameObject.transform.FindChild(mViewPlane).localPosition.x;
			}

			return 0;
		}
	}
}
