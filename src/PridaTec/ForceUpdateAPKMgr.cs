/*
 * Runs the forced-update check at launch as a two-step download driven by a coroutine and polled
 * every frame. Start builds the prompt UI and begins downloading a version file. Update tracks the
 * progress of the active request and restarts the download when progress stalls or an error
 * appears. When the bytes arrive, a flag in the version file decides what happens next. If no
 * update is required, the UI is destroyed and mDoNotForceUpdateHandle runs. Otherwise a list
 * mapping SDK names to URLs is downloaded, the local SDK name is asked from the Android side, and
 * a message box offers to open the matching URL.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.IO;
using UnityEngine;
using PridaTec;

namespace PridaTec
{
public class ForceUpdateAPKMgr : MonoBehaviour
{
	private string mURL = "";
	/// <summary>
	/// The number of seconds of unscaled time that progress may stay unchanged before the download
	/// restarts. An error sets the elapsed counter just past this limit, so the restart comes on
	/// the next stall check.
	/// </summary>
	private float mWaitTime = 150;
	private WWW www;
	private bool mWaitDownLoad = false;
	private float mWaitDownLoadTime = 0;
	/// <summary>
	/// Counts download attempts since the last success or the last change in progress. When it goes
	/// above 100, the BadConnect object is shown.
	/// </summary>
	private int mDownLoadCount = 0;
	private float mDownLoadProgress;
	private float mLastDownLoadProgress;
	private bool mNeedForceUpdate = true;
	private bool mVersionFileDownLoadFinish = false;
	private bool mForceUpdateFileDownLoadFinish = false;
	public VoidDelegate mDoNotForceUpdateHandle;
	/// <summary>
	/// Becomes non-null when a download has finished. Update treats that as the signal to process
	/// the bytes, and clears the field before the next download or teardown.
	/// </summary>
	private byte[] m_bs;
	/// <summary>
	/// 0 means no prompt yet, 1 means a URL was found, 2 means no URL exists for this SDK, and 3
	/// means the URL has been opened.
	/// </summary>
	private int mForceUpdateOperState = 0;
	private string mForceUpdateAPKURL = "";
	private UI2DBase mPromptUI2DBase;
	private GameObject mForceUpdateMsgBoxObj;
	private const string SDK_JAVA_CLASS = "com.obvatra.sdkconnector.Connector";

	public static string mMsgBoxPrefab = "MsgBox_Laun";
	public static string mMsgBoxMsg = "Msg";
	private string mMsgBoxConfirmButton = ("Button3" + "/" + "Background");
	private string mMsgBoxConfirmButtonLebel = ("Button3" + "/" + "Background" + "/" + "Label");

	public delegate void VoidDelegate();

	/// <summary>
	/// Each call disposes the previous request, counts one attempt and waits for the new request.
	/// On error it marks the wait as already past mWaitTime, so Update restarts it. On success it
	/// copies the bytes into m_bs and resets the attempt count.
	/// </summary>
	IEnumerator DownForceUpdateURLFile(int value = 1)
	{
		mDownLoadProgress = 0f;
		mDownLoadCount++;
		if (www != null)
		{
			www.Dispose();
			www = null;
		}
		
		www = new WWW(mURL);
		mWaitDownLoad = true;
		mWaitDownLoadTime = 0;
		yield return www;
		mWaitDownLoad = false;
		mWaitDownLoadTime = 0;
		if (!string.IsNullOrEmpty(www.error))
		{
			mWaitDownLoad = true;
			mWaitDownLoadTime = mWaitTime + 1f;
			mLastDownLoadProgress = mDownLoadProgress = 0f;
		}
		else
		{
			m_bs = new byte[www.bytes.Length];
			www.bytes.CopyTo(m_bs,0);
			mDownLoadCount = 0;
		}
	}
	private void Start()
	{
		if (null != GameObject.Find("UI Root/Camera"))
		{
			ScreenAdapterSystem.RegisterCamera(GameObject.Find("UI Root/Camera").gameObject.GetComponent<Camera>());
		}
		if (null != GameObject.Find("UI Root/TiShi"))
		{
			GameObject.Find("UI Root/TiShi").gameObject.SetActive(false);
		}
		if (null != GameObject.Find("UI Root/Progress"))
		{
			GameObject.Find("UI Root/Progress").gameObject.SetActive(false);
		}
		if (null != GameObject.Find("UI Root/BadConnect"))
		{
			GameObject.Find("UI Root/BadConnect").gameObject.SetActive(false);
		}
		mPromptUI2DBase = UIManager.GetSingleton().Create2DUI("ForceUpdateApk", UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
		mPromptUI2DBase.Show("");
		mForceUpdateMsgBoxObj = mPromptUI2DBase.GameObject.transform.FindChild(mMsgBoxPrefab).gameObject;
		UIEventListener.Get(mForceUpdateMsgBoxObj.transform.FindChild(mMsgBoxConfirmButton).gameObject).onClick += ForceUpdateMsgBoxConfirmButtonOnClick;

		// The random GUID query makes every request URL different.
		mURL = ResourceControl.ResourceManager.GetSingleton().mServerVersionURL + "/Version.bytes?_t=" + Guid.NewGuid().ToString().Replace("-", "");
		// The coroutine is started by name because StopCoroutine with a string can only stop
		// coroutines that were started that way, and Update stops it that way before restarting.
		StartCoroutine("DownForceUpdateURLFile", 1);
	}

	private void Update()
	{
		if (!mNeedForceUpdate)
		{
			return;
		}
		if (!mVersionFileDownLoadFinish || !mForceUpdateFileDownLoadFinish)
		{
			if (www != null)
			{
				// Update checks for an error while the coroutine is still suspended, and forces
				// the same stalled state that the coroutine would set.
				if (www.error != null && !string.IsNullOrEmpty(www.error))
				{
					mWaitDownLoad = true;
					mWaitDownLoadTime = mWaitTime + 1f;
					mLastDownLoadProgress = mDownLoadProgress = 0f;
				}
				else
				{
					mDownLoadProgress = www.progress;
				}
			}


			if (m_bs == null)
			{
				if (mWaitDownLoad)
				{
					// Time accumulates only while progress stays the same. For example, a download
					// stuck at 0.4 for more than 150 seconds is stopped and started again. Any
					// change in progress resets both the timer and the attempt count.
					if (mLastDownLoadProgress == mDownLoadProgress)
					{
						mWaitDownLoadTime += Time.unscaledDeltaTime;
						if (mWaitDownLoadTime > mWaitTime)
						{
							StopCoroutine("DownForceUpdateURLFile");
							StartCoroutine("DownForceUpdateURLFile", 1);
						}
					}
					else
					{
						mLastDownLoadProgress = mDownLoadProgress;
						mWaitDownLoadTime = 0f;
						mDownLoadCount = 0;
					}
				}
			}
            else if (!mVersionFileDownLoadFinish)
			{
				// The first completed download is always the version file, because the list
				// download starts only from this branch.
				mVersionFileDownLoadFinish = true;
                if (DecideForceUpdate(m_bs))
                {
                    m_bs = null;

                    mURL = ResourceControl.ResourceManager.GetSingleton().mForceUpdateURL + "?_t=" + Guid.NewGuid().ToString().Replace("-", "");
                    StartCoroutine("DownForceUpdateURLFile", 1);
                }
                else
                {				
				    // Teardown. Setting mNeedForceUpdate to false makes every later Update return
				    // at the top, so the destroyed UI is never touched again.
				    // mDoNotForceUpdateHandle must be assigned before this point, or the call
				    // throws NullReferenceException.
				    mNeedForceUpdate = false;
				    mForceUpdateMsgBoxObj = null;
				    mPromptUI2DBase.Hide();
				    UIManager.GetSingleton().Destory2DUI(mPromptUI2DBase);
				    mPromptUI2DBase = null;
				    m_bs = null;
					if (null != GameObject.Find("UI Root/Camera"))
					{
						ScreenAdapterSystem.UnRegisterCamera(GameObject.Find("UI Root/Camera").gameObject.GetComponent<Camera>());
					}
				    mDoNotForceUpdateHandle();
				    return;
                }
            }
            else if(mVersionFileDownLoadFinish && !mForceUpdateFileDownLoadFinish)
            {
                // The second completed download is the list of SDK URLs. The progress text stops
                // updating once this flag is set.
                mForceUpdateFileDownLoadFinish = true;
                ForceUpdateAPK(m_bs);

                m_bs = null;
                mPromptUI2DBase.GameObject.transform.FindChild("TiShi").gameObject.SetActive(false);
            }
        }
        if (mVersionFileDownLoadFinish && !mForceUpdateFileDownLoadFinish)
        {
            // The progress is shown as a percentage with one decimal. For example, 0.456 is shown
            // as "45.6".
            SetLableWhitShadow(mPromptUI2DBase.GameObject, "TiShi", "Shadow", string.Format(StrTable.getStr(100060u, "Code.txt"), (mDownLoadProgress * 100).ToString("F1")));
        }
        mPromptUI2DBase.GameObject.transform.FindChild("BadConnect").gameObject.SetActive((mDownLoadCount > 100));	
    }

    private bool DecideForceUpdate(byte[] bs)
    {
        // The bytes are decoded with Encoding.Default and split on '|'. The fifth field must be an
        // integer; fewer than five fields throws. Only the value 1 forces an update.
        string[] codeInfo = Encoding.Default.GetString(bs).Split('|');

        int forceUpdate = Convert.ToInt32(codeInfo[4]);

        return 1 == forceUpdate;
    }
  
    private void ForceUpdateAPK(byte[] bs)
    {
        ForceUpdateAPKProMgr forceUpdateProMgr = new ForceUpdateAPKProMgr(new MemoryStream(bs));
        string sdkname = "NONE";
        // The SDK name comes from an Android static call through AndroidJavaClass. The returned
        // text must contain a "SdkName" key, or the dictionary lookup throws KeyNotFoundException.
        string sdkInfo = callSdkApi<string>("GetSdkInfo");
        sdkname = SplitStringToDic(sdkInfo)["SdkName"];
        mForceUpdateAPKURL = forceUpdateProMgr.GetURL(sdkname);
        // A null URL means this SDK has no entry in the list, and the box then shows the message
        // for state 2.
        if (null != mForceUpdateAPKURL)
        {
            mForceUpdateOperState = 1;
            mForceUpdateMsgBoxObj.SetActive(true);
            mForceUpdateMsgBoxObj.transform.FindChild(mMsgBoxMsg).GetComponent<UILabel>().text = StrTable.getStr(100061u, "Code.txt");
            SetLableWhitShadow(mForceUpdateMsgBoxObj,mMsgBoxConfirmButtonLebel, "Shadow", StrTable.getStr(100028u, "Code.txt"));
        }
        else
        {
            mForceUpdateOperState = 2;
            mForceUpdateMsgBoxObj.SetActive(true);
            mForceUpdateMsgBoxObj.transform.FindChild(mMsgBoxMsg).GetComponent<UILabel>().text = StrTable.getStr(100062u, "Code.txt");
            SetLableWhitShadow(mForceUpdateMsgBoxObj, mMsgBoxConfirmButtonLebel, "Shadow", StrTable.getStr(100028u, "Code.txt"));
        }

    }
    /// <summary>
    /// Only state 1 opens the URL and then moves to state 3. Clicks in any other state do nothing.
    /// </summary>
    private void ForceUpdateMsgBoxConfirmButtonOnClick(GameObject obj)
    {
        if (1 == mForceUpdateOperState)
        {
            mForceUpdateMsgBoxObj.transform.FindChild(mMsgBoxMsg).GetComponent<UILabel>().text = StrTable.getStr(100063u, "Code.txt");
            SetLableWhitShadow(mForceUpdateMsgBoxObj, mMsgBoxConfirmButtonLebel, "Shadow", StrTable.getStr(100028u, "Code.txt"));
            Application.OpenURL(mForceUpdateAPKURL + "?_t=" + Guid.NewGuid().ToString().Replace("-", ""));
            mForceUpdateOperState = 3;
        }
    }
    /// <summary>
    /// Writes the same text to the label at path and to its child named shadowName.
    /// </summary>
    public void SetLableWhitShadow(GameObject parent,string path,string shadowName,string text)
    {
        parent.transform.FindChild(path).GetComponent<UILabel>().text = text;
        parent.transform.FindChild(path+"/"+shadowName).GetComponent<UILabel>().text = text;
    }
    void callSdkApi(string apiName, params object[] args)
    {
        using (AndroidJavaClass doJavaClass = new AndroidJavaClass(SDK_JAVA_CLASS)) {
            Debug.Log("callSdkApi " + apiName);
            doJavaClass.CallStatic(apiName, args);
        }
    }
    /// <summary>
    /// The using block disposes the Java class handle after the static call returns its value.
    /// </summary>
    ReturnType callSdkApi<ReturnType>(string apiName, params object[] args)
    {
        using (AndroidJavaClass doJavaClass = new AndroidJavaClass(SDK_JAVA_CLASS)) {
            Debug.Log("callSdkApi<ReturnType> " + apiName);
            return doJavaClass.CallStatic<ReturnType>(apiName, args);
        }
    }
    /// <summary>
    /// Parses text of the form key#=#equal#=#value, with pairs joined by #&amp;#and#&amp;#. A piece
    /// that does not split into exactly two parts is skipped, a duplicate key makes Add throw, and
    /// "" gives an empty dictionary.
    /// </summary>
    Dictionary<string, string> SplitStringToDic(string result)
    {
        Dictionary<string, string> tempResult = new Dictionary<string, string>();
        if (result != "") {
            string[] splitString = result.Split(new string[]{"#&#and#&#"}, StringSplitOptions.None);
            foreach (string tempString in splitString) {
                string[] singleString = tempString.Split(new string[]{"#=#equal#=#"}, StringSplitOptions.None);
                if (singleString.Length == 2) {
                    tempResult.Add(singleString[0], singleString[1]);
                }
            }
        }

        return tempResult;
    }
}
}
