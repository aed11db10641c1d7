/*
 * Drives a hero container panel. Open builds a 2D panel, fills one grid with pooled hero items
 * split into can-call, owned and unowned groups, and restores the last tab and grid offsets. The
 * four tab handlers then move those same items between per-job grids. State is split between a
 * per-opening member, created in Open and torn down in Close, and a persistent member that keeps
 * the selection, tab name, scroll offsets and a pinned hero across openings. Init must run first
 * so the hero-added event reaches OnEvent, which moves the new ID into the owned list and redraws
 * the active tab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ResourceControl;

namespace PridaTec
{
//流程控制类
public class WuJiangContainerSystem
{
    //无状态成员
    UIModulesState mState;//当前模块加载状态

    /// <summary>
    /// Created in Init with OnEvent as its callback and dropped in UnInit, so the hero-added
    /// subscription lasts from Init to UnInit rather than from Open to Close.
    /// </summary>
    EventReceiver mEventReceiver;

    /// <summary>
    /// Panel instance made in Open and released in Close. Every child lookup by path goes through
    /// its GameObject, so those lookups need the panel to be open.
    /// </summary>
    UI2DBase mUI2DBase;

    /// <summary>
    /// Holds everything that lives for one opening only: the three ID lists, the pooled item map,
    /// per-item prompts, the two separators, the two fillers and the scroll view baselines. Open
    /// creates a new instance each time, and Close calls Destory on it and drops it.
    /// </summary>
    class NonPersistenLogicMember
    {
        /// <summary>
        /// 0 is the all-heroes tab and 1 to 3 are the per-job tabs; the job tab handlers compare it
        /// with each hero's config job value. OnEvent briefly sets it to -1 so the active handler
        /// rebuilds instead of returning early.
        /// </summary>
        public int mCurrentTypeIndex;
        /// <summary>
        /// Owned hero IDs. After GetWuJiang they are ordered by stars descending, then ID
        /// ascending; OnEvent re-sorts them with IDs descending within equal stars.
        /// </summary>
        public List<uint> mAllCalled = new List<uint>();
        /// <summary>
        /// IDs drawn in the can-call style. GetWuJiang only sorts this list and never adds to it;
        /// OnEvent removes IDs from it.
        /// </summary>
        public List<uint> mAllCanCall = new List<uint>();
        /// <summary>
        /// Config heroes the player does not own, ascending by ID. Their items get no prompt entry
        /// until OnEvent moves them into the owned list.
        /// </summary>
        public List<uint> mAllCannotCall = new List<uint>();
        /// <summary>
        /// Left and right separator items placed between the first block and the unowned block.
        /// Their sprite and label alpha is set to 0 when there are no unowned heroes to separate.
        /// </summary>
        public GameObject mFenJieZuoObject;
        public GameObject mFenJieYouObject;
        /// <summary>
        /// Two filler copies of the item prefab at near-zero alpha. BuQiObject1 follows an odd
        /// first block and BuQiObject2 follows an odd unowned block.
        /// </summary>
        public GameObject mBuQiObject1;
        public GameObject mBuQiObject2;
        /// <summary>
        /// Maps a hero ID to its pooled item, with one entry per listed hero. Refresh creates the
        /// entries, every tab handler reuses them, and WuJiangOnClick searches this map to turn a
        /// clicked object back into its ID.
        /// </summary>
        public Dictionary<uint, GameObject> mAllWuJiangItemGameObject = new Dictionary<uint, GameObject>();
        /// <summary>
        /// Prompt per can-call or owned hero, keyed by ID. SetCalledWuJiangItem and
        /// SetCanCallWuJiangItem index it directly, so the entry must exist before they run.
        /// </summary>
        public Dictionary<uint, UIPrompt> mAllWuJiangItemPrompt = new Dictionary<uint, UIPrompt>();
        /// <summary>
        /// ID from the latest hero-added event, reset to 0 by Open. Tab handlers restyle this item
        /// as owned when they move it into their grid.
        /// </summary>
        public uint CurrentCalledWuJiangId;
        /// <summary>
        /// Local Y of the all, SAO, ALO and GGO scroll views, captured in Open right after Show.
        /// WuJiangOnClick subtracts these baselines when it saves each grid's offset.
        /// </summary>
        public float[] mOriganleScrollViewPosY = new float[4];

        /// <summary>
        /// Hands every pooled item back to the pool, destroys whichever separators and fillers
        /// exist, then unregisters and forgets the prompts. The null checks cover objects that were
        /// never created. The item map is not cleared here, because Close discards the whole
        /// instance straight afterwards.
        /// </summary>
        public void Destory()
        {
            foreach (var item in mAllWuJiangItemGameObject)
            {
                UIPoolManager.GetSingleton().RetrieveOneItem(item.Value);
            }

            if (null != mFenJieZuoObject)
            {
                GameObject.DestroyImmediate(mFenJieZuoObject);
            }

            if (null != mFenJieYouObject)
            {
                GameObject.DestroyImmediate(mFenJieYouObject);
            }
            
            if (null != mBuQiObject1)
            {
                GameObject.DestroyImmediate(mBuQiObject1);
            }

            if (null != mBuQiObject2)
            {
                GameObject.DestroyImmediate(mBuQiObject2);
            }  

            foreach (var itemprompt in mAllWuJiangItemPrompt)
            {
                UIPromptManager.GetSingleton().UnRegister(itemprompt.Value);
            }
            mAllWuJiangItemPrompt.Clear();
        }
    }
    /// <summary>
    /// Null whenever the panel is not open: Open assigns it and Close sets it back to null. The tab
    /// handlers, WuJiangOnClick and OnEvent therefore depend on the panel being open.
    /// </summary>
    NonPersistenLogicMember mNonPersistenLogicMember;
    
    //方便UI做数据缓冲
    //有状态成员
    public class PersistenLogicMember
    {
        //当前的选择的武将ID
        public UInt32 mSelectedID;

        //不持久的表现
        public List<uint> mCurrentTypeCalled = new List<uint>();
        /// <summary>
        /// Resets the four saved grid offsets to 0 and the remembered tab to the all-heroes string,
        /// so the next Open starts at the top of the all tab. CloseOnClick calls it after Close;
        /// closing through an owned hero's click does not call it, which keeps the position.
        /// </summary>
        public void ClearViewInfo()
        {

            mContainerTablePosY[0] = 0.0f;
            mContainerTablePosY[1] = 0.0f;
            mContainerTablePosY[2] = 0.0f;
            mContainerTablePosY[3] = 0.0f;
            mSelectedType = StrTable.getStr(100298u, "Code.txt");
        }

        //逻辑持久成员
        public UInt32 mSpecifiedWuJiangID = 0xFFFFFFFF;
        /// <summary>
        /// Filled only while a hero is pinned, meaning mSpecifiedWuJiangID is not 0xFFFFFFFF. It
        /// holds every listed item keyed by ID in can-call, owned, unowned order, which
        /// SortBySpecifiedWuJiangID replays. Refresh, AllTypeOnClick and Close clear it before any
        /// refill, since Dictionary.Add throws on a repeated key.
        /// </summary>
        public Dictionary<uint, GameObject> mAllContainerItemObject = new Dictionary<uint, GameObject>(); //当前所有在武将容器里的元素

        public UInt32 mSpecifiedWuJiangContainsTime = 1;//记录当前在指定武将后被刷新过来的次数,用于取消指定时,来控制当打开武将容器时,刷新新获得的武将,在指定武将前打开了多少次被刷新的武将,如果在指定后打开了一次,那么需要取消指定

        /// <summary>
        /// Saved local Y of the all, SAO, ALO and GGO grids, in that index order. They are written
        /// when an owned hero is clicked and applied to the grids on the next Open.
        /// </summary>
        public float[] mContainerTablePosY = new float[4];
        /// <summary>
        /// Remembered tab, stored as the same table string that WuJiangOnClick maps to each tab
        /// index. Open compares against it to choose which tab to replay; the default selects the
        /// all tab.
        /// </summary>
        public string mSelectedType = StrTable.getStr(100298u, "Code.txt");
    }
    /// <summary>
    /// Created once together with the system, so its contents survive Close and the next Open.
    /// </summary>
    public PersistenLogicMember mPersistenLogicMember = new PersistenLogicMember();

    //数据配置

    string mContainerUIName = "WuJiangRongQi";
    /// <summary>
    /// Paths from the panel root. Each of the four tabs has a scroll view, a Table grid under it
    /// and a tab toggle. The all, SAO, ALO, GGO order matches mCurrentTypeIndex and both offset
    /// arrays.
    /// </summary>
    string mScrollViewAllName = "XianShi_5_20/WuJiang/QuanBu";
    string mWuJiangAllGrid = "XianShi_5_20/WuJiang/QuanBu/Table";
    string mWujIangAllLable = "XianShi_5_20/LeiXingBiaoQian/QuanBu/WeiXuanZhong";
    string mScrollViewSAOName = "XianShi_5_20/WuJiang/SAO";
    string mWuJiangSAOGrid = "XianShi_5_20/WuJiang/SAO/Table";
    string mWujIangSAOLable = "XianShi_5_20/LeiXingBiaoQian/SAO/WeiXuanZhong";
    string mScrollViewALOName = "XianShi_5_20/WuJiang/ALO";
    string mWuJiangALOGrid = "XianShi_5_20/WuJiang/ALO/Table";
    string mWujIangALOLable = "XianShi_5_20/LeiXingBiaoQian/ALO/WeiXuanZhong";
    string mScrollViewGGOName = "XianShi_5_20/WuJiang/GGO";
    string mWuJiangGGOGrid = "XianShi_5_20/WuJiang/GGO/Table";
    string mWujIangGGOLable = "XianShi_5_20/LeiXingBiaoQian/GGO/WeiXuanZhong";
    /// <summary>
    /// Prefab name of one hero item. The paths that follow are relative to an item, and Refresh
    /// also instantiates this prefab for the two fillers.
    /// </summary>
    string mWuJiangItem = "WuJiangRongQi_WuJiangItem";
    string mWuJiangItemPinJie = "XianShi/PingJieKuang";
    string mWuJiangItemHeadIcon = "XianShi/TouXiang";
    string mWuJiangItemStar = "XianShi/XinJi";
    string mWuJiangItemName = "XianShi/MingZhi/Label";
    string mWuJiangItemLevel = "XianShi/DengJi";
    string mWuJiangItemWuJiangType = "XianShi/GongJiLeiXing";
    string mWuJiangItemExp = "XianShi/JinYanTiao";
    string mWuJiangItemExp_Slider = "XianShi/JinYanTiao/JinDu";
    string mWuJiangItemExp_Level = "XianShi/JinYanTiao/DengJi";
    string mWuJiangItemSuiPian = "XianShi/SuiPianTiao";
    string mWuJiangItemSuiPian_Slider = "XianShi/SuiPianTiao/JinDu";
    string mWuJiangItemSuiPian_Progress = "XianShi/SuiPianTiao/BiLi";
    string mWuJiangItemBattleValue = "XianShi/ZhanDouLi";
    string mWuJiangItemBattleValue_value = "XianShi/ZhanDouLi/Label";
    string mWuJiangItemCallView = "XianShi/DianJiZhaoHuan";
    string mWuJiangItemUnGetButton = "XianShi/ZanWeiHuoDe";
    string mWuJiangItemGameType_Magic = "XianShi/YouXiLeiXing/MoFa";
    string mWuJiangItemGameType_Physic = "XianShi/YouXiLeiXing/WuLi";
    string mWuJiangPrompt = "XianShi/Prompt";
    /// <summary>
    /// Separator prefabs. Both close paths below are wired to CloseOnClick.
    /// </summary>
    string mFenJieZuoItem = "WuJiangRongQi_FenJieZuoItem";
    string mFenJieYouItem = "WuJiangRongQi_FenJieYouItem";
    string mCloseButton = "XianShi_5_20/GuanBi";
    string mCloseButton2 = "QuanPingZhuDang";

    //预加载接口
    public void GetPreLoadPrefab(ref List<string> allPrefabsName)
    {
        // Appends the panel, hero item and both separator prefab names to the caller's list.
        allPrefabsName.Add(mContainerUIName);
        allPrefabsName.Add(mWuJiangItem);
        allPrefabsName.Add(mFenJieZuoItem);
        allPrefabsName.Add(mFenJieYouItem);
    }

    public void GetPreInstanceUIItem()
    {
        // Asks the pool to prepare 30 instances of the hero item before the first Refresh requests
        // them.
        UIPoolManager.GetSingleton().AddPreInstanceUIItem(mWuJiangItem, 30);
    }

    public void Init()
    {
        // Registering here rather than in Open keeps the subscription across openings; OnEvent
        // itself drops any event that arrives while the panel is not open.
        mEventReceiver = new EventReceiver(OnEvent);
        mEventReceiver.RegisterEvent(EEventName.EN_WUJIANG_ADD);

        mState = UIModulesState.init;

    }
    public void UnInit()
    {
        mEventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_ADD);
        mEventReceiver = null;

        mState = UIModulesState.unInit;
    }
    /// <summary>
    /// Every case is empty, so calling this each frame changes nothing in any state.
    /// </summary>
    public void Update()
    {
        int debug;
        debug = 2;

        switch (mState)
        {
            case UIModulesState.init:

                break;
            case UIModulesState.open:

                break;
            case UIModulesState.close:
                break;
            case UIModulesState.unInit:
                break;

        }
    }
    /// <summary>
    /// Builds the panel and restores the last view. The steps are: create the per-opening member
    /// and the panel, hook tab and close clicks, Refresh to fill the all grid, Show, record each
    /// scroll view's starting Y, replay the saved tab, then move each grid to its saved Y. Refresh
    /// and the tab handlers read mUI2DBase and mNonPersistenLogicMember, so both must be assigned
    /// first.
    /// </summary>
    public void Open()
    {
        // A second Open while already open does nothing, so click handlers are not hooked twice.
        if (UIModulesState.open == mState)
        {
            return;
        }

        mNonPersistenLogicMember = new NonPersistenLogicMember();

        mUI2DBase = UIManager.GetSingleton().Create2DUI(mContainerUIName, UI2DBase.DepthLevel.Level_1000);
        //设定点击

        UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mWujIangAllLable).gameObject).onClick +=
          new UIEventListener.VoidDelegate(AllTypeOnClick);
        UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mWujIangSAOLable).gameObject).onClick +=
          new UIEventListener.VoidDelegate(SAOTypeOnClick);
        UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mWujIangALOLable).gameObject).onClick +=
          new UIEventListener.VoidDelegate(ALOTypeOnClick);
        UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mWujIangGGOLable).gameObject).onClick +=
          new UIEventListener.VoidDelegate(GGOTypeOnClick);
        UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mCloseButton).gameObject).onClick +=
      new UIEventListener.VoidDelegate(CloseOnClick);
        UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mCloseButton2).gameObject).onClick +=
      new UIEventListener.VoidDelegate(CloseOnClick);

        // The three lists belong to the member just created, while mCurrentTypeCalled is
        // persistent. Clearing it here prevents Refresh from appending this opening's owned IDs
        // after those left over from the previous opening.
        mNonPersistenLogicMember.mAllCalled.Clear();
        mNonPersistenLogicMember.mAllCanCall.Clear();
        mNonPersistenLogicMember.mAllCannotCall.Clear();
        mNonPersistenLogicMember.mCurrentTypeIndex = 0;
        mNonPersistenLogicMember.CurrentCalledWuJiangId = 0;
        mPersistenLogicMember.mCurrentTypeCalled.Clear();

        // Fills only the all grid. It expects a fresh member, because it Adds to dictionaries
        // keyed by hero ID.
        Refresh();

        mUI2DBase.Show("");

        // Baselines are taken after Show and before the saved grid offsets are applied below.
        mNonPersistenLogicMember.mOriganleScrollViewPosY[0] = mUI2DBase.GameObject.transform.FindChild(mScrollViewAllName).gameObject.transform.localPosition.y;
        mNonPersistenLogicMember.mOriganleScrollViewPosY[1] = mUI2DBase.GameObject.transform.FindChild(mScrollViewSAOName).gameObject.transform.localPosition.y;
        mNonPersistenLogicMember.mOriganleScrollViewPosY[2] = mUI2DBase.GameObject.transform.FindChild(mScrollViewALOName).gameObject.transform.localPosition.y;
        mNonPersistenLogicMember.mOriganleScrollViewPosY[3] = mUI2DBase.GameObject.transform.FindChild(mScrollViewGGOName).gameObject.transform.localPosition.y;

        //更新为上次离开时的选中状态，滚动条位置
        if (StrTable.getStr(100298u, "Code.txt") == mPersistenLogicMember.mSelectedType)
        {
            // For the all tab only the toggle is set. Refresh has already filled the all grid and
            // mCurrentTypeIndex is 0, so AllTypeOnClick would return at once.
            mUI2DBase.GameObject.transform.FindChild(mWujIangAllLable).gameObject.GetComponent<UIToggle>().value = true; 
        }
        else if (StrTable.getStr(100510u, "Code.txt") == mPersistenLogicMember.mSelectedType)
        {
            // Called with null before the toggle is set, since the handler never reads its
            // argument. It moves this job's items out of the all grid into the SAO grid.
            SAOTypeOnClick(null);
            mUI2DBase.GameObject.transform.FindChild(mWujIangSAOLable).gameObject.GetComponent<UIToggle>().value = true;
        }
        else if (StrTable.getStr(101353u, "Code.txt") == mPersistenLogicMember.mSelectedType)
        {
            ALOTypeOnClick(null);
            mUI2DBase.GameObject.transform.FindChild(mWujIangALOLable).gameObject.GetComponent<UIToggle>().value = true;
        }
        else if (StrTable.getStr(100125u, "Code.txt") == mPersistenLogicMember.mSelectedType)
        {
            GGOTypeOnClick(null);
            mUI2DBase.GameObject.transform.FindChild(mWujIangGGOLable).gameObject.GetComponent<UIToggle>().value = true;
        }
      
        // Each grid gets the Y saved by WuJiangOnClick, which reproduces the scroll position it
        // had when an owned hero was clicked; after ClearViewInfo these are all 0.
        Vector3 pos = mUI2DBase.GameObject.transform.FindChild(mWuJiangAllGrid).gameObject.transform.localPosition;
        mUI2DBase.GameObject.transform.FindChild(mWuJiangAllGrid).gameObject.transform.localPosition = new Vector3(pos.x, mPersistenLogicMember.mContainerTablePosY[0], pos.z);
        pos = mUI2DBase.GameObject.transform.FindChild(mWuJiangSAOGrid).gameObject.transform.localPosition;
        mUI2DBase.GameObject.transform.FindChild(mWuJiangSAOGrid).gameObject.transform.localPosition = new Vector3(pos.x, mPersistenLogicMember.mContainerTablePosY[1], pos.z);
        pos = mUI2DBase.GameObject.transform.FindChild(mWuJiangALOGrid).gameObject.transform.localPosition;
        mUI2DBase.GameObject.transform.FindChild(mWuJiangALOGrid).gameObject.transform.localPosition = new Vector3(pos.x, mPersistenLogicMember.mContainerTablePosY[2], pos.z); ;
        pos = mUI2DBase.GameObject.transform.FindChild(mWuJiangGGOGrid).gameObject.transform.localPosition;
        mUI2DBase.GameObject.transform.FindChild(mWuJiangGGOGrid).gameObject.transform.localPosition = new Vector3(pos.x, mPersistenLogicMember.mContainerTablePosY[3], pos.z); ;

        // Set last. The tab handler replayed above runs while the state is not yet open, and none
        // of the handlers checks it.
        mState = UIModulesState.open;

    }
    public void Close()
    {
        if (UIModulesState.open == mState)
        {

            // The counter is unsigned and starts at 1, so one Close takes it to 0, unpins the hero
            // by restoring 0xFFFFFFFF and resets the counter to 1. A larger starting count keeps
            // the pin for that many closes.
            if (--mPersistenLogicMember.mSpecifiedWuJiangContainsTime <= 0)
            {
                mPersistenLogicMember.mSpecifiedWuJiangID = 0xFFFFFFFF;
                mPersistenLogicMember.mSpecifiedWuJiangContainsTime = 1;
            }
            // The map holds pooled items that Destory hands back next, so it is emptied first.
            mPersistenLogicMember.mAllContainerItemObject.Clear();

            // Pooled items are returned and the extra objects destroyed before the panel is torn
            // down below.
            mNonPersistenLogicMember.Destory();
            mNonPersistenLogicMember = null;

            mUI2DBase.Hide();
            UIManager.GetSingleton().Destory2DUI(mUI2DBase);
            mUI2DBase = null;

            mState = UIModulesState.close;
        }
    }

    /// <summary>
    /// Static, so it reads only config and player data. It walks every config entry, keeps those
    /// that pass the filter, and appends owned IDs to the first list and all others to the third.
    /// Nothing is added to the second list, which is only sorted. Because IDs are appended, callers
    /// pass empty lists.
    /// </summary>
    public static void GetWuJiang(List<uint> mAllCalled, List<uint> mAllCanCall, List<uint> mAllCannotCall)
    {
        foreach (var wujiangPropertyPair in WuJiangPropertyCfgMgr.GetSingleton().WuJiangPropertyCfgList)
        {
            // Entries whose model name contains ZH_, or whose uId is 1000 or more, appear in no
            // list, so they never get an item or a click target.
            if (!wujiangPropertyPair.Value.strModel.Contains("ZH_") && wujiangPropertyPair.Value.uId < 1000)
            {
                if(PlayState.mainPlayer.IHaveThisWuJiang(wujiangPropertyPair.Key))
                {
                    mAllCalled.Add(wujiangPropertyPair.Key);
                }
                else
                {
                    mAllCannotCall.Add(wujiangPropertyPair.Key);
                }
            }
        }
    
        // Owned order is higher Stars first, then lower ID first. For example, (id 12, 5 stars),
        // (id 7, 3 stars) and (id 4, 3 stars) sort to 12, 4, 7. Player data is fetched on every
        // comparison, so every ID here must be owned.
        mAllCalled.Sort((a,b) =>
        {
            WuJiangInfo aa = PlayState.mainPlayer.GetWuJiangDataByID((int)a);
            WuJiangInfo bb = PlayState.mainPlayer.GetWuJiangDataByID((int)b);
            if (aa.Stars == bb.Stars)
            {
                if (a == b)
                {
                    return 0;
                }
                else
                {
                    if (a > b)
                    {
                        return 1;
                    }
                    else
                    {
                        return -1;  // a < b
                    }
                }
            }
            else
            {
                if (aa.Stars > bb.Stars)
                {
                    return -1;
                }
                else
                {
                    return 1;   //a < b
                }
            }
        });
    
        // Both remaining lists are sorted ascending by ID; the comparators return 0, 1 or -1.
        mAllCanCall.Sort((a,b) => { return a == b ? 0 : (a > b ? 1 : -1); });
    
        mAllCannotCall.Sort((a,b) =>
        {
            if (a == b)
            {
                return 0;
            }
            else
            {
                if (a > b)
                {
                    return 1;
                }
                else
                {
                    return -1;  // a < b
                }
            }
        });
    }

    /// <summary>
    /// Builds the all grid for a fresh per-opening member. For each hero it requests a pooled item,
    /// styles it for its group, attaches it to the grid at zero local position and unit scale,
    /// hooks its click and records it. Children are added in this order: can-call, owned, optional
    /// filler, separators, unowned, optional filler. If a hero is pinned, the order is rebuilt
    /// before the final layout.
    /// </summary>
    public void Refresh()
    {
        //不持久的不用更改
        mPersistenLogicMember.mAllContainerItemObject.Clear();

        //持久的现状保持不变


        GetWuJiang(mNonPersistenLogicMember.mAllCalled, mNonPersistenLogicMember.mAllCanCall, mNonPersistenLogicMember.mAllCannotCall);

        // Only the all grid is filled here; the job tab handlers later move items out of it.
        GameObject grid = mUI2DBase.GameObject.transform.Find(mWuJiangAllGrid).gameObject;

        // Loaded once and instantiated below for the two fillers, so each filler is a copy of the
        // hero item.
        GameObject bu_qi_prefab = ResourceManager.LoadPrefabCareLocal(mWuJiangItem);

        //可获取的武将
        for (int i = 0; i < mNonPersistenLogicMember.mAllCanCall.Count; ++i)
        {
            GameObject item = UIPoolManager.GetSingleton().RequestOneItem(mWuJiangItem, grid.gameObject.transform);
            
            // The prompt is registered before SetCanCallWuJiangItem runs, because that method
            // indexes this dictionary by ID and would throw if the entry were missing.
            mNonPersistenLogicMember.mAllWuJiangItemPrompt.Add(mNonPersistenLogicMember.mAllCanCall[i], UIPromptManager.GetSingleton().Register(item.transform.FindChild(mWuJiangPrompt).gameObject, null));

            SetCanCallWuJiangItem(mNonPersistenLogicMember.mAllCanCall[i], item);
            item.transform.parent = grid.gameObject.transform;
            item.transform.localPosition = new Vector3(0, 0, 0);
            item.transform.localScale = new Vector3(1, 1, 1);

            // All items share WuJiangOnClick, which recovers the ID by searching
            // mAllWuJiangItemGameObject for the clicked object.
            UIEventListener.Get(item).onClick += new UIEventListener.VoidDelegate(WuJiangOnClick);

            
            mNonPersistenLogicMember.mAllWuJiangItemGameObject.Add(mNonPersistenLogicMember.mAllCanCall[i], item);

            //如果有指定的武将 记录需要的武将
            if (0xFFFFFFFF !=mPersistenLogicMember.mSpecifiedWuJiangID)
            {
                //所有需要被指定的武将
                mPersistenLogicMember.mAllContainerItemObject.Add(mNonPersistenLogicMember.mAllCanCall[i], item);
            }
        }

        //已获取的武将
        for (int i = 0; i < mNonPersistenLogicMember.mAllCalled.Count; ++i)
        {
            GameObject item = UIPoolManager.GetSingleton().RequestOneItem(mWuJiangItem, grid.gameObject.transform);

            // SetCalledWuJiangItem unregisters this prompt and registers a new one on the same
            // child, so the entry has to exist first.
            mNonPersistenLogicMember.mAllWuJiangItemPrompt.Add(mNonPersistenLogicMember.mAllCalled[i], UIPromptManager.GetSingleton().Register(item.transform.FindChild(mWuJiangPrompt).gameObject, null));

            SetCalledWuJiangItem(mNonPersistenLogicMember.mAllCalled[i], item);
            item.transform.parent = grid.gameObject.transform;
            item.transform.localPosition = new Vector3(0, 0, 0);
            item.transform.localScale = new Vector3(1, 1, 1);

            UIEventListener.Get(item).onClick += new UIEventListener.VoidDelegate(WuJiangOnClick);


            mNonPersistenLogicMember.mAllWuJiangItemGameObject.Add(mNonPersistenLogicMember.mAllCalled[i], item);


                // Owned IDs are also kept in display order in mCurrentTypeCalled, which
                // GetCurrentSelectedAroundWuJiang steps through.
                mPersistenLogicMember.mCurrentTypeCalled.Add(mNonPersistenLogicMember.mAllCalled[i]);

            //如果有指定的武将 记录需要的武将
            if (0xFFFFFFFF != mPersistenLogicMember.mSpecifiedWuJiangID)
            {
                //所有需要被指定的武将
                mPersistenLogicMember.mAllContainerItemObject.Add(mNonPersistenLogicMember.mAllCalled[i], item);
            }
        }

        // Both fillers are created on every Refresh, whether or not this grid needs them, because
        // the tab handlers attach them as their own counts require.
        mNonPersistenLogicMember.mBuQiObject1 = (GameObject)GameObject.Instantiate(bu_qi_prefab);
        // The near-zero alpha keeps the filler almost invisible while it still sits in the table
        // as a child.
        mNonPersistenLogicMember.mBuQiObject1.GetComponent<UIWidget>().alpha = 0.0011f;
        mNonPersistenLogicMember.mBuQiObject2 = (GameObject)GameObject.Instantiate(bu_qi_prefab);
        mNonPersistenLogicMember.mBuQiObject2.GetComponent<UIWidget>().alpha = 0.0011f;
      
        // An odd first block gets one filler. For example, 0 can-call and 5 owned gives 5, and the
        // filler makes 6 children before the separators.
        if ((mNonPersistenLogicMember.mAllCanCall.Count + mNonPersistenLogicMember.mAllCalled.Count) % 2 != 0)
        {
            CommonUtils.AddChild(grid, mNonPersistenLogicMember.mBuQiObject1);
        }

        // The separators go in before the unowned items only when there are some; otherwise they
        // are added after the loop and hidden.
        if (mNonPersistenLogicMember.mAllCannotCall.Count != 0)
        {
            mNonPersistenLogicMember.mFenJieZuoObject = NGUITools.AddChild(grid, ResourceManager.LoadPrefabCareLocal(mFenJieZuoItem));
            mNonPersistenLogicMember.mFenJieYouObject = NGUITools.AddChild(grid, ResourceManager.LoadPrefabCareLocal(mFenJieYouItem));
        }

        //不可获取的武将
        for (int i = 0; i < mNonPersistenLogicMember.mAllCannotCall.Count; ++i)
        {
            // Unowned items get no prompt registration, and SetCannotCallWuJiangItem does not
            // touch the prompt dictionary.
            GameObject item = UIPoolManager.GetSingleton().RequestOneItem(mWuJiangItem, grid.gameObject.transform);
            
           
            SetCannotCallWuJiangItem(mNonPersistenLogicMember.mAllCannotCall[i], item);
            item.transform.parent = grid.gameObject.transform;
            item.transform.localPosition = new Vector3(0, 0, 0);
            item.transform.localScale = new Vector3(1, 1, 1);

            UIEventListener.Get(item).onClick += new UIEventListener.VoidDelegate(WuJiangOnClick);


            mNonPersistenLogicMember.mAllWuJiangItemGameObject.Add(mNonPersistenLogicMember.mAllCannotCall[i], item);

            //如果有指定的武将 记录需要的武将
            if (0xFFFFFFFF != mPersistenLogicMember.mSpecifiedWuJiangID)
            {
                //所有需要被指定的武将
                mPersistenLogicMember.mAllContainerItemObject.Add(mNonPersistenLogicMember.mAllCannotCall[i], item);
            }
        }



        // Same parity rule for the unowned block: for example, 3 unowned heroes gives 3 % 2 = 1,
        // so filler 2 is added after them.
        if (mNonPersistenLogicMember.mAllCannotCall.Count % 2 != 0)
        {
            CommonUtils.AddChild(grid, mNonPersistenLogicMember.mBuQiObject2);
        }

        // With no unowned heroes the separators are still created, with sprite and label alpha 0,
        // so Destory and the tab handlers always have both objects to work with.
        if (mNonPersistenLogicMember.mAllCannotCall.Count == 0)
        {
            mNonPersistenLogicMember.mFenJieZuoObject = NGUITools.AddChild(grid, ResourceManager.LoadPrefabCareLocal(mFenJieZuoItem));
            mNonPersistenLogicMember.mFenJieYouObject = NGUITools.AddChild(grid, ResourceManager.LoadPrefabCareLocal(mFenJieYouItem));
            mNonPersistenLogicMember.mFenJieZuoObject.GetComponentInChildren<UISprite>().alpha = 0;
            mNonPersistenLogicMember.mFenJieZuoObject.GetComponentInChildren<UILabel>().alpha = 0;
            mNonPersistenLogicMember.mFenJieYouObject.GetComponentInChildren<UISprite>().alpha = 0;
            mNonPersistenLogicMember.mFenJieYouObject.GetComponentInChildren<UILabel>().alpha = 0;
        }

        if (0xFFFFFFFF != mPersistenLogicMember.mSpecifiedWuJiangID)
        {
            // Reorders the grid so the pinned hero comes first.
            SortBySpecifiedWuJiangID(grid);
        }

        // Lays out the children once all additions and any reordering are done.
        grid.GetComponent<UITable>().Reposition();

    }
    /// <summary>
    /// Rebuilds the grid's child order with the pinned hero first. It detaches everything, adds the
    /// pinned item, then adds every other item in the map's enumeration order. Filler 1 (if needed)
    /// and the separators go in just before the first unowned item. index counts the items placed
    /// so far, including the pinned one. For example, the pinned hero plus two owned heroes gives
    /// index 3, which is odd, so a filler is added. The pinned ID must be a key in the map, or the
    /// first lookup throws.
    /// </summary>
    void SortBySpecifiedWuJiangID(GameObject mGrid)
    {
        // Detaching also removes the fillers and separators, which is why they are added back
        // below.
        mGrid.transform.DetachChildren();

        //需要指定的武将放在第一个
        CommonUtils.AddChild(mGrid, mPersistenLogicMember.mAllContainerItemObject[mPersistenLogicMember.mSpecifiedWuJiangID]);

        //从第二行开始
        int index = 1;
        bool bFirst = false;
        int cannotCallCount = 0;
        foreach ( var item in mPersistenLogicMember.mAllContainerItemObject)
        {
            if(item.Key != mPersistenLogicMember.mSpecifiedWuJiangID)
            {
                if(mNonPersistenLogicMember.mAllCannotCall.Contains(item.Key))
                {
                    // cannotCallCount leaves out the pinned hero even when that hero is unowned,
                    // and it decides whether filler 2 is added at the end.
                    ++cannotCallCount;
                    if (bFirst == false)
                    {
                        if (index % 2 != 0)
                        {
                            CommonUtils.AddChild(mGrid, mNonPersistenLogicMember.mBuQiObject1);
                        }

                        CommonUtils.AddChild(mGrid, mNonPersistenLogicMember.mFenJieZuoObject);
                        CommonUtils.AddChild(mGrid, mNonPersistenLogicMember.mFenJieYouObject);

                        bFirst = true;

                    }
                }

                CommonUtils.AddChild(mGrid, item.Value);
                ++index;
            }
        }
        // No unowned item was placed, so the separators go last with alpha 0, matching Refresh's
        // empty case.
        if(!bFirst)
        {
            CommonUtils.AddChild(mGrid, mNonPersistenLogicMember.mFenJieZuoObject);
            CommonUtils.AddChild(mGrid, mNonPersistenLogicMember.mFenJieYouObject);
            mNonPersistenLogicMember.mFenJieZuoObject.GetComponentInChildren<UISprite>().alpha = 0;
            mNonPersistenLogicMember.mFenJieZuoObject.GetComponentInChildren<UILabel>().alpha = 0;
            mNonPersistenLogicMember.mFenJieYouObject.GetComponentInChildren<UISprite>().alpha = 0;
            mNonPersistenLogicMember.mFenJieYouObject.GetComponentInChildren<UILabel>().alpha = 0;
        }

        //最后增加一个补齐
        if (cannotCallCount % 2 != 0)
        {
            CommonUtils.AddChild(mGrid, mNonPersistenLogicMember.mBuQiObject2);
        }
    }

    /// <summary>
    /// Styles a pooled item as an owned hero from config and the player's hero data: visible star
    /// icons, head icon, name, job icon and battle power text, with the fragment bar, call view and
    /// unget button hidden. It then replaces the item's prompt and sets its upgrade-star sub state
    /// from CanUpgradeStar, so mAllWuJiangItemPrompt must already hold an entry for id. It returns
    /// the object it was given.
    /// </summary>
    GameObject SetCalledWuJiangItem(uint id, GameObject wujiang)
    {
        WuJiangPropertyCfg wujiangCfg = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg(id);
        WuJiangInfo playerWujiang = PlayState.mainPlayer.GetWuJiangDataByID((int)id);
        //设置星级

        for (int i = 1; (i) <= WuJiangUpStarProperty.GetStarViewCount(playerWujiang.Stars); ++i)
        {
            WuJiangUpStarProperty.UpdateWuJiangStarIcon(playerWujiang.Stars, i, wujiang.transform.FindChild(mWuJiangItemStar + "/" + i.ToString()).gameObject.GetComponent<UISprite>(), false);
            wujiang.transform.FindChild(mWuJiangItemStar + "/" + i.ToString()).gameObject.SetActive(true);
        }
        //设置武将头像
        CommonUtils.SetIcon(wujiang.transform.FindChild(mWuJiangItemHeadIcon).gameObject.GetComponent<UISprite>(), wujiangCfg.uBigHeadAtalsName, wujiangCfg.uBigHeadSpriteName);

        //设置武将名称
        UILabel wujiang_name = wujiang.transform.FindChild(mWuJiangItemName).gameObject.GetComponent<UILabel>();
        wujiang_name.text = wujiangCfg.strName;

        //设置武将类型
        string[] namewj = PublicIconPropertyCfg.GetSingleton().GetWuJiangTypeIconName((uint)wujiangCfg.mJob);
        CommonUtils.SetIcon(wujiang.transform.FindChild(mWuJiangItemWuJiangType).gameObject.GetComponent<UISprite>(), namewj[0], namewj[1]);

        //设置碎片
        GameObject wj_sp = wujiang.transform.FindChild(mWuJiangItemSuiPian).gameObject;
        // Each visibility toggle checks activeSelf first and only flips the state when it differs.
        if (wj_sp.activeSelf)
        {
            wj_sp.SetActive(false);
        }
        //设置战斗力
        GameObject wj_battle = wujiang.transform.FindChild(mWuJiangItemBattleValue).gameObject;
        if (!wj_battle.activeSelf)
        {
            wj_battle.SetActive(true);
        }
        // The text is a table-string prefix followed by Fightpower(true).
        wujiang.transform.FindChild(mWuJiangItemBattleValue_value).gameObject.GetComponent<UILabel>().text = StrTable.getStr(101354u, "Code.txt")+ playerWujiang.Fightpower(true).ToString();
        //设置选择状态不可见
        GameObject rongqi = wujiang.transform.FindChild(mWuJiangItemCallView).gameObject;
        if (rongqi.activeSelf)
        {
            rongqi.SetActive(false);
        }
        GameObject wj_ungetbutton = wujiang.transform.FindChild(mWuJiangItemUnGetButton).gameObject;
        if (wj_ungetbutton.activeSelf)
        {
            wj_ungetbutton.SetActive(false);
        }

        // The old prompt is unregistered before a new one is registered on the same child, so each
        // item keeps a single registered prompt.
        UIPromptManager.GetSingleton().UnRegister(mNonPersistenLogicMember.mAllWuJiangItemPrompt[id]);
        mNonPersistenLogicMember.mAllWuJiangItemPrompt[id] = UIPromptManager.GetSingleton().Register(wujiang.transform.FindChild(mWuJiangPrompt).gameObject, null);
        mNonPersistenLogicMember.mAllWuJiangItemPrompt[id].ChangeSubState(UIPromptSubName.WUJIANG_CONTAINER_UPGRADESTAR, PlayState.mainPlayer.CanUpgradeStar(id));

        return wujiang;
    }
    /// <summary>
    /// Styles an item as a hero the player can call: grey rank frame, every star slot up to
    /// GetStarViewUpper hidden, grey head icon, white name, job icon, fragment bar and call view
    /// shown, and exp, battle power and unget button hidden. Finally it turns on the composed
    /// prompt sub state, which is why Refresh registers the prompt first.
    /// </summary>
    GameObject SetCanCallWuJiangItem(uint id, GameObject wujiang)
    {
        WuJiangPropertyCfg wujiangCfg = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg(id);
        //设置品阶框
        CommonUtils.SetIcon(wujiang.transform.FindChild(mWuJiangItemPinJie).gameObject.GetComponent<UISprite>(), PublicIconPropertyCfg.GetSingleton().mPingJieGreyIconName[0], PublicIconPropertyCfg.GetSingleton().mPingJieGreyIconName[1]);

        //设置星级
        for (int i = 1; (i) <= WuJiangUpStarProperty.GetStarViewUpper(); ++i)
        {
            wujiang.transform.FindChild(mWuJiangItemStar + "/" + i.ToString()).gameObject.SetActive(false);
        }
        //设置武将头像
        CommonUtils.SetIcon(wujiang.transform.FindChild(mWuJiangItemHeadIcon).gameObject.GetComponent<UISprite>(), wujiangCfg.uBigHeadAtalsName + "Grey", wujiangCfg.uBigHeadSpriteName);

        //设置武将名称
        UILabel wujiang_name = wujiang.transform.FindChild(mWuJiangItemName).gameObject.GetComponent<UILabel>();
        wujiang_name.text = wujiangCfg.strName;       //没有解锁的武将颜色为白色
        wujiang_name.color = Color.white;

        //设置武将类型
        string[] namewj = PublicIconPropertyCfg.GetSingleton().GetWuJiangTypeIconName((uint)wujiangCfg.mJob);
        CommonUtils.SetIcon(wujiang.transform.FindChild(mWuJiangItemWuJiangType).gameObject.GetComponent<UISprite>(), namewj[0], namewj[1]);

        //设置经验和碎片
        GameObject wj_exp = wujiang.transform.FindChild(mWuJiangItemExp).gameObject;
        if (wj_exp.activeSelf)      //经验对象隐藏
        {
            wj_exp.SetActive(false);
        }
        GameObject wj_suiPian = wujiang.transform.FindChild(mWuJiangItemSuiPian).gameObject;

        if (!wj_suiPian.activeSelf)     //碎片对象显示
        {
            wj_suiPian.SetActive(true);
        }

        //设置战斗力
        GameObject wj_battle = wujiang.transform.FindChild(mWuJiangItemBattleValue).gameObject;
        if (wj_battle.activeSelf)
        {
            wj_battle.SetActive(false);
        }
        //设置选择状态可见
        GameObject rongqi = wujiang.transform.FindChild(mWuJiangItemCallView).gameObject;
        if (!rongqi.activeSelf)
        {
            rongqi.SetActive(true);
        }
        GameObject wj_callbutton = wujiang.transform.FindChild(mWuJiangItemUnGetButton).gameObject;
        if (wj_callbutton.activeSelf)
        {
            wj_callbutton.SetActive(false);
        }

        mNonPersistenLogicMember.mAllWuJiangItemPrompt[id].ChangeSubState(UIPromptSubName.WUJIANG_CONTAINER_COMPOSED, true);
        return wujiang;
    }
    /// <summary>
    /// Same grey styling as the can-call item, except that the call view is hidden and the unget
    /// button is shown. It leaves prompts alone, which matches Refresh registering none for unowned
    /// items.
    /// </summary>
    GameObject SetCannotCallWuJiangItem(uint id, GameObject wujiang)
    {
        WuJiangPropertyCfg wujiangCfg = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg(id);
        //设置品阶框
        CommonUtils.SetIcon(wujiang.transform.FindChild(mWuJiangItemPinJie).gameObject.GetComponent<UISprite>(), PublicIconPropertyCfg.GetSingleton().mPingJieGreyIconName[0], PublicIconPropertyCfg.GetSingleton().mPingJieGreyIconName[1]);

        //设置星级
        for (int i = 1; (i) <= WuJiangUpStarProperty.GetStarViewUpper(); ++i)
        {
            wujiang.transform.FindChild(mWuJiangItemStar + "/" + i.ToString()).gameObject.SetActive(false);
        }
        //设置武将头像
        CommonUtils.SetIcon(wujiang.transform.FindChild(mWuJiangItemHeadIcon).gameObject.GetComponent<UISprite>(), wujiangCfg.uBigHeadAtalsName + "Grey", wujiangCfg.uBigHeadSpriteName);

        //设置武将名称
        UILabel wujiang_name = wujiang.transform.FindChild(mWuJiangItemName).gameObject.GetComponent<UILabel>();
        wujiang_name.text = wujiangCfg.strName;       //没有解锁的武将颜色为白色
        wujiang_name.color = Color.white;

        //设置武将类型
        string[] namewj = PublicIconPropertyCfg.GetSingleton().GetWuJiangTypeIconName((uint)wujiangCfg.mJob);
        CommonUtils.SetIcon(wujiang.transform.FindChild(mWuJiangItemWuJiangType).gameObject.GetComponent<UISprite>(), namewj[0], namewj[1]);

        //设置经验和碎片
        GameObject wj_exp = wujiang.transform.FindChild(mWuJiangItemExp).gameObject;
        if (wj_exp.activeSelf)      //经验对象隐藏
        {
            wj_exp.SetActive(false);
        }
        GameObject wj_suiPian = wujiang.transform.FindChild(mWuJiangItemSuiPian).gameObject;

        if (!wj_suiPian.activeSelf)     //碎片对象显示
        {
            wj_suiPian.SetActive(true);
        }

        //设置战斗力
        GameObject wj_battle = wujiang.transform.FindChild(mWuJiangItemBattleValue).gameObject;
        if (wj_battle.activeSelf)
        {
            wj_battle.SetActive(false);
        }
        //设置选择状态不可见
        GameObject rongqi = wujiang.transform.FindChild(mWuJiangItemCallView).gameObject;
        if (rongqi.activeSelf)
        {
            rongqi.SetActive(false);
        }
        GameObject wj_callbutton = wujiang.transform.FindChild(mWuJiangItemUnGetButton).gameObject;
        if (!wj_callbutton.activeSelf)
        {
            wj_callbutton.SetActive(true);
        }

        return wujiang;
    }

    /// <summary>
    /// Moves every item back into the all grid and rebuilds its layout. Unlike the job tabs it does
    /// not detach the grid's children first. It re-parents all items, re-adds fillers and
    /// separators, and rebuilds mCurrentTypeCalled and, while a hero is pinned,
    /// mAllContainerItemObject before reordering.
    /// </summary>
    void AllTypeOnClick(GameObject obj)
    {
        // Returns if this tab is already active; OnEvent sets the index to -1 first to force a
        // rebuild.
        if (0 == mNonPersistenLogicMember.mCurrentTypeIndex)
        {
            return;
        }

        mNonPersistenLogicMember.mCurrentTypeIndex = 0;
        // Cleared before the Adds below, which would throw on an ID already in the map.
        mPersistenLogicMember.mAllContainerItemObject.Clear();
       
        mPersistenLogicMember.mCurrentTypeCalled.Clear();
        GameObject grid = mUI2DBase.GameObject.transform.Find(mWuJiangAllGrid).gameObject;
        // Only one grid is active at a time; the other three are hidden.
        grid.SetActive(true);
        mUI2DBase.GameObject.transform.Find(mWuJiangSAOGrid).gameObject.SetActive(false);
        mUI2DBase.GameObject.transform.Find(mWuJiangALOGrid).gameObject.SetActive(false);
        mUI2DBase.GameObject.transform.Find(mWuJiangGGOGrid).gameObject.SetActive(false);

        //可获取的武将
        for (int i = 0; i < mNonPersistenLogicMember.mAllCanCall.Count; ++i)
        {   
            mNonPersistenLogicMember.mAllWuJiangItemGameObject[mNonPersistenLogicMember.mAllCanCall[i]].transform.parent = grid.transform;

            //如果有指定的武将 之前已经放在前面，不可以重复添加，那会覆盖
            if (0xFFFFFFFF != mPersistenLogicMember.mSpecifiedWuJiangID)
            {
                //所有需要被指定的武将
                mPersistenLogicMember.mAllContainerItemObject.Add(mNonPersistenLogicMember.mAllCanCall[i], mNonPersistenLogicMember.mAllWuJiangItemGameObject[mNonPersistenLogicMember.mAllCanCall[i]]);
            }
        }
        //已获取的武将
        for (int i = 0; i < mNonPersistenLogicMember.mAllCalled.Count; ++i)
        {
            
            mNonPersistenLogicMember.mAllWuJiangItemGameObject[mNonPersistenLogicMember.mAllCalled[i]].transform.parent = grid.transform;
            mPersistenLogicMember.mCurrentTypeCalled.Add(mNonPersistenLogicMember.mAllCalled[i]);

            // The hero just added by OnEvent is restyled as owned here, because its item still
            // carries the can-call or unowned styling from Refresh.
            if (mNonPersistenLogicMember.CurrentCalledWuJiangId == mNonPersistenLogicMember.mAllCalled[i])
            {
                SetCalledWuJiangItem(mNonPersistenLogicMember.CurrentCalledWuJiangId, mNonPersistenLogicMember.mAllWuJiangItemGameObject[mNonPersistenLogicMember.mAllCalled[i]]);
            }

            //如果有指定的武将 之前已经放在前面，不可以重复添加，那会覆盖
            if (0xFFFFFFFF != mPersistenLogicMember.mSpecifiedWuJiangID)
            {
                //所有需要被指定的武将
                mPersistenLogicMember.mAllContainerItemObject.Add(mNonPersistenLogicMember.mAllCalled[i], mNonPersistenLogicMember.mAllWuJiangItemGameObject[mNonPersistenLogicMember.mAllCalled[i]]);
            }
        }

        if ((mNonPersistenLogicMember.mAllCanCall.Count + mNonPersistenLogicMember.mAllCalled.Count) % 2 != 0)
        {
            CommonUtils.AddChild(grid, mNonPersistenLogicMember.mBuQiObject1);
        }

        if (mNonPersistenLogicMember.mAllCannotCall.Count != 0)
        {
            CommonUtils.AddChild(grid, mNonPersistenLogicMember.mFenJieZuoObject);
            CommonUtils.AddChild(grid, mNonPersistenLogicMember.mFenJieYouObject);
            // Alpha goes back to 1 because Refresh or a previous tab may have hidden the
            // separators.
            mNonPersistenLogicMember.mFenJieZuoObject.GetComponentInChildren<UISprite>().alpha = 1;
            mNonPersistenLogicMember.mFenJieZuoObject.GetComponentInChildren<UILabel>().alpha = 1;
            mNonPersistenLogicMember.mFenJieYouObject.GetComponentInChildren<UISprite>().alpha = 1;
            mNonPersistenLogicMember.mFenJieYouObject.GetComponentInChildren<UILabel>().alpha = 1;
        }
        //不可以获取的武将
        for (int i = 0; i < mNonPersistenLogicMember.mAllCannotCall.Count; ++i)
        {
            mNonPersistenLogicMember.mAllWuJiangItemGameObject[mNonPersistenLogicMember.mAllCannotCall[i]].transform.parent = grid.transform;

            //如果有指定的武将 之前已经放在前面，不可以重复添加，那会覆盖
            if (0xFFFFFFFF != mPersistenLogicMember.mSpecifiedWuJiangID)
            {
                //所有需要被指定的武将
                mPersistenLogicMember.mAllContainerItemObject.Add(mNonPersistenLogicMember.mAllCannotCall[i], mNonPersistenLogicMember.mAllWuJiangItemGameObject[mNonPersistenLogicMember.mAllCannotCall[i]]);
            }
        }
      
        if (mNonPersistenLogicMember.mAllCannotCall.Count % 2 != 0)
        {
            CommonUtils.AddChild(grid, mNonPersistenLogicMember.mBuQiObject2);
        }

        if (mNonPersistenLogicMember.mAllCannotCall.Count == 0)
        {
            CommonUtils.AddChild(grid, mNonPersistenLogicMember.mFenJieZuoObject);
            CommonUtils.AddChild(grid, mNonPersistenLogicMember.mFenJieYouObject);
            mNonPersistenLogicMember.mFenJieZuoObject.GetComponentInChildren<UISprite>().alpha = 0;
            mNonPersistenLogicMember.mFenJieZuoObject.GetComponentInChildren<UILabel>().alpha = 0;
            mNonPersistenLogicMember.mFenJieYouObject.GetComponentInChildren<UISprite>().alpha = 0;
            mNonPersistenLogicMember.mFenJieYouObject.GetComponentInChildren<UILabel>().alpha = 0;
        }

        if (0xFFFFFFFF != mPersistenLogicMember.mSpecifiedWuJiangID)
        {
            // Runs after the fillers and separators are attached, because its detach-and-rebuild
            // re-adds them in the pinned order.
            SortBySpecifiedWuJiangID(grid);
        }

        grid.GetComponent<UITable>().Reposition();
    }
    /// <summary>
    /// Shows the job 1 grid. It detaches the grid's old children, re-parents the items whose config
    /// job equals the tab index in can-call, owned, unowned order, and records the owned ones in
    /// mCurrentTypeCalled. Filler 1 follows an odd count of this job's can-call plus owned items.
    /// The separators and filler 2 depend on how many unowned heroes have this job.
    /// </summary>
    void SAOTypeOnClick(GameObject obj)
    {
        if (1 == mNonPersistenLogicMember.mCurrentTypeIndex)
        {
            return;
        }
        mNonPersistenLogicMember.mCurrentTypeIndex = 1;
        mPersistenLogicMember.mCurrentTypeCalled.Clear();

        GameObject grid = mUI2DBase.GameObject.transform.Find(mWuJiangSAOGrid).gameObject;
        grid.SetActive(true);
        // Clears the previous contents of this grid, fillers and separators included, before items
        // are pulled in from wherever they are currently parented.
        grid.transform.DetachChildren();
        mUI2DBase.GameObject.transform.Find(mWuJiangAllGrid).gameObject.SetActive(false);  
        mUI2DBase.GameObject.transform.Find(mWuJiangALOGrid).gameObject.SetActive(false);
        mUI2DBase.GameObject.transform.Find(mWuJiangGGOGrid).gameObject.SetActive(false);
        int itemCount = 0;
        //可获取的武将
        for (int i = 0; i < mNonPersistenLogicMember.mAllCanCall.Count; ++i)
        {
            // The cast to long compares the tab index with the job enum value, so tab 1 shows
            // heroes whose mJob is 1.
            if (mNonPersistenLogicMember.mCurrentTypeIndex == (long)WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mAllCanCall[i]).mJob)
            {
                mNonPersistenLogicMember.mAllWuJiangItemGameObject[mNonPersistenLogicMember.mAllCanCall[i]].transform.parent = grid.transform;
                itemCount++;
            }
        }
        //已获取的武将
        for (int i = 0; i < mNonPersistenLogicMember.mAllCalled.Count; ++i)
        {
            if (mNonPersistenLogicMember.mCurrentTypeIndex == (long)WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mAllCalled[i]).mJob)
            {
                mNonPersistenLogicMember.mAllWuJiangItemGameObject[mNonPersistenLogicMember.mAllCalled[i]].transform.parent = grid.transform;
                mPersistenLogicMember.mCurrentTypeCalled.Add(mNonPersistenLogicMember.mAllCalled[i]);

                if (mNonPersistenLogicMember.CurrentCalledWuJiangId == mNonPersistenLogicMember.mAllCalled[i])
                {
                    SetCalledWuJiangItem(mNonPersistenLogicMember.CurrentCalledWuJiangId, mNonPersistenLogicMember.mAllWuJiangItemGameObject[mNonPersistenLogicMember.mAllCalled[i]]);
                }

                itemCount++;
            }
        }

        // For example, 2 can-call heroes and 1 owned hero of this job gives 3, so filler 1 is
        // added.
        if (itemCount % 2 != 0)
        {
            CommonUtils.AddChild(grid, mNonPersistenLogicMember.mBuQiObject1);
        }

        // The count is reset and reused for this job's unowned heroes, which are counted first so
        // the separators can go in before their items.
        itemCount = 0;
        for (int i = 0; i < mNonPersistenLogicMember.mAllCannotCall.Count; ++i)
        {
            if (mNonPersistenLogicMember.mCurrentTypeIndex == (long)WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mAllCannotCall[i]).mJob)
            {
                itemCount++;
            }
        }
        // The separators are shown at full alpha only when this job has at least one unowned hero.
        if (itemCount != 0)
        {
            CommonUtils.AddChild(grid, mNonPersistenLogicMember.mFenJieZuoObject);
            CommonUtils.AddChild(grid, mNonPersistenLogicMember.mFenJieYouObject);
            mNonPersistenLogicMember.mFenJieZuoObject.GetComponentInChildren<UISprite>().alpha = 1;
            mNonPersistenLogicMember.mFenJieZuoObject.GetComponentInChildren<UILabel>().alpha = 1;
            mNonPersistenLogicMember.mFenJieYouObject.GetComponentInChildren<UISprite>().alpha = 1;
            mNonPersistenLogicMember.mFenJieYouObject.GetComponentInChildren<UILabel>().alpha = 1;
        }

        //不可获取的武将
        for (int i = 0; i < mNonPersistenLogicMember.mAllCannotCall.Count; ++i)
        {
            if (mNonPersistenLogicMember.mCurrentTypeIndex == (long)WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mAllCannotCall[i]).mJob)
            {
                mNonPersistenLogicMember.mAllWuJiangItemGameObject[mNonPersistenLogicMember.mAllCannotCall[i]].transform.parent = grid.transform;
            }
        }

        if (itemCount % 2 != 0)
        {
            CommonUtils.AddChild(grid, mNonPersistenLogicMember.mBuQiObject2);
        }

        // This test looks at the whole unowned list, not this job's share. When some unowned
        // heroes exist but none has this job, neither branch adds separators to this grid.
        if (mNonPersistenLogicMember.mAllCannotCall.Count == 0)
        {
            CommonUtils.AddChild(grid, mNonPersistenLogicMember.mFenJieZuoObject);
            CommonUtils.AddChild(grid, mNonPersistenLogicMember.mFenJieYouObject);
            mNonPersistenLogicMember.mFenJieZuoObject.GetComponentInChildren<UISprite>().alpha = 0;
            mNonPersistenLogicMember.mFenJieZuoObject.GetComponentInChildren<UILabel>().alpha = 0;
            mNonPersistenLogicMember.mFenJieYouObject.GetComponentInChildren<UISprite>().alpha = 0;
            mNonPersistenLogicMember.mFenJieYouObject.GetComponentInChildren<UILabel>().alpha = 0;
        }

        grid.GetComponent<UITable>().Reposition();

    }
    /// <summary>
    /// Same steps as SAOTypeOnClick for job 2 and the ALO grid, including restyling the hero added
    /// by OnEvent.
    /// </summary>
    void ALOTypeOnClick(GameObject obj)
    {
        if (2 == mNonPersistenLogicMember.mCurrentTypeIndex)
        {
            return;
        }

        mNonPersistenLogicMember.mCurrentTypeIndex = 2;
        mPersistenLogicMember.mCurrentTypeCalled.Clear();

        GameObject grid = mUI2DBase.GameObject.transform.Find(mWuJiangALOGrid).gameObject;
        grid.SetActive(true);
        grid.transform.DetachChildren();

        mUI2DBase.GameObject.transform.Find(mWuJiangAllGrid).gameObject.SetActive(false);
        mUI2DBase.GameObject.transform.Find(mWuJiangSAOGrid).gameObject.SetActive(false);
        mUI2DBase.GameObject.transform.Find(mWuJiangGGOGrid).gameObject.SetActive(false);

        int itemCount = 0;
        //可获取的武将
        for (int i = 0; i < mNonPersistenLogicMember.mAllCanCall.Count; ++i)
        {
            if (mNonPersistenLogicMember.mCurrentTypeIndex == (long)WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mAllCanCall[i]).mJob)
            {
                mNonPersistenLogicMember.mAllWuJiangItemGameObject[mNonPersistenLogicMember.mAllCanCall[i]].transform.parent = grid.transform;
                itemCount++;
            }
        }
        //已获取的武将
        for (int i = 0; i < mNonPersistenLogicMember.mAllCalled.Count; ++i)
        {
            if (mNonPersistenLogicMember.mCurrentTypeIndex == (long)WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mAllCalled[i]).mJob)
            {
                mNonPersistenLogicMember.mAllWuJiangItemGameObject[mNonPersistenLogicMember.mAllCalled[i]].transform.parent = grid.transform;
                mPersistenLogicMember.mCurrentTypeCalled.Add(mNonPersistenLogicMember.mAllCalled[i]);

                if (mNonPersistenLogicMember.CurrentCalledWuJiangId == mNonPersistenLogicMember.mAllCalled[i])
                {
                    SetCalledWuJiangItem(mNonPersistenLogicMember.CurrentCalledWuJiangId, mNonPersistenLogicMember.mAllWuJiangItemGameObject[mNonPersistenLogicMember.mAllCalled[i]]);
                }
                itemCount++;
            }
        }

        if (itemCount % 2 != 0)
        {
            CommonUtils.AddChild(grid, mNonPersistenLogicMember.mBuQiObject1);
        }

        itemCount = 0;
        for (int i = 0; i < mNonPersistenLogicMember.mAllCannotCall.Count; ++i)
        {
            if (mNonPersistenLogicMember.mCurrentTypeIndex == (long)WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mAllCannotCall[i]).mJob)
            {
                itemCount++;
            }
        }
        if (itemCount != 0)
        {
            CommonUtils.AddChild(grid, mNonPersistenLogicMember.mFenJieZuoObject);
            CommonUtils.AddChild(grid, mNonPersistenLogicMember.mFenJieYouObject);
            mNonPersistenLogicMember.mFenJieZuoObject.GetComponentInChildren<UISprite>().alpha = 1;
            mNonPersistenLogicMember.mFenJieZuoObject.GetComponentInChildren<UILabel>().alpha = 1;
            mNonPersistenLogicMember.mFenJieYouObject.GetComponentInChildren<UISprite>().alpha = 1;
            mNonPersistenLogicMember.mFenJieYouObject.GetComponentInChildren<UILabel>().alpha = 1;
        }

        //不可获取的武将
        for (int i = 0; i < mNonPersistenLogicMember.mAllCannotCall.Count; ++i)
        {
            if (mNonPersistenLogicMember.mCurrentTypeIndex == (long)WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mAllCannotCall[i]).mJob)
            {
                mNonPersistenLogicMember.mAllWuJiangItemGameObject[mNonPersistenLogicMember.mAllCannotCall[i]].transform.parent = grid.transform;
            }
        }

        if (itemCount % 2 != 0)
        {
            CommonUtils.AddChild(grid, mNonPersistenLogicMember.mBuQiObject2);
        }

        if (mNonPersistenLogicMember.mAllCannotCall.Count == 0)
        {
            CommonUtils.AddChild(grid, mNonPersistenLogicMember.mFenJieZuoObject);
            CommonUtils.AddChild(grid, mNonPersistenLogicMember.mFenJieYouObject);
            mNonPersistenLogicMember.mFenJieZuoObject.GetComponentInChildren<UISprite>().alpha = 0;
            mNonPersistenLogicMember.mFenJieZuoObject.GetComponentInChildren<UILabel>().alpha = 0;
            mNonPersistenLogicMember.mFenJieYouObject.GetComponentInChildren<UISprite>().alpha = 0;
            mNonPersistenLogicMember.mFenJieYouObject.GetComponentInChildren<UILabel>().alpha = 0;
        }

        grid.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Same steps for job 3 and the GGO grid, except that the hero added by OnEvent is not restyled
    /// here.
    /// </summary>
    void GGOTypeOnClick(GameObject obj)
    {
        if (3 == mNonPersistenLogicMember.mCurrentTypeIndex)
        {
            return;
        }

        mNonPersistenLogicMember.mCurrentTypeIndex = 3;
        mPersistenLogicMember.mCurrentTypeCalled.Clear();

        GameObject grid = mUI2DBase.GameObject.transform.Find(mWuJiangGGOGrid).gameObject;
        grid.SetActive(true);
        grid.transform.DetachChildren();

        mUI2DBase.GameObject.transform.Find(mWuJiangAllGrid).gameObject.SetActive(false);
        mUI2DBase.GameObject.transform.Find(mWuJiangSAOGrid).gameObject.SetActive(false);
        mUI2DBase.GameObject.transform.Find(mWuJiangALOGrid).gameObject.SetActive(false);

        int itemCount = 0;
        //可获取的武将
        for (int i = 0; i < mNonPersistenLogicMember.mAllCanCall.Count; ++i)
        {
            if (mNonPersistenLogicMember.mCurrentTypeIndex == (long)WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mAllCanCall[i]).mJob)
            {
                mNonPersistenLogicMember.mAllWuJiangItemGameObject[mNonPersistenLogicMember.mAllCanCall[i]].transform.parent = grid.transform;
                itemCount++;
            }
        }
        //已获取的武将
        for (int i = 0; i < mNonPersistenLogicMember.mAllCalled.Count; ++i)
        {
            if (mNonPersistenLogicMember.mCurrentTypeIndex == (long)WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mAllCalled[i]).mJob)
            {
                mNonPersistenLogicMember.mAllWuJiangItemGameObject[mNonPersistenLogicMember.mAllCalled[i]].transform.parent = grid.transform;
                mPersistenLogicMember.mCurrentTypeCalled.Add(mNonPersistenLogicMember.mAllCalled[i]);
                itemCount++;
            }
        }

        if (itemCount % 2 != 0)
        {
            CommonUtils.AddChild(grid, mNonPersistenLogicMember.mBuQiObject1);
        }

        itemCount = 0;
        for (int i = 0; i < mNonPersistenLogicMember.mAllCannotCall.Count; ++i)
        {
            if (mNonPersistenLogicMember.mCurrentTypeIndex == (long)WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mAllCannotCall[i]).mJob)
            {
                itemCount++;
            }
        }
        if (itemCount != 0)
        {
            CommonUtils.AddChild(grid, mNonPersistenLogicMember.mFenJieZuoObject);
            CommonUtils.AddChild(grid, mNonPersistenLogicMember.mFenJieYouObject);
            mNonPersistenLogicMember.mFenJieZuoObject.GetComponentInChildren<UISprite>().alpha = 1;
            mNonPersistenLogicMember.mFenJieZuoObject.GetComponentInChildren<UILabel>().alpha = 1;
            mNonPersistenLogicMember.mFenJieYouObject.GetComponentInChildren<UISprite>().alpha = 1;
            mNonPersistenLogicMember.mFenJieYouObject.GetComponentInChildren<UILabel>().alpha = 1;
        }

        //不可获取的武将
        for (int i = 0; i < mNonPersistenLogicMember.mAllCannotCall.Count; ++i)
        {
            if (mNonPersistenLogicMember.mCurrentTypeIndex == (long)WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mAllCannotCall[i]).mJob)
            {
                mNonPersistenLogicMember.mAllWuJiangItemGameObject[mNonPersistenLogicMember.mAllCannotCall[i]].transform.parent = grid.transform;

            }
        }

        if (itemCount % 2 != 0)
        {
            CommonUtils.AddChild(grid, mNonPersistenLogicMember.mBuQiObject2);
        }

        if (mNonPersistenLogicMember.mAllCannotCall.Count == 0)
        {
            CommonUtils.AddChild(grid, mNonPersistenLogicMember.mFenJieZuoObject);
            CommonUtils.AddChild(grid, mNonPersistenLogicMember.mFenJieYouObject);
            mNonPersistenLogicMember.mFenJieZuoObject.GetComponentInChildren<UISprite>().alpha = 0;
            mNonPersistenLogicMember.mFenJieZuoObject.GetComponentInChildren<UILabel>().alpha = 0;
            mNonPersistenLogicMember.mFenJieYouObject.GetComponentInChildren<UISprite>().alpha = 0;
            mNonPersistenLogicMember.mFenJieYouObject.GetComponentInChildren<UILabel>().alpha = 0;
        }
        grid.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Finds the clicked item's ID by a linear search of the item map and stores it as the
    /// selection, then acts by group. An owned hero opens the detail panel with the ID, saves the
    /// tab and grid offsets and closes the panel. A can-call hero does nothing. An unowned hero
    /// opens the hero intro with the config uId and sends three fragment-panel events. 0 doubles as
    /// the not-found value.
    /// </summary>
    void WuJiangOnClick(GameObject obj)           //列表中武将图标被点击
    {
        UInt32 id = 0;
        foreach (var item in mNonPersistenLogicMember.mAllWuJiangItemGameObject)
        {
            if (obj == item.Value)
            {
                id = item.Key;
                break;
            }
        }
        if (0 == id)
        {
            Debug.LogException(new Exception("can not find obj this is impossible!!!"));
            return;
        }

        mPersistenLogicMember.mSelectedID = id;
        //记录当前的滚动条信息
        
        if (mNonPersistenLogicMember.mAllCalled.Contains(mPersistenLogicMember.mSelectedID))
        {
            

            //打开详细对话框
            Event new_event = EventManager.GetSingleton().CreateEvent(EEventName.EN_OPEN_WUJIANGDETAIL_UI);
            // The detail panel receives the ID under the key ID.
            new_event.AddParam("ID", mPersistenLogicMember.mSelectedID);
            EventManager.GetSingleton().SendEvent(new_event);

            //保存记录信息，方便下次打开的时候，保持滚动条位置信息
            if (0 == mNonPersistenLogicMember.mCurrentTypeIndex)
            {
                // The active tab is saved as its table string so that the next Open can replay it.
                mPersistenLogicMember.mSelectedType = StrTable.getStr(100298u, "Code.txt");
            }
            else if (1 == mNonPersistenLogicMember.mCurrentTypeIndex)
            {
                mPersistenLogicMember.mSelectedType = StrTable.getStr(100510u, "Code.txt");
            }
            else if (2 == mNonPersistenLogicMember.mCurrentTypeIndex)
            {
                mPersistenLogicMember.mSelectedType = StrTable.getStr(101353u, "Code.txt");
            }
            else if (3 == mNonPersistenLogicMember.mCurrentTypeIndex)
            {
                mPersistenLogicMember.mSelectedType = StrTable.getStr(100125u, "Code.txt");
            }
            // Each saved Y is the scroll view's Y plus the grid's Y minus the baseline recorded in
            // Open. For example, baseline 100, scroll view moved to 250 and grid at 0 gives 150,
            // which Open later writes into the grid's Y.
            mPersistenLogicMember.mContainerTablePosY[0] = mUI2DBase.GameObject.transform.FindChild(mScrollViewAllName).gameObject.transform.localPosition.y + mUI2DBase.GameObject.transform.FindChild(mWuJiangAllGrid).gameObject.transform.localPosition.y - mNonPersistenLogicMember.mOriganleScrollViewPosY[0];
            mPersistenLogicMember.mContainerTablePosY[1] = mUI2DBase.GameObject.transform.FindChild(mScrollViewSAOName).gameObject.transform.localPosition.y + mUI2DBase.GameObject.transform.FindChild(mWuJiangSAOGrid).gameObject.transform.localPosition.y - mNonPersistenLogicMember.mOriganleScrollViewPosY[1];
            mPersistenLogicMember.mContainerTablePosY[2] = mUI2DBase.GameObject.transform.FindChild(mScrollViewALOName).gameObject.transform.localPosition.y + mUI2DBase.GameObject.transform.FindChild(mWuJiangALOGrid).gameObject.transform.localPosition.y - mNonPersistenLogicMember.mOriganleScrollViewPosY[2];
            mPersistenLogicMember.mContainerTablePosY[3] = mUI2DBase.GameObject.transform.FindChild(mScrollViewGGOName).gameObject.transform.localPosition.y + mUI2DBase.GameObject.transform.FindChild(mWuJiangGGOGrid).gameObject.transform.localPosition.y - mNonPersistenLogicMember.mOriganleScrollViewPosY[3];


            //界面关闭
            Close();
        }
        else if (mNonPersistenLogicMember.mAllCanCall.Contains(mPersistenLogicMember.mSelectedID))
        { 
            
        }
        else if(mNonPersistenLogicMember.mAllCannotCall.Contains(mPersistenLogicMember.mSelectedID))
        {
            WuJiangPropertyCfg wujiang = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg(mPersistenLogicMember.mSelectedID);

            Event new_event2 = EventManager.GetSingleton().CreateEvent(EEventName.EN_OPEN_HEROINTRO_UI);
            // The intro panel gets the config uId, not the dictionary key that was used for the
            // lookup.
            new_event2.AddParam("WJIndex", wujiang.uId);
            EventManager.GetSingleton().SendEvent(new_event2);

            // The three follow-up events carry Enable false, Enable false and Dir 2, exactly as
            // set here.
            Event new_event1 = EventManager.GetSingleton().CreateEvent(EEventName.EN_GETWUJIANGFRAGMENT_ENABLE_SCREENCLOSE);
            new_event1.AddParam("Enable", false);
            EventManager.GetSingleton().SendEvent(new_event1);

            new_event1 = EventManager.GetSingleton().CreateEvent(EEventName.EN_GETWUJIANGFRAGMENT_ENABLE_SCREENBLACK);
            new_event1.AddParam("Enable", false);
            EventManager.GetSingleton().SendEvent(new_event1);

            new_event1 = EventManager.GetSingleton().CreateEvent(EEventName.EN_GETWUJIANGFRAGMENT_MOVE);
            new_event1.AddParam("Dir", 2);
            EventManager.GetSingleton().SendEvent(new_event1);
        }
        else
        {
            Debug.LogException(new Exception("can not find obj this is impossible!!!"));
            return;
        }
    }

    public bool OnEvent(Event evt)
    {
        // Events are handled only while open, because the handling below needs the per-opening
        // member and the panel.
        if (UIModulesState.open == mState)
        {
            EEventName event_name = evt.GetName();
            switch (event_name)
            {
                case EEventName.EN_WUJIANG_ADD:
                    {
                        // Cleared here; the tab handler called below fills it again with this
                        // tab's owned IDs.
                        mPersistenLogicMember.mCurrentTypeCalled.Clear();

                        // The ID arrives in the ID parameter and is converted to uint.
                        mNonPersistenLogicMember.CurrentCalledWuJiangId = Convert.ToUInt32(evt.GetParam("ID"));

                        // Remove returns false when the ID is absent, so this step has no effect
                        // for a hero that was not in the can-call list.
                        mNonPersistenLogicMember.mAllCanCall.Remove(mNonPersistenLogicMember.CurrentCalledWuJiangId);
                        // Only a hero coming from the unowned list needs a new prompt, since
                        // unowned items had none; its existing pooled item is reused.
                        if (mNonPersistenLogicMember.mAllCannotCall.Remove(mNonPersistenLogicMember.CurrentCalledWuJiangId))
                        {
                            mNonPersistenLogicMember.mAllWuJiangItemPrompt.Add(mNonPersistenLogicMember.CurrentCalledWuJiangId, UIPromptManager.GetSingleton().Register(mNonPersistenLogicMember.mAllWuJiangItemGameObject[mNonPersistenLogicMember.CurrentCalledWuJiangId].transform.FindChild(mWuJiangPrompt).gameObject, null));
                        }
                        mNonPersistenLogicMember.mAllCalled.Add(mNonPersistenLogicMember.CurrentCalledWuJiangId);

                        // Re-sorted with stars descending but IDs descending within equal stars,
                        // which reverses GetWuJiang's tie order. For example, two 3-star heroes 4
                        // and 7 now order 7, 4.
                        mNonPersistenLogicMember.mAllCalled.Sort((a, b) =>
                        {
                            WuJiangInfo aa = PlayState.mainPlayer.GetWuJiangDataByID((int)a);
                            WuJiangInfo bb = PlayState.mainPlayer.GetWuJiangDataByID((int)b);
                            if (aa.Stars == bb.Stars)
                            {
                                if (a == b)
                                {
                                    return 0;
                                }
                                else
                                {
                                    if (a > b)
                                    {
                                        return -1;
                                    }
                                    else
                                    {
                                        return 1;  //a<b
                                    }
                                }
                            }
                            else
                            {
                                if (aa.Stars > bb.Stars)
                                {
                                    return -1;
                                }
                                else
                                {
                                    return 1;   //a<b
                                }
                            }
                        });

                        // Can-call IDs are now in descending order.
                        mNonPersistenLogicMember.mAllCanCall.Sort((a, b) => { return a == b ? 0 : (a < b ? 1 : -1); });
              

                        // Setting the index to -1 gets past each handler's early return, so the
                        // active tab is rebuilt from the updated lists. With index 0 the all grid
                        // is refilled.
                        switch (mNonPersistenLogicMember.mCurrentTypeIndex)
                        {
                            case 0:
                                mNonPersistenLogicMember.mCurrentTypeIndex = -1;
                                AllTypeOnClick(null);
                                break;
                            case 1:
                                mNonPersistenLogicMember.mCurrentTypeIndex = -1;
                                SAOTypeOnClick(null);
                                break;
                            case 2:
                                mNonPersistenLogicMember.mCurrentTypeIndex = -1;
                                ALOTypeOnClick(null);
                                break;
                            case 3:
                                mNonPersistenLogicMember.mCurrentTypeIndex = -1;
                                GGOTypeOnClick(null);
                                break;
                        }     
                    }
                    break;
            }
        }
        return false;  //所有消息都不应该被吃掉
    }

    /// <summary>
    /// Closing by button also forgets the tab and offsets. ClearViewInfo runs after Close, which
    /// does not touch them.
    /// </summary>
    void CloseOnClick(GameObject obj)
    {
        Close();
        mPersistenLogicMember.ClearViewInfo();
    }
    /// <summary>
    /// dir 往左"-1" 往右"1"
    /// </summary>
    /// <param name="dir"></param>
    public uint GetCurrentSelectedAroundWuJiang(int dir)
    {
        // Steps through the current tab's owned IDs with wrap-around and stores the result as the
        // new selection. For example, list 5, 9, 12 with 12 selected and dir 1 gives index 3,
        // which wraps to 0 and returns 5. If the selection is not in the list, IndexOf gives -1,
        // so dir 1 lands on the first entry and dir -1 on the last.
        int index = mPersistenLogicMember.mCurrentTypeCalled.IndexOf(mPersistenLogicMember.mSelectedID) + dir;
        if (index < 0)
        {
            index = mPersistenLogicMember.mCurrentTypeCalled.Count - 1;
        }
        else if (index > mPersistenLogicMember.mCurrentTypeCalled.Count - 1)
        {
            index = 0;
        }

        // On an empty list the index ends at 0 or -1, so the lookup throws for either direction.
        return mPersistenLogicMember.mSelectedID = mPersistenLogicMember.mCurrentTypeCalled[index];
    }
}
}
