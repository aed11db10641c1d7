/*
 * Shows a rule-description window in one of three layouts. The gameplay and building layouts each
 * fill their labels from one '|'-separated string. The common layout builds one row per section
 * from rules read out of GameData/CommonRulesDesc.txt. Each Show method first closes and reopens
 * the window, so every call starts from a freshly created UI, then activates its own root and
 * fills it. The rules file is parsed on the first common-layout call and kept in mInfos, and that
 * call leaves one pending relayout for Update to perform.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using ResourceControl;

namespace PridaTec
{
	/// <summary>
	/// 规则说明
	/// </summary>
	public class CommonGuiZeShuoMing
    {
        UIModulesState mState;
        EventReceiver mEventHandle;

        /// <summary>
        /// One parsed rules entry. strTitle is the key that ShowCommonGuiZeShuoMing looks up, and
        /// strSectionDescList maps each section heading to its body text; a heading repeated within
        /// one entry keeps the last body read.
        /// </summary>
        class Info
        {
            public string strTitle = "";
            public Dictionary<string, string> strSectionDescList = new Dictionary<string, string>();
        }
        List<Info> mInfos;
        /// <summary>
        /// Count of extra UITable relayouts still owed by Update; set to 1 after the common layout
        /// is built and counted down to zero.
        /// </summary>
        private int rePostion;

        UI2DBase mUI2DBase;

        string mUIName = "CommonGuiZeShuoMing";
        string mQuanPingZhuDang = "QuanPingZhuDang";

        /// <summary>
        /// These child paths are relative to the created UI's root and are looked up with FindChild
        /// on every use, so they must match the prefab hierarchy.
        /// </summary>
        string mClose = "XianShi_5_20/CloseButton";
        string mTitle = "XianShi_5_20/Title";

        string mWanFaRoot = "XianShi_5_20/WanFaShuoMing";
        string mWanFaDesc = "XianShi_5_20/WanFaShuoMing/Desc/Label";
        string mWanFaWin = "XianShi_5_20/WanFaShuoMing/Win/Label";
        string mWanFaPrize = "XianShi_5_20/WanFaShuoMing/Prize/Label";
        string mWanFaNoticeRoot = "XianShi_5_20/WanFaShuoMing/Notice";
        string mWanFaNotice = "XianShi_5_20/WanFaShuoMing/Notice/Label";

        string mJianZhuRoot = "XianShi_5_20/JianZhuShuoMing";
        string mJianZhuDesc = "XianShi_5_20/JianZhuShuoMing/Desc/Label";
        string mJianZhuCurEffect = "XianShi_5_20/JianZhuShuoMing/CurEffect/Label";
        string mJianZhuCurEffectRoot = "XianShi_5_20/JianZhuShuoMing/CurEffect";
        string mJianZhuNextEffect = "XianShi_5_20/JianZhuShuoMing/NextEffect/Label";
        string mJianZhuNextEffectRoot = "XianShi_5_20/JianZhuShuoMing/NextEffect";

        string mGongHuiCommonRoot = "XianShi_5_20/GongHuiCommon";
        string mGongHuiCommonViewRoot = "XianShi_5_20/GongHuiCommon/Table";

        /// <summary>
        /// Prefab instantiated once per section; its children named by mInfoTitle and mInfoLabel
        /// receive the heading and the body.
        /// </summary>
        string mInfoPrefab = "GuiZeShuoMingItem";
        string mInfoTitle = "Title";
        string mInfoLabel = "Label";

        /// <summary>
        /// Resets only the handle, UI reference and state; rules already cached in mInfos survive
        /// Init and UnInit.
        /// </summary>
        public void Init()
        {
            mEventHandle = new EventReceiver(onEvent);
            mUI2DBase = null;
            
            mState = UIModulesState.init;
        }

        public void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Creates the window at depth Level_1000 and routes both the close button and the
        /// full-screen QuanPingZhuDang object to Close. A call while already open returns early, so
        /// handlers are never added twice to the same UI.
        /// </summary>
        public void Open()
        {
            if (UIModulesState.open == mState)
            {
                return;
            }
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");

			UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mClose).gameObject).onClick += OnCloseClicked;
			UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mQuanPingZhuDang).gameObject).onClick += OnCloseClicked;

			mState = UIModulesState.open;
        }

        public void Close()
        {
            // Acts only when open, which makes the Close call at the start of every Show method
            // harmless when nothing is shown.
            if (UIModulesState.open == mState)
            {
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
            }
        }

        public void OnCloseClicked(GameObject go)
        {
            Close();
        }

        public void ShowWaFaShuoMing( string strDesc )
        {
            // Destroying and recreating the window means labels and hidden blocks from an earlier
            // call never carry over.
            Close();
            Open();

            mUI2DBase.GameObject.transform.FindChild(mWanFaRoot).gameObject.SetActive(true);

            CommonUtils.SetLabelWithShadow(mUI2DBase.GameObject, mTitle, "Shadow", StrTable.getStr(100207,"Code.txt"));

            // strDesc must not be null; its '|' parts fill description, win, prize and notice in
            // that order. For "a|b|c" the first three labels are set and the notice block is
            // hidden; for "a" only the description is set, and the win and prize labels keep their
            // prefab text.
            string[] arrayInfo = strDesc.Split('|');
            if (arrayInfo.Length > 0)
            {
                mUI2DBase.GameObject.transform.FindChild(mWanFaDesc).GetComponent<UILabel>().text = arrayInfo[0];
            }
            if (arrayInfo.Length > 1)
            {
                mUI2DBase.GameObject.transform.FindChild(mWanFaWin).GetComponent<UILabel>().text = arrayInfo[1];
            }
            if (arrayInfo.Length > 2)
            {
                mUI2DBase.GameObject.transform.FindChild(mWanFaPrize).GetComponent<UILabel>().text = arrayInfo[2];
            }
            if (arrayInfo.Length > 3)
            {
                mUI2DBase.GameObject.transform.FindChild(mWanFaNotice).GetComponent<UILabel>().text = arrayInfo[3];
            }
            else
            {
                mUI2DBase.GameObject.transform.FindChild(mWanFaNoticeRoot).gameObject.SetActive(false);
            }
        }

        public void ShowJianZhuShuoMing( string strDesc, string strJianZhuMing)
        {
            Close();
            Open();

            mUI2DBase.GameObject.transform.FindChild(mJianZhuRoot).gameObject.SetActive(true);

            CommonUtils.SetLabelWithShadow(mUI2DBase.GameObject, mTitle, "Shadow", strJianZhuMing);

            // Parts are description, current effect and next effect, and a missing effect hides
            // its whole block. For "d|e" the next-effect block is hidden; for "d" both effect
            // blocks are.
            string[] arrayInfo = strDesc.Split('|');
            if (arrayInfo.Length > 0)
            {
                mUI2DBase.GameObject.transform.FindChild(mJianZhuDesc).GetComponent<UILabel>().text = arrayInfo[0];
            }
            if (arrayInfo.Length > 1)
            {
                mUI2DBase.GameObject.transform.FindChild(mJianZhuCurEffect).GetComponent<UILabel>().text = arrayInfo[1];
            }
            else
            {
                mUI2DBase.GameObject.transform.FindChild(mJianZhuCurEffectRoot).gameObject.SetActive(false);
            }
            if (arrayInfo.Length > 2)
            {
                mUI2DBase.GameObject.transform.FindChild(mJianZhuNextEffect).GetComponent<UILabel>().text = arrayInfo[2];
            }
            else
            {
                mUI2DBase.GameObject.transform.FindChild(mJianZhuNextEffectRoot).gameObject.SetActive(false);
            }
        }

        #region CommonRulesDesc

        public void ShowCommonGuiZeShuoMing( string strType )
        {
            // Parses the rules file on the first call only; later calls reuse mInfos.
            EnsureGongHuiCommonGuiZeShuoMingLoaded();

            Close();
            Open();

            mUI2DBase.GameObject.transform.FindChild(mGongHuiCommonRoot).gameObject.SetActive(true);
            // Find returns the first entry whose title matches, so a title repeated in the file
            // uses its earliest entry. An unknown strType leaves the common root active but empty.
            Info info = mInfos.Find(x => x.strTitle == strType);
            if (info != null)
            {
                Transform tableRoot = mUI2DBase.GameObject.transform.FindChild(mGongHuiCommonViewRoot);

                foreach (KeyValuePair<string, string> section in info.strSectionDescList)
                {
                    // A fresh row is instantiated per section, parented to the table, and reset to
                    // zero offset and unit scale so UITable alone decides where it sits.
                    GameObject item = (GameObject)GameObject.Instantiate(ResourceManager.LoadPrefabCareLocal(mInfoPrefab));
                    item.transform.parent = tableRoot;
                    item.transform.localPosition = new Vector3(0, 0, 0);
                    item.transform.localScale = new Vector3(1, 1, 1);

                    item.transform.FindChild(mInfoTitle).GetComponent<UILabel>().text = section.Key;
                    // The rules text stores line breaks as a backslash followed by n; this turns
                    // each such pair into a real newline.
                    item.transform.FindChild(mInfoLabel).GetComponent<UILabel>().text = section.Value.Replace("\\n","\n");

                    // A section with an empty heading has its body moved onto the title's
                    // position, so no blank title row is left above it.
                    if (section.Key == "")
                    {
                        Vector3 vec = item.transform.FindChild(mInfoTitle).localPosition;
                        item.transform.FindChild(mInfoLabel).localPosition = vec;
                    }
                }

                // Lays the rows out now, and rePostion makes Update lay them out once more on its
                // next call.
                tableRoot.GetComponent<UITable>().Reposition();
                rePostion = 1;
            }
        }

        public void Update()
        {
            // Runs only while open, because mUI2DBase is null after Close.
            if( UIModulesState.open == mState && rePostion > 0)
            {
                rePostion--;
                mUI2DBase.GameObject.transform.FindChild(mGongHuiCommonViewRoot).GetComponent<UITable>().Reposition();
            }
        }

        void EnsureGongHuiCommonGuiZeShuoMingLoaded()
        {
            // Parses only while mInfos is null, so each instance reads the file at most once.
            if (mInfos == null)
            {
                mInfos = new List<Info>();
                System.IO.Stream stream = ResourceManager.Open("GameData/CommonRulesDesc.txt");
                System.IO.StreamReader sr = new System.IO.StreamReader(stream, Encoding.UTF8);

                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    // Each line is split on spaces and tabs with empty tokens dropped, and only
                    // lines whose first token is a lone # are entries. Token 2 is the title and
                    // token 4 the section text, so an entry line needs at least five tokens, and
                    // the section text cannot contain spaces or tabs in the file.
                    string[] splitedString = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    if (splitedString.Length > 0 && "#" == splitedString[0])
                    {
                        Info info = new Info();

                        info.strTitle = splitedString[2];

                        if( Application.isPlaying )
                        {
                            // In play mode, a line whose next-to-last token is |...| names a
                            // string-table ID in its last token. A nonzero ID replaces token 4
                            // with that table string, and a non-numeric token makes ToUInt32
                            // throw.
                            if( splitedString.Length - 2 > 0 && splitedString[splitedString.Length-2] == "|...|")
                            {
                                uint stringID = 0;
                                stringID = System.Convert.ToUInt32(splitedString[splitedString.Length - 1]);
                                if(stringID != 0)
                                {
                                    splitedString[4] = StrTable.getStr(stringID, "CommonRulesDesc.txt");
                                }
                            }
                        }

                        //分割小节                    
                        string[] sectionInfo = splitedString[4].Split(new string[] { @"\t" }, StringSplitOptions.RemoveEmptyEntries);
                        // Sections are separated by the two characters backslash and t (a verbatim
                        // string), not a real tab, and each section is heading|body. For A|x\tB|y
                        // this gives {A: x, B: y}; a section with no | is skipped, and anything
                        // after a second | is dropped.
                        foreach (var secInfo in sectionInfo)
                        {
                            string[] kv = secInfo.Split('|');
                            if (kv.Length > 1)
                            {
                                info.strSectionDescList[kv[0]] = kv[1];
                            }
                        }

                        mInfos.Add(info);
                    }
                }
                // Closes the reader and then the underlying stream once every line has been read.
                sr.Close();
                sr.Dispose();

                stream.Close();
                stream.Dispose();
            }
        }
        #endregion

        bool onEvent(Event evt)
        {
            return false;
        }
    }

}
