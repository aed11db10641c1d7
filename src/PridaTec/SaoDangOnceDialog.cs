/*
 * Shows the result of a sweep request and lets the player close it or repeat the same request.
 * SetSaoDangUIType stores the request in a PersistenLogicMember that outlives Close, so it must
 * run after Init and before Open or Refresh. Refresh rebuilds the prefab, adds up gold and exp,
 * and merges the base and extra goods awards by oriName into one list, which it hands to an
 * ItemListSubUI. The Ok and Continue buttons stay hidden until that list's callback, or the
 * no-goods branch, reveals them. In Link mode the stored mCount is reduced by the matching goods
 * received, and a hint label reports the remainder.
 */
using System.Collections.Generic;
using UnityEngine;


namespace PridaTec
{
	public class SaoDangOnceDialog: BaseUI
	{

		private string mUIName = "SaoDangOnceDialog";
		
		private string mUINameLink = "LinkSaoDangOnceDialog";
		private string mOk = "Ok";
		private string mContinue = "Continue";
		private string mEffect = "TitleEffect";
		private string mLinkItem = "LinkItem";

		private string mLinkTiShi = "LinkTiShi";

		/// <summary>
		/// Created in Init and released only in UnInit, so the request parameters survive Close and
		/// Refresh's Close/Open cycle; Continue reuses them.
		/// </summary>
		PersistenLogicMember mPersistenLogicMember;

		public override void Init()
		{
			mState = UIModulesState.init;
			mPersistenLogicMember = new PersistenLogicMember();
		}
		
		public override void UnInit()
		{
			mState = UIModulesState.unInit;
			mPersistenLogicMember = null;
		}

		public void Open()
		{
			if (UIModulesState.open == mState)
				return;

			// Link mode uses a separate prefab. Both prefabs are expected to contain Ok, Continue,
			// Table and TitleEffect, which the lines below look up.
			if(mPersistenLogicMember.mSaoDangType == SaoDangDialog.SaoDangType.Default)
				mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1920, UI2DBase.IntractiveWhitSceneType.Default);
			else if(mPersistenLogicMember.mSaoDangType == SaoDangDialog.SaoDangType.Link)
				mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUINameLink, UI2DBase.DepthLevel.Level_1920, UI2DBase.IntractiveWhitSceneType.Default);

			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GameObject.transform.FindChild(mOk).gameObject, 9, OnClickClose);
			UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mContinue).gameObject).onClick = OnClickContinue;
			mPersistenLogicMember.mTable = mUI2DBase.GameObject.transform.FindChild("Table").gameObject.GetComponent<UITable>();
			mPersistenLogicMember.mParticle = mUI2DBase.FindChild(mEffect).gameObject.GetComponent<NGUIParticle>();

			// Both buttons start hidden and are revealed in Refresh once the awards are shown, so
			// the player cannot close or repeat mid-display.
			CommonUtils.SetGameObjectFakeActive(mUI2DBase.GameObject.transform.FindChild(mOk).gameObject, false);
			CommonUtils.SetGameObjectFakeActive(mUI2DBase.GameObject.transform.FindChild(mContinue).gameObject, false);

			mUI2DBase.Show();
			mState = UIModulesState.open;
		}
		
		public override void Close()
		{
			if (UIModulesState.open == mState)
			{
				// Releases only the per-open view objects; the request fields in
				// mPersistenLogicMember are kept.
				mPersistenLogicMember.Destroy();
				mUI2DBase.Hide();
				Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
				mUI2DBase = null;
				mState = UIModulesState.close;
			}
		}

		public void OnClickClose(GameObject go)
		{
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KuaiSuSaoDang>().Close();
			// mCount changes only in Link mode. Once it has dropped to zero or below, the
			// HuoQuTuJingUI module is closed along with KuaiSuSaoDang.
			if(mPersistenLogicMember.mCount <= 0)
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HuoQuTuJingUI>().Close();
			Close();
		}

		public void OnClickContinue(GameObject go)
		{
			go.GetComponent<UIWaitSeverButton>().WaitSever();
			// Resends the stored request with its first argument set to true. If the call returns
			// false, the button leaves its waiting state straight away; otherwise it stays
			// waiting.
			if(!GuanKaXiangXiUI.RequstSaoDang(true, mPersistenLogicMember.mGuanKaID, mPersistenLogicMember.mNanDu, mPersistenLogicMember.mOriName, mPersistenLogicMember.mCount))
				go.GetComponent<UIWaitSeverButton>().SeverReturn();
		}

		public void Refresh(NetProto.CCMsgSaoDangResult info)
		{
			// Close acts only when open and Open only when not open, so this pair always rebuilds
			// the prefab with fresh, hidden buttons before the awards are filled in.
			Close();
			Open();

			int jinBi = 0;
			int exp = 0;
			List<MainPlayerGoodsInfo> goodsList = new List<MainPlayerGoodsInfo>();
			for (int i = 0; i < info.baseAwards.Count; i++)
			{
				jinBi += info.baseAwards[i].jinbi;
				exp += info.baseAwards[i].grpExp;
				for (int j = 0; j < info.baseAwards[i].goodsAward.Count; j++)
				{
					// Linear search merges entries with the same oriName: base awards giving A×2
					// and A×3 yield a single A×5 entry.
					int index = 0;
					for (; index < goodsList.Count; index++)
					{
						if (goodsList[index].mOriName == info.baseAwards[i].goodsAward[j].oriName)
							break;
					}

					if (index == goodsList.Count)
						goodsList.Add(new MainPlayerGoodsInfo(info.baseAwards[i].goodsAward[j].oriName, info.baseAwards[i].goodsAward[j].count));
					else
						goodsList[index].mCount += info.baseAwards[i].goodsAward[j].count;
				}
			}

			// Extra awards are merged into the same list, so an item present in both is counted
			// once with the summed amount.
			for (int i = 0; i < info.extAwards.Count; i++)
			{
				int index = 0;
				for(; index < goodsList.Count; index++)
				{
					if(info.extAwards[i].oriName == goodsList[index].mOriName)
						break;
				}
				
				if(index == goodsList.Count)
					goodsList.Add(new MainPlayerGoodsInfo(info.extAwards[i].oriName, info.extAwards[i].count));
				else
					goodsList[index].mCount += info.extAwards[i].count;
			}

			mUI2DBase.FindChild("JinBi").gameObject.GetComponent<UILabel>().text = System.Convert.ToString(jinBi);
			mUI2DBase.FindChild("Exp").gameObject.GetComponent<UILabel>().text = string.Format("{0} Exp", exp);

			if (goodsList.Count > 0)
			{
				AnyItemInfo[] anyItemInfos = new AnyItemInfo[goodsList.Count];
				for (int i = 0; i < goodsList.Count; i++)
				{
					AnyItemInfo anyItemInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();

					GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(goodsList[i].mOriName);
					anyItemInfo.FillData(RewardLibrary.AnyItemType.Goods, cfg.mOriginalName, goodsList[i].mCount);
					anyItemInfos[i] = anyItemInfo;
				}

				// gotCount is the combined base and extra amount of the tracked item, or 0 if none
				// was awarded.
				MainPlayerGoodsInfo mainPlayerGoodsInfo = goodsList.Find(xxx=>xxx.mOriName == mPersistenLogicMember.mOriName);
				int gotCount =  mainPlayerGoodsInfo == null ? 0 : mainPlayerGoodsInfo.mCount;
				// The callback reveals the buttons like the empty branch below. In Link mode it
				// also subtracts gotCount from mCount: with mCount 10 and gotCount 3, the hint
				// shows 7 through string 100684; with gotCount 12, mCount becomes -2 and string
				// 100685 is used.
				mPersistenLogicMember.mItemList = new ItemListSubUI(this, mPersistenLogicMember.mTable.gameObject, anyItemInfos, ()=>
				                                    {
														mPersistenLogicMember.mParticle.HandleCreate(null);
														CommonUtils.SetGameObjectFakeActive(mUI2DBase.GameObject.transform.FindChild(mOk).gameObject, true);
														CommonUtils.SetGameObjectFakeActive(mUI2DBase.GameObject.transform.FindChild(mContinue).gameObject, true);
														if(mPersistenLogicMember.mSaoDangType == SaoDangDialog.SaoDangType.Link)
														{
															mPersistenLogicMember.mCount -= gotCount;
															mUI2DBase.GameObject.transform.FindChild(mLinkTiShi).gameObject.GetComponent<UILabel>().text
																= (mPersistenLogicMember.mCount > 0 ? string.Format(StrTable.getStr(100684), CommonUtils.GoodsOrEquipColorText(mPersistenLogicMember.mOriName), mPersistenLogicMember.mCount)
															                                                    : string.Format(StrTable.getStr(100685), CommonUtils.GoodsOrEquipColorText(mPersistenLogicMember.mOriName)));
														}
				                                    });
			}
			else
			{
				// With no goods there is no item list callback, so the effect and buttons are
				// revealed here directly.
				mPersistenLogicMember.mTable.gameObject.SetActive(false);
				mUI2DBase.FindChild("None").gameObject.SetActive(true);

				mPersistenLogicMember.mParticle.HandleCreate(null);
				CommonUtils.SetGameObjectFakeActive(mUI2DBase.GameObject.transform.FindChild(mOk).gameObject, true);
				CommonUtils.SetGameObjectFakeActive(mUI2DBase.GameObject.transform.FindChild(mContinue).gameObject, true);
			}

			// Shows the tracked item with count -1 and a cleared name, and sets the hint from
			// mCount before any subtraction. If the list callback runs afterwards, its text
			// replaces this one.
			if(mPersistenLogicMember.mSaoDangType == SaoDangDialog.SaoDangType.Link)
			{
				AnyItemInfo anyItemInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
				GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mPersistenLogicMember.mOriName);
				anyItemInfo.FillData(RewardLibrary.AnyItemType.Goods, cfg.mOriginalName, -1);
				anyItemInfo.mName = null;
				new AnyItemUI(this, mUI2DBase.GameObject.transform.FindChild(mLinkItem).gameObject, anyItemInfo);

				mUI2DBase.GameObject.transform.FindChild(mLinkTiShi).gameObject.GetComponent<UILabel>().text
					= (mPersistenLogicMember.mCount > 0 ? string.Format(StrTable.getStr(100684), CommonUtils.GoodsOrEquipColorText(mPersistenLogicMember.mOriName), mPersistenLogicMember.mCount)
					                                    : string.Format(StrTable.getStr(100685), CommonUtils.GoodsOrEquipColorText(mPersistenLogicMember.mOriName)));
				mPersistenLogicMember.mDisplayName = cfg.mDisplayName;
			}
		}

		public void SetSaoDangUIType(SaoDangDialog.SaoDangType sdType, string oriName, int count, int guanKaID, NetProto.EFBRegionLevel nanDu)
		{
			// Sets the static SaoDangDialog.gIsOnce flag as a side effect of every call.
			SaoDangDialog.gIsOnce = true;
			mPersistenLogicMember.mSaoDangType = sdType;
			mPersistenLogicMember.mOriName = oriName;
			mPersistenLogicMember.mCount = count;
			mPersistenLogicMember.mGuanKaID = guanKaID;
			mPersistenLogicMember.mNanDu = nanDu;
		}

		private class PersistenLogicMember
		{
			public SaoDangDialog.SaoDangType mSaoDangType;
			public string mOriName;
			public int mCount;
			public int mGuanKaID;
			public NetProto.EFBRegionLevel mNanDu;
			public NGUIParticle mParticle;
			public UITable mTable;
			public string mDisplayName;
			public ItemListSubUI mItemList;
			/// <summary>
			/// Clears only view state, and calls mParticle.HandleDelete without a check, so it
			/// relies on Open having found the TitleEffect particle.
			/// </summary>
			public void Destroy()
			{
				mTable = null;
				mDisplayName = null;
				if(mItemList != null)
				{
					mItemList.Destory();
					mItemList = null;
				}
				mParticle.HandleDelete();
			}	
		}
	}
}
