/*
 * Shows the player's inventory as a bag window with two parts: a detail panel for one selected
 * item above a recycling grid of four cells per row, filtered by one of four tabs (all,
 * consumable, material, compose). Open copies the player's goods dictionary into a list, sorts it
 * and splits it by configured goods type, then positions the tab marker, builds the grid rows and
 * fills the detail panel. Every later redraw goes through RefreshSelectTabs,
 * CheckGoodsTypeInstance, the wrap callbacks, RefreshListItem and RefreshSclectOneGoodData.
 * Per-open state lives in a NonPersistenLogicMember that Close tears down, while the per-tab
 * selected indexes and first-select flags sit on the module itself. Switching tabs closes and
 * reopens the module, and two events patch or rebuild the lists while it is open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    public class NewBagSystemUI : BaseUI
    {
        /// <summary>
        /// Prefab name handed to UIManager.Create2DUI in Open. The other strings are child paths
        /// looked up under that UI root, except mXuanZhong, which is looked up both under the root
        /// and under each grid cell.
        /// </summary>
        string mUIname = "NewBagUI";
        string mCloseButton = "Close";
        
        //背包上部分            
        string mGoodsStr = "GoodsStr";                      //物品描述
        string mGoodItemShowTable = "GoodItem";           //物品详细展示表格
        /// <summary>
        /// Detail-panel marker, turned on by RefreshSclectOneGoodData only for the two fragment
        /// attributes.
        /// </summary>
        string mGoodItemSuiPian = "GoodItem/SuiPian";       //碎片标识符
        string mGoodNum = "GoodsNum";                       //物品数量
        string mSalePrize = "SalePrize";                    //出售价格
        string mUseButton = "UseButton";                    //使用按钮
        string mUseButtonLabel = "UseButton/Label";         //使用按钮标签
        string mOtherButton = "OtherButton";                //分解按钮

        //背包下面物品种类选择
        string mAllGoodsButton = "GoodsType/AllGoods";       //显示全部物品
        string mAllGoodsLabel = "GoodsType/AllGoodsLabel";       //设置全部物品字体颜色
        string mXiaoHaoButton = "GoodsType/XiaoHao";         //消耗品选择按钮
        string mXiaoHaoLabel = "GoodsType/XiaoHaoLabel";      //消耗品字体颜色
        string mCaiLiaoButton = "GoodsType/CaiLiao";         //材料选择按钮
        string mCaiLiaoLabel = "GoodsType/CaiLiaoLabel";       //材料字体颜色
        string mHeChengButton = "GoodsType/HeCheng";         //合成按钮
        string mHeChengLabel = "GoodsType/HeChengLabel";       //合成字体颜色
        string mChoice = "GoodsType/Choice";                 //选中物品种类物体
        string mXuanZhong = "XuanZhong";                     //选中背包物品时候使用的可拖动精灵

        /// <summary>
        /// Prefab for one grid row. The code expects its cells to be children named "0" to "3", one
        /// per column, each holding Icon, SuiPian and XuanZhong children.
        /// </summary>
        string mNewGoodsItem = "NewGoodsListItem";
        /// <summary>
        /// Shown by RefreshSelectTabs when the open tab's list is empty, and by
        /// RefreshSclectOneGoodData when no item is selected.
        /// </summary>
        string mIsEmpty = "IsEmpty";
        /// <summary>
        /// These two marker objects are registered with the red point system at the end of Open and
        /// unregistered in Close.
        /// </summary>
        string mXiaoHaoRedPoint = "GoodsType/XiaoHao/TiShi";
        string mHeChengRedPoint = "GoodsType/HeCheng/TiShi";

        string mBagDi = "BagDi";        //底
        string mBagDi2 = "BagDi2";      //底

        /// <summary>
        /// Shown only when the selected item is a fragment whose count has reached its configured
        /// HeChengNeedSum.
        /// </summary>
        string mHechengtishi = "GoodsNum/Hechengtishi";      //背包合成碎片时候显示---------以消耗不足------

     

        
        /// <summary>
        /// Selects which list the grid shows. TabsOnClick produces None when the clicked button
        /// name matches none of the four tabs; RefreshSelectTabs and CheckGoodsTypeInstance have
        /// empty cases for it.
        /// </summary>
        public enum OpenSclect
        {
            None,
            //全部物品标识符
            ALL,
            //消耗品标识符
            XiaoHao,
            //材料标识符
            CaiLiao,
            //合成标识符
            HeCheng,
        }
        /// <summary>
        /// Holds the state of one open window. Open creates a fresh instance each time, and Close
        /// calls Destory on it and drops it. A tab switch closes and reopens the module, so nothing
        /// here outlives the current tab.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public GameObject Choice;                  //显示种类滑动块
            public GameObject XuanZhongobj;            //显示被选中物品背景图
#region 背包滑动框 测试
            //测试
            public UIWrapContent wrap;
            public UIWrapContent wrap1;
            public UIWrapContent wrap2;
            public UIWrapContent wrap3;
            public int ItemCountEveryLine;              //每次更新出固定行背包物品格子 测试
            public List<GameObject> mItems = new List<GameObject>();            //----------------------------------------------测试
            public List<GameObject> mItemsAll = new List<GameObject>();
            public List<GameObject> mItemsCaiLiao = new List<GameObject>();
            public List<GameObject> mItemsXiaoHao = new List<GameObject>();
            public List<GameObject> mItemsHeCheng = new List<GameObject>();
#endregion
            //物品列表
            public List<MainPlayerGoodsInfo> AllGoods;                                                                                   
            /// <summary>
            /// Category lists filled from AllGoods by configured type: EGT_CONSUM, EGT_MATERIAL and
            /// EGT_COMPOSE in that order. Goods of any other type appear only in AllGoods. The
            /// elements are the same objects held in AllGoods and in the player's goods dictionary,
            /// so a count written through one list is seen through the others.
            /// </summary>
            public List<MainPlayerGoodsInfo> XiaoHaoGoods = new List<MainPlayerGoodsInfo>();
            public List<MainPlayerGoodsInfo> CaiLiaoGoods = new List<MainPlayerGoodsInfo>();
            public List<MainPlayerGoodsInfo> HeChengGoods = new List<MainPlayerGoodsInfo>();

            //界面显示的物品列表的真实index和对应的物品物体
            public Dictionary<GameObject, int> mAllGoodsRealIndex = new Dictionary<GameObject, int>();
            /// <summary>
            /// These three per-tab maps, like mAllGoodsRealIndex above them, are keyed by grid
            /// cell, but only Destory touches these three. The wrap callbacks of all four tabs
            /// write into mAllGoodsRealIndex, and it is the only map GoodsOnClick and OnEvent read,
            /// so for whichever tab is open it maps each visible cell to an index in that tab's
            /// list.
            /// </summary>
            public Dictionary<GameObject, int> mXiaoHaoRealIndex = new Dictionary<GameObject, int>();
            public Dictionary<GameObject, int> mCaiLiaoRealIndex = new Dictionary<GameObject, int>();
            public Dictionary<GameObject, int> mHeChengRealIndex = new Dictionary<GameObject, int>();

            /// <summary>
            /// The tab currently shown. RefreshListItem, GoodsOnClick and OnEvent branch on it to
            /// choose which list and which saved index to use.
            /// </summary>
            public OpenSclect CheckType;                                                    //种类 默认选择全物品 显示属性
            /// <summary>
            /// Set only by RefreshSclectOneGoodData. Null means no item is shown, and the use and
            /// other buttons then return without doing anything.
            /// </summary>
            public MainPlayerGoodsInfo SclectOneGoodData;                                   //选择物品 默认选择null 显示属性

            /// <summary>
            /// Cell to the AnyItemInfo last drawn in it. The infos come from AnyItemInfoManager and
            /// are handed back through DeleteAnyItemInfo when the grid is rebuilt and in Destory.
            /// </summary>
            public Dictionary<GameObject, AnyItemInfo> AllAnyItemInfo = new Dictionary<GameObject, AnyItemInfo>();
            /// <summary>
            /// Cell to the AnyItemUI built for it when its row is instantiated. RefreshListItem
            /// indexes this map directly, so it throws for any cell that CheckGoodsTypeInstance did
            /// not register.
            /// </summary>
            public Dictionary<GameObject, AnyItemUI> AllAnyItemUI = new Dictionary<GameObject, AnyItemUI>();

            /// <summary>
            /// Cells that have shown the selection mark, each mapped to itself.
            /// SelectOneGoodMarkSprite uses it for every tab to hide the marks of all cells other
            /// than the newly selected one.
            /// </summary>
            public Dictionary<GameObject, GameObject> SelectClickAll = new Dictionary<GameObject, GameObject>();//全部物品选择标志
            public Dictionary<GameObject, GameObject> SelectClickCaiLiao = new Dictionary<GameObject, GameObject>();//材料类物品选择标志
            public Dictionary<GameObject, GameObject> SelectClickXiaoHao = new Dictionary<GameObject, GameObject>();//消耗类物品选择标志
            public Dictionary<GameObject, GameObject> SelectClickHeCheng = new Dictionary<GameObject, GameObject>();//合成类物品选择标志

            /// <summary>
            /// Row objects of the current grid. CheckGoodsTypeInstance clears the list each time it
            /// rebuilds, and the rows go away with the scroll view they sit under.
            /// </summary>
            public List<GameObject> ItemsAll = new List<GameObject>();         //保存下方滑动物品框引用

            /// <summary>
            /// Scroll view sub-module and its Wrap child. CheckGoodsTypeInstance destroys and
            /// re-adds these each time, so any reference to an older row or cell is stale after a
            /// rebuild.
            /// </summary>
            public GameObject mUIScrollView;
            public GameObject mWrap;
            /// <summary>
            /// Close calls this before the UI root is destroyed. It destroys the cell objects
            /// recorded in the index and selection maps and the row lists, returns every pooled
            /// AnyItemInfo to its manager, calls Destory on each AnyItemUI, and then empties or
            /// nulls every collection. A member object cannot be reused after this runs.
            /// </summary>
            public void Destory()
            {
                foreach (KeyValuePair<GameObject, int> wrapitem in mAllGoodsRealIndex)
                {
                    UnityEngine.Object.DestroyImmediate(wrapitem.Key);
                }
                foreach (KeyValuePair<GameObject, int> wrapitem in mXiaoHaoRealIndex)
                {
                    UnityEngine.Object.DestroyImmediate(wrapitem.Key);
                }
                foreach (KeyValuePair<GameObject, int> wrapitem in mCaiLiaoRealIndex)
                {
                    UnityEngine.Object.DestroyImmediate(wrapitem.Key);
                }
                foreach (KeyValuePair<GameObject, int> wrapitem in mHeChengRealIndex)
                {
                    UnityEngine.Object.DestroyImmediate(wrapitem.Key);
                }
                foreach (KeyValuePair<GameObject, GameObject> selectitem in SelectClickAll)
                {
                    UnityEngine.Object.DestroyImmediate(selectitem.Key);

                    UnityEngine.Object.DestroyImmediate(selectitem.Value);
                }
                foreach (KeyValuePair<GameObject, GameObject> selectitem in SelectClickCaiLiao)
                {
                    UnityEngine.Object.DestroyImmediate(selectitem.Key);

                    UnityEngine.Object.DestroyImmediate(selectitem.Value);
                }
                foreach (KeyValuePair<GameObject, GameObject> selectitem in SelectClickXiaoHao)
                {
                    UnityEngine.Object.DestroyImmediate(selectitem.Key);

                    UnityEngine.Object.DestroyImmediate(selectitem.Value);
                }
                foreach (KeyValuePair<GameObject, GameObject> selectitem in SelectClickHeCheng)
                {
                    UnityEngine.Object.DestroyImmediate(selectitem.Key);

                    UnityEngine.Object.DestroyImmediate(selectitem.Value);
                }
                foreach (var go in mItemsAll)
                {
                    UnityEngine.Object.DestroyImmediate(go);
                }
                foreach (var go in mItemsCaiLiao)
                {
                    UnityEngine.Object.DestroyImmediate(go);
                }
                foreach (var go in mItemsHeCheng)
                {
                    UnityEngine.Object.DestroyImmediate(go);
                }
                foreach (var go in mItemsXiaoHao)
                {
                    UnityEngine.Object.DestroyImmediate(go);
                }
                mItemsAll.Clear();
                mItemsCaiLiao.Clear();
                mItemsXiaoHao.Clear();
                mItemsHeCheng.Clear();
                SelectClickAll.Clear();
                SelectClickCaiLiao.Clear();
                SelectClickXiaoHao.Clear();
                SelectClickHeCheng.Clear();

                mAllGoodsRealIndex.Clear();
                mXiaoHaoRealIndex.Clear();
                mCaiLiaoRealIndex.Clear();
                mHeChengRealIndex.Clear();

                // Infos created through AnyItemInfoManager are handed back to it before the map is
                // emptied, so the manager does not keep entries that no map refers to.
                foreach (KeyValuePair<GameObject, AnyItemInfo> item in AllAnyItemInfo)
                {
                    Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(item.Value);
                }
                AllAnyItemInfo.Clear();

                foreach(KeyValuePair<GameObject,AnyItemUI> item in AllAnyItemUI)
                {
                    item.Value.Destory();
                }
                AllAnyItemUI.Clear();

                // The goods lists are nulled rather than cleared. Any callback that runs after
                // this on the same instance would find null lists, which is why Close also drops
                // the whole member object.
                AllGoods = null;
                XiaoHaoGoods = null;
                CaiLiaoGoods = null;
                HeChengGoods = null;

                SclectOneGoodData = null;
            }
        }
        /// <summary>
        /// Created in Init and kept across opens. It has no fields.
        /// </summary>
        private class PersistenLogicMember
        {
        }

        NonPersistenLogicMember mNonPersistenLogicMember;
        PersistenLogicMember mPersistenLogicMember;

        /// <summary>
        /// Created in Init with OnEvent as its handler. The two events tied to an open window are
        /// registered at the end of Open and unregistered first thing in Close, so OnEvent only
        /// sees them while the member lists exist.
        /// </summary>
        private EventReceiver mEventReceiver;
        /// <summary>
        /// Both events make OnEvent read and rebuild mNonPersistenLogicMember, so these
        /// registrations must stay paired with Open and Close.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_TUPDATE_USEGOODREBACK);
            mEventReceiver.RegisterEvent(EEventName.EN_OPENNEWBAGBAOXIANG_RET);
        }
        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_TUPDATE_USEGOODREBACK);
            mEventReceiver.UnregisterEvent(EEventName.EN_OPENNEWBAGBAOXIANG_RET);
        }
        private void RegistPersistenEvent()
        {
        }
        private void UnRegistPersistenEvent()
        {
        }

        /// <summary>
        /// Number of rows instantiated for each tab's grid, at most 6. They are set in
        /// CheckGoodsTypeInstance and reset to zero in Close.
        /// </summary>
        private int AllinstanceItemCount;           //当前实例化物品框 个数
        private int CaiLiaoinstanceItemCount;       //材料物品当前实例化物品框 个数
        private int XiaoHaoinstanceItemCount;       //消耗物品当前实例化物品框 个数
        private int HeChenginstanceItemCount;       //合成物品当前实例化物品框 个数

        /// <summary>
        /// Index, within that tab's list, of the item the detail panel shows. GoodsOnClick sets
        /// these; RefreshSelectTabs, Close and the zero-count paths in OnEvent reset them to 0.
        /// RefreshListItem compares a cell's index with them to decide whether the cell shows the
        /// selection mark.
        /// </summary>
        private int AllSelectRealIndex = 0;         //默认全部物品界面跳转之后显示的物品
        private int XiaoHaoSelectRealIndex = 0;     //默认消耗品界面跳转之后显示的物品
        private int CaiLiaoSelectRealIndex = 0;     //默认材料界面跳转之后显示的物品
        private int HeChengSelectRealIndex = 0;     //默认合成界面跳转之后显示的物品

        //全部 消耗品 材料 合成 界面是否显示默认选中的物品
        bool AllIsFirstSelect = false;          //是否选中默认物品
        /// <summary>
        /// These flags, together with AllIsFirstSelect above, record whether RefreshListItem has
        /// already marked the first cell drawn for that tab. RefreshSelectTabs,
        /// CheckGoodsTypeInstance and Close clear them, so the next cell drawn after a rebuild gets
        /// the mark.
        /// </summary>
        bool XiaoHaoFirstSelect = false;
        bool CaiLiaoFirstSelect = false;
        bool HeChengFirstSelect = false;

        /// <summary>
        /// Only the persistent parts are set up here. The window itself, its lists and its event
        /// registrations are created by Open.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }
        /// <summary>
        /// Drops the event receiver. Open and Close use it, so calling either after this would
        /// fail.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }
        /// <summary>
        /// Returns at once when already open. TabsOnClick relies on Close setting the state to
        /// close first so that the reopen gets past this check.
        /// </summary>
        public void Open(OpenSclect opentype)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            // A fresh member object for this open. The old one, if any, was destroyed and dropped
            // by Close.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIname, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);

            // All four tab buttons share TabsOnClick, which tells them apart by the button
            // object's name.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mAllGoodsButton).gameObject, 0, new UIEventListener.VoidDelegate[] { TabsOnClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mXiaoHaoButton).gameObject, 0, new UIEventListener.VoidDelegate[] { TabsOnClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCaiLiaoButton).gameObject, 0, new UIEventListener.VoidDelegate[] { TabsOnClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mHeChengButton).gameObject, 0, new UIEventListener.VoidDelegate[] { TabsOnClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCloseButton).gameObject, 0, new UIEventListener.VoidDelegate[] { CloseOnClick }, null, null, false);
            // The use and other buttons are found through their UISprite components, and both are
            // bound with 9 where the tab and close buttons pass 0.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mUseButton).gameObject, 9, new UIEventListener.VoidDelegate[] { UseButtonOnClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mOtherButton).gameObject, 9, new UIEventListener.VoidDelegate[] { OtherButtonOnClick }, null, null, false);

            mUI2DBase.Show("");
            mNonPersistenLogicMember.Choice = CommonUtils.GetGameObject(mUI2DBase, mChoice);

            mNonPersistenLogicMember.XuanZhongobj = CommonUtils.GetGameObject(mUI2DBase, mXuanZhong);
            // The wrap callbacks and GoodsOnClick do nothing unless the state is open, so it is
            // set before the grid is built below.
            mState = UIModulesState.open;

            // A snapshot of the player's goods dictionary values. Later changes to the dictionary
            // reach the window only through OnEvent, which rebuilds the lists with AddGoodsList.
            List<MainPlayerGoodsInfo> allGoods = new List<MainPlayerGoodsInfo>();
            foreach (KeyValuePair<string , MainPlayerGoodsInfo> item in PlayState.mainPlayer.Attribute.mGoodsList)
            {
                allGoods.Add(item.Value);
            }
            mNonPersistenLogicMember.AllGoods = allGoods;
            // Sorted before the split, so each category list keeps the same relative order as
            // AllGoods.
            SordGoodsList(mNonPersistenLogicMember.AllGoods);



            // Each item goes into at most one category list according to its configured type. For
            // example, 3 materials, 2 consumables and 1 item of another type give lists of 3, 2
            // and 0 entries, while AllGoods keeps all 6.
            for (int i = 0; i < mNonPersistenLogicMember.AllGoods.Count; i++ )
            {
                GoodsPropertyCfg goodcfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.AllGoods[i].mOriName);
                if (goodcfg.mType == PublicEnum.EGoodsType.EGT_MATERIAL)
                {
                    mNonPersistenLogicMember.CaiLiaoGoods.Add(mNonPersistenLogicMember.AllGoods[i]);
                }
                else if (goodcfg.mType == PublicEnum.EGoodsType.EGT_CONSUM)
                {
                    mNonPersistenLogicMember.XiaoHaoGoods.Add(mNonPersistenLogicMember.AllGoods[i]);
                }
                else if (goodcfg.mType == PublicEnum.EGoodsType.EGT_COMPOSE)
                {
                    mNonPersistenLogicMember.HeChengGoods.Add(mNonPersistenLogicMember.AllGoods[i]);
                }
            }

            mNonPersistenLogicMember.CheckType = opentype;
            MainPlayerGoodsInfo Onegooddata;

            #region 新版本背包物品显示 有年享 碎片生成的可以使用的集中显示在物品前排
            // Picks the first item of the requested tab's list, which matches the zero index that
            // RefreshSelectTabs sets. None falls into the last branch and takes the first compose
            // item.
            if (opentype == OpenSclect.ALL)
            {
                if (mNonPersistenLogicMember.AllGoods.Count > 0)
                    Onegooddata = mNonPersistenLogicMember.AllGoods[0];
                else
                    Onegooddata = null;
            }
            else if (opentype == OpenSclect.CaiLiao)
            {
                if (mNonPersistenLogicMember.CaiLiaoGoods.Count > 0)
                    Onegooddata = mNonPersistenLogicMember.CaiLiaoGoods[0];
                else
                    Onegooddata = null;
            }
            else if (opentype == OpenSclect.XiaoHao)
            {
                if (mNonPersistenLogicMember.XiaoHaoGoods.Count > 0)
                    Onegooddata = mNonPersistenLogicMember.XiaoHaoGoods[0];
                else
                    Onegooddata = null;
            }
            else
            {
                if (mNonPersistenLogicMember.HeChengGoods.Count > 0)
                    Onegooddata = mNonPersistenLogicMember.HeChengGoods[0];
                else
                    Onegooddata = null;
            }
            #endregion
            // The tab marker and empty hint are set first. CheckGoodsTypeInstance then rebuilds
            // the grid for the same type, and the detail panel is filled last with the item picked
            // above.
            RefreshSelectTabs(opentype);

            CheckGoodsTypeInstance(opentype);

            RefreshSclectOneGoodData(Onegooddata);
            // Registered only after the lists and grid exist, because both handlers in OnEvent
            // read and rebuild them.
            RegistNonPersistenEvent();

            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<NewBagHeChengRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase,mHeChengRedPoint));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<NewBagXiaoHaoRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase,mXiaoHaoRedPoint));
            // Called last, after the window, lists and red points are all in place.
            OpenPost();
        }

        //检查物品种类是否发生变化 发生变化更新背包滑动框
        private void CheckGoodsTypeInstance(OpenSclect type)
        {
            //测试
            mNonPersistenLogicMember.ItemCountEveryLine = 4;
            // Rebuilds the grid for one tab. It returns the old item infos to the pool, clears the
            // cell maps, replaces the whole scroll view, and then instantiates up to 6 rows of 4
            // cells. Each cell gets a fresh AnyItemUI, and a tab-specific callback is hooked onto
            // the wrap so the rows are filled when it lays them out. The row count is (n - 1) / 4
            // + 1 with integer division: n = 10 gives 3 rows, and n = 0 gives (-1) / 4 + 1 = 0 + 1
            // = 1, because the division truncates toward zero.
            int allnertlinecount = 0;
            GameObject source = null;
            GameObject item = null;
            int dataCount = 0;

            // Set again here because RefreshListItem, which the wrap callbacks call, branches on
            // CheckType.
            mNonPersistenLogicMember.CheckType = type;

            #region 清除旧背包物品框
            //销毁无限滚动的项 和AnyItemInfo 并实例化新的无限滚动的项
            foreach (KeyValuePair<GameObject, AnyItemInfo> go in mNonPersistenLogicMember.AllAnyItemInfo)
            {
                // The map is about to be cleared, so its pooled infos are handed back first.
                Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(go.Value);
            }
            mNonPersistenLogicMember.AllAnyItemInfo.Clear();
            mNonPersistenLogicMember.AllAnyItemUI.Clear();
            mNonPersistenLogicMember.mAllGoodsRealIndex.Clear();
            mNonPersistenLogicMember.ItemsAll.Clear();

            if (null != mNonPersistenLogicMember.mUIScrollView)
            {
                //销毁无限滚动的项
                GameObject.DestroyImmediate(mNonPersistenLogicMember.mUIScrollView);
            }
            //重新创建
            mNonPersistenLogicMember.mUIScrollView = mUI2DBase.AddSubModule("BagScroll", "BagScroll");
            // Places the newly created scroll view at a fixed local position inside the window.
            mNonPersistenLogicMember.mUIScrollView.transform.localPosition = new Vector3(232.2f, -26.8f, 0f);

            mNonPersistenLogicMember.mWrap = CommonUtils.GetComponent<UIWrapContent>(mNonPersistenLogicMember.mUIScrollView, "Wrap").gameObject;
            #endregion

            switch (type)
            {
                case OpenSclect.ALL:
                    AllIsFirstSelect = false;
                    // For the all tab the row count comes from the player's goods dictionary, the
                    // same source AllGoods was copied from. For example, 10 goods give (10 - 1) /
                    // 4 + 1 = 3 rows.
                    allnertlinecount = (PlayState.mainPlayer.Attribute.mGoodsList.Count - 1) / (mNonPersistenLogicMember.ItemCountEveryLine) + 1;
                    source = mNonPersistenLogicMember.mWrap;

                    mNonPersistenLogicMember.wrap = mNonPersistenLogicMember.mWrap.GetComponent<UIWrapContent>();
                    // The rows cover real indexes from minIndex up to 0, counting down. With 3
                    // rows that is -2 to 0. With a single row minIndex is set to 1, which is above
                    // maxIndex.
                    mNonPersistenLogicMember.wrap.minIndex = allnertlinecount > 1 ? -allnertlinecount + 1 : 1;
                    mNonPersistenLogicMember.wrap.maxIndex = 0;
                    mNonPersistenLogicMember.wrap.onInitializeItem = WrapCallBack;
                    item = ResourceControl.ResourceManager.LoadPrefabCareLocal(mNewGoodsItem);

                    // Only 6 rows are built. The wrap reuses them as the view scrolls and refills
                    // each one through the callback, so at most 24 cells ever exist.
                    dataCount = allnertlinecount > 6 ? 6 : allnertlinecount;

                    AllinstanceItemCount = dataCount;
                    for (int i = 0; i < dataCount; i++)
                    {
                        //创建新的Item
                        GameObject ob = GameObject.Instantiate(item) as GameObject;
                        // The row is parented under the Wrap object, so the UIWrapContent lays it
                        // out and destroying the scroll view also removes it.
                        CommonUtils.AddChild(source, ob);
                        for (int temp = 0; temp < mNonPersistenLogicMember.ItemCountEveryLine; temp++)
                        {
                            // Cell children are named by column number. Each cell's AnyItemUI is
                            // registered here, and RefreshListItem later looks it up by the cell
                            // object.
                            GameObject g = mUI2DBase.GetTransform(ob.transform, temp.ToString()).gameObject;

                            AnyItemUI tempitem = new AnyItemUI(this, g, null);
                            mNonPersistenLogicMember.AllAnyItemUI.Add(g, tempitem);
                        }
                        mNonPersistenLogicMember.ItemsAll.Add(ob);
                    }
                    break;

                case OpenSclect.XiaoHao:
                    XiaoHaoFirstSelect = false;
                    // The counter never advances; each DestroyImmediate removes child 0 at once
                    // and lowers childCount, so the loop ends when Wrap has no children left.
                    for (int i = 0; i < mNonPersistenLogicMember.mWrap.transform.childCount; )
                    {
                        GameObject.DestroyImmediate(mNonPersistenLogicMember.mWrap.transform.GetChild(0).gameObject);
                    }
                    // Same row formula as the all tab, using the consumable list count.
                    allnertlinecount = (mNonPersistenLogicMember.XiaoHaoGoods.Count - 1) / (mNonPersistenLogicMember.ItemCountEveryLine) + 1;
                    source = mNonPersistenLogicMember.mWrap;

                    mNonPersistenLogicMember.wrap = mNonPersistenLogicMember.mWrap.GetComponent<UIWrapContent>();
                    mNonPersistenLogicMember.wrap.minIndex = allnertlinecount > 1 ? -allnertlinecount + 1 : 1;
                    mNonPersistenLogicMember.wrap.maxIndex = 0;
                    mNonPersistenLogicMember.wrap.onInitializeItem = WrapCallBackXiaoHao;
                    item = ResourceControl.ResourceManager.LoadPrefabCareLocal(mNewGoodsItem);

                    dataCount = allnertlinecount > 6 ? 6 : allnertlinecount;

                    XiaoHaoinstanceItemCount = dataCount;
                    for (int i = 0; i < dataCount; i++)
                    {
                        //创建新的Item

                        GameObject ob = GameObject.Instantiate(item) as GameObject;
                        CommonUtils.AddChild(source, ob);
                        for (int temp = 0; temp < mNonPersistenLogicMember.ItemCountEveryLine; temp++)
                        {
                            GameObject g = mUI2DBase.GetTransform(ob.transform, temp.ToString()).gameObject;

                            AnyItemUI tempitem = new AnyItemUI(this, g, null);
                            mNonPersistenLogicMember.AllAnyItemUI.Add(g, tempitem);
                        }
                        mNonPersistenLogicMember.ItemsAll.Add(ob);
                    }
                    break;
                case OpenSclect.CaiLiao:
                    CaiLiaoFirstSelect = false;
                    for (int i = 0; i < mNonPersistenLogicMember.mWrap.transform.childCount; )
                    {
                        GameObject.DestroyImmediate(mNonPersistenLogicMember.mWrap.transform.GetChild(0).gameObject);
                    }
                    allnertlinecount = (mNonPersistenLogicMember.CaiLiaoGoods.Count - 1) / (mNonPersistenLogicMember.ItemCountEveryLine) + 1;
                    source = mNonPersistenLogicMember.mWrap;

                    mNonPersistenLogicMember.wrap = mNonPersistenLogicMember.mWrap.GetComponent<UIWrapContent>();
                    mNonPersistenLogicMember.wrap.minIndex = allnertlinecount > 1 ? -allnertlinecount + 1 : 1;
                    mNonPersistenLogicMember.wrap.maxIndex = 0;
                    mNonPersistenLogicMember.wrap.onInitializeItem = WrapCallBackCaiLiao;
                    item = ResourceControl.ResourceManager.LoadPrefabCareLocal(mNewGoodsItem);

                    dataCount = allnertlinecount > 6 ? 6 : allnertlinecount;

                    CaiLiaoinstanceItemCount = dataCount;
                    for (int i = 0; i < dataCount; i++)
                    {
                        //创建新的Item
                        GameObject ob = GameObject.Instantiate(item) as GameObject;
                        CommonUtils.AddChild(source, ob);
                        for (int temp = 0; temp < mNonPersistenLogicMember.ItemCountEveryLine; temp++)
                        {
                            GameObject g = mUI2DBase.GetTransform(ob.transform, temp.ToString()).gameObject;

                            AnyItemUI tempitem = new AnyItemUI(this, g, null);
                            mNonPersistenLogicMember.AllAnyItemUI.Add(g, tempitem);
                        }
                        mNonPersistenLogicMember.ItemsAll.Add(ob);
                    }
                    break;
                case OpenSclect.HeCheng:
                    HeChengFirstSelect = false;
                    for (int i = 0; i < mNonPersistenLogicMember.mWrap.transform.childCount; )
                    {
                        GameObject.DestroyImmediate(mNonPersistenLogicMember.mWrap.transform.GetChild(0).gameObject);
                    }
                    allnertlinecount = (mNonPersistenLogicMember.HeChengGoods.Count - 1) / (mNonPersistenLogicMember.ItemCountEveryLine) + 1;
                    source = mNonPersistenLogicMember.mWrap;

                    mNonPersistenLogicMember.wrap = mNonPersistenLogicMember.mWrap.GetComponent<UIWrapContent>();
                    mNonPersistenLogicMember.wrap.minIndex = allnertlinecount > 1 ? -allnertlinecount + 1 : 1;
                    mNonPersistenLogicMember.wrap.maxIndex = 0;
                    mNonPersistenLogicMember.wrap.onInitializeItem = WrapCallBackHeCheng;
                    item = ResourceControl.ResourceManager.LoadPrefabCareLocal(mNewGoodsItem);

                    dataCount = allnertlinecount > 6 ? 6 : allnertlinecount;

                    HeChenginstanceItemCount = dataCount;
                    for (int i = 0; i < dataCount; i++)
                    {
                        //创建新的Item
                        GameObject ob = GameObject.Instantiate(item) as GameObject;
                        CommonUtils.AddChild(source, ob);
                        for (int temp = 0; temp < mNonPersistenLogicMember.ItemCountEveryLine; temp++)
                        {
                            GameObject g = mUI2DBase.GetTransform(ob.transform, temp.ToString()).gameObject;

                            AnyItemUI tempitem = new AnyItemUI(this, g, null);
                            mNonPersistenLogicMember.AllAnyItemUI.Add(g, tempitem);
                        }
                        mNonPersistenLogicMember.ItemsAll.Add(ob);
                    }
                    break;
                case OpenSclect.None:
                    break;
            }
            // Resets the freshly built scroll view so it starts at its first position.
            mNonPersistenLogicMember.mUIScrollView.transform.GetComponent<UIScrollView>().ResetPosition();
        }

        /// <summary>
        /// Fills one recycled row for the all tab. realIndex is zero or negative, so row -r shows
        /// items 4r to 4r + 3. Cells past the end of the list are hidden, and each shown cell
        /// records its list index in mAllGoodsRealIndex so that clicks and events can map the cell
        /// back to an item.
        /// </summary>
        private void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            if (mState == UIModulesState.open)
            {
                for (int gridindex = 0; gridindex < mNonPersistenLogicMember.ItemCountEveryLine; gridindex++)
                {
                    // Example: realIndex = -2 with 10 goods gives indexes 8, 9, 10 and 11. Cells 0
                    // and 1 show items 8 and 9, and cells 2 and 3 are hidden.
                    int index = -realIndex * mNonPersistenLogicMember.ItemCountEveryLine + gridindex;

                    // Only the upper bound is checked. Non-positive realIndex values keep index at
                    // zero or above.
                    if (index < mNonPersistenLogicMember.AllGoods.Count)
                    {
                        mUI2DBase.GetTransform(go.transform, gridindex.ToString()).gameObject.SetActive(true);

                        RefreshListItem(mUI2DBase.GetTransform(go.transform, gridindex.ToString()).gameObject, mNonPersistenLogicMember.AllGoods[index], index);

                        int tempvalue;
                        // A recycled cell already in the map gets its index overwritten, so a cell
                        // always points at the item it currently shows.
                        if (mNonPersistenLogicMember.mAllGoodsRealIndex.TryGetValue(mUI2DBase.GetTransform(go.transform, gridindex.ToString()).gameObject, out tempvalue))
                        {
                            mNonPersistenLogicMember.mAllGoodsRealIndex[mUI2DBase.GetTransform(go.transform, gridindex.ToString()).gameObject] = index;
                        }
                        else
                        {
                            mNonPersistenLogicMember.mAllGoodsRealIndex.Add(mUI2DBase.GetTransform(go.transform, gridindex.ToString()).gameObject, index);
                        }
                        
                    }
                    else
                    {
                        mUI2DBase.GetTransform(go.transform, gridindex.ToString()).gameObject.SetActive(false);
                    }
                }
            }
        }
        /// <summary>
        /// Same row filling as WrapCallBack, but reads the consumable list. It still records
        /// indexes in mAllGoodsRealIndex, which GoodsOnClick reads for every tab.
        /// </summary>
        private void WrapCallBackXiaoHao(GameObject go, int wrapIndex, int realIndex)
        {
            if (mState == UIModulesState.open)
            {
                for (int gridindex = 0; gridindex < mNonPersistenLogicMember.ItemCountEveryLine; gridindex++)
                {
                    int index = -realIndex * mNonPersistenLogicMember.ItemCountEveryLine + gridindex;

                    if (index < mNonPersistenLogicMember.XiaoHaoGoods.Count)
                    {
                        CommonUtils.GetGameObject(go, gridindex.ToString()).SetActive(true);

                        RefreshListItem(mUI2DBase.GetTransform(go.transform, gridindex.ToString()).gameObject, mNonPersistenLogicMember.XiaoHaoGoods[index], index);

                        int tempvalue;
                        if (mNonPersistenLogicMember.mAllGoodsRealIndex.TryGetValue(mUI2DBase.GetTransform(go.transform, gridindex.ToString()).gameObject, out tempvalue))
                        {
                            mNonPersistenLogicMember.mAllGoodsRealIndex[mUI2DBase.GetTransform(go.transform, gridindex.ToString()).gameObject] = index;
                        }
                        else
                        {
                            mNonPersistenLogicMember.mAllGoodsRealIndex.Add(mUI2DBase.GetTransform(go.transform, gridindex.ToString()).gameObject, index);
                        }
                    }
                    else
                    {
                        CommonUtils.GetGameObject(go, gridindex.ToString()).SetActive(false);
                    }
                }
            }
        }
        /// <summary>
        /// Material-tab version of the same row filling, also recording into mAllGoodsRealIndex.
        /// </summary>
        private void WrapCallBackCaiLiao(GameObject go, int wrapIndex, int realIndex)
        {
            if (mState == UIModulesState.open)
            {
                for (int gridindex = 0; gridindex < mNonPersistenLogicMember.ItemCountEveryLine; gridindex++)
                {
                    int index = -realIndex * mNonPersistenLogicMember.ItemCountEveryLine + gridindex;

                    if (index < mNonPersistenLogicMember.CaiLiaoGoods.Count)
                    {
                        mUI2DBase.GetTransform(go.transform, gridindex.ToString()).gameObject.SetActive(true);

                        RefreshListItem(mUI2DBase.GetTransform(go.transform, gridindex.ToString()).gameObject, mNonPersistenLogicMember.CaiLiaoGoods[index], index);

                        int tempvalue;
                        if (mNonPersistenLogicMember.mAllGoodsRealIndex.TryGetValue(mUI2DBase.GetTransform(go.transform, gridindex.ToString()).gameObject, out tempvalue))
                        {
                            mNonPersistenLogicMember.mAllGoodsRealIndex[mUI2DBase.GetTransform(go.transform, gridindex.ToString()).gameObject] = index;
                        }
                        else
                        {
                            mNonPersistenLogicMember.mAllGoodsRealIndex.Add(mUI2DBase.GetTransform(go.transform, gridindex.ToString()).gameObject, index);
                        }
                    }
                    else
                    {
                        mUI2DBase.GetTransform(go.transform, gridindex.ToString()).gameObject.SetActive(false);
                    }
                }
            }
        }
        /// <summary>
        /// Compose-tab version of the same row filling, also recording into mAllGoodsRealIndex.
        /// </summary>
        private void WrapCallBackHeCheng(GameObject go, int wrapIndex, int realIndex)
        {
            if (mState == UIModulesState.open)
            {
                for (int gridindex = 0; gridindex < mNonPersistenLogicMember.ItemCountEveryLine; gridindex++)
                {
                    int index = -realIndex * mNonPersistenLogicMember.ItemCountEveryLine + gridindex;

                    if (index < mNonPersistenLogicMember.HeChengGoods.Count)
                    {
                        mUI2DBase.GetTransform(go.transform, gridindex.ToString()).gameObject.SetActive(true);

                        RefreshListItem(mUI2DBase.GetTransform(go.transform, gridindex.ToString()).gameObject, mNonPersistenLogicMember.HeChengGoods[index], index);

                        int tempvalue;
                        if (mNonPersistenLogicMember.mAllGoodsRealIndex.TryGetValue(mUI2DBase.GetTransform(go.transform, gridindex.ToString()).gameObject, out tempvalue))
                        {
                            mNonPersistenLogicMember.mAllGoodsRealIndex[mUI2DBase.GetTransform(go.transform, gridindex.ToString()).gameObject] = index;
                        }
                        else
                        {
                            mNonPersistenLogicMember.mAllGoodsRealIndex.Add(mUI2DBase.GetTransform(go.transform, gridindex.ToString()).gameObject, index);
                        }
                    }
                    else
                    {
                        mUI2DBase.GetTransform(go.transform, gridindex.ToString()).gameObject.SetActive(false);
                    }
                }
            }
        }

        //刷新种类选择框
        void TabsOnClick(GameObject go)
        {
            // Maps the clicked tab's object name to a type and does nothing when that tab is
            // already shown. Any other name leaves None.
            OpenSclect checktype = OpenSclect.None;

            if (go.name.Equals("AllGoods"))
            {
                if (OpenSclect.ALL == mNonPersistenLogicMember.CheckType)
                    return;
                checktype = OpenSclect.ALL;
            }
            else if (go.name.Equals("XiaoHao"))
            {
                if (OpenSclect.XiaoHao == mNonPersistenLogicMember.CheckType)
                    return;
                checktype = OpenSclect.XiaoHao;
            }
            else if (go.name.Equals("CaiLiao"))
            {
                if (OpenSclect.CaiLiao == mNonPersistenLogicMember.CheckType)
                    return;
                checktype = OpenSclect.CaiLiao;
            }
            else if (go.name.Equals("HeCheng"))
            {
                if (OpenSclect.HeCheng == mNonPersistenLogicMember.CheckType)
                    return;
                checktype = OpenSclect.HeCheng;
            }
            // Tabs are switched by a full Close and Open through the module manager, so the member
            // object, the scroll view, the selected indexes and the event registrations are all
            // rebuilt for the new tab.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewBagSystemUI>().Close();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewBagSystemUI>().Open(checktype);
        }

        //刷新种类标示
        private void RefreshSelectTabs(OpenSclect type)
        {
            // Resets every tab's selected index and first-select flag to 0 and false. It then
            // moves the Choice marker under the tab's button, shows or hides the empty hint, and
            // shows the first item of that tab in the detail panel, or nothing when the list is
            // empty.
            AllSelectRealIndex = 0;
            XiaoHaoSelectRealIndex = 0;
            CaiLiaoSelectRealIndex = 0;
            HeChengSelectRealIndex = 0;

            AllIsFirstSelect = false;
            XiaoHaoFirstSelect = false;
            CaiLiaoFirstSelect = false;
            HeChengFirstSelect = false;

            MainPlayerGoodsInfo onergoddata;
            switch (type)
            {
                case OpenSclect.ALL:
                    // AddChild reparents the single Choice marker under the chosen tab button,
                    // which is how the marker moves between tabs.
                    CommonUtils.AddChild(CommonUtils.GetGameObject(mUI2DBase, mAllGoodsButton), mNonPersistenLogicMember.Choice);
                    if (mNonPersistenLogicMember.AllGoods.Count > 0)
                    {
                        CommonUtils.GetComponent<UISprite>(mUI2DBase, mIsEmpty).transform.gameObject.SetActive(false);
                        // The index was just reset to 0, so this is always the first item of the
                        // list.
                        onergoddata = mNonPersistenLogicMember.AllGoods[AllSelectRealIndex];
                    }
                    else
                    {
                        CommonUtils.GetComponent<UISprite>(mUI2DBase, mIsEmpty).transform.gameObject.SetActive(true);
                        onergoddata = null;
                    }
                    RefreshSclectOneGoodData(onergoddata);
                    break;
                case OpenSclect.XiaoHao:
                    CommonUtils.AddChild(CommonUtils.GetGameObject(mUI2DBase, mXiaoHaoButton), mNonPersistenLogicMember.Choice);
                    if (mNonPersistenLogicMember.XiaoHaoGoods.Count > 0)
                    {
                        CommonUtils.GetComponent<UISprite>(mUI2DBase, mIsEmpty).transform.gameObject.SetActive(false);
                        onergoddata = mNonPersistenLogicMember.XiaoHaoGoods[XiaoHaoSelectRealIndex];
                    }
                    else
                    {
                        CommonUtils.GetComponent<UISprite>(mUI2DBase, mIsEmpty).transform.gameObject.SetActive(true);
                        onergoddata = null;
                    }
                    RefreshSclectOneGoodData(onergoddata);
                    break;
                case OpenSclect.CaiLiao:
                    CommonUtils.AddChild(CommonUtils.GetGameObject(mUI2DBase, mCaiLiaoButton), mNonPersistenLogicMember.Choice);
                    if (mNonPersistenLogicMember.CaiLiaoGoods.Count > 0)
                    {
                        CommonUtils.GetComponent<UISprite>(mUI2DBase, mIsEmpty).transform.gameObject.SetActive(false);
                        onergoddata = mNonPersistenLogicMember.CaiLiaoGoods[CaiLiaoSelectRealIndex];
                    }
                    else
                    {
                        CommonUtils.GetComponent<UISprite>(mUI2DBase, mIsEmpty).transform.gameObject.SetActive(true);
                        onergoddata = null;
                    }
                    RefreshSclectOneGoodData(onergoddata);
                    break;
                case OpenSclect.HeCheng:
                    CommonUtils.AddChild(CommonUtils.GetGameObject(mUI2DBase, mHeChengButton), mNonPersistenLogicMember.Choice);
                    if (mNonPersistenLogicMember.HeChengGoods.Count > 0)
                    {
                        CommonUtils.GetComponent<UISprite>(mUI2DBase, mIsEmpty).transform.gameObject.SetActive(false);
                        onergoddata = mNonPersistenLogicMember.HeChengGoods[HeChengSelectRealIndex];
                    }
                    else
                    {
                        CommonUtils.GetComponent<UISprite>(mUI2DBase, mIsEmpty).transform.gameObject.SetActive(true);
                        onergoddata = null;
                    }
                    RefreshSclectOneGoodData(onergoddata);
                    break;
                case OpenSclect.None:
                    break;
            }

            //更新选择框字体颜色
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mAllGoodsLabel).color = (type == OpenSclect.ALL) ? Color.white : new Color(201f / 255f, 185f / 255f, 124f / 255f);
            // The selected tab's label is white and the other three get the same fixed colour;
            // these four lines cover all four tab labels.
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mXiaoHaoLabel).color = (type == OpenSclect.XiaoHao) ? Color.white : new Color(201f / 255f, 185f / 255f, 124f / 255f);
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mCaiLiaoLabel).color = (type == OpenSclect.CaiLiao) ? Color.white : new Color(201f / 255f, 185f / 255f, 124f / 255f);
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mHeChengLabel).color = (type == OpenSclect.HeCheng) ? Color.white : new Color(201f / 255f, 185f / 255f, 124f / 255f);


            // Stored last so CheckType matches the tab whose marker and labels were just updated.
            mNonPersistenLogicMember.CheckType = type;


        }

        //刷新背包每个格子中物品及物品标示
        private void RefreshListItem(GameObject go, MainPlayerGoodsInfo goodinfo, int selectindex)
        {
            // Draws one grid cell. It takes a pooled AnyItemInfo, fills it from the item's config
            // and count, and hands it to the cell's AnyItemUI. Fragment items get the SuiPian
            // badge and a grey icon until their count reaches HeChengNeedSum. The cell shows the
            // selection mark when its index equals the open tab's saved index.
            GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(goodinfo.mOriName);
            // A new pooled info is taken each time a cell is drawn, and it replaces whatever info
            // the cell held in AllAnyItemInfo.
            AnyItemInfo tmp = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
            mNonPersistenLogicMember.AllAnyItemInfo[go] = tmp;
            cfg.ConvertBaseInfoToAnyItemInfo(tmp);
            tmp.mNum = goodinfo.mCount;
            tmp.mDefaultOnPressEnable = false;
            tmp.mOnClick = GoodsOnClick;
            // Cell clicks are routed to GoodsOnClick through the info's mOnClick, with default
            // press handling turned off and button type 16.
            tmp.mButtonType = 16;
            mNonPersistenLogicMember.AllAnyItemUI[go].Refresh(tmp);

            //判断是否是碎片图片
            UISprite iconsp = CommonUtils.GetComponent<UISprite>(go, "Icon");
            // For example, a fragment needing 10 pieces with a count of 7 is drawn grey, and the
            // same fragment with a count of 10 or more is drawn bright.
            if (cfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN || cfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN)
            {                
                CommonUtils.GetGameObject(go, "SuiPian").SetActive(true);
                if(goodinfo.mCount >= cfg.HeChengNeedSum)
                {
                    CommonUtils.NewBrightIcon(iconsp);
                }
                else
                {
                    CommonUtils.NewGreyIcon(iconsp);
                }
            }
            else
            {
                CommonUtils.GetGameObject(go, "SuiPian").SetActive(false);
                CommonUtils.NewBrightIcon(iconsp); 
            }



            // The entry stored above is found, so tmp is read back as the same object and written
            // to the same key again.
            if (!mNonPersistenLogicMember.AllAnyItemInfo.TryGetValue(go, out tmp) )
            {
                mNonPersistenLogicMember.AllAnyItemInfo.Add(go, tmp);
            }
            else
            {
                mNonPersistenLogicMember.AllAnyItemInfo[go] = tmp;
            }


            // Selection marks are per tab. A cell shows the mark only when its list index equals
            // the open tab's saved index, for example index 0 right after RefreshSelectTabs.
            if (mNonPersistenLogicMember.CheckType == OpenSclect.ALL)
            {
                if (selectindex != AllSelectRealIndex)
                {
                    CommonUtils.GetComponent<UISprite>(go, mXuanZhong).transform.gameObject.SetActive(false);
                }
                else
                {
                    CommonUtils.GetComponent<UISprite>(go, mXuanZhong).transform.gameObject.SetActive(true);
                }
            }
            else if (mNonPersistenLogicMember.CheckType == OpenSclect.CaiLiao)
            {
                if (selectindex != CaiLiaoSelectRealIndex)
                {
                    CommonUtils.GetComponent<UISprite>(go, mXuanZhong).transform.gameObject.SetActive(false);
                }
                else
                {
                    CommonUtils.GetComponent<UISprite>(go, mXuanZhong).transform.gameObject.SetActive(true);
                }
            }
            else if (mNonPersistenLogicMember.CheckType == OpenSclect.XiaoHao)
            {
                if (selectindex != XiaoHaoSelectRealIndex)
                {
                    CommonUtils.GetComponent<UISprite>(go, mXuanZhong).transform.gameObject.SetActive(false);
                }
                else
                {
                    CommonUtils.GetComponent<UISprite>(go, mXuanZhong).transform.gameObject.SetActive(true);
                }
            }
            else
            {
                if (selectindex != HeChengSelectRealIndex)
                {
                    CommonUtils.GetComponent<UISprite>(go, mXuanZhong).transform.gameObject.SetActive(false);
                }
                else
                {
                    CommonUtils.GetComponent<UISprite>(go, mXuanZhong).transform.gameObject.SetActive(true);
                }
            }

            // The first cell drawn after the flag is cleared also goes through
            // SelectOneGoodMarkSprite, which shows its mark and hides the marks of the other
            // recorded cells. That cell is whichever one the wrap fills first.
            if (mNonPersistenLogicMember.CheckType == OpenSclect.ALL && !AllIsFirstSelect)
            {
                SelectOneGoodMarkSprite(go);
                AllIsFirstSelect = true;
            }
            else if (mNonPersistenLogicMember.CheckType == OpenSclect.CaiLiao && !CaiLiaoFirstSelect)
            {
                SelectOneGoodMarkSprite(go);
                CaiLiaoFirstSelect = true;
            }
            else if (mNonPersistenLogicMember.CheckType == OpenSclect.XiaoHao && !XiaoHaoFirstSelect)
            {
                SelectOneGoodMarkSprite(go);
                XiaoHaoFirstSelect = true;
            }
            else if (mNonPersistenLogicMember.CheckType == OpenSclect.HeCheng && !HeChengFirstSelect)
            {
                SelectOneGoodMarkSprite(go);
                HeChengFirstSelect = true;
            }
        }
        //物品列表每个格子点击回调函数
        private void GoodsOnClick(GameObject go)
        {
            // Maps the clicked cell back to its list index through mAllGoodsRealIndex, stores that
            // index as the open tab's selection, and shows the item in the detail panel and the
            // mark on the cell.
            if (mState == UIModulesState.open)
            {
                int selectindex;
                MainPlayerGoodsInfo goodinfo;

                if (mNonPersistenLogicMember.CheckType == OpenSclect.ALL)
                {
                    // A cell missing from the map makes TryGetValue return 0, so the first item of
                    // the list is chosen.
                    mNonPersistenLogicMember.mAllGoodsRealIndex.TryGetValue(go, out selectindex);
                    goodinfo = mNonPersistenLogicMember.AllGoods[selectindex];
                    AllSelectRealIndex = selectindex;
                }
                else if (mNonPersistenLogicMember.CheckType == OpenSclect.CaiLiao)
                {
                    mNonPersistenLogicMember.mAllGoodsRealIndex.TryGetValue(go, out selectindex);
                    goodinfo = mNonPersistenLogicMember.CaiLiaoGoods[selectindex];
                    CaiLiaoSelectRealIndex = selectindex;
                }
                else if (mNonPersistenLogicMember.CheckType == OpenSclect.XiaoHao)
                {
                    mNonPersistenLogicMember.mAllGoodsRealIndex.TryGetValue(go, out selectindex);
                    goodinfo = mNonPersistenLogicMember.XiaoHaoGoods[selectindex];
                    XiaoHaoSelectRealIndex = selectindex;
                }
                else if (mNonPersistenLogicMember.CheckType == OpenSclect.HeCheng)
                {
                    mNonPersistenLogicMember.mAllGoodsRealIndex.TryGetValue(go, out selectindex);
                    goodinfo = mNonPersistenLogicMember.HeChengGoods[selectindex];
                    HeChengSelectRealIndex = selectindex;
                }
                else
                {
                    goodinfo = null;
                    selectindex = -1;
                }
                // goodinfo is null only when CheckType is None. In that case nothing is refreshed.
                if (goodinfo != null)
                {
                    RefreshSclectOneGoodData(goodinfo);
                    SelectOneGoodMarkSprite(go);
                }
            }
        }

        //刷新当前选择物品信息
        private void RefreshSclectOneGoodData(MainPlayerGoodsInfo goodinfo)
        {
            // Null hides every detail part and both buttons and shows the empty hint. Otherwise
            // the panel shows the item's icon, count, description and price, and the fragment
            // markers, and it arranges the use and other buttons by goods type. SclectOneGoodData
            // is updated in both cases.
            if (goodinfo == null)
            {
                mNonPersistenLogicMember.SclectOneGoodData = null;
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mIsEmpty).transform.gameObject.SetActive(true);
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mGoodItemShowTable).transform.gameObject.SetActive(false);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mGoodNum).transform.gameObject.SetActive(false);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mGoodsStr).text = "";
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mSalePrize).gameObject.SetActive(false);
                CommonUtils.GetGameObject(mUI2DBase, mUseButton).SetActive(false);
                CommonUtils.GetGameObject(mUI2DBase, mOtherButton).SetActive(false);

                CommonUtils.GetGameObject(mUI2DBase, mBagDi).SetActive(false);
                CommonUtils.GetGameObject(mUI2DBase, mBagDi2).SetActive(false);
                return;
            }

            // These parts were hidden by the null branch and are turned back on before they are
            // filled.
            CommonUtils.GetGameObject(mUI2DBase, mBagDi).SetActive(true);
            CommonUtils.GetGameObject(mUI2DBase, mBagDi2).SetActive(true);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mSalePrize).gameObject.SetActive(true);
            CommonUtils.GetGameObject(mUI2DBase, mUseButton).SetActive(true);
            CommonUtils.GetGameObject(mUI2DBase, mOtherButton).SetActive(true);
            CommonUtils.GetComponent<UISprite>(mUI2DBase, mGoodItemShowTable).transform.gameObject.SetActive(true);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mGoodNum).transform.gameObject.SetActive(true);

            // This info is built with new rather than taken from AnyItemInfoManager, so it never
            // goes into AllAnyItemInfo and is never handed back to the pool.
            AnyItemInfo tmp = new AnyItemInfo();
            GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(goodinfo.mOriName);

            //判断是否出现碎片标识
            if (cfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN || cfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN)
            {
                // For example, with HeChengNeedSum = 10, a count of 12 shows the compose hint and
                // a count of 9 hides it.
                CommonUtils.GetGameObject(mUI2DBase, mGoodItemSuiPian).SetActive(true);
                if (goodinfo.mCount >= cfg.HeChengNeedSum)
                {
                    CommonUtils.GetGameObject(mUI2DBase, mHechengtishi).SetActive(true);
                }
                else
                {
                    CommonUtils.GetGameObject(mUI2DBase, mHechengtishi).SetActive(false);
                }
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mGoodItemSuiPian).SetActive(false);
                CommonUtils.GetGameObject(mUI2DBase, mHechengtishi).SetActive(false);
            }


            cfg.ConvertBaseInfoToAnyItemInfo(tmp);
            tmp.mNum = goodinfo.mCount;
            tmp.mName = cfg.mDisplayName;
            tmp.mDefaultOnPressEnable = false;
            // A new AnyItemUI is built on the detail slot for each selection. It is not stored
            // anywhere.
            new AnyItemUI(this, CommonUtils.GetGameObject(mUI2DBase, mGoodItemShowTable), tmp);

            CommonUtils.GetComponent<UILabel>(mUI2DBase, mGoodNum).text = goodinfo.mCount.ToString();
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mGoodsStr).text = cfg.mDescribe;
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mSalePrize).text = cfg.mPrice.ToString();

            // Materials hide the use button and move the other button to x = -180. Consumables and
            // all other types show the use button, with the other button at x = -290, and give it
            // one of two string-table labels.
            if (cfg.mType == PublicEnum.EGoodsType.EGT_MATERIAL)
            {
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mOtherButton).transform.localPosition = new Vector3(-180, -244, 0);
                CommonUtils.GetGameObject(mUI2DBase, mUseButton).SetActive(false);
            }
            else if (cfg.mType == PublicEnum.EGoodsType.EGT_CONSUM)
            {
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mOtherButton).transform.localPosition = new Vector3(-290.0f, -244, 0);
                CommonUtils.GetGameObject(mUI2DBase, mUseButton).SetActive(true);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mUseButtonLabel).text = StrTable.getStr(100823);
            }
            else
            {
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mOtherButton).transform.localPosition = new Vector3(-290.0f, -244, 0);
                CommonUtils.GetGameObject(mUI2DBase, mUseButton).SetActive(true);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mUseButtonLabel).text = StrTable.getStr(100824);
            }

            mNonPersistenLogicMember.SclectOneGoodData = goodinfo;
        }

        //选中物品时显示其选中的背景图
        private void SelectOneGoodMarkSprite(GameObject go)
        {
            // Shows the mark on the chosen cell and records the cell in SelectClickAll. It then
            // hides the mark on every other recorded cell. Each entry maps a cell to itself, so
            // the comparison picks out every cell except the chosen one.
            CommonUtils.GetComponent<UISprite>(go, mXuanZhong).transform.gameObject.SetActive(true);
            GameObject tempgo;
            if (mNonPersistenLogicMember.SelectClickAll.TryGetValue(go, out tempgo))
            {
                mNonPersistenLogicMember.SelectClickAll[go] = go;
            }
            else
            {
                mNonPersistenLogicMember.SelectClickAll.Add(go, go);
            }
            foreach (KeyValuePair<GameObject,GameObject> item in mNonPersistenLogicMember.SelectClickAll)
            {
                // Unity's overloaded != makes cells destroyed by an earlier grid rebuild compare
                // equal to null, so their entries are skipped.
                if (item.Value != go && item.Value != null)
                {
                    CommonUtils.GetComponent<UISprite>(item.Key, mXuanZhong).transform.gameObject.SetActive(false);              
                }
            }
        }

        //点击使用物品按钮
        void UseButtonOnClick(GameObject go)
        {
            // Does nothing without a selection. Fragments send a compose request when enough
            // pieces are owned and otherwise post a short prompt event; all other items open
            // NewBagOnClickUI with mode 2.
            if (mNonPersistenLogicMember.SclectOneGoodData == null)
                return;

            //是否是碎片
            GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.SclectOneGoodData.mOriName);
            if (cfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN || cfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN)
            {
                if(mNonPersistenLogicMember.SclectOneGoodData.mCount >= cfg.HeChengNeedSum)
                {
                    //发送碎片合成物品消息
                    NetProto.CMsgComposeSuiPian composesuipian = new NetProto.CMsgComposeSuiPian();
                    composesuipian.OrgiName = cfg.mOriginalName;
                    // Asks for as many whole composes as the pieces allow. For example, 25 pieces
                    // with HeChengNeedSum = 10 request 25 / 10 = 2, and the 5 left over are not
                    // part of the request.
                    composesuipian.Count = mNonPersistenLogicMember.SclectOneGoodData.mCount / cfg.HeChengNeedSum;
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgComposeSuiPian, composesuipian, ENetSession.ENS_C2S);
                }
                else
                {
                    Event evt;
                    // A short prompt event with a string-table message is posted instead of a
                    // network message when the count is below HeChengNeedSum.
                    evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evt.AddParam("MSG", StrTable.getStr(100825));
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                }
            }
            else
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewBagOnClickUI>().Open(mNonPersistenLogicMember.SclectOneGoodData, 2);
            }
        }
        //点击分解物品按钮
        void OtherButtonOnClick(GameObject go)
        {
            // Opens the same NewBagOnClickUI as the use button, but with mode 1.
            if (mNonPersistenLogicMember.SclectOneGoodData == null)
                return;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewBagOnClickUI>().Open(mNonPersistenLogicMember.SclectOneGoodData, 1);
        }


        /// <summary>
        /// Only acts while open. It unregisters the window events first so that OnEvent cannot run
        /// against a half-torn-down member, resets every per-tab counter, index and flag, destroys
        /// the member state, releases the red points, and destroys the UI. Setting the state to
        /// close lets a following Open get past its guard.
        /// </summary>
        public override void Close()
        {

            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();
                AllinstanceItemCount = 0;
                CaiLiaoinstanceItemCount = 0;
                XiaoHaoinstanceItemCount = 0;
                HeChenginstanceItemCount = 0;
                AllSelectRealIndex = 0;
                XiaoHaoSelectRealIndex = 0;
                CaiLiaoSelectRealIndex = 0;
                HeChengSelectRealIndex = 0;
                AllIsFirstSelect = false;
                XiaoHaoFirstSelect = false;
                CaiLiaoFirstSelect = false;
                HeChengFirstSelect = false;
                // Runs while mUI2DBase still exists, before the UI root is hidden and destroyed
                // below.
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<NewBagXiaoHaoRedPoint>().UnRegisterGameObject();
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<NewBagHeChengRedPoint>().UnRegisterGameObject();
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
                ClosePost("");
            }
        }

        /// <summary>
        /// Rebuilds AllGoods from the player's current goods dictionary in place, sorts it, and
        /// re-splits the three category lists with the same type rules as Open. The grid is not
        /// touched, so callers follow it with RefreshSelectTabs and CheckGoodsTypeInstance.
        /// </summary>
        private void AddGoodsList()
        {
            mNonPersistenLogicMember.AllGoods.Clear();
            foreach (KeyValuePair<string, MainPlayerGoodsInfo> item in PlayState.mainPlayer.Attribute.mGoodsList)
            {
                mNonPersistenLogicMember.AllGoods.Add(item.Value);
            }
            SordGoodsList(mNonPersistenLogicMember.AllGoods);
            mNonPersistenLogicMember.CaiLiaoGoods.Clear();
            mNonPersistenLogicMember.XiaoHaoGoods.Clear();
            mNonPersistenLogicMember.HeChengGoods.Clear();
            for (int i = 0; i < mNonPersistenLogicMember.AllGoods.Count; i++)
            {
                GoodsPropertyCfg goodcfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.AllGoods[i].mOriName);
                if (goodcfg.mType == PublicEnum.EGoodsType.EGT_MATERIAL)
                {
                    mNonPersistenLogicMember.CaiLiaoGoods.Add(mNonPersistenLogicMember.AllGoods[i]);
                }
                else if (goodcfg.mType == PublicEnum.EGoodsType.EGT_CONSUM)
                {
                    mNonPersistenLogicMember.XiaoHaoGoods.Add(mNonPersistenLogicMember.AllGoods[i]);
                }
                else if (goodcfg.mType == PublicEnum.EGoodsType.EGT_COMPOSE)
                {
                    mNonPersistenLogicMember.HeChengGoods.Add(mNonPersistenLogicMember.AllGoods[i]);
                }
            }
        }
        /// <summary>
        /// Handles two events. A use result carries an item name and its new count: on the all tab
        /// an item other than the selected one is redrawn in place or triggers a rebuild, and
        /// otherwise the count is patched or the item removed in AllGoods and in its category list.
        /// A chest result rebuilds everything from the player's goods. The handler returns false in
        /// every case.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            switch (name)
            {
                case EEventName.EN_TUPDATE_USEGOODREBACK:
                    {
                        // The event carries the item's original name and its new total count, with
                        // 0 meaning the item is gone.
                        string tempitemname = evt.GetParam("oriName") as string;
                        int count = (int)evt.GetParam("count");
                        //传来的消息和当前选中的物品的原始名一致时
                        if (mNonPersistenLogicMember.SclectOneGoodData == null)
                            return false;
                        // On the all tab, an update for an item other than the selected one leaves
                        // the detail panel alone.
                        if (mNonPersistenLogicMember.CheckType == OpenSclect.ALL && mNonPersistenLogicMember.SclectOneGoodData.mOriName != tempitemname)
                        {
                            foreach (KeyValuePair<GameObject, int> item in mNonPersistenLogicMember.mAllGoodsRealIndex)
                            {
                                if (mNonPersistenLogicMember.AllGoods[item.Value].mOriName == tempitemname)
                                {
                                    // If a visible cell already shows that item, only that cell is
                                    // redrawn, from a MainPlayerGoodsInfo built from the event's
                                    // name and count.
                                    RefreshListItem(item.Key, new MainPlayerGoodsInfo(tempitemname, count), item.Value);                     
                                    return false;
                                }
                            }
                            // If the item is not visible, for example a newly gained item or one
                            // scrolled out of view, the lists and grid are rebuilt from the
                            // player's goods.
                            AddGoodsList();
                            RefreshSelectTabs(mNonPersistenLogicMember.CheckType);
                            CheckGoodsTypeInstance(mNonPersistenLogicMember.CheckType);
                            return false;
                        }
                        
                        // The config decides which category list to patch below.
                        GoodsPropertyCfg tempgoodscfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(tempitemname);
                        for (int i = 0; i < mNonPersistenLogicMember.AllGoods.Count; i++)
                        {
                            if (mNonPersistenLogicMember.AllGoods[i].mOriName == tempitemname)
                            {
                                // A non-zero count is written onto the shared item object. A zero
                                // count removes the item, and the loop breaks right after, so the
                                // removal does not skip an element.
                                if (count != 0)
                                {
                                    mNonPersistenLogicMember.AllGoods[i].mCount = count;
                                    break;
                                }
                                else
                                {
                                    mNonPersistenLogicMember.AllGoods.Remove(mNonPersistenLogicMember.AllGoods[i]);
                                    break;
                                }
                            }
                        }

                        // Same patch in the category list the config type picks. Items of another
                        // type are only in AllGoods, so no category list is touched for them.
                        if (tempgoodscfg.mType == PublicEnum.EGoodsType.EGT_MATERIAL)
                        {
                            for (int i = 0; i < mNonPersistenLogicMember.CaiLiaoGoods.Count; i++)
                            {
                                if (mNonPersistenLogicMember.CaiLiaoGoods[i].mOriName == tempitemname)
                                {
                                    if (count != 0)
                                    {
                                        mNonPersistenLogicMember.CaiLiaoGoods[i].mCount = count;
                                        break;
                                    }
                                    else
                                    {
                                        mNonPersistenLogicMember.CaiLiaoGoods.Remove(mNonPersistenLogicMember.CaiLiaoGoods[i]);
                                        break;
                                    }

                                }
                            }
                        }
                        else if (tempgoodscfg.mType == PublicEnum.EGoodsType.EGT_CONSUM)
                        {
                            for (int i = 0; i < mNonPersistenLogicMember.XiaoHaoGoods.Count; i++)
                            {
                                if (mNonPersistenLogicMember.XiaoHaoGoods[i].mOriName == tempitemname)
                                {
                                    if (count != 0)
                                    {
                                        mNonPersistenLogicMember.XiaoHaoGoods[i].mCount = count;
                                        break;
                                    }
                                    else
                                    {
                                        mNonPersistenLogicMember.XiaoHaoGoods.Remove(mNonPersistenLogicMember.XiaoHaoGoods[i]);
                                        break;
                                    }
                                }
                            }
                        }
                        else if (tempgoodscfg.mType == PublicEnum.EGoodsType.EGT_COMPOSE)
                        {
                            for (int i = 0; i < mNonPersistenLogicMember.HeChengGoods.Count; i++)
                            {
                                if (mNonPersistenLogicMember.HeChengGoods[i].mOriName == tempitemname)
                                {
                                    if (count != 0)
                                    {
                                        mNonPersistenLogicMember.HeChengGoods[i].mCount = count;
                                        break;
                                    }
                                    else
                                    {
                                        mNonPersistenLogicMember.HeChengGoods.Remove(mNonPersistenLogicMember.HeChengGoods[i]);
                                        break;
                                    }
                                }
                            }
                        }

                        // Picks what the detail panel shows next. A non-zero count keeps the tab's
                        // saved index, since only a count changed and the list order did not. A
                        // zero count falls back to the first item, or to nothing when the list is
                        // now empty.
                        int realindexinfo;
                        MainPlayerGoodsInfo tempinfo;
                        //所有选项的当前格子物品 都使用当前格子的物品
                        if (mNonPersistenLogicMember.CheckType == OpenSclect.ALL)
                        {
                            // realindexinfo keeps the saved index from before any reset. It is
                            // only used when the count is non-zero, to find the cell to redraw.
                            realindexinfo = AllSelectRealIndex;
                            if (count != 0)
                            {
                                tempinfo = mNonPersistenLogicMember.AllGoods[AllSelectRealIndex];                                
                            }
                            else if (count == 0 && mNonPersistenLogicMember.AllGoods.Count > 0 )
                            {
                                // Removing an item shifts later indexes, so the all-tab index and
                                // the index of the item's category are reset to 0.
                                AllSelectRealIndex = 0;
                                if (tempgoodscfg.mType == PublicEnum.EGoodsType.EGT_MATERIAL)
                                {
                                    CaiLiaoSelectRealIndex = 0;
                                }
                                else if (tempgoodscfg.mType == PublicEnum.EGoodsType.EGT_CONSUM)
                                {
                                    XiaoHaoSelectRealIndex = 0;
                                }
                                else
                                {
                                    HeChengSelectRealIndex = 0;
                                }
                                tempinfo = mNonPersistenLogicMember.AllGoods[AllSelectRealIndex];      
                            }
                            else
                            {
                                tempinfo = null;
                            }
                        }
                        else if (mNonPersistenLogicMember.CheckType == OpenSclect.XiaoHao)
                        {
                            // Same choice for the consumable tab. A zero count also resets the
                            // all-tab index.
                            realindexinfo = XiaoHaoSelectRealIndex;
                            if (count != 0 )
                            {
                                tempinfo = mNonPersistenLogicMember.XiaoHaoGoods[XiaoHaoSelectRealIndex];                                
                            }
                            else if (count == 0 && mNonPersistenLogicMember.XiaoHaoGoods.Count > 0)
                            {
                                XiaoHaoSelectRealIndex = 0;
                                AllSelectRealIndex = 0;
                                tempinfo = mNonPersistenLogicMember.XiaoHaoGoods[XiaoHaoSelectRealIndex];
                            }
                            else
                            {
                                tempinfo = null;
                            }

                        }
                        else if (mNonPersistenLogicMember.CheckType == OpenSclect.CaiLiao)
                        {
                            realindexinfo = CaiLiaoSelectRealIndex;
                            if (count != 0 )
                            {
                                tempinfo = mNonPersistenLogicMember.CaiLiaoGoods[CaiLiaoSelectRealIndex];
                            }
                            else if (count == 0 && mNonPersistenLogicMember.CaiLiaoGoods.Count > 0)
                            {
                                
                                CaiLiaoSelectRealIndex = 0;
                                AllSelectRealIndex = 0;
                                tempinfo = mNonPersistenLogicMember.CaiLiaoGoods[CaiLiaoSelectRealIndex];
                            }
                            else
                            {
                                tempinfo = null;
                            }

                        }
                        else
                        {
                            realindexinfo = HeChengSelectRealIndex;
                            if (count != 0 )
                            {
                                tempinfo = mNonPersistenLogicMember.HeChengGoods[HeChengSelectRealIndex];
                            }
                            else if (count == 0 && mNonPersistenLogicMember.HeChengGoods.Count > 0)
                            {
                                HeChengSelectRealIndex = 0;
                                AllSelectRealIndex = 0;
                                tempinfo = mNonPersistenLogicMember.HeChengGoods[HeChengSelectRealIndex];
                            }
                            else
                            {
                                tempinfo = null;
                            }
                        }

                        // Called even when tempinfo is null, which hides the detail panel and
                        // shows the empty hint.
                        RefreshSclectOneGoodData(tempinfo);

                        // A removal changes the list layout, so the tabs and the grid are rebuilt;
                        // RefreshSelectTabs also resets all saved indexes to 0. A plain count
                        // change redraws only the visible cell that holds the selected index, if
                        // that cell is visible.
                        if (count == 0)
                        {
                            RefreshSelectTabs(mNonPersistenLogicMember.CheckType);
                            CheckGoodsTypeInstance(mNonPersistenLogicMember.CheckType);
                        }
                        else
                        {
                            foreach (KeyValuePair<GameObject, int> item in mNonPersistenLogicMember.mAllGoodsRealIndex)
                            {
                                if (item.Value == realindexinfo)
                                {
                                    RefreshListItem(item.Key, tempinfo, realindexinfo);
                                    break;
                                }
                            }
                        }

                    }
                    break;
                // After a chest is opened the goods can change in any way, so the lists and the
                // grid are rebuilt in full.
                case EEventName.EN_OPENNEWBAGBAOXIANG_RET:

                    AddGoodsList();
                    RefreshSelectTabs(mNonPersistenLogicMember.CheckType);
                    CheckGoodsTypeInstance(mNonPersistenLogicMember.CheckType);
                    // The reward popup is shown only when NewBagOnClickUI is not open.
                    if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewBagOnClickUI>().mState != UIModulesState.open)
                        CommonUtils.ShowRewardCommon(evt.GetParam("info") as NetProto.CCMsgOpenBaoXiang_Ret);
                    
                    break;
            }
            // false is also returned when the event was handled.
            return false;
        }

        //用于排序
        private bool IsSuiPianHeCheng(MainPlayerGoodsInfo info)
        {
            // True only for the two fragment attributes when the owned count is at least
            // HeChengNeedSum. For example, 10 of 10 pieces gives true and 9 of 10 gives false.
            GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(info.mOriName);
            bool result = false;
            if (cfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN || cfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN )
            {
                //碎片可以合成
                if(cfg.HeChengNeedSum <= info.mCount)
                {
                    result = true;
                }
            }
            return result;
        }
        //用于排序
        private bool IsCanOpenBaoXiang(MainPlayerGoodsInfo info)
        {
            // True when the item's configured attribute is EPT_BAO_XIANG. The count is not
            // checked.
            if (Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(info.mOriName).mAttribute == PublicEnum.EGoodsPropertyType.EPT_BAO_XIANG)
            {
                return true;
            }
            return false;
        }
        //排序
        public void SordGoodsList(List<MainPlayerGoodsInfo> goodslist)
        {
            // Sorts in place in three bands. Fragments that can be composed come first, then
            // chests, then everything else. Within each band items order by attribute enum value
            // ascending and then by quality descending. The comparator looks up each item's config
            // several times per comparison.
            goodslist.Sort(
                (MainPlayerGoodsInfo a, MainPlayerGoodsInfo b) =>
                {
                    int propertyindexa = (int)Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(a.mOriName).mAttribute;
                    int propertyindexb = (int)Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(b.mOriName).mAttribute;

                    int qualityindexa = (int)Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(a.mOriName).mQuality;
                    int qualityindexb = (int)Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(b.mOriName).mQuality;

                    // These flags decide the band. Only when neither item is a composable fragment
                    // does the comparison go on to the chest check.
                    bool isheche = IsSuiPianHeCheng(a);
                    bool isheche1 = IsSuiPianHeCheng(b);

                    bool isistbaoxiang = IsCanOpenBaoXiang(a);
                    bool isistbaoxiang1 = IsCanOpenBaoXiang(b);

                    //先碎片 可以合成在前面排序
                    if (isheche && !isheche1)
                    {
                        // A composable fragment sorts before an item that is not one, whatever
                        // their attributes or quality.
                        return -1;
                    }
                    else if (!isheche && isheche1)
                    {
                        return 1;
                    }
                    else if (isheche && isheche1)
                    {
                        if (propertyindexa < propertyindexb)
                        {
                            return -1;
                        }
                        else if (propertyindexa > propertyindexb)
                        {
                            return 1;
                        }
                        else
                        {
                            // A higher quality sorts first. For example, quality 3 against quality
                            // 5 returns 5 - 3 = 2, which places b ahead of a.
                            return qualityindexb - qualityindexa;
                        }
                    }


                    //再宝箱
                    if (isistbaoxiang && !isistbaoxiang1 )
                    {
                        // Reached only when neither item is a composable fragment. A chest then
                        // sorts before a non-chest.
                        return -1;
                    }
                    else if (!isistbaoxiang && isistbaoxiang1)
                    {
                        return 1;
                    }
                    else if(isistbaoxiang && isistbaoxiang1)
                    {
                        if (propertyindexa < propertyindexb)
                        {
                            return -1;
                        }
                        else if (propertyindexa > propertyindexb)
                        {
                            return 1;
                        }
                        else
                        {
                            return qualityindexb - qualityindexa;
                        }
                    }

                    // Items in neither band order by attribute enum value and then by quality,
                    // highest first.
                    if (propertyindexa < propertyindexb)
                    {
                        return -1;
                    }
                    else if (propertyindexa > propertyindexb)
                    {
                        return 1;
                    }
                    else
                    {
                        return qualityindexb - qualityindexa;
                    }
                }
            );
        }

        /// <summary>
        /// Nothing in this window is driven per frame. All updates come from clicks, wrap callbacks
        /// and events.
        /// </summary>
        public override void Update(float deltaTime)
        {
        }
        
        /// <summary>
        /// Same teardown as any other Close call. Closing an already closed window does nothing.
        /// </summary>
        void CloseOnClick(GameObject go)
        {
            Close();
        }  
    }
}
