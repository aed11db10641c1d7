/*
 * Holds state and logic for the activity window's partial class: child-path strings used with
 * FindChild to reach NGUI widgets in each activity panel, and per-activity item lists and lookup
 * tables. It also holds the logic for two activities. The fund activity (ACT_KAIFU_FOUND) reads
 * ActivityPropertyMgr's kaiFuFoundTableInfo and kaiFuFoundGetAwardResult, posts short prompts for
 * a claimed reward, greys that level's claim button through the static Award map and updates the
 * title badge. The grade-award activity (ACT_DENGJI_AWARD) rebuilds its scroll list from
 * gradeAwardInfo and shows a remaining-time text. Every refresh first finds its row in mTitleList
 * or mDetailPanel by activity type and sub-ID, and returns quietly when that row or its panel is
 * absent or hidden.
 */
using System;
using NetProto;
using UnityEngine;
using System.Collections.Generic;


namespace PridaTec
{
    public partial class ActivityMainUI
    {
		/// <summary>
		/// Paths from here on are relative names handed to FindChild. Those starting with the root
		/// node name resolve from the window root; the short ones resolve from inside a detail
		/// panel or an item prefab.
		/// </summary>
		private string mUIName = "ActivityMainUI";
		private string mRootName = "XianShi_5_20";
        private string mActivityPanel = "XianShi_5_20/DetailPanel";

		private string mBeiJing = "beijing";
		private string mClose = "XianShi_5_20/CloseBtn";
		private string mHelp = "XianShi_5_20/bangZhuAnNiu";
		
		private string mTitleScrollView = "XianShi_5_20/ActivityTitleList";
		private string mTitleTable = "XianShi_5_20/ActivityTitleList/Table";
		private string mTitleName = "XianShi_5_20/Title";
		private string mTitleNameShadow = "XianShi_5_20/Title/Title";

		private string mSC_Button = "BtnGet";
		private string mSC_ButtonMisoShu = "BtnGet/MiaoShu";
		private string mSC_3DModleTexture = "3DModle";
		private string mSC_3DModleXuanZhuan = "3DModle/XuanZhuan";
		private string mSC_JP = "JiangPing";
		private string mSC_JP_MS = "MS";
		private string mSC_JP_TB = "TuBiao";
		private string mSC_JP_ShuLiang = "ShuLiang";
		private string mSC_JP_WenHao = "WenHao";
		private string mSC_JP_XinJi = "XinJi";
		private string mSC_JP_TeXiao = "TeXiao";
		private string mSC_JP_SuiPian = "SuiPian";

		private string mGainButtonText = "Label";
		private string mGainButtonTextShadow = "Label/Label";
		private string DiKuang = "DiKuang";
		private string mItemIcon = "Icon";
		private string mCount = "Level";
		private string mStar = "Stars/";
		private string mSuiPianIcon = "SuiPianIcon";
		private string m7DaySignInTable = "XianShi_5_20/1/Table";
		private float mItemHeight = 153;
		
		private string mTalk = "Talk";
		private string mTalkContext = "Talk/Label";
		private string mTalkContextShadow = "Talk/Label/Label";
		//--------------------------超级QQ
		private string mVpDiBan = "SpriteVpDiBan";
		private string mVpIcon = "VpIcon";
		private string mVpNum = "VpNum";
		private string mVpNumShadow = "VpNum/VpNum";
		/// <summary>
		/// These three fields are static, so they are shared by every ActivityMainUI instance and
		/// outlive a rebuilt window. The buy limit starts at -1 rather than 0, so "not set yet" can
		/// be told apart from a real limit of zero.
		/// </summary>
		public static int mVipCanBuyItemCount = -1;
		public static int mVipBuyItemCount = 0;
		public static string mCurBoughtVIPGifts = "";

		//--------------------------吃鸡腿
		private string mChikenLegModel = "JiTui/ActivityEatChickenLeg";
		private string mChikenLegDeadEffect = "JiTui/eff_ui_jitui_dead/eff_ui_jitui_dead/eff_guangsu";
		private string mChikenLegIdleEffect = "JiTui/eff_ui_jitui_idle_2/eff_ui_jitui_idle_2/eff_jihui_reqi";

		//-------------------------三日冲值
		private string _3DayActivityTime = "HuoDongShiJian";
		
		private string _3DayActivityTable = "RongQi/Table";
		
		private string _3DayLeiJiChongZhi = "leiJiChongZhi";
		
		/// <summary>
		/// Both flags start as null and are static, like the per-activity dictionary below, so
		/// whatever is stored in them stays across window instances.
		/// </summary>
		private static string _3DayTimeEndFlag = null;
		private static string _3DayLeiJiChongZhiFlag = null;
		private static System.Collections.Generic.Dictionary<NetProto.ActivityType, string> countDownTimeFlagString = new System.Collections.Generic.Dictionary<NetProto.ActivityType, string>();
		public static float s3DayTableNeedTableYPos = 0;
		public static float m3DayChongZhiScrollViewRawPos = 0;

		private System.Collections.Generic.List<_3DayChongZhiAwardItem> m3DayChongZhiItems = new System.Collections.Generic.List<_3DayChongZhiAwardItem>();
		
		//--------------------------VIP礼包
		
		private string _VIPBuyLevelLabelName = "VIPLevel";
		
		private string _VIPBuyTableName = "Scroll View/Table";
		
		private string _VIPBuyScrollViewName = "Scroll View";
		
		/// <summary>
		/// Both flags start true. The mOldVipTableY start value of -1000 below lies outside the
		/// range a normal table position would take.
		/// </summary>
		public bool mRefreshVipBuyPosOnce = true;
		
		private System.Collections.Generic.List<VipBuyItem> mVipBuyItems = new System.Collections.Generic.List<VipBuyItem>();
		
		public bool mRefreshVipBuyOnce = true;
		
		public float mOldVipTableY = -1000;

		//--------------------------限购礼包
		private string mQFLB_VIP = "VIP";
		private string mQFLB_ExtraBuyCount = "EWaiCiShu";
		private string mQFLB_RestCount = "ShengYuCiShu";
		private string mQFLB_Table = "RongQi/Table";
		private string mQFLB_Item = "XianGouLiBao_Item";
		private string mQFLB_Item_BaoXiang_Kuang = "BaoXiang/DiKuang";
		private string mQFLB_Item_BaoXiang_Icon = "BaoXiang/Icon";
		private string mQFLB_Item_BaoXiang_SuiPian = "BaoXiang/SuiPian";
		private string mQFLB_Item_MiaoShu = "MiaoShu";
		private string MQFLB_Item_BuyNode = "GouMai";
		private string MQFLB_Item_BuyNode_ShuLiang = "GouMai/ShuLiang";
		private string MQFLB_Item_BuyNode_JiaGe = "GouMai/JiaGe";
		private string MQFLB_Item_BuyNode_GainBtn = "GouMai/GainBtn";
		private string MQFLB_Item_ShouWanNode = "ShouWan";
		/// <summary>
		/// The buy-ID table has two levels: an int key, then a map from each item's GameObject to
		/// its QFLB_Item record. A click handler that receives a GameObject can therefore get back
		/// the ID and price it was built with.
		/// </summary>
		private Dictionary<int, int> mQFLB_BuyCount = new Dictionary<int, int>();
		private Dictionary<int, Dictionary<GameObject, QFLB_Item>> mQFLB_BuyID = new Dictionary<int, Dictionary<GameObject, QFLB_Item>>();
		/// <summary>
		/// Per-row record for the limited-gift list. It keeps the ID and price, plus the item frame
		/// object and the raw item name used to build that frame.
		/// </summary>
		public class QFLB_Item
		{
			public int mID = 0;
			
			public int mPrice = 0;
			
			public GameObject mWuPingKuangObj = null;
			
			public string mOriName = "";
		}

		private string mTQCARD_GoToBuy = "BtnGoBuy";

		private string mTQCARD_Desc = "Desc";
        //--------------------------限购兑换

        private string mXSDH_Table = "RongQi/Table";

        private string mXSDH_Item = "XianShiDuiHuan_Item";

        private string mXSDH_RMBCount = "ZhuanShi/Count";

        private string mXSDH_WuPing_Kuang = "JiangPing/DiKuang";

        private string mXSDH_WuPing_Icon = "JiangPing/Icon";

        private string mXSDH_WuPing_Count = "JiangPing/Count";

        private string mXSDH_WuPing_Star = "JiangPing/Stars";

        private string mXSDH_WuPing_SuiPian = "JiangPing/SuiPianIcon";

        private string mXSDH_WuPing_RestCount = "ShengYu";

        private string mXSDH_WuPing_DuiHuan = "GainBtn";

        private Dictionary<int, Dictionary<GameObject, XSDH_Item>> mXSDH_DuiHuanID = new Dictionary<int, Dictionary<GameObject, XSDH_Item>>();

        /// <summary>
        /// Per-row record for the limited-exchange list. It keeps the row's own GameObject together
        /// with its ID, diamond cost, remaining count, quantity, star value and item frame.
        /// </summary>
        public class XSDH_Item
        {
            public UnityEngine.GameObject mItem;

            public int mID;

            public int mCostRMB;

            public int mRestCount;

            public int mCount;

            public int mStar;

            public GameObject mWuPingKuangObj = null;

            public string mOriName = "";
        }
		//--------------------------每日连充
		private string mMRLC_JE = "ChongZhi";
		
		private string mMRLC_Table = "RongQi/Table";
		
		private string mMRLC_Item = "DailyChouZhi_Item";
		
		private string mMRLC_Item_Tips = "Tips/Label";
		
		private string mMRLC_Item_Button = "GainBtn";
		
		private string mMRLC_Item_Button_Label = "GainBtn/Label";
		
		private string mMRLC_Item_WuPingNode = "JiangPing";
		
		private string mMRLC_Item_WuPing_Kuang = "DiKuang";
		
		private string mMRLC_Item_WuPing_Icon = "Icon";
		
		private string mMRLC_Item_WuPing_Count = "Count";
		
		private string mMRLC_Item_WuPing_SuiPianIcon = "SuiPianIcon";
		
		private string mMRLC_Item_WuPing_TeXiao = "TeXiao";
		
		/// <summary>
		/// Keyed by each row's GameObject so a handler can find that row's ID and later restyle its
		/// button sprite and label.
		/// </summary>
		private Dictionary<GameObject, MRLC_Item> mMRLC_LingQuID = new Dictionary<GameObject, MRLC_Item>();
		
		private partial class MRLC_Item
		{
			public int mID;
			
			public UISprite mButtonSprite;
			
			public UILabel mButtonLabel;
		}

        //每日充返
        private string mXHFL_JE = "ChongZhi";

        private string mXHFL_Table = "RongQi/Table";

        private string mXHFL_Item = "DailyChouZhi_Item";

        private string mXHFL_Item_Tips = "Tips/Label";

        private string mXHFL_Item_Button = "GainBtn";

        private string mXHFL_Item_Button_Label = "GainBtn/Label";

        private string mXHFL_Item_WuPingNode = "JiangPing";

        private string mXHFL_Item_WuPing_Kuang = "DiKuang";

        private string mXHFL_Item_WuPing_Icon = "Icon";

        private string mXHFL_Item_WuPing_Count = "Count";

        private string mXHFL_Item_WuPing_SuiPianIcon = "SuiPianIcon";

        private string mXHFL_Item_WuPing_TeXiao = "TeXiao";

        private Dictionary<GameObject, XHFL_Item> mXHFL_LingQuID = new Dictionary<GameObject, XHFL_Item>();

        //-----------------------单冲返利

        private string mDCFL_Table = "RongQi/Table";

        private string mDCFL_Item = "Act_Sigle_ChongZhi_Item";

        private string mDCFL_Item_RMB_Req = "MiaoShuBg/MiaoShu";

        private string mDCFL_Item_Quality = "BaoXiang/DiKuang";

        private string mDCFL_Item_Iocn = "BaoXiang/Icon";

        private string mDCFL_Item_Count = "BaoXiang/ShuLiang";

        private string mDCFL_Item_TimeLeft = "GouMai/ShuLiang";

        private string mDCFL_Item_Btn_Get = "GouMai/GainBtn";

        private string mDCFL_Item_Btn_ChongZhi = "GouMai/ChongZhiBtn";

        private string mDCFL_Item_Btn_Empty = "GouMai/EmptyBtn";

        private Dictionary<GameObject, DCFL_Item> mDCFL_ItemInfos = new Dictionary<GameObject, DCFL_Item>();

		//-------------------------我的奖励

		public Dictionary<GameObject, string> mAllGoods = new Dictionary<GameObject, string>();

		// 多日累充活动
		private string mMulitDayActivityTable = "RongQi/Table";
		private string mMulitDayLeiJiChongZhi = "leiJiChongZhi";
		/// <summary>
		/// Static, so these per-key flag strings stay across window instances, unlike the item
		/// dictionaries beside them, which belong to one instance.
		/// </summary>
		private static Dictionary<int, string> mMulitDayLeiJiChongZhiFlag = new Dictionary<int, string>();
		private static Dictionary<int, string> mMulitDayLeiJiChongZhiTitleFlag = new Dictionary<int, string>();
		private string mMulitDayLeiTitle = "Texture/Label";
		Dictionary<int, List<MulitChongZhiAwardItem>> mMulitDayChongZhiItems = new Dictionary<int, List<MulitChongZhiAwardItem>>();
		// 多日消费活动
		private string mMulitDayXiaoFeiActivityTable = "RongQi/Table";
		private string mMulitDayXiaoFeiLeiJiChongZhi = "leiJiChongZhi";
		private static Dictionary<int, string> mMulitDayLeiJiXiaoFeiFlag = new Dictionary<int, string>();
		private static Dictionary<int, string> mMulitDayLeiJiXiaoFeiTitleFlag = new Dictionary<int, string>();
		private string mMulitDayXiaoFeiLeiTitle = "Texture/Label";
		Dictionary<int, List<MulitXioaFeiAwardItem>> mMulitDayXiaoFeiAwardItems = new Dictionary<int, List<MulitXioaFeiAwardItem>>();


		//双蛋活动

		
		private string mJiTianFanLiActivityTable = "RongQi/Table";
		private string mJiTianFanLiDayLeiJiChongZhi = "leiJiChongZhi";
		private static Dictionary<int, string> mJiTianFanLiZhiFlag = new Dictionary<int, string>();
		Dictionary<int, List<JiTianFanLiAwardItem>> mJiTiFanLiItems = new Dictionary<int, List<JiTianFanLiAwardItem>>();	
		
		private string mPayOrChargeActivityTable = "RongQi/Table";
		
		private string mPayOrChargeRankLable = "PaiMing";
		private Dictionary<int, string> mPayRankZhiFlag = new Dictionary<int, string>();
		Dictionary<int, List<PayOrChargeRankItem>> mPayRankItems = new Dictionary<int, List<PayOrChargeRankItem>>();
		
		private string mPayOrChargeRankTitle = "Texture/Label";
		
		private string mPayOrChargeRankShuoMing = "HuoDongShuoMing";
		
		private string mPayOrChargeRankBtn = "PaiHangBang";
		Dictionary<int, List<PayOrChargeRankItem>> mChargeRankItems = new Dictionary<int, List<PayOrChargeRankItem>>();

        //圣诞活动
        Dictionary<int, CallWuJiangPlane> mCallWuJiangPlane = new Dictionary<int, CallWuJiangPlane>();
        private string mBuyAppointGoodsGetAwardActivityTable = "RongQi/Table";
        private Dictionary<int, string> mPayRankTitleFlag = new Dictionary<int, string>();
        private Dictionary<int, string> mChargeRankZhiFlag = new Dictionary<int, string>();
        private Dictionary<int, string> mChargeRankTitleFlag = new Dictionary<int, string>();
		Dictionary<int, List<BuyAppointGoodsGetAwardItem>> mBuyAppointGoodsGetAwardItems = new Dictionary<int, List<BuyAppointGoodsGetAwardItem>>();
		
		// VIP专属礼包活动
		private string mVIPAwardActivityTable = "RongQi/Table";
        private static Dictionary<int, string> mVIPAwardZhiFlag = new Dictionary<int, string>();
		private string mVIPAwardVIPLevel = "VIP";
        private Dictionary<int, string> mPayRankShuoMingFlag = new Dictionary<int, string>();
        private Dictionary<int, string> mChargeRankShuoMingFlag = new Dictionary<int, string>();
        Dictionary<int, List<VIPAwardItem>> mVIPAwardItems = new Dictionary<int, List<VIPAwardItem>>();

		// 单笔充值选一活动
		private string mSingleChargeSelectAwardActivityTable = "RongQi/Table";
		Dictionary<int, List<SingleChargeSelectAwardItem>> mSingleChargeSelectAwardItems = new Dictionary<int, List<SingleChargeSelectAwardItem>>();

		//--------------------------1stTip
		private System.Collections.Generic.List<_1stTipItem> m1stTipItems = new System.Collections.Generic.List<_1stTipItem>();



		/// <summary>
		/// Several of these paths are also used directly. getMiaoShu names the label that
		/// RefreshGetDes fills. buy and bought hold the same names that RefreshGetButton writes as
		/// literals ("GainBtn", "GainBtnGrey").
		/// </summary>
		string title1 = "Title1/Label";
		string miaoShu1 = "HuoDongMiaoShu1";
		string miaoShu2 = "HuoDongMiaoShu2";
		string miaoShu3 = "HuoDongMiaoShu3";
		string huoDongTime = "HuoDongShiJian";
		string getMiaoShu = "LingQuMiaoShu";
		string VIPLimit = "V3GouMai";
		string buy = "GainBtn";
		string bought = "GainBtnGrey";
        string Table = "RongQi/Table";
        /// <summary>
        /// Static map from a fund reward's needLevel (as uint) to that level's row object.
        /// RefreshGetButton indexes it with the claimed level, so an entry must exist for that
        /// level, or the dictionary indexer throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<uint, GameObject> Award = new Dictionary<uint, GameObject>();

        string RongQi = "RongQi";
        public List<OpenServiceFund> mItems = new List<OpenServiceFund>();

        private string _mExchangeGoodsScrollViewName = "RongQi";
        private string _mExchangeGoodsTableName = "RongQi/Table";
        private string _mExchangeGoodsTitleName = "mTitle/Label";
        private string _mExchangeGoodsDescName = "mDesc";

        public List<ExchangeGoodItem> _mEGItems = new List<ExchangeGoodItem>();

        //我要变强
        private string mGradeAwardScrollViewStr = "RongQi";
        private string mGradeAwardTableStr = "RongQi/Table";
        private string mGradeAwardTitleStr = "mTitle/Label";
        private string mGradeAwardDescStr = "Desc";
        private string mGradeAwardTimeStr = "Time";
        private string mGradeAwardLevelStr = "Level";
        public List<GradeAwardItem> mGradeAwardItemList = new List<GradeAwardItem>();

		
		/// <summary>
		/// mTitleList and mDetailPanel below are searched by (mType, mSubID) pairs. The fund
		/// lookups ask for sub-ID 0, while the grade-award panel lookup matches on type alone and
		/// takes the first hit.
		/// </summary>
		public ActivityWithSubID mCurSelType = new ActivityWithSubID();
        List<ActTitleItem> mTitleList = new List<ActTitleItem>();

        List<ActDetailPanel> mDetailPanel = new List<ActDetailPanel>();

        MagicBox mMagicBox = new MagicBox();
        //开服基金
        public void RefreshGetButton()
        {
            // Done first so the summary text updates even when the method returns early below.
            RefreshGetDes();
            // Every column whose needLevel equals the claimed level gets its prompts. For example,
            // a claim at level 30 matches only the column with needLevel 30, which then posts its
            // gold prompt, its diamond prompt and one prompt per goods entry.
            for (int i = 0; i < ActivityPropertyMgr.GetSingleton().kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo.Count; i++)
            {
                if (ActivityPropertyMgr.GetSingleton().kaiFuFoundGetAwardResult.getAwardLevel == ActivityPropertyMgr.GetSingleton().kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo[i].needLevel)
                {

                    if (ActivityPropertyMgr.GetSingleton().kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo[i].JinBi > 0)
                    {
                        Event shortpromptevent = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        shortpromptevent.AddParam("MSG", CommonUtils.GetJinBiColorText(ActivityPropertyMgr.GetSingleton().kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo[i].JinBi));
                        EventManager.GetSingleton().PostEvent(shortpromptevent);
                    }
                    if (ActivityPropertyMgr.GetSingleton().kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo[i].ZuanShi > 0)
                    {
                        Event shortpromptevent = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        shortpromptevent.AddParam("MSG", CommonUtils.GetRMBColorText(ActivityPropertyMgr.GetSingleton().kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo[i].ZuanShi));
                        EventManager.GetSingleton().PostEvent(shortpromptevent);
                    }
                    for (int j = 0; j < ActivityPropertyMgr.GetSingleton().kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo[i].activityGoodsAward.Count; j++)
                    {
                        // A goods entry whose mOriName is the string "0" counts as an empty slot
                        // and gets no prompt.
                        if (ActivityPropertyMgr.GetSingleton().kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo[i].activityGoodsAward[j].mOriName != "0")
                        {
                            Event shortpromptevent = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            shortpromptevent.AddParam("MSG", string.Format(StrTable.getStr(100036u, "Code.txt"), CommonUtils.GoodsOrEquipColorText(ActivityPropertyMgr.GetSingleton().kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo[i].activityGoodsAward[j].mOriName), ActivityPropertyMgr.GetSingleton().kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo[i].activityGoodsAward[j].mCount.ToString()));
                            EventManager.GetSingleton().PostEvent(shortpromptevent);
                        }
                    }
                }
            }
            // If this panel is missing or hidden, the method ends here. The claim result then
            // keeps its value, because Reset and the badge refresh below are skipped too.
            ActDetailPanel detailp = mDetailPanel.Find(m => { return m.mType == NetProto.ActivityType.ACT_KAIFU_FOUND && m.mSubID == 0; });
            if (detailp == null)
            {
                return;
            }
            if (!detailp.mPanel.activeSelf)
            {
                return;
            }
            if (detailp.mPanel.gameObject == null)
            {
                return;
            }
            string Bt = "GainBtn";
            string BtGrey = "GainBtnGrey";
            // The row is found by the claimed level, the same key Award was filled with. The
            // active button is hidden and the grey one is shown with a text from the string table.
            Award[(uint)ActivityPropertyMgr.GetSingleton().kaiFuFoundGetAwardResult.getAwardLevel].transform.FindChild(Bt).gameObject.SetActive(false);
            Award[(uint)ActivityPropertyMgr.GetSingleton().kaiFuFoundGetAwardResult.getAwardLevel].transform.FindChild(BtGrey).gameObject.SetActive(true);
            Award[(uint)ActivityPropertyMgr.GetSingleton().kaiFuFoundGetAwardResult.getAwardLevel].
                transform.FindChild(BtGrey).FindChild("Label").GetComponent<UILabel>().text = StrTable.getStr(100243u, "Code.txt");
            // The result is cleared only after it has been used as the lookup key above, since
            // Reset comes after every read of getAwardLevel in this method.
            ActivityPropertyMgr.GetSingleton().kaiFuFoundGetAwardResult.Reset();
            RefreshKaiFuTitleTiShi();
        }
        /// <summary>
        /// Sets the fund title's badge. It is lit only when a main player exists, the fund has been
        /// bought and at least one column is both reachable and unclaimed.
        /// </summary>
        public void RefreshKaiFuTitleTiShi()
        {
            ActTitleItem titleItem = mTitleList.Find(m => { return m.mType == NetProto.ActivityType.ACT_KAIFU_FOUND && m.mSubID == 0; });
            if (titleItem == null)
            {
                return;
            }
            MainPlayer me = PlayState.mainPlayer;
            if (me != null && ActivityPropertyMgr.GetSingleton().kaiFuFoundTableInfo.isBoughtFound)
            {
                for (int i = 0; i < ActivityPropertyMgr.GetSingleton().kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo.Count; i++)
                {
                    // Example: a level-35 player with columns at 20 (claimed) and 30 (unclaimed)
                    // lights the badge when the loop reaches the 30 column. The loop returns on
                    // the first match, so later columns are not checked.
                    if (me.Attribute.mLevel >= ActivityPropertyMgr.GetSingleton().kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo[i].needLevel &&
                    !ActivityPropertyMgr.GetSingleton().kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo[i].isGot)
                    {
                        titleItem.SetTiShi(true);
                        return;
                    }
                }
            }
            titleItem.SetTiShi(false);
        }
        /// <summary>
        /// Fills the fund summary label with the diamonds already claimed and the diamonds still to
        /// come, both summed from ZuanShi over every column.
        /// </summary>
        public void RefreshGetDes()
        {
            ActDetailPanel detailp = mDetailPanel.Find(m => { return m.mType == NetProto.ActivityType.ACT_KAIFU_FOUND && m.mSubID == 0; });
            if (detailp == null)
            {
                return;
            }
            if (!detailp.mPanel.activeSelf)
            {
                return;
            }
            GameObject go = detailp.mPanel.gameObject;
            if (go == null)
            {
                return;
            }
            UILabel des = go.transform.FindChild(this.getMiaoShu).GetComponent<UILabel>();
            int allHave = 0;
            int allSend = 0;
            if (ActivityPropertyMgr.GetSingleton().kaiFuFoundTableInfo.isBoughtFound)
            {
                // The string-table text is used as the format template. Its two placeholders are
                // filled in below with the claimed total and the remaining total.
                des.text = StrTable.getStr(101233u, "Code.txt");
                for (int i = 0; i < ActivityPropertyMgr.GetSingleton().kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo.Count; i++)
                {
                    if (ActivityPropertyMgr.GetSingleton().kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo[i].isGot)
                    {
                        allHave += ActivityPropertyMgr.GetSingleton().kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo[i].ZuanShi;
                    }
                    // Example: columns of 100 (claimed), 200 and 300 diamonds give allHave = 100
                    // and allSend = 600, so the label shows 100 and 500.
                    allSend += ActivityPropertyMgr.GetSingleton().kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo[i].ZuanShi;
                }
                des.text = string.Format(des.text, allHave, allSend - allHave);
            }
            else
            {
                // Before the fund is bought, the same template is shown with both amounts as "0".
                des.text = string.Format(StrTable.getStr(101233u, "Code.txt"), "0", "0");
            }
        }
        /// <summary>
        /// Buy button handler. If the player's diamonds cover needZuanShi, it sends the buy request
        /// with no message body. Otherwise it opens a dialog whose confirm action opens the VIP
        /// window on its pay page.
        /// </summary>
        private void onBuy(GameObject go)
        {
            // The comparison uses >=, so a balance exactly equal to the price is enough to send
            // the request.
            if (PlayState.mainPlayer.Attribute.mCurRMB >= ActivityPropertyMgr.GetSingleton().kaiFuFoundTableInfo.needZuanShi)
            {
                NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgKaiFuBuyFound, null, ENetSession.ENS_C2S);
            }
            else
            {
                MsgBox.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100455u, "Code.txt"),
                                                      StrTable.getStr(100360u, "Code.txt"),
                                                      "",
                                                      StrTable.getStr(100361u, "Code.txt"),
                                                      self =>
                                                      {
                                                          // The confirm callback posts the open-VIP event with
                                                          // type PAY and then hides the dialog it was called
                                                          // from. The cancel callback only hides it.
                                                          Event vipEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                                                          vipEvent.AddParam("type", VIPUIType.PAY);
                                                          EventManager.GetSingleton().PostEvent(vipEvent);
                                                          MsgBox.GetSingleton().Hide(self);
                                                      },
                                                      self =>
                                                      {
                                                          MsgBox.GetSingleton().Hide(self);
                                                      }
                                                  );
            }
        }
        /// <summary>
        /// Destroys the object held in TiShi straight away, within the click, rather than at the
        /// end of the frame.
        /// </summary>
        private void onOK(GameObject go)
        {
            GameObject.DestroyImmediate(TiShi);
        }

        //我要变强
        public void RefreshGradeAwardAll()
        {
            RefreshGradeAwardTitle();
            RefreshGradeAwardPanel();
		}
        public void RefreshGradeAwardTitle()
        {
            ActTitleItem titleItem = mTitleList.Find(m => { return m.mType == NetProto.ActivityType.ACT_DENGJI_AWARD && m.mSubID == 0; });
            if (titleItem == null)
            {
                return;
            }
            // The badge state comes wholly from the player's activity status, not from
            // gradeAwardInfo.
            titleItem.SetTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsGradeAwardCanGet());
        }
        /// <summary>
        /// Builds the remaining-time text from gradeAwardInfo.endTime. The text shows an ended
        /// string once the end time has passed, and otherwise uses the largest non-zero unit.
        /// </summary>
        private string UpdateGradeAwardTime()
        {
            string result = ActivityPropertyMgr.GetSingleton().gradeAwardInfo.endTime;
            DateTime timeNow = CommonUtils.TimeNow;

            // ParseExact needs the exact "yyyy-MM-dd HH:mm:ss" form and throws FormatException on
            // any other text. The value is read as local time, with no time-zone mark.
            DateTime EndTimeDataTime = System.DateTime.ParseExact(ActivityPropertyMgr.GetSingleton().gradeAwardInfo.endTime, "yyyy-MM-dd HH:mm:ss", null);

            if ((EndTimeDataTime - timeNow).TotalSeconds <= 0)
            {
                result = StrTable.getStr(100285u, "Code.txt");
            }
            else
            {
                DateTime tmp_serTimeCalc = CommonUtils.TimeNow;
                if (tmp_serTimeCalc >= EndTimeDataTime)
                {
                    result = StrTable.getStr(100285u, "Code.txt");
                }

                System.TimeSpan tmp_timeSpan = (EndTimeDataTime - tmp_serTimeCalc);
                // The format is chosen by the largest non-zero unit. For 1 day 2 h 5 min the text
                // is 100065 with (1, 2, 5). For 3 h 10 min it is 100066 with (3, 10). For 7 min it
                // is 100067 with 7. For 45 s it is 100068 with 45.
                if (tmp_timeSpan.Days > 0)
                {
                    result = string.Format(StrTable.getStr(100065u, "Code.txt"),
                        tmp_timeSpan.Days,
                        tmp_timeSpan.Hours,
                        tmp_timeSpan.Minutes);
                }
                else
                {
                    if (tmp_timeSpan.Hours > 0)
                    {
                        result = string.Format(StrTable.getStr(100066u, "Code.txt"),
                        tmp_timeSpan.Hours,
                        tmp_timeSpan.Minutes);
                    }
                    else
                    {
                        if (tmp_timeSpan.Minutes > 0)
                        {
                            result = string.Format(StrTable.getStr(100067u, "Code.txt"), tmp_timeSpan.Minutes);
                        }
                        else
                        {
                            result = string.Format(StrTable.getStr(100068u, "Code.txt"), tmp_timeSpan.Seconds);
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Redraws the grade-award panel. It fills the title, description, player level and
        /// remaining time, then destroys and rebuilds one GradeAwardItem per gradeAwardInfo entry.
        /// </summary>
        public void RefreshGradeAwardPanel()
        {
            // Unlike the fund lookups, this one ignores mSubID and takes the first panel of this
            // type.
            ActDetailPanel detailp = mDetailPanel.Find(m => { return m.mType == NetProto.ActivityType.ACT_DENGJI_AWARD; });
            if (detailp == null)
            {
                return;
            }

            if (!detailp.mPanel.activeSelf)
            {
                return;
            }
            GameObject go = detailp.mPanel.gameObject;
            if (go == null)
            {
                return;
            }
            // This is the only null check on gradeAwardInfo in this file's grade-award code, so
            // the panel is left unchanged until that data arrives.
            if (ActivityPropertyMgr.GetSingleton().gradeAwardInfo == null)
            {
                return;
            }
            UIScrollView ScrollView = go.transform.FindChild(mGradeAwardScrollViewStr).gameObject.GetComponent<UIScrollView>();

            UITable NodeTable = go.transform.FindChild(mGradeAwardTableStr).gameObject.GetComponent<UITable>();

            UILabel TitleLabel = go.transform.FindChild(mGradeAwardTitleStr).gameObject.GetComponent<UILabel>();

            UILabel DescLabel = go.transform.FindChild(mGradeAwardDescStr).gameObject.GetComponent<UILabel>();
            UILabel LastTimeLabel = go.transform.FindChild(mGradeAwardTimeStr).gameObject.GetComponent<UILabel>();
            UILabel LevelLabel = go.transform.FindChild(mGradeAwardLevelStr).gameObject.GetComponent<UILabel>();

            TitleLabel.text = ActivityPropertyMgr.GetSingleton().gradeAwardInfo.title;
            DescLabel.text = ActivityPropertyMgr.GetSingleton().gradeAwardInfo.describeText;
            LevelLabel.text = string.Format(StrTable.getStr(101251u, "Code.txt"), PlayState.mainPlayer.Attribute.mLevel);
            // The time text is computed only at redraw time. It stays as it is until something
            // calls this method again.
            LastTimeLabel.text = UpdateGradeAwardTime();

            // Old rows are destroyed before the list is cleared, so their objects do not pile up
            // under the table across refreshes.
            for (int i = 0; i < mGradeAwardItemList.Count; i++)
            {
                mGradeAwardItemList[i].Destroy();
            }
            mGradeAwardItemList.Clear();

            // The list's panel takes the depth of the title list's panel, so both scroll areas
            // draw at the same depth.
            NodeTable.transform.parent.gameObject.GetComponent<UIPanel>().depth = mTitleTableObj.transform.parent.gameObject.GetComponent<UIPanel>().depth;

            // The list was just cleared, so this branch runs on every refresh that gets this far.
            if (mGradeAwardItemList.Count == 0)
            {
                for (int i = 0; i < ActivityPropertyMgr.GetSingleton().gradeAwardInfo.gradeAwardInfoList.Count; i++)
                {
                    // Each row is built under the table from one info entry, and every row
                    // receives the same vipLevel from gradeAwardInfo.
                    GradeAwardItem gradeAwardItem = new GradeAwardItem(NodeTable.gameObject, ActivityPropertyMgr.GetSingleton().gradeAwardInfo.gradeAwardInfoList[i],ActivityPropertyMgr.GetSingleton().gradeAwardInfo.vipLevel);
                    mGradeAwardItemList.Add(gradeAwardItem);
                }
                // The table is laid out first so that the scroll view then resets against the new
                // rows' positions and bounds.
                NodeTable.Reposition();
                ScrollView.ResetPosition();
            }
        }
    }
}
