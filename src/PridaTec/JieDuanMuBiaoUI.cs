/*
 * Shows the player's current stage-goal panel: one of four goal-type rows with progress text, up
 * to two reward slots, and either a description (goal not met) or a claim button (goal met).
 * Refresh reads PlayState.mainPlayer.mCompleteMember and the StagePrizeCfg for mCurStagePrizeID,
 * and hides the whole root when the stage is closed or its prize is already taken. Events drive
 * it: EN_UpdateStagePrizeInfo re-runs Refresh, the claim button sends a request whose reply event
 * shows the rewards, and EN_CLOSE_LOGIN_UI plays a pop-in animation that was held back while
 * LoadingUI was open.
 */
using UnityEngine;
using NetProto;
using System.Xml.Serialization;
using System.Collections.Generic;
using System;

namespace PridaTec
{
    public class JieDuanMuBiaoUI : SubBaseUI
    {
        /// <summary>
        /// Routes the three registered events to OnEvent; Destory unregisters them and sets this to
        /// null, so nothing may use it afterwards.
        /// </summary>
        EventReceiver            mEventReceiver            = null;
        /// <summary>
        /// Created lazily on the first Refresh that shows the panel and then kept, so HandleCreate
        /// runs once per instance.
        /// </summary>
        private NGUIParticle     mLiQuParticle             = null;
        /// <summary>
        /// Set when a new stage prize arrives while LoadingUI is open; EN_CLOSE_LOGIN_UI clears it
        /// and plays the animation.
        /// </summary>
        private bool             mDelayOpenAnimation       = false;

        /// <summary>
        /// Paths with {0} are filled by string.Format with 1-based indices: Type1..Type4 match
        /// info.mType and Item1..Item2 match reward slots. ItemOnPress parses the slot number back
        /// out of the parent's name, so the item objects must keep the ItemN naming.
        /// </summary>
        private string mType            = "Panel/Back/Type{0}";
        private string mTypeValue       = "Panel/Back/Type{0}/Value";
        private string mJiangLiRoot     = "Panel/Back/JiangLi";
        private string mJiangLiItem     = "Panel/Back/JiangLi/Item{0}";
        private string mJiangLiItemIcon = "Panel/Back/JiangLi/Item{0}/Icon";
        private string mJiangLiItemCount= "Panel/Back/JiangLi/Item{0}/Count";
        private string mLine            = "Panel/Back/Line";
        private string mMiaoShu         = "Panel/Back/MiaoShu";
        private string mLingQu          = "Panel/Back/LingQu";
        private string mParticle        = "Panel/Back/Particle";
        private string mClose           = "Panel/Back/Close";

        public JieDuanMuBiaoUI(BaseUI baseUI, GameObject root) : base(baseUI, root)
        {
            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
            mEventReceiver.RegisterEvent(EEventName.EN_UpdateStagePrizeInfo);
            mEventReceiver.RegisterEvent(EEventName.EN_RequestGetStagePrize_Ret);
            mEventReceiver.RegisterEvent(EEventName.EN_CLOSE_LOGIN_UI);

            // Both slot icons share one press handler, which finds its reward from the object's
            // parent name.
            for (int i = 1; i <= 2; ++i)
			{
                UIEventListener.Get(CommonUtils.GetGameObject(mRoot, string.Format(mJiangLiItemIcon, i))).onPress = ItemOnPress;
			}

			// Closing only deactivates the root, so a later EN_UpdateStagePrizeInfo can show the
			// panel again through Refresh.
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI,CommonUtils.GetGameObject(mRoot,mClose),UIButtonDelayMgr.ELiuChengKongZhi.OpenOrClose,new UIEventListener.VoidDelegate[]{CloseOnClick},null,null,false);

            // This first Refresh may hide the root at once if there is no open, unclaimed stage
            // prize.
            Refresh();
        }

        public override void Destory()
        {
            base.Destory();

            mEventReceiver.UnregisterEvent(EEventName.EN_UpdateStagePrizeInfo);
            mEventReceiver.UnregisterEvent(EEventName.EN_RequestGetStagePrize_Ret);
            mEventReceiver.UnregisterEvent(EEventName.EN_CLOSE_LOGIN_UI);

            mEventReceiver = null;
        }

        /// <summary>
        /// Hides all four type rows, both reward slots (object and frame sprite), the description
        /// and the claim button, so Refresh turns on only what the current prize needs; without it
        /// a previous prize's row or second slot would stay visible.
        /// </summary>
        private void Revert()
        {
            for (int i = 1; i <= 4; ++i)
            {
                CommonUtils.GetGameObject(mRoot, string.Format(mType, i)).SetActive(false);
            }

            for (int i = 1; i <= 2; ++i)
			{
                CommonUtils.GetGameObject(mRoot, string.Format(mJiangLiItem, i)).SetActive(false);
                // The frame sprite on the Item object is disabled separately; only Goods and
                // WuJiang rewards turn it back on, so DaiBi slots show without a quality frame.
                CommonUtils.GetComponent<UISprite>(mRoot, string.Format(mJiangLiItem, i)).enabled = false;
			}

            CommonUtils.GetGameObject(mRoot, mMiaoShu).SetActive(false);
            CommonUtils.GetGameObject(mRoot, mLingQu).SetActive(false);
        }

        private void Refresh()
        {
            // Nothing is shown while the current stage is not open or its prize has already been
            // claimed.
            if (!PlayState.mainPlayer.mCompleteMember.mCurStageOpen || 
                PlayState.mainPlayer.mCompleteMember.mGetCurStagePrize)
            {
                mRoot.SetActive(false);
                return;
            }

            if (null == mLiQuParticle)
            {
                mLiQuParticle = CommonUtils.GetComponent<NGUIParticle>(mRoot, mParticle);
                mLiQuParticle.HandleCreate("eff_ui_hx_jieduanmubiao_01");
            }

            mRoot.SetActive(true);

            Revert();

            // mType of the config, 1 to 4, selects both the visible row and the text format in the
            // switch below.
            StagePrizeCfg info = Singleton<StagePrizeCfgMgr>.GetSingleton().GetStagePrizeCfg(PlayState.mainPlayer.mCompleteMember.mCurStagePrizeID);
            CommonUtils.GetGameObject(mRoot, string.Format(mType, info.mType)).SetActive(true);
            switch (info.mType)
            {
                case 1:
                {
                    // For type 1, mParam packs two values: mParam/10 is the RegionPropertyCfg id
                    // and the last digit is a mode. Example: mParam 120052 gives cfg id 12005 and
                    // mode 2; by default guanka is 12005%1000 = 5 and the chapter shown is
                    // 12005/1000 = 12.
                    RegionPropertyCfg cfg = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)(info.mParam/10));

                    int guanka = (int)cfg.mID%1000;
                    // In mode 2 guanka becomes the 1-based position of the id in the chapter's
                    // list from GetJinYingGuanKaID, or stays 0 if absent; a list of 12003, 12005
                    // gives guanka 2.
                    if (info.mParam%10 == 2)
                    {
                        guanka = 0;
                        List<int> lists = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetJinYingGuanKaID((int)cfg.mID/1000);
                        for (int i=0; i<lists.Count; ++i)
                        {
                            if (lists[i] == cfg.mID)
                            {
                                guanka = i+1;
                                break;
                            }
                        }
                    }

                    // Mode digit 1 picks string 100083 and any other digit picks 100102; the
                    // format arguments are that string, chapter, guanka and the config name, in
                    // that order.
                    CommonUtils.GetComponent<UILabel>(mRoot, string.Format(mTypeValue, info.mType)).text = 
                        string.Format(StrTable.getStr(100634),(info.mParam%10==1)?StrTable.getStr(100083):StrTable.getStr(100102),
                                                               cfg.mID/1000, guanka, cfg.mName);
                    break;
                }
                case 2:
                {
                    // Type 2 shows the raw pair as current / target, for example "3 / 10"; types 3
                    // and 4 pass the same pair into their own table strings.
                    CommonUtils.GetComponent<UILabel>(mRoot, string.Format(mTypeValue, info.mType)).text = 
                        string.Format("{0} / {1}",PlayState.mainPlayer.mCompleteMember.mCurStageValue, info.mParam);
                    break;
                }
                case 3:
                {
                    CommonUtils.GetComponent<UILabel>(mRoot, string.Format(mTypeValue, info.mType)).text = 
                        string.Format(StrTable.getStr(100635),PlayState.mainPlayer.mCompleteMember.mCurStageValue, info.mParam);
                    break;
                }
                case 4:
                {
                    CommonUtils.GetComponent<UILabel>(mRoot, string.Format(mTypeValue, info.mType)).text = 
                        string.Format(StrTable.getStr(100636),PlayState.mainPlayer.mCompleteMember.mCurStageValue, info.mParam);
                    break;
                }
            }

            List<RewardLibrary.RewardInfo> lstRewardInfo = Singleton<RewardLibrary>.GetSingleton().GetAllRewardInfo(info.mRewardID);
            // Only two slots exist, so extra rewards are ignored and a single reward leaves slot 2
            // hidden from Revert.
            for (int i=0; i<lstRewardInfo.Count && i<2; ++i)
            {
                RefreshRewardItem(i+1, lstRewardInfo[i]);
            }

            // Goal not yet met: the description is shown and the reward row and line use the lower
            // layout positions.
            if (PlayState.mainPlayer.mCompleteMember.mCurStageValue < info.mParam)
			{
                UILabel lable = CommonUtils.GetComponent<UILabel>(mRoot, mMiaoShu);
                lable.text = info.mDescribe; 
                lable.gameObject.SetActive(true); 
                CommonUtils.GetGameObject(mRoot, mJiangLiRoot).transform.localPosition = new Vector3(0, 0, 0); 
                CommonUtils.GetGameObject(mRoot, mLine).transform.localPosition = new Vector3(0, -22.77f, 0); 
			}
            else
            {
                // Goal met: the claim button is shown and bound on each pass through this branch,
                // the reward row and line move up, and all type rows are hidden again so only
                // rewards and the button remain.
                CommonUtils.GetGameObject(mRoot, mLingQu).SetActive(true);
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI,CommonUtils.GetGameObject(mRoot,mLingQu),UIButtonDelayMgr.ELiuChengKongZhi.OtherClick,new UIEventListener.VoidDelegate[]{GetOnClick},null,null,false);

                CommonUtils.GetGameObject(mRoot, mJiangLiRoot).transform.localPosition = new Vector3(0, 20.96f, 0); 
                CommonUtils.GetGameObject(mRoot, mLine).transform.localPosition = new Vector3(0, -3.3f, 0); 
                
                for (int i = 1; i <= 4; ++i)
                {
                    CommonUtils.GetGameObject(mRoot, string.Format(mType, i)).SetActive(false);
                }
            }

            // The player variable holds the last prize id whose animation was triggered, compared
            // as a string, so the animation starts once per new prize id and not on later
            // refreshes of the same id. It is written before the animation runs, so the deferred
            // case also counts as seen.
            string playerVaris = PlayState.mainPlayer.GetPlayerVaris("JDMBM");
            if (!PlayState.mainPlayer.mCompleteMember.mCurStagePrizeID.ToString().Equals(playerVaris))
            {
                PlayState.mainPlayer.SetPlayerVaris("JDMBM", PlayState.mainPlayer.mCompleteMember.mCurStagePrizeID.ToString());
                // While LoadingUI is open the root is collapsed to zero scale and the animation
                // waits for EN_CLOSE_LOGIN_UI.
                if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().mState != UIModulesState.open)
                {
                    OpenAnimation();
                }
                else
                {
                    mRoot.transform.localScale = new Vector3(0, 0, 1);
                    mDelayOpenAnimation = true;
                }
            }
        }

        /// <summary>
        /// Fills the 1-based slot index with the reward's count, frame and icon; reward types other
        /// than the three handled leave the icon as it was.
        /// </summary>
        private void RefreshRewardItem(int index, RewardLibrary.RewardInfo rewardInfo)
        {
            CommonUtils.GetGameObject(mRoot, string.Format(mJiangLiItem, index)).SetActive(true);
            CommonUtils.GetComponent<UILabel>(mRoot, string.Format(mJiangLiItemCount, index)).text = rewardInfo.mNum.ToString();

            switch (rewardInfo.mType)
            {
                case RewardLibrary.AnyItemType.Goods:
                    //物品
                    {
                        GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(rewardInfo.mID);

                        CommonUtils.GetComponent<UISprite>(mRoot, string.Format(mJiangLiItem, index)).enabled = true;
                        // The frame comes from the goods quality cast to PinZhi, the icon from the
                        // goods config's atlas and sprite.
                        CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mRoot, string.Format(mJiangLiItem, index)), AnyItemUI.GetPinJieAltasName((PinZhi)cfg.mQuality), AnyItemUI.GetPinJieSpriteName((PinZhi)cfg.mQuality));
                        CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mRoot, string.Format(mJiangLiItemIcon, index)), cfg.mIconAtlasName, cfg.mIconSpriteName);
                    }
                    break;

                case RewardLibrary.AnyItemType.WuJiang:
                    //武将
                    {
                        // The reward id is converted to uint for the WuJiang lookup and the
                        // big-head portrait is used as the icon.
                        WuJiangPropertyCfg cfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(System.Convert.ToUInt32(rewardInfo.mID));

                        CommonUtils.GetComponent<UISprite>(mRoot, string.Format(mJiangLiItem, index)).enabled = true;
                        CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mRoot, string.Format(mJiangLiItem, index)), AnyItemUI.GetPinJieAltasName(cfg.mPinZhi), AnyItemUI.GetPinJieSpriteName(cfg.mPinZhi));
                        CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mRoot, string.Format(mJiangLiItemIcon, index)), cfg.uBigHeadAtalsName, cfg.uBigHeadSpriteName);
                    }
                    break;

                case RewardLibrary.AnyItemType.DaiBi:
                    //代币
                    {
                        // Currency ids 1 to 5 each get a fixed sprite and pixel size; any other id
                        // keeps whatever sprite the icon already had.
                        UISprite icon = CommonUtils.GetComponent<UISprite>(mRoot, string.Format(mJiangLiItemIcon, index));
                        switch (System.Convert.ToInt32(rewardInfo.mID))
                        {
                            case 1:
                                CommonUtils.SetIcon(icon, "JiChuTuBiao", "TY_jinbi");
                                icon.width = 22;
                                icon.height = 23;
                                break;

                            case 2:
                                CommonUtils.SetIcon(icon, "JiChuTuBiao2", "TY_zuanshi");
                                icon.width = 22;
                                icon.height = 17;
                                break;

                            case 3:
                                CommonUtils.SetIcon(icon, "JiChuTuBiao2", "TY_bangzuan");
                                icon.width = 22;
                                icon.height = 17;
                                break;

                            case 4:
                                CommonUtils.SetIcon(icon, "JiChuTuBiao", "GK_miaobiantili");
                                icon.width = 17;
                                icon.height = 22;
                                break;

                            case 5:
                                CommonUtils.SetIcon(icon, "JiChuTuBiao", "TY_suipian");
                                icon.width = 22;
                                icon.height = 22;
                                break;
                        }
                    }
                    break;

                default:
                    break;
            }
        }

        private void ItemOnPress(GameObject obj, bool state)
		{
            // A parent named "Item2" yields 2, used as index-1 into the reward list. The list is
            // fetched again from the config, so it matches what Refresh shows as long as the prize
            // id has not changed.
            int index = System.Convert.ToInt32(obj.transform.parent.gameObject.name.Replace("Item", ""));

            StagePrizeCfg stagePrizeCfg = Singleton<StagePrizeCfgMgr>.GetSingleton().GetStagePrizeCfg(PlayState.mainPlayer.mCompleteMember.mCurStagePrizeID);
            RewardLibrary.RewardInfo rewardInfo = Singleton<RewardLibrary>.GetSingleton().GetAllRewardInfo(stagePrizeCfg.mRewardID)[index-1];

            // Press shows a tooltip at the mouse position and release hides the same tooltip; any
            // type other than Goods and DaiBi is treated as WuJiang and shows its name coloured by
            // quality.
            if (RewardLibrary.AnyItemType.Goods == rewardInfo.mType)
            {
                // 物品
			    if (state)
			    {
                    Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Show(rewardInfo.mID, new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                }
			    else
			    {
				    Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                }
            }
            else if (RewardLibrary.AnyItemType.DaiBi == rewardInfo.mType)
            {
                // 代币
                if (state)
                {
                    Singleton<UIModulesManager>.GetSingleton().HuoBiTooltip.Show(rewardInfo.mID, new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                }
                else
                {
                    Singleton<UIModulesManager>.GetSingleton().HuoBiTooltip.Hide();
                }
            }
            else
            {
                if (state)
                {
                    WuJiangPropertyCfg propertyCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(System.Convert.ToUInt32(rewardInfo.mID));
                    Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(CommonUtils.QualityTextColor(propertyCfg.strName, propertyCfg.mPinZhi), new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                }
			    else
			    {
				    Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
                }
            }
        }

        void GetOnClick(GameObject obj)
        {
            // Sends the claim request with no payload and leaves the panel unchanged; the reply
            // arrives as EN_RequestGetStagePrize_Ret, and the panel is redrawn only when
            // EN_UpdateStagePrizeInfo arrives.
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestGetStagePrize, null);
        }
        
        private void CloseOnClick(GameObject obj)
        {
            mRoot.SetActive(false);
        }

        //事件通知函数
        bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                case EEventName.EN_UpdateStagePrizeInfo:
                    {
                        Refresh();
                    }
                    break;

                case EEventName.EN_RequestGetStagePrize_Ret:
                    {
                        // The "info" parameter is cast with as to CCMsgOpenBaoXiang_Ret and handed
                        // to ShowRewardCommon to display what was granted.
                        CCMsgOpenBaoXiang_Ret ret = evt.GetParam("info") as CCMsgOpenBaoXiang_Ret;
                        CommonUtils.ShowRewardCommon(ret);
                    }
                    break;

                case EEventName.EN_CLOSE_LOGIN_UI:
                    {
                        if (mDelayOpenAnimation)
                        {
                            mDelayOpenAnimation = false;
                            OpenAnimation();
                        }
                    }
                    break;
            }
            // Returns true for every event, handled or not.
            return true;
        }

        private void OpenAnimation()
        {
            // Scale goes to zero first so the panel does not show at full size before the tween
            // starts; an existing TweenScale is destroyed immediately so the new one is the only
            // tween and plays from zero.
            mRoot.transform.localScale = new Vector3(0, 0, 1);
            TweenScale tween = mRoot.GetComponent<TweenScale>();
            if (null != tween)
            {
                GameObject.DestroyImmediate(tween);
            }

            tween = mRoot.AddComponent<TweenScale>(); 
            tween.from = new Vector3(0, 0, 1); 
            tween.to = new Vector3(1, 1, 1); 
            tween.style = UITweener.Style.Once; 
            tween.duration = 0.5f; 

            // The middle key at time about 0.49 has value about 1.18, above the end value 1, so
            // the scale overshoots and then settles at 1 within the 0.5 second duration.
            Keyframe[] keyframes = new Keyframe[3]; 
            keyframes[0] = new Keyframe(0, 0, 0, 1); 
            keyframes[1] = new Keyframe(0.4948464F, 1.175875F, 1.000166F, 1.000166F); 
            keyframes[2] = new Keyframe(1, 1, 1, 0); 
            tween.animationCurve = new AnimationCurve(keyframes); 
        }
    }
}
