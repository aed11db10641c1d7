/*
 * Shows a full-screen loading overlay while the client moves between regions. It picks one of
 * several layouts from the region's configured type and drives that layout's progress display
 * until it is closed. Open classifies the region, builds the layout, sets a loading state and
 * registers for per-frame updates and map events. Update then advances that state and asks the
 * current PlayState to change region once the state reaches ing. For arena layouts, ten portrait
 * textures are loaded through an init queue before that point, and progress for both sides is
 * shown, sent to the server or simulated for robot opponents. Closing can be immediate or counted
 * down in frames, and _Close releases textures, events and the per-open state object in a fixed
 * order.
 */
using System;
using System.Collections;
using UnityEngine;
using ResourceControl;
using NetProto;
namespace PridaTec
{
	/// <summary>
	/// Per-open data lives in a NonPersistenLogicMember that Open creates and _Close discards, so
	/// each public method that reads it first checks that mState is open.
	/// </summary>
	public class LoadingUI : BaseUI
	{
		/// <summary>
		/// 非常驻逻辑成员变量结构体
		/// </summary>
		private class NonPersistenLogicMember
		{
			/// <summary>
			/// region_res_id drives the prefab and labels and may be replaced in the IsJiaoXue
			/// arena branch of Open. region_res_id_real_change always keeps the id passed to Open
			/// and is the one given to OnClientChangeRegion.
			/// </summary>
			public int region_res_id;
			public int region_res_id_real_change;
			public LoadingType mLoadingType = LoadingType.Normal;
			/// <summary>
			/// Open moves this to pre (arena, waiting on portraits), ing (region change due on the
			/// next Update) or post (nothing left for Update to request). JuQing_Begin leaves it at
			/// none until its coroutine finishes.
			/// </summary>
			public LoadingState mLoadingState = LoadingState.none;
			/// <summary>
			/// Stored clamped to 1 by SetProgressValue and compared with mLastProgressValue to
			/// drive the simulated robot progress.
			/// </summary>
			public float mProgressValue;
			public float mOtherProgressValue;
			public int number;
			public string mRandomBackgroundTex;
			public string mBottomEvent = "DiCengShiJian";
			public string mTips = "Progress/Tips";

			public UISlider loadingProgress;
			public Transform animation;
			public UILabel mProgressLabel;
			public Coroutine mJuQing_BeginAnimation;

			/// <summary>
			/// Writes the slider and a whole-percent label, and moves and scales the animation
			/// marker only near the ends of the bar. The slider part runs only for layouts that
			/// assigned loadingProgress (Normal, DuoQi, BackLogin). Example: 0.01 puts the marker
			/// at y 45 with scale 0.4, and 0.025 gives y 51 with scale 1. At 0.99 it is at y 57
			/// with scale 0.4, and between 0.025 and 0.975 the marker is left where it was. The
			/// label clamps and truncates, so 0.999 shows 99% and 1.5 shows 100%.
			/// </summary>
			public float LoadingProgress
			{
				set
				{
					if (null != loadingProgress)
					{
						loadingProgress.value = (float)value;
						if (loadingProgress.value <= 0.025)
						{
							animation.localPosition = new Vector3(animation.localPosition.x, 41 + 400 * loadingProgress.value, animation.localPosition.z);
							animation.localScale = new Vector3(loadingProgress.value * 40, loadingProgress.value * 40, 1);
						}
						if (loadingProgress.value > 0.975)
						{
							animation.localPosition = new Vector3(animation.localPosition.x, 61 - 400 * (1 - loadingProgress.value), animation.localPosition.z);
							animation.localScale = new Vector3((1 - loadingProgress.value) * 40, (1 - loadingProgress.value) * 40, 1);
						}
					}
					if (null != mProgressLabel)
					{
						float val = (float)value > 1f ? 1f : (float)value;
						mProgressLabel.text = ((int)(val * 100)) + "%";
					}
				}
			}

			/// <summary>
			/// Counts portraits applied so far; the tenth one moves the state from pre to ing.
			/// </summary>
			public int mJJCDelayLoadWJTexCount = 0;
			/// <summary>
			/// Eleven entries so that indices 1 to 5 hold the left side's portrait names and 6 to
			/// 10 the right side's. Open never fills entry 0, and the unload loop in _Close starts
			/// at 1.
			/// </summary>
			public string[] mJJCNeedLoadWJTex = new string[11];
			public UILabel mOtherProgressLabel;
			/// <summary>
			/// Updates only the right-hand percentage label, clamped at 100%; the opponent has no
			/// slider.
			/// </summary>
			public float OtherLoadingProgress
			{
				set
				{
					if (null != mOtherProgressLabel)
					{
						float val = (float)value > 1f ? 1f : (float)value;
						mOtherProgressLabel.text = ((int)(val * 100)) + "%";
					}
				}
			}
			/// <summary>
			/// Own progress as of the last simulated robot step, so the opponent advances only when
			/// own progress has changed.
			/// </summary>
			public float mLastProgressValue = 0f;
			/// <summary>
			/// Frames left before _Close runs, where 0 means no pending close. Update decrements it
			/// and closes when it reaches 0.
			/// </summary>
			public int mDelayClose = 0;
			/// <summary>
			/// Seconds, counted down with unscaled time in Update. Only values above zero are
			/// active, and crossing below zero acts like a continue click.
			/// </summary>
			public float mAutoCloseUI = -1f;

			/// <summary>
			/// Stops the JuQing_Begin coroutine on the same GameManager that started it, so it
			/// cannot resume after _Close drops the UI.
			/// </summary>
			public void Destory()
			{
				if (mJuQing_BeginAnimation != null)
				{
					GameManager.GetSingleton().StopCoroutine(mJuQing_BeginAnimation);
					mJuQing_BeginAnimation = null;
				}
			}
		}

		/// <summary>
		/// 常驻逻辑成员变量
		/// </summary>
		private class PersistenLogicMember
		{
		}

		private NonPersistenLogicMember mNonPersistenLogicMember;
		private PersistenLogicMember mPersistenLogicMember;
		/// <summary>
		/// Created in Init with OnEvent as its handler; map events are registered on it only while
		/// the UI is open.
		/// </summary>
		private EventReceiver mEventReceiver;


		/// <summary>
		/// Called from Open after the layout is built, and undone in _Close before the state object
		/// is released, because OnEvent reads that object without checking mState.
		/// </summary>
		private void RegistNonPersistenEvent()
		{
			mEventReceiver.RegisterEvent(EEventName.EN_MapLoadFinish);
			mEventReceiver.RegisterEvent(EEventName.EN_CANBEGIN_BATTLEFIELD);
		}

		private void UnRegistNonPersistenEvent()
		{
			mEventReceiver.UnregisterEvent(EEventName.EN_MapLoadFinish);
			mEventReceiver.UnregisterEvent(EEventName.EN_CANBEGIN_BATTLEFIELD);
		}

		private void RegistPersistenEvent()
		{
		}

		private void UnRegistPersistenEvent()
		{
		}

		/// <summary>
		/// Indexed by the LoadingType ordinal, so its order must match that enum. None maps to an
		/// empty name, the three arena types share JJCLoading, and BackLogin and DuoQi reuse
		/// LoadingUI.
		/// </summary>
		public string[] mUIPrefabName = { "", "LoadingUI", "JuQingLoadingBegin", "JuQingLoading", "JuQingLoadingEnd", "JJCLoading", "JJCLoading", "JJCLoading", "LoadingUI", "LoadingUI" };
		/// <summary>
		/// Normal and BackLogin pick one entry at random, and picking YD_loading02 also hides the
		/// Texture child.
		/// </summary>
		private string[] NormalBackground = new string[] { "loading01", "YD_loading02" };
		private string[] DuoQiBackground = new string[] { "5V5_loading" };

		/// <summary>
		/// Queues ten portrait loads, each carrying its slot index as user data, alternating left
		/// slots 1 to 5 with right slots 6 to 10. Open starts this queue only for arena types,
		/// after it has filled mJJCNeedLoadWJTex.
		/// </summary>
		public override void Init()
		{
			mPersistenLogicMember = new PersistenLogicMember();
			mEventReceiver = new EventReceiver(OnEvent);
			RegistPersistenEvent();
			mChangeSceneClose = false;

			EnqueueInitQueue(InitQueueType.LoadingUI_JJC, LoadJJCWJTexture, null, 1);
			EnqueueInitQueue(InitQueueType.LoadingUI_JJC, LoadJJCWJTexture, null, 6);
			EnqueueInitQueue(InitQueueType.LoadingUI_JJC, LoadJJCWJTexture, null, 2);
			EnqueueInitQueue(InitQueueType.LoadingUI_JJC, LoadJJCWJTexture, null, 7);
			EnqueueInitQueue(InitQueueType.LoadingUI_JJC, LoadJJCWJTexture, null, 3);
			EnqueueInitQueue(InitQueueType.LoadingUI_JJC, LoadJJCWJTexture, null, 8);
			EnqueueInitQueue(InitQueueType.LoadingUI_JJC, LoadJJCWJTexture, null, 4);
			EnqueueInitQueue(InitQueueType.LoadingUI_JJC, LoadJJCWJTexture, null, 9);
			EnqueueInitQueue(InitQueueType.LoadingUI_JJC, LoadJJCWJTexture, null, 5);
			EnqueueInitQueue(InitQueueType.LoadingUI_JJC, LoadJJCWJTexture, null, 10);

			mState = UIModulesState.init;
		}

		/// <summary>
		/// Drops the event receiver; the non-persistent map events are unregistered only in _Close.
		/// </summary>
		public override void UnInit()
		{
			UnRegistPersistenEvent();
			mEventReceiver = null;
			mState = UIModulesState.unInit;
		}

		public enum DuoQiLeiXing { NorMal, Diffrent }

		/// <summary>
		/// pre waits for arena portraits, ing means Update should request the region change on its
		/// next frame, and post means that request is done or not needed.
		/// </summary>
		private enum LoadingState
		{
			none,
			pre,
			ing,
			post
		}

		public enum LoadingType
		{
			None,
			Normal,
			JuQing_Begin,
			JuQing,
			JuQing_End,
			JJC,
			JJC_Fun,
			JJC_OFF,
			BackLogin,
			DuoQi
		}

		/// <summary>
		/// Returns at once if already open. Among FB types, team FB regions keep Normal and others
		/// get JuQing. Movie regions get JuQing_Begin, arena types get JJC, JJC_Fun or JJC_OFF,
		/// DuoQi regions get DuoQi, and id 0 gives BackLogin. Any other type keeps the default
		/// Normal. The main camera stays disabled until _Close re-enables it.
		/// </summary>
		public void Open(int region_res_id, DuoQiLeiXing LieXing = DuoQiLeiXing.NorMal)
		{
			Debug.Log(region_res_id + "    resid");
			if (UIModulesState.open == mState)
			{
				return;
			}

			// A fresh state object for each open, so counters, progress and the close countdown
			// from the previous load do not carry over.
			mNonPersistenLogicMember = new NonPersistenLogicMember();

			mNonPersistenLogicMember.region_res_id = region_res_id;
			mNonPersistenLogicMember.region_res_id_real_change = region_res_id;

			Singleton<CameraManager>.GetSingleton().Camera.enabled = false;


			//获取场景类型
			RegionPropertyCfg tmpPropertyCfg = null;
			if (region_res_id != 0)
			{
				tmpPropertyCfg = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)mNonPersistenLogicMember.region_res_id);

				if (PublicEnum.ERegionType.ERT_FB == tmpPropertyCfg.mType
					|| PublicEnum.ERegionType.ERT_FB_2 == tmpPropertyCfg.mType
					|| PublicEnum.ERegionType.ERT_FB_3 == tmpPropertyCfg.mType
                    || PublicEnum.ERegionType.ERT_FB_4 == tmpPropertyCfg.mType
					|| PublicEnum.ERegionType.ERT_FB_5 == tmpPropertyCfg.mType
					|| PublicEnum.ERegionType.ERT_FB_6 == tmpPropertyCfg.mType)
				{
					if (Singleton<RelicCfgManager>.GetSingleton().IsRT_TEAMFB(mNonPersistenLogicMember.region_res_id))
					{
						//长安无剧情地图LOADING界面
					}
					else
					{
						mNonPersistenLogicMember.mLoadingType = LoadingType.JuQing;
					}
				}
				else if (PublicEnum.ERegionType.ERT_Movie == tmpPropertyCfg.mType)
				{
					mNonPersistenLogicMember.mLoadingType = LoadingType.JuQing_Begin;
				}
				else if (PublicEnum.ERegionType.ERT_ARENA == tmpPropertyCfg.mType || PublicEnum.ERegionType.ERT_ARENA_FOR_FUN == tmpPropertyCfg.mType
					|| PublicEnum.ERegionType.ERT_RealTime_QIE_CUO == tmpPropertyCfg.mType || PublicEnum.ERegionType.ETR_OFFLINE_ARENA == tmpPropertyCfg.mType)
				{
					if (!PlayState.mainPlayer.mCompleteMember.mArenaInfo.IsJiaoXue)
					{
						if (PublicEnum.ERegionType.ERT_ARENA_FOR_FUN == tmpPropertyCfg.mType)
						{
							mNonPersistenLogicMember.mLoadingType = LoadingType.JJC_Fun;
						}
						else if (PublicEnum.ERegionType.ETR_OFFLINE_ARENA == tmpPropertyCfg.mType)
						{
							mNonPersistenLogicMember.mLoadingType = LoadingType.JJC_OFF;
						}
						else
						{
							mNonPersistenLogicMember.mLoadingType = LoadingType.JJC;
						}
					}
					else
					{
						// For IsJiaoXue, the displayed id becomes the configured value divided by
						// ten (e.g. 12345 gives 1234) and the layout becomes JuQing. A result of 0
						// or less restores the original id and falls back to Normal. The region
						// change still uses region_res_id_real_change.
						mNonPersistenLogicMember.region_res_id = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetJJCJiaoXue(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJiaoXueGuanKaId) / 10;
						if (mNonPersistenLogicMember.region_res_id > 0)
						{
							mNonPersistenLogicMember.mLoadingType = LoadingType.JuQing;
						}
						else
						{
							mNonPersistenLogicMember.region_res_id = mNonPersistenLogicMember.region_res_id_real_change;
							mNonPersistenLogicMember.mLoadingType = LoadingType.Normal;
						}
					}
				}
				else if (PublicEnum.ERegionType.ETR_DuoQi == tmpPropertyCfg.mType)
				{
					mNonPersistenLogicMember.mLoadingType = LoadingType.DuoQi;
				}
				else if (PublicEnum.ERegionType.ERT_NEWUSER_FB == tmpPropertyCfg.mType)
				{
					mNonPersistenLogicMember.mLoadingType = LoadingType.Normal;
				}
			}
			else
			{
				mNonPersistenLogicMember.mLoadingType = LoadingType.BackLogin;
			}

			// Looked up again because region_res_id may have changed above; the Normal and JuQing
			// branches read this config.
			tmpPropertyCfg = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)mNonPersistenLogicMember.region_res_id);

			// LogicUIName is set to LoadingUI whichever prefab was chosen.
			mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIPrefabName[(int)mNonPersistenLogicMember.mLoadingType], UI2DBase.DepthLevel.Level_100000, UI2DBase.IntractiveWhitSceneType.Default);
			mUI2DBase.LogicUIName = "LoadingUI";




			switch (mNonPersistenLogicMember.mLoadingType)
			{
				case LoadingType.Normal:
					mNonPersistenLogicMember.mRandomBackgroundTex = NormalBackground[UnityEngine.Random.Range(0, NormalBackground.Length)];
					if (mNonPersistenLogicMember.mRandomBackgroundTex == "YD_loading01" || mNonPersistenLogicMember.mRandomBackgroundTex == "YD_loading02")
					{
						mUI2DBase.GameObject.transform.FindChild("Texture").gameObject.SetActive(false);
					}

					(mUI2DBase.GameObject.transform.FindChild("LoadingScene").GetComponent<UITexture>()).mainTexture =
						ResourceManager.loadImmediate(mNonPersistenLogicMember.mRandomBackgroundTex, typeof(Texture2D), ResourceType.ASSET, "Resources").Asset as Texture;

					mNonPersistenLogicMember.loadingProgress = mUI2DBase.GameObject.transform.Find("Progress").GetComponent<UISlider>();
					mNonPersistenLogicMember.loadingProgress.value = 0f;
					mNonPersistenLogicMember.mProgressLabel = mUI2DBase.GameObject.transform.Find("Progress/BiLv").gameObject.GetComponent<UILabel>();
					mNonPersistenLogicMember.mProgressLabel.text = "0%";
					mUI2DBase.GameObject.transform.FindChild("Progress/Tips").GetComponent<UILabel>().text = CommonUtils.GetALoadingTips();
					mNonPersistenLogicMember.animation = mUI2DBase.GameObject.transform.Find("Progress/Animation").transform;
					// Role creation regions start at post, so Update never asks PlayState to
					// change region for them. Other Normal loads start at ing and make that call
					// on the next Update.
					if (PublicEnum.ERegionType.ERT_ROLE_CREATE == tmpPropertyCfg.mType)
					{
						mNonPersistenLogicMember.mLoadingState = LoadingState.post;
					}
					else
					{
						mNonPersistenLogicMember.mLoadingState = LoadingState.ing;
					}
					break;
				case LoadingType.DuoQi:
					mNonPersistenLogicMember.mRandomBackgroundTex = DuoQiBackground[UnityEngine.Random.Range(0, DuoQiBackground.Length)];

					(mUI2DBase.GameObject.transform.FindChild("LoadingScene").GetComponent<UITexture>()).mainTexture =
						ResourceManager.loadImmediate(mNonPersistenLogicMember.mRandomBackgroundTex, typeof(Texture2D), ResourceType.ASSET, "Resources").Asset as Texture;

					mNonPersistenLogicMember.loadingProgress = mUI2DBase.GameObject.transform.Find("Progress").GetComponent<UISlider>();
					mNonPersistenLogicMember.loadingProgress.value = 0f;
					mNonPersistenLogicMember.mProgressLabel = mUI2DBase.GameObject.transform.Find("Progress/BiLv").gameObject.GetComponent<UILabel>();
					mNonPersistenLogicMember.mProgressLabel.text = "0%";
					mUI2DBase.GameObject.transform.FindChild("Progress/Tips").GetComponent<UILabel>().text = CommonUtils.GetALoadingTips();
					mNonPersistenLogicMember.animation = mUI2DBase.GameObject.transform.Find("Progress/Animation").transform;

					// DuoQi always starts at ing, so the region change is requested on the next
					// Update.
					mNonPersistenLogicMember.mLoadingState = LoadingState.ing;
					break;
				case LoadingType.JuQing:
					// Uses the last three digits of the id, e.g. 10234 passes 234 to
					// GetLoumaNumber.
					CommonUtils.GetComponent<UILabel>(mUI2DBase, "GuanKaID").text = CommonUtils.GetLoumaNumber((mNonPersistenLogicMember.region_res_id) % 1000) + ".";
					CommonUtils.GetComponent<UILabel>(mUI2DBase, "ChapterDes").text = tmpPropertyCfg.mDescribe;
					mNonPersistenLogicMember.mLoadingState = LoadingState.ing;
					break;
				case LoadingType.JuQing_Begin:
					// The last two digits pick the chapter, e.g. 1103 gives chapter 3. Chapter 1
					// uses its own string entry instead of the formatted chapter number.
					int chapterId = (mNonPersistenLogicMember.region_res_id) % 100;
					ChapterConfig tmpChapterConfig = Singleton<ChapterConfigManager>.GetSingleton().GetChapterConfig(chapterId);
					CommonUtils.GetComponent<UILabel>(mUI2DBase, "ChapterID").text = (chapterId == 1) ? StrTable.getStr(100699, "Code.txt") : string.Format(StrTable.getStr(100104, "Code.txt"), CommonUtils.GetChineseNumber(chapterId));
					CommonUtils.GetComponent<UILabel>(mUI2DBase, "ChapterName").text = tmpChapterConfig.mName;
					CommonUtils.GetComponent<UILabel>(mUI2DBase, "ChapterDes").text = tmpChapterConfig.mDescribe;
					//启动动画序列Coroutine
					mNonPersistenLogicMember.mJuQing_BeginAnimation = GameManager.GetSingleton().StartCoroutine(JuQing_BeginAnimation());
					break;
				case LoadingType.JJC:
				case LoadingType.JJC_Fun:
					{
						// Scales the portrait root by screen ratio over 1.777, so a ratio of 1.777
						// leaves scale 1 and wider screens enlarge it proportionally.
						float scale = (float)ScreenAdapterSystem.ScreenRadio / 1.777f;
						CommonUtils.GetTransform(mUI2DBase, mJJCWJRoot).localScale = new Vector3(scale, scale, 1);
						PlayerInfo mainPlayerInfo = new PlayerInfo();
						mainPlayerInfo.mName = PlayState.mainPlayer.Attribute.mName;
						mainPlayerInfo.mUnionName = PlayState.mainPlayer.Attribute.UnionName;
						mainPlayerInfo.mFightValue = CommonUtils.GetTotalBattleEfftByType(PlayState.mainPlayer.mCompleteMember.GetFormationType(NetProto.eFormationType.FORMATION_TYPE_ARENA_1));
						mainPlayerInfo.mJJCScore = PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJJCScore;
						// Six fixed entries; any not filled by the copy stay 0 and later show the
						// locked placeholder.
						mainPlayerInfo.mWJIndex = new int[6];
						int[] tmpMainPlayerWJIndexArr = PlayState.mainPlayer.GetEmBattle(PlayState.mainPlayer.mCompleteMember.GetFormationType(NetProto.eFormationType.FORMATION_TYPE_ARENA_1)).mEmWuJiang;
						for (int i = 0; i < tmpMainPlayerWJIndexArr.Length; i++)
						{
							mainPlayerInfo.mWJIndex[i] = tmpMainPlayerWJIndexArr[i];
						}

						// The opponent is always the first entry in the match player list.
						MatchPlayer tmpMatchPlayer = Singleton<MatchPlayerManager>.GetSingleton().mPlayers[0];
						PlayerInfo rivalPlayerInfo = new PlayerInfo();
						rivalPlayerInfo.mName = tmpMatchPlayer.Attribute.mName;
						rivalPlayerInfo.mUnionName = tmpMatchPlayer.Attribute.mUnionName;
						rivalPlayerInfo.mFightValue = tmpMatchPlayer.mFightPower;
						rivalPlayerInfo.mJJCScore = tmpMatchPlayer.Attribute.JJSocr;
						rivalPlayerInfo.mWJIndex = new int[6];
						for (int i = 0; i < tmpMatchPlayer.mEnBattle.mEmWuJiang.Length; i++)
						{
							rivalPlayerInfo.mWJIndex[i] = tmpMatchPlayer.mEnBattle.mEmWuJiang[i];
						}

						PlayerInfo[] tmpPlayerInfoArr = new PlayerInfo[2] { mainPlayerInfo, rivalPlayerInfo };
						// Ties go to the main player, so exactly one side gets the JJCLD_03 icon.
						bool[] tmpIsWin = new bool[2] { tmpPlayerInfoArr[0].mFightValue >= tmpPlayerInfoArr[1].mFightValue, tmpPlayerInfoArr[1].mFightValue > tmpPlayerInfoArr[0].mFightValue };
						string[] mLeftRight = new string[] { "Left", "Right" };
						for (int j = 0; j < mLeftRight.Length; j++)
						{
							CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mJJCWinState, mLeftRight[j])), "JiChuTuBiao5", (tmpIsWin[j] ? "JJCLD_03" : "JJCLD_04"));
							// A non-empty union name is appended in parentheses inside NGUI color
							// markup.
							CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mJJCPlayerName, mLeftRight[j])).text = tmpPlayerInfoArr[j].mName + (!tmpPlayerInfoArr[j].mUnionName.Equals("") ? string.Format("[03FED1]({0})[-]", tmpPlayerInfoArr[j].mUnionName) : "");
							// JJC shows each side's score, while JJC_Fun hides the whole score
							// block instead.
							if (mNonPersistenLogicMember.mLoadingType == LoadingType.JJC)
							{
								CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mJJCScoreValue, mLeftRight[j])).text = tmpPlayerInfoArr[j].mJJCScore.ToString();
							}
							else if (mNonPersistenLogicMember.mLoadingType == LoadingType.JJC_Fun)
							{
								mUI2DBase.FindChild(mJJCScore).gameObject.SetActive(false);
							}
							// Starts at 1, so entry 0 of each formation is not shown. The slot is
							// i + j*5, e.g. right side i=2 gives 7. A zero entry becomes LDKP_suo,
							// which LoadJJCWJTexture also marks with the Lock child.
							for (int i = 1; i < tmpPlayerInfoArr[j].mWJIndex.Length; i++)
							{
								if (tmpPlayerInfoArr[j].mWJIndex[i] != 0)
								{
									mNonPersistenLogicMember.mJJCNeedLoadWJTex[i + j * 5] = GetJJCWJTexture(tmpPlayerInfoArr[j].mWJIndex[i]);
								}
								else
								{
									mNonPersistenLogicMember.mJJCNeedLoadWJTex[i + j * 5] = "LDKP_suo";
								}
							}
						}

						CommonUtils.GetComponent<UILabel>(mUI2DBase, mJJCPrompt).text = CommonUtils.GetALoadingTips();

						mNonPersistenLogicMember.mProgressLabel = CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mJJCProgress, "Left"));
						mNonPersistenLogicMember.mOtherProgressLabel = CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mJJCProgress, "Right"));
						// Both labels start at 1% until real or simulated progress arrives.
						mNonPersistenLogicMember.mProgressLabel.text = "1%";
						mNonPersistenLogicMember.mOtherProgressLabel.text = "1%";

						// pre holds off the region change until LoadJJCWJTexture has counted all
						// ten portraits.
						mNonPersistenLogicMember.mLoadingState = LoadingState.pre;
						//开始加载竞技场需要的武将图片
						StartInitQueue(InitQueueType.LoadingUI_JJC);
					}
					break;
				// Same steps as JJC, but this case reads the offline attack formation and always
				// hides the score block.
				case LoadingType.JJC_OFF:
					{
						float scale = (float)ScreenAdapterSystem.ScreenRadio / 1.777f;
						CommonUtils.GetTransform(mUI2DBase, mJJCWJRoot).localScale = new Vector3(scale, scale, 1);
						PlayerInfo mainPlayerInfo = new PlayerInfo();
						mainPlayerInfo.mName = PlayState.mainPlayer.Attribute.mName;
						mainPlayerInfo.mUnionName = PlayState.mainPlayer.Attribute.UnionName;
						mainPlayerInfo.mFightValue = CommonUtils.GetTotalBattleEfftByType(PlayState.mainPlayer.mCompleteMember.GetFormationType(NetProto.eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK));
						mainPlayerInfo.mJJCScore = PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJJCScore;
						mainPlayerInfo.mWJIndex = new int[6];
						int[] tmpMainPlayerWJIndexArr = PlayState.mainPlayer.GetEmBattle(PlayState.mainPlayer.mCompleteMember.GetFormationType(NetProto.eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)).mEmWuJiang;
						for (int i = 0; i < tmpMainPlayerWJIndexArr.Length; i++)
						{
							mainPlayerInfo.mWJIndex[i] = tmpMainPlayerWJIndexArr[i];
						}

						MatchPlayer tmpMatchPlayer = Singleton<MatchPlayerManager>.GetSingleton().mPlayers[0];
						PlayerInfo rivalPlayerInfo = new PlayerInfo();
						rivalPlayerInfo.mName = tmpMatchPlayer.Attribute.mName;
						rivalPlayerInfo.mUnionName = tmpMatchPlayer.Attribute.mUnionName;
						rivalPlayerInfo.mFightValue = tmpMatchPlayer.mFightPower;
						rivalPlayerInfo.mJJCScore = tmpMatchPlayer.Attribute.JJSocr;
						rivalPlayerInfo.mWJIndex = new int[6];
						for (int i = 0; i < tmpMatchPlayer.mEnBattle.mEmWuJiang.Length; i++)
						{
							rivalPlayerInfo.mWJIndex[i] = tmpMatchPlayer.mEnBattle.mEmWuJiang[i];
						}

						PlayerInfo[] tmpPlayerInfoArr = new PlayerInfo[2] { mainPlayerInfo, rivalPlayerInfo };
						bool[] tmpIsWin = new bool[2] { tmpPlayerInfoArr[0].mFightValue >= tmpPlayerInfoArr[1].mFightValue, tmpPlayerInfoArr[1].mFightValue > tmpPlayerInfoArr[0].mFightValue };
						string[] mLeftRight = new string[] { "Left", "Right" };
						for (int j = 0; j < mLeftRight.Length; j++)
						{
							CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mJJCWinState, mLeftRight[j])), "JiChuTuBiao5", (tmpIsWin[j] ? "JJCLD_03" : "JJCLD_04"));
							CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mJJCPlayerName, mLeftRight[j])).text = tmpPlayerInfoArr[j].mName + (!tmpPlayerInfoArr[j].mUnionName.Equals("") ? string.Format("[03FED1]({0})[-]", tmpPlayerInfoArr[j].mUnionName) : "");
							mUI2DBase.FindChild(mJJCScore).gameObject.SetActive(false);
							for (int i = 1; i < tmpPlayerInfoArr[j].mWJIndex.Length; i++)
							{
								if (tmpPlayerInfoArr[j].mWJIndex[i] != 0)
								{
									mNonPersistenLogicMember.mJJCNeedLoadWJTex[i + j * 5] = GetJJCWJTexture(tmpPlayerInfoArr[j].mWJIndex[i]);
								}
								else
								{
									mNonPersistenLogicMember.mJJCNeedLoadWJTex[i + j * 5] = "LDKP_suo";
								}
							}
						}

						CommonUtils.GetComponent<UILabel>(mUI2DBase, mJJCPrompt).text = CommonUtils.GetALoadingTips();

						mNonPersistenLogicMember.mProgressLabel = CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mJJCProgress, "Left"));
						mNonPersistenLogicMember.mOtherProgressLabel = CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mJJCProgress, "Right"));
						mNonPersistenLogicMember.mProgressLabel.text = "1%";
						mNonPersistenLogicMember.mOtherProgressLabel.text = "1%";

						mNonPersistenLogicMember.mLoadingState = LoadingState.pre;
						//开始加载竞技场需要的武将图片
						StartInitQueue(InitQueueType.LoadingUI_JJC);
					}
					break;
				// Same layout setup as Normal, but it starts at post, so no region change is
				// requested.
				case LoadingType.BackLogin:
					mNonPersistenLogicMember.mRandomBackgroundTex = NormalBackground[UnityEngine.Random.Range(0, NormalBackground.Length)];
					if (mNonPersistenLogicMember.mRandomBackgroundTex == "YD_loading01" || mNonPersistenLogicMember.mRandomBackgroundTex == "YD_loading02")
					{
						mUI2DBase.GameObject.transform.FindChild("Texture").gameObject.SetActive(false);
					}
					(mUI2DBase.GameObject.transform.FindChild("LoadingScene").GetComponent<UITexture>()).mainTexture =
						ResourceManager.loadImmediate(mNonPersistenLogicMember.mRandomBackgroundTex, typeof(Texture2D), ResourceType.ASSET, "Resources").Asset as Texture;

					mNonPersistenLogicMember.loadingProgress = mUI2DBase.GameObject.transform.Find("Progress").GetComponent<UISlider>();
					mNonPersistenLogicMember.loadingProgress.value = 0;
					mNonPersistenLogicMember.mProgressLabel = mUI2DBase.GameObject.transform.Find("Progress/BiLv").gameObject.GetComponent<UILabel>();
					mNonPersistenLogicMember.mProgressLabel.text = "0%";
					mUI2DBase.GameObject.transform.FindChild("Progress/Tips").GetComponent<UILabel>().text = CommonUtils.GetALoadingTips();
					mNonPersistenLogicMember.animation = mUI2DBase.GameObject.transform.Find("Progress/Animation").transform;
					mNonPersistenLogicMember.mLoadingState = LoadingState.post;
					break;
			}

			//强制关闭安卓摇杆
			if (Singleton<InputManager>.GetSingleton().JoyStickMode && Singleton<InputManager>.GetSingleton().mJoyStick != null)
			{
				Singleton<InputManager>.GetSingleton().mJoyStick.inLoadingUI = true;
			}

			// The UI is shown and marked open before updates and events are registered, and
			// EN_LOADUI_OPEN is posted last, before OpenPost.
			mUI2DBase.Show();
			mState = UIModulesState.open;

			RegistUpdate();
			RegistNonPersistenEvent();


			Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_LOADUI_OPEN));


			OpenPost();
		}

		/// <summary>
		/// Region id 1 is not closed at once; it gets a 10-frame countdown that Update finishes
		/// through _Close. The check reads region_res_id, which may differ from the id given to
		/// Open.
		/// </summary>
		public override void Close()
		{
			if (UIModulesState.open == mState)
			{
				if (1 == mNonPersistenLogicMember.region_res_id)   //特殊处理 切换到主城 延长loading界面时间
				{
					mNonPersistenLogicMember.mDelayClose = 10;
				}
				else
				{
					_Close();
				}
			}
		}

		/// <summary>
		/// Overrides any pending countdown; 0 cancels it, since Update only counts down positive
		/// values.
		/// </summary>
		public void DelayClose(int delayFrame)
		{
			if (UIModulesState.open != mState)
			{
				return;
			}
			mNonPersistenLogicMember.mDelayClose = delayFrame;
		}

		/// <summary>
		/// The order matters. Textures for the chosen layout are unloaded, updates and events are
		/// unregistered, then the state object is stopped and dropped, and finally the 2D UI is
		/// destroyed.
		/// </summary>
		private void _Close()
		{
			if (UIModulesState.open == mState)
			{
				Singleton<CameraManager>.GetSingleton().Camera.enabled = true;
				switch (mNonPersistenLogicMember.mLoadingType)
				{
					case LoadingType.Normal:
					case LoadingType.BackLogin:
					case LoadingType.DuoQi:
						ResourceManager.unLoadImmediate(mNonPersistenLogicMember.mRandomBackgroundTex, typeof(Texture2D), "Resources");
						break;
					case LoadingType.JJC:
					case LoadingType.JJC_Fun:
					case LoadingType.JJC_OFF:
						// Unloads slots 1 to 10, matching the names Open stored for both sides.
						for (int i = 1; i < mNonPersistenLogicMember.mJJCNeedLoadWJTex.Length; i++)
						{
							ResourceManager.unLoadImmediate(mNonPersistenLogicMember.mJJCNeedLoadWJTex[i], typeof(Texture2D), "Resources");
						}
						break;
				}


				//关闭安卓摇杆
				if (Singleton<InputManager>.GetSingleton().JoyStickMode && Singleton<InputManager>.GetSingleton().mJoyStick != null)
				{
					Singleton<InputManager>.GetSingleton().mJoyStick.inLoadingUI = false;
				}


				UnRegistUpdate();
				UnRegistNonPersistenEvent();

				// Stops any running JuQing_Begin coroutine so it does not resume against the
				// released UI.
				mNonPersistenLogicMember.Destory();
				mNonPersistenLogicMember = null;
				mUI2DBase.Hide();
				Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
				mUI2DBase = null;
				mState = UIModulesState.close;

				// Posted after mState is close, so listeners see the UI as already closed.
				Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CLOSE_LOGIN_UI));

				ClosePost();
			}
		}

		/// <summary>
		/// Only EN_MapLoadFinish has an effect, and only for arena layouts, where both sides jump
		/// to 100% without sending progress to the server. EN_CANBEGIN_BATTLEFIELD is registered
		/// but reaches the default branch. Returns false for every event.
		/// </summary>
		private bool OnEvent(Event evt)
		{
			EEventName type = evt.GetName();

			switch (type)
			{
				case EEventName.EN_MapLoadFinish:
					if (mNonPersistenLogicMember.mLoadingType == LoadingType.JJC || mNonPersistenLogicMember.mLoadingType == LoadingType.JJC_Fun
                        || mNonPersistenLogicMember.mLoadingType == LoadingType.JJC_OFF)
					{
						SetProgressValue(1, false);
						SetOtherProgressValue(1);
					}
					break;

				default:
					break;
			}
			return false;
		}

		/// <summary>
		/// Runs each frame while open. It simulates robot progress, then makes the one-time region
		/// change request, then runs the seconds-based and frame-based close countdowns.
		/// </summary>
		public override void Update(float deltaTime)
		{
			if (UIModulesState.open != mState)
			{
				return;
			}

			//竞技场匹配到机器人时,模拟加载进度
			RandomJJCRobotLoadingProgress();

			if (LoadingState.ing == mNonPersistenLogicMember.mLoadingState)
			{
				// Moved to post before the call, so OnClientChangeRegion happens once per open,
				// with the id given to Open.
				mNonPersistenLogicMember.mLoadingState = LoadingState.post;
				(Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).OnClientChangeRegion((uint)(mNonPersistenLogicMember.region_res_id_real_change));
			}

			if (mNonPersistenLogicMember.mAutoCloseUI > 0f)
			{
				mNonPersistenLogicMember.mAutoCloseUI -= Time.unscaledDeltaTime;
				if (mNonPersistenLogicMember.mAutoCloseUI < 0f)
				{
					ContinueOnClick(null);
				}
			}
			if (mNonPersistenLogicMember.mDelayClose > 0)
			{
				// E.g. a value of 3 closes on the third Update after it is set.
				mNonPersistenLogicMember.mDelayClose--;
				if (mNonPersistenLogicMember.mDelayClose == 0)
				{
					_Close();
				}
			}
		}

		/// <summary>
		/// Closes directly through _Close, skipping the region-1 delay in Close, then reopens. The
		/// close must come first because Open returns early while open.
		/// </summary>
		public void OnChangeRegionRet(int region_res_id, DuoQiLeiXing leixing = DuoQiLeiXing.NorMal)
		{
			if (UIModulesState.open == mState)
			{
				_Close();
			}
			Open(region_res_id, leixing);
		}

		/// <summary>
		/// Stores the value clamped at 1 but passes the raw value to the display. For arena
		/// layouts, with upLoad true and a non-robot opponent, it sends the stored value as a whole
		/// percent, e.g. 0.456 sends 45. JuQing layouts ignore the call.
		/// </summary>
		public void SetProgressValue(float value, bool upLoad = true)
		{
			if (UIModulesState.open != mState)
			{
				return;
			}
			if (mNonPersistenLogicMember.mLoadingType == LoadingType.Normal || mNonPersistenLogicMember.mLoadingType == LoadingType.DuoQi
				|| mNonPersistenLogicMember.mLoadingType == LoadingType.JJC || mNonPersistenLogicMember.mLoadingType == LoadingType.JJC_Fun || mNonPersistenLogicMember.mLoadingType == LoadingType.JJC_OFF || mNonPersistenLogicMember.mLoadingType == LoadingType.BackLogin)
			{
				mNonPersistenLogicMember.mProgressValue = value > 1 ? 1 : value;
				mNonPersistenLogicMember.LoadingProgress = value;
				if (upLoad)
				{
					if (mNonPersistenLogicMember.mLoadingType == LoadingType.JJC || mNonPersistenLogicMember.mLoadingType == LoadingType.JJC_Fun
                        || mNonPersistenLogicMember.mLoadingType == LoadingType.JJC_OFF)
					{
						//add 切磋机器人加载
						if (!Singleton<MatchPlayerManager>.GetSingleton().mPlayers[0].mIsRobotPlayer)
						{
							NetProto.MsgTransmit GnMsg = new NetProto.MsgTransmit();
							GnMsg.load_per = new MsgInt();
							GnMsg.load_per.value = (int)(mNonPersistenLogicMember.mProgressValue * 100);

							Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgTransmit, GnMsg);
						}
					}
				}
			}
		}

		/// <summary>
		/// Applies only to arena layouts; the stored clamped value is the base the robot simulation
		/// advances from.
		/// </summary>
		public void SetOtherProgressValue(float value)
		{
			if (UIModulesState.open != mState)
			{
				return;
			}
			if (mNonPersistenLogicMember.mLoadingType == LoadingType.JJC || mNonPersistenLogicMember.mLoadingType == LoadingType.JJC_Fun || mNonPersistenLogicMember.mLoadingType == LoadingType.JJC_OFF)
			{
				mNonPersistenLogicMember.mOtherProgressValue = value > 1 ? 1 : value;
				mNonPersistenLogicMember.OtherLoadingProgress = value;
			}
		}

		/// <summary>
		/// Only Normal and DuoQi layouts use the ProgressText child; showing it also enables its
		/// TweenColor.
		/// </summary>
		public void ShowProcressText(string str)
		{
			if (UIModulesState.open != mState)
			{
				return;
			}
			if (mNonPersistenLogicMember.mLoadingType == LoadingType.Normal || mNonPersistenLogicMember.mLoadingType == LoadingType.DuoQi)
			{
				Transform pt = mUI2DBase.GameObject.transform.FindChild("Progress/ProgressText");
				pt.gameObject.SetActive(true);
				pt.gameObject.GetComponent<TweenColor>().enabled = true;
				pt.gameObject.GetComponent<UILabel>().text = str;
			}
		}

		public void HideProecressText()
		{
			if (UIModulesState.open != mState)
			{
				return;
			}
			if (mNonPersistenLogicMember.mLoadingType == LoadingType.Normal || mNonPersistenLogicMember.mLoadingType == LoadingType.DuoQi)
			{
				mUI2DBase.GameObject.transform.FindChild("Progress/ProgressText").gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// For the two story layouts, binds KillEvent to ContinueOnClick and then continues at
		/// once, which schedules the close three frames later. JuQing also fades out the Loading
		/// object. Other layouts are unaffected.
		/// </summary>
		public void PregressFinish()
		{
			if (UIModulesState.open != mState)
			{
				return;
			}
			switch (mNonPersistenLogicMember.mLoadingType)
			{
				case LoadingType.JuQing_Begin:
					BindContinueOnClick();
					ContinueAnimation();
					break;
				case LoadingType.JuQing:
					BindContinueOnClick();
					ContinueAnimation();
					LoadingProgressAnimation();
					break;
				default:
					break;
			}
		}

		private void BindContinueOnClick()
		{
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase, "KillEvent"), 0, ContinueOnClick);
		}

		private void ContinueAnimation()
		{
			ContinueOnClick(null);
		}

		/// <summary>
		/// A one-second fade from opaque to transparent; the keyframe tangents of 1 make the curve
		/// a straight ramp.
		/// </summary>
		private void LoadingProgressAnimation()
		{
			TweenAlpha ta = CommonUtils.GetGameObject(mUI2DBase, "Loading").AddComponent<TweenAlpha>();
			ta.from = 1f;
			ta.to = 0f;
			ta.style = UITweener.Style.Once;
			ta.duration = 1f;
			ta.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
		}

		/// <summary>
		/// Shared by the bound button, PregressFinish and the auto-close timer. It schedules _Close
		/// three frames later, posts the continue event and calls LoadSceneFinish on the background
		/// music.
		/// </summary>
		private void ContinueOnClick(GameObject obj)
		{
			mNonPersistenLogicMember.mDelayClose = 3;

			Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_LOADING_UI_CONTINUE_ONCLICK));

			Singleton<RegionBackGroundMusic>.GetSingleton().LoadSceneFinish();
		}


		/*****************************始-竞技场与切磋加载ui相关*******************************/
		public class PlayerInfo
		{
			public string mName;
			public string mUnionName;
			public int[] mWJIndex;
			public int mFightValue;
			public int mJJCScore;
		}

		/// <summary>
		/// Child path templates: {0} is Left or Right, and in the portrait paths {1} is the slot
		/// within that side, 1 to 5.
		/// </summary>
		private string mJJCWinState = "{0}ViewWinState";
		private string mJJCPlayerName = "{0}ViewWinState/Label";
		private string mJJCProgress = "Up/{0}Progress";
		private string mJJCWJRoot = "ZhenRong";
		private string mJJCWJ = "ZhenRong/{0}/{1}";
		private string mJJCWJLock = "ZhenRong/{0}/{1}/Lock";
		private string mJJCPrompt = "Prompt";
		private string mJJCScoreValue = "JJCScore/{0}/Value";
		private string mJJCScore = "JJCScore";

		/// <summary>
		/// The slot index comes from the init queue. Indices 1 to 5 go Left, and 6 to 10 go Right
		/// at index minus 5, e.g. 8 becomes Right slot 3. Loads the name Open stored, shows Lock
		/// for LDKP_suo, and on the tenth call moves the state from pre to ing.
		/// </summary>
		private void LoadJJCWJTexture(object userData)
		{
			int index = Convert.ToInt32(userData);
			string leftRight = index < 6 ? "Left" : "Right";
			string loadWJTex = mNonPersistenLogicMember.mJJCNeedLoadWJTex[index];
			ResourceUnit tmpResourceUnit = ResourceManager.loadImmediate(loadWJTex, typeof(Texture2D), ResourceType.ASSET, "Resources");
			CommonUtils.GetComponent<UITexture>(mUI2DBase, string.Format(mJJCWJ, leftRight, index < 6 ? index : index - 5)).mainTexture = (Texture)(tmpResourceUnit.Asset as Texture2D);

			//锁武将判定
			if (loadWJTex.Equals("LDKP_suo"))
			{
				CommonUtils.GetGameObject(mUI2DBase, string.Format(mJJCWJLock, leftRight, index < 6 ? index : index - 5)).SetActive(true);
			}

			mNonPersistenLogicMember.mJJCDelayLoadWJTexCount++;
			if (mNonPersistenLogicMember.mJJCDelayLoadWJTexCount == 10)
			{
				mNonPersistenLogicMember.mLoadingState = LoadingState.ing;
			}
		}

		/// <summary>
		/// Uses a two-digit zero-padded name, e.g. 7 gives LDKP_07 and 123 gives LDKP_123. If the
		/// resource manager cannot load it, LDKP_linshi is used instead.
		/// </summary>
		private string GetJJCWJTexture(int WJIndex)
		{
			string name = string.Format("LDKP_{0:D2}", WJIndex);
			if (!ResourceManager.GetSingleton().CanLoad(name, typeof(Texture2D), ResourceType.ASSET, "Resources"))
			{
				return "LDKP_linshi";
			}
			return name;
		}

		/// <summary>
		/// Shares the counter with LoadJJCWJTexture and moves to ing at ten, but ignores the call
		/// when the UI is not open.
		/// </summary>
		private void CountJJCLoadWJ(UITexture texture)
		{
			if (UIModulesState.open != mState)
			{
				return;
			}
			mNonPersistenLogicMember.mJJCDelayLoadWJTexCount++;
			if (mNonPersistenLogicMember.mJJCDelayLoadWJTexCount == 10)
			{
				mNonPersistenLogicMember.mLoadingState = LoadingState.ing;
			}
		}

		//竞技场匹配到机器人时,模拟加载进度
		private void RandomJJCRobotLoadingProgress()
		{
			// On each frame where own progress has changed, the opponent moves forward by a random
			// amount no larger than that change. Example: last 0.2, now 0.5 and opponent 0.3 give
			// a value between 0.3 and 0.6. Once own progress is 1, the opponent is set to 1.
			if (mNonPersistenLogicMember.mLoadingType == LoadingType.JJC || mNonPersistenLogicMember.mLoadingType == LoadingType.JJC_Fun
                || mNonPersistenLogicMember.mLoadingType == LoadingType.JJC_OFF)
			{
				if (Singleton<MatchPlayerManager>.GetSingleton().mPlayers[0].mIsRobotPlayer && mNonPersistenLogicMember.mProgressValue != mNonPersistenLogicMember.mLastProgressValue)
				{
					if (1 != mNonPersistenLogicMember.mProgressValue)
					{
						SetOtherProgressValue(UnityEngine.Random.Range(mNonPersistenLogicMember.mOtherProgressValue, (mNonPersistenLogicMember.mOtherProgressValue) + (mNonPersistenLogicMember.mProgressValue) - (mNonPersistenLogicMember.mLastProgressValue)));
					}
					else
					{
						SetOtherProgressValue(1);
					}
					mNonPersistenLogicMember.mLastProgressValue = mNonPersistenLogicMember.mProgressValue;
				}
			}
		}
		/*****************************终-竞技场与切磋加载ui相关*******************************/

		private IEnumerator JuQing_BeginAnimation()
		{
			//黑幕的gradient逐渐有极淡的色彩，时间0-0.5
			TweenAlpha ta = mUI2DBase.GameObject.AddComponent<TweenAlpha>();
			// Fades the whole UI in over 0.5 s, then fades ChapterDes in over another 0.5 s, both
			// timed on unscaled time.
			ta.from = 0f;
			ta.to = 1f;
			ta.style = UITweener.Style.Once;
			ta.duration = 0.5f;
			ta.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
			yield return new WaitForSecondsRealtime(0.5f);
			// Checked after each wait because the UI may have closed meanwhile, leaving mUI2DBase
			// null.
			if (UIModulesState.open == mState)
			{
				//对白TweenAlpha 逐渐淡入 
				TweenAlpha ta1 = CommonUtils.GetGameObject(mUI2DBase, "ChapterDes").AddComponent<TweenAlpha>();
				ta1.from = 0f;
				ta1.to = 1f;
				ta1.style = UITweener.Style.Once;
				ta1.duration = 0.5f;
				ta1.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
				yield return new WaitForSecondsRealtime(0.5f);
			}
			if (UIModulesState.open == mState)
			{
				// Reaching ing lets the next Update request the region change.
				mNonPersistenLogicMember.mLoadingState = LoadingState.ing;
			}
		}
	}
}
