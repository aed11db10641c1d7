/*
 * Runs the detail panel for one WuJiangPropertyCfg entry. Open builds the 2D UI, binds its
 * buttons, switches the camera and render settings, and, unless the IsCheckHuaBao flag is on,
 * builds a detached 3D scene. The scene root and plane are built at once; the turntable, the drag
 * binding and the model are built later by init queues. RefreshUI, RefreshSkillUI and SkillDetals
 * fill labels and icons from the player's WuJiangInfo when the hero is owned, and from the
 * config's base values otherwise. State is split between PersistenLogicMember (shown config,
 * sorted browse list, tab, picture flag), which outlives Close, and NonPersistenLogicMember, which
 * exists only from Open to Close. Events registered in Open keep stars, card counts, the gold red
 * point and battle-power popups current, and the picture flag is kept across sessions in the
 * PlayerPrefs key "bool".
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using ResourceControl;
using NetProto;

namespace PridaTec
{
	public class HeroDetailPanle : BaseUI
	{
		/// <summary>
		/// Indexed by (int)mPinZhi in both branches of RefreshUI. Slot 0 is null, so valid quality
		/// values run from 1 to 5, and a quality of 0 would set a null sprite name.
		/// </summary>
		public static string[] PingZhiSprite = new string[]
			{
				null,
				"TY_biaotikuang01", //白
				"TY_biaotikuang05", //蓝
				"TY_biaotikuang02", //紫
				"TY_biaotikuang03", //橙
				"TY_biaotikuang04"  //红
			};

		/// <summary>
		/// Static initializer: each entry is read through StrTable.getStr when the class is first
		/// used, so StrTable must already be loaded at that point. Slot 0 is null, so it is indexed
		/// by quality in the same way as PingZhiSprite.
		/// </summary>
		public static string[] PingZhiDes = new string[]
			{
				null,
				StrTable.getStr(100083),   //普通
				StrTable.getStr(100083),   //普通
                StrTable.getStr(100085),   //精英
                StrTable.getStr(100086),   //史诗
                StrTable.getStr(100087)    //传奇
			};

		/// <summary>
		/// Indexed by (int)mJob in RefreshUI. Slot 0 is null, so valid job values run from 1 to 4.
		/// </summary>
		public static string[] JobSprite = new string[]
			{
				null,
				"TY_zhiyetubiao04", 
				"TY_zhiyetubiao03", 
				"TY_zhiyetubiao01",
				"TY_zhiyetubiao02"
			};

		private static string[] skillNames = new string[]
			{
				"1",
				"Skill_A",
				"Skill_B",
				"Skill_MJ",
				"Victory"
			};

		/// <summary>
		/// Chooses which right-side root OpenSelectOper shows and which tab RefreshSelectTabs
		/// highlights. TabsOnClick maps the button names "ShuXing", "Skill" and "MingYun" to these
		/// three values.
		/// </summary>
		public enum OperType
		{
			ShuXing = 0,
			JiNeng = 1,
			MingYun = 2
		}

		/// <summary>
		/// All paths below are relative to the panel root and are looked up again through mUI2DBase
		/// or CommonUtils each time they are used. The last segment of each tab button path must
		/// stay as it is, because TabsOnClick compares go.name against it.
		/// </summary>
		string mShuXingButton = "XuanXiang/ShuXing";
		string mSkillButton = "XuanXiang/Skill";
		string mMingYunButton = "XuanXiang/MingYun";
		string mShuxingLable = "XuanXiang/ShuXingLabel";
		string mSkillLable = "XuanXiang/SkillLabel";
		string mMingYunLable = "XuanXiang/MingYunLabel";

		string mShuxingTransform = "RightUp";
		string mJiNengTransform = "JiNeng";
		string mZhuanJiTransform = "ZhuanJi";
		string mZhuanJiNeiRong = "ZhuanJi/NeiRong";

		string mSkillCheckDown = "JiNeng/XuanZhong";
		/// <summary>
		/// {0} is filled with the slot number 1 to 5 in RefreshSkillUI. SkillTypeOnClick reads the
		/// number back from the icon's parent name, so the children under JiNeng must keep purely
		/// numeric names.
		/// </summary>
		string mSkillIcon = "JiNeng/{0}/Icon";
		string mSkillLock = "JiNeng/{0}/Lock";

		/// <summary>
		/// Entry i matches entry i of the int[4] that StarUpSuccessfulUI.mLockSkilIndex holds per
		/// hero. Entries 0, 1, 2 and 3 stand for slots 2, 3, 5 and 4, the same mapping
		/// SkillTypeOnClick uses when it clears a marker.
		/// </summary>
		string[] mNewLockShow = new string[]
		{ 
			"JiNeng/2/New", 
			"JiNeng/3/New", 
			"JiNeng/5/New", 
			"JiNeng/4/New"
		};
		string mNewLockShowTop = "XuanXiang/New";

		/// <summary>
		/// Created and deleted by RefreshUI. It is shown when the owned hero has enough cards, or
		/// has reached the maximum star count.
		/// </summary>
		string mNGUIparticl = "RightUp/Particle_JinDuTiao";

		string mUIName = "HeroXiangXi";
		string mModelRot = "ModelRot";
		string mName = "LeftButtom/WuJiangName";
		string mPingZhiSprite = "RightUp/PingZhi";
		string mPinZhiTuBiao = "RightUp/PingZhi/TuBiao";
		string mJob = "RightUp/ZhiYe/Value";
		string mJobSprite = "RightUp/ZhiYe/Sprite";
		string mDingWei = "RightUp/DingWei/Value";
		string mRedPoint = "RightUp/UpStarButton/RedPoint";
		string mCardNumLable = "RightUp/CardNum";
		string mJinDuTiao = "RightUp/CardNum/JinDuTiao";
		string mMaxTitle = "RightUp/MaxTitle";
		string mManLi = "RightUp/ManLi/Value";
		string mLingWu = "RightUp/LingWu/Value";
		string mJianRen = "RightUp/JianRen/Value";
		string mMingRe = "RightUp/MingRe/Value";
		string mHeroDiscuss = "XuanXiang/HeroDiscuss";
		string mCard = "RightUp/CardChangeButtom/Card";
		string mCardChangeButton = "RightUp/CardChangeButtom";
		string mStarLevel = "RightUp/CardNum/StarNum";
		string mShengjiTishi = "RightUp/ShengjiTishi";
		string mUpStarGoldNeed = "RightUp/UpStarGoldNeed";
		string mUpStarButton = "RightUp/UpStarButton";
		string mLeftButton = "LeftButtom/Left";
		string mRightButton = "LeftButtom/Right";
		string mTiShi = "RightUp/LeiRong";
		string mJiNengJieShao = "RightUp/JinengJieShao";
		string mChangeModleBtn = "ChangeModleBtn/Button";
		string mChangeSprite = "ChangeModleBtn/ModleSprite";
		string mChangeModleLabel = "ChangeModleBtn/Label";
		string mHuaBaoTexTure = "ChaHua";
		string mBaoDianTiShi = "ChangeModleBtn/BaoDianTiShi";
		string mSuiPianTishi = "RightUp/CardChangeButtom/TiShi";

		/// <summary>
		/// The persistent member is created in Init and replaced in every Open. The non-persistent
		/// member exists only between Open and Close, and Close sets it to null.
		/// </summary>
		PersistenLogicMember mPersistenLogicMember = null;
		NonPersistenLogicMember mNonPersistenLogicMember = null;
		EventReceiver mEventReceiver = null;

		/// <summary>
		/// These eight values are copied from FightCfg on every Open.
		/// </summary>
		float heroattack;		//主角面板攻击力
		float defensePenetrate;		//主角面板防御穿透
		float mAddMagicByLingWu;    //因灵武提升属性
		float mAddMagicPenetrateByLingWu;    //因灵武提升法术穿透
		float mAddHPByJianRen;      //因坚韧提升属性
		float mAddDefenseOrMagicDefByJianRen;          //因坚韧提升属性
		float mAddCritDamageByMinRui;           //因敏锐提升属性
		float mAddDodgeRatioByMinRui;          //因敏锐提升属性

		/// <summary>
		/// Holds everything owned by one open session. Open creates a new instance and Close calls
		/// Destory on it and then drops it.
		/// </summary>
		private class NonPersistenLogicMember
		{
			public UIParticle particle = null;
			public WuJiangInfo mWuJiangInfo = null;
			/// <summary>
			/// The slot whose skill was last played on the model. SkillTypeOnClick compares it with
			/// the clicked slot to choose the second argument of PlaySkill.
			/// </summary>
			public int SkillindexForPlaySkill;
			/// <summary>
			/// Filled by ShowJNLockTips from SkillID(). On a star event it is passed to
			/// StarUpSuccessfulUI before being recomputed for the new star count.
			/// </summary>
			public List<uint> SkillId = new List<uint>();
			public bool IsPlaySkill = true;
			//武将的数据
			public WuJiangPropertyCfg mWuJiangPropertycfg;
			//相机变换模块
			public CameraChangeMoudle mCameraChangeMoudle = null;
			//渲染设置改变模块
			public RenderSettingChangeModule mRenderSettingChangeModule = null;
			//场景所有物体的根
			public GameObject mSceneRoot = null;
			//蓝色旋转盘
			public GameObject mScene_HeroUI_plane = null;
			public GameObject mScene_HeroUI_zhuanpan = null;
			//当前武将模型
			public UIRoleModelMoudle mWuJiangModel = null;
			//技能详情
			public GameObject mSkillDetial = null;
			//武将的属性值
			public float[] mShuXing = new float[5];
			/// <summary>
			/// Holds the same four values without the star count. When the hero is not owned,
			/// RefreshUI fills it with the config's base values.
			/// </summary>
			public float[] shuxingzhi = new float[4];
			/// <summary>
			/// Set in Open from the main-commander KengWeiInfo at its mJinJieLevel. Both are 0 when
			/// that formation slot is empty.
			/// </summary>
			public float attack = 0;
			public float magic = 0;
			/// <summary>
			/// Every assignment in this file sets it to the negation of IsCheckHuaBao.
			/// </summary>
			public bool IsCanDestroy = false;
			/// <summary>
			/// The currently selected skill slot, from 1 to 5. The star event reuses it to redraw
			/// the same slot's details.
			/// </summary>
			public int mSkillIndex = 1;
			/// <summary>
			/// The picture choice recorded at the end of Open and by ChangeModleClick. Left/Right
			/// restore it, because SkillTypeOnClick can switch IsCheckHuaBao to false without
			/// updating this field.
			/// </summary>
			public bool IsCheckHuaBaoBefore;
			public InfoForSkillDetals mInfoForSkillDetals;
			/// <summary>
			/// The selection marker. It is re-parented under whichever skill icon is selected and
			/// placed at local zero.
			/// </summary>
			public Transform mXuanzhong;
			/// <summary>
			/// The TopUI active state from before Open forced TopUI on. Close restores it.
			/// </summary>
			public bool TopUIActive;
			public bool IsGetNewHeroForCheck;
			public bool mIsChaKanJiangLi;
			/// <summary>
			/// The last seen total battle power of the normal formation. BATTLEPOWCHANGE shows a
			/// popup only when the new total is higher.
			/// </summary>
			public int mBattlePow;
			/// <summary>
			/// The plane and turntable references are only dropped here, because both are children
			/// of mSceneRoot and are destroyed with it by DestroyImmediate. The model is released
			/// first through its own Destory, and the root and detail object are then destroyed.
			/// </summary>
			public void Destory()
			{
				mCameraChangeMoudle = null;
				mRenderSettingChangeModule = null;
				mScene_HeroUI_plane = null;
				mScene_HeroUI_zhuanpan = null;
				if (null != mWuJiangModel)
				{
					mWuJiangModel.Destory();
					mWuJiangModel = null;
				}
				if (null != mSceneRoot)
				{
					GameObject.DestroyImmediate(mSceneRoot);
					mSceneRoot = null;
				}
				if (null != mSkillDetial)
				{
					GameObject.DestroyImmediate(mSkillDetial);
					mSkillDetial = null;
				}
			}
		}

		/// <summary>
		/// Outlives Close, so the next Open can still read mleft to stop that hero's sound. Open
		/// itself replaces the instance, so mAllwujiangs starts empty on every open.
		/// </summary>
		private class PersistenLogicMember
		{
			/// <summary>
			/// The config currently shown. LeftButtonOnClick and RightButtonOnClick move it through
			/// mAllwujiangs via outwujiangcfg.
			/// </summary>
			public WuJiangPropertyCfg mleft;
			/// <summary>
			/// Filled from WuJiangPropertyCfgListMine and sorted in Open. Its order sets the
			/// wrap-around order for Left/Right browsing.
			/// </summary>
			public List<WuJiangPropertyCfg> mAllwujiangs = new List<WuJiangPropertyCfg>();
			public OperType opertype;
			/// <summary>
			/// When true, the ChaHua texture is shown instead of the 3D scene, and every
			/// scene-building step returns early. Close and the browse or toggle handlers write it
			/// to PlayerPrefs "bool" as 0 or 1.
			/// </summary>
			public bool IsCheckHuaBao = true;
		}

		/// <summary>
		/// Registered in Open after the state becomes open, and removed in Close. Every event is
		/// delivered to OnEvent through mEventReceiver.
		/// </summary>
		private void RegistNonPersistenEvent()
		{
			mEventReceiver.RegisterEvent(EEventName.EN_WUJIANG_ATTRIBUTEUPDATE_STAR);
			mEventReceiver.RegisterEvent(EEventName.EN_WUJIANG_ATTRIBUTEUPDATE_CARDNUM);
			mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            mEventReceiver.RegisterEvent(EEventName.BATTLEPOWCHANGE);
            mEventReceiver.RegisterEvent(EEventName.REQUESTHEROCOMMENTSUCCESS);
            mEventReceiver.RegisterEvent(EEventName.EN_SkillEND_CMD);
            mEventReceiver.RegisterEvent(EEventName.UPDATEWJFIGHTPOWER);
        }

		private void UnRegistNonPersistenEvent()
		{
            mEventReceiver.UnregisterEvent(EEventName.UPDATEWJFIGHTPOWER);
            mEventReceiver.UnregisterEvent(EEventName.EN_SkillEND_CMD);
            mEventReceiver.UnregisterEvent(EEventName.REQUESTHEROCOMMENTSUCCESS);
            mEventReceiver.UnregisterEvent(EEventName.BATTLEPOWCHANGE);
            mEventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_ATTRIBUTEUPDATE_STAR);
			mEventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_ATTRIBUTEUPDATE_CARDNUM);
			mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
		}

		private void RegistPersistenEvent()
		{
		}

		private void UnRegistPersistenEvent()
		{
		}

		/// <summary>
		/// Creates the persistent member and the event receiver, then queues three build steps.
		/// Queue HreoXiangXiPanle runs CreateScene2 and then BindModelRot, and queue
		/// HreoXiangXiPanle1 runs CreateWuJiangModel. Nothing runs until StartInitQueue is called
		/// by Open, ChangeModleClick or the Left/Right handlers.
		/// </summary>
		public override void Init()
		{
			mPersistenLogicMember = new PersistenLogicMember();

			mEventReceiver = new EventReceiver(OnEvent);

			RegistPersistenEvent();

			// CreateScene2 parents the turntable under mSceneRoot, so it depends on CreateScene1
			// having run synchronously in Open before this queue starts.
			EnqueueInitQueue(InitQueueType.HreoXiangXiPanle, CreateScene2, null, null, 0.08f);
			EnqueueInitQueue(InitQueueType.HreoXiangXiPanle, BindModelRot, null, null, 0.08f);
			EnqueueInitQueue(InitQueueType.HreoXiangXiPanle1, CreateWuJiangModel, null, null, 0.08f);

			mState = UIModulesState.init;
		}

		/// <summary>
		/// Drops the receiver. Events registered by Open are removed in Close, not here.
		/// </summary>
		public override void UnInit()
		{
			UnRegistPersistenEvent();
			mEventReceiver = null;
			mState = UIModulesState.unInit;
		}

        /// <summary>
        /// IsNewHreo为 True的时候一定保证IsCkHuaBao必须为false
        /// </summary>
        /// <param name="wujiangpropertycfg"></param>
        /// <param name="IsNewHreo"></param>
        /// <param name="IsCkHuaBao"></param>
		public void Open(WuJiangPropertyCfg wujiangpropertycfg,OperType type,bool IsNewHreo = false,bool IsCkHuaBao = false,bool IsChaKanJiangLi = false)
		{
			// Repeated Open calls are ignored while open. The steps after this run in a fixed
			// order: UI creation, button binding, list sort, picture decision, camera and render
			// switch, scene build, queue start, events, then the value fill. Later steps read
			// state that earlier ones set.
			if (mState == UIModulesState.open)
				return;
            //解除按下返回按键的托管,托管给TopUi的RepontUI_OnClik(),使返回按键永久点击ExistOnclick
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(ExistOnClick, StrTable.getStr(100402));

			// mleft still holds the hero from the previous session, because the persistent member
			// outlives Close. Its sound is stopped before the new hero's music starts.
			if (mPersistenLogicMember.mleft != null)
			{
				Singleton<SoundManager>.GetSingleton().StopSound(mPersistenLogicMember.mleft.mWuJiangSound);
			}

			Singleton<SoundManager>.GetSingleton().PlayMusic(wujiangpropertycfg.mWuJiangSound);


			// Both members are replaced, so the tab and picture flag come only from the arguments
			// and PlayerPrefs, not from the previous session.
			mNonPersistenLogicMember = new NonPersistenLogicMember();

			mPersistenLogicMember = new PersistenLogicMember();
			mPersistenLogicMember.mleft = wujiangpropertycfg;
			mPersistenLogicMember.opertype = type;

			mNonPersistenLogicMember.mWuJiangPropertycfg = wujiangpropertycfg;
			mNonPersistenLogicMember.mIsChaKanJiangLi = IsChaKanJiangLi;

			// Every other 2D UI is hidden while this panel is open. Close undoes this with
			// RestoreHideAll.
			mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
			Singleton<UIManager>.GetSingleton().HideAll(new UI2DBase[] { mUI2DBase });

			// TopUI's current state is saved before it is forced on, so Close can put it back.
			mNonPersistenLogicMember.TopUIActive = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().mUI2DBase.GameObject.activeSelf;
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().mUI2DBase.GameObject.SetActive(true);

			//绑定属性标签按钮
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
				mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mShuXingButton).gameObject,
				UIEventType.eUIEventTypeClick,
				new UIEventListener.VoidDelegate[]{TabsOnClick});
			//绑定技能标签按钮
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
				mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSkillButton).gameObject,
				UIEventType.eUIEventTypeClick,
				new UIEventListener.VoidDelegate[]{TabsOnClick});
			//绑定命运标签按钮
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
				mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mMingYunButton).gameObject,
				UIEventType.eUIEventTypeClick,
				new UIEventListener.VoidDelegate[]{TabsOnClick});
            //绑定更换模型按钮
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mChangeModleBtn).gameObject,
                UIEventType.eUIEventTypeClick,
                new UIEventListener.VoidDelegate[]{ChangeModleClick});
            //绑定爆点提示按钮
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoDianTiShi).gameObject,
                UIEventType.eUIEventTypeSelection,
                new UIEventListener.VoidDelegate[] { mBaoDianTiShiClick });
            //绑定武将评论信息按钮
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mHeroDiscuss).gameObject,
                UIEventType.eUIEventTypeSelection,
                new UIEventListener.VoidDelegate[] { mOpenHeroDiscussClick });

			//绑定武将介绍
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, 
				CommonUtils.GetComponent<UISprite>(mUI2DBase, mTiShi).gameObject,
				UIEventType.eUIEventTypeBtnEffect, 
				new UIEventListener.VoidDelegate[]{TiShiButtonOnClick});

			//绑定技能查看左右按钮
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
				CommonUtils.GetComponent<UISprite>(mUI2DBase, mLeftButton).gameObject,
				UIEventType.eUIEventTypeBtnEffect,
				new UIEventListener.VoidDelegate[] { LeftButtonOnClick });
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
				CommonUtils.GetComponent<UISprite>(mUI2DBase, mRightButton).gameObject,
				UIEventType.eUIEventTypeBtnEffect,
				new UIEventListener.VoidDelegate[] { RightButtonOnClick });

			// Fetched before the IsNewHreo branch below, which moves the marker under slot 4.
			mNonPersistenLogicMember.mXuanzhong = CommonUtils.GetComponent<Transform>(mUI2DBase, mSkillCheckDown);

			// This sorted list is what Left/Right browse through. WuJiangRongQi.opentype -1 sorts
			// with the one-argument overload, and any other value is passed as a uint to the
			// two-argument overload.
			foreach (KeyValuePair<uint, WuJiangPropertyCfg> k in Singleton<WuJiangPropertyCfgMgr>.GetSingleton().WuJiangPropertyCfgListMine)
			{
				mPersistenLogicMember.mAllwujiangs.Add(k.Value);
			}
			if (WuJiangRongQi.opentype == -1)
			{
				WuJiangRongQi.SordWuJiang(mPersistenLogicMember.mAllwujiangs);
			}
			else
			{
				WuJiangRongQi.SordWuJiang(mPersistenLogicMember.mAllwujiangs,(uint)WuJiangRongQi.opentype);
			}
			
            //显示技能详情
            mUI2DBase.Show("");

			// Slot 1 is selected by default. New-hero mode selects slot 4 instead.
			int skillindex = 1;
			// Picture decision: new-hero mode forces false, IsCkHuaBao true forces true, and
			// otherwise the flag comes from PlayerPrefs.
			if (!IsNewHreo)
			{
				//是传入参数 为true还是将 原来已经预制好的值取出
				if (IsCkHuaBao)
				{
					mPersistenLogicMember.IsCheckHuaBao = IsCkHuaBao;
					mNonPersistenLogicMember.IsCanDestroy =! mPersistenLogicMember.IsCheckHuaBao;
				}
				else
				{
					// PlayerPrefs.GetInt returns 0 for a missing key, so on first use the flag is
					// false and the 3D model is shown. A stored 1 gives true and skips every
					// scene-building step.
					mPersistenLogicMember.IsCheckHuaBao = Convert.ToBoolean(PlayerPrefs.GetInt("bool"));
					mNonPersistenLogicMember.IsCanDestroy = !mPersistenLogicMember.IsCheckHuaBao;
				}
			}
			mNonPersistenLogicMember.IsGetNewHeroForCheck = IsNewHreo;
			// New-hero mode hides the browse buttons, forces the model view, and parents the
			// selection marker under JiNeng/4.
			if (IsNewHreo)
			{
				CommonUtils.GetGameObject(mUI2DBase, mLeftButton).SetActive(false);
				CommonUtils.GetGameObject(mUI2DBase, mRightButton).SetActive(false);
				mPersistenLogicMember.IsCheckHuaBao = false;
				mNonPersistenLogicMember.IsCanDestroy = !mPersistenLogicMember.IsCheckHuaBao;
				skillindex = 4;
				CommonUtils.AddChild(CommonUtils.GetGameObject(mUI2DBase, "JiNeng/" + 4), mNonPersistenLogicMember.mXuanzhong.gameObject);
			}
			else
			{
				CommonUtils.GetGameObject(mUI2DBase, mLeftButton).SetActive(true);
				CommonUtils.GetGameObject(mUI2DBase, mRightButton).SetActive(true);
			}
			// Runs before the scene is built so the toggle icon, toggle label and ChaHua texture
			// match the flag just chosen.
			ReFreshChangeState();

			// The camera sits at the scene root's offset plus a local offset. For example, (-2.8,
			// 1.3, -5.1) + (8000, -5000, 7000) gives (7997.2, -4998.7, 6994.9), next to the root
			// that CreateScene1 places at (8000, -5000, 7000).
			mNonPersistenLogicMember.mCameraChangeMoudle = new CameraChangeMoudle(new Vector3(-2.8f, 1.3f, -5.1f) + new Vector3(8000, -5000, 7000)
				, Quaternion.Euler(new Vector3(0, 37, 0)), 30.0f, -1.0f);
			// Close calls ResumeCamera and ResumeRenderSetting to undo these two changes.
			mNonPersistenLogicMember.mCameraChangeMoudle.ChangeCamera();

			mNonPersistenLogicMember.mRenderSettingChangeModule = new RenderSettingChangeModule(RenderSettingChangeModule.UseType.WJXiangXi);
			mNonPersistenLogicMember.mRenderSettingChangeModule.ChangeRenderSetting();

			// Must run before the queues start, because CreateScene2 and CreateWuJiangModel parent
			// their objects under the root created here.
			CreateScene1();

			StartInitQueue(InitQueueType.HreoXiangXiPanle);
			StartInitQueue(InitQueueType.HreoXiangXiPanle1);

			// The state is set to open before events are registered and values are filled.
			mState = UIModulesState.open;

			// Update only adds to timesOnPress while IsOnPress is set.
			RegistUpdate();

			RegistNonPersistenEvent();

			/*
			 * 		这是对ui进行值的填充
			 */
            KengWeiInfo info = PlayState.mainPlayer.GetKengWeiInfoByJob(eFormationJob.EFJ_MainCommander);
            // With no main-commander slot, attack and magic stay at 0.
            if (info != null)
            {
                mNonPersistenLogicMember.attack = KengWei.CalculateAttackPower(info, info.mJinJieLevel, false);
                mNonPersistenLogicMember.magic = KengWei.CalculateMagicPower(info, info.mJinJieLevel, false);
            }
            else
            {
                mNonPersistenLogicMember.attack = 0.0f;
                mNonPersistenLogicMember.magic = 0.0f;
            }
            // Copied from FightCfg on every Open.
            heroattack = Singleton<FightCfg>.GetSingleton().mAddAttackPowerByManLi;
			defensePenetrate = Singleton<FightCfg>.GetSingleton().mAddDefensePenetrateByManLi;
			mAddMagicByLingWu = Singleton<FightCfg>.GetSingleton().mAddMagicByLingWu;
			mAddMagicPenetrateByLingWu = Singleton<FightCfg>.GetSingleton().mAddMagicPenetrateByLingWu;
			mAddHPByJianRen = Singleton<FightCfg>.GetSingleton().mAddHPByJianRen;
			mAddDefenseOrMagicDefByJianRen = Singleton<FightCfg>.GetSingleton().mAddDefenseOrMagicDefByJianRen;
			mAddCritDamageByMinRui = Singleton<FightCfg>.GetSingleton().mAddCritDamageByMinRui;
			mAddDodgeRatioByMinRui = Singleton<FightCfg>.GetSingleton().mAddDodgeRatioByMinRui;

			// The up-star button uses the guide effect event type. OnEvent also ends the guide
			// step keyed by this button's instance ID.
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
				CommonUtils.GetComponent<UISprite>(mUI2DBase, mUpStarButton).gameObject,
				UIEventType.eUIEventTypeGuideBtnEffect,
				new UIEventListener.VoidDelegate[] { StarUpOnClick });

			// SkillDetals takes attack and magic from this object, and rebuilds in the star event
			// and Left/Right refresh it.
			mNonPersistenLogicMember.mInfoForSkillDetals = new InfoForSkillDetals(wujiangpropertycfg);

			/*
			 * 		这是对UI进行值的填充
			 */
			RefreshUI();
			// RefreshUI, just above, sets mWuJiangInfo to the owned data or null, and replaces
			// mWuJiangPropertycfg when owned. RefreshSkillUI, ShowJNLockTips and SkillID all read
			// that, so RefreshUI must run first.
			RefreshSkillUI();
			OpenSelectOper(type);
			RefreshSelectTabs(type);
			// Stored before drawing so that later star events redraw the same slot.
			mNonPersistenLogicMember.mSkillIndex = skillindex;
			// skillindex is 4 in new-hero mode and 1 otherwise.
			SkillDetals(mUI2DBase.GameObject, skillindex, mNonPersistenLogicMember.mInfoForSkillDetals);



			ShowLockSkillTiShi();

			ShowJNLockTips();

			// Sets the baseline that BATTLEPOWCHANGE compares against, so only gains made while
			// the panel is open trigger a popup.
			mNonPersistenLogicMember.mBattlePow = CommonUtils.GetTotalBattleEfftByType(PlayState.mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_NORMAL));

			// Records the picture choice as decided above, which the Left/Right handlers restore.
			mNonPersistenLogicMember.IsCheckHuaBaoBefore = mPersistenLogicMember.IsCheckHuaBao;

			OpenPost();
		}

		public override void Close()
		{
			// Does nothing unless open, and reverses Open step by step.
			if (mState == UIModulesState.open)
			{
				if (mPersistenLogicMember.mleft != null)
				{
					Singleton<SoundManager>.GetSingleton().StopSound(mPersistenLogicMember.mleft.mWuJiangSound);
				}


				// The update is unregistered first so Update stops before the members are torn
				// down.
				UnRegistUpdate();

				// Writes the flag as 0 or 1. The next Open without flags reads it back with
				// PlayerPrefs.GetInt.
				PlayerPrefs.SetInt("bool", Convert.ToInt32(mPersistenLogicMember.IsCheckHuaBao));

				// TopUI's 2D base can be null here, so it is checked before restoring its active
				// state.
				if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().mUI2DBase != null)
				{
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().mUI2DBase.GameObject.SetActive(mNonPersistenLogicMember.TopUIActive);
				}

				// Queued steps read mNonPersistenLogicMember, which is set to null below, so both
				// queues are stopped first.
				StopInitQueue(InitQueueType.HreoXiangXiPanle);
				StopInitQueue(InitQueueType.HreoXiangXiPanle1);

				// SkillID sets LockOrQiangHua to -1 or 1. It is reset here for the next session.
				LockOrQiangHua = 0;

				// Undoes the camera and render switch made in Open.
				mNonPersistenLogicMember.mCameraChangeMoudle.ResumeCamera();
				mNonPersistenLogicMember.mRenderSettingChangeModule.ResumeRenderSetting();

				UnRegistNonPersistenEvent();

				// Destroys the model and the scene root together with its plane and turntable
				// children, then drops the member.
				mNonPersistenLogicMember.Destory();
				mNonPersistenLogicMember = null;

				mUI2DBase.Hide();
				Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
				mUI2DBase = null;

				mState = UIModulesState.close;

				// Restores the UIs hidden by HideAll in Open.
				Singleton<UIManager>.GetSingleton().RestoreHideAll();

				// Releases the back-button registration made in Open.
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
				ClosePost("");
			}
		}

		private bool OnEvent(Event evt)
		{
			// Runs only between Open and Close, when these events are registered. Every case
			// returns false.
			EEventName name = evt.GetName();

			switch (name)
			{

                // The popup receives the WuJiangInfo and the SkillId list as they stood before the
                // new star count is stored. ShowJNLockTips, below, then recomputes SkillId for the
                // new count.
                case EEventName.EN_WUJIANG_ATTRIBUTEUPDATE_STAR:
                    GuideUI.Instance().GuideEnd(CommonUtils.GetGameObject(mUI2DBase, mUpStarButton).GetInstanceID());
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<StarUpSuccessfulUI>().Open(mNonPersistenLogicMember.mWuJiangInfo,mNonPersistenLogicMember.SkillId);
                    // The new star count comes from the event's "Value" parameter.
                    mNonPersistenLogicMember.mWuJiangInfo.Stars = (int)evt.GetParam("Value");
                    // Zeroes the stat cache so that RefreshUI fills it again from the new star
                    // count.
                    for (int i = 0; i < mNonPersistenLogicMember.mShuXing.Length; i++)
                    {
                        mNonPersistenLogicMember.mShuXing[i] = 0;
                    }

                    RefreshUI();
                    RefreshSkillUI();

                    ShowLockSkillTiShi();
                    ShowJNLockTips();

                    // Rebuilt from the refreshed config so that the current slot's star thresholds
                    // and descriptions show the new count.
                    mNonPersistenLogicMember.mInfoForSkillDetals = new InfoForSkillDetals(mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg);
                    SkillDetals(mUI2DBase.GameObject, mNonPersistenLogicMember.mSkillIndex, mNonPersistenLogicMember.mInfoForSkillDetals);

                    break;

				case EEventName.EN_WUJIANG_ATTRIBUTEUPDATE_CARDNUM:
                    // Applies only while the shown hero is owned and its uId equals the event's
                    // WJIndex.
                    if (mNonPersistenLogicMember.mWuJiangInfo != null && (int)evt.GetParam("WJIndex") == (int)mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.uId)
                    {
                        mNonPersistenLogicMember.mWuJiangInfo.WuJiangCardNum = (int)evt.GetParam("Value");

                        RefreshUI();
                    }
					break;
				case EEventName.EN_MAINPLAYER_JINBI_UPDATE:
					if (mNonPersistenLogicMember.mWuJiangInfo != null)
					{
						// Only updates the cost color and red point when the cards already cover
						// the next star. For example, with hCardConsume 10, 12 cards and 500 gold
						// against hGoldConsume 800, the label turns red and the point is hidden.
						HeroStarUpCfg currenthcg = Singleton<HeroStarCfgMgr>.GetSingleton().GetHeroStarUpCfg((int)mNonPersistenLogicMember.mWuJiangPropertycfg.mPinZhi, mNonPersistenLogicMember.mWuJiangInfo.Stars);
						if (currenthcg != null && mNonPersistenLogicMember.mWuJiangInfo.WuJiangCardNum >= currenthcg.hCardConsume)
						{
							if (PlayState.mainPlayer.Attribute.mCurJinBi >= currenthcg.hGoldConsume)
							{
								CommonUtils.GetComponent<UISprite>(mUI2DBase, mRedPoint).gameObject.SetActive(true);
								CommonUtils.GetComponent<UILabel>(mUI2DBase, mUpStarGoldNeed).color = Color.white;
							}
							else
							{
								CommonUtils.GetComponent<UILabel>(mUI2DBase, mUpStarGoldNeed).color = Color.red;
								CommonUtils.GetComponent<UISprite>(mUI2DBase, mRedPoint).gameObject.SetActive(false);
							}
						}
					}
					break;
                case EEventName.BATTLEPOWCHANGE:
                    // The baseline is moved only on a gain. For example, with a baseline of 1000,
                    // a total of 1200 shows 1000→1200 and stores 1200. A later drop to 900 shows
                    // nothing and keeps 1200.
                    int Battle = CommonUtils.GetTotalBattleEfftByType(PlayState.mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_NORMAL));
                    if (mNonPersistenLogicMember.mBattlePow < Battle)
                    {
                        // If the popup is already open, its tween is refreshed instead of opening
                        // it again.
                        if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UpdateWJFightPowerUI>().mState == UIModulesState.open)
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UpdateWJFightPowerUI>().RefreshTween(mNonPersistenLogicMember.mBattlePow, Battle, true);
                        }
                        else
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UpdateWJFightPowerUI>().Open(mNonPersistenLogicMember.mBattlePow, Battle, true);
                        }
                        mNonPersistenLogicMember.mBattlePow = Battle;
                    }
                    break;
                case EEventName.REQUESTHEROCOMMENTSUCCESS:
                    // This is the reply to the request sent by mOpenHeroDiscussClick.
                    MsgHeroCommentList comment = evt.GetParam("info") as MsgHeroCommentList;
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HeroDiscussUI>().Open(comment);
                    break;
                case EEventName.UPDATEWJFIGHTPOWER:
                    NetProto.MsgUpdateWJFightPower upinfo = evt.GetParam("cfg") as NetProto.MsgUpdateWJFightPower;
                    // A message where both values are 0 is ignored.
                    if (upinfo.after_fight_power != 0 || upinfo.before_fight_power != 0)
                    {
                        // Values are divided by 100 and then cut to int. For example, 123456
                        // becomes 1234.56 and then 1234.
                        float Batt = (float)upinfo.before_fight_power / 100;
                        float BattN = (float)upinfo.after_fight_power / 100;
                        if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UpdateWJFightPowerUI>().mState == UIModulesState.open)
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UpdateWJFightPowerUI>().RefreshTween((int)Batt, (int)BattN, false);
                        }
                        else
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UpdateWJFightPowerUI>().Open((int)Batt, (int)BattN, false);
                        }
                    }
                    break;
                case EEventName.EN_SkillEND_CMD:
                    // Registered, but takes no action here.
                    break;
			}
			return false;
		}

        /// <summary>
        /// Adds Time.unscaledDeltaTime, not the deltaTime argument, so the count does not depend on
        /// Time.timeScale.
        /// </summary>
        float timesOnPress = 0;
        /// <summary>
        /// Set by SkillID: -1 when a base unlock field changes, 1 when a _2 or _3 field changes,
        /// with the last match winning. Close resets it to 0.
        /// </summary>
        int LockOrQiangHua = 0;
        bool IsOnPress;
        bool IsOnClick;

		public override void Update(float deltaTime)
		{
            if (IsOnPress)
            {
                timesOnPress += Time.unscaledDeltaTime;
            }
		}

        /// <summary>
        /// 处理武将详细点击的返回按钮的事件
        /// </summary>
        /// <param name="obj"></param>
        private void ExistOnClick(GameObject obj)
        {
            Close();
        }

        void UI3DModelDrag(GameObject obj, Vector2 delta)
		{
			// Returns while the model or turntable is missing, as in picture mode or before the
			// queues have run.
			if (mNonPersistenLogicMember.mWuJiangModel == null || mNonPersistenLogicMember.mScene_HeroUI_zhuanpan == null)
				return;
			// The model and turntable turn by the same angle. For example, a drag of 40 units in x
			// turns both by -20 degrees about the up axis.
			mNonPersistenLogicMember.mWuJiangModel.Rot(-delta.x * 0.5f);
			mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.Rotate(Vector3.up, -delta.x * 0.5f);
		}

		void UI3DModelOnClick(GameObject obj)
		{
			if (mNonPersistenLogicMember.mWuJiangModel == null)
				return;
			// A tap on the ModelRot area plays a random animation on the model.
			mNonPersistenLogicMember.mWuJiangModel.PlayRandom();
		}

		/// <summary>
		/// Destroys the detail object and drops both the reference and the back-button
		/// registration.
		/// </summary>
		void ExistSkillDetial(GameObject obj)
		{
			//如果技能详情页面存在，则删除
			GameObject.DestroyImmediate(mNonPersistenLogicMember.mSkillDetial);
			mNonPersistenLogicMember.mSkillDetial = null;

			//解除按下返回按键的托管,托管给TopUi的RepontUI_OnClik(),使返回按键永久点击ExistOnclick
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
		}

		/// <summary>
		/// Shows the card-exchange hint only for an owned hero whose count of the goods "WNKP1"
		/// meets the quality's requirement. For example, with a requirement of 20 and 25 in stock,
		/// the hint is shown.
		/// </summary>
		void RefreshRedPointForSuiPianDuiHuan()
		{
			// The requirement comes from HeroStarCfgMgr and depends only on the hero's quality.
			int needwnsnum = Singleton<HeroStarCfgMgr>.GetSingleton().GetWNCardChangeNumByPinZhi(mNonPersistenLogicMember.mWuJiangPropertycfg.mPinZhi);
			int havenum = CommonUtils.GetGoodsCount("WNKP1");
			if (PlayState.mainPlayer.GetWuJiangDataByID((int)mNonPersistenLogicMember.mWuJiangPropertycfg.uId) != null && havenum >= needwnsnum)
			{
				CommonUtils.GetGameObject(mUI2DBase, mSuiPianTishi).SetActive(true);
			}
			else
			{
				CommonUtils.GetGameObject(mUI2DBase, mSuiPianTishi).SetActive(false);
			}
		}

		void RefreshUI()
		{
			// Hidden here. ShowJNLockTips shows it again when the next star unlocks skills.
			CommonUtils.GetComponent<UILabel>(mUI2DBase, mJiNengJieShao).gameObject.SetActive(false);

			// Owned branch: reloads the live data, then fills stats and star progress from it. The
			// unowned branch further down uses base config values.
			if (PlayState.mainPlayer.GetWuJiangDataByID((int)mNonPersistenLogicMember.mWuJiangPropertycfg.uId) != null)
			{
				//为武将碎片兑换绑定点击事件
				Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
					CommonUtils.GetComponent<UISprite>(mUI2DBase, mCardChangeButton).gameObject,
					UIEventType.eUIEventTypeBtnEffect,
					new UIEventListener.VoidDelegate[] { WanNengCardButton });
				// The exchange button is enabled and brightened only while the hero is owned. The
				// unowned branch disables and greys it.
				CommonUtils.GetComponent<BoxCollider>(mUI2DBase, mCardChangeButton).enabled = true;
				CommonUtils.NewBrightIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mCardChangeButton));
				CommonUtils.NewBrightIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mCard));

				// This is the value RefreshSkillUI, SkillID and the star handlers read. The
				// unowned branch sets it to null.
				mNonPersistenLogicMember.mWuJiangInfo =
					PlayState.mainPlayer.GetWuJiangDataByID((int)mNonPersistenLogicMember.mWuJiangPropertycfg.uId);

				// From here on, the live data's config replaces the one passed to Open.
				mNonPersistenLogicMember.mWuJiangPropertycfg = mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg;

				// The same four calculations fill both mShuXing and shuxingzhi.
				mNonPersistenLogicMember.mShuXing[0] =
					WuJiang.CalculateManLi(mNonPersistenLogicMember.mWuJiangInfo);
				mNonPersistenLogicMember.mShuXing[1] =
					WuJiang.CalculateLingWu(mNonPersistenLogicMember.mWuJiangInfo);
				mNonPersistenLogicMember.mShuXing[2] =
					WuJiang.CalculateJianRen(mNonPersistenLogicMember.mWuJiangInfo);
				mNonPersistenLogicMember.mShuXing[3] =
					WuJiang.CalculateMinRui(mNonPersistenLogicMember.mWuJiangInfo);
				// Index 4 holds the star count, not a stat.
				mNonPersistenLogicMember.mShuXing[4] =
					mNonPersistenLogicMember.mWuJiangInfo.Stars;

				// shuxingzhi holds the same four stats without the star count.
				mNonPersistenLogicMember.shuxingzhi[0] =
					WuJiang.CalculateManLi(mNonPersistenLogicMember.mWuJiangInfo);
				mNonPersistenLogicMember.shuxingzhi[1] =
					WuJiang.CalculateLingWu(mNonPersistenLogicMember.mWuJiangInfo);
				mNonPersistenLogicMember.shuxingzhi[2] =
					WuJiang.CalculateJianRen(mNonPersistenLogicMember.mWuJiangInfo);
				mNonPersistenLogicMember.shuxingzhi[3] =
					WuJiang.CalculateMinRui(mNonPersistenLogicMember.mWuJiangInfo);

				CommonUtils.GetComponent<UILabel>(mUI2DBase, mName).text =
					CommonUtils.QualityTextColor(mNonPersistenLogicMember.mWuJiangPropertycfg.strName, mNonPersistenLogicMember.mWuJiangPropertycfg.mPinZhi);

				// Indexed by quality, so the value must fall within 1 to 5.
				CommonUtils.GetComponent<UISprite>(mUI2DBase, mPingZhiSprite).spriteName =
					PingZhiSprite[(int)mNonPersistenLogicMember.mWuJiangPropertycfg.mPinZhi];

				// The quality icon is sized from its source resource and then scaled to 0.8.
				UISprite pz = CommonUtils.GetComponent<UISprite>(mUI2DBase, mPinZhiTuBiao);
				pz.spriteName = CommonUtils.GetSpriteNameForPinZhi(mNonPersistenLogicMember.mWuJiangPropertycfg.mPinZhi);
				CommonUtils.AdjustSizeByResoruce(pz);
				pz.transform.localScale = new Vector3(0.8f, 0.8f, 1);

				CommonUtils.GetComponent<UILabel>(mUI2DBase, mJob).text =
					mNonPersistenLogicMember.mWuJiangPropertycfg.GetJobName();
				CommonUtils.GetComponent<UISprite>(mUI2DBase, mJobSprite).spriteName =
					JobSprite[(int)mNonPersistenLogicMember.mWuJiangPropertycfg.mJob];

				CommonUtils.GetComponent<UILabel>(mUI2DBase, mDingWei).text =
					mNonPersistenLogicMember.mWuJiangPropertycfg.mDingWeiDesc;


				// Looks up the cost to reach the next star from the current count, and the maximum
				// star count allowed for this quality.
				HeroStarUpCfg currenthcg = Singleton<HeroStarCfgMgr>.GetSingleton().GetHeroStarUpCfg((int)mNonPersistenLogicMember.mWuJiangPropertycfg.mPinZhi, mNonPersistenLogicMember.mWuJiangInfo.Stars);
				int maxstarbypinzhi = Singleton<HeroStarCfgMgr>.GetSingleton().GetMaxStarByPinZhi((int)mNonPersistenLogicMember.mWuJiangPropertycfg.mPinZhi);

				CommonUtils.GetComponent<UILabel>(mUI2DBase, mStarLevel).text = mNonPersistenLogicMember.mWuJiangInfo.Stars.ToString();
				// Below the maximum, the label shows cards/required and the bar is capped at 1.
				// For example, 4/10 gives 0.4 and 15/10 gives 1.5, which is capped to 1.
				if (mNonPersistenLogicMember.mWuJiangInfo.Stars < maxstarbypinzhi)
				{
					CommonUtils.GetComponent<UILabel>(mUI2DBase, mCardNumLable).text =
						mNonPersistenLogicMember.mWuJiangInfo.WuJiangCardNum.ToString() + "/" +
						currenthcg.hCardConsume.ToString();
					CommonUtils.GetComponent<UIProgressBar>(mUI2DBase, mCardNumLable).value =
						((float)mNonPersistenLogicMember.mWuJiangInfo.WuJiangCardNum / (float)currenthcg.hCardConsume)>1?1:((float)mNonPersistenLogicMember.mWuJiangInfo.WuJiangCardNum / (float)currenthcg.hCardConsume);

					CommonUtils.GetComponent<UILabel>(mUI2DBase, mMaxTitle).gameObject.SetActive(false);
					CommonUtils.GetComponent<UISprite>(mUI2DBase, mUpStarButton).gameObject.SetActive(true);
					CommonUtils.GetComponent<UILabel>(mUI2DBase, mUpStarGoldNeed).gameObject.SetActive(true);

					// With enough cards, each stat label shows the current value plus its growth
					// in NGUI green tags. For example, 120 and fManLiGrow 8 give
					// "120[00ff00]+8[-]". The particle is placed at a fixed scale and position.
					if (mNonPersistenLogicMember.mWuJiangInfo.WuJiangCardNum >= currenthcg.hCardConsume)
					{
						// The cost turns white and the red point shows only when gold also covers
						// hGoldConsume.
						if (PlayState.mainPlayer.Attribute.mCurJinBi >= currenthcg.hGoldConsume)
						{
							CommonUtils.GetComponent<UISprite>(mUI2DBase, mRedPoint).gameObject.SetActive(true);
							CommonUtils.GetComponent<UILabel>(mUI2DBase, mUpStarGoldNeed).color = Color.white;
						}
						else
						{
							CommonUtils.GetComponent<UILabel>(mUI2DBase, mUpStarGoldNeed).color = Color.red;
							CommonUtils.GetComponent<UISprite>(mUI2DBase, mRedPoint).gameObject.SetActive(false);
						}
						CommonUtils.GetComponent<UISprite>(mUI2DBase, mShengjiTishi).gameObject.SetActive(true);
						CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mNGUIparticl).HandleCreate();
						CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mNGUIparticl).mInstance.transform.localScale = new Vector3(402,110,1);
						CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mNGUIparticl).mInstance.transform.localPosition = new Vector3(0, 110.0f,1000);
						CommonUtils.GetComponent<UISprite>(mUI2DBase, mJinDuTiao).spriteName = "TY_jindutiao01";
						CommonUtils.GetComponent<UILabel>(mUI2DBase, mManLi).text = mNonPersistenLogicMember.mShuXing[0].ToString() + "[00ff00]+" + mNonPersistenLogicMember.mWuJiangPropertycfg.fManLiGrow.ToString() + "[-]";
						CommonUtils.GetComponent<UILabel>(mUI2DBase, mLingWu).text = mNonPersistenLogicMember.mShuXing[1].ToString() + "[00ff00]+" + mNonPersistenLogicMember.mWuJiangPropertycfg.fLingWuGrow.ToString() + "[-]";
						CommonUtils.GetComponent<UILabel>(mUI2DBase, mJianRen).text = mNonPersistenLogicMember.mShuXing[2].ToString() + "[00ff00]+" + mNonPersistenLogicMember.mWuJiangPropertycfg.fJianRenGrow.ToString() + "[-]";
						CommonUtils.GetComponent<UILabel>(mUI2DBase, mMingRe).text = mNonPersistenLogicMember.mShuXing[3].ToString() + "[00ff00]+" + mNonPersistenLogicMember.mWuJiangPropertycfg.fMinRuiGrow.ToString() + "[-]";
					}
					else
					{
						// Without enough cards, the particle is removed, the bar switches sprite,
						// and the plain stat values are shown.
						CommonUtils.GetComponent<UISprite>(mUI2DBase, mShengjiTishi).gameObject.SetActive(false);
						CommonUtils.GetComponent<UISprite>(mUI2DBase, mRedPoint).gameObject.SetActive(false);
						CommonUtils.GetComponent<UISprite>(mUI2DBase, mJinDuTiao).spriteName = "TY_jindutiao02";
						CommonUtils.GetComponent<UILabel>(mUI2DBase, mManLi).text = mNonPersistenLogicMember.mShuXing[0].ToString();
						CommonUtils.GetComponent<UILabel>(mUI2DBase, mLingWu).text = mNonPersistenLogicMember.mShuXing[1].ToString();
						CommonUtils.GetComponent<UILabel>(mUI2DBase, mJianRen).text = mNonPersistenLogicMember.mShuXing[2].ToString();
						CommonUtils.GetComponent<UILabel>(mUI2DBase, mMingRe).text = mNonPersistenLogicMember.mShuXing[3].ToString();
						CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mNGUIparticl).HandleDelete();
					}

					// In both sub-cases the cost text is set and the up-star button is re-enabled
					// and brightened.
					CommonUtils.GetComponent<UILabel>(mUI2DBase, mUpStarGoldNeed).text = currenthcg.hGoldConsume.ToString();
					CommonUtils.GetComponent<BoxCollider>(mUI2DBase, mUpStarButton).enabled = true;
					CommonUtils.NewBrightIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mUpStarButton));
				}
				else
				{
					// At the maximum star count, the label shows "MAX", the bar is full, the
					// particle stays, and the cost and up-star button are hidden.
					CommonUtils.GetComponent<UISprite>(mUI2DBase, mShengjiTishi).gameObject.SetActive(false);
					CommonUtils.GetComponent<UISprite>(mUI2DBase, mRedPoint).gameObject.SetActive(false);
		
					CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mNGUIparticl).HandleCreate();
					CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mNGUIparticl).mInstance.transform.localScale = new Vector3(402, 110, 1);
					CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mNGUIparticl).mInstance.transform.localPosition = new Vector3(0, 110.0f, 1000);

					CommonUtils.GetComponent<UILabel>(mUI2DBase, mCardNumLable).text = "MAX";
					CommonUtils.GetComponent<UIProgressBar>(mUI2DBase, mCardNumLable).value = 1;
					CommonUtils.GetComponent<UISprite>(mUI2DBase, mJinDuTiao).spriteName = "TY_jindutiao01";
					CommonUtils.GetComponent<UILabel>(mUI2DBase, mMaxTitle).gameObject.SetActive(true);
					CommonUtils.GetComponent<UILabel>(mUI2DBase, mManLi).text = mNonPersistenLogicMember.mShuXing[0].ToString();
					CommonUtils.GetComponent<UILabel>(mUI2DBase, mLingWu).text = mNonPersistenLogicMember.mShuXing[1].ToString();
					CommonUtils.GetComponent<UILabel>(mUI2DBase, mJianRen).text = mNonPersistenLogicMember.mShuXing[2].ToString();
					CommonUtils.GetComponent<UILabel>(mUI2DBase, mMingRe).text = mNonPersistenLogicMember.mShuXing[3].ToString();

					CommonUtils.GetComponent<UILabel>(mUI2DBase, mUpStarGoldNeed).gameObject.SetActive(false);
					CommonUtils.GetComponent<UISprite>(mUI2DBase, mUpStarButton).gameObject.SetActive(false);
				}
			}
			else
			{
				// A null value makes RefreshSkillUI draw every icon bright and makes SkillID
				// return an empty list.
				mNonPersistenLogicMember.mWuJiangInfo = null;

				// The exchange button's collider is switched off and both related sprites are
				// greyed.
				CommonUtils.GetComponent<BoxCollider>(mUI2DBase, mCardChangeButton).enabled = false;
				CommonUtils.NewGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mCardChangeButton));
				CommonUtils.NewGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mCard));

				CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mNGUIparticl).HandleDelete();
		
				CommonUtils.NewGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mUpStarButton));
				if (CommonUtils.GetGameObject(mUI2DBase, mUpStarButton).GetComponent<BoxCollider>() != null)
				{
					CommonUtils.GetGameObject(mUI2DBase, mUpStarButton).GetComponent<BoxCollider>().enabled = false; ;
				}
				CommonUtils.GetComponent<UISprite>(mUI2DBase, mShengjiTishi).gameObject.SetActive(false);
				CommonUtils.GetComponent<UISprite>(mUI2DBase, mRedPoint).gameObject.SetActive(false);
				CommonUtils.GetComponent<UILabel>(mUI2DBase, mName).text =CommonUtils.QualityTextColor(mNonPersistenLogicMember.mWuJiangPropertycfg.strName, mNonPersistenLogicMember.mWuJiangPropertycfg.mPinZhi);

				CommonUtils.GetComponent<UISprite>(mUI2DBase, mPingZhiSprite).spriteName =
					PingZhiSprite[(int)mNonPersistenLogicMember.mWuJiangPropertycfg.mPinZhi];

				UISprite pz = CommonUtils.GetComponent<UISprite>(mUI2DBase, mPinZhiTuBiao);
				pz.spriteName = CommonUtils.GetSpriteNameForPinZhi(mNonPersistenLogicMember.mWuJiangPropertycfg.mPinZhi);
				CommonUtils.AdjustSizeByResoruce(pz);
				pz.transform.localScale = new Vector3(0.8f, 0.8f, 1);

				CommonUtils.GetComponent<UILabel>(mUI2DBase, mJob).text =
					mNonPersistenLogicMember.mWuJiangPropertycfg.GetJobName();
				CommonUtils.GetComponent<UISprite>(mUI2DBase, mJobSprite).spriteName =
					JobSprite[(int)mNonPersistenLogicMember.mWuJiangPropertycfg.mJob];

				CommonUtils.GetComponent<UILabel>(mUI2DBase, mDingWei).text =
					mNonPersistenLogicMember.mWuJiangPropertycfg.mDingWeiDesc;
				// The star label shows the quality's default star count from HeroStarCfgMgr, not a
				// player value.
				CommonUtils.GetComponent<UILabel>(mUI2DBase, mStarLevel).text =Singleton<HeroStarCfgMgr>.GetSingleton().GetHeroStarbyPinzhi((int)mNonPersistenLogicMember.mWuJiangPropertycfg.mPinZhi).ToString();
				CommonUtils.GetComponent<UILabel>(mUI2DBase, mManLi).text =
					//武将面板展示的基础属性（不是强化界面）
					mNonPersistenLogicMember.mWuJiangPropertycfg.fManLi.ToString();
				CommonUtils.GetComponent<UILabel>(mUI2DBase, mLingWu).text = 
					mNonPersistenLogicMember.mWuJiangPropertycfg.fLingWu.ToString();
				CommonUtils.GetComponent<UILabel>(mUI2DBase, mJianRen).text =
					mNonPersistenLogicMember.mWuJiangPropertycfg.fJianRen.ToString();
				CommonUtils.GetComponent<UILabel>(mUI2DBase, mMingRe).text =
					mNonPersistenLogicMember.mWuJiangPropertycfg.fMinRui.ToString();

				CommonUtils.GetComponent<UILabel>(mUI2DBase, mUpStarGoldNeed).gameObject.SetActive(false);
				CommonUtils.GetComponent<UILabel>(mUI2DBase, mMaxTitle).gameObject.SetActive(false);
				// In the unowned case the base config values are cached.
				mNonPersistenLogicMember.shuxingzhi[0] = mNonPersistenLogicMember.mWuJiangPropertycfg.fManLi;
				mNonPersistenLogicMember.shuxingzhi[1] = mNonPersistenLogicMember.mWuJiangPropertycfg.fLingWu;
				mNonPersistenLogicMember.shuxingzhi[2] = mNonPersistenLogicMember.mWuJiangPropertycfg.fJianRen;
				mNonPersistenLogicMember.shuxingzhi[3] = mNonPersistenLogicMember.mWuJiangPropertycfg.fMinRui;

				// The star-1 cost supplies the denominator. For example, hCardConsume 10 gives "0
				// / 10" with an empty bar.
				HeroStarUpCfg currenthcg =
					Singleton<HeroStarCfgMgr>.GetSingleton().GetHeroStarUpCfg((int)mNonPersistenLogicMember.mWuJiangPropertycfg.mPinZhi, 1);
				CommonUtils.GetComponent<UILabel>(mUI2DBase, mCardNumLable).text = "0 / " + currenthcg.hCardConsume;
				CommonUtils.GetComponent<UIProgressBar>(mUI2DBase, mCardNumLable).value = 0;
			}
			// Runs last in both branches, after ownership and config have been settled.
			RefreshRedPointForSuiPianDuiHuan();
		}
        /// <summary>
        /// Shows the skills that the next star would unlock or improve. At most the first two names
        /// are shown. For example, three ids give "（" + unlock text + name1 + "、" + name2 + "）".
        /// </summary>
        private void ShowJNLockTips()
        {
            // SkillID also sets LockOrQiangHua as a side effect.
            mNonPersistenLogicMember.SkillId = SkillID();
            if (mNonPersistenLogicMember.SkillId.Count > 0)
            {
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mJiNengJieShao).gameObject.SetActive(true);
                List<string> Names = new List<string>();
                for (int i = 0; i < mNonPersistenLogicMember.SkillId.Count; i++)
                {
                    // Each id is looked up in both the active and the passive tables. The active
                    // name is used when that lookup succeeds, and the passive name otherwise.
                    SkillPropertyCfg cfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.SkillId[i]);
                    SkillBeiDongPropertyCfg cfg2 = Singleton<SkillBeiDongPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.SkillId[i]);
                    if (cfg != null)
                    {
                        Names.Add(cfg.strSkillName);
                    }
                    else
                    {
                        Names.Add(cfg2.mStrSkillName);
                    }
                }
                string unlock = StrTable.getStr(100596);
                if (Names.Count > 1)
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mJiNengJieShao).text = "（"+unlock + Names[0] + "、" + Names[1] + "）";
                }
                else
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mJiNengJieShao).text = "（" + unlock + Names[0] + "）";
                }
            }
            else
            {
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mJiNengJieShao).gameObject.SetActive(false);
            }
        }
		/// <summary>
		/// Builds five ids in the order normal, A, B, MingJiang, BeiDong. For an owned hero each
		/// list is indexed by the hero's chosen index, with -1 treated as 0. Slots 1 to 4 use
		/// SkillPropertyCfg and slot 5 uses the passive table.
		/// </summary>
		void RefreshSkillUI()
		{
			WuJiangPropertyCfg wujiangcfg = mNonPersistenLogicMember.mWuJiangPropertycfg;
			uint[] skillprocfgids;



			// An unowned hero falls to the else branch, which takes entry 0 of each list.
			if (mNonPersistenLogicMember.mWuJiangInfo != null)
			{
				skillprocfgids = new uint[]{
					wujiangcfg.uNormalSkillIndex, 
					wujiangcfg.mSkillA[mNonPersistenLogicMember.mWuJiangInfo.skillAIndex != -1 ? mNonPersistenLogicMember.mWuJiangInfo.skillAIndex : 0], 
					wujiangcfg.mSkillB[mNonPersistenLogicMember.mWuJiangInfo.skillBIndex != -1 ? mNonPersistenLogicMember.mWuJiangInfo.skillBIndex : 0],
					wujiangcfg.mMingJiang[mNonPersistenLogicMember.mWuJiangInfo.skillMingJiangIndex != -1 ? mNonPersistenLogicMember.mWuJiangInfo.skillMingJiangIndex : 0], 
					wujiangcfg.mBeiDongs[mNonPersistenLogicMember.mWuJiangInfo.skillBeiDongIndex != -1 ? mNonPersistenLogicMember.mWuJiangInfo.skillBeiDongIndex : 0]
				};
			}
			else
			{
				skillprocfgids = new uint[]{
				 	wujiangcfg.uNormalSkillIndex, 
					wujiangcfg.mSkillA[0], 
					wujiangcfg.mSkillB[0],
					wujiangcfg.mMingJiang[0], 
					wujiangcfg.mBeiDongs[0]
				};
			}

            // The passive config for slot 5 is looked up once, before the loop.
            SkillBeiDongPropertyCfg bdcfg = Singleton<SkillBeiDongPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillprocfgids[skillprocfgids.Length - 1]);


			// Slot numbers are i + 1, filling JiNeng/1 to JiNeng/5.
			for (int i = 0; i < skillprocfgids.Length; i++)
			{
				// Looked up for every slot, but only read for slots 1 to 4.
				SkillPropertyCfg procfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillprocfgids[i]);
				UISprite skillicon = CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mSkillIcon, i + 1));
				UILabel skilllock = CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mSkillLock, i + 1));
				if (i < skillprocfgids.Length-1)
				{
					if (mNonPersistenLogicMember.mWuJiangInfo != null)
					{
						// A slot is locked when the quality's unlock star exceeds the hero's
						// stars. For example, an unlock star of 3 against 2 stars greys the icon
						// and formats 3 into text 100597.
						int starnum = mNonPersistenLogicMember.mWuJiangInfo.Stars;
						//技能解锁表   武将表  解锁等级为1
						int starnumfortongyong = Singleton<HeroStarCfgMgr>.GetSingleton().GetSkillLockStar((int)wujiangcfg.mPinZhi, 1,
							mNonPersistenLogicMember.mWuJiangInfo.GetSkillType(procfg));
						// Unowned heroes skip this check and show every icon bright with empty
						// lock text.
						if (starnumfortongyong > starnum)
						{
							CommonUtils.NewGreyIcon(skillicon);
							skilllock.text = string.Format(StrTable.getStr(100597), starnumfortongyong);
						}
						else
						{
							CommonUtils.NewBrightIcon(skillicon);
							skilllock.text = "";
						}
					}
					else
					{
						CommonUtils.NewBrightIcon(skillicon);
						skilllock.text = "";
					}
					// Slot 1 always uses the fixed "JiChuTuBiao2" / "pugongji" icon. Slots 2 to 4
					// use the config's atlas and sprite.
					if (i == 0)
					{
						Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this, skillicon, "JiChuTuBiao2", "pugongji", UIAssetDelayCommandMgr.QualityType.QT_IconBig);
					}
					else
					{
						Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this, skillicon, procfg.uIconAtlasName, procfg.uIconSpriteName, UIAssetDelayCommandMgr.QualityType.QT_IconBig);
					}
				}
				else
				{
					// Slot 5 uses the same rule with the passive skill type. Its icon comes from
					// bdcfg.
					if (mNonPersistenLogicMember.mWuJiangInfo != null)
					{
						int starnum = mNonPersistenLogicMember.mWuJiangInfo.Stars;
						int starnumforybeidong = Singleton<HeroStarCfgMgr>.GetSingleton().GetSkillLockStar((int)wujiangcfg.mPinZhi, 1,
							EUNIT_SKILL_INDEX.EUNIT_SKILL_BEIDONG);
						if (starnumforybeidong > starnum)
						{
							CommonUtils.NewGreyIcon(skillicon);
							skilllock.text = string.Format(StrTable.getStr(100597), starnumforybeidong);
						}
						else
						{
							CommonUtils.NewBrightIcon(skillicon);
							skilllock.text = "";
						}
					}
					else
					{
						CommonUtils.NewBrightIcon(skillicon);
						skilllock.text = "";
					}
					Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this, skillicon, bdcfg.mIconAtlasName, bdcfg.mIconSpriteName, UIAssetDelayCommandMgr.QualityType.QT_IconBig);
				}

				// Every icon, locked or not, opens its details through SkillTypeOnClick.
				Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
					skillicon.gameObject,
					UIEventType.eUIEventTypeClick,
					new UIEventListener.VoidDelegate[] { SkillTypeOnClick });
			}
		}
		/// <summary>
		/// The reply arrives as REQUESTHEROCOMMENTSUCCESS and opens HeroDiscussUI.
		/// </summary>
		void mOpenHeroDiscussClick(GameObject go)
		{
            MsgHeroComment hero = new MsgHeroComment();
            hero.wujiangid = (int)mNonPersistenLogicMember.mWuJiangPropertycfg.uId;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestHeroComment, hero, ENetSession.ENS_C2S);
		}
        /// <summary>
        /// Opens BaoDianCommonUI with two fixed keys.
        /// </summary>
        void mBaoDianTiShiClick(GameObject go)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BaoDianCommonUI>().Open("Heros","PlayingInstrution");
        }
		/// <summary>
		/// Updates the highlight, the visible root and the stored tab, in that order.
		/// </summary>
		void TabsOnClick(GameObject go)
		{
			// A name matching none of the three checks falls back to ShuXing.
			OperType type = OperType.ShuXing;

			if (go.name.Equals("ShuXing"))
			{
				type = OperType.ShuXing;
			}
			else if (go.name.Equals("Skill"))
			{
				type = OperType.JiNeng;
			}
			else if (go.name.Equals("MingYun"))
			{
				type = OperType.MingYun;
			}

			RefreshSelectTabs(type);

			OpenSelectOper(type);

			mPersistenLogicMember.opertype = type;
		}
        /// <summary>
        /// 刷新技能面板
        /// </summary>
        /// <param name="mUI2DBase"></param>
        /// <param name="skillIndex"></param>
        /// <param name="info"></param>
        public static void SkillDetals(GameObject mUI2DBase, int skillIndex, InfoForSkillDetals info)
        {
            // Static, so it can draw into any root given an InfoForSkillDetals. Slot 1 fills the
            // normal panel, slots 2 to 4 the active panel, and slot 5 the passive panel. Any other
            // value leaves everything unchanged.
            WuJiangPropertyCfg wujiangcfg = info.mWuJiangProcfg;
            WuJiangInfo wuJiangData = PlayState.mainPlayer.GetWuJiangDataByID((int)wujiangcfg.uId);

            float attack = info.attack;
            float magic = info.magic;

            uint[] skillprocfgids;
            // Ownership and the chosen skill indices are read from PlayState here, not from the
            // panel's member objects.
            if (wuJiangData != null)
            {
                skillprocfgids = new uint[]{
				     wujiangcfg.uNormalSkillIndex, 
					wujiangcfg.mSkillA[wuJiangData.skillAIndex != -1 ? wuJiangData.skillAIndex : 0], 
					wujiangcfg.mSkillB[wuJiangData.skillBIndex != -1 ? wuJiangData.skillBIndex : 0],
					wujiangcfg.mMingJiang[wuJiangData.skillMingJiangIndex != -1 ? wuJiangData.skillMingJiangIndex : 0], 
					wujiangcfg.mBeiDongs[wuJiangData.skillBeiDongIndex != -1 ? wuJiangData.skillBeiDongIndex : 0]
				};
            }
            else
            {
                skillprocfgids = new uint[]{
				 	wujiangcfg.uNormalSkillIndex, 
					wujiangcfg.mSkillA[0], 
					wujiangcfg.mSkillB[0],
					wujiangcfg.mMingJiang[0], 
					wujiangcfg.mBeiDongs[0]
				};
            }

            // Active slots 2 to 4. Slot 4 gets style text 100245, and slots 2 and 3 get 100246.
            if (skillIndex > 1 && skillIndex < 5)
            {
                CommonUtils.GetGameObject(mUI2DBase, info.mSkillPuGong).SetActive(false);
                CommonUtils.GetGameObject(mUI2DBase, info.mSkillBeiDong).SetActive(false);
                CommonUtils.GetGameObject(mUI2DBase, info.mSkillZhuDong).SetActive(true);
                //AOtuo zhudong 主动技能
                SkillPropertyCfg aotuocfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillprocfgids[skillIndex - 1]);
                // These stay 0 unless the slot branch below sets them. star2 is never set for slot
                // 4, so it shows "0".
                int star = 0;
                int star2 = 0;
                // The config is taken from id index skillIndex - 1. strSkillDesc1[0] supplies the
                // shout text.
                CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillName).text = aotuocfg.strSkillName;
                CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillHanHua).text = aotuocfg.strSkillDesc1[0];
                if (skillIndex != 4)
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillStyle).text = StrTable.getStr(100246);
                }
                else
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillStyle).text = StrTable.getStr(100245);
                }
                // strSkillDesc1[1] is either a format string or a buff id, and an optional [2] is
                // a buff id. With fewer than 2 entries the description is empty.
                if (aotuocfg.strSkillDesc1.Count < 3)
                {
                    if (aotuocfg.strSkillDesc1.Count < 2)
                    {
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillMiaosu).text = "";
                    }
                    else
                    {
                        int buffid = 0;
                        // A value that does not parse, or parses to 0, is treated as format text
                        // rather than a buff id.
                        int.TryParse(aotuocfg.strSkillDesc1[1], out buffid);
                        if (buffid == 0)
                        {
                            // The format arguments are {0}=|attack·Inc_1·count|,
                            // {1}=|magic·Inc_1·count|, {2}=|attack·Inc_2·count| and
                            // {3}=|magic·Inc_2·count|, each cut to int before Abs. For example,
                            // attack 1000, Inc_1 1.5 and count 2 give {0}=3000.
                            CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillMiaosu).text = MovieManager.MovieTextFormatConvertToView(string.Format(aotuocfg.strSkillDesc1[1],
                                Mathf.Abs((int)(attack * aotuocfg.mAttackPowerInc_1 * aotuocfg.iDamageCount)), Mathf.Abs((int)(magic * aotuocfg.mMagicPowerInc_1 * aotuocfg.iDamageCount)), Mathf.Abs((int)(attack * aotuocfg.mAttackPowerInc_2 * aotuocfg.iDamageCount)), Mathf.Abs((int)(magic * aotuocfg.mMagicPowerInc_2 * aotuocfg.iDamageCount))));
                        }
                        else
                        {
                            // The buff text takes {0}=|attack·attackxishu| and
                            // {1}=|magic·magicxishu|.
                            Buff buff = Singleton<BuffManager>.GetSingleton().GetBuffTemplate((uint)buffid);
                            CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillMiaosu).text = MovieManager.MovieTextFormatConvertToView(string.Format(buff.mBuffDesc, Mathf.Abs((int)(attack* buff.attackxishu)), Mathf.Abs((int)(magic* buff.magicxishu))));
                        }
                    }
                }
                else
                {
                    // With 3 or more entries, the formatted [1] is joined with the buff text from
                    // [2]. When [2] is 0 or not a number, the description label is left unchanged.
                    int buffids = 0;
                    int.TryParse(aotuocfg.strSkillDesc1[2], out buffids);
                    if (buffids != 0)
                    {
                        // This is the same value TryParse has already produced above.
                        buffids = int.Parse(aotuocfg.strSkillDesc1[2]);
                        Buff skillbuff = Singleton<BuffManager>.GetSingleton().GetBuffTemplate((uint)buffids);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillMiaosu).text = MovieManager.MovieTextFormatConvertToView(string.Format(aotuocfg.strSkillDesc1[1], Mathf.Abs((int)(attack * aotuocfg.mAttackPowerInc_1 * aotuocfg.iDamageCount)), Mathf.Abs((int)(magic * aotuocfg.mMagicPowerInc_1 * aotuocfg.iDamageCount)), Mathf.Abs((int)(attack * aotuocfg.mAttackPowerInc_2 * aotuocfg.iDamageCount)), Mathf.Abs((int)(magic * aotuocfg.mMagicPowerInc_2 * aotuocfg.iDamageCount))) + string.Format(skillbuff.mBuffDesc, Mathf.Abs((int)(attack * skillbuff.attackxishu)), Mathf.Abs((int)(magic * skillbuff.magicxishu))));
                    }
                }

                // Thresholds: slot 2 uses SkillA_2 and SkillA_3, slot 3 uses SkillB_2 and
                // SkillB_3, and slot 4 uses only SkillAoYi_2.
                if (skillIndex == 2)
                {
                    star = Singleton<HeroStarCfgMgr>.GetSingleton().GetStarsBySkill((int)wujiangcfg.mPinZhi, SkillForStar.SkillA_2);
                    star2 = Singleton<HeroStarCfgMgr>.GetSingleton().GetStarsBySkill((int)wujiangcfg.mPinZhi, SkillForStar.SkillA_3);
                }
                else if (skillIndex == 3)
                {
                    star = Singleton<HeroStarCfgMgr>.GetSingleton().GetStarsBySkill((int)wujiangcfg.mPinZhi, SkillForStar.SkillB_2);
                    star2 = Singleton<HeroStarCfgMgr>.GetSingleton().GetStarsBySkill((int)wujiangcfg.mPinZhi, SkillForStar.SkillB_3);
                }
                else if (skillIndex == 4)
                {
                    star = Singleton<HeroStarCfgMgr>.GetSingleton().GetStarsBySkill((int)wujiangcfg.mPinZhi, SkillForStar.SkillAoYi_2);
                }
                CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillStarDengJi1).text = star.ToString();
                CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillStarDengJi2).text = star2.ToString();
                // Owned: each threshold icon is bright once the hero's stars reach it. Unowned:
                // both are bright.
                if (wuJiangData != null)
                {
                    if (wuJiangData.Stars >= star)
                        CommonUtils.NewBrightIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, info.mSkillStarXianShiSprite1));
                    else
                        CommonUtils.NewGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, info.mSkillStarXianShiSprite1));

                    if (wuJiangData.Stars >= star2)
                        CommonUtils.NewBrightIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, info.mSkillStarXianShiSprite2));
                    else
                        CommonUtils.NewGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, info.mSkillStarXianShiSprite2));
                }
                else
                {
                    CommonUtils.NewBrightIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, info.mSkillStarXianShiSprite1));
                    CommonUtils.NewBrightIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, info.mSkillStarXianShiSprite2));
                }
                int buffid1 = 0;
                // upStarupDes[0] is either text or a buff id, following the same zero rule as
                // above.
                int.TryParse(aotuocfg.upStarupDes[0], out buffid1);
                if (buffid1 == 0)
                {
                    string baseDes = aotuocfg.upStarupDes[0];
                    string baseDesWrite = "";
                    if (wuJiangData != null)
                    {
                        // Below the threshold, NGUI color tags are stripped and the text is
                        // greyed. For example, "[ff0000]50[-]" becomes "50", because both
                        // "[ff0000]" and "[-]" match \[\S\w*\].
                        if (wuJiangData.Stars < star)
                        {
                            baseDesWrite = Regex.Replace(baseDes, "\\[\\S\\w*\\]", "");//此方法用来替换特定格式的字符，在这里用来替换格式为颜色转换的字符串
                            CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillStarDesc1).color = Color.grey;
                        }
                        else
                        {
                            baseDesWrite = baseDes;
                            CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillStarDesc1).color = Color.white;
                        }
                    }
                    else
                    {
                        baseDesWrite = Regex.Replace(baseDes, "\\[\\S\\w*\\]", "");//此方法用来替换特定格式的字符，在这里用来替换格式为颜色转换的字符串
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillStarDesc1).color = Color.grey;
                    }
                    // Plain text uses the same four-argument formatting as the description.
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillStarDesc1).text = MovieManager.MovieTextFormatConvertToView(string.Format(baseDesWrite, Mathf.Abs((int)(attack * aotuocfg.mAttackPowerInc_1 * aotuocfg.iDamageCount)), Mathf.Abs((int)(magic * aotuocfg.mMagicPowerInc_1 * aotuocfg.iDamageCount)), Mathf.Abs((int)(attack * aotuocfg.mAttackPowerInc_2 * aotuocfg.iDamageCount)), Mathf.Abs((int)(magic * aotuocfg.mMagicPowerInc_2 * aotuocfg.iDamageCount))));
                }
                else
                {
                    // Buff text uses the two-argument formatting, with the same strip-and-grey
                    // rule.
                    Buff buff = Singleton<BuffManager>.GetSingleton().GetBuffTemplate((uint)buffid1);
                    string baseDes1 = buff.mBuffDesc;
                    string baseDesWrite1 = "";
                    if (wuJiangData != null)
                    {
                        if (wuJiangData.Stars < star)
                        {
                            baseDesWrite1 = Regex.Replace(baseDes1, "\\[\\S\\w*\\]", "");//此方法用来替换特定格式的字符，在这里用来替换格式为颜色转换的字符串
                            CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillStarDesc1).color = Color.grey;
                        }
                        else
                        {
                            baseDesWrite1 = baseDes1;
                            CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillStarDesc1).color = Color.white;
                        }
                    }
                    else
                    {
                        baseDesWrite1 = Regex.Replace(baseDes1, "\\[\\S\\w*\\]", "");//此方法用来替换特定格式的字符，在这里用来替换格式为颜色转换的字符串
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillStarDesc1).color = Color.grey;
                    }
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillStarDesc1).text = MovieManager.MovieTextFormatConvertToView(string.Format(baseDesWrite1, Mathf.Abs((int)(attack * buff.attackxishu)), Mathf.Abs((int)(magic * buff.magicxishu))));
                }
                // The second threshold line is shown only when upStarupDes has more than one
                // entry.
                if (aotuocfg.upStarupDes.Count > 1)
                {
                    CommonUtils.GetGameObject(mUI2DBase, info.mSkillStar2Trs).SetActive(true);
                    int buffid2 = 0;
                    int.TryParse(aotuocfg.upStarupDes[1], out buffid2);
                    // Uses the same text-or-buff rule as the first line, but against star2.
                    if (buffid2 == 0)
                    {
                        string baseDes = aotuocfg.upStarupDes[1];
                        string baseDesWrite = "";
                        if (wuJiangData != null)
                        {
                            if (wuJiangData.Stars < star2)
                            {
                                baseDesWrite = Regex.Replace(baseDes, "\\[\\S\\w*\\]", "");//此方法用来替换特定格式的字符，在这里用来替换格式为颜色转换的字符串
                                CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillStarDesc2).color = Color.grey;
                            }
                            else
                            {
                                baseDesWrite = baseDes;
                                CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillStarDesc2).color = Color.white;
                            }
                        }
                        else
                        {
                            baseDesWrite = Regex.Replace(baseDes, "\\[\\S\\w*\\]", "");//此方法用来替换特定格式的字符，在这里用来替换格式为颜色转换的字符串
                            CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillStarDesc2).color = Color.grey;
                        }
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillStarDesc2).text = MovieManager.MovieTextFormatConvertToView(string.Format(baseDesWrite, Mathf.Abs((int)(attack * aotuocfg.mAttackPowerInc_1 * aotuocfg.iDamageCount)), Mathf.Abs((int)(magic * aotuocfg.mMagicPowerInc_1 * aotuocfg.iDamageCount)), Mathf.Abs((int)(attack * aotuocfg.mAttackPowerInc_2 * aotuocfg.iDamageCount)), Mathf.Abs((int)(magic * aotuocfg.mMagicPowerInc_2 * aotuocfg.iDamageCount))));
                    }
                    else
                    {
                        Buff buff = Singleton<BuffManager>.GetSingleton().GetBuffTemplate((uint)buffid2);
                        string baseDesWrite = "";
                        string baseDes1 = buff.mBuffDesc;
                        if (wuJiangData != null)
                        {
                            if (wuJiangData.Stars < star2)
                            {
                                baseDesWrite = Regex.Replace(baseDes1, "\\[\\S\\w*\\]", "");//此方法用来替换特定格式的字符，在这里用来替换格式为颜色转换的字符串
                                CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillStarDesc2).color = Color.grey;
                            }
                            else
                            {
                                baseDesWrite = baseDes1;
                                CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillStarDesc2).color = Color.white;
                            }
                        }
                        else
                        {
                            baseDesWrite = Regex.Replace(baseDes1, "\\[\\S\\w*\\]", "");//此方法用来替换特定格式的字符，在这里用来替换格式为颜色转换的字符串
                            CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillStarDesc2).color = Color.grey;
                        }
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillStarDesc2).text = MovieManager.MovieTextFormatConvertToView(string.Format(baseDesWrite, Mathf.Abs((int)(attack * buff.attackxishu)), Mathf.Abs((int)(magic * buff.magicxishu))));

                    }
                }
                else
                {
                    CommonUtils.GetGameObject(mUI2DBase, info.mSkillStar2Trs).SetActive(false);
                }
                // CD, energy, range and arena start CD are each followed by a fixed suffix string.
                CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillCD).text = aotuocfg.fCoolDown + StrTable.getStr(100598);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillMp).text = aotuocfg.uEnergyValue.ToString();
                CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillJuLi).text = aotuocfg.uCaseRange + StrTable.getStr(100599);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillJJCstartcd).text =		aotuocfg.fEnterJJCStarCD + StrTable.getStr(100598);
                // A threshold of exactly 1000 switches the label to text 101402 and hides the
                // number and icon. Any other value uses text 101404.
                if (star == 1000)
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillStar1Trs).text = StrTable.getStr(101402);
                    CommonUtils.GetGameObject(mUI2DBase, info.mSkillStarDengJi1).SetActive(false);
                    CommonUtils.GetGameObject(mUI2DBase, info.mSkillStarXianShiSprite1).SetActive(false);
                }
                else
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillStar1Trs).text = StrTable.getStr(101404);
                    CommonUtils.GetGameObject(mUI2DBase, info.mSkillStarDengJi1).SetActive(true);
                    CommonUtils.GetGameObject(mUI2DBase, info.mSkillStarXianShiSprite1).SetActive(true);
                }
                // The same rule for star2, with text 101403.
                if (star2 == 1000)
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillStar2Trs).text = StrTable.getStr(101403);
                    CommonUtils.GetGameObject(mUI2DBase, info.mSkillStarDengJi2).SetActive(false);
                    CommonUtils.GetGameObject(mUI2DBase, info.mSkillStarXianShiSprite2).SetActive(false);
                }
                else
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillStar2Trs).text = StrTable.getStr(101404);
                    CommonUtils.GetGameObject(mUI2DBase, info.mSkillStarDengJi2).SetActive(true);
                    CommonUtils.GetGameObject(mUI2DBase, info.mSkillStarXianShiSprite2).SetActive(true);
                }
            }


            else if(skillIndex == 5)
            {
                // Passive slot 5 uses mStrSkillDesc2 from the passive table. Its style text is
                // 100247.
                CommonUtils.GetGameObject(mUI2DBase, info.mSkillPuGong).SetActive(false);
                CommonUtils.GetGameObject(mUI2DBase, info.mSkillZhuDong).SetActive(false);
                CommonUtils.GetGameObject(mUI2DBase, info.mSkillBeiDong).SetActive(true);
                //beidong
                SkillBeiDongPropertyCfg bdcfg = Singleton<SkillBeiDongPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillprocfgids[4]);

                CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillStyle).text = StrTable.getStr(100247);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillName).text = bdcfg.mStrSkillName;
                // With 2 or more entries, [0] is the shout and [1] is the description. With a
                // single entry the shout is hidden and [0] is the description.
                if (bdcfg.mStrSkillDesc2.Count > 1)
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mbdHanHua).transform.gameObject.SetActive(true);
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mbdHanHua).text = bdcfg.mStrSkillDesc2[0];
                    int buffid;
                    // Any text that parses as an int is taken as a buff id here. Other text is
                    // shown as is.
                    if (int.TryParse(bdcfg.mStrSkillDesc2[1], out buffid))
                    {
                        Buff buff = Singleton<BuffManager>.GetSingleton().GetBuffTemplate((uint)buffid);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mbdSkillMiaosu).text = MovieManager.MovieTextFormatConvertToView(string.Format(buff.mBuffDesc, Mathf.Abs((int)(attack * buff.attackxishu)), Mathf.Abs((int)(magic * buff.magicxishu))));
                    }
                    else
                    {
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mbdSkillMiaosu).text = MovieManager.MovieTextFormatConvertToView(bdcfg.mStrSkillDesc2[1]);
                    }
                }
                else
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mbdHanHua).transform.gameObject.SetActive(false);
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mbdSkillMiaosu).text = MovieManager.MovieTextFormatConvertToView(bdcfg.mStrSkillDesc2[0]);
                }
            }
            else if (skillIndex == 1)
            {
                // Normal-attack slot 1. The description comes from strSkillDesc1[0], formatted
                // with the four computed numbers.
                CommonUtils.GetGameObject(mUI2DBase, info.mSkillBeiDong).SetActive(false);
                CommonUtils.GetGameObject(mUI2DBase, info.mSkillZhuDong).SetActive(false);
                CommonUtils.GetGameObject(mUI2DBase, info.mSkillPuGong).SetActive(true);
                //BianLi pugong 遍历	普攻	
                CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillStyle).text = StrTable.getStr(100244);
                SkillPropertyCfg bianlicfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillprocfgids[0]);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mSkillName).text = bianlicfg.strSkillName;
                CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mpgJiNengMiaoSu).text = MovieManager.MovieTextFormatConvertToView(string.Format(bianlicfg.strSkillDesc1[0], Mathf.Abs((int)(attack * bianlicfg.mAttackPowerInc_1 * bianlicfg.iDamageCount)), Mathf.Abs((int)(magic * bianlicfg.mMagicPowerInc_1 * bianlicfg.iDamageCount)), Mathf.Abs((int)(attack * bianlicfg.mAttackPowerInc_2 * bianlicfg.iDamageCount)), Mathf.Abs((int)(magic * bianlicfg.mMagicPowerInc_2 * bianlicfg.iDamageCount))));
                // The optional strSkillDesc1[1] fills the attack-effect label, as buff text when
                // it parses to a nonzero int.
                if (bianlicfg.strSkillDesc1.Count > 1)
                {
                    int buffid = 0;
                    int.TryParse(bianlicfg.strSkillDesc1[1], out buffid);
                    if (buffid == 0)
                    {
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mpgGongJiTexiao).text = MovieManager.MovieTextFormatConvertToView(string.Format(bianlicfg.strSkillDesc1[1],
                                Mathf.Abs((int)(attack * bianlicfg.mAttackPowerInc_1 * bianlicfg.iDamageCount)), Mathf.Abs((int)(magic * bianlicfg.mMagicPowerInc_1 * bianlicfg.iDamageCount)), Mathf.Abs((int)(attack * bianlicfg.mAttackPowerInc_2 * bianlicfg.iDamageCount)), Mathf.Abs((int)(magic * bianlicfg.mMagicPowerInc_2 * bianlicfg.iDamageCount))));
                    }
                    else
                    {
                        Buff buff = Singleton<BuffManager>.GetSingleton().GetBuffTemplate((uint)buffid);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mpgGongJiTexiao).text = MovieManager.MovieTextFormatConvertToView(string.Format(buff.mBuffDesc, Mathf.Abs((int)(attack * buff.attackxishu)), Mathf.Abs((int)(magic * buff.magicxishu))));
                    }
                }
                // The attack interval comes from the hero config's mAtkSpeed, and the range from
                // the skill config.
                CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mpgGJJG).text = wujiangcfg.mAtkSpeed + StrTable.getStr(100598);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, info.mpgJuLi).text = bianlicfg.uCaseRange + StrTable.getStr(100599);


            }
		}

		void SkillTypeOnClick(GameObject go)
		{
			// The slot number is read from the icon parent's name, so a non-numeric name makes
			// Convert.ToInt32 throw.
			int index = Convert.ToInt32(go.transform.parent.name);

            mNonPersistenLogicMember.mXuanzhong.SetParent(go.transform);
            mNonPersistenLogicMember.mXuanzhong.localPosition = new Vector3(0, 0, 0);

			mNonPersistenLogicMember.mSkillIndex = index;

			SkillDetals(mUI2DBase.GameObject, index, mNonPersistenLogicMember.mInfoForSkillDetals);

			// The animations below use entry 0 of each skill list.
			uint[] skillprocfgids =
				new uint[]{
					mNonPersistenLogicMember.mWuJiangPropertycfg.uNormalSkillIndex, 
					mNonPersistenLogicMember.mWuJiangPropertycfg.mSkillA[0], 
					mNonPersistenLogicMember.mWuJiangPropertycfg.mSkillB[0],
					mNonPersistenLogicMember.mWuJiangPropertycfg.mMingJiang[0], 
					mNonPersistenLogicMember.mWuJiangPropertycfg.mBeiDongs[0]
				};

            // Visible model and an active slot: PlaySkill's second argument is true when the slot
            // differs from the last played one, and false when the same slot is clicked again.
            if (index != 5 && !mPersistenLogicMember.IsCheckHuaBao)//模型可见 且 不是被动
            {
                if (!mPersistenLogicMember.IsCheckHuaBao && mNonPersistenLogicMember.SkillindexForPlaySkill != index)
                {
                    SkillPropertyCfg procfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillprocfgids[index - 1]);
                    mNonPersistenLogicMember.mWuJiangModel.PlaySkill(procfg.strSkillResName, true);
                }
                else
                {
                    SkillPropertyCfg procfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillprocfgids[index - 1]);
                    mNonPersistenLogicMember.mWuJiangModel.PlaySkill(procfg.strSkillResName, false);
                }
                mNonPersistenLogicMember.SkillindexForPlaySkill = index;
            }
            else if (index != 5 && mPersistenLogicMember.IsCheckHuaBao)//模型隐藏 且 不是被动      点击技能时先切换模型为可见
            {
                // Picture mode: clicking an active slot switches to the model view and builds the
                // whole scene inline. This matches CreateScene1, CreateScene2, BindModelRot and
                // CreateWuJiangModel. IsCheckHuaBaoBefore and PlayerPrefs are left unchanged, so
                // Left/Right restore the earlier choice.
                mPersistenLogicMember.IsCheckHuaBao = !mPersistenLogicMember.IsCheckHuaBao;
                ReFreshChangeState();

                mNonPersistenLogicMember.mSceneRoot = new GameObject("ChaKanWuJiangScene");
                mNonPersistenLogicMember.mSceneRoot.transform.localPosition = new Vector3(8000, -5000, 7000);

                mNonPersistenLogicMember.mScene_HeroUI_plane = UnityEngine.GameObject.Instantiate(ResourceManager.LoadPrefab("Scene_HeroUI_plane")) as GameObject;
                mNonPersistenLogicMember.mScene_HeroUI_plane.transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
                mNonPersistenLogicMember.mScene_HeroUI_plane.transform.localPosition = new Vector3(7.14f, 1.22f, 8.09f);
                mNonPersistenLogicMember.mScene_HeroUI_plane.transform.localRotation = Quaternion.Euler(new Vector3(0, -143f, 0));
                mNonPersistenLogicMember.mScene_HeroUI_plane.transform.localScale = new Vector3(1, 1, 1);

                mNonPersistenLogicMember.mScene_HeroUI_zhuanpan = UnityEngine.GameObject.Instantiate(ResourceManager.LoadPrefab("Scene_HeroUI_zhuanpan")) as GameObject;
                mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
                mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.localPosition = new Vector3(0, 0, 0);
                mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.localRotation = Quaternion.Euler(new Vector3(0, 159.3f, 0));
                mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.localScale = new Vector3(1, 0.8f, 1);

                GameObject modelRot = CommonUtils.GetGameObject(mUI2DBase, mModelRot);
                NGUITools.AddWidgetCollider(modelRot);
                UIEventListener.Get(modelRot).onDrag = UI3DModelDrag;
                UIEventListener.Get(modelRot).onClick = UI3DModelOnClick;

                mNonPersistenLogicMember.mWuJiangModel = new UIRoleModelMoudle(mNonPersistenLogicMember.mWuJiangPropertycfg.strModel,
                mNonPersistenLogicMember.mSceneRoot, new Vector3(0, 0.131f + mNonPersistenLogicMember.mWuJiangPropertycfg.mModelYOffset * mNonPersistenLogicMember.mWuJiangPropertycfg.mModelScale * 0.5f, 0), new Vector3(0, -180, 0), new Vector3(1, 1, 1) * mNonPersistenLogicMember.mWuJiangPropertycfg.mModelScale);
                mNonPersistenLogicMember.mWuJiangModel.PlaySkill("Idle", false);
                mNonPersistenLogicMember.mWuJiangModel.ForceSetInSkillingFalse();
                mNonPersistenLogicMember.IsPlaySkill = false;
                if (mNonPersistenLogicMember.SkillindexForPlaySkill != index)
                {
                    SkillPropertyCfg procfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillprocfgids[index - 1]);
                    mNonPersistenLogicMember.mWuJiangModel.PlaySkill(procfg.strSkillResName, true);
                }
                else
                {
                    SkillPropertyCfg procfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillprocfgids[index - 1]);
                    mNonPersistenLogicMember.mWuJiangModel.PlaySkill(procfg.strSkillResName, false);
                }
                mNonPersistenLogicMember.SkillindexForPlaySkill = index;
            }

			// Clearing the entry for the clicked slot hides its "New" marker. Slot 2 clears [0], 3
			// clears [1], 5 clears [2] and 4 clears [3], while slot 1 clears nothing.
			int[] temp = new int[4];
			if (StarUpSuccessfulUI.mLockSkilIndex.TryGetValue(mNonPersistenLogicMember.mWuJiangPropertycfg.uId, out temp))
 			{
                if (index == 2)
                {
                    StarUpSuccessfulUI.mLockSkilIndex[mNonPersistenLogicMember.mWuJiangPropertycfg.uId][0] = 0;
				}
                else if (index == 3)
				{
                    StarUpSuccessfulUI.mLockSkilIndex[mNonPersistenLogicMember.mWuJiangPropertycfg.uId][1] = 0;
                }
                else if (index == 5)
				{
                    StarUpSuccessfulUI.mLockSkilIndex[mNonPersistenLogicMember.mWuJiangPropertycfg.uId][2] = 0;
                }
                else if (index == 4)
				{
                    StarUpSuccessfulUI.mLockSkilIndex[mNonPersistenLogicMember.mWuJiangPropertycfg.uId][3] = 0;
                }
			} 
			ShowLockSkillTiShi();
		}

		/// <summary>
		/// Only the selected tab is visible by alpha and has white label gradients. The others use
		/// the blue gradient (2,118,175)/255 on top and (3,172,223)/255 at the bottom.
		/// </summary>
		void RefreshSelectTabs(OperType type)
		{
			//可视按钮更新
			CommonUtils.VisableIconByAlpha(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mShuXingButton), type == OperType.ShuXing);
			CommonUtils.VisableIconByAlpha(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mSkillButton), type == OperType.JiNeng);
			CommonUtils.VisableIconByAlpha(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mMingYunButton), type == OperType.MingYun);

			//文本更新
			UILabel lable = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mShuxingLable);
			// Each label's top and bottom gradients are chosen separately by comparing against its
			// own tab.
			lable.gradientTop = type == OperType.ShuXing ? Color.white : new Color(2.0f / 255.0f, 118.0f / 255.0f, 175.0f / 255.0f);
			lable.gradientBottom = type == OperType.ShuXing ? Color.white : new Color(3.0f / 255.0f, 172.0f / 255.0f, 223.0f / 255.0f);

			UILabel lable2 = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mSkillLable);
			lable2.gradientTop = type == OperType.JiNeng ? Color.white : new Color(2.0f / 255.0f, 118.0f / 255.0f, 175.0f / 255.0f);
			lable2.gradientBottom = type == OperType.JiNeng ? Color.white : new Color(3.0f / 255.0f, 172.0f / 255.0f, 223.0f / 255.0f);

			UILabel lable3 = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mMingYunLable);
			lable3.gradientTop = type == OperType.MingYun ? Color.white : new Color(2.0f / 255.0f, 118.0f / 255.0f, 175.0f / 255.0f);
			lable3.gradientBottom = type == OperType.MingYun ? Color.white : new Color(3.0f / 255.0f, 172.0f / 255.0f, 223.0f / 255.0f);

			mPersistenLogicMember.opertype = type;
		}

		/// <summary>
		/// Exactly one of the three roots ends up active for any of the three values.
		/// </summary>
		void OpenSelectOper(OperType type)
		{
			switch (type)
			{
				case OperType.ShuXing:
					{
                        CommonUtils.GetComponent<Transform>(mUI2DBase, mZhuanJiTransform).gameObject.SetActive(false);
                        CommonUtils.GetComponent<Transform>(mUI2DBase, mJiNengTransform).gameObject.SetActive(false);
						CommonUtils.GetComponent<Transform>(mUI2DBase, mShuxingTransform).gameObject.SetActive(true);
						break;
					}
				case OperType.JiNeng:
					{
						CommonUtils.GetComponent<Transform>(mUI2DBase, mZhuanJiTransform).gameObject.SetActive(false);
						CommonUtils.GetComponent<Transform>(mUI2DBase, mShuxingTransform).gameObject.SetActive(false);
						CommonUtils.GetComponent<Transform>(mUI2DBase, mJiNengTransform).gameObject.SetActive(true);
						break;
					}
				case OperType.MingYun:
					{
                        ShowZhuanJi();
						CommonUtils.GetComponent<Transform>(mUI2DBase, mZhuanJiTransform).gameObject.SetActive(true);
						CommonUtils.GetComponent<Transform>(mUI2DBase, mShuxingTransform).gameObject.SetActive(false);
						CommonUtils.GetComponent<Transform>(mUI2DBase, mJiNengTransform).gameObject.SetActive(false);
						break;
					}
			}
		}
        /// <summary>
        /// Fills the MingYun text from the config's mLifeDesc each time that tab opens.
        /// </summary>
        private void ShowZhuanJi()
        {
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mZhuanJiNeiRong).text = MovieManager.MovieTextFormatConvertToViewForWJ(mNonPersistenLogicMember.mWuJiangPropertycfg.mLifeDesc);
        }
		/// <summary>
		/// Reads mWuJiangInfo.Stars, so it relies on the button being enabled only for owned
		/// heroes. Nothing happens when no cost entry exists for the current stars.
		/// </summary>
		void StarUpOnClick(GameObject go)
		{
			HeroStarUpCfg currenthcg = Singleton<HeroStarCfgMgr>.GetSingleton().GetHeroStarUpCfg((int)mNonPersistenLogicMember.mWuJiangPropertycfg.mPinZhi, mNonPersistenLogicMember.mWuJiangInfo.Stars);
			if (currenthcg != null)
			{
				if (mNonPersistenLogicMember.mWuJiangInfo.WuJiangCardNum >= currenthcg.hCardConsume && PlayState.mainPlayer.Attribute.mCurJinBi >= currenthcg.hGoldConsume)
				{
					NetProto.MsgWuJiangStarLevelUp cmd = new NetProto.MsgWuJiangStarLevelUp();
					cmd.wujiangid = (int)mNonPersistenLogicMember.mWuJiangPropertycfg.uId;

					Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestWuJiangStarLevelUp, cmd, ENetSession.ENS_C2S);
				}
				else if (mNonPersistenLogicMember.mWuJiangInfo.WuJiangCardNum >= currenthcg.hCardConsume && PlayState.mainPlayer.Attribute.mCurJinBi < currenthcg.hGoldConsume)
				{
					CommonUtils.JinBiLackMsg(currenthcg.hGoldConsume, UI2DBase.DepthLevel.Level_1920);
				}
				else
				{
					BoxMsg(StrTable.getStr(100600));
				}
			}
		}

		/// <summary>
		/// Unowned heroes get message 100601. Owned heroes open the exchange UI only while a cost
		/// entry exists, and get message 100602 otherwise.
		/// </summary>
		void WanNengCardButton(GameObject go)
		{
			if (PlayState.mainPlayer.GetWuJiangDataByID((int)mNonPersistenLogicMember.mWuJiangPropertycfg.uId) == null)
			{
				BoxMsg(StrTable.getStr(100601));
			}
			else
			{
				HeroStarUpCfg currenthcg = Singleton<HeroStarCfgMgr>.GetSingleton().GetHeroStarUpCfg((int)mNonPersistenLogicMember.mWuJiangPropertycfg.mPinZhi, mNonPersistenLogicMember.mWuJiangInfo.Stars);
				if (currenthcg != null)
				{
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<WanNengCardChange>().Open(mNonPersistenLogicMember.mWuJiangInfo);
				}
				else
				{
					BoxMsg(StrTable.getStr(100602));
				}
			}
		}

		/// <summary>
		/// Posts a short prompt event with the text under the key "MSG".
		/// </summary>
		void BoxMsg(string msg)
		{
			Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
			e.AddParam("MSG", msg);
			Singleton<EventManager>.GetSingleton().PostEvent(e);
		}

		/// <summary>
		/// Picture mode skips the whole build. Otherwise it creates the root far from the main
		/// scene and places the plane under it.
		/// </summary>
		void CreateScene1()
		{
			if (mPersistenLogicMember.IsCheckHuaBao)
			{
				return;
			}
			//场景添加
			mNonPersistenLogicMember.mSceneRoot = new GameObject("ChaKanWuJiangScene");
			// Matches the offset added to the camera position in Open.
			mNonPersistenLogicMember.mSceneRoot.transform.localPosition = new Vector3(8000, -5000, 7000);

			mNonPersistenLogicMember.mScene_HeroUI_plane = UnityEngine.GameObject.Instantiate(ResourceManager.LoadPrefab("Scene_HeroUI_plane")) as GameObject;
			mNonPersistenLogicMember.mScene_HeroUI_plane.transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
			mNonPersistenLogicMember.mScene_HeroUI_plane.transform.localPosition = new Vector3(7.14f, 1.22f, 8.09f);
			mNonPersistenLogicMember.mScene_HeroUI_plane.transform.localRotation = Quaternion.Euler(new Vector3(0, -143f, 0));
			mNonPersistenLogicMember.mScene_HeroUI_plane.transform.localScale = new Vector3(1, 1, 1);
		}

		/// <summary>
		/// Runs from the HreoXiangXiPanle queue, after CreateScene1 has created the root.
		/// </summary>
		void CreateScene2(object userData)
		{
			if (mPersistenLogicMember.IsCheckHuaBao)
			{
				return;
			}
			mNonPersistenLogicMember.mScene_HeroUI_zhuanpan = UnityEngine.GameObject.Instantiate(ResourceManager.LoadPrefab("Scene_HeroUI_zhuanpan")) as GameObject;
			mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
			mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.localPosition = new Vector3(0, 0, 0);
			mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.localRotation = Quaternion.Euler(new Vector3(0, 159.3f, 0));
			mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.localScale = new Vector3(1, 0.8f, 1);
		}

		/// <summary>
		/// Runs from the HreoXiangXiPanle1 queue. The Left/Right handlers restart this queue alone
		/// to rebuild just the model.
		/// </summary>
		void CreateWuJiangModel(object userData)
		{
			if (mPersistenLogicMember.IsCheckHuaBao)
			{
				return;
			}
			// The model's y offset is 0.131 + mModelYOffset·mModelScale·0.5. For example, an
			// offset of 0.4 and a scale of 1.5 give 0.131 + 0.3 = 0.431. The model faces -180
			// degrees and is scaled uniformly by mModelScale.
			mNonPersistenLogicMember.mWuJiangModel = new UIRoleModelMoudle(mNonPersistenLogicMember.mWuJiangPropertycfg.strModel,
				mNonPersistenLogicMember.mSceneRoot, new Vector3(0, 0.131f + mNonPersistenLogicMember.mWuJiangPropertycfg.mModelYOffset * mNonPersistenLogicMember.mWuJiangPropertycfg.mModelScale * 0.5f, 0), new Vector3(0, -180, 0), new Vector3(1, 1, 1) * mNonPersistenLogicMember.mWuJiangPropertycfg.mModelScale);
			mNonPersistenLogicMember.mWuJiangModel.PlaySkill("Idle", false);
			mNonPersistenLogicMember.mWuJiangModel.ForceSetInSkillingFalse();
		}
		/// <summary>
		/// The collider lets drags and clicks on the ModelRot widget reach UI3DModelDrag and
		/// UI3DModelOnClick.
		/// </summary>
		void BindModelRot(object userData)
		{
			if (mPersistenLogicMember.IsCheckHuaBao)
			{
				return;
			}
			GameObject modelRot = CommonUtils.GetGameObject(mUI2DBase, mModelRot);
			NGUITools.AddWidgetCollider(modelRot);
			UIEventListener.Get(modelRot).onDrag = UI3DModelDrag;
			UIEventListener.Get(modelRot).onClick = UI3DModelOnClick;
		}

		/// <summary>
		/// Moves to the previous hero in mAllwujiangs. The scene root, plane and turntable are
		/// kept, and only the model, values and sound change.
		/// </summary>
		void LeftButtonOnClick(GameObject go)
		{
			Singleton<SoundManager>.GetSingleton().StopSound(mNonPersistenLogicMember.mWuJiangPropertycfg.mWuJiangSound);

			outwujiangcfg(mNonPersistenLogicMember.mWuJiangPropertycfg, 0);

			// Restores the picture choice recorded by Open or ChangeModleClick, undoing a switch
			// made by SkillTypeOnClick.
			mPersistenLogicMember.IsCheckHuaBao = mNonPersistenLogicMember.IsCheckHuaBaoBefore;
			PlayerPrefs.SetInt("bool", Convert.ToInt32(mPersistenLogicMember.IsCheckHuaBao));

			// The model queue is stopped before the old model is destroyed, so a pending build
			// cannot run for the old config.
			StopInitQueue(InitQueueType.HreoXiangXiPanle1);

			if (mNonPersistenLogicMember.mWuJiangModel != null)
			{
				mNonPersistenLogicMember.mWuJiangModel.Destory();
				mNonPersistenLogicMember.mWuJiangModel = null;
			}

			// mleft was just moved by outwujiangcfg, so this is the new hero.
			mNonPersistenLogicMember.mWuJiangPropertycfg = mPersistenLogicMember.mleft;

			mNonPersistenLogicMember.mInfoForSkillDetals = new InfoForSkillDetals(mNonPersistenLogicMember.mWuJiangPropertycfg);

			// CreateWuJiangModel returns early if the restored flag is true.
			StartInitQueue(InitQueueType.HreoXiangXiPanle1);
			RefreshUI();
			RefreshSkillUI();
			OpenSelectOper(mPersistenLogicMember.opertype);
			RefreshSelectTabs(mPersistenLogicMember.opertype);
			mNonPersistenLogicMember.mSkillIndex = 1;
			SkillDetals(mUI2DBase.GameObject, 1, mNonPersistenLogicMember.mInfoForSkillDetals);

			mNonPersistenLogicMember.mXuanzhong.SetParent(CommonUtils.GetGameObject(mUI2DBase, "JiNeng/1").transform);
            mNonPersistenLogicMember.mXuanzhong.localPosition = Vector3.zero;

			ReFreshChangeState();
			ShowLockSkillTiShi();
			ShowJNLockTips();
			mNonPersistenLogicMember.IsPlaySkill = true;
			Singleton<SoundManager>.GetSingleton().PlayMusic(mNonPersistenLogicMember.mWuJiangPropertycfg.mWuJiangSound);
		}

		/// <summary>
		/// Mirrors LeftButtonOnClick with direction 1, moving to the next hero.
		/// </summary>
		void RightButtonOnClick(GameObject go)
		{
			Singleton<SoundManager>.GetSingleton().StopSound(mNonPersistenLogicMember.mWuJiangPropertycfg.mWuJiangSound);

			outwujiangcfg(mNonPersistenLogicMember.mWuJiangPropertycfg, 1);

			mPersistenLogicMember.IsCheckHuaBao = mNonPersistenLogicMember.IsCheckHuaBaoBefore;
			PlayerPrefs.SetInt("bool", Convert.ToInt32(mPersistenLogicMember.IsCheckHuaBao));

			StopInitQueue(InitQueueType.HreoXiangXiPanle1);

			if (mNonPersistenLogicMember.mWuJiangModel != null)
			{
				mNonPersistenLogicMember.mWuJiangModel.Destory();
				mNonPersistenLogicMember.mWuJiangModel = null;
			}

			mNonPersistenLogicMember.mWuJiangPropertycfg = mPersistenLogicMember.mleft;

			mNonPersistenLogicMember.mInfoForSkillDetals = new InfoForSkillDetals(mNonPersistenLogicMember.mWuJiangPropertycfg);

			StartInitQueue(InitQueueType.HreoXiangXiPanle1);
			RefreshUI();
			RefreshSkillUI();
			OpenSelectOper(mPersistenLogicMember.opertype);
			RefreshSelectTabs(mPersistenLogicMember.opertype);
			mNonPersistenLogicMember.mSkillIndex = 1;
			SkillDetals(mUI2DBase.GameObject, 1, mNonPersistenLogicMember.mInfoForSkillDetals);

			mNonPersistenLogicMember.mXuanzhong.SetParent(CommonUtils.GetGameObject(mUI2DBase, "JiNeng/1/Icon").transform);
            mNonPersistenLogicMember.mXuanzhong.localPosition = Vector3.zero;
			
			ReFreshChangeState();
			ShowLockSkillTiShi();
			ShowJNLockTips();
			mNonPersistenLogicMember.IsPlaySkill = true;
			Singleton<SoundManager>.GetSingleton().PlayMusic(mNonPersistenLogicMember.mWuJiangPropertycfg.mWuJiangSound);
		}

		void TiShiButtonOnClick(GameObject go)
		{
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ShuXingJieShao>().Open(mNonPersistenLogicMember.mWuJiangPropertycfg);
		}

		/// <summary>
		/// i = 0 steps back and i = 1 steps forward, with wrap-around. For example, in a list of 4,
		/// index 0 with i = 0 gives index 3, and index 3 with i = 1 gives index 0. If the uId is
		/// not in the list, mleft stays as it was.
		/// </summary>
		public WuJiangPropertyCfg outwujiangcfg(WuJiangPropertyCfg cfg, int i)
		{
			for (int tt = 0; tt < mPersistenLogicMember.mAllwujiangs.Count; tt++)
			{
				if (mPersistenLogicMember.mAllwujiangs[tt].uId == cfg.uId)
				{
					if (i == 0 && tt > 0)
					{
						mPersistenLogicMember.mleft = mPersistenLogicMember.mAllwujiangs[tt - 1];
					}
					else if (i == 1 && tt <  mPersistenLogicMember.mAllwujiangs.Count-1)
					{
						mPersistenLogicMember.mleft = mPersistenLogicMember.mAllwujiangs[tt + 1];
					}
					else if (i == 0 && tt == 0)
					{
						mPersistenLogicMember.mleft = mPersistenLogicMember.mAllwujiangs[mPersistenLogicMember.mAllwujiangs.Count-1];
					}
					else if (i == 1 && tt ==  mPersistenLogicMember.mAllwujiangs.Count-1)
					{
						mPersistenLogicMember.mleft = mPersistenLogicMember.mAllwujiangs[0];
					}
				}
			}
			return mPersistenLogicMember.mleft;
		}
        /// <summary>
        /// Compares the star-up configs for the current and the next star count. Each field that
        /// differs adds the matching skill id. The list is empty when the hero is unowned or no
        /// next-star entry exists.
        /// </summary>
        public List<uint> SkillID()
        {
            List<uint> Skills = new List<uint>();
            if (mNonPersistenLogicMember.mWuJiangInfo == null)
            {
                return Skills;
            }
            // For example, if hSkillA_2 differs between 3 and 4 stars, mSkillA[1] is added and
            // LockOrQiangHua becomes 1.
            HeroStarUpCfg cfg = Singleton<HeroStarCfgMgr>.GetSingleton().GetHeroStarUpCfg((int)mNonPersistenLogicMember.mWuJiangPropertycfg.mPinZhi, mNonPersistenLogicMember.mWuJiangInfo.Stars);
            HeroStarUpCfg cfg2 = Singleton<HeroStarCfgMgr>.GetSingleton().GetHeroStarUpCfg((int)mNonPersistenLogicMember.mWuJiangPropertycfg.mPinZhi, mNonPersistenLogicMember.mWuJiangInfo.Stars + 1);
            if (cfg2 != null)
            {
                if (cfg.hSkillA != cfg2.hSkillA)
                {
                    Skills.Add(mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.mSkillA[0]);
                    LockOrQiangHua = -1;
                }
                if (cfg.hSkillA_2 != cfg2.hSkillA_2)
                {
                    Skills.Add(mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.mSkillA[1]);
                    LockOrQiangHua = 1;
                }
                if (cfg.hSkillA_3 != cfg2.hSkillA_3)
                {
                    Skills.Add(mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.mSkillA[2]);
                    LockOrQiangHua = 1;
                }
                if (cfg.hSkillB != cfg2.hSkillB)
                {
                    Skills.Add(mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.mSkillB[0]);
                    LockOrQiangHua = -1;
                }
                if (cfg.hSkillB_2 != cfg2.hSkillB_2)
                {
                    Skills.Add(mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.mSkillB[1]);
                    LockOrQiangHua = 1;
                }
                if (cfg.hSkillB_3 != cfg2.hSkillB_3)
                {
                    Skills.Add(mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.mSkillB[2]);
                    LockOrQiangHua = 1;
                }
                if (cfg.hAoYi != cfg2.hAoYi)
                {
                    Skills.Add(mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.mMingJiang[0]);
                    LockOrQiangHua = -1;
                }
                if (cfg.hSkillAoYi_2 != cfg2.hSkillAoYi_2)
                {
                    Skills.Add(mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.mMingJiang[1]);
                    LockOrQiangHua = 1;
                }
                if (cfg.hSkillPassive != cfg2.hSkillPassive)
                {
                    Skills.Add(mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.mBeiDongs[0]);
                    LockOrQiangHua = -1;
                }
            }

            return Skills;
        }

        /// <summary>
        /// Toggles the picture mode and records the choice in IsCheckHuaBaoBefore and PlayerPrefs
        /// right away.
        /// </summary>
        void ChangeModleClick(GameObject go)
        {
            mPersistenLogicMember.IsCheckHuaBao = !mPersistenLogicMember.IsCheckHuaBao;
            mNonPersistenLogicMember.IsCanDestroy = !mPersistenLogicMember.IsCheckHuaBao;
            mNonPersistenLogicMember.IsCheckHuaBaoBefore = mPersistenLogicMember.IsCheckHuaBao;
            PlayerPrefs.SetInt("bool", Convert.ToInt32(mPersistenLogicMember.IsCheckHuaBao));
            // Switching to the model clears the texture, builds the root and plane, and restarts
            // both queues for the turntable, the drag binding and the model.
            if (!mPersistenLogicMember.IsCheckHuaBao)
            {
                CommonUtils.GetComponent<UITexture>(mUI2DBase, mHuaBaoTexTure).mainTexture = null;
                CreateScene1();
                StartInitQueue(InitQueueType.HreoXiangXiPanle);
                StartInitQueue(InitQueueType.HreoXiangXiPanle1);
            }
            else
            {
                // Switching to the picture stops the queues first, then drops the plane and
                // turntable references, which are destroyed with the root below.
                StopInitQueue(InitQueueType.HreoXiangXiPanle);
                StopInitQueue(InitQueueType.HreoXiangXiPanle1);

                //这两个GameObject上挂载的ModelSetAlpha,它隶属于mSceneRoot的子物体。销毁GameObject会导致ModelSetAlpha的终结器也会被调用
                mNonPersistenLogicMember.mScene_HeroUI_plane = null;
                mNonPersistenLogicMember.mScene_HeroUI_zhuanpan = null;

                if (mNonPersistenLogicMember.mWuJiangModel != null)
                {
                    mNonPersistenLogicMember.mWuJiangModel.Destory();
                    mNonPersistenLogicMember.mWuJiangModel = null;
                }
                if (mNonPersistenLogicMember.mSceneRoot != null)
                {
                    //销毁这个物体，上面挂载的RenderTextureObject的终结器会被调用，相机会销毁。销毁后会调用VideoPlayer的销毁，st:它也挂载在RenderTextureObject物体上。VideoPlayer内部存在的有渲染到的Texture2D里裡面有 UnityEngine.Texture的data，导致Texture2D销毁的时候
                    //无法从线程中调起而报错
                    GameObject.DestroyImmediate(mNonPersistenLogicMember.mSceneRoot);
                    mNonPersistenLogicMember.mSceneRoot = null;
                }
            }

            ReFreshChangeState();
        }

        /// <summary>
        /// The texture name is "HB_" followed by the uId with at least two digits. For example, uId
        /// 7 gives "HB_07" and 123 gives "HB_123".
        /// </summary>
        void ReFreshChangeState()
        {

            if (mPersistenLogicMember.IsCheckHuaBao)
            {
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mChangeSprite), "JiChuTuBiao3", "JM_moxing");
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mChangeModleLabel).text = StrTable.getStr(100603);
                // The texture is loaded through the delay manager, with "HB_TY_Alpha" as the
                // second resource name.
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, CommonUtils.GetComponent<UITexture>(mUI2DBase, mHuaBaoTexTure), string.Format("HB_{0:D2}", mNonPersistenLogicMember.mWuJiangPropertycfg.uId), "HB_TY_Alpha");
                CommonUtils.GetGameObject(mUI2DBase, mHuaBaoTexTure).SetActive(true);
            }
            else
            {
                CommonUtils.GetComponent<UITexture>(mUI2DBase, mHuaBaoTexTure).mainTexture = null;
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mChangeSprite), "JiChuTuBiao3", "JM_huabao");
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mChangeModleLabel).text = StrTable.getStr(100604);
                CommonUtils.GetGameObject(mUI2DBase, mHuaBaoTexTure).SetActive(false);
            }
        }

        /// <summary>
        /// Each positive entry in the hero's int[4] shows that slot's "New" marker, and the top
        /// marker shows if any entry is positive. With no entry for this hero, all markers are
        /// hidden.
        /// </summary>
        private void ShowLockSkillTiShi()
        {
            int[] temp = new int[4];
            if (StarUpSuccessfulUI.mLockSkilIndex.TryGetValue(mNonPersistenLogicMember.mWuJiangPropertycfg.uId, out temp))
            {    
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mNewLockShowTop).gameObject.SetActive(false);
                for (int i = 0; i < temp.Length; i++)
                {
                    if (temp[i] > 0)
                    {
                        CommonUtils.GetComponent<UISprite>(mUI2DBase, mNewLockShow[i]).gameObject.SetActive(true);
                        CommonUtils.GetComponent<UISprite>(mUI2DBase, mNewLockShowTop).gameObject.SetActive(true);
                    }
                    else
                    {
                        CommonUtils.GetComponent<UISprite>(mUI2DBase, mNewLockShow[i]).gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mNewLockShowTop).gameObject.SetActive(false);
                for (int i = 0; i < mNewLockShow.Length; i++)
                {
                    CommonUtils.GetComponent<UISprite>(mUI2DBase, mNewLockShow[i]).gameObject.SetActive(false);
                }
            }
        }
	}
}
