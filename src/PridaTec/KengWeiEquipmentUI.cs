/*
 * Drives a Unity screen where the player picks one of five kengwei buttons, sees that kengwei's
 * six equipment cells with level and star marks, reads the 2-, 4- and 6-piece suit bonuses, and
 * opens one of three function sub-modules into a shared Node. Open resolves every widget into a
 * fresh NonPersistenLogicMember, registers for game events, and then builds the cells, suit panel,
 * red points and buttons. The click handlers and OnEvent keep the display in sync by updating the
 * static 1-based KengweiIndex and EquipmentIndex and calling the matching refresh method. Close
 * unregisters the events, drops the member object and destroys the 2D UI. Init must run before
 * Open, because Open uses the event receiver that Init creates.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NetProto;

namespace PridaTec
{
    /// <summary>
    /// One instance manages one screen; while the screen is closed, its widget state lives only in
    /// the static mNonPersistenLogicMember, which is null then.
    /// </summary>
    public class KengWeiEquipmentUI : BaseUI
    {
        /// <summary>
        /// Asset name passed to Create2DUI when Open builds the screen.
        /// </summary>
        private string mUIName = "KengweiEquipmentUI";
  
        /// <summary>
        /// The digit after the underscore is parsed by CutKengwei as the 1-based kengwei index, so
        /// each button name must keep its "_N" suffix, and N must match its place in this array.
        /// </summary>
        private string[] mKengWeiBtn = new string[5] { "Kengwei/kengwei_1", "Kengwei/kengwei_2", "Kengwei/kengwei_3", "Kengwei/kengwei_4", "Kengwei/kengwei_5" };
        /// <summary>
        /// Open collects these name transforms into KengweiNameList, in the same order as the
        /// buttons.
        /// </summary>
        private string[] mKengweiname = new string[5] { "Kengwei/kengwei_1/kengweiname", "Kengwei/kengwei_2/kengweiname", "Kengwei/kengwei_3/kengweiname", "Kengwei/kengwei_4/kengweiname", "Kengwei/kengwei_5/kengweiname" };
        /// <summary>
        /// Open collects these lock objects into KengweiLockList, one per kengwei button.
        /// </summary>
        private string[] mKengweilock = new string[5] { "Kengwei/kengwei_1/lock", "Kengwei/kengwei_2/lock", "Kengwei/kengwei_3/lock", "Kengwei/kengwei_4/lock", "Kengwei/kengwei_5/lock" };


        /// <summary>
        /// Equipment cell i here pairs with openlevel[i], EqRedPoint[i], JianTou[i] and
        /// EquipmentList[i], and CutEquipment parses the "_N" suffix as the 1-based EquipmentIndex.
        /// </summary>
        private string[] mEquipment = new string[6] { "EquipMentUI/equipment_1", "EquipMentUI/equipment_2", "EquipMentUI/equipment_3", "EquipMentUI/equipment_4", "EquipMentUI/equipment_5", "EquipMentUI/equipment_6" };
        /// <summary>
        /// RefreshEqLock dims or brightens this icon to match the cell's unlock state.
        /// </summary>
        private string[] mEquipmentIcon = new string[6] { "EquipMentUI/equipment_1/Icon", "EquipMentUI/equipment_2/Icon", "EquipMentUI/equipment_3/Icon", "EquipMentUI/equipment_4/Icon", "EquipMentUI/equipment_5/Icon", "EquipMentUI/equipment_6/Icon" };
        /// <summary>
        /// Lock overlay that RefreshEqLock shows only while the player's level is below the cell's
        /// open level.
        /// </summary>
        private string[] mEquipmentUnLock = new string[6] { "EquipMentUI/equipment_1/Lock", "EquipMentUI/equipment_2/Lock", "EquipMentUI/equipment_3/Lock", "EquipMentUI/equipment_4/Lock", "EquipMentUI/equipment_5/Lock", "EquipMentUI/equipment_6/Lock" };
        /// <summary>
        /// Label inside the lock overlay; RefreshEqLock writes the required level into it.
        /// </summary>
        private string[] mEquipmentUnLockLabel = new string[6] { "EquipMentUI/equipment_1/Lock/Label", "EquipMentUI/equipment_2/Lock/Label", "EquipMentUI/equipment_3/Lock/Label", "EquipMentUI/equipment_4/Lock/Label", "EquipMentUI/equipment_5/Lock/Label", "EquipMentUI/equipment_6/Lock/Label" };
        /// <summary>
        /// 坑位选中
        /// </summary>
        private string KengweiXuznhong = "Kengwei/currentKengwei";
        /// <summary>
        /// Marker that is reparented under the chosen equipment cell, so it follows that cell on
        /// screen.
        /// </summary>
        private string ZhuangbeiXuzzhong = "EquipMentUI/XuanZhong";
        /// <summary>
        /// Marker that is reparented under the active function button and placed at y = -15 inside
        /// it.
        /// </summary>
        private string FuncionXuanZhong = "SwitchUI/XuanZhong";

        /// <summary>
        /// Icon transforms of the five kengwei buttons, in the same order as mKengWeiBtn.
        /// </summary>
        private string[] mKengWeiIcon = new string[5] {"Kengwei/kengwei_1/Icon", "Kengwei/kengwei_2/Icon" , "Kengwei/kengwei_3/Icon",
                                                          "Kengwei/kengwei_4/Icon" , "Kengwei/kengwei_5/Icon"};

        /// <summary>
        /// Level display transforms for the five kengwei buttons, in button order.
        /// </summary>
        private string[] mKengWeiKwLevel =new string[5] {"Kengwei/kengwei_1/KwLevel", "Kengwei/kengwei_2/KwLevel" , "Kengwei/kengwei_3/KwLevel",
                                                          "Kengwei/kengwei_4/KwLevel" , "Kengwei/kengwei_5/KwLevel"};

        /// <summary>
        /// Per-kengwei table transforms, in the same order as the buttons.
        /// </summary>
        private string[] mKengWeiTable = new string[5] { "Kengwei/kengwei_1/Table", "Kengwei/kengwei_2/Table", "Kengwei/kengwei_3/Table",
                                                          "Kengwei/kengwei_4/Table", "Kengwei/kengwei_5/Table"};

        /// <summary>
        /// Formatted with {0} set to 1, 2 or 3, one path for each sprite inside the matching table.
        /// </summary>
        private string[] mKengWeiTableSpr = new string[5] { "Kengwei/kengwei_1/Table/{0}", "Kengwei/kengwei_2/Table/{0}", "Kengwei/kengwei_3/Table/{0}",
                                                              "Kengwei/kengwei_4/Table/{0}", "Kengwei/kengwei_5/Table/{0}" };
        /// <summary>
        /// The suit paths come in pairs: the first of each pair holds the skill name label, and its
        /// "Explain" child holds the description label.
        /// </summary>
        private string TwoSuit = "TaoZhuangUI/SuitTwo";
        private string TwoSuitDis = "TaoZhuangUI/SuitTwo/Explain";
        private string SuitFour = "TaoZhuangUI/SuitFour";
        private string SuitFourDis = "TaoZhuangUI/SuitFour/Explain";
        private string SuitSix = "TaoZhuangUI/SuitSix";
        private string SuitSixDis = "TaoZhuangUI/SuitSix/Explain";
        /// <summary>
        /// Button bound in Open to SuitInfoonClick.
        /// </summary>
        private string Tips = "TaoZhuangUI/Tips";
        /// <summary>
        /// Button bound in Open to SmBaoDianTipsClick.
        /// </summary>
        private string mBaoDianTips = "EquipMentUI/Tips";
       
        /// <summary>
        /// Parent transform that Open hands to each function sub-module, so the module builds its
        /// content inside this screen.
        /// </summary>
        private string node = "SwitchUI/Node";
        private string QianghuaBtn = "SwitchUI/Qianghua";
        private string ShengxingBtn = "SwitchUI/ShengXing";
        private string JueXingBtn = "SwitchUI/JueXing";
        /// <summary>
        /// SuitShow colours this icon black when no suit of this tier is active, and white with a
        /// quality sprite when one is.
        /// </summary>
        private string towsuit = "TaoZhuangUI/SuitTwo/TaoZhuangTuBiao";//二星套装标志
        private string foursuit = "TaoZhuangUI/SuitFour/TaoZhuangTuBiao";//四星套装标志
        private string sixsuit = "TaoZhuangUI/SuitSix/TaoZhuangTuBiao";//六星套装标志

        /// <summary>
        /// Text labels of the three function buttons; their applyGradient flag shows which tab is
        /// active.
        /// </summary>
        private string QianghuaText = "SwitchUI/Qianghua/qianghuatext";
        private string ShengxingTetx = "SwitchUI/ShengXing/shengxingtext";
        private string JuexingTetx = "SwitchUI/JueXing/juexingtext";

        /// <summary>
        /// Arrow child, looked up by name inside each equipment cell; RedPointJudgeByEq shows it
        /// when IsCanJiaGuByEquipment holds.
        /// </summary>
        private string RedPoint = "TiShi";//遮罩层里的箭头
        /// <summary>
        /// Red-point child, looked up by name inside each equipment cell; it is shown only when the
        /// arrow is hidden and another upgrade is possible.
        /// </summary>
        private string EqRed = "RedPoint";//装备上的红点
        /// <summary>
        /// Red points on the three function buttons, set by FunctionRedJudge for the selected
        /// equipment cell only.
        /// </summary>
        private string QianghuaRed = "SwitchUI/Qianghua/QHRedPoint";
        private string ShengxingRed = "SwitchUI/ShengXing/SXRedPoint";
        private string JuexingRed = "SwitchUI/JueXing/JxRedPoint";

        //升级界面按钮位置
        private Vector3[] mpos = new Vector3[] {new Vector3( 178.5f,237.9f,0),new Vector3(305.6f,237.9f,0), new Vector3( 433f, 237.9f, 0) };

        //按钮控件
        private string[] mActionBtn = new string[3] { "SwitchUI/Qianghua", "SwitchUI/ShengXing", "SwitchUI/JueXing" };

        /// <summary>
        /// Indexed by KengWeiJinJie.colortype in CutKengwei; entries 0 and 1 are the same, so those
        /// two colortypes show the same background, and the valid range is 0 to 6.
        /// </summary>
        private string[] mTextureByPinZhi = new string[7]  { "PY_hunke01", "PY_hunke01", "PY_hunke02", "PY_hunke03", "PY_hunke04", "PY_hunke05", "PY_hunke06" };

        /// <summary>
        /// Cell background sprite for each colortype, with the same 0-to-6 indexing as
        /// mTextureByPinZhi.
        /// </summary>
        private string[] mEQPinZhi = new string[7]  { "PY_zbk01", "PY_zbk01", "PY_zbk02", "PY_zbk03", "PY_zbk04", "PY_zbk05", "PY_zbk06" };

        /// <summary>
        /// Formatted with 1 to 6, one path per equipment cell background.
        /// </summary>
        private string mEquipMentPinZhiDi = "EquipMentUI/MpinZhi/{0}";

        private string mWJIcon = "EquipMentUI/Icon";
        private string mWJName = "EquipMentUI/Name";

        /// <summary>
        /// The values double as opening-condition ids: OpenSelect casts them to int for
        /// ReachCondition, and RefreshAnNiu and FunctionClick use the same 3, 20 and 21.
        /// </summary>
        public enum EquipmentSystemType
        {
            QiangHua = 3,
            ShengXing = 20,
            JueXing = 21
        }
        #region 临时数据成员
        /// <summary>
        /// Holds the widget references and per-session values that Open resolves; Close discards
        /// it, so none of these references outlive one opening of the screen.
        /// </summary>
        public class NonPersistenLogicMember
        {
            /// <summary>
            /// Kengwei selection marker, reparented under the active kengwei button.
            /// </summary>
            public Transform currentClick;
            public Transform equipmentClick;
            public Transform functionClick;

            /// <summary>
            /// Suit panel labels and icons filled by SuitShow; each tier has a skill name label, a
            /// description label and an icon.
            /// </summary>
            public UILabel TwoSuitSkill;
            public UILabel TwoSuitDis;
            public UILabel FourSuitSkill;
            public UILabel FourSuitDis;
            public UILabel SixSuitSkill;
            public UILabel SixSuitDis;
            public UISprite TwoSuiticon;
            public UISprite FourSuiticon;
            public UISprite SixSuiticon;

            /// <summary>
            /// The transform named by node, handed to each function sub-module as its parent.
            /// </summary>
            public Transform Node;

            public UILabel Qianghua;
            public UILabel ShengXing;
            public UILabel Juexing;
            public UISprite[] HsRedPoint = new UISprite[5];
            /// <summary>
            /// Filled in Open from each cell's "RedPoint" child; the length of 6 matches
            /// mEquipment.
            /// </summary>
            public UISprite[] EqRedPoint = new UISprite[6];
            /// <summary>
            /// Filled in Open from each cell's "TiShi" child, one arrow per equipment cell.
            /// </summary>
            public UISprite[] JianTou = new UISprite[6];
            public UISprite QhRedPoint;
            public UISprite SxRedPoint;
            public UISprite JxRedPoint;

            /// <summary>
            /// Formation whose lineup supplies the general shown in RefreshEquipmentUI; Open
            /// replaces this default with its OpenType argument.
            /// </summary>
            public NetProto.eFormationType ChuZhanKaZhu = NetProto.eFormationType.FORMATION_TYPE_ARENA_1;
            /// <summary>
            /// Baseline fight power: Open sets it, and the BATTLEPOWCHANGE handler moves it up only
            /// when power rises.
            /// </summary>
            public int mBattlePow = 0;
            /// <summary>
            /// Requested starting function tab; OpenSelect falls back to the first unlocked one
            /// when this one is locked.
            /// </summary>
            public EquipmentSystemType opentype;           
            /// <summary>
            /// Required player level per equipment cell, indexed 0 to 5, taken from GlobalSetup in
            /// Open; it must hold at least six entries.
            /// </summary>
            public int[] openlevel;

            /// <summary>
            /// Close calls this before dropping the member object; it releases nothing itself.
            /// </summary>
            public void Destory()
            {
            }
        }
        #endregion

        private class PersistenLogicMember
        {
        }

        /// <summary>
        /// Created in Init.
        /// </summary>
        private PersistenLogicMember mPersistenLogicMember;
        /// <summary>
        /// Rebuilt from scratch in each Open, one entry per kengwei button.
        /// </summary>
        private List<Transform> KengweiNameList = new List<Transform>();
        private List<GameObject> KengweiLockList = new List<GameObject>();
        /// <summary>
        /// Created per cell by KengweiEquimentInit; RefreshEquipmentUI refreshes these existing
        /// items in place instead of creating new ones.
        /// </summary>
        private List<AnyItemUI> AnyItemuiList = new List<AnyItemUI>();
        /// <summary>
        /// Item data paired with AnyItemuiList by index; RefreshEquipmentUI edits these objects and
        /// passes them back to Refresh.
        /// </summary>
        private List<AnyItemInfo> AnyItemInfoList = new List<AnyItemInfo>();
        /// <summary>
        /// GameObject of each equipment cell, in mEquipment order; KengweiEquimentInit,
        /// RefreshEqLock and RefreshEquipmentUI index it by cell.
        /// </summary>
        private List<GameObject> EquipmentObj = new List<GameObject>();
        /// <summary>
        ///  1为Fb  2为Le  3为jjc
        /// </summary>
        private List<int> FB = new List<int>();
        /// <summary>
        /// Like FB, Le and JJCWin hold one value per kengwei from GetHsOpen, indexed by kengwei
        /// minus one; CutKengwei combines the three into the message shown for a locked kengwei.
        /// </summary>
        private List<int> Le = new List<int>();
        private List<int> JJCWin = new List<int>();

        /// <summary>
        /// Public and static, so it is shared by every instance; it is null while the screen is
        /// closed.
        /// </summary>
        public  static NonPersistenLogicMember mNonPersistenLogicMember = null;
        /// <summary>
        /// Static 1-based index of the shown kengwei, from 1 to 5; it keeps its value after Close,
        /// and Open overwrites it.
        /// </summary>
        public static int KengweiIndex = 1;
        /// <summary>
        /// Static 1-based index of the chosen equipment cell, from 1 to 6; code subtracts one
        /// wherever it indexes arrays.
        /// </summary>
        public static int EquipmentIndex = 1;

        /// <summary>
        /// Keyed by kengwei 1 to 5, then by PinZhi cast from the Suit index; each bool[3] marks
        /// whether the 2-, 4- and 6-piece tiers are reached. InitSuit rebuilds it.
        /// </summary>
        public static Dictionary<int, Dictionary<PinZhi, bool[]>> SuitActiveDic = new Dictionary<int, Dictionary<PinZhi, bool[]>>();

        /// <summary>
        /// Wraps OnEvent; Init creates it, and the Regist/UnRegist methods attach it to each event
        /// name.
        /// </summary>
        private EventReceiver mEventReceiver;



        /// <summary>
        /// Called by Open after the state becomes open, so the handlers fire only while the widgets
        /// in mNonPersistenLogicMember exist.
        /// </summary>
        private void RegistNonPersistenEvent()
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
            mEventReceiver.RegisterEvent(EEventName.ALLQIANGHUA);

            mEventReceiver.RegisterEvent(EEventName.BATTLEPOWCHANGE);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_LEVELUP);
            mEventReceiver.RegisterEvent(EEventName.EN_UPDATEKENGWEI);
        }

        /// <summary>
        /// Mirrors RegistNonPersistenEvent and is called from Close before the member object is
        /// nulled, so no handler can reach a null member.
        /// </summary>
        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_UPDATEKENGWEI);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_LEVELUP);
            mEventReceiver.UnregisterEvent(EEventName.ALLQIANGHUA);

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

            mEventReceiver.UnregisterEvent(EEventName.BATTLEPOWCHANGE);
        }

        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
            
        }
        
        /// <summary>
        /// Must run before Open: Open registers events on mEventReceiver, which is created here.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            mState = UIModulesState.init;
        }

        /// <summary>
        /// Sets mEventReceiver to null, so Open cannot be called again until Init runs once more.
        /// </summary>
        public override void UnInit()
        {
            UnRegistUpdate();
            UnRegistPersistenEvent();
            
            mEventReceiver = null;
            mState = UIModulesState.unInit;

        }

        /// <summary>
        /// Acts only when the screen is open, so a second call does nothing.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                // Brings back the screens that Open hid with HideAll.
                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                // Events are unregistered before the member becomes null, because every handler in
                // OnEvent reads mNonPersistenLogicMember.
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                // The 2D UI is hidden, then destroyed, and the reference is cleared.
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
                ClosePost("");
            }
        }

        /// <summary>
        /// Dispatches each registered event to the refresh it needs; every path returns false.
        /// </summary>
        private bool OnEvent(Event evt)
        {
 
            switch (evt.GetName())
            {
                // The event carries the kengwei it changed; the cells are redrawn only when it is
                // the kengwei on screen, and the param must be a boxed int or the cast throws.
                case EEventName.EN_EAT_LEVEL:
                    if (KengweiIndex == (int)evt.GetParam("kengweiIndex"))
                    {
                        RefreshEquipmentUI();
                    }
                    break;
                case EEventName.EN_EAT_STAR_LEVEL:
                // These upgrade events share the same rule: they refresh the cells only for the
                // shown kengwei.
                case EEventName.EN_EAT_REINFORCE_LEVEL:
                case EEventName.EN_EAT_JIN_JIE_LEVEL:
                case EEventName.EN_EAT_PIN_ZHI:
                    if (KengweiIndex == (int)evt.GetParam("kengweiIndex"))
                    {
                        RefreshEquipmentUI();
                    }
                    break;
                case EEventName.ALLQIANGHUA:
                    // For this event the "info" param is the index of the upgraded kengwei.
                    int upgradedIndex = (int)(evt.GetParam("info"));
                    if (KengweiIndex == upgradedIndex)
                    {
                        RefreshEquipmentUI();
                    }
                    // Red points are recomputed even when another kengwei was upgraded, because
                    // the shared resources spent there can change what the shown kengwei can
                    // afford.
                    FunctionRedJudge(KengweiIndex, EquipmentIndex);
                    RedPointJudgeByEq(KengweiIndex);
                    break;
                case EEventName.EN_MAINPLAYER_JINBI_UPDATE:
                    // A change in gold can change whether an upgrade is affordable, so both
                    // red-point layers are recomputed.
                    FunctionRedJudge(KengweiIndex, EquipmentIndex);
                    RedPointJudgeByEq(KengweiIndex);
                    break;
                case EEventName.EN_MAINPLAYER_SET_GOODS:
                case EEventName.EN_MAINPLAYER_ADD_GOODS:
                case EEventName.EN_MAINPLAYER_REMOVE_GOODS:
                    // Any change in goods counts can change upgrade availability, so the red
                    // points are recomputed.
                    FunctionRedJudge(KengweiIndex, EquipmentIndex);
                    RedPointJudgeByEq(KengweiIndex);
                    break;
                case EEventName.EN_MAINPLAYER_LEVELUP:
                    // A new player level can unlock function buttons and equipment cells, which
                    // have level gates.
                    RefreshAnNiu();
                    RefreshEqLock();
                    break;
                case EEventName.BATTLEPOWCHANGE:
                    // Only gains show the popup: with a baseline of 1000 and a new value of 1200,
                    // the offset is 200, the popup animates from 1000 to 1200, and the baseline
                    // becomes 1200.
                    int curFightPow = PlayState.mainPlayer.mCompleteMember.MaxFightPow;
                    int offsetFightPow = curFightPow - mNonPersistenLogicMember.mBattlePow;
                    // A drop exits before the baseline is updated, so after falling from 1200 to
                    // 900, a later rise to 1100 is still below the baseline and shows nothing.
                    if (offsetFightPow <= 0)
                        break;
                    // An open popup is re-tweened instead of being opened again.
                    if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UpdateWJFightPowerUI>().mState == UIModulesState.open)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UpdateWJFightPowerUI>().RefreshTween(mNonPersistenLogicMember.mBattlePow, curFightPow, true);
                    }
                    else
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UpdateWJFightPowerUI>().Open(mNonPersistenLogicMember.mBattlePow, curFightPow, true);
                    }
                    mNonPersistenLogicMember.mBattlePow = curFightPow;
                    break;
                case EEventName.EN_UPDATEKENGWEI:
                    // Only the cell red points are recomputed for this event.
                    RedPointJudgeByEq(KengweiIndex);
                    break;
                default:
                    break;
            }
            return false;
        }
      
        public override void Update(float deltaTime)
        {

        }

        /// <summary>
        /// OpenType picks the formation, kengweiIndex must be 1 to 5, kengweiequipindex must be 1
        /// to 6, and opentype chooses the first function tab. The call returns at once if the
        /// screen is already open.
        /// </summary>
        public void Open(eFormationType OpenType, int kengweiIndex, int kengweiequipindex = 1, EquipmentSystemType opentype = EquipmentSystemType.QiangHua)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            // A fresh member object is created for each opening, so no widget reference from an
            // earlier opening carries over.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            //隐藏所有界面
            Singleton<UIManager>.GetSingleton().HideAll(new UI2DBase[] { mUI2DBase });
            // State is set to open before events are registered, which lets Close clean up if it
            // runs afterwards.
            mState = UIModulesState.open;
            RegistNonPersistenEvent();
            mUI2DBase.Show("");
            // The static indices are set before any widget lookup or refresh, since everything
            // below reads them instead of the parameters.
            KengweiIndex = kengweiIndex;
            EquipmentIndex = kengweiequipindex;
            mNonPersistenLogicMember.opentype = opentype;

            // The three markers are resolved once here and later moved by reparenting.
            mNonPersistenLogicMember.currentClick = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform,KengweiXuznhong);
            mNonPersistenLogicMember.equipmentClick = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, ZhuangbeiXuzzhong);
            mNonPersistenLogicMember.functionClick = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, FuncionXuanZhong);

            // Suit panel labels and icons that SuitShow writes into.
            mNonPersistenLogicMember.TwoSuitSkill = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, TwoSuit).GetComponent<UILabel>();
            mNonPersistenLogicMember.TwoSuitDis = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, TwoSuitDis).GetComponent<UILabel>();
            mNonPersistenLogicMember.FourSuitSkill = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, SuitFour).GetComponent<UILabel>();
            mNonPersistenLogicMember.FourSuitDis = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, SuitFourDis).GetComponent<UILabel>();
            mNonPersistenLogicMember.SixSuitSkill = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, SuitSix).GetComponent<UILabel>();
            mNonPersistenLogicMember.SixSuitDis = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, SuitSixDis).GetComponent<UILabel>();
            mNonPersistenLogicMember.TwoSuiticon = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, towsuit).GetComponent<UISprite>();
            mNonPersistenLogicMember.FourSuiticon = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, foursuit).GetComponent<UISprite>();
            mNonPersistenLogicMember.SixSuiticon = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, sixsuit).GetComponent<UISprite>();

            mNonPersistenLogicMember.Juexing = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, JuexingTetx).GetComponent<UILabel>();
            mNonPersistenLogicMember.ShengXing = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, ShengxingTetx).GetComponent<UILabel>();
            mNonPersistenLogicMember.Qianghua = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, QianghuaText).GetComponent<UILabel>();
            // Function-button red points driven by FunctionRedJudge.
            mNonPersistenLogicMember.QhRedPoint = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, QianghuaRed).GetComponent<UISprite>();
            mNonPersistenLogicMember.SxRedPoint = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, ShengxingRed).GetComponent<UISprite>();
            mNonPersistenLogicMember.JxRedPoint = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, JuexingRed).GetComponent<UISprite>();

            mNonPersistenLogicMember.ChuZhanKaZhu = OpenType;
            mNonPersistenLogicMember.Node = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, node);

            // The member keeps a reference to the GlobalSetup level array, which RefreshEqLock and
            // CutEquipment index by cell.
            mNonPersistenLogicMember.openlevel = Singleton<GlobalSetup>.GetSingleton().mEquipmentOpenLevel;

            // All three function buttons share FunctionClick, which tells them apart by the
            // GameObject name.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, QianghuaBtn).gameObject, 0, new UIEventListener.VoidDelegate[] { FunctionClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, ShengxingBtn).gameObject, 0, new UIEventListener.VoidDelegate[] { FunctionClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, JueXingBtn).gameObject, 0, new UIEventListener.VoidDelegate[] { FunctionClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, Tips).gameObject, 0, new UIEventListener.VoidDelegate[] { SuitInfoonClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoDianTips).gameObject, 1, new UIEventListener.VoidDelegate[] { SmBaoDianTipsClick }, null, null, false);

            PlayState.mainPlayer.GetEmBattle(OpenType);


            // Arguments 1, 2 and 3 fill FB, Le and JJCWin, which CutKengwei later indexes by
            // kengwei minus one.
            FB = Singleton<GlobalSetup>.GetSingleton().GetHsOpen(1);
            Le = Singleton<GlobalSetup>.GetSingleton().GetHsOpen(2);
            JJCWin = Singleton<GlobalSetup>.GetSingleton().GetHsOpen(3);

            //坑位锁定！！！
            KengweiNameList.Clear();
            // Both lists are cleared so that reopening does not append a second set of transforms.
            KengweiLockList.Clear();
            for (int i = 0; i < mKengWeiBtn.Length; i++)
            {
                KengweiNameList.Add(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKengweiname[i]));
                KengweiLockList.Add(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKengweilock[i]).gameObject);
                // Every kengwei button routes to CutKengwei, which reads its index from the button
                // name.
                UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKengWeiBtn[i]).gameObject, 0, new UIEventListener.VoidDelegate[] { CutKengwei });
            }
            // EquipmentObj must be filled here before KengweiEquimentInit and RefreshEqLock index
            // it by cell.
            EquipmentObj.Clear();
            for (int i = 0; i < mEquipment.Length; i++)
            {
                EquipmentObj.Add(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mEquipment[i]).gameObject);
                // The red point and arrow are looked up by child name inside each cell, so those
                // child names must exist in the prefab.
                mNonPersistenLogicMember.EqRedPoint[i] = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mEquipment[i]).transform.FindChild(EqRed).GetComponent<UISprite>();
                mNonPersistenLogicMember.JianTou[i] = EquipmentObj[i].transform.FindChild(RedPoint).GetComponent<UISprite>();
            }

            //初始化界面
            KengweiEquimentInit(KengweiIndex, EquipmentIndex);
            // The order is fixed: KengweiEquimentInit creates the item UIs before anything
            // refreshes them, and the red points, suit panel and buttons are built before
            // OpenSelect opens a sub-module.
            FunctionRedJudge(KengweiIndex, EquipmentIndex);
            SuitShow();
            // Rebuilds the static SuitActiveDic from the current data for all five kengwei.
            InitSuit();
            RedPointJudgeByEq(KengweiIndex);    
            RefreshAnNiu();
            // The baseline is taken at opening, so only gains made while the screen is open
            // trigger the fight power popup.
            mNonPersistenLogicMember.mBattlePow = PlayState.mainPlayer.mCompleteMember.MaxFightPow;
            OpenSelect();
            RefreshEqLock();
            // Runs after the screen is fully built.
            OpenPost();
        }

        /// <summary>
        /// Opens the requested function tab if its condition holds; otherwise it tries ids 3, 20
        /// and 21 in turn. For example, opentype JueXing with 21 locked but 3 met opens QiangHua.
        /// If none is met, no sub-module opens.
        /// </summary>
        private void OpenSelect()
        {
            // Casting the enum gives the opening-condition id, so the enum values must stay equal
            // to those ids.
            if (CommonUtils.ReachCondition((int)mNonPersistenLogicMember.opentype, true))
            {
                if (mNonPersistenLogicMember.opentype == EquipmentSystemType.QiangHua)
                {
                    // Turning off the gradient marks this label as the active tab; FunctionClick
                    // turns it back on for the tabs that are not chosen.
                    mNonPersistenLogicMember.Qianghua.applyGradient = false;
                    // The marker is made a child of the active button and placed 15 units below
                    // its centre.
                    CommonUtils.AddChild(CommonUtils.GetGameObject(mUI2DBase, mActionBtn[0]), mNonPersistenLogicMember.functionClick.gameObject);
                    mNonPersistenLogicMember.functionClick.localPosition = new Vector3(0, -15, 0);
                    // The sub-module receives the current indices and builds itself inside Node.
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengWeiEquipmentQiangHua>().Open(KengweiIndex, EquipmentIndex, mNonPersistenLogicMember.Node);

                }
                else if (mNonPersistenLogicMember.opentype == EquipmentSystemType.ShengXing)
                {
                    mNonPersistenLogicMember.ShengXing.applyGradient = false;
                    CommonUtils.AddChild(CommonUtils.GetGameObject(mUI2DBase, mActionBtn[1]), mNonPersistenLogicMember.functionClick.gameObject);
                    mNonPersistenLogicMember.functionClick.localPosition = new Vector3(0, -15, 0);
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<EquipmentStarUpUI>().Open(KengweiIndex, EquipmentIndex, mNonPersistenLogicMember.Node);
                }
                else if (mNonPersistenLogicMember.opentype == EquipmentSystemType.JueXing)
                {
                    mNonPersistenLogicMember.Juexing.applyGradient = false;
                    CommonUtils.AddChild(CommonUtils.GetGameObject(mUI2DBase, mActionBtn[2]), mNonPersistenLogicMember.functionClick.gameObject);
                    mNonPersistenLogicMember.functionClick.localPosition = new Vector3(0, -15, 0);
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<EquipmentJuexingUI>().Open(KengweiIndex, EquipmentIndex, mNonPersistenLogicMember.Node);
                }
            }
            else if (CommonUtils.ReachCondition(3, true))
            {
                // Fallback when the requested tab is locked: QiangHua comes first, then ShengXing,
                // then JueXing.
                mNonPersistenLogicMember.Qianghua.applyGradient = false;
                CommonUtils.AddChild(CommonUtils.GetGameObject(mUI2DBase, mActionBtn[0]), mNonPersistenLogicMember.functionClick.gameObject);
                mNonPersistenLogicMember.functionClick.localPosition = new Vector3(0, -15, 0);
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengWeiEquipmentQiangHua>().Open(KengweiIndex, EquipmentIndex, mNonPersistenLogicMember.Node);
            }
            else if (CommonUtils.ReachCondition(20, true))
            {
                mNonPersistenLogicMember.ShengXing.applyGradient = false;
                CommonUtils.AddChild(CommonUtils.GetGameObject(mUI2DBase, mActionBtn[1]), mNonPersistenLogicMember.functionClick.gameObject);
                mNonPersistenLogicMember.functionClick.localPosition = new Vector3(0, -15, 0);
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<EquipmentStarUpUI>().Open(KengweiIndex, EquipmentIndex, mNonPersistenLogicMember.Node);
            }
            else if (CommonUtils.ReachCondition(21, true))
            {
                mNonPersistenLogicMember.Juexing.applyGradient = false;
                CommonUtils.AddChild(CommonUtils.GetGameObject(mUI2DBase, mActionBtn[2]), mNonPersistenLogicMember.functionClick.gameObject);
                mNonPersistenLogicMember.functionClick.localPosition = new Vector3(0, -15, 0);
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<EquipmentJuexingUI>().Open(KengweiIndex, EquipmentIndex, mNonPersistenLogicMember.Node);
            }
        }

        private void RefreshJinJieSpr(int kengweiindex)
        {
            KengWeiInfo mCurInfo = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)kengweiindex);
            int star = 0;
            if (mCurInfo == null)
            {
                star = 0;
               
            }
            else
            {
                KengWeiJinJie curkengweiweiJinjie = Singleton<KengWeiJinJieMrg>.GetSingleton().GetKengWeiJinJieInfo(mCurInfo.mJinJieLevel);
                string[] nameParts = curkengweiweiJinjie.PinZhiName.Split('+');
                if(nameParts.Length>1)
                {
                    star = int.Parse(nameParts[1]);
                }
                for (int j = 0; j < 3; j++)
                {
                    CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mKengWeiTableSpr[kengweiindex - 1], (j + 1))).spriteName = HunSiCaoZuo.GetCurJieSprName(curkengweiweiJinjie.colortype);
                }
               
            }

            for (int i = 0; i < 3; i++)
            {
               
                UISprite spr = CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mKengWeiTableSpr[kengweiindex - 1], (i + 1)));
                if (i < star)
                {
                    spr.gameObject.SetActive(true);
                }
                else
                {
                    spr.gameObject.SetActive(false);
                }
            }
            CommonUtils.GetComponent<UITable>(mUI2DBase, mKengWeiTable[kengweiindex - 1]).Reposition();
        }

        /// <summary>
        /// Shows the unlocked function buttons and packs them into the mpos slots in order; locked
        /// buttons are hidden.
        /// </summary>
        private void RefreshAnNiu()
        {
            // Condition ids paired by position with mActionBtn: Qianghua 3, ShengXing 20, JueXing
            // 21.
            int[] jincondition = new int[3] {3,20,21};

            List<string> openButtons = new List<string>();
            for(int i= 0; i < mActionBtn.Length; i ++)
            {
                if (CommonUtils.ReachCondition(Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(jincondition[i]), true))
                {
                    openButtons.Add(mActionBtn[i]);
                }
                else
                {
                    // A locked button is hidden and takes no slot.
                    CommonUtils.GetGameObject(mUI2DBase, mActionBtn[i]).SetActive(false);
                }
            }

            for (int i = 0; i < openButtons.Count; i++)
            {
                // The i-th unlocked button gets slot i, so the buttons move when one of them
                // unlocks.
                CommonUtils.GetGameObject(mUI2DBase, openButtons[i]).SetActive(true);
                CommonUtils.GetGameObject(mUI2DBase, openButtons[i]).transform.localPosition = mpos[i];
            }
            
        }

        /// <summary>
        /// Compares the player's level with openlevel[i] for each of the six cells. With open
        /// levels 1, 1, 10, 20, 30, 40 and level 15, cells 1 to 3 are unlocked, and cells 4 to 6
        /// show locks reading 20, 30 and 40.
        /// </summary>
        private void RefreshEqLock()
        {
            PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)KengweiIndex);
            for (int i = 0; i < mEquipment.Length; i++)
            {
                UISprite icon = CommonUtils.GetComponent<UISprite>(mUI2DBase, mEquipmentIcon[i]);

                // The test is strict, so a player whose level equals the open level already has
                // the cell unlocked.
                if (PlayState.mainPlayer.Attribute.mLevel < mNonPersistenLogicMember.openlevel[i])
                {
                    CommonUtils.GetGameObject(mUI2DBase, mEquipmentUnLock[i]).SetActive(true);
                    // The StrTable entry is a format string whose {0} receives the required level.
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mEquipmentUnLockLabel[i]).text = string.Format(StrTable.getStr(101427), mNonPersistenLogicMember.openlevel[i]);
                    BrightGreyIcon(icon, false);
                    // The "DengJi" level label is hidden on locked cells and shown again when they
                    // unlock.
                    EquipmentObj[i].transform.FindChild("DengJi").gameObject.SetActive(false);
                }
                else
                {
                    CommonUtils.GetGameObject(mUI2DBase, mEquipmentUnLock[i]).SetActive(false);
                    BrightGreyIcon(icon, true);
                    EquipmentObj[i].transform.FindChild("DengJi").gameObject.SetActive(true);
                }


            }

        }
        /// <summary>
        /// Full white shows the icon normally; an RGB of 0.32 dims it, and alpha stays 1 in both
        /// cases.
        /// </summary>
        private void BrightGreyIcon(UISprite sprite,bool bright)
        {
            if(bright) sprite.color = new Color(1,1,1,1);
            else sprite.color = new Color(0.32f, 0.32f, 0.32f,1);
        }

        // 6个具体装备栏
        private void KengweiEquimentInit(int kengweiIndex, int equimentIndex)
        {
            //六个具体装备栏
            KengWeiInfo info = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)kengweiIndex);
            // When info is null, the selection marker stays where it is and every cell shows its
            // default from EquipmentList.
            if (info != null)
            {
                Singleton<KengWeiJinJieMrg>.GetSingleton().GetKengWeiJinJieInfo(info.mJinJieLevel);
                // The marker goes under the button for the static KengweiIndex, which Open has
                // just set to this method's kengweiIndex.
                mNonPersistenLogicMember.currentClick.parent = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKengWeiBtn[KengweiIndex - 1]);
                mNonPersistenLogicMember.currentClick.localPosition = Vector3.zero;
            }

            // Both lists are cleared and new AnyItemUI objects are created, one per cell, so this
            // runs once per opening and later refreshes reuse them.
            AnyItemuiList.Clear();
            AnyItemInfoList.Clear();
            for (int i = 0; i < mEquipment.Length; i++)
            {
                AnyItemInfo anyItemInfo = new AnyItemInfo();
                // The default entry for cell i; EquipmentList must have at least six entries.
                KengWeiEquipment cfg = Singleton<KengWeiEquipmentMgr>.GetSingleton().EquipmentList[i];
                
                // A cell without equipment in the kengwei data, because info is null or the index
                // is past Equipments.Length, shows the default entry at LV.1 with no stars.
                if (info != null && i < info.Equipments.Length)
                {
                    anyItemInfo.mID = info.Equipments[i].id;
                    anyItemInfo.mPinZhi = info.Equipments[i].pinzhi;
                    anyItemInfo.Icon[0] = Singleton<KengWeiEquipmentMgr>.GetSingleton().GetKengWeiEquipmentInfo(info.Equipments[i].id).tuji;
                    anyItemInfo.Icon[1] =  Singleton<KengWeiEquipmentMgr>.GetSingleton().GetKengWeiEquipmentInfo(info.Equipments[i].id).tubiao;
                    // The level text comes from reinforce_level, such as "LV.7".
                    EquipmentObj[i].transform.FindChild("DengJi").GetComponent<UILabel>().text = "LV." + info.Equipments[i].reinforce_level.ToString();
                    // The first star_level star children are shown and the rest hidden: with
                    // star_level 3 and five children, stars 0 to 2 are on and 3 to 4 are off; a
                    // star_level above the child count turns all of them on.
                    for (int j = 0; j < EquipmentObj[i].transform.FindChild("Star").childCount; j++)
                    {
                        if (info.Equipments[i].star_level > j)
                            EquipmentObj[i].transform.FindChild("Star").GetChild(j).gameObject.SetActive(true);
                        else
                            EquipmentObj[i].transform.FindChild("Star").GetChild(j).gameObject.SetActive(false);

                    }
                }
                else
                {
                    anyItemInfo.mID = cfg.id;
                    anyItemInfo.mPinZhi = cfg.pinzhi;
                    anyItemInfo.Icon[0] = cfg.tuji;
                    anyItemInfo.Icon[1] = cfg.tubiao;
                    EquipmentObj[i].transform.FindChild("DengJi").GetComponent<UILabel>().text = "LV.1";
                    for (int j = 0; j < EquipmentObj[i].transform.FindChild("Star").childCount; j++)
                    {
                        EquipmentObj[i].transform.FindChild("Star").GetChild(j).gameObject.SetActive(false);
                    }  
                }
                // Clicking a cell calls CutEquipment, and the item's default press behaviour is
                // turned off.
                anyItemInfo.mOnClick = CutEquipment;
                anyItemInfo.mDefaultOnPressEnable = false;
                AnyItemInfoList.Add(anyItemInfo);
                AnyItemUI ui = new AnyItemUI(this, EquipmentObj[i], anyItemInfo);
                AnyItemuiList.Add(ui);
            }
            // equimentIndex is 1-based, so cell 1 is EquipmentObj[0].
            mNonPersistenLogicMember.equipmentClick.parent = EquipmentObj[equimentIndex - 1].transform;
            mNonPersistenLogicMember.equipmentClick.localPosition = Vector3.zero;
        }

        //按钮监听
        private void SuitInfoonClick(GameObject go)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CheckSuitInfoUI>().Open((eFormationJob)KengweiIndex);
        }
        private void SmBaoDianTipsClick(GameObject go)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BaoDianCommonUI>().Open("Equipment", "PlayingInstrution");
        }

        #region 刷新装备界面
        /// <summary>
        /// 刷新装备界面
        /// </summary>
        private void RefreshEquipmentUI()
        {
            // Redraws the shown kengwei's general header and every cell in place, then the suit
            // panel; it relies on KengweiEquimentInit having created the item UIs.
            KengWeiInfo info = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)KengweiIndex);
            // The lineup of the formation chosen in Open is indexed directly by KengweiIndex, with
            // no minus one.
            int curWjId = PlayState.mainPlayer.GetEmBattle(mNonPersistenLogicMember.ChuZhanKaZhu).mEmWuJiang[KengweiIndex];
            // An id of 0 means no general is set, so the icon sprite and name are cleared.
            if (curWjId != 0)
            {
                // The format pads ids to at least two digits: 7 gives "HK_07" and 123 gives
                // "HK_123".
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mWJIcon), "HeadIcon2", string.Format("HK_{0:D2}", curWjId));
                var cfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)curWjId);
                // The general's name is coloured by its own quality.
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mWJName).text = CommonUtils.QualityTextColor(cfg.strName, cfg.mPinZhi);
            }
            else
            {
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mWJIcon).spriteName = "";
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mWJName).text = "";
            }

            // Bounded by AnyItemuiList.Count, so before KengweiEquimentInit has run this loop does
            // nothing.
            for (int i = 0; i < AnyItemuiList.Count; i++)
            {      
                KengWeiEquipment cfg = Singleton<KengWeiEquipmentMgr>.GetSingleton().EquipmentList[i];
                if (i < info.Equipments.Length)
                {
                    AnyItemInfoList[i].mID = info.Equipments[i].id;
                    // Here the quality comes from the config entry for the equipped id.
                    AnyItemInfoList[i].mPinZhi = Singleton<KengWeiEquipmentMgr>.GetSingleton().GetKengWeiEquipmentInfo(info.Equipments[i].id).pinzhi;
                    AnyItemInfoList[i].Icon[0] = Singleton<KengWeiEquipmentMgr>.GetSingleton().GetKengWeiEquipmentInfo(info.Equipments[i].id).tuji;
                    AnyItemInfoList[i].Icon[1] = Singleton<KengWeiEquipmentMgr>.GetSingleton().GetKengWeiEquipmentInfo(info.Equipments[i].id).tubiao;
                    EquipmentObj[i].transform.FindChild("DengJi").GetComponent<UILabel>().text = "LV." + info.Equipments[i].reinforce_level.ToString();
                    for (int j = 0; j < EquipmentObj[i].transform.FindChild("Star").childCount; j++)
                    {
                        if (info.Equipments[i].star_level > j)
                        {
                            EquipmentObj[i].transform.FindChild("Star").GetChild(j).gameObject.SetActive(true);
                        }
                        else
                        {
                            EquipmentObj[i].transform.FindChild("Star").GetChild(j).gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    AnyItemInfoList[i].mID = cfg.id;
                    AnyItemInfoList[i].mPinZhi = cfg.pinzhi;
                    AnyItemInfoList[i].Icon[0] = cfg.tuji;
                    AnyItemInfoList[i].Icon[1] = cfg.tubiao;
                    EquipmentObj[i].transform.FindChild("DengJi").GetComponent<UILabel>().text = "LV.1";
                    for (int j = 0; j < EquipmentObj[i].transform.FindChild("Star").childCount; j++)
                    {
                        EquipmentObj[i].transform.FindChild("Star").GetChild(j).gameObject.SetActive(false);
                    }
                }
                AnyItemInfoList[i].mOnClick = CutEquipment;
                AnyItemInfoList[i].mDefaultOnPressEnable = false;
                // Pushes the edited info into the existing item UI instead of rebuilding it.
                AnyItemuiList[i].Refresh(AnyItemInfoList[i]);
            }
        
            // The suit counts may have changed with the equipment, so the suit panel is redrawn
            // too.
            SuitShow();
        }
        #endregion

        /// <summary>
        /// Handles a kengwei button: it parses the index from the name, switches only to an
        /// unlocked kengwei, and otherwise shows the unlock requirements.
        /// </summary>
        private void CutKengwei(GameObject slotButton)
        {
            // The guide step ends before the same-kengwei check, so clicking the current button
            // still completes it.
            GuideUI.Instance().GuideEnd(slotButton.GetInstanceID());
            // The text after the first underscore is parsed: "kengwei_3" gives 3. A name without
            // an underscore makes IndexOf return -1, so the whole name is parsed and int.Parse
            // throws.
            int slotIndex = int.Parse(slotButton.name.Substring(slotButton.name.IndexOf("_") + 1));
            if (KengweiIndex == slotIndex)
            {
                return;
            }
            KengWeiInfo info = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)slotIndex);
            if (info != null)
            {
                // Set only for an unlocked slot, so the red-point refresh below and later events
                // use the slot on screen.
                KengweiIndex = slotIndex;
                mNonPersistenLogicMember.currentClick.parent = slotButton.transform;
                mNonPersistenLogicMember.currentClick.localPosition = Vector3.zero;

                RefreshEquipmentUI();

                // The posted event gives the open function sub-module the new kengwei and the
                // current equipment cell.
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REFERESH_EQUIPMENT);
                evt.AddParam("kengweiIndex", KengweiIndex);
                evt.AddParam("equipmentIndex", EquipmentIndex);
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                KengWeiJinJie curKengJinJie = Singleton<KengWeiJinJieMrg>.GetSingleton().GetKengWeiJinJieInfo(info.mJinJieLevel);
                // The background texture and the six cell frames follow the kengwei's colortype,
                // which must be 0 to 6 to fit the arrays.
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, CommonUtils.GetComponent<UITexture>(mUI2DBase, "EquipMentUI/bg"), mTextureByPinZhi[curKengJinJie.colortype]);
                for (int i = 0; i < 6; i++)
                {
                    CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mEquipMentPinZhiDi, (i + 1))).spriteName = mEQPinZhi[curKengJinJie.colortype];
                }

            }
            else
            {
                // A locked kengwei leaves KengweiIndex unchanged; the message comes from the three
                // requirement lists at slotIndex minus one.
                BoxMsg(CommonUtils.KengweiOpenTiaojian(JJCWin[slotIndex - 1], FB[slotIndex - 1], Le[slotIndex - 1]));
            }

            // Runs in both branches, so after a locked click the red points are recomputed for the
            // kengwei still on screen.
            RedPointJudgeByEq(KengweiIndex);
            FunctionRedJudge(KengweiIndex, EquipmentIndex);

        }
        /// <summary>
        /// Posts the text as a short prompt event under the "MSG" param.
        /// </summary>
        private void BoxMsg(string msg)
        {

            Event promptEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            promptEvent.AddParam("MSG", msg);
            Singleton<EventManager>.GetSingleton().PostEvent(promptEvent);

        }
        /// <summary>
        /// Handles an equipment cell click: a locked cell only shows a message, and an unlocked one
        /// becomes EquipmentIndex and moves the marker.
        /// </summary>
        private void CutEquipment(GameObject pieceButton)
        {
            int equimentIndex = int.Parse(pieceButton.name.Substring(pieceButton.name.IndexOf("_") + 1));
            // The level gate comes before GuideEnd, so clicking a locked cell does not finish a
            // guide step.
            if (PlayState.mainPlayer.Attribute.mLevel < mNonPersistenLogicMember.openlevel[equimentIndex - 1])
            {
                // The StrTable entry is a format string whose {0} receives the cell's open level.
                BoxMsg(string.Format(StrTable.getStr(101418), mNonPersistenLogicMember.openlevel[equimentIndex - 1]));
                return;
            }
            GuideUI.Instance().GuideEnd(pieceButton.GetInstanceID());
            EquipmentIndex = int.Parse(pieceButton.name.Substring(pieceButton.name.IndexOf("_") + 1));
            mNonPersistenLogicMember.equipmentClick.parent = pieceButton.transform;
            mNonPersistenLogicMember.equipmentClick.localPosition = new Vector3(0, 0, 0);

            // The posted event lets the open sub-module switch to the chosen cell.
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REFERESH_EQUIPMENT);
            evt.AddParam("kengweiIndex", KengweiIndex);
            evt.AddParam("equipmentIndex", EquipmentIndex);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);

            // Only the function red points depend on the chosen cell; the cell red points depend
            // only on the kengwei, so they stay as they are.
            FunctionRedJudge(KengweiIndex, EquipmentIndex);
        }

        #region 标志套装
        /// <summary>
        /// 标志套装
        /// </summary>
        private void SuitShow()
        {
            //#2-5 史诗-传奇-神器-神话
            string[] SuitSprite = { "", "", "HSZB_taozhuang_1", "HSZB_taozhuang_2", "HSZB_taozhuang_3", "HSZB_taozhuang_4" };
            // All three tier icons turn black before the null check, so a kengwei without info
            // shows no active suit and keeps its old texts.
            KengWeiInfo info = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)KengweiIndex);
            mNonPersistenLogicMember.TwoSuiticon.color = new Color(0, 0, 0, 1);
            mNonPersistenLogicMember.FourSuiticon.color = new Color(0, 0, 0, 1);
            mNonPersistenLogicMember.SixSuiticon.color = new Color(0, 0, 0, 1);
            if (info == null)
            {
                return;
            }

            // Scans Suit from the highest index down to 2 and stops at the first count of at least
            // two. With counts 3, 1, 0, 0 at indices 2 to 5, indices 5, 4 and 3 write grey text,
            // and index 2 wins with "(LV.1):" and sprite "HSZB_taozhuang_1".
            for (int i = info.Suit.Length - 1; i > 1; i--)
            {
                if (info.Suit[i] >= 2)
                {
                    // The level in the suffix is the Suit index minus one, so index 2 shows LV.1
                    // and index 5 shows LV.4.
                    string levelSuffix = string.Format("(LV.{0}):", (i - 1));
                    mNonPersistenLogicMember.TwoSuitSkill.text = Singleton<EquipmentSuitMgr>.GetSingleton().GetEquipmentSuitInfo(i).twoSkillName + levelSuffix;
                    mNonPersistenLogicMember.TwoSuitDis.text = CommonUtils.TianFuTextColor(Singleton<EquipmentSuitMgr>.GetSingleton().GetEquipmentSuitInfo(i).twodisvalue, (UInt32)i);
                    mNonPersistenLogicMember.TwoSuiticon.color = new Color(1, 1, 1, 1);
                    // SuitSprite has entries only for indices up to 5.
                    mNonPersistenLogicMember.TwoSuiticon.spriteName = SuitSprite[i];
                    break;
                }
                else
                {
                    // An unmet tier writes grey text; the loop keeps going, so if nothing
                    // qualifies, the grey text of index 2 is what stays.
                    string levelSuffix = string.Format("(LV.{0}):", (i - 1));
                    mNonPersistenLogicMember.TwoSuitSkill.text = Singleton<EquipmentSuitMgr>.GetSingleton().GetEquipmentSuitInfo(i).twoSkillName + levelSuffix;
                    mNonPersistenLogicMember.TwoSuitDis.text = CommonUtils.ColorText(Singleton<EquipmentSuitMgr>.GetSingleton().GetEquipmentSuitInfo(i).twodisvalue, CommonUtils.Color.grey);
                }
            }

            // The same downward scan as above, with a threshold of four pieces for the middle
            // tier.
            for (int i = info.Suit.Length - 1; i > 1; i--)
            {
                if (info.Suit[i] >= 4)
                {
                    string levelSuffix = string.Format("(LV.{0}):", (i - 1));
                    mNonPersistenLogicMember.FourSuitSkill.text = Singleton<EquipmentSuitMgr>.GetSingleton().GetEquipmentSuitInfo(i).fourSkillName + levelSuffix;
                    mNonPersistenLogicMember.FourSuitDis.text = CommonUtils.TianFuTextColor(Singleton<EquipmentSuitMgr>.GetSingleton().GetEquipmentSuitInfo(i).fourdisvalue, (UInt32)i);
                    mNonPersistenLogicMember.FourSuiticon.color = new Color(1, 1, 1, 1);
                    mNonPersistenLogicMember.FourSuiticon.spriteName = SuitSprite[i];

                    break;

                }
                else
                {
                    string levelSuffix = string.Format("(LV.{0}):", (i - 1));
                    mNonPersistenLogicMember.FourSuitSkill.text = Singleton<EquipmentSuitMgr>.GetSingleton().GetEquipmentSuitInfo(i).fourSkillName + levelSuffix;
                    mNonPersistenLogicMember.FourSuitDis.text = CommonUtils.ColorText(Singleton<EquipmentSuitMgr>.GetSingleton().GetEquipmentSuitInfo(i).fourdisvalue, CommonUtils.Color.grey);
                }


            }

            // The same downward scan, with a threshold of six pieces for the top tier.
            for (int i = info.Suit.Length - 1; i > 1; i--)
            {
                if (info.Suit[i] >= 6)
                {
                    string levelSuffix = string.Format("(LV.{0}):", (i - 1));
                    mNonPersistenLogicMember.SixSuitSkill.text = Singleton<EquipmentSuitMgr>.GetSingleton().GetEquipmentSuitInfo(i).sixSkillName + levelSuffix;
                    mNonPersistenLogicMember.SixSuitDis.text = CommonUtils.TianFuTextColor(Singleton<EquipmentSuitMgr>.GetSingleton().GetEquipmentSuitInfo(i).sixdisvalue, (UInt32)i);
                    mNonPersistenLogicMember.SixSuiticon.color = new Color(1, 1, 1, 1);
                    mNonPersistenLogicMember.SixSuiticon.spriteName = SuitSprite[i];
                    break;

                }
                else
                {

                    string levelSuffix = string.Format("(LV.{0}):", (i - 1));
                    mNonPersistenLogicMember.SixSuitSkill.text = Singleton<EquipmentSuitMgr>.GetSingleton().GetEquipmentSuitInfo(i).sixSkillName + levelSuffix;
                    mNonPersistenLogicMember.SixSuitDis.text = CommonUtils.ColorText(Singleton<EquipmentSuitMgr>.GetSingleton().GetEquipmentSuitInfo(i).sixdisvalue, CommonUtils.Color.grey);
                }
            }
        }


        #endregion
        private void InitSuit()
        {
            //5个阵型
            int slotCount = 5;

            // The shared dictionary is cleared first, so it holds only entries built from the
            // current data.
            SuitActiveDic.Clear();
            //#1-5 白- 蓝.绿.紫.金.红
            //#2-5 史诗-传奇-神器-神话
            for (int i = 1; i <= slotCount; i++)
            {
                Dictionary<PinZhi, bool[]> suitFlags = new Dictionary<PinZhi, bool[]>();
                KengWeiInfo info = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)i);
                if (info == null)
                {
                    return;
                }
                // Unlike SuitShow, which stops above index 1, this loop includes Suit index 1,
                // giving one flag set per index from Suit.Length - 1 down to 1.
                for (int j = info.Suit.Length - 1; j >= 1; j--)
                {
                    // Slot 0 marks two or more pieces, slot 1 four or more, and slot 2 six or
                    // more; a count of 5 gives true, true, false.
                    bool[] flags = new bool[3];
                    suitFlags.Add((PinZhi)(j), flags);
                }
                SuitActiveDic[i] = suitFlags;

                for (int j = info.Suit.Length - 1; j >= 1; j--)
                {
                    if (info.Suit[j] >= 2)
                    {
                        SuitActiveDic[i][(PinZhi)j][0] = true;
                    }
                    if (info.Suit[j] >= 4)
                    {
                        SuitActiveDic[i][(PinZhi)j][1] = true;
                    }
                    if (info.Suit[j] >= 6)
                    {
                        SuitActiveDic[i][(PinZhi)j][2] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Switches on the GameObject name, which must be "Qianghua", "ShengXing" or "JueXing". A
        /// failed condition returns before the marker, gradient or sound changes; a chosen tab
        /// closes the other two sub-modules and opens its own into Node.
        /// </summary>
        private void FunctionClick(GameObject button)
        {
            GuideUI.Instance().GuideEnd(button.GetInstanceID());
            OpeningCondition condition;
            switch (button.name)
            {
                case "Qianghua":
                    condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(3);
                    // The condition's fields are passed one by one with the false flag, where the
                    // red-point check in IsShowRedPointByEnter passes true.
                    if (!CommonUtils.ReachCondition(condition.gKCondition,condition.levelCondition,condition.arenaStage,condition.victoryCount, false, 0))
                    {
                        return;
                    }
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<EquipmentJuexingUI>().Close();
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<EquipmentStarUpUI>().Close();
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengWeiEquipmentQiangHua>().Open(KengweiIndex, EquipmentIndex, mNonPersistenLogicMember.Node);
                    mNonPersistenLogicMember.Qianghua.applyGradient = false;
                    mNonPersistenLogicMember.Juexing.applyGradient = true;
                    mNonPersistenLogicMember.ShengXing.applyGradient = true;
                    break;
                case "ShengXing":
                    condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(20);
                    if (!CommonUtils.ReachCondition(condition.gKCondition, condition.levelCondition, condition.arenaStage, condition.victoryCount, false, 0))
                    {
                        return;
                    }
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<EquipmentJuexingUI>().Close();
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengWeiEquipmentQiangHua>().Close();
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<EquipmentStarUpUI>().Open(KengweiIndex, EquipmentIndex, mNonPersistenLogicMember.Node);
                    mNonPersistenLogicMember.Qianghua.applyGradient = true;
                    mNonPersistenLogicMember.Juexing.applyGradient = true;
                    mNonPersistenLogicMember.ShengXing.applyGradient = false;
                    break;
                case "JueXing":
                    condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(21);
                    if (!CommonUtils.ReachCondition(condition.gKCondition, condition.levelCondition, condition.arenaStage, condition.victoryCount, false, 0))
                    {
                        return;
                    }
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<EquipmentStarUpUI>().Close();
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengWeiEquipmentQiangHua>().Close();
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<EquipmentJuexingUI>().Open(KengweiIndex, EquipmentIndex, mNonPersistenLogicMember.Node);
                    mNonPersistenLogicMember.Qianghua.applyGradient = true;
                    mNonPersistenLogicMember.Juexing.applyGradient = false;
                    mNonPersistenLogicMember.ShengXing.applyGradient = true;
                    break;
                default:
                    break;
            }
            // Any other button name skips the switch and still moves the marker and plays the
            // sound.
            CommonUtils.AddChild(button, mNonPersistenLogicMember.functionClick.gameObject);
            mNonPersistenLogicMember.functionClick.localPosition = new Vector3(0, -15, 0);
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._force, 0);

        }

        private void CloseClick(GameObject Obj)
        {
            Close();
        }

        #region 红点

        /// <summary>
        /// Static, so it works while the screen is closed: it needs condition 3 to be met, a main
        /// player to exist, the main commander to have a red point, and
        /// HunSiCaoZuo.mCloseKengWeiIndex[1] to be false.
        /// </summary>
        public static bool IsShowRedPointByEnter()
        {
            OpeningCondition condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(3);
            if (!CommonUtils.ReachCondition(condition.gKCondition, condition.levelCondition, condition.arenaStage, condition.victoryCount, true, 0))
            {
                return false;
            }
            if(PlayState.mainPlayer == null)
            {
                return false;
            }
            if (IsShowRedPointByHs(eFormationJob.EFJ_MainCommander) && !HunSiCaoZuo.mCloseKengWeiIndex[1])
            {
                return true;
            }
            return false;
            
        }

        /// <summary>
        /// True as soon as any equipment index of the kengwei qualifies; a missing kengwei or a
        /// null Equipments array gives false.
        /// </summary>
        public static bool IsShowRedPointByHs(eFormationJob kengwei)
        {
            KengWeiInfo KWinfo = PlayState.mainPlayer.GetKengWeiInfoByJob(kengwei);
            if (KWinfo == null)
            {
                return false;
            }
            if (KWinfo.Equipments != null)
            {
                for (int i = 0; i < KWinfo.Equipments.Length; i++)
                {
                    if (isShowRedPointByEq(kengwei, i))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True if any of four upgrade checks holds for the 0-based equipment index; the first
        /// match returns, so the order affects only how many checks run.
        /// </summary>
        public static bool isShowRedPointByEq(eFormationJob KengweiIndex, int Eqindex)
        {
            if (PlayState.mainPlayer == null)
            {
                return false;
            }
            KengWeiInfo info = PlayState.mainPlayer.GetKengWeiInfoByJob(KengweiIndex);
            if (info == null)
            {
                return false;
            }
            if (KengWeiEquipmentQiangHua.IsCanJiaGuByEquipment(KengweiIndex, Eqindex))
            {
                return true;
            }
            if (KengWeiEquipmentQiangHua.IsCanStarUpByEquipment(KengweiIndex, Eqindex))
            {
                return true;
            }
            if (EquipmentJuexingUI.IsShowRedPointByJuexing(KengweiIndex, Eqindex))
            {
                return true;
            }
            if (EquipmentJuexingUI.IsShowPointByJinjie(KengweiIndex, Eqindex))
            {
                return true;
            }
            return false;

        }

        private void RedPointJudgeByHs()
        {
            for (int i = 1; i <= 5; i++)
            {
                if (IsShowRedPointByHs((eFormationJob)i))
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
        /// Each cell shows at most one mark. A locked cell or a null info shows none; a cell where
        /// IsCanJiaGuByEquipment holds shows the arrow and hides the red point; any other cell
        /// shows the red point when star-up, jinjie or juexing is possible.
        /// </summary>
        private void RedPointJudgeByEq(int curKw)
        {
            KengWeiInfo info = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)curKw);
            // Reads the same GlobalSetup level array that Open stored in openlevel.
            int[] openLevel = Singleton<GlobalSetup>.GetSingleton().mEquipmentOpenLevel;
            for (int i = 0; i < 6; i++)
            {
                if (info != null)
                {
                    if (PlayState.mainPlayer.Attribute.mLevel < openLevel[i])
                    {
                        mNonPersistenLogicMember.JianTou[i].gameObject.SetActive(false);
                        mNonPersistenLogicMember.EqRedPoint[i].gameObject.SetActive(false);
                    }
                    else if (KengWeiEquipmentQiangHua.IsCanJiaGuByEquipment((eFormationJob)curKw, i))
                    {
                        mNonPersistenLogicMember.JianTou[i].gameObject.SetActive(true);
                        mNonPersistenLogicMember.EqRedPoint[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        mNonPersistenLogicMember.JianTou[i].gameObject.SetActive(false);
                        if (KengWeiEquipmentQiangHua.IsCanStarUpByEquipment((eFormationJob)curKw, i) || EquipmentJuexingUI.IsShowPointByJinjie((eFormationJob)curKw, i) || EquipmentJuexingUI.IsShowRedPointByJuexing((eFormationJob)curKw, i))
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
                    mNonPersistenLogicMember.JianTou[i].gameObject.SetActive(false);
                    mNonPersistenLogicMember.EqRedPoint[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// curEq is 1-based and is turned into a 0-based index for the checks. Each function red
        /// point is set on its own, so unlike the cells, the Qianghua point does not hide the
        /// others.
        /// </summary>
        private void FunctionRedJudge(int curKw, int curEq)
        {
            KengWeiInfo info = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)curKw);

            if (KengWeiEquipmentQiangHua.IsCanJiaGuByEquipment((eFormationJob)curKw, curEq - 1))
            {
                mNonPersistenLogicMember.QhRedPoint.gameObject.SetActive(true);
            }
            else
            {
                mNonPersistenLogicMember.QhRedPoint.gameObject.SetActive(false);
            }
            if (KengWeiEquipmentQiangHua.IsCanStarUpByEquipment((eFormationJob)curKw, curEq - 1))
            {
                mNonPersistenLogicMember.SxRedPoint.gameObject.SetActive(true);
            }
            else
            {
                mNonPersistenLogicMember.SxRedPoint.gameObject.SetActive(false);
            }
            // The JueXing button's red point covers both the juexing and the jinjie checks.
            if (EquipmentJuexingUI.IsShowRedPointByJuexing((eFormationJob)curKw, curEq - 1) || EquipmentJuexingUI.IsShowPointByJinjie((eFormationJob)curKw, curEq - 1))
            {
                mNonPersistenLogicMember.JxRedPoint.gameObject.SetActive(true);
            }
            else
            {
                mNonPersistenLogicMember.JxRedPoint.gameObject.SetActive(false);
            }
        }

        #endregion

    }

}
