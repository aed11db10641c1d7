/*
 * Builds one clickable title entry in an activity list table from a server title message. The
 * factory returns null for a null table or for an activity the main player's status info reports
 * as closed. Otherwise the constructor instantiates the title prefab under the table, fills the
 * icon, both labels and the new flag, and tells the table to reposition. SetSelected and SetTiShi
 * show or hide named children, and DestroySelf removes the instance. Child lookups use the path
 * strings in the static fields, so those must match the prefab hierarchy.
 */
using UnityEngine;
using NetProto;
using ResourceControl;

namespace PridaTec
{
    public class ActTitleItem
    {
        private static string titlePrefab = "ActivityTitleItem";

        /// <summary>
        /// Child paths relative to the title prefab root; "Label/Label" is a child of the Label
        /// object.
        /// </summary>
        private static string Icon = "Icon";
        private static string Label = "Label";
        private static string LabelSub = "Label/Label";
        private static string Select = "Select";
        private static string NoSelect = "NoSelect";
        private static string TiShi = "TiShi";
        private static string NewFlag = "NewFlag";
        
        public static ActTitleItem CreateTitleItem( UITable parent, CCMsgActivityTitle titleItem )
        {
            if( null == parent || !PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsActiveOpen( (ActivityType)titleItem.type, titleItem.subID ) )
                return null;

            return new ActTitleItem( parent, titleItem );
        }
        
        public GameObject mTitleItem { get; private set; }
        public GameObject mClickArea { get; private set; }
        public ActivityType mType { get; private set; }
        public int mSubID { get; private set; }
        public string mTitleName { get; private set; }
        
        private ActTitleItem( UITable parent, CCMsgActivityTitle titleItem )
        {
            if( null == parent )
                return;

            mTitleItem = NGUITools.AddChild( parent.gameObject, ResourceManager.LoadPrefabCareLocal( titlePrefab ) );
            // The NoSelect child is exposed as the click area, so callers attach their click
            // handling to it.
            mClickArea = mTitleItem.transform.FindChild( NoSelect ).gameObject;

            mType = (ActivityType)titleItem.type;
            mSubID = titleItem.subID;
            // Icon atlas and sprite come straight from the message, not from a local config.
            CommonUtils.SetIcon( mTitleItem.transform.FindChild( Icon ).GetComponent<UISprite>(), titleItem.atalas, titleItem.icon );

            mTitleName = titleItem.name;
            mTitleItem.transform.FindChild( Label ).GetComponent<UILabel>().text = mTitleName;
            // Both the outer and the nested label get the same name text.
            mTitleItem.transform.FindChild( LabelSub ).GetComponent<UILabel>().text = mTitleName;
            
            // The new-flag child is visible only when the message marks the activity as new.
            mTitleItem.transform.FindChild( NewFlag ).gameObject.SetActive( titleItem.isNew );

            //重置滚动层尺寸
            parent.repositionNow = true;
        }

        public void SetSelected( bool selected )
        {
            // Only the Select child is toggled; NoSelect is left as it is.
            mTitleItem.transform.FindChild( ActTitleItem.Select ).gameObject.SetActive( selected );
        }

        public void SetTiShi( bool hasTiShi )
        {
            // Shows or hides the TiShi child to match the flag passed in.
            mTitleItem.transform.FindChild( ActTitleItem.TiShi ).gameObject.SetActive( hasTiShi );
        }

        public void DestroySelf()
        {
            GameObject.Destroy( mTitleItem );
            // Clearing the reference lets callers detect a destroyed item by a null mTitleItem.
            mTitleItem = null;
        }
    }
}
