/*
 * Shows the reward of a chapter's chest and lets the player claim it. Init builds the event
 * receiver and queues Refresh; Open creates the UI, loads the chapter config, sets its texture and
 * starts that queue, after which Refresh fills in the item, the description and the claim state.
 * The claim button sends a request, and the reply event with state 2 opens the prize dialog and
 * locks the button. Close stops the queue and tears down the per-open state and the UI.
 */
using UnityEngine;
using System.Collections.Generic;
using ResourceControl;
using NetProto;
namespace PridaTec
{
	public class ZJrewardShowUI : BaseUI
	{
		private NonPersistenLogicMember mNonPersistenLogicMember;
		private PersistenLogicMember mPersistenLogicMember;
		private EventReceiver mEventReceiver;
		private string mUIname = "ZJShowUI";

		private string mKillEvent = "KillEvent";
		private string mTexture = "mTexture";
		private string mLqButton = "Right/LqButton";
		private string mConditionLabel = "Right/ConditionLabel";
		private string mMianSu = "Right/MianSu";
		private string mItem = "Right/Item";
		private string mClose = "Close";

		/// <summary>
		/// Per-open state, rebuilt by each Open and nulled by Close: KuId is the chapter's chest
		/// reward library id, and OpenType picks the claim state that Refresh shows.
		/// </summary>
		private class NonPersistenLogicMember
		{
			public int KuId = 0;
			public int OpenType = 0;
			public int ZJid = 0;
			public ChapterConfig chaptercfg;

			public void Destory()
			{

			}
		}

		private class PersistenLogicMember
		{

		}

		private void RegistNonPersistenEvent()
		{
			// Registered by Open and unregistered by Close, so the claim reply is handled only
			// while the dialog is open.
			mEventReceiver.RegisterEvent(EEventName.EN_OnPrizeFBCapterPassBaoXiang_Ret);
		}

		private void UnRegistNonPersistenEvent()
		{
			mEventReceiver.UnregisterEvent(EEventName.EN_OnPrizeFBCapterPassBaoXiang_Ret);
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

			// Refresh is only queued here; it runs after Open calls StartInitQueue, once
			// mNonPersistenLogicMember and the UI exist.
			EnqueueInitQueue(InitQueueType.ZJrewardShowUI, Refresh, null, null, 0.08f);

			mState = UIModulesState.init;
		}

		public override void UnInit()
		{
			UnRegistPersistenEvent();

			mEventReceiver = null;

			mState = UIModulesState.unInit;
		}

		public void Open(int ZjID,int opentype)
		{
			// A second Open while already open is ignored, keeping the first chapter and open
			// type.
			if (mState == UIModulesState.open)
			{
				return;
			}

			mNonPersistenLogicMember = new NonPersistenLogicMember();

			mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIname, UI2DBase.DepthLevel.Level_1900, UI2DBase.IntractiveWhitSceneType.Default);

			mUI2DBase.Show("");

			mState = UIModulesState.open;


			// The chapter id must have a config, since its chest id and texture are read from it
			// directly.
			mNonPersistenLogicMember.chaptercfg = Singleton<ChapterConfigManager>.GetSingleton().GetChapterConfig(ZjID);
			mNonPersistenLogicMember.KuId = mNonPersistenLogicMember.chaptercfg.mZhangjieBaoXiang;
			mNonPersistenLogicMember.OpenType = opentype;
			mNonPersistenLogicMember.ZJid = ZjID;

			Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, CommonUtils.GetComponent<UITexture>(mUI2DBase, mTexture),
				mNonPersistenLogicMember.chaptercfg.mZJziyuan, "ZJJL_TY_Alpha", 0);

			StartInitQueue(InitQueueType.ZJrewardShowUI);
			
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mKillEvent).gameObject, 0,
				new UIEventListener.VoidDelegate[]{
					CloseOnClick
				});

			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mClose).gameObject, 0,
				new UIEventListener.VoidDelegate[]{
					CloseOnClick
				});

			RegistNonPersistenEvent();

			OpenPost();
		}

		private void Refresh(System.Object userData)
		{
			// Only the first reward entry and the first goods item are shown. A WuJiang reward
			// parses the item id as a config id to get its role description, a goods reward uses
			// the goods description, and any other type leaves the description label unchanged.
			RewardLibrary.RewardInfo info=Singleton<RewardLibrary>.GetSingleton().GetRewardInfo(mNonPersistenLogicMember.KuId)[0][0];
			List<AnyItemInfo> l=Singleton<RewardLibrary>.GetSingleton().GetRewardGoodsInfo(mNonPersistenLogicMember.KuId,false);

			
			AnyItemUI aitemui=new AnyItemUI(this,CommonUtils.GetGameObject (mUI2DBase,mItem),l[0]);
			if(info.mType ==RewardLibrary.AnyItemType.WuJiang){
				WuJiangPropertyCfg cfg=Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(uint.Parse(l[0].mID));				
				CommonUtils.GetComponent<UILabel>(mUI2DBase,mMianSu).text=cfg.mDingWeiDesc;
			}else if(info.mType ==RewardLibrary.AnyItemType.Goods){
				GoodsPropertyCfg cfg=Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(l[0].mID);
				CommonUtils.GetComponent<UILabel>(mUI2DBase,mMianSu).text=cfg.mDescribe;
			}

			// 1: claimable, so the button is shown, brightened and bound to OnClickLQ. 2: already
			// claimed, grey with a fixed text. -1: grey with the chapter's condition text. Any
			// other value changes neither the button nor the label.
			switch(mNonPersistenLogicMember.OpenType){
			case 1:
				CommonUtils.GetGameObject(mUI2DBase,mLqButton).SetActive(true);
				CommonUtils.NewBrightIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase,mLqButton));
				Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLqButton).gameObject, 0,
					new UIEventListener.VoidDelegate[]{
						OnClickLQ
					});
				CommonUtils.GetComponent<UILabel>(mUI2DBase,mConditionLabel).text=string.Format(StrTable.getStr(101236,"Code.txt"),mNonPersistenLogicMember.ZJid);
				break;
			case 2:
				CommonUtils.NewGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase,mLqButton));
				CommonUtils.GetComponent<UILabel>(mUI2DBase,mConditionLabel).text=StrTable.getStr(100243);
				break;
			case -1:
				CommonUtils.NewGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase,mLqButton));
				CommonUtils.GetComponent<UILabel>(mUI2DBase,mConditionLabel).text=string.Format(StrTable.getStr(101236,"Code.txt"),mNonPersistenLogicMember.ZJid);
				break;
			}
		}

		public override void Close()
		{
			if (mState == UIModulesState.open)
			{
				// Stopping the queue first keeps a pending Refresh from running after the per-open
				// state is nulled below.
				StopInitQueue(InitQueueType.ZJrewardShowUI);

				UnRegistNonPersistenEvent();

				mNonPersistenLogicMember.Destory();
				mNonPersistenLogicMember = null;

				mUI2DBase.Hide();
				Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
				mUI2DBase = null;

				mState = UIModulesState.close;

				ClosePost("");
			}
		}

		private bool OnEvent(Event evt)
		{
			EEventName eEventName = evt.GetName();
			switch (eEventName)
			{
			case EEventName.EN_OnPrizeFBCapterPassBaoXiang_Ret:
				{
					int id=(int)evt.GetParam("id");
					int state=(int)evt.GetParam("state");
					// Any state other than 2 leaves the dialog unchanged.
					if(state!=2){
						break;
					}

					List<AnyItemInfo> l=Singleton<RewardLibrary>.GetSingleton().GetRewardGoodsInfo(mNonPersistenLogicMember.KuId,false);
					
					List<PrizeDialog.PrizeItemInfo> list = new List<PrizeDialog.PrizeItemInfo>();
					
					// Items are copied into prize entries, zero-count ones are left out, and each
					// source item is handed back to AnyItemInfoManager once it has been copied.
					for (int i = 0; i < l.Count; i++)
					{
						PrizeDialog.PrizeItemInfo itemInfo = new PrizeDialog.PrizeItemInfo();
						itemInfo.mType = l[i].mType;
						itemInfo.mNum = l[i].mNum;
						itemInfo.mID = l[i].mID;
						if (l[i].mNum > 0)
							list.Add(itemInfo);
						
						Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(l[i]);
					}
					l.Clear();
					
					
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(list, null,false);

					CommonUtils.NewGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase,mLqButton));
					CommonUtils.GetComponent<UILabel>(mUI2DBase,mConditionLabel).text=StrTable.getStr(100243);
					
					// Removing the collider stops further clicks, since the button remains bound
					// to OnClickLQ after the claim.
					Object.DestroyImmediate(CommonUtils.GetComponent<BoxCollider>(mUI2DBase,mLqButton));
					
				}break;
			}

			return false;
		}
		public override void Update(float deltaTime)
		{
			
		}

		private void CloseOnClick(GameObject go)
		{
			Close();
		}

		private void OnClickLQ(GameObject go)
		{
			// The click itself changes nothing on screen; the button is locked only when OnEvent
			// sees the reply.
			MsgRequestChapterBaoXiang msg = new MsgRequestChapterBaoXiang();
			msg.ChapterID=mNonPersistenLogicMember.ZJid;
			
			Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestOneChapterBaoXiang, msg);
		}
	}
}
