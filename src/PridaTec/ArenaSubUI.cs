/*
 * Fills the arena leaderboard panel. ArenaRankList keeps the local and world lists handed to
 * SetRankListData, and on a tab change or new data it refreshes from the active tab's list or, for
 * the world tab without data, sends a rank list request. Refresh keeps a pool of at most six
 * ArenaRankListItem rows under a UIWrapContent, whose WrapCallBack maps each recycled row to an
 * entry by its negative index. Each row fills its widgets from one MsgRankItem and, when clicked,
 * requests that player's friend info.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProto;
using ResourceControl;

namespace PridaTec
{
	/// <summary>
	/// One leaderboard row; Refresh runs again on the same row whenever the wrap list recycles it,
	/// rebuilding its widgets from the given entry and highlighting the background when the entry
	/// is the local player's own rank.
	/// </summary>
	public class ArenaRankListItem:SubBaseUI
	{
		private TexRankNumberUI texNumber;
		private WuJiangTouXiangUI touXiang;

		private string mRank="Rank";
		private string mTouXiang="TouXiang";

		int playerGuid;
		
		private string mArenaStageIcon="Arena/DuanWeiIcon";
		private string mArenaStage="Arena/DuanWei";
		private string mArenaJiangBei="Arena/JiangBei";

		public ArenaRankListItem(BaseUI baseUI, GameObject root):base(baseUI, root)
		{
			UIEventListener.Get(mRoot).onClick=OnClick;
		}

		public override void Destory()
		{
			Object.DestroyImmediate(mRoot);
			
			base.Destory();
		}

		public void Refresh(MsgRankItem info,bool isSelf)
		{
			playerGuid = (int)info.guid;
			
			texNumber=new TexRankNumberUI(mBaseUI,mRoot.transform.FindChild(mRank).gameObject,info.rank);

			RefreshTouXiangKuang (mRoot, info.tou_xiang_kuang);
			if(isSelf){
				CommonUtils.SetIcon (mRoot.GetComponent<UISprite>(),"JiChuTuBiao","PHB_liebiao02");
			}
			else{
				CommonUtils.SetIcon (mRoot.GetComponent<UISprite>(),"JiChuTuBiao","PHB_liebiao01");
			}
			WuJiangPropertyCfg cfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)info.res_id);
			Dictionary<eUIElemet, object> dict = new Dictionary<eUIElemet, object>();
			dict.Add(eUIElemet.TouXiang, cfg);
			dict.Add(eUIElemet.Level, info.level);
			dict.Add(eUIElemet.Name, info.name);
			// The line under the name prefers the union name, then the server name, and otherwise
			// shows a fixed text.
			if (!string.IsNullOrEmpty(info.union_name))
				dict.Add(eUIElemet.UnionName, string.Format(StrTable.getStr (101246,"Code.txt"),info.union_name));
			else if (!string.IsNullOrEmpty(info.server_name))
				dict.Add(eUIElemet.UnionName, string.Format(StrTable.getStr (101247,"Code.txt"),info.server_name));
			else
				dict.Add(eUIElemet.UnionName, StrTable.getStr (101248));
			touXiang=new WuJiangTouXiangUI(mBaseUI,mRoot.transform.FindChild(mTouXiang).gameObject,dict);
			
			ArenaStageProperty arenaStage=Singleton<ArenaStagePropertyMgr>.GetSingleton().GetArenaStageById(info.arena_team);
			
			// The stage icon alpha table is indexed from zero by mBigTeamID minus one, so big team
			// ids start at 1.
			Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(mBaseUI,
				mBaseUI.mUI2DBase.GetComponent<UITexture>(mRoot.transform, mArenaStageIcon),
				arenaStage.mTeamTex,
				ArenaInfo.ArenaStageIconAlpha[arenaStage.mBigTeamID - 1], 2);
			
			mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform,mArenaStage).text=Singleton<ArenaStagePropertyMgr>.GetSingleton().GetArenaStageName(info.arena_team);
			mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform,mArenaJiangBei).text=info.score.ToString();
		}

		/// <summary>
		/// Static so any root with TouXiang/DiKuang and TouXiang/VipDiKuang children can use it; an
		/// id with a head frame config shows the VIP border with that config's sprite, any other id
		/// shows the plain border.
		/// </summary>
		public static void RefreshTouXiangKuang(GameObject mRoot,int touxiangkuangid){
			var headFrameCfg = Singleton<HeadFrameMgr>.GetSingleton ().GetHeadFrameCfg (touxiangkuangid);
			
			if (headFrameCfg != null) {
				mRoot.transform.FindChild("TouXiang/DiKuang").gameObject.SetActive(false);
				mRoot.transform.FindChild("TouXiang/VipDiKuang").gameObject.SetActive(true);
				mRoot.transform.FindChild("TouXiang/VipDiKuang").GetComponent<UISprite>().spriteName=headFrameCfg.mIconSpriteName;
			}
			else {
				mRoot.transform.FindChild("TouXiang/DiKuang").gameObject.SetActive(true);
				mRoot.transform.FindChild("TouXiang/VipDiKuang").gameObject.SetActive(false);
			}
		}

		private void OnClick(GameObject go)
		{
			// The friend-info request carries this row's player guid, taken from the last Refresh,
			// as its key.
			MsgKeyValue msg = new MsgKeyValue();
			msg.key = playerGuid;
			msg.value = 9;
			Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgGetFriendInfo, msg);
		}
	}

	public class ArenaRankList:SubBaseUI
	{
		/// <summary>
		/// State that lives as long as this list: the two cached rank lists, the pooled row
		/// objects, and count, the number of tab changes that got past the guard; the first of
		/// those is silent and later ones play the click sound.
		/// </summary>
		private class NonPersistenLogicMember
		{
			public MsgRankList mMsgRankListLocal;
			public MsgRankList mMsgRankListWorld;
			public int count=0;

			public List<ArenaRankListItem> mItems = new List<ArenaRankListItem>();

			public void Destory()
			{
				for(int i=0;i<mItems.Count;i++)
				{
					mItems[i].Destory();
				}
				mItems.Clear();
			}
		}
		
		private NonPersistenLogicMember mNonPersistenLogicMember;

		string mScrollView="ScrollView";
		string mContentRoot="ScrollView/Wrap";
		
		string mLocalRank="LocalSelect";
		string mWorldRank="WorldSelect";
		
		string mMyRank="MyRank";
		
		string mRankListItem="RankListItem";

		public ArenaRankList(BaseUI baseUI, GameObject root):base(baseUI, root)
		{
			baseUI.mUI2DBase.GetComponent<UIToggle>(mRoot.transform,mLocalRank).onChange.Add(new EventDelegate(ToggleRankListChange));

			// The world toggle is wired and shown only at or above mWorldRankSeeLevel; below it
			// the world list cannot be selected from this panel.
			if((long)PlayState.mainPlayer.Attribute.mLevel>=Singleton<ArenaProperty>.GetSingleton().mWorldRankSeeLevel)
			{
				baseUI.mUI2DBase.GetComponent<UIToggle>(mRoot.transform,mWorldRank).onChange.Add(new EventDelegate(ToggleRankListChange));
				mRoot.transform.FindChild(mWorldRank).gameObject.SetActive(true);
			}
			else
			{
				mRoot.transform.FindChild(mWorldRank).gameObject.SetActive(false);
			}
			
			mNonPersistenLogicMember=new NonPersistenLogicMember();
		}

		public override void Destory()
		{
			mNonPersistenLogicMember.Destory();
			mNonPersistenLogicMember=null;
			
			base.Destory();
		}

		#region public function
		/// <summary>
		/// Stores both lists, then reruns the tab logic so whichever tab is active shows its new
		/// data.
		/// </summary>
		public void SetRankListData(MsgRankList local,MsgRankList world)
		{
			mNonPersistenLogicMember.mMsgRankListLocal=local;
			mNonPersistenLogicMember.mMsgRankListWorld=world;

			ToggleRankListChange();
		}
		#endregion

		private void ToggleRankListChange()
		{
			UIToggle toggle=UIToggle.GetActiveToggle(9);
			// Toggle group 9 holds both tabs. When a toggle event triggered this call, only the
			// toggle that became active continues, so the one switching off does not cause a
			// second refresh.
			if(toggle == null || !toggle.value || ( UIToggle.current != toggle && UIToggle.current != null))
				return;
			
			if(++mNonPersistenLogicMember.count!=1)
				Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._force);

			if (mLocalRank.Equals(toggle.gameObject.name) && mNonPersistenLogicMember.mMsgRankListLocal != null)
			{
				mRoot.transform.FindChild(mScrollView).gameObject.GetComponent<UIScrollView>().ResetPosition();
				Refresh(mNonPersistenLogicMember.mMsgRankListLocal);
			}
			else if (mWorldRank.Equals(toggle.gameObject.name) && mNonPersistenLogicMember.mMsgRankListWorld != null)
			{
				mRoot.transform.FindChild(mScrollView).gameObject.GetComponent<UIScrollView>().ResetPosition();
				Refresh(mNonPersistenLogicMember.mMsgRankListWorld);
			}
			else if (mWorldRank.Equals(toggle.gameObject.name))
			{
				//世界排行
				MsgRankList server=PlayState.mainPlayer.mCompleteMember.rankListInfo.GetRankListInfo(eRankType.RT_ARENA);
				
				// With no cached world list, a request goes out carrying the version of the
				// player's stored arena rank list, or 0 when none is stored; with no cached local
				// list nothing is shown.
				MsgActProtos actProtos = new MsgActProtos();
				actProtos.act_type = eActType.AT_ARENA;
				
				actProtos.arena = new MsgArenaProto();
				actProtos.arena.sub_proto = MsgArenaProto.eSubProtoID.RANK_LIST;
				actProtos.arena.rank_list_req = new MsgArenaProto.MsgGetRanklist();
				actProtos.arena.rank_list_req.version=server == null ? 0 : server.version;
				actProtos.arena.rank_list_req.type=1;
				Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, actProtos);
			}
		}

		private void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
		{
			UIToggle toggle=UIToggle.GetActiveToggle(9);
			if(toggle == null || !toggle.value || ( UIToggle.current != toggle && UIToggle.current != null))
				return;

			if (mLocalRank.Equals(toggle.gameObject.name) && mNonPersistenLogicMember.mMsgRankListLocal != null)
			{
				// realIndex runs from 0 down to minIndex, so -realIndex is the entry index. The
				// row is looked up by its object name minus one; names hold the rank of the entry
				// each row first showed, so the lookup matches the pool position when those ranks
				// are 1 to 6.
				if (-realIndex >= mNonPersistenLogicMember.mMsgRankListLocal.items.Count)
					return;
				mNonPersistenLogicMember.mItems[System.Convert.ToInt32(go.name) - 1].Refresh(mNonPersistenLogicMember.mMsgRankListLocal.items[-realIndex], 
					mNonPersistenLogicMember.mMsgRankListLocal.self_rank == mNonPersistenLogicMember.mMsgRankListLocal.items[-realIndex].rank);
			}
			else if (mWorldRank.Equals(toggle.gameObject.name) && mNonPersistenLogicMember.mMsgRankListWorld != null)
			{
				if (-realIndex >= mNonPersistenLogicMember.mMsgRankListWorld.items.Count)
					return;
				mNonPersistenLogicMember.mItems[System.Convert.ToInt32(go.name) - 1].Refresh(mNonPersistenLogicMember.mMsgRankListWorld.items[-realIndex],
					mNonPersistenLogicMember.mMsgRankListWorld.self_rank == mNonPersistenLogicMember.mMsgRankListWorld.items[-realIndex].rank);
			}
		}
		
		public void Refresh(MsgRankList info)
		{
			// A self_rank of -1 means the player has no rank, and a fixed text is shown instead of
			// a number.
			if(info.self_rank==-1)
				mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform,mMyRank).text=StrTable.getStr(100524);
			else
				mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform,mMyRank).text=info.self_rank.ToString();

			Transform rootLink = mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mContentRoot);
			UIWrapContent wrapcont = rootLink.gameObject.GetComponent<UIWrapContent>();

			// Entry i maps to wrap index -i: 20 entries give minIndex -19 and maxIndex 0.
			wrapcont.minIndex = -info.items.Count+1;
			wrapcont.maxIndex = 0;
			wrapcont.onInitializeItem = WrapCallBack;

			GameObject rootItem = ResourceManager.LoadPrefabCareLocal(mRankListItem);

			// At most six row objects exist and the wrap content recycles them while scrolling.
			// With 3 entries the pool shrinks to 3 from the end; with none every row is destroyed.
			int rowCount = info.items.Count > 6 ? 6 : info.items.Count;

			while (mNonPersistenLogicMember.mItems.Count > rowCount)
			{
				mNonPersistenLogicMember.mItems[mNonPersistenLogicMember.mItems.Count - 1].Destory();
				mNonPersistenLogicMember.mItems.RemoveAt(mNonPersistenLogicMember.mItems.Count - 1);
			}

			for (int i = 0; i < rowCount; ++i)
			{
				ArenaRankListItem rankListItem = null;

				if (mNonPersistenLogicMember.mItems.Count <= i)
				{
					GameObject rowObject = (GameObject)GameObject.Instantiate(rootItem);
					rowObject.name = info.items[i].rank.ToString();
					rankListItem = new ArenaRankListItem(mBaseUI,rowObject);

					CommonUtils.AddChild(rootLink.gameObject, rowObject);
					mNonPersistenLogicMember.mItems.Add(rankListItem);
				}
				else
				{
					rankListItem = mNonPersistenLogicMember.mItems[i];
				}

				rankListItem.Refresh (info.items [i], info.self_rank == info.items [i].rank);
			}

			// Invoke with a zero delay runs the wrap content's sort on a later update rather than
			// inside this call.
			wrapcont.Invoke ("SortAlphabetically", 0);
		}
	}
}
