/*
 * Describes one reward or item slot as plain data, fills it from config tables by item type, pools
 * these objects, and draws one onto an NGUI widget. FillData looks up name, quality and icon for a
 * type and ID. AnyItemUI.Refresh then copies only the fields that were set onto child widgets
 * found by path under its root, and binds press and click wrappers that read the current info when
 * they fire. AnyItemInfoManager hands out pooled infos and resets each one when it comes back, so
 * a holder must stop using an info once it returns it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
	// 复用前先Reset一下
	public class AnyItemInfo
	{	
		/// <summary>
		/// Chooses which table FillData reads, which title ShowPromptText uses and which tooltip
		/// ItemOnPress opens.
		/// </summary>
		public RewardLibrary.AnyItemType mType;
		public string mID;					// 物品的ID， 各种表格中定义的ID
		public string mName;
		public string mTipsName;
		/// <summary>
		/// -1 means no count, and Refresh then leaves the Num label as it was.
		/// </summary>
		public int mNum = -1;
		public NetProto.PinZhi mPinZhi;
		/// <summary>
		/// Icon[0] is the atlas name and Icon[1] the sprite name; Refresh sets the icon only when
		/// both are non-null.
		/// </summary>
		public string[] Icon = new string[2];
		public bool mIsBoss;
		/// <summary>
		/// -1 means no star count; any other value is written to the Star/Label child.
		/// </summary>
		public int mStarCount = -1;
		public int mDelayFrameCount = 2; 	// 延迟贴图图片的帧数
		public bool mIsSuiPian;
		public RewardLibrary.AnyItemEffect mIsEffect;
		public bool mShouCi;
		public bool mMaxStar;
		public UIEventListener.VoidDelegate mOnClick;
		/// <summary>
		/// When true, pressing the slot shows the default tooltip for its type; mOnPress still runs
		/// afterwards either way.
		/// </summary>
		public bool mDefaultOnPressEnable = true;
		public UIEventListener.BoolDelegate mOnPress; 
		/// <summary>
		/// Passed unchanged to UIButtonDelayMgr.Bind.
		/// </summary>
		public int mButtonType;

		/// <summary>
		/// Restores every field to its declared default. A new Icon array is allocated, so an array
		/// someone read earlier is not cleared under them.
		/// </summary>
		public void Reset()
		{
			mType = RewardLibrary.AnyItemType.None;
			mID = null;
			mName = null;
			mTipsName = null;
			mNum = -1;
			mPinZhi = NetProto.PinZhi.None;
			Icon = new string[2];
			mIsBoss = false;
			mStarCount = -1;
			mDelayFrameCount = 2;
			mIsSuiPian = false;
			mIsEffect = RewardLibrary.AnyItemEffect.None;
			mShouCi = false;
			mMaxStar = false;
			mOnClick = null;
			mDefaultOnPressEnable = true;
			mOnPress = null;
			mButtonType = 0;
		} 

		/// <summary>
		/// Sets type, ID and count, then fills name, tooltip name, quality and icon from the table
		/// for that type. Types with no branch here, such as Monster or NoTips, keep whatever the
		/// other fields already held.
		/// </summary>
		public void FillData(RewardLibrary.AnyItemType type,string Id,int Num)
		{
			mType = type;
			mID = Id;
			mNum = Num;
            if (RewardLibrary.AnyItemType.WuJiang == type)
            {
                // Here the ID must be numeric text, because it is converted to uint to key the
                // general table.
                WuJiangPropertyCfg cfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(System.Convert.ToUInt32(Id));
                mName = cfg.strName;
                mTipsName = cfg.strName;
                mPinZhi = cfg.mPinZhi;
                Icon[0] = cfg.uBigHeadAtalsName;
                Icon[1] = cfg.uBigHeadSpriteName;
            }
            else if (RewardLibrary.AnyItemType.Goods == type)
            {
                GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(Id);
				mName = cfg.mDisplayName;
				mTipsName = cfg.mDisplayName;
				mPinZhi = (NetProto.PinZhi)cfg.mQuality;
                Icon[0] = cfg.mIconAtlasName;
                Icon[1] = cfg.mIconSpriteName;
                // The slot is marked as a fragment only for the two fragment goods attributes;
                // Refresh shows the Fragment child from this flag.
                mIsSuiPian = (cfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN || cfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN);
            }
            else if (RewardLibrary.AnyItemType.JinYan == type)
            {
				// Experience has no table row: its name comes from the string table and its
				// quality is fixed at Purple.
				mName = StrTable.getStr(100075U);
				mTipsName = mName;
				mPinZhi = NetProto.PinZhi.Purple;

                Icon[0] = Singleton<PublicIconPropertyCfg>.GetSingleton().mEXPIconName[0];
                Icon[1] = Singleton<PublicIconPropertyCfg>.GetSingleton().mEXPIconName[1];
            }
            else if (RewardLibrary.AnyItemType.DaiBi == type)
            {
                // For currency the ID string holds the numeric MoneyType value, which is parsed
                // and cast.
                PublicEnum.MoneyType money = (PublicEnum.MoneyType)(System.Convert.ToInt32(Id));
                HuoBiList cfg = Singleton<HuoBiListMgr>.GetSingleton().GetInfo(money);
                mName = cfg.StrName;
                mTipsName = mName;
                mPinZhi = (NetProto.PinZhi)cfg.mPinZhi;
                Icon[0] = cfg.mIconAtlasName;
                Icon[1] = cfg.mIconSpriteName;
            }
            else if (RewardLibrary.AnyItemType.TXKuang == type)
            {
                // A head frame shows a fixed name but uses the frame's description as its tooltip
                // text.
                HeadFrameCfg cfg = Singleton<HeadFrameMgr>.GetSingleton().GetHeadFrameCfg(int.Parse(mID));
                mName = StrTable.getStr(101237U);
                mTipsName = cfg.mDes;
                mPinZhi = NetProto.PinZhi.Purple;

                Icon[0] = cfg.mIconAtlasName;
                Icon[1] = cfg.mIconSpriteName;
            }
		}

		/// <summary>
		/// Picks a title by type, and for currency by money kind. Currency kinds other than the
		/// four checked leave the title empty. It then posts a short-prompt message built from the
		/// title, the quality-coloured tooltip name and the coloured count.
		/// </summary>
		public void ShowPromptText()
		{
			string title = "";
			switch (mType)
			{
                case RewardLibrary.AnyItemType.WuJiang:
                    title = StrTable.getStr(100179U);
                    break;
                case RewardLibrary.AnyItemType.Goods:
                    title = StrTable.getStr(101238U);
                    break;
                case RewardLibrary.AnyItemType.DaiBi:
                    {
                        PublicEnum.MoneyType money = (PublicEnum.MoneyType)(System.Convert.ToInt32(mID));
                        if (PublicEnum.MoneyType.MT_JinBi == money)
                        {
                            title = StrTable.getStr(100048U);
                        }
                        else if (PublicEnum.MoneyType.MT_BlueDiamond == money)
                        {
                            title = StrTable.getStr(101239U);
                        }
						else if (PublicEnum.MoneyType.MT_RedDiamond == money)
						{
							title = StrTable.getStr(101240U);
						}
                        else if (PublicEnum.MoneyType.MT_TILI == money)
                        {
                            title = StrTable.getStr(100049U);
                        }
                    }
                    break;
                case RewardLibrary.AnyItemType.JinYan:
                    title = StrTable.getStr(100075U);
                    break;
                case RewardLibrary.AnyItemType.TXKuang:
                    title = StrTable.getStr(101237U);
                    break;
                default: break;
			}
			// Nothing is shown from here; the message travels as the "MSG" parameter of an event
			// posted through the shared EventManager.
			Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
			evt.AddParam("MSG", string.Format(StrTable.getStr(101241U), title, CommonUtils.QualityTextColor(mTipsName, mPinZhi),CommonUtils.CountColorText(mNum)));
			Singleton<EventManager>.GetSingleton().PostEvent(evt);
		}
	};

    /// <summary>
    /// Pool of AnyItemInfo objects, seeded with 20 and refilled 20 at a time whenever it runs
    /// empty.
    /// </summary>
    public class AnyItemInfoManager : Singleton<AnyItemInfoManager>
    {
        List<AnyItemInfo> mUnUseAnyItemInfo = new List<AnyItemInfo>();

        public AnyItemInfoManager()
        {
            for (int i = 0; i < 20;++i )
            {
                mUnUseAnyItemInfo.Add(new AnyItemInfo());
            }
        }

        /// <summary>
        /// Always takes the first free entry. When the pool is empty it first adds 20 new ones, so
        /// the 21st call with no returns allocates a second batch.
        /// </summary>
        public AnyItemInfo CreateAnyItemInfo()
        {
            if (mUnUseAnyItemInfo.Count == 0)
            {
                for (int i = 0; i < 20; ++i)
                {
                    mUnUseAnyItemInfo.Add(new AnyItemInfo());
                }
            }

            AnyItemInfo anyItemInfo = mUnUseAnyItemInfo[0];
            // RemoveAt(0) shifts every remaining entry down, and that cost is paid on each call.
            mUnUseAnyItemInfo.RemoveAt(0);

            return anyItemInfo;
        }

        /// <summary>
        /// The info is reset before it rejoins the pool, so the next CreateAnyItemInfo caller gets
        /// default fields.
        /// </summary>
        public void DeleteAnyItemInfo(AnyItemInfo anyItemInfo)
        {
            anyItemInfo.Reset();
            mUnUseAnyItemInfo.Add(anyItemInfo);
        }
    }
    /// <summary>
    /// Wraps one item slot widget. Child paths are looked up under mRoot, and where the code
    /// checks, missing children are skipped.
    /// </summary>
    public class AnyItemUI : SubBaseUI
    {
        /// <summary>
        /// Kept so the bound handlers read the latest info when they fire. Destory and
        /// Refresh(null) set it to null, and the handlers then do nothing.
        /// </summary>
        public AnyItemInfo mAynItemInfo;

        /// <summary>
        /// Child paths under the slot root used by Refresh and Destory.
        /// </summary>
        private static string mIcon = "Icon";
        private static string mNum = "Num";
        private static string mName = "Name";
        private static string mStar = "Star/Label";
        private static string mFragment = "Fragment";
        private static string mEffect = "Effect";
        private static string mShouCi = "First";
        private static string mMaxStar = "Max";

        public AnyItemUI(BaseUI baseUI, GameObject root, AnyItemInfo itemInfo = null) : base(baseUI, root)
        {
            Refresh(itemInfo);
        }

        /// <summary>
        /// If the UnionTaskUI module is open and the Effect child holds a particle instance, the
        /// instance goes back to the particle pool and is unhooked before base teardown.
        /// </summary>
        public override void Destory()
        {
            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionTaskUI>().mState == UIModulesState.open && CommonUtils.GetTransform(mRoot, mEffect) != null && CommonUtils.GetComponent<NGUIParticle>(mRoot, mEffect).mInstance != null)
            {
                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(CommonUtils.GetComponent<NGUIParticle>(mRoot, mEffect).mInstance);
                CommonUtils.GetComponent<NGUIParticle>(mRoot, mEffect).UnHandleMatche();
            }
            mAynItemInfo = null;
            base.Destory();
        }

        /// <summary>
        /// Applies only what the info marks as set: the quality frame when not None, the icon when
        /// both names exist, the count when not -1, the name when non-null, and the stars when not
        /// -1. Fragment and first-time markers are always set to the info's flags. Any field left
        /// unset keeps the widget's old content when a root is refreshed with a different info.
        /// </summary>
        public void Refresh(AnyItemInfo itemInfo)
        {
            mAynItemInfo = itemInfo;
            if (itemInfo == null)
                return;
            if (mAynItemInfo.mPinZhi != NetProto.PinZhi.None)
            { //刷品阶
				// The frame sprite goes on the root's own UISprite, with atlas and sprite chosen
				// by quality.
				CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mRoot), GetPinJieAltasName(mAynItemInfo.mPinZhi), GetPinJieSpriteName(mAynItemInfo.mPinZhi));
            }

            if (mAynItemInfo.Icon[0] != null && mAynItemInfo.Icon[1] != null)
            {
                // The icon is queued through the delay command manager for mDelayFrameCount
                // frames, so it can appear a few frames after Refresh returns.
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(mBaseUI, CommonUtils.GetComponent<UISprite>(mRoot, mIcon), mAynItemInfo.Icon[0], mAynItemInfo.Icon[1],mAynItemInfo.mDelayFrameCount);
            }
            if (mAynItemInfo.mNum != -1)
            { //刷数量
                // EXNum shortens counts of 1000 and above.
                CommonUtils.GetComponent<UILabel>(mRoot, mNum).text = string.Format("{0}", EXNum(mAynItemInfo.mNum));
            }
            if (mAynItemInfo.mName != null)
            { //如果有名字
                GameObject nameObj = CommonUtils.GetGameObject(mRoot,mName);
                if (null != nameObj)
                {
                    CommonUtils.GetComponent<UILabel>(mRoot, mName).text = CommonUtils.QualityTextColor(mAynItemInfo.mName, mAynItemInfo.mPinZhi);
                }
            }
            GameObject fragmentObj = CommonUtils.GetGameObject(mRoot,mFragment);
            if (null != fragmentObj)
            {
                fragmentObj.SetActive(itemInfo.mIsSuiPian);
            }
            if (mAynItemInfo.mIsEffect != RewardLibrary.AnyItemEffect.None)
            {
                switch (mAynItemInfo.mIsEffect)
                {
                    case RewardLibrary.AnyItemEffect.UnionTaskExt:
                        {
                            // Any existing particle instance is returned to the pool first, so
                            // repeated refreshes don't stack effects.
                            if (CommonUtils.GetComponent<NGUIParticle>(mRoot, mEffect).mInstance != null)
                            {
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(CommonUtils.GetComponent<NGUIParticle>(mRoot, mEffect).mInstance);
                                CommonUtils.GetComponent<NGUIParticle>(mRoot, mEffect).UnHandleMatche();                   
                            }
                            CommonUtils.GetComponent<NGUIParticle>(mRoot, mEffect).HandleMatche(Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_lw_jingzhuang", false).ParticleGO);
                            // The new effect is scaled to 0.9 in X and Y.
                            CommonUtils.GetComponent<NGUIParticle>(mRoot, mEffect).mInstance.transform.localScale = new Vector3(0.9f, 0.9f, 1.0f);
                        }
                        break;
                    default:
                        break;
                }
            }
            // Binding happens when the default tooltip is on or either callback exists. The bound
            // methods are the wrappers below, so a later Refresh changes their behaviour without
            // rebinding.
            if (mAynItemInfo.mDefaultOnPressEnable || mAynItemInfo.mOnPress != null || mAynItemInfo.mOnClick != null)
            {
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, mRoot, mAynItemInfo.mButtonType,
                new UIEventListener.VoidDelegate[] { this.ItemOnClick }, new UIEventListener.BoolDelegate[] { this.ItemOnPress });
            }

           

            if (-1 != mAynItemInfo.mStarCount)
            {
				GameObject objStar = CommonUtils.GetGameObject(mRoot, mStar);
				if (null != objStar)
				{
					objStar.GetComponent<UILabel>().text = mAynItemInfo.mStarCount.ToString();
				}
            }

            GameObject objShouCi = CommonUtils.GetGameObject(mRoot, mShouCi);
            if (null != objShouCi)
            {
                objShouCi.SetActive(mAynItemInfo.mShouCi);
            }

            // For max-star items the Max marker is shown and the icon tinted dark grey (0.16) when
            // there is no effect, or white with UnionTaskExt.
            if (mAynItemInfo.mMaxStar)
            {
                GameObject maxStar = CommonUtils.GetGameObject(mRoot, mMaxStar);
                UISprite icon = CommonUtils.GetComponent<UISprite>(mRoot, mIcon);
                if (null != maxStar)
                {
                    maxStar.SetActive(mAynItemInfo.mMaxStar);
                }
                if (null != icon)
                {
                    if (mAynItemInfo.mIsEffect == RewardLibrary.AnyItemEffect.None)
                        icon.color = new Color(0.16f, 0.16f, 0.16f);
                    else if (mAynItemInfo.mIsEffect == RewardLibrary.AnyItemEffect.UnionTaskExt)
                        icon.color = new Color(1, 1, 1);
                }
            }


        }

        /// <summary>
        /// Counts below 1000 print as they are, so 999 gives "999"; 1500 passes 1.5f to the
        /// string-table format.
        /// </summary>
        private string EXNum(int count)
        {
            if (count < 1000)
            {
                return count.ToString();
            }
            else
            {
                return string.Format(StrTable.getStr(100809U), count/1000.0f);
            }
        }
        /// <summary>
        /// Forwards a click to the info's callback only when one is set.
        /// </summary>
        private void ItemOnClick(GameObject obj)
        {
            if (mAynItemInfo != null && mAynItemInfo.mOnClick != null)
            {
                mAynItemInfo.mOnClick(obj);
            }
        }

        /// <summary>
        /// Shows the tooltip on press and hides it on release, at the pointer position. Goods,
        /// Monster and currency use their own tooltips keyed by mID, NoTips shows nothing, and any
        /// other type shows the quality-coloured tooltip name. The custom mOnPress runs afterwards
        /// whether or not the default is on.
        /// </summary>
        private void ItemOnPress(GameObject obj, bool state)
        {
            if (mAynItemInfo != null && mAynItemInfo.mDefaultOnPressEnable)
            {
                if (RewardLibrary.AnyItemType.Goods == mAynItemInfo.mType)
                {
                    if (state)
                    {
                        Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Show(mAynItemInfo.mID, new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                    }
                    else
                    {
                        Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                    }
                }
                else if (RewardLibrary.AnyItemType.Monster == mAynItemInfo.mType)
                {
                    if (state)
                    {
                        Singleton<UIModulesManager>.GetSingleton().GuaiWuTooltip.Show(mAynItemInfo.mID, new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                    }
                    else
                    {
                        Singleton<UIModulesManager>.GetSingleton().GuaiWuTooltip.Hide();
                    }
                }
                else if (RewardLibrary.AnyItemType.NoTips == mAynItemInfo.mType)
                {

                }
                else if (RewardLibrary.AnyItemType.DaiBi == mAynItemInfo.mType)
                {
                    if (state)
                    {
						Singleton<UIModulesManager>.GetSingleton().HuoBiTooltip.Show(mAynItemInfo.mID, new Vector2(Input.mousePosition.x, Input.mousePosition.y));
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
                        Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(CommonUtils.QualityTextColor(mAynItemInfo.mTipsName, mAynItemInfo.mPinZhi), new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                    }
                    else
                    {
                        Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
                    }
                }
            }

            if (mAynItemInfo != null && mAynItemInfo.mOnPress != null)
            {
                mAynItemInfo.mOnPress(obj, state);
            }
        }

        /// <summary>
        /// Maps quality to a frame sprite; any unlisted value, None included, gets the same sprite
        /// as White.
        /// </summary>
        public static string GetPinJieSpriteName(NetProto.PinZhi pinzhi)
        {
            if (NetProto.PinZhi.White == pinzhi)
            {
                return "TY_pinzhikuang01";
            }
            else if (NetProto.PinZhi.Green == pinzhi)
            {
                return "TY_pinzhikuang05";
            }
            else if (NetProto.PinZhi.Blue == pinzhi)
            {
                return "TY_pinzhikuang02";
            }
            else if (NetProto.PinZhi.Purple == pinzhi)
            {
                return "TY_pinzhikuang03";
            }
            else if (NetProto.PinZhi.Golden == pinzhi)
            {
                return "TY_pinzhikuang04";
            }
            else if (NetProto.PinZhi.Red == pinzhi)
            {
                return "TY_pinzhikuang07";
            }
            return "TY_pinzhikuang01";
        }

        /// <summary>
        /// Red frames come from a separate atlas, and all other qualities share the base atlas.
        /// </summary>
        public static string GetPinJieAltasName(NetProto.PinZhi pinzhi)
        {
            if (NetProto.PinZhi.Red == pinzhi)
            {
                return "JiChuTuBiao6";
            }
            return "JiChuTuBiao";
        }
    }
}
