/*
 * Shows a scrollable notice panel whose text comes from a local cache file and is refreshed by an
 * HTTP download each time the panel opens. Init loads the cache into mNoticeData. Open reads the
 * notice URL from game.txt, builds the UI, shows the cached text and starts the FetchNotice
 * coroutine on the GameManager. On success, FetchNotice stores the download in mNoticeData and the
 * cache file, then redraws. On failure while the panel is open, it sets mDownLoadTryAgain, which
 * Update turns into a new download. Init is expected before Open so the cached text is already in
 * place when the panel first draws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using UnityEngine;
using NetProto;
using ProtoBuf;

namespace PridaTec
{
    public class NoticeSystem : BaseUI
    {
        private string mUIName                  = "GengXingGongGao";

        private string mZhuangTai                     = "XianShi_5_20/ZhuangTai";
        private string mCloseButton                     = "XianShi_5_20/GuanBi";
        private string mNoticeText                              = "XianShi_5_20/Scroll View/Table/LeiRong";
        private string mNoticeTable                              = "XianShi_5_20/Scroll View/Table";

        /// <summary>
        /// Cache file name under the user's persistent data path. Init reads it, and FetchNotice
        /// rewrites it after each successful download, so the last fetched notice shows before the
        /// next download ends.
        /// </summary>
        private string mLocalCache              = "Notice.Cache";
        /// <summary>
        /// Filled by Open from game.txt; FetchNotice requests whatever value this holds at the
        /// moment it starts.
        /// </summary>
        private string mNoticeUrl               = "";

        /// <summary>
        /// Non-null only while a request is in flight; FetchNotice checks it so two downloads never
        /// overlap.
        /// </summary>
        private WWW mWWWNotice;
        private string mNoticeData;
        /// <summary>
        /// Set by a failed download while the panel is open and consumed by Update, which restarts
        /// FetchNotice.
        /// </summary>
        private bool mDownLoadTryAgain;
        private Coroutine mFetchNoticeCoroutine;

        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;

        private EventReceiver mEventReceiver;
        
        private class NonPersistenLogicMember
        {
            public NonPersistenLogicMember()
            {
                
            }
            public void Destory()
            {
                
            }

        }

        private class PersistenLogicMember
        {
            public PersistenLogicMember()
            {
                
            }
            
        }


        private void RegistNonPersistenEvent()
        {
        }

        private void UnRegistNonPersistenEvent()
        {
        }

        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }

        public override void Init()
        {
            string filePath = ResourceControl.ResourceManager.GetUserPersistentDataPath(mLocalCache);

            // A missing cache file leaves mNoticeData null until the first successful download.
            if (File.Exists(filePath))
            {
                StreamReader reader = new StreamReader(filePath);
                mNoticeData = reader.ReadToEnd();
                reader.Close();
            }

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

        public void Open()
        {
            // With the server-choice login option off, Open does nothing, so no UI is built and no
            // download starts.
            if (!GameCfg.GetSingleton().choice_server_login)
            {
                return;
            }
            
            if (UIModulesState.open == mState)
            {
                return;
            }

            mUI2DBase                       = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

            BindEvent();

            Stream streamGameCfg             = ResourceControl.ResourceManager.Open("GameData/game.txt");
            StreamReader readerGameCfg       = new StreamReader(streamGameCfg, System.Text.Encoding.UTF8);

            // Each line is split on '=' and compared against three keys, so a later matching line
            // overrides an earlier one. For example, "NoticeUrl=a" followed by a line with the
            // current language prefix and "_NoticeUrl=b" leaves b. The SDK-prefixed key counts
            // only on Android.
            string cfgStr = readerGameCfg.ReadLine();
            while (cfgStr != null)
            {
                var keyValue = cfgStr.Split('=');
                if (keyValue[0] == "NoticeUrl")
                {
                    mNoticeUrl = Convert.ToString(keyValue[1]);
                }
                else if (keyValue[0] == StrTable.mLanguage + "_NoticeUrl")
                {
                    mNoticeUrl = Convert.ToString(keyValue[1]);
                }
                else if (keyValue[0] == AndroidSdkConnector.g_SdkName + "_NoticeUrl" && Application.platform == RuntimePlatform.Android)
                {
                    mNoticeUrl = Convert.ToString(keyValue[1]);
                }

                cfgStr = readerGameCfg.ReadLine();
            }
            readerGameCfg.Close();
            readerGameCfg.Dispose();
            streamGameCfg.Close();
            streamGameCfg.Dispose();

			mUI2DBase.Show("");

            mState = UIModulesState.open;

            RegistUpdate();

            // Refresh shows the cached text at once; the download started next replaces it when it
            // completes.
            Refresh();

            mFetchNoticeCoroutine = GameManager.GetSingleton().StartCoroutine(FetchNotice());
        }

        public override void Close()
        {
            if (UIModulesState.open == mState)
            {
                UnRegistUpdate();

                UnBindEvent();

                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
            }
        }
        public override void Update(float deltaTime)
        {
			if(mState == UIModulesState.open)
			{
                // StartCoroutine runs FetchNotice up to its first yield, which clears
                // mDownLoadTryAgain, so each failure causes exactly one restart. Retries continue
                // on later failures until one succeeds or the panel closes.
                if (mDownLoadTryAgain)
                {
                    mFetchNoticeCoroutine = GameManager.GetSingleton().StartCoroutine(FetchNotice());
                }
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

        private void Refresh()
        {
            if (mState == UIModulesState.open)
            {
                // Hides the mZhuangTai child that FetchNotice shows while a download runs, then
                // lays out the table again because the label height can change with the new text.
                mUI2DBase.GameObject.transform.FindChild(mZhuangTai).gameObject.SetActive(false);

                mUI2DBase.GameObject.transform.FindChild(mNoticeText).gameObject.GetComponent<UILabel>().text = mNoticeData;

                mUI2DBase.GameObject.transform.FindChild(mNoticeTable).gameObject.GetComponent<UITable>().Reposition();
            }

        }

        /// <summary>
        /// Every path returns false; neither switch changes any state.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            switch (evt.mID)
            {
                default:
                    break;
            }

            switch (mState)
            {
                case UIModulesState.init: break;
                case UIModulesState.unInit: break;
                case UIModulesState.open: break;
                case UIModulesState.close: break;
            }

            return false;
        }

        private void CloseOnClick(GameObject obj)
        {
            Close();
        }

        public IEnumerator FetchNotice()
        {
            // If the panel is closed and reopened while an earlier download is still running, the
            // new call exits here. The earlier one still updates mNoticeData and refreshes when it
            // completes.
            if (mWWWNotice != null)
            {
                yield break;
            }

            if (UIModulesState.open == mState)
            {
                mUI2DBase.GameObject.transform.FindChild(mZhuangTai).gameObject.SetActive(true);
            }

            mDownLoadTryAgain = false;

            // A fresh GUID (32 hex digits once hyphens are removed) is appended as the _t
            // parameter, so every request URL differs and no cached HTTP response is reused.
            mWWWNotice = new WWW(mNoticeUrl + "?_t=" + Guid.NewGuid().ToString().Replace("-", ""));

            yield return mWWWNotice;

            // A failure outside the open state is not retried; the next Open starts a new attempt.
            if (!(string.IsNullOrEmpty(mWWWNotice.error)))
            {
                if (UIModulesState.open == mState)
                {
                    mDownLoadTryAgain = true;
                }

                mWWWNotice.Dispose();
                mWWWNotice = null;
            }
            else
            {
                // The text is copied out before Dispose, since the WWW object is released right
                // after.
                mNoticeData = mWWWNotice.text;

                mWWWNotice.Dispose();
                mWWWNotice = null;

                try
                {
                    FileStream fileStream;
                    StreamWriter streamWriter;
                    ResourceControl.ResourceManager.CreateText(mLocalCache, out fileStream, out streamWriter, 1);

                    streamWriter.Write(mNoticeData);
                    streamWriter.Close();
                    streamWriter.Dispose();
                    fileStream.Close();
                    fileStream.Dispose();
                }
                catch (IOException e)
                {
                    Debug.LogWarning(e.ToString());

                    CommonUtils.DiskFullOper();
                }

                // Refresh touches the UI only while the panel is open; otherwise the new text
                // waits in mNoticeData and the cache for the next Open.
                Refresh();
            }
        }

    }


}
