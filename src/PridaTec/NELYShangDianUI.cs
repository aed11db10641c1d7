/*
 * Runs a two-tab shop screen that shows the player's new or old shop goods in a sideways-scrolling
 * list that reuses its item views, and keeps that list in step with purchase events. Init creates
 * the event receiver, and Open must come after it because Open registers events on that receiver.
 * Open builds the panel, binds the buttons and the TopUI back bar, fills the hint label and builds
 * the chosen tab; Close undoes all of this. OpenSelectOper points a shared goods list at the
 * player's data and creates at most six item views, which WrapCallBack refills as the list
 * scrolls. OnEvent records which item was clicked and refreshes that item and the score label when
 * a purchase result arrives, while Update shows or hides the arrow buttons based on the scroll
 * position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ResourceControl;
using NetProto;

namespace PridaTec
{
    public class NELYShangDianUI: BaseUI
    {
        /// <summary>
        /// Name of the 2D UI prefab that Open passes to Create2DUI.
        /// </summary>
        private string mUIName = "NELYShangDian";

        /// <summary>
        /// The paths below are relative to the root of the created 2D UI, and GetComponent and
        /// GetTransform resolve them on each call.
        /// </summary>
        private string mContentRoot = "ScrollView/Wrap";
        private string mScrollView = "ScrollView";

        private string mLeftMoveBtn = "Panel/LeftMoveBtn";
        private string mRightMoveBtn = "Panel/RightMoveBtn";

        private string mJinHuoLabel = "JinHuoTiShi/Label";

        private string mNewHuoWu = "HuoWu/New";
        private string mNewHuoWuLabel = "HuoWu/NewLabel";
        private string mOldHuoWu = "HuoWu/Old";
        private string mOldHuoWuLabel = "HuoWu/OldLabel";

        private string mJiFenLabel = "JiFen/Label";

        /// <summary>
        /// Holds the allowed range of the scroll view's local x position: x is the lowest value
        /// (-1372) and y is the highest (-280). The move buttons clamp against it, and Update uses
        /// it to hide the arrows at either end.
        /// </summary>
        static Vector2 MinMaxX = new Vector2(-1372, -280);

        /// <summary>
        /// Holds the state that lives only while the screen is open. Open creates a new instance
        /// each time and Close drops it, so Open resets all of these values.
        /// </summary>
        private class NonPersistenLogicMember
        {
            private UILabel ChouQuLabel;
            private UILabel NanDuLabel;

            public UILabel JiFenLabel;

            public UILabel JinHuoTiShi;

            /// <summary>
            /// Index into mShangDianUIItem of the item view the player last clicked, set by
            /// EN_NIER_DIANJINUM and read by EN_NIER_UPDATESHOP.
            /// </summary>
            public int DianJiWeiZhi = 0;
            public int cost;

            public NELYShangPing ShopType = NELYShangPing.none;

            /// <summary>
            /// Holds one entry per pooled item view (at most six). Its indexes match the wrap
            /// content's child order, so WrapCallBack's wrapIndex can index it directly.
            /// </summary>
            public List<NELYShangDianUIItem> mShangDianUIItem = new List<NELYShangDianUIItem>();

            /// <summary>
            /// Points at the player's own goods list for the current tab rather than a copy, so
            /// sorting it reorders the player's data in place.
            /// </summary>
            public List<MsgDailyActShopGoods> mDailyActShopGoods = new List<MsgDailyActShopGoods>();

            public Dictionary<GameObject, int> mItemRealIndex = new Dictionary<GameObject, int>();

            public UIWrapContent wrapContent;
            public UIScrollView scrollView;
            public GameObject leftBtn;
            public GameObject rightBtn;

            public void Destory()
            {
            }
        }
        /// <summary>
        /// Null while the screen is not open; every method that reads it first checks mState ==
        /// open, or runs only from Open.
        /// </summary>
        NonPersistenLogicMember mNonPersistenLogicMember;

        private class PersistenLogicMember
        {
        }
        PersistenLogicMember mPersistenLogicMember;

        /// <summary>
        /// Dispatches each registered event to OnEvent.
        /// </summary>
        EventReceiver mEventReceiver;

        /// <summary>
        /// Called at the end of Open and undone by UnRegistNonPersistenEvent in Close, so these
        /// events reach OnEvent only while the screen is open.
        /// </summary>
        void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_NIER_DIANJINUM);
            mEventReceiver.RegisterEvent(EEventName.EN_NIER_UPDATESHOP);
            mEventReceiver.RegisterEvent(EEventName.EN_OPENNEWBAGBAOXIANG_RET);
            mEventReceiver.RegisterEvent(EEventName.EN_UPDATE_TeQuanKaInfo);
        }
        void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_NIER_DIANJINUM);
            mEventReceiver.UnregisterEvent(EEventName.EN_NIER_UPDATESHOP);
            mEventReceiver.UnregisterEvent(EEventName.EN_OPENNEWBAGBAOXIANG_RET);
            mEventReceiver.UnregisterEvent(EEventName.EN_UPDATE_TeQuanKaInfo);
        }

        void RegistPersistenEvent()
        {
        }
        void UnRegistPersistenEvent()
        {
        }

        /// <summary>
        /// Creates the event receiver that Open and Close later use. No persistent events are
        /// registered, because RegistPersistenEvent is empty.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);

            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        /// <summary>
        /// Drops the receiver; any later Open would then register events on a null receiver, so
        /// Init must run again first.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();

            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Looks up a goods name in the new list first, then the old list. A name present in both
        /// returns xin. A name in neither logs an error and returns none.
        /// </summary>
        public NELYShangPing GoodsZhuiZong(string oriName)
        {
            for (int i = 0; i < PlayState.mainPlayer.Attribute.newShopGoods.Count; i++)
            {
                if (oriName == PlayState.mainPlayer.Attribute.newShopGoods[i].goodsName)
                {
                    return NELYShangPing.xin;
                }
            }

            for (int i = 0; i < PlayState.mainPlayer.Attribute.oldShopGoods.Count; i++)
            {
                if (oriName == PlayState.mainPlayer.Attribute.oldShopGoods[i].goodsName)
                {
                    return NELYShangPing.old;
                }
            }

            Debug.LogError(string.Format("物品：{0} 掉落配置为倪尔乐园，但倪尔乐园索引所有掉落物却找不到此物品。", oriName));

            return NELYShangPing.none;
        }


        /// <summary>
        /// Guards against a second open, then builds the panel. mState is set to open before the
        /// tabs are built because WrapCallBack ignores calls unless the state is open.
        /// </summary>
        public void Open(NELYShangPing types = NELYShangPing.xin)
        {
            if (mState == UIModulesState.open)
            {
                // do not repeat open !
                return;
            }

            RegistUpdate();

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            // open 2D ui panel
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000);
            // Hides every other UI except this panel; Close reverses this with RestoreHideAll.
            Singleton<UIManager>.GetSingleton().HideAll(mUI2DBase);

            mNonPersistenLogicMember.wrapContent = mUI2DBase.GetComponent<UIWrapContent>(mUI2DBase.GameObject.transform, mContentRoot);
            mNonPersistenLogicMember.scrollView = mUI2DBase.GetComponent<UIScrollView>(mUI2DBase.GameObject.transform, mScrollView);

            mNonPersistenLogicMember.leftBtn = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLeftMoveBtn).gameObject;
            mNonPersistenLogicMember.rightBtn = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRightMoveBtn).gameObject;

            // The panel is shown before the tab contents are filled in, so the rest of Open works
            // on a visible panel.
            mUI2DBase.Show("");

            mState = UIModulesState.open;

            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().Open();
            // Hooks the TopUI back button to OnClickClose and shows the listed currencies; Close
            // calls UnRegisterBackEvent to release it.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent
                (
                (OnClickClose),
                StrTable.getStr(100770, "Code.txt"),
                 new List<PublicEnum.MoneyType>()
                  {
                    PublicEnum.MoneyType.MT_BlueDiamond,
                    PublicEnum.MoneyType.MT_RedDiamond,
                    PublicEnum.MoneyType.MT_NIERBi,
                  }
                );

            // The move arrows and the tab buttons are bound through UIButtonDelayMgr, with the
            // arrows and tabs using different numeric settings.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform,mLeftMoveBtn).gameObject,
                1, new UIEventListener.VoidDelegate[] { OnClickMoveLeft });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRightMoveBtn).gameObject,
                1, new UIEventListener.VoidDelegate[] { OnClickMoveRight });

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mNewHuoWu).gameObject,
                0, new UIEventListener.VoidDelegate[] { TabsOnClick });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mOldHuoWu).gameObject,
                0, new UIEventListener.VoidDelegate[] { TabsOnClick });

            mNonPersistenLogicMember.JinHuoTiShi = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mJinHuoLabel);

            mNonPersistenLogicMember.JiFenLabel = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mJiFenLabel);
            // Shows the current score when the screen opens; EN_NIER_UPDATESHOP refreshes it after
            // a purchase.
            mNonPersistenLogicMember.JiFenLabel.text = PlayState.mainPlayer.Attribute.DailyActScore.ToString();

            // A first TequanDay entry of "-1" hides the whole hint block by disabling the label's
            // parent. The list must hold at least one entry for this index to work.
            if (Singleton<DailyShopMgr>.GetSingleton().TequanDay[0] == "-1")
            {
                mNonPersistenLogicMember.JinHuoTiShi.transform.parent.gameObject.SetActive(false);
            }

            // Joins the weekday names with "、" and then drops the trailing separator. For example,
            // entries "1" and "3" give weekday(1)、weekday(3)、 and the Substring removes the final
            // 、.
            string str = "";
            for (int i = 0; i < Singleton<DailyShopMgr>.GetSingleton().TequanDay.Count; i++)
            {
                int tequanday = int.Parse(Singleton<DailyShopMgr>.GetSingleton().TequanDay[i]);
                str += CommonUtils.GetChineseWeekday(int.Parse(Singleton<DailyShopMgr>.GetSingleton().TequanDay[i])) + "、";
            }
            str = str.Substring(0, str.Length - 1);
            mNonPersistenLogicMember.JinHuoTiShi.text = string.Format(StrTable.getStr(100771, "Code.txt"), str);
            // Highlights the requested tab and builds its list, then registers the events that
            // OnEvent handles.
            RefreshSelectTabs(types);
            OpenSelectOper(types);
            RegistNonPersistenEvent();
            OpenPost();
        }

        /// <summary>
        /// Maps the clicked object's name to a tab. Any name other than "New" or "Old" gives none,
        /// which unhighlights both tabs and builds nothing, because OpenSelectOper has no case for
        /// none.
        /// </summary>
        void TabsOnClick(GameObject obj)
        {
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._force, 0);
            NELYShangPing  curTabType = NELYShangPing.none;
            if (obj.name.Equals("New"))
            {
                curTabType = NELYShangPing.xin;
            }
            else if(obj.name.Equals("Old"))
            {
                curTabType = NELYShangPing.old;
            }
            RefreshSelectTabs(curTabType);
            OpenSelectOper(curTabType);
        }


        /// <summary>
        /// The chosen tab's sprite is made visible through alpha and its label gradient turns
        /// white; the other tab gets a fixed colored gradient.
        /// </summary>
        void RefreshSelectTabs(NELYShangPing type)
        {
            CommonUtils.VisableIconByAlpha(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mNewHuoWu), type == NELYShangPing.xin);
            CommonUtils.VisableIconByAlpha(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mOldHuoWu), type == NELYShangPing.old);

            UILabel newtablabel = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNewHuoWuLabel);
            newtablabel.gradientTop = type == NELYShangPing.xin ? Color.white : new Color(0x02 / 255f, 0x76 / 255f, 0xaf / 255f);
            newtablabel.gradientBottom = type == NELYShangPing.xin ? Color.white : new Color(0x03 / 255f, 0xac / 255f, 0xdf / 255f);

            UILabel oldtablabel = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mOldHuoWuLabel);
            oldtablabel.gradientTop = type == NELYShangPing.old ? Color.white : new Color(0x02 / 255f, 0x76 / 255f, 0xaf / 255f);
            oldtablabel.gradientBottom = type == NELYShangPing.old ? Color.white : new Color(0x03 / 255f, 0xac / 255f, 0xdf / 255f);
        }

        /// <summary>
        /// Static, so it can be called without opening the screen. It returns true if any new goods
        /// item has stock above zero and a cost no higher than DailyActScore, and is also either a
        /// normal item or a TeQuan item the player may currently buy. Old goods are never checked.
        /// </summary>
        public static bool IsNeedShowRedPoint()
        {
            bool result = false;
            for (int i = 0; i < PlayState.mainPlayer.Attribute.newShopGoods.Count; i++)
            {
                if (PlayState.mainPlayer.Attribute.newShopGoods[i].StockNum > 0 &&
                    PlayState.mainPlayer.Attribute.DailyActScore >= PlayState.mainPlayer.Attribute.newShopGoods[i].cost && 
                    !PlayState.mainPlayer.Attribute.newShopGoods[i].TeQuanGoods)
                {
                    result = true;
                }
                if(PlayState.mainPlayer.Attribute.newShopGoods[i].StockNum > 0 &&
                    PlayState.mainPlayer.Attribute.DailyActScore >= PlayState.mainPlayer.Attribute.newShopGoods[i].cost && 
                    PlayState.mainPlayer.Attribute.newShopGoods[i].TeQuanGoods)
                {
                    // A TeQuan item counts when GetNELYShangPin returns true. Otherwise it counts
                    // only if the first TequanDay entry is not -1 and today's day is in the list.
                    bool nELYTequanKaInfo = Singleton<TeQuanKaPropertyMgr>.GetSingleton().GetNELYShangPin();
                    if (nELYTequanKaInfo)
                    {
                        result = true;
                    }
                    else
                    {
                        List<int> the = new List<int>();
                        for (int j = 0; j < Singleton<DailyShopMgr>.GetSingleton().TequanDay.Count; j++)
                        {
                            the.Add(int.Parse(Singleton<DailyShopMgr>.GetSingleton().TequanDay[j]));
                        }
                        //特权卡期限之内
                        if (the[0] != -1)
                        {
                            //是特权卡时间
                            if (the.Contains((int)CommonUtils.TimeNow.DayOfWeek))
                            {
                                result = true;
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the list for one tab; both cases follow the same steps. If the tab has no goods,
        /// the panel is hidden by alpha and the arrows are hidden, while ShopType and
        /// mDailyActShopGoods keep their previous values.
        /// </summary>
        void OpenSelectOper(NELYShangPing type)
        {
            switch (type)
            {
                case NELYShangPing.xin:
                    {
                        if (PlayState.mainPlayer.Attribute.newShopGoods.Count >= 1)
                        {
                            mUI2DBase.GetComponent<UIPanel>(mUI2DBase.GameObject.transform, mScrollView).alpha = 1;

                            CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLeftMoveBtn).gameObject, true);
                            CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRightMoveBtn).gameObject, true);

                            mNonPersistenLogicMember.ShopType = type;
                            // Pairing clipOffset +279 with localPosition -279 moves the content
                            // while keeping the clipped area in place. The starting x of -279 is
                            // at or above MinMaxX.y (-280), so Update hides the left arrow at the
                            // start.
                            mUI2DBase.GetComponent<UIPanel>(mUI2DBase.GameObject.transform, mScrollView).clipOffset = new Vector2(279, 0f);
                            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mScrollView).localPosition = new Vector3(-279, -68f, 0f);
                            mNonPersistenLogicMember.mDailyActShopGoods = PlayState.mainPlayer.Attribute.newShopGoods;

                            // Sorts the new goods by ascending SortID. List.Sort is not stable, so
                            // items with equal SortID may change order. Old goods are shown in
                            // their stored order.
                            mNonPersistenLogicMember.mDailyActShopGoods.Sort((a, b) =>
                            {
                                if (a.SortID > b.SortID)
                                    return 1;
                                if (a.SortID < b.SortID)
                                    return -1;
                                return 0;
                            });

                            Transform wrapTransform = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mContentRoot);

                            // Removes the previous tab's item views before new ones are made.
                            CommonUtils.DestoryAllChildGameObject(wrapTransform.gameObject);

                            UIWrapContent uiWrapContent = mUI2DBase.GetComponent<UIWrapContent>(mUI2DBase.GameObject.transform, mContentRoot);
                            // Lets the wrap content scroll across every data index from 0 to Count
                            // - 1, even though at most six view objects exist. For example, 10
                            // goods give maxIndex 9.
                            uiWrapContent.minIndex = 0;
                            uiWrapContent.maxIndex = mNonPersistenLogicMember.mDailyActShopGoods.Count - 1;
                            uiWrapContent.onInitializeItem = WrapCallBack;

                            mNonPersistenLogicMember.mShangDianUIItem.Clear();

                            GameObject temp = ResourceManager.LoadPrefabCareLocal("NELYShangDianItem");

                            // Creates at most six view objects; the wrap content then reuses them
                            // for the rest of the list. With six or fewer children, each name is a
                            // single digit.
                            int len = mNonPersistenLogicMember.mDailyActShopGoods.Count > 6 ? 6 : mNonPersistenLogicMember.mDailyActShopGoods.Count;

                            for (int i = 0; i < len; i++)
                            {
                                GameObject go = MonoBehaviour.Instantiate(temp) as GameObject;
                                // New goods are named by position, like old goods.
                                // SortAlphabetically orders children by these names, so string
                                // order decides the layout. For example, "10" sorts before "2".
                                go.name = i.ToString();
                                NELYShangDianUIItem a = new NELYShangDianUIItem(this, go);
                                a.Refresh(mNonPersistenLogicMember.mDailyActShopGoods[i], NELYShangPing.xin);

                                CommonUtils.AddChild(wrapTransform.gameObject, go);
                                mNonPersistenLogicMember.mShangDianUIItem.Add(a);
                            }

                            // Orders the children by name so that child i matches
                            // mShangDianUIItem[i].
                            wrapTransform.gameObject.GetComponent<UIWrapContent>().SortAlphabetically();
                        }
                        else
                        {
                            mUI2DBase.GetComponent<UIPanel>(mUI2DBase.GameObject.transform, mScrollView).alpha = 0;

                            CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLeftMoveBtn).gameObject, false);
                            CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRightMoveBtn).gameObject, false);
                        }
                        break;
                    }
                case NELYShangPing.old:
                    {
                        if (PlayState.mainPlayer.Attribute.oldShopGoods.Count >= 1)
                        {
                            mUI2DBase.GetComponent<UIPanel>(mUI2DBase.GameObject.transform, mScrollView).alpha = 1;

                            CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLeftMoveBtn).gameObject, true);
                            CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRightMoveBtn).gameObject, true);

                            mNonPersistenLogicMember.ShopType = type;
                            mUI2DBase.GetComponent<UIPanel>(mUI2DBase.GameObject.transform, mScrollView).clipOffset = new Vector2(279, 0f);
                            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mScrollView).localPosition = new Vector3(-279, -68f, 0f);
                            // Unlike the new tab, old goods are not sorted before display.
                            mNonPersistenLogicMember.mDailyActShopGoods = PlayState.mainPlayer.Attribute.oldShopGoods;
                            Transform wrapTransform = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mContentRoot);

                            CommonUtils.DestoryAllChildGameObject(wrapTransform.gameObject);

                            UIWrapContent uiWrapContent = mUI2DBase.GetComponent<UIWrapContent>(mUI2DBase.GameObject.transform, mContentRoot);
                            uiWrapContent.minIndex = 0;
                            uiWrapContent.maxIndex = mNonPersistenLogicMember.mDailyActShopGoods.Count - 1;
                            uiWrapContent.onInitializeItem = WrapCallBack;

                            mNonPersistenLogicMember.mShangDianUIItem.Clear();

                            GameObject temp = ResourceManager.LoadPrefabCareLocal("NELYShangDianItem");

                            int len = mNonPersistenLogicMember.mDailyActShopGoods.Count > 6 ? 6 : mNonPersistenLogicMember.mDailyActShopGoods.Count;

                            for (int i = 0; i < len; i++)
                            {
                                GameObject go = MonoBehaviour.Instantiate(temp) as GameObject;
                                go.name = i.ToString();
                                NELYShangDianUIItem a = new NELYShangDianUIItem(this, go);
                                a.Refresh(mNonPersistenLogicMember.mDailyActShopGoods[i], NELYShangPing.old);

                                CommonUtils.AddChild(wrapTransform.gameObject, go);
                                mNonPersistenLogicMember.mShangDianUIItem.Add(a);
                            }

                            wrapTransform.gameObject.GetComponent<UIWrapContent>().SortAlphabetically();
                        }
                        else
                        {
                            mUI2DBase.GetComponent<UIPanel>(mUI2DBase.GameObject.transform, mScrollView).alpha = 0;

                            CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLeftMoveBtn).gameObject, false);
                            CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRightMoveBtn).gameObject, false);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Called by the wrap content when a pooled child shows a different data entry: wrapIndex
        /// picks the view and realIndex picks the goods. For example, if data index 7 scrolls into
        /// child 1, item 1 is refreshed with goods[7].
        /// </summary>
        void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            if (mState == UIModulesState.open)
            {
                mNonPersistenLogicMember.mShangDianUIItem[wrapIndex].Refresh(mNonPersistenLogicMember.mDailyActShopGoods[realIndex], mNonPersistenLogicMember.ShopType);
            }
        }


        /// <summary>
        /// Moves the content right by one item width, capped so that x never passes MinMaxX.y. For
        /// example, with x = -400 and itemSize 300, the step is min(300, -280 - -400) = 120, which
        /// brings x to -280.
        /// </summary>
        void OnClickMoveLeft(GameObject go)
        {
            mNonPersistenLogicMember.scrollView.MoveRelative(new Vector3(Math.Min(mNonPersistenLogicMember.wrapContent.itemSize, MinMaxX.y - mNonPersistenLogicMember.scrollView.transform.localPosition.x), 0, 0));
        }

        /// <summary>
        /// Moves the content left by one item width, capped at MinMaxX.x. For example, with x =
        /// -1200 and itemSize 300, the step is -min(300, 172) = -172, which brings x to -1372.
        /// </summary>
        void OnClickMoveRight(GameObject go)
        {
            mNonPersistenLogicMember.scrollView.MoveRelative(new Vector3(-Math.Min(mNonPersistenLogicMember.wrapContent.itemSize, mNonPersistenLogicMember.scrollView.transform.localPosition.x - MinMaxX.x), 0, 0));
        }
        
        void ChouQu(GameObject go)
        {
        }

        void OnClickClose(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// Does nothing unless the screen is open. It restores the other UIs, stops updates and
        /// events, drops the open-only state, releases the back bar, and then destroys the panel
        /// before marking the screen closed.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                Singleton<UIManager>.GetSingleton().RestoreHideAll();

                UnRegistUpdate();
                UnRegistNonPersistenEvent();

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;


                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();


                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;

                ClosePost("");
            }
        }

        /// <summary>
        /// Ignores all events unless the screen is open, and always returns false.
        /// </summary>
        bool OnEvent(Event evt)
        {
            if (mState != UIModulesState.open)
            {
                return false;
            }

            EEventName evtName = evt.GetName();
            switch (evtName)
            {
                case EEventName.EN_UPDATE_TeQuanKaInfo:
                    {
                        for (int i = 0; i < mNonPersistenLogicMember.mShangDianUIItem.Count; i++)
                        {
                            // Asks every pooled item view to refresh after the TeQuan card info
                            // changes.
                            mNonPersistenLogicMember.mShangDianUIItem[i].RefreshBy();
                        }
                    }
                    break;
                case EEventName.EN_OPENNEWBAGBAOXIANG_RET:
                    {
                        CCMsgOpenBaoXiang_Ret mCCMsgOpenBaoXiang_Ret = evt.GetParam("info") as CCMsgOpenBaoXiang_Ret;
                        CommonUtils.ShowRewardCommon(mCCMsgOpenBaoXiang_Ret);
                    }
                    break;
                case EEventName.EN_NIER_DIANJINUM:
                    {
                        // Stores which item was clicked and its cost. The "weizhi" value must be a
                        // numeric string and "cost" a boxed int, or the parse or cast throws.
                        string str = evt.GetParam("weizhi") as string;
                        int cost = (int)evt.GetParam("cost");
                        mNonPersistenLogicMember.DianJiWeiZhi = int.Parse(str);
                        mNonPersistenLogicMember.cost = cost;
                    }
                    break;
                // Handles a purchase result. It relies on DianJiWeiZhi from an earlier
                // EN_NIER_DIANJINUM event to know which view to refresh.
                case EEventName.EN_NIER_UPDATESHOP:
                    {
                        MsgBuyDailyActShopGoods mMsgBuyDailyActShopGoods = evt.GetParam("info") as MsgBuyDailyActShopGoods;
                        MsgDailyActShopGoods mMsgDailyActShopGoods = new MsgDailyActShopGoods();

                        // shop_type 1 selects the new goods list and sorts it again so it keeps
                        // the same order as the displayed list. Any other value selects the old
                        // list.
                        if (mMsgBuyDailyActShopGoods.shop_type == 1)
                        {
                            mNonPersistenLogicMember.mDailyActShopGoods = PlayState.mainPlayer.Attribute.newShopGoods;
                            mNonPersistenLogicMember.mDailyActShopGoods.Sort((a, b) =>
                            {
                                if (a.SortID > b.SortID)
                                    return 1;
                                if (a.SortID < b.SortID)
                                    return -1;
                                return 0;
                            });
                        }
                        else
                            mNonPersistenLogicMember.mDailyActShopGoods = PlayState.mainPlayer.Attribute.oldShopGoods;

                        // For each goods entry whose name matches, it builds a fresh goods message
                        // with the new stock count goods_num and passes it only to the clicked
                        // view. The player's list entry itself is not changed here.
                        for (int i = 0; i < mNonPersistenLogicMember.mDailyActShopGoods.Count; i++)
                        {
                            if (mMsgBuyDailyActShopGoods.goods_ori_name == mNonPersistenLogicMember.mDailyActShopGoods[i].goodsName)
                            {
                                mMsgDailyActShopGoods.cost = mNonPersistenLogicMember.mDailyActShopGoods[i].cost;
                                mMsgDailyActShopGoods.goodsName = mNonPersistenLogicMember.mDailyActShopGoods[i].goodsName;
                                mMsgDailyActShopGoods.AddNum = mNonPersistenLogicMember.mDailyActShopGoods[i].AddNum;
                                mMsgDailyActShopGoods.StockNum = mMsgBuyDailyActShopGoods.goods_num;
                                mMsgDailyActShopGoods.TeQuanGoods = mNonPersistenLogicMember.mDailyActShopGoods[i].TeQuanGoods;
                                mMsgDailyActShopGoods.BioaQianGoods = mNonPersistenLogicMember.mDailyActShopGoods[i].BioaQianGoods;
                                // The view's type is cast from shop_type + 1; for example,
                                // shop_type 1 becomes enum value 2.
                                mNonPersistenLogicMember.mShangDianUIItem[mNonPersistenLogicMember.DianJiWeiZhi].Refresh(mMsgDailyActShopGoods, (NELYShangPing)(mMsgBuyDailyActShopGoods.shop_type + 1));
                                Event tempevent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NIER_UPDATESCORE);

                                // The score label is updated before the EN_NIER_UPDATESCORE event
                                // is posted, so other listeners react after this label already
                                // shows the new score.
                                mNonPersistenLogicMember.JiFenLabel.text = PlayState.mainPlayer.Attribute.DailyActScore.ToString();

                                Singleton<EventManager>.GetSingleton().PostEvent(tempevent);
                            }
                        }
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Runs each frame while open, because Open calls RegistUpdate and Close calls
        /// UnRegistUpdate. It calls SetActive only when the arrow state needs to change.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (mState == UIModulesState.open)
            {
                // At or above -280 the content cannot move further right, so the left arrow is
                // hidden.
                if (mNonPersistenLogicMember.scrollView.transform.localPosition.x >= MinMaxX.y)
                {
                    if (mNonPersistenLogicMember.leftBtn.activeSelf)
                    {
                        mNonPersistenLogicMember.leftBtn.SetActive(false);
                    }
                }
                else
                {
                    if (!mNonPersistenLogicMember.leftBtn.activeSelf)
                    {
                        mNonPersistenLogicMember.leftBtn.SetActive(true);
                    }
                }

                // At or below -1372 the content cannot move further left, so the right arrow is
                // hidden.
                if (mNonPersistenLogicMember.scrollView.transform.localPosition.x <= MinMaxX.x)
                {
                    if (mNonPersistenLogicMember.rightBtn.activeSelf)
                    {
                        mNonPersistenLogicMember.rightBtn.SetActive(false);
                    }
                }
                else
                {
                    if (!mNonPersistenLogicMember.rightBtn.activeSelf)
                    {
                        mNonPersistenLogicMember.rightBtn.SetActive(true);
                    }
                }

                // With fewer than five goods, both arrows end each frame hidden, whatever the
                // scroll position set above.
                if (mNonPersistenLogicMember.mDailyActShopGoods.Count < 5)
                {
                    mNonPersistenLogicMember.rightBtn.SetActive(false);
                    mNonPersistenLogicMember.leftBtn.SetActive(false);
                }
            }
        }
    }
}
