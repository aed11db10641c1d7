/*
 * Builds and drives one reward cell in the bag UI. The constructor instantiates the named prefab
 * under a parent, records the item type, count and optional award message, then calls SetActive.
 * SetActive caches the child widgets by name, hooks the press handler and fills icon, quality
 * frame and count for the fixed types. Award entries continue into Refresh, which chooses the
 * portrait or item icon, lights star children and sets the count text. Presses show or hide a
 * tooltip by type, but only while the bag's open flag is set. Destroy switches stars off, unhooks
 * the handler and destroys the instance, after which the object holds no widgets.
 */
using System;
using UnityEngine;
using ResourceControl;
using NetProto;
using PublicEnum;

namespace PridaTec
{
    public class BagMoreBaoXiangItem
    {
        /// <summary>
        /// Name of the prefab loaded in the constructor; the strings below are child names looked
        /// up under that prefab's root, so renaming a child in the prefab breaks the lookups in
        /// SetActive, Refresh and Destroy.
        /// </summary>
        internal static string mItemPrefabName = "BagSystemBaoWuItem";
        private static string mItemIconName = "Icon";
        private static string mItemCountName = "Count";
        private static string mItemSuiPianIconName = "SuiPianIcon";
        /// <summary>
        /// Parent of the star children, which are addressed as XinJi/1, XinJi/2 and so on, counting
        /// from 1.
        /// </summary>
        private static string mItemXinJiName = "XinJi";
        private static string mTouXiang = "TouXiang";
        private static string mGaoPingZhiZhuangBeiXiaoGuo = "GaoPingZhiZhuangBeiXiaoGuo";
        private static string mSanXingXiaoGuo = "SanXingXiaoGuo";

        public GameObject mBagItem;
        /// <summary>
        /// Found on the prefab root and switched off at creation, so the scale tween does not play
        /// by itself.
        /// </summary>
        private TweenScale mTweenScale;
        public UISprite mItemIcon;
        public UISprite mTouXiangIcon;
        /// <summary>
        /// The root object's own sprite, used as the quality frame.
        /// </summary>
        public UISprite mPinZhiTexture;
        public GameObject mItemSuiPianIcon;
        private UILabel mItemCountLabel;
        /// <summary>
        /// Only read when mItemType is Award; may stay null for the other types.
        /// </summary>
        public CCMsgDrawBaoXiangAwrad mAwardInfo;
        // 高品质装备动画物体
        public GameObject mGaoPingZhiZhuangBeiXiaoGuoGO;
        public GameObject mSanXingXiaoGuoGO;
   
        /// <summary>
        /// Set at construction; it picks both the display branch in SetActive and the tooltip
        /// branch in AwardOnPress.
        /// </summary>
        public BaoXiangItemType mItemType;
        /// <summary>
        /// Shown as the count text by the fixed-type branches of SetActive; Award entries take
        /// their count from the award message instead.
        /// </summary>
        public int mCount = 0;
        /// <summary>
        /// Set by Refresh and read by Destroy to choose how many star children to switch off.
        /// </summary>
        public bool mIsWuJiang = false;

        public BagMoreBaoXiangItem(GameObject parent, BaoXiangItemType itemType, int count, CCMsgDrawBaoXiangAwrad awrad = null)
        {
            var item = ResourceManager.LoadPrefabCareLocal(mItemPrefabName);
            // NGUITools.AddChild instantiates the prefab under parent, so mBagItem is the new
            // instance, not the loaded asset.
            mBagItem = NGUITools.AddChild(parent, item);

            // These fields must be set before SetActive runs, because its switch reads mItemType,
            // mCount and mAwardInfo.
            mItemType = itemType;
            mAwardInfo = awrad;
            mCount = count;

            mTweenScale = mBagItem.GetComponent<TweenScale>();
            mTweenScale.enabled = false;

            SetActive();
        }

        /// <summary>
        /// Fills the cell for one entry and needs the widget fields cached by SetActive first.
        /// Stars are only switched on here; switching them off is left to Destroy.
        /// </summary>
        public void Refresh(uint jieDuan, int star, string name, int count, bool isWuJiang, EGoodsPropertyType isSuiPian, bool isEquip, string iconAtlas, string iconSprite)
        {
            mIsWuJiang = isWuJiang;

            // The quality frame is set from jieDuan for both branches, before the icon choice.
            CommonUtils.SetGoodsQualityIcon(mPinZhiTexture, jieDuan);
            //物品 or 武将
            if (isWuJiang)
            {
                // The portrait sprite and item sprite share the slot, so exactly one of them is
                // made visible.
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

            //显示星级
            if (!mIsWuJiang)
            {
                // For items the star value counts children directly: star 3 lights XinJi/1 to
                // XinJi/3, and star 0 or less lights none.
                for (int i = 1; i <= star; i++)
                {
                    mBagItem.transform.FindChild(mItemXinJiName + "/" + i.ToString()).gameObject.SetActive(true);
                }
            }
            else
            {
                // For WuJiang the number of visible star children comes from
                // GetStarViewCount(star), and each child's sprite is updated from the raw star
                // value before it is shown.
                for (int i = 1; i <= WuJiangUpStarProperty.GetStarViewCount(star); i++)
                {
                    WuJiangUpStarProperty.UpdateWuJiangStarIcon(star, i, mBagItem.transform.FindChild(mItemXinJiName + "/" + i.ToString()).gameObject.GetComponent<UISprite>(), false);
                    mBagItem.transform.FindChild(mItemXinJiName + "/" + i.ToString()).gameObject.SetActive(true);
                }
            }

            //显示数量信息
            if (count > 0)
            {
                // A count of 0 or less leaves the label as it was. With count 5 the label reads 5,
                // unless the entry is a WuJiang whose isSuiPian is EPT_NONE, in which case the
                // text is cleared.
                mItemCountLabel.text = count.ToString();
                if (isSuiPian == EGoodsPropertyType.EPT_NONE && isWuJiang == true)
                {
                    mItemCountLabel.text = "";
                }
            }
        }

        /// <summary>
        /// Called from the constructor; each call adds one press subscription, and Destroy removes
        /// one.
        /// </summary>
        public void SetActive()
        {
            UIEventListener.Get(mBagItem).onPress += AwardOnPress;

            mItemIcon = mBagItem.transform.FindChild(mItemIconName).gameObject.GetComponent<UISprite>();
            mTouXiangIcon = mBagItem.transform.FindChild(mTouXiang).gameObject.GetComponent<UISprite>();
            mPinZhiTexture = mBagItem.GetComponent<UISprite>();
            mItemCountLabel = mBagItem.transform.FindChild(mItemCountName).gameObject.GetComponent<UILabel>();
            mItemSuiPianIcon = mBagItem.transform.Find(mItemSuiPianIconName).gameObject;

            // 高品质装备动画物体
            mGaoPingZhiZhuangBeiXiaoGuoGO = mBagItem.transform.Find(mGaoPingZhiZhuangBeiXiaoGuo).gameObject;
            // Both effect objects start hidden, and nothing in this class turns them on.
            mGaoPingZhiZhuangBeiXiaoGuoGO.SetActive(false);
            mSanXingXiaoGuoGO = mBagItem.transform.Find(mSanXingXiaoGuo).gameObject;
            mSanXingXiaoGuoGO.SetActive(false);

 
            // Each fixed-type branch reads a two-entry name pair from PublicIconPropertyCfg,
            // passing index 0 as the atlas and index 1 as the sprite to SetIcon, shows mCount and
            // sets a fixed quality level: 4 for JinBi, YingPo, ZuanShi and mofachen, 3 for TiLi
            // and Wnsp.
            string icon1 = null;
            string icon2 = null; 
            switch (mItemType)
            {
                case BaoXiangItemType.JinBi:
                    icon1 = Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[0];
                    icon2 = Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[1];
                    mItemCountLabel.text = mCount.ToString();
                    CommonUtils.SetGoodsQualityIcon(mPinZhiTexture, 4);
                    CommonUtils.SetIcon(mItemIcon, icon1, icon2);
                    break;
                case BaoXiangItemType.TiLi:
                    icon1 = Singleton<PublicIconPropertyCfg>.GetSingleton().mTiliItem[0];
                    icon2 = Singleton<PublicIconPropertyCfg>.GetSingleton().mTiliItem[1];
                    mItemCountLabel.text = mCount.ToString();
                    CommonUtils.SetGoodsQualityIcon(mPinZhiTexture, 3);
                    CommonUtils.SetIcon(mItemIcon, icon1, icon2);
                    break;
                case BaoXiangItemType.Wnsp:
                    icon1 = Singleton<PublicIconPropertyCfg>.GetSingleton().mWeaponResolveIconDataName[0];
                    icon2 = Singleton<PublicIconPropertyCfg>.GetSingleton().mWeaponResolveIconDataName[1];
                    mItemCountLabel.text = mCount.ToString();
                    CommonUtils.SetGoodsQualityIcon(mPinZhiTexture, 3);
                    CommonUtils.SetIcon(mItemIcon, icon1, icon2);
                    break;
                case BaoXiangItemType.YingPo:
                    icon1 = Singleton<PublicIconPropertyCfg>.GetSingleton().mYinPoIconName[0];
                    icon2 = Singleton<PublicIconPropertyCfg>.GetSingleton().mYinPoIconName[1];
                    mItemCountLabel.text = mCount.ToString();
                    CommonUtils.SetGoodsQualityIcon(mPinZhiTexture, 4);
                    CommonUtils.SetIcon(mItemIcon, icon1, icon2);
                    break;
                case BaoXiangItemType.ZuanShi:
                    icon1 = Singleton<PublicIconPropertyCfg>.GetSingleton().mLanZhuanIconName[0];
                    icon2 = Singleton<PublicIconPropertyCfg>.GetSingleton().mLanZhuanIconName[1];
                    CommonUtils.SetGoodsQualityIcon(mPinZhiTexture, 4);
                    mItemCountLabel.text = mCount.ToString();
                    CommonUtils.SetIcon(mItemIcon, icon1, icon2);
                    break;
                case BaoXiangItemType.mofachen:
                    icon1 = Singleton<PublicIconPropertyCfg>.GetSingleton().mMoFaChenName[0];
                    icon2 = Singleton<PublicIconPropertyCfg>.GetSingleton().mMoFaChenName[1];
                    CommonUtils.SetGoodsQualityIcon(mPinZhiTexture, 4);
                    mItemCountLabel.text = mCount.ToString();
                    CommonUtils.SetIcon(mItemIcon, icon1, icon2);
                    // Only this branch sets the portrait and item icon visibility; the other fixed
                    // branches leave the prefab's defaults.
                    mTouXiangIcon.gameObject.SetActive(false);
                    mItemIcon.gameObject.SetActive(true);
                    break;
                case BaoXiangItemType.Award:
                    {
                        // Without an award message the method returns early, so the cell keeps
                        // only the cached widgets and the press handler.
                        if (mAwardInfo == null)
                            return;
                        // Only types 2 and 3 are drawn; any other type value leaves the cell
                        // unfilled.
                        switch (mAwardInfo.type)
                        {
                            case 2:
                                {
                                    // Type 2 looks the WuJiang up by index on the main player;
                                    // when none is found an exception is logged, not thrown, and
                                    // the cell stays unfilled.
                                    WuJiangInfo info = PlayState.mainPlayer.GetWuJiangDataByID(mAwardInfo.roles.index);
                                    if (info == null)
                                    {
                                        UnityEngine.Debug.LogException(new Exception("can't find WuJiang,index : " + mAwardInfo.roles.index.ToString()));
                                        break;
                                    }
                                    // Shown with quality 1, count 1 and the WuJiang's big head
                                    // atlas and sprite.
                                    Refresh(1, info.Stars, info.WuJiangCfg.strName, 1, true, 0, false, info.WuJiangCfg.uBigHeadAtalsName, info.WuJiangCfg.uBigHeadSpriteName);
                                    break;
                                }
                            case 3:
                                {
                                    MainPlayerGoodsInfo goods = null;
                                    if (goods == null)
                                    {
                                        UnityEngine.Debug.LogException(new Exception("mGoodsList can't find: " + mAwardInfo.items.oriName));
                                    }
                                    // Type 3 is drawn from the goods config for oriName, using the
                                    // config's quality, display name, attribute and icon, and the
                                    // award's own count.
                                    GoodsPropertyCfg propertyInfo = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mAwardInfo.items.oriName);
                                    Refresh(propertyInfo.mQuality, 0, propertyInfo.mDisplayName, mAwardInfo.items.count, false, propertyInfo.mAttribute, false, propertyInfo.mIconAtlasName, propertyInfo.mIconSpriteName);
                                    break;
                                }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Press handler: state true on press shows a tooltip at the mouse position, and false on
        /// release hides it. Nothing happens while the bag UI's mEnableOpenBaoXiangButton flag is
        /// false.
        /// </summary>
        private void AwardOnPress(GameObject obj, bool state)
        {
            if (Singleton<UIModulesManager>.GetSingleton().BagUISystem.mEnableOpenBaoXiangButton == false)
                return;
            switch (mItemType)
            {
                // These types show no tooltip.
                case BaoXiangItemType.JinBi:
                case BaoXiangItemType.TiLi:
                case BaoXiangItemType.ZuanShi:
                    return;
                // This case and the next two show a fixed string from StrTable, fetched by id from
                // Code.txt.
                case BaoXiangItemType.Wnsp:
                    {
                        if (state)
                        {
                            Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(StrTable.getStr(100199, "Code.txt"), new Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y), 0);
                        }
                        else
                        {
                            Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
                        }
                    }
                    break;
                case BaoXiangItemType.YingPo:
                    {
                        if (state)
                        {
                            Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(StrTable.getStr(100198, "Code.txt"), new Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y), 0);
                        }
                        else
                        {
                            Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
                        }
                    }
                    break;
                case BaoXiangItemType.mofachen:
                    {
                        if (state)
                        {
                            Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(StrTable.getStr(101269, "Code.txt"), new Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y), 0);
                        }
                        else
                        {
                            Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
                        }
                    }
                    break;
                case BaoXiangItemType.Award:
                    {
                        if (mAwardInfo == null)
                            return;
                        switch (mAwardInfo.type)
                        {
                            case 2:
                                {
                                    // The WuJiang is looked up again on each press, and its name
                                    // is shown in the common tooltip.
                                    WuJiangInfo info = PlayState.mainPlayer.GetWuJiangDataByID(mAwardInfo.roles.index);
                                    if (state)
                                    {
                                        Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(info.WuJiangCfg.strName, new Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y), 0);
                                    }
                                    else
                                    {
                                        Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
                                    }
                                }
                                break;
                            // Items use the goods tooltip keyed by oriName instead of the common
                            // tooltip.
                            case 3:
                                if (state)
                                {
                                    Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Show(mAwardInfo.items.oriName, new Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y), null);
                                }
                                else
                                {
                                    Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                                }
                                break;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Releases the cell; mBagItem is null afterwards, so Refresh and a second Destroy cannot
        /// be used on this instance.
        /// </summary>
        public void Destroy()
        {
            if (!mIsWuJiang)
            {
                // Item cells switch off a fixed five stars; WuJiang cells use GetStarViewUpper as
                // the bound.
                for (int i = 1; i <= 5; i++)
                {
                    mBagItem.transform.FindChild(mItemXinJiName + "/" + i.ToString()).gameObject.SetActive(false);
                }
            }
            else
            {
                for (int i = 1; i <= WuJiangUpStarProperty.GetStarViewUpper(); i++)
                {
                    mBagItem.transform.FindChild(mItemXinJiName + "/" + i.ToString()).gameObject.SetActive(false);
                }
            }
            // The handler is removed before the instance is destroyed immediately, within this
            // frame.
            UIEventListener.Get(mBagItem).onPress -= AwardOnPress;
            GameObject.DestroyImmediate(mBagItem);
            mBagItem = null;
            mItemIcon = null;

            if (mTouXiangIcon != null)
                mTouXiangIcon.gameObject.SetActive(false);
            mTouXiangIcon = null;
            mPinZhiTexture = null;
            if (mItemSuiPianIcon != null)
                mItemSuiPianIcon.SetActive(false);
            mItemSuiPianIcon = null;
            mItemCountLabel = null;

            // The award message reference is dropped along with the widget references.
            mAwardInfo = null;
        }
    }
}
