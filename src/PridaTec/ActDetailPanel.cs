/*
 * Creates a hidden detail panel for one activity and picks its prefab by using the activity type's
 * numeric value as an index into a fixed table. The public factory returns null for a null parent,
 * an out-of-range type, or an activity that the main player's activity status does not report as
 * open. Only after those checks pass does it call the private constructor, which instantiates the
 * prefab under the parent and records the type and sub ID. The panel starts inactive, so the
 * caller must show it, and DestroySelf destroys the instance and clears the reference.
 */
using UnityEngine;
using NetProto;
using ResourceControl;

namespace PridaTec
{
    public class ActDetailPanel
    {
        /// <summary>
        /// Indexed by (int)ActivityType, so the order must follow the enum values. Types 13 and 14
        /// share one prefab, and so do 16 and 17. For example, type 5 loads
        /// "ActDetail_5_VipBuyGift". A type with no entry here is rejected as out of range.
        /// </summary>
        private static string[] sDetailPanelPrefab = new string[]{
            "ActDetail_0_7DayQianDao",
            "ActDetail_1_TiLi",
            "ActDetail_2_1stChongZhi",
            "ActDetail_3_3DayChongZhi",
            "ActDetail_4_DayliChongZhi",
            "ActDetail_5_VipBuyGift",
            "ActDetail_6_Rebete",
            "ActDetail_7_Gift_Buy",
            "ActDetail_8_Exchange",
            "ActDetail_9_Single_ChongZhi",
            "ActDetail_10_Te_Quan_Card",
            "ActDetail_11_MulitDayChongZhi", // MulitDayCharge
            "ActDetail_12_JiTianFanLi", // DaysCharge
            "ActDetail_13_14_RankPayOrCharge",
            "ActDetail_13_14_RankPayOrCharge",
            "ActDetail_15_WuJiang", // Manyi
            "ActDetail_16_17_OptionPayOrCharge",
            "ActDetail_16_17_OptionPayOrCharge",
            "ActDetail_18_LimitBuy",
            "ActDetail_19_VIP", // VIP
            "", //pai zu ti
            "ActDetail_21_MulitDayXiaoFei", //ShopPayMuti
            "ActDetail_22_MagicBox", // random gift box
            "ActDetail_23_ExchangeGoods", // equip redeem
            "ActDetail_24_KaiFuJiJin", // open fund
            "ActDetail_25_GradeAward" // level up award
        };
        
        public static ActDetailPanel CreateDetailPanel( GameObject parent, ActivityType type, int subID )
        {
            // Bounds are checked before indexing the table, so a bad type gives null instead of an
            // exception.
            if( null == parent || (int)type < 0 || (int)type >= sDetailPanelPrefab.Length )
                return null;

            // An activity that the status info reports as closed gets no panel.
            if( !PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsActiveOpen( type, subID ) )
                return null;

            return new ActDetailPanel( parent, type, subID );
        }

        public GameObject mPanel { get; private set; }
        public ActivityType mType { get; private set; }
        public int mSubID { get; private set; }
        
        private ActDetailPanel( GameObject parent, ActivityType type, int subID )
        {
            // Same guard as the factory; if it fails, every property keeps its default and mPanel
            // stays null.
            if( null == parent || (int)type < 0 || (int)type >= sDetailPanelPrefab.Length )
                return;

            mPanel = NGUITools.AddChild( parent.gameObject, ResourceManager.LoadPrefabCareLocal( sDetailPanelPrefab[(int)type] ) );

            mType = type;
            mSubID = subID;

            // Created inactive, so the caller decides when it becomes visible.
            mPanel.SetActive( false );
        }

        public void DestroySelf()
        {
            GameObject.Destroy( mPanel );
            // Clearing the reference lets callers test mPanel for null after destruction.
            mPanel = null;
        }
    }
}
