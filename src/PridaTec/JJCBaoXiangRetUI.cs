/*
 * Shows the rewards of an opened chest as three slots that flip to reveal their contents. Open
 * turns the server's award list into item infos and fills one slot per item. If fewer than three
 * items came back, it puts the first hero card into slot 2. Each fill hides the parts that are
 * revealed later and records the slot's quality in mPinZhi. When the position tween on object "0"
 * ends, AddTweenRotation starts staggered 180-degree flips, and Update watches each flip angle to
 * reveal the slot and play its quality sound. The last flip activates Btn through ReFreshBtn, and
 * Close tears the window down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    public class JJCBaoXiangRetUI : BaseUI
    {
        private string mUIName = "JJCBaoXiangRetUI";
		private string mBtn = "Btn";
		/// <summary>
		/// The templates below take a slot index through string.Format, so mPinZhiKuang with index
		/// 1 becomes "1/Trans/PinZhiKuang".
		/// </summary>
		private string mObj = "{0}";
		private string mTransObj = "{0}/Trans";
		private string mDiBan = "{0}/Trans/diban";
		private string mPinZhiKuang = "{0}/Trans/PinZhiKuang";
		private string mHeroIcon ="{0}/Trans/PinZhiKuang/Hero";
		private string mNum = "{0}/Trans/PinZhiKuang/Nums";
        private string mDes = "{0}/Trans/PinZhiKuang/Des";
		private string mDesName = "{0}/Trans/PinZhiKuang/Des/Name";
		private string mDingWei = "{0}/Trans/PinZhiKuang/Des/DingWei";
		private string mGoodsObj = "{0}/Trans/PinZhiKuang/Goods";
		private string mGoodsIcon = "{0}/Trans/PinZhiKuang/Goods/Icon";
		private string mGoodsIsSuiPian = "{0}/Trans/PinZhiKuang/Goods/SuiPian";

        /// <summary>
        /// Holds state that exists only while the window is open: Open builds a new one and Close
        /// drops it. mPinZhi holds qualities in fill order, goods items first and then the hero
        /// card. ISPlayed has one flag per slot, so each slot's sound plays once.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public List<CCMsgCardInfo> mRewardList = new List<CCMsgCardInfo>();
			public List<AnyItemInfo> mAnyItem = new List<AnyItemInfo>();
			public List<PinZhi> mPinZhi = new List<PinZhi>();
			public bool[] ISPlayed = new bool[3];
			


            public NonPersistenLogicMember()
            {

            }

            public void Destory()
            {

            }
        }

        private class PersistenLogicMember
        {

            public PersistenLogicMember()
            {

            }
        }

        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;

        private EventReceiver mEventReceiver;

		private void RegistNonPersistenEvent()
		{
			
		}

		private void UnRegistNonPersistenEvent()
		{
			
		}

		//只在Registe一次的情况下注册
		private void RegistPersistenEvent()
		{

		}

		private void UnRegistPersistenEvent()
		{
			
		}

        public override void Init()
        {
            // Init creates the persistent member and event receiver once, while per-open state
            // waits until Open.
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

        public void Open(List<CCMsgCardInfo> heroCards ,CCMsgOpenBaoXiang_Ret goodsinfo)
        {
			// A second Open while already open is ignored, so the rewards from the first call stay
			// on screen.
			if(mState == UIModulesState.open)
			{
				return;
			}
            
            mNonPersistenLogicMember = new NonPersistenLogicMember();
			
			mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
			mUI2DBase.Show("");
			mState = UIModulesState.open;

			// Clicking Btn runs mCloseOnClick, which closes the window.
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mBtn).gameObject, 9,
				new UIEventListener.VoidDelegate[]{mCloseOnClick});
			// Update starts running from here, so mNonPersistenLogicMember must already exist:
			// Update reads ISPlayed and mPinZhi from it every frame.
			RegistUpdate();
			mNonPersistenLogicMember.mRewardList = heroCards;
			GetGoodsInfo(goodsinfo);
			
			// Goods fill slots from 0 in award order. For example, two awards fill slots 0 and 1,
			// and the first hero card then takes slot 2 below. With three or more awards, no hero
			// card is placed.
			for (int i = 0; i < mNonPersistenLogicMember.mAnyItem.Count; i++)
			{
				FillDataForItems(i, mNonPersistenLogicMember.mAnyItem[i]);
			}
			if(mNonPersistenLogicMember.mAnyItem.Count < 3 && mNonPersistenLogicMember.mRewardList.Count > 0)
			{
				FillDataForItems(2,mNonPersistenLogicMember.mRewardList[0]);
			}
			// The flip stage is chained to the end of the position tween on object "0", and
			// AddTweenRotation removes this handler again.
			CommonUtils.GetComponent<TweenPosition>(mUI2DBase,"0").onFinished.Add(new EventDelegate(AddTweenRotation));
            RegistNonPersistenEvent();

            

            OpenPost();
        }

		/// <summary>
		/// Fills a slot for a non-hero item. It sets the quality frame texture from the item's
		/// quality and puts the "CK_diban" texture on the Hero node. The count is hidden, the goods
		/// node is shown with an AnyItemUI built on it, and the Des and DingWei nodes stay hidden.
		/// The name label sits at x 0 because no DingWei sprite is shown beside it.
		/// </summary>
		private void FillDataForItems(int index,AnyItemInfo info)
		{
			GameObject qualityFrame = CommonUtils.GetGameObject(mUI2DBase, string.Format(mPinZhiKuang, index));
			// The frame starts hidden; Update activates it once this slot's flip passes 89
			// degrees.
			qualityFrame.SetActive(false);
			Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this,qualityFrame.GetComponent<UITexture>() ,CallSuccessUI.GetPinZhiKuang(info.mPinZhi),null);
		
			Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this,CommonUtils.GetComponent<UITexture>(
				mUI2DBase, string.Format(mHeroIcon,index)) ,"CK_diban",null);
			CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mNum, index)).text = info.mNum.ToString() ;
			CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mNum, index)).gameObject.SetActive(false);
			GameObject goodsicon = CommonUtils.GetGameObject(mUI2DBase, string.Format(mGoodsObj, index));
			goodsicon.SetActive(true);
			AnyItemUI anyitem = new AnyItemUI(this,goodsicon,info);

			CommonUtils.GetGameObject(mUI2DBase, string.Format(mDes, index)).SetActive(false);
			CommonUtils.GetGameObject(mUI2DBase, string.Format(mDingWei, index)).SetActive(false);
			CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mDesName, index)).text = CommonUtils.TianFuTextColor(info.mName,(uint)info.mPinZhi);
			CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mDesName, index)).transform.localPosition = new Vector3(0,-1,0);
			mNonPersistenLogicMember.mPinZhi.Add(info.mPinZhi);

		}

		/// <summary>
		/// Fills a slot for a hero card from the hero config found by WuJiangID. It sets the
		/// quality frame and portrait textures, hides the count and the goods node, and colors the
		/// name by quality. The name is moved to x 20 to make room for the DingWei sprite, which is
		/// shown with a quality sprite and sized to its source.
		/// </summary>
		private void FillDataForItems(int index,CCMsgCardInfo info)
		{
			WuJiangPropertyCfg wujiangcfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)info.WuJiangID);
			GameObject qualityFrame = CommonUtils.GetGameObject(mUI2DBase, string.Format(mPinZhiKuang, index));
			qualityFrame.SetActive(false);
			Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this,qualityFrame.GetComponent<UITexture>() ,CallSuccessUI.GetPinZhiKuang(wujiangcfg.mPinZhi),null);
		
			Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this,CommonUtils.GetComponent<UITexture>(
				mUI2DBase, string.Format(mHeroIcon,index)) ,CallSuccessUI.GetKP((uint)info.WuJiangID),null);
			CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mNum, index)).text = info.Count.ToString() ;
			CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mNum, index)).gameObject.SetActive(false);
			CommonUtils.GetGameObject(mUI2DBase, string.Format(mGoodsObj, index)).SetActive(false);
			
			CommonUtils.GetGameObject(mUI2DBase, string.Format(mDes, index)).SetActive(false);
			CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mDesName, index)).text = 
				CommonUtils.QualityTextColor(wujiangcfg.strName,wujiangcfg.mPinZhi);
			CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mDesName, index)).transform.localPosition = new Vector3(20,-1,0);
			CommonUtils.GetGameObject(mUI2DBase, string.Format(mDingWei, index)).SetActive(true);
			UISprite dingweipinzhikuang = CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mDingWei, index));
			dingweipinzhikuang.spriteName = CommonUtils.GetSpriteNameForPinZhi(wujiangcfg.mPinZhi);

			CommonUtils.AdjustSizeByResoruce(dingweipinzhikuang,0,0);
			mNonPersistenLogicMember.mPinZhi.Add(wujiangcfg.mPinZhi);
		}

		//Tween第二次动画，图标旋转
		private void AddTweenRotation()
		{
			
			// Each slot gets a 0.3 second flip from 0 to 180 degrees on y, delayed 0.2 seconds per
			// index. The slots start at 0, 0.2 and 0.4 seconds, so slot 2 finishes last at 0.7
			// seconds.
			for (int i = 0; i < 3; i++)
			{
				GameObject go = CommonUtils.GetGameObject(mUI2DBase, string.Format(mTransObj,i));
				go.AddComponent<TweenRotation>();
				TweenRotation tweenRotation = go.GetComponent<TweenRotation>();
				tweenRotation.from = new Vector3(0,0,0);
				tweenRotation.to = new Vector3(0,180,0);
				tweenRotation.delay = 0.2f * i;
				tweenRotation.duration = 0.3f;
				tweenRotation.style = UITweener.Style.Once;
				// Both keyframes have zero tangents, so the curve eases in and out instead of
				// rising at a constant rate.
				Keyframe[] _keyframe = new Keyframe[2];
				_keyframe[0] = new Keyframe(0f,0f,0f,0f);
				_keyframe[1] = new Keyframe(1f,1f,0f,0f);
				tweenRotation.animationCurve = new AnimationCurve(_keyframe);
			}
			// Only slot 2's tween, the last to finish, triggers ReFreshBtn. Clearing the position
			// tween's handler stops AddTweenRotation from adding more rotation components if that
			// tween finishes again.
			CommonUtils.GetComponent<TweenRotation>(mUI2DBase,string.Format(mTransObj,2)).onFinished.Add(new EventDelegate(ReFreshBtn));
			CommonUtils.GetComponent<TweenPosition>(mUI2DBase, "0").onFinished.Clear();
		}

		//返回商品信息
		private void GetGoodsInfo(NetProto.CCMsgOpenBaoXiang_Ret goodsinfo)
		{
			// The list is cleared before refilling. Each award's type is cast to AnyItemType and
			// passed with its name and count to a freshly created AnyItemInfo.
			mNonPersistenLogicMember.mAnyItem.Clear();
			for(int i = 0;i < goodsinfo.award_list.Count;i++)
			{
				AnyItemInfo item = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
				item.FillData((RewardLibrary.AnyItemType)goodsinfo.award_list[i].type,
				              goodsinfo.award_list[i].name,goodsinfo.award_list[i].count);

				mNonPersistenLogicMember.mAnyItem.Add(item);
			}
		}

		private void mCloseOnClick(GameObject go)
		{
			Close();
		}

		//重置按钮阻挡层
		private void ReFreshBtn()
		{
			// Shows Btn after all flips have ended, then removes this handler so it runs once.
			CommonUtils.GetGameObject(mUI2DBase, mBtn).SetActive(true);
			CommonUtils.GetComponent<TweenRotation>(mUI2DBase,string.Format(mTransObj,2)).onFinished.Clear();

		}

        public override void Close()
        {
			// Close does nothing unless the window is open. Update is unregistered before the
			// per-open state is set to null, because Update reads that state every frame.
			if(mState == UIModulesState.open)
			{   
				UnRegistUpdate();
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

        /// <summary>
        /// No event is handled here; every event gets false.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            return false;
        }

        private GameObject obj;

        /// <summary>
        /// Each frame checks every slot's y angle. Past 89 degrees, the diban node is hidden and
        /// the count and quality frame are shown. Past 178 degrees, the description appears.
        /// </summary>
        public override void Update(float deltaTime)
        {
			for (int i = 0; i < 3;i++ )
			{
				obj = CommonUtils.GetGameObject(mUI2DBase, string.Format(mTransObj,i));
				if(obj.transform.localRotation.eulerAngles.y > 89.0f)
				{
					CommonUtils.GetGameObject(mUI2DBase, string.Format(mNum,i)).SetActive(true);
					CommonUtils.GetGameObject(mUI2DBase, string.Format(mDiBan,i)).SetActive(false);
					CommonUtils.GetGameObject(mUI2DBase, string.Format(mPinZhiKuang,i)).SetActive(true);
				}
				if (obj.transform.localRotation.eulerAngles.y > 178.0f)
				{
					CommonUtils.GetGameObject(mUI2DBase, string.Format(mDes,i)).SetActive(true);
				}

				// The sound plays on the first frame past 89 degrees, and only if mPinZhi has an
				// entry at that index. For example, with one goods item and no hero card, slots 1
				// and 2 play nothing but are still marked as played.
				if(obj.transform.localRotation.eulerAngles.y > 89.0f && !mNonPersistenLogicMember.ISPlayed[i])
				{
					if(mNonPersistenLogicMember.mPinZhi.Count > i)
						PlayUISoundByPinZhi(mNonPersistenLogicMember.mPinZhi[i]);
					 mNonPersistenLogicMember.ISPlayed[i] = true;
				}
			}

        }

		/// <summary>
		/// Green and Blue only play a sound, and Purple and Golden also vibrate the device. Any
		/// other quality does nothing.
		/// </summary>
		public static void PlayUISoundByPinZhi(PinZhi mpinzhi)
		{
			switch (mpinzhi)
			{
				case PinZhi.Green://绿
					Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_025", UISoundManager.UISoundType._force);
					break;
				case PinZhi.Blue:
				//蓝
					Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_065", UISoundManager.UISoundType._force);
					break;
				case PinZhi.Purple:
				//紫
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
