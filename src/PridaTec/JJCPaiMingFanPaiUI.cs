/*
 * Runs a three-card pick screen for the offline arena ranking reward. Open builds the view and
 * binds each card back to mFanPaiOnClick, which records the chosen card and sends a WIN_PRIZE
 * request with its index. refreshUI then fills all three cards from reward ids and flips the
 * chosen one. Its tween's finish calls AddTweenRotation, which flips the other two after a delay
 * and, when they finish, calls ReFreshBtn to show the close button and the reward text. Meanwhile
 * Update watches each card's rotation to reveal its front and play a quality sound once.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProto;






namespace PridaTec
{
	public class JJCPaiMingFanPaiUI : BaseUI 
	{
		/// <summary>
		/// State that lives only while the window is open; Open creates a fresh copy and Close
		/// drops it, so each opening starts with no card chosen and no sounds played.
		/// </summary>
		private class NonPersistenLogicMember
		{
			public List<MsgActGoodsCfg> mRewardList = new List<MsgActGoodsCfg>();
			public List<AnyItemInfo> mAnyItem = new List<AnyItemInfo>();
			public List<PinZhi> mPinZhi = new List<PinZhi>();
			/// <summary>
			/// One flag per card, so Update plays each card's reveal sound only once.
			/// </summary>
			public bool[] ISPlayed = new bool[3]; 
			/// <summary>
			/// Index of the card the player picked, or -1 while none is picked; mFanPaiOnClick
			/// accepts a click only while it is -1.
			/// </summary>
			public int FanPaiIndex =-1;
			public void Destory()
			{
			
			}
		};
		
		private class PersistenLogicMember
		{

		};

		string mUIName = "JJCPaiMingFanPaiUI";
		string mBtn = "Btn";
		/// <summary>
		/// Path templates under the UI root; {0} is filled with a card index 0, 1 or 2, for example
		/// mDiBan with 1 gives "1/Trans/diban".
		/// </summary>
		string mObj = "{0}";
		string mTransObj = "{0}/Trans";
		string mDiBan = "{0}/Trans/diban";
		string mPinZhiKuang = "{0}/Trans/PinZhiKuang";
		string mHeroIcon = "{0}/Trans/PinZhiKuang/Hero";
		string mNum = "{0}/Trans/PinZhiKuang/Nums";
		string mDes = "{0}/Trans/PinZhiKuang/Des";
		string mDesName = "{0}/Trans/PinZhiKuang/Des/Name";
		string mDingWei = "{0}/Trans/PinZhiKuang/Des/DingWei";
		string mGoodsObj = "{0}/Trans/PinZhiKuang/Goods";
		string mGoodsIcon = "{0}/Trans/PinZhiKuang/Goods/Icon";
		string mGoodsIsSuiPian = "{0}/Trans/PinZhiKuang/Goods/SuiPian";
		string mParticle = "{0}/Trans/Particle";
		string mTiShi = "TiShi";
		NonPersistenLogicMember mNonPersistenLogicMember;
		PersistenLogicMember mPersistenLogicMember;
		EventReceiver mEventReceiver;
		GameObject obj;
		
		void RegistNonPersistenEvent() 
		{
		}
			
		void UnRegistNonPersistenEvent() 
		{
		}
		
		void RegistPersistenEvent() 
		{
		}
		
		void UnRegistPersistenEvent() 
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
		
		public void Open()
		{
			// Opening twice would create a second 2D UI and bind the buttons again, so an already
			// open window is left alone.
			if (mState == UIModulesState.open)
			{
				return;
			}

			mNonPersistenLogicMember = new NonPersistenLogicMember();
			mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName,UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
			mUI2DBase.Show("");
			mState = UIModulesState.open;
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mBtn).gameObject, 9, new UIEventListener.VoidDelegate(mCloseOnClick));
			RegistUpdate();

			// The backs of the three cards all share one click handler, which tells them apart by
			// their object names.
			for(int i=0; i<3; i++)
			{
				Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UITexture>(mUI2DBase, string.Format(mDiBan,i)).gameObject, 1, new UIEventListener.VoidDelegate(mFanPaiOnClick));
			}
			RegistNonPersistenEvent();
			OpenPost();

		}

		public void refreshUI(List<int> list)
		{

			// Each reward id can expand to several items; they are concatenated in order and the
			// first three become cards 0, 1 and 2, so at least three items are needed.
			mNonPersistenLogicMember.mAnyItem.Clear();
			List<AnyItemInfo> temp = new List<AnyItemInfo>();
			for(int i=0;i<list.Count;i++)
			{
			temp.Clear();
				temp = Singleton<RewardLibrary>.GetSingleton().GetRewardGoodsInfo(list[i],false);
				mNonPersistenLogicMember.mAnyItem.AddRange(temp);
			}

			for(int i=0; i<3; i++)
			{
				FillDataForItems(i,mNonPersistenLogicMember.mAnyItem[i]);
			}
			
			// Needs FanPaiIndex already set by a click, because the flip targets the chosen card's
			// Trans object.
			GameObject go2 = CommonUtils.GetGameObject(mUI2DBase, string.Format(mTransObj,mNonPersistenLogicMember.FanPaiIndex));
			go2.AddComponent<TweenRotation>();

			TweenRotation Rotation2 = go2.GetComponent<TweenRotation>();
			Rotation2.from = new Vector3(0f, 0f, 0f);
			Rotation2.to = new Vector3(0f, 180f, 0f);
			Rotation2.delay = 0f;
			Rotation2.duration = 0.3f;
			Rotation2.style = UITweener.Style.Once;
			// Both keys have zero tangents, so the half turn starts and ends slowly; at 90 degrees
			// the card is edge-on, where Update swaps its back for its front.
			Keyframe[] keyframes = {new Keyframe(0f, 0f, 0f/*inTangent*/,0/*outTangent*/),new Keyframe(1f, 1f, 0f, 0f)};
			Rotation2.animationCurve = new AnimationCurve(keyframes);


			// Chains the next step: only after the chosen card finishes turning are the other two
			// cards flipped.
			CommonUtils.GetComponent<TweenRotation>(mUI2DBase, string.Format(mTransObj,mNonPersistenLogicMember.FanPaiIndex)).onFinished.Add(new EventDelegate(new EventDelegate.Callback(AddTweenRotation)));
		}





		private void FillDataForItems(int index, AnyItemInfo info)
		{
			// Heroes take their quality, name and portrait from the hero property config looked up
			// by the item id; other items use the quality and name carried in the info.
			if(info.mType == RewardLibrary.AnyItemType.WuJiang)
			{

				WuJiangPropertyCfg wujiangConfig = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(uint.Parse(info.mID));

				//品质框
				GameObject QualityBox = CommonUtils.GetGameObject(mUI2DBase, string.Format(mPinZhiKuang,index));
				// The frame, count and description start hidden and are switched on by Update once
				// the card has turned past 89 or 178 degrees.
				QualityBox.SetActive(false);
				Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, QualityBox.GetComponent<UITexture>(), CallSuccessUI.GetPinZhiKuang(wujiangConfig.mPinZhi));

				//人物头像
				Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, CommonUtils.GetComponent <UITexture>(mUI2DBase,string.Format(mHeroIcon,index)), CallSuccessUI.GetKP((uint)uint.Parse(info.mID)));

				//数量
				UILabel Num = CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mNum,index));
				Num.text = info.mNum.ToString();
				CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mNum,index)).gameObject.SetActive(false);

				CommonUtils.GetGameObject(mUI2DBase, string.Format(mGoodsObj,index)).SetActive(false);
			
				CommonUtils.GetGameObject(mUI2DBase, string.Format(mDes,index)).SetActive(false);	
				//名字 
				UILabel Name = CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mDesName,index));
				Name.text = CommonUtils.QualityTextColor(wujiangConfig.strName,wujiangConfig.mPinZhi);
				CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mDesName,index)).gameObject.transform.localPosition = new Vector3(20,-1,0);
				
				//定位
				CommonUtils.GetGameObject(mUI2DBase, string.Format(mDingWei,index)).SetActive(true);
				UISprite pinzhi =CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mDingWei,index));
				pinzhi.spriteName = CommonUtils.GetSpriteNameForPinZhi(wujiangConfig.mPinZhi);
				CommonUtils.AdjustSizeByResoruce(pinzhi);

				// Qualities are appended in card order 0, 1, 2, so Update can use mPinZhi[i] for
				// card i.
				mNonPersistenLogicMember.mPinZhi.Add(wujiangConfig.mPinZhi);

			}
				else
				{
					//品质框
					GameObject QualityBox = CommonUtils.GetGameObject(mUI2DBase, string.Format(mPinZhiKuang,index));
					QualityBox.SetActive(false);
					Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, QualityBox.GetComponent<UITexture>(), CallSuccessUI.GetPinZhiKuang(info.mPinZhi));
					
					//人物头像
					Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, CommonUtils.GetComponent <UITexture>(mUI2DBase,string.Format(mHeroIcon,index)), "CK_diban");
					
					//数量
					UILabel Num = CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mNum,index));
					Num.text = info.mNum.ToString();
					CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mNum,index)).gameObject.SetActive(false);

					GameObject goods = CommonUtils.GetGameObject(mUI2DBase, string.Format(mGoodsObj,index));
					// Non-hero items show their icon through an AnyItemUI built on the Goods
					// object, while the hero portrait slot gets a plain background texture.
					goods.SetActive(true);

					new AnyItemUI(this, goods, info);
				
					CommonUtils.GetGameObject(mUI2DBase, string.Format(mDes,index)).SetActive(false);
					CommonUtils.GetGameObject(mUI2DBase, string.Format(mDingWei,index)).SetActive(false);
					//名字 
					UILabel Name = CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mDesName,index));
				Name.text = CommonUtils.TianFuTextColor(info.mName,(uint)info.mPinZhi);
					// Non-hero names sit at x 0, heroes at x 20, since the hero's DingWei sprite
					// is shown beside the name and the item branch hides it.
					CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mDesName,index)).gameObject.transform.localPosition = new Vector3(0,-1,0);

					mNonPersistenLogicMember.mPinZhi.Add(info.mPinZhi);
				}


		}



		/// <summary>
		/// Flips every card except the chosen one; both get the same 1 second delay and 0.3 second
		/// duration, so they finish together.
		/// </summary>
		void AddTweenRotation()
		{
			int index = 0;
			for(int i=0;i<3;i++)
			{
				if(i != mNonPersistenLogicMember.FanPaiIndex)
				{


					GameObject go2 = CommonUtils.GetGameObject(mUI2DBase, string.Format(mTransObj,i));
					go2.AddComponent<TweenRotation>();
					
					TweenRotation Rotation2 = go2.GetComponent<TweenRotation>();
					Rotation2.from = new Vector3(0f, 0f, 0f);
					Rotation2.to = new Vector3(0f, 180f, 0f);
					Rotation2.delay = 1f;
					Rotation2.duration = 0.3f;
					Rotation2.style = UITweener.Style.Once;
					Keyframe[] keyframes = {new Keyframe(0f, 0f, 0f/*inTangent*/,0/*outTangent*/),new Keyframe(1f, 1f, 0f, 0f)};
					Rotation2.animationCurve = new AnimationCurve(keyframes);
					// After the loop index holds the highest unchosen card, for example 1 when
					// card 2 was chosen or 2 when card 0 was chosen; its finish stands for both.
					index = i;
				}
			}
			CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, string.Format(mParticle,mNonPersistenLogicMember.FanPaiIndex)).HandleCreate();
			CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, string.Format(mParticle,mNonPersistenLogicMember.FanPaiIndex)).mInstance.transform.localScale = new Vector3(200,200,2);
			// Deactivating and then activating the particle object restarts it on the chosen card.
			CommonUtils.GetGameObject(mUI2DBase, string.Format(mParticle,mNonPersistenLogicMember.FanPaiIndex)).SetActive(false);
			CommonUtils.GetGameObject(mUI2DBase, string.Format(mParticle,mNonPersistenLogicMember.FanPaiIndex)).SetActive(true);
			CommonUtils.GetComponent<TweenRotation>(mUI2DBase, string.Format(mTransObj,index)).onFinished.Add(new EventDelegate(new EventDelegate.Callback(ReFreshBtn)));
		}








		/// <summary>
		/// Replaces the item list with one AnyItemInfo per goods entry, casting each entry's
		/// numeric type to an item type and keeping its name and count.
		/// </summary>
		private  void GetGoodsInfo(List<MsgActGoodsCfg> goodsinfo)
		{
			mNonPersistenLogicMember.mAnyItem.Clear();
			for(int i=0; i<goodsinfo.Count; ++i)
			{
				AnyItemInfo tmpItemInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
				
				tmpItemInfo.FillData((RewardLibrary.AnyItemType)goodsinfo[i].type, 
				                     goodsinfo[i].name,goodsinfo[i].count);
				
				mNonPersistenLogicMember.mAnyItem.Add(tmpItemInfo);
			}

		}



		void mCloseOnClick(GameObject go)
		{
			// The OPENZHANBAO event is posted before Close tears this window down.
			Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.OPENZHANBAO);
			Singleton<EventManager>.GetSingleton().PostEvent(evt);
			Close();

		}

		void mFanPaiOnClick(GameObject go)
		{
			if(mNonPersistenLogicMember.FanPaiIndex == -1)
			{
				// The clicked object is the card back at "{i}/Trans/diban", so its parent's parent
				// is named by the card index, for example "2" gives 2.
				mNonPersistenLogicMember.FanPaiIndex = int.Parse(go.transform.parent.parent.name);
			
				MsgActProtos msg = new MsgActProtos();
				msg.act_type = eActType.AT_OFFLINE_ARENA;
				msg.offline_arena = new MsgOfflineArena();
				msg.offline_arena.sub_proto = MsgOfflineArena.eSubProtoID.WIN_PRIZE;
				msg.offline_arena.cnt = new MsgInt();
				// The server is told which card was picked; the handler does nothing further, and
				// the flip starts only when refreshUI is called with the reward ids.
				msg.offline_arena.cnt.value = mNonPersistenLogicMember.FanPaiIndex;
				Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, msg,ENetSession.ENS_C2S);
            }
		
		}

		/// <summary>
		/// Runs when the unchosen cards finish turning: shows the close button and fills TiShi from
		/// string 101431 with the chosen reward's quality-coloured name and count.
		/// </summary>
		void ReFreshBtn()
		{
			CommonUtils.GetGameObject(mUI2DBase, mBtn).SetActive(true);
			AnyItemInfo temp = mNonPersistenLogicMember.mAnyItem[mNonPersistenLogicMember.FanPaiIndex];

			if(temp.mType == RewardLibrary.AnyItemType.WuJiang)
			{
				WuJiangPropertyCfg wujiangConfig = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(uint.Parse(temp.mID));
				CommonUtils.GetComponent<UILabel>(mUI2DBase, mTiShi).text = string.Format(StrTable.getStr(101431), CommonUtils.QualityTextColor(wujiangConfig.strName,wujiangConfig.mPinZhi),temp.mNum);
			}
			else
			{
				CommonUtils.GetComponent<UILabel>(mUI2DBase, mTiShi).text = string.Format(StrTable.getStr(101431), CommonUtils.QualityTextColor(temp.mName,temp.mPinZhi),temp.mNum);
			}
		
		}

		public override void Close()
		{


			// Teardown is done only from the open state, so a repeated Close does not hide or
			// destroy a UI that is already gone.
			if (mState == UIModulesState.open)
			{
				UnRegistUpdate();
				UnRegistNonPersistenEvent();
				mNonPersistenLogicMember.Destory();
				mNonPersistenLogicMember = null;
				mUI2DBase.Hide();
				Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
				mUI2DBase = null;
				mState = UIModulesState.close;
				ClosePost();

			}
		}

		/// <summary>
		/// Returns false for every event, so none is consumed here.
		/// </summary>
		bool OnEvent(Event evt)
		{
			return false;
		}

		/// <summary>
		/// Polls the three cards' rotations every frame; cards that have not turned stay at 0
		/// degrees and are left untouched.
		/// </summary>
		public override void Update(float deltaTime)
		{
			for(int i=0;i<3;i++)
			{

				obj = CommonUtils.GetGameObject(mUI2DBase, string.Format(mTransObj,i));
				// Past 89 degrees the card has passed edge-on, so its back is hidden and the
				// quality frame and count are shown.
				if(obj.transform.localRotation.eulerAngles.y > 89)
				{
					CommonUtils.GetGameObject(mUI2DBase, string.Format(mNum,i)).SetActive(true);
					CommonUtils.GetGameObject(mUI2DBase, string.Format(mDiBan,i)).SetActive(false);
					CommonUtils.GetGameObject(mUI2DBase, string.Format(mPinZhiKuang,i)).SetActive(true);
				}

				// The description is shown only near the end of the turn, after 178 degrees.
				if(obj.transform.localRotation.eulerAngles.y > 178)
				{
					CommonUtils.GetGameObject(mUI2DBase, string.Format(mDes,i)).SetActive(true);
				}
				if(obj.transform.localRotation.eulerAngles.y > 89)
				{
					if(!mNonPersistenLogicMember.ISPlayed[i] )
					{
						// Until refreshUI has filled the qualities the list is shorter than i, so
						// the sound is skipped but the card is still marked as played.
						if(mNonPersistenLogicMember.mPinZhi.Count > i)
						{
							PlayUISoundByPinZhi(mNonPersistenLogicMember.mPinZhi[i]);
						}
						mNonPersistenLogicMember.ISPlayed[i] = true;
				
					}
				}
			}
		}

		/// <summary>
		/// Plays a reveal sound for Green, Blue, Purple and Golden; Purple and Golden also vibrate
		/// the device, and White or any other value plays nothing.
		/// </summary>
		public static void PlayUISoundByPinZhi(PinZhi mpinzhi)
		{

			switch(mpinzhi)
			{
			case PinZhi.White:
				break;
			case PinZhi.Green:
				
				Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_025", UISoundManager.UISoundType._force);
				
				break;
			case PinZhi.Blue:
				
				Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_065", UISoundManager.UISoundType._force);
				break;
			case PinZhi.Purple:
				
				Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_026", UISoundManager.UISoundType._force);
				Handheld.Vibrate();
				break;
			case PinZhi.Golden:
				

				Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_027", UISoundManager.UISoundType._force);
				Handheld.Vibrate();
				break;
			}
		}







	}
}
