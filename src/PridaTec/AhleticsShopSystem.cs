/*
 * Drives the arena shop window: Init subscribes to shop and player-attribute events, Open builds
 * the 2D UI and wires its buttons, and the goods list is built only once an EN_SHOPFIELD_UPDATE
 * for this shop type arrives. State moves init, open, synServerFinish, close. OnEvent dispatches
 * differently in open and in synServerFinish, so the first field update builds everything through
 * FirstRefresh and later ones rebuild only the goods through Refresh_Change. Shop data is read
 * fresh each time from the main player's shop info, and spawned goods objects sit in a per-opening
 * map keyed by field index. Init must run before Open.
 */
using System;
using System.Collections.Generic;
using ResourceControl;
using NetProto;
using UnityEngine;

namespace  PridaTec
{
    public class AhleticsShopSystem
    {
        public AhleticsShopSystem()
        {
        }

        public UIModulesState State
        {
            get
            {
                return mState;
            }
        }

        /// <summary>
        /// Must be called before Open: the receiver created here routes the five registered events
        /// to OnEvent for the whole lifetime of the system, not just while the window is open.
        /// </summary>
        public void Init()
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE);
            mEventReceiver.RegisterEvent(EEventName.EN_SHOP_NOTIFY);
            mEventReceiver.RegisterEvent(EEventName.EN_SHOPFIELD_UPDATE);
            mEventReceiver.RegisterEvent(EEventName.EN_SHOP_FIELDSELLOUT);
            mEventReceiver.RegisterEvent(EEventName.EN_SHOP_FREEREFRESHCOUNT_UPDATE);
            mState = UIModulesState.init;
        }

        /// <summary>
        /// Mirrors Init event by event; afterwards mEventReceiver is null, so Init has to run again
        /// before any event is received.
        /// </summary>
        public void UnInit()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE);
            mEventReceiver.UnregisterEvent(EEventName.EN_SHOP_NOTIFY);
            mEventReceiver.UnregisterEvent(EEventName.EN_SHOPFIELD_UPDATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_SHOP_FIELDSELLOUT);
            mEventReceiver.UnregisterEvent(EEventName.EN_SHOP_FREEREFRESHCOUNT_UPDATE);
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// A second call does nothing while the window is open or already synced. The two currency
        /// labels are filled here, but the goods grid stays empty until FirstRefresh runs from an
        /// EN_SHOPFIELD_UPDATE event.
        /// </summary>
        public void Open()
        {
            if (UIModulesState.open == mState || UIModulesState.synServerFinish == mState)
            {
                return;
            }

            // Fresh per-opening state, which also resets the first-update flags so the currency
            // labels do not animate on their initial fill.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            // The close button and the full-screen blocker share CloseOnClick; the currency area
            // uses onPress so its tooltip shows only while held.
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mRefreshButton).gameObject).onClick += RefreshOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mCloseButton).gameObject).onClick += CloseOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mCloseButton2).gameObject).onClick += CloseOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mJunXu).gameObject).onPress += OnShowHuoBiToolTip;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mZuanShi).gameObject).onClick += OnZuanShiClick;
            // Called before Show so the labels already hold values when the window appears; this
            // first call uses up the first-update flags.
            UpdateJunXu();
            UpdateRMB();
            mUI2DBase.Show("");
            mState = UIModulesState.open;
        }

        /// <summary>
        /// Only tears down from open or synServerFinish; in any other state, including after a
        /// previous Close, it does nothing.
        /// </summary>
        public void Close()
        {
            if (UIModulesState.open == mState || UIModulesState.synServerFinish == mState)
            {
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }

        //第一次打开需要服务器数据来刷新界面
        private void FirstRefresh()
        {

            // Runs only from OnEvent in the open state. It fills every label and the grid from
            // this shop's info, then switches to synServerFinish so later events take the lighter
            // paths.
            ShopPropertyCfg cfg = Singleton<ShopPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mShopType);

            UpdateJunXu();

            UpdateRMB();

            // The next refresh hour is zero-padded to two digits: 8 gives "08:00", 14 gives
            // "14:00".
            mUI2DBase.GameObject.transform.FindChild(mRefreshTimeLable).gameObject.GetComponent<UILabel>().text = (cfg.GetNextGoodsRefreshTime() < 10 ? "0" : "") + cfg.GetNextGoodsRefreshTime().ToString() + ":00";

            mUI2DBase.GameObject.transform.FindChild(mRefreshCount).gameObject.GetComponent<UILabel>().text = PlayState.mainPlayer.mCompleteMember.GetShopInfo(mNonPersistenLogicMember.mShopType).FreeRefreashCount.ToString();

            // The free-count number and its caption are hidden together when no free refreshes
            // remain.
            mUI2DBase.GameObject.transform.FindChild(mRefreshCount).gameObject.GetComponent<UILabel>().enabled = PlayState.mainPlayer.mCompleteMember.GetShopInfo(mNonPersistenLogicMember.mShopType).FreeRefreashCount != 0;

            mUI2DBase.GameObject.transform.FindChild(mFreeCountDesLabel).gameObject.GetComponent<UILabel>().enabled = PlayState.mainPlayer.mCompleteMember.GetShopInfo(mNonPersistenLogicMember.mShopType).FreeRefreashCount != 0;

            //清除数据，此次函数的意图是从新刷新商品，所以，由于掉线等问题没有把数据清除干净时，需要人为的清除
            foreach (GameObject item in mNonPersistenLogicMember.mAllGoodsItems.Values)
            {
                // Unity defers Destroy to the end of the frame, but the map is cleared right away
                // so the new items can reuse the same keys.
                UnityEngine.Object.Destroy(item);
            }

            mNonPersistenLogicMember.mAllGoodsItems.Clear();

            GameObject grid = mUI2DBase.GameObject.transform.FindChild(mGoodsGrid).gameObject;


            // Keys are field indexes, so skipped empty fields leave gaps: with goods in fields 0
            // and 2 and field 1 empty, the keys are 0 and 2. GoodsOnClick relies on this to map an
            // item back to its field.
            for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.GetShopInfo(mNonPersistenLogicMember.mShopType).FieldInfo.Count; i++)
            {
                ShopFieldInfo temp = PlayState.mainPlayer.mCompleteMember.GetShopInfo(mNonPersistenLogicMember.mShopType).FieldInfo[i];

                if (0 == temp.Field_GoodsCount)
                {
                    continue;
                }

                // Each item starts from a fresh prefab instance, so the grey colours and atlases
                // set for sold-out goods never carry over to a new item.
                GameObject goodsItem = UnityEngine.Object.Instantiate(ResourceManager.LoadPrefabCareLocal(mGoodsItem)) as GameObject;
                if (!temp.Field_SellOut)
                {
                    GoodsRefresh(goodsItem, temp.Field_GoodsOriName, temp);
                }
                else
                {
                    GreyGoodsRefresh(goodsItem, temp.Field_GoodsOriName, temp);
                }

                CommonUtils.AddChild(grid, goodsItem);

                UIEventListener.Get(goodsItem).onClick += GoodsOnClick;
                mNonPersistenLogicMember.mAllGoodsItems.Add(i, goodsItem);
            }

            // The column count is half the field count rounded up, and empty fields count too: 7
            // fields give (7+1)/2 = 4 columns, 6 fields give 3.
            grid.GetComponent<UITable>().columns = (PlayState.mainPlayer.mCompleteMember.GetShopInfo(mNonPersistenLogicMember.mShopType).FieldInfo.Count + 1) / 2;
            grid.GetComponent<UITable>().repositionNow = true;



            // From here on, OnEvent uses its switch branch, and a further EN_SHOPFIELD_UPDATE goes
            // to Refresh_Change instead of coming back here.
            mState = UIModulesState.synServerFinish;
        }

        /// <summary>
        /// Fills an item for goods still on sale: name, a count such as "x5", quality frame, icon,
        /// the price on both its label and its shadow, and the fragment marker. The button scale
        /// effect stays on so the item reacts when pressed.
        /// </summary>
        private void GoodsRefresh(GameObject goodsItem, string oriName, ShopFieldInfo shopField)
        {
            string icon = "";
            string sprite = "";
            uint color = 0;
            string name = "";

            // Fills the icon atlas, sprite, colour and display name from the item's name key; the
            // colour is not used here.
            CommonUtils.GetGoodsInfo(oriName, ref icon, ref sprite, ref color, ref name);



            goodsItem.transform.FindChild(mGoodsName).gameObject.GetComponent<UILabel>().text = name;
            goodsItem.transform.FindChild(mGoodsCount).gameObject.GetComponent<UILabel>().text = "x" + shopField.Field_GoodsCount.ToString();
            CommonUtils.SetGoodsQualityIcon(goodsItem.transform.FindChild(mGoodsPinJieKuang).gameObject.GetComponent<UISprite>(), oriName);
            CommonUtils.SetIcon(goodsItem.transform.FindChild(mGoodsIconSprite).gameObject.GetComponent<UISprite>(), icon, sprite);
            goodsItem.transform.FindChild(mPrice).gameObject.GetComponent<UILabel>().text = shopField.Field_Price.ToString();
            goodsItem.transform.FindChild(mPrice + "/Shadow").gameObject.GetComponent<UILabel>().text = shopField.Field_Price.ToString();

            goodsItem.transform.FindChild(mGoodsMoneyIcon).gameObject.SetActive(true);
            CommonUtils.UpdateSuiPianIcon(Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(oriName), goodsItem.transform.FindChild(mSuiPianIcon).gameObject, false);
            goodsItem.transform.FindChild(mSuiPianIconGrey).gameObject.SetActive(false);
            goodsItem.GetComponent<UIButtonScale>().enabled = true;
        }

        /// <summary>
        /// Sold-out variant of GoodsRefresh. The text turns grey, and each sprite switches to an
        /// atlas named with a "Grey" suffix while keeping its sprite name, so atlas A with sprite S
        /// becomes atlas AGrey with sprite S.
        /// </summary>
        private void GreyGoodsRefresh(GameObject goodsItem, string oriName, ShopFieldInfo shopField)
        {
            string icon = "";
            string sprite = "";
            uint color = 0;
            string name = "";

            CommonUtils.GetGoodsInfo(oriName, ref icon, ref sprite, ref color, ref name);



            goodsItem.transform.FindChild(mGoodsName).gameObject.GetComponent<UILabel>().text = name;
            goodsItem.transform.FindChild(mGoodsName).gameObject.GetComponent<UILabel>().color = UnityEngine.Color.grey;
            goodsItem.transform.FindChild(mGoodsCount).gameObject.GetComponent<UILabel>().text = "x" + shopField.Field_GoodsCount.ToString();
            goodsItem.transform.FindChild(mGoodsCount).gameObject.GetComponent<UILabel>().color = UnityEngine.Color.grey;
            // The quality frame is replaced by the shared grey frame, whose atlas and sprite names
            // sit at indexes 0 and 1.
            CommonUtils.SetIcon(goodsItem.transform.FindChild(mGoodsPinJieKuang).gameObject.GetComponent<UISprite>(), Singleton<PublicIconPropertyCfg>.GetSingleton().mPingJieGreyIconName[0], Singleton<PublicIconPropertyCfg>.GetSingleton().mPingJieGreyIconName[1]);
            CommonUtils.SetIcon(goodsItem.transform.FindChild(mGoodsIconSprite).gameObject.GetComponent<UISprite>(), icon + "Grey", sprite);
            goodsItem.transform.FindChild(mPrice).gameObject.GetComponent<UILabel>().text = shopField.Field_Price.ToString();
            goodsItem.transform.FindChild(mPrice + "/Shadow").gameObject.GetComponent<UILabel>().text = shopField.Field_Price.ToString();
            goodsItem.transform.FindChild(mPrice).gameObject.GetComponent<UILabel>().color = UnityEngine.Color.grey;
            goodsItem.transform.FindChild(mGoodsSelledSprite).gameObject.SetActive(true);
            UISprite back1 = goodsItem.transform.FindChild(mGoodsBack1).gameObject.GetComponent<UISprite>();
            CommonUtils.SetIcon(back1, back1.atlas.name + "Grey", back1.spriteName);
            UISprite back2 = goodsItem.transform.FindChild(mGoodsBack2).gameObject.GetComponent<UISprite>();
            CommonUtils.SetIcon(back2, back2.atlas.name + "Grey", back2.spriteName);

            goodsItem.transform.FindChild(mGoodsMoneyIcon).gameObject.SetActive(true);
            UISprite moneySprite = goodsItem.transform.FindChild(mGoodsMoneyIcon).gameObject.GetComponent<UISprite>();
            CommonUtils.SetIcon(moneySprite, moneySprite.atlas.name + "Grey", moneySprite.spriteName);
            GoodsPropertyCfg GoodsCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(oriName);

            // Swaps the coloured fragment marker for its grey twin, the reverse of what
            // GoodsRefresh does.
            goodsItem.transform.FindChild(mSuiPianIcon).gameObject.SetActive(false);

            CommonUtils.UpdateSuiPianIcon(GoodsCfg, goodsItem.transform.FindChild(mSuiPianIconGrey).gameObject, true);

            // Disabling the scale effect removes the press feedback; GoodsOnClick still receives
            // the click and filters out sold-out fields itself.
            goodsItem.GetComponent<UIButtonScale>().enabled = false;
        }

        /// <summary>
        /// Rebuilds only the goods grid after a later field update. The free-count labels and the
        /// column count set by FirstRefresh are left as they were, and the caller updates the
        /// refresh-time label.
        /// </summary>
        private void Refresh_Change()
        {
            //清除数据
            foreach (GameObject item in mNonPersistenLogicMember.mAllGoodsItems.Values)
            {
                UnityEngine.Object.Destroy(item);
            }

            mNonPersistenLogicMember.mAllGoodsItems.Clear();

            GameObject grid = mUI2DBase.GameObject.transform.FindChild(mGoodsGrid).gameObject;


            for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.GetShopInfo(mNonPersistenLogicMember.mShopType).FieldInfo.Count; i++)
            {
                ShopFieldInfo temp = PlayState.mainPlayer.mCompleteMember.GetShopInfo(mNonPersistenLogicMember.mShopType).FieldInfo[i];

                if (0 == temp.Field_GoodsCount)
                {
                    continue;
                }

                GameObject goodsItem = UnityEngine.Object.Instantiate(ResourceManager.LoadPrefabCareLocal(mGoodsItem)) as GameObject;
                if (!temp.Field_SellOut)
                {
                    GoodsRefresh(goodsItem, temp.Field_GoodsOriName, temp);
                }
                else
                {
                    GreyGoodsRefresh(goodsItem, temp.Field_GoodsOriName, temp);
                }

                CommonUtils.AddChild(grid, goodsItem);

                UIEventListener.Get(goodsItem).onClick += GoodsOnClick;
                mNonPersistenLogicMember.mAllGoodsItems.Add(i, goodsItem);
            }

            grid.GetComponent<UITable>().repositionNow = true;
        }



        /// <summary>
        /// Always returns false. In the open state, only a field update for this shop is acted on,
        /// and it performs the first full build. After that, field updates rebuild the goods,
        /// attribute changes refresh both currency labels, and free-count changes update their
        /// labels. In any other state, every event is ignored.
        /// </summary>
        private bool OnEvent(Event evt)
        {

            if (UIModulesState.open == mState)
            {
                if (evt.GetName() == EEventName.EN_SHOPFIELD_UPDATE)
                {
                    // Shop-field events carry the shop type under "type", while EN_SHOP_NOTIFY
                    // uses "ShopType".
                    NetProto.EShopType type = (NetProto.EShopType)evt.GetParam("type");
                    if (mNonPersistenLogicMember.mShopType == type)
                    {
                        FirstRefresh();
                    }
                }
            }
            else if (UIModulesState.synServerFinish == mState)
            {
                switch (evt.GetName())
                {
                    case EEventName.EN_SHOP_FIELDSELLOUT:
                        {

                        }
                        break;
                    case EEventName.EN_SHOPFIELD_UPDATE:
                        {

                            NetProto.EShopType type = (NetProto.EShopType)evt.GetParam("type");
                            if (mNonPersistenLogicMember.mShopType == type)
                            {
                                Refresh_Change();

                                ShopPropertyCfg cfg = Singleton<ShopPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mShopType);
                                mUI2DBase.GameObject.transform.FindChild(mRefreshTimeLable).gameObject.GetComponent<UILabel>().text = (cfg.GetNextGoodsRefreshTime() < 10 ? "0" : "") + cfg.GetNextGoodsRefreshTime().ToString() + ":00";

                            }
                        }
                        break;

                    case EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE:
                        {
                            UpdateJunXu();
                            UpdateRMB();
                        }
                        break;
                    case EEventName.EN_SHOP_NOTIFY:
                        {
                            NetProto.EShopType type = (NetProto.EShopType)evt.GetParam("ShopType");
                            if (mNonPersistenLogicMember.mShopType == type)
                            {
                            }
                        }
                        break;
                    case EEventName.EN_SHOP_FREEREFRESHCOUNT_UPDATE:
                        {
                            // The same three label updates as in FirstRefresh, reading the count
                            // again from the player's shop info.
                            mUI2DBase.GameObject.transform.FindChild(mRefreshCount).gameObject.GetComponent<UILabel>().text = PlayState.mainPlayer.mCompleteMember.GetShopInfo(mNonPersistenLogicMember.mShopType).FreeRefreashCount.ToString();
                            mUI2DBase.GameObject.transform.FindChild(mRefreshCount).gameObject.GetComponent<UILabel>().enabled = PlayState.mainPlayer.mCompleteMember.GetShopInfo(mNonPersistenLogicMember.mShopType).FreeRefreashCount != 0;
                            mUI2DBase.GameObject.transform.FindChild(mFreeCountDesLabel).gameObject.GetComponent<UILabel>().enabled = PlayState.mainPlayer.mCompleteMember.GetShopInfo(mNonPersistenLogicMember.mShopType).FreeRefreashCount != 0;
                        }
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// Shows the arena currency with N0 grouping, so 12345 becomes "12,345" in a culture that
        /// groups with commas. Only a changed value is written. The first change after Open is
        /// written silently, and each later one replays the scale tween from its start.
        /// </summary>
        private void UpdateJunXu()
        {
            GameObject junXuLabel = mUI2DBase.GameObject.transform.FindChild(mJunXuCount).gameObject;
            // The shadow label mirrors the main label's text.
            GameObject junXuShaLabel = mUI2DBase.GameObject.transform.FindChild(mJunXuCount + "/Shadow").gameObject;

            string newText = PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJJCMoney.ToString("N0");
            if (junXuLabel.GetComponent<UILabel>().text != newText)
            {
                if (!mNonPersistenLogicMember.mFirstUpdateJunXu)
                {
                    junXuLabel.GetComponent<TweenScale>().ResetToBeginning();
                    junXuLabel.GetComponent<TweenScale>().PlayForward();
                }
                else
                {
                    mNonPersistenLogicMember.mFirstUpdateJunXu = false;
                }



                junXuLabel.GetComponent<UILabel>().text = newText;

                junXuShaLabel.GetComponent<UILabel>().text = newText;
            }
        }

        /// <summary>
        /// Same pattern as UpdateJunXu, applied to the player's RMB balance and using its own
        /// first-update flag.
        /// </summary>
        private void UpdateRMB()
        {
            GameObject rmbLabel = mUI2DBase.GameObject.transform.FindChild(mNormalShop_RMBCount).gameObject;
            GameObject rmbShaLabel = mUI2DBase.GameObject.transform.FindChild(mNormalShop_RMBCount + "/Shadow").gameObject;

            string newText = PlayState.mainPlayer.Attribute.mCurRMB.ToString("N0");
            if (rmbLabel.GetComponent<UILabel>().text != newText)
            {
                if (!mNonPersistenLogicMember.mFirstUpdateRMB)
                {
                    rmbLabel.GetComponent<TweenScale>().ResetToBeginning();
                    rmbLabel.GetComponent<TweenScale>().PlayForward();
                }
                else
                {
                    mNonPersistenLogicMember.mFirstUpdateRMB = false;
                }



                rmbLabel.GetComponent<UILabel>().text = newText;
                rmbShaLabel.GetComponent<UILabel>().text = newText;
            }
        }

        //界面元素响应函数
        private void CloseOnClick(UnityEngine.GameObject obj)
        {
            Close();
        }

        /// <summary>
        /// Acts only when no free refreshes remain: it asks for confirmation at a fixed cost of 1.
        /// The confirm callback shows the not-enough-RMB message at depth 2000 when the balance is
        /// below that cost, while cancel and close just hide the box.
        /// </summary>
        private void RefreshOnClick(UnityEngine.GameObject obj)
        {
            if (0 == PlayState.mainPlayer.mCompleteMember.GetShopInfo(mNonPersistenLogicMember.mShopType).FreeRefreashCount)
            {
                int cost = 1;
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026, "Code.txt"),
                    string.Format(StrTable.getStr(100168, "Code.txt"), cost.ToString()), "",
                    StrTable.getStr(100176, "Code.txt"), StrTable.getStr(100096, "Code.txt"),
                    self =>
                    {
                        if (cost > PlayState.mainPlayer.Attribute.mCurRMB)
                            CommonUtils.RMBLackMsg(cost, UI2DBase.DepthLevel.Level_2000);
                    }, self => { Singleton<MsgBox>.GetSingleton().Hide(self); },
                    self => { Singleton<MsgBox>.GetSingleton().Hide(self); }, null, false, UI2DBase.DepthLevel.Level_5000);
            }
        }

        /// <summary>
        /// Finds the clicked item's field index by scanning the map values. It then posts
        /// EN_OPEN_CONFIRMBUTGOODS_UI with that index and the shop type, but only when the index is
        /// still inside the player's field list and that field is not sold out.
        /// </summary>
        private void GoodsOnClick(UnityEngine.GameObject obj)
        {
            Event newEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_CONFIRMBUTGOODS_UI);
            int index = -1;
            foreach (KeyValuePair<int, GameObject> iter in mNonPersistenLogicMember.mAllGoodsItems)
            {
                if (iter.Value == obj)
                {
                    index = iter.Key;
                    break;
                }
            }

            // An index of -1 means the object is not one of the current goods items.
            if (-1 == index)
            {
                UnityEngine.Debug.Log("mark this is impossible!!!");
                return;
            }


            // The field list may have changed since the items were built, so the index is checked
            // again against the current data.
            if (PlayState.mainPlayer.mCompleteMember.GetShopInfo(mNonPersistenLogicMember.mShopType).FieldInfo.Count > index
                && !PlayState.mainPlayer.mCompleteMember.GetShopInfo(mNonPersistenLogicMember.mShopType).FieldInfo[index].Field_SellOut)
            {
                newEvt.AddParam("Index", index);
                newEvt.AddParam("ShopType", mNonPersistenLogicMember.mShopType);
                Singleton<EventManager>.GetSingleton().PostEvent(newEvt);
            }
        }

        /// <summary>
        /// onPress passes true on press and false on release, so the tooltip appears at the mouse
        /// position at press time and stays until release.
        /// </summary>
        private void OnShowHuoBiToolTip(GameObject obj, bool state)
        {
            if (!state)
            {
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
            }
            else
            {
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(StrTable.getStr(100988, "Code.txt"), new UnityEngine.Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y), 0);
            }
        }

        /// <summary>
        /// Opens the VIP window on its payment page.
        /// </summary>
        private void OnZuanShiClick(GameObject obj)
        {
            Event evnt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
            evnt.AddParam("type", VIPUIType.PAY);
            Singleton<EventManager>.GetSingleton().SendEvent(evnt);

        }


        //属性
        private class NonPersistenLogicMember
        {
            public int mPaoPaoIndex = 0;
            /// <summary>
            /// Maps field index to spawned goods object; it is emptied and refilled on every
            /// rebuild.
            /// </summary>
            public Dictionary<int, GameObject> mAllGoodsItems = new Dictionary<int, GameObject>();
            /// <summary>
            /// Every shop lookup in this class uses this type, which stays EST_ARENA.
            /// </summary>
            public NetProto.EShopType mShopType = NetProto.EShopType.EST_ARENA;
            /// <summary>
            /// Stays true until the first label change after Open, which is written without the
            /// scale tween.
            /// </summary>
            public bool mFirstUpdateJunXu = true;
            public bool mFirstUpdateRMB = true;

        }


        private UIModulesState mState;
        private EventReceiver mEventReceiver;
        private UI2DBase mUI2DBase = null;
        /// <summary>
        /// Created on Open and dropped on Close, so each opening starts with empty goods and fresh
        /// flags.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember; // 不需要持久化的数据

        //成员  
        //UI界面

        private string mUIName = "jingjichangshangdian";

        // current amount of the junxu
        private string mJunXuCount = "XianShi_5_20/JJCJX/ShuLiang";
        /// <summary>
        /// Paths from the UI root to named children; the count paths get "/Shadow" appended to
        /// reach their shadow labels.
        /// </summary>
        private string mJunXu = "XianShi_5_20/JJCJX";

        // current amount of the zhuanshi
        private string mNormalShop_RMBCount = "XianShi_5_20/ZhuanShi/ShuLiang";
        private string mZuanShi = "XianShi_5_20/ZhuanShi";

        private string mRefreshTimeLable = "XianShi_5_20/DaoJiShi";
        private string mRefreshCount = "XianShi_5_20/MianFeiShuaXingCiShu";
        private string mFreeCountDesLabel = "XianShi_5_20/MianFeiCiShuMiaoShu";
        private string mRefreshButton = "XianShi_5_20/ShuaXing";
        private string mCloseButton = "XianShi_5_20/GuanBi";
        private string mCloseButton2 = "QuanPingZhuDang";
        private string mGoodsGrid = "XianShi_5_20/ShangPing/Table";

        /// <summary>
        /// Prefab name for one goods entry; the names below are paths inside each instance of it.
        /// </summary>
        private string mGoodsItem = "ShangPingItem";
        private string mGoodsName = "MingZhi";
        private string mGoodsCount = "ShuLiang";
        private string mGoodsPinJieKuang = "PingJieKuang";
        private string mGoodsIconSprite = "ShangPing";
        private string mPrice = "JiaGei";
        private string mGoodsSelledSprite = "ShouWan";
        private string mGoodsBack1 = "DiBan1";
        private string mGoodsBack2 = "DiBan2";
        /// <summary>
        /// Nested path to the currency icon inside a goods item.
        /// </summary>
        private string mGoodsMoneyIcon = "HuoBi/JJCJX";
        private string mSuiPianIcon = "SuiPianIcon";
        private string mSuiPianIconGrey = "SuiPianIconGrey";

    }
}
