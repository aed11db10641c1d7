/*
 * Shows the auction-house sell panel: a left column of goods-type tabs, one scrolling grid per tab
 * listing the player's goods of that type, and a right detail panel where a quantity is chosen and
 * a sell request is sent. Open creates the UI, resolves the widgets, binds the buttons and calls
 * UIInit, which builds one tab, one scroll view and one wrap callback for each type id in
 * AHCfg.PaimaiType. The wrap callbacks fill four slots per row, record which goods each slot shows
 * in ItemDic and auto-select a tab's first goods. From there ClickTag and ClickGoods drive
 * RefreshRightUI and ChangePrice, and SendPiamiInfo packs the current selection into a sell
 * message. Close tears the UI down and resets the current tab and the stored first slots, so the
 * next Open starts from the first tab again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetProto;
using ProtoBuf;
using ResourceControl;

namespace PridaTec
{
    /// <summary>
    /// Lifecycle follows mState: Init sets init, Open sets open, Close sets close and UnInit sets
    /// unInit. The wrap callbacks fill slots only while the state is open, and Close tears down
    /// only from the open state.
    /// </summary>
    public class PaimaiGoodsXiangxi : BaseUI
    {
        /// <summary>
        /// Per-open holder that Open creates and Close releases; its Destory body is empty.
        /// </summary>
        public class NonPersistenLogicMember
        {
            public void Destory()
            {
               
            }
        }

        /// <summary>
        /// Static, so every instance shares it. Close calls Destory on it only from the open state,
        /// after Open has assigned it.
        /// </summary>
        public static NonPersistenLogicMember mNonPersistenLogicMember = null;

        private EventReceiver mEventReceiver = null;

        /// <summary>
        /// Prefab name passed to Create2DUI. The strings below are child paths that Open and UIInit
        /// resolve under the UI root or a row, so they must match the prefab hierarchy.
        /// </summary>
        private string mUIName = "PaimaiGoodsXiangxi";
        private string leftGrid = "GoodsTypeBtn/LeftBtnGrid";
        private string lable = "Label";
        private string GoodsScroll = "GoodsScrollView";
        private string mScrollType = "ScrollType";
        private string mwrap = "Wrap";
        /// <summary>
        /// Row prefab loaded in UIInit. Each row has slots named "1" to "4", and each slot has Icon
        /// and Num children that RefreshItem reads.
        /// </summary>
        private string mGoodsItem = "Goods";
        private string mclosebtn = "CloseBtn";
        private string mclicking = "Clicking";
        private string mrightgoods = "RightXiangxi/Goods";
        private string mgoodsicon = "RightXiangxi/Goods/Icon";
        private string mgoodsnum = "RightXiangxi/Goods/HaveNum";
        private string mgoodsname = "RightXiangxi/Goods/Name";
        private string mgoodsdis = "RightXiangxi/GoodsDis/Dis";
        private string mdijia = "RightXiangxi/Dijia/Num";
        private string myikoujia = "RightXiangxi/Yikoujia/Num";
        private string mpaimainum = "RightXiangxi/PiamaiShuliang/Num";
        private string mbtnjian = "RightXiangxi/PiamaiShuliang/JianBtn";
        private string mbtnjia = "RightXiangxi/PiamaiShuliang/jiaBtn";
        private string mbtnmax = "RightXiangxi/PiamaiShuliang/MaxBtn";
        private string mtime = "RightXiangxi/Time/Num";
        private string mpaimaiBtn = "PaimaiBtn";
        private string mnotPaimai = "NotPaimai";

        private Transform LeftGrid = null;
        private Transform ScrollType = null;

        /// <summary>
        /// Maps each slot GameObject to the goods name (mOriginalName) it shows now. The wrap
        /// callbacks overwrite the entry whenever a row is recycled, so ClickGoods always reads the
        /// name the slot currently displays.
        /// </summary>
        private Dictionary<GameObject, string> ItemDic = new Dictionary<GameObject, string>();
        /// <summary>
        /// Wrap callbacks indexed by tab position. UIInit assigns WrapList[i] to the i-th type's
        /// wrap content, so at most five type ids can be configured.
        /// </summary>
        private List<UIWrapContent.OnInitializeItem> WrapList = new List<UIWrapContent.OnInitializeItem>();
        /// <summary>
        /// Name of the selected goods. JiaClick, MaxClick and SendPiamiInfo read it, and the wrap
        /// callbacks compare it with ItemDic to decide whether the highlight belongs on a recycled
        /// slot.
        /// </summary>
        private string CurClickGoods = string.Empty;

        /// <summary>
        /// 物品品阶框
        /// </summary>
        private UISprite GoodsPinzhikuang = null;

        /// <summary>
        /// 物品图标
        /// </summary>
        private UISprite GoodsIcon = null;

        /// <summary>
        /// 物品名称
        /// </summary>
        private UILabel GoodsName = null;

        /// <summary>
        /// 物品剩余数量
        /// </summary>
        private UILabel GoddsNum = null;
        /// <summary>
        /// 物品描述
        /// </summary>
        private UILabel GoodsDis = null;

        /// <summary>
        /// 拍卖底价
        /// </summary>

        private UILabel Piamidijia = null;

        /// <summary>
        /// 一口价
        /// </summary>
        private UILabel Yikoujia = null;

        /// <summary>
        /// 拍卖数量
        /// </summary>
        private UILabel PiamiCount = null;

        /// <summary>
        /// 拍卖时间
        /// </summary>
        private UILabel PiamiaTime = null;

        /// <summary>
        /// 拍卖按钮
        /// </summary>
        private UISprite PaimaiBtn = null;

        /// <summary>
        /// 拍卖加号
        /// </summary>
        private UISprite Paimaijia = null;

        /// <summary>
        /// 拍卖减号
        /// </summary>
        private UISprite Paimaijian = null;

        /// <summary>
        /// 最大值
        /// </summary>
        private UISprite PaimaiMax = null;

        /// <summary>
        /// 无拍卖品
        /// </summary>
        private GameObject NotPaimaiGoods = null;

        /// <summary>
        /// Slots per row. UIInit's row count divides by a literal 4, so the two values must stay
        /// equal.
        /// </summary>
        private int linecont = 4;
        /// <summary>
        /// For each type id, the slot that held the tab's first goods when it was auto-selected.
        /// ClickTag reselects it when the tab is revisited, and Close clears it.
        /// </summary>
        private Dictionary<string, GameObject> FirstObj = new Dictionary<string,GameObject>();

        /// <summary>
        /// 点击的框
        /// </summary>
        private Transform Clicking = null;

        /// <summary>
        /// Type id of the tab on show. Empty means none, so the first ClickTag after Open or Close
        /// always runs.
        /// </summary>
        private string CurTag = string.Empty;
        /// <summary>
        /// Slot that now carries the highlight; the wrap callbacks compare recycled slots against
        /// it.
        /// </summary>
        private GameObject CurClickObj = null;
        /// <summary>
        /// For each type id, whether the tab's first goods have already been auto-selected. UIInit
        /// resets every entry to false.
        /// </summary>
        private Dictionary<string,bool> IsFirst = new Dictionary<string,bool>();
        /// <summary>
        /// Quantity to sell. Each new selection resets it to 1, and JianClick and JiaClick keep it
        /// between 1 and the owned count.
        /// </summary>
        private int CurPaiCount = 1;
        /// <summary>
        /// Goods name last shown in the detail panel; the quantity buttons pass it to ChangePrice.
        /// </summary>
        private string GoodsID = string.Empty;
        private void RegistNonPersistenEvent()
        {
           
        }

        private void UnRegistNonPersistenEvent()
        {
           
        }

        public override void Init()
        {
            // Only the event receiver is created here. The widgets are resolved in Open, after the
            // 2D UI exists.
            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
            mState = UIModulesState.init;
        }

        /// <summary>
        /// Unregisters the update and drops the receiver, but does not close a UI that is still
        /// open.
        /// </summary>
        public override void UnInit()
        {
            UnRegistUpdate();
            mEventReceiver = null;
            mState = UIModulesState.unInit;

        }

        /// <summary>
        /// Does nothing unless the UI is open, so a second Close has no effect. FirstObj and CurTag
        /// are reset here so the next Open selects the first tab and its first goods anew; IsFirst
        /// is reset by UIInit instead.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                // The UI is hidden and handed to Destory2DUI, and then the reference is cleared;
                // Open creates a new one.
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
                // CurTag must be cleared, otherwise the ClickTag call in the next Open could match
                // the old tab name and return early.
                CurTag = string.Empty;
                FirstObj.Clear();
                ClosePost("");
            }
        }

        private bool OnEvent(Event evt)
        {
            return false;
        }

        public override void Update(float deltaTime)
        {

        }

        /// <summary>
        /// Returns at once if the UI is already open. The state is set to open before UIInit and
        /// ClickTag run, because the wrap callbacks fill slots only in the open state.
        /// </summary>
        public void Open()
        {
            if (mState == UIModulesState.open) return;
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            // The whole panel is a fresh UI instance on each open, so every widget reference below
            // is resolved again.
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_2000, UI2DBase.IntractiveWhitSceneType.Default);

            mState = UIModulesState.open;

            RegistNonPersistenEvent();
            mUI2DBase.Show();

            // The close button is bound right away; the other buttons are bound once their widgets
            // have been resolved below.
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mclosebtn).gameObject, UIButtonDelayMgr.EButtonType.ENotChange, CloseClick, null, null);

            LeftGrid = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, leftGrid);
            Clicking = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mclicking);
            ScrollType = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mScrollType);
            GoodsPinzhikuang = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mrightgoods).GetComponent<UISprite>();
            GoodsIcon = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mgoodsicon).GetComponent<UISprite>();
            GoodsName = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mgoodsname).GetComponent<UILabel>();
            GoodsDis = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mgoodsdis).GetComponent<UILabel>();
            GoddsNum = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mgoodsnum).GetComponent<UILabel>();
            Piamidijia = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mdijia).GetComponent<UILabel>();
            Yikoujia = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, myikoujia).GetComponent<UILabel>();
            PiamiCount = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform,mpaimainum).GetComponent<UILabel>();
            PiamiaTime = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mtime).GetComponent<UILabel>();
            PaimaiBtn = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mpaimaiBtn).GetComponent<UISprite>();
            Paimaijia = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mbtnjia).GetComponent<UISprite>();
            Paimaijian = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mbtnjian).GetComponent<UISprite>();
            PaimaiMax = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mbtnmax).GetComponent<UISprite>();
            // Placeholder shown in place of the grid when the selected tab has no goods.
            NotPaimaiGoods = (mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mnotPaimai) as Transform).gameObject;
            // The plus, minus, max and sell buttons change CurPaiCount or send the sale, and act
            // on whatever goods is selected at the time.
            UIButtonDelayMgr.GetSingleton().Bind(this, Paimaijia.gameObject, UIButtonDelayMgr.EButtonType.ETuiJian, JiaClick, null, null);
            UIButtonDelayMgr.GetSingleton().Bind(this, Paimaijian.gameObject, UIButtonDelayMgr.EButtonType.ETuiJian, JianClick, null, null);
            UIButtonDelayMgr.GetSingleton().Bind(this, PaimaiMax.gameObject, UIButtonDelayMgr.EButtonType.ETuiJian, MaxClick, null, null);
            UIButtonDelayMgr.GetSingleton().Bind(this, PaimaiBtn.gameObject, UIButtonDelayMgr.EButtonType.ETuiJian, SendPiamiInfo, null, null);

            // The list is cleared before the adds so that reopening does not make it grow. It must
            // be filled before UIInit, which indexes WrapList by tab position.
            WrapList.Clear();
            WrapList.Add(WrapCallBac0);
            WrapList.Add(WrapCallBac1);
            WrapList.Add(WrapCallBac2);
            WrapList.Add(WrapCallBac3);
            WrapList.Add(WrapCallBac4);
            UIInit();
            // Selects the first tab. This relies on UIInit having just renamed that tab to its
            // type id, and on CurTag being empty after a fresh open.
            ClickTag(((Transform)LeftGrid.GetChild(0)).gameObject);
            OpenPost();
        }

        private void CloseClick(GameObject obj)
        {
            Close();
        }

        /// <summary>
        /// Builds one tab and one scroll view per type id in AHCfg.PaimaiType, a '|'-separated list
        /// of integers. Tabs beyond the list stay hidden. The list must not be longer than the
        /// number of tab children or five entries (the WrapList size), and each entry must parse as
        /// an int.
        /// </summary>
        private void UIInit()
        {
            // Every tab is hidden first, so only tabs for configured type ids end up visible.
            for (int i = 0; i < LeftGrid.childCount; i++)
            {
                LeftGrid.GetChild(i).gameObject.SetActive(false);
            }
            string[] typeIds = Singleton<AHCfg>.GetSingleton().PaimaiType.Split('|');
            IsFirst.Clear();
            for (int i = 0; i < typeIds.Length; i++)
            {
                LeftGrid.GetChild(i).gameObject.SetActive(true);
                // Renaming the tab to its type id ties it to the scroll view added under the same
                // name below; ClickTag matches the two by name.
                LeftGrid.GetChild(i).name = typeIds[i];
                UIButtonDelayMgr.GetSingleton().Bind(this, LeftGrid.GetChild(i).gameObject, UIButtonDelayMgr.EButtonType.ENotChange, ClickTag, null, null);
                // The tab label text comes from the type id through CommonUtils.GetTypeByGoods.
                LeftGrid.GetChild(i).FindChild(lable).GetComponent<UILabel>().text = CommonUtils.GetTypeByGoods(int.Parse(typeIds[i]));

                GameObject scrollObj = mUI2DBase.AddSubModule(GoodsScroll, typeIds[i]);
                // Each scroll view starts hidden; ClickTag shows only the one that matches the
                // selected tab.
                scrollObj.SetActive(false);
                CommonUtils.AddChild(ScrollType.gameObject,scrollObj);
                scrollObj.transform.localScale = Vector3.one;
                scrollObj.transform.localPosition = new Vector3(-185.2f,-33f,0f);
                UIWrapContent wrap = scrollObj.transform.FindChild(mwrap).GetComponent<UIWrapContent>();
                // Rows needed at four slots each, rounded up: 9 goods give (9-1)/4+1 = 3 rows and
                // 8 goods give 2. With 0 goods, (0-1)/4 truncates to 0 in integer division, so
                // line is 1.
                int line = (CommonUtils.GetGoodsTypeList((PublicEnum.EGoodsPropertyType)int.Parse(typeIds[i])).Count - 1) / 4 + 1;
                // At most six row objects are created; when a type needs more rows than that, the
                // wrap content recycles the same row objects.
                int create = line>=6?6:line;
                GameObject goods = ResourceManager.LoadPrefabCareLocal(mGoodsItem);
                for (int m = 0; m < create; m++)
                {
                    GameObject rowObj = GameObject.Instantiate(goods) as GameObject;
                    CommonUtils.AddChild(wrap.gameObject, rowObj);
                    for (int n = 1; n <= linecont; n++)
                    {
                        // Each slot opens its goods on click and forwards drags to this tab's
                        // scroll view, so dragging over a slot still scrolls the grid.
                        UIButtonDelayMgr.GetSingleton().Bind(this, (mUI2DBase.GetTransform(rowObj.transform, n.ToString())).gameObject, UIButtonDelayMgr.EButtonType.ENotChange, ClickGoods, null, null);
                        (mUI2DBase.GetTransform(rowObj.transform, n.ToString())).GetComponent<UIDragScrollView>().scrollView = scrollObj.GetComponent<UIScrollView>();
                    }
                }
                // Wrap indices run from -(line-1) up to 0, so realIndex is zero or negative and
                // the callbacks turn it into a goods index with -realIndex*linecont. For 3 rows
                // minIndex is -2; for a single row it is set to 1.
                wrap.minIndex = line > 1 ? -line + 1 : 1;
                wrap.maxIndex = 0;
                // Callback i is tied to type id i, and it reads PaimaiType position i itself.
                wrap.onInitializeItem = WrapList[i];
                // Stays false until the wrap callback auto-selects this tab's first goods.
                IsFirst.Add(typeIds[i], false);
            }
        }

        
        /// <summary>
        /// Fills one row for the first type id. realIndex 0 is the top row; with linecont 4, row -2
        /// covers goods indices 8 to 11. Slots past the end of the list are hidden. The goods list
        /// is fetched and sorted again for every slot.
        /// </summary>
        private void WrapCallBac0(GameObject go, int wrapIndex, int realIndex)
        {
            switch (mState)
            {
                case UIModulesState.init:
                    break;
                case UIModulesState.open:
                    for (int i = 0; i < linecont; i++)
                    {
                        int index = -realIndex * linecont + i;
                        GameObject slotObj = (mUI2DBase.GetTransform(go.transform, (i + 1).ToString())).gameObject;
                        List<GoodsPropertyCfg> propertyCfg = CommonUtils.GetGoodsTypeList((PublicEnum.EGoodsPropertyType)int.Parse(Singleton<AHCfg>.GetSingleton().PaimaiType.Split('|')[0]));
                        // This comparator returns 1 when a's floor price is lower and -1 when it
                        // is higher, so the goods with the higher PaimaiDijia come first: prices
                        // 50, 20, 80 are shown as 80, 50, 20.
                        propertyCfg.Sort((a, b) => { return a.PaimaiDijia <= b.PaimaiDijia? (a.PaimaiDijia < b.PaimaiDijia ?1:0):-1; });
                        if (index < propertyCfg.Count)
                        {
                            slotObj.SetActive(true);
                            GoodsPropertyCfg cfg = propertyCfg[index];
                            RefreshItem(slotObj, cfg);
                            // The slot is added to ItemDic so that a later click reads the goods
                            // shown now; a recycled slot simply has its entry replaced.
                            if (!ItemDic.ContainsKey(((Transform)(mUI2DBase.GetTransform(go.transform, (i + 1).ToString()))).gameObject))
                            {
                                ItemDic.Add(slotObj, cfg.mOriginalName);
                            }
                            else
                            {
                                ItemDic[slotObj] = cfg.mOriginalName;
                            }

                            // The first time goods index 0 is drawn for this tab, it is selected
                            // automatically and its slot is stored in FirstObj so that ClickTag
                            // can select it again when the tab is revisited.
                            if (index == 0 && !IsFirst[Singleton<AHCfg>.GetSingleton().PaimaiType.Split('|')[0]])
                            {
                                ClickGoods(slotObj);
                                Clicking.gameObject.SetActive(false);
                                Clicking.gameObject.SetActive(true);
                                IsFirst[Singleton<AHCfg>.GetSingleton().PaimaiType.Split('|')[0]] = true;
                                if(!FirstObj.ContainsKey(Singleton<AHCfg>.GetSingleton().PaimaiType.Split('|')[0]))
                                {
                                    FirstObj.Add(Singleton<AHCfg>.GetSingleton().PaimaiType.Split('|')[0], slotObj);
                                }                                
                            }

                            // When the highlighted slot has been recycled to show other goods, the
                            // highlight is hidden; it returns once the slot shows the selected
                            // goods again.
                            if (CurClickObj==slotObj)
                            {
                                if(CurClickGoods==ItemDic[slotObj])
                                {
                                    Clicking.gameObject.SetActive(true);
                                }
                                else
                                {
                                    Clicking.gameObject.SetActive(false);
                                }
                            }
                        }
                        else
                        {
                            // Slots past the last goods are hidden, for example slots 2 to 4 of
                            // the last row when there are 9 goods.
                            slotObj.SetActive(false);
                        }
                    }
                    break;
                case UIModulesState.close:
                    break;
                case UIModulesState.unInit:
                    break;
            }
        }

        /// <summary>
        /// Same row filling as WrapCallBac0, but for the type id at position 1.
        /// </summary>
        private void WrapCallBac1(GameObject go, int wrapIndex, int realIndex)
        {
            switch (mState)
            {
                case UIModulesState.init:
                    break;
                case UIModulesState.open:
                    for (int i = 0; i < linecont; i++)
                    {
                        int index = -realIndex * linecont + i;
                        GameObject slotObj = (mUI2DBase.GetTransform(go.transform, (i + 1).ToString())).gameObject;
                        List<GoodsPropertyCfg> propertyCfg = CommonUtils.GetGoodsTypeList((PublicEnum.EGoodsPropertyType)int.Parse(Singleton<AHCfg>.GetSingleton().PaimaiType.Split('|')[1]));
                        // Returns -1 when a's floor price is lower, which gives ascending order:
                        // prices 50, 20, 80 are shown as 20, 50, 80.
                        propertyCfg.Sort((a, b) => { return a.PaimaiDijia <= b.PaimaiDijia ? (a.PaimaiDijia < b.PaimaiDijia ? -1 : 0) : 1; });
                        if (index < propertyCfg.Count)
                        {
                            slotObj.SetActive(true);
                            GoodsPropertyCfg cfg = propertyCfg[index];
                            RefreshItem(slotObj, cfg);
                            if (!ItemDic.ContainsKey(((Transform)(mUI2DBase.GetTransform(go.transform, (i + 1).ToString()))).gameObject))
                            {
                                ItemDic.Add(slotObj, cfg.mOriginalName);
                            }
                            else
                            {
                                ItemDic[slotObj] = cfg.mOriginalName;
                            }

                            // Position 1 of PaimaiType is the key in IsFirst and FirstObj, which
                            // matches the UIInit entry this callback was assigned to.
                            if (index == 0 && !IsFirst[Singleton<AHCfg>.GetSingleton().PaimaiType.Split('|')[1]])
                            {
                                ClickGoods(slotObj);
                                Clicking.gameObject.SetActive(false);
                                Clicking.gameObject.SetActive(true);

                                IsFirst[Singleton<AHCfg>.GetSingleton().PaimaiType.Split('|')[1]] = true;
                                if (!FirstObj.ContainsKey(Singleton<AHCfg>.GetSingleton().PaimaiType.Split('|')[1]))
                                {
                                    FirstObj.Add(Singleton<AHCfg>.GetSingleton().PaimaiType.Split('|')[1], slotObj);
                                }  
                            }

                            // This check runs for each drawn slot, so the highlight follows the
                            // selected goods as rows scroll in and out.
                            if(CurClickObj==slotObj)
                            {
                                if(CurClickGoods==ItemDic[slotObj])
                                {
                                    Clicking.gameObject.SetActive(true);
                                }
                                else
                                {
                                    Clicking.gameObject.SetActive(false);
                                }
                            }
                        }
                        else
                        {
                            slotObj.SetActive(false);
                        }
                    }
                    break;
                case UIModulesState.close:
                    break;
                case UIModulesState.unInit:
                    break;
            }
        }

        /// <summary>
        /// Same row filling for the type id at position 2, with the lowest floor price first.
        /// </summary>
        private void WrapCallBac2(GameObject go, int wrapIndex, int realIndex)
        {
            switch (mState)
            {
                case UIModulesState.init:
                    break;
                case UIModulesState.open:
                    for (int i = 0; i < linecont; i++)
                    {
                        int index = -realIndex * linecont + i;
                        GameObject slotObj = (mUI2DBase.GetTransform(go.transform, (i + 1).ToString())).gameObject;
                        List<GoodsPropertyCfg> propertyCfg = CommonUtils.GetGoodsTypeList((PublicEnum.EGoodsPropertyType)int.Parse(Singleton<AHCfg>.GetSingleton().PaimaiType.Split('|')[2]));
                        propertyCfg.Sort((a, b) => { return a.PaimaiDijia <= b.PaimaiDijia ? (a.PaimaiDijia < b.PaimaiDijia ? -1 : 0) : 1; });
                        if (index < propertyCfg.Count)
                        {
                            slotObj.SetActive(true);
                            GoodsPropertyCfg cfg = propertyCfg[index];
                            RefreshItem(slotObj, cfg);
                            if (!ItemDic.ContainsKey(((Transform)(mUI2DBase.GetTransform(go.transform, (i + 1).ToString()))).gameObject))
                            {
                                ItemDic.Add(slotObj, cfg.mOriginalName);
                            }
                            else
                            {
                                ItemDic[slotObj] = cfg.mOriginalName;
                            }
                            // The first time index 0 of this tab is drawn, it is selected and
                            // stored under position 2's type id.
                            if (index == 0 && !IsFirst[Singleton<AHCfg>.GetSingleton().PaimaiType.Split('|')[2]])
                            {
                                ClickGoods(slotObj);
                                Clicking.gameObject.SetActive(false);
                                Clicking.gameObject.SetActive(true);

                                IsFirst[Singleton<AHCfg>.GetSingleton().PaimaiType.Split('|')[2]] = true;
                                if (!FirstObj.ContainsKey(Singleton<AHCfg>.GetSingleton().PaimaiType.Split('|')[2]))
                                {
                                    FirstObj.Add(Singleton<AHCfg>.GetSingleton().PaimaiType.Split('|')[2], slotObj);
                                }  
                            }

                            if(CurClickObj==slotObj)
                            {
                                if(CurClickGoods==ItemDic[slotObj])
                                {
                                    Clicking.gameObject.SetActive(true);
                                }
                                else
                                {
                                    Clicking.gameObject.SetActive(false);
                                }
                            }
                        }
                        else
                        {
                            slotObj.SetActive(false);
                        }
                    }
                    break;
                case UIModulesState.close:
                    break;
                case UIModulesState.unInit:
                    break;
            }
        }

        /// <summary>
        /// Same row filling for the type id at position 3, with the lowest floor price first.
        /// </summary>
        private void WrapCallBac3(GameObject go, int wrapIndex, int realIndex)
        {
            switch (mState)
            {
                case UIModulesState.init:
                    break;
                case UIModulesState.open:
                    for (int i = 0; i < linecont; i++)
                    {
                        int index = -realIndex * linecont + i;
                        GameObject slotObj = (mUI2DBase.GetTransform(go.transform, (i + 1).ToString())).gameObject;
                        List<GoodsPropertyCfg> propertyCfg = CommonUtils.GetGoodsTypeList((PublicEnum.EGoodsPropertyType)int.Parse(Singleton<AHCfg>.GetSingleton().PaimaiType.Split('|')[3]));
                        propertyCfg.Sort((a, b) => { return a.PaimaiDijia <= b.PaimaiDijia ? (a.PaimaiDijia < b.PaimaiDijia ? -1 : 0) : 1; });
                        if (index < propertyCfg.Count)
                        {
                            slotObj.SetActive(true);
                            GoodsPropertyCfg cfg = propertyCfg[index];
                            RefreshItem(slotObj, cfg);
                            if (!ItemDic.ContainsKey(((Transform)(mUI2DBase.GetTransform(go.transform, (i + 1).ToString()))).gameObject))
                            {
                                ItemDic.Add(slotObj, cfg.mOriginalName);
                            }
                            else
                            {
                                ItemDic[slotObj] = cfg.mOriginalName;
                            }

                            // The first time index 0 of this tab is drawn, it is selected and
                            // stored under position 3's type id.
                            if (index == 0 && !IsFirst[Singleton<AHCfg>.GetSingleton().PaimaiType.Split('|')[3]])
                            {
                                ClickGoods(slotObj);
                                Clicking.gameObject.SetActive(false);
                                Clicking.gameObject.SetActive(true);

                                IsFirst[Singleton<AHCfg>.GetSingleton().PaimaiType.Split('|')[3]] = true;
                                if (!FirstObj.ContainsKey(Singleton<AHCfg>.GetSingleton().PaimaiType.Split('|')[3]))
                                {
                                    FirstObj.Add(Singleton<AHCfg>.GetSingleton().PaimaiType.Split('|')[3], slotObj);
                                }  
                            }

                            if(CurClickObj==slotObj)
                            {
                                if(CurClickGoods==ItemDic[slotObj])
                                {
                                    Clicking.gameObject.SetActive(true);
                                }
                                else
                                {
                                    Clicking.gameObject.SetActive(false);
                                }
                            }
                        }
                        else
                        {
                            slotObj.SetActive(false);
                        }
                    }
                    break;
                case UIModulesState.close:
                    break;
                case UIModulesState.unInit:
                    break;
            }
        }

        /// <summary>
        /// Same row filling for the type id at position 4, the last of the five positions WrapList
        /// supports, with the lowest floor price first.
        /// </summary>
        private void WrapCallBac4(GameObject go, int wrapIndex, int realIndex)
        {
            switch (mState)
            {
                case UIModulesState.init:
                    break;
                case UIModulesState.open:
                    for (int i = 0; i < linecont; i++)
                    {
                        int index = -realIndex * linecont + i;
                        GameObject slotObj = (mUI2DBase.GetTransform(go.transform, (i + 1).ToString())).gameObject;
                        List<GoodsPropertyCfg> propertyCfg = CommonUtils.GetGoodsTypeList((PublicEnum.EGoodsPropertyType)int.Parse(Singleton<AHCfg>.GetSingleton().PaimaiType.Split('|')[4]));
                        propertyCfg.Sort((a, b) => { return a.PaimaiDijia <= b.PaimaiDijia ? (a.PaimaiDijia < b.PaimaiDijia ? -1 : 0) : 1; });
                        if (index < propertyCfg.Count)
                        {
                            slotObj.SetActive(true);
                            GoodsPropertyCfg cfg = propertyCfg[index];
                            RefreshItem(slotObj, cfg);
                            if (!ItemDic.ContainsKey(((Transform)(mUI2DBase.GetTransform(go.transform, (i + 1).ToString()))).gameObject))
                            {
                                ItemDic.Add(slotObj, cfg.mOriginalName);
                            }
                            else
                            {
                                ItemDic[slotObj] = cfg.mOriginalName;
                            }

                            // The first time index 0 of this tab is drawn, it is selected and
                            // stored under position 4's type id.
                            if (index == 0 && !IsFirst[Singleton<AHCfg>.GetSingleton().PaimaiType.Split('|')[4]])
                            {
                                ClickGoods(slotObj);
                                Clicking.gameObject.SetActive(false);
                                Clicking.gameObject.SetActive(true);

                                IsFirst[Singleton<AHCfg>.GetSingleton().PaimaiType.Split('|')[4]] = true;
                                if (!FirstObj.ContainsKey(Singleton<AHCfg>.GetSingleton().PaimaiType.Split('|')[4]))
                                {
                                    FirstObj.Add(Singleton<AHCfg>.GetSingleton().PaimaiType.Split('|')[4], slotObj);
                                }  
                            }

                            if(CurClickObj==slotObj)
                            {
                                if(CurClickGoods==ItemDic[slotObj])
                                {
                                    Clicking.gameObject.SetActive(true);
                                }
                                else
                                {
                                    Clicking.gameObject.SetActive(false);
                                }
                            }
                        }
                        else
                        {
                            slotObj.SetActive(false);
                        }
                    }
                    break;
                case UIModulesState.close:
                    break;
                case UIModulesState.unInit:
                    break;
            }
        }


        /// <summary>
        /// Draws one slot: the quality frame on the slot's own sprite, the icon through the delayed
        /// icon loader, and the owned count in Num, read from CommonUtils.GetGoodsCount when the
        /// call is made.
        /// </summary>
        private void RefreshItem(GameObject slotObj, GoodsPropertyCfg cfg)
        {
            CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(slotObj.transform),
                AnyItemUI.GetPinJieAltasName((NetProto.PinZhi)((int)cfg.mQuality)), AnyItemUI.GetPinJieSpriteName((NetProto.PinZhi)((int)cfg.mQuality)));
            UISprite sprite = (slotObj.transform.FindChild("Icon")).GetComponent<UISprite>();
            UIAssetDelayCommandMgr.GetSingleton().SetDelayIcon(this, sprite, cfg.mIconAtlasName, cfg.mIconSpriteName);
            (slotObj.transform.FindChild("Num")).GetComponent<UILabel>().text = CommonUtils.GetGoodsCount(cfg.mOriginalName).ToString();
        }


        /// <summary>
        /// Switches tabs by name, and returns early when the current tab is clicked again. Every
        /// scroll view other than the matching one is hidden. The matching one is shown only if its
        /// type has goods; otherwise the empty placeholder is shown, the highlight is hidden and
        /// the detail panel is cleared.
        /// </summary>
        private void ClickTag(GameObject tabObj)
        {
            if(tabObj.name==CurTag)
            {
                return;
            }
            CurTag = tabObj.name;
            for (int i = 0; i < ScrollType.transform.childCount; i++)
            {
                if (tabObj.name == ScrollType.transform.GetChild(i).name)
                {
                    if (CommonUtils.GetGoodsTypeList((PublicEnum.EGoodsPropertyType)(int.Parse(tabObj.name))).Count != 0)
                    {
                        ScrollType.transform.GetChild(i).gameObject.SetActive(true);
                        NotPaimaiGoods.SetActive(false);
                    }
                    else
                    {
                        ScrollType.transform.GetChild(i).gameObject.SetActive(false);
                        NotPaimaiGoods.SetActive(true);
                        Clicking.gameObject.SetActive(false);
                        ClearRightUI();
                    }
                }
                else
                {
                    ScrollType.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            // With no goods there is nothing to select, so FirstObj is not looked up for this tab.
            if(CommonUtils.GetGoodsTypeList((PublicEnum.EGoodsPropertyType)(int.Parse(tabObj.name))).Count==0)
            {
                return;
            }
            // On a tab's first visit IsFirst is false, and selection is left to the wrap callback
            // when it draws goods index 0. Later visits select the stored first slot again, which
            // also resets the quantity to 1.
            if (IsFirst[tabObj.name])
            {
                ClickGoods(FirstObj[tabObj.name]);
            }
        }

        /// <summary>
        /// Moves the shared highlight under the clicked slot and zeroes its local position and
        /// scale so that it sits on that slot. The slot must already be in ItemDic, which the wrap
        /// callbacks fill before a slot is shown or auto-clicked.
        /// </summary>
        private void ClickGoods(GameObject slotObj)
        {
            Clicking.parent = slotObj.transform;
            Clicking.gameObject.SetActive(true);
            Clicking.localPosition = Vector3.zero;
            Clicking.localScale = Vector3.one;
            CurClickObj = slotObj;
            CurClickGoods = ItemDic[slotObj];
            RefreshRightUI(ItemDic[slotObj]);
        }

        /// <summary>
        /// Fills the detail panel for one goods name and enables the quantity and sell buttons
        /// again after ClearRightUI has disabled them.
        /// </summary>
        private void RefreshRightUI(string goodsid)
        {
            GoodsID = goodsid;
            GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(goodsid);
            CommonUtils.SetIcon(GoodsPinzhikuang, AnyItemUI.GetPinJieAltasName((NetProto.PinZhi)((int)cfg.mQuality)), AnyItemUI.GetPinJieSpriteName((NetProto.PinZhi)((int)cfg.mQuality)));
            // Restores full opacity after ClearRightUI set the alpha to zero.
            GoodsIcon.color = new Color(1, 1, 1, 1);
            UIAssetDelayCommandMgr.GetSingleton().SetDelayIcon(this, GoodsIcon, cfg.mIconAtlasName, cfg.mIconSpriteName);
            GoodsName.text = CommonUtils.QualityTextColor(cfg.mDisplayName, (NetProto.PinZhi)((int)cfg.mQuality));
            GoddsNum.text = CommonUtils.GetGoodsCount(goodsid).ToString();
            GoodsDis.text = cfg.mDescribe;
            // ChangePrice, called below, overwrites this with the same value times a count of 1.
            Yikoujia.text = GetYikoujia(cfg.mOriginalName).ToString();
            // Integer division of PaimaiSave by 3600: 7200 gives 2 and 5000 gives 1. SendPiamiInfo
            // sends the raw PaimaiSave as the time.
            int day = Singleton<AHCfg>.GetSingleton().PaimaiSave / 3600;
            PiamiaTime.text = string.Format(StrTable.getStr(100090), day);
            // Each new selection restarts the quantity at 1 and shows the prices for one unit.
            CurPaiCount = 1;
            ChangePrice(goodsid, CurPaiCount);
            PiamiCount.text = "1";
            if (!Paimaijia.GetComponent<BoxCollider>().enabled)
            {
                Paimaijia.GetComponent<BoxCollider>().enabled = true;
            }
            if (!Paimaijian.GetComponent<BoxCollider>().enabled)
            {
                Paimaijian.GetComponent<BoxCollider>().enabled = true;
            }
            if (!PaimaiMax.GetComponent<BoxCollider>().enabled)
            {
                PaimaiMax.GetComponent<BoxCollider>().enabled = true;
            }
            if (!PaimaiBtn.GetComponent<BoxCollider>().enabled)
            {
                PaimaiBtn.GetComponent<BoxCollider>().enabled = true;
            }
            CommonUtils.BrightGreyIcon(PaimaiBtn,true);
        }

        /// <summary>
        /// Lowers the quantity by one. At 1 or below it shows a message and keeps the value.
        /// </summary>
        private void JianClick(GameObject obj)
        {
            if (CurPaiCount<=1)
            {
                HunsiEnterUI.BoxMsg(StrTable.getStr(100352));
                return;
            }
            CurPaiCount--;
            PiamiCount.text = CurPaiCount.ToString();
            ChangePrice(GoodsID, CurPaiCount);
        }

        /// <summary>
        /// Raises the quantity by one, up to the owned count of the selected goods; at that limit
        /// it shows a message instead.
        /// </summary>
        private void JiaClick(GameObject obj)
        {
            if (CurPaiCount>=CommonUtils.GetGoodsCount(CurClickGoods))
            {
                HunsiEnterUI.BoxMsg(StrTable.getStr(100890));
                return;
            }
            CurPaiCount++;
            PiamiCount.text = CurPaiCount.ToString();         
            ChangePrice(GoodsID, CurPaiCount);
        }

        /// <summary>
        /// Sets the quantity straight to the owned count. Unlike JianClick, this keeps no lower
        /// bound of 1, so an owned count of 0 gives 0.
        /// </summary>
        private void MaxClick(GameObject obj)
        {
            CurPaiCount = CommonUtils.GetGoodsCount(CurClickGoods);
            PiamiCount.text = CurPaiCount.ToString();
            ChangePrice(GoodsID, CurPaiCount);
        }

        /// <summary>
        /// Shows totals for count units: a floor price of 100 with a count of 3 shows 300, and with
        /// YikoujiaXishu 5000 the per-unit fixed price of 150 is shown as 450.
        /// </summary>
        private void ChangePrice(string Goodsid,int count)
        {
            GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(Goodsid);
            Piamidijia.text = (cfg.PaimaiDijia * count).ToString();
            Yikoujia.text = (GetYikoujia(cfg.mOriginalName) * count).ToString();
        }

        /// <summary>
        /// Blanks the detail panel for a tab with no goods and disables the colliders of the four
        /// buttons, so they cannot be pressed until RefreshRightUI enables them again.
        /// </summary>
        private void ClearRightUI()
        {
            GoodsPinzhikuang.spriteName = "TY_pinzhikuang06";
            GoodsIcon.color = new Color(0,0,0,0);
            GoodsName.text = "";
            GoddsNum.text = "";
            GoodsDis.text = "";
            Piamidijia.text = "";
            Yikoujia.text = "";
            PiamiCount.text = "";
            PiamiaTime.text = "";
            CommonUtils.BrightGreyIcon(PaimaiBtn, false);
            PaimaiBtn.GetComponent<BoxCollider>().enabled = false;
            Paimaijia.GetComponent<BoxCollider>().enabled = false;
            Paimaijian.GetComponent<BoxCollider>().enabled = false;
            PaimaiMax.GetComponent<BoxCollider>().enabled = false;
        }

        /// <summary>
        /// A grey label is used as a sent flag: a press while the label is grey only posts a short
        /// prompt. Otherwise it sends a SELL request with the selected goods name, the quantity,
        /// PaimaiSave as the time, and the per-unit floor and fixed prices, then greys the button
        /// and its label.
        /// </summary>
        private void SendPiamiInfo(GameObject sellBtn)
        {
            if (sellBtn.GetComponentInChildren<UILabel>().color == Color.grey)
            {
                Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", string.Format(StrTable.getStr(100334)));
                EventManager.GetSingleton().PostEvent(evt);
                return;
            }
            NetProto.MsgAHProto msg = new NetProto.MsgAHProto();
            msg.sub_proto = NetProto.MsgAHProto.eSubProtoID.SELL;
            msg.sell = new NetProto.MsgAHSell();
            msg.sell.name = CurClickGoods;
            // The quantity is cast to uint as it stands, so the value set by MaxClick is sent
            // unchanged.
            msg.sell.count = (uint)CurPaiCount;
            msg.sell.time = (uint)Singleton<AHCfg>.GetSingleton().PaimaiSave;
            // The prices sent are per unit and the count travels separately, unlike the totals
            // that ChangePrice shows.
            msg.sell.price = (uint)Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(CurClickGoods).PaimaiDijia;
            msg.sell.fixed_price = (uint)GetYikoujia(CurClickGoods);
            NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgAHProto, msg, ENetSession.ENS_C2S);            
            CommonUtils.BrightGreyIcon(PaimaiBtn, false);
            sellBtn.GetComponentInChildren<UILabel>().color = Color.grey;
        }

        /// <summary>
        /// The per-unit fixed price is the floor price raised by YikoujiaXishu in ten-thousandths
        /// and truncated to int: a floor of 100 with 2500 gives 100 * 1.25 = 125, and a floor of 33
        /// with 1000 gives 36.3, returned as 36.
        /// </summary>
        public static int GetYikoujia(string goodsid)
        {
            return (int)(Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(goodsid).PaimaiDijia * (1 + Singleton<AHCfg>.GetSingleton().YikoujiaXishu/10000f));
        }
    }
}
