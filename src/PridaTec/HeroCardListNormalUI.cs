/*
 * Shows the heroes of one fixed card pool (type 2, level 1), split into three sections by quality:
 * mPinZhi 5, 4 and 3. Each section has its own table and backing frame under the scroll view. Open
 * creates the 2D UI, binds the close button, loads the card prefab and calls Refresh. Refresh
 * reads the pool's hero ids, groups their configs by quality, resizes each section's frame from
 * its count and fills its table with one card per hero. Close acts only while the UI is open; it
 * destroys the UI and discards the per-opening list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    public class HeroCardListNormalUI : BaseUI
	{ 
		string UIname = "HeroCardListNormal";
		private string CloseButton = "CloseButton";
		/// <summary>
		/// Each quality section has a frame sprite and a table at these paths. Refresh resizes the
		/// frame and fills the table.
		/// </summary>
		private string ChuanqiDiKuang = "Scroll/Chuanqi/DiKuang";
		private string ChuanqiTable = "Scroll/Chuanqi/Table";
		private string ShiSiDiKuang = "Scroll/ShiSi/DiKuang";
		private string ShiSiTable = "Scroll/ShiSi/Table";
        private string XiYouDikuang = "Scroll/XiYou/DiKuang";
        private string XiYouTable = "Scroll/XiYou/Table";
        /// <summary>
        /// Prefab name for the card template; Open loads it into WuJiangItemPrefab, and each card
        /// is an instance of it.
        /// </summary>
        private string mItemName = "Cardlist";
		private GameObject cardlist;
		private GameObject WuJiangItemPrefab;


		private class NonPersistenLogicMember
		{
			/// <summary>
			/// Hero ids of the pool, replaced in Refresh by the config's LockHeroCfg list.
			/// </summary>
			public List<int> lockHeroCfg = new List<int>();
			public void Destory()
			{
				
			}
		}
		
		private NonPersistenLogicMember mNonPersistenLogicMember;
		
		private class PersistenLogicMember
		{
			
		}
		
		private PersistenLogicMember mPersistenLogicMember;
		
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
        /// Returns at once if already open, so a second call does not add duplicate cards.
        /// </summary>
        public void Open()
        {
				if (mState == UIModulesState.open)
				{
					return;
				}
				
				mNonPersistenLogicMember = new NonPersistenLogicMember();
				
				mUI2DBase = UIManager.GetSingleton().Create2DUI(UIname, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
				
				mUI2DBase.Show("");
				
				mState = UIModulesState.open;
				
				RegistNonPersistenEvent();
            
				UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, CloseButton).gameObject, 9, new UIEventListener.VoidDelegate[] { CloseOnclick }, null, null, false);
				WuJiangItemPrefab = ResourceControl.ResourceManager.LoadPrefabCareLocal(mItemName);
				Refresh();
		}

		void Refresh() 
		{

            CardPoolCfgMgr.GetSingleton().GetCardPoolCfg(2, 1);
			// The pool is fixed at type 2, level 1; the player's level is not read here.
			mNonPersistenLogicMember.lockHeroCfg = CardPoolCfgMgr.GetSingleton().GetCardPoolCfg(2, 1).LockHeroCfg;
				 List<WuJiangPropertyCfg> WuJiang_Chuanqi = new List<WuJiangPropertyCfg>();
				 List<WuJiangPropertyCfg> WuJiang_Shisi = new List<WuJiangPropertyCfg>();
               List<WuJiangPropertyCfg> WuJiang_Xiyou = new List<WuJiangPropertyCfg>();

            for (int i = 0; i < mNonPersistenLogicMember.lockHeroCfg.Count; i++)
				{
					WuJiangPropertyCfg cfg = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg((uint)mNonPersistenLogicMember.lockHeroCfg[i]);
				
				// Quality 5, 4 and 3 go to their sections. Any other mPinZhi matches no case, and
				// that hero is not shown.
				int m = (int)cfg.mPinZhi;
                switch (m)
                {
                    case 5:
                        {
                            WuJiang_Chuanqi.Add(cfg);
                         
                        }
                        break;
                    case 4:
                        {
                            WuJiang_Shisi.Add(cfg);
                            
                        }
                        break;
                    case 3:
                        {
                            WuJiang_Xiyou.Add(cfg);
                           
                        }
                    
                        break;
                    
                }
            }
				for (int j = 0; j < WuJiang_Chuanqi.Count; j++)
				{
                // Frame size depends only on the section's total count. 1 to 5 cards keep the
                // prefab size, 6 to 10 set height 228 at y 72, and more than 10 set height 316 at
                // y 28; for example, 7 cards give 228. The same values are set again on every
                // pass, and an empty section is never resized.
                if (WuJiang_Chuanqi.Count > 5&&WuJiang_Chuanqi.Count <= 10)
                {
                    CommonUtils.GetComponent<UISprite>(mUI2DBase, ChuanqiDiKuang).height = 228;
                    CommonUtils.GetComponent<UISprite>(mUI2DBase, ChuanqiDiKuang).transform.localPosition = new Vector3(-7, 72, 0);
                }
                else if (WuJiang_Chuanqi.Count > 10) 
                {
                    CommonUtils.GetComponent<UISprite>(mUI2DBase, ChuanqiDiKuang).height = 316;
                    CommonUtils.GetComponent<UISprite>(mUI2DBase, ChuanqiDiKuang).transform.localPosition = new Vector3(-7, 28, 0);
                }
                // Cards keep the pool's id order within each section.
                GameObject go = UnityEngine.Object.Instantiate(WuJiangItemPrefab) as GameObject;
                     refreshitem(go, WuJiang_Chuanqi[j]);
                    CommonUtils.AddChild(CommonUtils.GetComponent<UITable>(mUI2DBase, ChuanqiTable).gameObject, go);
				}
				for (int k = 0; k < WuJiang_Shisi.Count; k++)
				{
                // Same sizing rule as the first section, applied to its own frame.
                if (WuJiang_Shisi.Count > 5 && WuJiang_Shisi.Count <= 10)
                {
                    CommonUtils.GetComponent<UISprite>(mUI2DBase, ShiSiDiKuang).height = 228;
                    CommonUtils.GetComponent<UISprite>(mUI2DBase, ShiSiDiKuang).transform.localPosition = new Vector3(-7, 72, 0);
                }
                else if (WuJiang_Shisi.Count > 10)
                {
                    CommonUtils.GetComponent<UISprite>(mUI2DBase, ShiSiDiKuang).height = 316;
                    CommonUtils.GetComponent<UISprite>(mUI2DBase, ShiSiDiKuang).transform.localPosition = new Vector3(-7, 28, 0);
                }
              
                GameObject go = UnityEngine.Object.Instantiate(WuJiangItemPrefab) as GameObject;
                     refreshitem(go, WuJiang_Shisi[k]);
                    CommonUtils.AddChild(CommonUtils.GetComponent<UITable>(mUI2DBase, ShiSiTable).gameObject, go);
				}
                for (int j = 0; j < WuJiang_Xiyou.Count; j++)
                {
                // Same sizing rule again, for the quality 3 section.
                if (WuJiang_Xiyou.Count > 5 && WuJiang_Xiyou.Count <= 10)
                {
                    CommonUtils.GetComponent<UISprite>(mUI2DBase, XiYouDikuang).height = 228;
                    CommonUtils.GetComponent<UISprite>(mUI2DBase, XiYouDikuang).transform.localPosition = new Vector3(-7, 72, 0);
                }
                else if (WuJiang_Xiyou.Count > 10)
                {
                    CommonUtils.GetComponent<UISprite>(mUI2DBase, XiYouDikuang).height = 316;
                    CommonUtils.GetComponent<UISprite>(mUI2DBase, XiYouDikuang).transform.localPosition = new Vector3(-7, 28, 0);
                }
                GameObject go = UnityEngine.Object.Instantiate(WuJiangItemPrefab) as GameObject;
                refreshitem(go, WuJiang_Xiyou[j]);
                    CommonUtils.AddChild(CommonUtils.GetComponent<UITable>(mUI2DBase, XiYouTable).gameObject, go);
                }

            
            
        }

        /// <summary>
        /// Fills a card with quality and big-head atlas and sprite names. Unlike HeroCardList, this
        /// class sets no click callback and keeps no card-to-config map.
        /// </summary>
        void refreshitem(GameObject go, WuJiangPropertyCfg cfg) 
        {
            AnyItemInfo info = new AnyItemInfo();
				info.mDefaultOnPressEnable = false;
                info.mPinZhi = cfg.mPinZhi;
                info.Icon[0] = cfg.uBigHeadAtalsName;
                info.Icon[1] = cfg.uBigHeadSpriteName;
                AnyItemUI any = new AnyItemUI(this, go, info);
        }

		/// <summary>
		/// Does nothing unless open. It then clears per-opening state and destroys the 2D UI, so
		/// Open can rebuild everything next time.
		/// </summary>
		public override void Close()
		{
			if (mState == UIModulesState.open)
			{
				UnRegistNonPersistenEvent();
				
				mNonPersistenLogicMember.Destory();
				
				mNonPersistenLogicMember = null;
				
				mUI2DBase.Hide();
				
				UIManager.GetSingleton().Destory2DUI(mUI2DBase);
				
				mUI2DBase = null;
				
				mState = UIModulesState.close;
			}
		}
		
		/// <summary>
		/// Callback given to EventReceiver; it returns false for every event.
		/// </summary>
		private bool OnEvent(Event evt)
		{
			
			return false;
		}
		
		public override void Update(float deltaTime)
		{
			
		}
		
		void CloseOnclick(GameObject go)
		{
		    Close();
		}
	}
}
