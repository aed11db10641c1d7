/*
 * Runs an auction-house window with three tabs: browsing listings by item type, the player's own
 * bids, and the player's own sale slots. Switching tabs, paging, searching and slot unlocking each
 * send an MsgAHProto request to the server. Every auction reply goes into OnUpdatePMH, which fills
 * one of three dictionaries keyed by list position and then rebuilds the matching view. The browse
 * and bid tabs render through a UIWrapContent whose negative real indexes map to those dictionary
 * keys, and GoodsDic records which key each row object currently shows. A shared timer, mSendTime,
 * advances in Update and throttles list requests against the configured ChakanCD; Open must run
 * first because it creates the UI and looks up every control the other members use.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ProtoBuf;
using NetProto;
using ResourceControl;

namespace PridaTec
{
    /// <summary>
    /// A BaseUI module whose mState goes from init (Init) to open (Open), then close (Close), then
    /// unInit (UnInit); most handlers act only on controls that Open fetched.
    /// </summary>
    class PaiMaiHangUIcs : BaseUI
    {
        /// <summary>
        /// A per-open holder that Open creates and Close releases; its Destory body is empty.
        /// </summary>
        public class NonPersistenLogicMember//table数据
        {
            public void Destory()
            {

            }
        }
        /// <summary>
        /// Static, so every instance shares it; it is non-null only between Open and Close.
        /// </summary>
        public static NonPersistenLogicMember mNonPersistenLogicMember = null;
        /// <summary>
        /// Built in Init around OnEvent, which returns false for every event, and dropped in
        /// UnInit.
        /// </summary>
        private EventReceiver mEventReceiver = null;
        #region     string
        /// <summary>
        /// Prefab name that Open passes to Create2DUI.
        /// </summary>
        private string mUIName = "PaiMaiHangUI";
        //主面板
        private string mliulan = "Liulan";
        private string mjingmiao = "mJingbiao";
        private string mpaimai = "mPaimai";
        private string mnopaimai = "NoGoods";
        private string mcloseBtn = "CloseBtn";
        /// <summary>
        /// The children of this grid are the type buttons; LiuLanInit renames each one to its
        /// numeric item type, and ClickTag and ShowLiulan read those names back.
        /// </summary>
        private string mGrid = "Liulan/Top/Grid";
        private string mTips = "Liulan/Top/Tips";
        /// <summary>
        /// ShowLiulan destroys and re-adds the browse scroll module under this object.
        /// </summary>
        private string mScroll = "Liulan/ScrollType";//主面板页签的上级
        private string mwarp = "Wrap";
        private string mJingjiaWrap = "mJingbiao/ScrollView/Wrap";
        private string mPaimaiGoods = "PaimaiGoodsInfo";
        private string mliulanBtn = "Left/LiulanBtn";
        private string mjingbiaoBtn = "Left/mJingbiao";
        private string mpaimaiBtn = "Left/mPaimai";
        /// <summary>
        /// Path from a sale-slot root to the press target that opens the listing-details window.
        /// </summary>
        private string madd = "OPen/AddPaimai/Pinzhikuang";
        //item指针
        private string mpaimaiinfo = "PaimaiInfoItem";
        private string mjingbiaoinfo = "JingbiaoInfoItem";
        /// <summary>
        /// The marker that ClickingTrans moves under whichever left tab was pressed.
        /// </summary>
        private string mLeftClicking = "Left/Clocking";
        /// <summary>
        /// The marker that ShowLiulan moves under the selected type button.
        /// </summary>
        private string mTopClicking = "Liulan/Top/Grid/Clicking";
        private string mLeftBtn = "Liulan/Bottom/Left";
        private string mRightBtn = "Liulan/Bottom/Right";
        private string mYeshu = "Liulan/Bottom/CurYeshu";
        private string mSearchBtn = "Liulan/Bottom/SousuoBtn";
        private string mSearchLabel = "Liulan/Bottom/SousuoContent/text";
        private string mSearchInput = "Liulan/Bottom/SousuoContent";
        private string mSearchCancelBtn = "Liulan/Bottom/SousuoContent/clearBtn";
        //item
        private string mprice = "mCurPrice";
        private string mzuigao = "Zuigao";
        private string mfeizuigao = "Feizuigao";
        //拍卖素材
        private string Pinzhikuang = "Pinzhikuang";
        private string icon = "Pinzhikuang/Icon";
        private string name = "Pinzhikuang/Name";
        private string num = "Pinzhikuang/Num";
        private string mtime = "Time";
        private string sender = "Sneder";
        private string curprice = "CurPrice/Num";
        private string maxprice = "YiKouPrice/Num";
        private string unit = "UnitPrce/Num";
        private string canyujingjia = "Canyu";
        private string xuanzhong = "Xuanzhong";
        //上架Wrap
        private string mpaimaigrid = "mPaimai/Wrap";
        /// <summary>
        /// Paths from a sale-slot root; ShowPaimai switches the sub-panels by setting their
        /// UIWidget alpha to 0 or 1 instead of deactivating them.
        /// </summary>
        private string mopen = "OPen";
        private string mopenBg = "OPen/BG";
        private string mnotOPne = "NotOpen";
        private string mpaiMaiGoods = "OPen/PaiMaiGoods";
        private string maddPaimai = "OPen/AddPaimai";
        private string mOPenPaimai = "OPen/OpenPaimai";
        private string mpaimaiGoods = "Goods";
        /// <summary>
        /// These paths are relative to a slot's OPen/PaiMaiGoods panel, not to the slot root.
        /// </summary>
        private string micon = "Goods/Icon";
        private string mgoodsname = "Goods/Name";
        private string mgoodsNUM = "Goods/Num";
        private string mpaimaiTime = "time/timetext";
        private string mpaimaiykj = "price/num";
        private string mpaimaiMaxp = "maxprice/maxnum";
        private string mpaimaizg = "maxprice/maxnum/maxnum";
        private string mpaimaiwjj = "maxprice/no";
        //开启位置
        private string mhuobiType = "OPen/OpenPaimai/dikuang/zuanshi";
        private string mhuobiNum = "OPen/OpenPaimai/dikuang/openprice";
        private string mhuobiBtn = "OPen/OpenPaimai/OPenBtn";
        //无竞标时父对象
        private string mPaimaiInfo = "PaimaiScrollView";
        private string mNotjingbiao = "NoGoodsJingbiao";
        private string mJingBiaoScrollView = "JingBiaoScrollView";
        #endregion

        /// <summary>
        /// The keys run 0..n-1 in the order of the server's item list, because every reply clears
        /// and refills the dictionary by position.
        /// </summary>
        private Dictionary<int, MsgAHItem> PaimaiDic = new Dictionary<int, MsgAHItem>();//用于刷新拍卖主界面，玩家可拍卖的物品
        private Dictionary<int, MsgAHItem> JingbiaoDic = new Dictionary<int, MsgAHItem>();//用于竞标界面刷新，玩家当前中标的物品
        private Dictionary<int, MsgAHItem> PaimaiGoodsDic = new Dictionary<int, MsgAHItem>();//用于上架界面刷新，玩家当前的上架的物品
        /// <summary>
        /// Maps each row GameObject to the dictionary key it currently shows; the wrap callbacks
        /// rewrite it as rows are recycled, and EneterJingjia reads it on press.
        /// </summary>
        private Dictionary<GameObject, int> GoodsDic = new Dictionary<GameObject, int>();  //用于记录出现的Item
        private GameObject LiulanObj;//浏览筛选界面
        private GameObject JingBiaoObj;//我的竞标界面
        private GameObject PaimaiObj;//我的拍卖界面
        private GameObject NoPaimaiObj;//没有拍卖约定
        private GameObject ScrollType;//浏览下级对象
        private Transform Grid;//浏览左上角按钮
        private Transform JingjiaWrap;
        private UIGrid PaimaiGrid;
        private Transform LeftClicking;
        private Transform TopClicking;//筛选按钮点击位置
        private UILabel Yeshu;//页数显示
        private GameObject NoJingbiao;//没有竞标
        private GameObject JingBiaoBtn;
        private GameObject LiulanBtn;
        /// <summary>
        /// The type of the item last opened in EneterJingjia; OnBackBuy uses it as the list type
        /// when it asks for a refresh.
        /// </summary>
        private int JingjiaType;//竞价获取列表刷新

        #region
        /// <summary>
        /// Seconds since the last throttled request. Update only adds to it while it is below
        /// ChakanCD, and SendTime resets it to 0 when it lets a request through.
        /// </summary>
        private float mSendTime;//限制发包频率间隔
        /// <summary>
        /// Total pages from the last GET_LIST reply; ShowQieye raises 0 to 1.
        /// </summary>
        private int CurMaxPiami;//当前分类最大页数显示
        /// <summary>
        /// Numeric type of the last browse tab clicked, parsed from the button name; paging and
        /// cancelling a search reuse it.
        /// </summary>
        private uint CurPaimaiListType;
        /// <summary>
        /// Holds the raw begin offset from a reply only until ShowQieye turns it into a 1-based
        /// page number.
        /// </summary>
        private int CurYeshu;
        #endregion

        /// <summary>
        /// Tells EneterJingjia and OnBackBuy which dictionary and request to use. ShowLiulan and
        /// ShowJingjia set it only when their list is non-empty; None is the default.
        /// </summary>
        public enum PaimaiState
        {
            None,
            Liulan,
            Jingbiao,
        }
        PaimaiState mPiamiState;

        #region 拍卖行UI初始化 事件注册
        /// <summary>
        /// Empty hooks that Open and Close call around the window's lifetime.
        /// </summary>
        void RegistNonPersistenEvent()
        {
        }

        void UnRegistNonPersistenEvent()
        {
        }
        #endregion

        #region 生命周期
        /// <summary>
        /// Only prepares the event receiver; controls are not fetched until Open.
        /// </summary>
        public override void Init()
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mState = UIModulesState.init;
        }
        /// <summary>
        /// Stops the per-frame Update and drops the receiver without touching the UI object.
        /// </summary>
        public override void UnInit()
        {
            UnRegistUpdate();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }
        /// <summary>
        /// Acts only when open, so calling it twice is a no-op. It stops updates, releases the
        /// static holder, and hides and destroys the 2D UI. The dictionaries and page fields keep
        /// their values until the next replies overwrite them.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
                ClosePost("");
            }
        }

        /// <summary>
        /// Every event is reported as unhandled.
        /// </summary>
        bool OnEvent(Event evt)
        {
            return false;
        }

        /// <summary>
        /// The timer stops advancing once it reaches the cooldown, so it saturates near ChakanCD
        /// instead of growing without bound. For example, with ChakanCD 3 it stops just past 3 and
        /// stays there until SendTime resets it.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (mSendTime < Singleton<AHCfg>.GetSingleton().ChakanCD)
            {
                mSendTime += Time.deltaTime;
            }
        }
        #endregion
        /// <summary>
        /// A second call while open returns at once.
        /// </summary>
        public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
            mState = UIModulesState.open;
            RegistNonPersistenEvent();
            mUI2DBase.Show("");
            // Starting at the full cooldown lets the automatic browse request below pass both the
            // CutFunction check and SendTime.
            mSendTime = Singleton<AHCfg>.GetSingleton().ChakanCD;

            // From here on, Update advances mSendTime every frame until Close or UnInit.
            RegistUpdate();

            #region 提取控件 按钮绑定
            #region 提取控件
            LiulanObj = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mliulan).gameObject;
            JingBiaoObj = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mjingmiao).gameObject;
            PaimaiObj = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mpaimai).gameObject;
            NoPaimaiObj = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mnopaimai).gameObject;
            ScrollType = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mScroll).gameObject;
            Grid = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mGrid);
            PaimaiGrid = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mpaimaigrid).GetComponent<UIGrid>();
            LeftClicking = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLeftClicking);
            TopClicking = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTopClicking);
            Yeshu = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mYeshu).GetComponent<UILabel>();
            NoJingbiao = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mNotjingbiao).gameObject;
            LiulanBtn = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mliulanBtn).gameObject;
            JingBiaoBtn = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mjingbiaoBtn).gameObject;
            #endregion
            #region 点击事件绑定
            // All three tab buttons share CutFunction, which switches on the GameObject name, so
            // these objects must be named LiulanBtn, mJingbiao and mPaimai.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mliulanBtn).gameObject, UIButtonDelayMgr.EventType.DefaultPress, CutFunction);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mjingbiaoBtn).gameObject, UIButtonDelayMgr.EventType.DefaultPress, CutFunction);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mpaimaiBtn).gameObject, UIButtonDelayMgr.EventType.DefaultPress, CutFunction);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mcloseBtn).gameObject, UIButtonDelayMgr.EventType.DefaultPress, ClickClose);
            // The paging arrows use hold events, while the tabs use press events.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLeftBtn).gameObject, UIButtonDelayMgr.EventType.DefaultHold, LeftBtn);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRightBtn).gameObject, UIButtonDelayMgr.EventType.DefaultHold, RightBtn);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTips).gameObject, UIButtonDelayMgr.EventType.DefaultClick, TipsOnClick);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSearchBtn).gameObject, UIButtonDelayMgr.EventType.DefaultClick, OnClickSearch);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSearchCancelBtn).gameObject, UIButtonDelayMgr.EventType.DefaultClick, OnClickCancelSearch);
            #endregion
            #endregion
            // LiuLanInit must rename the type buttons before the browse tab is opened below,
            // because ClickTag parses the first button's name as a uint. PaimaiInit builds the
            // sale slots before any SELL_LIST reply can reach ShowPaimai.
            LiuLanInit();
            PaimaiInit();

            // Opening the browse tab ends in ClickTag on the first type button, so the first
            // GET_LIST request goes out during Open.
            CutFunction(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mliulanBtn).gameObject);//打开浏览页签

            OpenPost();
        }
        #region 功能实现
        /// <summary>
        /// A gate that also consumes the cooldown. With ChakanCD 3 and mSendTime 3.2 it returns
        /// true and sets mSendTime to 0; a call 1.5 s later returns false.
        /// </summary>
        private bool SendTime()
        {
            if (mSendTime >= Singleton<AHCfg>.GetSingleton().ChakanCD)
            {
                mSendTime = 0;
                return true;
            }
            else
            {
                return false;
            }
        }


        private void ClickClose(GameObject obj)
        {
            Close();
        }
        /// <summary>
        /// 频道点击脚标
        /// </summary>
        /// <param name="obj"></param>
        private void ClickingTrans(GameObject obj)
        {
            // Reparenting with zero local position and unit scale snaps the marker onto the
            // pressed tab, whatever the tab's own transform is.
            LeftClicking.parent = obj.transform;
            LeftClicking.localPosition = Vector3.zero;
            LeftClicking.localScale = Vector3.one;
        }
        /// <summary>
        /// Only the browse branch checks the cooldown, and it compares without consuming it,
        /// leaving ClickTag's SendTime to consume it. The bid and sale branches send their requests
        /// without any throttle. A name that matches no case does nothing.
        /// </summary>
        private void CutFunction(GameObject obj)
        {
            switch (obj.name)
            {
                case "LiulanBtn"://跳转界面
                    {
                        //点击频道 检测点击频率
                        if (mSendTime < Singleton<AHCfg>.GetSingleton().ChakanCD)
                        {
                            // The remaining time shown is ChakanCD minus the truncated counter;
                            // with ChakanCD 3 and mSendTime 1.7 the message gets 3 − 1 = 2.
                            HunsiEnterUI.BoxMsg(string.Format(StrTable.getStr((uint)100891u, "Code.txt"), Singleton<AHCfg>.GetSingleton().ChakanCD - (int)mSendTime));
                            return;
                        }
                        ClickingTrans(obj);
                        LiulanObj.SetActive(true);
                        JingBiaoObj.SetActive(false);
                        PaimaiObj.SetActive(false);
                        NoJingbiao.SetActive(false);
                        // Pressing the first type button triggers the request for the first
                        // configured type.
                        ClickTag(Grid.transform.GetChild(0).gameObject);//默认按钮
                        break;
                    }
                // NoJingbiao is left as it is here; ShowJingjia sets it once the BUY_LIST reply
                // arrives.
                case "mJingbiao":
                    {
                        ClickingTrans(obj);
                        LiulanObj.SetActive(false);
                        JingBiaoObj.SetActive(true);
                        PaimaiObj.SetActive(false);
                        NoPaimaiObj.SetActive(false);
                        #region PaimaiInfo
                        // A bid-list request carries no item_list, unlike the one OnBackBuy sends.
                        MsgAHProto MsgBuyList = new MsgAHProto();
                        MsgBuyList.sub_proto = MsgAHProto.eSubProtoID.BUY_LIST;//请求竞标信息
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgAHProto, MsgBuyList, ENetSession.ENS_C2S);
                        #endregion
                        break;
                    }
                // The sale-slot tab; ShowPaimai lays out the slots when the SELL_LIST reply comes
                // back through OnUpdatePMH.
                case "mPaimai":
                    {
                        LiulanObj.SetActive(false);
                        JingBiaoObj.SetActive(false);
                        PaimaiObj.SetActive(true);
                        NoPaimaiObj.SetActive(false);
                        NoJingbiao.SetActive(false);
                        ClickingTrans(obj);
                        MsgAHProto MsgSellList = new MsgAHProto();
                        MsgSellList.sub_proto = MsgAHProto.eSubProtoID.SELL_LIST;//请求上架信息
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgAHProto, MsgSellList, ENetSession.ENS_C2S);
                        break;
                    }
            }
        }
        /// <summary>
        /// 刷新浏览页面及上级刷新底线
        /// </summary>
        /// <param name="type"></param>
        private void ShowLiulan(int type)
        {
            // Called from OnUpdatePMH after PaimaiDic has been refilled; type is the numeric name
            // of the selected button.
            GameObject Lamp = null;
            // Moves the top marker under the button whose name equals the type; if no button
            // matches, the marker stays where it was.
            for (int i = 0; i < Grid.childCount; i++)
            {
                if (Grid.GetChild(i).name == type.ToString())
                {
                    TopClicking.gameObject.SetActive(true);
                    TopClicking.parent = Grid.FindChild(type.ToString()).transform;
                    TopClicking.localPosition = Vector3.zero;
                    TopClicking.localScale = Vector3.one;
                }
            }
            // The old scroll module is destroyed before the empty check, so an empty reply leaves
            // only the NoGoods object and mPiamiState keeps its previous value.
            CommonUtils.DestoryAllChildGameObject(ScrollType);
            if (PaimaiDic.Count == 0)
            {
                NoPaimaiObj.SetActive(true);
                return;
            }
            NoPaimaiObj.SetActive(false);
            mPiamiState = PaimaiState.Liulan;
            // Rows from the destroyed module must not stay in GoodsDic, so the map is cleared
            // before new rows are made.
            GoodsDic.Clear();
            Lamp = mUI2DBase.AddSubModule(mPaimaiInfo, mPaimaiInfo, null);
            CommonUtils.AddChild(ScrollType, Lamp);

            UIWrapContent warp = Lamp.transform.FindChild(mwarp).gameObject.AddComponent<UIWrapContent>();
            // Rows use real indexes 0, −1, −2, …, and negating them gives the dictionary key. With
            // 7 items the range is −6..0, covering keys 0..6; with one item minIndex becomes 1.
            warp.minIndex = PaimaiDic.Count > 1 ? -PaimaiDic.Count + 1 : 1;
            warp.maxIndex = 0;
            // Clearing the delegate first leaves WrapCallBack as the only handler on this
            // component.
            warp.onInitializeItem = null;
            warp.onInitializeItem = WrapCallBack;

            GameObject go = ResourceManager.LoadPrefabCareLocal(mpaimaiinfo);
            // At most five row objects are created and the wrap content recycles them while
            // scrolling. Three items give three rows; twelve items give five.
            int temp = PaimaiDic.Count > 5 ? 5 : PaimaiDic.Count;
            for (int i = 0; i < temp; i++)
            {
                GameObject copy = GameObject.Instantiate(go);
                CommonUtils.AddChild(warp.gameObject, copy);
                // Points each row's drag handler at the module's scroll view so that dragging a
                // row scrolls the list.
                copy.GetComponent<UIDragScrollView>().scrollView = Lamp.GetComponent<UIScrollView>();
                // Press is bound to EneterJingjia only when the copy has no UIEventListener yet.
                if (copy.GetComponent<UIEventListener>() == null)
                {
                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, copy, UIButtonDelayMgr.EventType.DefaultPress, EneterJingjia);
                }
            }

        }
        /// <summary>
        /// 刷新左上角按钮
        /// </summary>
        private void LiuLanInit()
        {
            // Hides every type button first, so buttons beyond the configured count stay hidden.
            for (int i = 0; i < Grid.childCount; i++)
            {
                Grid.GetChild(i).gameObject.SetActive(false);
            }
            // PaimaiType is a '|' list of numeric item types. For example, "3|5|8" shows buttons
            // 0..2, names them "3", "5" and "8", and labels them through GetTypeByGoods. The grid
            // needs at least one child per entry, and each entry must parse as an int.
            string[] GoodType = Singleton<AHCfg>.GetSingleton().PaimaiType.Split('|');
            for (int i = 0; i < GoodType.Length; i++)
            {
                Grid.GetChild(i).gameObject.SetActive(true);
                Grid.GetChild(i).name = GoodType[i];//修改按钮TYPE
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, Grid.GetChild(i).gameObject, UIButtonDelayMgr.EventType.DefaultPress, ClickTag);
                Grid.GetChild(i).FindChild("Label").GetComponent<UILabel>().text = CommonUtils.GetTypeByGoods(int.Parse(GoodType[i]));
            }
        }

        private void ClickTag(GameObject obj)
        {
            // Throttled through SendTime, so an accepted click starts a new cooldown and a
            // rejected one shows the remaining seconds.
            if (!SendTime())
            {
                HunsiEnterUI.BoxMsg(string.Format(StrTable.getStr((uint)100891u, "Code.txt"), Singleton<AHCfg>.GetSingleton().ChakanCD - (int)mSendTime));
                return;
            }
            #region 点击按钮发送请求
            // The button name, set by LiuLanInit, becomes both the remembered list type and the
            // request's type.
            CurPaimaiListType = uint.Parse(obj.name);
            MsgAHProto MsgliulanList = new MsgAHProto();
            MsgliulanList.sub_proto = MsgAHProto.eSubProtoID.GET_LIST;//请求浏览信息
            MsgliulanList.item_list = new MsgAHGetList();
            MsgliulanList.item_list.type = uint.Parse(obj.name);
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgAHProto, MsgliulanList, ENetSession.ENS_C2S);
            #endregion
        }
        /// <summary>
        /// 刷新item
        /// </summary>
        private void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            // Rows are ignored once the window is no longer open.
            if (this.mState == UIModulesState.open)
            {
                // Example: with 7 items, realIndex −3 gives key 3 and the row is shown, while
                // realIndex −7 gives 7, which is not below 7, so the row is hidden. A positive
                // realIndex yields a negative key, which passes this test but finds no entry in
                // RefreshPiamaiItem.
                if (-realIndex < PaimaiDic.Count)
                {
                    go.SetActive(true);
                    // Records which entry this recycled row now displays, so a press on it
                    // resolves to the right item.
                    GoodsDic[go] = -realIndex;
                    RefreshPiamaiItem(go, -realIndex);
                }
                else
                {
                    go.SetActive(false);
                }

            }
        }

        /// <summary>
        /// Fills one browse row from PaimaiDic[id] and the goods config looked up by item name; an
        /// id not in the dictionary leaves the row unchanged.
        /// </summary>
        private void RefreshPiamaiItem(GameObject obj, int id)
        {
            if (PaimaiDic.ContainsKey(id))
            {

                GoodsPropertyCfg IconCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(PaimaiDic[id].name);
                // The frame sprite comes from the item's configured quality, and the icon itself
                // is set through the delayed asset loader.
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase.GetTransform(obj.transform, Pinzhikuang), null), AnyItemUI.GetPinJieAltasName((PinZhi)(int)IconCfg.mQuality), AnyItemUI.GetPinJieSpriteName((PinZhi)(int)IconCfg.mQuality));
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this, obj.transform.FindChild(icon).GetComponent<UISprite>(), IconCfg.mIconAtlasName, IconCfg.mIconSpriteName, UIAssetDelayCommandMgr.Level.Normal);
                obj.transform.FindChild(num).GetComponent<UILabel>().text = PaimaiDic[id].count.ToString();
                obj.transform.FindChild(name).GetComponent<UILabel>().text = CommonUtils.QualityTextColor(IconCfg.mDisplayName, (PinZhi)(int)IconCfg.mQuality);

                // Remaining time: begin_time plus time goes through GetTime1970, and the local
                // current time is subtracted; ShowTime then turns the span into one of three
                // labels.
                TimeSpan LeaveTime = CommonUtils.GetTime1970((long)PaimaiDic[id].begin_time + PaimaiDic[id].time) - CommonUtils.TimeNow.ToLocalTime();
                ShowTime(obj.transform.FindChild(mtime).GetComponent<UILabel>(), LeaveTime);
                obj.transform.FindChild(sender).GetComponent<UILabel>().text = PaimaiDic[id].owner_name;
                //是否是竞价
                if (PaimaiDic[id].high_price_pl != 0)
                {
                    obj.transform.FindChild(curprice).GetComponent<UILabel>().text = PaimaiDic[id].high_price.ToString();//竞价 修改curprice
                    obj.transform.FindChild(unit).GetComponent<UILabel>().text = ((float)PaimaiDic[id].high_price / (float)PaimaiDic[id].count).ToString("F1");//竞价 修改unitprice

                }
                else
                {
                    obj.transform.FindChild(curprice).GetComponent<UILabel>().text = (IconCfg.PaimaiDijia * PaimaiDic[id].count).ToString();//竞价 修改curprice
                    obj.transform.FindChild(unit).GetComponent<UILabel>().text = IconCfg.PaimaiDijia.ToString("F1");//竞价 修改unitprice
                }
                // The buyout price shown is the per-unit fixed_price times the count.
                obj.transform.FindChild(maxprice).GetComponent<UILabel>().text = (PaimaiDic[id].fixed_price * PaimaiDic[id].count).ToString();
                // The join and highlight marks appear when the top bidder equals the player's Id.
                if (PaimaiDic[id].high_price_pl == PlayState.mainPlayer.Id)
                {
                    obj.transform.FindChild(canyujingjia).gameObject.SetActive(true);
                    obj.transform.FindChild(xuanzhong).gameObject.SetActive(true);
                }
                else
                {
                    obj.transform.FindChild(canyujingjia).gameObject.SetActive(false);
                    obj.transform.FindChild(xuanzhong).gameObject.SetActive(false);
                }
            }

        }
        /// <summary>
        /// This compares the total hours of the span with the ShortTime and LongTime
        /// thresholds. Every value matches exactly one band.
        /// </summary>
        public static void ShowTime(UILabel labe, TimeSpan times)
        {
            // The labels are string ids 100892, 100893 and 100894. RefreshPiamaiItemJJ compares
            // the label text against these same strings afterwards. For example, with ShortTime 2
            // and LongTime 12, a span of 5.5 hours gets 100893.
            if (times.TotalHours < Singleton<AHCfg>.GetSingleton().ShortTime)
            {
                labe.text = StrTable.getStr(100892u);
            }
            else if (times.TotalHours < Singleton<AHCfg>.GetSingleton().LongTime)
            {
                labe.text = StrTable.getStr(100893u);
            }
            else
            {
                labe.text = StrTable.getStr(100894u);
            }
        }
        /// <summary>
        /// 显示竞标界面
        /// </summary>
        private void ShowJingjia()
        {
            // Fed by OnUpdatePMH after a BUY_LIST reply refills JingbiaoDic.
            if (JingbiaoDic.Count == 0)
            {
                // With nothing to show, the previous bid scroll view is destroyed, and then the
                // empty-state object is shown.
                if (CommonUtils.GetGameObject(JingBiaoObj, mJingBiaoScrollView) != null)
                {
                    GameObject.DestroyImmediate(CommonUtils.GetGameObject(JingBiaoObj, mJingBiaoScrollView));
                }
                GoodsDic.Clear();
                NoJingbiao.gameObject.SetActive(true);
                return;
            }
            NoJingbiao.gameObject.SetActive(false);
            mPiamiState = PaimaiState.Jingbiao;
            GoodsDic.Clear();
            // The new module is created before the old one is removed; DestroyImmediate runs
            // before AddChild, so the name lookup finds only the old copy and no two modules share
            // the name afterwards.
            GameObject Lamp = mUI2DBase.AddSubModule(mJingBiaoScrollView, mJingBiaoScrollView, null);
            if (CommonUtils.GetGameObject(JingBiaoObj, mJingBiaoScrollView) != null)
            {
                GameObject.DestroyImmediate(CommonUtils.GetGameObject(JingBiaoObj, mJingBiaoScrollView));
            }
            CommonUtils.AddChild(JingBiaoObj, Lamp);
            // Resets the new module's position after reparenting so it sits at the origin of the
            // bid panel.
            Lamp.transform.localPosition = new Vector3(0, 0, 0);
            JingjiaWrap = CommonUtils.GetTransform(Lamp, mwarp);
            UIWrapContent warp = JingjiaWrap.gameObject.AddComponent<UIWrapContent>();
            // Uses the same negative-index scheme as the browse list; for 4 bids the range is
            // −3..0, giving keys 0..3.
            warp.minIndex = JingbiaoDic.Count > 1 ? -JingbiaoDic.Count + 1 : 1;
            warp.maxIndex = 0;
            warp.onInitializeItem = WrapCallBackJJ;
            GameObject go = ResourceManager.LoadPrefabCareLocal(mjingbiaoinfo);
            // Unlike the browse list, one row is created for every bid, not at most five.
            for (int i = 0; i < JingbiaoDic.Count; i++)
            {
                GameObject copy = GameObject.Instantiate(go);
                CommonUtils.AddChild(JingjiaWrap.gameObject, copy);
                if (copy.GetComponent<UIEventListener>() == null)
                {
                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, copy, UIButtonDelayMgr.EventType.DefaultPress, EneterJingjia);
                }
            }
        }
        /// <summary>
        /// 刷新竞价
        /// </summary>
        private void WrapCallBackJJ(GameObject go, int wrapIndex, int realIndex)
        {
            // There is no bound check here; RefreshPiamaiItemJJ skips any key missing from
            // JingbiaoDic, and the row stays active with its old contents.
            if (this.mState == UIModulesState.open)
            {
                GoodsDic[go] = -realIndex;
                RefreshPiamaiItemJJ(go, -realIndex);
            }
        }
        private void RefreshPiamaiItemJJ(GameObject obj, int id)
        {
            // Fills one bid row from JingbiaoDic[id]; a missing id leaves the row unchanged.
            if (JingbiaoDic.ContainsKey(id))
            {
                GoodsPropertyCfg IconCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(JingbiaoDic[id].name);
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase.GetTransform(obj.transform, Pinzhikuang), null), AnyItemUI.GetPinJieAltasName((PinZhi)(int)IconCfg.mQuality), AnyItemUI.GetPinJieSpriteName((PinZhi)(int)IconCfg.mQuality));
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this, obj.transform.FindChild(icon).GetComponent<UISprite>(), IconCfg.mIconAtlasName, IconCfg.mIconSpriteName, UIAssetDelayCommandMgr.Level.Normal);
                obj.transform.FindChild(num).GetComponent<UILabel>().text = JingbiaoDic[id].count.ToString();
                obj.transform.FindChild(name).GetComponent<UILabel>().text = CommonUtils.QualityTextColor(IconCfg.mDisplayName, (PinZhi)(int)IconCfg.mQuality);

                TimeSpan LeaveTime = CommonUtils.GetTime1970((long)JingbiaoDic[id].begin_time + JingbiaoDic[id].time) - CommonUtils.TimeNow.ToLocalTime();
                ShowTime(obj.transform.FindChild(mtime).GetComponent<UILabel>(), LeaveTime);
                // Renames the row A, B or C according to which of ShowTime's three time labels it
                // received.
                if (obj.transform.FindChild(mtime).GetComponent<UILabel>().text == StrTable.getStr(100892u))
                {
                    obj.gameObject.name = "A";
                }
                else if (obj.transform.FindChild(mtime).GetComponent<UILabel>().text == StrTable.getStr(100893u))
                {
                    obj.gameObject.name = "B";
                }
                else if (obj.transform.FindChild(mtime).GetComponent<UILabel>().text == StrTable.getStr(100894u))
                {
                    obj.gameObject.name = "C";
                }
                // The current price appears in both mCurPrice and CurPrice/Num, and the unit price
                // is high_price divided by count to one decimal.
                obj.transform.FindChild(mprice).GetComponent<UILabel>().text = JingbiaoDic[id].high_price.ToString();
                obj.transform.FindChild(curprice).GetComponent<UILabel>().text = JingbiaoDic[id].high_price.ToString();
                obj.transform.FindChild(maxprice).GetComponent<UILabel>().text = (JingbiaoDic[id].fixed_price * JingbiaoDic[id].count).ToString();
                obj.transform.FindChild(unit).GetComponent<UILabel>().text = ((float)JingbiaoDic[id].high_price / (float)JingbiaoDic[id].count).ToString("F1");
                // Unlike the browse row, the top-bidder test here compares against
                // Attribute.mGuid. It shows Zuigao when the player leads and Feizuigao otherwise.
                if (JingbiaoDic[id].high_price_pl == PlayState.mainPlayer.Attribute.mGuid)
                {
                    obj.transform.FindChild(mzuigao).gameObject.SetActive(true);
                    obj.transform.FindChild(mfeizuigao).gameObject.SetActive(false);
                }
                else
                {
                    obj.transform.FindChild(mzuigao).gameObject.SetActive(false);
                    obj.transform.FindChild(mfeizuigao).gameObject.SetActive(true);
                }
            }
        }
        /// <summary>
        /// 显示拍卖界面
        /// </summary>
        private void ShowPaimai()
        {
            // Lays out three bands of slots. Slots 0..Count−1 hold items, slots up to
            // mPMHUnitNum−1 are open but empty, and slot mPMHUnitNum offers an unlock. Example: 2
            // items, 4 unlocked slots, MaxPaimaiUnit 8 gives goods in 0–1, add buttons in 2–3 and
            // the unlock panel in 4; slots 5–7 are left as they are.
            for (int i = 0; i < PaimaiGoodsDic.Count; i++)
            {
                // PaimaiGoodsDic keys are 0..Count−1, so slot i shows entry i; the grid must hold
                // at least Count children.
                Transform Linshi = PaimaiGrid.transform.GetChild(i);
                Linshi.gameObject.SetActive(true);
                Transform Loaded = Linshi.FindChild(mopen);
                #region bg
                Loaded.GetComponent<UIWidget>().alpha = 1;
                #endregion
                Linshi.FindChild(mnotOPne).GetComponent<UIWidget>().alpha = 0;
                Transform PaimaiLamp = Linshi.FindChild(mpaiMaiGoods);
                PaimaiLamp.GetComponent<UIWidget>().alpha = 1;
                Linshi.FindChild(maddPaimai).GetComponent<UIWidget>().alpha = 0;
                Linshi.FindChild(mOPenPaimai).GetComponent<UIWidget>().alpha = 0;
                GoodsPropertyCfg IconCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(PaimaiGoodsDic[i].name);
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(PaimaiLamp.FindChild(mpaimaiGoods), null), AnyItemUI.GetPinJieAltasName((PinZhi)(int)IconCfg.mQuality), AnyItemUI.GetPinJieSpriteName((PinZhi)(int)IconCfg.mQuality));
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this, PaimaiLamp.FindChild(micon).GetComponent<UISprite>(), IconCfg.mIconAtlasName, IconCfg.mIconSpriteName, UIAssetDelayCommandMgr.Level.Normal);
                PaimaiLamp.FindChild(mgoodsNUM).GetComponent<UILabel>().text = PaimaiGoodsDic[i].count.ToString();
                PaimaiLamp.FindChild(mgoodsname).GetComponent<UILabel>().text = CommonUtils.QualityTextColor(IconCfg.mDisplayName, (PinZhi)(int)IconCfg.mQuality);



                TimeSpan LeaveTime = CommonUtils.GetTime1970((long)PaimaiGoodsDic[i].begin_time + PaimaiGoodsDic[i].time) - CommonUtils.TimeNow.ToLocalTime();
                ShowTime(PaimaiLamp.FindChild(mpaimaiTime).GetComponent<UILabel>(), LeaveTime);
                PaimaiLamp.FindChild(mpaimaiykj).GetComponent<UILabel>().text = (PaimaiGoodsDic[i].fixed_price * PaimaiGoodsDic[i].count).ToString();
                // A non-zero top bidder shows the highest bid; otherwise the no-bid label is shown
                // instead.
                if (PaimaiGoodsDic[i].high_price_pl != 0)
                {
                    PaimaiLamp.FindChild(mpaimaiwjj).gameObject.SetActive(false);
                    PaimaiLamp.FindChild(mpaimaiMaxp).gameObject.SetActive(true);
                    PaimaiLamp.FindChild(mpaimaizg).GetComponent<UILabel>().text = PaimaiGoodsDic[i].high_price.ToString();
                }
                else
                {
                    PaimaiLamp.FindChild(mpaimaiwjj).gameObject.SetActive(true);
                    PaimaiLamp.FindChild(mpaimaiMaxp).gameObject.SetActive(false);
                }
                // The check is on the slot root, but the bind is on the first child of OPen.
                // QuxiaoPiamaiUI reads the index from the text after the underscore in that
                // object's name, and PaimaiInit renames each slot's OPen/BG to bg_<index>, which
                // fits that format.
                if (Linshi.GetComponent<UIEventListener>() == null)
                {
                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, Loaded.GetChild(0).gameObject, UIButtonDelayMgr.EventType.DefaultPress, QuxiaoPiamaiUI);
                }
            }
            //对空格子刷新
            for (int i = PaimaiGoodsDic.Count; PlayState.mainPlayer.Attribute.mPMHUnitNum > i; i++)
            {
                Transform Linshi = PaimaiGrid.transform.GetChild(i);
                Linshi.gameObject.SetActive(true);
                #region bg
                Linshi.FindChild(mopen).GetComponent<UIWidget>().alpha = 1;
                Linshi.FindChild(mnotOPne).GetComponent<UIWidget>().alpha = 0;
                #endregion
                Linshi.FindChild(mpaiMaiGoods).GetComponent<UIWidget>().alpha = 0;
                Linshi.FindChild(maddPaimai).GetComponent<UIWidget>().alpha = 1;
                Linshi.FindChild(mOPenPaimai).GetComponent<UIWidget>().alpha = 0;
                if (Linshi.GetComponent<UIEventListener>() == null)
                {
                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, Linshi.FindChild(madd).gameObject, UIButtonDelayMgr.EventType.DefaultPress, PaimaiGoodsXingxiUI);
                }
            }
            // When every possible slot is already unlocked, no unlock panel is shown.
            if (PlayState.mainPlayer.Attribute.mPMHUnitNum >= Singleton<AHCfg>.GetSingleton().MaxPaimaiUnit)
            {
                return;
            }
            // The first locked slot sits at index mPMHUnitNum because slots 0..mPMHUnitNum−1 are
            // unlocked.
            Transform Last = PaimaiGrid.transform.GetChild(PlayState.mainPlayer.Attribute.mPMHUnitNum);
            Last.gameObject.SetActive(true);
            Last.FindChild(mopen).GetComponent<UIWidget>().alpha = 1;
            Last.FindChild(mnotOPne).GetComponent<UIWidget>().alpha = 0;
            Last.FindChild(mpaiMaiGoods).GetComponent<UIWidget>().alpha = 0;
            Last.FindChild(maddPaimai).GetComponent<UIWidget>().alpha = 0;
            Last.FindChild(mOPenPaimai).GetComponent<UIWidget>().alpha = 1;
            #region 开启货币
            // PaimaiUnitPrice is a '|' list of "currencyType_amount" entries, indexed by how many
            // slots beyond the PaimaiUnitNum base have been unlocked. Example: base 4, mPMHUnitNum
            // 5, config "2_100|2_200" picks "2_200", giving type 2 and amount "200".
            string[] Type = Singleton<AHCfg>.GetSingleton().PaimaiUnitPrice.Split('|');
            int Num = PlayState.mainPlayer.Attribute.mPMHUnitNum - Singleton<AHCfg>.GetSingleton().PaimaiUnitNum;
            string[] Temp = Type[Num].Split('_');
            UISprite IconType = Last.FindChild(mhuobiType).GetComponent<UISprite>();
            // Currency types 1, 2 and 3 each get their own sprite and size; any other type leaves
            // the icon untouched.
            switch (int.Parse(Temp[0]))
            {
                case 1:
                    {
                        IconType.width = 29;
                        IconType.height = 29;
                        Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this, IconType, "JiChuTuBiao", "TY_jinbi", UIAssetDelayCommandMgr.Level.Normal);
                        break;
                    }
                case 2:
                    {
                        IconType.width = 38;
                        IconType.height = 29;
                        Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this, IconType, "JiChuTuBiao2", "TY_zuanshi", UIAssetDelayCommandMgr.Level.Normal);
                        break;
                    }
                case 3:
                    {
                        IconType.width = 38;
                        IconType.height = 29;
                        Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this, IconType, "JiChuTuBiao2", "TY_bangzuan", UIAssetDelayCommandMgr.Level.Normal);
                        break;
                    }
            }
            // The amount string is shown as written in the config, without parsing.
            Last.FindChild(mhuobiNum).GetComponent<UILabel>().text = Temp[1];
            #endregion
            // The unlock button is bound to a hold event, and only once per button.
            if (Last.FindChild(mhuobiBtn).GetComponent<UIEventListener>() == null)
            {
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, Last.FindChild(mhuobiBtn).gameObject, UIButtonDelayMgr.EventType.DefaultHold, JiesuoPaimaiUnit);
            }
        }
        /// <summary>
        /// 初始化拍卖界面，位置开启置灰
        /// </summary>
        private void PaimaiInit()
        {
            // Creates MaxPaimaiUnit hidden slots named Goods_0, Goods_1, …, and renames each
            // slot's OPen/BG to bg_<i> so its index can be read back from the name. ShowPaimai
            // later activates the slots it needs.
            GameObject go = ResourceManager.LoadPrefabCareLocal(mPaimaiGoods);
            int Num = Singleton<AHCfg>.GetSingleton().MaxPaimaiUnit;
            for (int i = 0; i < Num; i++)
            {
                GameObject copy = GameObject.Instantiate(go);
                copy.name = "Goods_" + i.ToString();
                copy.SetActive(false);
                copy.transform.Find(mopenBg).name = "bg_" + i.ToString();
                CommonUtils.AddChild(PaimaiGrid.gameObject, copy);
            }
        }
        private void EneterJingjia(GameObject obj)
        {
            // Resolves the pressed row through GoodsDic into the dictionary of the current tab.
            // For each list, an item the player owns is refused with message 100895; otherwise its
            // type is kept for OnBackBuy and the bid window opens with it. In the None state,
            // nothing happens.
            switch (mPiamiState)
            {
                case PaimaiState.Liulan:
                    {
                        MsgAHItem Info = new MsgAHItem();
                        if (PaimaiDic.TryGetValue(GoodsDic[obj], out Info))//KEY为GameObject存储的Index
                        {
                            int type = (int)Info.type;
                            JingjiaType = type;
                            if (Info.owner_guid == PlayState.mainPlayer.Attribute.mGuid)
                            {
                                HunsiEnterUI.BoxMsg(StrTable.getStr(100895));
                                return;
                            }
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PaimaiJingjiaUI>().Open(Info);
                        }
                        break;
                    }
                case PaimaiState.Jingbiao:
                    {
                        MsgAHItem Info = new MsgAHItem();
                        if (JingbiaoDic.TryGetValue(GoodsDic[obj], out Info))//KEY为GameObject存储的Index
                        {
                            int type = (int)Info.type;
                            JingjiaType = type;
                            if (Info.owner_guid == PlayState.mainPlayer.Attribute.mGuid)
                            {
                                HunsiEnterUI.BoxMsg(StrTable.getStr(100895));
                                return;
                            }
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PaimaiJingjiaUI>().Open(Info);
                        }
                        break;
                    }

            }
        }
        private void QuxiaoPiamaiUI(GameObject obj)
        {
            // Takes the text after the first underscore as the slot index, so "bg_3" gives 3;
            // indexes without an entry in PaimaiGoodsDic are ignored.
            int Index = int.Parse(obj.name.Substring(obj.name.IndexOf("_") + 1));
            if (PaimaiGoodsDic.ContainsKey(Index))
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<QuxiaoPaimaiUI>().Open(PaimaiGoodsDic[Index]);
            }
        }
        /// <summary>
        /// 拍卖物品详细情况界面
        /// </summary>
        private void PaimaiGoodsXingxiUI(GameObject obj)
        {
            // Opens the listing-details window with no item; its SELL result arrives later in
            // OnUpdatePMH.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PaimaiGoodsXiangxi>().Open();
        }
        /// <summary>
        /// 钻石解锁位置
        /// </summary>
        /// <param name="obj"></param>
        private void JiesuoPaimaiUnit(GameObject obj)
        {
            // A grey label marks an unlock request that is already sent. While the label is grey,
            // pressing again only posts short prompt 100334 and sends nothing.
            if (obj.GetComponentInChildren<UILabel>().color == Color.grey)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", string.Format(StrTable.getStr(100334u)));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                return;
            }
            MsgAHProto MSG = new MsgAHProto();
            // Num is the index of the price entry for the next slot, counted past the
            // PaimaiUnitNum base slots. A Num above the entry count returns without sending.
            int Num = PlayState.mainPlayer.Attribute.mPMHUnitNum - Singleton<AHCfg>.GetSingleton().PaimaiUnitNum;
            if (Num > Singleton<AHCfg>.GetSingleton().PaimaiUnitPrice.Split('|').Length)
            {
                return;
            }
            int type = int.Parse(Singleton<AHCfg>.GetSingleton().PaimaiUnitPrice.Split('|')[Num].Split('_')[0]);
            int Price = int.Parse(Singleton<AHCfg>.GetSingleton().PaimaiUnitPrice.Split('|')[Num].Split('_')[1]);
            // The player's balance in the entry's currency type is compared with the price; if it
            // is too low, message 100896 is shown and nothing is sent.
            if (PlayState.mainPlayer.Attribute.GetPlayerTypeByMoney(type) < Price)
            {
                HunsiEnterUI.BoxMsg(StrTable.getStr(100896u));
                return;
            }
            MSG.sub_proto = MsgAHProto.eSubProtoID.BUY_SLOT;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgAHProto, MSG, ENetSession.ENS_C2S);//发送购买请求
            // After sending BUY_SLOT, the button greys out so repeated presses are caught by the
            // check above. The new slot count arrives in a reply's slot field, which OnUpdatePMH
            // handles.
            CommonUtils.BrightGreyIcon(obj.GetComponent<UISprite>(), false);//经过反馈再设置
            obj.GetComponentInChildren<UILabel>().color = Color.grey;
        }

        private void LeftBtn(GameObject obj)
        {
            // Page 1 has no previous page, so no request is made.
            if (CurYeshu == 1)
            {
                return;
            }
            if (!SendTime())
            {
                HunsiEnterUI.BoxMsg(string.Format(StrTable.getStr((uint)100891u, "Code.txt"), Singleton<AHCfg>.GetSingleton().ChakanCD - (int)mSendTime));
                return;
            }
            try
            {
                MsgAHProto MSG = new MsgAHProto();
                MSG.sub_proto = MsgAHProto.eSubProtoID.GET_LIST;
                MSG.item_list = new MsgAHGetList();
                MSG.item_list.type = CurPaimaiListType;
                // Pages hold 10 items, so the previous page starts at (CurYeshu − 2) × 10; from
                // page 3 that is offset 10, the start of page 2.
                MSG.item_list.begin = (uint)(CurYeshu - 2) * 10;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgAHProto, MSG, ENetSession.ENS_C2S);//发送查询请求
            }
            catch (Exception err)
            {
                Debug.Log(err);
            }
        }

        private void RightBtn(GameObject obj)
        {
            // On the last page no request is made.
            if (CurYeshu == CurMaxPiami)
            {
                return;
            }
            if (!SendTime())
            {
                HunsiEnterUI.BoxMsg(string.Format(StrTable.getStr((uint)100891u, "Code.txt"), Singleton<AHCfg>.GetSingleton().ChakanCD - (int)mSendTime));
                return;
            }
            try
            {
                MsgAHProto MSG = new MsgAHProto();
                MSG.sub_proto = MsgAHProto.eSubProtoID.GET_LIST;
                MSG.item_list = new MsgAHGetList();
                MSG.item_list.type = CurPaimaiListType;
                // The next page starts at CurYeshu × 10; from page 2 that is offset 20, the start
                // of page 3.
                MSG.item_list.begin = (uint)(CurYeshu) * 10;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgAHProto, MSG, ENetSession.ENS_C2S);//发送查询请求
            }
            catch (Exception err)
            {
                Debug.Log(err);
            }
        }

        private void ShowQieye()
        {            
            // On entry, CurYeshu holds the reply's begin offset. An offset of 0 becomes page 1;
            // otherwise (offset + 1) / 10 + 1 is used, so offset 10 gives 11 / 10 + 1 = 2 and
            // offset 20 gives 3.
            CurYeshu = CurYeshu == 0 ? 1 : (CurYeshu + 1) / 10 + 1;
            CurMaxPiami = CurMaxPiami == 0 ? 1 : CurMaxPiami;
            // The page is capped at the total, and a total of 0 has already been raised to 1, so
            // the label never reads "x/0".
            if (CurYeshu > CurMaxPiami)
            {
                CurYeshu = CurMaxPiami;                
            }
            Yeshu.text = string.Format("{0}/{1}", CurYeshu, CurMaxPiami);
        }
        #endregion
        #region 消息截取
        public void OnUpdatePMH(MsgAHProto info)
        {

            // Entry point for auction-house replies; a null message is ignored.
            if (info == null)
            {
                return;
            }
            // Runs before the sub_proto dispatch, whatever the reply type. If the server's slot
            // count differs from the local one, the player sees 100897, the count is updated and
            // the sale list is requested again.
            if (info.slot != null && info.slot.value != PlayState.mainPlayer.Attribute.mPMHUnitNum)
            {
                HunsiEnterUI.BoxMsg(StrTable.getStr(100897));
                PlayState.mainPlayer.Attribute.mPMHUnitNum = info.slot.value;
                MsgAHProto MsgSellList = new MsgAHProto();
                MsgSellList.sub_proto = MsgAHProto.eSubProtoID.SELL_LIST;//请求上架信息
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgAHProto, MsgSellList, ENetSession.ENS_C2S);
            }

            // The page fields are set before the rows are rebuilt, and the rows are drawn for the
            // remembered CurPaimaiListType rather than a type taken from the reply.
            if (info.sub_proto == MsgAHProto.eSubProtoID.GET_LIST)
            {
                PaimaiDic.Clear();
                CurMaxPiami = (int)info.list.total_page;
                CurYeshu = (int)info.list.begin;
                ShowQieye();
                // After Clear, each position j is new, so the ContainsKey guard never skips an
                // item; keys end up as 0..n−1 in server order.
                for (int j = 0; j < info.list.items.Count; j++)
                {
                    if (!PaimaiDic.ContainsKey(j))
                    {
                        PaimaiDic.Add(j, info.list.items[j]);
                    }
                }
                ShowLiulan((int)CurPaimaiListType);
            }

            else if (info.sub_proto == MsgAHProto.eSubProtoID.BUY_LIST)
            {
                JingbiaoDic.Clear();
                for (int j = 0; j < info.list.items.Count; j++)
                {
                    if (!JingbiaoDic.ContainsKey(j))
                    {
                        JingbiaoDic.Add(j, info.list.items[j]);
                    }
                }
                ShowJingjia();
            }

            else if (info.sub_proto == MsgAHProto.eSubProtoID.SELL_LIST)
            {
                PaimaiGoodsDic.Clear();
                for (int j = 0; j < info.list.items.Count; j++)
                {
                    if (!PaimaiGoodsDic.ContainsKey(j))
                    {
                        PaimaiGoodsDic.Add(j, info.list.items[j]);
                    }
                }
                ShowPaimai();
            }
            else if (info.sub_proto == MsgAHProto.eSubProtoID.SELL)
            {
                HunsiEnterUI.BoxMsg(StrTable.getStr(100898u));
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PaimaiGoodsXiangxi>().Close();
                MsgAHProto MsgSellList = new MsgAHProto();
                MsgSellList.sub_proto = MsgAHProto.eSubProtoID.SELL_LIST;//请求上架信息
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgAHProto, MsgSellList, ENetSession.ENS_C2S);
            }
            else if (info.sub_proto == MsgAHProto.eSubProtoID.CANCEL_SELL)
            {
                HunsiEnterUI.BoxMsg(StrTable.getStr(100899u));
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<QuxiaoPaimaiUI>().Close();
                MsgAHProto MsgSellList = new MsgAHProto();
                MsgSellList.sub_proto = MsgAHProto.eSubProtoID.SELL_LIST;//请求上架信息
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgAHProto, MsgSellList, ENetSession.ENS_C2S);
            }
            else if (info.sub_proto == MsgAHProto.eSubProtoID.REFRESH)
            {
                // A deleted item triggers a refetch of the current tab. Otherwise, when is_show is
                // set, the bid window is replaced by the price-update window for the item in the
                // refresh.
                if (info.refresh.del)
                {
                    OnBackBuy();
                }
                else if (info.refresh.is_show)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PaimaiJingjiaUI>().Close();
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JiageGengxinUI>().Open(info.refresh.item);
                }
            }
            else if (info.sub_proto == MsgAHProto.eSubProtoID.BUY_SUCCESS)
            {
                Debug.LogWarning("youxiang");
                HunsiEnterUI.BoxMsg(StrTable.getStr(100900u));
                // The bid window is closed only if it is open, before the current tab is
                // refetched.
                if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PaimaiJingjiaUI>().mState == UIModulesState.open)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PaimaiJingjiaUI>().Close();
                }
                OnBackBuy();
            }
            else if (info.sub_proto == MsgAHProto.eSubProtoID.BUY)
            {
                HunsiEnterUI.BoxMsg(StrTable.getStr(100901u));
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PaimaiJingjiaUI>().Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JiageGengxinUI>().Close();
                OnBackBuy();

            }
        }
        private void OnBackBuy()
        {
            Debug.LogWarning("OnBackBuy");
            // Refetches whichever tab last rendered items. In browse mode, the request uses the
            // type of the last opened item and the current page's offset, (CurYeshu − 1) × 10, so
            // page 2 asks from 10. In bid mode, it sends BUY_LIST with that type. In the None
            // state, nothing is sent.
            switch (mPiamiState)
            {
                case PaimaiState.Liulan:
                    {
                        MsgAHProto MsgliulanList = new MsgAHProto();
                        MsgliulanList.sub_proto = MsgAHProto.eSubProtoID.GET_LIST;//请求浏览信息
                        MsgliulanList.item_list = new MsgAHGetList();
                        MsgliulanList.item_list.type = (uint)JingjiaType;
                        MsgliulanList.item_list.begin = (uint)(CurYeshu - 1) * 10;
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgAHProto, MsgliulanList, ENetSession.ENS_C2S);
                        break;
                    }
                case PaimaiState.Jingbiao:
                    {
                        MsgAHProto MsgBuyList = new MsgAHProto();
                        MsgBuyList.sub_proto = MsgAHProto.eSubProtoID.BUY_LIST;//请求竞标信息
                        MsgBuyList.item_list = new MsgAHGetList();
                        MsgBuyList.item_list.type = (uint)JingjiaType;
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgAHProto, MsgBuyList, ENetSession.ENS_C2S);
                        break;
                    }
            }
        }
        #endregion
        private void TipsOnClick(GameObject go)
        {
            // Opens the shared help window with the auction-house keys.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BaoDianCommonUI>().Open("AH", "PlayingInstrution");
        }
        // 搜索
        private void OnClickSearch(GameObject go)
        {
            // Spaces are removed before sending; empty text or text equal to placeholder 100902 is
            // ignored.
            string txt = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mSearchLabel).text;
            txt = txt.Replace(" ", "");
            if (txt == "" || txt == StrTable.getStr(100902u))
            {
                return;
            }
            // The search cooldown uses static fields, so it is shared across instances and lasts
            // past Close. Example: a last search at 12.0 with a 5 s cooldown blocks until
            // fixedTime reaches 17.0.
            if (Time.fixedTime < fLastSearchTime + fSearchCD)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100530u));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                return;
            }
            MsgAHProto MSG = new MsgAHProto();
            MSG.sub_proto = MsgAHProto.eSubProtoID.SEARCH;//发送搜索请求
            MSG.search = new MsgAHReqSearch();
            MSG.search.begin = 0;
            MSG.search.name = txt;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgAHProto, MSG, ENetSession.ENS_C2S);
            // The timestamp is recorded only after a request is actually sent, so blocked or empty
            // searches do not restart the cooldown.
            fLastSearchTime = Time.fixedTime;
        }
        /// <summary>
        /// Minimum seconds between searches, compared against Time.fixedTime.
        /// </summary>
        private  static float fSearchCD = 5f;
        private static float fLastSearchTime = 0f;

        // 取消搜索
        private void OnClickCancelSearch(GameObject go)
        {
            // With an empty or placeholder label there is no search to cancel, so nothing happens.
            string txt = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mSearchLabel).text;
            txt = txt.Replace(" ", "");
            if (txt == "" || txt == StrTable.getStr(100902u))
            {
                return;
            }
            // Restores the normal list for the remembered type, without going through the list
            // cooldown.
            MsgAHProto MSG = new MsgAHProto();
            MSG.sub_proto = MsgAHProto.eSubProtoID.GET_LIST;//初始化
            MSG.item_list = new MsgAHGetList();
            MSG.item_list.type = CurPaimaiListType;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgAHProto, MSG, ENetSession.ENS_C2S);
            // Both the label and the UIInput value are cleared so the field is emptied.
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mSearchLabel).text = "";
            mUI2DBase.GameObject.transform.FindChild(mSearchInput).GetComponent<UIInput>().value = "";
        }
    }
}
