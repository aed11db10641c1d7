/*
 * Downloads notice text over HTTP and shows it in a scrollable label. FetchNotice runs as a
 * coroutine on GameManager: it skips overlapping requests through mWWWNotice, shows the status
 * node while the panel is open, and on success stores the text and refreshes the label. A failed
 * download while the panel is open sets mDownLoadTryAgain, which Update turns into a new fetch.
 * Close unbinds the close button and destroys the panel.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Collections.Generic;

namespace PridaTec
{
    public class InGameNoticeSystem
    {
        private string mUIName = "GengXingGongGaoInGame";
        private string mLabel = "XianShi_5_20/Label";
        private string mZhuangTai = "XianShi_5_20/ZhuangTai";
        private string mCloseButton = "XianShi_5_20/GuanBi";
        private string mNoticeText = "XianShi_5_20/Scroll View/Table/LeiRong";
        private string mNoticeTable = "XianShi_5_20/Scroll View/Table";

        private string mNoticeUrl = "";
        
        private UIModulesState mState;
        private UI2DBase mUI2DBase;

        private WWW mWWWNotice = null;
        private string mNoticeData;

        private bool mDownLoadTryAgain = false;
        
        private Coroutine mFetchNoticeCoroutine;
        
        public void Init()
        {
            mState = UIModulesState.init;
        }

        public void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Each failure starts at most one new fetch. StartCoroutine runs FetchNotice up to its
        /// first yield at once, and FetchNotice clears mDownLoadTryAgain before that yield, so the
        /// next frame sees the flag as false.
        /// </summary>
        public void Update()
        {
            if (UIModulesState.open == mState && mDownLoadTryAgain)
            {
                mFetchNoticeCoroutine = GameManager.GetSingleton().StartCoroutine(FetchNotice());
            }
        }

        public void Open()
        {
        }

        public void Close()
        {
            if (UIModulesState.open == mState)
            {
                UnBindEvent();
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }

        private void BindEvent()
        {
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mCloseButton).gameObject).onClick += CloseOnClick;
        }

        private void UnBindEvent()
        {
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mCloseButton).gameObject).onClick -= CloseOnClick;
        }

        /// <summary>
        /// Hides the status node, writes the stored text and repositions the table so the label's
        /// new height is laid out. Outside the open state, the text stays only in mNoticeData.
        /// </summary>
        private void Refresh()
        {
            if (UIModulesState.open == mState)
            {
                mUI2DBase.GameObject.transform.FindChild(mZhuangTai).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mNoticeText).gameObject.GetComponent<UILabel>().text = mNoticeData;
                mUI2DBase.GameObject.transform.FindChild(mNoticeTable).gameObject.GetComponent<UITable>().Reposition();
            }
        }

        private bool OnEvent(Event evt)
        {
            switch (mState)
            {
                case UIModulesState.open:
                    {

                    }
                    break;

                default:
                    break;
            }

            return false;
        }

        private void CloseOnClick(GameObject obj)
        {
            Close();
        }
        
        public IEnumerator FetchNotice()
        {
            // A request in flight leaves mWWWNotice set, so a second call ends here instead of
            // starting another download.
            if(mWWWNotice != null)
            {
                yield break;
            }

            if (UIModulesState.open == mState)
            {
                mUI2DBase.GameObject.transform.FindChild(mZhuangTai).gameObject.SetActive(true);
            }

            mDownLoadTryAgain = false;

            // The random _t query value makes each request URL distinct, so a cached response for
            // an earlier URL is not served again.
            mWWWNotice = new WWW(mNoticeUrl + "?_t=" + System.Guid.NewGuid().ToString().Replace("-", ""));
            
            yield return mWWWNotice;
            if (!System.String.IsNullOrEmpty(mWWWNotice.error))
            {
                // A retry is armed only while the panel is open; a failure in any other state just
                // drops the request.
                if (UIModulesState.open == mState)
                {
                    mDownLoadTryAgain = true;
                }

                mWWWNotice.Dispose();
                mWWWNotice = null;
            }
            else
            {
                // The WWW object is disposed and cleared on both paths, which lets the next
                // FetchNotice proceed.
                mNoticeData = mWWWNotice.text; 
                mWWWNotice.Dispose();
                mWWWNotice = null;
                Refresh();
            }
        }
       
    }
}
