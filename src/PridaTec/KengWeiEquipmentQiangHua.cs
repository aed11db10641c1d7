/*
 * Drives a screen for one equipment slot of a formation position (KengWei): it shows the slot's
 * stats and lets the player raise its level (the QiangHua panel) or its reinforce level (the JiaGu
 * panel). Init must run before Open, because Open registers events on the receiver that Init
 * creates; Open builds the UI, binds the buttons and draws both views. Button handlers only send
 * network requests, and OnEvent reloads the equipment and redraws when result events arrive.
 * Per-open data lives in NonPersistenLogicMember, which Close drops. The static helpers at the end
 * answer "can this slot level up, reinforce or star up" for other screens, using a 0-based
 * equipment index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NetProto;
using ResourceControl;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// One instance serves one open screen at a time. Per-open state sits in
    /// mNonPersistenLogicMember, while the slot being edited is kept in the static KengweiIndex and
    /// EquipmentIndex so that every network message uses the same pair.
    /// </summary>
    public class KengWeiEquipmentQiangHua : BaseUI
    {
        /// <summary>
        /// Cast to eFormationJob for lookups and messages. Open sets it, and so does the
        /// EN_REFERESH_EQUIPMENT handler.
        /// </summary>
        public static int KengweiIndex = 1;
        /// <summary>
        /// 1-based inside this screen: Open and the event handlers read Equipments[EquipmentIndex -
        /// 1], yet the raw value is cast to EEquipmentType for messages. The static helpers below
        /// take a 0-based index instead.
        /// </summary>
        public static int EquipmentIndex = 1;
        #region UI显示
        /// <summary>
        /// Child paths under the created UI, resolved through CommonUtils.GetComponent every time
        /// they are used rather than cached; UIName is the prefab name passed to Create2DUI.
        /// </summary>
        private string UIName;
        private string mEquipmentIcon;
        private string mEquipmentNameago;
        private string mEquipmentNameNext;
        private string mShuXingName_1;
        private string mShuXingShuZhi_1;
        private string mShuXingName_2;
        private string mShuXingShuZhi_2;
        private string mQiangHua;
        private string mNextJiaGu;
        private string mQiangHuaGoldConsum;
        private string mQiangHuaButton;
        private string mYiJianQiangHuaButton;
        private string mNextJiaGuTrs;
        private string mEqJiaGuLimitTips;
        private string mJiaGu;
        private string mCaiLiao;
        private string mJiaGuGoldConsum;
        private string mJiaGuButton;
        /// <summary>
        /// The label shown in place of a panel once the level or reinforce level has reached the
        /// end of its config list.
        /// </summary>
        private string mManJiqianghua;
        private string mJianTou;
        private string mTableJiaGu;
        private string mTexture;
        #endregion

        #region 加固需求材料初始化
        /// <summary>
        /// Total material shortfall for the next reinforce step, summed over every required item by
        /// RefreshJiaGuUI; for example, needing 5 and having 3 of one item and needing 2 and having
        /// 4 of another gives 2. JiaGuButtonOnClick only sends the request while this is 0 or less.
        /// </summary>
        public int ZuanShi = 0;
        /// <summary>
        /// Item info and item UI wrappers, one of each added per material tile that RefreshJiaGuUI
        /// builds.
        /// </summary>
        List<AnyItemUI> AnyItemuiList;
        List<AnyItemInfo> AnyItemInfoList;
        #endregion

        #region 加固材料Pos，方便生成
        /// <summary>
        /// Tile positions indexed by tile count minus one, so entry n-1 lays out n tiles 100 units
        /// apart around x = 12; the table covers one to four tiles.
        /// </summary>
        private List<Vector3[]> mPos;

        #endregion
        #region 非持久化数据
        /// <summary>
        /// Data that exists only while the screen is open: Open creates it and Close destroys it,
        /// so any handler that runs after Close would find it null.
        /// </summary>
        public class NonPersistenLogicMember
        {
            /// <summary>
            /// Snapshot of the player's gold taken in RefreshUI; the checks elsewhere read
            /// PlayState directly.
            /// </summary>
            public int CurJinBi;
            /// <summary>
            /// Gold cost of the next level step, set by RefreshUI and read by both QiangHua click
            /// handlers and the gold-update colouring. Result events zero it before RefreshUI fills
            /// it again.
            /// </summary>
            public int QiangHuaGoldComsum;
            /// <summary>
            /// Config row for reinforce level reinforce_level + 1. It is null when the config has
            /// no further row, and the code treats that case as "no reinforce gate".
            /// </summary>
            public EquipmentReinforceCfg equipmentReinforceCfg;
            
            public KengWeiInfo kengweiInfo;
            public Equipment equipment;
            public int mBattlePow;
            /// <summary>
            /// Per-stat bonus that comes from the equipment level, in the fixed order attack,
            /// spell, armor, spell resistance, hp, matching the base-stat arrays built in
            /// RefreshUI.
            /// </summary>
            public float[] ShuXing=new float[5];
            /// <summary>
            /// Effect texture. Its alpha is kept at 0 and set to 1 only while a result animation
            /// plays.
            /// </summary>
            public UITexture textrue;
            /// <summary>
            /// Level ratio from GlobalSetup: the equipment level must stay below kengweiInfo.mLevel
            /// times this value. For example, a ratio of 1.5 at position level 20 allows levels
            /// below 30.
            /// </summary>
            public float UpGradeXiShu;
            public UILabel mEqJiaGuLimitTips;

            /// <summary>
            /// Clears only the config reference; Close then drops the whole object.
            /// </summary>
            public void Destory()
            {
                equipmentReinforceCfg = null;
            }
        }
        #endregion
        #region 持久化数据
        /// <summary>
        /// Has no members; Init still creates an instance for the lifetime of the module.
        /// </summary>
        private class PersistenLogicMember
        {
        }
        #endregion
        NonPersistenLogicMember mNonPersistenLogicMember;
        PersistenLogicMember mPersistenLogicMember;
        EventReceiver mEventReceiver;
        /// <summary>
        /// Set while a repeated level-up is running. QiangHuaMoreOnClick sets it, Update sends one
        /// request per tick until a condition fails, and Close or a slot switch sends
        /// NET_CCMsgEquipmentUpgradeOneKey first if it is still set.
        /// </summary>
        public bool istrigger;
        /// <summary>
        /// Unscaled seconds since the last repeated request; Update adds to it every frame and
        /// resets it to 0 after each send.
        /// </summary>
        public float detaltimes;
        /// <summary>
        /// The equipment level at which repeated level-ups stop so a reinforce can happen. It is
        /// taken from the next reinforce row's EquipmentGradeNeed, or is the fixed 100 when no row
        /// exists.
        /// </summary>
        public int refrence;

        #region 事件注册
        /// <summary>
        /// Events that matter only while the screen is open; Open registers them and Close removes
        /// the same eight.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_REFERESH_EQUIPMENT);
            mEventReceiver.RegisterEvent(EEventName.EN_EAT_LEVEL);
            mEventReceiver.RegisterEvent(EEventName.EN_EAT_REINFORCE_LEVEL);
            mEventReceiver.RegisterEvent(EEventName.ALLQIANGHUA);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_SET_GOODS);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_LEVELUP);        
        }
        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_LEVELUP);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_SET_GOODS);
            mEventReceiver.UnregisterEvent(EEventName.EN_REFERESH_EQUIPMENT);
            mEventReceiver.UnregisterEvent(EEventName.EN_EAT_LEVEL);
            mEventReceiver.UnregisterEvent(EEventName.EN_EAT_REINFORCE_LEVEL);
            mEventReceiver.UnregisterEvent(EEventName.ALLQIANGHUA);
        }
        /// <summary>
        /// Empty hook, called from Init; the matching removal is called from UnInit.
        /// </summary>
        private void RegistPersistenEvent()
        {

        }
        private void UnRegistPersistenEvent()
        {

        }
        #endregion
        #region 绑定UI
        /// <summary>
        /// Builds only the child path strings and the tile layout table. No UI object exists until
        /// Open runs.
        /// </summary>
        public KengWeiEquipmentQiangHua()
        {
            UIName = "EqipmentQiangHua";
            mEquipmentIcon = "Icon";
            mEquipmentNameago = "EquipmentLevelago";
            mEquipmentNameNext = "EquipmentLevelNext";
            mShuXingName_1 = "ShuXing1";
            mShuXingShuZhi_1 = "ShuXing1/ShuZhi";
            mShuXingName_2 = "ShuXing2";
            mShuXingShuZhi_2 = "ShuXing2/ShuZhi";
            mQiangHua = "QiangHua";
            mNextJiaGu = "QiangHua/NextJiaGu/DengJi";
            mQiangHuaGoldConsum = "QiangHua/GoldConsum";
            mQiangHuaButton = "QiangHua/QiangHuaButton";
            mYiJianQiangHuaButton = "QiangHua/YiJianQiangHuaButton";
            mNextJiaGuTrs = "QiangHua/NextJiaGu";
            mEqJiaGuLimitTips = "JiaGu/EqJiaGuLimitTips";
            mJiaGu = "JiaGu";
            mCaiLiao = "JiaGu/{0}";
            mJiaGuGoldConsum = "JiaGu/GoldConsum";
            mJiaGuButton = "JiaGu/JiaGuButton";
            mManJiqianghua = "ManJiqianghua";
            mJianTou = "JianTou";
            mTableJiaGu = "JiaGu/Tables";
            mTexture = "Texture";

            AnyItemuiList = new List<AnyItemUI>();
            AnyItemInfoList = new List<AnyItemInfo>();
            // Example layouts: one tile sits at x = 12, two at -38 and 62, and three at -88, 12
            // and 112.
            List<Vector3[]> pos = new List<Vector3[]>(4);
            pos.Add(
                new Vector3[]
                {
                    new Vector3(12, 11.5f, 0)
                });
            pos.Add(
                new Vector3[]
                {
                    new Vector3(-38, 11.5f, 0),
                    new Vector3(62, 11.5f, 0)
                });
            pos.Add(
                new Vector3[]
                {
                    new Vector3(-88, 11.5f, 0),
                    new Vector3(12, 11.5f, 0),
                    new Vector3(112, 11.5f, 0)
                });
            pos.Add(
                new Vector3[]
                {
                    new Vector3(-138, 11.5f, 0),
                    new Vector3(-38, 11.5f, 0),
                    new Vector3(62, 11.5f, 0),
                    new Vector3(162, 11.5f, 0)
                });
            mPos = pos;
        }
        #endregion 
        /// <summary>
        /// Creates the event receiver that routes into OnEvent. Open and Close register and remove
        /// events on it, so Init has to come first.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();

            mState = UIModulesState.init;
        }
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }
        #region 接口
        /// <summary>
        /// Does nothing if the screen is already open. equipmentindex is 1-based: a value of 1
        /// reads Equipments[0].
        /// </summary>
        public void Open(int kengweiindex, int equipmentindex, Transform parent)
        {
            if (mState == UIModulesState.open)
                return;


            // Creates the UI afresh on each open at depth Level_10000; Close destroys it again.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(
                UIName,
                UI2DBase.DepthLevel.Level_10000,
                UI2DBase.IntractiveWhitSceneType.Default);
            // Must exist before any of the lookups below write into it.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase.GameObject.transform.parent = parent;
            mUI2DBase.GameObject.transform.localPosition = Vector3.zero;
            mUI2DBase.Show();

            //顶部信息
            TopUI topUI = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>();
            // The top bar's back action is routed to CloseClik, which closes this screen and its
            // parent screen as well.
            UIEventListener.VoidDelegate callback = CloseClik;
            string title = StrTable.getStr(100664u, "Code.txt");
            List<PublicEnum.MoneyType> List = new List<PublicEnum.MoneyType>();
            List.Add(PublicEnum.MoneyType.MT_TILI);
            List.Add(PublicEnum.MoneyType.MT_RedDiamond);
            List.Add(PublicEnum.MoneyType.MT_BlueDiamond);
            List.Add(PublicEnum.MoneyType.MT_JinBi);
            topUI.RegisterBackEvent(callback, title, List);

            mState = UIModulesState.open;

            // Enables per-frame Update calls, which the repeated level-up relies on.
            RegistUpdate();
            RegistNonPersistenEvent();
            // The position is found by casting the index to eFormationJob, and the equipment is
            // then read at equipmentindex - 1.
            mNonPersistenLogicMember.kengweiInfo = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)kengweiindex);
            mNonPersistenLogicMember.equipment = mNonPersistenLogicMember.kengweiInfo.Equipments[equipmentindex-1];

            //预先关闭加固界面
            CommonUtils.GetComponent<Transform>(mUI2DBase, mJiaGu).gameObject.SetActive(false);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mManJiqianghua).gameObject.SetActive(false);

            mNonPersistenLogicMember.textrue = CommonUtils.GetComponent<UITexture>(mUI2DBase, mTexture);
            // Alpha 0 keeps the result effect invisible until a result event sets it to 1.
            mNonPersistenLogicMember.textrue.alpha = 0;

            mNonPersistenLogicMember.mEqJiaGuLimitTips = CommonUtils.GetComponent<UILabel>(mUI2DBase, mEqJiaGuLimitTips);

            // The statics are written only after the equipment has loaded, and from then on every
            // message uses them.
            KengweiIndex = kengweiindex;
            EquipmentIndex = equipmentindex;
          
            mNonPersistenLogicMember.UpGradeXiShu = Singleton<GlobalSetup>.GetSingleton().EquipmentUpgradeRatio;

            // Each of the three buttons goes through UIButtonDelayMgr with the same arguments.
            // Only the handler differs: JiaGu, single QiangHua and repeated QiangHua.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(
                this,
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiaGuButton).gameObject,
                1,
                new UIEventListener.VoidDelegate[] { JiaGuButtonOnClick },
                null,
                null,
                false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(
                this,
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mQiangHuaButton).gameObject,
                1,
                new UIEventListener.VoidDelegate[] { QiangHuaOneceOnClick },
                null,
                null,
                false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(
                this,
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mYiJianQiangHuaButton).gameObject,
                1,
                new UIEventListener.VoidDelegate[] { QiangHuaMoreOnClick },
                null,
                null,
                false);
            // The upgrade view is computed first, so its costs and refrence are set, then the
            // reinforce view is shown as well.
            RefreshUI();
            // Runs second, so the name and stat labels end up showing the reinforce-level figures
            // that RefreshJiaGuUI writes over the ones RefreshUI set.
            RefreshJiaGuUI();
        }
        /// <summary>
        /// Draws the level view. It reloads the costs and the next reinforce row, sums base, level
        /// bonus and reinforce bonus for each stat, and then branches on whether another level row
        /// exists. If the level has reached the next reinforce row's EquipmentGradeNeed, it
        /// switches to the JiaGu panel.
        /// </summary>
        public void RefreshUI()
        {
            mNonPersistenLogicMember.CurJinBi = PlayState.mainPlayer.Attribute.mCurJinBi;
            // Gold needed for the step from the current level, which the click handlers and Update
            // compare against.
            mNonPersistenLogicMember.QiangHuaGoldComsum =
                Singleton<EquipmentUpgradeCfgMgr>.GetSingleton().GetGoldConsum((uint)mNonPersistenLogicMember.equipment.level);
            // Same lookup as in RefreshJiaGuUI: the row for reinforce_level + 1.
            mNonPersistenLogicMember.equipmentReinforceCfg =
                Singleton<EquipmentReinforceCfgMgr>.GetSingleton().GetEquipmentReinforceByLevel((uint)(mNonPersistenLogicMember.equipment.reinforce_level + 1));

            mNonPersistenLogicMember.textrue.alpha = 0;

            // Display names in the same fixed order as the base-stat and bonus arrays, so a single
            // index picks the matching name and values.
            string[] ShuXing = new string[5] {
                StrTable.getStr(100510u, "Code.txt"),
                StrTable.getStr(100511u, "Code.txt"),
                StrTable.getStr(100512u, "Code.txt"),
                StrTable.getStr(100513u, "Code.txt"),
                StrTable.getStr(100514u, "Code.txt")};

            List<string> ShuXingnameList = new List<string>();
            List<float> ShuXingFloatList = new List<float>(); 

            float[] ShuXingDange = new float[5]{0,0,0,0,0};
            float[] BaseShuXingFloat = new float[5]
            {
                mNonPersistenLogicMember.equipment.Cfg.initAtt,
                mNonPersistenLogicMember.equipment.Cfg.initSpell,
                mNonPersistenLogicMember.equipment.Cfg.initArmor,
                mNonPersistenLogicMember.equipment.Cfg.initSpellres,
                mNonPersistenLogicMember.equipment.Cfg.initHp
            };

            // Bonus from the current reinforce level (not the next one), one value per stat in the
            // same order.
            ShuXingDange = Singleton<EquipmentReinforceCfgMgr>.GetSingleton().
            GetEquipmentReinforceAllShuXingByLevel((uint)mNonPersistenLogicMember.equipment.reinforce_level
            ,mNonPersistenLogicMember.equipment.type);


            CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mEquipmentIcon), mNonPersistenLogicMember.equipment.Cfg.tuji, mNonPersistenLogicMember.equipment.Cfg.tubiao);

            // Replaces the stored level bonus with the value for the current level and equipment
            // type.
            mNonPersistenLogicMember.ShuXing = Singleton<EquipmentUpgradeCfgMgr>.GetSingleton().
                GetAllShuXingJiacheng((uint)mNonPersistenLogicMember.equipment.level ,mNonPersistenLogicMember.equipment.type);
            // There is a next level while the level is below the number of upgrade rows. With 100
            // rows, level 99 shows "Lv.99" to "Lv.100", and level 100 takes the maxed branch.
            if (mNonPersistenLogicMember.equipment.level < Singleton<EquipmentUpgradeCfgMgr>.GetSingleton().UpgradeCfgList.Count)
            {
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mEquipmentNameNext).gameObject.SetActive(true);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mEquipmentNameago).gameObject.SetActive(true);
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mJianTou).gameObject.SetActive(true);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mEquipmentNameago).transform.localPosition = new Vector3(175, 2, 0);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mEquipmentNameago).text = CommonUtils.QualityTextColor(mNonPersistenLogicMember.equipment.Cfg.name, mNonPersistenLogicMember.equipment.pinzhi) + " Lv." + mNonPersistenLogicMember.equipment.level;
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mEquipmentNameNext).text = CommonUtils.QualityTextColor(mNonPersistenLogicMember.equipment.Cfg.name, mNonPersistenLogicMember.equipment.pinzhi) + " Lv." + (mNonPersistenLogicMember.equipment.level + 1);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mNextJiaGu).gameObject.SetActive(true);


                // When a next reinforce row exists, its grade requirement becomes the stop level
                // for repeated upgrades and is shown as the next-JiaGu level.
                if (mNonPersistenLogicMember.equipmentReinforceCfg != null)
                {
                    this.refrence = mNonPersistenLogicMember.equipmentReinforceCfg.EquipmentGradeNeed;
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mNextJiaGuTrs).alpha = 1;
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mNextJiaGu).text = refrence.ToString();
                }
                else
                {
                    // With no next reinforce row, the requirement text is hidden and the fixed 100
                    // serves as the stop level.
                    this.refrence = 100;
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mNextJiaGuTrs).alpha = 0;
                }

                CommonUtils.GetComponent<UILabel>(mUI2DBase, mManJiqianghua).gameObject.SetActive(false);

                // Only stats with a nonzero base value are listed. For example, base attack 50,
                // level bonus 30 and reinforce bonus 10 give "+ 90", and the int cast cuts 89.7
                // down to 89.
                for (int i = 0; i < BaseShuXingFloat.Length; i++)
                {
                    if (BaseShuXingFloat[i] != 0)
                    {
                        ShuXingnameList.Add(ShuXing[i]);
                        ShuXingFloatList.Add(mNonPersistenLogicMember.ShuXing[i] + ShuXingDange[i] + BaseShuXingFloat[i]);
                    }
                }

                // The labels read entries 0 and 1, so the config must give at least two nonzero
                // base stats.
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXingName_1).text = ShuXingnameList[0];
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXingName_2).text = ShuXingnameList[1];
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXingShuZhi_1).text = "+ "+((int)ShuXingFloatList[0]).ToString();
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXingShuZhi_2).text = "+ "+((int)ShuXingFloatList[1]).ToString();

                // Same value as QiangHuaGoldComsum above, looked up again for the label.
                int CurGoldConsum = Singleton<EquipmentUpgradeCfgMgr>.GetSingleton().GetGoldConsum((uint)mNonPersistenLogicMember.equipment.level);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mQiangHuaGoldConsum).text = CurGoldConsum.ToString();

                // The cost turns red when the player holds less gold than it, and white otherwise.
                if (CurGoldConsum > PlayState.mainPlayer.Attribute.mCurJinBi)
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mQiangHuaGoldConsum).color = Color.red;
                }
                else
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mQiangHuaGoldConsum).color = Color.white;
                }
                // Reaching the next reinforce row's required grade swaps the panels. For example,
                // with EquipmentGradeNeed 20 and level 20, the QiangHua panel is hidden, the JiaGu
                // panel is drawn and ZhuDangUI is closed.
                if (mNonPersistenLogicMember.equipmentReinforceCfg != null && mNonPersistenLogicMember.equipment.level == mNonPersistenLogicMember.equipmentReinforceCfg.EquipmentGradeNeed)
                {
                    CommonUtils.GetComponent<Transform>(mUI2DBase, mQiangHua).gameObject.SetActive(false);
                    CommonUtils.GetComponent<Transform>(mUI2DBase, mJiaGu).gameObject.SetActive(true);
                    RefreshJiaGuUI();
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhuDangUI>().Close();
                }
                else
                {
                    CommonUtils.GetComponent<Transform>(mUI2DBase, mQiangHua).gameObject.SetActive(true);
                    CommonUtils.GetComponent<Transform>(mUI2DBase, mJiaGu).gameObject.SetActive(false);
                }
            }
            else
            {
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mEquipmentNameago).text = CommonUtils.QualityTextColor(mNonPersistenLogicMember.equipment.Cfg.name, mNonPersistenLogicMember.equipment.pinzhi) + " Lv." + mNonPersistenLogicMember.equipment.level;
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mEquipmentNameNext).gameObject.SetActive(false);
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mJianTou).gameObject.SetActive(false); 
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mEquipmentNameago).transform.localPosition = new Vector3(277, 2, 0);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mNextJiaGu).gameObject.SetActive(false);
                CommonUtils.GetComponent<Transform>(mUI2DBase, mJiaGu).gameObject.SetActive(false);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mManJiqianghua).gameObject.SetActive(true);
                CommonUtils.GetComponent<Transform>(mUI2DBase, mQiangHua).gameObject.SetActive(false);

                // Same stat summing as the branch above, so the maxed view still shows the full
                // totals.
                for (int i = 0; i < BaseShuXingFloat.Length; i++)
                {
                    if (BaseShuXingFloat[i] != 0)
                    {
                        ShuXingnameList.Add(ShuXing[i]);
                        ShuXingFloatList.Add(mNonPersistenLogicMember.ShuXing[i] + ShuXingDange[i] + BaseShuXingFloat[i]);
                    }
                }

         
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXingName_1).text = ShuXingnameList[0];
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXingName_2).text = ShuXingnameList[1];
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXingShuZhi_1).text = "+ " + ((int)ShuXingFloatList[0]).ToString();
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXingShuZhi_2).text = "+ " + ((int)ShuXingFloatList[1]).ToString();

            }
        }
        /// <summary>
        /// Draws the reinforce view. The name label shows the reinforce level and the stats show
        /// base plus reinforce bonus only. If reinforcing is maxed, the maxed label replaces the
        /// panel; otherwise it rebuilds the material tiles, sums the shortfall into ZuanShi and
        /// sets the cost colour and the player-level gate.
        /// </summary>
        private void RefreshJiaGuUI()
        {
            // Refreshed here as well, because reinforce events call this method without RefreshUI.
            mNonPersistenLogicMember.equipmentReinforceCfg =
                Singleton<EquipmentReinforceCfgMgr>.GetSingleton().GetEquipmentReinforceByLevel((uint)(mNonPersistenLogicMember.equipment.reinforce_level + 1));
            GoodsPropertyCfg goodscfg = null;
            int needNum = 0;
            // Reset so the shortfall is summed afresh from the tiles built below.
            ZuanShi = 0;
            Dictionary<int, string[]> machiningNeed = null;
            float[] ShuXingDange = new float[5] { 0, 0, 0, 0, 0 };
            string[] ShuXingName = new string[5] {
                StrTable.getStr(100510u, "Code.txt"),
                StrTable.getStr(100511u, "Code.txt"),
                StrTable.getStr(100512u, "Code.txt"),
                StrTable.getStr(100513u, "Code.txt"),
                StrTable.getStr(100514u, "Code.txt")};

            List<string> ShuXingnameList = new List<string>();
            List<float> ShuXingFloatList = new List<float>();
            
            ShuXingDange = Singleton<EquipmentReinforceCfgMgr>.GetSingleton().
            GetEquipmentReinforceAllShuXingByLevel((uint)mNonPersistenLogicMember.equipment.reinforce_level
            ,mNonPersistenLogicMember.equipment.type);

            // Writes over the level-based name text with the reinforce level.
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mEquipmentNameago).text = CommonUtils.QualityTextColor(mNonPersistenLogicMember.equipment.Cfg.name, mNonPersistenLogicMember.equipment.pinzhi) + " Lv." + (mNonPersistenLogicMember.equipment.reinforce_level);
            float[] EquipmentReinforceBaseShuXing = new float[5]
            {
                mNonPersistenLogicMember.equipment.Cfg.initAtt,
                mNonPersistenLogicMember.equipment.Cfg.initSpell,
                mNonPersistenLogicMember.equipment.Cfg.initArmor,
                mNonPersistenLogicMember.equipment.Cfg.initSpellres,
                mNonPersistenLogicMember.equipment.Cfg.initHp
            };

            // Filtered and ordered the same way as in RefreshUI; the level bonus is left out here.
            for (int k = 0; k < EquipmentReinforceBaseShuXing.Length; k++)
            {
                if (EquipmentReinforceBaseShuXing[k] != 0)
                {
                    ShuXingnameList.Add(ShuXingName[k]);
                    ShuXingFloatList.Add(ShuXingDange[k] + EquipmentReinforceBaseShuXing[k]);
                }
            }

            CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXingName_1).text = ShuXingnameList[0];
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXingName_2).text = ShuXingnameList[1];

            CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXingShuZhi_1).text = "+ " + ((int)ShuXingFloatList[0]).ToString();
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXingShuZhi_2).text = "+ " + ((int)ShuXingFloatList[1]).ToString();

            CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mEquipmentIcon), mNonPersistenLogicMember.equipment.Cfg.tuji, mNonPersistenLogicMember.equipment.Cfg.tubiao);
            // Reinforcing is maxed once reinforce_level reaches the number of reinforce rows.
            if (mNonPersistenLogicMember.equipment.reinforce_level >= Singleton<EquipmentReinforceCfgMgr>.GetSingleton().
                ReinforceCfglist.Count)
            {
                CommonUtils.GetComponent<Transform>(mUI2DBase, mJiaGu).gameObject.SetActive(false);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mManJiqianghua).gameObject.SetActive(true);
                mNonPersistenLogicMember.mEqJiaGuLimitTips.gameObject.SetActive(false);
            }
            else
            {
                CommonUtils.GetComponent<Transform>(mUI2DBase, mJiaGu).gameObject.SetActive(true);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mManJiqianghua).gameObject.SetActive(false);
                float[] EquipmentReinforceShuXing = Singleton<EquipmentReinforceCfgMgr>.GetSingleton()
                    .GetEquipmentReinforceShuXingByLevel((uint)(mNonPersistenLogicMember.equipment.reinforce_level + 1),
                        mNonPersistenLogicMember.equipment.type);

                List<float> ShuXingList = new List<float>();
                for (int i = 0; i < EquipmentReinforceShuXing.Length; i++)
                {
                    if (EquipmentReinforceShuXing[i] != 0)
                    {
                        ShuXingList.Add(EquipmentReinforceShuXing[i]);
                    }
                }
                // The result is keyed 0..n-1; each value holds the goods id at [0] and the needed
                // count as text at [1], which int.Parse reads.
                machiningNeed = Singleton<EquipmentReinforceCfgMgr>.GetSingleton()
                    .GetGetEquipmentReinforceNeedByLevel((uint)(mNonPersistenLogicMember.equipment.reinforce_level + 1),
                        mNonPersistenLogicMember.equipment.type);
                // The cost is compared with the player's gold for colouring, which OnEvent repeats
                // on each gold update.
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mJiaGuGoldConsum).text =
                    CommonUtils.NumberChangeKilo(mNonPersistenLogicMember.equipmentReinforceCfg.ConsumGold);
                if (mNonPersistenLogicMember.equipmentReinforceCfg.ConsumGold >
                    PlayState.mainPlayer.Attribute.mCurJinBi)
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mJiaGuGoldConsum).color = Color.red;
                }
                else
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mJiaGuGoldConsum).color = Color.white;
                }

                //刷新加固需求表
                var tableGo = CommonUtils.GetComponent<UITable>(mUI2DBase, mTableJiaGu).gameObject;
                // Old tiles are destroyed before new ones are built, so a refresh never stacks
                // duplicates in the table.
                CommonUtils.DestoryAllChildGameObject(tableGo);
                GameObject baotemplate = ResourceManager.LoadPrefabCareLocal("QiangHuaGoodsItem");

                // Picks the layout for the material count: with 3 materials it uses mPos[2],
                // giving x = -88, 12 and 112.
                Vector3[] pos = mPos[machiningNeed.Count - 1];
                for (int i = 0; i < machiningNeed.Count; i++)
                {
                    GameObject go = GameObject.Instantiate(baotemplate) as GameObject;
                    // The 1-based tile name is how HuoQuCaiLiaoOnClick finds the material again,
                    // by parsing the name and subtracting 1.
                    go.name = (i + 1).ToString();
                    CommonUtils.AddChild(tableGo, go);
                    go.transform.localScale = new Vector3(1, 1, 1);
                    go.transform.localPosition = pos[i];
                    goodscfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(machiningNeed[i][0]);
                    needNum = int.Parse(machiningNeed[i][1]);
                    // Clicking a tile opens the source screen for that material through
                    // HuoQuCaiLiaoOnClick.
                    AnyItemInfo goodsandnum = new AnyItemInfo
                    {
                        mID = goodscfg.mOriginalName,
                        mPinZhi = (PinZhi)goodscfg.mQuality,
                        mOnClick = HuoQuCaiLiaoOnClick,
                        mDefaultOnPressEnable = false,
                        Icon = {[0] = goodscfg.mIconAtlasName, [1] = goodscfg.mIconSpriteName}
                    };

                    AnyItemInfoList.Add(goodsandnum);

                    AnyItemUI aiui = new AnyItemUI(this, go, goodsandnum);
                    AnyItemuiList.Add(aiui);

                    int HaveNum = CommonUtils.GetGoodsCount(goodscfg.mOriginalName);
                    CommonUtils.GetComponent<UILabel>(go, "CaiLiaoSumAndNeed").text = CommonUtils.NumberChangeKilo(HaveNum) + "/" + CommonUtils.NumberChangeKilo(needNum);

                    // A shortage adds need minus have to ZuanShi (need 5, have 3 adds 2), greys
                    // the icon and marks the count red. Otherwise the icon stays bright and the
                    // count turns green.
                    if (CommonUtils.GetGoodsCount(goodscfg.mOriginalName) < needNum)
                    {
                        ZuanShi = ZuanShi + (needNum - CommonUtils.GetGoodsCount(goodscfg.mOriginalName));
                        CommonUtils.GetComponent<UISprite>(go, "WeiHuoQu").gameObject.SetActive(true);
                        BrightGreyIcon(CommonUtils.GetComponent<UISprite>(go, "Icon"), false);
                        CommonUtils.GetComponent<UILabel>(go, "CaiLiaoSumAndNeed").color = Color.red;
                    }
                    else
                    {
                        CommonUtils.GetComponent<UISprite>(go, "WeiHuoQu").gameObject.SetActive(false);
                        BrightGreyIcon(CommonUtils.GetComponent<UISprite>(go, "Icon"), true);
                        CommonUtils.GetComponent<UILabel>(go, "CaiLiaoSumAndNeed").color = Color.green;
                    }
                }

                // Same row as equipmentReinforceCfg; its grade requirement is checked against the
                // player's level, not the equipment's.
                var limit = Singleton<EquipmentReinforceCfgMgr>.GetSingleton().
                    GetEquipmentReinforceByLevel((uint)(mNonPersistenLogicMember.equipment.reinforce_level + 1));
                if (limit != null)
                {
                    // Below the required player level, the cost and button are hidden and the
                    // formatted tip shows the level needed.
                    if (CurZhuangBeiIsCanJiaGu(limit.EquipmentGradeNeed))
                    {
                        CommonUtils.GetGameObject(mUI2DBase, mJiaGuGoldConsum).SetActive(true);
                        CommonUtils.GetGameObject(mUI2DBase, mJiaGuButton).SetActive(true);
                        mNonPersistenLogicMember.mEqJiaGuLimitTips.gameObject.SetActive(false);
                    }
                    else
                    {
                        CommonUtils.GetGameObject(mUI2DBase, mJiaGuGoldConsum).SetActive(false);
                        CommonUtils.GetGameObject(mUI2DBase, mJiaGuButton).SetActive(false);
                        mNonPersistenLogicMember.mEqJiaGuLimitTips.gameObject.SetActive(true);
                        mNonPersistenLogicMember.mEqJiaGuLimitTips.text = string.Format(StrTable.getStr(100665u, "Code.txt"), limit.EquipmentGradeNeed);
                    }
                }
                else
                {
                    CommonUtils.GetGameObject(mUI2DBase, mJiaGuGoldConsum).SetActive(true);
                    CommonUtils.GetGameObject(mUI2DBase, mJiaGuButton).SetActive(true);
                    mNonPersistenLogicMember.mEqJiaGuLimitTips.gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// True when the player's level is at least levellimit, so equal passes: level 30 with
        /// limit 30 gives true.
        /// </summary>
        public static bool CurZhuangBeiIsCanJiaGu(int levellimit)
        {
            if (PlayState.mainPlayer.Attribute.mLevel < levellimit)
            {
                return false;
            }

            return true;
        }
        #endregion
        #region UI交互响应
        /// <summary>
        /// Full white restores the sprite, and 0.32 grey dims it; alpha stays 1 in both cases.
        /// </summary>
        public static void BrightGreyIcon(UISprite sprite, bool bright)
        {
            if (bright)
                sprite.color = new Color(1, 1, 1, 1);
            else
                sprite.color = new Color(0.32f, 0.32f, 0.32f, 1);
        }
        /// <summary>
        /// Sends the reinforce request only when nothing is short (ZuanShi at most 0) and gold
        /// covers the cost. If only materials are short, it shows a prompt; if gold is short, it
        /// shows the gold-lack message regardless of materials. It reads equipmentReinforceCfg as
        /// RefreshJiaGuUI last set it.
        /// </summary>
        private void JiaGuButtonOnClick(GameObject go)
        {
            if (ZuanShi <= 0 &&
                mNonPersistenLogicMember.equipmentReinforceCfg.ConsumGold <=
                PlayState.mainPlayer.Attribute.mCurJinBi)
            {
                MsgEquipmentIndex EquipmentReinforcemsg = new MsgEquipmentIndex();
                EquipmentReinforcemsg.kw_index = (eFormationJob)KengweiIndex;
                EquipmentReinforcemsg.equipment_index = (EEquipmentType)EquipmentIndex;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgEquipmentReinforce, EquipmentReinforcemsg, ENetSession.ENS_C2S);
            }
            else if (ZuanShi > 0 &&
                mNonPersistenLogicMember.equipmentReinforceCfg.ConsumGold <=
                PlayState.mainPlayer.Attribute.mCurJinBi)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100666u, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
            else
            {
                CommonUtils.JinBiLackMsg(mNonPersistenLogicMember.equipmentReinforceCfg.ConsumGold, UI2DBase.DepthLevel.Level_1920);
            }
        }

        /// <summary>
        /// While a repeated level-up is running, a click only ends the guide step. Otherwise it
        /// sends NET_CCMsgEquipmentUpgradeAll, which carries only the position index, when gold
        /// covers the cost and position level times ratio is above the equipment level. For
        /// example, position 20 at ratio 1.5 gives 30, so level 29 sends and level 30 shows a
        /// prompt.
        /// </summary>
        private void QiangHuaOneceOnClick(GameObject go)
        {
            if (istrigger)
            {
                GuideUI.Instance().GuideEnd(go.GetInstanceID());
                return;
            }
            if (PlayState.mainPlayer.Attribute.mCurJinBi >= mNonPersistenLogicMember.QiangHuaGoldComsum
                &&
                mNonPersistenLogicMember.kengweiInfo.mLevel * mNonPersistenLogicMember.UpGradeXiShu >
                mNonPersistenLogicMember.equipment.level)
            {
                MsgEquipmentIndex OneKeyUpgrademsg = new MsgEquipmentIndex();
                OneKeyUpgrademsg.kw_index = (eFormationJob)KengweiIndex;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgEquipmentUpgradeAll, OneKeyUpgrademsg, ENetSession.ENS_C2S);

            }
            else if (PlayState.mainPlayer.Attribute.mCurJinBi >= mNonPersistenLogicMember.QiangHuaGoldComsum
               &&
               mNonPersistenLogicMember.kengweiInfo.mLevel * mNonPersistenLogicMember.UpGradeXiShu <=
               mNonPersistenLogicMember.equipment.level)
            {
                GuideUI.Instance().GuideEnd(go.GetInstanceID());
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100667u, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
            else
            {
                GuideUI.Instance().GuideEnd(go.GetInstanceID());
                CommonUtils.JinBiLackMsg(mNonPersistenLogicMember.QiangHuaGoldComsum, UI2DBase.DepthLevel.Level_1920);
            }


        }

        /// <summary>
        /// Starts the repeated level-up by setting istrigger; the requests themselves go out from
        /// Update. Unlike Update, it does not check the refrence stop level, so the first Update
        /// tick decides whether anything is sent.
        /// </summary>
        private void QiangHuaMoreOnClick(GameObject go)
        {
            if (PlayState.mainPlayer.Attribute.mCurJinBi >= mNonPersistenLogicMember.QiangHuaGoldComsum
                &&
                mNonPersistenLogicMember.equipment.level< mNonPersistenLogicMember.kengweiInfo.mLevel * mNonPersistenLogicMember.UpGradeXiShu)
            {
                istrigger = true;
            }
            else if (PlayState.mainPlayer.Attribute.mCurJinBi < mNonPersistenLogicMember.QiangHuaGoldComsum
               &&
                mNonPersistenLogicMember.equipment.level < mNonPersistenLogicMember.kengweiInfo.mLevel * mNonPersistenLogicMember.UpGradeXiShu)
            {
                istrigger = false;
                CommonUtils.JinBiLackMsg(mNonPersistenLogicMember.QiangHuaGoldComsum, UI2DBase.DepthLevel.Level_1920);
            }
            else
            {
                istrigger = false;
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100667u, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
        }

        /// <summary>
        /// Sends one NET_CCMsgEquipmentUpgrade for the current slot, the same message Update sends
        /// on each repeat.
        /// </summary>
        private void Send()
        {
            MsgEquipmentIndex msg = new MsgEquipmentIndex();
            msg.kw_index = (eFormationJob)KengweiIndex;
            msg.equipment_index = (EEquipmentType)EquipmentIndex;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgEquipmentUpgrade, msg, ENetSession.ENS_C2S);
        }

        /// <summary>
        /// Rebuilds the material list and maps the tile name back to its entry (tile "2" reads
        /// entry 1). It then opens HuoQuTuJingUI for that goods id with the remaining need, floored
        /// at 0: need 5 with 7 held passes 0.
        /// </summary>
        private void HuoQuCaiLiaoOnClick(GameObject go)
        {
            Dictionary<int, string[]> machiningNeed = null;
            machiningNeed = Singleton<EquipmentReinforceCfgMgr>.GetSingleton()
                .GetGetEquipmentReinforceNeedByLevel((uint)(mNonPersistenLogicMember.equipment.reinforce_level + 1),
                    mNonPersistenLogicMember.equipment.type);
            int id = int.Parse(go.transform.name);
            GoodsPropertyCfg goodscfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(machiningNeed[id - 1][0]);
            int havenum = CommonUtils.GetGoodsCount(goodscfg.mOriginalName);
            int neednum = int.Parse(machiningNeed[id - 1][1]);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HuoQuTuJingUI>().Open(false);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HuoQuTuJingUI>()
                .Refresh(goodscfg.mOriginalName, neednum - havenum > 0 ? neednum - havenum : 0);

        }
        /// <summary>
        /// Posts a short prompt event carrying the text under the "MSG" key.
        /// </summary>
        private void BoxMsg(string msg)
        {
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            evt.AddParam("MSG", msg);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }
        /// <summary>
        /// Does nothing unless the screen is open. A repeat still running is handed to the server
        /// as one NET_CCMsgEquipmentUpgradeOneKey, using the current indices. Teardown then runs in
        /// order: stop updates, unregister events, drop state, hide and destroy the UI, and release
        /// the top bar back event.
        /// </summary>
        public override void Close()
        {
            if (mState != UIModulesState.open)
                return;
            if (this.istrigger)
            {
                MsgEquipmentIndex msg = new MsgEquipmentIndex();
                msg.kw_index = (eFormationJob)KengweiIndex;
                msg.equipment_index = (EEquipmentType)EquipmentIndex;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgEquipmentUpgradeOneKey, msg, ENetSession.ENS_C2S);
                this.istrigger = false;
                this.ZuanShi = 0;
            }
            UnRegistUpdate();
            UnRegistNonPersistenEvent();
            mNonPersistenLogicMember.Destory();
            mNonPersistenLogicMember = null;
            mUI2DBase.Hide();

            Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
            mUI2DBase = null;
            mState = UIModulesState.close;
            //顶部信息            
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
        }
        #endregion
        #region 事件处理
        /// <summary>
        /// Handles the registered events and returns false in every case.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                // Gold changes only recolour the two cost labels; the JiaGu cost is skipped when
                // no next reinforce row is loaded.
                case EEventName.EN_MAINPLAYER_JINBI_UPDATE://更新金币

                    if (mNonPersistenLogicMember.equipmentReinforceCfg != null)
                    {
                        if (mNonPersistenLogicMember.equipmentReinforceCfg.ConsumGold >
                            PlayState.mainPlayer.Attribute.mCurJinBi)
                        {
                            CommonUtils.GetComponent<UILabel>(mUI2DBase, mJiaGuGoldConsum).color = Color.red;
                        }
                        else
                        {
                            CommonUtils.GetComponent<UILabel>(mUI2DBase, mJiaGuGoldConsum).color = Color.white;
                        }

                    }
                    if (mNonPersistenLogicMember.QiangHuaGoldComsum >
                            PlayState.mainPlayer.Attribute.mCurJinBi)
                    {
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mQiangHuaGoldConsum).color = Color.red;
                    }
                    else
                    {
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mQiangHuaGoldConsum).color = Color.white;
                    }
                    break;
                // Goods changes redraw the material tiles, but only while a further reinforce
                // level exists.
                case EEventName.EN_MAINPLAYER_ADD_GOODS:
                case EEventName.EN_MAINPLAYER_SET_GOODS:

                    if (mNonPersistenLogicMember.equipment.reinforce_level <
                        Singleton<EquipmentReinforceCfgMgr>.GetSingleton().ReinforceCfglist.Count)
                    {
                        RefreshJiaGuUI();
                    }
                    break;

                // Handles a level result for this exact slot while open. It reloads the equipment,
                // clears the cached bonus and cost, plays the effect and the stat pulse, and then
                // RefreshUI recomputes everything, which may switch to the JiaGu panel.
                case EEventName.EN_EAT_LEVEL:
                {
                    if (mState == UIModulesState.open
                        && KengweiIndex == (int)evt.GetParam("kengweiIndex")
                        && EquipmentIndex == (int)evt.GetParam("equipmentIndex"))
                    {
                        GuideUI.Instance().GuideEnd(CommonUtils.GetGameObject(mUI2DBase, mYiJianQiangHuaButton).GetInstanceID());

                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhuDangUI>().Open(5);
                    

                        mNonPersistenLogicMember.kengweiInfo = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)(int)evt.GetParam("kengweiIndex"));
                  
                        mNonPersistenLogicMember.equipment = mNonPersistenLogicMember.kengweiInfo.Equipments[(int)evt.GetParam("equipmentIndex") - 1];
                        for (int i = 0; i < mNonPersistenLogicMember.ShuXing.Length; i++)
                        {
                            mNonPersistenLogicMember.ShuXing[i] = 0;
                        }

                        mNonPersistenLogicMember.QiangHuaGoldComsum = 0;

                        mNonPersistenLogicMember.textrue.alpha = 1;
                        //播放动画
                        CommonUtils.GetComponent<TweenScale>(mUI2DBase, mTexture).ResetToBeginning();
                        CommonUtils.GetComponent<TweenAlpha>(mUI2DBase, mTexture).ResetToBeginning();
                        CommonUtils.GetComponent<TweenScale>(mUI2DBase, mTexture).PlayForward();
                        CommonUtils.GetComponent<TweenAlpha>(mUI2DBase, mTexture).PlayForward();

                        ZuanShi = 0;

                        // A fresh array replaces the one just zeroed; RefreshUI overwrites it in
                        // either case.
                        mNonPersistenLogicMember.ShuXing=new float[5];

                        TweenScale But_1 = CommonUtils.GetComponent<TweenScale>(mUI2DBase, mShuXingShuZhi_1);
                        TweenScale But_2 = CommonUtils.GetComponent<TweenScale>(mUI2DBase, mShuXingShuZhi_2);

                        But_1.enabled = true;
                        But_1.ResetToBeginning();
                        But_1.PlayForward();
                        But_2.enabled = true;
                        But_2.ResetToBeginning();
                        But_2.PlayForward();

                        // Only the first label's tween resets both labels to white, so the two
                        // pulses are expected to end together; until then both stay green.
                        But_1.SetOnFinished(
                            delegate()
                            {
                                CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXingShuZhi_1).color = Color.white;
                                CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXingShuZhi_2).color = Color.white;
                            });

                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXingShuZhi_1).color = Color.green;
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXingShuZhi_2).color = Color.green;
                      
                          RefreshUI();
                      
                        Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_032", UISoundManager.UISoundType._force);
                    }

                    break;
                }
                // Switches the screen to the slot given in the event. A running repeat is first
                // closed out with NET_CCMsgEquipmentUpgradeOneKey for the old slot, because the
                // statics change only after the send. Only the reinforce view is redrawn here.
                case EEventName.EN_REFERESH_EQUIPMENT:
                {
                    if (mState == UIModulesState.open)
                    {
                         if (this.istrigger)
                         {
                             MsgEquipmentIndex msg = new MsgEquipmentIndex();
                             msg.kw_index = (eFormationJob)KengweiIndex;
                             msg.equipment_index = (EEquipmentType)EquipmentIndex;
                             Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgEquipmentUpgradeOneKey, msg, ENetSession.ENS_C2S);
                             this.istrigger = false;
                         }
                        KengweiIndex = (int)evt.GetParam("kengweiIndex");
                        EquipmentIndex = (int)evt.GetParam("equipmentIndex");
                        mNonPersistenLogicMember.kengweiInfo = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)(int)evt.GetParam("kengweiIndex"));
                        mNonPersistenLogicMember.equipment = mNonPersistenLogicMember.kengweiInfo.Equipments[(int)evt.GetParam("equipmentIndex") - 1];

                        for (int i = 0; i < mNonPersistenLogicMember.ShuXing.Length;i++ )
                        {
                            mNonPersistenLogicMember.ShuXing[i] = 0;
                        }

                        mNonPersistenLogicMember.QiangHuaGoldComsum = 0;

                        ZuanShi = 0;
                        RefreshJiaGuUI();
                    }
                    break;
                }
                // The guide step on the JiaGu button ends for any reinforce result, but the screen
                // redraws only when the result is for the slot being shown.
                case EEventName.EN_EAT_REINFORCE_LEVEL:
                {
                    if (mState == UIModulesState.open)
                    {
                        GuideUI.Instance().GuideEnd(CommonUtils.GetGameObject(mUI2DBase, mJiaGuButton).GetInstanceID());

                        if (KengweiIndex == (int)evt.GetParam("kengweiIndex")
                        && EquipmentIndex == (int)evt.GetParam("equipmentIndex"))
                        {
                            mNonPersistenLogicMember.kengweiInfo = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)(int)evt.GetParam("kengweiIndex"));

                            mNonPersistenLogicMember.equipment = mNonPersistenLogicMember.kengweiInfo.Equipments[(int)evt.GetParam("equipmentIndex") - 1];

                            for (int i = 0; i < mNonPersistenLogicMember.ShuXing.Length; i++)
                            {
                                mNonPersistenLogicMember.ShuXing[i] = 0;
                            }

                            mNonPersistenLogicMember.QiangHuaGoldComsum = 0;

                            ZuanShi = 0;

                            mNonPersistenLogicMember.textrue.alpha = 1;
                            //播放动画
                            CommonUtils.GetComponent<TweenScale>(mUI2DBase, mTexture).ResetToBeginning();
                            CommonUtils.GetComponent<TweenAlpha>(mUI2DBase, mTexture).ResetToBeginning();
                            CommonUtils.GetComponent<TweenScale>(mUI2DBase, mTexture).PlayForward();
                            CommonUtils.GetComponent<TweenAlpha>(mUI2DBase, mTexture).PlayForward();

                            ZuanShi = 0;

                            mNonPersistenLogicMember.ShuXing = new float[5];

                            TweenScale But_1 = CommonUtils.GetComponent<TweenScale>(mUI2DBase, mShuXingShuZhi_1);
                            TweenScale But_2 = CommonUtils.GetComponent<TweenScale>(mUI2DBase, mShuXingShuZhi_2);

                            But_1.enabled = true;
                            But_1.ResetToBeginning();
                            But_1.PlayForward();
                            But_2.enabled = true;
                            But_2.ResetToBeginning();
                            But_2.PlayForward();

                            But_1.SetOnFinished(
                                delegate()
                                {
                                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXingShuZhi_1).color = Color.white;
                                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXingShuZhi_2).color = Color.white;
                                });

                            CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXingShuZhi_1).color = Color.green;
                            CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXingShuZhi_2).color = Color.green;

                            RefreshJiaGuUI();
                        }
                    }
                        break;
                }
               // Clears the cached bonuses, cost and shortfall without redrawing, and does not
               // check the open state.
               case EEventName.ALLQIANGHUA:
                    {
                        GuideUI.Instance().GuideEnd(CommonUtils.GetGameObject(mUI2DBase, mQiangHuaButton).GetInstanceID());

                        for (int i = 0; i < mNonPersistenLogicMember.ShuXing.Length; i++)
                        {
                            mNonPersistenLogicMember.ShuXing[i] = 0;
                        }
                        mNonPersistenLogicMember.QiangHuaGoldComsum = 0;

                        ZuanShi = 0;
                        break;
                    }
                // Player level feeds the JiaGu level gate, so the reinforce view is redrawn.
                case EEventName.EN_MAINPLAYER_LEVELUP://英雄升级
                    {
                        if (mState == UIModulesState.open)
                        {
                            RefreshJiaGuUI();

                        }
                        break;
                    }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Back button handler: closes this screen and KengWeiEquipmentUI, then posts
        /// QIANGHUAEQUIPMENTFORSTRONG.
        /// </summary>
        private void CloseClik(GameObject obj)
        {
            Close();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengWeiEquipmentUI>().Close();
            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.QIANGHUAEQUIPMENTFORSTRONG));
        }

        #region update更新函数
        /// <summary>
        /// Adds unscaled time on every frame, even when no repeat is running, so the first request
        /// after QiangHuaMoreOnClick goes out on the next frame if 0.3 s have already passed. Each
        /// request needs enough gold, a level below position level times ratio, and a level below
        /// refrence. With refrence 20, level 19 sends and level 20 ends the repeat.
        /// </summary>
        public override void Update(float deltaTime)
        {
            detaltimes = detaltimes + Time.unscaledDeltaTime;
            if (detaltimes >= 0.3f && istrigger)
            {
               
                if (PlayState.mainPlayer.Attribute.mCurJinBi >=
                                Singleton<EquipmentUpgradeCfgMgr>.GetSingleton().
                                    GetGoldConsum((uint) mNonPersistenLogicMember.equipment.level)
                                &&
                                mNonPersistenLogicMember.equipment.level <
                                mNonPersistenLogicMember.kengweiInfo.mLevel*mNonPersistenLogicMember.UpGradeXiShu && mNonPersistenLogicMember.equipment.level<this.refrence)
                {
                    MsgEquipmentIndex msg = new MsgEquipmentIndex();
                    msg.kw_index = (eFormationJob)KengweiIndex;
                    msg.equipment_index = (EEquipmentType)EquipmentIndex;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgEquipmentUpgrade, msg, ENetSession.ENS_C2S);
                    detaltimes = 0;
                }
                else
                    istrigger = false;
            }

        }
        #endregion

        /// <summary>
        /// Uses a 0-based EquipmentIndex and returns true only when the feature gate with id 3 is
        /// met, gold covers the next level, the level is below the next reinforce row's grade
        /// requirement, and the level is below ratio times position level. With no next reinforce
        /// row, the fixed 90 is used as the grade limit.
        /// </summary>
        public static bool IsCanLevelUpByEquipment(eFormationJob KengWeiId, int EquipmentIndex)
        {
            KengWeiInfo kengweiInfo = PlayState.mainPlayer.GetKengWeiInfoByJob(KengWeiId);
            if (kengweiInfo == null)
            {
                return false;
            }
            var openG = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(3);
            var featureOpen = CommonUtils.ReachCondition(openG.gKCondition, openG.levelCondition, openG.arenaStage,
                openG.victoryCount, true, 0);
            if (!featureOpen)
            {
                return false;
            }
            if (kengweiInfo.Equipments.Length == 0)
            {
                return false;
            }
            // The index is checked only against an empty array, not against its length.
            Equipment equipment = kengweiInfo.Equipments[EquipmentIndex];
            int GoldConsum =
                    Singleton<EquipmentUpgradeCfgMgr>.GetSingleton().
                        GetGoldConsum((uint)equipment.level);
            int kengweiLevel=kengweiInfo.mLevel;
            int  Equipmentreinforce_level = equipment.reinforce_level; ;
         float  UpGradeXiShu= Singleton<GlobalSetup>.GetSingleton().EquipmentUpgradeRatio;

         EquipmentReinforceCfg limitxishu = Singleton<EquipmentReinforceCfgMgr>.GetSingleton().GetEquipmentReinforceByLevel((uint)(Equipmentreinforce_level+1));

         int equipreinforcelmit;
         if (limitxishu != null)
         {
             equipreinforcelmit = limitxishu.EquipmentGradeNeed;
         }
         else
         {
             equipreinforcelmit = 90;
         }
                
                
            if ( PlayState.mainPlayer.Attribute.mCurJinBi >=GoldConsum 
                && equipment.level < equipreinforcelmit
                && equipment.level< UpGradeXiShu*kengweiInfo.mLevel)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Uses a 0-based EquipmentIndex and passes the feature gate, the slot's open level, the
        /// existence of a next reinforce row and its player-level requirement. It then returns true
        /// only if gold covers the cost and every listed material is held in full.
        /// </summary>
        public static bool IsCanJiaGuByEquipment(eFormationJob KengWeiId ,int EquipmentIndex)
        {
            KengWeiInfo kengweiInfo = PlayState.mainPlayer.GetKengWeiInfoByJob(KengWeiId);
            if (kengweiInfo == null)
            {
                return false;
            }
            var openG = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(3);
            var featureOpen = CommonUtils.ReachCondition(openG.gKCondition, openG.levelCondition, openG.arenaStage,
                openG.victoryCount, true, 0);
            if (!featureOpen)
            {
                return false;
            }
            if (kengweiInfo.Equipments.Length == 0)
            {
                return false;
            }
            if (kengweiInfo.Equipments.Length <= EquipmentIndex)
            {
                return false;
            }
            // 做等级控制
            int[] kEquipmentOpenLevel = Singleton<GlobalSetup>.GetSingleton().mEquipmentOpenLevel;
            if (PlayState.mainPlayer.Attribute.mLevel < kEquipmentOpenLevel[EquipmentIndex])
            {
                return false;
            }
            Equipment equipment = kengweiInfo.Equipments[EquipmentIndex];
            int Equipmentreinforce_level = equipment.reinforce_level;
            Dictionary<int,string[]> machiningNeed = null ;
            EquipmentReinforceCfg eq = Singleton<EquipmentReinforceCfgMgr>.GetSingleton()
                .GetEquipmentReinforceByLevel((uint)(Equipmentreinforce_level + 1));
            if (eq == null)
            {
                return false;
            }
          
            // 增加属性开启条件的判断
            if (!CurZhuangBeiIsCanJiaGu(eq.EquipmentGradeNeed))
            {
                return false;
            }
 
            machiningNeed = Singleton<EquipmentReinforceCfgMgr>.GetSingleton()
                .GetGetEquipmentReinforceNeedByLevel((uint)(Equipmentreinforce_level + 1),
                    equipment.type);
            int cur_jinbi = PlayState.mainPlayer.Attribute.mCurJinBi;
            bool CanUpGrade = true;
            if (cur_jinbi >= eq.ConsumGold)
            {
                // Stops at the first material held below its required count.
                for (int j = 0; j < machiningNeed.Count; j++)
                {
                    int neednum = int.Parse(machiningNeed[j][1]);
                    if (CommonUtils.GetGoodsCount(machiningNeed[j][0]) < neednum)
                    {
                        CanUpGrade = false;
                        break;
                    }

                }
            }
            else
            {
                CanUpGrade = false;
            }
            return CanUpGrade;
        }

        /// <summary>
        /// Uses a 0-based EquipmentIndex and returns true only if the feature gate with id 20 and
        /// the slot open level pass, a row for star_level + 1 exists, and gold, player level, goods
        /// count and the star limit check are all met.
        /// </summary>
        public static bool IsCanStarUpByEquipment(eFormationJob KengWeiId, int EquipmentIndex)
        {
            KengWeiInfo kengweiInfo = PlayState.mainPlayer.GetKengWeiInfoByJob(KengWeiId);

            if (kengweiInfo == null)
            {
                return false;
            }
            var openG = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(20);
            var featureOpen = CommonUtils.ReachCondition(openG.gKCondition, openG.levelCondition, openG.arenaStage,
                openG.victoryCount, true, 0);
            if (!featureOpen)
            {
                return false;
            }

            if (kengweiInfo.Equipments.Length == 0)
            {
                return false;
            }
            if (kengweiInfo.Equipments.Length <= EquipmentIndex)
            {
                return false;
            }
            // 做等级控制
            int[] kEquipmentOpenLevel = Singleton<GlobalSetup>.GetSingleton().mEquipmentOpenLevel;
            if (PlayState.mainPlayer.Attribute.mLevel < kEquipmentOpenLevel[EquipmentIndex])
            {
                return false;
            }
            Equipment equipment = kengweiInfo.Equipments[EquipmentIndex];
            EquipMentStarUpCfg mEquipMentStarUpCfg = Singleton<EquipMentStarUpCfgMgr>.GetSingleton().GetEquipMentStarUpCfgByStar(equipment.star_level + 1);
            if (mEquipMentStarUpCfg == null)
            {
                return false;
            }
            var goodsCnt = (int)mEquipMentStarUpCfg.GoodsNum;
            var currentHave = CommonUtils.GetGoodsCount(mEquipMentStarUpCfg.GoodsId);
            var needJinbi = (int)mEquipMentStarUpCfg.ConsumeGold;
            var zuzhiDengji = (int)mEquipMentStarUpCfg.ZuZhiDengji;
            bool flagCanStarUp = false;
            if (PlayState.mainPlayer.Attribute.mCurJinBi >= needJinbi && PlayState.mainPlayer.Attribute.mLevel >= zuzhiDengji
                && currentHave >= goodsCnt && Singleton<EquipMentStarUpCfgMgr>.GetSingleton().IsCanStarUpByStarLimt(mEquipMentStarUpCfg.StarLevelLimt))
                flagCanStarUp = true;
            else
                flagCanStarUp = false;

            return flagCanStarUp;
        }

        /// <summary>
        /// Returns the slot's star level, or 0 when the position is missing, the feature gate with
        /// id 20 fails, the slot array is empty, or the slot entry is null.
        /// </summary>
        public static int GetKengWeiEquipStar(eFormationJob KengWeiId, int EquipmentIndex)
        {
            KengWeiInfo kengweiInfo = PlayState.mainPlayer.GetKengWeiInfoByJob(KengWeiId);

            if (kengweiInfo == null)
            {
                return 0;
            }
            var openG = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(20);
            var featureOpen = CommonUtils.ReachCondition(openG.gKCondition, openG.levelCondition, openG.arenaStage,
                openG.victoryCount, true, 0);
            if (!featureOpen)
            {
                return 0;
            }

            if (kengweiInfo.Equipments.Length == 0)
            {
                return 0;
            }
            Equipment equip = kengweiInfo.Equipments[EquipmentIndex];
            if (equip == null)
                return 0;
            return equip.star_level;
        }

        /// <summary>
        /// True when no equipment in positions 1 to 5 has a level above 1; positions that return
        /// null are skipped.
        /// </summary>
        private bool isFirstQiangHua()
        {
            for (int i = 0; i < 5;i++)
            {
                KengWeiInfo cur = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)(i+1));
                if (cur != null)
                {
                    for (int j = 0; j < cur.Equipments.Length; j++)
                    {
                        if (cur.Equipments[j].level>1)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }
    }
}
