/*
 * Drives one pre-placed slot in a chest award display, chosen by a numeric id under a parent
 * object. The constructor only locates the slot and its TweenScale. SetActive shows the slot,
 * replays the scale tween, hooks the press handler, caches the child widgets and fills them
 * according to mItemType. Because Refresh writes to those cached widgets, it can only run after
 * SetActive, which calls it for the Award type. Award slots take their content from mAwardInfo as
 * either a role or an item, and role slots are registered in BagUISystem.mWuJiangZhanShiItems.
 * Destroy turns the star nodes off, unhooks the press handler, hides the slot and drops every
 * reference.
 */
using UnityEngine;
namespace PridaTec
{
    public class BagBaoXiangItem
    {
        internal static string mItemPrefabName = "BagSystemBaoWuItem";

        private static string mItemIconName = "Icon";
        private static string mItemCountName = "Count";
        private static string mItemSuiPianIconName = "SuiPianIcon";
        private static string mItemXinJiName = "XinJi";

        /// <summary>
        /// The slot root is the child named after the id, and mBagItem is the grandchild with the
        /// same name: id 3 gives "3" and "3/3".
        /// </summary>
        public GameObject mBagItemRoot = null;
        public GameObject mBagItem = null;
        public UISprite mItemIcon = null;
        public UISprite mTouXiangIcon = null;
        public UISprite mPinZhiTexture = null;
        public GameObject mItemSuiPianIcon = null;
        private UILabel mItemCountLabel = null;

        public NetProto.CCMsgDrawBaoXiangAwrad mAwardInfo = null;

        public GameObject mGaoPingZhiZhuangBeiXiaoGuoGO = null;
        public GameObject mSanXingXiaoGuoGO = null;
        private static string mTouXiang = "TouXiang";
        private static string mGaoPingZhiZhuangBeiXiaoGuo = "GaoPingZhiZhuangBeiXiaoGuo";
        private static string mSanXingXiaoGuo = "SanXingXiaoGuo";
        public BaoXiangItemType mItemType = BaoXiangItemType.Wnsp;
        public TweenScale mTweenScale = null;

        /// <summary>
        /// The amount shown by the fixed-icon types. Award slots show the count from mAwardInfo
        /// instead.
        /// </summary>
        public int mCount = 0;
        /// <summary>
        /// Recorded by Refresh and read by Destroy to choose how many star nodes to switch off.
        /// </summary>
        public bool mIsWuJiang = false;

        public BagBaoXiangItem(GameObject parent, int id,BaoXiangItemType itemType,int count, NetProto.CCMsgDrawBaoXiangAwrad awrad = null)
        {
            // The slot nodes must already exist under parent. Nothing is instantiated here.
            mBagItemRoot = parent.transform.FindChild(id.ToString()).gameObject;
            mBagItem = parent.transform.FindChild(id.ToString() + "/" + id.ToString()).gameObject;
            mItemType = itemType;
            mAwardInfo = awrad;
            mCount = count;
            // SetActive restarts this tween, so the item node must carry a TweenScale component.
            mTweenScale = mBagItem.GetComponent<TweenScale>() as TweenScale;
        }

        /// <summary>
        /// Only jieDuan, star, count, isWuJiang, isSuiPian and the two icon names are read. The
        /// mPinZhiTexture, mItemIcon, mTouXiangIcon, mItemCountLabel and mItemSuiPianIcon fields
        /// must already be cached by SetActive.
        /// </summary>
        public void Refresh(uint jieDuan, int star, string name, int count, bool isWuJiang, PublicEnum.EGoodsPropertyType isSuiPian, bool isEquip, string iconAtlas, string iconSprite)
        {
            mIsWuJiang = isWuJiang;
            CommonUtils.SetGoodsQualityIcon(mPinZhiTexture, jieDuan);
            // Exactly one of the head icon or the item icon stays active, and the chosen one gets
            // the given atlas and sprite.
            if (isWuJiang)
            {
                mTouXiangIcon.gameObject.SetActive(true);
                mItemIcon.gameObject.SetActive(false);
                CommonUtils.SetIcon(mTouXiangIcon, iconAtlas, iconSprite);
            }
            else
            {
                mTouXiangIcon.gameObject.SetActive(false);
                mItemIcon.gameObject.SetActive(true);
                CommonUtils.SetIcon(mItemIcon, iconAtlas, iconSprite);
            }
            if (!isWuJiang)
            {
                // Stars are only switched on here. For non-role slots, star 3 enables XinJi/1 to
                // XinJi/3. Nothing here hides extra stars; Destroy resets them.
                for (int i = 1; i <= star; i++)
                {
                    mBagItem.transform.FindChild(mItemXinJiName + "/" + i.ToString()).gameObject.SetActive(true);
                }
            }
            else
            {
                // For roles, the number of star nodes comes from GetStarViewCount(star), and each
                // node's sprite is set by UpdateWuJiangStarIcon before it is shown.
                int starCount = WuJiangUpStarProperty.GetStarViewCount(star);
                for (int i = 1; i <= starCount; i++)
                {
                    WuJiangUpStarProperty.UpdateWuJiangStarIcon(star, i, mBagItem.transform.Find(mItemXinJiName + "/" + i.ToString()).gameObject.GetComponent<UISprite>());
                    mBagItem.transform.FindChild(mItemXinJiName + "/" + i.ToString()).gameObject.SetActive(true);
                }
            }

            // When count is 0 or less, the label keeps whatever text it already had.
            if (count > 0)
            {
                mItemCountLabel.text = count.ToString();
                // A role award passes count 1 with EPT_NONE, so the label is set to "1" and then
                // blanked.
                if (isSuiPian == PublicEnum.EGoodsPropertyType.EPT_NONE && isWuJiang)
                {
                    mItemCountLabel.text = "";
                }

            }
            // The fragment marker is turned on only for EPT_WUJIANG_SUIPIAN. It is turned off
            // again only in Destroy.
            if (PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN == isSuiPian)
            {
                CommonUtils.SetIcon(mItemSuiPianIcon.GetComponent<UISprite>(), "JiChuTuBiao_New_1", "jslb_linghunshi");
                mItemSuiPianIcon.SetActive(true);
            }
        }

        public void SetActive()
        {
            mBagItemRoot.SetActive(true);
            mTweenScale.ResetToBeginning();
            mTweenScale.PlayForward();
            // Each call adds one more press subscription, and Destroy removes one, so SetActive
            // and Destroy are meant to come in pairs.
            UIEventListener.Get(mBagItem).onPress += AwardOnPress;
            mItemIcon = mBagItem.transform.FindChild(mItemIconName).gameObject.GetComponent<UISprite>();
            mTouXiangIcon = mBagItem.transform.FindChild(mTouXiang).gameObject.GetComponent<UISprite>();
            mPinZhiTexture = mBagItem.GetComponent<UISprite>();
            mItemCountLabel = mBagItem.transform.FindChild(mItemCountName).gameObject.GetComponent<UILabel>();
            mItemSuiPianIcon = mBagItem.transform.Find(mItemSuiPianIconName).gameObject;
            mGaoPingZhiZhuangBeiXiaoGuoGO = mBagItem.transform.Find(mGaoPingZhiZhuangBeiXiaoGuo).gameObject;
            // Both effect objects start hidden every time the slot is shown.
            mGaoPingZhiZhuangBeiXiaoGuoGO.SetActive(false);
            mSanXingXiaoGuoGO = mBagItem.transform.Find(mSanXingXiaoGuo).gameObject;
            mSanXingXiaoGuoGO.SetActive(false);

            string iconAtlasName = null;
            string iconSpriteName = null;
            // The fixed-icon cases differ only in which config array supplies the icon, read as
            // atlas at index 0 and sprite at index 1, and in the quality value passed. JinBi,
            // YingPo, ZuanShi and mofachen pass 4, while TiLi and Wnsp pass 3. Each case shows
            // mCount and switches to the item icon.
            switch (mItemType)
            {
                case BaoXiangItemType.JinBi:
                    {
                        iconAtlasName = PublicIconPropertyCfg.GetSingleton().mGoldIconName[0];
                        iconSpriteName = PublicIconPropertyCfg.GetSingleton().mGoldIconName[1];
                        mItemCountLabel.text = mCount.ToString();
                        CommonUtils.SetGoodsQualityIcon(mPinZhiTexture, 4);
                        CommonUtils.SetIcon(mItemIcon, iconAtlasName, iconSpriteName);
                        mTouXiangIcon.gameObject.SetActive(false);
                        mItemIcon.gameObject.SetActive(true);
                    }
                    break;
                case BaoXiangItemType.TiLi:
                    {
                        iconAtlasName = PublicIconPropertyCfg.GetSingleton().mTiliItem[0];
                        iconSpriteName = PublicIconPropertyCfg.GetSingleton().mTiliItem[1];
                        mItemCountLabel.text = mCount.ToString();
                        CommonUtils.SetGoodsQualityIcon(mPinZhiTexture, 3);
                        CommonUtils.SetIcon(mItemIcon, iconAtlasName, iconSpriteName);
                        mTouXiangIcon.gameObject.SetActive(false);
                        mItemIcon.gameObject.SetActive(true);
                    }
                    break;
                case BaoXiangItemType.Wnsp:
                    {
                        iconAtlasName = PublicIconPropertyCfg.GetSingleton().mWeaponResolveIconDataName[0];
                        iconSpriteName = PublicIconPropertyCfg.GetSingleton().mWeaponResolveIconDataName[1];
                        mItemCountLabel.text = mCount.ToString();
                        CommonUtils.SetGoodsQualityIcon(mPinZhiTexture, 3);
                        CommonUtils.SetIcon(mItemIcon, iconAtlasName, iconSpriteName);
                        mTouXiangIcon.gameObject.SetActive(false);
                        mItemIcon.gameObject.SetActive(true);
                    }
                    break;
                case BaoXiangItemType.YingPo:
                    {
                        iconAtlasName = PublicIconPropertyCfg.GetSingleton().mYinPoIconName[0];
                        iconSpriteName = PublicIconPropertyCfg.GetSingleton().mYinPoIconName[1];
                        mItemCountLabel.text = mCount.ToString();
                        CommonUtils.SetGoodsQualityIcon(mPinZhiTexture, 4);
                        CommonUtils.SetIcon(mItemIcon, iconAtlasName, iconSpriteName);
                        mTouXiangIcon.gameObject.SetActive(false);
                        mItemIcon.gameObject.SetActive(true);
                    }
                    break;
                case BaoXiangItemType.ZuanShi:
                    {
                        iconAtlasName = PublicIconPropertyCfg.GetSingleton().mLanZhuanIconName[0];
                        iconSpriteName = PublicIconPropertyCfg.GetSingleton().mLanZhuanIconName[1];
                        CommonUtils.SetGoodsQualityIcon(mPinZhiTexture, 4);
                        mItemCountLabel.text = mCount.ToString();
                        CommonUtils.SetIcon(mItemIcon, iconAtlasName, iconSpriteName);
                        mTouXiangIcon.gameObject.SetActive(false);
                        mItemIcon.gameObject.SetActive(true);
                    }
                    break;
                case BaoXiangItemType.mofachen:
                    {
                        iconAtlasName = PublicIconPropertyCfg.GetSingleton().mMoFaChenName[0];
                        iconSpriteName = PublicIconPropertyCfg.GetSingleton().mMoFaChenName[1];
                        CommonUtils.SetGoodsQualityIcon(mPinZhiTexture, 4);
                        mItemCountLabel.text = mCount.ToString();
                        CommonUtils.SetIcon(mItemIcon, iconAtlasName, iconSpriteName);
                        mTouXiangIcon.gameObject.SetActive(false);
                        mItemIcon.gameObject.SetActive(true);
                    }
                    break;
                case BaoXiangItemType.Award:
                    {
                        // With no award data, the widgets keep their prefab state and no content
                        // is filled in.
                        if (mAwardInfo == null)
                        {
                            return;
                        }
                        switch (mAwardInfo.type)
                        {
                            case (int)PublicEnum.EBAXType.mOwnRole:
                                {
                                    // The role is looked up by the award's index on the main
                                    // player, and a missing role is reported through
                                    // Debug.LogException.
                                    WuJiangInfo wuJiangInfo = PlayState.mainPlayer.GetWuJiangDataByID(mAwardInfo.roles.index);
                                    if (wuJiangInfo == null)
                                    {
                                        System.Exception err = new System.Exception("can't find WuJiang,index : " + mAwardInfo.roles.index);
                                        Debug.LogException(err);
                                    }
                                    // Registers this slot in BagUISystem's list of role slots.
                                    BagUISystem.mWuJiangZhanShiItems.Add(this);
                                    // Passes quality 1, count 1, EPT_NONE and isWuJiang true, so
                                    // the head icon is shown, the role's stars are drawn and the
                                    // count label ends up empty.
                                    Refresh(1, wuJiangInfo.Stars, wuJiangInfo.WuJiangCfg.strName, 1, true, PublicEnum.EGoodsPropertyType.EPT_NONE, false, wuJiangInfo.WuJiangCfg.uBigHeadAtalsName, wuJiangInfo.WuJiangCfg.uBigHeadSpriteName);
                                }
                                break;
                            case (int)PublicEnum.EBAXType.mOwnItem:
                                {
                                    MainPlayerGoodsInfo mainPlayerGoodsInfo = null; ;
                                    if (mainPlayerGoodsInfo == null)
                                    {
                                        System.Exception err = new System.Exception("mGoodsList can't find: " + mAwardInfo.items.oriName);
                                        Debug.LogException(err);
                                    }
                                    GoodsPropertyCfg goodsPropertyCfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(mAwardInfo.items.oriName);

                                    // Item awards draw no stars, use the configured quality and
                                    // icons, and pass the goods attribute on, so a fragment item
                                    // also gets the fragment marker.
                                    Refresh((uint)(goodsPropertyCfg.mQuality), 0, goodsPropertyCfg.mDisplayName, mAwardInfo.items.count, false, goodsPropertyCfg.mAttribute, false, goodsPropertyCfg.mIconAtlasName, goodsPropertyCfg.mIconSpriteName);
                                }
                                break;

                        }
                    }
                    break;
            }

        }

        /// <summary>
        /// state is true when the press begins and false when it ends. A tooltip is shown at the
        /// current mouse position on press and hidden on release.
        /// </summary>
        void AwardOnPress(GameObject obj, bool state)
        {
            // While BagUISystem's mEnableOpenBaoXiangButton flag is off, both presses and releases
            // are ignored.
            if (!UIModulesManager.GetSingleton().BagUISystem.mEnableOpenBaoXiangButton) return;
            switch (mItemType)
            {

                case BaoXiangItemType.Wnsp:

                    if (state)
                    {
                        // Wnsp, YingPo and mofachen each show a fixed string-table text. JinBi,
                        // TiLi and ZuanShi show no tooltip.
                        UIModulesManager.GetSingleton().CommonTooltip.Show(StrTable.getStr(100199), new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                    }
                    else
                    {
                        UIModulesManager.GetSingleton().CommonTooltip.Hide();
                    }
                    break;
                case BaoXiangItemType.YingPo:
                    {
                        if (state)
                        {
                            UIModulesManager.GetSingleton().CommonTooltip.Show(StrTable.getStr(100198), new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                        }
                        else
                        {
                            UIModulesManager.GetSingleton().CommonTooltip.Hide();
                        }
                    }
                    break;
                case BaoXiangItemType.mofachen:
                    {
                        if (state)
                        {
                            UIModulesManager.GetSingleton().CommonTooltip.Show(StrTable.getStr(101269), new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                        }
                        else
                        {
                            UIModulesManager.GetSingleton().CommonTooltip.Hide();
                        }
                    }
                    break;
                case BaoXiangItemType.Award:
                    if (mAwardInfo == null)
                    {
                        return;
                    }
                    switch (mAwardInfo.type)
                    {
                        case (int)PublicEnum.EBAXType.mOwnRole:
                            {
                                // A role award shows the role's configured name in CommonTooltip.
                                WuJiangInfo wuJiangInfo = PlayState.mainPlayer.GetWuJiangDataByID(mAwardInfo.roles.index);
                                if (state)
                                {
                                    UIModulesManager.GetSingleton().CommonTooltip.Show(wuJiangInfo.WuJiangCfg.strName, new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                                }
                                else
                                {
                                    UIModulesManager.GetSingleton().CommonTooltip.Hide();
                                }
                            }
                            break;

                        case (int)PublicEnum.EBAXType.mOwnItem:
                            {
                                if (state)
                                {
                                    // An item award shows WuPingTooltip, keyed by the item's
                                    // original name.
                                    UIModulesManager.GetSingleton().WuPingTooltip.Show(mAwardInfo.items.oriName, new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                                }
                                else
                                {
                                    UIModulesManager.GetSingleton().WuPingTooltip.Hide();
                                }
                            }
                            break;
                    }
                    break;
                case BaoXiangItemType.JinBi:
                case BaoXiangItemType.TiLi:
                case BaoXiangItemType.ZuanShi:
                    break;
            }
        }

        public void Destroy()
        {
            // Non-role slots clear star nodes 1 to 5. Role slots clear up to GetStarViewUpper(),
            // so every star Refresh may have enabled goes back off.
            if (!mIsWuJiang)
            {
                for (int i = 1; i <= 5; i++)
                {
                    mBagItem.transform.FindChild(mItemXinJiName + "/" + i.ToString()).gameObject.SetActive(false);
                }
            }
            else
            {
                int starCount = WuJiangUpStarProperty.GetStarViewUpper();
                for (int i = 1; i <= starCount; i++)
                {
                    mBagItem.transform.FindChild(mItemXinJiName + "/" + i.ToString()).gameObject.SetActive(false);
                }
            }
  
            // This removes the subscription that SetActive added. The delegate compares equal
            // because it has the same target and method.
            UIEventListener.Get(mBagItem).onPress -= AwardOnPress;
            mBagItemRoot.SetActive(false);
            // mBagItem becomes null, so this instance cannot be shown or destroyed again. A new
            // BagBaoXiangItem is needed for the slot.
            mBagItem = null;
            mItemIcon = null;
            // These references stay null when SetActive never ran, and the null checks let Destroy
            // still succeed in that case.
            if (mTouXiangIcon != null)
            {
                mTouXiangIcon.gameObject.SetActive(false);
            }
            mTouXiangIcon = null;
            mPinZhiTexture = null;
            if (mItemSuiPianIcon != null)
            {
                mItemSuiPianIcon.SetActive(false);
            }
            mItemSuiPianIcon = null;
            mItemCountLabel = null;
            mAwardInfo = null;
        }
    }
}
