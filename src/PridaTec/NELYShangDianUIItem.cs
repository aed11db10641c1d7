/*
 * Drives one entry in a shop list. Refresh takes a goods message and a shop type, keeps them in
 * mProperty and ShopType, and fills the name, icon, cost, stock and daily-restock labels under the
 * root object. RefreshBy redoes only the privilege-goods button state from the stored message. The
 * exchange button's click handler reads the same mProperty to either post a short prompt or open
 * the purchase window, and pressing the icon shows or hides a tooltip for the goods name. Refresh,
 * RefreshBy and the click handler each apply the same weekday rule from DailyShopMgr.TequanDay.
 * Refresh should run before any click, so that the handlers act on real goods data rather than the
 * empty default message.
 */
using System;
using System.Collections.Generic;
using PridaTec;
using UnityEngine;
using NetProto;


namespace PridaTec
{

    /// <summary>
    /// Wraps one prefab instance whose root is mRoot and owns its input handlers; all lookups below
    /// resolve child paths relative to that root.
    /// </summary>
    public class NELYShangDianUIItem : SubBaseUI
    {
        /// <summary>
        /// Set by Refresh. It is passed on to the purchase window, and the value NELYShangPing.xin
        /// lets a recommended item show its TuiJian marker.
        /// </summary>
        public NELYShangPing ShopType;
        /// <summary>
        /// Child paths are relative to the item root, and a slash walks down one level. For
        /// example, JiFen/Label is the label inside the JiFen group, and that group is hidden as a
        /// whole when stock runs out.
        /// </summary>
        private string mMask = "Mask";
        private string mName = "Name";
        private string mDuiHuanBtn = "DuiHuan";
        private string mDuiHuanName = "DuiHuan/Label";
        private string mJiFenAll = "JiFen";
        private string mJiFen = "JiFen/Label";
        private string mCurNumber = "DangQianShuLiang/Label";
        private string mMeiRiJinHuo = "MeiRiJinHuo/Label";
        private string Icon = "WuPing";
        private string mTeQuan = "TeQuan";
        private string mTuiJian = "WuPing/TuiJian";
        private string mSuiPian = "WuPing/SuiPian";

        /// <summary>
        /// Starts as an empty message so that mProperty is not null before the first Refresh;
        /// Refresh then replaces it with the caller's instance.
        /// </summary>
        public MsgDailyActShopGoods mProperty = new MsgDailyActShopGoods();
        /// <summary>
        /// Only wires input here; no labels are filled until Refresh. FindChild returns null for a
        /// missing path, so the prefab must contain DuiHuan and WuPing children.
        /// </summary>
        public NELYShangDianUIItem(BaseUI baseUI, GameObject root) : base(baseUI, root)
        {

            UIEventListener.Get(root.transform.FindChild(mDuiHuanBtn).gameObject).onClick = OnClickGet;

            UIEventListener.Get(root.transform.FindChild(Icon).gameObject).onPress = OnPress;
        }

        /// <summary>
        /// state is true on press and false on release, so the tooltip lasts exactly as long as the
        /// icon is held.
        /// </summary>
        void OnPress(GameObject obj, bool state)
        {
            if (state)
            {
                // Places the tooltip at the current mouse position in screen pixels and keys it by
                // goods name, not by display name.
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Show(mProperty.goodsName, new Vector2(Input.mousePosition.x, Input.mousePosition.y), null);
            }
            else
            {
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
            }
        }

        public override void Destory()
        {
            // Removes the root and all its children at once, before the base cleanup runs.
            GameObject.DestroyImmediate(mRoot);
            base.Destory();
        }

        /// <summary>
        /// The clicked object is the DuiHuan button, so go.transform.parent is the item root, and
        /// the TeQuan check reads the same marker that Refresh toggles.
        /// </summary>
        void OnClickGet(GameObject go)
        {
            // Reports the click to the guide system by instance ID before any early return, so a
            // guide step ends even when the prompt blocks the purchase.
            GuideUI.Instance().GuideEnd(go.GetInstanceID());
            //判断是否有特权卡物品
            if (go.transform.parent.FindChild(mTeQuan).gameObject.activeSelf == true)
            {
                // When GetNELYShangPin returns true, the day window is skipped and the purchase
                // window opens directly, which matches the enabled button look that Refresh sets
                // for that case.
                if (Singleton<TeQuanKaPropertyMgr>.GetSingleton().GetNELYShangPin() == false)
                {
                    // Set true when now falls inside any listed day's window. A window runs from
                    // 05:00 on that day until 04:59 on the next day.
                    bool mIsMoRiShuNuaKeKaiQi = false;
                    string strDate = "";
                    for (int i = 0; i < DailyShopMgr.GetSingleton().TequanDay.Count; i++)
                    {
                        string a = DailyShopMgr.GetSingleton().TequanDay[i];
                        // Builds the prompt text from every listed day, each name followed by a
                        // separator, whether or not the window is open.
                        strDate += (CommonUtils.GetChineseWeekday(int.Parse(DailyShopMgr.GetSingleton().TequanDay[i])) + "、");
                        int mTity = int.Parse(DailyShopMgr.GetSingleton().TequanDay[i]);
                        int mTity1 = int.Parse(DailyShopMgr.GetSingleton().TequanDay[i])+1;
                        // Saturday (6) plus one wraps to Sunday (0), matching DayOfWeek numbering,
                        // so a Saturday window still covers early Sunday.
                        if (mTity1==7)
                        {
                            mTity1 = 0;
                        }
                        // Example: an entry of 2 (Tuesday) at Tuesday 06:00 matches here with Hour
                        // 6 >= 5, which opens the window. At Tuesday 03:00 it stays closed,
                        // because that hour still belongs to Monday's window.
                        if (mTity == (int)CommonUtils.TimeNow.DayOfWeek)
                        {
                            DateTime t = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, 05, 00, 00);
                            if (CommonUtils.TimeNow.Hour >= 5)
                            {
                                mIsMoRiShuNuaKeKaiQi = true;
                            }
                        }
                        // Example: the same entry at Wednesday 03:00 gives mTity1 = 3, which
                        // matches with Hour 3 < 5, so the window is open. At Wednesday 06:00 it is
                        // closed.
                        if (mTity1 == (int)CommonUtils.TimeNow.DayOfWeek)
                        {
                            DateTime t = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, 05, 00, 00);
                            if (CommonUtils.TimeNow.Hour < 5)
                            {
                                mIsMoRiShuNuaKeKaiQi = true;
                            }
                        }
                    }

                    // Drops the trailing separator character. TequanDay must hold at least one
                    // entry, because both this line and the index-0 read below depend on it.
                    strDate = strDate.Substring(0, strDate.Length - 1);

                    List<int> mToDay = new List<int>();

                    for (int i = 0; i < DailyShopMgr.GetSingleton().TequanDay.Count; i++)
                    {
                        mToDay.Add(int.Parse(DailyShopMgr.GetSingleton().TequanDay[i]));
                    }

                    // A first entry of -1 blocks exchange outright. This also overrides the wrap
                    // logic, because -1 + 1 = 0 would otherwise match Sunday before 05:00.
                    if (mToDay[0] == -1 || mIsMoRiShuNuaKeKaiQi == false)
                    {
                        // Formats text 100767 with the list of allowed days, shows it as a short
                        // prompt, and returns without opening the purchase window.
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        evt.AddParam("MSG", string.Format(StrTable.getStr(100767, "Code.txt"), strDate));
                        Singleton<EventManager>.GetSingleton().PostEvent(evt);
                        return;
                    }
                }
            }


            // Hands stock, cost, the item root's object name, shop type and goods name to the
            // purchase window. Stock and cost come from the last Refresh.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYGouMaiUI>().Open(mProperty.StockNum, mProperty.cost,
              go.transform.parent.gameObject.name, ShopType, mProperty.goodsName);

        }

        /// <summary>
        /// Stores the message and type first, because every later branch and the click handler read
        /// them through mProperty and ShopType.
        /// </summary>
        public void Refresh(MsgDailyActShopGoods property, NELYShangPing type)
        {
            mProperty = property;
            ShopType = type;
            GoodsPropertyCfg propertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(property.goodsName);
            //判断是否为特权侠商品
            if (mProperty.TeQuanGoods == true)
            {
                // For privilege goods the label starts as text 100768. It is then overwritten
                // below with 100768 or 100769, together with the sprite TY_anniu01 or TY_anniu02.
                mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mTeQuan).gameObject.SetActive(true);
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mDuiHuanName).text = StrTable.getStr(100768, "Code.txt");
                //判断特权卡物品是否兑换
                if (Singleton<TeQuanKaPropertyMgr>.GetSingleton().GetNELYShangPin() == true)
                {
                    mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mDuiHuanName).text = StrTable.getStr(100769, "Code.txt");
                    mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mDuiHuanBtn).spriteName = "TY_anniu02";
                }
                else
                {
                    // Same day-window rule as OnClickGet, so the button look matches what a click
                    // will do. Text 100769 with TY_anniu02 marks the open case, and 100768 with
                    // TY_anniu01 marks the blocked case.
                    bool mIsMoRiShuNuaKeKaiQi = false;
                    for (int i = 0; i < DailyShopMgr.GetSingleton().TequanDay.Count; i++)
                    {
                        int mTity = int.Parse(DailyShopMgr.GetSingleton().TequanDay[i]);
                        int mTity1 = int.Parse(DailyShopMgr.GetSingleton().TequanDay[i]) + 1;
                        if (mTity1 == 7)
                        {
                            mTity1 = 0;
                        }
                        if (mTity == (int)CommonUtils.TimeNow.DayOfWeek)
                        {
                            DateTime t = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, 05, 00, 00);
                            if (CommonUtils.TimeNow.Hour >= 5)
                            {
                                mIsMoRiShuNuaKeKaiQi = true;
                            }
                        }
                        if (mTity1 == (int)CommonUtils.TimeNow.DayOfWeek)
                        {
                            DateTime t = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, 05, 00, 00);
                            if (CommonUtils.TimeNow.Hour < 5)
                            {
                                mIsMoRiShuNuaKeKaiQi = true;
                            }
                        }
                    }

                    List<int> mToDay = new List<int>();

                    for (int i = 0; i < DailyShopMgr.GetSingleton().TequanDay.Count; i++)
                    {
                        mToDay.Add(int.Parse(DailyShopMgr.GetSingleton().TequanDay[i]));
                    }

                    // A leading -1 or a closed window shows the blocked look. Index 0 needs a
                    // non-empty TequanDay here as well.
                    if (mToDay[0] == -1 || mIsMoRiShuNuaKeKaiQi == false)
                    {
                        mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mDuiHuanName).text = StrTable.getStr(100768, "Code.txt");
                        mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mDuiHuanBtn).spriteName = "TY_anniu01";
                    }
                    else
                    {
                        mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mDuiHuanName).text = StrTable.getStr(100769, "Code.txt");
                        mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mDuiHuanBtn).spriteName = "TY_anniu02";
                    }
                }
            }
            else
            {
                // Ordinary goods always get the open button look and no privilege marker.
                mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mTeQuan).gameObject.SetActive(false);
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mDuiHuanName).text = StrTable.getStr(100769, "Code.txt");
                mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mDuiHuanBtn).spriteName = "TY_anniu02";
            }

            // The recommended marker needs both BioaQianGoods equal to 1 and the shop type xin;
            // every other combination hides it.
            if (mProperty.BioaQianGoods == 1)
            {
                if (ShopType == NELYShangPing.xin)
                {
                    mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mTuiJian).gameObject.SetActive(true);
                }
                else
                {
                    mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mTuiJian).gameObject.SetActive(false);
                }
            }
            else
            {
                mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mTuiJian).gameObject.SetActive(false);
            }


            // Hidden first so that a reused item never keeps the fragment marker from earlier
            // goods; it is shown again only for a matching config below.
            mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mSuiPian).gameObject.SetActive(false);
            // Without a config the raw goods name is shown as plain text, and the icon and
            // fragment marker are left untouched.
            if (propertyCfg != null)
            {
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mName).text = CommonUtils.QualityTextColor(propertyCfg.mDisplayName, (PinZhi)propertyCfg.mQuality);
                CommonUtils.SetIcon(mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, Icon), propertyCfg.mIconAtlasName, propertyCfg.mIconSpriteName);

                // Only these two fragment attribute types show the SuiPian marker.
                if (propertyCfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN
                    || propertyCfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN)
                {
                    mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mSuiPian).gameObject.SetActive(true);
                }
                else
                {
                    mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mSuiPian).gameObject.SetActive(false);
                }

            }
            else
            {
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mName).text = mProperty.goodsName;
            }
            mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mJiFen).text = property.cost.ToString();
            mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mCurNumber).text = property.StockNum.ToString();
            mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mMeiRiJinHuo).text = property.AddNum.ToString();

            // Zero or negative stock hides the cost group and the exchange button and shows the
            // mask. Any positive stock reverses all three, so a restocked item becomes usable
            // again.
            if (property.StockNum <= 0)
            {
                CommonUtils.VisableByRot(mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mJiFenAll).gameObject, false);
                CommonUtils.VisableByRot(mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mDuiHuanBtn).gameObject, false);
                CommonUtils.VisableByRot(mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mMask).gameObject, true);
            }
            else
            {
                CommonUtils.VisableByRot(mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mJiFenAll).gameObject, true);
                CommonUtils.VisableByRot(mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mDuiHuanBtn).gameObject, true);
                CommonUtils.VisableByRot(mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mMask).gameObject, false);
            }
        }

        /// <summary>
        /// 特权侠物品可用性判断
        /// </summary>
        public void RefreshBy()
        {
            // Repeats only the privilege part of Refresh from the stored mProperty, leaving name,
            // icon, stock and markers as they were. Calling it before any Refresh takes the
            // ordinary-goods branch, because the default message is used.
            if (mProperty.TeQuanGoods == true)
            {
                mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mTeQuan).gameObject.SetActive(true);
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mDuiHuanName).text = StrTable.getStr(100768, "Code.txt");
                //判断特权卡物品是否兑换
                if (Singleton<TeQuanKaPropertyMgr>.GetSingleton().GetNELYShangPin() == true)
                {
                    mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mDuiHuanName).text = StrTable.getStr(100769, "Code.txt");
                    mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mDuiHuanBtn).spriteName = "TY_anniu02";
                }
                else
                {
                    // Same day-window rule as Refresh and OnClickGet: an entry d opens from 05:00
                    // on day d until 04:59 on day d+1, with Saturday wrapping to Sunday.
                    bool mIsMoRiShuNuaKeKaiQi = false;
                    for (int i = 0; i < DailyShopMgr.GetSingleton().TequanDay.Count; i++)
                    {
                        int mTity = int.Parse(DailyShopMgr.GetSingleton().TequanDay[i]);
                        int mTity1 = int.Parse(DailyShopMgr.GetSingleton().TequanDay[i]) + 1;
                        if (mTity1 == 7)
                        {
                            mTity1 = 0;
                        }
                        if (mTity == (int)CommonUtils.TimeNow.DayOfWeek)
                        {
                            DateTime t = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, 05, 00, 00);
                            if (CommonUtils.TimeNow.Hour >= 5)
                            {
                                mIsMoRiShuNuaKeKaiQi = true;
                            }
                        }
                        if (mTity1 == (int)CommonUtils.TimeNow.DayOfWeek)
                        {
                            DateTime t = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, 05, 00, 00);
                            if (CommonUtils.TimeNow.Hour < 5)
                            {
                                mIsMoRiShuNuaKeKaiQi = true;
                            }
                        }
                    }

                    List<int> mToDay = new List<int>();

                    for (int i = 0; i < DailyShopMgr.GetSingleton().TequanDay.Count; i++)
                    {
                        mToDay.Add(int.Parse(DailyShopMgr.GetSingleton().TequanDay[i]));
                    }

                    // A leading -1 or a closed window gives text 100768 with TY_anniu01; otherwise
                    // the item gets text 100769 with TY_anniu02.
                    if (mToDay[0] == -1 || mIsMoRiShuNuaKeKaiQi == false)
                    {
                        mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mDuiHuanName).text = StrTable.getStr(100768, "Code.txt");
                        mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mDuiHuanBtn).spriteName = "TY_anniu01";
                    }
                    else
                    {
                        mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mDuiHuanName).text = StrTable.getStr(100769, "Code.txt");
                        mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mDuiHuanBtn).spriteName = "TY_anniu02";
                    }
                }
            }
            else
            {
                mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mTeQuan).gameObject.SetActive(false);
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mDuiHuanName).text = StrTable.getStr(100769, "Code.txt");
                mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mDuiHuanBtn).spriteName = "TY_anniu02";
            }
        }
    }
}
