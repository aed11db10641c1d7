/*
 * Builds one reward row for a purchase-amount tier. It shows the tier threshold in a title, up to
 * four reward slots (gold first, then goods with positive counts) and a claim button. A click on
 * the button sends a network request only when the player's mCurBuyRMB reaches the tier and the
 * award ID is missing from the "|"-delimited claimed list. Further clicks are then ignored until
 * RefreshLingQuStatus runs, which clears the wait flag and restyles the button. Pressing a slot
 * shows a gold or a goods tooltip, chosen through a dictionary that maps each slot's frame object
 * to a reward index.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using NetProto;


namespace PridaTec
{
    public class _3DayChongZhiAwardItem
    {
        public C3DayChongZhiLimitAward mAward { get; private set; }
        /// <summary>
        /// Child paths under the row prefab; "Item{0}" and "Stars/{0}" are templates filled with an
        /// index.
        /// </summary>
        public static string itemPrefab = "ChouZhiSongHaoLi_Item";
        public static string title = "Tips/Label";
        public static string awardItem = "Item{0}";
        public static string awardQuality = "DiKuang";
        public static string awardIcon = "Icon";
        public static string awardCount = "Count";
        public static string starLevel = "Stars/{0}";
        public static string suiPian = "SuiPianIcon";
        public static string btnGet = "GainBtn";
        public static string btnLabel = "Label";
        /// <summary>
        /// NGUI colour prefix, put before the label text only in the claimable state.
        /// </summary>
        public static string colorEnable = "[EECFB2]";

        /// <summary>
        /// The prefab has Item0 to Item3, so rewards beyond four slots are not shown.
        /// </summary>
        static int itemPrefabCount = 4;

        /// <summary>
        /// Cache of the prefab's original title text, used as a format template. The first row's
        /// label is overwritten, so the template is saved before formatting and later rows format
        /// from it, not from a filled label. For example, a tier of 300 fills {0} with 300.
        /// </summary>
        static string sTitleLabel = null;

        GameObject m3DayChongZhiAwardItemPrefab;
        /// <summary>
        /// Set after a claim request is sent; OnGetAward ignores clicks while it is set.
        /// </summary>
        bool mWaitForReturn = false;
        /// <summary>
        /// Maps each shown slot's quality frame to -1 for gold, or to the goods index in
        /// goodsAward.
        /// </summary>
        Dictionary<GameObject, int> mIconPressType = new Dictionary<GameObject, int>();

        public _3DayChongZhiAwardItem( UITable parent, C3DayChongZhiLimitAward award )
        {
            // On a null parent or award, mAward stays null and every method that checks it returns
            // early.
            if( null == parent || null == award )
                return;

            mAward = award;

            m3DayChongZhiAwardItemPrefab = NGUITools.AddChild( parent.gameObject, ResourceControl.ResourceManager.LoadPrefabCareLocal( itemPrefab ) );

            UILabel tipsL = m3DayChongZhiAwardItemPrefab.transform.FindChild( title ).GetComponent<UILabel>();
            if( null == sTitleLabel )
                sTitleLabel = tipsL.text;
            tipsL.text = string.Format( sTitleLabel, award.chongZhiRMB );

            GameObject[] awardItem = new GameObject[itemPrefabCount];
            // Every slot is hidden first, and only the filled ones are turned back on.
            for( int j = 0; j < itemPrefabCount; j++ )
            {
                awardItem[j] = m3DayChongZhiAwardItemPrefab.transform.FindChild( string.Format( _3DayChongZhiAwardItem.awardItem, j ) ).gameObject;
                awardItem[j].SetActive( false );
            }

            int index = 0;
            // Gold fills the first slot with a fixed quality value. Its icon atlas and sprite come
            // from entries 0 and 1 of PublicIconPropertyCfg's gold icon names.
            if( award.jinbiAward > 0 )
            {
                awardItem[index].SetActive( true );
                GameObject quality = awardItem[index].transform.FindChild( _3DayChongZhiAwardItem.awardQuality ).gameObject;
                UIEventListener.Get( quality ).onPress += OnPressAwardItemIcon;
                mIconPressType.Add( quality, -1 );
                CommonUtils.SetGoodsQualityIcon( quality.GetComponent<UISprite>(), 4 );
                CommonUtils.SetIcon( awardItem[index].transform.FindChild( _3DayChongZhiAwardItem.awardIcon ).GetComponent<UISprite>(),
                    Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[0],
                    Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[1] );
                awardItem[index].transform.FindChild( _3DayChongZhiAwardItem.awardCount ).GetComponent<UILabel>().text = award.jinbiAward.ToString();
                awardItem[index].transform.FindChild( _3DayChongZhiAwardItem.suiPian ).gameObject.SetActive( false );
                ++index;
            }

            // Goods with a zero count are skipped without using a slot, and the loop stops once
            // four slots are filled. For example, gold 500 with goods counts [2,0,1,3,5] fills
            // gold, goods 0, goods 2 and goods 3, and goods 4 is dropped. The dictionary stores
            // the goods index, not the slot index.
            for( int i = 0; i < award.goodsAward.Length; i++ )
            {
                if( index >= itemPrefabCount )
                {
                    break;
                }

                if( award.goodsAward[i].mCount > 0 )
                {
                    awardItem[index].SetActive( true );
                    GameObject quality = awardItem[index].transform.FindChild( _3DayChongZhiAwardItem.awardQuality ).gameObject;
                    UIEventListener.Get( quality ).onPress += OnPressAwardItemIcon;
                    mIconPressType.Add( quality, i );
                    CommonUtils.SetGoodsQualityIcon( quality.GetComponent<UISprite>(), award.goodsAward[i].mOriName );
                    GameObject icon = awardItem[index].transform.FindChild( _3DayChongZhiAwardItem.awardIcon ).gameObject;
                    GoodsPropertyCfg goodsCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg( award.goodsAward[i].mOriName );
                    // Without a goods config, the icon and SuiPian marker keep their prefab state,
                    // but the count is still set.
                    if( null != goodsCfg )
                    {
                        CommonUtils.SetIcon( icon.GetComponent<UISprite>(), goodsCfg.mIconAtlasName, goodsCfg.mIconSpriteName );
                        CommonUtils.UpdateSuiPianIcon( goodsCfg, awardItem[index].transform.FindChild( _3DayChongZhiAwardItem.suiPian ).gameObject, false );
                    }

                    awardItem[index].transform.FindChild( _3DayChongZhiAwardItem.awardCount ).GetComponent<UILabel>().text = award.goodsAward[i].mCount.ToString();
                    ++index;
                }
            }
            
            UIEventListener.Get( m3DayChongZhiAwardItemPrefab.transform.FindChild( _3DayChongZhiAwardItem.btnGet ).gameObject ).onClick += OnGetAward;

            // Sets the button's starting look from the current purchase total and claimed list.
            RefreshLingQuStatus();            
        }

        public void OnGetAward( GameObject go )
        {
            if( null == mAward )
                return;

            if( mWaitForReturn )
                return;

            // Eligibility is checked again at click time, and an ineligible click only redraws the
            // button. The "|"+ID+"|" pattern matches whole IDs: ID 2 matches in "|1|2|" but not
            // inside "|12|".
            if( PlayState.mainPlayer.Attribute.mCurBuyRMB < mAward.chongZhiRMB || PlayState.mainPlayer.mCompleteMember.activityStatusInfo.mAwarded3DayChongZhiGoods.IndexOf( "|" + mAward.ID + "|" ) >= 0 )
            {
                RefreshLingQuStatus();
                return;
            }

            CCMsgRequestAward3DayChongZhi info = new CCMsgRequestAward3DayChongZhi();
            info.awardID = mAward.ID;

            Singleton<NetworkManager>.GetSingleton().Send( NET_MSG_C2S.NET_CCMsgRequestAward3DayChongZhi, info, ENetSession.ENS_C2S );

            // Stores a scroll offset in ActivityMainUI. It is the grandparent's y plus the parent
            // table's y minus m3DayChongZhiScrollViewRawPos, which relies on the row sitting
            // directly under the table.
            ActivityMainUI.s3DayTableNeedTableYPos = m3DayChongZhiAwardItemPrefab.transform.parent.parent.transform.localPosition.y + m3DayChongZhiAwardItemPrefab.transform.parent.localPosition.y - ActivityMainUI.m3DayChongZhiScrollViewRawPos;

            mWaitForReturn = true;
        }

        public void RefreshLingQuStatus()
        {
            if( null == mAward )
                return;

            // Every refresh clears the wait flag, so claiming is allowed again.
            mWaitForReturn = false;

            UISprite btnSprite = m3DayChongZhiAwardItemPrefab.transform.FindChild( _3DayChongZhiAwardItem.btnGet ).GetComponent<UISprite>();
            // Three states: tier reached and unclaimed gives the normal atlas, coloured label text
            // and an enabled collider; tier reached and claimed gives a grey atlas, different text
            // and a disabled collider; tier not reached gives a grey atlas, the claim text without
            // the colour prefix and a disabled collider.
            if( PlayState.mainPlayer.Attribute.mCurBuyRMB >= mAward.chongZhiRMB )
            {
                if( PlayState.mainPlayer.mCompleteMember.activityStatusInfo.mAwarded3DayChongZhiGoods.IndexOf( "|" + mAward.ID + "|" ) < 0 )
                {
                    CommonUtils.SetIcon( btnSprite, btnSprite.atlas.name.Replace( "Grey", "" ), btnSprite.spriteName );
                    btnSprite.transform.FindChild( _3DayChongZhiAwardItem.btnLabel ).GetComponent<UILabel>().text = _3DayChongZhiAwardItem.colorEnable + StrTable.getStr( 101162, "Code.txt" );
                    btnSprite.transform.gameObject.GetComponent<BoxCollider>().enabled = true;
                }
                else
                {
                    // Removing "Grey" and then appending it leaves exactly one "Grey" suffix,
                    // however many refreshes run.
                    CommonUtils.SetIcon( btnSprite, btnSprite.atlas.name.Replace( "Grey", "" )+"Grey", btnSprite.spriteName );
                    btnSprite.transform.FindChild( _3DayChongZhiAwardItem.btnLabel ).GetComponent<UILabel>().text = StrTable.getStr( 100243, "Code.txt" );
                    btnSprite.transform.gameObject.GetComponent<BoxCollider>().enabled = false;
                }
            }
            else
            {
                CommonUtils.SetIcon( btnSprite, btnSprite.atlas.name.Replace( "Grey", "" ) + "Grey", btnSprite.spriteName );
                btnSprite.transform.FindChild( _3DayChongZhiAwardItem.btnLabel ).GetComponent<UILabel>().text = StrTable.getStr( 101162, "Code.txt" );
                btnSprite.transform.gameObject.GetComponent<BoxCollider>().enabled = false;
            }
        }
        
        public void OnPressAwardItemIcon( GameObject go, bool state )
        {
            if( state )
            {
                int type = -100;
                // Objects not in the dictionary are ignored; the initial -100 is overwritten by
                // TryGetValue.
                if( !mIconPressType.TryGetValue( go, out type ) )
                    return;

                // Gold slot: the goods tooltip is hidden and the common tooltip shows string-table
                // text at the mouse position.
                if( -1 == type )
                {
                    Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                    Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show( StrTable.getStr( 101264, "Code.txt" ), new Vector2( Input.mousePosition.x, Input.mousePosition.y ), 0f );
                    return;
                }

                // The common tooltip is hidden before the goods tooltip opens, so only one is
                // visible.
                if( Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg( mAward.goodsAward[type].mOriName )!= null )
                {
                    Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
                    Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Show( mAward.goodsAward[type].mOriName, new Vector2( Input.mousePosition.x, Input.mousePosition.y ) );
                    return;
                }
            }
            else
            {
                // Releasing hides both tooltips, whichever one was showing.
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
            }
        }

        /// <summary>
        /// Destroys the row, and with it the listeners attached to its children, then empties the
        /// frame-to-index dictionary.
        /// </summary>
        public void Destory()
        {
            if( m3DayChongZhiAwardItemPrefab != null )
            {
                GameObject.Destroy( m3DayChongZhiAwardItemPrefab );
            }

            mIconPressType.Clear();
        }
    }
}
