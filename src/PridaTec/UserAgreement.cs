/*
 * Shows the user agreement once, until it is accepted. Open loads UserAgreement.txt, splits it
 * into pages by how much text the content label can display, and shows page 1 with a
 * "current/total" counter. The left and right buttons step through the pages within bounds. Accept
 * stores the acceptance in the user config, so later Opens close immediately.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using NetProto;





namespace PridaTec
{
    public class UserAgreement
    {
        private string mUIName                                  = "UserAgreement";
        private string mContentStr                              = "DiBan3/Label";
        private string mAcceptStr                               = "Accept";
        private string mLeftButtonStr                           = "LeftButton";
        private string mRightButtonStr                          = "RightButton";
        private string mPageStr                                 = "Page/Label";

        private UIModulesState mState                           = UIModulesState.unInit;

        /// <summary>
        /// One-based page number; the left and right buttons keep it between 1 and pageAllCount.
        /// </summary>
        private uint pageIndex 							        = 1;
        /// <summary>
        /// Page number to page text, built by Open from key 1 upward.
        /// </summary>
        private Dictionary<uint, string> contentStr             = new Dictionary<uint, string>();
        private int pageAllCount;

        private UILabel mContentLabel;
        private UILabel mPageLabel;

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
            // Once accepted, Open only closes and returns, and Close does nothing unless the panel
            // is open.
            if (UserCfgManager.GetSingleton().AcceptUserAgreement)
            {
                Close();
                return;
            }

            if (UIModulesState.open == mState)
            {
                return;
            }

            mUI2DBase           = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

            UIEventListener acceptBtn   = UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mAcceptStr).gameObject);
            mContentLabel               = mUI2DBase.GameObject.transform.FindChild(mContentStr).GetComponent<UILabel>();
            mPageLabel                  = mUI2DBase.GameObject.transform.FindChild(mPageStr).GetComponent<UILabel>();

            acceptBtn.onClick           += AcceptOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mLeftButtonStr).gameObject).onClick += LeftButtonOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mRightButtonStr).gameObject).onClick += RightButtonClick;



            System.IO.Stream iostream                                       =  ResourceControl.ResourceManager.Open("GameData/UserAgreement.txt");
            System.IO.StreamReader streamReader  =  new System.IO.StreamReader(iostream, System.Text.Encoding.UTF8);
            string content = streamReader.ReadToEnd();

            // NGUI's processedText holds only the part of the text the label can display. Each
            // pass stores that part as the next page and feeds the remainder back into the label.
            // Text filling two and a half label areas yields three pages.
            mContentLabel.text = content;
            contentStr.Clear();
            uint index = 1;
            while(content.Equals("")==false)
            {
                string temp = mContentLabel.processedText;
                content = content.Substring(temp.Length);
                // contentStr is cleared before the loop, so a second Open in the same instance
                // rebuilds the pages from key 1.
                contentStr.Add(index,temp);
                ++index;
                mContentLabel.text = content;
            }

            // index ends one past the last page added, so it is decremented to give the page
            // count; empty text gives 0.
            pageAllCount = (int)(--index);

            Refresh();

            mState = UIModulesState.open;
        }
        public void Close()
        {
            if (mState == UIModulesState.open)
            {
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
            }
        }

        private void Refresh()
        {
            // Leaves the label unchanged when the current page has no entry, for example when the
            // text produced no pages.
            if(contentStr.ContainsKey(pageIndex))
            {
                string strVal = null;
                contentStr.TryGetValue(pageIndex, out strVal);
                mContentLabel.text =(strVal);
                mPageLabel.text = string.Format("{0}/{1}", pageIndex, pageAllCount);
            }
        }
        private void AcceptOnClick(GameObject obj)
        {
            UserCfgManager.GetSingleton().AcceptUserAgreement = true;
            Close();
        }
        private void LeftButtonOnClick(GameObject obj)
        {
            // Does nothing on the first page.
            if (pageIndex <= 1)
            {
                return;
            }

            pageIndex--;

            Refresh();
        }
        private void RightButtonClick(GameObject obj)
        {
            // Does nothing on the last page.
            if(pageIndex>= pageAllCount)
            {
                return;
            }

            pageIndex++;

            Refresh();
        }
    }
}
