/*
 * Shows the popup after an equipment piece gains a star. Open builds the 2D UI, adds up base,
 * upgrade and reinforce values for five stat slots, and keeps only the nonzero ones. RefreshUI
 * then fills two equipment icons, the star rows, and the first two stats with their bonus at the
 * previous star and at the current star. All per-open data lives in NonPersistenLogicMember, which
 * Close destroys before it hides and destroys the UI. When the arrow tween ends, the stat
 * particles start.
 */
using System.Collections.Generic;

using UnityEngine;


namespace PridaTec
{
	public class EquipmentStarUpSuccess : BaseUI
	{
		/// <summary>
		/// Prefab name passed to Create2DUI in Open.
		/// </summary>
		string mUIname = "EquipmentStarUpSuccess";
		
		#region 控件
		string mButton = "Button";
		string mShuXing1 = "ShuXing1";//属性外层
		string mShuXing1Next = "ShuXing1/ShuXing";//属性升起飞
		string mShuXing2 = "ShuXing2";
		string mShuXing2Next = "ShuXing2/ShuXing";
		string mJianTou2 = "ShuXing2/Jiantou";
		string mParticle1 ="ShuXing1/ShuXing/Particle";
		string mParticle2 = "ShuXing2/ShuXing/Particle";
		string mShuXingJC1 = "ShuXing1/ShuXingJC";//属性加成
		string mShuXingJC2 = "ShuXing2/ShuXingJC";
		string mquipment_1 = "Equipment_1";//装备
		string mquipment_2 = "Equipment_2";
		/// <summary>
		/// Format pattern for one star sprite under an equipment node, filled by SetStars with
		/// indices 1 to 6.
		/// </summary>
		string mEquipment1Star = "Equipment_1/{0}";
		string mEquipment2Star = "Equipment_2/{0}";
		#endregion

		#region 持久型数据
		PersistenLogicMember mPersistenLogicMember;
		private class PersistenLogicMember
		{
		}
		#endregion

		#region 非持久型数据
		/// <summary>
		/// Created fresh on each Open and set to null in Close, so its fields are only valid while
		/// the UI is open.
		/// </summary>
		NonPersistenLogicMember mNonPersistenLogicMember;
		private class NonPersistenLogicMember
		{
			/// <summary>
			/// Star level after the star-up; RefreshUI treats StarNum - 1 as the star the equipment
			/// had before.
			/// </summary>
			public int StarNum;
			public UILabel mShuXingJC1;
			public UILabel mShuXingJC2;
			public Equipment equipment;
			public List<AnyItemInfo> any = new List<AnyItemInfo>();
			public List<AnyItemUI> anyui = new List<AnyItemUI>();
			/// <summary>
			/// Parallel lists: entry i of shuxingName labels entry i of shuxingZhi, and they hold
			/// only the stats whose sum was nonzero.
			/// </summary>
			public List<string> shuxingName = new List<string>();
			public List<float> shuxingZhi = new List<float>();
			/// <summary>
			/// Deletes each item info through AnyItemInfoManager and destroys each item UI, then
			/// sets both lists to null, so this object cannot be used again afterwards.
			/// </summary>
			public void Destory()
			{
				for (int i = 0; i < any.Count; i++)
				{
					Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(any[i]);
				}
				any.Clear();
				any = null;
				for (int i = 0; i < anyui.Count; i++)
				{
					anyui[i].Destory();
				}
				anyui.Clear();
				anyui = null;
			}
		}		
		#endregion

		EventReceiver mEventReceiver;

		#region 事件
		/// <summary>
		/// 注册非持久型事件
		/// </summary>
		private void RegistNonPersistenEvent()
		{

		}
		/// <summary>
		/// 反注册非持久型事件
		/// </summary>
		private void UnRegistNonPersistenEvent()
		{
			
		}
		/// <summary>
		/// 注册持久型事件
		/// </summary>
		private void RegistPersistenEvent()
		{

		}
		/// <summary>
		/// 反注册持久型事件
		/// </summary>
		private void UnRegistPersistenEvent()
		{

		}
		#endregion

		/// <summary>
		/// Creates the persistent member and an event receiver around OnEvent, then marks the
		/// module as initialised.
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
		public void Open(Equipment equipment)
		{
			// A second Open while already open does nothing, so the existing UI and data are kept.
			if (mState == UIModulesState.open)
			{
				return;
			}
			mNonPersistenLogicMember = new NonPersistenLogicMember();
			mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIname, UI2DBase.DepthLevel.Level_100000);
			mUI2DBase.Show("");
			mState = UIModulesState.open;
			mNonPersistenLogicMember.mShuXingJC1 = CommonUtils.GetComponent<UILabel>(mUI2DBase,mShuXingJC1);
			mNonPersistenLogicMember.mShuXingJC2 = CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXingJC2);
			RegistNonPersistenEvent();
			mNonPersistenLogicMember.equipment = equipment;
			
			//先计算强化后的属性（按类别与对应等级获取）然后找出加强化对应的属性
			float[] jichuShuxing = new float[]{mNonPersistenLogicMember.equipment.Cfg.initAtt,
				mNonPersistenLogicMember.equipment.Cfg.initSpell,
				mNonPersistenLogicMember.equipment.Cfg.initArmor,
				mNonPersistenLogicMember.equipment.Cfg.initSpellres,
				mNonPersistenLogicMember.equipment.Cfg.initHp };

			//基础 强化 升级属性名字数字对应 0 att 1 spell 2 armor 3 spell_res 4 hp
			
			float[] shengjishuxing = Singleton<EquipmentUpgradeCfgMgr>.GetSingleton().GetAllShuXingJiacheng((uint)mNonPersistenLogicMember.equipment.level, mNonPersistenLogicMember.equipment.type);
			// Each of the three arrays is read at indices 0 to 4 in the loop below, one index per
			// stat slot.
			float[] qianghuashuxing = Singleton<EquipmentReinforceCfgMgr>.GetSingleton().GetEquipmentReinforceAllShuXingByLevel((uint)mNonPersistenLogicMember.equipment.reinforce_level, mNonPersistenLogicMember.equipment.type);
			
			//剔除无属性加成的
			float[] shuxing = new float[5]; //基础 升级 强化属性加和 0 att 1 spell 2 armor 3 spell_res 4 hp
			List<string> shuxingName = new List<string>();
			List<float> shuxingZhi = new List<float>();
			string[] shuxingtitle = new string[]{StrTable.getStr(100510),
				StrTable.getStr(100511),
				StrTable.getStr(100512),
				StrTable.getStr(100513),
				StrTable.getStr(100514) };
			for (int i = 0; i < 5; i++)
			{
				// Example: base att 100, upgrade 20 and reinforce 0 give 120, which is kept. A
				// slot that sums to 0 is skipped, so later stats move to lower list indices.
				shuxing[i] = shengjishuxing[i] + qianghuashuxing[i] + jichuShuxing[i];
				if (shuxing[i] != 0)
				{
					shuxingName.Add(shuxingtitle[i]);
					shuxingZhi.Add(shuxing[i]);
				}
			}
			mNonPersistenLogicMember.StarNum = mNonPersistenLogicMember.equipment.star_level;
			mNonPersistenLogicMember.shuxingName = shuxingName;
			mNonPersistenLogicMember.shuxingZhi = shuxingZhi;
			RefreshUI();
			// Binds CloseOnClick to the Button sprite, so clicking it closes the popup.
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, (CommonUtils.GetComponent<UISprite>(mUI2DBase, mButton)).gameObject, 9, new UIEventListener.VoidDelegate[] { CloseOnClick }, null, null, false);

			//播动画
			CommonUtils.GetComponent<TweenPosition>(mUI2DBase, mJianTou2).AddOnFinished(JianTou2);
			Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_034", UISoundManager.UISoundType._force, 0f);
		}
		/// <summary>
		/// 初始化UI
		/// </summary>
		private void RefreshUI()
		{
			#region 初始化装备
			// One AnyItemInfo is shared by both equipment slots. It and both AnyItemUI objects are
			// stored in the member lists so that Destory frees them.
			AnyItemInfo itemInfo = new AnyItemInfo();
			itemInfo.mID = mNonPersistenLogicMember.equipment.id;
			itemInfo.mPinZhi = mNonPersistenLogicMember.equipment.pinzhi;
			itemInfo.mDefaultOnPressEnable = false;
			itemInfo.Icon[0] = mNonPersistenLogicMember.equipment.Cfg.tuji;
			itemInfo.Icon[1] = mNonPersistenLogicMember.equipment.Cfg.tubiao;
			AnyItemUI equipment1 = new AnyItemUI(this, (CommonUtils.GetComponent<UISprite>(mUI2DBase, mquipment_1)).gameObject, itemInfo);
			AnyItemUI equipment2 = new AnyItemUI(this, (CommonUtils.GetComponent<UISprite>(mUI2DBase, mquipment_2)).gameObject, itemInfo);
			mNonPersistenLogicMember.any.Add(itemInfo);
			mNonPersistenLogicMember.anyui.Add(equipment1);
			mNonPersistenLogicMember.anyui.Add(equipment2);
			#endregion
			// Star rows show the previous star count; SetStars then lights one more star on the
			// second row.
			SetStars(mNonPersistenLogicMember.StarNum - 1);
			EquipMentStarUpCfg starUpCfg = Singleton<EquipMentStarUpCfgMgr>.GetSingleton().GetEquipMentStarUpCfgByStar(mNonPersistenLogicMember.StarNum - 1);
			// starUpCfg holds the previous star's config and starUpCfg1 the current star's, and
			// they give the old and new bonus factors.
			EquipMentStarUpCfg starUpCfg1 = Singleton<EquipMentStarUpCfgMgr>.GetSingleton().GetEquipMentStarUpCfgByStar(mNonPersistenLogicMember.StarNum);
			// This code reads shuxingName[0] and [1], so it needs at least two nonzero stats, or
			// the list index throws. At previous star 0 the old bonus is shown as +0 and starUpCfg
			// is not used.
			if (mNonPersistenLogicMember.StarNum - 1 == 0)
			{
				CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXing1).text = "[E4A505]" + mNonPersistenLogicMember.shuxingName[0] + "： [ffffff]+" + (int)mNonPersistenLogicMember.shuxingZhi[0];
				CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXing2).text = "[E4A505]" + mNonPersistenLogicMember.shuxingName[1] + "： [ffffff]+" + (int)mNonPersistenLogicMember.shuxingZhi[1];
				mNonPersistenLogicMember.mShuXingJC1.text = "[51D602](+ 0)";
				mNonPersistenLogicMember.mShuXingJC2.text = "[51D602](+ 0)";
			}
			else
			{
				CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXing1).text = "[E4A505]" + mNonPersistenLogicMember.shuxingName[0] + "： [ffffff]+" + (int)mNonPersistenLogicMember.shuxingZhi[0];
				CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXing2).text = "[E4A505]" + mNonPersistenLogicMember.shuxingName[1] + "： [ffffff]+" + (int)mNonPersistenLogicMember.shuxingZhi[1];
				// Example: value 120 with ShuXingjiacheng 0.1 shows (+12). The int cast truncates,
				// so 0.15 gives 18, not 18.0.
				mNonPersistenLogicMember.mShuXingJC1.text = "[51D602](+" + (int)(mNonPersistenLogicMember.shuxingZhi[0] * starUpCfg.ShuXingjiacheng) + ")";
				mNonPersistenLogicMember.mShuXingJC2.text = "[51D602](+" + (int)(mNonPersistenLogicMember.shuxingZhi[1] * starUpCfg.ShuXingjiacheng) + ")";
			}
			// The new bonus uses the current star's factor and is placed on the rising text under
			// each stat.
			CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXing1Next).text = "[51D602](+" + (int)(mNonPersistenLogicMember.shuxingZhi[0] * starUpCfg1.ShuXingjiacheng) + ")";
			CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXing2Next).text = "[51D602](+" + (int)(mNonPersistenLogicMember.shuxingZhi[1] * starUpCfg1.ShuXingjiacheng) + ")";
		}	
		/// <summary>
		/// Only acts when open. Per-open data is destroyed first, then the UI is hidden and
		/// released, and the state becomes close.
		/// </summary>
		public override void Close()
		{
			if (mState == UIModulesState.open)
			{
				UnRegistNonPersistenEvent();
				mNonPersistenLogicMember.Destory();
				mNonPersistenLogicMember = null;
				mUI2DBase.Hide();
				Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
				mUI2DBase = null;
				mState = UIModulesState.close;
			}
		}
		private bool OnEvent(Event evt)
		{
			// Always reports the event as not handled.
			return false;
		}
		public override void Update(float deltaTime) 
		{

		}
		/// <summary>
		/// Example with star = 2: stars 1 to 2 are bright and 3 to 6 are grey on both rows, then
		/// star 3 on the second row is brightened to show the new star.
		/// </summary>
		private void SetStars(int star)
		{
			for (int i = 1; i <= star; i++)
			{
				CommonUtils.NewBrightIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase,string.Format(mEquipment1Star, i)));
				CommonUtils.NewBrightIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase,string.Format(mEquipment2Star, i)));
			}
			for (int i = star + 1; i <= 6; i++)
			{
				CommonUtils.NewGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase,string.Format(mEquipment1Star, i)));
				CommonUtils.NewGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase,string.Format(mEquipment2Star, i)));
			}
			CommonUtils.NewBrightIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase,string.Format(mEquipment2Star, star + 1)));
			
		}
		private void CloseOnClick(GameObject go)
		{
			// Callback for the Button binding made in Open.
			Close();
		}
		/// <summary>
		/// 箭头尾之后
		/// </summary>
		private void JianTou2()
		{
			// Starts the particles under ShuXing1/ShuXing and ShuXing2/ShuXing, which hold the
			// rising bonus labels.
			CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticle1).HandleCreate();
			CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticle2).HandleCreate();
		}
	}
}
