/*
 * Drives the slot-cultivation panel: five formation slot buttons along one row, six equipment
 * cells for the selected slot, a stat panel, set-bonus rows and a center card showing the assigned
 * hero. Open builds the UI, caches widget references in a NonPersistenLogicMember, binds click
 * handlers and paints everything from PlayState.mainPlayer data. The selected slot and equipment
 * live in the static KengweiIndex and EquipmentIndex, and clicks, events and refresh methods all
 * read and write them. Game events arriving through OnEvent re-run the refresh and red-point
 * methods, and Close tears all of this down in reverse order.
 */
using System;
using System.Collections.Generic;
using NetProto;
using ProtoBuf;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// UI module with an Init/Open/Close/UnInit lifecycle; Init must run first because Open's event
    /// registration goes through the receiver that Init creates.
    /// </summary>
    class KengWeiPeiYang : BaseUI                 
    {
        /// <summary>
        /// Name passed to Create2DUI in Open to instantiate this panel.
        /// </summary>
        private string mUIName = "KengWeiPeiYang";

        /// <summary>
        /// Paths of the five slot buttons, where index i belongs to slot i+1. CutKengwei reads the
        /// slot number back from the last path segment's name after the underscore.
        /// </summary>
        private string[] mKengWeiBtn                = new string[] { "Kengwei/kengwei_1", "Kengwei/kengwei_2","Kengwei/kengwei_3", "Kengwei/kengwei_4", "Kengwei/kengwei_5" };
        /// <summary>
        /// Lock child of each slot button, in the same slot order. CutKengwei checks the clicked
        /// button's "lock" child to refuse clicks.
        /// </summary>
        private string[] mKengweilock = new string[] { "Kengwei/kengwei_1/lock", "Kengwei/kengwei_2/lock", "Kengwei/kengwei_3/lock", "Kengwei/kengwei_4/lock", "Kengwei/kengwei_5/lock" };

        /// <summary>
        /// Six equipment cells, where index i is equipment i+1. CutEquipment parses the number
        /// after the underscore in the cell name, and EquipmentObj keeps the same order.
        /// </summary>
        private string[] mEquipment = new string[] { "EquipMentUI/equipment_1", "EquipMentUI/equipment_2", "EquipMentUI/equipment_3", "EquipMentUI/equipment_4", "EquipMentUI/equipment_5", "EquipMentUI/equipment_6" };
        /// <summary>
        /// Selection marker that is reparented under the clicked slot button and zeroed to sit on
        /// it.
        /// </summary>
        private string KengweiXuznhong = "Kengwei/currentKengwei";
        /// <summary>
        /// Selection marker that is reparented under the chosen equipment cell in
        /// KengweiEquimentInit.
        /// </summary>
        private string ZhuangbeiXuzzhong = "EquipMentUI/XuanZhong";

        /// <summary>
        /// Label for the total battle power of the whole formation, refreshed on open and on
        /// BATTLEPOWCHANGE.
        /// </summary>
        private string mAllFightValue               = "Kengwei/FightValue";

        /// <summary>
        /// Level label under each slot button, in slot order, written in RefreshEquipmentUI and
        /// cleared for closed or missing slots.
        /// </summary>
        private string[] mKengWeiKwLevel            = new string[] { "Kengwei/kengwei_1/KwLevel", "Kengwei/kengwei_2/KwLevel", "Kengwei/kengwei_3/KwLevel", "Kengwei/kengwei_4/KwLevel", "Kengwei/kengwei_5/KwLevel" };
        /// <summary>
        /// UITable that lays out each slot's tier pips; RefreshJinJieSpr calls Reposition on it
        /// after toggling pips.
        /// </summary>
        private string[] mKengWeiTable              = new string[] { "Kengwei/kengwei_1/Table", "Kengwei/kengwei_2/Table", "Kengwei/kengwei_3/Table", "Kengwei/kengwei_4/Table", "Kengwei/kengwei_5/Table" };
        /// <summary>
        /// Format paths for the three pip sprites per slot; {0} takes 1, 2 or 3.
        /// </summary>
        private string[] mKengWeiTableSpr           = new string[] { "Kengwei/kengwei_1/Table/{0}", "Kengwei/kengwei_2/Table/{0}", "Kengwei/kengwei_3/Table/{0}", "Kengwei/kengwei_4/Table/{0}", "Kengwei/kengwei_5/Table/{0}" };

        /// <summary>
        /// Stat panel label paths, resolved once in Open into NonPersistenLogicMember labels and
        /// written by SetNowKengWeiShuXing.
        /// </summary>
        private string mZhanDouLi                  = "ShuXingMianBan/ZhanDouLi";
        private string mZhenWei                    = "ShuXingMianBan/ZhenWei";
        private string mLevel                      = "ShuXingMianBan/Level";
        private string mGongJi                     = "ShuXingMianBan/GongJi";
        private string mFaQiang                    = "ShuXingMianBan/FaQiang";
        private string mHuJia                      = "ShuXingMianBan/HuJia";
        private string mMoKang                     = "ShuXingMianBan/MoKang";
        private string mHP                         = "ShuXingMianBan/HP";
        private string mBaoJi                      = "ShuXingMianBan/BaoJi";
        private string mMianBaoJi                  = "ShuXingMianBan/MianBaoJi";
        private string mHuJiaChuanTou              = "ShuXingMianBan/HuJiaChuanTou";
        private string mMoFaChuanTou               = "ShuXingMianBan/MoFaChuanTou";

        /// <summary>
        /// Description labels of the 2-, 4- and 6-piece set bonus rows, written by SuitShow.
        /// </summary>
        private string TwoSuitDis                   = "EquipMentUI/SuitTwo/Explain";
        private string SuitFourDis                  = "EquipMentUI/SuitFour/Explain";
        private string SuitSixDis                   = "EquipMentUI/SuitSix/Explain";

        /// <summary>
        /// Icons of the three set bonus rows; SuitShow tints them black when inactive and white
        /// when active.
        /// </summary>
        private string towsuit                      = "EquipMentUI/SuitTwo/TaoZhuangTuBiao";
        private string foursuit                     = "EquipMentUI/SuitFour/TaoZhuangTuBiao";
        private string sixsuit                      = "EquipMentUI/SuitSix/TaoZhuangTuBiao";
        

        /// <summary>
        /// Child names looked up under buttons. "TiShi" feeds the JianTou arrays and slot dots,
        /// while "RedPoint" feeds EqRedPoint, so the names cross over.
        /// </summary>
        private string RedPoint                     = "TiShi";
        private string EqRed                        = "RedPoint";

        /// <summary>
        /// Frame child under each slot button whose icon shows the slot's tier quality.
        /// </summary>
        private string mTouXiangKuang               = "TouXiangKuang";

        /// <summary>
        /// Center card texture; its nested children hold the hero head and name.
        /// </summary>
        private string mNowChoicePinZhi             = "NowChoicePinZhi";
        private string mCenterTouXiang              = "NowChoicePinZhi/TouXiang";
        private string mCenterName                  = "NowChoicePinZhi/Name";

        /// <summary>
        /// The cultivate, equipment and formation buttons plus their dot children.
        /// </summary>
        private string mPeiyangBtn                  = "PeiyangBtn";
        private string mPeiYangbtnRedPoint          = "PeiyangBtn/Tishi";

        private string mZhuangBeiBtnBtn             = "ZhuangBeiBtn";
        /// <summary>
        /// This dot is handed to RedPointSystem's HunsiEqRedPoint in Open instead of being set
        /// here.
        /// </summary>
        private string mZhuangBeiBtnBtnRedPoint     = "ZhuangBeiBtn/Tishi";

        private string mBuZhenBtn                   = "BuZhenBtn";

        /// <summary>
        /// Tip button on the stat panel that opens KengweiAttriUI.
        /// </summary>
        private string mBaoDianTiShi                = "ShuXingMianBan/Tips";

        /// <summary>
        /// Lock objects of the five slot buttons, cleared and rebuilt on each Open.
        /// </summary>
        List<GameObject> KengweiLockList           = new List<GameObject>();
        /// <summary>
        /// Item wrappers and their info for the six equipment cells, cleared and rebuilt on each
        /// equipment refresh so they match the selected slot.
        /// </summary>
        List<AnyItemUI> AnyItemuiList              = new List<AnyItemUI>();
        List<AnyItemInfo> AnyItemInfoList           = new List<AnyItemInfo>();
        /// <summary>
        /// The six equipment cell GameObjects in cell order, filled in Open before any refresh
        /// reads them by index.
        /// </summary>
        List<GameObject> EquipmentObj              = new List<GameObject>();

        /// <summary>
        /// Public static set-activation table: slot number (1–5) → quality → flags for the 2-, 4-
        /// and 6-piece thresholds. InitSuit fills it.
        /// </summary>
        public static Dictionary<int, Dictionary<PinZhi, bool[]>> SuitActiveDic = new Dictionary<int, Dictionary<PinZhi, bool[]>>();

        /// <summary>
        /// 1-based selected slot and equipment, static so they persist between openings and are
        /// shared with every instance; event handlers overwrite them from event parameters.
        /// </summary>
        public static int KengweiIndex = 1;
        public static int EquipmentIndex = 1;

        /// <summary>
        /// Widget references and the formation type for one opening; created in Open and dropped in
        /// Close, so they are only valid while the panel is open.
        /// </summary>
        class NonPersistenLogicMember
        {
            public Transform currentClick;
            public Transform equipmentClick;

            public UILabel TwoSuitDis;
            public UILabel FourSuitDis;
            public UILabel SixSuitDis;

            public UISprite TwoSuiticon;
            public UISprite FourSuiticon;
            public UISprite SixSuiticon;
            
            public UILabel ZhanDouLiLabel;
            public UILabel AllZhanDouLiLabel;

            public UILabel ZhenWeiLabel;
            public UILabel LevelLabel;
            public UILabel GongJiLabel;
            public UILabel FaQiangLabel;
            public UILabel HuJiaLabel;
            public UILabel MoKangLabel;
            public UILabel HPLabel;
            public UILabel BaoJiLabel;
            public UILabel MianBaoJiLabel;
            public UILabel HuJiaChuanTouLabel;
            public UILabel MoFaChuanTouLabel;


            /// <summary>
            /// Formation whose battle data, heroes and power figures the panel shows; set once per
            /// Open.
            /// </summary>
            public NetProto.eFormationType mFormationType;

            /// <summary>
            /// Per-slot dot and head sprites, indexed by slot number minus one.
            /// </summary>
            public UISprite[] HsRedPoint                    = new UISprite[5];
            public UISprite[] TouXiang                        = new UISprite[5];

            /// <summary>
            /// Per-equipment dot and arrow sprites, indexed by cell number minus one;
            /// RedPointJudgeByEq shows at most one of the two per cell.
            /// </summary>
            public UISprite[] EqRedPoint                      = new UISprite[6];
            public UISprite[] JianTou                         = new UISprite[6];
            public void Destory()
            {
            }
        }

        /// <summary>
        /// Holder created in Init for state kept across openings.
        /// </summary>
        class PersistenLogicMember
        {
        }

        NonPersistenLogicMember mNonPersistenLogicMember;
        PersistenLogicMember mPersistenLogicMember;

        EventReceiver mEventReceiver;

        /// <summary>
        /// Events that must only reach OnEvent while widgets exist. Open calls this last, after
        /// NonPersistenLogicMember is filled, and Close unregisters before nulling it, so handlers
        /// never dereference a missing member.
        /// </summary>
        void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_EAT_LEVEL);
            mEventReceiver.RegisterEvent(EEventName.EN_EAT_STAR_LEVEL);
            mEventReceiver.RegisterEvent(EEventName.EN_EAT_REINFORCE_LEVEL);
            mEventReceiver.RegisterEvent(EEventName.EN_EAT_JIN_JIE_LEVEL);
            mEventReceiver.RegisterEvent(EEventName.EN_EAT_PIN_ZHI);
            mEventReceiver.RegisterEvent(EEventName.EN_EAT_SUIT);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_SET_GOODS);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            mEventReceiver.RegisterEvent(EEventName.EN_FORMATION_UPDATE);
            mEventReceiver.RegisterEvent(EEventName.En_UPDATEJINJIE);
            mEventReceiver.RegisterEvent(EEventName.ALLQIANGHUA);
            mEventReceiver.RegisterEvent(EEventName.BATTLEPOWCHANGE);
            mEventReceiver.RegisterEvent(EEventName.EN_UPDATE_FUWEN_TONGBU);
            mEventReceiver.RegisterEvent(EEventName.EN_LEVELUPREDPOINT);
        }

        /// <summary>
        /// Must mirror RegistNonPersistenEvent event for event; anything left registered would
        /// reach OnEvent after Close has nulled the widget holder.
        /// </summary>
        void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_EAT_LEVEL);
            mEventReceiver.UnregisterEvent(EEventName.EN_EAT_STAR_LEVEL);
            mEventReceiver.UnregisterEvent(EEventName.EN_EAT_REINFORCE_LEVEL);
            mEventReceiver.UnregisterEvent(EEventName.EN_EAT_JIN_JIE_LEVEL);
            mEventReceiver.UnregisterEvent(EEventName.EN_EAT_PIN_ZHI);
            mEventReceiver.UnregisterEvent(EEventName.EN_EAT_SUIT);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_SET_GOODS);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            mEventReceiver.UnregisterEvent(EEventName.EN_FORMATION_UPDATE);
            mEventReceiver.UnregisterEvent(EEventName.En_UPDATEJINJIE);
            mEventReceiver.UnregisterEvent(EEventName.ALLQIANGHUA);
            mEventReceiver.UnregisterEvent(EEventName.BATTLEPOWCHANGE);
            mEventReceiver.UnregisterEvent(EEventName.EN_UPDATE_FUWEN_TONGBU);
            mEventReceiver.UnregisterEvent(EEventName.EN_LEVELUPREDPOINT);
        }

        void RegistPersistenEvent()
        {
            
        }

        void UnRegistPersistenEvent()
        {
            
        }

        /// <summary>
        /// Creates the event receiver that routes events to OnEvent. Open and Close go through it,
        /// so they depend on Init having run and on UnInit not having cleared it.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();

            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        /// <summary>
        /// Drops the receiver; after this, Open's registration would hit a null receiver until Init
        /// runs again.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }
        /// <summary>
        /// Does nothing unless the panel is open, which makes repeated closes harmless.
        /// </summary>
        public override void Close()
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            // Restores the panels that Open hid with HideAll before this panel is destroyed.
            Singleton<UIManager>.GetSingleton().RestoreHideAll();

            // Events go off first so no handler runs between nulling the widget holder and
            // destroying the UI.
            UnRegistNonPersistenEvent();
            mNonPersistenLogicMember.Destory();
            mNonPersistenLogicMember = null;

            mUI2DBase.Hide();

            UIManager.GetSingleton().Destory2DUI(mUI2DBase);
            mUI2DBase = null;
            mState = UIModulesState.close;

            // Releases the back-button handler and the red-point object that Open registered,
            // keeping Open and Close symmetric.
            NewUIModulesManager.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<HunsiEqRedPoint>().UnRegisterGameObject();
            //界面关闭后，回调到其他界面中
            ClosePost("");
        }

        //事件响应
        bool OnEvent(Event evt)
        {
            // Dispatches refresh work by event name; every path returns false.
            EEventName eName = evt.GetName();
            switch (eName)
            {
                case EEventName.EN_EAT_LEVEL:
                    // Takes the slot and equipment from the event parameters and repaints the
                    // equipment row and the stats for that slot.
                    KengweiIndex = (int)evt.GetParam("kengweiIndex");
                    EquipmentIndex = (int)evt.GetParam("equipmentIndex");
                    if (KengweiIndex != (int)evt.GetParam("kengweiIndex"))
                    {
                        break;
                    }
                    RefreshEquipmentUI();
                    SetNowKengWeiShuXing(KengweiIndex);
                    break;
                // Upgrades that change slot or equipment data adopt the event's slot and equipment
                // indices before repainting, so the view follows the item that changed.
                case EEventName.EN_EAT_STAR_LEVEL:
                case EEventName.EN_EAT_REINFORCE_LEVEL:
                case EEventName.En_UPDATEJINJIE:
                case EEventName.EN_EAT_JIN_JIE_LEVEL:
                case EEventName.EN_EAT_PIN_ZHI:
                    KengweiIndex = (int)evt.GetParam("kengweiIndex");
                    EquipmentIndex = (int)evt.GetParam("equipmentIndex");
                    RefreshEquipmentUI();
                    SetNowKengWeiShuXing(KengweiIndex);
                    break;
                // Currency and inventory changes only affect whether upgrades are affordable, so
                // only the dots are re-evaluated.
                case EEventName.EN_MAINPLAYER_JINBI_UPDATE:
                    RedPointJudgeByEq(KengweiIndex);
                    RedPointJudgeByHs();
                    break;
                case EEventName.EN_MAINPLAYER_SET_GOODS:
                case EEventName.EN_MAINPLAYER_ADD_GOODS:
                case EEventName.EN_MAINPLAYER_REMOVE_GOODS:
                    RedPointJudgeByEq(KengweiIndex);
                    RedPointJudgeByHs();
                    break;
                case EEventName.EN_FORMATION_UPDATE:
                    // Events without a "Type" parameter are ignored.
                    if(evt.GetParam("Type")==null)
                        break;
                    //这条事件只有布阵界面会发执行用来刷新布阵信息，需要刷新上下两排界面信息
                    RefreshEquipmentUI();
                    SetNowKengWeiShuXing(KengweiIndex);
                    break;
                // Bulk reinforcement changes both the data and the upgrade options, so this case
                // repaints and re-evaluates dots.
                case EEventName.ALLQIANGHUA:
                    RefreshEquipmentUI();
                    SetNowKengWeiShuXing(KengweiIndex);
                    RedPointJudgeByEq(KengweiIndex);
                    RedPointJudgeByHs();
                    break;
                case EEventName.EN_UPDATE_FUWEN_TONGBU:
                    // Rune sync changes stats only: the slot index is updated and the stat panel
                    // redrawn, and the equipment row is left as is.
                    KengweiIndex = (int) evt.GetParam("kengweiIndex");
                    SetNowKengWeiShuXing(KengweiIndex);
                    break;

                case EEventName.BATTLEPOWCHANGE:
                    // Only the formation-wide total is rewritten here; the per-slot power label
                    // changes only through SetNowKengWeiShuXing.
                    mNonPersistenLogicMember.AllZhanDouLiLabel.text = CommonUtils.GetTotalBattleEfftByType(mNonPersistenLogicMember.mFormationType).ToString();
                    break;

                case EEventName.EN_LEVELUPREDPOINT:
                    RefreshEquipmentUI();
                    break;

                    
            }
            return false;
        }
     
        public override void Update(float deltaTime)
        {
 
        }

        /// <summary>
        /// Builds and paints the panel for slot kengweiID (1-based) of the eFormation formation; a
        /// second call while already open does nothing.
        /// </summary>
        public void Open(int kengweiID, NetProto.eFormationType eFormation)
        {
            if (mState == UIModulesState.open)
                return;

            mNonPersistenLogicMember = new NonPersistenLogicMember();


            // Every widget lookup below goes through this freshly created UI, so this must come
            // before them.
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

            mUI2DBase.Show("");
            // Hides every other 2D UI except this one; Close reverses it with RestoreHideAll.
            Singleton<UIManager>.GetSingleton().HideAll(new UI2DBase[] { mUI2DBase });

            // The top bar's back button closes this panel; the label comes from string 100668 of
            // Code.txt.
            NewUIModulesManager.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(OnClickClose, StrTable.getStr(100668u, "Code.txt"));
            // State becomes open before the widgets are bound, so the guard above also blocks
            // re-entry during the rest of this method.
            mState = UIModulesState.open;

           


            mNonPersistenLogicMember.mFormationType = eFormation;

            // EmBattles is indexed by the numeric formation type. The talent bonus from this
            // formation's chosen star entry is set before SetNowKengWeiShuXing runs further down.
            EmBattleInfo emBattle            = PlayState.mainPlayer.mCompleteMember.EmBattles[(int)eFormation];
            WuJiang.SetTianFuJiaChengAttr(PlayState.mainPlayer.Attribute.mMsgStarList[emBattle.mTianFuIndex].inborn_add_hero_attr);
            // Selected slot comes from the caller; EquipmentIndex keeps whatever value it held
            // from earlier use, and defaults to 1.
            KengweiIndex                    = kengweiID;
            mNonPersistenLogicMember.currentClick             = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, KengweiXuznhong);

            mNonPersistenLogicMember.equipmentClick           = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, ZhuangbeiXuzzhong);

            mNonPersistenLogicMember.TwoSuitDis               = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, TwoSuitDis).GetComponent<UILabel>();
            mNonPersistenLogicMember.FourSuitDis              = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, SuitFourDis).GetComponent<UILabel>();
            mNonPersistenLogicMember.SixSuitDis               = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, SuitSixDis).GetComponent<UILabel>();


            mNonPersistenLogicMember.TwoSuiticon              = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, towsuit).GetComponent<UISprite>();
            mNonPersistenLogicMember.FourSuiticon             = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, foursuit).GetComponent<UISprite>();
            mNonPersistenLogicMember.SixSuiticon              = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, sixsuit).GetComponent<UISprite>();
                      
            


            mNonPersistenLogicMember.AllZhanDouLiLabel        = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mAllFightValue).GetComponent<UILabel>();

            mNonPersistenLogicMember.ZhanDouLiLabel           = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZhanDouLi).GetComponent<UILabel>();
            mNonPersistenLogicMember.ZhenWeiLabel             = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZhenWei).GetComponent<UILabel>();
            mNonPersistenLogicMember.LevelLabel               = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLevel).GetComponent<UILabel>();
            mNonPersistenLogicMember.GongJiLabel              = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mGongJi).GetComponent<UILabel>();
            mNonPersistenLogicMember.FaQiangLabel             = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mFaQiang).GetComponent<UILabel>();
            mNonPersistenLogicMember.HuJiaLabel               = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mHuJia).GetComponent<UILabel>();
            mNonPersistenLogicMember.MoKangLabel              = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mMoKang).GetComponent<UILabel>();
            mNonPersistenLogicMember.HPLabel                  = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mHP).GetComponent<UILabel>();
            mNonPersistenLogicMember.BaoJiLabel               = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoJi).GetComponent<UILabel>();
            mNonPersistenLogicMember.MianBaoJiLabel           = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mMianBaoJi).GetComponent<UILabel>();
            mNonPersistenLogicMember.HuJiaChuanTouLabel       = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mHuJiaChuanTou).GetComponent<UILabel>();
            mNonPersistenLogicMember.MoFaChuanTouLabel        = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mMoFaChuanTou).GetComponent<UILabel>();

            // Total power of the whole formation, independent of the selected slot.
            mNonPersistenLogicMember.AllZhanDouLiLabel.text = CommonUtils.GetTotalBattleEfftByType(mNonPersistenLogicMember.mFormationType).ToString(); 

            int i;

            // Lists are cleared first because they are instance fields that outlive Close and
            // would otherwise grow on each Open.
            KengweiLockList.Clear();
            for (i = 0; i < mKengWeiBtn.Length; i++)
            {
                KengweiLockList.Add(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKengweilock[i]).gameObject);                             
            }

            //切换装备
            EquipmentObj.Clear();
            // EquipmentObj must be filled before RefreshEquipmentUI and KengweiEquimentInit index
            // into it. Each cell also gets CutEquipment as its click handler.
            for (i = 0; i < mEquipment.Length; i++)
            {
                EquipmentObj.Add(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mEquipment[i]).gameObject);
                UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mEquipment[i]).gameObject, 0, new UIEventListener.VoidDelegate[] { CutEquipment });

                // EqRedPoint takes the "RedPoint" child and JianTou takes the "TiShi" child of the
                // same cell.
                mNonPersistenLogicMember.EqRedPoint[i]        = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mEquipment[i]).transform.FindChild(EqRed).GetComponent<UISprite>();
                mNonPersistenLogicMember.JianTou[i]           = EquipmentObj[i].transform.FindChild(RedPoint).GetComponent<UISprite>();
            }

            for (i = 0; i < mKengWeiBtn.Length; i++)
            {
                // TouXiang holds the slot button's own sprite, which later shows either the hero
                // head or a lock icon.
                mNonPersistenLogicMember.HsRedPoint[i]        = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKengWeiBtn[i]).FindChild(RedPoint).GetComponent<UISprite>();
                UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKengWeiBtn[i]).gameObject, 0, new UIEventListener.VoidDelegate[] { CutKengwei });

                mNonPersistenLogicMember.TouXiang[i]          = mUI2DBase.GameObject.transform.FindChild(mKengWeiBtn[i]).GetComponent<UISprite>();
            }
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZhuangBeiBtnBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { EquipmentOnClick });
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBuZhenBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { BuZhenOnClick });
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPeiyangBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { PeiYangOnClick });
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoDianTiShi).gameObject, 1, new UIEventListener.VoidDelegate[] { mBaoDianTiShiOnClick });
            // Paints every slot and the equipment row for KengweiIndex. KengweiEquimentInit then
            // rebuilds the equipment items again and also positions both selection markers.
            RefreshEquipmentUI();

            //布阵设置哪个阵位的数据
            KengweiEquimentInit(KengweiIndex, EquipmentIndex);
            // Stats, the center card and the set rows depend on KengweiIndex and the formation
            // type set above.
            SetNowKengWeiShuXing(KengweiIndex);

            SetCenterCardAndHero(KengweiIndex);

            SuitShow();
            // Rebuilds the shared set-activation table from the current data on every open.
            InitSuit();
            
            // Dots are evaluated once here; afterwards only events and slot clicks update them.
            RedPointJudgeByHs();
            RedPointJudgeByEq(KengweiIndex);

            RegistNonPersistenEvent();
            //红点注册需要打开以后注册，以防止界面提前打开，导致部分红点没有注册到
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<HunsiEqRedPoint>().RegisterGameObject(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZhuangBeiBtnBtnRedPoint).gameObject);

            // Completes the open step in the base class.
            OpenPost();
        }

        //关闭回调处理
        void OnClickClose(GameObject go)
        {
            // Back-button handler; Close is idempotent, so repeated presses are harmless.
            Close();
        }


        /// <summary>
        /// Click handler for a slot button. Locked or closed slots are ignored, and an existing
        /// slot becomes the selection. A slot without data shows its unlock requirements instead.
        /// </summary>
        void CutKengwei(GameObject obj)
        {
            if (obj.transform.FindChild("lock").gameObject.activeSelf)
                return;

            // Slot number is the text after the underscore in the button name, e.g. "kengwei_3"
            // gives 3.
            int clickIndex = int.Parse(obj.name.Substring(obj.name.IndexOf("_") + 1));
            // mCloseKengWeiIndex is indexed by the 1-based slot. A closed slot ignores clicks
            // and keeps the current selection.
            if (HunSiCaoZuo.mCloseKengWeiIndex[clickIndex] == true)
            {
                return;
            }
            // The slot number doubles as the formation job enum value; a null result means the
            // slot is not unlocked yet.
            if (PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)clickIndex) != null)
            {
                KengweiIndex = clickIndex;
                UISoundManager.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._force);
                // Moves the selection marker onto the clicked button and snaps it to the button's
                // origin.
                mNonPersistenLogicMember.currentClick.parent = obj.transform;
                mNonPersistenLogicMember.currentClick.localPosition = Vector3.zero;


                RefreshEquipmentUI();

                // Tells other listeners that the selected slot changed, sending the new slot with
                // the current equipment index.
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REFERESH_EQUIPMENT);
                evt.AddParam("kengweiIndex", KengweiIndex);
                evt.AddParam("equipmentIndex", EquipmentIndex);
                Singleton<EventManager>.GetSingleton().PostEvent(evt);

                SetNowKengWeiShuXing(KengweiIndex);
                SetCenterCardAndHero(KengweiIndex);
            }
            else
            {
                // The three open-requirement lists are zero-based by slot, hence clickIndex - 1.
                // They are passed to KengweiOpenTiaojian in the order tier, level, count, which
                // differs from the order they are fetched in.
                List<int> roleID                        = Singleton<GlobalSetup>.GetSingleton().GetHsOpen(1);//等级
                List<int> star                          = Singleton<GlobalSetup>.GetSingleton().GetHsOpen(2);//武将星级数目
                List<int> starLevel                     = Singleton<GlobalSetup>.GetSingleton().GetHsOpen(3);//武将星级的阶数
                string reach = CommonUtils.KengweiOpenTiaojian(starLevel[clickIndex - 1], roleID[clickIndex - 1], star[clickIndex - 1]);
                CommonUtils.SortMessageTips(reach);

            }
            // Runs on both branches, so the equipment dots always reflect KengweiIndex, which
            // stays unchanged when the click was refused.
            RedPointJudgeByEq(KengweiIndex);

        }

        /// <summary>
        /// Fills anyiteminfo for equipment cell i (0-based) of the given slot and writes that
        /// cell's level and stars. If the slot is null, nothing is written and the info keeps its
        /// defaults.
        /// </summary>
        void RefreshEquipmentExThree(KengWeiInfo kengwei, int i, AnyItemInfo anyiteminfo)
        {
            if (kengwei != null)
            {

                // A slot with no equipment list shows starter equipment: the configured initial
                // item, at white quality, level 1 and with no stars. The lookup uses the static
                // KengweiIndex, not the kengwei argument.
                if (kengwei.Equipments.Length == 0)
                {
                    string equipid = Singleton<KengWeiEquipmentMgr>.GetSingleton().GetHsInitEquipment(KengweiIndex, 1, i + 1);

                    anyiteminfo.mID               = equipid;
                    anyiteminfo.mPinZhi           = NetProto.PinZhi.White;
                    anyiteminfo.mOnClick          = CutEquipment;
                    anyiteminfo.mDefaultOnPressEnable = false;
                    anyiteminfo.Icon[0]           = Singleton<KengWeiEquipmentMgr>.GetSingleton().GetKengWeiEquipmentInfo(equipid).tuji;
                    anyiteminfo.Icon[1]           = Singleton<KengWeiEquipmentMgr>.GetSingleton().GetKengWeiEquipmentInfo(equipid).tubiao;

                    EquipmentObj[i].transform.FindChild("DengJi").GetComponent<UILabel>().text = "LV." + 1;

                    for (int n = 0; n < EquipmentObj[i].transform.FindChild("Star").childCount; n++)
                    {
                        EquipmentObj[i].transform.FindChild("Star").GetChild(n).gameObject.SetActive(false);
                    }
                }
                else
                {
                    anyiteminfo.mID               = kengwei.Equipments[i].id;
                    anyiteminfo.mPinZhi           = kengwei.Equipments[i].pinzhi;
                    anyiteminfo.mOnClick          = CutEquipment;
                    anyiteminfo.mDefaultOnPressEnable = false;
                    anyiteminfo.Icon[0]           = Singleton<KengWeiEquipmentMgr>.GetSingleton().GetKengWeiEquipmentInfo(kengwei.Equipments[i].id).tuji;
                    anyiteminfo.Icon[1]           = Singleton<KengWeiEquipmentMgr>.GetSingleton().GetKengWeiEquipmentInfo(kengwei.Equipments[i].id).tubiao;

                    EquipmentObj[i].transform.FindChild("DengJi").GetComponent<UILabel>().text = "LV." + kengwei.Equipments[i].level;

                    // Star child n is shown when star_level is greater than n. With star_level 3
                    // and five star children, children 0–2 show and 3–4 hide.
                    for (int n = 0; n < EquipmentObj[i].transform.FindChild("Star").childCount; n++)
                    {
                        if (kengwei.Equipments[i].star_level > n)
                        {
                            EquipmentObj[i].transform.FindChild("Star").GetChild(n).gameObject.SetActive(true);
                        }
                        else
                        {
                            EquipmentObj[i].transform.FindChild("Star").GetChild(n).gameObject.SetActive(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Repaints all five slot buttons and the center hero for KengweiIndex, then rebuilds the
        /// six equipment items and refreshes the set rows. Event handlers and slot clicks call this
        /// to bring everything back in line with player data.
        /// </summary>
        void RefreshEquipmentUI()
        {
            for (int i = 0; i < mKengWeiBtn.Length; i++)
            {
                // Slot i+1 as a formation job; null means the slot is not unlocked.
                KengWeiInfo kengWeiInfo2    = PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)(i+1));

                // Pips are updated for every slot, including locked and closed ones, so their
                // visibility is always reset.
                RefreshJinJieSpr(i+1);

                if (kengWeiInfo2 != null)
                {
                    // mCloseKengWeiIndex is indexed by the 1-based slot, like in CutKengwei.
                    if (HunSiCaoZuo.mCloseKengWeiIndex[i + 1] != true)
                    {
                        // mEmWuJiang is indexed by slot number and holds a hero id, where 0 means
                        // empty. For an empty slot the head sprite is left as it was.
                        uint playerEmbattleHero = (uint)PlayState.mainPlayer.mCompleteMember.EmBattles[(int)mNonPersistenLogicMember.mFormationType].mEmWuJiang[i + 1];
                        if (playerEmbattleHero != 0)
                        {
                            CommonUtils.SetPlayerBigHeadSprite(mNonPersistenLogicMember.TouXiang[i], playerEmbattleHero);
                        }

                        // The frame colour follows the quality type of the slot's current tier
                        // entry.
                        KengWeiJinJie kengweijinjiebook = Singleton<KengWeiJinJieMrg>.GetSingleton().GetKengWeiJinJieInfo(kengWeiInfo2.mJinJieLevel);
                        string sprname                  = AnyItemUI.GetPinJieSpriteName((NetProto.PinZhi)kengweijinjiebook.colortype);
                        CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(mKengWeiBtn[i] + "/" + mTouXiangKuang).GetComponent<UISprite>(), AnyItemUI.GetPinJieAltasName((NetProto.PinZhi)kengweijinjiebook.colortype), sprname);

                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mKengWeiKwLevel[i]).text = string.Format("Lv.{0}", kengWeiInfo2.mLevel);
                    }
                    else
                    {
                        // Closed and missing slots look the same: a fixed frame, a lock icon and
                        // no level text.
                        CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(mKengWeiBtn[i] + "/" + mTouXiangKuang).GetComponent<UISprite>(), "TY_pinzhikuang06");
                        CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mKengWeiBtn[i]), "JiChuTuBiao3", "MW_suo");
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mKengWeiKwLevel[i]).text = "";
                    }
                    
                }
                else
                {
                    CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(mKengWeiBtn[i] + "/" + mTouXiangKuang).GetComponent<UISprite>(), "TY_pinzhikuang06");
                    CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mKengWeiBtn[i]), "JiChuTuBiao3", "MW_suo");
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mKengWeiKwLevel[i]).text = "";
                }
            }

            // Center card content for the selected slot. GetEmBattle reads the same formation data
            // that EmBattles[(int)type] reads elsewhere.
            KengWeiInfo kengwei                     = PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)KengweiIndex);
            int currWujiang                         = PlayState.mainPlayer.GetEmBattle(mNonPersistenLogicMember.mFormationType).mEmWuJiang[KengweiIndex];
            if (currWujiang != 0)
            {
                // Head sprite name pads the hero id to two digits: 7 becomes "HK_07", while 123
                // stays "HK_123".
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mCenterTouXiang),"HeadIcon2", string.Format("HK_{0:D2}", currWujiang));
                WuJiangPropertyCfg cfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)currWujiang);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mCenterName).text = CommonUtils.QualityTextColor(cfg.strName, cfg.mPinZhi);
            }
            else
            {
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mCenterTouXiang), "JiChuTuBiao3", "MW_suo");
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mCenterName).text = "";
            }

            // Item wrappers are rebuilt from scratch so the cells show the selected slot's
            // equipment.
            AnyItemuiList.Clear();
            AnyItemInfoList.Clear();
            for (int i = 0; i < mEquipment.Length; i++)
            {
                AnyItemInfo anyiteminfo2 = new AnyItemInfo();

                RefreshEquipmentExThree(kengwei, i, anyiteminfo2);
                AnyItemInfoList.Add(anyiteminfo2);
                AnyItemUI anyuiitem = new AnyItemUI(this, EquipmentObj[i], anyiteminfo2);
                AnyItemuiList.Add(anyuiitem);
            }

            SuitShow();
        }
       


        /// <summary>
        /// Fills the 2-, 4- and 6-piece rows for the selected slot. All three icons start black.
        /// For each row, the highest quality index whose piece count reaches the threshold lights
        /// the icon and writes its description with that quality's colouring.
        /// </summary>
        void SuitShow()
        {
            // Icon names indexed by quality index; 0 and 1 are unused because the loops below stop
            // above 1.
            string[] foursuiticonName = new string[] { "", "", "HSZB_taozhuang_1", "HSZB_taozhuang_2", "HSZB_taozhuang_3", "HSZB_taozhuang_4" };
            KengWeiInfo kengwei                     = PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)KengweiIndex);
            mNonPersistenLogicMember.TwoSuiticon.color        = new Color(0.0f, 0.0f, 0.0f, 1f);
            mNonPersistenLogicMember.FourSuiticon.color       = new Color(0.0f, 0.0f, 0.0f, 1f);
            mNonPersistenLogicMember.SixSuiticon.color        = new Color(0.0f, 0.0f, 0.0f, 1f);
            // Walks quality indices downward from the top of Suit to 2. A non-qualifying index
            // writes its text in grey and the next lower index overwrites it. With Suit =
            // {0,0,3,1,0,0}, indices 5, 4 and 3 write grey text, then index 2 (count 3 ≥ 2) wins
            // with icon "HSZB_taozhuang_1".
            for (int i = kengwei.Suit.Length - 1; i > 1; i--)
            {
                string tempstring       = "";
                if (kengwei.Suit[i] >= 2)
                {
                    tempstring = "";
                    // The skill name is wrapped in an NGUI colour tag that ends at "[-]".
                    tempstring = "[FDB50B]" + Singleton<EquipmentSuitMgr>.GetSingleton().GetEquipmentSuitInfo(i).twoSkillName + "  ：[-]";
                    mNonPersistenLogicMember.TwoSuitDis.text = tempstring + CommonUtils.TianFuTextColor(Singleton<EquipmentSuitMgr>.GetSingleton().GetEquipmentSuitInfo(i).twodisvalue, (uint)i);
                    mNonPersistenLogicMember.TwoSuiticon.color = new Color(1.0f, 1.0f, 1.0f, 1f);
                    mNonPersistenLogicMember.TwoSuiticon.spriteName = foursuiticonName[i];
                    break;
                }
                tempstring              = "";
                tempstring              = "[FDB50B]" + Singleton<EquipmentSuitMgr>.GetSingleton().GetEquipmentSuitInfo(i).twoSkillName + "  ：[-]";//套装2件
                mNonPersistenLogicMember.TwoSuitDis.text  = tempstring + CommonUtils.ColorText(Singleton<EquipmentSuitMgr>.GetSingleton().GetEquipmentSuitInfo(i).twodisvalue, CommonUtils.Color.grey);

            }

            // Same walk with a threshold of 4. If no index qualifies, the row ends showing index
            // 2's set in grey with a black icon.
            for (int i = kengwei.Suit.Length - 1; i > 1; i--)
            {
                string tempstring       = "";
                if (kengwei.Suit[i] >= 4)
                {
                    tempstring  = "";
                    tempstring  = "[FDB50B]" + Singleton<EquipmentSuitMgr>.GetSingleton().GetEquipmentSuitInfo(i).fourSkillName + "  ：[-]";
                    mNonPersistenLogicMember.FourSuitDis.text = tempstring + CommonUtils.TianFuTextColor(Singleton<EquipmentSuitMgr>.GetSingleton().GetEquipmentSuitInfo(i).fourdisvalue, (uint)i);
                    mNonPersistenLogicMember.FourSuiticon.color = new Color(1.0f, 1.0f, 1.0f, 1f);
                    mNonPersistenLogicMember.FourSuiticon.spriteName = foursuiticonName[i];
                    break;
                }
                tempstring              = "";
                tempstring              = "[FDB50B]" + Singleton<EquipmentSuitMgr>.GetSingleton().GetEquipmentSuitInfo(i).fourSkillName + "  ：[-]";//套装4件
                mNonPersistenLogicMember.FourSuitDis.text = tempstring + CommonUtils.ColorText(Singleton<EquipmentSuitMgr>.GetSingleton().GetEquipmentSuitInfo(i).fourdisvalue, CommonUtils.Color.grey);
            }

            // Same walk with a threshold of 6.
            for (int i = kengwei.Suit.Length - 1; i > 1; i--)
            {
                string tempstring       = "";
                if (kengwei.Suit[i] >= 6)
                {
                    tempstring  = "";
                    tempstring  = "[FDB50B]" + Singleton<EquipmentSuitMgr>.GetSingleton().GetEquipmentSuitInfo(i).sixSkillName + "  ：[-]";
                    mNonPersistenLogicMember.SixSuitDis.text = tempstring + CommonUtils.TianFuTextColor(Singleton<EquipmentSuitMgr>.GetSingleton().GetEquipmentSuitInfo(i).sixdisvalue, (uint)i);
                    mNonPersistenLogicMember.SixSuiticon.color = new Color(1.0f, 1.0f, 1.0f, 1f);
                    mNonPersistenLogicMember.SixSuiticon.spriteName = foursuiticonName[i];
                    break;
                }
                tempstring              = "";
                tempstring              = "[FDB50B]" + Singleton<EquipmentSuitMgr>.GetSingleton().GetEquipmentSuitInfo(i).sixSkillName + "  ：[-]";//套装6件
                mNonPersistenLogicMember.SixSuitDis.text = tempstring + CommonUtils.ColorText(Singleton<EquipmentSuitMgr>.GetSingleton().GetEquipmentSuitInfo(i).sixdisvalue, CommonUtils.Color.grey);
            }
        }

        /// <summary>
        /// Opening-time variant of the slot and equipment painting. It also places the slot marker
        /// on the selected button and the equipment marker on cell equimentIndex (1-based). Open
        /// calls it right after RefreshEquipmentUI.
        /// </summary>
        void KengweiEquimentInit(int kengweiIndex, int equimentIndex)//布阵设置哪个阵位的数据
        {
            for (int i = 0; i < mKengWeiBtn.Length; i++)
            {
                KengWeiInfo kengWeiInfo2        = PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)(i + 1));
                if (kengWeiInfo2 != null)
                {
                    // Unlike RefreshEquipmentUI, this loop leaves the level labels and the tier
                    // pips alone.
                    if (HunSiCaoZuo.mCloseKengWeiIndex[i + 1] != true)
                    {
                        uint playerEmbattleHero = (uint)PlayState.mainPlayer.mCompleteMember.EmBattles[(int)mNonPersistenLogicMember.mFormationType].mEmWuJiang[i + 1];
                        if (playerEmbattleHero != 0)
                        {
                            CommonUtils.SetPlayerBigHeadSprite(mNonPersistenLogicMember.TouXiang[i], playerEmbattleHero);
                        }

                        KengWeiJinJie kengweijinjiebook = Singleton<KengWeiJinJieMrg>.GetSingleton().GetKengWeiJinJieInfo(kengWeiInfo2.mJinJieLevel);
                        string sprname                  = AnyItemUI.GetPinJieSpriteName((NetProto.PinZhi)kengweijinjiebook.colortype);
                        CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(mKengWeiBtn[i] + "/" + mTouXiangKuang).GetComponent<UISprite>(), AnyItemUI.GetPinJieAltasName((NetProto.PinZhi)kengweijinjiebook.colortype), sprname);
                        
                    }
                    else
                    {
                        CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(mKengWeiBtn[i] + "/" + mTouXiangKuang).GetComponent<UISprite>(), "TY_pinzhikuang06");
                        CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mKengWeiBtn[i]), "JiChuTuBiao3", "MW_suo");
                    }
                    
                }
                else
                {
                    CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(mKengWeiBtn[i] + "/" + mTouXiangKuang).GetComponent<UISprite>(), "TY_pinzhikuang06");
                    CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mKengWeiBtn[i]), "JiChuTuBiao3", "MW_suo");
                }
            }

            KengWeiInfo kengWeiInfo         = PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)kengweiIndex);

            if (kengWeiInfo != null)
            {
                // Marker position uses the static KengweiIndex; Open passes that same value as
                // kengweiIndex, so the two agree on that path.
                mNonPersistenLogicMember.currentClick.parent                  = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKengWeiBtn[KengweiIndex - 1]);
                mNonPersistenLogicMember.currentClick.localPosition           = Vector3.zero;
            }

            AnyItemuiList.Clear();
            AnyItemInfoList.Clear();
            for (int i = 0; i < mEquipment.Length; i++)
            {
                AnyItemInfo anyiteminfo2            = new AnyItemInfo();
 
                // The empty-list and per-item branches match RefreshEquipmentExThree, but here the
                // item wrapper is built inside each branch.
                if (kengWeiInfo.Equipments.Length == 0)
                {

                    string equipid = Singleton<KengWeiEquipmentMgr>.GetSingleton().GetHsInitEquipment(KengweiIndex, 1, i + 1);

                    anyiteminfo2.mID        = equipid;
                    anyiteminfo2.mPinZhi    = NetProto.PinZhi.White;
                    anyiteminfo2.mOnClick   = CutEquipment;
                    anyiteminfo2.mDefaultOnPressEnable = false;
                    anyiteminfo2.Icon[0]    = Singleton<KengWeiEquipmentMgr>.GetSingleton().GetKengWeiEquipmentInfo(equipid).tuji;
                    anyiteminfo2.Icon[1]    = Singleton<KengWeiEquipmentMgr>.GetSingleton().GetKengWeiEquipmentInfo(equipid).tubiao;

                    AnyItemInfoList.Add(anyiteminfo2);
                    AnyItemUI anyuiitem = new AnyItemUI(this, EquipmentObj[i], anyiteminfo2);
                    AnyItemuiList.Add(anyuiitem);
                    EquipmentObj[i].transform.FindChild("DengJi").GetComponent<UILabel>().text = "LV." + 1;
                    for (int n = 0; n < EquipmentObj[i].transform.FindChild("Star").childCount; n++)
                    {
                        EquipmentObj[i].transform.FindChild("Star").GetChild(n).gameObject.SetActive(false);
                    }
                }
                else
                {
                    anyiteminfo2.mID                = kengWeiInfo.Equipments[i].id;
                    anyiteminfo2.mPinZhi            = kengWeiInfo.Equipments[i].pinzhi;
                    anyiteminfo2.mOnClick           = CutEquipment;
                    anyiteminfo2.mDefaultOnPressEnable = false;
                    anyiteminfo2.Icon[0]            = Singleton<KengWeiEquipmentMgr>.GetSingleton().GetKengWeiEquipmentInfo(kengWeiInfo.Equipments[i].id).tuji;
                    anyiteminfo2.Icon[1]            = Singleton<KengWeiEquipmentMgr>.GetSingleton().GetKengWeiEquipmentInfo(kengWeiInfo.Equipments[i].id).tubiao;

                    AnyItemInfoList.Add(anyiteminfo2);
                    AnyItemUI anyuiitem        = new AnyItemUI(this, EquipmentObj[i], anyiteminfo2);
                    AnyItemuiList.Add(anyuiitem);
                    EquipmentObj[i].transform.FindChild("DengJi").GetComponent<UILabel>().text = "LV." + kengWeiInfo.Equipments[i].level;
                    for (int n = 0; n < EquipmentObj[i].transform.FindChild("Star").childCount; n++)
                    {
                        if (kengWeiInfo.Equipments[i].star_level > n)
                        {
                            EquipmentObj[i].transform.FindChild("Star").GetChild(n).gameObject.SetActive(true);
                        }
                        else
                        {
                            EquipmentObj[i].transform.FindChild("Star").GetChild(n).gameObject.SetActive(false);
                        }
                    }
                }
            }
                // equimentIndex is 1-based, so 1 puts the marker on the first cell.
                mNonPersistenLogicMember.equipmentClick.parent   = EquipmentObj[equimentIndex - 1].transform;
            mNonPersistenLogicMember.equipmentClick.localPosition        = Vector3.zero;
            
        }

        /// <summary>
        /// Rebuilds the static SuitActiveDic for slots 1–5 from each slot's Suit counts. It stops
        /// at the first slot without data, so that slot and any later ones get no entry.
        /// </summary>
        void InitSuit()
        {
            int HsCount     = 5;

            SuitActiveDic.Clear();

            for (int n = 1; n <= HsCount; n++)
            {
                Dictionary<PinZhi, bool[]> temdict = new Dictionary<PinZhi, bool[]>();
                KengWeiInfo TempkengWeiInfo        = PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)n);
                if (TempkengWeiInfo == null)
                {
                    // return, not continue: slots after a missing one are skipped too, while
                    // earlier slots keep their entries.
                    return;
                }

                // Unlike SuitShow, this covers quality index 1 as well; each quality gets three
                // flags, all false to start.
                for (int k = TempkengWeiInfo.Suit.Length - 1; k >= 1; k--)
                {
                    bool[] temArr = new bool[3] { false, false, false };
                    temdict.Add((PinZhi)k, temArr);
                }
                SuitActiveDic[n] = temdict;

                // Flags are cumulative thresholds. A count of 5 at quality 3 sets [true, true,
                // false] for 2, 4 and 6 pieces.
                for (int i = TempkengWeiInfo.Suit.Length - 1; i >= 1; i--)
                {
                    if (TempkengWeiInfo.Suit[i] >= 2)
                    {
                        SuitActiveDic[n][(PinZhi)i][0] = true;
                    }
                    if (TempkengWeiInfo.Suit[i] >= 4)
                    {
                        SuitActiveDic[n][(PinZhi)i][1] = true;
                    }
                    if (TempkengWeiInfo.Suit[i] >= 6)
                    {
                        SuitActiveDic[n][(PinZhi)i][2] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the per-slot power, the slot title built from format string 100669, and the slot
        /// level. kengweiIndex is passed by ref but not changed here.
        /// </summary>
        private void KengWeiSetExOne(ref int kengweiIndex, KengWeiInfo mkengwei)
        {

            mNonPersistenLogicMember.ZhanDouLiLabel.text = CommonUtils.GetBattleEfftByTypeAndKengWei(mNonPersistenLogicMember.mFormationType, (NetProto.eFormationJob)kengweiIndex).ToString();
            mNonPersistenLogicMember.ZhenWeiLabel.text   = string.Format(StrTable.getStr(100669u, "Code.txt"), kengweiIndex.ToString());

            mNonPersistenLogicMember.LevelLabel.text     = "LV." + mkengwei.mLevel;
        }

        /// <summary>
        /// Stat panel values when a hero stands in the slot. Each main stat is base × (1 + ratio /
        /// 10000) + flat extra. Base 1000, ratio 2500 and extra 50 give 1000 × 1.25 + 50 = "1300",
        /// with F0 dropping decimals.
        /// </summary>
        private void KengWeiSetExTwo(WuJiangInfo wujianginfo, KengWeiInfo mkengwei)
        {
            mNonPersistenLogicMember.GongJiLabel.text          = ((WuJiang.CalculateAttackPower(false, wujianginfo, mkengwei, mkengwei.mJinJieLevel)
                                                               * (1 + WuJiang.CalculateAttackIncRatio(wujianginfo, mkengwei) / 10000.0f))
                                                               + WuJiang.CalculateAttackPower(true, wujianginfo, mkengwei, mkengwei.mJinJieLevel)).ToString("F0");

            mNonPersistenLogicMember.FaQiangLabel.text         = ((WuJiang.CalculateMagicPower(false, wujianginfo, mkengwei, mkengwei.mJinJieLevel)
                                                               * (1 + WuJiang.CalculateMagicIncRatio(wujianginfo, mkengwei) / 10000.0f))
                                                               + WuJiang.CalculateMagicPower(true, wujianginfo, mkengwei, mkengwei.mJinJieLevel)).ToString("F0");

            mNonPersistenLogicMember.HuJiaLabel.text           = ((WuJiang.CalculateDefense(false, wujianginfo, mkengwei, mkengwei.mJinJieLevel)
                                                               * (1 + WuJiang.CalculateDefenseIncRatio(wujianginfo, mkengwei) / 10000.0f))
                                                               + WuJiang.CalculateDefense(true, wujianginfo, mkengwei, mkengwei.mJinJieLevel)).ToString("F0");

            mNonPersistenLogicMember.MoKangLabel.text          = ((WuJiang.CalculateMagicDefense(false, wujianginfo, mkengwei, mkengwei.mJinJieLevel)
                                                               * (1 + WuJiang.CalculateMagicDefIncRatio(wujianginfo, mkengwei) / 10000.0f))
                                                               + WuJiang.CalculateMagicDefense(true, wujianginfo, mkengwei, mkengwei.mJinJieLevel)).ToString("F0");

            mNonPersistenLogicMember.HPLabel.text              = ((WuJiang.CalculateHP(wujianginfo, false, mkengwei, mkengwei.mJinJieLevel)
                                                               * (1 + WuJiang.CalculateHPIncRatio(wujianginfo, mkengwei) / 10000.0f))
                                                               + WuJiang.CalculateHP(wujianginfo, true, mkengwei, mkengwei.mJinJieLevel)).ToString("F0");

            // Crit values are divided by 100 and given a percent sign: 1500 shows "15%".
            mNonPersistenLogicMember.BaoJiLabel.text           = (WuJiang.CalculateCritRatio(wujianginfo, mkengwei, false) / 100.0f).ToString("F0") + "%";

            mNonPersistenLogicMember.MianBaoJiLabel.text       = (WuJiang.CalculateDeCritRatio(wujianginfo, mkengwei, false) / 100.0f).ToString("F0") + "%";


            // The penetration ratio is added to 1 without the 10000 divisor, so a ratio of 0.2
            // multiplies the base by 1.2.
            mNonPersistenLogicMember.HuJiaChuanTouLabel.text   = ((WuJiang.CalculateDefensePenetrate(false, wujianginfo, mkengwei)
                                                               * (1 + WuJiang.CalculateDefensePenetrateIncRatio(wujianginfo, mkengwei, false)))
                                                               + WuJiang.CalculateDefensePenetrate(true, wujianginfo, mkengwei)).ToString("F0");

            mNonPersistenLogicMember.MoFaChuanTouLabel.text    = ((WuJiang.CalculateMagicPenetrate(false, wujianginfo, mkengwei)
                                                               * (1 + WuJiang.CalculateMagicPenetrateIncRatio(wujianginfo, mkengwei, false)))
                                                               + WuJiang.CalculateMagicPenetrate(true, wujianginfo, mkengwei)).ToString("F0");
        }

        /// <summary>
        /// Redraws the stat panel for the given slot, using the slot alone when no hero is assigned
        /// and the hero combined with the slot otherwise. Slot data is dereferenced directly, so
        /// callers pass a slot that exists.
        /// </summary>
        void SetNowKengWeiShuXing(int kengweiIndex)
        {
            KengWeiInfo kengwei      = PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)kengweiIndex);
            // The shared slot object is updated in place with this formation's type before any
            // stat is computed from it.
            kengwei.FuwenType        =PlayState.mainPlayer.mCompleteMember.GetFormationType(mNonPersistenLogicMember.mFormationType);            
            KengWeiPropertyCfg sht2  = Singleton<KengWeiPropertyCfgMgr>.GetSingleton().GetPropertyCfg((NetProto.eFormationJob)kengweiIndex);

            EmBattleInfo emBttleInfo       = PlayState.mainPlayer.GetEmBattle(mNonPersistenLogicMember.mFormationType);
            // Hero id comes from the formation's slot entry; a null result means the slot is
            // empty.
            WuJiangInfo legion             = PlayState.mainPlayer.GetWuJiangDataByID(emBttleInfo.mEmWuJiang[kengweiIndex]);
            KengWeiSetExOne(ref kengweiIndex, kengwei);

            if (null == legion)//武将不存在
            {
                // Slot-only stats, each passing false, formatted without decimals and with crit
                // values as percentages like in KengWeiSetExTwo.
                mNonPersistenLogicMember.GongJiLabel.text   = KengWei.CalculateAttackPower(kengwei, kengwei.mJinJieLevel, false).ToString("F0");

                mNonPersistenLogicMember.FaQiangLabel.text  = KengWei.CalculateMagicPower(kengwei, kengwei.mJinJieLevel, false).ToString("F0");

                mNonPersistenLogicMember.HuJiaLabel.text    = KengWei.CalculateDefense(kengwei, kengwei.mJinJieLevel, false).ToString("F0");

                mNonPersistenLogicMember.MoKangLabel.text   = KengWei.CalculateMagicDefense(kengwei, kengwei.mJinJieLevel, false).ToString("F0");

                mNonPersistenLogicMember.HPLabel.text       = KengWei.CalculateHP(kengwei, kengwei.mJinJieLevel, false).ToString("F0");

                mNonPersistenLogicMember.BaoJiLabel.text    = (KengWei.CalculateCritRatio(kengwei, false) / 100.0f).ToString("F0") + "%";

                mNonPersistenLogicMember.MianBaoJiLabel.text = (KengWei.CalculateDeCritRatio(kengwei, false) / 100.0f).ToString("F0") + "%";

                mNonPersistenLogicMember.HuJiaChuanTouLabel.text = KengWei.CalculateDefensePenetrate(kengwei, false).ToString("F0");

                mNonPersistenLogicMember.MoFaChuanTouLabel.text = KengWei.CalculateMagicPenetrate(kengwei, false).ToString("F0");

            }
            else
            {
                KengWeiSetExTwo(legion, kengwei);
            }
        }

        /// <summary>
        /// Shows the selected slot's hero head and quality-coloured name on the center card, or a
        /// lock icon and an empty name when the slot is empty. The card background is then chosen
        /// by tier quality.
        /// </summary>
        void SetCenterCardAndHero(int kengweiID)
        {
            EmBattleInfo emBttleInfo                    = PlayState.mainPlayer.GetEmBattle(mNonPersistenLogicMember.mFormationType);

            KengWeiInfo kengWeiInfo                     = PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)kengweiID);
            KengWeiJinJie kengweijinjiebook             = Singleton<KengWeiJinJieMrg>.GetSingleton().GetKengWeiJinJieInfo(Convert.ToInt32(kengWeiInfo.mJinJieLevel));

            // 0 in mEmWuJiang means no hero in this slot.
            int currHeroIndex = emBttleInfo.mEmWuJiang[kengweiID];
            if (currHeroIndex != 0)
            {
                string currHeroName                                         = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().WuJiangPropertyCfgListMine[(uint)currHeroIndex].strName;
                PinZhi currHeroPinzhi                                       = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().WuJiangPropertyCfgListMine[(uint)currHeroIndex].mPinZhi;

                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mCenterTouXiang),"HeadIcon2", string.Format("HK_{0:D2}", currHeroIndex));
                mUI2DBase.GameObject.transform.FindChild(mCenterName).GetComponent<UILabel>().text = CommonUtils.QualityTextColor(currHeroName,currHeroPinzhi);
            }
            else
            {
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mCenterTouXiang), "JiChuTuBiao3", "MW_suo");
                mUI2DBase.GameObject.transform.FindChild(mCenterName).GetComponent<UILabel>().text = "";
            }

            if (kengWeiInfo != null)
            {
                UITexture PinZhiTexture                                      = CommonUtils.GetComponent<UITexture>(mUI2DBase, mNowChoicePinZhi);  
                // Main texture comes from GetPinZhiKaBei. The alpha texture name uses the numeric
                // colortype directly: colortype 3 gives "PY_hunke03_Alpha".
                CommonUtils.SetUIMainTexture(PinZhiTexture, GetPinZhiKaBei((NetProto.PinZhi)kengweijinjiebook.colortype));
                CommonUtils.SetUIAlphaTexture(PinZhiTexture,string.Format("PY_hunke0{0}_Alpha",(int)kengweijinjiebook.colortype));

            }
        }

        /// <summary>
        /// Opens the equipment screen on its first cell, but only if at least one of opening
        /// conditions 3, 20 or 21 is met. When all fail, condition 3 is checked again with false
        /// before returning.
        /// </summary>
        void EquipmentOnClick(GameObject go)
        {
            if (CommonUtils.ReachCondition(3, true) == false &&
                CommonUtils.ReachCondition(20, true) == false &&
                CommonUtils.ReachCondition(21, true) == false)
            {
                CommonUtils.ReachCondition(3, false);
                return;
            }

            // This button always starts at cell 1, unlike a cell click, which picks its own cell.
            EquipmentIndex = 1;
            NewUIModulesManager.GetSingleton().GetUIModules<KengWeiEquipmentUI>().Open(mNonPersistenLogicMember.mFormationType, KengweiIndex, EquipmentIndex, KengWeiEquipmentUI.EquipmentSystemType.QiangHua);
        }

        /// <summary>
        /// Opens the normal formation screen if the last entries of the three GlobalSetup
        /// requirement lists are met; a last entry of 0 leaves its requirement at 0.
        /// </summary>
        void BuZhenOnClick(GameObject go)
        {
            int HsKaiQi     = 0;
            int HsqiangHua  = 0;
            int HsShengji   = 0;

            if (Singleton<GlobalSetup>.GetSingleton().HsOpenGK[Singleton<GlobalSetup>.GetSingleton().HsOpenGK.Count - 1] != 0)
            {
                HsKaiQi     = Singleton<GlobalSetup>.GetSingleton().HsOpenGK[Singleton<GlobalSetup>.GetSingleton().HsOpenGK.Count - 1];
            }
            if (Singleton<GlobalSetup>.GetSingleton().HsOpenL[Singleton<GlobalSetup>.GetSingleton().HsOpenL.Count - 1] != 0)
            {
                HsqiangHua  = Singleton<GlobalSetup>.GetSingleton().HsOpenL[Singleton<GlobalSetup>.GetSingleton().HsOpenL.Count - 1];
            }
            if (Singleton<GlobalSetup>.GetSingleton().HsOpenD[Singleton<GlobalSetup>.GetSingleton().HsOpenD.Count - 1] != 0)
            {
                HsShengji   = Singleton<GlobalSetup>.GetSingleton().HsOpenD[Singleton<GlobalSetup>.GetSingleton().HsOpenD.Count - 1];
            }


            if (CommonUtils.ReachCondition(HsKaiQi, HsqiangHua, HsShengji, 0, false,0) == false)
            {
                return;
            }
            // Always opens the normal formation, whatever formation this panel is showing.
            NewUIModulesManager.GetSingleton().GetUIModules<BuZhenUI>().Open(eFormationType.FORMATION_TYPE_NORMAL, -1, null);
        }


        /// <summary>
        /// Closes the tutorial step tied to this button, checks opening condition 5, then opens the
        /// level-up view for the selected slot in the normal formation.
        /// </summary>
        void PeiYangOnClick(GameObject go)
        {
            GuideUI.Instance().GuideEnd(go.GetInstanceID());

            OpeningCondition opencondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(5);
            if(CommonUtils.ReachCondition(opencondition.gKCondition, opencondition.levelCondition, opencondition.arenaStage, opencondition.victoryCount, false, 0) == false)
            {
                return;
            }

            HunSiCaoZuo mm = NewUIModulesManager.GetSingleton().GetUIModules<HunSiCaoZuo>();

            mm.Open(HunSiCaoZuo.OpenTypeForHunSi.ShengJi, (eFormationJob)KengweiIndex, PlayState.mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_NORMAL));
        }
       

        /// <summary>
        /// Maps a quality to its card background texture; White through Red map to suffixes 01
        /// through 06, and any other value falls back to the White one.
        /// </summary>
        public static string GetPinZhiKaBei(NetProto.PinZhi pinzhi)
        {
            if (NetProto.PinZhi.White == pinzhi)
            {
                return "PY_hunke01";
            }
            if (NetProto.PinZhi.Green == pinzhi)
            {
                return "PY_hunke02";
            }
            if (NetProto.PinZhi.Blue == pinzhi)
            {
                return "PY_hunke03";
            }
            if (NetProto.PinZhi.Purple == pinzhi)
            {
                return "PY_hunke04";
            }
            if (NetProto.PinZhi.Golden == pinzhi)
            {
                return "PY_hunke05";
            }
            if (NetProto.PinZhi.Red == pinzhi)
            {
                return "PY_hunke06";
            }
            return "PY_hunke01";
        }



        /// <summary>
        /// Click handler for an equipment cell. It closes the tutorial step for the cell, applies
        /// the same gate as EquipmentOnClick, then opens the equipment screen on that cell.
        /// </summary>
        void CutEquipment(GameObject obj)
        {
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            if (CommonUtils.ReachCondition(3, true) == false &&
                CommonUtils.ReachCondition(20, true) == false &&
                CommonUtils.ReachCondition(21, true) == false)
            {
                CommonUtils.ReachCondition(3, false);
                return;
            }

            // Cell number is the text after the underscore in the cell name, e.g. "equipment_4"
            // gives 4, stored 1-based.
            EquipmentIndex = int.Parse(obj.name.Substring(obj.name.IndexOf("_") + 1));
            NewUIModulesManager.GetSingleton().GetUIModules<KengWeiEquipmentUI>().Open(mNonPersistenLogicMember.mFormationType, KengweiIndex, EquipmentIndex, KengWeiEquipmentUI.EquipmentSystemType.QiangHua);
        }

        /// <summary>
        /// Sets the arrow and dot on each of the six cells for slot curKw. A possible level-up
        /// shows only the arrow; otherwise the dot shows if reinforcement, star-up, tier or
        /// awakening is possible. Everything is hidden until opening condition 3 is met.
        /// </summary>
        void RedPointJudgeByEq(int curKw)
        {
            OpeningCondition opencondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(3);
            // Passes true here while the click handlers pass false.
            if(CommonUtils.ReachCondition(opencondition.gKCondition, opencondition.levelCondition, opencondition.arenaStage, opencondition.victoryCount, true, 0) == false)
            {
                for (int i = 0; i < 6; i++)
                {
                    mNonPersistenLogicMember.JianTou[i].gameObject.SetActive(false);
                    mNonPersistenLogicMember.EqRedPoint[i].gameObject.SetActive(false);
                }
                return;
            }
            KengWeiInfo kengwei             = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)curKw);

            for (int i = 0; i < 6; i++)
            {
                

                if (kengwei != null)
                {

                    // Level-up takes priority: when it is possible the dot is forced off, so a
                    // cell never shows both markers.
                    if (KengWeiEquipmentQiangHua.IsCanLevelUpByEquipment((NetProto.eFormationJob)curKw, i))
                    {
                        mNonPersistenLogicMember.JianTou[i].gameObject.SetActive(true);
                        mNonPersistenLogicMember.EqRedPoint[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        mNonPersistenLogicMember.JianTou[i].gameObject.SetActive(false);
                        if (KengWeiEquipmentQiangHua.IsCanJiaGuByEquipment((NetProto.eFormationJob)curKw, i) ||
                            KengWeiEquipmentQiangHua.IsCanStarUpByEquipment((NetProto.eFormationJob)curKw, i) ||
                            EquipmentJuexingUI.IsShowPointByJinjie((NetProto.eFormationJob)curKw, i) ||
                            EquipmentJuexingUI.IsShowRedPointByJuexing((eFormationJob)curKw, i))
                        {
                            mNonPersistenLogicMember.EqRedPoint[i].gameObject.SetActive(true);
                        }
                        else
                        {
                            mNonPersistenLogicMember.EqRedPoint[i].gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    // A missing slot clears both markers on every cell.
                    mNonPersistenLogicMember.JianTou[i].gameObject.SetActive(false);
                    mNonPersistenLogicMember.EqRedPoint[i].gameObject.SetActive(false);
                }

            }
        }

        /// <summary>
        /// Slot-button dots for slots 1–5, with HsRedPoint indexed by slot minus one.
        /// </summary>
        void RedPointJudgeByHs()
        {
            for (int i = 1; i <= 5; i++)
            {
                if (IsShowRedPointByHs((NetProto.eFormationJob)i))
                {
                    mNonPersistenLogicMember.HsRedPoint[i - 1].gameObject.SetActive(true);
                }
                else
                {
                    mNonPersistenLogicMember.HsRedPoint[i - 1].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// True when any equipment of the slot passes isShowRedPointByEq. A missing slot or a null
        /// or empty equipment list gives false. Unlike RedPointJudgeByEq, opening condition 3 is
        /// not checked.
        /// </summary>
        public static bool IsShowRedPointByHs(NetProto.eFormationJob kengwei)
        {
            KengWeiInfo temKW                       = PlayState.mainPlayer.GetKengWeiInfoByJob(kengwei);
            if (temKW == null)
            {
                return false;
            }

            if (temKW.Equipments != null)
            {
                for (int i = 0; i < temKW.Equipments.Length; i++)
                {
                    if (isShowRedPointByEq(kengwei, i))
                    {
                        return true;
                    }
                }
            }

            return false;

        }


        //索引从0开始
        public static bool isShowRedPointByEq(eFormationJob KengweiIndex, int Eqindex)
        {
            if (PlayState.mainPlayer == null)
            {
                return false;
            }
            KengWeiInfo tm_kw = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)KengweiIndex);
            if (tm_kw == null)
            {
                return false;
            }
            if (KengWeiEquipmentQiangHua.IsCanLevelUpByEquipment((eFormationJob)KengweiIndex, Eqindex))
            {
                return true;
            }
            if (KengWeiEquipmentQiangHua.IsCanJiaGuByEquipment((eFormationJob)KengweiIndex, Eqindex))
            {
                return true;
            }
            if (KengWeiEquipmentQiangHua.IsCanStarUpByEquipment((eFormationJob)KengweiIndex, Eqindex))
            {
                return true;
            }
            if (EquipmentJuexingUI.IsShowRedPointByJuexing((eFormationJob)KengweiIndex, Eqindex))
            {
                return true;
            }
            if (EquipmentJuexingUI.IsShowPointByJinjie((eFormationJob)KengweiIndex, Eqindex))
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Opens the attribute detail view for the selected slot and formation.
        /// </summary>
        void mBaoDianTiShiOnClick(GameObject go)
        {
            KengweiAttriUI kengweiduixiangui    = NewUIModulesManager.GetSingleton().GetUIModules<KengweiAttriUI>();
            kengweiduixiangui.Open(KengweiIndex, mNonPersistenLogicMember.mFormationType, true);
        }

        /// <summary>
        /// Sets the up-to-three tier pips of slot kengweiindex (1-based). The visible count is the
        /// number after '+' in the tier's quality name, so "name+2" shows two pips; a name without
        /// '+' or a missing slot shows none.
        /// </summary>
        void RefreshJinJieSpr(int kengweiindex)
        {
            KengWeiInfo kengwei = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)kengweiindex);
            int count           = 0;

            if (kengwei == null)
            {
                count           = 0;
            }
            else
            {
                KengWeiJinJie kengweijinjiebook = Singleton<KengWeiJinJieMrg>.GetSingleton().GetKengWeiJinJieInfo(kengwei.mJinJieLevel);
                // Only the part after the first '+' is read, and a count above 3 just shows all
                // three pips.
                string[] cu = kengweijinjiebook.PinZhiName.Split('+');
                if (cu.Length > 1)
                {
                    count  = int.Parse(cu[1]);
                }
                for (int i = 0; i < 3; i++)
                {
                    // All three pips take the sprite of the current tier's quality before
                    // visibility is decided.
                    CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mKengWeiTableSpr[kengweiindex -1], i + 1)).spriteName = HunSiCaoZuo.GetCurJieSprName(kengweijinjiebook.colortype);

                }
            }
            for (int i = 0; i < 3; i++)
            {
                UISprite sprite = CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mKengWeiTableSpr[kengweiindex - 1], i + 1));
                if (i < count)
                {
                    sprite.gameObject.SetActive(true);
                }
                else
                {
                    sprite.gameObject.SetActive(false);
                }

            }

            // Re-lays out the table so visible pips close ranks after hidden ones are switched
            // off.
            CommonUtils.GetComponent<UITable>(mUI2DBase, mKengWeiTable[kengweiindex - 1]).Reposition();

        }
    }
}
