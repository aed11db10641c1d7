/*
 * Builds one row of a VIP-level purchase list from a VipBuyCfg. The constructor instantiates the
 * row prefab under the parent, names it after the VIP level and caches its child widgets. It then
 * hooks press and click handlers, fills the goods icon and count, and calls RefreshVipBuyItem for
 * the level and price labels. It also increments static counters on ActivityMainUI and greys the
 * buy button when the player's VIP level is below the row's. SetBuyedText and EnableBuyButton
 * switch the button between normal and grey looks by swapping to an atlas whose name ends in
 * "Grey", and Destory removes the instance.
 */
using System;
using UnityEngine;


namespace PridaTec
{
    public class VipBuyItem
    {
        /// <summary>
        /// Prefab loaded for every row.
        /// </summary>
        private static string mVipItemName = "VipBuyItem";

        /*颜色值与后续的相对应UIWidget的名字*/
        private static string mVipGoodsQualityName = "VipGoodItem";
        /// <summary>
        /// Count and Icon are found under the quality frame, not at the row root.
        /// </summary>
        private static string mVipGoodsCountName = "VipGoodItem/Count";
        private static string mVipGoodsIconName = "VipGoodItem/Icon";

        private static string mVIPItemBigLabelName = "VIPItemBigLabel";
        private static string mVIPItemSmallLabelName = "VIPItemSmallLabel";

        private static string mVipBuyButtonName = "BuyButton";
        /// <summary>
        /// Both labels sit under BuyButton, and SetBuyedText shows exactly one of them.
        /// </summary>
        private static string mVipBuyLabelBuyName = "BuyButton/Buy";
        private static string mVipBuyLabelBuyedName = "BuyButton/Buyed";
        private static string mNeedRMBLabelName = "NeedRMBLabel";

        //vip等级购买品质
        private UISprite mVipGoodsQuality;

        //vip等级购买数量
        private UILabel mVipGoodsCount;

        //VIP等级购买物品icon
        private UISprite mVipGoodsIcon;

        //vip等级标签
        private UILabel mVIPItemBigLabel;

        //vip等级物品标签
        private UILabel mVIPItemSmallLabel;

        private UISprite mVipBuyButtonSprite;
        private UILabel mNeedRMBLabel;
        private UILabel mVipBuyLabelBuy;
        private UILabel mVipBuyLabelBuyed;
        private GameObject mVipBuyItem;
        //物体数据
        public VipBuyCfg mVipBuyCfg;

        public VipBuyItem( GameObject parent, VipBuyCfg vipBuyInfo )
        {
            #region 从ResourceManager获取Prefab
            mVipBuyItem = NGUITools.AddChild( parent.gameObject, ResourceControl.ResourceManager.LoadPrefabCareLocal( mVipItemName ) );
            // The instance is named after its VIP level, so a level-3 row is named "3".
            mVipBuyItem.name = vipBuyInfo.mVipLevel.ToString();
            mVipBuyCfg = vipBuyInfo;
            #region 取值有对应关系
            mVipGoodsQuality    = mVipBuyItem.transform.FindChild( mVipGoodsQualityName ).GetComponent<UISprite>();
            mVipGoodsCount      = mVipBuyItem.transform.FindChild( mVipGoodsCountName ).GetComponent<UILabel>();
            mVipGoodsIcon       = mVipBuyItem.transform.FindChild( mVipGoodsIconName ).GetComponent<UISprite>();
            mVIPItemBigLabel    = mVipBuyItem.transform.FindChild( mVIPItemBigLabelName ).GetComponent<UILabel>();
            mVIPItemSmallLabel  = mVipBuyItem.transform.FindChild( mVIPItemSmallLabelName ).GetComponent<UILabel>();
            mNeedRMBLabel = mVipBuyItem.transform.FindChild( mNeedRMBLabelName ).GetComponent<UILabel>();
            mVipBuyButtonSprite = mVipBuyItem.transform.FindChild( mVipBuyButtonName ).gameObject.GetComponent<UISprite>();
            mVipBuyLabelBuy = mVipBuyItem.transform.FindChild( mVipBuyLabelBuyName ).GetComponent<UILabel>();
            mVipBuyLabelBuyed = mVipBuyItem.transform.FindChild( mVipBuyLabelBuyedName ).GetComponent<UILabel>();

            // Pressing the quality frame drives the goods tooltip in OnItemPressed.
            UIEventListener.Get( mVipGoodsQuality.gameObject).onPress += OnItemPressed;
            #endregion
            #region 绑定事件
            //购买vip物品
            UIEventListener.Get( mVipBuyButtonSprite.gameObject ).onClick += OnBuyClicked;
            #endregion
            #endregion
            #region 设置VipBuyItem各控件的值
            // If no goods config exists, the frame and icon keep the prefab's sprites, but the
            // count is still written.
            GoodsPropertyCfg goodsPropery = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg( mVipBuyCfg.mOriName );
            if( null != goodsPropery )
            {
                CommonUtils.SetGoodsQualityIcon( mVipGoodsQuality, goodsPropery.mOriginalName );
                CommonUtils.SetIcon( mVipGoodsIcon, goodsPropery.mIconAtlasName, goodsPropery.mIconSpriteName );
            }
           
            mVipGoodsCount.text = mVipBuyCfg.mCount.ToString();
            RefreshVipBuyItem();
            #endregion
            #region 检测玩家是否可以购买

            // Running static count of rows built, which makes each row's value its 1-based
            // position in build order; Destory never decrements it.
            ActivityMainUI.mVipBuyItemCount++;

            // Rows above the player's VIP level start with a grey, unclickable button.
            if( Singleton<VipManager>.GetSingleton().GetVIPLevel() < mVipBuyCfg.mVipLevel )
            {
                EnableBuyButton( false );
            }
            else
            {
                // The first affordable row stores its position, and the -1 sentinel stops later
                // rows from overwriting it. For example, with rows for levels 1 to 5 and a VIP 2
                // player, row 1 sets the value to 1.
                if( ActivityMainUI.mVipCanBuyItemCount == -1 )
                {
                    ActivityMainUI.mVipCanBuyItemCount = ActivityMainUI.mVipBuyItemCount;
                }
            }
            #endregion
        }
        
        public void RefreshVipBuyItem()
        {
            // Big label is "VIP", then the level, then a string-table suffix.
            mVIPItemBigLabel.text = "VIP" + mVipBuyCfg.mVipLevel + StrTable.getStr( 101265, "Code.txt" );

            // Chooses between two string-table formats, both filled with the row's level,
            // depending on whether the player has reached that level.
            string promptStr = string.Format(StrTable.getStr(101266, "Code.txt"), mVipBuyCfg.mVipLevel);
            if( Singleton<VipManager>.GetSingleton().GetVIPLevel() >= mVipBuyCfg.mVipLevel )
            {
                promptStr = string.Format(StrTable.getStr(101267, "Code.txt"), mVipBuyCfg.mVipLevel);
            }

            mVIPItemSmallLabel.text = promptStr;

            string needRMB = mVipBuyCfg.mNeedRMB.ToString();
            // NGUI colour markup turns the price red when current RMB is short; for example, a
            // price of 100 with 80 on hand becomes "[FF0000]100[-]".
            if( PlayState.mainPlayer.Attribute.mCurRMB < mVipBuyCfg.mNeedRMB )
            {
                needRMB = "[FF0000]" + mVipBuyCfg.mNeedRMB.ToString() + "[-]";
            }
            mNeedRMBLabel.text = needRMB;
        }

        public void EnableBuyButton( bool enable )
        {
            if( null == mVipBuyButtonSprite )
                return;

            // Disabling both the collider and the UIButton stops clicks and also stops hover and
            // press tinting.
            mVipBuyButtonSprite.GetComponent<Collider>().enabled = enable;
            mVipBuyButtonSprite.GetComponent<UIButton>().enabled = enable;
            if( enable )
            {
                // Removing "Grey" from the atlas name restores the normal atlas, so "XGrey"
                // becomes "X"; a name without "Grey" stays the same.
                CommonUtils.SetIcon( mVipBuyButtonSprite, mVipBuyButtonSprite.atlas.name.Replace( "Grey", "" ), mVipBuyButtonSprite.spriteName );                
            }
            else
            {
                // The Contains check stops repeated disabling from producing names like
                // "XGreyGrey".
                if( !mVipBuyButtonSprite.atlas.name.Contains( "Grey" ) )
                {
                    CommonUtils.SetIcon( mVipBuyButtonSprite, mVipBuyButtonSprite.atlas.name + "Grey", mVipBuyButtonSprite.spriteName );
                }
            }
        }

        public void SetBuyedText( bool buyed )
        {
            if( buyed == true )
            {
                // Bought state: greys the button and swaps the Buy label for the Buyed label.
                EnableBuyButton( false );
                if( null != mVipBuyLabelBuy )
                {
                    mVipBuyLabelBuy.gameObject.SetActive( false );
                }

                if( null != mVipBuyLabelBuyed )
                {
                    mVipBuyLabelBuyed.gameObject.SetActive( true );
                }
            }
            else
            {
                // Unbought state re-enables the button and shows the Buy label; the VIP level is
                // not rechecked here.
                EnableBuyButton( true );
                if( null != mVipBuyLabelBuy )
                {
                    mVipBuyLabelBuy.gameObject.SetActive( true );
                }

                if( null != mVipBuyLabelBuyed )
                {
                    mVipBuyLabelBuyed.gameObject.SetActive( false );
                }
            }
        }

        private void OnBuyClicked( GameObject go )
        {
            // When RMB is short, a two-button message box opens. Confirming posts EN_OPEN_VIP_UI
            // with type PAY and then hides the box; cancelling only hides it.
            if( PlayState.mainPlayer.Attribute.mCurRMB < mVipBuyCfg.mNeedRMB )
            {
                Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle( StrTable.getStr( 100455, "Code.txt" ), StrTable.getStr( 100360, "Code.txt" ), "",
                    StrTable.getStr( 100361, "Code.txt" ),
                    self =>
                    {
                        Event vipUI = Singleton<EventManager>.GetSingleton().CreateEvent( EEventName.EN_OPEN_VIP_UI );
                        vipUI.AddParam( "type", VIPUIType.PAY );
                        Singleton<EventManager>.GetSingleton().PostEvent( vipUI );

                        Singleton<MsgBox>.GetSingleton().Hide( self );
                    },
                    self =>
                    {
                        Singleton<MsgBox>.GetSingleton().Hide( self );
                    } );
            }
            else
            {
                // When RMB is enough but the VIP level is too low, a short prompt event carries
                // the string-table message.
                if( Singleton<VipManager>.GetSingleton().GetVIPLevel() < mVipBuyCfg.mVipLevel )
                {
                    Event promptEvent = Singleton<EventManager>.GetSingleton().CreateEvent( EEventName.EN_SHORTPROMPT_SHOW_MSG );
                    promptEvent.AddParam( "MSG", StrTable.getStr(101268, "Code.txt") );
                    Singleton<EventManager>.GetSingleton().PostEvent( promptEvent );
                }
            }
        }

        private void OnItemPressed( GameObject go, bool state )
        {
            // The tooltip is used only for goods that have a config: a press shows it at the mouse
            // position and a release hides it.
            if( Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg( mVipBuyCfg.mOriName ) != null )
            {
                if( state )
                {
                    Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Show( mVipBuyCfg.mOriName, new Vector2( Input.mousePosition.x, Input.mousePosition.y ) );
                }
                else
                {
                    Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                }
            }
        }
        /// <summary>
        /// Destroys the row instance and clears several cached widget fields; the static counters
        /// in ActivityMainUI are left unchanged.
        /// </summary>
        public void Destory()
        {
            if( null != mVipBuyItem )
            {
                GameObject.Destroy( mVipBuyItem );
            }
            mVipBuyItem = null;
            mVipGoodsQuality = null;
            mVipGoodsIcon = null;
            mVIPItemBigLabel = null;
            mVIPItemSmallLabel = null;
        }
    }
}
