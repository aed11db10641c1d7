/*
 * Runs the character appearance panel. Open builds the UI and fills the unlocked table with one
 * XingXiangUnitItem per character in the main player's WuJiangData, then shows it. Update lays out
 * the root table each frame while mNeedReposition is positive, so the newly added items get
 * arranged. The items call ShowTip and HideTip through UIModulesManager while pressed, so those
 * methods need the panel to be open. Close destroys the UI and drops the per-open member object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NetProto;
using ProtoBuf;





namespace PridaTec
{
    public class PlayerContainerSystem
    {
        private string mUIName                                  = "XingXiangTiHuanMianBan";
        private string mCancelButton                            = "Close";
        private string mQuanPingZhuDang                         = "quanpingzhudang";
        private string mRootGroup                               = "DiBan1/Scroll View/Table";
        private string mSplitLine                               = "DiBan1/Scroll View/Table/SplitLine";
        private string mUnLockedGroup                           = "DiBan1/Scroll View/Table/UnLocked";
        private string mLockedGroup                             = "DiBan1/Scroll View/Table/Locked";
        private string mTipPanel                                = "DiBan1/TipPanel";
        private string mTip                                     = "DiBan1/TipPanel/Tip";
        private string mTipName                                 = "DiBan1/TipPanel/Tip/name";
        private string mTipStarPrefix                           = "DiBan1/TipPanel/Tip/Star";

        private UIModulesState mState                           = UIModulesState.unInit;

        /// <summary>
        /// Recreated on every Open and cleared on Close, so whatever it holds lives only while the
        /// panel is open.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;

        private class NonPersistenLogicMember
        {
            public List<GameObject> mAllPlayers                 = new List<GameObject>();
            public NonPersistenLogicMember()
            {

            }
        }

        /// <summary>
        /// Set by Refresh; Update repositions the root table on every frame while it is above zero.
        /// </summary>
        private int mNeedReposition;

        private UI2DBase mUI2DBase;
        public void Init()
        {
            mState  = UIModulesState.init;
        }
        public void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        public void Open()
        {
            if (UIModulesState.open == mState)
            {
                return;
            }

            mNonPersistenLogicMember                        = new NonPersistenLogicMember();

            mUI2DBase           = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

            // Both the close button and the mQuanPingZhuDang child close the panel through the
            // same handler.
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mCancelButton).gameObject).onClick += CancelOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mQuanPingZhuDang).gameObject).onClick += CancelOnClick;

            // Refresh runs before Show, so the items already exist when the panel first appears.
            Refresh();

			
			mUI2DBase.Show("");

            mState = UIModulesState.open;
        }
        public void Close()
        {

            if (UIModulesState.open == mState)
            {
                mNonPersistenLogicMember                        = null;

                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
            }
        }

        private void Refresh()
        {
            UITable unlockedGroup       = mUI2DBase.GameObject.transform.FindChild(mUnLockedGroup).GetComponent<UITable>();
            UITable lockedGroup         = mUI2DBase.GameObject.transform.FindChild(mLockedGroup).GetComponent<UITable>();

            bool hasLocked                  = false;
            // Every character the player owns is unlocked and goes into the unlocked table; the
            // split line shows only when a locked one is listed.
            for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.WuJiangData.Count; i++)
            {
                WuJiangInfo info            = PlayState.mainPlayer.mCompleteMember.WuJiangData[i];
                // The constructor instantiates the item prefab under unlockedGroup and wires its
                // events; the reference is not kept here.
                XingXiangUnitItem item      = new XingXiangUnitItem(unlockedGroup, info);
            }
            mUI2DBase.GameObject.transform.FindChild(mSplitLine).gameObject.SetActive(hasLocked);

            mNeedReposition                                     = 1;
        }

        private void CancelOnClick(GameObject obj)
        {
            Close();
        }

        public void Update()
        {
            if (mState == UIModulesState.open)
            {
                if (mNeedReposition > 0)
                {
                    mUI2DBase.GameObject.transform.FindChild(mRootGroup).GetComponent<UITable>().Reposition();
                }
            }
        }

        /// <summary>
        /// Uses mUI2DBase without a check, so callers must only call this while the panel is open.
        /// </summary>
        public void ShowTip(Vector2 pos, string name, uint stars)
        {
            mUI2DBase.GameObject.transform.FindChild(mTipPanel).gameObject.SetActive(true);
            mUI2DBase.GameObject.transform.FindChild(mTipName).GetComponent<UILabel>().text     = name;

            // Walks every star slot up to GetStarViewUpper. Only slots within GetStarViewCount for
            // the given stars get an icon and stay active. For example, a count of 3 with an upper
            // limit of 5 shows slots 1 to 3 and hides 4 and 5.
            for (int starIndex = 1; starIndex <= WuJiangUpStarProperty.GetStarViewUpper(); starIndex++)
            {
                UISprite sprite         = mUI2DBase.GameObject.transform.FindChild(mTipStarPrefix + starIndex).GetComponent<UISprite>();
                if (WuJiangUpStarProperty.GetStarViewCount((int)stars) >= starIndex)
                {
                    WuJiangUpStarProperty.UpdateWuJiangStarIcon((int)stars, starIndex, sprite, false);
                }
                // Strips "Grey" from the sprite's atlas name and reapplies the same sprite, so a
                // star left on a grey atlas is drawn from the atlas without that suffix.
                CommonUtils.SetIcon(sprite, sprite.atlas.name.Replace("Grey", ""), sprite.spriteName);
                sprite.gameObject.SetActive(WuJiangUpStarProperty.GetStarViewCount((int)stars) >= starIndex);
            }

            UISprite tip = mUI2DBase.GameObject.transform.FindChild(mTip).GetComponent<UISprite>();
            Camera mUiCamera = UIManager.GetSingleton()._2DCamera;
            if (mUiCamera)
            {
                Vector3 targetPos        = pos;
                Vector2 tooltipSize      = tip.localSize;

                Vector3 mouse2dPos = Vector3.zero;
                float offset = 0;

                // k is the visible half-height in the tip parent's local units, and h is pixels
                // per local unit. s is therefore the tip size as a viewport fraction. Example:
                // orthographic size 1 and parent scale 2/720 give k=360. On a 720-high screen h=1,
                // and a 200x100 tip on a 1280x720 screen gives s=(0.156, 0.139).
                float k = mUiCamera.orthographicSize / tip.transform.parent.lossyScale.y;
                float h = Screen.height * 0.5f / k;
                Vector2 s = new Vector2(h * tooltipSize.x / Screen.width, h * tooltipSize.y / Screen.height);

                // Centres the tip horizontally on the press point and lifts it by its own height.
                // A press at (640,360) gives x=0.5-0.078=0.422 and y=0.5+0.139=0.639.
                mouse2dPos.x = targetPos.x / (float)Screen.width - s.x / 2; 
                mouse2dPos.y = targetPos.y / (float)Screen.height + s.y; 
                // Ten pixels expressed as a viewport fraction, so the gap is the same on any
                // screen height.
                offset = 10f / Screen.height;

                mouse2dPos.x = Mathf.Clamp(mouse2dPos.x, 0, 1 - s.x);
                mouse2dPos.y += offset;

                float tempY = mouse2dPos.y;
                mouse2dPos.y = Mathf.Clamp(mouse2dPos.y, s.y, 1);

                // When the tip would go above the top edge, it is moved below the point instead:
                // tempY-s.y-2*offset works out to the press y minus one offset.
                if (mouse2dPos.y < tempY) 
                    mouse2dPos.y = tempY - s.y - offset * 2;

                tip.transform.position = mUiCamera.ViewportToWorldPoint(mouse2dPos);

				targetPos 				= tip.transform.localPosition;
				tip.transform.localPosition = targetPos;
            }
        }

        public void HideTip()
        {
            // Like ShowTip, this needs the panel open, because the press handler can call it on
            // release.
            mUI2DBase.GameObject.transform.FindChild(mTipPanel).gameObject.SetActive(false);
        }
    }
}
